using Microsoft.Xna.Framework;

namespace RenveBex.Torque.T3D.RigidCollision
{
    /// <summary>
    /// Structure holding all constant variables for rigid bodies.
    /// </summary>
    public struct RigidProperties
    {
        #region Variables

        /// <summary>
        /// Center of mass for the rigid body.
        /// </summary>
        public Vector3 CenterOfMass;

        /// <summary>
        /// Inverse of the mass of the rigid body.
        /// </summary>
        public float InverseMass;

        /// <summary>
        /// Inverse inertia tensor of the rigid body.
        /// </summary>
        public Matrix InverseObjectInertia;

        /// <summary>
        /// Scale of how gravity affects the rigid body.
        /// </summary>
        public float GravityScale;

        /// <summary>
        /// How much the rigid body is slowed down.
        /// </summary>
        public float LinearDrag;

        /// <summary>
        /// How much the rotation of the rigid body is slowed down.
        /// </summary>
        public float AngularDrag;

        /// <summary>
        /// Constant external forces that act on the body.
        /// </summary>
        public Vector3 ExternalForce;

        /// <summary>
        /// Constant external torque that acts on the body.
        /// </summary>
        public Vector3 ExternalTorque;

        #endregion //Variables
    }
}
