/*
 * Acts as the application object for the radar modules. The constructor replaces the inherited
 * settings with LVRtsSettings, and GetApp returns the registered instance typed as RadarApp. Other
 * classes reach the shared admin XML settings through it, as RtsFunctionality does for the
 * password and the default RTM model. It also launches the admin tool with elevation and prepares
 * an interactive schema panel: cursors, the probe image set and a PC bitmap added to the panel's
 * first layer.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using RaltaLia.RadarCommon.Resources.Translation;

using RaltaLia.LVRtmAdmin;
using RaltaLia.LVFaultManager.Server;
using RaltaLia.Util;
using RaltaLia.Components;

using RaltaLia.Windows.GuiComponents;

using System.Reflection;
using RaltaLia.Localization;
using RaltaLia.X;
using System.Resources;
using RaltaLia.Drawing;

namespace RaltaLia.RadarCommon
{
    public class RadarApp : LVModularApp
    {
        /// <summary>
        /// FaultClient returns this field as it is, so callers get null unless something has
        /// assigned it.
        /// </summary>
        protected LVFaultManagerClient faultClient = null;
        /// <summary>
        /// One instance is created per application, and GetXMLAdminSettings hands back this same
        /// object on every call.
        /// </summary>
        protected XmlAdminSettings xmlAdminSettings = new XmlAdminSettings();
        public RadarApp()
            : base()
        {
            // The LVRtsSettings constructor reads the XML settings files. If reading fails, it
            // shows a message and throws CloseAppRequest, so that exception can come out of this
            // constructor.
            mSettings = new LVRtsSettings();
        }

        /// <summary>
        /// The cast throws InvalidCastException if the registered application object is not a
        /// RadarApp.
        /// </summary>
        public static RadarApp GetApp()
        { return (RadarApp)LVApp.GetApp(typeof(RadarApp)); }

        public LVFaultManagerClient FaultClient
        {
            get
            {
                return faultClient;
            }
        }

        public void StartRtmAdmin()
        {
            // The path is relative, so it resolves against the process's current working
            // directory, not the executable's folder.
            ProcessStartInfo info = new ProcessStartInfo(@".\LVRtmAdmin.exe");
            // The "runas" verb makes the shell ask for elevation. If the user declines, Start
            // throws, and nothing here catches it.
            info.Verb = "runas";
            Process procAdmin = new Process();
            procAdmin.StartInfo = info;
            procAdmin.Start();
        }

        public override LVXmlFileSettings GetXMLAdminSettings()
        {
            return xmlAdminSettings;
        }

        /// <summary>
        /// Assigns the cursors needed to interact with the schemas
        /// </summary>
        public void AssignCursor(LVInteractiveDisplayPanel schemasDisplayPanel)
        {
            // Cursor(Type, string) looks up the embedded resource in the namespace of the given
            // type. Because GetType() is the runtime type, a subclass in another namespace changes
            // where these files are looked up.
            schemasDisplayPanel.CursorPan = new System.Windows.Forms.Cursor(this.GetType(), "Resources.CursorOpenedHand.cur");
            schemasDisplayPanel.CursorGrab = new System.Windows.Forms.Cursor(this.GetType(), "Resources.CursorClosedHand.cur");
            schemasDisplayPanel.CursorZoom = new System.Windows.Forms.Cursor(this.GetType(), "Resources.CursorZoom.cur");
            schemasDisplayPanel.CursorZoomWindow = new System.Windows.Forms.Cursor(this.GetType(), "Resources.CursorZoomWindow.cur");
            schemasDisplayPanel.CursorPutProbe = new System.Windows.Forms.Cursor(this.GetType(), "Resources.CursorPickHand.cur");
        }

        /// <summary>
        /// Load the probe images needed to interact with the schema
        /// </summary>
        public void LoadProbes(LVInteractiveDisplayPanel schemasDisplayPanel)
        {
            // The panel receives exactly five probes. Entries 0 to 2 are single-ended, grabbable
            // and tied to the input/output communications instrument. Entries 3 and 4 are
            // dual-ended, not grabbable and tied to the oscilloscope.
            LVInteractiveDisplayPanel.LVProbeImage[] lvProbeImages = new LVInteractiveDisplayPanel.LVProbeImage[5];

            // Each probe needs a pair of images, a normal one and a selected one. The resource
            // names are fully qualified and are read from the assembly of the runtime type.
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(this.GetType().Assembly.GetManifestResourceStream("RaltaLia.LVRts.Resources.Probe1.ico"));
            System.Drawing.Bitmap bmpSel = new System.Drawing.Bitmap(this.GetType().Assembly.GetManifestResourceStream("RaltaLia.LVRts.Resources.SelectedProbe1.ico"));
            LVInstruments instrumentProbe1 = LVInstruments.LVInputOutputCommunications;
            lvProbeImages[0] = new LVInteractiveDisplayPanel.LVProbeImage(bmp, bmpSel, LVInteractiveDisplayPanel.ProbeEnd.Single, LVInteractiveDisplayPanel.ProbeGrab.Yes, instrumentProbe1);

            bmp = new System.Drawing.Bitmap(this.GetType().Assembly.GetManifestResourceStream("RaltaLia.LVRts.Resources.Probe2.ico"));
            bmpSel = new System.Drawing.Bitmap(this.GetType().Assembly.GetManifestResourceStream("RaltaLia.LVRts.Resources.SelectedProbe2.ico"));
            instrumentProbe1 = LVInstruments.LVInputOutputCommunications;
            lvProbeImages[1] = new LVInteractiveDisplayPanel.LVProbeImage(bmp, bmpSel, LVInteractiveDisplayPanel.ProbeEnd.Single, LVInteractiveDisplayPanel.ProbeGrab.Yes, instrumentProbe1);

            bmp = new System.Drawing.Bitmap(this.GetType().Assembly.GetManifestResourceStream("RaltaLia.LVRts.Resources.ProbeE.ico"));
            bmpSel = new System.Drawing.Bitmap(this.GetType().Assembly.GetManifestResourceStream("RaltaLia.LVRts.Resources.SelectedProbeE.ico"));
            instrumentProbe1 = LVInstruments.LVInputOutputCommunications;
            lvProbeImages[2] = new LVInteractiveDisplayPanel.LVProbeImage(bmp, bmpSel, LVInteractiveDisplayPanel.ProbeEnd.Single, LVInteractiveDisplayPanel.ProbeGrab.Yes, instrumentProbe1);

            bmp = new System.Drawing.Bitmap(this.GetType().Assembly.GetManifestResourceStream("RaltaLia.LVRts.Resources.ProbeDD1.ico"));
            bmpSel = new System.Drawing.Bitmap(this.GetType().Assembly.GetManifestResourceStream("RaltaLia.LVRts.Resources.SelectedProbeDD1.ico"));
            instrumentProbe1 = LVInstruments.LVOscilloscope;
            lvProbeImages[3] = new LVInteractiveDisplayPanel.LVProbeImage(bmp, bmpSel, LVInteractiveDisplayPanel.ProbeEnd.Dual, LVInteractiveDisplayPanel.ProbeGrab.No, instrumentProbe1);

            bmp = new System.Drawing.Bitmap(this.GetType().Assembly.GetManifestResourceStream("RaltaLia.LVRts.Resources.ProbeDD2.ico"));
            bmpSel = new System.Drawing.Bitmap(this.GetType().Assembly.GetManifestResourceStream("RaltaLia.LVRts.Resources.SelectedProbeDD2.ico"));
            instrumentProbe1 = LVInstruments.LVOscilloscope;
            lvProbeImages[4] = new LVInteractiveDisplayPanel.LVProbeImage(bmp, bmpSel, LVInteractiveDisplayPanel.ProbeEnd.Dual, LVInteractiveDisplayPanel.ProbeGrab.No, instrumentProbe1);

            schemasDisplayPanel.SetProbeImages(lvProbeImages);
        }

        public void CreatePc(LVInteractiveDisplayPanel schemasDisplayPanel, System.Drawing.PointF location, System.Drawing.SizeF size)
        {
            // The bitmap comes from the project's strongly typed resources, not from a manifest
            // stream name.
            System.Drawing.Bitmap bmp = global::RaltaLia.RadarCommon.Properties.Resources.PC;

            // Only layer 0 is used. If the panel has no such layer, the method returns without
            // adding anything.
            LVGraphicLayer layer = schemasDisplayPanel.GetLayer(0);
            if (layer == null)
            {
                return;
            }

            // The id is offset from the layer's item count. For example, a layer holding 3 items
            // gives id 10003 and the name BMPIMAGE_10003.
            int id = layer.Count + 10000;
            LVBmpImage image = new LVBmpImage(new System.Drawing.RectangleF(location, size), bmp)
            {
                Id = id,
                Name = "BMPIMAGE_" + id.ToString()
            };

            layer.Add(image);
        }
    }
}
