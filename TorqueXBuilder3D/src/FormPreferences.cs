/*
 * Shows four appearance settings read from the application's .config file and, on OK, writes them
 * back and applies them to the main form. Settings and Combos are parallel: entry i of Settings
 * names the XML element under /configuration/settings that holds the value of combo i, so both
 * must keep the same order. Load only reads, falling back to each combo's first item. Cancel
 * closes without writing anything.
 */
namespace TorqueXBuilder3D
{
    using System;
    using System.Windows.Forms;
    using System.Xml;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using DevComponents.DotNetBar.Rendering;

    public class FormPreferences : Office2007Form
    {
        private static readonly string[] Settings = { "toolbarsize", "showtags", "aspectratio", "colorscheme" };
        private ComboBoxEx cboToolbarSize;
        private ComboBoxEx cboShowTags;
        private ComboBoxEx cboAspectRatio;
        private ComboBoxEx cboColorScheme;
        private LabelX labelX1;
        private LabelX labelX2;
        private LabelX labelX3;
        private LabelX labelX4;
        private ButtonX btnOK;
        private ButtonX btnCancel;
        private FormMain _parent;

        public FormPreferences()
        {
            this.InitializeComponent();
        }

        public FormMain ParentFormReference
        {
            set { this._parent = value; }
        }

        private static string ConfigPath
        {
            get { return Application.StartupPath + @"\TorqueXBuilder3D.exe.config"; }
        }

        private ComboBoxEx[] Combos
        {
            get { return new ComboBoxEx[] { this.cboToolbarSize, this.cboShowTags, this.cboAspectRatio, this.cboColorScheme }; }
        }

        private void FormPreferences_Load(object sender, EventArgs e)
        {
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(ConfigPath);
            }
            catch (Exception)
            {
            }
            for (int i = 0; i < Settings.Length; i++)
            {
                XmlNode node = document.SelectSingleNode("/configuration/settings/" + Settings[i]);
                // A missing or unreadable file leaves the document empty, so every lookup returns
                // null and index -1; a stored value that is not among the items also gives -1.
                // Either way the first item is chosen. For example, no aspectratio element selects
                // "Stretch", while a stored "16:9" selects index 1.
                int index = node == null ? -1 : this.Combos[i].Items.IndexOf(node.InnerText);
                this.Combos[i].SelectedIndex = index < 0 ? 0 : index;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                // Unlike Load, a missing file or a missing settings element throws here. The error
                // is reported and the dialog stays open with nothing saved.
                document.Load(ConfigPath);
                XmlNode settings = document.SelectSingleNode("/configuration/settings");
                for (int i = 0; i < Settings.Length; i++)
                {
                    // A setting absent from the file is created as a new element before its value
                    // is written.
                    XmlNode node = settings.SelectSingleNode(Settings[i]) ?? settings.AppendChild(document.CreateElement(Settings[i]));
                    node.InnerText = this.Combos[i].Text;
                }
                document.Save(ConfigPath);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, "Unable to save the preferences. " + ex.Message, "Preferences");
                return;
            }
            if (this._parent != null)
            {
                this._parent.ShowLargeToolbar(this.cboToolbarSize.Text == "Large");
                switch (this.cboAspectRatio.Text)
                {
                    case "Stretch":
                        this._parent.DisplayMode = FormMain.DisplayScaleMode.Display_Stretched;
                        break;
                    case "16:9":
                        this._parent.DisplayMode = FormMain.DisplayScaleMode.Display_16x9;
                        break;
                    case "1:1":
                        this._parent.DisplayMode = FormMain.DisplayScaleMode.Display_1x1;
                        break;
                    default:
                        // This case also takes "4:3", which has no case of its own.
                        this._parent.DisplayMode = FormMain.DisplayScaleMode.Display_4x3;
                        break;
                }
                // Enum.Parse turns the combo text, for example "Black", into the
                // eOffice2007ColorScheme member of the same name.
                RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(this._parent, (eOffice2007ColorScheme)Enum.Parse(typeof(eOffice2007ColorScheme), this.cboColorScheme.Text));
                this._parent.ResizeViewport(true, true);
            }
            // btnOK has no DialogResult of its own, so the result is set here, and only after
            // saving succeeds.
            base.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.cboToolbarSize = new ComboBoxEx();
            this.cboShowTags = new ComboBoxEx();
            this.cboAspectRatio = new ComboBoxEx();
            this.cboColorScheme = new ComboBoxEx();
            this.labelX1 = new LabelX();
            this.labelX2 = new LabelX();
            this.labelX3 = new LabelX();
            this.labelX4 = new LabelX();
            this.btnOK = new ButtonX();
            this.btnCancel = new ButtonX();
            base.SuspendLayout();
            this.cboToolbarSize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboToolbarSize.Items.AddRange(new object[] { "Small", "Large" });
            this.cboToolbarSize.Location = new System.Drawing.Point(110, 12);
            this.cboToolbarSize.Name = "cboToolbarSize";
            this.cboToolbarSize.Size = new System.Drawing.Size(150, 21);
            this.cboToolbarSize.TabIndex = 1;
            this.cboShowTags.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboShowTags.Items.AddRange(new object[] { "Yes", "No" });
            this.cboShowTags.Location = new System.Drawing.Point(110, 41);
            this.cboShowTags.Name = "cboShowTags";
            this.cboShowTags.Size = new System.Drawing.Size(150, 21);
            this.cboShowTags.TabIndex = 3;
            this.cboAspectRatio.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboAspectRatio.Items.AddRange(new object[] { "Stretch", "16:9", "4:3", "1:1" });
            this.cboAspectRatio.Location = new System.Drawing.Point(110, 70);
            this.cboAspectRatio.Name = "cboAspectRatio";
            this.cboAspectRatio.Size = new System.Drawing.Size(150, 21);
            this.cboAspectRatio.TabIndex = 5;
            this.cboColorScheme.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboColorScheme.Items.AddRange(new object[] { "Silver", "Blue", "Black" });
            this.cboColorScheme.Location = new System.Drawing.Point(110, 99);
            this.cboColorScheme.Name = "cboColorScheme";
            this.cboColorScheme.Size = new System.Drawing.Size(150, 21);
            this.cboColorScheme.TabIndex = 7;
            this.labelX1.Location = new System.Drawing.Point(12, 12);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(92, 21);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "Toolbar size:";
            this.labelX2.Location = new System.Drawing.Point(12, 41);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(92, 21);
            this.labelX2.TabIndex = 2;
            this.labelX2.Text = "Show tags:";
            this.labelX3.Location = new System.Drawing.Point(12, 70);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(92, 21);
            this.labelX3.TabIndex = 4;
            this.labelX3.Text = "Aspect ratio:";
            this.labelX4.Location = new System.Drawing.Point(12, 99);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(92, 21);
            this.labelX4.TabIndex = 6;
            this.labelX4.Text = "Colour scheme:";
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnOK.Location = new System.Drawing.Point(104, 136);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(185, 136);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            base.AcceptButton = this.btnOK;
            base.CancelButton = this.btnCancel;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(272, 171);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.cboColorScheme);
            base.Controls.Add(this.cboAspectRatio);
            base.Controls.Add(this.cboShowTags);
            base.Controls.Add(this.cboToolbarSize);
            base.Controls.Add(this.labelX4);
            base.Controls.Add(this.labelX3);
            base.Controls.Add(this.labelX2);
            base.Controls.Add(this.labelX1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormPreferences";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Preferences";
            base.Load += new EventHandler(this.FormPreferences_Load);
            base.ResumeLayout(false);
        }
    }
}
