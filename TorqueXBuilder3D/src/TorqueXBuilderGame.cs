/*
 * Runs the 3D level editor as an XNA game whose frames are presented into a panel of a Windows
 * Forms main window, while the game's own window stays hidden. Main lets only one process through,
 * using a named mutex, and then requires an OK from a trial dialog. Run then drives Initialize
 * (forms, serializer, marker materials), BeginRun (font and empty level), and the per-frame Update
 * and Draw. Update refreshes the pick buffer and keeps static geometry in step with its scene
 * component, and Draw places the translation gizmo on the selection. The Create methods each
 * assemble a TorqueObject from components, register it in TorqueObjectDatabase and mostly select
 * it, so the selection state (_currentlySelectedObject, SelectedObjectSceneComponent, the
 * manipulator transform) is shared by creation, loading, moving and drawing. Most creation and
 * camera-move methods read _camera, which is assigned only by LoadEmptyScene or LoadScene, so a
 * scene must be loaded before they run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;

using RenveBex.Torque.GUI;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Core;
using RenveBex.Torque.Core.Xml;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.Materials;
using QWhale.Editor;
using RenveBex.Torque.Lighting;
using RenveBex.Torque.T3D;
using RenveBex.Torque.Util;
using RenveBex.Torque.T3D.RigidCollision;
using RenveBex.Torque.forms;
using Microsoft.Xna.Framework.Graphics;
using Keys = Microsoft.Xna.Framework.Input.Keys;
using RenveBex.Torque.XNA;
using Microsoft.Xna.Framework;

namespace TorqueXBuilder3D
{
    /// <summary>
    /// Derives from TorqueGame. Main stores the single instance in _gameInstance before calling
    /// Run, so forms can reach the editor state through the static Instance property.
    /// </summary>
    public class TorqueXBuilderGame : TorqueGame
    {
        // BUSINESS CLASS INSTANCES
        public bool ReverseButtons = false;
        private bool _visible = false;
        /// <summary>
        /// Per-kind counters that are pre-incremented when building a name, so the first point
        /// light is named PointLight1, the next PointLight2, and the same pattern holds for
        /// directional lights and particle emitters.
        /// </summary>
        private int _pointLightCounter = 0;
        private int _directionalLightCounter = 0;
        private int _particleEmitterCounter = 0;
        /// <summary>
        /// Named mutex created during static initialization. Its out argument sets instantiated to
        /// true only when this process created the mutex, so a second running copy sees false and
        /// Main returns at once. instantiated has no initializer of its own, so the value written
        /// through this out argument is not overwritten later in static initialization.
        /// </summary>
        private static System.Threading.Mutex mutex = new System.Threading.Mutex(false, "TorqueXBuilder3DInstance", out instantiated);
        /// <summary>
        /// Edit modes for the gizmo. In the code here the value is only stored in the public
        /// EditMode field, while InitializeAxisGizmo enables the translation modes.
        /// </summary>
        public enum ObjectEditMode
        {
            Translate,
            Rotate,
            Scale
        }
        /// <summary>
        /// Holds the currently loaded scene data. It is created in Initialize, and its SceneData is
        /// replaced by every LoadEmptyScene and LoadScene call.
        /// </summary>
        private SceneDataSerializer _sceneSerializer;
        private FormMain _mainForm;
        /// <summary>
        /// Set in Main just before Run, so Instance returns null until then.
        /// </summary>
        private static TorqueXBuilderGame _gameInstance;
        //Scene camera stuff
        private GUISceneview _sceneView;
        /// <summary>
        /// Editor camera, found by the name CameraComponent on each scene load. The creation
        /// methods use its transform to place new objects, and the gizmo is built around it.
        /// </summary>
        private DesignerCameraInputComponent _camera;
        /// <summary>
        /// When non-null, ActiveSceneGraph reads this camera's scene graph instead of the designer
        /// camera's.
        /// </summary>
        private FreeCameraComponent _levelCamera;
        //Materials
        private TorqueObject _currentlySelectedObject;
        /// <summary>
        /// Marker materials are built in Initialize from image files under the application data
        /// path. Plane and sphere use the default material, and the small marker boxes for
        /// triggers, lights, particle effects and blank objects use the matching ones below.
        /// </summary>
        private SimpleMaterial _defaultMaterial;
        private SimpleMaterial _audioMaterial;
        private SimpleMaterial _spawnerMaterial;
        private SimpleMaterial _triggerMaterial;
        private SimpleMaterial _cameraMaterial;
        private SimpleMaterial _lightMaterial;
        private SimpleMaterial _particleMaterial;
        private SimpleMaterial _blankMaterial;
        //
        private System.Windows.Forms.Form gameWindowForm;
        private static bool instantiated;
        //Axis Gizmo
        private Manipulator mManipulator;
        /// <summary>
        /// Recreated on every InitializeAxisGizmo call and rendered each frame in Update once it
        /// exists.
        /// </summary>
        private PickBuffer mPickBuffer;
        /// <summary>
        /// Allocated once by the first InitializeAxisGizmo call and kept across later scene loads.
        /// </summary>
        private Dictionary<uint, ModelNode> mModelNodes;
        /// <summary>
        /// Scene component of the current selection. Draw moves the gizmo to its Transform3D every
        /// frame, and while it is null the gizmo is not drawn.
        /// </summary>
        public T3DSceneComponent SelectedObjectSceneComponent;
        private T3DXNARenderComponent AxisGizmoMesh;
        public ObjectEditMode EditMode;
        
        //SceneManagement
        public System.Collections.ArrayList MaterialsArray = new System.Collections.ArrayList();

        private RenderMaterial materialX, materialY, materialZ, materialHandles;
        private SimpleMaterial materialSelected;
        /// <summary>
        /// Loaded in BeginRun before the empty level is created.
        /// </summary>
        private Resource<SpriteFont> spriteFont;
        private List<TorqueObject> itemsLabeled = null;
        private TorqueObject objItemLabeled = null;
        private T3DSceneComponent compSceneLabel = null;
        private Box3F box = new Box3F();
        private Vector3 posLabel;
        private string strLabelCoords;
        private float radius;

        public TorqueXBuilderGame()
        {
        }

        public static TorqueXBuilderGame Instance
        {
            get { return _gameInstance; }
        }

        public Manipulator Gizmo
        {
            get { return mManipulator; }
        }

        public PickBuffer PickBuffer
        {
            get { return mPickBuffer; }
        }

        public Dictionary<uint, ModelNode> ModelNodes
        {
            get { return mModelNodes; }
            set { mModelNodes = value; }
        }

        public SceneDataSerializer Serializer
        {
            get { return _sceneSerializer; }
        }

        public TorqueObject CurrentlySelectedObject
        {
            get
            {
                return _currentlySelectedObject;
            }
        }

        public DesignerCameraInputComponent Camera
        {
            get
            {
                return _camera;
            }
        }

        public FormMain MainForm
        {
            get
            {
                return _mainForm;
            }
        }

        /// <summary>
        /// Prefers the level camera's scene graph when one is set; otherwise it reads the designer
        /// camera's, which requires that a scene has been loaded. Either result is cast directly to
        /// T3DSceneGraph, so a scene graph of another type throws InvalidCastException.
        /// </summary>
        public T3DSceneGraph ActiveSceneGraph
        {
            get
            {
                if (_levelCamera == null)
                {
                    return (T3DSceneGraph)_camera.SceneGraph;
                }
                else
                {
                    return (T3DSceneGraph)_levelCamera.SceneGraph;
                }
            }
        }

        public bool Visible
        {
            get
            {
                return _visible;
            }

            set
            {
                _visible = value;
            }
        }

        /// <summary>
        /// The 3D view surface is a panel on the main form, not the XNA window; Draw presents
        /// frames to that panel's handle.
        /// </summary>
        public System.Windows.Forms.Panel Viewport3D
        {
            get { return _mainForm.Panel3D; }
        }

        public System.Windows.Forms.Form XnaGameForm
        {
            get { return gameWindowForm; }
        }

        public GUISceneview SceneView
        {
            get { return _sceneView; }
        }

        /// <summary>
        /// Validate registration
        /// </summary>
        /// <returns></returns>
        internal static bool ValidateRegistration()
        {
            // Result is true when the registration form's own check passes without a dialog, or
            // when it fails and the user then closes the registration dialog with OK. Any other
            // dialog result gives false.
            bool bRetVal = false;

            RegisterForm frmRegistration = new RegisterForm();
            if (!frmRegistration.ValidateTicket())
            {
                if (frmRegistration.ShowDialog() == DialogResult.OK)
                {
                    bRetVal = true;
                }
            }
            else
            {
                bRetVal = true;
            }

            return bRetVal;
        }
        
        /// <summary>
        /// Validate time trial
        /// </summary>
        /// <returns></returns>
        internal static bool ValidateTimeTrial()
        {
            // Always shows the trial dialog; only a DialogResult.OK result returns true.
            bool bRetVal = false;

            RegisterFormTrial frmRegistration = new RegisterFormTrial();
            if (frmRegistration.ShowDialog() == DialogResult.OK)
            {
                bRetVal = true;
            }

            return bRetVal;
        }
        /// <summary>
        /// Main game method
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // instantiated is false when another process already owns the named mutex, so a second
            // copy exits before showing any dialog.
            if (!instantiated)
                return;
            if (ValidateTimeTrial())
            {
                // The instance is stored before Run, because Run calls Initialize and BeginRun,
                // and code reached from there may read it through Instance.
                _gameInstance = new TorqueXBuilderGame();
                _gameInstance.Run();
            }
            // Marks the mutex as in use up to the end of Main, which is reached only after Run has
            // returned.
            GC.KeepAlive(mutex);
        }

        protected override void BeginRun()
        {
            base.BeginRun();

            //We have to load anything that doesn't usually get loaded by the scene loader
            //since this is a custom scene loader.
            spriteFont = RenveBex.Torque.Core.ResourceManager.Instance.LoadFont("Arial12");
            // BeginRun follows Initialize in the XNA run sequence, so _mainForm and
            // _sceneSerializer already exist when the empty level is loaded here.
            LoadEmptyScene();
            // The main form is told only after the empty level, its camera and the gizmo are all
            // in place.
            _mainForm.BlankLevelLoaded();
        }

        protected override void Initialize()
        {
            // base.Initialize runs first, so Window and the graphics device exist before the
            // window handle is wrapped below.
            base.Initialize();
            // Form.FromHandle returns the WinForms Form for the XNA window's native handle, which
            // lets the code remove its border and hide it.
            gameWindowForm = (System.Windows.Forms.Form)System.Windows.Forms.Form.FromHandle(Window.Handle);
            gameWindowForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            gameWindowForm.Visible = false;
            // Visible is set to false before the window is shown, and the Shown handler hides it
            // again each time it is shown.
            gameWindowForm.Shown += gameWindowForm_Shown;
            
            _sceneSerializer = new SceneDataSerializer();
            // The serializer gets a back reference to this game instance.
            _sceneSerializer.GameInstance = this;

            //Create and show the main window
            _mainForm = new FormMain();
            _mainForm.GameInstance = this;
            // Destroying the main form's handle, for example by closing it, ends the game loop
            // through Exit.
            _mainForm.HandleDestroyed += mainForm_HandleDestroyed;
            _mainForm.Show();

            //Create some materials, had to do this here since some FileIO
            _defaultMaterial = new SimpleMaterial();
            // Materials are created after the main form exists because every texture path starts
            // with _mainForm.ApplicationDataPath.
            _defaultMaterial.TextureFilename = _mainForm.ApplicationDataPath + "\\data\\skies\\smoke.png";

            _audioMaterial = new SimpleMaterial();
            _audioMaterial.TextureFilename = _mainForm.ApplicationDataPath + "\\data\\images\\texture_audio.png";

            _spawnerMaterial = new SimpleMaterial();
            _spawnerMaterial.TextureFilename = _mainForm.ApplicationDataPath + "\\data\\images\\texture_spawner.png";

            _triggerMaterial = new SimpleMaterial();
            _triggerMaterial.TextureFilename = _mainForm.ApplicationDataPath + "\\data\\images\\texture_trigger.png";

            _cameraMaterial = new SimpleMaterial();
            _cameraMaterial.TextureFilename = _mainForm.ApplicationDataPath + "\\data\\images\\texture_camera.png";

            _lightMaterial = new SimpleMaterial();
            _lightMaterial.TextureFilename = _mainForm.ApplicationDataPath + "\\data\\images\\texture_light.png";

            _particleMaterial = new SimpleMaterial();
            _particleMaterial.TextureFilename = _mainForm.ApplicationDataPath + "\\data\\images\\texture_particle.png";

            _blankMaterial = new SimpleMaterial();
            _blankMaterial.TextureFilename = _mainForm.ApplicationDataPath + "\\data\\images\\texture_blank.png";
        }

        private void mainForm_HandleDestroyed(object sender, EventArgs e)
        {
            // exiting out of the form should cause us to exit out of the game.
            this.Exit();
        }

        private void gameWindowForm_Shown(object sender, EventArgs e)
        {
            //Keep the window hidden
            ((Form)sender).Hide();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Gizmo work runs only after InitializeAxisGizmo has created the manipulator, which
            // first happens when a scene is loaded.
            if (mManipulator != null)
            {
                mManipulator.Update();
                // The pick buffer is given the designer camera's view and projection matrices
                // before it renders this frame.
                mPickBuffer.PushMatrix(MatrixMode.View, _camera.ViewMatrix);
                mPickBuffer.PushMatrix(MatrixMode.Projection, _camera.ProjectionMatrix);
                mPickBuffer.PopMatrix(MatrixMode.View);
                mPickBuffer.PopMatrix(MatrixMode.Projection);

                mPickBuffer.Render();
            }

            // Static geometry keeps its own position and rotation, so each frame both are copied
            // from the selection's scene component. This way a mesh made by CreateMesh carries its
            // static geometry along when the gizmo moves it. The copy assumes that such a
            // selection also has a T3DSceneComponent.
            if (CurrentlySelectedObject != null)
            {
                if (_currentlySelectedObject.Components.FindComponent<T3DStaticGeometryComponent>() != null)
                {
                    _currentlySelectedObject.Components.FindComponent<T3DStaticGeometryComponent>().Position = _currentlySelectedObject.Components.FindComponent<T3DSceneComponent>().Position;
                    _currentlySelectedObject.Components.FindComponent<T3DStaticGeometryComponent>().Rotation = _currentlySelectedObject.Components.FindComponent<T3DSceneComponent>().Rotation;
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game component should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // The scene is drawn first, and the gizmo is then drawn on top of it at the
            // selection's Transform3D.
            base.Draw(gameTime);

            if (mManipulator != null && SelectedObjectSceneComponent != null)
            {
                mManipulator.Transform = SelectedObjectSceneComponent.Transform3D;
                mManipulator.Draw();
            }

            // Presents the back buffer into the window handle of the main form's 3D panel instead
            // of the hidden game window.
            this.GraphicsDeviceManager.GraphicsDevice.Present(_mainForm.PanelHandle);
        }

        public void LoadEmptyScene()
        {
            // The scene path is relative, so it resolves against the process's current directory.
            // CreateLevelFolder is switched off on the loaded data.
            _sceneSerializer.SceneData = SceneLoader.Load(@"data\levels\emptyLevel.txscene");
            _sceneSerializer.SceneData.CreateLevelFolder = false;

            // Both lookups depend on objects with exactly these names existing in the loaded
            // scene; the results are used without a null check.
            _sceneView = TorqueObjectDatabase.Instance.FindObject<GUISceneview>("DefaultSceneView");
            _camera = TorqueObjectDatabase.Instance.FindObject<DesignerCameraInputComponent>("CameraComponent");
            _sceneView.Camera = _camera;
            // The far plane is set to 2000 for the empty level; the sky and terrain creators later
            // lower it to 1000.
            _camera.FarDistance = 2000;

            _mainForm.RefreshSceneGraphView();

            // The gizmo is rebuilt after the camera is found, because the Manipulator constructor
            // takes _camera.
            InitializeAxisGizmo();
        }

        public void LoadScene(string strPath)
        {      
            // The order is: unload the last scene, reset the old scene data, then replace it with
            // the data loaded from strPath.
            SceneLoader.UnloadLastScene();

            //Ensure we at least have an empty level
            _sceneSerializer.SceneData.Reset();
            //Load our new scene
            _sceneSerializer.SceneData = SceneLoader.Load(strPath);
            _sceneSerializer.SceneData.CreateLevelFolder = false;


            // The view and camera are found again by name, because the objects loaded from the
            // previous scene are gone.
            _sceneView = TorqueObjectDatabase.Instance.FindObject<GUISceneview>("DefaultSceneView");
            _camera = TorqueObjectDatabase.Instance.FindObject<DesignerCameraInputComponent>("CameraComponent");

            _camera.CameraMoveSpeed = 5;
            _sceneView.Camera = _camera;
            // The speed of 5 set above is overwritten here by the main form's slider value divided
            // by 40. For example, a slider value of 200 gives 5.0 and 80 gives 2.0.
            Camera.CameraMoveSpeed = MainForm.SliderValue / 40.0F;

            foreach (Object datum in _sceneSerializer.SceneData.Objects)
            {
                if (datum is TorqueObject)
                    if (((TorqueObject)datum).Components.FindComponent<DesignerCameraInputComponent>() != null)
                        ((TorqueObject)datum).Components.FindComponent<DesignerCameraInputComponent>();
            }

            _camera.FarDistance = 2000;
           
            // Entries are recognised by their runtime type name ending in ObjectTypeDeclaration.
            // Each type name they list is resolved through GetObjectType and appended to
            // GlobalValues.ObjectTypesList, and declarations with a null list are skipped.
            for (int i = 0; i < _sceneSerializer.SceneData.SceneData.Count; i++)
            {
                object o = _sceneSerializer.SceneData.SceneData[i];
                if (o.GetType().ToString().EndsWith("ObjectTypeDeclaration"))
                {
                    ObjectTypeDeclaration otd = (ObjectTypeDeclaration) o;
                    if (otd.ObjectTypes != null)
                    {
                        foreach (string s in otd.ObjectTypes)
                        {
                            TorqueObjectType tot = TorqueObjectDatabase.Instance.GetObjectType(s);

                            GlobalValues.ObjectTypesList.Add(tot);
                        }
                    }
                }
            }

            // The material library is cleared and refilled in scene order. Each Materials entry is
            // cast directly to RenderMaterial, so an entry of another type throws
            // InvalidCastException.
            _mainForm.ClearMaterialsList();

            //This loop loads all the materials in the game into the material library form
            for (int i = 0; i < _sceneSerializer.SceneData.Materials.Count; i++)
            {
                RenderMaterial tempMaterial = (RenderMaterial)_sceneSerializer.SceneData.Materials[i];
                _mainForm.AddMaterialNode(tempMaterial);
            }
            _mainForm.RefreshSceneGraphView();


            // Rebuilt so that the new manipulator is bound to the newly found _camera.
            InitializeAxisGizmo();
        }

        public void InitializeAxisGizmo()
        {
            // Every call replaces the pick buffer and manipulator, so the manipulator uses
            // whatever _camera is at this moment. It must therefore run after _camera is
            // reassigned, as both scene loaders do.
            this.mPickBuffer = new PickBuffer(base.GraphicsDeviceManager);
            this.mManipulator = new Manipulator(base.GraphicsDeviceManager, _camera);

            // The gizmo works in world space, with axis and plane translation enabled.
            this.mManipulator.VectorSpace = VectorSpace.World;
            this.mManipulator.EnabledModes = TransformationMode.TranslationAxis;
            this.mManipulator.EnabledModes |= TransformationMode.TranslationPlane;

            // Only the first call allocates the dictionary, so model nodes survive later scene
            // loads.
            if (this.mModelNodes == null)
            {
                this.mModelNodes = new Dictionary<uint, ModelNode>();
            }
        }

        /// <summary>
        /// CreateDynamicMesh
        /// Generate the Mesh Object from mesh filename
        /// </summary>
        /// <param name="Filename"></param>
        public void CreateDynamicMesh(string Filename)
        {
            // The collision manager is looked up by the name RigidManager, and the result is
            // handed to the rigid component without a null check.
            RigidCollisionManager colManager = TorqueObjectDatabase.Instance.FindObject<RigidCollisionManager>("RigidManager");

            TorqueObject Obj = new TorqueObject();
            
            // New objects appear at the camera's position. The object's AutoName is used as the
            // scene group for each of its components, so they all share one group.
            T3DSceneComponent sceneComponent = new T3DSceneComponent();
            sceneComponent.Position = _camera.Transform.Translation;
            sceneComponent.SceneGroup = Obj.AutoName;

            Obj.Components.AddComponent(sceneComponent);

            T3DTSRenderComponent renderComponent = new T3DTSRenderComponent();
            renderComponent.ShapeName = Filename;
            renderComponent.SceneGroupName =  Obj.AutoName;
            Obj.Components.AddComponent(renderComponent);

            CollisionSphereShape collideShape = new CollisionSphereShape();
            // The collision sphere radius is half of the maximum Z of the shape's bounding box,
            // read after ShapeName has been set. For example, ObjectBox.Max.Z = 4 gives a radius
            // of 2.
            collideShape.Radius = renderComponent.ObjectBox.Max.Z / 2; 

            T3DRigidComponent rigidComponent = new T3DRigidComponent();
            rigidComponent.SceneGroupName = Obj.AutoName;
            rigidComponent.CollisionBody.AddCollisionShape(collideShape);
            rigidComponent.RigidManager = colManager;

            Obj.Components.AddComponent(rigidComponent);

            TorqueObjectDatabase.Instance.Register(Obj);

            Obj.Name = Obj.AutoName;
            //Selects the object and shows the handles
            SelectSceneObject(Obj);
        }

        /// <summary>
        /// CreateMesh
        /// Generate the static Mesh Object from mesh filename
        /// </summary>
        /// <param name="Filename"></param>
        public void CreateMesh(string Filename)
        {
            // Static variant: a static render component, and a static geometry component that
            // starts at the same position and is kept in step by Update afterward. It also gets an
            // immovable rigid component, but no collision shape is added here.
            RigidCollisionManager colManager = TorqueObjectDatabase.Instance.FindObject<RigidCollisionManager>("RigidManager");

            TorqueObject Obj = new TorqueObject();
            T3DSceneComponent sceneComponent = new T3DSceneComponent();
            sceneComponent.Position = _camera.Transform.Translation;
            sceneComponent.SceneGroup = Obj.AutoName;

            Obj.Components.AddComponent(sceneComponent);

            T3DStaticTSRenderComponent renderComponent = new T3DStaticTSRenderComponent();
            renderComponent.ShapeName = Filename;
            renderComponent.SceneGroupName = Obj.AutoName;
            Obj.Components.AddComponent(renderComponent);

            T3DStaticGeometryComponent staticGeometry = new T3DStaticGeometryComponent();
            staticGeometry.SceneGroup = Obj.AutoName;
            staticGeometry.Position = sceneComponent.Position;
            Obj.Components.AddComponent(staticGeometry);

            T3DRigidComponent rigidComponent = new T3DRigidComponent();
            rigidComponent.Immovable = true;
            rigidComponent.SceneGroupName = Obj.AutoName;
            rigidComponent.RigidManager = colManager;

            Obj.Components.AddComponent(rigidComponent);

            TorqueObjectDatabase.Instance.Register(Obj);

            Obj.Name = Obj.AutoName;
            //Selects the object and shows the handles
            SelectSceneObject(Obj);
        }

        /// <summary>
        /// CreateDynamicXnaMesh
        /// Generate the Mesh Object from mesh filename
        /// </summary>
        /// <param name="Filename"></param>
        public void CreateDynamicXnaMesh(string Filename)
        {
            // Both components use the fixed scene group "grp", so every XNA mesh created here
            // shares that group name, unlike the mesh creators above, which use the object's
            // AutoName. No collision components are added.
            TorqueObject Obj = new TorqueObject();
            T3DSceneComponent sceneComponent = new T3DSceneComponent();
            sceneComponent.Position = _camera.Transform.Translation;
            sceneComponent.SceneGroup = "grp";
            Obj.Components.AddComponent(sceneComponent);

            T3DXNARenderComponent renderComponent = new T3DXNARenderComponent();
            renderComponent.Filename = Filename;
            renderComponent.SceneGroupName= "grp";
            Obj.Components.AddComponent(renderComponent);
            TorqueObjectDatabase.Instance.Register(Obj);

            Obj.Name = Obj.AutoName;
            //Selects the object and shows the handles
            SelectSceneObject(Obj);
        }

        /// <summary>
        /// CreateXnaMesh
        /// Generate the static Mesh Object from mesh filename
        /// </summary>
        /// <param name="Filename"></param>
        public void CreateXnaMesh(string Filename)
        {
            // Static counterpart of CreateDynamicXnaMesh. It uses the same fixed "grp" scene group
            // and adds no collision.
            TorqueObject Obj = new TorqueObject();
            T3DSceneComponent sceneComponent = new T3DSceneComponent();
            sceneComponent.Position = _camera.Transform.Translation;
            sceneComponent.SceneGroup = "grp";
            Obj.Components.AddComponent(sceneComponent);

            T3DStaticXNARenderComponent renderComponent = new T3DStaticXNARenderComponent();
            renderComponent.Filename = Filename;
            renderComponent.SceneGroupName = "grp";
            Obj.Components.AddComponent(renderComponent);
            TorqueObjectDatabase.Instance.Register(Obj);

            Obj.Name = Obj.AutoName;
            //Selects the object and shows the handles
            SelectSceneObject(Obj);
        }          

        /// <summary>
        /// Create a Plane, hangs vertically to XY
        /// </summary>
        public void CreatePlane()
        {
            // A 2 by 2 plane at the camera position, using the default material.
            TorqueObject Obj = new TorqueObject();
            T3DSceneComponent sceneComponent = new T3DSceneComponent();
            sceneComponent.Position = _camera.Transform.Translation;
            sceneComponent.SceneGroup = "Plane";
            Obj.Components.AddComponent(sceneComponent);

            T3DPlane plane = new T3DPlane();
            plane.SceneGroupName = "Plane";
            plane.Width = 2.0f;
            plane.Height = 2.0f;
            plane.Material = _defaultMaterial;
            Obj.Components.AddComponent(plane);

            TorqueObjectDatabase.Instance.Register(Obj);
            Obj.Name = Obj.AutoName;
            //Selects the object and shows the handles
            SelectSceneObject(Obj);
        }

        /// <summary>
        /// Create a Spawner
        /// </summary>
        public void CreateSpawner()
        {
            TorqueObject Obj = new TorqueObject();
            T3DSceneComponent sceneComponent = new T3DSceneComponent();
            sceneComponent.Position = _camera.Transform.Translation;
            sceneComponent.SceneGroup = "Spawner";
            Obj.Components.AddComponent(sceneComponent);

            // Every call creates another material named CubeSurfaceMaterial and adds it to
            // MaterialManager.
            SimpleMaterial cubeMaterial = new SimpleMaterial();
            cubeMaterial.Name = "CubeSurfaceMaterial";
            cubeMaterial.TextureFilename = _mainForm.ApplicationDataPath + "\\data\\skies\\top";
            MaterialManager.Add(cubeMaterial);

            // The spawn point has no geometry of its own, so a 2-unit box in the same scene group
            // makes it visible and pickable.
            T3DSpawnPointComponent spawner = new T3DSpawnPointComponent();
            spawner.SceneGroupName = "Spawner";
            Obj.Components.AddComponent(spawner);

            T3DBox cube = new T3DBox();
            cube.SceneGroupName = "Spawner";
            cube.Size = new Vector3(2.0f);
            cube.Material = cubeMaterial;
            Obj.Components.AddComponent(cube);

            TorqueObjectDatabase.Instance.Register(Obj);
            Obj.Name = Obj.AutoName;
            //Selects the object and shows the handles
            SelectSceneObject(Obj);
        }

        /// <summary>
        /// Create Trigger
        /// </summary>
        public void CreateTrigger()
        {
            RigidCollisionManager colManager = TorqueObjectDatabase.Instance.FindObject<RigidCollisionManager>("RigidManager");
            // The Player object type is set as the trigger's CollidesWith value below.
            TorqueObjectType type = TorqueObjectDatabase.Instance.GetObjectType("Player");

            TorqueObject obj = new TorqueObject();
            // Every trigger gets the fixed Name "Trigger", assigned before Register, instead of
            // the AutoName that the other creators use.
            obj.Name = "Trigger";
            T3DSceneComponent sceneComponent = new T3DSceneComponent();
            sceneComponent.SceneGroup = "Trigger";
            // Placed at a fixed position, unlike the other creators, which use the camera
            // position.
            sceneComponent.Position = new Vector3(1024, 1035, 280);
            obj.Components.AddComponent(sceneComponent);

            CollisionBoxShape collideShape = new CollisionBoxShape();
            // The 2-unit collision box is larger than the 0.5-unit marker box that is drawn.
            collideShape.Size = new Vector3(2);

            T3DTriggerComponent trigger = new T3DTriggerComponent();

            T3DBox cube = new T3DBox();
            cube.SceneGroupName = "Trigger";
            cube.Size = new Vector3(0.5f);
            cube.Material = _triggerMaterial;
            obj.Components.AddComponent(cube);

            trigger.SceneGroupName = "Trigger";
            trigger.CollisionBody.AddCollisionShape(collideShape);
            trigger.CollidesWith = type;
            trigger.RigidManager = colManager;
            // The trigger is immovable and registered with the named rigid manager.
            trigger.Immovable = true;
            obj.Components.AddComponent(trigger);

            TorqueObjectDatabase.Instance.Register(obj);
            SelectSceneObject(obj);
        }

        /// <summary>
        /// Create a Box
        /// </summary>
        public void CreateBox()
        {
            TorqueObject Obj = new TorqueObject();
            T3DSceneComponent sceneComponent = new T3DSceneComponent();
            sceneComponent.Position = _camera.Transform.Translation;
            sceneComponent.SceneGroup = "Box";
            Obj.Components.AddComponent(sceneComponent);

            // As in CreateSpawner, each call adds another CubeSurfaceMaterial to MaterialManager
            // for the 2-unit box.
            SimpleMaterial cubeMaterial = new SimpleMaterial();
            cubeMaterial.Name = "CubeSurfaceMaterial";
            cubeMaterial.TextureFilename = _mainForm.ApplicationDataPath + "\\data\\skies\\top";
            MaterialManager.Add(cubeMaterial);



            T3DBox cube = new T3DBox();
            cube.SceneGroupName = "Box";
            cube.Size = new Vector3(2.0f);
            cube.Material = cubeMaterial;
            Obj.Components.AddComponent(cube);

            TorqueObjectDatabase.Instance.Register(Obj);
            Obj.Name = Obj.AutoName;
            //Selects the object and shows the handles
            SelectSceneObject(Obj);
        }

        /// <summary>
        /// Create a Sphere
        /// </summary>
        public void CreateSphere()
        {
            TorqueObject Obj = new TorqueObject();
            T3DSceneComponent sceneComponent = new T3DSceneComponent();
            sceneComponent.Position = _camera.Transform.Translation;
            sceneComponent.SceneGroup = "Sphere";
            Obj.Components.AddComponent(sceneComponent);

            // A sphere of radius 2 at the camera position, using the default material.
            T3DSphere sphere = new T3DSphere();
            sphere.SceneGroupName = "Sphere";
            sphere.Radius = 2.0f;
            sphere.Material = _defaultMaterial;
            Obj.Components.AddComponent(sphere);

            TorqueObjectDatabase.Instance.Register(Obj);
            Obj.Name = Obj.AutoName;
            //Selects the object and shows the handles
            SelectSceneObject(Obj);
        }

        /// <summary>
        /// Creates a Sky
        /// </summary>
        /// <param name="ProjectPath"></param>
        public void CreateSky(string ProjectPath, string skyType)
        {
            // Only one Sky is wanted: after a Yes the existing one is marked for delete and the
            // scene is marked unsaved, while No returns and leaves the scene untouched.
            TorqueObject tempObj = TorqueObjectDatabase.Instance.FindObject<Sky>();
            if (tempObj != null)
            {
                if (DevComponents.DotNetBar.MessageBoxEx.Show(MainForm, "Do you want to replace the existing sky?", "Object Exists", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    MainForm._isSceneSaved = false;
                    tempObj.MarkForDelete = true;
                }
                else
                    return;
            }

            Sky sky = new Sky();
            sky.Name = "Sky";
            // The six face paths share one prefix and differ only in suffix. Indices 0 to 5 are
            // front, right, back, left, top and bottom, so skyType "x" gives a path ending in
            // data\skies\x_front for index 0.
            sky.Sides[0] = ProjectPath + "\\data\\skies\\" + skyType + "_front";
            sky.Sides[1] = ProjectPath + "\\data\\skies\\" + skyType + "_right";
            sky.Sides[2] = ProjectPath + "\\data\\skies\\" + skyType + "_back";
            sky.Sides[3] = ProjectPath + "\\data\\skies\\" + skyType + "_left";
            sky.Sides[4] = ProjectPath + "\\data\\skies\\" + skyType + "_top";
            sky.Sides[5] = ProjectPath + "\\data\\skies\\" + skyType + "_bottom";

            sky.RenderBottom = true;
            sky.SkyDistance = 5.0f;

            TorqueObjectDatabase.Instance.Register(sky);

            // Selected through the field only. SelectSceneObject is not called, so the gizmo
            // position and the property grid are not updated.
            _currentlySelectedObject = sky;

            // The far plane drops to 1000 from the 2000 set when a scene is loaded.
            _camera.FarDistance = 1000;
        }

        /// <summary>
        /// Creates the XTerrain
        /// </summary>
        public void CreateTGETerrain(string ProjectPath, DetailMaterial Material)
        {
            // Same replace rule as CreateSky, checked against any existing XTerrain.
            TorqueObject tempObj = TorqueObjectDatabase.Instance.FindObject<XTerrain>();
            if (tempObj != null)
            {
                if (DevComponents.DotNetBar.MessageBoxEx.Show(MainForm, "Do you want to replace the existing terrain?", "Object Exists", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    MainForm._isSceneSaved = false;
                    tempObj.MarkForDelete = true;
                }
                else
                    return;
            }

            XTerrain terrain = new XTerrain();
            terrain.Name = "Terrain";
            terrain.HorizontalScale = 8.0f;
            terrain.VerticalScale = 1.0f;
            terrain.LevelZeroError = 0.0f;
            terrain.ViewError = 2.0f;
            terrain.LODLevels = 4;
            terrain.LODError = 0.5f;
            terrain.Repeat = true;
            terrain.Visible = true;

            TGETerrainData data = new TGETerrainData();
            // The height file, lightmap and textures are all expected under the project's
            // data\terrains folder.
            data.TerrainFilename = ProjectPath + "\\data\\terrains\\terrain.ter";
            data.LightMapFilename = ProjectPath + "\\data\\terrains\\lightmap.png";
            data.TexturePathSubstitution = ProjectPath + "\\data\\terrains";
            data.DetailMaterial = Material;
            terrain.Data = data;

            //Create a Collision Component for Terrains
            RigidCollisionManager colManager = TorqueObjectDatabase.Instance.FindObject<RigidCollisionManager>();
            // Collision is attached only when a RigidCollisionManager exists. Without one, the
            // terrain is registered without scene or rigid components, and
            // MoveSelectedObjectToGround then shows its not-found message.
            if (colManager != null)
            {
                CollisionXTerrainShape shape = new CollisionXTerrainShape();
                RigidMaterial material = new RigidMaterial();
                material.KineticFriction = 1.0f; //Kinetic Friction of 1.0f effectivly removes lateral slide response
                material.StaticFriction = 1.0f; //Static Friction of 1.0f
                // Friction 1 and restitution 0 give a surface that does not bounce.
                material.Restitution = 0.0f;

                T3DSceneComponent sceneComponent = new T3DSceneComponent();
                sceneComponent.SceneGroup = "Terrain";
                terrain.Components.AddComponent(sceneComponent);

                T3DRigidComponent rigidComponent = new T3DRigidComponent();
                rigidComponent.SceneGroupName = "Terrain";
                rigidComponent.RenderCollisionBounds = false;
                rigidComponent.CollisionBody.AddCollisionShape(shape);
                rigidComponent.Immovable = true;
                rigidComponent.RigidManager = colManager;
                rigidComponent.RigidMaterial = material;
                // Gravity scale 0 together with Immovable keeps the terrain body in place.
                rigidComponent.GravityScale = 0.0f;
                terrain.Components.AddComponent(rigidComponent);
            }

            TorqueObjectDatabase.Instance.Register(terrain);
            _currentlySelectedObject = terrain;

            _camera.FarDistance = 1000;
        }

        /// <summary>
        /// Creates the Atlas Terrain
        /// </summary>
        public void CreateAtlasTerrain(string ProjectPath)
        {
            // Same replace rule. This terrain uses RAW height data with a unique texture and
            // lightmap, sits at the origin, and gets no collision components.
            TorqueObject tempObj = TorqueObjectDatabase.Instance.FindObject<XTerrain>();
            if (tempObj != null)
            {
                if (DevComponents.DotNetBar.MessageBoxEx.Show(MainForm, "Do you want to replace the existing terrain?", "Object Exists", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    MainForm._isSceneSaved = false;
                    tempObj.MarkForDelete = true;
                }
                else
                    return;
            }

            XTerrain terrain = new XTerrain();
            terrain.Name = "Terrain";
            terrain.HorizontalScale = 8.0f;
            terrain.VerticalScale = 1.0f;
            terrain.LevelZeroError = 0.0f;
            terrain.ViewError = 2.0f;
            terrain.LODLevels = 4;
            terrain.LODError = 0.5f;
            terrain.Repeat = true;
            terrain.Visible = true;
            terrain.Position = Vector3.Zero;

            RAWTerrainData data = new RAWTerrainData();
            data.TerrainFilename = ProjectPath + "\\data\\terrains\\terrain.raw";
            data.LightMapFilename = ProjectPath + "\\data\\terrains\\terrainLM.jpg";
            data.UniqueTextureFilename = ProjectPath + "\\data\\terrains\\terrainTX.jpg";
            data.TexturePathSubstitution = ProjectPath + "\\data\\terrains";
            terrain.Data = data;

            TorqueObjectDatabase.Instance.Register(terrain);
            _currentlySelectedObject = terrain;

            _camera.FarDistance = 1000;
        }

        /// <summary>
        /// Create the ProceduralTerrain
        /// </summary>
        public void CreateProceduralTerrain(string ProjectPath)
        {
            // Same replace rule. It uses generated height data with a horizontal scale of 5
            // instead of 8, and adds no collision components.
            TorqueObject tempObj = TorqueObjectDatabase.Instance.FindObject<XTerrain>();
            if (tempObj != null)
            {
                if (DevComponents.DotNetBar.MessageBoxEx.Show(MainForm, "Do you want to replace the existing terrain?", "Object Exists", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    MainForm._isSceneSaved = false;
                    tempObj.MarkForDelete = true;
                }
                else
                    return;
            }

            XTerrain terrain = new XTerrain();
            terrain.Name = "Terrain";
            terrain.HorizontalScale = 5.0f;
            terrain.VerticalScale = 1.0f;
            terrain.LevelZeroError = 0.0f;
            terrain.ViewError = 2.0f;
            terrain.LODLevels = 4;
            terrain.LODError = 0.5f;
            terrain.Repeat = true;
            terrain.Visible = true;

            GeneratedTerrainData data = new GeneratedTerrainData();
            data.UniqueTextureFilename = ProjectPath + "\\data\\terrains\\Desert01.png";
            data.TexturePathSubstitution = ProjectPath + "\\data\\terrains";
            data.CheckPropagation = true;
            data.UseDebugImageCache = false;
            data.Jitter = 3.0f;
            terrain.Data = data;

            TorqueObjectDatabase.Instance.Register(terrain);
            _currentlySelectedObject = terrain;

            _camera.FarDistance = 1000;
        }

        /// <summary>
        /// Create the Sun
        /// </summary>
        public void CreateSun(string ProjectPath)
        {
            // There is no existence check, so each call registers another object named Sun.
            SimpleMaterial material1 = new SimpleMaterial();
            material1.Name = "SunMaterial1";
            material1.TextureFilename = ProjectPath + "\\data\\images\\corona01.png";
            material1.IsTranslucent = true;
            material1.IsColorBlended = true;

            SimpleMaterial material2 = new SimpleMaterial();
            material2.Name = "SunMaterial2";
            material2.TextureFilename = ProjectPath + "\\data\\images\\corona02.png";
            material2.IsTranslucent = true;
            material2.IsColorBlended = true;

            Sun sun = new Sun();
            sun.Name = "Sun";
            sun.Material1 = material1;
            sun.Material2 = material2;
            // The sun is registered and selected before its scene and light components are added.
            TorqueObjectDatabase.Instance.Register(sun);
            _currentlySelectedObject = sun;

            T3DSceneComponent sceneComponent = new T3DSceneComponent();
            sun.Components.AddComponent(sceneComponent);

            DirectionalLight directionalLight = new DirectionalLight();
            directionalLight.DiffuseColor = new Vector3(0.9f, 0.9f, 0.63f);
            directionalLight.AmbientColor = new Vector3(0.4f, 0.5f, 0.65f);
            // The direction is unit length: 0.819² + 0.574² ≈ 0.671 + 0.329 = 1.
            directionalLight.Direction = new Vector3(0, -0.819151932f, -0.573576509f);
            directionalLight.ConstantAttenuation = 1;

            T3DLightComponent lightComponent = new T3DLightComponent();
            lightComponent.IsEnabled = true;
            lightComponent.LightList.Add(directionalLight);
            sun.Components.AddComponent(lightComponent);
        }

        /// <summary>
        /// Create a PointLight Object
        /// </summary>
        public void CreatePointLightObject()
        {
            TorqueObject Obj = new TorqueObject();
            T3DSceneComponent sceneComponent = new T3DSceneComponent();
            sceneComponent.Position = _camera.Transform.Translation;
            sceneComponent.SceneGroup = "LightObject";
            Obj.Components.AddComponent(sceneComponent);

            // Constant attenuation of 1 with zero linear attenuation, with no position offset from
            // the object.
            RenveBex.Torque.Lighting.PointLight pointLight = new RenveBex.Torque.Lighting.PointLight();
            pointLight.ConstantAttenuation = 1;
            pointLight.LinearAttenuation = 0;
            pointLight.PositionOffset = Vector3.Zero;
            pointLight.AmbientColor = new Vector3(0.5f, 0.4f, 0.4f);
            pointLight.DiffuseColor = new Vector3(0.75f, 0.75f, 0.75f);

            T3DLightComponent lightComponent = new T3DLightComponent();
            lightComponent.SceneGroupName = "LightObject";
            lightComponent.IsEnabled = true;
            lightComponent.LightList.Add(pointLight);

            Obj.Components.AddComponent(lightComponent);

            // The light has no visible geometry, so a 0.5-unit box with the light texture marks it
            // for picking and moving.
            T3DBox cube = new T3DBox();
            cube.SceneGroupName = "LightObject";
            cube.Size = new Vector3(0.5f);
            cube.Material = this._lightMaterial;
            Obj.Components.AddComponent(cube);

            TorqueObjectDatabase.Instance.Register(Obj);
            // The name is assigned after Register, and the pre-increment makes the first one
            // PointLight1.
            Obj.Name = "PointLight" + ++_pointLightCounter;
            //Selects the object and shows the handles
            SelectSceneObject(Obj);
        }

        /// <summary>
        /// Create a Directional Light
        /// </summary>
        public void CreateDirectionalLightObject()
        {
            TorqueObject Obj = new TorqueObject();
            T3DSceneComponent sceneComponent = new T3DSceneComponent();
            sceneComponent.Position = _camera.Transform.Translation;
            sceneComponent.SceneGroup = "LightObject";
            Obj.Components.AddComponent(sceneComponent);

            RenveBex.Torque.Lighting.DirectionalLight directionalLight = new RenveBex.Torque.Lighting.DirectionalLight();
            directionalLight.ConstantAttenuation = 1;
            directionalLight.LinearAttenuation = 0;
            directionalLight.AmbientColor = new Vector3(0.5f, 0.4f, 0.4f);
            directionalLight.DiffuseColor = new Vector3(0.75f, 0.75f, 0.75f);
            // Shines straight down the Z axis, with the same colors as the point light.
            directionalLight.Direction = -Vector3.UnitZ;

            T3DLightComponent lightComponent = new T3DLightComponent();
            lightComponent.SceneGroupName = "LightObject";
            lightComponent.IsEnabled = true;
            lightComponent.LightList.Add(directionalLight);

            Obj.Components.AddComponent(lightComponent);

            T3DBox cube = new T3DBox();
            cube.SceneGroupName = "LightObject";
            cube.Size = new Vector3(0.5f);
            cube.Material = this._lightMaterial;
            Obj.Components.AddComponent(cube);

            TorqueObjectDatabase.Instance.Register(Obj);
            // Named DirectionalLight1, DirectionalLight2 and so on, from its own counter.
            Obj.Name = "DirectionalLight" + ++_directionalLightCounter;
            //Selects the object and shows the handles
            SelectSceneObject(Obj);
        }

        /// <summary>
        /// Create ParticleEffect
        /// </summary>
        public void CreateParticleEffect(string ProjectPath)
        {
            TorqueObject Obj = new TorqueObject();
            SimpleMaterial material = new SimpleMaterial();
            material.Name = "SparkleParticleMaterial";
            material.TextureFilename = ProjectPath + "\\data\\images\\spark.png";
            material.IsTranslucent = true;
            material.IsColorBlended = true;

            T3DParticleData particleData1 = new T3DParticleData();
            particleData1.Material = material;

            particleData1.DragCoefficient = 0.0f;
            particleData1.GravityCoefficient = -0.1f;
            particleData1.WindCoefficient = 0.5f;
            particleData1.LifeTimeMS = 4000;
            particleData1.LifeTimeVarianceMS = 250;
            particleData1.UseInvAlpha = false;

            particleData1.SpinRandomMin = -30.0f;
            particleData1.SpinRandomMax = 30.0f;

            // Times, Sizes and Colors are parallel keyframe arrays of the same length. At the
            // middle key (time 0.5) the size is 0.75 and the alpha 0.9, and at the last key the
            // size is 1.5 and the alpha 0.
            particleData1.Times = new float[3] {0.0f, 0.5f, 1.0f};
            particleData1.Sizes = new float[3] { 0.5f, 0.75f, 1.5f };
            particleData1.Colors = new Vector4[3] { new Vector4(0.9F, 0.90F, 0.9f, 0.2F), new Vector4(0.9F, 0.90F, 0.9F, 0.9F), new Vector4(0.9F, 0.90F, 0.9F, 0.0F) };

            T3DParticleEmitterData emitterData = new T3DParticleEmitterData();
            // One particle every 50 ms, which is 20 per second.
            emitterData.EjectionPeriodMS = 50;
            emitterData.EjectionVelocity = 0.15f;
            emitterData.VelocityVariance = 0.5f;
            emitterData.EjectionOffset = 0.0f;
            emitterData.ThetaMin = 0.0f;
            emitterData.ThetaMax = 90.0f;
            emitterData.OrientParticles = true;
            emitterData.ParticleData = particleData1;

            T3DParticleEmitter emitter = new T3DParticleEmitter();
            // The emitter uses its local transform and is added to the effect component, which
            // shares the object's scene group.
            emitter.UseLocalTransform = true;
            emitter.ParticleEmitterData = emitterData;

            T3DParticleEffectComponent effectComponent = new T3DParticleEffectComponent();
            effectComponent.SceneGroupName = "ParticleEffectObject";
            effectComponent.PlayOnRegister = true;
            effectComponent.DeleteWhenFinished = false;
            effectComponent.Emitters.Add(emitter);

            T3DSceneComponent sceneComponent = new T3DSceneComponent();
            sceneComponent.SceneGroup = "ParticleEffectObject";
            sceneComponent.Position = _camera.Transform.Translation;
            // The scene component is added before the effect component, and both are placed at the
            // camera's position.
            Obj.Components.AddComponent(sceneComponent);
            Obj.Components.AddComponent(effectComponent);

            // Create gizmo to represent this thing.
            T3DBox cube = new T3DBox();
            cube.SceneGroupName = "ParticleEffectObject";
            cube.Size = new Vector3(0.5f);
            cube.Material = this._particleMaterial;
            Obj.Components.AddComponent(cube);

            TorqueObjectDatabase.Instance.Register(Obj);
            // Named ParticleEmitter1, ParticleEmitter2 and so on.
            Obj.Name = "ParticleEmitter" + ++_particleEmitterCounter;
            //Selects the object and shows the handles
            SelectSceneObject(Obj);
        }

        /// <summary>
        /// Create a blank object
        /// </summary>
        public void CreateBlankObject()
        {
            // A bare marker named after its AutoName. It is not passed through SelectSceneObject.
            TorqueObject blankObject = new TorqueObject();
            blankObject.Name = blankObject.AutoName;
            T3DSceneComponent sceneComponent = new T3DSceneComponent();
            sceneComponent.Position = _camera.Transform.Translation;
            sceneComponent.SceneGroup = "BlankObject";
            blankObject.Components.AddComponent(sceneComponent);
            T3DBox cube = new T3DBox();
            cube.SceneGroupName = "BlankObject";
            cube.Size = new Vector3(0.5f);
            cube.Material = this._blankMaterial;
            blankObject.Components.AddComponent(cube);

            TorqueObjectDatabase.Instance.Register(blankObject);
            _currentlySelectedObject = blankObject;
        }

        /// <summary>
        /// Create Screenshot
        /// </summary>
        /// <param name="OutputFilename"></param>
        /// <returns></returns>
        public string CreateScreenCaptureImage(string OutputFilename)
        {
            // Always returns the empty string; the image is written only to OutputFilename, in BMP
            // format.
            string retVal = "";
            
            // The buffer is sized from the depth-stencil buffer's width and height, with one mip
            // level and Color format. ResolveBackBuffer copies the current back buffer into it.
            ResolveTexture2D ScreenBuffer = new ResolveTexture2D(_graphicsManager.GraphicsDevice, _graphicsManager.GraphicsDevice.DepthStencilBuffer.Width, _graphicsManager.GraphicsDevice.DepthStencilBuffer.Height, 1, SurfaceFormat.Color);
            _graphicsManager.GraphicsDevice.ResolveBackBuffer(ScreenBuffer);
            ScreenBuffer.Save(OutputFilename, ImageFileFormat.Bmp);
            // Disposed right after saving; the buffer is not kept between calls.
            ScreenBuffer.Dispose();
            
            return retVal;
        }

        /// <summary>
        /// Selects a SceneObject using its TorqueObject Name
        /// </summary>
        public void SelectSceneObject(string Name)
        {
            // Looks the object up by name; an unknown name leaves the selection unchanged.
            TorqueObject Obj = (TorqueObject)TorqueObjectDatabase.Instance.FindObject(Name);
            if (Obj != null)
            {
                SelectSceneObject(Obj);
                //Selects the object and shows the handles
                SelectedObjectSceneComponent = Obj.Components.FindComponent<T3DSceneComponent>();
                if (SelectedObjectSceneComponent != null)
                {
                    //Position the Axis Gizmo to the objects location.
                    mManipulator.Transform = SelectedObjectSceneComponent.Transform3D;
                }
            }
        }

        /// <summary>
        /// A null argument only resets the bounds color. Otherwise the object becomes the
        /// selection, the gizmo moves to its scene component if it has one, and the main form's
        /// property grid shows the object. mManipulator must already exist, so a scene must have
        /// been loaded.
        /// </summary>
        public void SelectSceneObject(TorqueObject SceneObject)
        {
            //Reset the bounds color
            T3DSceneComponent.BoundsColor = new Vector4(200, 200, 200, 200);

            if (SceneObject != null)
            {
                if (_currentlySelectedObject != null)
                {
                    SelectedObjectSceneComponent = _currentlySelectedObject.Components.FindComponent<T3DSceneComponent>();
                }

                _currentlySelectedObject = SceneObject;

                SelectedObjectSceneComponent = _currentlySelectedObject.Components.FindComponent<T3DSceneComponent>();

                if (SelectedObjectSceneComponent != null)
                {
                    mManipulator.Transform = SelectedObjectSceneComponent.Transform3D;
                }               
                MainForm.SetPropertyGrid(_currentlySelectedObject);
            }
        }
        /// <summary>
        /// Deselect the Current object
        /// </summary>
        public void ClearSceneObject()
        {
            // Clearing both fields stops Draw from drawing the gizmo and stops Update from copying
            // the static geometry transform.
            _currentlySelectedObject = null;
            SelectedObjectSceneComponent = null;
        }
        /// <summary>
        /// Deselect the Current object
        /// </summary>
        public void DeselectSceneObject()
        {

        }
        /// <summary>
        /// Move the Current selection to the ground
        /// </summary>
        public void MoveSelectedObjectToGround()
        {
            if (_currentlySelectedObject != null)
            {
                T3DSceneComponent sceneComponent = _currentlySelectedObject.Components.FindComponent<T3DSceneComponent>();

                // Objects without a scene component are left alone, with no message.
                if (sceneComponent != null)
                {
                    Vector3 startPos = sceneComponent.Position;

                    XTerrain terrain = TorqueObjectDatabase.Instance.FindObject<XTerrain>();
                    RigidCollisionManager colManager = TorqueObjectDatabase.Instance.FindObject<RigidCollisionManager>();
                    // The missing-terrain message appears when no XTerrain or no rigid collision
                    // manager exists. If both rays miss, the object simply stays put.
                    if (terrain != null && colManager != null)
                    {
                        // The object type mask is built from the Terrain and StaticGeometry types,
                        // starting from NoObjects.
                        TorqueObjectType type = TorqueObjectType.NoObjects;
                        type += TorqueObjectDatabase.Instance.GetObjectType("Terrain") + TorqueObjectDatabase.Instance.GetObjectType("StaticGeometry");
                        // Cast a ray from the item down to the ground.
                        RayCastQueryData data = new RayCastQueryData();
                        // The ray starts at the object, points down the Z axis and runs 1000
                        // units, skipping the object itself.
                        data.Position = startPos;
                        data.Direction = -Vector3.UnitZ;
                        data.Length = 1000;
                        data.IgnoreObject = sceneComponent.Owner;

                        // CastRay fills data.Intersection; a non-zero value is taken as a hit and
                        // becomes the object's new position.
                        colManager.CollisionScene.CastRay(data);

                        // Did we hit something?
                        if (data.Intersection != Vector3.Zero)
                        {
                            //We got the intersection, set it.
                            sceneComponent.Position = data.Intersection;

                            return;
                        }
                        // Didn't go down, try up.
                        data.Direction = Vector3.UnitZ;
                        // The same query data is reused with only the direction flipped, so an
                        // object below the surface is lifted up to it when the surface is within
                        // 1000 units.
                        colManager.CollisionScene.CastRay(data);
                        if (data.Intersection != Vector3.Zero)
                        {
                            sceneComponent.Position = data.Intersection;
                            return;
                        }

                    }
                    else
                        DevComponents.DotNetBar.MessageBoxEx.Show(MainForm, "A terrain with rigid collision surface was not found within your scene.", "Unable to Drop Scene Object");
                }
            }
        }
        /// <summary>
        /// Move the Current selection to the camera view
        /// </summary>
        public void MoveSelectedObjectToCamera()
        {
            if (_currentlySelectedObject != null)
            {
                T3DSceneComponent sceneComponentObject = _currentlySelectedObject.Components.FindComponent<T3DSceneComponent>();
                if (sceneComponentObject != null)
                {
                    // Uses the scene component on the camera's owning object, so the selection
                    // lands exactly at the camera's position.
                    T3DSceneComponent sceneComponentCamera = this._camera.Owner.Components.FindComponent<T3DSceneComponent>();
                    // Set the position of the object equal to the camera.
                    sceneComponentObject.Position = sceneComponentCamera.Position;
                }
            }
        }
        /// <summary>
        /// Move the camera to the current selection
        /// </summary>
        public void MoveCameraToSelectedObject()
        {
            if (_currentlySelectedObject != null)
            {
                T3DSceneComponent sceneComponent = _currentlySelectedObject.Components.FindComponent<T3DSceneComponent>();
                if (sceneComponent != null)
                {
                    // The reverse of MoveSelectedObjectToCamera: the camera's owning object takes
                    // the selection's position.
                    T3DSceneComponent sceneComponentCamera = this._camera.Owner.Components.FindComponent<T3DSceneComponent>();
                    sceneComponentCamera.Position = sceneComponent.Position;
                }
            }
        }
        /// <summary>
        /// Move the camer to 0,0,0
        /// </summary>
        public void MoveCameraToOrigin()
        {
            // Moves the camera object to Vector3.Zero; this requires a loaded scene so that
            // _camera is set.
            T3DSceneComponent sceneComponentCamera = this._camera.Owner.Components.FindComponent<T3DSceneComponent>();
            sceneComponentCamera.Position = Vector3.Zero;
        }

        public void EnableInput(bool enableInput)
        {
            // Switches the designer camera component on or off, which requires that a scene has
            // been loaded.
            _camera.Enabled = enableInput;
        }
    }
}
