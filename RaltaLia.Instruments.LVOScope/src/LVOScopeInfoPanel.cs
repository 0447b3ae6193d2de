#region "Imports"

using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.Localization;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

#endregion

namespace RaltaLia.Instruments.LVOScope
{
	#region "Classes"

	/// <summary> This class contains the methods property for the information panel. </summary>
	public partial class LVOScopeInfoPanel : UserControl
	{
		#region "Attributs"

		private RaltaLia.Windows.Forms.LVLabel mLabelAzimuth;
		private RaltaLia.Windows.Forms.LVLabel mLabelAzimuthValue;
		private RaltaLia.Windows.Forms.LVLabel mLabelRange;
		private RaltaLia.Windows.Forms.LVLabel mLabelRangeValue;
		private RaltaLia.Windows.Forms.LVLabel mLabelRGD;
		private RaltaLia.Windows.Forms.LVLabel mLabelRGDValue;
		private RaltaLia.Windows.Forms.LVLabel mLabelScale;
		private RaltaLia.Windows.Forms.LVLabel mLabelScaleValue;
		private RaltaLia.Windows.Forms.LVLabel mLabelStatus;
		private System.Windows.Forms.Panel mPanelAzimuth;
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider mLVLanguagePropertyProvider;
		private System.Windows.Forms.Panel mPanelRGD;

		#endregion

		#region "Constructors"

