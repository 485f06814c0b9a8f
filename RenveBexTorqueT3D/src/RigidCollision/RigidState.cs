using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// Structure holding all changing variables for rigid bodies.
    /// </summary>
    public struct RigidState
    {
        #region Variables

        /// <summary>
        /// Position of the rigid body.
        /// </summary>
        public Vector3 LinearPosition;

        /// <summary>
        /// Linear momentum of the rigid body.
        /// </summary>
        public Vector3 LinearMomentum;

        /// <summary>
        /// Angular position of the rigid body.
        /// </summary>
        public Quaternion AngularPosition;

        /// <summary>
        /// Angular momentum of the rigid body.
        /// </summary>
        public Vector3 AngularMomentum;

        /// <summary>
        /// Linear velocity is the negligible mass velocity of
        /// the body's center of mass in world space.  
        /// Exists only to avoid recomputing it.
        /// </summary>
        public Vector3 LinearVelocity;

        /// <summary>
        /// Angular veloctiy is the rate of rotation of the body.  
        /// Exists only to avoid recomputing it.
        /// </summary>
        public Vector3 AngularVelocity;

        /// <summary>
        /// Inv World Inertia Tensor of body.  Exists only
        /// to avoid recomputing it.
        /// </summary>
        public Matrix InverseWorldInertia;

        /// <summary>
        /// Converts Center of Mass from local (object) space to world space.  
        /// Exists only to avoid recomputing it.
        /// </summary>
        public Vector3 WorldCenterOfMass;

        #endregion //Variables
    }
}
