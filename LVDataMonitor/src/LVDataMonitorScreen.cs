/*
 * Draws a bar-graph monitor on a canvas 256 units high, with one column per channel value and a
 * thin threshold marker for each, over a dotted grid. The constructor fixes the sizes and builds
 * the dotted style and the single graphic layer. It adds the grid lines and then the column and
 * threshold rectangles to that layer, and registers the layer. UpdateData then rescales each
 * column and marker from the channel's values, alarm flags and thresholds against MaxValue.
 */
namespace RaltaLia.SyriLio.LVDataMonitor
{
	using System;
	using System.Drawing;
	using RaltaLia.SyriLio.BeldaVia.Data;
	using RaltaLia.Instruments;
	using RaltaLia.Acq;
	using RaltaLia.Drawing;

	/// <summary>
	/// Summary description for LVDataMonitorScreen.
	/// </summary>
	public class LVDataMonitorScreen:LVScreen
	{		
		/// <summary>
		/// Vertical grid lines, one fewer than the number of columns, each placed between two
		/// neighbouring columns.
		/// </summary>
		private LVPolyline[] mVDottedLines;
		private LVPolyline[] mHDottedLines;
		
		/// <summary>
		/// Value bars and threshold markers share index i with each other and with the arrays
		/// UpdateData reads; both arrays have mNbrColumns entries.
		/// </summary>
		private LVRectangle[] mNormalColumns;
		private LVRectangle[] mThresholdColumns;
		
		private LVDisplayInfo mDottedDisplayInfo;

		private LVGraphicLayer mGraphicLayer;
		
		/// <summary>
		/// Canvas height in drawing units, with Y = 0 at the top; value, threshold and grid Y
		/// positions are all scaled to it.
		/// </summary>
		private const short MAX_HEIGHT = 256;

		// 1.475V max sur l'échelle
		private float mMaxValue;
		private int mNbrColumns;
		/// <summary>
		/// Gap between columns, which the constructor keeps odd.
		/// </summary>
		private int mSpacing;
		private float mColumnsWidth;

		/// <summary>
		/// Number of horizontal grid rows, read only when the grid is built, so a later NbrRows
		/// change leaves the existing lines as they are.
		/// </summary>
		private int mHorizontalScale;
		private int mThresholdHeight;

		public LVDataMonitorScreen(int nbr, int space)
		{
			AllowStretch = true;
			AntiAlias = false;
			this.mMinZoomFactor = (float)0.25;
			this.BackColor = Color.Black;

			// Even spacing is made odd: 4 becomes 3 and 0 becomes 1, while 5 stays 5.
			if( space % 2 == 0 )
			{
				if( space == 0 )
					space++;
				else
					space--;
			}

			mSpacing = space;
			mNbrColumns = nbr;
			mColumnsWidth = 10;
			mMaxValue = (float)1.475;

			// Both values are set before the layers are built, because they size the horizontal
			// grid array and the initial rectangles.
			mHorizontalScale = 15;
			mThresholdHeight = 2;

			// The order matters: the dotted style and the layer must exist before grid lines are
			// created and added, and grid lines go into the layer before the columns.
			InitializeDrawingTools();
			CreateBackGroundLayer();

			CreateGraphicLayers();			
			AddLayer(mGraphicLayer);						

			MouseDown += new System.Windows.Forms.MouseEventHandler(this.LVDataMonitorScreen_MouseDown);			
		}

		/// <summary>
		/// Left empty; values reach this screen through UpdateData instead.
		/// </summary>
		public override void SetData(LVAcqData[] data)
		{							
			
		}


