// Stand-in for the XNA Framework 3.x: graphics device, viewport, colour, textures and buffers that hold what they are given (no drawing).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SurfaceFormat
    {
        Unknown = -1,
        Color = 1,
        Bgr32 = 2,
        Luminance8 = 5,
        Luminance16 = 6,
        Alpha8 = 15,
        Single = 18
    }

    public enum ImageFileFormat
    {
        Bmp,
        Jpg,
        Tga,
        Png,
        Dib,
        Hdr,
        Pfm,
        Dds
    }

    public enum TextureUsage
    {
        None = 0,
        AutoGenerateMipMap = 1024,
        Linear = 1073741824,
        Tiled = -2147483648
    }

    public enum BufferUsage
    {
        None = 0,
        WriteOnly = 8,
        Points = 64
    }

    public enum IndexElementSize
    {
        SixteenBits,
        ThirtyTwoBits
    }

    public enum PrimitiveType
    {
        PointList = 1,
        LineList = 2,
        LineStrip = 3,
        TriangleList = 4,
        TriangleStrip = 5,
        TriangleFan = 6
    }

    public enum TextureAddressMode
    {
        Wrap = 1,
        Mirror = 2,
        Clamp = 3,
        Border = 4,
        MirrorOnce = 5
    }

    [Serializable]
    public struct Color : IEquatable<Color>
    {
        private uint packedValue;

        public Color(byte r, byte g, byte b) : this(r, g, b, 255)
        {
        }

        public Color(byte r, byte g, byte b, byte a)
        {
            packedValue = (uint)(a << 24 | r << 16 | g << 8 | b);
        }

        public Color(Vector3 v) : this(ToByte(v.X), ToByte(v.Y), ToByte(v.Z))
        {
        }

        public Color(Vector4 v) : this(ToByte(v.X), ToByte(v.Y), ToByte(v.Z), ToByte(v.W))
        {
        }

        private static byte ToByte(float f)
        {
            return (byte)Math.Round(MathHelper.Clamp(f, 0, 1) * 255);
        }

        public byte R { get { return (byte)(packedValue >> 16); } }
        public byte G { get { return (byte)(packedValue >> 8); } }
        public byte B { get { return (byte)packedValue; } }
        public byte A { get { return (byte)(packedValue >> 24); } }
        public uint PackedValue { get { return packedValue; } set { packedValue = value; } }

        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color CornflowerBlue { get { return new Color(100, 149, 237); } }
        public static Color TransparentBlack { get { return new Color(0, 0, 0, 0); } }

        public Vector3 ToVector3() { return new Vector3(R / 255f, G / 255f, B / 255f); }
        public Vector4 ToVector4() { return new Vector4(R / 255f, G / 255f, B / 255f, A / 255f); }

        public static bool operator ==(Color a, Color b) { return a.packedValue == b.packedValue; }
        public static bool operator !=(Color a, Color b) { return a.packedValue != b.packedValue; }

        public bool Equals(Color other) { return this == other; }
        public override bool Equals(object obj) { return obj is Color && this == (Color)obj; }
        public override int GetHashCode() { return (int)packedValue; }
        public override string ToString() { return "{R:" + R + " G:" + G + " B:" + B + " A:" + A + "}"; }
    }

    [Serializable]
    public struct Viewport
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public float MinDepth { get; set; }
        public float MaxDepth { get; set; }

        public float AspectRatio { get { return Height == 0 ? 0 : (float)Width / Height; } }

        public Vector3 Project(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            Matrix m = world * view * projection;
            Vector3 v = Vector3.Transform(source, m);
            float w = source.X * m.M14 + source.Y * m.M24 + source.Z * m.M34 + m.M44;
            v /= w;
            return new Vector3((v.X + 1) * 0.5f * Width + X, (-v.Y + 1) * 0.5f * Height + Y,
                v.Z * (MaxDepth - MinDepth) + MinDepth);
        }

        public Vector3 Unproject(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            Matrix m = Matrix.Invert(world * view * projection);
            source.X = (source.X - X) / Width * 2 - 1;
            source.Y = -((source.Y - Y) / Height * 2 - 1);
            source.Z = (source.Z - MinDepth) / (MaxDepth - MinDepth);
            Vector3 v = Vector3.Transform(source, m);
            float w = source.X * m.M14 + source.Y * m.M24 + source.Z * m.M34 + m.M44;
            return v / w;
        }
    }

    public class PresentationParameters
    {
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public SurfaceFormat BackBufferFormat { get; set; }
        public IntPtr DeviceWindowHandle { get; set; }
        public bool IsFullScreen { get; set; }
    }

    public abstract class GraphicsResource : IDisposable
    {
        private byte[] data;

        public GraphicsDevice GraphicsDevice { get; protected set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool IsDisposed { get; private set; }

        public event EventHandler Disposing;

        internal byte[] Data { get { return data; } set { data = value; } }

        // Copies a blittable struct array into the resource's bytes, at the given element offset.
        protected void Store<T>(T[] source, int offsetInBytes) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T)) * source.Length;
            if (data == null || data.Length < offsetInBytes + size)
                Array.Resize(ref data, offsetInBytes + size);
            GCHandle h = GCHandle.Alloc(source, GCHandleType.Pinned);
            try
            {
                Marshal.Copy(h.AddrOfPinnedObject(), data, offsetInBytes, size);
            }
            finally
            {
                h.Free();
            }
        }

        protected void Fetch<T>(T[] target) where T : struct
        {
            if (data == null)
                return;
            int size = Math.Min(Marshal.SizeOf(typeof(T)) * target.Length, data.Length);
            GCHandle h = GCHandle.Alloc(target, GCHandleType.Pinned);
            try
            {
                Marshal.Copy(data, 0, h.AddrOfPinnedObject(), size);
            }
            finally
            {
                h.Free();
            }
        }

        public void Dispose()
        {
            if (IsDisposed)
                return;
            if (Disposing != null)
                Disposing(this, EventArgs.Empty);
            IsDisposed = true;
        }
    }

    public class GraphicsDevice : IDisposable
    {
        private Color clearColor = Color.Black;

        internal GraphicsDevice(int width, int height, IntPtr windowHandle)
        {
            PresentationParameters = new PresentationParameters { DeviceWindowHandle = windowHandle, BackBufferFormat = SurfaceFormat.Color };
            Resize(width, height);
        }

        internal void Resize(int width, int height)
        {
            PresentationParameters.BackBufferWidth = width;
            PresentationParameters.BackBufferHeight = height;
            Viewport = new Viewport { Width = width, Height = height, MinDepth = 0, MaxDepth = 1 };
            DepthStencilBuffer = new DepthStencilBuffer(this, width, height);
        }

        public Viewport Viewport { get; set; }
        public DepthStencilBuffer DepthStencilBuffer { get; set; }
        public PresentationParameters PresentationParameters { get; private set; }
        public VertexDeclaration VertexDeclaration { get; set; }
        public IndexBuffer Indices { get; set; }
        public bool IsDisposed { get; private set; }
        public int PresentCount { get; private set; }

        public void Clear(Color color)
        {
            // Nothing is cleared: the colour is only kept for ResolveBackBuffer, whereas XNA fills
            // the render target with it.
            clearColor = color;
        }

        /// <summary>
        /// Empty body: nothing is drawn, whereas XNA renders the primitives.
        /// </summary>
        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount) where T : struct
        {
        }

        public void Present()
        {
            // Only counts calls; XNA shows the back buffer in the window.
            PresentCount++;
        }

        public void Present(IntPtr overrideWindowHandle)
        {
            PresentCount++;
        }

        // The back buffer only ever holds the last clear colour.
        public void ResolveBackBuffer(ResolveTexture2D resolveTarget)
        {
            Color[] pixels = new Color[resolveTarget.Width * resolveTarget.Height];
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = clearColor;
            resolveTarget.SetData(pixels);
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    public class DepthStencilBuffer : GraphicsResource
    {
        public DepthStencilBuffer(GraphicsDevice graphicsDevice, int width, int height)
        {
            GraphicsDevice = graphicsDevice;
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public abstract class Texture : GraphicsResource
    {
        public SurfaceFormat Format { get; protected set; }
        public int LevelCount { get; protected set; }

        internal abstract int ImageWidth { get; }
        internal abstract int ImageHeight { get; }

        public void Save(string filename, ImageFileFormat format)
        {
            int w = ImageWidth, h = ImageHeight;
            byte[] px = Data ?? new byte[0];
            int bpp = px.Length >= w * h * 4 ? 4 : px.Length >= w * h * 2 ? 2 : 1;
            using (Bitmap bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb))
            {
                BitmapData bd = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                byte[] row = new byte[w * 4];
                for (int y = 0; y < h; y++)
                {
                    for (int x = 0; x < w; x++)
                    {
                        int i = y * w + x;
                        if (bpp == 4 && Format != SurfaceFormat.Single)
                        {
                            // Color is packed ARGB, so its bytes are B, G, R, A like a 32bpp ARGB bitmap.
                            Array.Copy(px, i * 4, row, x * 4, 4);
                            continue;
                        }
                        byte g = i * bpp < px.Length ? px[i * bpp + bpp - 1] : (byte)0;
                        row[x * 4] = row[x * 4 + 1] = row[x * 4 + 2] = g;
                        row[x * 4 + 3] = 255;
                    }
                    Marshal.Copy(row, 0, bd.Scan0 + y * bd.Stride, row.Length);
                }
                bmp.UnlockBits(bd);
                // Only Png and Jpg are kept; every other format, Dds and Tga included, is written
                // as a bitmap, whereas XNA writes the format asked for.
                ImageFormat f = format == ImageFileFormat.Png ? ImageFormat.Png
                    : format == ImageFileFormat.Jpg ? ImageFormat.Jpeg : ImageFormat.Bmp;
                using (Stream stream = File.Create(filename))
                    bmp.Save(stream, f);
            }
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(GraphicsDevice graphicsDevice, int width, int height)
            : this(graphicsDevice, width, height, 1, TextureUsage.None, SurfaceFormat.Color)
        {
        }

        public Texture2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, TextureUsage usage, SurfaceFormat format)
        {
            GraphicsDevice = graphicsDevice;
            Width = width;
            Height = height;
            LevelCount = numberLevels;
            TextureUsage = usage;
            Format = format;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public TextureUsage TextureUsage { get; private set; }

        internal override int ImageWidth { get { return Width; } }
        internal override int ImageHeight { get { return Height; } }

        public void SetData<T>(T[] data) where T : struct
        {
            // No size check: an array of any length is kept, whereas XNA throws when the data does
            // not fit the texture.
            Data = null;
            Store(data, 0);
        }

        public void GetData<T>(T[] data) where T : struct
        {
            Fetch(data);
        }

        // Reads a bmp, png, jpg or gif file (anything System.Drawing opens) as a Color texture.
        public static Texture2D FromFile(GraphicsDevice graphicsDevice, string filename)
        {
            // A null device is accepted here, whereas XNA's FromFile throws; Dds and Tga files,
            // which XNA reads, do not open here.
            using (Bitmap src = new Bitmap(filename))
            {
                Texture2D t = new Texture2D(graphicsDevice, src.Width, src.Height);
                BitmapData bd = src.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                byte[] px = new byte[src.Width * src.Height * 4];
                for (int y = 0; y < src.Height; y++)
                    Marshal.Copy(bd.Scan0 + y * bd.Stride, px, y * src.Width * 4, src.Width * 4);
                src.UnlockBits(bd);
                t.Data = px;
                return t;
            }
        }
    }

    public class ResolveTexture2D : Texture2D
    {
        public ResolveTexture2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
            : base(graphicsDevice, width, height, numberLevels, TextureUsage.None, format)
        {
        }
    }

    public class VertexBuffer : GraphicsResource
    {
        public VertexBuffer(GraphicsDevice graphicsDevice, int sizeInBytes, BufferUsage usage)
        {
            GraphicsDevice = graphicsDevice;
            SizeInBytes = sizeInBytes;
            BufferUsage = usage;
        }

        public VertexBuffer(GraphicsDevice graphicsDevice, Type vertexType, int elementCount, BufferUsage usage)
            : this(graphicsDevice, Marshal.SizeOf(vertexType) * elementCount, usage)
        {
        }

        public int SizeInBytes { get; private set; }
        public BufferUsage BufferUsage { get; private set; }

        public void SetData<T>(T[] data) where T : struct
        {
            // The byte store grows past SizeInBytes, whereas XNA throws when the data overflows
            // the buffer.
            Store(data, 0);
        }

        public void SetData<T>(int offsetInBytes, T[] data, int startIndex, int elementCount, int vertexStride) where T : struct
        {
            // vertexStride is ignored: elements go in back to back from offsetInBytes at their own
            // size.
            T[] part = new T[elementCount];
            Array.Copy(data, startIndex, part, 0, elementCount);
            Store(part, offsetInBytes);
        }

        public void GetData<T>(T[] data) where T : struct
        {
            Fetch(data);
        }
    }

    public class DynamicVertexBuffer : VertexBuffer
    {
        public DynamicVertexBuffer(GraphicsDevice graphicsDevice, int sizeInBytes, BufferUsage usage)
            : base(graphicsDevice, sizeInBytes, usage)
        {
        }

        public DynamicVertexBuffer(GraphicsDevice graphicsDevice, Type vertexType, int elementCount, BufferUsage usage)
            : base(graphicsDevice, vertexType, elementCount, usage)
        {
        }

        /// <summary>
        /// Always false here; in XNA it turns true after a lost device, when the data must be set
        /// again.
        /// </summary>
        public bool IsContentLost { get { return false; } }
    }

    public class IndexBuffer : GraphicsResource
    {
        public IndexBuffer(GraphicsDevice graphicsDevice, int sizeInBytes, BufferUsage usage, IndexElementSize elementSize)
        {
            GraphicsDevice = graphicsDevice;
            SizeInBytes = sizeInBytes;
            BufferUsage = usage;
            IndexElementSize = elementSize;
        }

        public int SizeInBytes { get; private set; }
        public BufferUsage BufferUsage { get; private set; }
        public IndexElementSize IndexElementSize { get; private set; }

        public void SetData<T>(T[] data) where T : struct
        {
            Store(data, 0);
        }

        public void GetData<T>(T[] data) where T : struct
        {
            Fetch(data);
        }
    }

    public class DynamicIndexBuffer : IndexBuffer
    {
        public DynamicIndexBuffer(GraphicsDevice graphicsDevice, int sizeInBytes, BufferUsage usage, IndexElementSize elementSize)
            : base(graphicsDevice, sizeInBytes, usage, elementSize)
        {
        }

        /// <summary>
        /// Always false here, unlike XNA after a lost device.
        /// </summary>
        public bool IsContentLost { get { return false; } }
    }

    // Only carried from a vertex type to a declaration; the stand-in draws nothing.
    public struct VertexElement
    {
        public short Offset;
    }

    public class VertexDeclaration : GraphicsResource
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
        {
            GraphicsDevice = graphicsDevice;
            Elements = elements;
        }

        public VertexElement[] Elements { get; private set; }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct VertexPositionColorTexture
    {
        public Vector3 Position;
        public Color Color;
        public Vector2 TextureCoordinate;

        public static readonly VertexElement[] VertexElements =
        {
            new VertexElement { Offset = 0 }, new VertexElement { Offset = 12 }, new VertexElement { Offset = 16 }
        };

        public VertexPositionColorTexture(Vector3 position, Color color, Vector2 textureCoordinate)
        {
            Position = position;
            Color = color;
            TextureCoordinate = textureCoordinate;
        }

        public static int SizeInBytes { get { return 24; } }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct VertexPositionColor
    {
        public Vector3 Position;
        public Color Color;

        public static readonly VertexElement[] VertexElements =
        {
            new VertexElement { Offset = 0 }, new VertexElement { Offset = 12 }
        };

        public VertexPositionColor(Vector3 position, Color color)
        {
            Position = position;
            Color = color;
        }

        public static int SizeInBytes { get { return 16; } }
    }

    public class SpriteFont
    {
        internal SpriteFont()
        {
        }

        public int LineSpacing { get; set; }
        public float Spacing { get; set; }
    }
}
