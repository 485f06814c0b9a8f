/*
 * Holds a square height grid and the per-vertex activation levels that drive terrain level of
 * detail, plus the texture settings used to build the terrain's clip-map material. A subclass's
 * Load must call _Init to size the grid to a power of two plus one and fill _heightMap. Initialize
 * then walks a right-triangle bintree rooted in the two halves of the square, split along the x =
 * y diagonal. It raises each hypotenuse midpoint's level by how far its height departs from linear
 * interpolation, forces quadtree corners active, and propagates levels between neighbouring
 * vertices. GetHeightAtLOD walks the same bintree to return the height a given level would show.
 * CreateMaterial builds a ClipMapEffect from a blended, unique or debug image cache and registers
 * it with MaterialManager; DestroyMaterial undoes that.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

using RenveBex.Torque.Core;
using RenveBex.Torque.T3D;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.XNA;
using RenveBex.Torque.Util;
using RenveBex.Torque.Materials;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.Materials.ClipMap;

using RenveBex.Torque.RenderManager;


namespace RenveBex.Torque.T3D
{
    public abstract class TerrainData
    {
        #region Initialization

        /// <summary>
        /// Stays -1 until _Init sets the real size.
        /// </summary>
        protected int _gridSize = -1;

        /// <summary>
        /// Supplies the vertical scale used in error measurement and the LOD level count used for
        /// corner activation; set by Initialize.
        /// </summary>
        XTerrain _terrain;
        protected string _terrainFilename;
        /// <summary>
        /// Indexed [x, y], with GridSize entries on each side.
        /// </summary>
        protected float[,] _heightMap;
        protected float _minHeight;
        protected float _maxHeight;
        protected float _meanHeight;

        /// <summary>
        /// When non-empty, the path getters and the BlenderBaseTextureFilenames setter keep only a
        /// file's name and put it in this directory.
        /// </summary>
        protected string _texturePathSubstitution;

        protected string[] _blenderBaseTextureFilenames;
        /// <summary>
        /// Used as the blender texture scale, and multiplied by 512 for the blended clip map in
        /// CreateMaterial.
        /// </summary>
        protected int _blenderBaseTextureRepeat = 32;
        protected string _uniqueTextureFilename;
        protected bool _isLightingEnabled;
        protected string _lightMapFilename;
        protected Texture2D _lightMap;
        protected string _blenderOpacityMapFilename;
        protected Texture2D _blenderOpacityMap;
        protected RenderMaterial _detailMaterial;
        protected float _maxDetailDistance = 50f;

        /// <summary>
        /// Screen-independent height errors: _error sets the scale for graded levels, and
        /// _levelZeroError is the lower bound for level 1.
        /// </summary>
        float _error;
        float _levelZeroError;
        /// <summary>
        /// Stored one above the public level: 0 means never activated, and GetActivationLevel then
        /// reports -1. Values are only ever raised, through _Activate.
        /// </summary>
        byte[,] _activationLevels;
        bool _checkPropagation;
        bool _useDebugImageCache;

        public string TerrainFilename
        {
            get { return (_terrainFilename); }
            set { _terrainFilename = value; }
        }

        public string TexturePathSubstitution
        {
            get { return _texturePathSubstitution; }
            set { _texturePathSubstitution = value; }
        }

        public string LightMapFilename
        {
            get
            {
                // The substitution keeps the name and extension and replaces the directory. For
                // example, "maps/level1/light.png" with substitution "textures" becomes
                // "textures/light.png", joined with the platform separator.
                string filePath = _lightMapFilename;
                if (!String.IsNullOrEmpty(_texturePathSubstitution) && !String.IsNullOrEmpty(_lightMapFilename))
                {
                    FileInfo file = new FileInfo(_lightMapFilename);
                    filePath = Path.Combine(_texturePathSubstitution, file.Name);
                }
                return filePath;
            }

            set { _lightMapFilename = value; }
        }

        public bool IsLightingEnabled
        {
            get { return _isLightingEnabled; }
            set { _isLightingEnabled = value; }
        }

        public string BlenderOpacityMapFilename
        {
            get
            {
                string filePath = _blenderOpacityMapFilename;
                if (!String.IsNullOrEmpty(_texturePathSubstitution) && !String.IsNullOrEmpty(_blenderOpacityMapFilename))
                {
                    FileInfo file = new FileInfo(_blenderOpacityMapFilename);
                    filePath = Path.Combine(_texturePathSubstitution, file.Name);
                }
                return filePath;
            }

            set { _blenderOpacityMapFilename = value; }
        }

        public string[] BlenderBaseTextureFilenames
        {
            get { return (_blenderBaseTextureFilenames); }

            // The substitution is applied at assignment time, so it must be set first; changing it
            // later does not rewrite stored names. Null or empty entries stay null in the new
            // array.
            set
            {
                Assert.Fatal(value.Length <= ClipMapBlenderImageCache.MaxBlendedTextures, 
                    "TerrainData._SetTextureFilenames - Too many textures! Max allowed is " + ClipMapBlenderImageCache.MaxBlendedTextures + ".");
                if (String.IsNullOrEmpty(_texturePathSubstitution))
                {
                    _blenderBaseTextureFilenames = value;
                }
                else
                {
                    _blenderBaseTextureFilenames = new string[value.Length];
                    for (int i = 0; i < value.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(value[i]))
                        {
                            FileInfo file = new FileInfo(value[i]);
                            _blenderBaseTextureFilenames[i] = Path.Combine(_texturePathSubstitution, file.Name);
                        }
                    }
                }
            }
        }
        public int BlenderBaseTextureRepeat
        {
            get { return (_blenderBaseTextureRepeat); }
            set { _blenderBaseTextureRepeat = value; }
        }
        public string UniqueTextureFilename
        {
            get
            {
                string filePath = _uniqueTextureFilename;
                if (!String.IsNullOrEmpty(_texturePathSubstitution) && !String.IsNullOrEmpty(_uniqueTextureFilename))
                {
                    FileInfo file = new FileInfo(_uniqueTextureFilename);
                    filePath = Path.Combine(_texturePathSubstitution, file.Name);
                }
                return filePath;
            }

            set
            {
                _uniqueTextureFilename = value;

            }
        }
        public RenderMaterial DetailMaterial
        {
            get { return _detailMaterial; }
            set { _detailMaterial = value; }
        }

        public float MaxDetailDistance
        {
            get { return _maxDetailDistance; }
            set { _maxDetailDistance = value; }
        }

        /// <summary>
        /// Read-only here; only _Init sets it.
        /// </summary>
        public int GridSize
        {
            get { return _gridSize; }
        }

        public bool CheckPropagation
        {
            get { return _checkPropagation; }
            set { _checkPropagation = value; }
        }

        public bool UseDebugImageCache
        {
            get { return _useDebugImageCache; }
            set { _useDebugImageCache = value; }
        }

        public abstract bool Load();

        /// <summary>
        /// Call after Load. error sets the height difference per activation level, and
        /// levelZeroError is the smallest difference that still activates a vertex at level 1.
        /// </summary>
        public bool Initialize(XTerrain terrain, float error, float levelZeroError)
        {
            _terrain = terrain;
            // A power of two plus one makes (size - 1) & (size - 2) zero. For 257 that is 256 &
            // 255 = 0; for 256 it is 255 & 254 = 254, which fails.
            Assert.Fatal((_gridSize - 1 & _gridSize - 2) == 0, "TerrainData.Initialize - Grid size must be a power of two plus 1!");
            Assert.Fatal(_heightMap != null, "TerrainData.Initialize - Height map data was not set! Load must call _Init!");
            Assert.Fatal(_activationLevels != null,
                         "TerrainData.Initialize - Activation level data was not set! Load must call _Init!");

            _error = error;
            _levelZeroError = levelZeroError;

            // The two root triangles share the diagonal from (0, 0) to (size - 1, size - 1) as
            // their hypotenuse, with apexes at the other two corners. GetHeightAtLOD picks between
            // them by the same split.
            _Update(0, _gridSize - 1, _gridSize - 1, _gridSize - 1, 0, 0);
            _Update(_gridSize - 1, 0, 0, 0, _gridSize - 1, _gridSize - 1);

            // Forces quadtree corners active before propagation, so the propagation passes start
            // from them.
            _ActivateCorners(0, 0, _gridSize - 1, _terrain.LODLevels);

            // For a grid of 257, the truncated log2 is 8, so targets 0 to 7 are processed from the
            // centre (128, 128) at level 7, whose half-size of 128 spans the whole grid.
            int lowLODlevels = (int)TorqueUtil.GetLog2(_gridSize);
            for (int level = 0; level < lowLODlevels; ++level)
            {
                // The second identical call re-reads levels that the first call raised, including
                // those of cells it had already visited.
                _PropagateActivationLevel(_gridSize >> 1, _gridSize >> 1, lowLODlevels - 1, level);
                _PropagateActivationLevel(_gridSize >> 1, _gridSize >> 1, lowLODlevels - 1, level);
            }

            if (_checkPropagation)
            {
                // An optional walk over the same quadtree that reads the stored levels again; its
                // result is not used here.
                _CheckPropagation(_gridSize >> 1, _gridSize >> 1, lowLODlevels - 1);
            }

            return (true);
        }

        public virtual RenderMaterial CreateMaterial()
        {
            //Create the material.
            ClipMapEffect clipMapMaterial = new ClipMapEffect();
            clipMapMaterial.IsLightingEnabled = _isLightingEnabled;
            bool createdMaterial = false;

            // Blended textures take precedence over a unique texture. If base textures exist but
            // there is neither an opacity texture nor an opacity filename, no branch builds a
            // material and the method returns null.
            if (!UseDebugImageCache && _blenderBaseTextureFilenames != null && _blenderBaseTextureFilenames.Length > 0)
            {
                if (_blenderOpacityMap != null || !String.IsNullOrEmpty(_blenderOpacityMapFilename))
                {
                    //Create the blender image cache.
                    ClipMapBlenderImageCache imageCache = new ClipMapBlenderImageCache();
                    imageCache.BaseTextureNames = _blenderBaseTextureFilenames;
                    // Offset as a fraction of the grid span, half a texel on each axis, e.g. with a
                    // grid of 257 that is 0.5/256.
                    imageCache.OpacityMapOffset = new Vector2(0.5f / (float)(_gridSize - 1), 0.5f / (float)(_gridSize - 1));
                    imageCache.TextureScale = _blenderBaseTextureRepeat;

                    // An opacity texture already in memory is preferred over loading
                    // BlenderOpacityMapFilename; the light map follows the same order and is
                    // optional.
                    if (_blenderOpacityMap != null)
                    {
                        imageCache.OpacityMap =
                           ResourceManager.Instance.CreateResource<Texture>(_blenderOpacityMap);
                    }
                    else
                    {
                        imageCache.OpacityMap = ResourceManager.Instance.LoadTexture(BlenderOpacityMapFilename);
                    }

                    if (_lightMap != null)
                    {
                        imageCache.LightMap =
                           ResourceManager.Instance.CreateResource<Texture>(_lightMap);
                    }
                    else if (!String.IsNullOrEmpty(_lightMapFilename))
                    {
                        imageCache.LightMap = ResourceManager.Instance.LoadTexture(LightMapFilename);
                    }

                    //Find the first valid texture and calculate the base texture scale factor.
                    int textureSize = 256;
                    foreach (string filename in _blenderBaseTextureFilenames)
                    {
                        if (!String.IsNullOrEmpty(filename))
                        {
                            Resource<Texture> baseTexture = ResourceManager.Instance.LoadTexture(filename);
                            textureSize = (baseTexture.Instance as Texture2D).Width;
                            break;
                        }
                    }

                    ClipMap clipMap = new ClipMap();
                    imageCache.BaseTexScaleFactor = clipMap.ClipMapSize / textureSize;

                    // The blended clip map size grows with the repeat count: 512 * 32 = 16384 with
                    // the default repeat.
                    clipMap.Initialize(imageCache, 512 * _blenderBaseTextureRepeat, 512);
                    clipMapMaterial.BaseClipMap = clipMap;


                    MaterialManager.Add(clipMapMaterial);

                    // Both checks run after the clip map was initialized with these values.
                    Assert.Fatal(!imageCache.OpacityMap.IsNull,
                        "TerrainData.CreateMaterial - Opacity map not set for blender image cache.");
                    Assert.Fatal(_blenderBaseTextureRepeat > 0f,
                        "TerrainData.CreateMaterial - Invalid texture scale for blender image cache.");
                    createdMaterial = true;
                }
            }
            else if (!UseDebugImageCache && !String.IsNullOrEmpty(_uniqueTextureFilename))
            {
                //Create our unique image cache.
                ClipMapUniqueImageCache imageCache = new ClipMapUniqueImageCache();
                // Loads through the substituted path, and uses the texture's width as the clip map
                // size argument.
                imageCache.SourceTextureFilename = UniqueTextureFilename;
                Resource<Texture> texture = ResourceManager.Instance.LoadTexture(UniqueTextureFilename);
                Assert.Fatal(!texture.IsNull, "TerrainData.CreateMaterial - Invalid unique texture file specified.");
                int textureSize = (texture.Instance as Texture2D).Width;

                //Create the clip map.
                ClipMap clipMap = new ClipMap();
                clipMap.Initialize(imageCache, textureSize, 128);
                clipMapMaterial.BaseClipMap = clipMap;


                MaterialManager.Add(clipMapMaterial);
                createdMaterial = true;
            }
            else
            {

                //Create our debug image cache.
                ClipMap clipMap = new ClipMap();
                // Reached when UseDebugImageCache is set, or when neither base textures nor a
                // unique texture filename are configured.
                clipMap.Initialize(new ClipMapDebugImageCache(), 65536, 512);
                clipMapMaterial.BaseClipMap = clipMap;


                MaterialManager.Add(clipMapMaterial);
                createdMaterial = true;
            }

            // Each returned material is registered with MaterialManager; the caller should release
            // it through DestroyMaterial.
            return (createdMaterial) ? clipMapMaterial : null;
        }

        /// <summary>
        /// Null is ignored. Otherwise the material is unregistered first, then disposed.
        /// </summary>
        public virtual void DestroyMaterial(RenderMaterial material)
        {
            if (material == null)
                return;

            MaterialManager.Remove(material);
            material.Dispose();
        }

        #endregion

        #region Height data access

        /// <summary>
        /// Bilinear sample. For x = 2.25 and y = 5.5, it blends along y at x = 2 and at x = 3 with
        /// ty = 0.5, then blends those two values with tx = 0.25. The int overload's range check
        /// also covers x0 + 1 and y0 + 1, so both coordinates must stay below GridSize - 1.
        /// </summary>
        public float GetHeight(float x, float y)
        {
            Assert.Fatal(x >= 0.0f && x < _gridSize && y >= 0 && y < _gridSize,
                         "TerrainData.GetHeight - Grid index out of range!");

            int x0 = (int)x;
            int x1 = (int)(x + 1);
            int y0 = (int)y;
            int y1 = (int)(y + 1);

            float tx = x - (float)Math.Floor(x);
            float ty = y - (float)Math.Floor(y);

            float h00 = GetHeight(x0, y0);
            float h10 = GetHeight(x1, y0);
            float h01 = GetHeight(x0, y1);
            float h11 = GetHeight(x1, y1);

            float a = h00 + (h01 - h00) * ty;
            float b = h10 + (h11 - h10) * ty;
            return a + (b - a) * tx;
        }

        public float GetHeight(int x, int y)
        {
            Assert.Fatal(x >= 0 && x < _gridSize && y >= 0 && y < _gridSize,
                         "TerrainData.GetHeight - Grid index out of range!");
            return _heightMap[x, y];
        }

        /// <summary>
        /// Points with y &gt; x fall in the root triangle with apex (0, GridSize - 1); all others,
        /// including points on the diagonal, fall in the one with apex (GridSize - 1, 0).
        /// </summary>
        public float GetHeightAtLOD(int level, int x, int y)
        {
            if (y > x)
                return _HeightQuery(level, x, y, 0, GridSize - 1,
                                    GridSize - 1, GridSize - 1, 0, 0);
            else
                return _HeightQuery(level, x, y, GridSize - 1, 0, 0, 0,
                                    GridSize - 1, GridSize - 1);
        }

        #endregion

        #region LOD selection support

        public int GetActivationLevel(int x, int y)
        {
            return _GetLevel(x, y) - 1;
        }

        /// <summary>
        /// Sizes both arrays and GridSize. A subclass's Load must call it before filling heights
        /// and before Initialize runs.
        /// </summary>
        protected void _Init(int size)
        {
            Assert.Fatal((size - 1 & size - 2) == 0,
                         "TerrainData.Initialize - Grid size must be a power of two plus 1!");
            _heightMap = new float[size, size];
            _activationLevels = new byte[size, size];
            _gridSize = size;
        }

        #endregion

        #region Terrain LOD management

        /// <summary>
        /// Returns the height that the bintree triangle (apex a, right r, left l) shows at (x, y)
        /// when only midpoints with a stored level of at least the requested level are split.
        /// </summary>
        float _HeightQuery(int level, int x, int y, int ax, int ay, int rx, int ry, int lx, int ly)
        {
            // handle the anchor vertices
            if (x == ax && y == ay || x == rx && y == ry || x == lx && y == ly)
            {
                return GetHeight(x, y);
            }

            int bx = lx - rx;
            int by = ly - ry;
            // The hypotenuse ends are adjacent, so there is no midpoint to split; the apex height
            // is returned.
            if (System.Math.Abs(bx) <= 1 && System.Math.Abs(by) <= 1)
            {
                return GetHeight(ax, ay);
            }

            int cx = rx + (bx >> 1);
            int cy = ry + (by >> 1);

            // For an isosceles right triangle, leg² = hypotenuse² / 2, so u and v run from 0 at
            // the apex to 1 at r and at l. For a = (256, 0), r = (0, 0), l = (256, 256), the point
            // (128, 0) gives u = 32768 / 65536 = 0.5 and v = 0.
            float legLengthSquared = (float)(bx * bx + by * by) * 0.5f;
            float u = (float)((x - ax) * (rx - ax) + (y - ay) * (ry - ay)) / legLengthSquared;
            float v = (float)((x - ax) * (lx - ax) + (y - ay) * (ly - ay)) / legLengthSquared;

            int cl = _GetLevel(cx, cy);
            // The comparison uses stored values, one above GetActivationLevel. A requested level
            // of 0 therefore splits at every midpoint, even never-activated ones, and returns
            // full-detail heights.
            if (cl >= level)
            {
                // u >= v puts the point on the right half, whose child is (c, a, r); this matches
                // the child order in _Update.
                if (u >= v)
                    return (_HeightQuery(level, x, y, cx, cy, ax, ay, rx, ry));
                return (_HeightQuery(level, x, y, cx, cy, lx, ly, ax, ay));
            }
            else
            {
                // The triangle is not split at this level, so the height is the plane through its
                // three corners.
                float fa = GetHeight(ax, ay);
                float sr = GetHeight(rx, ry) - fa;
                float sl = GetHeight(lx, ly) - fa;

                return fa + v * sl + u * sr;
            }
        }

        /// <summary>
        /// Recursively measures each hypotenuse midpoint of the bintree and raises its activation
        /// level by its error, stopping when the hypotenuse ends are adjacent.
        /// </summary>
        void _Update(int ax, int ay, int rx, int ry, int lx, int ly)
        {
            int dx = lx - rx;
            int dy = ly - ry;

            if (System.Math.Abs(dx) <= 1 && System.Math.Abs(dy) <= 1)
            {
                return;
            }

            int cx = rx + (dx >> 1);
            int cy = ry + (dy >> 1);

            // The error is the midpoint's vertical distance from the straight line between the
            // hypotenuse ends, in world units through Scale.Z.
            float err = System.Math.Abs((_heightMap[cx, cy] - (_heightMap[lx, ly] + _heightMap[rx, ry]) * 0.5f) * _terrain.Scale.Z);

            if (err >= _error)
            {
                // The stored level is the rounded log2 of err / _error, plus one. For example, err
                // = 4 * _error gives log2 2, so 3 is stored; err = _error stores 1.
                int level = (int)System.Math.Floor(TorqueUtil.GetLog2(err / _error) + 0.5);
                _Activate(cx, cy, level + 1);
            }
            else if (err >= _levelZeroError)
            {
                _Activate(cx, cy, 1);
            }

            // The midpoint becomes the apex of both child triangles.
            _Update(cx, cy, ax, ay, rx, ry);
            _Update(cx, cy, lx, ly, ax, ay);
        }

        byte _GetLevel(int x, int y)
        {
            return _activationLevels[x, y];
        }

        void _SetLevel(int x, int y, byte level)
        {
            _activationLevels[x, y] = level;
        }

        /// <summary>
        /// Only raises a stored level, so vertices shared by several triangles or passes keep their
        /// highest level.
        /// </summary>
        void _Activate(int x, int y, int level)
        {
            Assert.Fatal(level >= -1, "TerrainData._Activate - Level must be a positive number!");
            byte al = _GetLevel(x, y);
            if (level > al)
            {
                _SetLevel(x, y, (byte)level);
            }
        }

        void _ActivateEdges(int x, int y, int size, int level, int levels)
        {
            for (int i = x; i < x + size; ++i)
            {
                _terrain.Data._Activate(i, y, levels - level + 1);
                _terrain.Data._Activate(i, y + size, levels - level + 1);
            }

            for (int j = y; j < y + size; ++j)
            {
                _terrain.Data._Activate(x, j, levels - level + 1);
                _terrain.Data._Activate(x + size, j, levels - level + 1);
            }

            if (level < levels)
            {
                int newSize = size >> 1;
                _ActivateEdges(x, y, newSize, level + 1, levels);
                _ActivateEdges(x + newSize, y, newSize, level + 1, levels);
                _ActivateEdges(x, y + newSize, newSize, level + 1, levels);
                _ActivateEdges(x + newSize, y + newSize, newSize, level + 1, levels);
            }
        }

        /// <summary>
        /// Activates the four corners of a square with level + 1, then recurses into its quadrants
        /// one level lower, down to level 0, which stores 1. With LODLevels L on a 257 grid, the
        /// grid corners get L + 1 and the centre and edge midpoints get L.
        /// </summary>
        void _ActivateCorners(int x, int y, int size, int level)
        {
            _terrain.Data._Activate(x, y, level + 1);
            _terrain.Data._Activate(x + size, y, level + 1);
            _terrain.Data._Activate(x, y + size, level + 1);
            _terrain.Data._Activate(x + size, y + size, level + 1);

            if (level > 0)
            {
                int newSize = size >> 1;
                _ActivateCorners(x, y, newSize, level - 1);
                _ActivateCorners(x + newSize, y, newSize, level - 1);
                _ActivateCorners(x, y + newSize, newSize, level - 1);
                _ActivateCorners(x + newSize, y + newSize, newSize, level - 1);
            }
        }

        /// <summary>
        /// Descends the quadtree from the block centred at (cx, cy) with half-size 1 &lt;&lt; level
        /// until it reaches targetLevel. There, levels flow from sub-block centres to edge
        /// midpoints, and then to the block centre. Initialize runs targets from 0 upward, so small
        /// blocks are processed before the blocks that contain them.
        /// </summary>
        void _PropagateActivationLevel(int cx, int cy, int level, int targetLevel)
        {
            int mark = 1 << level;
            int halfMark = mark >> 1;

            if (level > targetLevel)
            {
                // recurse
                for (int dy = 0; dy < 2; ++dy)
                    for (int dx = 0; dx < 2; ++dx)
                        _PropagateActivationLevel(cx - halfMark + mark * dx, cy - halfMark + mark * dy,
                                                  level - 1, targetLevel);

                return;
            }

            // Each sub-block centre raises the two edge midpoints of this block that touch that
            // sub-block; at level 0 there are no sub-blocks.
            if (level > 0)
            {
                // have some cells at this level to check
                int lv = _GetLevel(cx + halfMark, cy - halfMark);
                _Activate(cx + mark, cy, lv);
                _Activate(cx, cy - mark, lv);

                lv = _GetLevel(cx - halfMark, cy - halfMark);
                _Activate(cx, cy - mark, lv);
                _Activate(cx - mark, cy, lv);

                lv = _GetLevel(cx - halfMark, cy + halfMark);
                _Activate(cx - mark, cy, lv);
                _Activate(cx, cy + mark, lv);

                lv = _GetLevel(cx + halfMark, cy + halfMark);
                _Activate(cx, cy + mark, lv);
                _Activate(cx + mark, cy, lv);
            }

            // The centre takes the highest level of its four edge midpoints.
            _Activate(cx, cy, _GetLevel(cx + mark, cy));
            _Activate(cx, cy, _GetLevel(cx, cy - mark));
            _Activate(cx, cy, _GetLevel(cx, cy + mark));
            _Activate(cx, cy, _GetLevel(cx - mark, cy));
        }

        /// <summary>
        /// Recurses over the same quadtree as _PropagateActivationLevel. It returns the largest
        /// stored level among a block's centre and its four edge midpoints, with -1 as the floor.
        /// </summary>
        int _CheckPropagation(int cx, int cy, int level)
        {
            int mark = 1 << level;
            int halfMark = mark >> 1;

            int n = -1, ne = -1, e = -1, se = -1, s = -1;

            if (level > 0)
            {
                ne = _CheckPropagation(cx + halfMark, cy - halfMark, level - 1);
                e = _CheckPropagation(cx - halfMark, cy - halfMark, level - 1);
                se = _CheckPropagation(cx - halfMark, cy + halfMark, level - 1);
                s = _CheckPropagation(cx + halfMark, cy + halfMark, level - 1);
            }

            int v = _GetLevel(cx + mark, cy);
            int w = _GetLevel(cx, cy - mark);
            int x = _GetLevel(cx - mark, cy);
            int y = _GetLevel(cx, cy + mark);

            int z = _GetLevel(cx, cy);

            n = Math.Max(n, v);
            n = Math.Max(n, w);
            n = Math.Max(n, y);
            n = Math.Max(n, x);

            return Math.Max(n, z);
        }

        #endregion

    }
}
