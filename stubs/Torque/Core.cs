// Stand-in for the engine core: objects, components, the object database, object types and resources.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.GFX;
using RenveBex.Torque.Sim;

namespace RenveBex.Torque.Core
{
    public class TorqueObject
    {
        static int _nextId;
        TorqueComponentContainer _components;
        List<object> _customComponents = new List<object>();
        bool _markForDelete;

        public TorqueObject()
        {
            AutoName = GetType().Name + "_" + (++_nextId);
            _components = new TorqueComponentContainer(this);
        }

        public string Name { get; set; }
        public string AutoName { get; private set; }
        public TorqueComponentContainer Components { get { return _components; } }
        public bool HasComponents { get { return _components.GetNumComponents() > 0; } }
        public List<object> CustomComponents { get { return _customComponents; } }
        public bool IsRegistered { get; internal set; }
        public TorqueObjectType ObjectType { get; set; }

        public bool MarkForDelete
        {
            get { return _markForDelete; }
            set
            {
                _markForDelete = value;
                if (value && IsRegistered)
                    TorqueObjectDatabase.Instance.Unregister(this);
            }
        }

        public virtual bool OnRegister()
        {
            return true;
        }

        public virtual void OnUnregister()
        {
        }

        public TorqueObject CloneT()
        {
            TorqueObject clone = (TorqueObject)Activator.CreateInstance(GetType());
            CopyTo(clone);
            return clone;
        }

