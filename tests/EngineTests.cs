/*
 * Tests the engine pieces the editor builds: the sky box's render instances, terrain grids and
 * their LOD activation levels and heights, and the clip-map materials that terrain data creates.
 * Make creates an object through the editor and returns it from the object database. Grid instead
 * builds terrain data straight from a small .raw file it writes. SkyFaces, Levels and Clip pull
 * out render instances, activation levels and the clip map for the assertions. Members of Editor
 * are used unqualified through the static import.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RenveBex.Torque.Core;
using RenveBex.Torque.Materials;
using RenveBex.Torque.Materials.ClipMap;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.T3D;
using Xunit;
using static Tests.Editor;

namespace Tests
{
    [Collection("Editor")]
    public class EngineTests
    {
        // Creates through the editor, answering Yes to replace the old one.
        private static T Make<T>(Action create) where T : TorqueObject
        {
            // If an object of the type already exists, a Yes is queued first to confirm the
            // replacement.
            if (Do(() => TorqueObjectDatabase.Instance.FindObject<T>() != null))
                Answer(DialogResult.Yes);
            return Do(() => { create(); return TorqueObjectDatabase.Instance.FindObject<T>(); });
        }

        private static RenderInstance[] SkyFaces(Sky sky, bool bottom)
        {
            sky.RenderBottom = bottom;
            // Three frames are run so the render manager's instances reflect the changed bottom
            // flag.
            Frames(3);
            return Do(() => SceneRenderer.RenderManager.Instances.Where(i => i.Type == RenderInstance.RenderInstanceType.Sky).ToArray());
        }

        [Fact]
        public void SkyRendersEachFaceOfTheBoxItBuildsOnce()
        {
            Sky sky = Make<Sky>(() => Game.CreateSky(Folder, "dusk"));
            RenderInstance[] f = SkyFaces(sky, true), five = SkyFaces(sky, false);
            Do(() => sky.MarkForDelete = true);
            // Each face owns four indices of the shared 24-index buffer, so the six faces start at
            // 0, 4, 8, 12, 16 and 20.
            Assert.Equal(new[] { 0, 4, 8, 12, 16, 20 }, f.Select(i => i.StartIndex));
            Assert.Equal(5, five.Length);
            Assert.Equal(sky.Sides, f.Select(i => ((SimpleMaterial)i.Material).TextureFilename));
            // Every face, with or without the bottom face, shares one vertex buffer of 24
            // vertices, draws 2 triangles and is placed at the camera.
            Assert.All(f.Concat(five), i => Assert.Equal(new object[] { f[0].VertexBuffer, 24, 2, Game.Camera.Transform.Translation }, new object[] { i.VertexBuffer, i.VertexCount, i.PrimitiveCount, i.ObjectTransform.Translation }));
            short[] index = new short[24];
            f[0].IndexBuffer.GetData(index);
            // Index n is the face base n/4*4 plus 0, 1, 3 or 2. For example, n = 6 gives 4 + 3 =
            // 7, so the second face reads 4 5 7 6.
            Assert.Equal(Enumerable.Range(0, 24).Select(n => (short)(n / 4 * 4 + new[] { 0, 1, 3, 2 }[n % 4])), index);
        }

        [Theory]
        [InlineData("ter")]
        [InlineData("raw")]
        [InlineData("generated")]
        public void TerrainLoadsItsGridAndPicksItsClipMap(string kind)
        {
            XTerrain t = Make<XTerrain>(kind == "ter" ? () => Game.CreateTGETerrain(Folder, new DetailMaterial())
                : kind == "raw" ? (Action)(() => Game.CreateAtlasTerrain(Folder)) : () => Game.CreateProceduralTerrain(Folder));
            TerrainData d = t.Data;
            // The grid is 65 wide, LOD 0 gives the stored height at (10, 20), and the corner (64,
            // 0) activates at the terrain's LOD level count.
            Assert.Equal(new object[] { 65, d.GetHeight(10, 20), t.LODLevels }, new object[] { d.GridSize, d.GetHeightAtLOD(0, 10, 20), d.GetActivationLevel(64, 0) });
            if (kind == "ter")
            {
                // A version byte, then 64 x 64 heights wrapped to 65.
                byte[] b = File.ReadAllBytes(Folder + "/data/terrains/terrain.ter");
                // at = 1 + 2 * (5 * 64 + 3) = 647: it skips the version byte, then takes the two
                // bytes of row 5, column 3.
                int at = 1 + 2 * (5 * 64 + 3);
                // The two bytes are combined low byte first. Column 64 of row 5 repeats column 0.
                Assert.Equal(new float[] { b[at] | b[at + 1] << 8, d.GetHeight(0, 5) }, new[] { d.GetHeight(3, 5), d.GetHeight(64, 5) });
            }
            // The cache is read before the terrain is deleted.
            IClipMapImageCache cache = Clip(t.Material).ImageCache;
            Do(() => t.MarkForDelete = true);
            if (kind == "ter")
                Assert.IsType<ClipMapDebugImageCache>(cache);
            else
                Assert.Equal(Path.Combine(Folder + "\\data\\terrains", kind == "raw" ? "terrainTX.jpg" : "Desert01.png"), ((ClipMapUniqueImageCache)cache).SourceTextureFilename);
        }

        // A flat 9 x 9 .raw grid but for the (x, y, height) points; errors 0.5, 0.1; one LOD level.
        private static TerrainData Grid(params int[] p)
        {
            // 162 bytes hold 9 x 9 heights of two bytes each.
            byte[] b = new byte[162];
            for (int i = 0; i < p.Length; i += 3)
                b[2 * (p[i + 1] * 9 + p[i])] = (byte)p[i + 2];
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, b);
            RAWTerrainData d = new RAWTerrainData { TerrainFilename = file };
            Assert.True(d.Load());
            d.Initialize(new XTerrain { LODLevels = 1, Data = d }, 0.5f, 0.1f);
            return d;
        }

        private static string Levels(TerrainData d, params int[] xy)
        {
            return string.Join(" ", Enumerable.Range(0, xy.Length / 2).Select(i => d.GetActivationLevel(xy[2 * i], xy[2 * i + 1])));
        }

        [Fact]
        public void ActivationPropagatesAndHeightAtLodSplitsEitherRootTriangle()
        {
            // 12 is 24 errors: level round(log2 24) = 5, raised onto the cells around it (the second
            // pass reaches (2, 2) through (4, 2)); corners get the LOD levels; flat points stay -1.
            TerrainData d = Grid(5, 1, 12);
            // These points are (5, 1) itself, followed by cells reached in the first and second
            // passes.
            Assert.Equal("5 5 5 5 5 5 5 5 5", Levels(d, 5, 1, 6, 0, 4, 2, 6, 2, 2, 2, 8, 4, 4, 0, 0, 4, 4, 4));
            Assert.Equal("1 1 0 -1 -1 -1 -1", Levels(d, 0, 0, 8, 8, 4, 8, 2, 0, 8, 2, 6, 6, 3, 1));

            // Only (0, 8) raised: the upper triangle (y > x) slopes; (4, 4), stored as 5, splits at
            // level 5, not 6.
            d = Grid(0, 8, 16);
            // The first three values are the height at (1, 3) at levels 0, 5 and 6; next comes (3,
            // 1) in the flat lower triangle at level 6, then the raised corner itself.
            Assert.Equal(new float[] { 0, 0, 4, 0, 16 }, new[] { d.GetHeightAtLOD(0, 1, 3), d.GetHeightAtLOD(5, 1, 3), d.GetHeightAtLOD(6, 1, 3), d.GetHeightAtLOD(6, 3, 1), d.GetHeightAtLOD(6, 0, 8) });
        }

        private static ClipMap Clip(RenderMaterial m)
        {
            // The material must be registered with the material manager before it is cast to reach
            // its clip map.
            Assert.Contains(m, MaterialManager.Materials);
            return ((ClipMapEffect)m).BaseClipMap;
        }

        [Fact]
        public void CreateMaterialBlendsOrTakesUniqueOrDebugImages()
        {
            string dir = Folder + "/data/terrains";
            Do(() =>
            {
                TerrainData d = Grid();
                // The folder of each file name is replaced by dir, so "x/Desert01.png" resolves to
                // dir/Desert01.png.
                d.TexturePathSubstitution = dir;
                d.UniqueTextureFilename = "x/Desert01.png";
                d.BlenderBaseTextureFilenames = new[] { "x/SandDetail01.png", "" };
                // With blend textures but no opacity map or light map, no material is created.
                Assert.Null(d.CreateMaterial());
                d.BlenderOpacityMapFilename = d.LightMapFilename = "x/lightmap.png";
                ClipMap clip = Clip(d.CreateMaterial());
                ClipMapBlenderImageCache blend = (ClipMapBlenderImageCache)clip.ImageCache;
                // An empty base texture name becomes null.
                Assert.Equal(new[] { dir + "/SandDetail01.png", null }, blend.BaseTextureNames);
                Assert.False(blend.OpacityMap.IsNull || blend.LightMap.IsNull);
                Assert.Equal(new[] { 128, 32 * 512, 512 }, new[] { blend.BaseTexScaleFactor, clip.TextureSize, clip.ClipMapSize });
                Assert.Equal(new Microsoft.Xna.Framework.Vector2(0.5f / 8), blend.OpacityMapOffset);
                // With no blend textures, the unique texture is used instead.
                d.BlenderBaseTextureFilenames = new string[0];
                clip = Clip(d.CreateMaterial());
                Assert.Equal(new object[] { dir + "/Desert01.png", 4, 128 }, new object[] { ((ClipMapUniqueImageCache)clip.ImageCache).SourceTextureFilename, clip.TextureSize, clip.ClipMapSize });
                d.UseDebugImageCache = true;
                clip = Clip(d.CreateMaterial());
                Assert.Equal(new object[] { typeof(ClipMapDebugImageCache), 65536 }, new object[] { clip.ImageCache.GetType(), clip.TextureSize });
            });
        }
    }
}
