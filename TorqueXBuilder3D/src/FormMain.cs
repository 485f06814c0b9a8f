/*
 * Declares the main editor window as a partial class based on Office2007Form. Its fields hold the
 * menus, toolbars, docking panels, tree views, property grid, XML syntax editor and its parser,
 * file dialogs and a file system watcher. It also keeps editor state: the game instance, an XML
 * document, the display scale mode, a content builder, flags for project loading and a change
 * prompt, mouse origin coordinates and an object held for copying. Public aspect-ratio constants
 * are exposed to callers. Disposal releases the component container first and then hands off to
 * the base form.
 */
namespace TorqueXBuilder3D
{
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using DevComponents.Editors;
    using RenveBex.Torque.SceneGraph;
    using RenveBex.Torque.Sim;
    using RenveBex.Torque.Core;
    using RenveBex.Torque.Util;
    using RenveBex.Torque.Platform;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using Microsoft.Xna.Framework;
    using QWhale.Editor;
    using QWhale.Syntax;

    public partial class FormMain : Office2007Form
    {
        /// <summary>
        /// Container for components registered with the form; Dispose below releases it, so
        /// anything added to it is cleaned up when the form is disposed.
        /// </summary>
        private IContainer components;
        private ButtonItem buttonItem1;
        private ImageList imageListMaterials;
        private ComboItem comboItem1;
        private ComboItem comboItem2;
        private ComboItem comboItem3;
        private ComboItem comboItem4;
        /// <summary>
        /// The DotNetBar manager and the DockSite fields declared here and further down (nine in
        /// all, dockSite1 to dockSite9) belong to the docking layout that the Bar and
        /// DockContainerItem fields also use.
        /// </summary>
        private DotNetBarManager dotNetBarManager;
        private DockSite dockSite4;
        private DockSite dockSite1;
        private DockSite dockSite2;
        private DockSite dockSite3;
        private DockSite dockSite5;
        private DockSite dockSite6;
        private DockSite dockSite7;
        private Bar barMainMenu;
        private ButtonItem menuFile;
        private Bar barMainToolbar;
        private ButtonItem btnNewScene;
        private DockSite dockSite8;
        private ButtonItem btnRemoveMaterial;
        private ButtonItem menuFileNewScene;
        private ButtonItem menuFileOpenScene;
        private ButtonItem menuFileSaveScene;
        private ButtonItem menuFileSaveSceneAs;
        private ButtonItem menuFileOpenProject;
        private ButtonItem menuFileExit;
        private ButtonItem menuEditUndo;
        private ButtonItem menuProject;
        private ButtonItem menuView;
        private ButtonItem menuHelp;
        private ButtonItem menuProjectStartPage;
        private ButtonItem menuViewSetCameraOrigin;
        private ButtonItem menuViewSetCameraSelected;
        private ButtonItem menuHelpContents;
        private ButtonItem menuHelpAbout;
        private ButtonItem menuEditUndoMove;
        private ButtonItem menuEditRedoMove;
        private ButtonItem menuEditCopy;
        private ButtonItem menuEditPaste;
        private ButtonItem menuEditPreferences;
        private ButtonItem btnAddMaterial;
        private ButtonItem btnOpenScene;
        private ButtonItem btnSaveScene;
        private ItemContainer itemContainer3;
        private LabelItem labelItem3;
        private ComboBoxItem comboBoxItem3;
        private ButtonItem buttonItem36;
        private Bar barStatusbar;
        private ButtonItem btnScreenCapture;
        private CheckBoxItem checkBoxItem1;
        private CheckBoxItem checkBoxItem2;
        private ItemContainer itemContainer1;
        private LabelItem labelItem1;
        private ComboBoxItem comboBoxItem1;
        private CheckBoxItem checkBoxItem3;
        private Panel panelViewport;
        private TreeView treeView1;
        private TreeView treeView2;
        private ListView listView2;
        private ListBox lstUndoHistory;
        private OpenFileDialog openFileDialog;
        private ImageList imageListTree;
        private ItemPanel itemPanel1;
        private ButtonItem buttonItem41;
        private ButtonItem buttonItem42;
        private ComboBoxItem comboBoxItem2;
        private LabelItem labelItem2;
        private ColorPickerDropDown colorPickerDropDown1;
        private ProgressBarItem progressBarItem1;
        private NavigationPanePanel panelUndoHistory;
        private ButtonItem btnAddAnimation;
        private ButtonItem btnAddScroller;
        private ButtonItem buttonItem2;
        private ButtonItem buttonItem4;
        private PanelDockContainer panelDockContainer1;
        private DockContainerItem dockContainerAssets;
        private Bar barDockingContainer;
        private PanelDockContainer panelDockContainer2;
        private DockContainerItem dockContainerProperties;
        private TreeView treeAssets;
        private PanelDockContainer panelDockContainer4;
        private DockContainerItem dockContainerScene;
        private TreeView treeSceneGraph;
        private ButtonItem menuViewShowAssets;
        private ButtonItem menuViewShowProperties;
        private ButtonItem menuViewShowComponents;
        private ButtonItem menuViewShowSceneExplorer;
        private Bar barSceneExplorerToolbar;
        private ButtonItem btnSceneDeleteObject;
        private Bar barAssetToolbar;
        private ButtonItem btnAddAsset;
        private DockSite dockSite9;
        private Bar bar1;
        private PanelDockContainer panelDockContainer5;
        private DockContainerItem dockContainer3DScene;
        private PanelDockContainer panelDockContainer6;
        private DockContainerItem dockContainerLevelData;
        /// <summary>
        /// QWhale SyntaxEdit control, with a QWhale XmlParser kept in a separate field; the
        /// System.Xml document in xDocument is yet another object, distinct from both.
        /// </summary>
        private SyntaxEdit xmlEditor;
        private XmlParser xmlParser;
        private ButtonItem btnImportAsset;
        private SaveFileDialog saveFileDialog;
        private Bar barXmlEditorToolbar;
        private Bar barViewportToolbar;
        private SliderItem sliderViewportMoveSpeed;
        private ButtonItem btnUndo;
        private ButtonItem btnRedo;
        private ButtonItem btnFind;
        private ButtonItem btnCommit;
        private ButtonItem btnOpenProject;
        private ButtonItem btnUndoScene;
        private ButtonItem btnRedoScene;
        private TextBoxItem txtQuickFind;
        private LabelItem labelItem5;
        private ButtonItem btnQuickFind;
        private ButtonItem btnPreferences;
        private PropertyGrid propertyGrid;
        private ButtonX btnAddComponent;
        private ButtonItem btnRefreshScenegraph;
        private ComboBoxEx cboComponentProperties;
        private ButtonItem menuTools;
        private ButtonItem menuToolsManagePlugins;
        private ButtonItem btnTranslate;
        private ButtonItem btnRotate;
        private ButtonItem btnScale;
        private ButtonItem btnMoveToCamera;
        private ButtonItem btnRefreshXML;
        private ButtonItem menuProjectObjectTypes;
        private ButtonItem btnMoveCameraToObject;
        private ButtonItem menuProjectImport;
        /// <summary>
        /// Width-to-height ratios. Each constant ending in i is the reciprocal of its partner:
        /// 1.333 × 0.75 ≈ 1 and 1.778 × 0.5625 ≈ 1. The 1x1, 1x1i and Stretched constants are all
        /// exactly 1, so they cannot be told apart by value alone.
        /// </summary>
        public const float Display_1x1 = 1f;
        public const float Display_1x1i = 1f;
        public const float Display_4x3 = 1.333f;
        public const float Display_4x3i = 0.75f;
        public const float Display_16x9 = 1.778f;
        public const float Display_16x9i = 0.5625f;
        public const float Display_Stretched = 1f;
        private ButtonItem buttonItem3;
        private ButtonItem buttonItem5;
        private ButtonItem buttonItem6;
        private ComboItem comboItem5;
        private ComboItem comboItem6;
        /// <summary>
        /// The recent-files submenu has exactly five fixed slots, menuRecent1 through menuRecent5,
        /// so it can show at most five entries as declared.
        /// </summary>
        private ButtonItem menuFileRecent;
        private ButtonItem menuRecent1;
        private ButtonItem menuRecent2;
        private ButtonItem menuRecent3;
        private ButtonItem menuRecent4;
        private ButtonItem menuRecent5;
        /// <summary>
        /// A System.IO watcher, which raises change events for files under whatever path and filter
        /// it is configured with.
        /// </summary>
        private System.IO.FileSystemWatcher fileSystemWatcher;
        /// <summary>
        /// Public, unlike nearly all the other UI fields, so code outside this form can reach the
        /// status label directly.
        /// </summary>
        public LabelItem StatusText;
        /// <summary>
        /// Holds the game instance; it stays null until assigned, so code that uses it must run
        /// after it is set.
        /// </summary>
        private TorqueXBuilderGame _Game;
        private ButtonItem menuViewShowSceneView;
        private ButtonItem menuViewShowSceneData;
        private ButtonItem menuViewShowTags;
        private ButtonItem btnWorldSpace;
        private ButtonItem btnLocalSpace;
        private ButtonItem btnUndoAction;
        private ButtonItem btnRedoAction;
        /// <summary>
        /// Public and null until assigned, so other classes can read or replace the loaded XML
        /// document directly.
        /// </summary>
        public System.Xml.XmlDocument xDocument;
        private DisplayScaleMode _displayMode;
        private PanelDockContainer panelDockContainer3;
        private ContentBuilder _contentBuilder;
        private LabelX lblWelcome;
        /// <summary>
        /// Public flag that starts false, because bool fields default to false, and stays false
        /// until code sets it.
        /// </summary>
        public bool _isProjectLoaded;
        private DockContainerItem dockContainerItem1;
        private ButtonItem btnMoveObjectToGround;
        /// <summary>
        /// Private flag that starts false.
        /// </summary>
        private bool _isShowingChangedPrompt;
        private ButtonItem menuFileNewProject;
        private ButtonItem menuProjectRun;
        private ButtonItem menuToolsAssetLibrary;
        private PanelDockContainer panelDockContainer7;
        private DockContainerItem dockContainerVisualEditor;
        private Bar toolbarVisualEditor;
        private ButtonItem buttonItem7;
        private ButtonX btnRecord;
        private ButtonX btnStopRecord;
        /// <summary>
        /// Mouse origin coordinates stored as floats; both start at 0 until assigned.
        /// </summary>
        private float MouseOriginX;
        private float MouseOriginY;
        private ComboBoxEx cboAudio;
        private ComboBoxEx cboVideo;
        private ComboBoxEx cboDevice;
        /// <summary>
        /// Starts null, as the explicit initializer states, so any use must allow for no object
        /// having been stored yet.
        /// </summary>
        private RenveBex.Torque.Core.TorqueObject _copySource = null;
        /// <summary>
        /// Standard Windows Forms dispose pattern: disposing is true when called through Dispose()
        /// and false when called from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on the disposing path. The null check covers
            // the case where the container was never created.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The base form is disposed on both paths, and only after the component container, so
            // the form's own resources are released last.
            base.Dispose(disposing);
        }
    }
}
