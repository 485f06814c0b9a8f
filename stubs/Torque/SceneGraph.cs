// Stand-in for the engine's scene graph and render manager: objects are kept and rendered into a list of render instances.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.Core;
using RenveBex.Torque.GFX;
using RenveBex.Torque.Materials;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.RenderManager;

namespace RenveBex.Torque.SceneGraph
{
    public interface ISceneObject
    {
        TorqueObjectType ObjectType { get; }
    }

    public interface ISceneObject3D : ISceneObject
    {
        BaseSceneGraph SceneGraph { get; set; }
        Box3F WorldBox { get; }
        Matrix Transform { get; set; }
        bool Visible { get; }
        SceneContainerData SceneContainerData { get; set; }
        void Render(SceneRenderState srs);
    }

    public class SceneContainerData
    {
    }

    public class MatrixStack
    {
        List<Matrix> _stack = new List<Matrix> { Matrix.Identity };

        public Matrix Top { get { return _stack[_stack.Count - 1]; } }

        public void Push()
        {
            _stack.Add(Top);
        }

        public void Pop()
        {
            if (_stack.Count > 1)
                _stack.RemoveAt(_stack.Count - 1);
        }

        public void LoadMatrix(Matrix m)
        {
            _stack[_stack.Count - 1] = m;
        }
    }

    public class SceneRenderState
    {
        MatrixStack _world = new MatrixStack();

        public SceneRenderState()
        {
            View = Matrix.Identity;
            Projection = Matrix.Identity;
        }

        public MatrixStack World { get { return _world; } }
        public Vector3 CameraPosition { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public GFXDevice Gfx { get { return GFXDevice.Instance; } }
    }

    public abstract class BaseSceneGraph : TorqueObject
    {
        List<ISceneObject3D> _objects = new List<ISceneObject3D>();
        SceneRenderState _state = new SceneRenderState();

        public SceneRenderState CurrentSceneRenderState { get { return _state; } }

        public void AddObject(ISceneObject3D obj)
        {
            if (!_objects.Contains(obj))
                _objects.Add(obj);
        }

        public void RemoveObject(ISceneObject3D obj)
        {
            _objects.Remove(obj);
        }

        public void Render(Matrix view, Matrix projection, Vector3 cameraPosition)
        {
            _state.View = view;
            _state.Projection = projection;
            _state.CameraPosition = cameraPosition;
            SceneRenderer.RenderManager.Clear();
            foreach (ISceneObject3D obj in _objects.ToArray())
            {
                if (obj.Visible)
                    obj.Render(_state);
            }
        }
    }

    public static class SceneRenderer
    {
        static RenderInstanceManager _manager = new RenderInstanceManager();

        public static RenderInstanceManager RenderManager { get { return _manager; } }
    }
}

namespace RenveBex.Torque.RenderManager
{
    public class RenderInstance
    {
        public enum RenderInstanceType
        {
            Mesh,
            Sky,
            Terrain,
            Translucent
        }

        public VertexBuffer VertexBuffer;
        public IndexBuffer IndexBuffer;
        public VertexDeclaration VertexDeclaration;
        public int VertexSize;
        public PrimitiveType PrimitiveType;
        public int BaseVertex;
        public int VertexCount;
        public int StartIndex;
        public int PrimitiveCount;
        public float Opacity;
        public RenderMaterial Material;
        public object MaterialData;
        public TextureAddressMode UTextureAddressMode;
        public TextureAddressMode VTextureAddressMode;
        public Matrix ObjectTransform;
        public Box3F WorldBox;
        public RenderInstanceType Type;
    }

    public class RenderInstanceManager
    {
        List<RenderInstance> _instances = new List<RenderInstance>();

        public List<RenderInstance> Instances { get { return _instances; } }

        public RenderInstance CreateInstance(VertexBuffer vb, IndexBuffer ib, VertexDeclaration decl, int vertexSize, PrimitiveType primitiveType, int baseVertex, int vertexCount, int startIndex, int primitiveCount, float opacity, RenderMaterial material, object materialData, TextureAddressMode u, TextureAddressMode v, Matrix transform, Box3F worldBox, RenderInstance.RenderInstanceType type)
        {
            RenderInstance ri = new RenderInstance
            {
                VertexBuffer = vb, IndexBuffer = ib, VertexDeclaration = decl, VertexSize = vertexSize, PrimitiveType = primitiveType,
                BaseVertex = baseVertex, VertexCount = vertexCount, StartIndex = startIndex, PrimitiveCount = primitiveCount, Opacity = opacity,
                Material = material, MaterialData = materialData, UTextureAddressMode = u, VTextureAddressMode = v, ObjectTransform = transform,
                WorldBox = worldBox, Type = type
            };
            _instances.Add(ri);
            return ri;
        }

        public void Clear()
        {
            _instances.Clear();
        }
    }
}
