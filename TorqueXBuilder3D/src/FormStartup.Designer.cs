namespace TorqueXBuilder3D
{
    partial class FormStartup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.ButtonX btnVideo1;
        private DevComponents.DotNetBar.ButtonX btnVideo3;
        private DevComponents.DotNetBar.ButtonX btnVideo5;
        private DevComponents.DotNetBar.ButtonX btnVideo2;
        private DevComponents.DotNetBar.ButtonX btnVideo4;
        private DevComponents.DotNetBar.ButtonX btnVideo6;
        private DevComponents.DotNetBar.ButtonX btnClose;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkShow;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.btnVideo6 = new DevComponents.DotNetBar.ButtonX();
            this.btnVideo4 = new DevComponents.DotNetBar.ButtonX();
            this.btnVideo2 = new DevComponents.DotNetBar.ButtonX();
            this.btnVideo5 = new DevComponents.DotNetBar.ButtonX();
            this.btnVideo3 = new DevComponents.DotNetBar.ButtonX();
            this.btnVideo1 = new DevComponents.DotNetBar.ButtonX();
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.chkShow = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelX1
            // 
            this.labelX1.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.labelX1.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.labelX1.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.labelX1.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelX1.Font = new System.Drawing.Font("Calibri", 18F);
            this.labelX1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelX1.Location = new System.Drawing.Point(0, 0);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(428, 75);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "Getting Started with Torque X Builder 3D";
            this.labelX1.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnVideo6
            // 
            this.btnVideo6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnVideo6.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnVideo6.Image = global::TorqueXBuilder3D.Properties.Resources.components;
            this.btnVideo6.Location = new System.Drawing.Point(220, 211);
            this.btnVideo6.Name = "btnVideo6";
            this.btnVideo6.Size = new System.Drawing.Size(196, 56);
            this.btnVideo6.TabIndex = 7;
            this.btnVideo6.Text = "Working with Components";
            this.btnVideo6.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            // 
            // btnVideo4
            // 
            this.btnVideo4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnVideo4.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnVideo4.Image = global::TorqueXBuilder3D.Properties.Resources.materials;
            this.btnVideo4.Location = new System.Drawing.Point(220, 149);
            this.btnVideo4.Name = "btnVideo4";
            this.btnVideo4.Size = new System.Drawing.Size(196, 56);
            this.btnVideo4.TabIndex = 6;
            this.btnVideo4.Text = "Working with Materials";
            this.btnVideo4.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            // 
            // btnVideo2
            // 
            this.btnVideo2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnVideo2.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnVideo2.Image = global::TorqueXBuilder3D.Properties.Resources.transforming;
            this.btnVideo2.Location = new System.Drawing.Point(220, 87);
            this.btnVideo2.Name = "btnVideo2";
            this.btnVideo2.Size = new System.Drawing.Size(196, 56);
            this.btnVideo2.TabIndex = 5;
            this.btnVideo2.Text = "Transforming Objects";
            this.btnVideo2.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            // 
            // btnVideo5
            // 
            this.btnVideo5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnVideo5.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnVideo5.Image = global::TorqueXBuilder3D.Properties.Resources.creatingobjects;
            this.btnVideo5.Location = new System.Drawing.Point(12, 211);
            this.btnVideo5.Name = "btnVideo5";
            this.btnVideo5.Size = new System.Drawing.Size(196, 56);
            this.btnVideo5.TabIndex = 4;
            this.btnVideo5.Text = "Creating Objects";
            this.btnVideo5.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            // 
            // btnVideo3
            // 
            this.btnVideo3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnVideo3.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnVideo3.Image = global::TorqueXBuilder3D.Properties.Resources.navigation;
            this.btnVideo3.Location = new System.Drawing.Point(12, 149);
            this.btnVideo3.Name = "btnVideo3";
            this.btnVideo3.Size = new System.Drawing.Size(196, 56);
            this.btnVideo3.TabIndex = 3;
            this.btnVideo3.Text = "Viewport Navigation";
            this.btnVideo3.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            // 
            // btnVideo1
            // 
            this.btnVideo1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnVideo1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnVideo1.Image = global::TorqueXBuilder3D.Properties.Resources.userinterface;
            this.btnVideo1.Location = new System.Drawing.Point(12, 87);
            this.btnVideo1.Name = "btnVideo1";
            this.btnVideo1.Size = new System.Drawing.Size(196, 56);
            this.btnVideo1.TabIndex = 2;
            this.btnVideo1.Text = "User Interface Navigation";
            this.btnVideo1.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnVideo1.Click += new System.EventHandler(this.btnVideo1_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnClose.Location = new System.Drawing.Point(329, 281);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(86, 23);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx1.Controls.Add(this.chkShow);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(428, 313);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 9;
            // 
            // chkShow
            // 
            this.chkShow.CheckValue = "Y";
            this.chkShow.Checked = true;
            this.chkShow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShow.Location = new System.Drawing.Point(3, 281);
            this.chkShow.Name = "chkShow";
            this.chkShow.Size = new System.Drawing.Size(177, 23);
            this.chkShow.TabIndex = 0;
            this.chkShow.Text = "Always show at startup";
            // 
            // FormStartup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(428, 313);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnVideo6);
            this.Controls.Add(this.btnVideo4);
            this.Controls.Add(this.btnVideo2);
            this.Controls.Add(this.btnVideo5);
            this.Controls.Add(this.btnVideo3);
            this.Controls.Add(this.btnVideo1);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.panelEx1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormStartup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Getting Started";
            this.TopMost = true;
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
