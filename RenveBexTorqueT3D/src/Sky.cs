/*
 * Draws a six-sided skybox that stays centred on the camera. On first render it builds one shared
 * vertex buffer of 24 vertices (four per face), a 24-entry index buffer and one SimpleMaterial per
 * face from Sides. Each frame, Render translates the world matrix to the camera position and
 * submits one Sky-type render instance per face, leaving out the last face unless RenderBottom is
 * set. The object joins a T3DSceneGraph: either the one assigned through SceneGraph, or one found
 * through TorqueObjectDatabase when it registers. SkyDistance and Sides must be set before the
 * first render, because the buffers and materials are built only once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using RenveBex.Torque.Core;
using RenveBex.Torque.Util;
using RenveBex.Torque.XNA;
using RenveBex.Torque.Materials;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.MathUtil;

namespace RenveBex.Torque.T3D
{
    public class Sky : TorqueObject, ISceneObject3D
    {
        /// <summary>
        /// Values 0 to 5 line up by position with the face indices built in createVBIB and with the
        /// entries of Sides; Bottom (5) is the face skipped unless RenderBottom is true.
        /// </summary>
        public enum SkySide
        {
            North,
            East,
            South,
            West,
            Top,
            Bottom
        }


        /// <summary>
        /// One material per face, created in createVBIB from Sides[i]; the entries stay null until
        /// the first render.
        /// </summary>
        RenderMaterial[] _material = new RenderMaterial[6];

        bool _renderBottom;
        /// <summary>
        /// Six slots, all null by default; createVBIB reads indices 0 to 5.
        /// </summary>
        string[] _skyRawTexturePath = new string[6];
        /// <summary>
        /// Null until createVBIB runs; _renderSky tests IsNull to build both buffers lazily on the
        /// first frame.
        /// </summary>
        Resource<DynamicVertexBuffer> _vb;
        Resource<DynamicIndexBuffer> _ib;
        /// <summary>
        /// Half the edge length of the cube; only createVBIB reads it, so changing it after the
        /// buffers exist has no visible effect.
        /// </summary>
        float _skyDistance;
        private SceneContainerData _sceneContainerData = new SceneContainerData();

        T3DSceneGraph _sceneGraph;
        public BaseSceneGraph SceneGraph     
        {
            get
            {
                return _sceneGraph;
            }

            set
            {
                // Assigning the current graph again is a no-op, which avoids a remove and re-add.
                if (_sceneGraph == value)
                    return;

                // A non-null graph of any other type is ignored silently, and the sky stays in its
                // old graph.
                if (value != null && !(value is T3DSceneGraph))
                    return;

                if (_sceneGraph != null)
                {
                    // The sky leaves the old graph before the field changes, so it is never listed
                    // in two graphs.
                    _sceneGraph.RemoveObject(this);
                }

                _sceneGraph = value as T3DSceneGraph;

                // OnRegister adds the sky to whatever graph is set at that time, so an
                // unregistered sky is not added here.
                if (_sceneGraph != null && IsRegistered)
                {
                    _sceneGraph.AddObject(this);
                }
            }
        }

        /// <summary>
        /// The bounds of this object.
        /// </summary>
        /// 
        public Box3F WorldBox
        {
            get
            {
                Matrix m;
                Box3F untransformed;

                m = Matrix.Identity;
                // The box spans ±1e9 on each axis; the identity transform leaves it unchanged.
                untransformed = new Box3F(-1000000000.0f, -1000000000.0f, -1000000000.0f, 1000000000.0f, 1000000000.0f, 1000000000.0f);

                return Box3F.Transform(ref untransformed, ref m);
            }
        }


        public Matrix Transform
        {
            get
            {
                // The transform is fixed at identity and the setter discards its value; placement
                // comes only from the camera translation in Render.
                return Matrix.Identity;
            }
            set
            {
            }
        }

        public bool Visible
        {
            get
            {
                // Always true, so the sky never hides itself.
                return true;
            }
        }

        /// <summary>
        /// Render data outside the scope of a SceneGraph
        /// </summary>
        public SceneContainerData SceneContainerData
        {
            get
            {
                return _sceneContainerData;
            }
            set
            {
                _sceneContainerData = value;
            }
        }

        /// <summary>
        /// Distance of horizon from from this objects center (set in the editor)
        /// </summary>
        public float SkyDistance
        {
            get
            {
                return _skyDistance;
            }
            set
            {
                _skyDistance = value;
            }
        }

        /// <summary>
        /// The skybox image filenames.
        /// </summary>
        public string[] Sides
        {
            get
            {
                return _skyRawTexturePath;
            }
            set
            {
                _skyRawTexturePath = value;
            }
        }

        /// <summary>
        /// Enable or disable rendering of the bottom of the skybox
        /// (RenveBex.Torque.T3D.Sky.SkySide.Bottom).
        /// </summary>
        public bool RenderBottom
        {
            get
            {
                return _renderBottom;
            }
            set
            {
                _renderBottom = value;
            }
        }

        TorqueObjectType ISceneObject.ObjectType
        {
            get
            {
                // Explicit interface member that forwards to the base TorqueObject type.
                return base.ObjectType;
            }
        }


        public void Render(SceneRenderState srs)
        {
            // Push and Pop bracket the camera translation, so it does not leak into whatever
            // renders after the sky.
            srs.World.Push();

            Matrix m = Matrix.Identity;
            Vector3 camerapos = srs.CameraPosition;
            // Only the translation is taken from the camera, with no rotation: the cube moves with
            // the viewer but keeps world orientation. For example, a camera at (10, 20, 5) centres
            // the cube there.
            m.Translation = new Vector3(camerapos.X,camerapos.Y, camerapos.Z);

            srs.World.LoadMatrix(m);

            _renderSky(srs);

            srs.World.Pop();
        }

        public override bool OnRegister()
        {
            if (!base.OnRegister())
            {
                return false;
            }

            if (_sceneGraph == null)
            {
                // A graph is looked up only when none was assigned before registration.
                _sceneGraph =  TorqueObjectDatabase.Instance.FindObject<T3DSceneGraph>();
            }
            if (_sceneGraph != null)
            {
                _sceneGraph.AddObject(this);
            }

            return true;
        }

        public override void OnUnregister()
        {
            // The base unregisters first; the sky then leaves its graph.
            base.OnUnregister();

            if (_sceneGraph != null)
            {
                _sceneGraph.RemoveObject(this);
            }
        }

        public void createVBIB(GraphicsDevice d3d)
        {
            // Meant to run once: both buffers are expected to be unset.
            Assert.Fatal(_vb.IsNull, "doh");
            Assert.Fatal(_ib.IsNull, "doh");
            VertexPositionColorTexture[] vb =
               new VertexPositionColorTexture[24];

            // Byte size is 24 vertices times the size of one VertexPositionColorTexture.
            int size = vb.Length * VertexPositionColorTexture.SizeInBytes;

            _vb = ResourceManager.Instance.CreateVertexBuffer(RenveBex.Torque.Core.ResourceProfiles.ManualStaticVBProfile, size);

            // Converted to Vector3 for calculations below
            Vector3 distance = new Vector3(_skyDistance, 0.0f, 0.0f);
            // Adding or subtracting these three offsets gives the corners of a cube with edge 2 *
            // SkyDistance, centred on the origin.
            Vector3 distanceY = new Vector3(0.0f, _skyDistance, 0.0f);
            Vector3 distanceZ = new Vector3(0.0f, 0.0f, _skyDistance);

            Vector2 one = new Vector2(1.0f, 0.0f);
            Vector2 oneY = new Vector2(0.0f, 1.0f);
            Vector2 zero = new Vector2(0.0f, 0.0f);

            // Each face lists its four corners in order around its edge. Vertices 0 to 3 lie at y
            // = +d, 4 to 7 at x = +d, 8 to 11 at y = -d, 12 to 15 at x = -d, 16 to 19 at z = +d
            // and 20 to 23 at z = -d. Corners are repeated across faces so that each face has its
            // own texture coordinates.
            Vector3[] v = new Vector3[] { -distance + distanceY + distanceZ, //0
                                          distance + distanceY + distanceZ, //1
                                          distance + distanceY - distanceZ, //2
                                          -distance + distanceY - distanceZ, //3
                                          distance + distanceY + distanceZ,              //1
                                          distance - distanceY + distanceZ, //5
                                          distance - distanceY - distanceZ, //6
                                          distance + distanceY - distanceZ,              //2
                                          -distance - distanceY - distanceZ, //8
                                          distance - distanceY - distanceZ, //6
                                          distance - distanceY + distanceZ,               //5
                                          -distance - distanceY + distanceZ, //11
                                          -distance + distanceY - distanceZ, //12
                                          -distance - distanceY - distanceZ, // 8
                                          -distance - distanceY + distanceZ, // 11
                                          -distance + distanceY + distanceZ,
                                          distance + distanceY + distanceZ,
                                          -distance + distanceY + distanceZ,
                                          -distance - distanceY + distanceZ,
                                          distance - distanceY + distanceZ,
                                          -distance + distanceY - distanceZ,
                                          distance + distanceY - distanceZ,
                                          distance - distanceY - distanceZ,
                                          -distance - distanceY - distanceZ
                                        };
            // One texture corner per vertex, in the same order as v; the loop below mirrors both
            // axes.
            Vector2[] vt = new Vector2[]{ oneY,
                                            one + oneY,
                                            one + zero,
                                            zero,
                                            oneY,
                                            one + oneY,
                                            one + zero,
                                            zero,
                                            one + zero,
                                            zero,
                                            oneY,
                                            one + oneY,
                                            one + zero,
                                            zero,
                                            oneY,
                                            one + oneY,
                                            one + zero,
                                            zero,
                                            oneY,
                                            one + oneY,
                                            one + zero,
                                            zero,
                                            oneY,
                                            one + oneY
                };

            for (int i = 0; i < vb.Length; i++)
            {
                vb[i].Position = v[i];
                // For example, oneY (0, 1) becomes (1, 0) and one + oneY (1, 1) becomes (0, 0).
                vb[i].TextureCoordinate = new Vector2((1.0f - vt[i].X), (1.0f - vt[i].Y));  // Flipped so it paints right-side-up.
                vb[i].Color = Color.White;
            }

            _vb.Instance.SetData<VertexPositionColorTexture>(vb);

            // 48 bytes hold the 24 sixteen-bit indices.
            int ibSize = 48;

            _ib = ResourceManager.Instance.CreateIndexBuffer(
                RenveBex.Torque.Core.ResourceProfiles.ManualStaticIBProfile, ibSize, IndexElementSize.SixteenBits);

            // We should be able to get away with short-sized indices.
            short[] ii = new short[24];
            for (int n = 0; n < 24; n++)
            {
                // these are swizzled to 2,3 1,0 etc. because XNA's left hand coordinate
                // system (unlike torque1's) creates polys only visible from the "inside," and we want the
                // skybox visible from the outside as well.
                short sv = (short)n;
                // Turns each face's around-the-edge order 0,1,2,3 into 0,1,3,2, so the two strip
                // triangles (0,1,3) and (1,3,2) cover the quad. For face 1 this gives 4,5,7,6.
                if ((sv % 4) == 2)
                    sv++;
                else if ((sv % 4) == 3)
                    sv--;
                ii[n] = sv;
            }

            _ib.Instance.SetData<short>(ii);

            // Sides must hold at least six entries; material i is textured with Sides[i].
            for (int i = 0; i < 6; i++)
            {
            
                SimpleMaterial m = new SimpleMaterial();
                m.TextureFilename = Sides[i];
                _material[i] = m;
            }
        }

        void _renderSky(SceneRenderState srs)
        {

            // The first render builds the buffers with the device taken from the render state.
            if (_vb.IsNull || _ib.IsNull)
                createVBIB(srs.Gfx.Device);

            // With RenderBottom false, only indices 0 to 4 are submitted, and the z = -d face is
            // not drawn.
            int numSides = (_renderBottom) ? 6 : 5;

            for (int i = 0; i < numSides; i++)
            {
                // Every face shares the same 24-vertex buffer and index buffer. The values i * 4
                // and 2 select that face's four indices and its two strip triangles. srs.World.Top
                // is the camera-translated matrix loaded in Render.
                SceneRenderer.RenderManager.CreateInstance(
                             _vb.Instance,
                             _ib.Instance,
                             srs.Gfx.GetVertexDeclarationVPCT(),
                             VertexPositionColorTexture.SizeInBytes,
                             PrimitiveType.TriangleStrip,
                             0,
                             24,
                             i * 4,
                             2,
                             1.0f,
                             _material[i],
                             null,
                             TextureAddressMode.Clamp,
                             TextureAddressMode.Clamp,
                             srs.World.Top,
                             WorldBox,
                             RenveBex.Torque.RenderManager.RenderInstance.RenderInstanceType.Sky);
            }
        }
    }
}
