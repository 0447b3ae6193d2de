using System.Drawing;
using Microsoft.DirectX.Direct3D;

namespace RaltaLia.Drawing
{
    /// <summary>Engine a drawable draws itself with.</summary>
    public interface IDrawingEngine
    {
    }

    public interface IDrawable
    {
        void Draw(IDrawingEngine engine);
    }
}

namespace RaltaLia.Drawing.D3D
{
    /// <summary>Direct3D engine: the device, and rendering of vertex buffers and text meshes.</summary>
    public interface I3DDrawingEngine : IDrawingEngine
    {
        Device GetDevice();
        void Render(VertexBuffer vertexBuffer, VertexFormats vertexFormat, int primitiveCount, Texture texture, PrimitiveType primitiveType, bool draw3DElement);
        Mesh CreateText(string text, Color color, float x, float y);
        void DisplayText(Mesh mesh);
    }
}

namespace RaltaLia.Drawing.Event { internal static class NamespaceEvent { } }
