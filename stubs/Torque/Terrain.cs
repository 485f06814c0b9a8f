// Stand-in for the engine's terrain object and clip-map material types: XTerrain drives its TerrainData; the clip map only keeps its values.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.Core;
using RenveBex.Torque.Materials;
using RenveBex.Torque.Materials.ClipMap;

namespace RenveBex.Torque.T3D
{
    public class XTerrain : TorqueObject
    {
        public XTerrain()
        {
            HorizontalScale = 1.0f;
            VerticalScale = 1.0f;
            LODLevels = 4;
            Visible = true;
            ObjectType = TorqueObjectDatabase.Instance.GetObjectType("Terrain");
        }

        public float HorizontalScale { get; set; }
        public float VerticalScale { get; set; }
        public float LevelZeroError { get; set; }
        public float ViewError { get; set; }
        public float LODError { get; set; }
        public int LODLevels { get; set; }
        public bool Repeat { get; set; }
        public bool Visible { get; set; }
        public Vector3 Position { get; set; }
        public TerrainData Data { get; set; }
        public RenderMaterial Material { get; private set; }

        public Vector3 Scale
        {
            get { return new Vector3(HorizontalScale, HorizontalScale, VerticalScale); }
        }

        public override bool OnRegister()
        {
            if (!base.OnRegister())
                return false;
            if (Data != null && Data.Load())
            {
                Data.Initialize(this, LODError, LevelZeroError);
                Material = Data.CreateMaterial();
            }
            return true;
        }

        public override void OnUnregister()
        {
            if (Data != null)
                Data.DestroyMaterial(Material);
            Material = null;
            base.OnUnregister();
        }
    }
}

namespace RenveBex.Torque.Materials.ClipMap
{
    public interface IClipMapImageCache
    {
    }

    public class ClipMapEffect : RenderMaterial
    {
        public bool IsLightingEnabled { get; set; }
        public ClipMap BaseClipMap { get; set; }
    }

    public class ClipMap
    {
        public ClipMap()
        {
            ClipMapSize = 512;
        }

        public int ClipMapSize { get; private set; }
        public int TextureSize { get; private set; }
        public IClipMapImageCache ImageCache { get; private set; }

        public void Initialize(IClipMapImageCache imageCache, int textureSize, int clipMapSize)
        {
            ImageCache = imageCache;
            TextureSize = textureSize;
            ClipMapSize = clipMapSize;
        }
    }

    public class ClipMapBlenderImageCache : IClipMapImageCache
    {
        public const int MaxBlendedTextures = 4;

        public string[] BaseTextureNames { get; set; }
        public Vector2 OpacityMapOffset { get; set; }
        public float TextureScale { get; set; }
        public int BaseTexScaleFactor { get; set; }
        public Resource<Texture> OpacityMap { get; set; }
        public Resource<Texture> LightMap { get; set; }
    }

    public class ClipMapUniqueImageCache : IClipMapImageCache
    {
        public string SourceTextureFilename { get; set; }
    }

    public class ClipMapDebugImageCache : IClipMapImageCache
    {
    }
}