        public virtual void CopyTo(TorqueObject obj)
        {
            foreach (var p in GetType().GetProperties())
            {
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetSetMethod() != null && p.Name != "MarkForDelete")
                    p.SetValue(obj, p.GetValue(this, null), null);
            }
            for (int i = 0; i < _components.GetNumComponents(); i++)
            {
                TorqueComponent c = _components.GetComponentByIndex(i);
                TorqueComponent copy = (TorqueComponent)Activator.CreateInstance(c.GetType());
                c.CopyTo(copy);
                obj.Components.AddComponent(copy);
            }
        }
    }

    public class TorqueComponent
    {
        public TorqueObject Owner { get; internal set; }
        public string Name { get; set; }

        protected virtual bool _OnRegister(TorqueObject owner)
        {
            Owner = owner;
            return true;
        }

        protected virtual void _OnUnregister()
        {
        }

        public virtual void CopyTo(TorqueComponent obj)
        {
            foreach (var p in GetType().GetProperties())
            {
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetSetMethod() != null && p.DeclaringType.IsAssignableFrom(obj.GetType()))
                    p.SetValue(obj, p.GetValue(this, null), null);
            }
        }

        internal bool Register(TorqueObject owner)
        {
            return _OnRegister(owner);
        }

        internal void Unregister()
        {
            _OnUnregister();
        }
    }

    public class TorqueComponentContainer
    {
        TorqueObject _owner;
        List<TorqueComponent> _list = new List<TorqueComponent>();

        internal TorqueComponentContainer(TorqueObject owner)
        {
            _owner = owner;
        }

        public bool AddComponent(TorqueComponent component)
        {
            _list.Add(component);
            component.Owner = _owner;
            return !_owner.IsRegistered || component.Register(_owner);
        }

        public void RemoveComponent(TorqueComponent component)
        {
            if (_list.Remove(component) && _owner.IsRegistered)
                component.Unregister();
        }

        public T FindComponent<T>() where T : class
        {
            foreach (TorqueComponent c in _list)
                if (c is T)
                    return c as T;
            return null;
        }

        public int GetNumComponents()
        {
            return _list.Count;
        }

        public TorqueComponent GetComponentByIndex(int index)
        {
            return _list[index];
        }
    }

    public struct TorqueObjectType
    {
        public TorqueObjectType(ulong bits, string name)
            : this()
        {
            Bits = bits;
            Name = name;
        }

        public ulong Bits { get; private set; }
        public string Name { get; private set; }
        public static TorqueObjectType NoObjects { get { return new TorqueObjectType(); } }

        public static TorqueObjectType operator +(TorqueObjectType a, TorqueObjectType b)
        {
            return new TorqueObjectType(a.Bits | b.Bits, a.Name == null ? b.Name : b.Name == null ? a.Name : a.Name + "+" + b.Name);
        }

        public static bool operator ==(TorqueObjectType a, TorqueObjectType b)
        {
            return a.Bits == b.Bits;
        }

        public static bool operator !=(TorqueObjectType a, TorqueObjectType b)
        {
            return a.Bits != b.Bits;
        }

        public override bool Equals(object obj)
        {
            return obj is TorqueObjectType && ((TorqueObjectType)obj).Bits == Bits;
        }

        public override int GetHashCode()
        {
            return Bits.GetHashCode();
        }

        public override string ToString()
        {
            return Name ?? "";
        }
    }

    public class TorqueObjectDatabase
    {
        static TorqueObjectDatabase _instance = new TorqueObjectDatabase();
        List<TorqueObject> _objects = new List<TorqueObject>();
        Dictionary<string, TorqueObjectType> _types = new Dictionary<string, TorqueObjectType>();

        public static TorqueObjectDatabase Instance { get { return _instance; } }

        public bool Register(TorqueObject obj)
        {
            if (obj.IsRegistered)
                return true;
            _objects.Add(obj);
            obj.IsRegistered = true;
            if (!obj.OnRegister())
            {
                _objects.Remove(obj);
                obj.IsRegistered = false;
                return false;
            }
            for (int i = 0; i < obj.Components.GetNumComponents(); i++)
                obj.Components.GetComponentByIndex(i).Register(obj);
            return true;
        }

        public void Unregister(TorqueObject obj)
        {
            if (!_objects.Remove(obj))
                return;
            obj.IsRegistered = false;
            for (int i = 0; i < obj.Components.GetNumComponents(); i++)
                obj.Components.GetComponentByIndex(i).Unregister();
            obj.OnUnregister();
            ProcessList.Instance.RemoveObject(obj);
        }

        public T FindObject<T>() where T : class
        {
            foreach (TorqueObject o in _objects)
                if (o is T)
                    return o as T;
            return null;
        }

        public T FindObject<T>(string name) where T : class
        {
            foreach (TorqueObject o in _objects)
            {
                if (o is T && o.Name == name)
                    return o as T;
                for (int i = 0; i < o.Components.GetNumComponents(); i++)
                {
                    TorqueComponent c = o.Components.GetComponentByIndex(i);
                    if (c is T && c.Name == name)
                        return c as T;
                }
            }
            return null;
        }

        public object FindObject(string name)
        {
            return FindObject<TorqueObject>(name);
        }

        public List<T> FindObjects<T>() where T : class
        {
            List<T> list = new List<T>();
            foreach (TorqueObject o in _objects)
                if (o is T)
                    list.Add(o as T);
            return list;
        }

        public TorqueObjectType GetObjectType(string name)
        {
            TorqueObjectType t;
            if (!_types.TryGetValue(name, out t))
            {
                t = new TorqueObjectType(_types.Count < 64 ? 1UL << _types.Count : 0, name);
                _types[name] = t;
            }
            return t;
        }
    }

    public class ResourceProfile
    {
    }

    public static class ResourceProfiles
    {
        public static ResourceProfile ManualStaticVBProfile = new ResourceProfile();
        public static ResourceProfile ManualStaticIBProfile = new ResourceProfile();
    }

    public struct Resource<T> where T : class
    {
        public Resource(T instance)
            : this()
        {
            Instance = instance;
        }

        public T Instance { get; private set; }
        public bool IsNull { get { return Instance == null; } }
    }

    public class ResourceManager
    {
        static ResourceManager _instance = new ResourceManager();

        public static ResourceManager Instance { get { return _instance; } }
        public ContentManager CurrentContentManager { get; set; }

        public Resource<T> CreateResource<T>(T instance) where T : class
        {
            return new Resource<T>(instance);
        }

        public Resource<DynamicVertexBuffer> CreateVertexBuffer(ResourceProfile profile, int bytes)
        {
            return new Resource<DynamicVertexBuffer>(new DynamicVertexBuffer(GFXDevice.Instance.Device, bytes, BufferUsage.WriteOnly));
        }

        public Resource<DynamicIndexBuffer> CreateIndexBuffer(ResourceProfile profile, int bytes, IndexElementSize size)
        {
            return new Resource<DynamicIndexBuffer>(new DynamicIndexBuffer(GFXDevice.Instance.Device, bytes, BufferUsage.WriteOnly, size));
        }

        public Resource<Texture> LoadTexture(string filename)
        {
            string path = Path.DirectorySeparatorChar == '/' ? filename.Replace('\\', '/') : filename;
            if (!Path.IsPathRooted(path) && CurrentContentManager != null)
                path = Path.Combine(CurrentContentManager.RootDirectory ?? "", path);
            foreach (string ext in new[] { "", ".png", ".jpg", ".bmp", ".dds" })
            {
                if (File.Exists(path + ext))
                {
                    try
                    {
                        return new Resource<Texture>(Texture2D.FromFile(GFXDevice.Instance.Device, path + ext));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return new Resource<Texture>();
        }

        public Resource<SpriteFont> LoadFont(string name)
        {
            return new Resource<SpriteFont>((CurrentContentManager ?? new ContentManager(null)).Load<SpriteFont>(name));
        }
    }
}
