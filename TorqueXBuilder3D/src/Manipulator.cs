using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RenveBex.Torque.T3D;
using ButtonState = Microsoft.Xna.Framework.Input.ButtonState;

namespace TorqueXBuilder3D
{
    [Flags]
    public enum TransformationMode
    {
        None = 0,
        TranslationAxis = 1,
        TranslationPlane = 2,
        Rotation = 4,
        ScaleAxis = 8
    }

    public enum VectorSpace
    {
        World,
        Local
    }

    /// <summary>
    /// The transform gizmo. Axis handles run from the object's position along three axes, plane
    /// handles are small squares between two axes, rotation handles are rings around each axis.
    /// Its size follows the camera distance so it keeps its size on screen. A left press on a
    /// handle starts a drag that moves, rotates or scales the Transform; the state before each
    /// drag goes on the undo stack.
    /// </summary>
    public class Manipulator
    {
        // Handle length as a share of the camera distance; hit tolerance and plane squares as
        // shares of the handle length.
        private const float SizeFactor = 0.15f;
        private const float HitTolerance = 0.1f;
        private const float PlaneSize = 0.35f;

        private static readonly Color[] AxisColors = { new Color(255, 0, 0), new Color(0, 255, 0), new Color(0, 0, 255) };
        private static readonly Color ActiveColor = new Color(255, 255, 0);

        private GraphicsDeviceManager _graphics;
        private DesignerCameraInputComponent _camera;
        private Stack<KeyValuePair<Transform3D, TransformState>> _undo = new Stack<KeyValuePair<Transform3D, TransformState>>();
        private Stack<KeyValuePair<Transform3D, TransformState>> _redo = new Stack<KeyValuePair<Transform3D, TransformState>>();

        // The drag in progress: its mode, the handle's axis index and the axes, size and
        // transform values as they were when it began.
        private TransformationMode _dragMode = TransformationMode.None;
        private int _axis;
        private Vector3[] _axes;
        private float _size;
        private Vector3 _grabPoint;
        private float _grabValue;
        private Vector3 _startPosition;
        private Quaternion _startRotation;
        private Vector3 _startScale;

        private bool _wasPressed;
        // Handles respond only while they are shown, that is when Draw ran since the last Update.
        private bool _drawn;

        public Manipulator(GraphicsDeviceManager graphics, DesignerCameraInputComponent camera)
        {
            _graphics = graphics;
            _camera = camera;
        }

        public Transform3D Transform { get; set; }

        public VectorSpace VectorSpace { get; set; }

        public TransformationMode EnabledModes { get; set; }

        public bool Focused
        {
            get { return _dragMode != TransformationMode.None; }
        }

        public void Update()
        {
            MouseState state = Mouse.GetState();
            bool pressed = state.LeftButton == ButtonState.Pressed;
            bool shown = _drawn;
            _drawn = false;

            if (!pressed || Transform == null)
            {
                _dragMode = TransformationMode.None;
            }
            else if (_dragMode != TransformationMode.None)
            {
                Drag(MouseRay(state));
            }
            else if (!_wasPressed && shown)
            {
                // Only a fresh press starts a drag, not a button held down from elsewhere.
                BeginDrag(MouseRay(state));
            }
            _wasPressed = pressed;
        }

        public void Draw()
        {
            if (Transform == null)
            {
                return;
            }
            _drawn = true;

            Vector3 c = Transform.Position;
            float s = Size(c);
            Vector3[] a = Focused ? _axes : Axes();
            List<VertexPositionColor> lines = new List<VertexPositionColor>();
            for (int i = 0; i < 3; i++)
            {
                Color color = Focused && i == _axis ? ActiveColor : AxisColors[i];
                Vector3 u = a[(i + 1) % 3] * s;
                Vector3 v = a[(i + 2) % 3] * s;
                if ((EnabledModes & (TransformationMode.TranslationAxis | TransformationMode.ScaleAxis)) != 0)
                {
                    AddLine(lines, c, c + a[i] * s, color);
                }
                if ((EnabledModes & TransformationMode.TranslationPlane) != 0)
                {
                    // The square for the plane across axis i lies between the other two axes.
                    AddLine(lines, c + u * PlaneSize, c + (u + v) * PlaneSize, color);
                    AddLine(lines, c + v * PlaneSize, c + (u + v) * PlaneSize, color);
                }
                if ((EnabledModes & TransformationMode.Rotation) != 0)
                {
                    for (int k = 0; k < 32; k++)
                    {
                        float t0 = k * MathHelper.TwoPi / 32, t1 = (k + 1) * MathHelper.TwoPi / 32;
                        AddLine(lines, c + u * (float)Math.Cos(t0) + v * (float)Math.Sin(t0),
                            c + u * (float)Math.Cos(t1) + v * (float)Math.Sin(t1), color);
                    }
                }
            }
            if (lines.Count > 0)
            {
                _graphics.GraphicsDevice.DrawUserPrimitives(PrimitiveType.LineList, lines.ToArray(), 0, lines.Count / 2);
            }
        }

