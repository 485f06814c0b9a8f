// Stand-in for the XNA Framework 3.x: Game (a hidden form as window, fixed-rate Update/Draw loop pumping Windows Forms messages), GameTime and GraphicsDeviceManager.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        public GameTime()
        {
        }

        public GameTime(TimeSpan totalRealTime, TimeSpan elapsedRealTime, TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalRealTime = totalRealTime;
            ElapsedRealTime = elapsedRealTime;
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan TotalRealTime { get; private set; }
        public TimeSpan ElapsedRealTime { get; private set; }
        public TimeSpan TotalGameTime { get; private set; }
        public TimeSpan ElapsedGameTime { get; private set; }
        public bool IsRunningSlowly { get; private set; }
    }

    public abstract class GameWindow
    {
        public abstract IntPtr Handle { get; }
        public abstract string Title { get; set; }
    }

    internal class FormGameWindow : GameWindow
    {
        internal readonly Form Form;

        internal FormGameWindow()
        {
            // The form is created but never shown, whereas XNA shows the game window when Run
            // starts.
            Form = new Form { Text = "Game", ShowInTaskbar = false, ClientSize = new System.Drawing.Size(800, 600) };
            // Creates the native window without showing it, so Form.FromHandle finds the form.
            IntPtr h = Form.Handle;
        }

        public override IntPtr Handle { get { return Form.Handle; } }
        public override string Title { get { return Form.Text; } set { Form.Text = value; } }
    }

    public class Game : IDisposable
    {
        private readonly FormGameWindow window = new FormGameWindow();
        private bool exitRequested;
        internal GraphicsDeviceManager GraphicsManager;

        public Game()
        {
            Content = new ContentManager(null);
            Mouse.WindowHandle = window.Handle;
            TargetElapsedTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
            IsFixedTimeStep = true;
        }

        public GameWindow Window { get { return window; } }
        public ContentManager Content { get; set; }
        public TimeSpan TargetElapsedTime { get; set; }
        public bool IsFixedTimeStep { get; set; }

        public GraphicsDevice GraphicsDevice
        {
            get { return GraphicsManager == null ? null : GraphicsManager.GraphicsDevice; }
        }

        public event EventHandler Exiting;

        public void Run()
        {
            if (GraphicsManager != null)
                GraphicsManager.CreateDevice();
            Initialize();
            BeginRun();
            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan last = TimeSpan.Zero;
            TimeSpan next = TimeSpan.Zero;
            while (!exitRequested)
            {
                Application.DoEvents();
                if (exitRequested)
                    break;
                TimeSpan now = clock.Elapsed;
                if (IsFixedTimeStep && now < next)
                {
                    Thread.Sleep(Math.Max(1, (int)(next - now).TotalMilliseconds));
                    continue;
                }
                // When a whole step behind, the schedule restarts from now; XNA instead runs extra
                // Updates to catch up and sets IsRunningSlowly, which stays false here.
                next = (IsFixedTimeStep && now - next < TargetElapsedTime ? next : now) + TargetElapsedTime;
                TimeSpan elapsed = IsFixedTimeStep ? TargetElapsedTime : now - last;
                GameTime time = new GameTime(now, now - last, now, elapsed);
                last = now;
                Update(time);
                if (exitRequested)
                    break;
                // No Present follows Draw, unlike XNA's Game, which presents the back buffer after
                // each Draw.
                Draw(time);
            }
            if (Exiting != null)
                Exiting(this, EventArgs.Empty);
            EndRun();
            UnloadContent();
        }

        public void Exit()
        {
            exitRequested = true;
        }

        protected virtual void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        protected virtual void BeginRun()
        {
        }

        protected virtual void EndRun()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (GraphicsManager != null)
                GraphicsManager.GraphicsDevice.Dispose();
            window.Form.Dispose();
        }
    }

    public class GraphicsDeviceManager
    {
        private readonly Game game;
        private GraphicsDevice device;

        public GraphicsDeviceManager(Game game)
        {
            this.game = game;
            game.GraphicsManager = this;
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 600;
        }

        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }

        public GraphicsDevice GraphicsDevice
        {
            get
            {
                CreateDevice();
                return device;
            }
        }

        internal void CreateDevice()
        {
            if (device != null)
                return;
            device = new GraphicsDevice(PreferredBackBufferWidth, PreferredBackBufferHeight, game.Window.Handle);
        }
    }
}
