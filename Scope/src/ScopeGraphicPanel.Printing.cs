/*
 * Renders the scope display onto a printed page and makes the panel's measurement readouts
 * available to print code. PrintScopeGraphicPanel switches every graphic item, cursor and curve to
 * black, lets graphicPanel draw itself into the page at the given offset and size, then reads each
 * screen color back from the module's ScopeColorSettings, so the recoloring lasts only around that
 * one Print call. PrintData draws a separate table of cursor, difference, RMS, average and
 * frequency readouts taken straight from the panel's labels, with timebase and channel
 * descriptions beneath it. DoAutoScale asks SelectOptimalScale for a scale per channel and stores
 * the results in ScopeNewSettings, and the remaining properties expose label text and point
 * counts.
 */
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Windows;
using RaltaLia.Localization;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.Scope
{
	/// <summary>
	/// Summary description for ScopeGraphicPanel.
	/// </summary>
	public partial class ScopeGraphicPanel : WeifenLuo.WinFormsUI.Docking.DockContent, ITranslatableContainer
	{
		#region private functions
		/// <summary>
		/// Prints the live panel in black. Items whose text sits on a colored marker get white text
		/// so it stays readable on the black marker. offset and dims are passed unchanged to
		/// graphicPanel.Print. The panel's own item objects are changed in place, so the screen
		/// colors are right again only after the restore section at the end has run.
		/// </summary>
		public void PrintScopeGraphicPanel(System.Drawing.Printing.PrintPageEventArgs e, System.Drawing.Point offset, System.Drawing.Size dims)
		{
			// Fetched up front because the restore section needs each item's screen color; the
			// black pass itself does not read it.
			ScopeColorSettings colorSettings = Scope.GetApp().Module.ColorSettings;
			
			// The grid background and border also go black for printing; afterwards they are
			// restored from BackgroundColor and AxisColor.
			graphicGrid.BackgroundColor = Color.Black;
			graphicGrid.BorderColor = Color.Black;

			graphicGrid.ItemColor = Color.Black;
			graphicHAxis.ItemColor = Color.Black;
			graphicVAxis.ItemColor = Color.Black; 
			graphicTrigLevel.ItemColor = Color.Black;
			// Trace position markers get a black fill with white text for the print; after
			// printing their text becomes black, not whatever it was before.
			graphicPosTrace[0].ItemColor = Color.Black;
			graphicPosTrace[0].TextColor = Color.White;
			graphicPosTrace[1].ItemColor = Color.Black;
			graphicPosTrace[1].TextColor = Color.White;
			graphicPosTraceM1[0].ItemColor = Color.Black;
			graphicPosTraceM1[0].TextColor = Color.White;
			graphicPosTraceM1[1].ItemColor = Color.Black;
			graphicPosTraceM1[1].TextColor = Color.White;
			graphicPosTraceM2[0].ItemColor = Color.Black;
			graphicPosTraceM2[0].TextColor = Color.White;
			graphicPosTraceM2[1].ItemColor = Color.Black;
			graphicPosTraceM2[1].TextColor = Color.White;
			graphicPosTraceMath.ItemColor = Color.Black;
			graphicPosTraceMath.TextColor = Color.White;
			graphicPosTraceExt.ItemColor = Color.Black;
			graphicPosTraceExt.TextColor = Color.White;
			// Cursor markers have no text color set here; only their fill changes.
			posTraceCursor[0].ItemColor = Color.Black;
			posTraceCursor[1].ItemColor = Color.Black;
			posTraceCursorM1[0].ItemColor = Color.Black;
			posTraceCursorM1[1].ItemColor = Color.Black;
			posTraceCursorM2[0].ItemColor = Color.Black;
			posTraceCursorM2[1].ItemColor = Color.Black;
			posTraceCursorMath.ItemColor = Color.Black;
			posTraceCursorExt.ItemColor = Color.Black;
			xCursor.ItemColor = Color.Black;
			trigDelayCursor.ItemColor = Color.Black;
			trigLevelCursor.ItemColor = Color.Black;
			graphicXCursor.ItemColor = Color.Black;
			graphicTrigDelay.ItemColor = Color.Black;
			graphicXCursor.TextColor = Color.White;
			graphicTrigDelay.TextColor = Color.White;
			// Persistence keeps up to NBR_TRACE_MAX_PERSISTENCE curves per channel and for XY.
			// Empty slots are null and are skipped, both here and in the restore loop.
			for (int ntrace = 0; ntrace < NBR_TRACE_MAX_PERSISTENCE; ntrace++)
			{
				if (CurveCh(0)[ntrace] != null)
					CurveCh(0)[ntrace].ItemColor = Color.Black;
				if (CurveCh(0)[ntrace] != null)
					CurveCh(0)[ntrace].DotColor = Color.Black;
				if (CurveCh(1)[ntrace] != null)
					CurveCh(1)[ntrace].ItemColor = Color.Black;
				if (CurveCh(1)[ntrace] != null)
					CurveCh(1)[ntrace].DotColor = Color.Black;
				if (curveXY[ntrace] != null)
					curveXY[ntrace].ItemColor = Color.Black;
				if (curveXY[ntrace] != null)
					curveXY[ntrace].DotColor = Color.Black;
			}
			// Ext, memory and math curves are single objects rather than persistence arrays, so
			// they are set without null checks.
			curveExt.ItemColor = Color.Black;
			curveExt.DotColor = Color.Black;
			curveM1Ch[0].ItemColor = Color.Black;
			curveM1Ch[0].DotColor = Color.Black;
			curveM1Ch[1].ItemColor = Color.Black;
			curveM1Ch[1].DotColor = Color.Black;
			curveM2Ch[0].ItemColor = Color.Black;
			curveM2Ch[0].DotColor = Color.Black;
			curveM2Ch[1].ItemColor = Color.Black;
			curveM2Ch[1].DotColor = Color.Black;
			curveMath.ItemColor = Color.Black;
			curveMath.DotColor = Color.Black;
			verticalCursor1.ItemColor = Color.Black;		
			verticalCursor2.ItemColor = Color.Black;
			horizontalCursor1.ItemColor = Color.Black;		
			horizontalCursor2.ItemColor = Color.Black;

			// Clears any transform already on the page Graphics so that graphicPanel.Print places
			// the panel using offset and dims exactly as given.
			e.Graphics.ResetTransform();
			graphicPanel.Print(e.Graphics, offset, dims);

			// Restore pass: each value is read from ScopeColorSettings and cast to Color, so every
			// setting used here must hold a Color. The border shares AxisColor with the axes.
			graphicGrid.BackgroundColor = (Color)colorSettings[ScopeColorSettings.Setting.BackgroundColor].Value;
			graphicGrid.BorderColor = (Color)colorSettings[ScopeColorSettings.Setting.AxisColor].Value;

			graphicGrid.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.GridColor].Value;
			graphicHAxis.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.AxisColor].Value;
			graphicVAxis.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.AxisColor].Value; 
			graphicTrigLevel.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.AxisColor].Value;
			// Channel 1 items use LastAcquisition1Color and channel 2 items use
			// LastAcquisition2Color. Memory 1 and memory 2 items use their per-channel memory
			// colors, and math and ext each have their own.
			graphicPosTrace[0].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.LastAcquisition1Color].Value;
			graphicPosTrace[1].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.LastAcquisition2Color].Value;
			graphicPosTraceM1[0].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory1Ch1Color].Value;
			graphicPosTraceM1[1].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory1Ch2Color].Value;
			graphicPosTraceM2[0].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory2Ch1Color].Value;
			graphicPosTraceM2[1].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory2Ch2Color].Value;
			graphicPosTraceMath.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.MathColor].Value;
			graphicPosTraceExt.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.ExtColor].Value;
			// Marker text is set to plain black rather than taken from a stored setting, so any
			// other text color assigned before printing is replaced.
			graphicTrigLevel.TextColor = Color.Black;
			graphicPosTrace[0].TextColor = Color.Black;
			graphicPosTrace[1].TextColor = Color.Black;
			graphicPosTraceM1[0].TextColor = Color.Black;
			graphicPosTraceM1[1].TextColor = Color.Black;
			graphicPosTraceM2[0].TextColor = Color.Black;
			graphicPosTraceM2[1].TextColor = Color.Black;
			graphicPosTraceMath.TextColor = Color.Black;
			graphicPosTraceExt.TextColor = Color.Black;
			posTraceCursor[0].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.LastAcquisition1Color].Value;
			posTraceCursor[1].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.LastAcquisition2Color].Value;
			posTraceCursorM1[0].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory1Ch1Color].Value;
			posTraceCursorM1[1].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory1Ch2Color].Value;
			posTraceCursorM2[0].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory2Ch1Color].Value;
			posTraceCursorM2[1].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory2Ch2Color].Value;
			posTraceCursorMath.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.MathColor].Value;
			posTraceCursorExt.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.ExtColor].Value;
			// The X cursor and its graphic follow channel 1's color, while the trigger delay and
			// trigger level items use the axis color.
			xCursor.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.LastAcquisition1Color].Value;
			trigDelayCursor.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.AxisColor].Value;
			trigLevelCursor.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.AxisColor].Value;
			graphicXCursor.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.LastAcquisition1Color].Value;
			graphicTrigDelay.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.AxisColor].Value;
			graphicXCursor.TextColor = Color.Black;
			graphicTrigDelay.TextColor = Color.Black;
			// Same null-skipping loop as the black pass. Each curve's line and dot colors are both
			// set from its channel's setting, and XY curves use XYColor.
			for (int ntrace = 0; ntrace < NBR_TRACE_MAX_PERSISTENCE; ntrace++)
			{
				if (CurveCh(0)[ntrace] != null)
					CurveCh(0)[ntrace].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.LastAcquisition1Color].Value;
				if (CurveCh(0)[ntrace] != null)
					CurveCh(0)[ntrace].DotColor = (Color)colorSettings[ScopeColorSettings.Setting.LastAcquisition1Color].Value;
				if (CurveCh(1)[ntrace] != null)
					CurveCh(1)[ntrace].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.LastAcquisition2Color].Value;
				if (CurveCh(1)[ntrace] != null)
					CurveCh(1)[ntrace].DotColor = (Color)colorSettings[ScopeColorSettings.Setting.LastAcquisition2Color].Value;
				if (curveXY[ntrace] != null)
					curveXY[ntrace].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.XYColor].Value;
				if (curveXY[ntrace] != null)
					curveXY[ntrace].DotColor = (Color)colorSettings[ScopeColorSettings.Setting.XYColor].Value;
			}
			curveExt.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.ExtColor].Value;
			curveExt.DotColor = (Color)colorSettings[ScopeColorSettings.Setting.ExtColor].Value;
			curveM1Ch[0].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory1Ch1Color].Value;
			curveM1Ch[0].DotColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory1Ch1Color].Value;
			curveM1Ch[1].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory1Ch2Color].Value;
			curveM1Ch[1].DotColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory1Ch2Color].Value;
			curveM2Ch[0].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory2Ch1Color].Value;
			curveM2Ch[0].DotColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory2Ch1Color].Value;
			curveM2Ch[1].ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory2Ch2Color].Value;
			curveM2Ch[1].DotColor = (Color)colorSettings[ScopeColorSettings.Setting.Memory2Ch2Color].Value;
			curveMath.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.MathColor].Value;
			curveMath.DotColor = (Color)colorSettings[ScopeColorSettings.Setting.MathColor].Value;
			curveExt.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.ExtColor].Value;
			curveExt.DotColor = (Color)colorSettings[ScopeColorSettings.Setting.ExtColor].Value;
			// Cursors 1 and 2 take Cursor1Color and Cursor2Color, with the vertical and horizontal
			// cursor of each pair sharing one color.
			verticalCursor1.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Cursor1Color].Value;		
			verticalCursor2.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Cursor2Color].Value;
			horizontalCursor1.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Cursor1Color].Value;		
			horizontalCursor2.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.Cursor2Color].Value;
		}

		/// <summary>
		/// Draws the readout table at offset with 90-unit columns and 33-unit rows. It has seven
		/// columns (row title, cursor 1, cursor 2, difference, RMS, average, frequency) and four
		/// rows (titles, channel 1, channel 2, time), 630 by 132 units in all. Text sits 9 units
		/// right of and 8 below each cell's top-left corner. With offset (50, 100), the channel 2
		/// RMS value lands at (59 + 4*90, 108 + 2*33) = (419, 174).
		/// </summary>
		public void PrintData(Graphics g, Point offset)
		{
			int x = offset.X;
			int y = offset.Y;

			int dx = offset.X + 9;
			int deltax = 90;
			int dy = offset.Y + 8;
			int deltay = 33;
			// Create solid brush. 
			SolidBrush blackBrush = new SolidBrush(Color.Black);
			// Create pen.
			Pen blackPen = new Pen(Color.Black);
			// Create font.
			Font regularFont = new Font("Microsoft Sans Serif",12,FontStyle.Regular,GraphicsUnit.Point, 0);
			Font boldFont = new Font("Microsoft Sans Serif",12,FontStyle.Bold,GraphicsUnit.Point, 0);
			// Horizontal lines.
			g.DrawLine(blackPen,x, y, x + 7*deltax, y);
			g.DrawLine(blackPen, x, y + deltay, x + 7*deltax, y + deltay);
			g.DrawLine(blackPen, x, y + 2*deltay, x + 7*deltax, y + 2*deltay);
			g.DrawLine(blackPen, x, y + 3*deltay, x + 7*deltax, y + 3*deltay);
			// The bottom border covers columns 0 to 3 and column 6 only. It leaves out x+4*deltax
			// to x+6*deltax, the RMS and average span of the time row, which has no values there.
			g.DrawLine(blackPen,x, y + 4*deltay, x + 4*deltax, y + 4*deltay);
			g.DrawLine(blackPen,x + 6*deltax, y + 4*deltay, x + 7*deltax, y + 4*deltay);
			// Vertical lines.
			g.DrawLine(blackPen,x,y, x,y+4*deltay);
			g.DrawLine(blackPen,x + deltax,y, x + deltax, y + 4*deltay);
			g.DrawLine(blackPen,x + 2*deltax,y, x + 2*deltax, y + 4*deltay);
			g.DrawLine(blackPen,x + 3*deltax,y, x + 3*deltax, y + 4*deltay);
			g.DrawLine(blackPen,x + 4*deltax,y, x + 4*deltax, y + 4*deltay);
			// The line between the RMS and average columns stops at the third row, so in the time
			// row those two columns read as one cell.
			g.DrawLine(blackPen,x + 5*deltax,y, x + 5*deltax, y + 3*deltay);
			g.DrawLine(blackPen,x + 6*deltax,y, x + 6*deltax, y + 4*deltay);
			g.DrawLine(blackPen,x + 7*deltax,y, x + 7*deltax, y + 4*deltay);
			// draw column titles
			g.DrawString(labelCurs1Title.Text, boldFont, blackBrush, dx + 1*deltax, dy);
			g.DrawString(labelCurs2Title.Text, boldFont, blackBrush, dx + 2*deltax, dy);
			g.DrawString(labelDiffTitle.Text, boldFont, blackBrush, dx + 3*deltax, dy);
			g.DrawString(labelRMSTitle.Text, boldFont, blackBrush, dx + 4*deltax, dy);
			g.DrawString(labelAVGTitle.Text, boldFont, blackBrush, dx + 5*deltax, dy);
			g.DrawString(labelFreqTitle.Text, boldFont, blackBrush, dx + 6*deltax, dy);
			// draw proprieties
			g.DrawString(labelCh1Title.Text, boldFont, blackBrush, dx, dy + deltay);
			g.DrawString(labelCh1C1.Text, regularFont, blackBrush, dx + 1*deltax, dy + deltay);
			g.DrawString(labelCh1C2.Text, regularFont, blackBrush, dx + 2*deltax, dy + deltay);
			g.DrawString(labelCh1Diff.Text, regularFont, blackBrush, dx + 3*deltax, dy + deltay);
			g.DrawString(labelCh1RMS.Text, regularFont, blackBrush, dx + 4*deltax, dy + deltay);
			g.DrawString(labelCh1AVG.Text, regularFont, blackBrush, dx + 5*deltax, dy + deltay);
			g.DrawString(labelCh1Freq.Text, regularFont, blackBrush, dx + 6*deltax, dy + deltay);
			g.DrawString(labelCh2Title.Text, boldFont, blackBrush, dx, dy + 2*deltay);
			g.DrawString(labelCh2C1.Text, regularFont, blackBrush, dx + 1*deltax, dy + 2*deltay);
			g.DrawString(labelCh2C2.Text, regularFont, blackBrush, dx + 2*deltax, dy + 2*deltay);
			g.DrawString(labelCh2Diff.Text, regularFont, blackBrush, dx + 3*deltax, dy + 2*deltay);
			g.DrawString(labelCh2RMS.Text, regularFont, blackBrush, dx + 4*deltax, dy + 2*deltay);
			g.DrawString(labelCh2AVG.Text, regularFont, blackBrush, dx + 5*deltax, dy + 2*deltay);
			g.DrawString(labelCh2Freq.Text, regularFont, blackBrush, dx + 6*deltax, dy + 2*deltay);
			g.DrawString(labelTimeTitle.Text, boldFont, blackBrush, dx, dy + 3*deltay);
			g.DrawString(labelTimeC1.Text, regularFont, blackBrush, dx + 1*deltax, dy + 3*deltay);
			g.DrawString(labelTimeC2.Text, regularFont, blackBrush, dx + 2*deltax, dy + 3*deltay);
			g.DrawString(labelTimeDiff.Text, regularFont, blackBrush, dx + 3*deltax, dy + 3*deltay);
			// The time row fills only the two cursor columns, the difference column and the
			// frequency column; RMS and average are left blank.
			g.DrawString(labelTimeFreq.Text, regularFont, blackBrush, dx + 6*deltax, dy + 3*deltay);
			// draw additional info
			g.DrawString(labelTimeBaseDesc .Text, regularFont, blackBrush, dx, dy + 4*deltay);
			// These descriptions, together with the timebase line above, are stacked one row
			// height apart below the table at rows 4 to 6 in column 0, with no grid lines. They
			// start 8 units below the table's bottom edge.
			g.DrawString(labelCh1Desc.Text, regularFont, blackBrush, dx, dy + 5*deltay);
			g.DrawString(labelCh2Desc.Text, regularFont, blackBrush, dx, dy + 6*deltay);
			// Dispose of objects.
			blackPen.Dispose();
			blackBrush.Dispose();
		}
		#endregion

		#region GUI Interface
		/// <summary>
		/// Picks a scale for channel 1, channel 2 and ext through SelectOptimalScale and stores
		/// each one in ScopeNewSettings, casting the results to ScopeNewSettings.Scale. Because it
		/// is virtual, a derived panel can replace the whole selection.
		/// </summary>
		virtual public void DoAutoScale()
		{
			ScopeModule mod = Scope.GetApp().Module;
			ScopeNewSettings scope_settings = Scope.GetApp().Module.ScopeNewSettings;

			ScopeNewSettings.Scale ch1Scale;
			ScopeNewSettings.Scale ch2Scale;
			ScopeNewSettings.Scale chExtScale;
			// XYMode is compared as an int against OnOffEnum.Off. In any other mode, channel 1's
			// scale comes from SelectOptimalScale(3) instead of SelectOptimalScale(0). Channel 2
			// and ext always use 1 and 2.
			if ((int)scope_settings["XYMode"].Value == (int)ScopeNewSettings.OnOffEnum.Off)
				ch1Scale = (ScopeNewSettings.Scale)SelectOptimalScale(0);
			else
				ch1Scale = (ScopeNewSettings.Scale)SelectOptimalScale(3);
			// Each scale is written to its setting right after it is chosen, so channel 1's new
			// value is already stored before channel 2's is selected.
			scope_settings["Ch1Scale"].Value = ch1Scale;
			ch2Scale = (ScopeNewSettings.Scale)SelectOptimalScale(1);
			scope_settings["Ch2Scale"].Value = ch2Scale;
			chExtScale = (ScopeNewSettings.Scale)SelectOptimalScale(2);
			scope_settings["ChExtScale"].Value = chExtScale;
		}

		// Access methods to labels text for Print
		public string TextLabelCh1C1 { get { return this.labelCh1C1.Text; } }
		/// <summary>
		/// These read-only properties, like TextLabelCh1C1 above, return the labels' current text,
		/// so callers get whatever the panel last displayed. Nothing is recomputed.
		/// </summary>
		public string TextLabelCh1C2 { get { return this.labelCh1C2.Text; } }
		public string TextLabelCh1Diff { get { return this.labelCh1Diff.Text; } }
		public string TextLabelCh1RMS { get { return this.labelCh1RMS.Text; } }
		public string TextLabelCh1AVG { get { return this.labelCh1AVG.Text; } }
		public string TextLabelCh1Freq { get { return this.labelCh1Freq.Text; } }
		public string TextLabelCh2C1  { get { return this.labelCh2C1.Text; } }
		public string TextLabelCh2C2  { get { return this.labelCh2C2.Text; } }
		public string TextLabelCh2Diff { get { return this.labelCh2Diff.Text; } }
		public string TextLabelCh2RMS { get { return this.labelCh2RMS.Text; } }
		public string TextLabelCh2AVG { get { return this.labelCh2AVG.Text; } }
		public string TextLabelCh2Freq { get { return this.labelCh2Freq.Text; } }
		public string TextLabelTimeC1 { get { return this.labelTimeC1.Text; } }
		public string TextLabelTimeC2 { get { return this.labelTimeC2.Text; } }
		public string TextLabelTimeDiff { get { return this.labelTimeDiff.Text; } }
		public string TextLabelTimeFreq { get { return this.labelTimeFreq.Text; } }

		/// <summary>
		/// Write-only setters that store the counts in nbrDisplayedPoints and nbrAcqPoints without
		/// checking the value.
		/// </summary>
		public int NbrDisplayedPoints {set { nbrDisplayedPoints = value; } }
		public int NbrAcqPoints {set { nbrAcqPoints = value; }}
		#endregion

		#region private variable declarations
		/// <summary>
		/// Read-only access to nbrChannels; there is no setter here.
		/// </summary>
		public int NbrChannels{get { return nbrChannels; }}
		#endregion
	}
}
