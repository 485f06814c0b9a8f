// Stand-in for the engine's rigid collision: components, bodies and shapes keep their values; the collision scene casts rays against terrain heights.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.T3D.RigidCollision;

namespace RenveBex.Torque.T3D
{
    public class T3DRigidComponent : TorqueComponent
    {
        RigidProperties _properties;
        CollisionBody _body = new CollisionBody();

        public T3DRigidComponent()
        {
            _properties.GravityScale = 1.0f;
        }

        public string SceneGroupName { get; set; }
        public RigidCollisionManager RigidManager { get; set; }
        public bool Immovable { get; set; }
        public bool RenderCollisionBounds { get; set; }
        public RigidMaterial RigidMaterial { get; set; }
        public CollisionBody CollisionBody { get { return _body; } }

        public float GravityScale
        {
            get { return _properties.GravityScale; }
            set { _properties.GravityScale = value; }
        }

        public override void CopyTo(TorqueComponent obj)
        {
            base.CopyTo(obj);
            ((T3DRigidComponent)obj).CollisionBody.Shapes.AddRange(_body.Shapes);
        }

        protected override bool _OnRegister(TorqueObject owner)
        {
            if (!base._OnRegister(owner))
                return false;
            _body.Owner = owner;
            _body.Scene = RigidManager != null ? RigidManager.CollisionScene : null;
            if (_body.Scene != null)
                _body.Scene.Bodies.Add(_body);
            return true;
        }

        protected override void _OnUnregister()
        {
            if (_body.Scene != null)
                _body.Scene.Bodies.Remove(_body);
            _body.Scene = null;
            base._OnUnregister();
        }
    }

    public class T3DTriggerComponent : T3DRigidComponent
    {
        public TorqueObjectType CollidesWith { get; set; }
    }
}

namespace RenveBex.Torque.T3D.RigidCollision
{
    public class RigidCollisionManager : TorqueObject
    {
        CollisionScene _scene = new CollisionScene();

        public CollisionScene CollisionScene { get { return _scene; } }
    }

    public class RigidMaterial
    {
        public float KineticFriction { get; set; }
        public float StaticFriction { get; set; }
        public float Restitution { get; set; }
    }

    public class RayCastQueryData
    {
        public Vector3 Position { get; set; }
        public Vector3 Direction { get; set; }
        public float Length { get; set; }
        public TorqueObject IgnoreObject { get; set; }
        public Vector3 Intersection { get; set; }
    }

    public class CollisionBody
    {
        List<CollisionShape> _shapes = new List<CollisionShape>();

        public TorqueObject Owner { get; internal set; }
        public List<CollisionShape> Shapes { get { return _shapes; } }
        internal CollisionScene Scene { get; set; }

        public void AddCollisionShape(CollisionShape shape)
        {
            _shapes.Add(shape);
        }
    }

    public abstract class CollisionShape
    {
        // Distance along the unit direction where the ray first meets the shape, or -1.
        internal virtual float CastRay(TorqueObject owner, Vector3 start, Vector3 dir, float length)
        {
            // Sphere and box shapes keep this fixed -1, so in this stub a ray passes through them
            // and only terrain shapes can be hit. A real rigid collision system would stop a ray
            // at such shapes.
            return -1;
        }
    }

    public class CollisionSphereShape : CollisionShape
    {
        public float Radius { get; set; }
    }

    public class CollisionBoxShape : CollisionShape
    {
        public Vector3 Size { get; set; }
    }

    // Collides with the heights of the XTerrain that owns its body.
    public class CollisionXTerrainShape : CollisionShape
    {
        internal override float CastRay(TorqueObject owner, Vector3 start, Vector3 dir, float length)
        {
            XTerrain terrain = owner as XTerrain;
            if (terrain == null || terrain.Data == null || terrain.Data.GridSize < 2)
                return -1;
            // March along the ray until it crosses the surface, then halve the bracket.
            float step = Math.Max(terrain.HorizontalScale * 0.25f, 0.01f);
            float t0 = 0;
            float d0 = _Above(terrain, start);
            for (float t1 = Math.Min(step, length); ; t1 = Math.Min(t1 + step, length))
            {
                float d1 = _Above(terrain, start + dir * t1);
                if (!float.IsNaN(d0) && !float.IsNaN(d1) && (d0 >= 0) != (d1 >= 0))
                {
                    for (int i = 0; i < 30; i++)
                    {
                        float tm = (t0 + t1) * 0.5f;
                        float dm = _Above(terrain, start + dir * tm);
                        if (float.IsNaN(dm) || (dm >= 0) == (d0 >= 0))
                            t0 = tm;
                        else
                            t1 = tm;
                    }
                    return (t0 + t1) * 0.5f;
                }
                if (t1 >= length)
                    return -1;
                t0 = t1;
                d0 = d1;
            }
        }

        // Height of p above the terrain surface below it; NaN off a terrain that does not repeat.
        static float _Above(XTerrain terrain, Vector3 p)
        {
            TerrainData data = terrain.Data;
            float span = data.GridSize - 1;
            float x = (p.X - terrain.Position.X) / terrain.HorizontalScale;
            float y = (p.Y - terrain.Position.Y) / terrain.HorizontalScale;
            if (terrain.Repeat)
            {
                x -= (float)Math.Floor(x / span) * span;
                y -= (float)Math.Floor(y / span) * span;
            }
            else if (x < 0 || y < 0 || x > span || y > span)
                return float.NaN;
            x = Math.Min(x, span - 0.001f);
            y = Math.Min(y, span - 0.001f);
            return p.Z - terrain.Position.Z - data.GetHeight(x, y) * terrain.VerticalScale;
        }
    }

    public class CollisionScene
    {
        List<CollisionBody> _bodies = new List<CollisionBody>();

        public List<CollisionBody> Bodies { get { return _bodies; } }

        // Writes the nearest hit within Length to Intersection; Vector3.Zero on a miss.
        public void CastRay(RayCastQueryData data)
        {
            data.Intersection = Vector3.Zero;
            if (data.Direction == Vector3.Zero)
                return;
            Vector3 dir = Vector3.Normalize(data.Direction);
            float best = float.MaxValue;
            foreach (CollisionBody body in _bodies)
            {
                if (body.Owner == null || body.Owner == data.IgnoreObject || !body.Owner.IsRegistered)
                    continue;
                foreach (CollisionShape shape in body.Shapes)
                {
                    float t = shape.CastRay(body.Owner, data.Position, dir, data.Length);
                    if (t >= 0 && t < best)
                        best = t;
                }
            }
            if (best != float.MaxValue)
                data.Intersection = data.Position + dir * best;
        }
    }
}
