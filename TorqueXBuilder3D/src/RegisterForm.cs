/*
 * Shows a dialog that asks for a registration key. Register is the Accept button but has no
 * DialogResult, so Enter or a click shows a message and leaves the dialog open. Only Cancel or
 * closing the window ends it, with Cancel.
 */
namespace TorqueXBuilder3D
{
    using System;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;

    // Registration has no licence server to check a key or ticket against, so it always refuses.
    public class RegisterForm : Office2007Form
    {
        private LabelX labelX1;
        private TextBoxX txtKey;
        private ButtonX btnRegister;
        private ButtonX btnCancel;

        public RegisterForm()
        {
            this.InitializeComponent();
        }

        public bool ValidateTicket()
        {
            return false;
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            // The key typed in txtKey is never read here.
            MessageBoxEx.Show(this, "The registration key can't be checked: no licence server is available.", "Register");
        }

        private void InitializeComponent()
        {
            this.labelX1 = new LabelX();
            this.txtKey = new TextBoxX();
            this.btnRegister = new ButtonX();
            this.btnCancel = new ButtonX();
            base.SuspendLayout();
            this.labelX1.Location = new System.Drawing.Point(12, 12);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(310, 23);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "Registration key:";
            this.txtKey.Border.Class = "TextBoxBorder";
            this.txtKey.Location = new System.Drawing.Point(12, 38);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(310, 21);
            this.txtKey.TabIndex = 1;
            this.btnRegister.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRegister.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnRegister.Location = new System.Drawing.Point(166, 72);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(75, 23);
            this.btnRegister.TabIndex = 2;
            this.btnRegister.Text = "Register";
            this.btnRegister.Click += new EventHandler(this.btnRegister_Click);
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(247, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            base.AcceptButton = this.btnRegister;
            base.CancelButton = this.btnCancel;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(334, 107);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnRegister);
            base.Controls.Add(this.txtKey);
            base.Controls.Add(this.labelX1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "RegisterForm";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Register";
            base.ResumeLayout(false);
        }
    }
}
