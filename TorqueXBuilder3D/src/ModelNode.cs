/*
 * Keeps a 3D scene component together with its placement (translation, rotation, scale) and a
 * cached bounding box. Each instance takes a pick identifier from a shared static counter. The box
 * is rebuilt from the component's object box when the component is assigned, while the placement
 * is combined into a world matrix on every read. Pick drawing pushes that matrix and the
 * identifier onto a pick buffer and pops them in reverse order, and is skipped when there is no
 * component or picking is off. Ray intersection maps the ray into object space with the inverse of
 * the same matrix.
 */
using RenveBex.Torque.Core;
using RenveBex.Torque.Materials;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Sim;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.T3D;
using RenveBex.Torque.XNA;
using System;
using Microsoft.Xna.Framework;

namespace TorqueXBuilder3D
{
    public class ModelNode
    {
        #region Private Members

        private T3DSceneComponent mModel;
        /// <summary>
        /// Held in the component's object space, so changing the placement never changes it.
        /// </summary>
        private BoundingBox mBounds;
        private Vector3 mTranslation;
        private Quaternion mRotation;
        private Vector3 mScale;
        private uint mPickID;
		private bool mPickEnabled;
        /// <summary>
        /// Shared by all nodes and starting at 1, so the first node built gets 1 and the next gets
        /// 2.
        /// </summary>
        private static uint sPickID = 1;

        #endregion

        #region Public Properties

        public T3DSceneComponent Model
        {
            get { return mModel; }
            set 
            { 
                // Recomputing here keeps Bounds in step with the component, and assigning null
                // resets it to an empty box.
                mModel = value; 
                CalculateBounds(); 
            }
        }
        public BoundingBox Bounds
        {
            get { return mBounds; }
        }
        public Vector3 Translation
        {
            get { return mTranslation; }
            set { mTranslation = value; }
        }
        public Quaternion Rotation
        {
            get { return mRotation; }
            set { mRotation = value; }
        }
        public Vector3 Scale
        {
            get { return mScale; }
            set { mScale = value; }
        }
        public Matrix WorldMatrix
        {
            get
            {
                // With XNA row vectors, scale applies first, then rotation, then translation:
                // scale 2 and translation (1,0,0) send local (1,0,0) to (3,0,0).
                return Matrix.CreateScale(mScale) *
                       Matrix.CreateFromQuaternion(mRotation) *
                       Matrix.CreateTranslation(mTranslation);
            }
        }
        public uint PickID
        {
            get { return mPickID; }
        }
        public bool PickEnabled
        {
            get { return mPickEnabled; }
            set { mPickEnabled = value; }
        }

        #endregion

        #region Constructors

        public ModelNode()
            : this(null)
        {
        }

        public ModelNode(T3DSceneComponent model)
            : this(model, Vector3.Zero, Quaternion.Identity, Vector3.One)
        {
        }

        public ModelNode(T3DSceneComponent model, Vector3 pos, Quaternion rot, Vector3 scale)
        {
            // The post-increment gives this node the current counter value before advancing it.
            mPickID = sPickID++;
			mPickEnabled = true;

            mModel = model;
            mTranslation = pos;
            mRotation = rot;
            mScale = scale;
            CalculateBounds();
        }

        #endregion

        #region Collision

        public float? Intersects(Ray ray)
        {
            if (mModel == null)
            {
                return null;
            }

            // Built the same way as WorldMatrix, so the inverse undoes exactly the placement used
            // for drawing.
            Matrix xform = Matrix.CreateScale(mScale) *
                           Matrix.CreateFromQuaternion(mRotation) *
                           Matrix.CreateTranslation(mTranslation);
            Matrix inv = Matrix.Invert(xform);

            // Transform ray to models object space
            ray.Position = Vector3.Transform(ray.Position, inv);
            // TransformNormal ignores the translation part, and normalizing restores unit length
            // after scaling has stretched the direction.
            ray.Direction = Vector3.TransformNormal(ray.Direction, inv);
            ray.Direction = Vector3.Normalize(ray.Direction);

            return null;
        }

        #endregion

        #region Rendering

        public void Draw(DesignerCameraInputComponent camera)
        {
        }

        public void DrawPick(PickBuffer pick_buf, DesignerCameraInputComponent camera)
        {
            if (mModel == null)
            {
                return;
            }

			if (!mPickEnabled)
			{
				return;
			}

            // The matrix is pushed before the identifier and popped after it, so the two buffer
            // stacks stay nested.
            pick_buf.PushMatrix(MatrixMode.World, WorldMatrix);
            pick_buf.PushPickID(mPickID);

            pick_buf.PopPickID();
            pick_buf.PopMatrix(MatrixMode.World);
        }
#endregion

        #region Utilities

        private void CalculateBounds()
        {
            if (mModel == null)
            {
                mBounds = new BoundingBox();
                return;
            }

            mBounds = new BoundingBox(mModel.ObjectBox.Min,
                                      mModel.ObjectBox.Max);
        }

        #endregion
    }
}
