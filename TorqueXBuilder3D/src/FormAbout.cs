/*
 * A fixed-size About dialog whose two labels are filled in the constructor, after
 * InitializeComponent creates them, with the assembly's name and version; its single OK button is
 * both the accept and the cancel button.
 */
namespace TorqueXBuilder3D
{
    using System.Reflection;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;

    public class FormAbout : Office2007Form
    {
        private LabelX lblName;
        private LabelX lblVersion;
        private ButtonX btnOK;

        public FormAbout()
        {
            this.InitializeComponent();
            AssemblyName name = typeof(FormAbout).Assembly.GetName();
            this.lblName.Text = name.Name;
            this.lblVersion.Text = "Version " + name.Version;
        }

        private void InitializeComponent()
        {
            this.lblName = new LabelX();
            this.lblVersion = new LabelX();
            this.btnOK = new ButtonX();
            base.SuspendLayout();
            this.lblName.Font = new System.Drawing.Font("Calibri", 14F);
            this.lblName.Location = new System.Drawing.Point(12, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(290, 30);
            this.lblName.TabIndex = 0;
            this.lblVersion.Location = new System.Drawing.Point(12, 48);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(290, 23);
            this.lblVersion.TabIndex = 1;
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(227, 84);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            base.AcceptButton = this.btnOK;
            base.CancelButton = this.btnOK;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(314, 119);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.lblVersion);
            base.Controls.Add(this.lblName);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormAbout";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            base.ResumeLayout(false);
        }
    }
}
