// Stand-in for the component library the editor loads from TorqueBuilderCore.dll for Add Component.
using RenveBex.Torque.Core;
using RenveBex.Torque.T3D.RigidCollision;

namespace TorqueBuilderCore.Components
{
    // Turns the scene group named SceneGroupName about its up axis.
    public class SpinComponent : TorqueComponent
    {
        public SpinComponent()
        {
            Speed = 1.0f;
        }

        public string SceneGroupName { get; set; }
        public float Speed { get; set; }
    }

    // A rigid body that the collision manager RigidManager moves.
    public class PhysicsBodyComponent : TorqueComponent
    {
        public PhysicsBodyComponent()
        {
            Mass = 1.0f;
        }

        public RigidCollisionManager RigidManager { get; set; }
        public float Mass { get; set; }
        public bool Immovable { get; set; }
    }

    public class HealthComponent : TorqueComponent
    {
        public HealthComponent()
        {
            Health = MaxHealth = 100.0f;
        }

        public float Health { get; set; }
        public float MaxHealth { get; set; }
    }
}
