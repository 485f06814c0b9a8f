// Stand-in for the engine's 3D objects and components: scene graph, scene and camera components, shapes, lights, particles.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.Lighting;
using RenveBex.Torque.Materials;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.Sim;

namespace RenveBex.Torque.T3D
{
    public class T3DSceneGraph : BaseSceneGraph
    {
    }

    public class Transform3D
    {
        public Transform3D()
        {
            Rotation = Quaternion.Identity;
            Scale = Vector3.One;
        }

        public Vector3 Position { get; set; }
        public Quaternion Rotation { get; set; }
        public Vector3 Scale { get; set; }

        public Matrix Matrix
        {
            get { return Matrix.CreateScale(Scale) * Matrix.CreateFromQuaternion(Rotation) * Matrix.CreateTranslation(Position); }
        }
    }

    public class T3DSceneComponent : TorqueComponent
    {
        Transform3D _transform3D = new Transform3D();
        Box3F _objectBox = new Box3F(-1, -1, -1, 1, 1, 1);

        public static Vector4 BoundsColor { get; set; }

        public Vector3 Position
        {
            get { return _transform3D.Position; }
            set { _transform3D.Position = value; }
        }

        public Quaternion Rotation
        {
            get { return _transform3D.Rotation; }
            set { _transform3D.Rotation = value; }
        }

        public Vector3 Scale
        {
            get { return _transform3D.Scale; }
            set { _transform3D.Scale = value; }
        }

        public string SceneGroup { get; set; }
        public Transform3D Transform3D { get { return _transform3D; } }
        public Matrix Transform { get { return _transform3D.Matrix; } }
        public Box3F ObjectBox { get { return _objectBox; } }

        public Box3F WorldBox
        {
            get
            {
                Matrix m = Transform;
                return Box3F.Transform(ref _objectBox, ref m);
            }
        }
    }

    public class T3DCameraComponent : TorqueComponent
    {
        protected Matrix _transform = Matrix.Identity;
        BaseSceneGraph _sceneGraph;

        public T3DCameraComponent()
        {
            FOV = MathHelper.PiOver4;
            NearDistance = 0.1f;
            FarDistance = 1000;
        }

        public float FOV { get; set; }
        public float NearDistance { get; set; }
        public float FarDistance { get; set; }

        public T3DSceneComponent SceneGroup
        {
            get { return Owner == null ? null : Owner.Components.FindComponent<T3DSceneComponent>(); }
        }

        public BaseSceneGraph SceneGraph
        {
            get { return _sceneGraph ?? TorqueObjectDatabase.Instance.FindObject<T3DSceneGraph>(); }
            set { _sceneGraph = value; }
        }

        public Matrix Transform
        {
            get { return SceneGroup != null ? SceneGroup.Transform : _transform; }
        }

        protected override bool _OnRegister(TorqueObject owner)
        {
            if (!base._OnRegister(owner))
                return false;
            ProcessList.Instance.AddCamera(this);
            return true;
        }

        protected override void _OnUnregister()
        {
            ProcessList.Instance.RemoveCamera(this);
            base._OnUnregister();
        }

        protected virtual void _UpdateTransform()
        {
            if (SceneGroup != null)
                _transform = SceneGroup.Transform;
        }

        internal void UpdateTransform()
        {
            _UpdateTransform();
        }
    }

    /// <summary>
    /// This stub only stores InvertedY and the two speeds; the engine's free camera uses them to
    /// move and turn itself from player input.
    /// </summary>
    public class FreeCameraComponent : T3DCameraComponent
    {
        public bool InvertedY { get; set; }
        public float CameraMoveSpeed { get; set; }
        public float CameraTurnSpeed { get; set; }
    }

    public class T3DStaticGeometryComponent : TorqueComponent
    {
        public string SceneGroup { get; set; }
        public Vector3 Position { get; set; }
        public Quaternion Rotation { get; set; }
    }

    public class T3DRenderComponent : TorqueComponent
    {
        public string SceneGroupName { get; set; }
    }

    public class T3DTSRenderComponent : T3DRenderComponent
    {
        public string ShapeName { get; set; }
        /// <summary>
        /// This is always the fixed cube from -1 to 1 on each axis, whatever ShapeName names; the
        /// engine's component takes the box from the loaded shape.
        /// </summary>
        public Box3F ObjectBox { get { return new Box3F(-1, -1, -1, 1, 1, 1); } }
    }

    public class T3DStaticTSRenderComponent : T3DRenderComponent
    {
        public string ShapeName { get; set; }
    }

    public class T3DXNARenderComponent : T3DRenderComponent
    {
        public string Filename { get; set; }
    }

    public class T3DStaticXNARenderComponent : T3DRenderComponent
    {
        public string Filename { get; set; }
    }

    public class T3DPlane : T3DRenderComponent
    {
        public float Width { get; set; }
        public float Height { get; set; }
        public RenderMaterial Material { get; set; }
    }

    public class T3DBox : T3DRenderComponent
    {
        public Vector3 Size { get; set; }
        public RenderMaterial Material { get; set; }
    }

    public class T3DSphere : T3DRenderComponent
    {
        public float Radius { get; set; }
        public RenderMaterial Material { get; set; }
    }

    public class T3DSpawnPointComponent : T3DRenderComponent
    {
    }

    public class T3DLightComponent : T3DRenderComponent
    {
        List<Light> _lightList = new List<Light>();

        public bool IsEnabled { get; set; }
        public List<Light> LightList { get { return _lightList; } }
    }

    public class T3DParticleData
    {
        public RenderMaterial Material { get; set; }
        public float DragCoefficient { get; set; }
        public float GravityCoefficient { get; set; }
        public float WindCoefficient { get; set; }
        public float SpinRandomMin { get; set; }
        public float SpinRandomMax { get; set; }
        public int LifeTimeMS { get; set; }
        public int LifeTimeVarianceMS { get; set; }
        public bool UseInvAlpha { get; set; }
        public float[] Times { get; set; }
        public float[] Sizes { get; set; }
        public Vector4[] Colors { get; set; }
    }

    public class T3DParticleEmitterData
    {
        public int EjectionPeriodMS { get; set; }
        public float EjectionVelocity { get; set; }
        public float VelocityVariance { get; set; }
        public float EjectionOffset { get; set; }
        public float ThetaMin { get; set; }
        public float ThetaMax { get; set; }
        public bool OrientParticles { get; set; }
        public T3DParticleData ParticleData { get; set; }
    }

    public class T3DParticleEmitter
    {
        public bool UseLocalTransform { get; set; }
        public T3DParticleEmitterData ParticleEmitterData { get; set; }
    }

    public class T3DParticleEffectComponent : T3DRenderComponent
    {
        List<T3DParticleEmitter> _emitters = new List<T3DParticleEmitter>();

        public bool PlayOnRegister { get; set; }
        public bool DeleteWhenFinished { get; set; }
        public List<T3DParticleEmitter> Emitters { get { return _emitters; } }
    }

    public class Sun : TorqueObject
    {
        public RenderMaterial Material1 { get; set; }
        public RenderMaterial Material2 { get; set; }
    }
}

namespace RenveBex.Torque.Lighting
{
    public class Light
    {
        public float ConstantAttenuation { get; set; }
        public float LinearAttenuation { get; set; }
        public Vector3 PositionOffset { get; set; }
        public Vector3 AmbientColor { get; set; }
        public Vector3 DiffuseColor { get; set; }
    }

    public class PointLight : Light
    {
    }

    public class DirectionalLight : Light
    {
        public Vector3 Direction { get; set; }
    }
}
