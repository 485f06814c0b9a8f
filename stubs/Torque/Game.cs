// Stand-in for the engine's game and device layer: the game loop that ticks and renders, the device wrapper and the scene view.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.Core;
using RenveBex.Torque.Core.Xml;
using RenveBex.Torque.GFX;
using RenveBex.Torque.GUI;
using RenveBex.Torque.Sim;
using RenveBex.Torque.T3D;

namespace RenveBex.Torque.GFX
{
    public class GFXVideoMode
    {
        public int DisplayWidth { get; set; }
        public int DisplayHeight { get; set; }
    }

    public class GFXDevice
    {
        static GFXDevice _instance;
        GFXVideoMode _videoMode = new GFXVideoMode();
        VertexDeclaration _vpct;

        public static GFXDevice Instance { get { return _instance ?? (_instance = new GFXDevice()); } }
        public GraphicsDevice Device { get; set; }
        public GFXVideoMode CurrentVideoMode { get { return _videoMode; } }

        public VertexDeclaration GetVertexDeclarationVPCT()
        {
            return _vpct ?? (_vpct = new VertexDeclaration(Device, VertexPositionColorTexture.VertexElements));
        }
    }
}

namespace RenveBex.Torque.GUI
{
    public class GUISceneview : TorqueObject
    {
        public T3DCameraComponent Camera { get; set; }

        public void Render()
        {
            if (Camera == null || Camera.SceneGraph == null)
                return;
            Matrix t = Camera.Transform;
            Vector3 forward = new Vector3(t.M21, t.M22, t.M23), up = new Vector3(t.M31, t.M32, t.M33);
            Viewport vp = GFXDevice.Instance.Device != null ? GFXDevice.Instance.Device.Viewport : new Viewport();
            float aspect = vp.Width > 0 && vp.Height > 0 ? (float)vp.Width / vp.Height : 4.0f / 3.0f;
            Matrix view = Matrix.CreateLookAt(t.Translation, t.Translation + forward, up);
            Matrix projection = Matrix.CreatePerspectiveFieldOfView(Camera.FOV, aspect, Camera.NearDistance, Camera.FarDistance);
            Camera.SceneGraph.Render(view, projection, t.Translation);
        }
    }
}

namespace RenveBex.Torque.XNA
{
    public class TorqueEngineComponent
    {
        static TorqueEngineComponent _instance = new TorqueEngineComponent();

        public static TorqueEngineComponent Instance { get { return _instance; } }
        public string CurrentProjectPath { get; set; }
    }

    public class TorqueGame : Game
    {
        protected GraphicsDeviceManager _graphicsManager;
        SceneLoader _sceneLoader = new SceneLoader();

        public TorqueGame()
        {
            _graphicsManager = new GraphicsDeviceManager(this);
        }

        public GraphicsDeviceManager GraphicsDeviceManager { get { return _graphicsManager; } }
        public SceneLoader SceneLoader { get { return _sceneLoader; } }
        public string CurrentProjectPath { get; set; }

        protected override void Initialize()
        {
            base.Initialize();
            GFXDevice.Instance.Device = _graphicsManager.GraphicsDevice;
            ResourceManager.Instance.CurrentContentManager = Content;
            InputManager.Instance.FindDevice("keyboard");
        }

        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            ProcessList.Instance.Tick((float)gameTime.ElapsedGameTime.TotalSeconds);
        }

        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            foreach (GUISceneview view in TorqueObjectDatabase.Instance.FindObjects<GUISceneview>())
                view.Render();
        }
    }
}
