/*
 * Loads and saves the editor's own settings, and handles opening projects and opening, creating
 * and saving scenes. The constructor reads window size, toolbar size, tag display, aspect ratio
 * and colour scheme from the XML config file beside the executable. Load then reads up to five
 * recent project entries into the File menu and _projects, and FormClosing writes the size and
 * that list back. Opening a project, from the dialog or a recent item, goes through OpenProject:
 * it derives the root, data and runtime paths from the .csproj path, points the game and resource
 * manager at the runtime folder, builds the asset trees and enables the editing controls. The
 * scene handlers share _sceneFilename and _isSceneSaved, and a save serializes the game into
 * autogen.xml, loads that into the XML editor, then writes the editor's text to the scene file.
 */
namespace TorqueXBuilder3D
{
    using System;
    using System.Collections;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;

    public partial class FormMain : Office2007Form
    {
        public string ApplicationDataPath
        {
            // Set to the startup folder in the constructor; the emptyLevel template,
            // myschema.txschema, autogen.xml and the config file are all read from here.
            get { return this._pathToApplicationData; }
        }

        public string ProjectFile
        {
            // Empty until a project is opened; after OpenProject it holds the .csproj path with
            // every '/' turned into '\'.
            get { return this._pathToProjectFile; }
        }

        public string ProjectDirectory
        {
            // The project file path cut at its last backslash, e.g. "C:\Games\MyGame\Game.csproj"
            // gives "C:\Games\MyGame".
            get { return this._pathToProjectRootFolder; }
        }

        public string ProjectDataDirectory
        {
            // Root folder plus "\data"; the scene open and save dialogs start in its "levels"
            // subfolder.
            get { return this._pathToProjectDataFolder; }
        }

        public string GameFolder
        {
            // Root folder plus the project's output path, or the swapped Debug/Release folder;
            // OpenProject recomputes it on every open, replacing any value set here.
            get { return this._pathToProjectRuntimeFolder; }
            set { this._pathToProjectRuntimeFolder = value; }
        }

        public string GameDataFolder
        {
            // Runtime folder plus "\data"; OpenProject refuses to finish loading when this folder
            // does not exist.
            get { return this._pathToProjectRuntimeDataFolder; }
            set { this._pathToProjectRuntimeDataFolder = value; }
        }

        public TorqueXBuilderGame GameInstance
        {
            // The project and scene handlers in this class call it directly (LoadScene,
            // Serializer, Camera), so it must be assigned before any of them run.
            get { return this._Game; }
            set { this._Game = value; }
        }

        public IntPtr PanelHandle
        {
            get
            {
                // Reading Control.Handle would force the window handle to be created, so this
                // returns IntPtr.Zero until the panel has created its handle itself.
                if (panelViewport.IsHandleCreated == false) {
                    return IntPtr.Zero;
                }

                return panelViewport.Handle;
            }
        }

        public Panel Panel3D
        {
            get { return this.panelViewport; }
        }

        public bool IsSceneSaved
        {
            // Starts true; the save handlers set it true, and the New and Exit handlers prompt the
            // user only while it is false.
            get { return this._isSceneSaved; }
            set { this._isSceneSaved = value; }
        }

        public bool ShowPositionTags
        {
            // Read straight from the menu check state, so it reflects the constructor's "showtags"
            // setting and any later toggling.
            get { return menuViewShowTags.Checked; }
        }

        public DisplayScaleMode DisplayMode
        {
            get { return this._displayMode; }
            // Chosen by the constructor from the "aspectratio" setting, falling back to 4:3 for an
            // unknown value.
            set { this._displayMode = value; }
        }

        public float SliderValue
        {
            // OpenProject divides this same value by 10 to get the camera move speed, e.g. 50
            // gives 5.
            get { return this.sliderViewportMoveSpeed.Value; }
        }

