using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace TorqueXBuilder3D
{
    public enum MatrixMode
    {
        World,
        View,
        Projection
    }

    /// <summary>
    /// Matrix and pick-ID stacks for drawing objects in pick colours. Each MatrixMode has its own
    /// stack, because callers pop in another order than they push. Nothing draws pick geometry
    /// yet (picking is the camera's ray and box test), so Render has nothing to draw.
    /// </summary>
    public class PickBuffer
    {
        private Dictionary<MatrixMode, Stack<Matrix>> _matrices = new Dictionary<MatrixMode, Stack<Matrix>>();
        private Stack<uint> _pickIDs = new Stack<uint>();

        public PickBuffer(GraphicsDeviceManager graphics)
        {
            _matrices[MatrixMode.World] = new Stack<Matrix>();
            _matrices[MatrixMode.View] = new Stack<Matrix>();
            _matrices[MatrixMode.Projection] = new Stack<Matrix>();
        }

        public void PushMatrix(MatrixMode mode, Matrix matrix)
        {
            _matrices[mode].Push(matrix);
        }

        public void PopMatrix(MatrixMode mode)
        {
            _matrices[mode].Pop();
        }

        public void PushPickID(uint id)
        {
            _pickIDs.Push(id);
        }

        public void PopPickID()
        {
            _pickIDs.Pop();
        }

        public void Render()
        {
        }
    }
}