		/// <summary>
		///     Create a new instance of the LVOScopeInfoPanel class. Add the event linked to the Translate event from the LVLanguage class. Add
		///     the event linked to the OnSizeChanged event from the LVOScopeInfoPanel class
		/// </summary>
		public LVOScopeInfoPanel()
		{
			// Double buffering together with painting everything in WM_PAINT avoids flicker when
			// the frames are redrawn. ResizeRedraw invalidates the panel when it is resized.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
                this.SetStyle(ControlStyles.ResizeRedraw, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			
			InitializeComponent();

			// This handler is unsubscribed in Dispose. The static Translate subscription below is
			// removed there too.
			this.SizeChanged += LVOScopeInfoPanel_SizeChanged;
			
			// Translate is a static event, so the panel stays reachable from it for as long as it
			// is subscribed.
			LVLanguage.Translate += OnTranslate;
		}

		#endregion

		#region "Properties"

		/// <summary> Represent the ForeColor for all the text of the information panel. </summary>
		public Color TextColor
		{
			set
			{
				// The status label is left out on purpose, because its colour comes from the
				// tracker status in UpdateStatus.
				mLabelAzimuthValue.ForeColor = value;
				mLabelAzimuth.ForeColor = value;
				mLabelRange.ForeColor = value;
				mLabelRangeValue.ForeColor = value;
				mLabelRGD.ForeColor = value;
				mLabelRGDValue.ForeColor = value;
				mLabelScale.ForeColor = value;
				mLabelScaleValue.ForeColor = value;
			}
		}
		
		/// <summary> Represent the BackColor for all the panel. </summary>
		public Color BackgroundColor
		{
			set { this.BackColor = value; }
		}
		
		/// <summary> Represent the text for the label scale . </summary>
		public string ScaleText
		{
			set { this.mLabelScaleValue.Text = value; }
		}
		
		/// <summary > Represent the text for the label range . </summary >
		public string RangeText
		{
			set { this.mLabelRangeValue.Text = value; }
		}
		
		/// <summary > Represent the text for the label rangeGateDistance . </summary >
		public string RGDText
		{
			set { this.mLabelRGDValue.Text = value; }
		}
		
		/// <summary > Represent the text for the label azimuth . </summary >
		public string AzimuthText
		{
			set { this.mLabelAzimuthValue.Text = value; }
			}
		#endregion

		#region "Methods"

		/// <summary>
		///     This method refreshes the displayed tracker status in the panel with the module's current status.
		/// </summary>
		public void UpdateStatus()
		{
			// The status setting is read from the running application's module settings. Each
			// branch sets both the text and the colour, so the status frame drawn in OnPaint
			// follows the same colour. A status outside Locked, Manual and Scan leaves the label as
			// it was.
			if ((LVTrackerInfoData.TrackerStatus)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Status].Value ==
				LVTrackerInfoData.TrackerStatus.Locked)
			{
				this.mLabelStatus.Text = LVLanguage.GetText("LKEY_30", Assembly.GetExecutingAssembly());
				this.mLabelStatus.ForeColor = LVOScopeGraphicPanel.STATUS_LOCKED;
			}
			else if (
				(LVTrackerInfoData.TrackerStatus)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Status].Value ==
				LVTrackerInfoData.TrackerStatus.Manual)
			{
				this.mLabelStatus.Text = LVLanguage.GetText("LKEY_31", Assembly.GetExecutingAssembly());
				this.mLabelStatus.ForeColor = LVOScopeGraphicPanel.STATUS_MANUAL;
			}
			else if (
				(LVTrackerInfoData.TrackerStatus)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Status].Value ==
				LVTrackerInfoData.TrackerStatus.Scan)
			{
				this.mLabelStatus.Text = LVLanguage.GetText("LKEY_32", Assembly.GetExecutingAssembly());
				this.mLabelStatus.ForeColor = LVOScopeGraphicPanel.STATUS_SCAN;
			}
			
		}
		
		/// <summary>
		/// Draws the panel's frames and texts onto a print Graphics using the controls' current
		/// positions. It draws in black instead of the screen colours, except for the status, which
		/// keeps its status colour. Child labels inside the two sub-panels are offset by their
		/// panel location, because their Location is relative to that panel.
		/// </summary>
		public void Print (Graphics g)
		{
			
			Pen p = new Pen( Color.Black, 2 );
			Brush _Brush = new SolidBrush( this.mLabelStatus.ForeColor );
			
			g.DrawRectangle(p, new Rectangle(mLabelStatus.Location, this.mLabelStatus.ClientRectangle.Size));
			g.DrawRectangle(p, new Rectangle(mLabelScale.Location, new Size(mLabelScale.ClientRectangle.Size.Width + mLabelScaleValue.ClientRectangle.Size.Width, mLabelScale.ClientRectangle.Size.Height + mLabelRange.ClientRectangle.Size.Height)));
			// The frame geometry is the same as in OnPaint, so both outputs stay aligned when the
			// layout changes.
			g.DrawRectangle(p, new Rectangle(mPanelRGD.Location, new Size(mPanelAzimuth.Location.X - mPanelRGD.Location.X + mPanelAzimuth.ClientRectangle.Size.Width, mPanelAzimuth.ClientRectangle.Size.Height)));
			
			g.DrawLine (p, (float) mPanelAzimuth.Location.X, (float)mPanelAzimuth.Location.Y, (float)mPanelAzimuth.Location.X, (float)mPanelAzimuth.Location.Y + (float) mPanelAzimuth.ClientRectangle.Size.Height);

			var drawFormatCenter = new StringFormat();
            		drawFormatCenter.Alignment = StringAlignment.Center;
            		drawFormatCenter.LineAlignment = StringAlignment.Center;
            
			var drawFormatLeft = new StringFormat();
            		drawFormatLeft.Alignment = StringAlignment.Near;
            		drawFormatLeft.LineAlignment = StringAlignment.Center;
			
			var drawFormatRight = new StringFormat();
            		drawFormatRight.Alignment = StringAlignment.Far;
            		drawFormatRight.LineAlignment = StringAlignment.Center;
            //Update text
            			g.DrawString(this.mLabelStatus.Text,mLabelStatus.Font, _Brush ,new RectangleF(mLabelStatus.Location, mLabelStatus.ClientSize) , drawFormatCenter);
			// The alignment follows each label's TextAlign in the designer: the azimuth caption is
			// right-aligned and the other texts are left-aligned.
			g.DrawString(this.mLabelAzimuth.Text,this.mLabelAzimuth.Font, p.Brush, new RectangleF( new PointF((float)(mPanelAzimuth.Location.X + mLabelAzimuth.Location.X) , (float)(mPanelAzimuth.Location.Y + mLabelAzimuth.Location.Y))  , mLabelAzimuth.ClientSize) , drawFormatRight);
			g.DrawString(this.mLabelAzimuthValue.Text, this.mLabelAzimuthValue.Font, p.Brush, new RectangleF( new PointF((float)(mPanelAzimuth.Location.X + mLabelAzimuthValue.Location.X) , (float)(mPanelAzimuth.Location.Y + mLabelAzimuthValue.Location.Y))  , mLabelAzimuthValue.ClientSize) , drawFormatLeft);
			g.DrawString(this.mLabelRGD.Text, this.mLabelRGD.Font, p.Brush, new RectangleF( new PointF((float)(mPanelRGD.Location.X + mLabelRGD.Location.X) , (float)(mPanelRGD.Location.Y + mLabelRGD.Location.Y))  , mLabelRGD.ClientSize) , drawFormatLeft);
			g.DrawString(this.mLabelRGDValue.Text, this.mLabelRGDValue.Font, p.Brush, new RectangleF( new PointF((float)(mPanelRGD.Location.X + mLabelRGDValue.Location.X), (float)(mPanelRGD.Location.Y + mLabelRGDValue.Location.Y))  , mLabelRGDValue.ClientSize) , drawFormatLeft);
		
			g.DrawString(this.mLabelScale.Text, this.mLabelScale.Font, p.Brush, new RectangleF( mLabelScale.Location , mLabelScale.ClientSize) , drawFormatLeft);
			g.DrawString(this.mLabelScaleValue.Text, this.mLabelScaleValue.Font, p.Brush, new RectangleF( mLabelScaleValue.Location , mLabelScaleValue.ClientSize) , drawFormatLeft);
			g.DrawString(this.mLabelRange.Text, this.mLabelRange.Font, p.Brush, new RectangleF( mLabelRange.Location , mLabelRange.ClientSize) , drawFormatLeft);
			g.DrawString(this.mLabelRangeValue.Text, this.mLabelRangeValue.Font, p.Brush, new RectangleF( mLabelRangeValue.Location , mLabelRangeValue.ClientSize) , drawFormatLeft);
			
			// The pen and brush are created for this call, so they are disposed here.
			p.Dispose();
			_Brush.Dispose();
		}

		/// <summary>
		///     The method who handle the closing of the form. It frees the contains resources
		/// </summary>
		/// <param name="disposing">Determined if the app must been closed</param>
		protected override void Dispose(bool disposing)
		{   this.SizeChanged -= LVOScopeInfoPanel_SizeChanged;
			LVLanguage.Translate -= OnTranslate;



			// The designer's component container owns the language property provider, so disposing
			// it releases the provider.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			// Dispose method of the parent
			base.Dispose(disposing);
		}
		/// <summary>
		///  OnPaint on the panel with new resp of the multiple DPI in windows that the resized
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			/**Make the label redimensioning all time to fit with the screen*/
			Graphics graphics = e.Graphics;
			
			// Font sizes are recomputed on every paint from the device DPI: 1080 / DpiX gives
			// 11.25 pt at 96 DPI, matching the designer size, and shrinks as DPI grows (7.5 pt at
			// 144 DPI). This keeps the rendered text roughly constant in pixels instead of letting
			// Windows enlarge it.
			mLabelScale.Font = new Font ("Microsoft Sans Serif", 1080f / graphics.DpiX, FontStyle.Regular, GraphicsUnit.Point, (byte)(0));
			mLabelScaleValue.Font = new Font ("Microsoft Sans Serif", 1080f / graphics.DpiX, FontStyle.Regular, GraphicsUnit.Point, (byte)(0));
			mLabelRange.Font = new Font ("Microsoft Sans Serif", 1080f / graphics.DpiX, FontStyle.Regular, GraphicsUnit.Point, (byte)(0));
			mLabelRangeValue.Font = new Font ("Microsoft Sans Serif", 1080f / graphics.DpiX, FontStyle.Regular, GraphicsUnit.Point, (byte)(0));
			
			mLabelRGD.Font = new Font ("Microsoft Sans Serif", 1080f / graphics.DpiX, FontStyle.Regular, GraphicsUnit.Point, (byte)(0));
			mLabelRGDValue.Font = new Font ("Microsoft Sans Serif", 1080f / graphics.DpiX, FontStyle.Regular, GraphicsUnit.Point, (byte)(0));
		
			
			// Azimuth uses 1152 / DpiX, which is 12 pt at 96 DPI, matching the designer size of
			// the azimuth labels.
			mLabelAzimuth.Font = new Font ("Microsoft Sans Serif", 1152f / graphics.DpiX, FontStyle.Regular, GraphicsUnit.Point, (byte)(0));
			mLabelAzimuthValue.Font = new Font ("Microsoft Sans Serif", 1152f / graphics.DpiX, FontStyle.Regular, GraphicsUnit.Point, (byte)(0));
			// Status uses 2016 / DpiX, which is 21 pt bold at 96 DPI, the designer size of the
			// status label.
			mLabelStatus.Font = new Font ("Microsoft Sans Serif", 2016f / graphics.DpiX, FontStyle.Bold, GraphicsUnit.Point, (byte)(0));
				
			// Fonts are assigned before the base paint and before the frames are drawn, so the
			// frames below use the label sizes of this pass.
			base.OnPaint(e);
			
			Pen penStatus = new Pen( this.mLabelStatus.ForeColor, 2 );
			Pen penScale = new Pen( this.mLabelScale.ForeColor, 2 );
			Pen penRGD= new Pen(this.mLabelRGD.ForeColor, 2);
			
			// The frames are built from label locations and client sizes, so moving or resizing a
			// label in the designer moves its frame with it. The status frame takes the status
			// colour, so it changes with Auto, Manual or Scan.
			e.Graphics.DrawRectangle(penStatus, new Rectangle(mLabelStatus.Location, this.mLabelStatus.ClientRectangle.Size));
			// One frame surrounds the sensitivity and range rows: the width is label plus value
			// (104 + 88 = 192) and the height is the two rows (24 + 32 = 56), both starting at the
			// sensitivity label.
			e.Graphics.DrawRectangle(penScale, new Rectangle(mLabelScale.Location, new Size(mLabelScale.ClientRectangle.Size.Width + mLabelScaleValue.ClientRectangle.Size.Width, mLabelScale.ClientRectangle.Size.Height + mLabelRange.ClientRectangle.Size.Height)));
			// One frame spans from the range gate panel to the right edge of the azimuth panel:
			// 368 - 96 + 144 = 416 wide at designer sizes. It relies on the azimuth panel sitting
			// to the right of the range gate panel on the same row.
			e.Graphics.DrawRectangle(penRGD, new Rectangle(mPanelRGD.Location, new Size(mPanelAzimuth.Location.X - mPanelRGD.Location.X + mPanelAzimuth.ClientRectangle.Size.Width, mPanelAzimuth.ClientRectangle.Size.Height)));
			
			// This vertical line on the left edge of the azimuth panel separates the azimuth area
			// from the range gate distance inside the shared frame.
			e.Graphics.DrawLine (penRGD, (float) mPanelAzimuth.Location.X, (float)mPanelAzimuth.Location.Y, (float)mPanelAzimuth.Location.X, (float)mPanelAzimuth.Location.Y + (float) mPanelAzimuth.ClientRectangle.Size.Height);

				
			// The pens are created on each paint, so they are disposed here to avoid leaking GDI
			// handles.
			penStatus.Dispose();
			penScale.Dispose();
			penRGD.Dispose();
		}

		#endregion

		#region "Event handlers"

		/// <summary>
		///     Handles OnResized, to repaint the form properly.
		/// </summary>
		/// <param name="sender">This Object(Sender) </param>
		/// <param name="e">Event</param>
		private void LVOScopeInfoPanel_SizeChanged(object sender, EventArgs e)
		{
			// Repaint the form.
			this.Refresh();
		}
		
		/// <summary>
		///     This method handles translations of displayed text to respect the language.
		/// </summary>
		/// <param name="sender">Sender of the event(Usually this object)</param>
		/// <param name="e">Description of the event</param>
		private void OnTranslate(object sender, EventArgs e)
		{
			/*
			 *  Check if the LVOscope object has been successfully created 
			 */
			if (LVOScope.GetApp() != null)
			{
			
				// Only the texts are updated here. The status colour is set only by UpdateStatus,
				// so both methods are needed after a status change.
				mLabelAzimuth.Text = LVLanguage.GetText("LKEY_42", Assembly.GetExecutingAssembly());
				mLabelRange.Text = LVLanguage.GetText("LKEY_40", Assembly.GetExecutingAssembly());
				
				// A range value outside the three handled cases leaves the previous text.
				if ((LVTrackerInfoData.TrackerRange)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Range].Value ==
					LVTrackerInfoData.TrackerRange.Range1_8)
				{
					mLabelRangeValue.Text = LVLanguage.GetText("LKEY_33", Assembly.GetExecutingAssembly());
				}
				else if (
					(LVTrackerInfoData.TrackerRange)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Range].Value ==
					LVTrackerInfoData.TrackerRange.Range3_6)
				{
					mLabelRangeValue.Text = LVLanguage.GetText("LKEY_34", Assembly.GetExecutingAssembly());
				}
				else if (
					(LVTrackerInfoData.TrackerRange)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Range].Value ==
					LVTrackerInfoData.TrackerRange.Range7_2)
				{
					mLabelRangeValue.Text = LVLanguage.GetText("LKEY_35", Assembly.GetExecutingAssembly());
				}

				
				mLabelRGD.Text = LVLanguage.GetText("LKEY_41", Assembly.GetExecutingAssembly());
				// The range gate distance is rounded to two decimals and followed by a translated
				// unit. For example, 12.345 gives "12.35" plus the unit. Convert.ToString uses the
				// current culture, so the decimal separator follows it.
				mLabelRGDValue.Text = Convert.ToString(Math.Round(((float) ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.RangeGateDistance].Value), 2)) + " " +LVLanguage.GetText("LKEY_36", Assembly.GetExecutingAssembly());
				
							
				mLabelScale.Text = LVLanguage.GetText("LKEY_39", Assembly.GetExecutingAssembly());
				// A scale value outside _0_5, _1_0 and _2_0 keeps the previous text.
				if(((LVOScopeModuleSettings.Scale)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Scale].Value) == LVOScopeModuleSettings.Scale._0_5)
				{
					mLabelScaleValue.Text = LVLanguage.GetText("LKEY_13", Assembly.GetExecutingAssembly());
				}
				else if (((LVOScopeModuleSettings.Scale)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Scale].Value) == LVOScopeModuleSettings.Scale._1_0)
				{
					mLabelScaleValue.Text = LVLanguage.GetText("LKEY_14", Assembly.GetExecutingAssembly());
				}
				else if (((LVOScopeModuleSettings.Scale)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Scale].Value) == LVOScopeModuleSettings.Scale._2_0)
				{
					mLabelScaleValue.Text = LVLanguage.GetText("LKEY_15", Assembly.GetExecutingAssembly());
				}
				
				if ((LVTrackerInfoData.TrackerStatus)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Status].Value ==
					LVTrackerInfoData.TrackerStatus.Locked)
				{
					this.mLabelStatus.Text = LVLanguage.GetText("LKEY_30", Assembly.GetExecutingAssembly());
				}
				else if (
					(LVTrackerInfoData.TrackerStatus)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Status].Value ==
					LVTrackerInfoData.TrackerStatus.Manual)
				{
					this.mLabelStatus.Text = LVLanguage.GetText("LKEY_31", Assembly.GetExecutingAssembly());
				}
				else if (
					(LVTrackerInfoData.TrackerStatus)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Status].Value ==
					LVTrackerInfoData.TrackerStatus.Scan)
				{
					this.mLabelStatus.Text = LVLanguage.GetText("LKEY_32", Assembly.GetExecutingAssembly());
				}
			}
		}
		
		#endregion
	}

	#endregion
}
