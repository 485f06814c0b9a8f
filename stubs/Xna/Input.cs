// Stand-in for the XNA Framework 3.x: mouse and keyboard state read from Windows Forms (Keys carry Windows virtual-key codes).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WinKeys = System.Windows.Forms.Keys;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState
    {
        Released = 0,
        Pressed = 1
    }

    public enum KeyState
    {
        Up = 0,
        Down = 1
    }

    public enum Keys
    {
        None = 0, Back = 8, Tab = 9, Enter = 13, Pause = 19, CapsLock = 20, Escape = 27, Space = 32,
        PageUp = 33, PageDown = 34, End = 35, Home = 36, Left = 37, Up = 38, Right = 39, Down = 40,
        Select = 41, Print = 42, Execute = 43, PrintScreen = 44, Insert = 45, Delete = 46, Help = 47,
        D0 = 48, D1 = 49, D2 = 50, D3 = 51, D4 = 52, D5 = 53, D6 = 54, D7 = 55, D8 = 56, D9 = 57,
        A = 65, B = 66, C = 67, D = 68, E = 69, F = 70, G = 71, H = 72, I = 73, J = 74, K = 75, L = 76, M = 77,
        N = 78, O = 79, P = 80, Q = 81, R = 82, S = 83, T = 84, U = 85, V = 86, W = 87, X = 88, Y = 89, Z = 90,
        LeftWindows = 91, RightWindows = 92, Apps = 93, Sleep = 95,
        NumPad0 = 96, NumPad1 = 97, NumPad2 = 98, NumPad3 = 99, NumPad4 = 100, NumPad5 = 101, NumPad6 = 102,
        NumPad7 = 103, NumPad8 = 104, NumPad9 = 105, Multiply = 106, Add = 107, Separator = 108, Subtract = 109,
        Decimal = 110, Divide = 111,
        F1 = 112, F2 = 113, F3 = 114, F4 = 115, F5 = 116, F6 = 117, F7 = 118, F8 = 119, F9 = 120, F10 = 121, F11 = 122, F12 = 123,
        NumLock = 144, Scroll = 145,
        LeftShift = 160, RightShift = 161, LeftControl = 162, RightControl = 163, LeftAlt = 164, RightAlt = 165,
        OemSemicolon = 186, OemPlus = 187, OemComma = 188, OemMinus = 189, OemPeriod = 190, OemQuestion = 191, OemTilde = 192,
        OemOpenBrackets = 219, OemPipe = 220, OemCloseBrackets = 221, OemQuotes = 222, OemBackslash = 226
    }

    public struct KeyboardState
    {
        private readonly Keys[] pressed;

        public KeyboardState(params Keys[] keys)
        {
            pressed = keys ?? new Keys[0];
        }

        public KeyState this[Keys key] { get { return IsKeyDown(key) ? KeyState.Down : KeyState.Up; } }

        public bool IsKeyDown(Keys key)
        {
            return pressed != null && Array.IndexOf(pressed, key) >= 0;
        }

        public bool IsKeyUp(Keys key)
        {
            return !IsKeyDown(key);
        }

        public Keys[] GetPressedKeys()
        {
            return pressed == null ? new Keys[0] : (Keys[])pressed.Clone();
        }
    }

    public static class Keyboard
    {
        private static readonly HashSet<Keys> down = new HashSet<Keys>();
        private static readonly HashSet<Form> hooked = new HashSet<Form>();

        // Keys other than the modifiers are tracked from the KeyDown/KeyUp of every open form
        // (with KeyPreview on), because Mono has no global key-state query.
        public static KeyboardState GetState()
        {
            foreach (Form f in Application.OpenForms)
            {
                // Forms are hooked only when GetState runs, so a key pressed before the first
                // call, or in a form opened since the last call, is not seen until it is released
                // and pressed again. Deactivation also drops every key. XNA reads the keyboard
                // directly instead.
                if (!hooked.Add(f))
                    continue;
                Form form = f;
                form.KeyPreview = true;
                form.KeyDown += (s, e) => down.Add((Keys)(int)e.KeyCode);
                form.KeyUp += (s, e) => down.Remove((Keys)(int)e.KeyCode);
                form.Deactivate += (s, e) => down.Clear();
                form.FormClosed += (s, e) => hooked.Remove(form);
            }
            List<Keys> keys = new List<Keys>();
            foreach (Keys k in down)
                if ((int)k < 16 || (int)k > 18)
                    keys.Add(k);
            // Modifiers are reported only as LeftShift, LeftControl and LeftAlt, whichever side is
            // held, and the right-side modifier keys never appear. XNA reports each side on its
            // own.
            WinKeys mods = Control.ModifierKeys;
            if ((mods & WinKeys.Shift) != 0)
                keys.Add(Keys.LeftShift);
            if ((mods & WinKeys.Control) != 0)
                keys.Add(Keys.LeftControl);
            if ((mods & WinKeys.Alt) != 0)
                keys.Add(Keys.LeftAlt);
            return new KeyboardState(keys.ToArray());
        }
    }

    public struct MouseState
    {
        /// <summary>
        /// The scrollWheel argument is ignored and this stub has no ScrollWheelValue, unlike XNA's
        /// MouseState; Mouse.GetState passes 0 for it.
        /// </summary>
        public MouseState(int x, int y, int scrollWheel, ButtonState leftButton, ButtonState middleButton, ButtonState rightButton,
            ButtonState xButton1, ButtonState xButton2) : this()
        {
            X = x;
            Y = y;
            LeftButton = leftButton;
            MiddleButton = middleButton;
            RightButton = rightButton;
            XButton1 = xButton1;
            XButton2 = xButton2;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
        public ButtonState LeftButton { get; private set; }
        public ButtonState MiddleButton { get; private set; }
        public ButtonState RightButton { get; private set; }
        public ButtonState XButton1 { get; private set; }
        public ButtonState XButton2 { get; private set; }
    }

    public static class Mouse
    {
        public static IntPtr WindowHandle { get; set; }

        private static Control Window
        {
            get { return WindowHandle == IntPtr.Zero ? null : Control.FromHandle(WindowHandle); }
        }

        // The cursor relative to the window's client area, the buttons from Windows Forms.
        public static MouseState GetState()
        {
            System.Drawing.Point p = Control.MousePosition;
            Control w = Window;
            if (w != null)
                p = w.PointToClient(p);
            MouseButtons b = Control.MouseButtons;
            return new MouseState(p.X, p.Y, 0, Button(b, MouseButtons.Left), Button(b, MouseButtons.Middle),
                Button(b, MouseButtons.Right), Button(b, MouseButtons.XButton1), Button(b, MouseButtons.XButton2));
        }

        private static ButtonState Button(MouseButtons buttons, MouseButtons which)
        {
            return (buttons & which) != 0 ? ButtonState.Pressed : ButtonState.Released;
        }

        public static void SetPosition(int x, int y)
        {
            Control w = Window;
            System.Drawing.Point p = new System.Drawing.Point(x, y);
            Cursor.Position = w == null ? p : w.PointToScreen(p);
        }
    }
}