        /// <summary>
        /// A leading backslash plus the project's output path, e.g. "\bin\x86\Debug"; appended to
        /// the root folder to form the runtime folder.
        /// </summary>
        private string _binaryPath = "";
        private string _pathToProjectFile = "";
        private string _pathToProjectRootFolder = "";
        private string _pathToProjectDataFolder = "";
        private string _pathToProjectRuntimeFolder = "";
        private string _pathToProjectRuntimeDataFolder = "";
        /// <summary>
        /// Runtime folder, a backslash, the output assembly name and ".exe".
        /// </summary>
        private string _pathToProjectRuntimeApplication = "";
        private string _pathToApplicationData = "";
        private string _pathToApplication = "";
        /// <summary>
        /// An empty value makes Save fall through to Save As; OpenProject and New point it at the
        /// project's emptyLevel.txscene.
        /// </summary>
        private string _sceneFilename = "";
        private string _applicationName = "Torque X Builder 3D";
        /// <summary>
        /// Component names read from myschema.txschema; OpenProject clears it before reading again,
        /// so reopening a project does not duplicate entries.
        /// </summary>
        private ArrayList _arrayComponents = new ArrayList();
        private ArrayList _arrayTextures = new ArrayList();
        private ArrayList _plugins = new ArrayList();
        /// <summary>
        /// Recent project paths: Load appends them in slot order, OpenProject puts new paths at the
        /// front, and FormClosing writes back the first five.
        /// </summary>
        private ArrayList _projects = new ArrayList();
        public bool _isSceneSaved = true;
        private DateTime dateLastSchemaChange = DateTime.Now;
        public Microsoft.Xna.Framework.Vector2 vectorViewportOrigin = Microsoft.Xna.Framework.Vector2.Zero;

        // constructors
        public FormMain()
        {
            this.InitializeComponent();
            // Forces en-US culture on the UI thread, so numbers are parsed and formatted with
            // en-US separators whatever the user's regional settings.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            if (File.Exists(_pathToApplication + @"\Layout.prefs")) {
                this.dotNetBarManager.LoadLayout("Layout.prefs");
            }

            this.Text = this._applicationName;
            // Every config and layout path below is built from this startup folder.
            this._pathToApplication = Application.StartupPath;
            this._pathToApplicationData = this._pathToApplication;

            System.Xml.XmlNode node = null;
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            // Each setting below reads node.FirstChild.Value, so each element must exist and hold
            // text; a missing element throws out of the constructor.
            document.Load(_pathToApplication + @"\TorqueXBuilder3D.exe.config");
            System.Xml.XmlNode docRootNode = document.DocumentElement;

            node = docRootNode.SelectSingleNode("/configuration/settings/width");
            // Int32.Parse throws a FormatException for non-numeric text, which also escapes the
            // constructor.
            this.Width = System.Int32.Parse(node.FirstChild.Value);

            node = docRootNode.SelectSingleNode("/configuration/settings/height");
            this.Height = System.Int32.Parse(node.FirstChild.Value);

            node = docRootNode.SelectSingleNode("/configuration/settings/toolbarsize");
            // Values other than "Small" and "Large" leave the toolbar as the designer built it.
            if (node.FirstChild.Value == "Small") {
                this.ShowLargeToolbar(false);
            } else if (node.FirstChild.Value == "Large") {
                this.ShowLargeToolbar(true);
            }

            node = docRootNode.SelectSingleNode("/configuration/settings/showtags");
            // Values other than "No" and "Yes" leave the menu's designer check state.
            if (node.FirstChild.Value == "No") {
                this.menuViewShowTags.Checked = false;
            } else if (node.FirstChild.Value == "Yes") {
                this.menuViewShowTags.Checked = true;
            }

            node = docRootNode.SelectSingleNode("/configuration/settings/aspectratio");
            // The strings map to DisplayScaleMode values; anything unrecognised becomes 4:3, the
            // same as "4:3".
            if (node.FirstChild.Value == "Stretch") {
                this._displayMode = DisplayScaleMode.Display_Stretched;
            } else if (node.FirstChild.Value == "16:9") {
                this._displayMode = DisplayScaleMode.Display_16x9;
            } else if (node.FirstChild.Value == "4:3") {
                this._displayMode = DisplayScaleMode.Display_4x3;
            } else if (node.FirstChild.Value == "1:1") {
                this._displayMode = DisplayScaleMode.Display_1x1;
            } else {
                this._displayMode = DisplayScaleMode.Display_4x3;
            }

            node = docRootNode.SelectSingleNode("/configuration/settings/colorscheme");
            // Any unknown scheme name falls back to Silver, the same as "Silver".
            switch (node.FirstChild.Value) {
                case "Silver":
                    RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(this, DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Silver);
                    break;
                case "Blue":
                    RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(this, DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Blue);
                    break;
                case "Black":
                    RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(this, DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Black);
                    break;
                default:
                    RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(this, DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Silver);
                    break;
            }

            // The form paints itself and skips background erasing, which keeps the window from
            // flashing around the 3D viewport; UpdateStyles applies the new styles at once.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint, true);
            this.UpdateStyles();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            #region Recent File Menus

