using System;
using System.Windows.Forms;
using System.Xml;

namespace TorqueXBuilder3D
{
    public partial class FormStartup : Form
    {
        public FormStartup()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(Application.StartupPath + "\\TorqueXBuilder3D.exe.config");

            XmlNode root = xmlDoc.DocumentElement;
            // Needs a settings root with a showstartup child holding text; otherwise the
            // assignments below throw NullReferenceException.
            XmlNode selShowStartup = root.SelectSingleNode("/settings/showstartup");
            if (chkShow.Checked)
            {
                selShowStartup.FirstChild.Value = "Yes";
            }
            else
            {
                selShowStartup.FirstChild.Value = "No";
            }

            // Saving before Close means a failed write leaves the dialog open.
            xmlDoc.Save(Application.StartupPath + "\\TorqueXBuilder3D.exe.config");

            this.Close();
        }

        private void btnVideo1_Click(object sender, EventArgs e)
        {
        }
    }
}
