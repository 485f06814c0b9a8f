/*
 * Shows a dialog that offers ready-made asset packages by category and adds the one the user picks
 * to the open project. Picking a category clears the package list and refills it with hard-coded
 * names; only the Skies and Terrains indices add any names. On a confirmed Add, the handler builds
 * a list of source file paths under the application data path. It passes that list to
 * FormImportAsset.RemoteControl together with a destination folder in the project and the project
 * file, and then asks the TorqueXBuilderGame singleton to create the sky or terrain. Two orders
 * have to stay in step: the combo order set by AddRange in InitializeComponent, and the order of
 * names in the list, which the case labels in btnAddAsset_Click depend on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using DevComponents.DotNetBar;
using RenveBex.Torque.Materials;

namespace TorqueXBuilder3D
{
    /// <summary>
    /// Asset library dialog: lists the ready-made packages for the chosen category and, once the
    /// user confirms, copies a package's files into the open project and creates the matching scene
    /// object.
    /// </summary>
    public class FormAssetLibrary : Office2007Form
    {
        private int _packageID;
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips
        /// releasing it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ButtonX btnAddAsset;
        private DevComponents.DotNetBar.ButtonX btnClose;
        /// <summary>
        /// Shown in List view as plain names. btnAddAsset_Click uses the position of the selected
        /// name, not its text, to choose a package.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ListViewEx lstAvailableAssets;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.ButtonX btnFindMore;
        private LabelX labelX2;
        /// <summary>
        /// Set to DropDownList style, so the user can only pick one of the five items and cannot
        /// type a value. SelectedIndex is -1 until the Load handler sets it, and 0 to 4 after that.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ComboBoxEx cboCategory;
        /// <summary>
        /// The field numbers don't follow list position: AddRange puts comboItem2 (Skies) first,
        /// comboItem3 (Models) second and comboItem1 (Terrains) third, so Terrains is index 2.
        /// </summary>
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.Editors.ComboItem comboItem3;
        private DevComponents.Editors.ComboItem comboItem4;
        private DevComponents.Editors.ComboItem comboItem5;

        /// <summary>
        /// InitializeComponent has to run before anything touches a control, because every control
        /// field is null until it creates them. The category list stays empty until the Load
        /// handler picks an index.
        /// </summary>
        public FormAssetLibrary()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once, before the form is first shown. Until then the combo has no selection and the
        /// package list has no items.
        /// </summary>
        private void FormAssetLibrary_Load(object sender, EventArgs e)
        {
            // Setting the index raises SelectedIndexChanged, so the list is already filled when
            // the dialog first appears.
            cboCategory.SelectedIndex = 0;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Leaves without copying anything into the project or creating any scene object.
            this.Close();
        }

        /// <summary>
        /// Refills the package list each time the category changes. Indices here follow the order
        /// the items were added in: Skies, Models, Terrains, Textures, Effects.
        /// </summary>
        private void cboCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first keeps packages from an earlier category out of the list. A category
            // with no case here leaves the list empty.
            lstAvailableAssets.Items.Clear();
            // An index of -1 and the indices 3 and 4 (Textures, Effects) match no case, so the
            // Clear above leaves the list empty for them.
            switch (cboCategory.SelectedIndex)
            {
                // Skies. The six names take positions 0 to 5, and those are the case labels of the
                // sky switch in btnAddAsset_Click. Dusk at 0 imports the dusk faces and Space at 5
                // imports the space faces.
                case 0:
                    lstAvailableAssets.Items.Add("Dusk");
                    lstAvailableAssets.Items.Add("Bright");
                    lstAvailableAssets.Items.Add("Night");
                    lstAvailableAssets.Items.Add("Storm");
                    lstAvailableAssets.Items.Add("Surreal");
                    lstAvailableAssets.Items.Add("Space");
                    break;
                // Models has its own case but adds no names. With an empty list nothing can be
                // selected, so Add imports nothing for this category and only closes the dialog.
                case 1:
                   
                    break;
                // Terrains. The three names take positions 0 to 2, and btnAddAsset_Click reads
                // them back through SelectedIndices[0] in the terrain switch.
                case 2:
                    lstAvailableAssets.Items.Add("Rough Desert");
                    lstAvailableAssets.Items.Add("Rolling Green Hills");
                    lstAvailableAssets.Items.Add("Flat Surface");
                    break;
            }
        }

        /// <summary>
        /// Asks for confirmation, then imports the selected package. If the user answers No,
        /// nothing is copied and the dialog stays open.
        /// </summary>
        private void btnAddAsset_Click(object sender, EventArgs e)
        {
            // One list serves whichever branch runs. It is created empty on each click, so no
            // paths carry over from an earlier click or from a different package.
            ArrayList al = new ArrayList();
            // Created on every click, even when the user answers No. This method only calls its
            // RemoteControl method and never shows it as a form.
            FormImportAsset import = new FormImportAsset();
         
            // The message box is owned by the main form, not by this dialog. The import code runs
            // only on a Yes answer.
            if (MessageBox.Show(TorqueXBuilderGame.Instance.MainForm, 
                                "Are you sure you want to add this asset package to your game?", 
                                "Confirmation", 
                                MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                // Both checks are needed. Without a selection, SelectedIndices[0] would throw, so
                // an empty selection just falls through to Close.
                if (cboCategory.SelectedIndex == 0 && lstAvailableAssets.SelectedIndices.Count > 0)
                {
                    // The list index matches the order the names were added in the handler above.
                    // A new sky needs its name added there and a case added here at the same
                    // position.
                    switch (lstAvailableAssets.SelectedIndices[0])
                    {
                        // Each sky case imports six cube faces named <name>_back, _bottom, _front,
                        // _left, _right and _top, and then passes the same <name> to CreateSky.
                        // For example, "dusk" resolves to ...\data\skies\dusk_back.jpg and the
                        // other five faces.
                        case 0:
                            //setup array list
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\dusk_back.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\dusk_bottom.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\dusk_front.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\dusk_left.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\dusk_right.jpg");
                            // After the sixth Add, al holds the faces in the order back, bottom,
                            // front, left, right, top. RemoteControl gets them with
                            // ProjectDataDirectory plus \skies as the destination, so a data
                            // directory of <project data> gives <project data>\skies.
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\dusk_top.jpg");

                            //import directly
                            import.RemoteControl(al, 
                                TorqueXBuilderGame.Instance.MainForm.ProjectDataDirectory + "\\skies",
                                TorqueXBuilderGame.Instance.MainForm.ProjectFile);

                            //create sky object
                            TorqueXBuilderGame.Instance.CreateSky(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath,
                                    "dusk");
                            // CreateSky receives the application data path, the same root the six
                            // source paths were built from, not the project folder they were just
                            // copied to.
                            break;
                        // Same three steps as case 0. Only the prefix "bright" changes, in all six
                        // paths and in the name given to CreateSky.
                        case 1:

                            //setup array list
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\bright_back.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\bright_bottom.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\bright_front.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\bright_left.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\bright_right.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\bright_top.jpg");

                            //import directly
                            import.RemoteControl(al,
                                TorqueXBuilderGame.Instance.MainForm.ProjectDataDirectory + "\\skies",
                                TorqueXBuilderGame.Instance.MainForm.ProjectFile);

                            //create sky object
                            TorqueXBuilderGame.Instance.CreateSky(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath,
                                    "bright");
                            break;
                        // Same steps with the prefix "night", for the third name in the list.
                        case 2:

                            //setup array list
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\night_back.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\night_bottom.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\night_front.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\night_left.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\night_right.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\night_top.jpg");

                            //import directly
                            import.RemoteControl(al,
                                TorqueXBuilderGame.Instance.MainForm.ProjectDataDirectory + "\\skies",
                                TorqueXBuilderGame.Instance.MainForm.ProjectFile);

                            //create sky object
                            TorqueXBuilderGame.Instance.CreateSky(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath,
                                    "night");
                            break;
                        // Same steps with the prefix "storm", for the fourth name in the list.
                        case 3:

                            //setup array list
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\storm_back.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\storm_bottom.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\storm_front.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\storm_left.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\storm_right.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\storm_top.jpg");

                            //import directly
                            import.RemoteControl(al,
                                TorqueXBuilderGame.Instance.MainForm.ProjectDataDirectory + "\\skies",
                                TorqueXBuilderGame.Instance.MainForm.ProjectFile);

                            //create sky object
                            TorqueXBuilderGame.Instance.CreateSky(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath,
                                    "storm");
                            break;
                        // Same steps with the prefix "surreal", for the fifth name in the list.
                        case 4:

                            //setup array list
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\surreal_back.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\surreal_bottom.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\surreal_front.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\surreal_left.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\surreal_right.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\surreal_top.jpg");

                            //import directly
                            import.RemoteControl(al,
                                TorqueXBuilderGame.Instance.MainForm.ProjectDataDirectory + "\\skies",
                                TorqueXBuilderGame.Instance.MainForm.ProjectFile);

                            //create sky object
                            TorqueXBuilderGame.Instance.CreateSky(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath,
                                    "surreal");
                            break;
                        // Same steps with the prefix "space", for the sixth and last name. The
                        // list holds exactly six sky names, so every sky position has a case.
                        case 5:

                            //setup array list
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\space_back.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\space_bottom.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\space_front.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\space_left.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\space_right.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\space_top.jpg");

                            //import directly
                            import.RemoteControl(al,
                                TorqueXBuilderGame.Instance.MainForm.ProjectDataDirectory + "\\skies",
                                TorqueXBuilderGame.Instance.MainForm.ProjectFile);

                            //create sky object
                            TorqueXBuilderGame.Instance.CreateSky(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath,
                                    "space");
                            break;
                    }
                }
            

                // Created before the category test but filled only in the terrain cases. In every
                // other path it goes unused.
                DetailMaterial detail = new DetailMaterial();

                // Can't run in the same click as the sky branch because the category index can't
                // be both 0 and 2, so the shared list al only ever holds one package's files.
                if (cboCategory.SelectedIndex == 2 && lstAvailableAssets.SelectedIndices.Count > 0)
                {
                    // As in the sky switch, only the first entry of SelectedIndices is read. Any
                    // further selected items are ignored, and only one package is imported per
                    // click.
                    switch (lstAvailableAssets.SelectedIndices[0])
                    {
                        // The terrain files are copied into the project's terrains folder before
                        // the terrain object is created, so the project already holds the files
                        // the terrain names.
                        case 0:
                            //setup array list
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\terrains\\Desert01.png");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\terrains\\lightmap.png");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\terrains\\SandDetail01.png");
                            // All four paths sit directly in data\terrains and are copied to
                            // ProjectDataDirectory plus \terrains, the same destination the other
                            // terrain case uses.
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\terrains\\terrain.ter");
                            
                            //import directly
                            import.RemoteControl(al,
                                TorqueXBuilderGame.Instance.MainForm.ProjectDataDirectory + "\\terrains",
                                TorqueXBuilderGame.Instance.MainForm.ProjectFile);

                            // Both terrain cases give the material this same name. They differ
                            // only in the texture name.
                            detail.Name = "TerrainDetailMaterial";
                            // Forward slashes and no extension, unlike the backslashed source
                            // paths above. This is a name the material uses inside the project,
                            // not a path on disk.
                            detail.TextureFilename = "data/terrains/SandDetail01";
                            // Sets how often the detail texture repeats across the terrain.
                            detail.DetailTextureRepeat = 256;

                             // Takes the application data path and the detail material set just
                             // above, so the material's fields must be assigned before this call.
                             TorqueXBuilderGame.Instance.CreateTGETerrain(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath,
                                detail);



                            // Unlike the sky cases, the terrain call takes no package name. Which
                            // terrain is built depends only on the path and on the material passed
                            // in.
                            break;
                        case 1:

                            //setup array list
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\terrains\\BlackOakHollowFallDay.ter");
                            // These textures come from a BlackOakHallow subfolder, while the .ter
                            // file above them sits directly in data\terrains. All nine paths still
                            // go to the single terrains destination given to RemoteControl.
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\terrains\\BlackOakHallow\\BOHDetail06.png");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\terrains\\BlackOakHallow\\Dirt01.png");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\terrains\\BlackOakHallow\\Dirt02.png");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\terrains\\BlackOakHallow\\Dirt04.png");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\terrains\\BlackOakHallow\\FarmLand01.png");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\terrains\\BlackOakHallow\\FarmLand02.png");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\terrains\\BlackOakHallow\\lightmap.png");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\terrains\\BlackOakHallow\\lightmap2.png");

                            //import directly
                            import.RemoteControl(al,
                                TorqueXBuilderGame.Instance.MainForm.ProjectDataDirectory + "\\terrains",
                                TorqueXBuilderGame.Instance.MainForm.ProjectFile);

                            detail.Name = "TerrainDetailMaterial";
                            // The detail texture copied with this package above.
                            detail.TextureFilename = "data/terrains/BOHDetail06";
                            // The same repeat value as the desert case, so both terrains tile
                            // their detail texture at the same rate.
                            detail.DetailTextureRepeat = 256;

                             // As in case 0, this call gets the application data path and the
                             // material, and it runs after RemoteControl has copied the nine
                             // files.
                             TorqueXBuilderGame.Instance.CreateTGETerrain(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath,
                                detail);



                            break;
                        case 2:

                            //setup array list
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\night_back.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\night_bottom.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\night_front.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\night_left.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\night_right.jpg");
                            al.Add(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath + "\\data\\skies\\night_top.jpg");

                            //import directly
                            import.RemoteControl(al,
                                TorqueXBuilderGame.Instance.MainForm.ProjectDataDirectory + "\\skies",
                                TorqueXBuilderGame.Instance.MainForm.ProjectFile);

                            //create sky object
                            TorqueXBuilderGame.Instance.CreateSky(TorqueXBuilderGame.Instance.MainForm.ApplicationDataPath,
                                    "night");
                            // A position outside 0 to 2 matches no case in this switch, so the
                            // handler moves on to Close without importing anything.
                            break;
                    }
                }
                // Runs after any confirmed answer, whether or not a package was imported.
                this.Close();



            }
        }

        /// <summary>
        /// Standard designer disposal. components is null when no designer component needed a
        /// container, hence the null check.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, the call comes from the finalizer, so other managed objects
            // such as the container are left alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Called whether or not components exists, and after it, so the base form cleanup runs
            // in both cases.
            base.Dispose(disposing);
        }
      
        /// <summary>
        /// Designer-generated layout. The handlers are attached here, so removing an event line
        /// disconnects the matching handler above.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnAddAsset = new DevComponents.DotNetBar.ButtonX();
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.lstAvailableAssets = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.btnFindMore = new DevComponents.DotNetBar.ButtonX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.cboCategory = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.comboItem3 = new DevComponents.Editors.ComboItem();
            this.comboItem4 = new DevComponents.Editors.ComboItem();
            this.comboItem5 = new DevComponents.Editors.ComboItem();
            this.SuspendLayout();
            // 
            // btnAddAsset
            // 
            this.btnAddAsset.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAddAsset.ColorTable = DevComponents.DotNetBar.eButtonColor.Magenta;
            this.btnAddAsset.Location = new System.Drawing.Point(218, 246);
            this.btnAddAsset.Name = "btnAddAsset";
            this.btnAddAsset.Size = new System.Drawing.Size(165, 23);
            this.btnAddAsset.TabIndex = 0;
            this.btnAddAsset.Text = "Add Asset to Game Project";
            this.btnAddAsset.Click += new System.EventHandler(this.btnAddAsset_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.Magenta;
            this.btnClose.Location = new System.Drawing.Point(389, 246);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lstAvailableAssets
            // 
            this.lstAvailableAssets.Border.Class = "ListViewBorder";
            this.lstAvailableAssets.Location = new System.Drawing.Point(13, 69);
            this.lstAvailableAssets.Name = "lstAvailableAssets";
            this.lstAvailableAssets.Size = new System.Drawing.Size(451, 171);
            this.lstAvailableAssets.TabIndex = 2;
            this.lstAvailableAssets.UseCompatibleStateImageBehavior = false;
            this.lstAvailableAssets.View = System.Windows.Forms.View.List;
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(13, 40);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(202, 23);
            this.labelX1.TabIndex = 3;
            this.labelX1.Text = "Art Assets Available ";
            // 
            // btnFindMore
            // 
            this.btnFindMore.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnFindMore.ColorTable = DevComponents.DotNetBar.eButtonColor.Magenta;
            this.btnFindMore.Location = new System.Drawing.Point(389, 40);
            this.btnFindMore.Name = "btnFindMore";
            this.btnFindMore.Size = new System.Drawing.Size(75, 23);
            this.btnFindMore.TabIndex = 4;
            this.btnFindMore.Text = "Find More...";
            // 
            // labelX2
            // 
            this.labelX2.Location = new System.Drawing.Point(13, 11);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(75, 23);
            this.labelX2.TabIndex = 5;
            this.labelX2.Text = "Category";
            // 
            // cboCategory
            // 
            this.cboCategory.DisplayMember = "Text";
            this.cboCategory.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCategory.FormattingEnabled = true;
            this.cboCategory.Items.AddRange(new object[] {
            this.comboItem2,
            this.comboItem3,
            this.comboItem1,
            this.comboItem4,
            this.comboItem5});
            this.cboCategory.Location = new System.Drawing.Point(70, 12);
            this.cboCategory.Name = "cboCategory";
            this.cboCategory.Size = new System.Drawing.Size(145, 21);
            this.cboCategory.TabIndex = 7;
            this.cboCategory.SelectedIndexChanged += new System.EventHandler(this.cboCategory_SelectedIndexChanged);
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "Terrains";
            // 
            // comboItem2
            // 
            this.comboItem2.Text = "Skies";
            // 
            // comboItem3
            // 
            this.comboItem3.Text = "Models";
            // 
            // comboItem4
            // 
            this.comboItem4.Text = "Textures";
            // 
            // comboItem5
            // 
            this.comboItem5.Text = "Effects";
            // 
            // FormAssetLibrary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(476, 279);
            this.Controls.Add(this.cboCategory);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.btnFindMore);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.lstAvailableAssets);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnAddAsset);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormAssetLibrary";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Asset Library";
            this.Load += new System.EventHandler(this.FormAssetLibrary_Load);
            this.ResumeLayout(false);

        }
    }
}