        public void Undo()
        {
            Step(_undo, _redo);
        }

        public void Redo()
        {
            Step(_redo, _undo);
        }

        private static void Step(Stack<KeyValuePair<Transform3D, TransformState>> from, Stack<KeyValuePair<Transform3D, TransformState>> to)
        {
            if (from.Count == 0)
            {
                return;
            }
            KeyValuePair<Transform3D, TransformState> entry = from.Pop();
            to.Push(new KeyValuePair<Transform3D, TransformState>(entry.Key, new TransformState(entry.Key)));
            entry.Value.Apply();
        }

        private void BeginDrag(Ray ray)
        {
            Vector3 c = Transform.Position;
            float s = Size(c);
            Vector3[] a = Axes();
            float best = float.MaxValue;
            TransformationMode axisMode = (EnabledModes & TransformationMode.TranslationAxis) != 0 ? TransformationMode.TranslationAxis : EnabledModes & TransformationMode.ScaleAxis;

            for (int i = 0; i < 3; i++)
            {
                float dist, rayT;
                Vector3 p;
                if (axisMode != TransformationMode.None)
                {
                    float u = AxisParam(ray, c, a[i], out dist, out rayT);
                    if (u >= 0 && u <= s && dist < s * HitTolerance && rayT > 0 && rayT < best)
                    {
                        best = rayT;
                        Grab(axisMode, i, a, s, u, Vector3.Zero);
                    }
                }
                if ((EnabledModes & (TransformationMode.TranslationPlane | TransformationMode.Rotation)) != 0 && PlaneHit(ray, c, a[i], out p, out rayT) && rayT < best)
                {
                    Vector3 d = p - c;
                    float u = Vector3.Dot(d, a[(i + 1) % 3]), v = Vector3.Dot(d, a[(i + 2) % 3]);
                    if ((EnabledModes & TransformationMode.TranslationPlane) != 0 && u > 0 && v > 0 && u < s * PlaneSize && v < s * PlaneSize)
                    {
                        best = rayT;
                        Grab(TransformationMode.TranslationPlane, i, a, s, 0, p);
                    }
                    else if ((EnabledModes & TransformationMode.Rotation) != 0 && Math.Abs(d.Length() - s) < s * HitTolerance)
                    {
                        best = rayT;
                        Grab(TransformationMode.Rotation, i, a, s, 0, p);
                    }
                }
            }

            if (Focused)
            {
                _undo.Push(new KeyValuePair<Transform3D, TransformState>(Transform, new TransformState(Transform)));
                _redo.Clear();
            }
        }

        private void Grab(TransformationMode mode, int axis, Vector3[] axes, float size, float value, Vector3 point)
        {
            _dragMode = mode;
            _axis = axis;
            _axes = axes;
            _size = size;
            _grabValue = value;
            _grabPoint = point;
            _startPosition = Transform.Position;
            _startRotation = Transform.Rotation;
            _startScale = Transform.Scale;
        }

