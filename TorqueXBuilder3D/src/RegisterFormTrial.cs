/*
 * Shows how much of the trial remains and lets the user continue, register or exit. Continue
 * closes the form with OK, Exit with Cancel. An OK from the registration dialog also closes it as
 * OK. The constructor reads DaysLeft once, so the label and buttons stay as they were when the
 * form opened.
 */
namespace TorqueXBuilder3D
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;

    // The 30-day trial, counted from the first start, whose date is kept under the user's
    // application data. Continue (OK) is offered only while days remain.
    public class RegisterFormTrial : Office2007Form
    {
        public const int TrialDays = 30;
        private LabelX lblStatus;
        private ButtonX btnContinue;
        private ButtonX btnRegister;
        private ButtonX btnExit;

        public RegisterFormTrial()
        {
            this.InitializeComponent();
            int days = DaysLeft;
            this.lblStatus.Text = days > 0 ? "Trial version: " + days + " day(s) left of the " + TrialDays + "-day trial." : "The " + TrialDays + "-day trial has ended.";
            // When no days remain, Continue is hidden and Exit becomes the Accept button, so
            // pressing Enter closes the form with Cancel.
            this.btnContinue.Visible = days > 0;
            base.AcceptButton = days > 0 ? this.btnContinue : this.btnExit;
        }

        public static string TrialFile
        {
            get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TorqueXBuilder3D"), "firststart"); }
        }

        // Records the first start on the first call; an unreadable record counts as an ended trial.
        public static int DaysLeft
        {
            get
            {
                DateTime first;
                try
                {
                    if (File.Exists(TrialFile))
                    {
                        // The file holds UTC ticks as invariant digits. Text that won't parse
                        // throws and ends up in the catch.
                        first = new DateTime(long.Parse(File.ReadAllText(TrialFile).Trim(), CultureInfo.InvariantCulture), DateTimeKind.Utc);
                    }
                    else
                    {
                        first = DateTime.UtcNow;
                        Directory.CreateDirectory(Path.GetDirectoryName(TrialFile));
                        // The value is written in the invariant format that the read above
                        // expects.
                        File.WriteAllText(TrialFile, first.Ticks.ToString(CultureInfo.InvariantCulture));
                    }
                }
                catch (Exception)
                {
                    return 0;
                }
                // Partial days count as whole days used: 2.5 days since the first start floors to
                // 2 and leaves 28. A recorded date 3.2 days in the future floors to -4, giving 34,
                // which Min caps at 30.
                return Math.Max(0, Math.Min(TrialDays, TrialDays - (int)Math.Floor((DateTime.UtcNow - first).TotalDays)));
            }
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            using (RegisterForm form = new RegisterForm())
            {
                // Only an OK result from the registration dialog closes this form as OK. Any other
                // result leaves the trial form open.
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    base.DialogResult = DialogResult.OK;
                }
            }
        }

        private void InitializeComponent()
        {
            this.lblStatus = new LabelX();
            this.btnContinue = new ButtonX();
            this.btnRegister = new ButtonX();
            this.btnExit = new ButtonX();
            base.SuspendLayout();
            this.lblStatus.Location = new System.Drawing.Point(12, 12);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(310, 46);
            this.lblStatus.TabIndex = 0;
            this.btnContinue.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnContinue.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnContinue.DialogResult = DialogResult.OK;
            this.btnContinue.Location = new System.Drawing.Point(85, 72);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(75, 23);
            this.btnContinue.TabIndex = 1;
            this.btnContinue.Text = "Continue";
            this.btnRegister.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRegister.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnRegister.Location = new System.Drawing.Point(166, 72);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(75, 23);
            this.btnRegister.TabIndex = 2;
            this.btnRegister.Text = "Register...";
            this.btnRegister.Click += new EventHandler(this.btnRegister_Click);
            this.btnExit.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnExit.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnExit.DialogResult = DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(247, 72);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 3;
            this.btnExit.Text = "Exit";
            base.CancelButton = this.btnExit;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(334, 107);
            base.Controls.Add(this.btnExit);
            base.Controls.Add(this.btnRegister);
            base.Controls.Add(this.btnContinue);
            base.Controls.Add(this.lblStatus);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "RegisterFormTrial";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Trial";
            base.ResumeLayout(false);
        }
    }
}
