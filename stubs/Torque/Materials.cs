// Stand-in for the engine's materials: plain material objects and the material list.
using System;
using System.Collections.Generic;

namespace RenveBex.Torque.Materials
{
    public class RenderMaterial : IDisposable
    {
        public string Name { get; set; }
        public bool IsDisposed { get; private set; }

        public virtual void Dispose()
        {
            IsDisposed = true;
        }
    }

    public class SimpleMaterial : RenderMaterial
    {
        public string TextureFilename { get; set; }
        public bool IsTranslucent { get; set; }
        public bool IsColorBlended { get; set; }
    }

    public class DetailMaterial : RenderMaterial
    {
        public string TextureFilename { get; set; }
        public float DetailTextureRepeat { get; set; }
    }

    public class GenericMaterial : RenderMaterial
    {
    }

    public class LightingMaterial : RenderMaterial
    {
        public string TextureFilename { get; set; }
    }

    public static class MaterialManager
    {
        static List<RenderMaterial> _materials = new List<RenderMaterial>();

        public static List<RenderMaterial> Materials { get { return _materials; } }

        public static void Add(RenderMaterial material)
        {
            if (!_materials.Contains(material))
                _materials.Add(material);
        }

        public static void Remove(RenderMaterial material)
        {
            _materials.Remove(material);
        }
    }
}
