/*
 * Shows a startup dialog whose close button saves the "Always show at startup" choice to the
 * application's config file before closing; the file path is built from Application.StartupPath.
 */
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
            // The node must exist and hold a text child, because its first child's value is
            // overwritten directly.
            XmlNode selShowStartup = root.SelectSingleNode("/configuration/settings/showstartup");
            if (chkShow.Checked)
            {
                // The checkbox state is stored as "Yes" or "No" text.
                selShowStartup.FirstChild.Value = "Yes";
            }
            else
            {
                selShowStartup.FirstChild.Value = "No";
            }

            xmlDoc.Save(Application.StartupPath + "\\TorqueXBuilder3D.exe.config");

            this.Close();
        }

        private void btnVideo1_Click(object sender, EventArgs e)
        {
        }
    }
}
