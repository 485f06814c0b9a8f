// Stand-in for the engine's simulation: ticks, moves, input maps, input devices and players.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Keys = Microsoft.Xna.Framework.Input.Keys;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.Core;
using RenveBex.Torque.T3D;

namespace RenveBex.Torque.Sim
{
    public interface ITickObject
    {
        void ProcessTick(Move move, float elapsed);
        void InterpolateTick(float elapsed);
    }

    public class Move
    {
        List<Vector2> _sticks = new List<Vector2>();

        public List<Vector2> Sticks { get { return _sticks; } }
    }

    public enum MoveMapTypes
    {
        StickDigitalUp,
        StickDigitalDown,
        StickDigitalLeft,
        StickDigitalRight,
        StickAnalogHorizontal,
        StickAnalogVertical
    }

    public class TorqueInputDevice
    {
        public enum Action
        {
            RAW_AXIS,
            Move
        }
    }

    public class InputMap
    {
        class Binding
        {
            public int Device, Object, Stick;
            public MoveMapTypes Type;
            public Action<float> Action;
            public System.Action Make, Break;
            public bool WasDown;
        }

        List<Binding> _bindings = new List<Binding>();

        public void BindMove(int device, int obj, MoveMapTypes type, int stick)
        {
            _Bind(new Binding { Device = device, Object = obj, Type = type, Stick = stick });
        }

        public void BindMove(int device, int obj, TorqueInputDevice.Action action, MoveMapTypes type, int stick)
        {
            BindMove(device, obj, type, stick);
        }

        public void BindAction(int device, int obj, Action<float> action)
        {
            _Bind(new Binding { Device = device, Object = obj, Stick = -1, Action = action });
        }

        public void BindCommand(int device, int obj, System.Action make, System.Action brk)
        {
            _Bind(new Binding { Device = device, Object = obj, Stick = -1, Make = make, Break = brk });
        }

        // A new binding of the same input (and stick) replaces the old one.
        void _Bind(Binding b)
        {
            _bindings.RemoveAll(x => x.Device == b.Device && x.Object == b.Object && x.Stick == b.Stick && x.Type == b.Type);
            _bindings.Add(b);
        }

        internal Move BuildMove()
        {
            Move move = new Move();
            foreach (Binding b in _bindings)
                while (move.Sticks.Count <= Math.Max(3, b.Stick))
                    move.Sticks.Add(Vector2.Zero);
            foreach (Binding b in _bindings.ToArray())
            {
                if (b.Stick >= 0)
                {
                    Vector2 v = move.Sticks[b.Stick];
                    float value = InputManager.Instance.GetValue(b.Device, b.Object);
                    switch (b.Type)
                    {
                        case MoveMapTypes.StickDigitalUp: v.Y += value; break;
                        case MoveMapTypes.StickDigitalDown: v.Y -= value; break;
                        case MoveMapTypes.StickDigitalLeft: v.X -= value; break;
                        case MoveMapTypes.StickDigitalRight: v.X += value; break;
                        case MoveMapTypes.StickAnalogHorizontal: v.X = value; break;
                        case MoveMapTypes.StickAnalogVertical: v.Y = value; break;
                    }
                    move.Sticks[b.Stick] = v;
                    continue;
                }
                bool down = InputManager.Instance.GetValue(b.Device, b.Object) > 0;
                if (down && !b.WasDown)
                {
                    if (b.Action != null)
                        b.Action(1.0f);
                    if (b.Make != null)
                        b.Make();
                }
                else if (!down && b.WasDown && b.Break != null)
                    b.Break();
                b.WasDown = down;
            }
            return move;
        }
    }

    public class InputManager
    {
        static InputManager _instance = new InputManager();
        KeyboardState _keys;
        System.Drawing.Point _lastMouse = Control.MousePosition;
        Vector2 _mouseDelta;

        public static InputManager Instance { get { return _instance; } }

        /// <summary>
        /// Only "keyboard" and "mouse" are known in this stub, and any other name, a gamepad's
        /// included, gives -1; the engine's input manager also finds gamepads.
        /// </summary>
        public int FindDevice(string name)
        {
            return name == "keyboard" ? 0 : name == "mouse" ? 1 : -1;
        }

        internal void Update()
        {
            bool active = Form.ActiveForm != null;
            _keys = active ? Keyboard.GetState() : new KeyboardState();
            System.Drawing.Point p = Control.MousePosition;
            _mouseDelta = active ? new Vector2(p.X - _lastMouse.X, _lastMouse.Y - p.Y) / 20.0f : Vector2.Zero;
            _lastMouse = p;
        }

        internal float GetValue(int device, int obj)
        {
            if (device == 0)
                return _keys.IsKeyDown((Keys)obj) ? 1.0f : 0.0f;
            if (device == 1)
                return obj == 0 ? _mouseDelta.X : _mouseDelta.Y;
            return 0;
        }
    }

    public class Player
    {
        InputMap _inputMap = new InputMap();

        public TorqueObject ControlObject { get; set; }
        public InputMap InputMap { get { return _inputMap; } }
    }

    public class PlayerManager
    {
        static PlayerManager _instance = new PlayerManager();
        List<Player> _players = new List<Player>();

        public static PlayerManager Instance { get { return _instance; } }

        public Player GetPlayer(int index)
        {
            while (_players.Count <= index)
                _players.Add(new Player());
            return _players[index];
        }

        internal IEnumerable<Player> Players { get { return _players; } }
    }

    public class ProcessList
    {
        static ProcessList _instance = new ProcessList();
        List<KeyValuePair<TorqueObject, ITickObject>> _callbacks = new List<KeyValuePair<TorqueObject, ITickObject>>();
        List<T3DCameraComponent> _cameras = new List<T3DCameraComponent>();

        public static ProcessList Instance { get { return _instance; } }

        public void AddTickCallback(TorqueObject obj, ITickObject tickObject)
        {
            _callbacks.Add(new KeyValuePair<TorqueObject, ITickObject>(obj, tickObject));
        }

        public void RemoveObject(TorqueObject obj)
        {
            _callbacks.RemoveAll(c => c.Key == obj);
        }

        internal void AddCamera(T3DCameraComponent camera)
        {
            _cameras.Add(camera);
        }

        internal void RemoveCamera(T3DCameraComponent camera)
        {
            _cameras.Remove(camera);
        }

        public void Tick(float elapsed)
        {
            InputManager.Instance.Update();
            Dictionary<TorqueObject, Move> moves = new Dictionary<TorqueObject, Move>();
            foreach (Player p in PlayerManager.Instance.Players)
            {
                Move move = p.InputMap.BuildMove();
                if (p.ControlObject != null)
                    moves[p.ControlObject] = move;
            }
            foreach (var c in _callbacks.ToArray())
            {
                Move move;
                moves.TryGetValue(c.Key, out move);
                c.Value.ProcessTick(move, elapsed);
            }
            foreach (T3DCameraComponent camera in _cameras.ToArray())
                camera.UpdateTransform();
        }
    }
}

namespace RenveBex.Torque.Platform
{
    public class XMouseDevice : RenveBex.Torque.Sim.TorqueInputDevice
    {
        public enum MouseObjects
        {
            XAxis,
            YAxis
        }
    }
}
