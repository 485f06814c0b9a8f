/*
 * A modal dialog for creating or editing one render material: the user picks a material kind, a
 * texture from a supplied path list and a name, and edits the remaining settings in a property
 * grid. The caller sets Filenames, and optionally MaterialInstance or Filename, before showing the
 * form. The load handler fills the texture list and selects a type, which raises the type handler
 * and builds a fresh material. The type, texture and name handlers all write into the single
 * material field, which the public properties expose. OK copies the current name and texture into
 * it and closes with DialogResult.OK; Cancel closes through the button's Cancel result.
 */
namespace TorqueXBuilder3D
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using DevComponents.Editors;
    using RenveBex.Torque.Materials;
    using RenveBex.Torque.Core;


    public class FormMaterialEditor : Office2007Form
    {
        private ButtonX btnCancel;
        private ButtonX btnOK;
        private System.Windows.Forms.PropertyGrid propertyMaterials;
        /// <summary>
        /// Path to preselect when creating a new material. It is read only when MaterialInstance is
        /// null, and it should equal one of the Filenames entries so the list selection finds it.
        /// </summary>
        public string Filename;
        /// <summary>
        /// Texture paths offered in the list, each turned into text with ToString. Position i here
        /// is list index i, which lstMaterialTextures_SelectedIndexChanged relies on when loading
        /// the preview.
        /// </summary>
        public ArrayList Filenames;
        private System.Windows.Forms.ListBox lstMaterialTextures;
        private TextBoxX txtMaterialName;
        private ComboBoxEx cboMaterialType;
        private ComboItem comboDetail;
        private ComboItem comboGeneric;
        private ComboItem comboLighting;
        private ComboItem comboSimple;
        private System.Windows.Forms.PictureBox imgPreview;
        private PanelEx panelEx1;
        private LabelX labelX4;
        private LabelX labelX3;
        private LabelX labelX2;
        private LabelX labelX1;
        /// <summary>
        /// The one instance that the handlers edit and the grid shows. Any change of type replaces
        /// it with a new object.
        /// </summary>
        private RenderMaterial material;
        private IContainer components;

        public FormMaterialEditor()
        {
            this.InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Runs both change handlers so the current name and texture are written into the
            // material before the result is returned, even if the user never left the name box or
            // changed the selection. A name the first one refuses keeps the dialog open.
            this.txtMaterialName_TextChanged(sender, e);
            if (this.txtMaterialName.Text.Contains(" "))
            {
                return;
            }
            this.lstMaterialTextures_SelectedIndexChanged(sender, e);
            // Setting DialogResult is what tells a ShowDialog caller that OK was chosen. The
            // caller then reads the edited material through MaterialInstance.
            base.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cboMaterialType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The case labels must match the ComboItem texts set in InitializeComponent. Each pick
            // builds a new material, so settings already edited in the grid are discarded.
            switch (this.cboMaterialType.SelectedItem.ToString())
            {
                case "Simple Material":
                    this.material = new SimpleMaterial();
                    ((SimpleMaterial)this.material).TextureFilename = this.lstMaterialTextures.Text;
                    this.propertyMaterials.SelectedObject = this.material;
                    break;

                case "Detail Material":
                    this.material = new DetailMaterial();
                    ((DetailMaterial)this.material).TextureFilename = this.lstMaterialTextures.Text;
                    this.propertyMaterials.SelectedObject = this.material;
                    break;

                case "Generic Shader Material":
                    // No texture is set for this type, and the texture handler only renames it.
                    this.material = new GenericMaterial();
                    this.propertyMaterials.SelectedObject = this.material;
                    break;

                case "Lighting Material":
                    this.material = new LightingMaterial();
                    ((LightingMaterial)this.material).TextureFilename = this.lstMaterialTextures.Text;
                    this.propertyMaterials.SelectedObject = this.material;
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FormMaterialEditor_Load(object sender, EventArgs e)
        {
            // Filenames must be assigned before the form loads. The list is filled in the same
            // order, so list indices can be used to index Filenames later.
            for (int i = 0; i < this.Filenames.Count; i++)
            {
                this.lstMaterialTextures.Items.Add(this.Filenames[i].ToString());
            }
            // A non-null instance means edit mode; otherwise a new material is set up from
            // Filename.
            if (this.MaterialInstance != null)
            {
                // Kept aside because the SelectedIndex assignments below replace the material
                // field.
                RenderMaterial instance = this.MaterialInstance;
                this.txtMaterialName.Text = this.MaterialInstance.Name;
                string type = this.MaterialInstance.GetType().ToString();
                // Keeps only the class name without its namespace, e.g.
                // "RenveBex.Torque.Materials.SimpleMaterial" becomes "SimpleMaterial".
                type = type.Substring(type.LastIndexOf(".") + 1);
                switch (type)
                {
                    case "SimpleMaterial":
                        this.imgPreview.ImageLocation = ((SimpleMaterial)this.MaterialInstance).TextureFilename.Replace('\\', '/');
                        // This raises the texture handler. On a freshly loaded form no type is
                        // selected yet, so that handler only loads the preview and leaves the
                        // material alone. A path that is not among the entries leaves nothing
                        // selected.
                        this.lstMaterialTextures.SelectedItem = ((SimpleMaterial)this.MaterialInstance).TextureFilename;
                        // Indices follow the order of the combo items: Detail 0, Generic 1,
                        // Lighting 2, Simple 3. Setting the index raises
                        // cboMaterialType_SelectedIndexChanged, which makes a new instance of that
                        // type; the edited one is put back below.
                        this.cboMaterialType.SelectedIndex = 3;
                        break;

                    case "DetailMaterial":
                        this.imgPreview.ImageLocation = ((DetailMaterial)this.MaterialInstance).TextureFilename.Replace('\\', '/');
                        this.lstMaterialTextures.SelectedItem = ((DetailMaterial)this.MaterialInstance).TextureFilename;
                        this.cboMaterialType.SelectedIndex = 0;
                        break;

                    case "GenericMaterial":
                        // Only the type is set, with no texture or preview.
                        this.cboMaterialType.SelectedIndex = 1;
                        break;

                    case "LightingMaterial":
                        this.imgPreview.ImageLocation = ((LightingMaterial)this.MaterialInstance).TextureFilename.Replace('\\', '/');
                        this.lstMaterialTextures.SelectedItem = ((LightingMaterial)this.MaterialInstance).TextureFilename;
                        this.cboMaterialType.SelectedIndex = 2;
                        break;
                }
                // The material being edited keeps its settings, not the new one the type handler made.
                this.MaterialInstance = instance;
                this.propertyMaterials.SelectedObject = this.MaterialInstance;
            }
            else if ((this.Filename != null) && (this.Filename.Length > 0))
            {
                // The path is loaded directly rather than by list index, because the selection is
                // made on the next line.
                this.imgPreview.Load(this.Filename.Replace('\\', '/'));
                this.lstMaterialTextures.SelectedItem = this.Filename;
                // Index 3 is Simple Material, so this creates a SimpleMaterial whose
                // TextureFilename is the entry just selected.
                this.cboMaterialType.SelectedIndex = 3;
                // This must come after the type is chosen. Setting the text raises the name
                // handler, which only renames a non-null material, so the new material gets
                // "Material1". If neither MaterialInstance nor a non-empty Filename is given, no
                // type is selected and the material stays null until the user picks one.
                this.txtMaterialName.Text = "Material1";
            }
        }

        private void imgPreview_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds and lays out the controls. The combo items are added in the order Detail,
        /// Generic, Lighting, Simple, which fixes the indices 0 to 3 used in the load handler. The
        /// name handler is wired to both TextChanged and Leave. The Cancel button carries
        /// DialogResult.Cancel and is also the form's CancelButton, so Escape cancels.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new ButtonX();
            this.btnOK = new ButtonX();
            this.propertyMaterials = new System.Windows.Forms.PropertyGrid();
            this.lstMaterialTextures = new System.Windows.Forms.ListBox();
            this.txtMaterialName = new TextBoxX();
            this.cboMaterialType = new ComboBoxEx();
            this.comboDetail = new ComboItem();
            this.comboGeneric = new ComboItem();
            this.comboLighting = new ComboItem();
            this.comboSimple = new ComboItem();
            this.imgPreview = new System.Windows.Forms.PictureBox();
            this.panelEx1 = new PanelEx();
            this.labelX4 = new LabelX();
            this.labelX3 = new LabelX();
            this.labelX2 = new LabelX();
            this.labelX1 = new LabelX();
            ((System.ComponentModel.ISupportInitialize)this.imgPreview).BeginInit();
            this.panelEx1.SuspendLayout();
            base.SuspendLayout();
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(758, 429);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnOK.Location = new System.Drawing.Point(677, 429);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.propertyMaterials.HelpVisible = false;
            this.propertyMaterials.Location = new System.Drawing.Point(115, 219);
            this.propertyMaterials.Name = "propertyMaterials";
            this.propertyMaterials.Size = new System.Drawing.Size(313, 203);
            this.propertyMaterials.TabIndex = 7;
            this.propertyMaterials.ToolbarVisible = false;
            this.lstMaterialTextures.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lstMaterialTextures.FormattingEnabled = true;
            this.lstMaterialTextures.HorizontalScrollbar = true;
            this.lstMaterialTextures.Location = new System.Drawing.Point(115, 66);
            this.lstMaterialTextures.Name = "lstMaterialTextures";
            this.lstMaterialTextures.Size = new System.Drawing.Size(313, 147);
            this.lstMaterialTextures.TabIndex = 5;
            this.lstMaterialTextures.SelectedIndexChanged += new EventHandler(this.lstMaterialTextures_SelectedIndexChanged);
            this.txtMaterialName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMaterialName.Border.Class = "TextBoxBorder";
            this.txtMaterialName.Location = new System.Drawing.Point(115, 12);
            this.txtMaterialName.Name = "txtMaterialName";
            this.txtMaterialName.Size = new System.Drawing.Size(313, 21);
            this.txtMaterialName.TabIndex = 1;
            this.txtMaterialName.Leave += new EventHandler(this.txtMaterialName_TextChanged);
            this.txtMaterialName.TextChanged += new EventHandler(this.txtMaterialName_TextChanged);
            this.cboMaterialType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cboMaterialType.DisplayMember = "Text";
            this.cboMaterialType.DrawMode = DrawMode.OwnerDrawFixed;
            this.cboMaterialType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboMaterialType.FormattingEnabled = true;
            this.cboMaterialType.Items.AddRange(new object[] { this.comboDetail, this.comboGeneric, this.comboLighting, this.comboSimple });
            this.cboMaterialType.Location = new System.Drawing.Point(115, 39);
            this.cboMaterialType.Name = "cboMaterialType";
            this.cboMaterialType.Size = new System.Drawing.Size(313, 21);
            this.cboMaterialType.TabIndex = 3;
            this.cboMaterialType.SelectedIndexChanged += new EventHandler(this.cboMaterialType_SelectedIndexChanged);
            this.comboDetail.Text = "Detail Material";
            this.comboGeneric.Text = "Generic Shader Material";
            this.comboLighting.Text = "Lighting Material";
            this.comboSimple.Text = "Simple Material";
            this.imgPreview.BackColor = System.Drawing.Color.Transparent;
            this.imgPreview.BorderStyle = BorderStyle.FixedSingle;
            this.imgPreview.Cursor = Cursors.Default;
            this.imgPreview.Location = new System.Drawing.Point(444, 12);
            this.imgPreview.Name = "imgPreview";
            this.imgPreview.Size = new System.Drawing.Size(389, 410);
            this.imgPreview.SizeMode = PictureBoxSizeMode.CenterImage;
            this.imgPreview.TabIndex = 23;
            this.imgPreview.TabStop = false;
            this.imgPreview.Click += new EventHandler(this.imgPreview_Click);
            this.panelEx1.CanvasColor = SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            this.panelEx1.Controls.Add(this.labelX4);
            this.panelEx1.Controls.Add(this.labelX3);
            this.panelEx1.Controls.Add(this.labelX2);
            this.panelEx1.Controls.Add(this.labelX1);
            this.panelEx1.Dock = DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(845, 461);
            this.panelEx1.Style.Alignment = StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 24;
            this.labelX4.Location = new System.Drawing.Point(15, 219);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(75, 23);
            this.labelX4.TabIndex = 3;
            this.labelX4.Text = "Properties:";
            this.labelX3.Location = new System.Drawing.Point(15, 66);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(75, 23);
            this.labelX3.TabIndex = 2;
            this.labelX3.Text = "Textures:";
            this.labelX2.Location = new System.Drawing.Point(15, 39);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(75, 23);
            this.labelX2.TabIndex = 1;
            this.labelX2.Text = "Type:";
            this.labelX1.Location = new System.Drawing.Point(15, 12);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(75, 23);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "Name:";
            base.AcceptButton = this.btnOK;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new System.Drawing.Size(845, 461);
            base.Controls.Add(this.imgPreview);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.propertyMaterials);
            base.Controls.Add(this.lstMaterialTextures);
            base.Controls.Add(this.txtMaterialName);
            base.Controls.Add(this.cboMaterialType);
            base.Controls.Add(this.panelEx1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormMaterialEditor";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Material Editor";
            base.Load += new EventHandler(this.FormMaterialEditor_Load);
            ((System.ComponentModel.ISupportInitialize)this.imgPreview).EndInit();
            this.panelEx1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void lstMaterialTextures_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so the preview is left unchanged.
            if (this.lstMaterialTextures.SelectedIndex >= 0)
            {
                // The preview is loaded from Filenames by index, not from the list text. The two
                // agree only because the load handler added the entries in the same order.
                this.imgPreview.Load(this.Filenames[this.lstMaterialTextures.SelectedIndex].ToString().Replace('\\', '/'));
            }
            // The casts below assume the material was created to match the selected type. Both
            // this handler and the type handler keep those two in step. With no texture picked,
            // the material keeps the texture it has.
            if (this.cboMaterialType.SelectedItem != null && this.lstMaterialTextures.SelectedIndex >= 0)
            {
                switch (this.cboMaterialType.SelectedItem.ToString())
                {
                    case "Simple Material":
                        ((SimpleMaterial)this.material).TextureFilename = this.lstMaterialTextures.Text;
                        // The name is copied here as well, so a texture change also refreshes it.
                        // When reached from btnOK_Click, this runs only after the space check has
                        // passed.
                        this.material.Name = this.txtMaterialName.Text;
                        break;

                    case "Detail Material":
                        ((DetailMaterial)this.material).TextureFilename = this.lstMaterialTextures.Text;
                        this.material.Name = this.txtMaterialName.Text;
                        break;

                    case "Generic Shader Material":
                        this.material.Name = this.txtMaterialName.Text;
                        break;

                    case "Lighting Material":
                        ((LightingMaterial)this.material).TextureFilename = this.lstMaterialTextures.Text;
                        this.material.Name = this.txtMaterialName.Text;
                        break;
                }
            }
        }

        private void txtMaterialName_TextChanged(object sender, EventArgs e)
        {
            // This handler runs on every keystroke and again when the box loses focus. A name with
            // a space is not applied, and the material keeps its previous name.
            if (this.material != null)
            {
                if (this.txtMaterialName.Text.Contains(" "))
                {
                    // Shown each time the handler runs while a space remains, so typing further,
                    // leaving the box or pressing OK shows it again.
                    MessageBoxEx.Show("A Material Name can not include spaces and must begin with a letter.", "Invalid Material Name");
                }
                else
                {
                    this.material.Name = this.txtMaterialName.Text;
                }
            }
        }

        /// <summary>
        /// Assign this before showing the form to edit an existing material. Leave it null to
        /// create a new one.
        /// </summary>
        public RenderMaterial MaterialInstance
        {
            get
            {
                return this.material;
            }
            set
            {
                // Only the field is replaced. The controls are filled from this value once, in the
                // load handler, so it should be set before the form is shown.
                this.material = value;
            }
        }

        /// <summary>
        /// Requires a material to be set; otherwise this dereferences null.
        /// </summary>
        public string MaterialName
        {
            get
            {
                return this.material.Name;
            }
            set
            {
                this.material.Name = value;
            }
        }
    }
}