            System.Xml.XmlNode node = null;
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            // The config is read again here, separately from the constructor's copy.
            document.Load(_pathToApplication + @"\TorqueXBuilder3D.exe.config");
            System.Xml.XmlNode docRootNode = document.DocumentElement;


            // Slots recent1 to recent5 each hold a path or the literal "empty". A filled slot
            // shows its menu item and the Recent submenu, and is appended to _projects. Empty
            // slots are skipped, so a filled recent3 after two empty slots ends up at index 0.
            node = docRootNode.SelectSingleNode("/configuration/settings/recent1");
            string testString = node.FirstChild.Value;
            if (testString != null && (testString.CompareTo("empty") != 0)) {
                this.menuFileRecent.Visible = true;
                this.menuRecent1.Visible = true;
                this.menuRecent1.Text = testString;
                this._projects.Add(testString);
            }

            node = docRootNode.SelectSingleNode("/configuration/settings/recent2");
            testString = node.FirstChild.Value;
            if (testString != null && (testString.CompareTo("empty") != 0)) {
                this.menuFileRecent.Visible = true;
                this.menuRecent2.Visible = true;
                this.menuRecent2.Text = testString;
                this._projects.Add(testString);
            }

            node = docRootNode.SelectSingleNode("/configuration/settings/recent3");
            testString = node.FirstChild.Value;
            if (testString != null && (testString.CompareTo("empty") != 0)) {
                this.menuFileRecent.Visible = true;
                this.menuRecent3.Visible = true;
                this.menuRecent3.Text = testString;
                this._projects.Add(testString);
            }

            node = docRootNode.SelectSingleNode("/configuration/settings/recent4");
            testString = node.FirstChild.Value;
            if (testString != null && (testString.CompareTo("empty") != 0)) {
                this.menuFileRecent.Visible = true;
                this.menuRecent4.Visible = true;
                this.menuRecent4.Text = testString;
                this._projects.Add(testString);
            }

            node = docRootNode.SelectSingleNode("/configuration/settings/recent5");
            testString = node.FirstChild.Value;
            if (testString != null && (testString.CompareTo("empty") != 0)) {
                this.menuFileRecent.Visible = true;
                this.menuRecent5.Visible = true;
                this.menuRecent5.Text = testString;
                this._projects.Add(testString);
            }
            #endregion

            if (File.Exists(_pathToApplication + @"\Layout.prefs")) {
                // Loading the saved layout can show or hide dock containers, so it runs before the
                // menu checks below are synced.
                this.dotNetBarManager.LoadLayout(_pathToApplication + @"\Layout.prefs");
            }

            this.ResizeViewport(true, true);

            // Each View menu check is set from the container's actual visibility after layout
            // loading, so toggling a check always flips the real state.
            this.menuViewShowSceneView.Checked = this.dockContainer3DScene.Visible;
            this.menuViewShowSceneData.Checked = this.dockContainerLevelData.Visible;
            this.menuViewShowSceneExplorer.Checked = this.dockContainerScene.Visible;
            this.menuViewShowProperties.Checked = this.dockContainerProperties.Visible;
            this.menuViewShowAssets.Checked = this.dockContainerAssets.Visible;
        }

        public void BlankLevelLoaded()
        {
            // The config is read on every call, so a changed "showstartup" setting applies without
            // a restart; "Yes" opens the start page through its click handler.
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.Load(_pathToApplication + @"\TorqueXBuilder3D.exe.config");
            if (document.DocumentElement.SelectSingleNode("/configuration/settings/showstartup").FirstChild.Value == "Yes") {
                this.menuProjectStartPage_Click(this, EventArgs.Empty);
            }
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the dock layout before the config is rewritten.
            this.SaveDefaultLayout();

            System.Xml.XmlDocument newDocument = new System.Xml.XmlDocument();
            newDocument.Load(_pathToApplication + @"\TorqueXBuilder3D.exe.config");
            System.Xml.XmlNode docRootNode = newDocument.DocumentElement;

            System.Xml.XmlNode node = docRootNode.SelectSingleNode("/configuration/settings/width");
            // The current window size is written back so the constructor restores it on the next
            // start.
            node.FirstChild.Value = this.Width.ToString();

            node = docRootNode.SelectSingleNode("/configuration/settings/height");
            node.FirstChild.Value = this.Height.ToString();

            // Only indices 0 to 4 are written. With seven projects the last two are dropped; with
            // two, recent3 to recent5 keep their old values. A slot element that is missing is
            // skipped.
            for (int i = 0; i < this._projects.Count; i++) {
                if (i < 5) {
                    node = docRootNode.SelectSingleNode("/configuration/settings/recent" + (i + 1));
                    if (node != null) {
                        node.FirstChild.Value = this._projects[i].ToString();
                    }
                }
            }

            // The whole document, including settings this method does not touch, is saved back
            // over the config file.
            newDocument.Save(_pathToApplication + @"\TorqueXBuilder3D.exe.config");
        }

