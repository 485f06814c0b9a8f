namespace TorqueXBuilder3D
{
    partial class FormMain
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Models", 0, 0);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Dynamic Models", 0, 0);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Images", 0, 0);
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Sounds", 0, 0);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Materials", 0, 0);
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Art Assets", 1, 1, new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5});
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Dusk", 3, 3);
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Bright", 3, 3);
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Night", 3, 3);
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Storm", 3, 3);
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Surreal", 3, 3);
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Space", 3, 3);
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Skies", 0, 0, new System.Windows.Forms.TreeNode[] {
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode11,
            treeNode12});
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Sun", 5, 5);
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Terrain", 8, 8);
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Atlas Terrain", 8, 8);
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Procedural Terrain", 8, 8);
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Terrains", 0, 0, new System.Windows.Forms.TreeNode[] {
            treeNode15,
            treeNode16,
            treeNode17});
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Environment", 0, 0, new System.Windows.Forms.TreeNode[] {
            treeNode13,
            treeNode14,
            treeNode18});
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Point Light", 9, 9);
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Directional Light", 10, 10);
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Lights", 0, 0, new System.Windows.Forms.TreeNode[] {
            treeNode20,
            treeNode21});
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Particle Effect", 11, 11);
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("Effects", 0, 0, new System.Windows.Forms.TreeNode[] {
            treeNode23});
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Box", 12, 12);
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("Sphere", 13, 13);
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("Plane", 14, 14);
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("Primitives", 0, 0, new System.Windows.Forms.TreeNode[] {
            treeNode25,
            treeNode26,
            treeNode27});
            System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("Spawner", 6, 6);
            System.Windows.Forms.TreeNode treeNode30 = new System.Windows.Forms.TreeNode("Trigger", 7, 7);
            System.Windows.Forms.TreeNode treeNode31 = new System.Windows.Forms.TreeNode("Blank Object", 16, 16);
            System.Windows.Forms.TreeNode treeNode32 = new System.Windows.Forms.TreeNode("Gameplay", 0, 0, new System.Windows.Forms.TreeNode[] {
            treeNode29,
            treeNode30,
            treeNode31});
            System.Windows.Forms.TreeNode treeNode33 = new System.Windows.Forms.TreeNode("Scene Objects", 2, 2, new System.Windows.Forms.TreeNode[] {
            treeNode19,
            treeNode22,
            treeNode24,
            treeNode28,
            treeNode32});
            this.components = new System.ComponentModel.Container();
            this.menuFileNewProject = new DevComponents.DotNetBar.ButtonItem();
            this.menuFileOpenProject = new DevComponents.DotNetBar.ButtonItem();
            this.menuFileNewScene = new DevComponents.DotNetBar.ButtonItem();
            this.menuFileOpenScene = new DevComponents.DotNetBar.ButtonItem();
            this.menuFileSaveScene = new DevComponents.DotNetBar.ButtonItem();
            this.menuFileSaveSceneAs = new DevComponents.DotNetBar.ButtonItem();
            this.menuRecent1 = new DevComponents.DotNetBar.ButtonItem();
            this.menuRecent2 = new DevComponents.DotNetBar.ButtonItem();
            this.menuRecent3 = new DevComponents.DotNetBar.ButtonItem();
            this.menuRecent4 = new DevComponents.DotNetBar.ButtonItem();
            this.menuRecent5 = new DevComponents.DotNetBar.ButtonItem();
            this.menuFileRecent = new DevComponents.DotNetBar.ButtonItem();
            this.menuFileExit = new DevComponents.DotNetBar.ButtonItem();
            this.menuEditUndoMove = new DevComponents.DotNetBar.ButtonItem();
            this.menuEditRedoMove = new DevComponents.DotNetBar.ButtonItem();
            this.menuEditCopy = new DevComponents.DotNetBar.ButtonItem();
            this.menuEditPaste = new DevComponents.DotNetBar.ButtonItem();
            this.menuEditPreferences = new DevComponents.DotNetBar.ButtonItem();
            this.menuViewShowSceneView = new DevComponents.DotNetBar.ButtonItem();
            this.menuViewShowSceneData = new DevComponents.DotNetBar.ButtonItem();
            this.menuViewShowSceneExplorer = new DevComponents.DotNetBar.ButtonItem();
            this.menuViewShowProperties = new DevComponents.DotNetBar.ButtonItem();
            this.menuViewShowAssets = new DevComponents.DotNetBar.ButtonItem();
            this.menuViewShowComponents = new DevComponents.DotNetBar.ButtonItem();
            this.menuViewShowTags = new DevComponents.DotNetBar.ButtonItem();
            this.menuViewSetCameraOrigin = new DevComponents.DotNetBar.ButtonItem();
            this.menuViewSetCameraSelected = new DevComponents.DotNetBar.ButtonItem();
            this.menuProjectStartPage = new DevComponents.DotNetBar.ButtonItem();
            this.menuProjectImport = new DevComponents.DotNetBar.ButtonItem();
            this.menuProjectObjectTypes = new DevComponents.DotNetBar.ButtonItem();
            this.menuProjectRun = new DevComponents.DotNetBar.ButtonItem();
            this.menuToolsAssetLibrary = new DevComponents.DotNetBar.ButtonItem();
            this.menuToolsManagePlugins = new DevComponents.DotNetBar.ButtonItem();
            this.menuHelpAbout = new DevComponents.DotNetBar.ButtonItem();
            this.menuFile = new DevComponents.DotNetBar.ButtonItem();
            this.menuEditUndo = new DevComponents.DotNetBar.ButtonItem();
            this.menuView = new DevComponents.DotNetBar.ButtonItem();
            this.menuProject = new DevComponents.DotNetBar.ButtonItem();
            this.menuTools = new DevComponents.DotNetBar.ButtonItem();
            this.menuHelp = new DevComponents.DotNetBar.ButtonItem();
            this.barMainMenu = new DevComponents.DotNetBar.Bar();
            this.btnOpenProject = new DevComponents.DotNetBar.ButtonItem();
            this.btnNewScene = new DevComponents.DotNetBar.ButtonItem();
            this.btnOpenScene = new DevComponents.DotNetBar.ButtonItem();
            this.btnSaveScene = new DevComponents.DotNetBar.ButtonItem();
            this.btnScreenCapture = new DevComponents.DotNetBar.ButtonItem();
            this.btnPreferences = new DevComponents.DotNetBar.ButtonItem();
            this.barMainToolbar = new DevComponents.DotNetBar.Bar();
            this.StatusText = new DevComponents.DotNetBar.LabelItem();
            this.barStatusbar = new DevComponents.DotNetBar.Bar();
            this.btnAddAsset = new DevComponents.DotNetBar.ButtonItem();
            this.btnImportAsset = new DevComponents.DotNetBar.ButtonItem();
            this.barAssetToolbar = new DevComponents.DotNetBar.Bar();
            this.imageListTree = new System.Windows.Forms.ImageList(this.components);
            this.treeAssets = new System.Windows.Forms.TreeView();
            this.panelDockContainer1 = new DevComponents.DotNetBar.PanelDockContainer();
            this.dockContainerAssets = new DevComponents.DotNetBar.DockContainerItem();
            this.btnSceneDeleteObject = new DevComponents.DotNetBar.ButtonItem();
            this.btnRefreshScenegraph = new DevComponents.DotNetBar.ButtonItem();
            this.barSceneExplorerToolbar = new DevComponents.DotNetBar.Bar();
            this.treeSceneGraph = new System.Windows.Forms.TreeView();
            this.panelDockContainer4 = new DevComponents.DotNetBar.PanelDockContainer();
            this.dockContainerScene = new DevComponents.DotNetBar.DockContainerItem();
            this.cboComponentProperties = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.btnAddComponent = new DevComponents.DotNetBar.ButtonX();
            this.panelDockContainer2 = new DevComponents.DotNetBar.PanelDockContainer();
            this.dockContainerProperties = new DevComponents.DotNetBar.DockContainerItem();
            this.barDockingContainer = new DevComponents.DotNetBar.Bar();
            this.btnTranslate = new DevComponents.DotNetBar.ButtonItem();
            this.btnRotate = new DevComponents.DotNetBar.ButtonItem();
            this.btnScale = new DevComponents.DotNetBar.ButtonItem();
            this.btnWorldSpace = new DevComponents.DotNetBar.ButtonItem();
            this.btnLocalSpace = new DevComponents.DotNetBar.ButtonItem();
            this.btnUndoAction = new DevComponents.DotNetBar.ButtonItem();
            this.btnRedoAction = new DevComponents.DotNetBar.ButtonItem();
            this.btnMoveCameraToObject = new DevComponents.DotNetBar.ButtonItem();
            this.btnMoveToCamera = new DevComponents.DotNetBar.ButtonItem();
            this.btnMoveObjectToGround = new DevComponents.DotNetBar.ButtonItem();
            this.sliderViewportMoveSpeed = new DevComponents.DotNetBar.SliderItem();
            this.barViewportToolbar = new DevComponents.DotNetBar.Bar();
            this.panelViewport = new System.Windows.Forms.Panel();
            this.panelDockContainer5 = new DevComponents.DotNetBar.PanelDockContainer();
            this.dockContainer3DScene = new DevComponents.DotNetBar.DockContainerItem();
            this.btnCommit = new DevComponents.DotNetBar.ButtonItem();
            this.btnRefreshXML = new DevComponents.DotNetBar.ButtonItem();
            this.btnUndo = new DevComponents.DotNetBar.ButtonItem();
            this.btnRedo = new DevComponents.DotNetBar.ButtonItem();
            this.btnFind = new DevComponents.DotNetBar.ButtonItem();
            this.txtQuickFind = new DevComponents.DotNetBar.TextBoxItem();
            this.btnQuickFind = new DevComponents.DotNetBar.ButtonItem();
            this.barXmlEditorToolbar = new DevComponents.DotNetBar.Bar();
            this.xmlEditor = new QWhale.Editor.SyntaxEdit();
            this.panelDockContainer6 = new DevComponents.DotNetBar.PanelDockContainer();
            this.dockContainerLevelData = new DevComponents.DotNetBar.DockContainerItem();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.dockSite7 = new DevComponents.DotNetBar.DockSite();
            this.dockSite8 = new DevComponents.DotNetBar.DockSite();
            this.dockSite2 = new DevComponents.DotNetBar.DockSite();
            this.dockSite9 = new DevComponents.DotNetBar.DockSite();
            this.dotNetBarManager = new DevComponents.DotNetBar.DotNetBarManager(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.fileSystemWatcher = new System.IO.FileSystemWatcher();
            this.dockSite7.SuspendLayout();
            this.dockSite8.SuspendLayout();
            this.dockSite2.SuspendLayout();
            this.dockSite9.SuspendLayout();
            this.barDockingContainer.SuspendLayout();
            this.panelDockContainer1.SuspendLayout();
            this.panelDockContainer4.SuspendLayout();
            this.panelDockContainer2.SuspendLayout();
            this.bar1.SuspendLayout();
            this.panelDockContainer5.SuspendLayout();
            this.panelDockContainer6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher)).BeginInit();
            this.SuspendLayout();
            // 
            // menuFileNewProject
            // 
            this.menuFileNewProject.Name = "menuFileNewProject";
            this.menuFileNewProject.Text = "New Project...";
            this.menuFileNewProject.Click += new System.EventHandler(this.menuFileNewProject_Click);
            // 
            // menuFileOpenProject
            // 
            this.menuFileOpenProject.Name = "menuFileOpenProject";
            this.menuFileOpenProject.Text = "Open Project...";
            this.menuFileOpenProject.Click += new System.EventHandler(this.btnFileOpenProject_Click);
            // 
            // menuFileNewScene
            // 
            this.menuFileNewScene.BeginGroup = true;
            this.menuFileNewScene.Shortcut = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.menuFileNewScene.Enabled = false;
            this.menuFileNewScene.Name = "menuFileNewScene";
            this.menuFileNewScene.Text = "New Scene";
            this.menuFileNewScene.Click += new System.EventHandler(this.menuFileNewScene_Click);
            // 
            // menuFileOpenScene
            // 
            this.menuFileOpenScene.Shortcut = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.menuFileOpenScene.Enabled = false;
            this.menuFileOpenScene.Name = "menuFileOpenScene";
            this.menuFileOpenScene.Text = "Open Scene...";
            this.menuFileOpenScene.Click += new System.EventHandler(this.menuFileOpenScene_Click);
            // 
            // menuFileSaveScene
            // 
            this.menuFileSaveScene.Shortcut = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.menuFileSaveScene.Enabled = false;
            this.menuFileSaveScene.Name = "menuFileSaveScene";
            this.menuFileSaveScene.Text = "Save Scene";
            this.menuFileSaveScene.Click += new System.EventHandler(this.menuFileSaveScene_Click);
            // 
            // menuFileSaveSceneAs
            // 
            this.menuFileSaveSceneAs.Enabled = false;
            this.menuFileSaveSceneAs.Name = "menuFileSaveSceneAs";
            this.menuFileSaveSceneAs.Text = "Save Scene As...";
            this.menuFileSaveSceneAs.Click += new System.EventHandler(this.menuFileSaveSceneAs_Click);
            // 
            // menuRecent1
            // 
            this.menuRecent1.Visible = false;
            this.menuRecent1.Name = "menuRecent1";
            this.menuRecent1.Text = "Recent 1";
            this.menuRecent1.Click += new System.EventHandler(this.btnFileOpenProject_Click);
            // 
            // menuRecent2
            // 
            this.menuRecent2.Visible = false;
            this.menuRecent2.Name = "menuRecent2";
            this.menuRecent2.Text = "Recent 2";
            this.menuRecent2.Click += new System.EventHandler(this.btnFileOpenProject_Click);
            // 
            // menuRecent3
            // 
            this.menuRecent3.Visible = false;
            this.menuRecent3.Name = "menuRecent3";
            this.menuRecent3.Text = "Recent 3";
            this.menuRecent3.Click += new System.EventHandler(this.btnFileOpenProject_Click);
            // 
            // menuRecent4
            // 
            this.menuRecent4.Visible = false;
            this.menuRecent4.Name = "menuRecent4";
            this.menuRecent4.Text = "Recent 4";
            this.menuRecent4.Click += new System.EventHandler(this.btnFileOpenProject_Click);
            // 
            // menuRecent5
            // 
            this.menuRecent5.Visible = false;
            this.menuRecent5.Name = "menuRecent5";
            this.menuRecent5.Text = "Recent 5";
            this.menuRecent5.Click += new System.EventHandler(this.btnFileOpenProject_Click);
            // 
            // menuFileRecent
            // 
            this.menuFileRecent.BeginGroup = true;
            this.menuFileRecent.Name = "menuFileRecent";
            this.menuFileRecent.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuRecent1,
            this.menuRecent2,
            this.menuRecent3,
            this.menuRecent4,
            this.menuRecent5});
            this.menuFileRecent.Text = "Recent Projects";
            this.menuFileRecent.Visible = false;
            // 
            // menuFileExit
            // 
            this.menuFileExit.BeginGroup = true;
            this.menuFileExit.Name = "menuFileExit";
            this.menuFileExit.Text = "Exit";
            this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
            // 
            // menuEditUndoMove
            // 
            this.menuEditUndoMove.Enabled = false;
            this.menuEditUndoMove.Name = "menuEditUndoMove";
            this.menuEditUndoMove.Text = "Undo Move";
            this.menuEditUndoMove.Click += new System.EventHandler(this.btnUndoAction_Click);
            // 
            // menuEditRedoMove
            // 
            this.menuEditRedoMove.Enabled = false;
            this.menuEditRedoMove.Name = "menuEditRedoMove";
            this.menuEditRedoMove.Text = "Redo Move";
            this.menuEditRedoMove.Click += new System.EventHandler(this.btnRedoAction_Click);
            // 
            // menuEditCopy
            // 
            this.menuEditCopy.BeginGroup = true;
            this.menuEditCopy.Enabled = false;
            this.menuEditCopy.Name = "menuEditCopy";
            this.menuEditCopy.Text = "Copy";
            this.menuEditCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
            // 
            // menuEditPaste
            // 
            this.menuEditPaste.Enabled = false;
            this.menuEditPaste.Name = "menuEditPaste";
            this.menuEditPaste.Text = "Paste";
            this.menuEditPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
            // 
            // menuEditPreferences
            // 
            this.menuEditPreferences.BeginGroup = true;
            this.menuEditPreferences.Name = "menuEditPreferences";
            this.menuEditPreferences.Text = "Preferences...";
            this.menuEditPreferences.Click += new System.EventHandler(this.menuEditPreferences_Click);
            // 
            // menuViewShowSceneView
            // 
            this.menuViewShowSceneView.Checked = true;
            this.menuViewShowSceneView.Name = "menuViewShowSceneView";
            this.menuViewShowSceneView.Text = "Scene View";
            this.menuViewShowSceneView.Click += new System.EventHandler(this.menuViewShowSceneView_Click);
            // 
            // menuViewShowSceneData
            // 
            this.menuViewShowSceneData.Checked = true;
            this.menuViewShowSceneData.Name = "menuViewShowSceneData";
            this.menuViewShowSceneData.Text = "Scene Data";
            this.menuViewShowSceneData.Click += new System.EventHandler(this.menuViewShowSceneData_Click);
            // 
            // menuViewShowSceneExplorer
            // 
            this.menuViewShowSceneExplorer.Checked = true;
            this.menuViewShowSceneExplorer.Name = "menuViewShowSceneExplorer";
            this.menuViewShowSceneExplorer.Text = "Scene Explorer";
            this.menuViewShowSceneExplorer.Click += new System.EventHandler(this.menuViewShowScene_Click);
            // 
            // menuViewShowProperties
            // 
            this.menuViewShowProperties.Checked = true;
            this.menuViewShowProperties.Name = "menuViewShowProperties";
            this.menuViewShowProperties.Text = "Properties";
            this.menuViewShowProperties.Click += new System.EventHandler(this.menuViewShowProperties_Click);
            // 
            // menuViewShowAssets
            // 
            this.menuViewShowAssets.Checked = true;
            this.menuViewShowAssets.Name = "menuViewShowAssets";
            this.menuViewShowAssets.Text = "Assets";
            this.menuViewShowAssets.Click += new System.EventHandler(this.menuViewShowAssets_Click);
            // 
            // menuViewShowComponents
            // 
            this.menuViewShowComponents.Name = "menuViewShowComponents";
            this.menuViewShowComponents.Text = "Components";
            this.menuViewShowComponents.Click += new System.EventHandler(this.menuViewShowComponents_Click);
            // 
            // menuViewShowTags
            // 
            this.menuViewShowTags.BeginGroup = true;
            this.menuViewShowTags.Name = "menuViewShowTags";
            this.menuViewShowTags.Text = "Position Tags";
            this.menuViewShowTags.Click += new System.EventHandler(this.menuViewShowTags_Click);
            // 
            // menuViewSetCameraOrigin
            // 
            this.menuViewSetCameraOrigin.BeginGroup = true;
            this.menuViewSetCameraOrigin.Name = "menuViewSetCameraOrigin";
            this.menuViewSetCameraOrigin.Text = "Camera to Origin";
            this.menuViewSetCameraOrigin.Click += new System.EventHandler(this.menuViewSetCameraOrigin_Click);
            // 
            // menuViewSetCameraSelected
            // 
            this.menuViewSetCameraSelected.Name = "menuViewSetCameraSelected";
            this.menuViewSetCameraSelected.Text = "Camera to Selected Object";
            this.menuViewSetCameraSelected.Click += new System.EventHandler(this.menuViewSetCameraSelected_Click);
            // 
            // menuProjectStartPage
            // 
            this.menuProjectStartPage.Name = "menuProjectStartPage";
            this.menuProjectStartPage.Text = "Start Page";
            this.menuProjectStartPage.Click += new System.EventHandler(this.menuProjectStartPage_Click);
            // 
            // menuProjectImport
            // 
            this.menuProjectImport.BeginGroup = true;
            this.menuProjectImport.Enabled = false;
            this.menuProjectImport.Name = "menuProjectImport";
            this.menuProjectImport.Text = "Import Assets...";
            this.menuProjectImport.Click += new System.EventHandler(this.menuProjectImport_Click);
            // 
            // menuProjectObjectTypes
            // 
            this.menuProjectObjectTypes.Enabled = false;
            this.menuProjectObjectTypes.Name = "menuProjectObjectTypes";
            this.menuProjectObjectTypes.Text = "Object Types...";
            this.menuProjectObjectTypes.Click += new System.EventHandler(this.menuProjectObjectTypes_Click);
            // 
            // menuProjectRun
            // 
            this.menuProjectRun.BeginGroup = true;
            this.menuProjectRun.Enabled = false;
            this.menuProjectRun.Name = "menuProjectRun";
            this.menuProjectRun.Text = "Build Content";
            this.menuProjectRun.Click += new System.EventHandler(this.menuProjectRun_Click);
            // 
            // menuToolsAssetLibrary
            // 
            this.menuToolsAssetLibrary.Enabled = false;
            this.menuToolsAssetLibrary.Name = "menuToolsAssetLibrary";
            this.menuToolsAssetLibrary.Text = "Asset Library...";
            this.menuToolsAssetLibrary.Click += new System.EventHandler(this.menuToolsAssetLibrary_Click);
            // 
            // menuToolsManagePlugins
            // 
            this.menuToolsManagePlugins.Name = "menuToolsManagePlugins";
            this.menuToolsManagePlugins.Text = "Manage Plug-ins...";
            this.menuToolsManagePlugins.Click += new System.EventHandler(this.menuToolsManagePlugins_Click);
            // 
            // menuHelpAbout
            // 
            this.menuHelpAbout.Name = "menuHelpAbout";
            this.menuHelpAbout.Text = "About...";
            this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
            // 
            // menuFile
            // 
            this.menuFile.Name = "menuFile";
            this.menuFile.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuFileNewProject,
            this.menuFileOpenProject,
            this.menuFileNewScene,
            this.menuFileOpenScene,
            this.menuFileSaveScene,
            this.menuFileSaveSceneAs,
            this.menuFileRecent,
            this.menuFileExit});
            this.menuFile.Text = "&File";
            // 
            // menuEditUndo
            // 
            this.menuEditUndo.Name = "menuEditUndo";
            this.menuEditUndo.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuEditUndoMove,
            this.menuEditRedoMove,
            this.menuEditCopy,
            this.menuEditPaste,
            this.menuEditPreferences});
            this.menuEditUndo.Text = "&Edit";
            // 
            // menuView
            // 
            this.menuView.Name = "menuView";
            this.menuView.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuViewShowSceneView,
            this.menuViewShowSceneData,
            this.menuViewShowSceneExplorer,
            this.menuViewShowProperties,
            this.menuViewShowAssets,
            this.menuViewShowComponents,
            this.menuViewShowTags,
            this.menuViewSetCameraOrigin,
            this.menuViewSetCameraSelected});
            this.menuView.Text = "&View";
            // 
            // menuProject
            // 
            this.menuProject.Name = "menuProject";
            this.menuProject.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuProjectStartPage,
            this.menuProjectImport,
            this.menuProjectObjectTypes,
            this.menuProjectRun});
            this.menuProject.Text = "&Project";
            // 
            // menuTools
            // 
            this.menuTools.Name = "menuTools";
            this.menuTools.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuToolsAssetLibrary,
            this.menuToolsManagePlugins});
            this.menuTools.Text = "&Tools";
            // 
            // menuHelp
            // 
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuHelpAbout});
            this.menuHelp.Text = "&Help";
            // 
            // barMainMenu
            // 
            this.barMainMenu.MenuBar = true;
            this.barMainMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.barMainMenu.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuFile,
            this.menuEditUndo,
            this.menuView,
            this.menuProject,
            this.menuTools,
            this.menuHelp});
            this.barMainMenu.Name = "barMainMenu";
            this.barMainMenu.TabIndex = 0;
            this.barMainMenu.ItemClick += new System.EventHandler(this.barMainMenu_ItemClick);
            // 
            // btnOpenProject
            // 
            this.btnOpenProject.Name = "btnOpenProject";
            this.btnOpenProject.Text = "Open Project";
            this.btnOpenProject.Click += new System.EventHandler(this.btnOpenProject_Click);
            // 
            // btnNewScene
            // 
            this.btnNewScene.BeginGroup = true;
            this.btnNewScene.Enabled = false;
            this.btnNewScene.Name = "btnNewScene";
            this.btnNewScene.Text = "New Scene";
            this.btnNewScene.Click += new System.EventHandler(this.menuFileNewScene_Click);
            // 
            // btnOpenScene
            // 
            this.btnOpenScene.Enabled = false;
            this.btnOpenScene.Name = "btnOpenScene";
            this.btnOpenScene.Text = "Open Scene";
            this.btnOpenScene.Click += new System.EventHandler(this.menuFileOpenScene_Click);
            // 
            // btnSaveScene
            // 
            this.btnSaveScene.Enabled = false;
            this.btnSaveScene.Name = "btnSaveScene";
            this.btnSaveScene.Text = "Save Scene";
            this.btnSaveScene.Click += new System.EventHandler(this.menuFileSaveScene_Click);
            // 
            // btnScreenCapture
            // 
            this.btnScreenCapture.BeginGroup = true;
            this.btnScreenCapture.Enabled = false;
            this.btnScreenCapture.Name = "btnScreenCapture";
            this.btnScreenCapture.Text = "Screen Capture";
            this.btnScreenCapture.Click += new System.EventHandler(this.btnScreenCapture_Click);
            // 
            // btnPreferences
            // 
            this.btnPreferences.BeginGroup = true;
            this.btnPreferences.Name = "btnPreferences";
            this.btnPreferences.Text = "Preferences";
            this.btnPreferences.Click += new System.EventHandler(this.btnPreferences_Click);
            // 
            // barMainToolbar
            // 
            this.barMainToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.barMainToolbar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnOpenProject,
            this.btnNewScene,
            this.btnOpenScene,
            this.btnSaveScene,
            this.btnScreenCapture,
            this.btnPreferences});
            this.barMainToolbar.Name = "barMainToolbar";
            this.barMainToolbar.TabIndex = 1;
            // 
            // StatusText
            // 
            this.StatusText.Name = "StatusText";
            this.StatusText.Text = "Ready";
            // 
            // barStatusbar
            // 
            this.barStatusbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.barStatusbar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.StatusText});
            this.barStatusbar.Name = "barStatusbar";
            this.barStatusbar.TabIndex = 0;
            // 
            // btnAddAsset
            // 
            this.btnAddAsset.Enabled = false;
            this.btnAddAsset.Name = "btnAddAsset";
            this.btnAddAsset.Text = "Add";
            this.btnAddAsset.Click += new System.EventHandler(this.btnAddAsset_Click);
            // 
            // btnImportAsset
            // 
            this.btnImportAsset.Enabled = false;
            this.btnImportAsset.Name = "btnImportAsset";
            this.btnImportAsset.Text = "Import...";
            this.btnImportAsset.Click += new System.EventHandler(this.btnImportAsset_Click);
            // 
            // barAssetToolbar
            // 
            this.barAssetToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.barAssetToolbar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnAddAsset,
            this.btnImportAsset});
            this.barAssetToolbar.Name = "barAssetToolbar";
            this.barAssetToolbar.TabIndex = 0;
            // 
            // imageListTree
            // 
            this.imageListTree.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListTree.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListTree.TransparentColor = System.Drawing.Color.Transparent;
            // Blank placeholders for image indexes 0-18 (0 folder, 4 sound, 15 model or image, 18 material).
            for (int i = 0; i < 19; i++)
            {
                this.imageListTree.Images.Add(new System.Drawing.Bitmap(16, 16));
            }
            // 
            // treeAssets
            // 
            this.treeAssets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeAssets.Enabled = false;
            this.treeAssets.HideSelection = false;
            this.treeAssets.ImageIndex = 0;
            this.treeAssets.ImageList = this.imageListTree;
            this.treeAssets.Name = "treeAssets";
            treeNode1.Name = "NodeRootModels";
            treeNode2.Name = "NodeRootDynamicModels";
            treeNode3.Name = "NodeImages";
            treeNode4.Name = "NodeSounds";
            treeNode5.Name = "NodeMaterials";
            treeNode6.Name = "NodeArtAssets";
            treeNode7.Name = "nodeSkyDusk";
            treeNode8.Name = "nodeSkyBright";
            treeNode9.Name = "nodeSkyNight";
            treeNode10.Name = "nodeSkyStorm";
            treeNode11.Name = "nodeSkySurreal";
            treeNode12.Name = "nodeSkySpace";
            treeNode13.Name = "NodeFolderSkies";
            treeNode14.Name = "nodeSun";
            treeNode15.Name = "nodeTerrain";
            treeNode16.Name = "NodeAtlasTerrain";
            treeNode17.Name = "NodeProcTerrain";
            treeNode18.Name = "NodeFolderTerrains";
            treeNode19.Name = "NodeFolderEnvironment";
            treeNode20.Name = "NodePointLight";
            treeNode21.Name = "NodeDirectionalLight";
            treeNode22.Name = "NodeFolderLights";
            treeNode23.Name = "NodeDefaultParticleEffect";
            treeNode24.Name = "NodeFolderEffects";
            treeNode25.Name = "NodeBox";
            treeNode26.Name = "NodeSphere";
            treeNode27.Name = "NodePlane";
            treeNode28.Name = "NodeFolderPrimitives";
            treeNode29.Name = "nodeSpawner";
            treeNode30.Name = "nodeTrigger";
            treeNode31.Name = "NodeTorqueObject";
            treeNode32.Name = "NodeFolderGameplay";
            treeNode33.Name = "NodeSceneObjects";
            this.treeAssets.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode6,
            treeNode33});
            this.treeAssets.SelectedImageIndex = 0;
            this.treeAssets.TabIndex = 1;
            this.treeAssets.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeAssets_NodeMouseDoubleClick);
            // 
            // panelDockContainer1
            // 
            this.panelDockContainer1.Controls.Add(this.treeAssets);
            this.panelDockContainer1.Controls.Add(this.barAssetToolbar);
            this.panelDockContainer1.Name = "panelDockContainer1";
            this.panelDockContainer1.TabIndex = 0;
            // 
            // dockContainerAssets
            // 
            this.dockContainerAssets.Control = this.panelDockContainer1;
            this.dockContainerAssets.Name = "dockContainerAssets";
            this.dockContainerAssets.Text = "Assets";
            this.dockContainerAssets.VisibleChanged += new System.EventHandler(this.dockContainerAssets_VisibleChanged);
            // 
            // btnSceneDeleteObject
            // 
            this.btnSceneDeleteObject.Enabled = false;
            this.btnSceneDeleteObject.Name = "btnSceneDeleteObject";
            this.btnSceneDeleteObject.Text = "Delete";
            this.btnSceneDeleteObject.Click += new System.EventHandler(this.btnSceneDeleteObject_Click);
            // 
            // btnRefreshScenegraph
            // 
            this.btnRefreshScenegraph.Enabled = false;
            this.btnRefreshScenegraph.Name = "btnRefreshScenegraph";
            this.btnRefreshScenegraph.Text = "Refresh";
            this.btnRefreshScenegraph.Click += new System.EventHandler(this.btnRefreshScenegraph_Click);
            // 
            // barSceneExplorerToolbar
            // 
            this.barSceneExplorerToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.barSceneExplorerToolbar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnSceneDeleteObject,
            this.btnRefreshScenegraph});
            this.barSceneExplorerToolbar.Name = "barSceneExplorerToolbar";
            this.barSceneExplorerToolbar.TabIndex = 0;
            // 
            // treeSceneGraph
            // 
            this.treeSceneGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeSceneGraph.Enabled = false;
            this.treeSceneGraph.HideSelection = false;
            this.treeSceneGraph.Name = "treeSceneGraph";
            this.treeSceneGraph.TabIndex = 1;
            this.treeSceneGraph.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeSceneGraph_AfterSelect);
            // 
            // panelDockContainer4
            // 
            this.panelDockContainer4.Controls.Add(this.treeSceneGraph);
            this.panelDockContainer4.Controls.Add(this.barSceneExplorerToolbar);
            this.panelDockContainer4.Name = "panelDockContainer4";
            this.panelDockContainer4.TabIndex = 1;
            // 
            // dockContainerScene
            // 
            this.dockContainerScene.Control = this.panelDockContainer4;
            this.dockContainerScene.Name = "dockContainerScene";
            this.dockContainerScene.Text = "Scene Explorer";
            this.dockContainerScene.VisibleChanged += new System.EventHandler(this.dockContainerScene_VisibleChanged);
            // 
            // cboComponentProperties
            // 
            this.cboComponentProperties.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboComponentProperties.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboComponentProperties.Name = "cboComponentProperties";
            this.cboComponentProperties.TabIndex = 0;
            this.cboComponentProperties.SelectedIndexChanged += new System.EventHandler(this.cboComponentProperties_SelectedIndexChanged);
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.Enabled = false;
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.TabIndex = 1;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // btnAddComponent
            // 
            this.btnAddComponent.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAddComponent.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAddComponent.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnAddComponent.Enabled = false;
            this.btnAddComponent.Name = "btnAddComponent";
            this.btnAddComponent.Size = new System.Drawing.Size(300, 23);
            this.btnAddComponent.TabIndex = 2;
            this.btnAddComponent.Text = "Add / Remove Components";
            this.btnAddComponent.Click += new System.EventHandler(this.btnAddComponent_Click);
            // 
            // panelDockContainer2
            // 
            this.panelDockContainer2.Controls.Add(this.propertyGrid);
            this.panelDockContainer2.Controls.Add(this.cboComponentProperties);
            this.panelDockContainer2.Controls.Add(this.btnAddComponent);
            this.panelDockContainer2.Name = "panelDockContainer2";
            this.panelDockContainer2.TabIndex = 2;
            // 
            // dockContainerProperties
            // 
            this.dockContainerProperties.Control = this.panelDockContainer2;
            this.dockContainerProperties.Name = "dockContainerProperties";
            this.dockContainerProperties.Text = "Properties";
            this.dockContainerProperties.VisibleChanged += new System.EventHandler(this.dockContainerProperties_VisibleChanged);
            // 
            // barDockingContainer
            // 
            this.barDockingContainer.Controls.Add(this.panelDockContainer1);
            this.barDockingContainer.Controls.Add(this.panelDockContainer4);
            this.barDockingContainer.Controls.Add(this.panelDockContainer2);
            this.barDockingContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.barDockingContainer.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.dockContainerAssets,
            this.dockContainerScene,
            this.dockContainerProperties});
            this.barDockingContainer.Name = "barDockingContainer";
            this.barDockingContainer.TabIndex = 0;
            this.barDockingContainer.DockTabClosing += new DevComponents.DotNetBar.DockTabClosingEventHandler(this.barDockingContainer_DockTabClosing);
            // 
            // btnTranslate
            // 
            this.btnTranslate.Checked = true;
            this.btnTranslate.Enabled = false;
            this.btnTranslate.Name = "btnTranslate";
            this.btnTranslate.Text = "Move";
            this.btnTranslate.Click += new System.EventHandler(this.btnTranslate_Click);
            // 
            // btnRotate
            // 
            this.btnRotate.Enabled = false;
            this.btnRotate.Name = "btnRotate";
            this.btnRotate.Text = "Rotate";
            this.btnRotate.Click += new System.EventHandler(this.btnRotate_Click);
            // 
            // btnScale
            // 
            this.btnScale.Enabled = false;
            this.btnScale.Name = "btnScale";
            this.btnScale.Text = "Scale";
            this.btnScale.Click += new System.EventHandler(this.btnScale_Click);
            // 
            // btnWorldSpace
            // 
            this.btnWorldSpace.BeginGroup = true;
            this.btnWorldSpace.Checked = true;
            this.btnWorldSpace.Enabled = false;
            this.btnWorldSpace.Name = "btnWorldSpace";
            this.btnWorldSpace.Text = "World";
            this.btnWorldSpace.Click += new System.EventHandler(this.btnWorldSpace_Click);
            // 
            // btnLocalSpace
            // 
            this.btnLocalSpace.Enabled = false;
            this.btnLocalSpace.Name = "btnLocalSpace";
            this.btnLocalSpace.Text = "Local";
            this.btnLocalSpace.Click += new System.EventHandler(this.btnLocalSpace_Click);
            // 
            // btnUndoAction
            // 
            this.btnUndoAction.BeginGroup = true;
            this.btnUndoAction.Enabled = false;
            this.btnUndoAction.Name = "btnUndoAction";
            this.btnUndoAction.Text = "Undo";
            this.btnUndoAction.Click += new System.EventHandler(this.btnUndoAction_Click);
            // 
            // btnRedoAction
            // 
            this.btnRedoAction.Enabled = false;
            this.btnRedoAction.Name = "btnRedoAction";
            this.btnRedoAction.Text = "Redo";
            this.btnRedoAction.Click += new System.EventHandler(this.btnRedoAction_Click);
            // 
            // btnMoveCameraToObject
            // 
            this.btnMoveCameraToObject.BeginGroup = true;
            this.btnMoveCameraToObject.Enabled = false;
            this.btnMoveCameraToObject.Name = "btnMoveCameraToObject";
            this.btnMoveCameraToObject.Text = "Camera to Object";
            this.btnMoveCameraToObject.Click += new System.EventHandler(this.btnMoveCameraToObject_Click);
            // 
            // btnMoveToCamera
            // 
            this.btnMoveToCamera.Enabled = false;
            this.btnMoveToCamera.Name = "btnMoveToCamera";
            this.btnMoveToCamera.Text = "Object to Camera";
            this.btnMoveToCamera.Click += new System.EventHandler(this.btnMoveToCamera_Click);
            // 
            // btnMoveObjectToGround
            // 
            this.btnMoveObjectToGround.Enabled = false;
            this.btnMoveObjectToGround.Name = "btnMoveObjectToGround";
            this.btnMoveObjectToGround.Text = "Drop to Ground";
            this.btnMoveObjectToGround.Click += new System.EventHandler(this.btnMoveObjectToGround_Click);
            // 
            // sliderViewportMoveSpeed
            // 
            this.sliderViewportMoveSpeed.BeginGroup = true;
            this.sliderViewportMoveSpeed.Enabled = false;
            this.sliderViewportMoveSpeed.Maximum = 100;
            this.sliderViewportMoveSpeed.Minimum = 1;
            this.sliderViewportMoveSpeed.Name = "sliderViewportMoveSpeed";
            this.sliderViewportMoveSpeed.Text = "Speed";
            this.sliderViewportMoveSpeed.Value = 10;
            this.sliderViewportMoveSpeed.ValueChanged += new System.EventHandler(this.sliderViewportMoveSpeed_ValueChanged);
            // 
            // barViewportToolbar
            // 
            this.barViewportToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.barViewportToolbar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnTranslate,
            this.btnRotate,
            this.btnScale,
            this.btnWorldSpace,
            this.btnLocalSpace,
            this.btnUndoAction,
            this.btnRedoAction,
            this.btnMoveCameraToObject,
            this.btnMoveToCamera,
            this.btnMoveObjectToGround,
            this.sliderViewportMoveSpeed});
            this.barViewportToolbar.Name = "barViewportToolbar";
            this.barViewportToolbar.TabIndex = 0;
            // 
            // panelViewport
            // 
            this.panelViewport.BackColor = System.Drawing.Color.Black;
            this.panelViewport.Location = new System.Drawing.Point(0, 25);
            this.panelViewport.Name = "panelViewport";
            this.panelViewport.Size = new System.Drawing.Size(640, 480);
            this.panelViewport.TabIndex = 1;
            this.panelViewport.Visible = false;
            this.panelViewport.MouseEnter += new System.EventHandler(this.panelViewport_MouseEnter);
            this.panelViewport.MouseLeave += new System.EventHandler(this.panelViewport_MouseLeave);
            // 
            // panelDockContainer5
            // 
            this.panelDockContainer5.Controls.Add(this.panelViewport);
            this.panelDockContainer5.Controls.Add(this.barViewportToolbar);
            this.panelDockContainer5.Name = "panelDockContainer5";
            this.panelDockContainer5.Size = new System.Drawing.Size(700, 600);
            this.panelDockContainer5.TabIndex = 0;
            this.panelDockContainer5.Resize += new System.EventHandler(this.panelDockContainer5_Resize);
            // 
            // dockContainer3DScene
            // 
            this.dockContainer3DScene.Control = this.panelDockContainer5;
            this.dockContainer3DScene.Name = "dockContainer3DScene";
            this.dockContainer3DScene.Text = "Scene View";
            this.dockContainer3DScene.VisibleChanged += new System.EventHandler(this.dockContainer3DScene_VisibleChanged);
            // 
            // btnCommit
            // 
            this.btnCommit.Name = "btnCommit";
            this.btnCommit.Text = "Commit";
            this.btnCommit.Click += new System.EventHandler(this.btnCommit_Click);
            // 
            // btnRefreshXML
            // 
            this.btnRefreshXML.Name = "btnRefreshXML";
            this.btnRefreshXML.Text = "Refresh";
            this.btnRefreshXML.Click += new System.EventHandler(this.btnRefreshXML_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.BeginGroup = true;
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Text = "Undo";
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.Text = "Redo";
            this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
            // 
            // btnFind
            // 
            this.btnFind.BeginGroup = true;
            this.btnFind.Name = "btnFind";
            this.btnFind.Text = "Find...";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // txtQuickFind
            // 
            this.txtQuickFind.Name = "txtQuickFind";
            this.txtQuickFind.TextBoxWidth = 120;
            this.txtQuickFind.Tooltip = "Quick Find";
            // 
            // btnQuickFind
            // 
            this.btnQuickFind.Name = "btnQuickFind";
            this.btnQuickFind.Text = "Quick Find";
            this.btnQuickFind.Click += new System.EventHandler(this.btnQuickFind_Click);
            // 
            // barXmlEditorToolbar
            // 
            this.barXmlEditorToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.barXmlEditorToolbar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCommit,
            this.btnRefreshXML,
            this.btnUndo,
            this.btnRedo,
            this.btnFind,
            this.txtQuickFind,
            this.btnQuickFind});
            this.barXmlEditorToolbar.Name = "barXmlEditorToolbar";
            this.barXmlEditorToolbar.TabIndex = 0;
            // 
            // xmlEditor
            // 
            this.xmlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xmlEditor.Name = "xmlEditor";
            this.xmlEditor.TabIndex = 1;
            this.xmlEditor.VisibleChanged += new System.EventHandler(this.xmlEditor_VisibleChanged);
            // 
            // panelDockContainer6
            // 
            this.panelDockContainer6.Controls.Add(this.xmlEditor);
            this.panelDockContainer6.Controls.Add(this.barXmlEditorToolbar);
            this.panelDockContainer6.Name = "panelDockContainer6";
            this.panelDockContainer6.TabIndex = 1;
            // 
            // dockContainerLevelData
            // 
            this.dockContainerLevelData.Control = this.panelDockContainer6;
            this.dockContainerLevelData.Name = "dockContainerLevelData";
            this.dockContainerLevelData.Text = "Scene Data";
            this.dockContainerLevelData.VisibleChanged += new System.EventHandler(this.dockContainerLevelData_VisibleChanged);
            // 
            // bar1
            // 
            this.bar1.Controls.Add(this.panelDockContainer5);
            this.bar1.Controls.Add(this.panelDockContainer6);
            this.bar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.dockContainer3DScene,
            this.dockContainerLevelData});
            this.bar1.Name = "bar1";
            this.bar1.TabIndex = 0;
            // 
            // dockSite7
            // 
            this.dockSite7.Controls.Add(this.barMainToolbar);
            this.dockSite7.Controls.Add(this.barMainMenu);
            this.dockSite7.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockSite7.Name = "dockSite7";
            this.dockSite7.TabIndex = 3;
            // 
            // dockSite8
            // 
            this.dockSite8.Controls.Add(this.barStatusbar);
            this.dockSite8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockSite8.Name = "dockSite8";
            this.dockSite8.TabIndex = 2;
            // 
            // dockSite2
            // 
            this.dockSite2.Controls.Add(this.barDockingContainer);
            this.dockSite2.Dock = System.Windows.Forms.DockStyle.Right;
            this.dockSite2.Name = "dockSite2";
            this.dockSite2.Size = new System.Drawing.Size(300, 600);
            this.dockSite2.TabIndex = 1;
            // 
            // dockSite9
            // 
            this.dockSite9.Controls.Add(this.bar1);
            this.dockSite9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockSite9.Name = "dockSite9";
            this.dockSite9.TabIndex = 0;
            // 
            // dotNetBarManager
            // 
            this.dotNetBarManager.BottomDockSite = this.dockSite8;
            this.dotNetBarManager.FillDockSite = this.dockSite9;
            this.dotNetBarManager.ParentForm = this;
            this.dotNetBarManager.RightDockSite = this.dockSite2;
            this.dotNetBarManager.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.dotNetBarManager.TopDockSite = this.dockSite7;
            // 
            // fileSystemWatcher
            // 
            this.fileSystemWatcher.EnableRaisingEvents = true;
            this.fileSystemWatcher.IncludeSubdirectories = false;
            this.fileSystemWatcher.SynchronizingObject = this;
            this.fileSystemWatcher.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher_Changed);
            // 
            // FormMain
            // 
            this.AllowDrop = true;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.dockSite9);
            this.Controls.Add(this.dockSite2);
            this.Controls.Add(this.dockSite8);
            this.Controls.Add(this.dockSite7);
            this.KeyPreview = true;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Move += new System.EventHandler(this.FormMain_Move);
            this.Shown += new System.EventHandler(this.FormMain_Move);
            this.Resize += new System.EventHandler(this.FormMain_Resize);
            this.SizeChanged += new System.EventHandler(this.FormMain_SizeChanged);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMain_DragEnter);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMain_DragDrop);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
            this.dockSite7.ResumeLayout(false);
            this.dockSite8.ResumeLayout(false);
            this.dockSite2.ResumeLayout(false);
            this.dockSite9.ResumeLayout(false);
            this.barDockingContainer.ResumeLayout(false);
            this.panelDockContainer1.ResumeLayout(false);
            this.panelDockContainer4.ResumeLayout(false);
            this.panelDockContainer2.ResumeLayout(false);
            this.bar1.ResumeLayout(false);
            this.panelDockContainer5.ResumeLayout(false);
            this.panelDockContainer6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