		/// <summary>
		/// Each of the three arrays must have at least NbrColumns entries, since every column index
		/// is read from them.
		/// </summary>
		public void UpdateData(LVDataMonitorChannel data)
		{	
			float[] fftValues = data.FftValues;
			bool[] isOutOfRange = data.AlarmValues;
			float[] seuil = data.ThresholdValues;

			for( int i = 0; i < this.mNormalColumns.Length; i++ )
			{	
				// Values above MaxValue are clamped and written back into the array obtained from
				// FftValues.
				if( fftValues[i] > mMaxValue )
					fftValues[i] = mMaxValue;

				PointF p1 = (PointF)mNormalColumns[i].Points.GetValue(0);					
				// Y grows downward, so the top sits at (max - v) * 256 / max and the bottom always
				// lands at 256. With max 1.475 and v 0.7375, the top is 128 and the height is 128.
				p1.Y = (MaxValue - fftValues[i]) * MAX_HEIGHT/MaxValue;

				PointF p2 = new PointF(p1.X + mNormalColumns[i].Width, p1.Y + ((fftValues[i] * MAX_HEIGHT)/mMaxValue));				

				PointF[] points = new PointF[] {p1, p2};
				mNormalColumns[i].Points = points;
				mNormalColumns[i].Height = (fftValues[i] * MAX_HEIGHT)/mMaxValue;

				// The alarm flag selects red, and otherwise green, for both fill and border.
				if( !isOutOfRange[i] )
				{
					mNormalColumns[i].FillColor = Color.Green;
					mNormalColumns[i].BorderColor = Color.Green;
				}
				else
				{
					mNormalColumns[i].FillColor = Color.Red;
					mNormalColumns[i].BorderColor = Color.Red;
				}

				// On borne le seuil à la valeur max.
				if( seuil[i] > mMaxValue)
				{					
					seuil[i] = mMaxValue - (this.mThresholdHeight/MAX_HEIGHT);
					// Orange marks a threshold beyond the scale; thresholds within range are
					// white.
					mThresholdColumns[i].FillColor = Color.Orange;
					mThresholdColumns[i].BorderColor = Color.Orange;
				}
				else
				{
					mThresholdColumns[i].FillColor = Color.White;
					mThresholdColumns[i].BorderColor = Color.White;
				}

				// On borne le seuil à la valeur min.
				if( seuil[i] < 0)
				{
					seuil[i] = 0;					
				}
				p1 = (PointF)mThresholdColumns[i].Points.GetValue(0);					
				// Like the column top, this Y is inverted: a full-scale threshold sits at the top edge.
				p1.Y = ((mMaxValue - seuil[i])/mMaxValue) * MAX_HEIGHT;			
				// The marker spans the column's width and extends mThresholdHeight units downward.
				// A threshold of 0.7375 on a 1.475 scale, with the default height of 2, gives a
				// band from 128 to 130.
				p2 = new PointF(p1.X + mNormalColumns[i].Width, p1.Y + this.mThresholdHeight);
				points = new PointF[] {p1, p2};
				mThresholdColumns[i].Points = points;
			}			
		}

		public float getRatio()
		{
			// Total strip width divided by canvas height. For example, 10 columns of width 10 with
			// spacing 3 give (100 + 27) / 256, about 0.496.
			return ((mNbrColumns * mColumnsWidth) + ((mNbrColumns - 1) * mSpacing)) / MAX_HEIGHT;
		}

		#region "Getter - Setter"
		public int NbrColumns
		{
			get
			{
				return mNbrColumns;
			}
		}

		public int NbrRows
		{
			get
			{
				return mHorizontalScale;
			}
			set
			{
				mHorizontalScale = value;
			}
		}

		/// <summary>
		/// A new value takes effect at the next UpdateData; columns already shown are not rescaled
		/// here.
		/// </summary>
		public float MaxValue
		{
			get
			{
				return mMaxValue;
			}
			set
			{
				mMaxValue = value;
			}
		}

		public int ThresholdHeight
		{
			get
			{
				return mThresholdHeight;
			}
			set
			{
				// The existing threshold rectangles get the new height and the control is redrawn.
				// UpdateData also uses this value for each marker's lower corner.
				mThresholdHeight = value;
				for( int i = 0; i < this.mThresholdColumns.Length; i++ )
				{					
					this.mThresholdColumns[i].Height = mThresholdHeight;
				}
				this.Invalidate();
			}
		}
		#endregion

		private void InitializeDrawingTools()
		{
			// Thin gray dashed border style shared by every grid line.
			mDottedDisplayInfo = new LVDisplayInfo(Color.Gray, LVDisplayInfo.ColorMode.Border);
			mDottedDisplayInfo.Pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			mDottedDisplayInfo.Pen.Width = 0.2f;

			mGraphicLayer = new LVGraphicLayer();
			// The layer is visible for zoom factors from 0 to 15.
			mGraphicLayer.MinVisibleZoom = 0;
			mGraphicLayer.MaxVisibleZoom = 15;
		}

