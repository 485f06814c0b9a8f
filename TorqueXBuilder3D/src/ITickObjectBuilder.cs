using RenveBex.Torque.Sim;

namespace TorqueXBuilder3D
{
    /// <summary>
    /// A tick object whose work is done in ProcessTick2 (the editor camera).
    /// </summary>
    public interface ITickObjectBuilder : ITickObject
    {
        void ProcessTick2(Move move, float elapsed);
    }
}
