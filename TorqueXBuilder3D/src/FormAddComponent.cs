/*
 * A dialog that lists component names with check boxes. The object's present components start
 * ticked and the other names from SetComponents follow unticked. Pressing OK compares the ticks
 * with the present list to fill AddedComponents and RemovedComponents for the caller to apply. The
 * two setters can be called in either order, since each one rebuilds the list from both sources.
 */
namespace TorqueXBuilder3D
{
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using RenveBex.Torque.Core;

    public class FormAddComponent : Office2007Form
    {
        private CheckedListBox lstComponents;
        private LabelX labelX1;
        private ButtonX btnOK;
        private ButtonX btnCancel;
        private TorqueObject _object;
        private ArrayList _components = new ArrayList();
        /// <summary>
        /// Holds ToString() of each component the object had when SetTorqueObject ran; it decides
        /// the initial ticks and what OK counts as added or removed.
        /// </summary>
        private ArrayList _present = new ArrayList();

        public FormAddComponent()
        {
            this.InitializeComponent();
            this.AddedComponents = new ArrayList();
            this.RemovedComponents = new ArrayList();
        }

        // Full type names of the schema's components that were newly ticked.
        public ArrayList AddedComponents { get; private set; }

        // ToString() of the object's present components that were unticked.
        public ArrayList RemovedComponents { get; private set; }

        public void SetTorqueObject(TorqueObject obj)
        {
            this._object = obj;
            this._present.Clear();
            if (obj != null)
            {
                for (int i = 0; i < obj.Components.GetNumComponents(); i++)
                {
                    this._present.Add(obj.Components.GetComponentByIndex(i).ToString());
                }
            }
            this.FillList();
        }

        public void SetComponents(ArrayList components)
        {
            this._components = components;
            this.FillList();
        }

        /// <summary>
        /// Present names go in first, ticked; an offered name equal to one already listed is
        /// skipped, so it shows once and stays ticked.
        /// </summary>
        private void FillList()
        {
            this.lstComponents.Items.Clear();
            foreach (string name in this._present)
            {
                this.lstComponents.Items.Add(name, true);
            }
            foreach (object name in this._components)
            {
                if (!this.lstComponents.Items.Contains(name.ToString()))
                {
                    this.lstComponents.Items.Add(name.ToString(), false);
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Cleared first so pressing OK again does not add to earlier results; items left as
            // they started appear in neither list.
            this.AddedComponents.Clear();
            this.RemovedComponents.Clear();
            for (int i = 0; i < this.lstComponents.Items.Count; i++)
            {
                string name = (string)this.lstComponents.Items[i];
                bool ticked = this.lstComponents.GetItemChecked(i);
                if (ticked && !this._present.Contains(name))
                {
                    this.AddedComponents.Add(name);
                }
                else if (!ticked && this._present.Contains(name))
                {
                    this.RemovedComponents.Add(name);
                }
            }
            // Setting DialogResult closes the dialog when it is shown modally.
            base.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lstComponents = new CheckedListBox();
            this.labelX1 = new LabelX();
            this.btnOK = new ButtonX();
            this.btnCancel = new ButtonX();
            base.SuspendLayout();
            this.labelX1.Location = new System.Drawing.Point(12, 9);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(360, 23);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "Tick the components the object should have:";
            this.lstComponents.CheckOnClick = true;
            this.lstComponents.HorizontalScrollbar = true;
            this.lstComponents.Location = new System.Drawing.Point(12, 35);
            this.lstComponents.Name = "lstComponents";
            this.lstComponents.Size = new System.Drawing.Size(360, 244);
            this.lstComponents.TabIndex = 1;
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnOK.Location = new System.Drawing.Point(216, 291);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 291);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            base.AcceptButton = this.btnOK;
            base.CancelButton = this.btnCancel;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(384, 326);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.lstComponents);
            base.Controls.Add(this.labelX1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormAddComponent";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Components";
            base.ResumeLayout(false);
        }
    }
}
