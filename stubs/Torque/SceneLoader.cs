// Stand-in for the engine's scene loader: reads (and writes) .txscene files into registered objects.
//
// .txscene format, plain XML, as Load reads it and Save writes it:
// <TorqueSceneData>
//   <ObjectTypes><ObjectType>Player</ObjectType> ...</ObjectTypes>            object type names to declare
//   <Materials><Material type="Full.Type.Name"> properties </Material> ...</Materials>
//   <Objects>
//     <Object type="Full.Type.Name" name="Name"> properties
//       <Component type="Full.Type.Name" name="Name"> properties </Component> ...   (name optional)
//     </Object> ...
//   </Objects>
// </TorqueSceneData>
// A property is an element named after a public property of the object, set in file order:
//   text         string, number, bool, enum (invariant culture); Vector2/3/4 and Quaternion as floats split by spaces;
//                an object type as its names joined by +
//   ref="Name"   the material, object or component of that Name: this file's materials, then its objects and
//                their components, then the registered objects
//   type="T"     a new object of type T whose child elements are its properties (nested data: terrain data, lights)
//   <Item> ...   children of an array or list, each written as a property value; <Item null="1"/> is null.
//                A list or object property without a setter is filled in place (written for components and nested data only).
//                A Transform3D is not written: a scene component writes its values once, as Position, Rotation and Scale.
// Types are found by full name in every loaded assembly. The objects are registered in file order once every
// reference is set. A relative path is taken from the program's folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Materials;

namespace RenveBex.Torque.Core.Xml
{
    public class ObjectTypeDeclaration
    {
        List<string> _objectTypes = new List<string>();

        public List<string> ObjectTypes { get { return _objectTypes; } }
    }

    public class TorqueSceneData
    {
        List<object> _objects = new List<object>();
        List<object> _sceneData = new List<object>();
        List<RenderMaterial> _materials = new List<RenderMaterial>();

        public List<object> Objects { get { return _objects; } }
        public List<object> SceneData { get { return _sceneData; } }
        public List<RenderMaterial> Materials { get { return _materials; } }
        public bool CreateLevelFolder { get; set; }

        public void Reset()
        {
            _objects.Clear();
            _sceneData.Clear();
            _materials.Clear();
        }
    }

    public class SceneLoader
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        HashSet<TorqueObject> _before;
        List<KeyValuePair<string, KeyValuePair<Type, Action<object>>>> _fixups;
        TorqueSceneData _data;

