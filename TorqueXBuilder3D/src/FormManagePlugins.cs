/*
 * Lets the user keep a list of plug-in entries, each holding a DLL path, a type name, a display
 * name and a load-on-start flag. The caller hands over its ArrayList through PlugIns, and the form
 * keeps that same list: Add and Remove change it directly, then FillList redraws the ListView from
 * it. Browse loads the chosen DLL and fills the type combo with its public concrete classes. Add
 * later checks the entered type name against that combo to set the entry's status.
 */
namespace TorqueXBuilder3D
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;

    public class FormManagePlugins : Office2007Form
    {
        // PlugInItem.Status: the type name was not found in the DLL, or it was.
        private const int StatusTypeNotFound = 0;
        private const int StatusTypeFound = 1;
        private ListView lstPlugins;
        private ColumnHeader colName;
        private ColumnHeader colLocation;
        private ColumnHeader colType;
        private ColumnHeader colLoadOnStart;
        private LabelX labelX1;
        private LabelX labelX2;
        private LabelX labelX3;
        private TextBoxX txtName;
        private TextBoxX txtLocation;
        private ComboBox cboTypeName;
        private CheckBoxX chkLoadOnStart;
        private ButtonX btnBrowse;
        private ButtonX btnAdd;
        private ButtonX btnRemove;
        private ButtonX btnClose;
        private OpenFileDialog openFileDialog;
        private ArrayList _plugins = new ArrayList();

        public FormManagePlugins()
        {
            this.InitializeComponent();
        }

        public ArrayList PlugIns
        {
            set
            {
                // Keeps the caller's list, not a copy, so entries added or removed here change the
                // caller's list too.
                this._plugins = value;
                this.FillList();
            }
        }

        public Bar DocumentBar { get; set; }

        private void FillList()
        {
            this.lstPlugins.Items.Clear();
            foreach (PlugInItem item in this._plugins)
            {
                // Columns follow the header order Name, DLL, Type name, Load on start, so an entry
                // with LoadOnStart true shows "Yes" in the last column. Tag keeps the entry so
                // Remove can get from a selected row back to it.
                ListViewItem row = new ListViewItem(new string[] { item.Name, item.Location, item.TypeName, item.LoadOnStart ? "Yes" : "No" });
                row.Tag = item;
                this.lstPlugins.Items.Add(row);
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            this.txtLocation.Text = this.openFileDialog.FileName;
            this.cboTypeName.Items.Clear();
            try
            {
                // LoadFrom loads the DLL into the running process, and GetExportedTypes gives only
                // its public types. If loading fails, the combo stays empty, but it is editable,
                // so a name can still be typed.
                foreach (Type type in Assembly.LoadFrom(this.openFileDialog.FileName).GetExportedTypes())
                {
                    if (type.IsClass && !type.IsAbstract)
                    {
                        this.cboTypeName.Items.Add(type.FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, "Unable to read the types of this DLL. " + ex.Message, "Manage Plug-ins");
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!System.IO.File.Exists(this.txtLocation.Text) || this.cboTypeName.Text.Trim().Length == 0)
            {
                MessageBoxEx.Show(this, "Choose a plug-in DLL and enter the plug-in's type name (Namespace.Classname).", "Manage Plug-ins");
                return;
            }
            PlugInItem item = new PlugInItem();
            item.Location = this.txtLocation.Text;
            item.TypeName = this.cboTypeName.Text.Trim();
            item.Name = this.txtName.Text.Trim().Length > 0 ? this.txtName.Text.Trim() : item.TypeName;
            item.LoadOnStart = this.chkLoadOnStart.Checked;
            // The status is Found only when the typed name equals, as an exact string, one of the
            // names listed by the last Browse. So "ns.player" against a listed "NS.Player" gives
            // StatusTypeNotFound.
            item.Status = this.cboTypeName.Items.Contains(item.TypeName) ? StatusTypeFound : StatusTypeNotFound;
            this._plugins.Add(item);
            this.FillList();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem row in this.lstPlugins.SelectedItems)
            {
                // Entries are removed from _plugins while walking the selected rows, and the
                // ListView is rebuilt only afterwards, so the selection being walked does not
                // change during the loop.
                this._plugins.Remove(row.Tag);
            }
            this.FillList();
        }

        private void InitializeComponent()
        {
            this.lstPlugins = new ListView();
            this.colName = new ColumnHeader();
            this.colLocation = new ColumnHeader();
            this.colType = new ColumnHeader();
            this.colLoadOnStart = new ColumnHeader();
            this.labelX1 = new LabelX();
            this.labelX2 = new LabelX();
            this.labelX3 = new LabelX();
            this.txtName = new TextBoxX();
            this.txtLocation = new TextBoxX();
            this.cboTypeName = new ComboBox();
            this.chkLoadOnStart = new CheckBoxX();
            this.btnBrowse = new ButtonX();
            this.btnAdd = new ButtonX();
            this.btnRemove = new ButtonX();
            this.btnClose = new ButtonX();
            this.openFileDialog = new OpenFileDialog();
            base.SuspendLayout();
            this.lstPlugins.Columns.AddRange(new ColumnHeader[] { this.colName, this.colLocation, this.colType, this.colLoadOnStart });
            this.lstPlugins.FullRowSelect = true;
            this.lstPlugins.HideSelection = false;
            this.lstPlugins.Location = new System.Drawing.Point(12, 12);
            this.lstPlugins.Name = "lstPlugins";
            this.lstPlugins.Size = new System.Drawing.Size(536, 180);
            this.lstPlugins.TabIndex = 0;
            this.lstPlugins.View = View.Details;
            this.colName.Text = "Name";
            this.colName.Width = 110;
            this.colLocation.Text = "DLL";
            this.colLocation.Width = 200;
            this.colType.Text = "Type name";
            this.colType.Width = 140;
            this.colLoadOnStart.Text = "Load on start";
            this.colLoadOnStart.Width = 80;
            this.labelX1.Location = new System.Drawing.Point(12, 204);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(70, 21);
            this.labelX1.TabIndex = 1;
            this.labelX1.Text = "DLL:";
            this.txtLocation.Border.Class = "TextBoxBorder";
            this.txtLocation.Location = new System.Drawing.Point(88, 204);
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.Size = new System.Drawing.Size(379, 21);
            this.txtLocation.TabIndex = 2;
            this.btnBrowse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnBrowse.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnBrowse.Location = new System.Drawing.Point(473, 203);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.labelX2.Location = new System.Drawing.Point(12, 231);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(70, 21);
            this.labelX2.TabIndex = 4;
            this.labelX2.Text = "Type name:";
            this.cboTypeName.Location = new System.Drawing.Point(88, 231);
            this.cboTypeName.Name = "cboTypeName";
            this.cboTypeName.Size = new System.Drawing.Size(379, 21);
            this.cboTypeName.TabIndex = 5;
            this.labelX3.Location = new System.Drawing.Point(12, 258);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(70, 21);
            this.labelX3.TabIndex = 6;
            this.labelX3.Text = "Name:";
            this.txtName.Border.Class = "TextBoxBorder";
            this.txtName.Location = new System.Drawing.Point(88, 258);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(240, 21);
            this.txtName.TabIndex = 7;
            this.chkLoadOnStart.Location = new System.Drawing.Point(340, 257);
            this.chkLoadOnStart.Name = "chkLoadOnStart";
            this.chkLoadOnStart.Size = new System.Drawing.Size(127, 23);
            this.chkLoadOnStart.TabIndex = 8;
            this.chkLoadOnStart.Text = "Load on start";
            this.btnAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAdd.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnAdd.Location = new System.Drawing.Point(473, 257);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 9;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnRemove.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRemove.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnRemove.Location = new System.Drawing.Point(12, 298);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 10;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(473, 298);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "Close";
            this.openFileDialog.Filter = "Plug-in DLL (*.dll)|*.dll";
            this.openFileDialog.Title = "Choose Plug-in";
            base.CancelButton = this.btnClose;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(560, 333);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnRemove);
            base.Controls.Add(this.btnAdd);
            base.Controls.Add(this.chkLoadOnStart);
            base.Controls.Add(this.txtName);
            base.Controls.Add(this.labelX3);
            base.Controls.Add(this.cboTypeName);
            base.Controls.Add(this.labelX2);
            base.Controls.Add(this.btnBrowse);
            base.Controls.Add(this.txtLocation);
            base.Controls.Add(this.labelX1);
            base.Controls.Add(this.lstPlugins);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormManagePlugins";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Manage Plug-ins";
            base.ResumeLayout(false);
        }
    }
}
