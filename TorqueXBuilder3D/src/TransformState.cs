using RenveBex.Torque.T3D;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;

namespace TorqueXBuilder3D
{
    /// <summary>
    /// Caches the current state of a transform so that it can be undone later.
    /// </summary>
    internal sealed class TransformState
    {
        /// <summary>
        /// Kept so Apply writes back to the same transform the state was read from.
        /// </summary>
        private Transform3D mTransform;

        /// <summary>
        /// Initializes a new instance of TransformState.
        /// </summary>
        /// <param name="tform">A Transform3D on which to cache the state</param>
        public TransformState(Transform3D tform)
        {
            mTransform = tform;

            // The captured Vector3 and Quaternion values are structs, so later changes to the
            // transform do not alter them.
            mTranslation = tform.Position;
            mRotation = tform.Rotation;
            mScale = tform.Scale;
        }

        /// <summary>
        /// Apply the cached state to the transform.
        /// </summary>
        public void Apply()
        {
            mTransform.Position = mTranslation;
            mTransform.Rotation = mRotation;
            mTransform.Scale = mScale;
        }

        #region Internal State

        /// <summary>
        /// These are public, so changing them alters what Apply restores.
        /// </summary>
        public Vector3 mTranslation;
        public Quaternion mRotation;
        public Vector3 mScale;

        #endregion
    }
}