        public TorqueSceneData Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(_FullPath(path));
            _before = new HashSet<TorqueObject>(TorqueObjectDatabase.Instance.FindObjects<TorqueObject>());
            _fixups = new List<KeyValuePair<string, KeyValuePair<Type, Action<object>>>>();
            TorqueSceneData data = _data = new TorqueSceneData();
            foreach (XmlElement section in _Elements(doc.DocumentElement))
            {
                foreach (XmlElement e in _Elements(section))
                {
                    if (section.Name == "ObjectTypes")
                    {
                        ObjectTypeDeclaration decl = data.SceneData.Count > 0 ? data.SceneData[0] as ObjectTypeDeclaration : null;
                        if (decl == null)
                            data.SceneData.Insert(0, decl = new ObjectTypeDeclaration());
                        decl.ObjectTypes.Add(e.InnerText.Trim());
                        TorqueObjectDatabase.Instance.GetObjectType(e.InnerText.Trim());
                    }
                    else if (section.Name == "Materials")
                    {
                        RenderMaterial m = (RenderMaterial)_Create(e);
                        data.Materials.Add(m);
                        MaterialManager.Add(m);
                    }
                    else if (section.Name == "Objects")
                    {
                        TorqueObject obj = (TorqueObject)_Create(e);
                        obj.Name = e.HasAttribute("name") ? e.GetAttribute("name") : null;
                        data.Objects.Add(obj);
                        data.SceneData.Add(obj);
                    }
                }
            }
            foreach (var f in _fixups)
                f.Value.Value(_Find(f.Key, f.Value.Key));
            foreach (TorqueObject obj in data.Objects)
                TorqueObjectDatabase.Instance.Register(obj);
            _fixups = null;
            return data;
        }

        public void UnloadLastScene()
        {
            if (_before == null)
                return;
            foreach (TorqueObject obj in TorqueObjectDatabase.Instance.FindObjects<TorqueObject>())
                if (!_before.Contains(obj))
                    TorqueObjectDatabase.Instance.Unregister(obj);
            _before = null;
        }

        public void Save(string path, IEnumerable<TorqueObject> objects, IEnumerable materials, IEnumerable<string> objectTypes)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("TorqueSceneData"));
            XmlElement types = _Add(root, "ObjectTypes");
            foreach (string t in objectTypes)
                _Add(types, "ObjectType").InnerText = t;
            XmlElement mats = _Add(root, "Materials");
            List<string> names = new List<string>();
            foreach (object m in materials)
            {
                if (!(m is RenderMaterial))
                    continue;
                _WriteObject(_Add(mats, "Material"), m, true, null, 0);
                names.Add(((RenderMaterial)m).Name);
            }
            XmlElement objs = _Add(root, "Objects");
            foreach (TorqueObject obj in objects)
            {
                XmlElement e = _Add(objs, "Object");
                _WriteObject(e, obj, true, names, 0);
                for (int i = 0; i < obj.Components.GetNumComponents(); i++)
                    _WriteObject(_Add(e, "Component"), obj.Components.GetComponentByIndex(i), true, names, 0);
            }
            doc.Save(_FullPath(path));
        }

        static string _FullPath(string path)
        {
            if (Path.DirectorySeparatorChar == '/')
                path = path.Replace('\\', '/');
            return Path.IsPathRooted(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
        }

        static IEnumerable<XmlElement> _Elements(XmlNode node)
        {
            foreach (XmlNode n in node.ChildNodes)
                if (n is XmlElement)
                    yield return (XmlElement)n;
        }

        static XmlElement _Add(XmlElement parent, string name)
        {
            return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
        }

        static Type _FindType(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name);
                if (t != null)
                    return t;
            }
            throw new TypeLoadException("SceneLoader: unknown type " + name);
        }

        static PropertyInfo _Property(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                PropertyInfo p = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null)
                    return p;
            }
            return null;
        }

        static bool _IsSimple(Type t)
        {
            return t == typeof(string) || t.IsPrimitive || t.IsEnum || t == typeof(decimal) || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Quaternion) || t == typeof(TorqueObjectType);
        }

        static bool _IsRef(object value)
        {
            return value is TorqueObject || value is TorqueComponent;
        }

        static Type _ItemType(Type t)
        {
            if (t.IsArray)
                return t.GetElementType();
            return t.IsGenericType ? t.GetGenericArguments()[0] : typeof(object);
        }

        // Reading

        object _Create(XmlElement e)
        {
            object obj = Activator.CreateInstance(_FindType(e.GetAttribute("type")));
            _ReadProperties(e, obj);
            return obj;
        }

        void _ReadProperties(XmlElement e, object target)
        {
            foreach (XmlElement child in _Elements(e))
            {
                if (child.Name == "Component" && target is TorqueObject)
                {
                    TorqueComponent c = (TorqueComponent)_Create(child);
                    if (child.HasAttribute("name"))
                        c.Name = child.GetAttribute("name");
                    ((TorqueObject)target).Components.AddComponent(c);
                    continue;
                }
                PropertyInfo p = _Property(target.GetType(), child.Name);
                if (p == null || !p.CanRead || p.GetIndexParameters().Length > 0)
                    continue;
                try
                {
                    Action<object> set = null;
                    if (p.GetSetMethod() != null)
                        set = v => p.SetValue(target, v, null);
                    _ReadValue(child, p.PropertyType, set, p.GetValue(target, null));
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("SceneLoader: " + child.Name + ": " + ex.Message);
                }
            }
        }

        void _ReadValue(XmlElement e, Type type, Action<object> set, object existing)
        {
            if (e.GetAttribute("null") == "1")
            {
                if (set != null)
                    set(null);
            }
            else if (e.HasAttribute("ref"))
            {
                if (set != null)
                    _fixups.Add(new KeyValuePair<string, KeyValuePair<Type, Action<object>>>(e.GetAttribute("ref"), new KeyValuePair<Type, Action<object>>(type, set)));
            }
            else if (e.HasAttribute("type"))
            {
                if (set != null)
                    set(_Create(e));
            }
            else if (type.IsArray)
            {
                List<XmlElement> items = new List<XmlElement>(_Elements(e));
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    int index = i;
                    _ReadValue(items[i], type.GetElementType(), v => array.SetValue(v, index), null);
                }
                if (set != null)
                    set(array);
            }
            else if (typeof(IList).IsAssignableFrom(type))
            {
                IList list = existing as IList;
                if (list == null)
                    list = (IList)Activator.CreateInstance(type);
                else
                    list.Clear();
                foreach (XmlElement item in _Elements(e))
                    _ReadValue(item, _ItemType(type), v => list.Add(v), null);
                if (set != null && existing == null)
                    set(list);
            }
            else if (_IsSimple(type))
            {
                if (set != null)
                    set(_Parse(e.InnerText, type));
            }
            else if (existing != null)
                _ReadProperties(e, existing);
        }

        static object _Parse(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            if (type.IsEnum)
                return Enum.Parse(type, text.Trim());
            if (type == typeof(TorqueObjectType))
            {
                TorqueObjectType t = TorqueObjectType.NoObjects;
                foreach (string name in text.Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries))
                    t += TorqueObjectDatabase.Instance.GetObjectType(name.Trim());
                return t;
            }
            string[] parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            float[] f = new float[parts.Length];
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Quaternion))
                for (int i = 0; i < parts.Length; i++)
                    f[i] = float.Parse(parts[i], Inv);
            if (type == typeof(Vector2))
                return new Vector2(f[0], f[1]);
            if (type == typeof(Vector3))
                return new Vector3(f[0], f[1], f[2]);
            if (type == typeof(Vector4))
                return new Vector4(f[0], f[1], f[2], f[3]);
            if (type == typeof(Quaternion))
                return new Quaternion(f[0], f[1], f[2], f[3]);
            return Convert.ChangeType(text.Trim(), type, Inv);
        }

        object _Find(string name, Type type)
        {
            foreach (RenderMaterial m in _data.Materials)
                if (m.Name == name && type.IsInstanceOfType(m))
                    return m;
            List<TorqueObject> objects = new List<TorqueObject>();
            foreach (object o in _data.Objects)
                objects.Add((TorqueObject)o);
            objects.AddRange(TorqueObjectDatabase.Instance.FindObjects<TorqueObject>());
            foreach (TorqueObject o in objects)
            {
                if (o.Name == name && type.IsInstanceOfType(o))
                    return o;
                for (int i = 0; i < o.Components.GetNumComponents(); i++)
                {
                    TorqueComponent c = o.Components.GetComponentByIndex(i);
                    if (c.Name == name && type.IsInstanceOfType(c))
                        return c;
                }
            }
            return null;
        }

        // Writing

        static void _WriteObject(XmlElement e, object obj, bool typed, List<string> materials, int depth)
        {
            if (typed)
                e.SetAttribute("type", obj.GetType().FullName);
            string name = obj is TorqueObject ? ((TorqueObject)obj).Name : obj is TorqueComponent ? ((TorqueComponent)obj).Name : null;
            if (name != null)
                e.SetAttribute("name", name);
            foreach (PropertyInfo p in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || p.GetGetMethod() == null || p.GetIndexParameters().Length > 0 || p.Name == "MarkForDelete" || p.PropertyType == typeof(RenveBex.Torque.T3D.Transform3D) || (name != null && p.Name == "Name") || (obj is TorqueObject && p.Name == "Name"))
                    continue;
                bool canSet = p.GetSetMethod() != null;
                if (!canSet && obj is TorqueObject)
                    continue;
                try
                {
                    _WriteValue(e, p.Name, p.PropertyType, p.GetValue(obj, null), canSet, materials, depth);
                }
                catch (Exception)
                {
                }
            }
        }

        static void _WriteValue(XmlElement parent, string name, Type type, object value, bool canSet, List<string> materials, int depth)
        {
            if (value == null)
            {
                if (name == "Item")
                    _Add(parent, name).SetAttribute("null", "1");
                return;
            }
            Type t = value.GetType();
            string refName = _IsRef(value) ? (value is TorqueObject ? ((TorqueObject)value).Name : ((TorqueComponent)value).Name)
                : value is RenderMaterial && materials != null && ((RenderMaterial)value).Name != null && materials.Contains(((RenderMaterial)value).Name) ? ((RenderMaterial)value).Name : null;
            if (refName != null || _IsRef(value))
            {
                if (refName != null && canSet)
                    _Add(parent, name).SetAttribute("ref", refName);
                return;
            }
            if (_IsSimple(t))
            {
                if (canSet && !(value is TorqueObjectType && ((TorqueObjectType)value).Name == null))
                    _Add(parent, name).InnerText = _Format(value);
                return;
            }
            if (t.IsValueType || depth > 6 || (t.IsArray && !canSet))
                return;
            XmlElement e = _Add(parent, name);
            if (value is IList)
            {
                foreach (object item in (IList)value)
                    _WriteValue(e, "Item", _ItemType(t), item, true, materials, depth + 1);
                if (!canSet && !e.HasChildNodes)
                    parent.RemoveChild(e);
                return;
            }
            if (t.GetConstructor(Type.EmptyTypes) == null && canSet)
            {
                parent.RemoveChild(e);
                return;
            }
            _WriteObject(e, value, canSet, materials, depth + 1);
            if (!canSet && !e.HasChildNodes)
                parent.RemoveChild(e);
        }

        static string _Format(object value)
        {
            if (value is Vector2)
            {
                Vector2 v = (Vector2)value;
                return _Floats(v.X, v.Y);
            }
            if (value is Vector3)
            {
                Vector3 v = (Vector3)value;
                return _Floats(v.X, v.Y, v.Z);
            }
            if (value is Vector4)
            {
                Vector4 v = (Vector4)value;
                return _Floats(v.X, v.Y, v.Z, v.W);
            }
            if (value is Quaternion)
            {
                Quaternion q = (Quaternion)value;
                return _Floats(q.X, q.Y, q.Z, q.W);
            }
            return value is IFormattable ? ((IFormattable)value).ToString(value is float ? "R" : value is double ? "R" : null, Inv) : value.ToString();
        }

        static string _Floats(params float[] f)
        {
            string[] s = new string[f.Length];
            for (int i = 0; i < f.Length; i++)
                s[i] = f[i].ToString("R", Inv);
            return string.Join(" ", s);
        }
    }
}