        private void Drag(Ray ray)
        {
            Vector3 n = _axes[_axis];
            Vector3 p;
            float dist, rayT;
            switch (_dragMode)
            {
                case TransformationMode.TranslationAxis:
                    float u = AxisParam(ray, _startPosition, n, out dist, out rayT);
                    if (dist < float.MaxValue)
                    {
                        Transform.Position = _startPosition + n * (u - _grabValue);
                    }
                    break;
                case TransformationMode.ScaleAxis:
                    float f = AxisParam(ray, _startPosition, n, out dist, out rayT) / Math.Max(_grabValue, _size * 0.01f);
                    if (dist < float.MaxValue)
                    {
                        // Scale is the object's own, so handle i scales component i.
                        Vector3 unit = _axis == 0 ? Vector3.UnitX : _axis == 1 ? Vector3.UnitY : Vector3.UnitZ;
                        Transform.Scale = _startScale * (Vector3.One + unit * (Math.Max(f, 0.01f) - 1));
                    }
                    break;
                case TransformationMode.TranslationPlane:
                    if (PlaneHit(ray, _startPosition, n, out p, out rayT))
                    {
                        Transform.Position = _startPosition + (p - _grabPoint);
                    }
                    break;
                case TransformationMode.Rotation:
                    if (PlaneHit(ray, _startPosition, n, out p, out rayT))
                    {
                        Vector3 v0 = _grabPoint - _startPosition, v1 = p - _startPosition;
                        float angle = (float)Math.Atan2(Vector3.Dot(Vector3.Cross(v0, v1), n), Vector3.Dot(v0, v1));
                        // The turn about the world-space axis follows the starting rotation.
                        Transform.Rotation = Quaternion.Normalize(Quaternion.CreateFromAxisAngle(n, angle) * _startRotation);
                    }
                    break;
            }
        }

        // World axes, or the object's own axes in local space. Scaling always uses the object's
        // own axes, since Scale is kept per local axis.
        private Vector3[] Axes()
        {
            Vector3[] a = { Vector3.UnitX, Vector3.UnitY, Vector3.UnitZ };
            if (VectorSpace == VectorSpace.Local || EnabledModes == TransformationMode.ScaleAxis)
            {
                for (int i = 0; i < 3; i++)
                {
                    a[i] = Vector3.Normalize(Vector3.Transform(a[i], Transform.Rotation));
                }
            }
            return a;
        }

        private float Size(Vector3 position)
        {
            float s = Vector3.Distance(Matrix.Invert(_camera.ViewMatrix).Translation, position) * SizeFactor;
            // Before the camera's first tick its view matrix is still empty.
            return s > 0 && !float.IsInfinity(s) ? s : 1;
        }

        private Ray MouseRay(MouseState state)
        {
            // Window pixels to back-buffer pixels, as the camera's ProcessTick scales them.
            System.Windows.Forms.Panel panel = TorqueXBuilderGame.Instance.Viewport3D;
            float x = state.X * _graphics.PreferredBackBufferWidth / (float)panel.Width;
            float y = state.Y * _graphics.PreferredBackBufferHeight / (float)panel.Height;
            return _camera.CalculateRay((int)x, (int)y);
        }

        // Where the axis line c + a * u comes closest to the ray: returns u, with the distance
        // between the two lines and the distance along the ray. Parallel lines give MaxValue.
        private static float AxisParam(Ray ray, Vector3 c, Vector3 a, out float dist, out float rayT)
        {
            Vector3 w = ray.Position - c;
            float b = Vector3.Dot(ray.Direction, a), d = Vector3.Dot(ray.Direction, w), e = Vector3.Dot(a, w);
            float den = 1 - b * b;
            if (den < 1e-6f)
            {
                dist = rayT = float.MaxValue;
                return 0;
            }
            rayT = (b * e - d) / den;
            float u = (e - b * d) / den;
            dist = Vector3.Distance(ray.Position + ray.Direction * rayT, c + a * u);
            return u;
        }

        private static bool PlaneHit(Ray ray, Vector3 c, Vector3 n, out Vector3 p, out float rayT)
        {
            float den = Vector3.Dot(ray.Direction, n);
            rayT = Math.Abs(den) < 1e-6f ? -1 : Vector3.Dot(c - ray.Position, n) / den;
            p = ray.Position + ray.Direction * rayT;
            return rayT > 0;
        }

        private static void AddLine(List<VertexPositionColor> lines, Vector3 from, Vector3 to, Color color)
        {
            lines.Add(new VertexPositionColor(from, color));
            lines.Add(new VertexPositionColor(to, color));
        }
    }
}
