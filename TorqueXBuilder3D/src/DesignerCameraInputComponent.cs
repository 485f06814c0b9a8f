/*
 * Drives the editor's free-flying 3D camera and its mouse picking from per-tick input. _OnRegister
 * binds keys and mouse axes into an input map and registers for ticks. ProcessTick then turns
 * stick values into yaw and pitch in _cameraEuler, moves SceneGroup along the axes of _transform
 * and caches the scene's view, projection and world matrices. On a left click it casts a ray
 * through CalculateRay and selects the nearest model hit. _UpdateTransform rebuilds the rotation
 * from _cameraEuler and refreshes _transform, which ProcessTick reads for its right and forward
 * axes. Bound actions delete the selected object or step the camera speed.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.T3D;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Sim;
using RenveBex.Torque.Platform;
using RenveBex.Torque.GFX;
using System.Windows.Forms;
using System.ComponentModel;
using RenveBex.Torque.Core.Xml;
using DevComponents.DotNetBar;
using Keys = Microsoft.Xna.Framework.Input.Keys;
using ButtonState = Microsoft.Xna.Framework.Input.ButtonState;

namespace TorqueXBuilder3D
{
    /// <summary>
    /// This is a custom camera input component that will function
    /// with the TorqueXBuilder3D editor.
    /// </summary>
    public class DesignerCameraInputComponent : T3DCameraComponent, ITickObject
    {
        #region Public Member Variables

        /// <summary>
        /// When false, ProcessTick only reads the mouse state and DeleteSceneObject does nothing.
        /// </summary>
        [Browsable(false)]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Refreshed at the start of every ProcessTick, even while disabled, so it holds the mouse
        /// state as of the last tick.
        /// </summary>
        public Microsoft.Xna.Framework.Input.MouseState state;
        /// <summary>
        /// View, projection and world matrices are copies cached from the scene render state during
        /// the last enabled tick. CalculateRay unprojects with these, so before that tick they are
        /// all-zero default matrices.
        /// </summary>
        public Microsoft.Xna.Framework.Matrix ViewMatrix
        {
            get { return viewMatrix; }
        }
        public Microsoft.Xna.Framework.Matrix ProjectionMatrix
        {
            get { return projectionMatrix; }
        }
        public Microsoft.Xna.Framework.Matrix WorldMatrix
        {
            get { return worldMatrix; }
        }

        /// <summary>
        /// Units moved per tick for a full stick deflection. It also sets the turn speed, as move
        /// speed / 200, on each tick that has sticks.
        /// </summary>
        [Browsable(false)]
        public float CameraMoveSpeed
        {
            get { return _cameraMoveSpeed; }
            set { _cameraMoveSpeed = value; }
        }

        /// <summary>
        /// ProcessTick overwrites this from CameraMoveSpeed on each tick with stick input, so a
        /// value set here lasts only until the next such tick.
        /// </summary>
        [Browsable(false)]
        public float CameraTurnSpeed
        {
            get { return _cameraTurnSpeed; }
            set { _cameraTurnSpeed = value; }
        }

        [Browsable(false)]
        public bool InvertedY
        {
            get
            {
                return _invertedY;
            }
            set
            {
                _invertedY = value;
            }
        }

        [Browsable(false)]
        public bool InvertedX
        {
            get
            {
                return _invertedX;
            }
            set
            {
                _invertedX = value;
            }
        }

        [Browsable(false)]
        public bool ShowGizmo
        {
            set
            {
                _showGizmo = value;
            }
        }

        /// <summary>
        /// Reads the scene group's live position, the same value shown in the status bar.
        /// </summary>
        public Vector3 CurrentPosition
        {
            get { return SceneGroup.Position; }
        }

        #endregion

        #region Private Member Variables

        /// <summary>
        /// X holds pitch in radians, clamped to plus or minus pi/2. Z holds yaw, kept within (-2pi,
        /// 2pi) by the remainder in ProcessTick. _UpdateTransform turns both into the camera
        /// rotation.
        /// </summary>
        private Vector3 _cameraEuler = Vector3.Zero;

        private float _cameraTurnSpeed = 0.0025f;
        private float _cameraMoveSpeed = 5.0f;

        private bool _invertedY = true;
        private bool _invertedX = true;
        private bool _enabled = true;

        private float directionX = 1.0f;
        private float directionY = 1.0f;
        /// <summary>
        /// Ratio of the 3D viewport size to the back buffer size, recomputed each tick and used to
        /// map raw mouse coordinates into viewport coordinates.
        /// </summary>
        private float mouseScaleX;
        private float mouseScaleY;
        private BoundingBox boxCheck;

        Vector3 right;
        Vector3 forward;
        Vector3 _forwardVector = Vector3.UnitY;

        List<TorqueObject> _arrayMovingObjects = new List<TorqueObject>();
        private List<TorqueObject> _listSceneObjects;

        private TorqueObject FoundObject;
        private T3DSceneComponent FoundSceneComponent;
        private TorqueObject ClosestObject;
        private T3DSceneComponent ClosestSceneComponent;

        private float _timeSinceLastCheck;
        /// <summary>
        /// Distance from the camera to the closest hit model so far in one pick; zero means no hit
        /// yet.
        /// </summary>
        private float _distanceBest;
        private float _distanceCompare;
        private Ray cursorRay;

        private int _playerIndex = 0;
        private InputMap _inputMap;

        bool _enableFastDrag;
        bool _isDragging;
        float speed = 0;
        float moveX;
        float moveY;
        Matrix matrixAim;

        Matrix viewMatrix;
        Matrix projectionMatrix;
        Matrix worldMatrix;

        float _degreesX;
        float _degreesY;
        float _degreesZ;

        float distance;
        Vector3 cameraPosition;
        Vector3 gizmoPosition;

        /// <summary>
        /// Per-tick rotation steps chosen from the stick buckets: rotX feeds yaw and rotY feeds
        /// pitch.
        /// </summary>
        float rotX;
        float rotY;
        float rotZ;
        float _posX;
        float _posY;
        float _posZ;

        bool _showGizmo;

        Vector2 _mousePosition;

        #endregion

        #region Public Methods

        /// <summary>
        /// Interpolates current tick (Unused).
        /// </summary>
        /// <param name="elapsed">Elapsed time between ticks (in seconds).</param>
        public void InterpolateTick(float elapsed)
        {
 
        }

        /// <summary>
        /// This gets called before the world has been updated. Moves and turns the camera from
        /// the client input, handles mouse picking and shows the camera position in the status bar.
        /// </summary>
        /// <param name="move">A "Move" structure that contains client input.</param>
        /// <param name="elapsed">Elapsed time between ticks (in seconds).</param>
        public void ProcessTick(Move move, float elapsed)
        {
            state = Mouse.GetState();
            if (_enabled)
            {
                float screenWidth = TorqueXBuilderGame.Instance.Viewport3D.Width;
                float programWindowWidth = TorqueXBuilderGame.Instance.GraphicsDeviceManager.PreferredBackBufferWidth;

                // Example: a viewport 800 wide in a back buffer 1600 wide gives 0.5, so a mouse X
                // of 100 maps to 200 below.
                mouseScaleX = screenWidth / programWindowWidth;

                float screenHeight = TorqueXBuilderGame.Instance.Viewport3D.Height;
                float programWindowHeight = TorqueXBuilderGame.Instance.GraphicsDeviceManager.PreferredBackBufferHeight;

                mouseScaleY = screenHeight / programWindowHeight;

                #region Camera Movement

                if (move != null)
                {
                    // Stick 3 is read whenever any stick exists, so this relies on the move
                    // carrying the four sticks bound in _SetupInputMap.
                    if (move.Sticks.Count > 0)
                    {

                        // Horizontal input is bucketed into steps of 1, 3 or 5 by magnitude: below
                        // 0.25, below 0.5, or above 0.5. For the same sign, stick 0 (mouse) and
                        // stick 3 (arrows) turn in opposite directions. The first matching branch
                        // wins when both sticks move.
                        if ((move.Sticks[0].X > 0 && move.Sticks[0].X < 0.25f) ||
                            (move.Sticks[3].X < 0 && move.Sticks[3].X > -0.25f))
                        {
                            rotX = 1.0f;
                        }
                        else if ((move.Sticks[0].X > 0.25f && move.Sticks[0].X < 0.5f) ||
                            (move.Sticks[3].X < -0.25f && move.Sticks[3].X > -0.5f))
                        {
                            rotX = 3.0f;
                        }
                        else if (move.Sticks[0].X > 0.5f || move.Sticks[3].X < -0.5f)
                        {
                            rotX = 5.0f;
                        }
                        else if ((move.Sticks[0].X < 0 && move.Sticks[0].X > -0.25f) ||
                            (move.Sticks[3].X > 0 && move.Sticks[3].X < 0.25f))
                        {
                            rotX = -1.0f;
                        }
                        else if ((move.Sticks[0].X < -0.25f && move.Sticks[0].X > -0.5f) ||
                            (move.Sticks[3].X > 0.25f && move.Sticks[3].X < 0.5f))
                        {
                            rotX = -3.0f;
                        }
                        else if (move.Sticks[0].X < -0.5f || move.Sticks[3].X > 0.5f)
                        {
                            rotX = -5.0f;
                        }
                        else
                        {
                            rotX = 0.0f;
                        }

                        // Vertical input uses smaller steps of 0.25, 1 and 2, and here both sticks
                        // share a sign: positive Y gives a negative step. Example: a stick Y of
                        // 0.75 lands in the above-0.5 branch and gives -2.
                        if ((move.Sticks[0].Y > 0 && move.Sticks[0].Y < 0.25f) ||
                            (move.Sticks[3].Y > 0 && move.Sticks[3].Y < 0.25f))
                        {
                            rotY = -0.25f;
                        }
                        else if ((move.Sticks[0].Y > 0.25f && move.Sticks[0].Y < 0.5f) ||
                            (move.Sticks[3].Y > 0.25f && move.Sticks[3].Y < 0.5f))
                        {
                            rotY = -1.0f;
                        }
                        else if (move.Sticks[0].Y > 0.5f || move.Sticks[3].Y > 0.5f)
                        {
                            rotY = -2.0f;
                        }
                        else if ((move.Sticks[0].Y < 0 && move.Sticks[0].Y > -0.25f) ||
                            (move.Sticks[3].Y < 0 && move.Sticks[3].Y > -0.25f))
                        {
                            rotY = 0.25f;
                        }
                        else if ((move.Sticks[0].Y < -0.25f && move.Sticks[0].Y > -0.5f) ||
                            (move.Sticks[3].Y < -0.25f && move.Sticks[3].Y > -0.5f))
                        {
                            rotY = 1.0f;
                        }
                        else if (move.Sticks[0].Y < -0.5f || move.Sticks[3].Y < -0.5f)
                        {
                            rotY = 2.0f;
                        }
                        else
                        {
                            rotY = 0.0f;
                        }

                        // Example: move speed 5 gives a turn speed of 0.025 radians per unit of
                        // step.
                        _cameraTurnSpeed = _cameraMoveSpeed / 200.0f;

                        // Turning applies only while the look button is held (right, or left when
                        // ReverseButtons is set) or while the arrow-key stick is deflected. Plain
                        // mouse motion alone does not rotate the camera.
                        if ((state.RightButton == ButtonState.Pressed &&
                            TorqueXBuilderGame.Instance.ReverseButtons == false) ||
                            (state.LeftButton == ButtonState.Pressed &&
                            TorqueXBuilderGame.Instance.ReverseButtons == true) || (
                            move.Sticks[3].X != 0 || move.Sticks[3].Y != 0))
                        {

                            // rotX is negated before the subtraction, so a positive bucket raises
                            // yaw. Example: rotX 5 at turn speed 0.025 adds 0.125 radians to Z
                            // this tick.
                            rotX = -rotX;

                            // Example: rotY -2 at turn speed 0.025 lowers pitch by 0.05. The clamp
                            // holds pitch at plus or minus pi/2.
                            _cameraEuler.X = MathHelper.Clamp(_cameraEuler.X + (_cameraTurnSpeed * rotY), -MathHelper.PiOver2,
                            MathHelper.PiOver2);

                            _cameraEuler.Z -= _cameraTurnSpeed * rotX;
                            // The C# remainder keeps the dividend's sign, so negative yaw stays
                            // negative, within (-2pi, 0].
                            _cameraEuler.Z %= MathHelper.TwoPi;
                        }
                    }
                }

                // Reset each tick so only this tick's translation is added. Here cameraPosition is
                // a displacement, not a position.
                cameraPosition = Vector3.Zero;

                if (move != null)
                {
                    if (move.Sticks.Count > 0)
                    {
                        // Rows 0 and 1 of _transform are the camera's right and forward axes,
                        // copied from SceneGroup.Transform by _UpdateTransform.
                        right = MatrixUtil.MatrixGetRow(0, ref _transform);
                        forward = MatrixUtil.MatrixGetRow(1, ref _transform);

                        // Stick 1 carries WASD. Example: a Y of 1 at move speed 5 moves 5 units
                        // along forward this tick. Diagonal input adds both axes, so it covers
                        // more distance than a single axis.
                        cameraPosition += (forward * move.Sticks[1].Y +
                            right * move.Sticks[1].X) * _cameraMoveSpeed;
                    }
                }

                SceneGroup.Position += cameraPosition;
                #endregion

                // Cached before picking so CalculateRay unprojects with this frame's matrices.
                viewMatrix = SceneGraph.CurrentSceneRenderState.View;
                projectionMatrix = SceneGraph.CurrentSceneRenderState.Projection;
                worldMatrix = SceneGraph.CurrentSceneRenderState.World.Top;

                // Dividing by the scale converts window mouse coordinates into the viewport
                // coordinates that Unproject expects.
                _mousePosition.X = state.X / mouseScaleX;
                _mousePosition.Y = state.Y / mouseScaleY;

                #region Mouse Picking
                // Picking runs on every tick the left button is held, not only on the press.
                if (state.LeftButton == ButtonState.Pressed)
                {
                    //If the gizmo is focused, do not do a Raycast because the user is attempting to adjust the values of the scene component
                    if ((TorqueXBuilderGame.Instance.Gizmo != null) &&
                         (TorqueXBuilderGame.Instance.Gizmo.Focused == false) &&
                         (_isDragging == false))
                    {

                        // Coordinates are truncated to whole pixels.
                        cursorRay = CalculateRay((int)_mousePosition.X, (int)_mousePosition.Y);
                        _distanceBest = 0.0f;
                        // Cleared so that a miss leaves nothing to select.
                        ClosestSceneComponent = null;

                        //Do a Raycast to find the entity nearest to the camera
                        foreach (uint key in TorqueXBuilderGame.Instance.ModelNodes.Keys)
                        {
                            // Each ModelNodes entry's Model is tested against the ray by its
                            // world-space bounding box only, so a ray through the box that misses
                            // the mesh still counts as a hit.
                            FoundSceneComponent = TorqueXBuilderGame.Instance.ModelNodes[key].Model;

                            boxCheck = new BoundingBox();
                            boxCheck.Min = FoundSceneComponent.WorldBox.Min;
                            boxCheck.Max = FoundSceneComponent.WorldBox.Max;

                            if (boxCheck.Intersects(cursorRay) != null)
                            {
                                // Only the nearest hit is selected, below, with its Scene Explorer
                                // entry.

                                _distanceCompare = Vector3.Distance(SceneGroup.Position, FoundSceneComponent.Position);

                                // Hits are ranked by the distance from the camera to the model's
                                // position, not by where the ray enters the box. The zero check
                                // accepts the first hit.
                                if (_distanceCompare < _distanceBest || _distanceBest == 0.0f)
                                {
                                    _distanceBest = _distanceCompare;
                                    ClosestSceneComponent = FoundSceneComponent;
                                }

                            }
                        }

                        #region Mouse Click Selection
                        // The outer test already requires the left button. With ReverseButtons
                        // set, selection therefore needs the right button held as well.
                        if ((state.LeftButton == ButtonState.Pressed &&
                            TorqueXBuilderGame.Instance.ReverseButtons == false) ||
                            (state.RightButton == ButtonState.Pressed &&
                            TorqueXBuilderGame.Instance.ReverseButtons == true))
                        {
                            if (ClosestSceneComponent != null)
                            {
                                // The selection is pushed to the game, the scene graph tree and
                                // the property grid, each given the owning object rather than the
                                // component.
                                TorqueXBuilderGame.Instance.SelectSceneObject(ClosestSceneComponent.Owner);
                                TorqueXBuilderGame.Instance.MainForm.SelectSceneGraphEntry(ClosestSceneComponent.Owner);
                                TorqueXBuilderGame.Instance.MainForm.SetPropertyGrid(ClosestSceneComponent.Owner);

                                _showGizmo = true;
                            }
                        }
                        #endregion
                    }
                }
                #endregion

                // Rewritten on every enabled tick with the raw float components.
                TorqueXBuilderGame.Instance.MainForm.StatusText.Text = "Camera Position:(" + 
                    SceneGroup.Position.X + "," + 
                    SceneGroup.Position.Y + "," +
                    SceneGroup.Position.Z + ")";
            }
        }

        /// <summary>
        /// Deletes the currently selected scene object if there is one.
        /// </summary>
        /// <param name="val">Analog value of bound input, 0.0 to 1.0</param>
        public void DeleteSceneObject(float val)
        {
            // Acts only on a full press value of exactly 1.0; partial values are ignored.
            if (val == 1.0f)
            {
                if (_enabled)
                {
                    DialogResult dr = MessageBoxEx.Show(TorqueXBuilderGame.Instance.MainForm, "Are you sure you want to delete this Scene Object?", "Delete Warning", MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        // The scene is flagged unsaved on Yes even when nothing is selected.
                        TorqueXBuilderGame.Instance.MainForm._isSceneSaved = false;
                        // The selected object, if any, is marked for deletion rather than removed
                        // at once, then the scene graph view is refreshed and the selection
                        // cleared.
                        if (null != TorqueXBuilderGame.Instance.CurrentlySelectedObject)
                        {
                            TorqueXBuilderGame.Instance.CurrentlySelectedObject.MarkForDelete = true;
                        }
                        TorqueXBuilderGame.Instance.MainForm.RefreshSceneGraphView();
                        TorqueXBuilderGame.Instance.ClearSceneObject();
                    }
                }
            }
        }

        /// <summary>
        /// Increases the movement speed of the camera.
        /// </summary>
        /// <param name="val">Analog value of bound input, 0.0 to 1.0</param>
        public void IncreaseCameraSpeed(float val)
        {
            // Bound actions fire with the input value, and anything below a full 1.0 is ignored.
            if (val < 1.0f) return;

            // Steps are 0.1 below 1 and 1 from 1 upward. Example: 0.5 becomes 0.6, and 5 becomes
            // 6.
            if (_cameraMoveSpeed < 1.0f)
            {
                _cameraMoveSpeed += 0.1f;
            }
            else
            {
                _cameraMoveSpeed++;
            }
        }

        /// <summary>
        /// Decreases the movement speed of the camera.
        /// </summary>
        /// <param name="val">Analog value of bound input, 0.0 to 1.0</param>
        public void DecreaseCameraSpeed(float val)
        {
            if (val < 1.0f) return;

            // Example: 1.5 becomes 0.5, and 1 becomes 0.9. Once the speed is 0.1 or less, no step
            // is taken.
            if (_cameraMoveSpeed > 1.0f)
            {
                _cameraMoveSpeed--;
            }
            else if (_cameraMoveSpeed > 0.1f)
            {
                _cameraMoveSpeed -= 0.1f;
            }
        }

        /// <summary>
        /// Copy the states of this derived class into the specified object.
        /// </summary>
        /// <param name="obj">The object to copy this component's state to.</param>
        public override void CopyTo(TorqueComponent obj)
        {
            // Base state is copied first.
            base.CopyTo(obj);
            // obj must be a DesignerCameraInputComponent; any other type makes the cast throw
            // InvalidCastException.
            DesignerCameraInputComponent cameraInputComponent = (DesignerCameraInputComponent)obj;
            // Only InvertedY and the two speeds are copied; the target keeps its own values for
            // every other field.
            cameraInputComponent.InvertedY = this.InvertedY;
            cameraInputComponent.CameraMoveSpeed = this.CameraMoveSpeed;
            cameraInputComponent.CameraTurnSpeed = this.CameraTurnSpeed;
        }

        #endregion

        #region ComponentBase Overrides

        /// <summary>
        /// Called by component system when the component owner has been registered with the sim.
        /// </summary>
        /// <param name="owner">Object that has registered the component</param>
        /// <returns>Returns true if the component was registered successfully.</returns>
        protected override bool _OnRegister(TorqueObject owner)
        {
            // If the base registration fails, nothing else is set up and registration is refused.
            if (!(base._OnRegister(owner))) return false;

            // The input map is set up before the tick callback is added, so the bindings exist
            // before the first ProcessTick.
            _SetupInputMap();

            // Snapshot of the objects in the database at registration; objects created later are
            // not in this list.
            _listSceneObjects = TorqueObjectDatabase.Instance.FindObjects<TorqueObject>();

            // Registers this component so it receives ProcessTick and InterpolateTick calls each
            // tick.
            ProcessList.Instance.AddTickCallback(owner, this);

            return true;
        }

        /// <summary>
        /// Called by the component system when the component should be unregistered.
        /// </summary>
        protected override void _OnUnregister()
        {
            // We remove the player's control object.
            base._OnUnregister();
            // Releases the control object of player _playerIndex after base unregistration.
            PlayerManager.Instance.GetPlayer(_playerIndex).ControlObject = null;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Set up our movement/controls.
        /// </summary>
        protected virtual void _SetupInputMap()
        {
            // Takes control of the player only if no object holds it, and then binds into that
            // player's own map. Otherwise the bindings go into a fresh map, and the existing
            // controller is left alone.
            if (PlayerManager.Instance.GetPlayer(_playerIndex).ControlObject == null)
            {
                PlayerManager.Instance.GetPlayer(_playerIndex).ControlObject = Owner;
                _inputMap = PlayerManager.Instance.GetPlayer(_playerIndex).InputMap;
            }
            else
            {
                _inputMap = new InputMap();
            }

            // FindDevice returns a negative index when the device is absent, and that device's
            // bindings are then skipped.
            int keyboard = InputManager.Instance.FindDevice("keyboard");

            if (keyboard >= 0)
            {
                // Stick layout: 0 is the mouse raw axis, 1 is WASD movement, 2 is mouse movement,
                // and 3 is arrow-key turning. ProcessTick depends on these indexes.
                _inputMap.BindMove(keyboard, (int)Keys.W, MoveMapTypes.StickDigitalUp, 1);
                _inputMap.BindMove(keyboard, (int)Keys.S, MoveMapTypes.StickDigitalDown, 1);
                _inputMap.BindMove(keyboard, (int)Keys.A, MoveMapTypes.StickDigitalLeft, 1);
                _inputMap.BindMove(keyboard, (int)Keys.D, MoveMapTypes.StickDigitalRight, 1);

                _inputMap.BindMove(keyboard, (int)Keys.Up, MoveMapTypes.StickDigitalUp, 3);
                _inputMap.BindMove(keyboard, (int)Keys.Down, MoveMapTypes.StickDigitalDown, 3);
                _inputMap.BindMove(keyboard, (int)Keys.Left, MoveMapTypes.StickDigitalLeft, 3);
                _inputMap.BindMove(keyboard, (int)Keys.Right, MoveMapTypes.StickDigitalRight, 3);

                // Delete, numpad plus and numpad minus call the action handlers with the key's
                // value.
                _inputMap.BindAction(keyboard, (int)Keys.Delete, DeleteSceneObject);
                _inputMap.BindAction(keyboard, (int)Keys.Add, IncreaseCameraSpeed);
                _inputMap.BindAction(keyboard, (int)Keys.Subtract, DecreaseCameraSpeed);

                // Keys 1, 2 and 3 switch the main form between translate, rotate and scale modes.
                _inputMap.BindCommand(keyboard,
                                        (int)Keys.D1, TorqueXBuilderGame.Instance.MainForm.SetTranslateMode,
                                        null);
                _inputMap.BindCommand(keyboard,
                                       (int)Keys.D2, TorqueXBuilderGame.Instance.MainForm.SetRotateMode,
                                       null);

                _inputMap.BindCommand(keyboard,
                                       (int)Keys.D3, TorqueXBuilderGame.Instance.MainForm.SetScaleMode,
                                       null);
            }

            int mouse = InputManager.Instance.FindDevice("mouse");
            if (mouse >= 0)
            {
                // Each mouse axis is bound twice: raw axis values go to stick 0, which ProcessTick
                // uses for turning, and move values go to stick 2.
                _inputMap.BindMove(mouse, (int)XMouseDevice.MouseObjects.XAxis, RenveBex.Torque.Sim.TorqueInputDevice.Action.RAW_AXIS,
                                   MoveMapTypes.StickAnalogHorizontal, 0);
                _inputMap.BindMove(mouse, (int)XMouseDevice.MouseObjects.YAxis, RenveBex.Torque.Sim.TorqueInputDevice.Action.RAW_AXIS,
                                   MoveMapTypes.StickAnalogVertical, 0);
                _inputMap.BindMove(mouse, (int)XMouseDevice.MouseObjects.XAxis, RenveBex.Torque.Sim.TorqueInputDevice.Action.Move,
                                   MoveMapTypes.StickAnalogHorizontal, 2);
                _inputMap.BindMove(mouse, (int)XMouseDevice.MouseObjects.YAxis, RenveBex.Torque.Sim.TorqueInputDevice.Action.Move,
                                   MoveMapTypes.StickAnalogVertical, 2);
            }
        }

        /// <summary>
        /// Update our local transform based on the rotation.
        /// </summary>
        protected override void _UpdateTransform()
        {
            // Pitch is negated so that positive _cameraEuler.X tilts the view the way
            // ProcessTick's Y buckets expect.
            Matrix rotX = Matrix.CreateRotationX(-_cameraEuler.X);

            // Yaw is taken about Z, so Z is the up axis here.
            Matrix rotZ = Matrix.CreateRotationZ(_cameraEuler.Z);

            // In XNA's row-vector order, rotX * rotZ applies pitch first and then yaw about world
            // Z, so yaw always turns around the world up axis whatever the pitch.
            SceneGroup.Rotation = Quaternion.CreateFromRotationMatrix(rotX * rotZ);
            // _transform is refreshed so that ProcessTick's right and forward rows match the new
            // rotation.
            _transform = SceneGroup.Transform;
        }

        /// <summary>
        /// Builds a world-space pick ray through a viewport pixel. The pixel is unprojected at
        /// depth 0 (near plane) and depth 1 (far plane) with the matrices cached in ProcessTick.
        /// The ray starts at the near point and points, normalized, toward the far point. The
        /// graphics device's current viewport is used, so x and y must already be in that
        /// viewport's coordinates.
        /// </summary>
        public Ray CalculateRay(int x, int y)
        {
            Vector3 p1 = new Vector3(x, y, 0);
            Vector3 p2 = new Vector3(x, y, 1);

            Vector3 r1 = GFXDevice.Instance.Device.Viewport.Unproject(p1, projectionMatrix, viewMatrix, worldMatrix);
            Vector3 r2 = RenveBex.Torque.GFX.GFXDevice.Instance.Device.Viewport.Unproject(p2, projectionMatrix, viewMatrix, worldMatrix);
            Vector3 pickRayDir = r2 - r1;
            pickRayDir.Normalize();

            return new Ray(r1, pickRayDir);
        }

        #endregion
    }
}