		private void CreateGraphicLayers()
		{
			this.mNormalColumns = new LVRectangle[mNbrColumns];
			this.mThresholdColumns = new LVRectangle[mNbrColumns];

			// Both rectangles of a column start at the same place, with width mColumnsWidth and
			// height mThresholdHeight, and UpdateData later moves them. Each loop step shifts X by
			// the width plus the spacing.
			PointF TopLeftPoint = new PointF( 0, 0 );
			PointF BottomRightPoint = new PointF( mColumnsWidth, mThresholdHeight);

			for( int i = 0; i < mNbrColumns; i++ )
			{				
				mNormalColumns[i] = new LVRectangle(TopLeftPoint, BottomRightPoint, new LVDisplayInfo(System.Drawing.Color.Green, LVDisplayInfo.ColorMode.All), true);
				mThresholdColumns[i] = new LVRectangle(TopLeftPoint, BottomRightPoint, new LVDisplayInfo(System.Drawing.Color.White, LVDisplayInfo.ColorMode.All), true);

				mGraphicLayer.Add(mNormalColumns[i]);
				mGraphicLayer.Add(mThresholdColumns[i]);

				TopLeftPoint.X = TopLeftPoint.X + mColumnsWidth + mSpacing;
				BottomRightPoint.X = BottomRightPoint.X + mColumnsWidth + mSpacing;
			}			
		}

		private void CreateBackGroundLayer()
		{			
			// The first vertical line's x is width + spacing/2 + 1, using integer halving: width
			// 10 and spacing 3 give 12. Each later line sits width + spacing further right.
			PointF TopLeftPoint = new PointF( (mColumnsWidth + (mSpacing/2)) + 1, 0 );
			PointF BottomRightPoint = new PointF( (mColumnsWidth + (mSpacing/2)) + 1, MAX_HEIGHT);

			PointF[] points = new PointF[] {TopLeftPoint, BottomRightPoint};
			float rowSpacing = ((float)MAX_HEIGHT/mHorizontalScale);

			// At least one column and at least one row are needed, since a count of 0 gives an
			// array length of -1, which throws.
			this.mVDottedLines = new LVPolyline[mNbrColumns-1];
			this.mHDottedLines= new LVPolyline[mHorizontalScale-1];

			
			for( int i = 0; i < mNbrColumns - 1; i++ )
			{											
				this.mVDottedLines[i] = new LVPolyline(points, mDottedDisplayInfo);
				this.mVDottedLines[i].Id = i;
				this.mVDottedLines[i].Name = "VerticalGridLine" + i.ToString();

				mGraphicLayer.Add(mVDottedLines[i]);				
				
				// On prépare les courbes pour l'itération suivante
				TopLeftPoint = (PointF)points.GetValue(0);									
				SizeF decalage = new SizeF(mColumnsWidth + mSpacing, 0);
				TopLeftPoint = TopLeftPoint + decalage;

				BottomRightPoint = (PointF)points.GetValue(1);					
				BottomRightPoint = BottomRightPoint + decalage;
				
				points = new PointF[] {TopLeftPoint, BottomRightPoint};
			}

			/* Generation des lignes horizontales */			
			TopLeftPoint = new PointF( 0, (float)Math.Round(rowSpacing) );
			// Horizontal lines span the full strip width, the same width that getRatio divides by
			// 256.
			BottomRightPoint = new PointF( (mNbrColumns * mColumnsWidth) + ((mNbrColumns - 1) * mSpacing), (float)Math.Round(rowSpacing));
			points = new PointF[] {TopLeftPoint, BottomRightPoint};
			
			for( int i = 0; i < mHorizontalScale-1; i++ )
			{
				mHDottedLines[i] = new LVPolyline(points, mDottedDisplayInfo);				
				mHDottedLines[i].Id = i;
				mHDottedLines[i].Name = "HorizontalGridLine" + i.ToString();

				mGraphicLayer.Add(mHDottedLines[i]);

				// On prépare les courbes pour l'itération suivante
				TopLeftPoint = (PointF)points.GetValue(0);									
				// Only the first row's Y is rounded and later rows add the unrounded spacing. With
				// 15 rows, the lines fall at 17, then about 34.07, 51.13 and so on.
				SizeF decalage = new SizeF(0, rowSpacing);				
				TopLeftPoint = TopLeftPoint + decalage;

				BottomRightPoint = (PointF)points.GetValue(1);					
				BottomRightPoint = BottomRightPoint + decalage;
				
				points = new PointF[] {TopLeftPoint, BottomRightPoint};
			}
		}

		private void LVDataMonitorScreen_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The cast assumes the screen sits in an LVDataMonitorDisplayWindow; any other host
			// form throws InvalidCastException.
			LVDataMonitorDisplayWindow parent = (LVDataMonitorDisplayWindow)this.FindForm();
			parent.Focus();	

		}
	}
}
