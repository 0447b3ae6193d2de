using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Drawing
{
    /// <summary>
    /// Document showing a diagram: the embedded XML resource mXmlRessource of the derived class's
    /// assembly, whose texts are translated by the embedded table mRessourcesFile (a .resx, by
    /// object name). The derived class creates mSchemasDisplayPanel, sets both names and calls
    /// InitializeControl.
    /// </summary>
    public class LVDrawingDocument : DockContent
    {
        protected LVInteractiveDisplayPanel mSchemasDisplayPanel;
        protected string mXmlRessource;
        protected string mRessourcesFile;
        private ResourceManager mTexts;

        public LVInteractiveDisplayPanel PanelControl => mSchemasDisplayPanel;

        /// <summary>Whether this document is the one shown in the document area.</summary>
        public bool IsActiveDocument => DockState == DockState.Document && Visible;

        /// <summary>Loads the diagram into the panel and follows its mouse mode.</summary>
        protected void InitializeControl()
        {
            mSchemasDisplayPanel.ViewModeChanged += (sender, e) => OnViewModeChanged(sender, mSchemasDisplayPanel.Mode);
            Assembly assembly = GetType().Assembly;
            string texts = Array.Find(assembly.GetManifestResourceNames(), name => name == mRessourcesFile + ".resources" || name.EndsWith("." + mRessourcesFile + ".resources"));
            mTexts = texts == null ? null : new ResourceManager(texts.Substring(0, texts.Length - ".resources".Length), assembly);
            ResetControl();
        }

        /// <summary>Reloads the diagram as the XML has it, texts translated.</summary>
        protected void ResetControl()
        {
            Assembly assembly = GetType().Assembly;
            using (Stream stream = assembly.GetManifestResourceStream(mXmlRessource))
            {
                if (stream == null) throw new InvalidOperationException("Diagram resource not found: " + mXmlRessource);
                mSchemasDisplayPanel.Layers.Clear();
                foreach (LVGraphicLayer layer in ReadDiagram(stream, assembly)) mSchemasDisplayPanel.Layers.Add(layer);
            }
            TranslateTexts();
            mSchemasDisplayPanel.Invalidate();
        }

        /// <summary>Moves an object by an offset in world units.</summary>
        protected void MoveText(string name, float dx, float dy)
        {
            GetObject(name).Move(dx, dy);
        }

        /// <summary>Whether the text of that name is replaced by its translation.</summary>
        protected void SetDoTranslation(string name, bool doTranslation)
        {
            ((LVMultiText)GetObject(name)).DoTranslation = doTranslation;
        }

        /// <summary>The object of that name (case ignored) in any layer, null if none.</summary>
        public LVVectorObject GetObject(string name)
        {
            foreach (LVGraphicLayer layer in mSchemasDisplayPanel.Layers)
            {
                int order = layer.GetObjectOrder(name);
                if (order >= 0) return layer[order];
            }
            return null;
        }

        public void AutoFitDrawing() { mSchemasDisplayPanel.AutoFit(true); }
        /// <summary>Fits without keeping the previous view; waits for the panel's first size if it has none.</summary>
        public void AutoFitDrawingFirstTime() { mSchemasDisplayPanel.AutoFitFirstTime(); }
        public void PreviousView() { mSchemasDisplayPanel.PreviousView(); }
        public void PanMode() { mSchemasDisplayPanel.Mode = LVInteractiveDisplayPanel.MouseMode.Pan; }
        public void ZoomMode() { mSchemasDisplayPanel.Mode = LVInteractiveDisplayPanel.MouseMode.Zoom; }
        public void ZoomWindowMode() { mSchemasDisplayPanel.Mode = LVInteractiveDisplayPanel.MouseMode.ZoomWindow; }

        /// <summary>Prints the whole diagram on the page, below a one-inch band left for the page header.</summary>
        public void PrintDocument(PrintPageEventArgs e, Control owner)
        {
            Rectangle margins = e.MarginBounds;
            mSchemasDisplayPanel.Print(e.Graphics, RectangleF.FromLTRB(margins.Left, Math.Max(margins.Top, 100), margins.Right, margins.Bottom));
        }

        /// <summary>Called when the panel's mouse mode changes.</summary>
        protected virtual void OnViewModeChanged(object sender, LVInteractiveDisplayPanel.MouseMode mM)
        {
        }

        public override void OnTranslate(object sender, EventArgs e)
        {
            TranslateTexts();
            mSchemasDisplayPanel?.Invalidate();
            base.OnTranslate(sender, e);
        }

        private void TranslateTexts()
        {
            if (mTexts == null || mSchemasDisplayPanel == null) return;
            foreach (LVGraphicLayer layer in mSchemasDisplayPanel.Layers)
                foreach (LVVectorObject item in layer)
                    if (item is LVMultiText text && text.DoTranslation) text.Text = mTexts.GetString(text.Name) ?? text.Text;
        }

        /// <summary>
        /// Reads a diagram: &lt;Diagram&gt; holding &lt;Layer&gt;s (optional MinVisibleZoom, MaxVisibleZoom), each a list
        /// of objects drawn in order, all with Name (and optional Id); world units, y downwards, "." decimals:
        /// Polyline / Polygon Points="x,y x,y ..."; Rectangle X Y Width Height; Circle X Y Radius; Text X Y Size
        /// (line height), its text as content, lines split by newlines; TestPoint X Y Radius; BmpImage X Y Width
        /// Height, optional Resource (manifest resource name of a bitmap). Optional Color (outline or text, a name
        /// or #RRGGBB, default Black), Fill (fill colour of a closed shape) and LineWidth (default 0: one pixel).
        /// </summary>
        internal static List<LVGraphicLayer> ReadDiagram(Stream stream, Assembly assembly)
        {
            XmlDocument document = new XmlDocument();
            document.Load(stream);
            List<LVGraphicLayer> layers = new List<LVGraphicLayer>();
            foreach (XmlElement layerElement in document.DocumentElement.SelectNodes("Layer"))
            {
                LVGraphicLayer layer = new LVGraphicLayer();
                layer.MinVisibleZoom = Number(layerElement, "MinVisibleZoom", 0);
                layer.MaxVisibleZoom = Number(layerElement, "MaxVisibleZoom", float.MaxValue);
                foreach (XmlElement element in layerElement.SelectNodes("*"))
                {
                    LVVectorObject item = ReadObject(element, assembly);
                    item.Name = element.GetAttribute("Name");
                    item.Id = (int)Number(element, "Id", 0);
                    layer.Add(item);
                }
                layers.Add(layer);
            }
            return layers;
        }

        private static LVVectorObject ReadObject(XmlElement element, Assembly assembly)
        {
            PointF location = new PointF(Number(element, "X", 0), Number(element, "Y", 0));
            Color color = Colour(element, "Color", Color.Black), fill = Colour(element, "Fill", Color.Empty);
            LVDisplayInfo info = new LVDisplayInfo(color, LVDisplayInfo.ColorMode.Border);
            info.Pen.Width = Number(element, "LineWidth", 0);
            switch (element.Name)
            {
                case "Polyline":
                case "Polygon":
                    List<PointF> points = new List<PointF>();
                    foreach (string pair in element.GetAttribute("Points").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] xy = pair.Split(',');
                        points.Add(new PointF(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
                    }
                    return new LVPolyline(points.ToArray(), info) { Closed = element.Name == "Polygon", FillColor = fill };
                case "Rectangle":
                    SizeF size = new SizeF(Number(element, "Width", 0), Number(element, "Height", 0));
                    return new LVRectangle(location, location + size, info, !fill.IsEmpty) { FillColor = fill };
                case "Circle":
                    return new LVCircle(location, Number(element, "Radius", 0), info.Pen, fill);
                case "Text":
                    return new LVMultiText(location, Number(element, "Size", 0.1f), color, element.InnerText.Trim());
                case "TestPoint":
                    return new LVTestPoint(location, Number(element, "Radius", 0.05f));
                case "BmpImage":
                    string resource = element.GetAttribute("Resource");
                    Stream stream = resource.Length == 0 ? null : assembly.GetManifestResourceStream(resource);
                    return new LVBmpImage(new RectangleF(location, new SizeF(Number(element, "Width", 0), Number(element, "Height", 0))), stream == null ? null : new Bitmap(stream));
                default:
                    throw new XmlException("Unknown diagram element: " + element.Name);
            }
        }

        private static float Number(XmlElement element, string name, float absent)
        {
            string value = element.GetAttribute(name);
            return value.Length == 0 ? absent : float.Parse(value, CultureInfo.InvariantCulture);
        }

        private static Color Colour(XmlElement element, string name, Color absent)
        {
            string value = element.GetAttribute(name);
            return value.Length == 0 ? absent : ColorTranslator.FromHtml(value);
        }
    }
}
