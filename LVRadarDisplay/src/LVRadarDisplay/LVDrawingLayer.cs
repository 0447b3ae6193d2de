/*
 * Defines the radar layer hierarchy: a base with a required Draw and empty lifecycle hooks, a base
 * that drives acquisition clients, and a background layer that draws the geography image on a
 * disc. The background layer loads a texture from the GeographyFileName setting and fills a
 * dynamic vertex buffer with three vertices per sector. Draw renders that buffer. Setting-change
 * events are its update path: a new file rebuilds both texture and buffer, while an alpha or range
 * change only rewrites the existing vertices.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Diagnostics;
using RaltaLia.Drawing.D3D;
using RaltaLia.Drawing;
using RaltaLia.Acq;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
	/// <summary>
	/// Base for display layers; Draw is required, while Exit, ResetDisplay, DeleteLayer and
	/// RecreateLayer do nothing by default, so subclasses override only the hooks they need.
	/// </summary>
	public abstract class LVRadarLayer : RaltaLia.Drawing.IDrawable
	{
		public abstract void Draw(IDrawingEngine aDrawingEngine);

		public LVRadarLayer()
		{
		}

		public virtual void Exit()
		{
		}

		public virtual void ResetDisplay()
		{
		}

		public virtual void DeleteLayer()
		{
		}

		public virtual void RecreateLayer()
		{
		}
	}
        
	/// <summary>
	/// Layer fed by acquisition clients. Each client gets delegates to this instance's
	/// InitializeAcq and UpdateData, so the subclass overrides serve every client; the list is what
	/// Exit, ResumeThread and SuspendThread forward to.
	/// </summary>
	public abstract class LVRadarLayerAcq : LVRadarLayer
	{
		private System.Collections.ArrayList mAcqClients = new System.Collections.ArrayList();

		/// <summary>
		/// Creates a single client with no name.
		/// </summary>
		public LVRadarLayerAcq()
		{
			AddAcqClient(new InitializeAcq(InitializeAcq), new UpdateData(UpdateData));
		}

		/// <summary>
		/// Creates one named client per entry, all sharing the same two callbacks; an empty array
		/// creates no clients, and the forwarding methods then do nothing.
		/// </summary>
		public LVRadarLayerAcq(string[] names)
		{
			for (int i = 0; i < names.Length; i++)
			{
				AddAcqClient(new InitializeAcq(InitializeAcq), new UpdateData(UpdateData), names[i]);
			}
		}

		public override void Exit()
		{
			// The list only ever receives LVAcqClient instances from AddAcqClient, which is what
			// makes this cast hold.
			foreach (LVAcqClient acqClient in mAcqClients)
			{
				acqClient.Exit();
			}
		}


		public void ResumeThread()
		{
			foreach (LVAcqClient acqClient in mAcqClients)
			{
				acqClient.ResumeThread();
			}
		}


		public void SuspendThread()
		{
			foreach (LVAcqClient acqClient in mAcqClients)
			{
				acqClient.SuspendThread();
			}
		}
    
		private void AddAcqClient(InitializeAcq ia, UpdateData ud)
		{
			IAcqClient acqClient = new LVAcqClient(new InitializeAcq(ia), new UpdateData(ud));
			this.mAcqClients.Add(acqClient);
		}



		private void AddAcqClient(InitializeAcq ia, UpdateData ud, string name)
		{
			IAcqClient acqClient = new LVAcqClient(name, new InitializeAcq(ia), new UpdateData(ud));
			this.mAcqClients.Add(acqClient);
		}

		/// <summary>
		/// The subclass supplies an IAcqDataProvider; this method is handed to the clients as a
		/// delegate rather than called here.
		/// </summary>
		protected abstract IAcqDataProvider InitializeAcq();


		/// <summary>
		/// Receives the data of any client, since all clients share this callback.
		/// </summary>
		protected abstract void UpdateData(LVAcqData[] aData);
	}


	/// <summary>
	/// Draws the geographic map as a textured disc made of triangles. Texture scale follows
	/// Range and alpha follows BackgroundAlpha.
	/// </summary>
	public class LVRadarLayerBackground : LVRadarLayer
	{
		private VertexFormats mLayerFormat;
		private VertexBuffer mLayerVertex;
		private Texture mLayerTexture;
		private Device mDevice;
		private IDrawingEngine mDrawingEngine;
		private LVRadarDisplayPanel mDisplayPanel;
		private string mGeographyFileName;
		/// <summary>
		/// CPU copy of the buffer contents, allocated by BuildLayer and reused by RefreshLayer.
		/// </summary>
		private CustomVertex.PositionColoredTextured[] vertices;
		/// <summary>
		/// Radius of the circle sampled in texture coordinates, where 0 to 1 spans the image; 0.5
		/// covers the full image width, 0.125 a quarter of it. Set from Range.
		/// </summary>
		private float rayon = .5f;


		/// <summary>
		/// The engine must be both an LVRadarDisplayPanel and an I3DDrawingEngine, or the casts
		/// throw.
		/// </summary>
		public LVRadarLayerBackground(IDrawingEngine aDrawingEngine)
		{
			mDisplayPanel = (LVRadarDisplayPanel) aDrawingEngine;

			mDevice = ((RaltaLia.Drawing.D3D.I3DDrawingEngine) aDrawingEngine).GetDevice();
			mDrawingEngine = aDrawingEngine;
			LVApp app = LVRadarDisplay.GetApp();
			this.mGeographyFileName = app.Settings[(int)LVRadarDisplaySettings.Setting.GeographyFileName].ToString();
			float maxradius =(float) app.Settings[(int)LVRadarDisplaySettings.Setting.Range].Value;
			// Range maps to rayon in three bands: up to 1.8 gives 0.125, up to 3.6 gives 0.25, and
			// anything larger gives 0.5. For example, Range 2.0 gives 0.25, so a smaller range
			// shows a smaller, magnified part of the map.
			if(maxradius<=1.8f)
				rayon = 0.125f;
			else if(maxradius<=3.6f)
				rayon = 0.25f;
			else
				rayon = .5f;
			// These three subscriptions are how the layer follows setting changes after
			// construction.
			app.Settings[(int)LVRadarDisplaySettings.Setting.GeographyFileName].SettingChanged += new EventHandler(this.OnSettingChanged);
			app.Settings[(int)LVRadarDisplaySettings.Setting.BackgroundAlpha].SettingChanged += new EventHandler(this.OnSettingChanged);
			app.Settings[(int)LVRadarDisplaySettings.Setting.Range].SettingChanged += new EventHandler(this.OnSettingChanged);
			InitializeLayer(mDrawingEngine, mDisplayPanel.ClientSize.Height);
		}


		/// <summary>
		/// Disposes texture and vertex buffer and nulls them, so that RecreateLayer or a file
		/// change creates fresh ones.
		/// </summary>
		public override void DeleteLayer()
		{
			if (mLayerTexture != null)
			{
				mLayerTexture.Dispose();
				mLayerTexture = null;
			}

			if (mLayerVertex != null)
			{
				mLayerVertex.Dispose();
				mLayerVertex = null;
			}
		}


		public override void RecreateLayer()
		{
			InitializeLayer(mDrawingEngine, this.mDisplayPanel.ClientSize.Height);
		}


		/// <summary>
		/// Draws the buffer as a triangle fan with the map texture; the count argument is derived
		/// from SectorNumber * 3 - 2.
		/// </summary>
		public override void Draw(RaltaLia.Drawing.IDrawingEngine aDrawingEngine)
		{
			((I3DDrawingEngine) aDrawingEngine).Render(mLayerVertex, mLayerFormat, LVRTSDisplayConstants.SectorNumber * 3 - 2, mLayerTexture, PrimitiveType.TriangleFan, false);
		}
        
		protected void OnSettingChanged(object sender, EventArgs args)
		{
			// The sender is the LVSetting whose value changed; its Id selects the case.
			switch ((LVRadarDisplaySettings.Setting)((LVSetting) sender).Id)
			{
				// A new file needs a new texture, so both resources are disposed and then fully
				// rebuilt.
				case LVRadarDisplaySettings.Setting.GeographyFileName :
					this.mGeographyFileName = (string) ((LVSetting) sender).Value;
					if (this.mLayerTexture != null)
					{
						this.mLayerTexture.Dispose();
						this.mLayerTexture = null;
					}
					if (this.mLayerVertex != null)
					{
						this.mLayerVertex.Dispose();
						this.mLayerVertex = null;
					}
					this.InitializeLayer(this.mDrawingEngine, mDisplayPanel.ClientSize.Height);
					break;

				// Alpha only changes vertex colors, so the existing buffer is rewritten in place.
				case LVRadarDisplaySettings.Setting.BackgroundAlpha :
					this.RefreshLayer(this.mDisplayPanel.ClientSize.Height);
					break;
				// Range changes texture coordinates through rayon, using the same bands as the
				// constructor, and then the vertices are rewritten.
				case LVRadarDisplaySettings.Setting.Range:
				{
					float maxradius =(float) ((LVSetting) sender).Value;
					if(maxradius<=1.8f)
						rayon = 0.125f;
					else if(maxradius<=3.6f)
						rayon = 0.25f;
					else
						rayon = .5f;
					this.RefreshLayer(mDisplayPanel.ClientSize.Height);
				}
				break;
			}
		}


		/// <summary>
		/// Loads the texture and builds the buffer. Any exception is written to Trace and not
		/// rethrown.
		/// </summary>
		private void InitializeLayer(RaltaLia.Drawing.IDrawingEngine aDrawingEngine, int displaySize)
		{
			try
			{
				ImageInformation ii = new ImageInformation();
				ii.Width = 0;
				ii.Height = 0;
				System.Text.StringBuilder info = new System.Text.StringBuilder();
				Caps c = Manager.GetDeviceCaps(0, DeviceType.Hardware);

				// A missing file shows an error box and leaves ii at 0 by 0, which the size check
				// below rejects when that branch applies.
				try
				{
					ii = TextureLoader.ImageInformationFromFile(mGeographyFileName);
				}
				catch ( System.IO.FileNotFoundException ex )
				{
					LVErrorMessageBox dlg = new LVErrorMessageBox( ex.Message );
					dlg.Show();
				}

				// When the hardware caps report SupportsCubeMapPower2, the file is loaded only if
				// both sizes are nonzero and even and the height fits MaxTextureHeight; otherwise
				// a localized message with the limits goes into info. Without that cap the file is
				// loaded with no size check.
				if (c.TextureCaps.SupportsCubeMapPower2)
				{
					if (ii.Height != 0 && ii.Width != 0 && (ii.Height % 2) == 0 && (ii.Width % 2) == 0)
					{
						if (c.MaxTextureHeight >= ii.Height && c.MaxTextureWidth >= c.MaxTextureWidth)
						{
							this.mLayerTexture = TextureLoader.FromFile(((I3DDrawingEngine) aDrawingEngine).GetDevice(), mGeographyFileName);
						}
						else
						{
							info.AppendFormat(LVLanguage.GetText( "LKEY_3", System.Reflection.Assembly.GetExecutingAssembly() ) , c.MaxTextureHeight, c.MaxTextureWidth); 
						}
					}

				}
				else
				{
							this.mLayerTexture = TextureLoader.FromFile(((I3DDrawingEngine) aDrawingEngine).GetDevice(), mGeographyFileName);
				}

				// BuildLayer runs even when no texture was loaded.
				this.BuildLayer(displaySize);
			}
			catch (System.Exception ex)
			{
				Trace.WriteLine("LVRadarLayerBackground : " + ex.Message);
			}
		}

		/// <summary>
		/// Allocates a new buffer of SectorNumber * 3 vertices and fills it, after disposing any
		/// previous buffer.
		/// </summary>
		private void BuildLayer(int displaySize)
		{
			float width = 0.5f;
			if (this.mLayerVertex != null)
			{
				this.mLayerVertex.Dispose();
			}
			this.mLayerFormat = VertexFormats.Position | VertexFormats.Diffuse | VertexFormats.Texture1;
			Usage layerUsage = Usage.WriteOnly | Usage.Dynamic;
			// Devices created with software vertex processing need buffers created with
			// SoftwareProcessing usage.
			if (this.mDevice.CreationParameters.Behavior.SoftwareVertexProcessing)
			{
				layerUsage |= Usage.SoftwareProcessing;
			}

			this.mLayerVertex = new VertexBuffer(typeof(CustomVertex.PositionColoredTextured), LVRTSDisplayConstants.SectorNumber * 3, ((I3DDrawingEngine) mDrawingEngine).GetDevice(), 
				layerUsage, this.mLayerFormat, Pool.Default);
			VertexBuffer vb = this.mLayerVertex;
			GraphicsStream verts = vb.Lock(0, 0, LockFlags.NoOverwrite);

			vertices = new CustomVertex.PositionColoredTextured[LVRTSDisplayConstants.SectorNumber * 3];

			float vvalue = 0;
			int index = 0;
			// BackgroundAlpha is scaled by 2.55 and truncated, so 100 gives 255 and 50 gives 127.
			// All four color channels get that value.
			int trans = (int) (Convert.ToSingle(LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.BackgroundAlpha].Value) * 2.55f);
			// Each pass writes three vertices, advancing i twice inside the body and once in the
			// header: the center, then the rim points at sector index and index + 1.
			for (int i = 0; i < LVRTSDisplayConstants.SectorNumber * 3; i++)
			{
				vertices[i].Color = Color.FromArgb(trans, trans, trans, trans).ToArgb();
				vertices[i].X = 0;
				vertices[i].Y = 0;
				vertices[i].Z = 0.5f;
				vertices[i].Tu = 0.5f;
				vertices[i].Tv = 0.5f;
				i++;
				vertices[i].Color = Color.FromArgb(trans, trans, trans, trans).ToArgb();
				// Rim vertices lie on a circle of radius width (0.5) around the origin.
				vertices[i].X = (float) (Cosinus(LVRTSDisplayConstants.SectorAngle * index) * width);
				vertices[i].Y = (float) (Sinus(LVRTSDisplayConstants.SectorAngle * index) * width);
				vertices[i].Z = 0.5f;
				// Texture coordinates use the same angle on a circle of radius rayon around the
				// image center (0.5, 0.5).
				vertices[i].Tu = (float) (Cosinus(LVRTSDisplayConstants.SectorAngle * index) * rayon + 0.5);
				vertices[i].Tv = vvalue = (float) (Sinus(LVRTSDisplayConstants.SectorAngle * index) * rayon);
				// Both branches equal 0.5 - vvalue, which flips Y because texture v grows
				// downward. For example, at 90 degrees with rayon 0.25 this gives Tu = 0.5 and Tv
				// = 0.25.
				vertices[i].Tv = vvalue <= 0 ? Math.Abs(vvalue) + 0.5f : 0.5f - vvalue;
				i++;
				vertices[i].Color = Color.FromArgb(trans, trans, trans, trans).ToArgb();
				vertices[i].X = (float) (Cosinus(LVRTSDisplayConstants.SectorAngle * (index + 1)) * width);
				vertices[i].Y = (float) (Sinus(LVRTSDisplayConstants.SectorAngle * (index + 1)) * width);
				vertices[i].Z = 0.5f;
				vertices[i].Tu = (float) (Cosinus(LVRTSDisplayConstants.SectorAngle * (index + 1)) * rayon + 0.5);
				vertices[i].Tv = vvalue = (float) (Sinus(LVRTSDisplayConstants.SectorAngle * (index + 1)) * rayon);
				vertices[i].Tv = vvalue <= 0 ? Math.Abs(vvalue) + 0.5f : 0.5f - vvalue; 
				index++;
			}

			verts.Write(vertices);
			vb.Unlock();
		}

		/// <summary>
		/// Rewrites the existing buffer with the current alpha and rayon, reusing the vertices
		/// array. It does nothing when no buffer exists.
		/// </summary>
		private void RefreshLayer(int displaySize)
		{
			if (this.mLayerVertex != null)
			{
				float width = 0.5f;
				VertexBuffer vb = this.mLayerVertex;
				GraphicsStream verts = vb.Lock(0, 0, LockFlags.NoOverwrite);

				float vvalue = 0;
				int index = 0;
				int trans = (int) (Convert.ToSingle(LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.BackgroundAlpha].Value) * 2.55f);
				for (int i = 0; i < LVRTSDisplayConstants.SectorNumber * 3; i++)
				{
					vertices[i].Color = Color.FromArgb(trans, trans, trans, trans).ToArgb();
					vertices[i].X = 0;
					vertices[i].Y = 0;
					vertices[i].Z = 0.5f;
					vertices[i].Tu = 0.5f;
					vertices[i].Tv = 0.5f;
					i++;
					vertices[i].Color = Color.FromArgb(trans, trans, trans, trans).ToArgb();
					vertices[i].X = (float) (Cosinus(LVRTSDisplayConstants.SectorAngle * index) * width);
					vertices[i].Y = (float) (Sinus(LVRTSDisplayConstants.SectorAngle * index) * width);
					vertices[i].Z = 0.5f;
					vertices[i].Tu = (float) (Cosinus(LVRTSDisplayConstants.SectorAngle * index) * rayon + 0.5);
					vertices[i].Tv = vvalue = (float) (Sinus(LVRTSDisplayConstants.SectorAngle * index) * rayon);
					vertices[i].Tv = vvalue <= 0 ? Math.Abs(vvalue) + 0.5f : 0.5f - vvalue;
					i++;
					vertices[i].Color = Color.FromArgb(trans, trans, trans, trans).ToArgb();
					vertices[i].X = (float) (Cosinus(LVRTSDisplayConstants.SectorAngle * (index + 1)) * width);
					vertices[i].Y = (float) (Sinus(LVRTSDisplayConstants.SectorAngle * (index + 1)) * width);
					vertices[i].Z = 0.5f;
					vertices[i].Tu = (float) (Cosinus(LVRTSDisplayConstants.SectorAngle * (index + 1)) * rayon + 0.5);
					vertices[i].Tv = vvalue = (float) (Sinus(LVRTSDisplayConstants.SectorAngle * (index + 1)) * rayon);
					vertices[i].Tv = vvalue <= 0 ? Math.Abs(vvalue) + 0.5f : 0.5f - vvalue; 
					index++;
				}

				verts.Write(vertices);
				vb.Unlock();
			}
		}


		/// <summary>
		/// Takes degrees: 90 becomes PI/2, so the cosine is 0.
		/// </summary>
		private double Cosinus(double iAngle)
		{
			return Math.Cos(iAngle * 2 * Math.PI / 360);
		}


		private double Sinus(double iAngle)
		{
			return Math.Sin(iAngle * 2 * Math.PI / 360);
		}
	}
}