        public void ShowLargeToolbar(bool ShowLarge)
        {
            // Top puts each icon above its text for the large style and Left puts it beside the
            // text for the small one; the slider label is shown only in the large style.
            if (ShowLarge) {
                this.btnTranslate.ImagePosition = eImagePosition.Top;
                this.btnRotate.ImagePosition = eImagePosition.Top;
                this.btnScale.ImagePosition = eImagePosition.Top;
                this.btnMoveCameraToObject.ImagePosition = eImagePosition.Top;
                this.btnMoveToCamera.ImagePosition = eImagePosition.Top;
                this.btnMoveObjectToGround.ImagePosition = eImagePosition.Top;
                this.sliderViewportMoveSpeed.LabelVisible = true;
                this.btnUndoAction.ImagePosition = eImagePosition.Top;
                this.btnRedoAction.ImagePosition = eImagePosition.Top;
                this.btnWorldSpace.ImagePosition = eImagePosition.Top;
                this.btnLocalSpace.ImagePosition = eImagePosition.Top;
                this.btnUndo.ImagePosition = eImagePosition.Top;
                this.btnRedo.ImagePosition = eImagePosition.Top;
                this.btnFind.ImagePosition = eImagePosition.Top;
                this.btnQuickFind.ImagePosition = eImagePosition.Top;
                this.btnCommit.ImagePosition = eImagePosition.Top;
                this.btnRefreshXML.ImagePosition = eImagePosition.Top;
            } else {
                this.btnTranslate.ImagePosition = eImagePosition.Left;
                this.btnRotate.ImagePosition = eImagePosition.Left;
                this.btnScale.ImagePosition = eImagePosition.Left;
                this.btnMoveCameraToObject.ImagePosition = eImagePosition.Left;
                this.btnMoveToCamera.ImagePosition = eImagePosition.Left;
                this.btnMoveObjectToGround.ImagePosition = eImagePosition.Left;
                this.sliderViewportMoveSpeed.LabelVisible = false;
                this.btnUndoAction.ImagePosition = eImagePosition.Left;
                this.btnRedoAction.ImagePosition = eImagePosition.Left;
                this.btnWorldSpace.ImagePosition = eImagePosition.Left;
                this.btnLocalSpace.ImagePosition = eImagePosition.Left;
                this.btnUndo.ImagePosition = eImagePosition.Left;
                this.btnRedo.ImagePosition = eImagePosition.Left;
                this.btnFind.ImagePosition = eImagePosition.Left;
                this.btnQuickFind.ImagePosition = eImagePosition.Left;
                this.btnCommit.ImagePosition = eImagePosition.Left;
                this.btnRefreshXML.ImagePosition = eImagePosition.Left;
            }

            // Both toolbars recompute their layout so they fit the new button sizes.
            this.barViewportToolbar.RecalcLayout();
            this.barXmlEditorToolbar.RecalcLayout();
        }


        private void menuFileExit_Click(object sender, EventArgs e)
        {
            // Yes saves through the Save handler and then closes; No closes without saving; Cancel
            // returns and keeps the form open.
            if (this._isSceneSaved == false) {
                System.Windows.Forms.DialogResult result = MessageBoxEx.Show(this, "If you continue, everything within the current scene will be lost. Do you want to save the current scene?", "Warning", MessageBoxButtons.YesNoCancel);
                if (result == System.Windows.Forms.DialogResult.Cancel) {
                    return;
                } else if (result == System.Windows.Forms.DialogResult.Yes) {
                    this.menuFileSaveScene_Click(sender, e);
                    this._isSceneSaved = true;
                }
            }
            // Close raises FormClosing, which saves the layout, window size and recent list.
            this.Close();
        }

        private void menuHelpAbout_Click(object sender, EventArgs e)
        {
            FormAbout formAbout = new FormAbout();

            // Shown modally; the reference is dropped once the dialog returns.
            formAbout.ShowDialog();
            formAbout = null;
        }

        private void menuEditPreferences_Click(object sender, EventArgs e)
        {
            FormPreferences formPreferences = new FormPreferences();

            // Gives the dialog a reference to this form; the viewport is resized only when the
            // user confirms with OK.
            formPreferences.ParentFormReference = this;
            if (formPreferences.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                this.ResizeViewport(false, false);
            }

            formPreferences = null;
        }

