/*
 * Edits a list of object type names in a dialog. ObjectTypes loads them into the ListBox, Add
 * turns a typed name into an object type through TorqueObjectDatabase and adds it once, and Remove
 * drops the selected entries. The getter hands the list back as a new ArrayList.
 */
namespace TorqueXBuilder3D
{
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using RenveBex.Torque.Core;

    public class FormObjectTypes : Office2007Form
    {
        private ListBox lstTypes;
        private TextBoxX txtName;
        private ButtonX btnAdd;
        private ButtonX btnRemove;
        private ButtonX btnOK;
        private ButtonX btnCancel;

        public FormObjectTypes()
        {
            this.InitializeComponent();
        }

        // The object types (as TorqueObjectDatabase.GetObjectType returns them). The setter copies
        // them into the list without duplicates, so Cancel leaves the caller's list unchanged.
        public ArrayList ObjectTypes
        {
            get
            {
                // A new ArrayList is built on each call, so changes to the returned list do not
                // reach the ListBox.
                return new ArrayList(this.lstTypes.Items);
            }
            set
            {
                this.lstTypes.Items.Clear();
                foreach (object type in value)
                {
                    if (!this.lstTypes.Items.Contains(type))
                    {
                        this.lstTypes.Items.Add(type);
                    }
                }
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string name = this.txtName.Text.Trim();
            // The name is trimmed first, so "  Player " is accepted as "Player", while "Enemy
            // Ship" is rejected for its inner space.
            if (name.Length == 0 || name.Contains(" "))
            {
                MessageBoxEx.Show(this, "An object type name must not be empty or include spaces.", "Object Types");
                return;
            }
            object type = TorqueObjectDatabase.Instance.GetObjectType(name);
            if (!this.lstTypes.Items.Contains(type))
            {
                this.lstTypes.Items.Add(type);
            }
            this.txtName.Text = "";
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Takes the first selected item each time because every removal shrinks SelectedItems;
            // a foreach over it would fail once the collection changed.
            while (this.lstTypes.SelectedItems.Count > 0)
            {
                this.lstTypes.Items.Remove(this.lstTypes.SelectedItems[0]);
            }
        }

        private void InitializeComponent()
        {
            this.lstTypes = new ListBox();
            this.txtName = new TextBoxX();
            this.btnAdd = new ButtonX();
            this.btnRemove = new ButtonX();
            this.btnOK = new ButtonX();
            this.btnCancel = new ButtonX();
            base.SuspendLayout();
            this.lstTypes.Location = new System.Drawing.Point(12, 12);
            this.lstTypes.Name = "lstTypes";
            this.lstTypes.SelectionMode = SelectionMode.MultiExtended;
            this.lstTypes.Size = new System.Drawing.Size(230, 225);
            this.lstTypes.TabIndex = 0;
            this.txtName.Border.Class = "TextBoxBorder";
            this.txtName.Location = new System.Drawing.Point(12, 245);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(230, 21);
            this.txtName.TabIndex = 1;
            this.btnAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAdd.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnAdd.Location = new System.Drawing.Point(248, 244);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnRemove.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRemove.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnRemove.Location = new System.Drawing.Point(248, 12);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(167, 282);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(248, 282);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            base.CancelButton = this.btnCancel;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(335, 317);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.btnRemove);
            base.Controls.Add(this.btnAdd);
            base.Controls.Add(this.txtName);
            base.Controls.Add(this.lstTypes);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormObjectTypes";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Object Types";
            base.ResumeLayout(false);
        }
    }
}
