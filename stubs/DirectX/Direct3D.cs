// Stand-in for Managed DirectX 1.1 Direct3D and D3DX (Microsoft.DirectX.Direct3D.dll,
// Microsoft.DirectX.Direct3DX.dll): a device that keeps its states but draws nothing, vertex
// buffers and meshes that really hold the vertices written into them, and D3DX helpers.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    [Flags] public enum VertexFormats { None = 0, Position = 0x2, Xyz = Position, Normal = 0x10, Diffuse = 0x40, Texture1 = 0x100 }
    public enum PrimitiveType { LineList = 2, LineStrip = 3, TriangleList = 4, TriangleFan = 6 }
    [Flags] public enum ClearFlags { Target = 1, ZBuffer = 2 }
    [Flags] public enum Usage { None = 0, WriteOnly = 0x8, SoftwareProcessing = 0x10, Dynamic = 0x200 }
    public enum Pool { Default = 0 }
    [Flags] public enum LockFlags { None = 0, NoSystemLock = 0x800, NoOverwrite = 0x1000 }
    public enum Format { X8R8G8B8 = 22 }
    public enum DepthFormat { D16 = 80 }
    public enum SwapEffect { Discard = 1 }
    public enum DeviceType { Hardware = 1, Reference = 2, Software = 3 }
    [Flags] public enum CreateFlags { FpuPreserve = 0x2, SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40 }
    [Flags] public enum MeshFlags { Managed = 0x220 }
    public enum Cull { None = 1 }
    public enum Blend { SourceAlpha = 5, InvSourceAlpha = 6 }
    public enum ImageFileFormat { Bmp = 0 }

    public class CustomVertex
    {
        public struct PositionColored
        {
            public float X, Y, Z;
            public int Color;
            public const VertexFormats Format = VertexFormats.Position | VertexFormats.Diffuse;
            public PositionColored(float xvalue, float yvalue, float zvalue, int c) { X = xvalue; Y = yvalue; Z = zvalue; Color = c; }
        }

        public struct PositionColoredTextured
        {
            public float X, Y, Z;
            public int Color;
            public float Tu, Tv;
            public const VertexFormats Format = VertexFormats.Position | VertexFormats.Diffuse | VertexFormats.Texture1;
            public PositionColoredTextured(float xvalue, float yvalue, float zvalue, int c, float u, float v) { X = xvalue; Y = yvalue; Z = zvalue; Color = c; Tu = u; Tv = v; }
        }
    }

    public class PresentParameters
    {
        public bool Windowed { get; set; }
        public SwapEffect SwapEffect { get; set; }
        public bool EnableAutoDepthStencil { get; set; }
        public DepthFormat AutoDepthStencilFormat { get; set; }
        public Control DeviceWindow { get; set; }
        public int BackBufferCount { get; set; }
    }

    public struct DisplayMode
    {
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public Format Format { get; internal set; }
    }

    public class RenderStateManager
    {
        public bool AlphaBlendEnable { get; set; }
        public bool ZBufferEnable { get; set; }
        public bool Lighting { get; set; }
        public bool AntiAliasedLineEnable { get; set; }
        public Cull CullMode { get; set; }
        public Blend SourceBlend { get; set; }
        public Blend DestinationBlend { get; set; }
    }

    public class Transforms
    {
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public Matrix World { get; set; }
    }

    public class Behavior
    {
        public bool SoftwareVertexProcessing { get; internal set; }
    }

    public struct DeviceCreationParameters
    {
        public Behavior Behavior { get; internal set; }
    }

    /// <summary>Windowed device: keeps its render states and transforms; draws nothing.</summary>
    public class Device : IDisposable
    {
        private Control mRenderWindow;

        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
        {
            mRenderWindow = presentationParameters[0].DeviceWindow ?? renderWindow;
            CreationParameters = new DeviceCreationParameters { Behavior = new Behavior { SoftwareVertexProcessing = (behaviorFlags & CreateFlags.SoftwareVertexProcessing) != 0 } };
        }

        public static bool IsUsingEventHandlers { get; set; } = true;
        public event EventHandler DeviceReset;
        public event EventHandler DeviceLost;
        public RenderStateManager RenderState { get; } = new RenderStateManager();
        public Transforms Transform { get; } = new Transforms();
        public DeviceCreationParameters CreationParameters { get; }
        public DisplayMode DisplayMode => Manager.Adapters.Default.CurrentDisplayMode;
        public VertexFormats VertexFormat { get; set; }

        public void Clear(ClearFlags flags, int color, float zdepth, int stencil) { }
        public void BeginScene() { }
        public void EndScene() { }
        public void Present() { }

        /// <summary>The stand-in device is never lost: a reset only raises DeviceReset.</summary>
        public void Reset(params PresentParameters[] presentationParameters)
        {
            DeviceReset?.Invoke(this, EventArgs.Empty);
        }

        public bool CheckCooperativeLevel(out int result)
        {
            result = 0;
            return true;
        }

        /// <summary>
        /// In this stub, stream sources and textures are not kept, unlike Direct3D, where they stay
        /// bound to the device until they are set again.
        /// </summary>
        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes) { }
        public void SetTexture(int stage, BaseTexture texture) { }
        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount) { }

        /// <summary>The back buffer of the window, as large as its client area.</summary>
        public Surface GetRenderTarget(int renderTargetIndex)
        {
            return new Surface(Math.Max(1, mRenderWindow.ClientSize.Width), Math.Max(1, mRenderWindow.ClientSize.Height));
        }

        public void Dispose() { }
    }

    /// <summary>Vertex buffer whose bytes live in managed memory; Lock hands a stream over them.</summary>
    public class VertexBuffer : IDisposable
    {
        private byte[] mData;

        public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
            mData = new byte[Marshal.SizeOf(typeVertexType) * numVerts];
        }

        /// <summary>Size 0 locks from the offset to the end of the buffer.</summary>
        public GraphicsStream Lock(int offsetToLock, int sizeToLock, LockFlags flags)
        {
            return new GraphicsStream(mData, offsetToLock, sizeToLock == 0 ? mData.Length - offsetToLock : sizeToLock);
        }

        public void Unlock() { }
        public void Dispose() { }
    }

    /// <summary>Mesh holding only its vertices (text meshes: the four corners of the text's box).</summary>
    public class Mesh : IDisposable
    {
        private byte[] mVertices;
        private VertexFormats mFormat;

        private Mesh(byte[] vertices, VertexFormats format)
        {
            mVertices = vertices;
            mFormat = format;
        }

        public int NumberVertices => mVertices.Length / NumberBytesPerVertex;
        public int NumberBytesPerVertex => Geometry.GetStrideSize(mFormat);

        /// <summary>
        /// Text mesh in font units (1 = the em height) with Position|Normal vertices at the corners
        /// of the text's box, from (0,0) to (width,1).
        /// </summary>
        public static Mesh TextFromFont(Device device, Font font, string text, float deviation, float extrusion)
        {
            float width;
            using (Font emFont = new Font(font.FontFamily, 100, font.Style, GraphicsUnit.Pixel))
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
                width = graphics.MeasureString(text, emFont, PointF.Empty, StringFormat.GenericTypographic).Width / 100;
            // In this stub, deviation and extrusion are ignored and no glyph faces are built,
            // unlike D3DX, whose text mesh is each glyph's outline extruded to the given depth.
            Mesh mesh = new Mesh(new byte[4 * 24], VertexFormats.Position | VertexFormats.Normal);
            GraphicsStream stream = mesh.LockVertexBuffer(LockFlags.None);
            foreach (Vector3 corner in new[] { new Vector3(0, 0, 0), new Vector3(width, 0, 0), new Vector3(width, 1, 0), new Vector3(0, 1, 0) })
            {
                stream.Write(corner);
                stream.Write(new Vector3(0, 0, -1));
            }
            return mesh;
        }

        /// <summary>Copy in another vertex format: positions are kept, the other components start at zero.</summary>
        public Mesh Clone(MeshFlags options, VertexFormats vertexFormat, Device device)
        {
            int stride = Geometry.GetStrideSize(vertexFormat);
            Mesh clone = new Mesh(new byte[NumberVertices * stride], vertexFormat);
            for (int i = 0; i < NumberVertices; i++)
                Buffer.BlockCopy(mVertices, i * NumberBytesPerVertex, clone.mVertices, i * stride, 12);
            return clone;
        }

        public GraphicsStream LockVertexBuffer(LockFlags flags) { return new GraphicsStream(mVertices, 0, mVertices.Length); }
        public void UnlockVertexBuffer() { }
        public void DrawSubset(int attributeID) { }
        public void Dispose() { }
    }

    public class BaseTexture : IDisposable
    {
        public virtual void Dispose() { }
    }

    /// <summary>Texture holding the image it was loaded from.</summary>
    public class Texture : BaseTexture
    {
        private Bitmap mImage;

        internal Texture(Bitmap image) { mImage = image; }

        public override void Dispose() { mImage.Dispose(); }
    }

    public class Surface
    {
        internal Size mSize;

        internal Surface(int width, int height) { mSize = new Size(width, height); }
    }

    public struct ImageInformation
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public static class TextureLoader
    {
        /// <summary>Throws FileNotFoundException when the file is missing.</summary>
        public static Texture FromFile(Device device, string srcFile)
        {
            using (Image image = Image.FromFile(srcFile))
                return new Texture(new Bitmap(image));
        }

        public static ImageInformation ImageInformationFromFile(string srcFile)
        {
            using (Image image = Image.FromFile(srcFile))
                return new ImageInformation { Width = image.Width, Height = image.Height };
        }
    }

    public static class SurfaceLoader
    {
        /// <summary>The surface as an image file: the stand-in draws nothing, so a black image of its size.</summary>
        public static GraphicsStream SaveToStream(ImageFileFormat destFormat, Surface sourceSurface)
        {
            using (Bitmap image = new Bitmap(sourceSurface.mSize.Width, sourceSurface.mSize.Height, PixelFormat.Format24bppRgb))
            using (MemoryStream file = new MemoryStream())
            {
                image.Save(file, ImageFormat.Bmp);
                return new GraphicsStream(file.ToArray(), 0, (int)file.Length);
            }
        }
    }

    public static class Geometry
    {
        public static float DegreeToRadian(float degree) { return degree * (float)(Math.PI / 180); }

        /// <summary>Box of the vertex positions read from the start of the stream.</summary>
        public static void ComputeBoundingBox(GraphicsStream pointsFvf, int numVertices, VertexFormats vertexFormat, out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < numVertices; i++)
            {
                pointsFvf.Position = i * GetStrideSize(vertexFormat);
                Vector3 p = (Vector3)pointsFvf.Read(typeof(Vector3));
                min = new Vector3(Math.Min(min.X, p.X), Math.Min(min.Y, p.Y), Math.Min(min.Z, p.Z));
                max = new Vector3(Math.Max(max.X, p.X), Math.Max(max.Y, p.Y), Math.Max(max.Z, p.Z));
            }
        }

        /// <summary>Bytes of one vertex of the format.</summary>
        internal static int GetStrideSize(VertexFormats vertexFormat)
        {
            return ((vertexFormat & VertexFormats.Position) != 0 ? 12 : 0) + ((vertexFormat & VertexFormats.Normal) != 0 ? 12 : 0)
                + ((vertexFormat & VertexFormats.Diffuse) != 0 ? 4 : 0) + ((vertexFormat & VertexFormats.Texture1) != 0 ? 8 : 0);
        }
    }

    public struct DeviceCaps { public bool SupportsHardwareTransformAndLight { get; internal set; } }
    public struct BlendCaps { public bool SupportsSourceAlpha { get; internal set; } public bool SupportsInverseSourceColor { get; internal set; } }
    public struct TextureCaps { public bool SupportsCubeMapPower2 { get; internal set; } }

    public struct Caps
    {
        public DeviceCaps DeviceCaps { get; internal set; }
        public BlendCaps SourceBlendCaps { get; internal set; }
        public TextureCaps TextureCaps { get; internal set; }
        public int MaxTextureWidth { get; internal set; }
        public int MaxTextureHeight { get; internal set; }
    }

    public class AdapterInformation
    {
        public int Adapter { get; internal set; }
        /// <summary>The primary screen's size.</summary>
        public DisplayMode CurrentDisplayMode => new DisplayMode { Width = Screen.PrimaryScreen.Bounds.Width, Height = Screen.PrimaryScreen.Bounds.Height, Format = Format.X8R8G8B8 };
    }

    public class AdapterListCollection
    {
        public AdapterInformation Default { get; } = new AdapterInformation();
    }

    /// <summary>One adapter that supports every device type, with transform and lighting, alpha blending and power-of-two textures.</summary>
    public static class Manager
    {
        public static AdapterListCollection Adapters { get; } = new AdapterListCollection();

        /// <summary>
        /// Every argument is ignored here, unlike Direct3D, which answers for the given adapter and
        /// formats.
        /// </summary>
        public static bool CheckDeviceType(int adapter, DeviceType checkType, Format displayFormat, Format backBufferFormat, bool windowed) { return true; }

        public static Caps GetDeviceCaps(int adapter, DeviceType deviceType)
        {
            // These are fixed values whatever the adapter or device type, unlike Direct3D, which
            // reports the capabilities of the hardware.
            return new Caps { DeviceCaps = new DeviceCaps { SupportsHardwareTransformAndLight = true },
                SourceBlendCaps = new BlendCaps { SupportsSourceAlpha = true, SupportsInverseSourceColor = true },
                TextureCaps = new TextureCaps { SupportsCubeMapPower2 = true }, MaxTextureWidth = 4096, MaxTextureHeight = 4096 };
        }
    }

    public class DeviceLostException : DirectXException
    {
        public DeviceLostException() : base("The device is lost.") { }
    }
}