        private void menuFileOpenScene_Click(object sender, EventArgs e)
        {
            // The dialog starts in the project's data\levels folder, which is only meaningful once
            // a project is open.
            openFileDialog.InitialDirectory = this._pathToProjectDataFolder + @"\levels";
            openFileDialog.FileName = "*.txscene";
            openFileDialog.Filter = "Torque X Scene files (*.txscene)|*.txscene";
                
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                try {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    // The title shows the part of the path after its last backslash, e.g.
                    // "level1.txscene - Torque X Builder 3D".
                    this.Text = openFileDialog.FileName.Substring(openFileDialog.FileName.LastIndexOf(@"\") + 1) + " - " + this._applicationName;
                    // The raw file goes to the XML editor, the path is kept for Save, and then the
                    // game loads the scene.
                    this.xmlEditor.LoadFile(openFileDialog.FileName);
                    this._sceneFilename = openFileDialog.FileName;

                    this._Game.LoadScene(openFileDialog.FileName);
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                } catch (Exception ex) {
                    // Any exception from the editor or the game load is reported here; steps
                    // already done, such as the new title and _sceneFilename, keep their effect.
                    MessageBoxEx.Show(this, "Unable to open the selected scene. " + ex.Message + "\n\nPlease verify that this game project was built successfully.", "Unable to Open Scene");
                }
            }
        }

        private void menuFileNewScene_Click(object sender, EventArgs e)
        {
            // Same prompt as Exit: Cancel aborts, Yes saves through the Save handler, and No
            // discards the current scene.
            if (this._isSceneSaved == false) {
                System.Windows.Forms.DialogResult result = MessageBoxEx.Show(this, "If you continue, everything within the current scene will be lost. Do you want to save the current scene?", "Warning", MessageBoxButtons.YesNoCancel);
                if (result == System.Windows.Forms.DialogResult.Cancel) {
                    return;
                } else
                    if (result == System.Windows.Forms.DialogResult.Yes) {
                        this.menuFileSaveScene_Click(sender, e);
                    }
                }

            // The editor text and xDocument come from the application's own template copy of the
            // empty level, not the project's copy.
            this.xmlEditor.LoadFile(this._pathToApplicationData + @"\data\levels\emptyLevel.txscene");
            this.xDocument = new System.Xml.XmlDocument();
            this.xDocument.Load(this._pathToApplicationData + @"\data\levels\emptyLevel.txscene");
            // Save writes to the project's empty level again, as after OpenProject, and not over
            // the scene file opened or saved before.
            this._sceneFilename = this._pathToProjectRootFolder + @"\data\levels\emptyLevel.txscene";
            // The previous scene is unloaded before the empty scene is loaded.
            this._Game.SceneLoader.UnloadLastScene();
            this._Game.LoadEmptyScene();
        }

        private void menuViewShowComponents_Click(object sender, EventArgs e)
        {
            this.menuViewShowComponents.Checked = !this.menuViewShowComponents.Checked;
            // Refreshes the docking container so the change is painted.
            this.barDockingContainer.Update();
        }

        private void UpdateAllWindows()
        {
            // Update the visibility of the dock container based on the child dock windows
            if ((this.dockContainerAssets.Visible) || (this.dockContainerProperties.Visible) || (this.dockContainerScene.Visible)) {
                this.barDockingContainer.Visible = true;
            }
            // These two conditions are complementary, so exactly one of them applies. The scene
            // view and level data containers take no part in deciding whether the docking bar
            // shows.
            if ((!this.dockContainerAssets.Visible) && (!this.dockContainerProperties.Visible) && (!this.dockContainerScene.Visible)) {
                this.barDockingContainer.Visible = false;
            }

            // The layout is recomputed after the visibility change so the remaining windows fill
            // the space.
            this.barDockingContainer.RecalcLayout();
            this.barDockingContainer.Update();
            this.bar1.Update();
        }

        private void menuViewShowAssets_Click(object sender, EventArgs e)
        {
            // The check is flipped first and then copied to the container, so the menu and the
            // window stay in step; UpdateAllWindows hides the whole bar when all three windows are
            // closed.
            this.menuViewShowAssets.Checked = !this.menuViewShowAssets.Checked;
            this.dockContainerAssets.Visible = this.menuViewShowAssets.Checked;
            UpdateAllWindows();
        }

        private void menuViewShowProperties_Click(object sender, EventArgs e)
        {
            // Same toggle pattern as the Assets window.
            this.menuViewShowProperties.Checked = !this.menuViewShowProperties.Checked;
            this.dockContainerProperties.Visible = this.menuViewShowProperties.Checked;
            UpdateAllWindows();
        }

        private void menuViewShowScene_Click(object sender, EventArgs e)
        {
            // Same toggle pattern; this handler drives the scene explorer container.
            this.menuViewShowSceneExplorer.Checked = !this.menuViewShowSceneExplorer.Checked;
            this.dockContainerScene.Visible = this.menuViewShowSceneExplorer.Checked;
            UpdateAllWindows();
        }

        private void menuFileSaveScene_Click(object sender, EventArgs e)
        {
            // With no scene file name yet, saving goes through the Save As dialog.
            if (this._sceneFilename.Length == 0) {
                menuFileSaveSceneAs_Click(sender, e);
            } else {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                // The game writes its scene to autogen.xml in the application folder, and that
                // file replaces the editor text before the editor writes to the scene file. If the
                // file is not there, the editor's current text is saved unchanged.
                this._Game.Serializer.Serialize(this._pathToApplication + @"\autogen.xml");
                if (System.IO.File.Exists(this._pathToApplication + @"\autogen.xml")) {
                    this.xmlEditor.LoadFile(this._pathToApplication + @"\autogen.xml");
                }
                this.xmlEditor.SaveFile(this._sceneFilename);
                // The title shows the file name after the last backslash.
                this.Text = this._sceneFilename.Substring(this._sceneFilename.LastIndexOf(@"\") + 1) + " - " + this._applicationName;
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }

            this._isSceneSaved = true;
        }

        private void menuFileSaveSceneAs_Click(object sender, EventArgs e)
        {
            // OverwritePrompt asks before replacing an existing file; the dialog starts in the
            // project's data\levels folder.
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.FileName = "*.txscene";
            saveFileDialog.Filter = "Torque X Scene files (*.txscene)|*.txscene";
            saveFileDialog.InitialDirectory = this._pathToProjectDataFolder + @"\levels";

            if(saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                // The chosen path is stored before serializing, so later Save calls write to the
                // same file without asking.
                this._sceneFilename = saveFileDialog.FileName;
                this._Game.Serializer.Serialize(this._pathToApplication + @"\autogen.xml");
                if (System.IO.File.Exists(this._pathToApplication + @"\autogen.xml")) {
                    this.xmlEditor.LoadFile(this._pathToApplication + @"\autogen.xml");
                }
                this.xmlEditor.SaveFile(this._sceneFilename);
                this._isSceneSaved = true;
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                this.Text = this._sceneFilename.Substring(this._sceneFilename.LastIndexOf(@"\")+1) + " - " + this._applicationName;
            }
        }

        private void btnOpenProject_Click(object sender, EventArgs e)
        {
            // The toolbar button shares the menu handler; its sender name does not start with
            // "menuRecent", so the file dialog is used.
            this.btnFileOpenProject_Click(sender, e);
        }

        private void btnPreferences_Click(object sender, EventArgs e)
        {
            // Forwards to the menu handler so both entry points behave the same.
            this.menuEditPreferences_Click(sender, e);
        }

        private void btnFileOpenProject_Click(object sender, EventArgs e)
        {
            // Recent-file menu items are recognised by their Name prefix; their Text holds the
            // stored project path, which is opened directly.
            if (((BaseItem)sender).Name.StartsWith("menuRecent")) {
                this._pathToProjectFile = ((ButtonItem)sender).Text;
                this.OpenProject();
            } else {
                // Falls back to the user's Documents folder when the last directory is empty or no
                // longer exists.
                if (Directory.Exists(openFileDialog.InitialDirectory) == false) {
                    openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                // Pre-fills the default project name and shows only .csproj files.
                openFileDialog.FileName = "Game.csproj";
                openFileDialog.Filter = "Game Studio Express Project Files (*.csproj)|*.csproj";

                if (openFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                    try {
                        this._pathToProjectFile = openFileDialog.FileName;
                        this.OpenProject();
                    } catch (Exception ex) {
                        MessageBoxEx.Show(this, "Unable to open this project. " + ex.Message, "Unable to Open Project");
                    }
                }
            }
        }

        public void OpenProject()
        {
            try {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                // The title resets to an unnamed scene until a level file is loaded at the end of
                // this method.
                this.Text = "*Untitled - " + this._applicationName;
                // Forward slashes are normalised so the backslash searches below and the Contains
                // check compare consistent strings.
                this._pathToProjectFile = this._pathToProjectFile.Replace('/', '\\');

                // ArrayList.Contains compares with string equality, which is case-sensitive. A new
                // path goes to the front, and an already listed path keeps its position.
                if (!this._projects.Contains(this._pathToProjectFile)) {
                    this._projects.Insert(0, this._pathToProjectFile);
                }

                this._pathToProjectRootFolder = this._pathToProjectFile.Substring(0, this._pathToProjectFile.LastIndexOf(@"\"));
                this._pathToProjectDataFolder = this._pathToProjectRootFolder + @"\data";
                this._sceneFilename = this._pathToProjectRootFolder + @"\data\levels\emptyLevel.txscene";
                // Opens the project file; its ContentFiles list feeds the asset trees further
                // down.
                VisualStudioIntegration VS = new VisualStudioIntegration();
                VS.OpenProjectFile(this._pathToProjectFile);
                ProjectReader PR = new ProjectReader(this._pathToProjectFile);
                // An output path of "bin\x86\Debug" gives the runtime folder
                // "C:\Games\MyGame\bin\x86\Debug" and the data folder "...\bin\x86\Debug\data".
                this._binaryPath = @"\" + PR.OutputPath;
                this._pathToProjectRuntimeFolder = this._pathToProjectRootFolder + this._binaryPath;
                this._pathToProjectRuntimeDataFolder = this._pathToProjectRootFolder + this._binaryPath + @"\data";
                // Called before OutputAssemblyName is read on the next line.
                PR.GetOutputAssemblyName();
                this._pathToProjectRuntimeApplication = this._pathToProjectRuntimeFolder + @"\" + PR.OutputAssemblyName + ".exe";

                // When the data folder is missing, the other build configuration is tried. A path
                // ending in "Debug\data" switches to "\bin\x86\Release" and one ending in
                // "Release\data" switches to "\bin\x86\Debug", whatever the original output path
                // was. Any other ending is left as it is.
                if (Directory.Exists(this._pathToProjectRuntimeDataFolder) == false) {
                    if (this._pathToProjectRuntimeDataFolder.EndsWith(@"Debug\data") == true) {
                        this._binaryPath = @"\bin\x86\Release";
                        this._pathToProjectRuntimeFolder = this._pathToProjectRootFolder + this._binaryPath;
                        this._pathToProjectRuntimeDataFolder = this._pathToProjectRootFolder + this._binaryPath + @"\data";
                        this._pathToProjectRuntimeApplication = this._pathToProjectRuntimeFolder + @"\" + PR.OutputAssemblyName + ".exe";
                    } else if (this._pathToProjectRuntimeDataFolder.EndsWith(@"Release\data") == true) {
                        this._binaryPath = @"\bin\x86\Debug";
                        this._pathToProjectRuntimeFolder = this._pathToProjectRootFolder + this._binaryPath;
                        this._pathToProjectRuntimeDataFolder = this._pathToProjectRootFolder + this._binaryPath + @"\data";
                        this._pathToProjectRuntimeApplication = this._pathToProjectRuntimeFolder + @"\" + PR.OutputAssemblyName + ".exe";
                    }

                    // This second check only warns. The check after it stops the load when the
                    // folder does not exist.
                    if (Directory.Exists(this._pathToProjectRuntimeDataFolder) == false) {
                        MessageBoxEx.Show(this, "The project you are attempting to open has not been compiled. Please return to Visual Studio and compile your game project.", "Unable to Open Project");
                    }
                }

                // Both the game and the engine component get the runtime folder, even when the
                // data check below then stops the load.
                this._Game.CurrentProjectPath = this._pathToProjectRuntimeFolder;
                RenveBex.Torque.XNA.TorqueEngineComponent.Instance.CurrentProjectPath = this._pathToProjectRuntimeFolder;

                // This tests the compiled project's data folder, after the other build
                // configuration was tried above.
                if (Directory.Exists(this._pathToProjectRuntimeDataFolder) == false) {
                    MessageBoxEx.Show(this, "Unable to open selected project. You must first compile this project from within Visual Studio.", "Unable to Open Project");
                    return;
                }

                // The schema is read from the application folder, not the project.
                SchemaReader schemaReader = new SchemaReader();
                this._arrayComponents.Clear();
                schemaReader.GetComponentNames(_pathToApplication+@"\myschema.txschema", ref this._arrayComponents);
                // The four asset trees are all built from the project's content file list.
                this.CreateModelAssetTree(VS.ContentFiles);
                this.CreateDynamicModelAssetTree(VS.ContentFiles);
                this.CreateImageAssetTree(VS.ContentFiles);
                this.CreateAudioAssetTree(VS.ContentFiles);
                // Scene, edit and viewport controls are enabled only once the runtime data folder
                // has been found.
                this.menuFileNewScene.Enabled = true;
                this.menuFileOpenScene.Enabled = true;
                this.menuFileSaveScene.Enabled = true;
                this.menuFileSaveSceneAs.Enabled = true;
                this.menuProjectImport.Enabled = true;
                this.menuProjectObjectTypes.Enabled = true;
                this.menuProjectRun.Enabled = true;
                this.menuEditUndoMove.Enabled = true;
                this.menuEditRedoMove.Enabled = true;
                this.menuEditCopy.Enabled = true;
                this.menuEditPaste.Enabled = true;
                this.menuToolsAssetLibrary.Enabled = true;
                this.btnNewScene.Enabled = true;
                this.btnOpenScene.Enabled = true;
                this.btnSaveScene.Enabled = true;
                this.btnScreenCapture.Enabled = true;
                this.btnTranslate.Enabled = true;
                this.btnRotate.Enabled = true;
                this.btnScale.Enabled = true;
                this.btnUndoAction.Enabled = true;
                this.btnRedoAction.Enabled = true;
                this.btnWorldSpace.Enabled = true;
                this.btnLocalSpace.Enabled = true;
                this.btnMoveCameraToObject.Enabled = true;
                this.btnMoveObjectToGround.Enabled = true;
                this.btnMoveToCamera.Enabled = true;
                this.sliderViewportMoveSpeed.Enabled = true;
                this.btnAddComponent.Enabled = true;
                this.btnSceneDeleteObject.Enabled = true;
                this.btnRefreshScenegraph.Enabled = true;
                this.treeSceneGraph.Enabled = true;
                this.propertyGrid.Enabled = true;
                this.treeAssets.Enabled = true;
                this.btnAddAsset.Enabled = true;
                this.btnImportAsset.Enabled = true;
                // The nodes are looked up by key; a missing key throws and ends up in the catch
                // below.
                this.treeAssets.Nodes["NodeArtAssets"].Expand();
                this.treeAssets.Nodes["NodeSceneObjects"].Expand();
                // Slider value divided by 10, e.g. 30 gives a move speed of 3.
                this._Game.Camera.CameraMoveSpeed = this.sliderViewportMoveSpeed.Value / 10f;

                // The editor and xDocument start from the application's template, while
                // _sceneFilename already points at the project's emptyLevel.txscene.
                this.xmlEditor.LoadFile(this._pathToApplicationData + @"\data\levels\emptyLevel.txscene");
                this.xDocument = new System.Xml.XmlDocument();
                this.xDocument.Load(this._pathToApplicationData + @"\data\levels\emptyLevel.txscene");

                // The content manager's root is changed only when it differs from the runtime
                // folder; the comparison is culture-sensitive.
                if (RenveBex.Torque.Core.ResourceManager.Instance.CurrentContentManager.RootDirectory.CompareTo(this._pathToProjectRuntimeFolder) != 0) {
                    RenveBex.Torque.Core.ResourceManager.Instance.CurrentContentManager.RootDirectory = this._pathToProjectRuntimeFolder;
                }

                this.fileSystemWatcher.Path = this._pathToProjectRootFolder.Replace('\\', '/');

                this.Panel3D.Visible = true;
                // From here on the project counts as loaded; the steps above must all succeed to
                // reach this point.
                this._isProjectLoaded = true;
                System.Windows.Forms.Cursor.Current = Cursors.Default;

                // Load the game's levelData file. If the file doesn't exist, continue as normal.
                string levelDataSceneFile = this._pathToProjectDataFolder + @"\levels\levelData.txscene";
                // When present, levelData replaces the empty level in the title, editor, save
                // target and game.
                if (File.Exists(levelDataSceneFile)) {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    this.Text = levelDataSceneFile.Substring(levelDataSceneFile.LastIndexOf(@"\") + 1) + " - " + this._applicationName;
                    this.xmlEditor.LoadFile(levelDataSceneFile);
                    this._sceneFilename = levelDataSceneFile;

                    this._Game.LoadScene(levelDataSceneFile);
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                }
            } catch (Exception) {
                // Any exception in the sequence shows this one message; state changed before the
                // failure, such as the _projects entry and the derived paths, is kept.
                MessageBoxEx.Show(this, "Unable to open this project. Make sure the project has already been compiled.");
            }
        }
    }
}
