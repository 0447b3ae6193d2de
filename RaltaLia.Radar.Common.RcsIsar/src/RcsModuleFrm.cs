/*
 * Holds one RCS measurement and shows, saves, opens, exports and prints it. RcsMeasurement is
 * binary serialized as a whole by Save and Load. RcsModuleFrm keeps the current measurement, its
 * file name and a modified flag: SetMeasurement clears the flag, while a wizard OK or the
 * information dialog sets it. Opening tries the serialized form first; on SerializationException
 * it rewinds and reads the older format, keeping its notes, average and reference flag. New
 * empties the measurement and then opens the wizard, whose OK copies the computed arrays in and
 * redraws the traces; while a wizard is open, New and Open are refused.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Radar.Common.RcsIsar.Resources.Translation;
using RaltaLia.RadarCommon;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Radar.Common.RcsIsar
{
	/// <summary>Content of a .sar file written by the RCS module (binary serialized): settings, notes and the finished measurement.</summary>
	[Serializable]
	public class RcsMeasurement
	{
		/// <summary>
		/// Starts as default settings; a file in the older format overwrites only Average and
		/// RefFlag.
		/// </summary>
		public RcsIsarSettingsData Settings = new RcsIsarSettingsData();
		public string Notes = "";
		/// <summary>Range sample of the time cursor, where Amplitude and Phase were taken.</summary>
		public int IndexPosition;
		/// <summary>Target less clutter, [range sample][azimuth degree]; null before a measurement.</summary>
		public float[][] TargetI, TargetQ;
		/// <summary>Per azimuth degree.</summary>
		public float[] Amplitude, Phase;

		public void Save(string fileName)
		{
			// File.Create overwrites an existing file, and the whole object, arrays included, is
			// serialized.
			using (FileStream stream = File.Create(fileName))
				new BinaryFormatter().Serialize(stream, this);
		}

		/// <summary>A measurement written by Save; SerializationException for another content.</summary>
		public static RcsMeasurement Load(Stream stream)
		{
			// OpenFile catches the SerializationException thrown here and falls back to the older
			// format.
			return (RcsMeasurement)new BinaryFormatter().Deserialize(stream);
		}
	}

	/// <summary>
	/// Main window of the RCS module: the measurement in .sar files (older files give their settings
	/// and notes), the measurement wizard, the trace display (amplitude and phase per azimuth
	/// degree), the acquisition information, print and PostScript export.
	/// </summary>
	public class RcsModuleFrm : RcsIsarModuleFrm
	{
		/// <summary>
		/// SetMeasurement replaces this object; a wizard's results are written into it.
		/// </summary>
		protected RcsMeasurement mMeasurement = new RcsMeasurement();
		protected string mFileName;
		protected bool mModified;
		/// <summary>
		/// Not null while a wizard window is open; OnWizardClosed resets it.
		/// </summary>
		protected RcsAquisitionWizard mWizard;
		protected DockContent mTraceView = new DockContent { HideOnClose = true };
		/// <summary>
		/// The 30 south margin holds the azimuth scale, and the 50 west and east margins hold the
		/// amplitude and phase scales.
		/// </summary>
		protected LVGraphicPanel mTracePanel = new LVGraphicPanel { Dock = DockStyle.Fill, BackColor = Color.White, MainPanelcolor = Color.White, SouthPanelcolor = Color.White, WestPanelcolor = Color.White, EastPanelcolor = Color.White, NorthPanelcolor = Color.White, SouthPanelWidth = 30, WestPanelWidth = 50, EastPanelWidth = 50 };
		protected LVGraphicLinAxis mAzimuthAxis = new LVGraphicLinAxis { Min = 0, Max = RadarImgAcqCompute.NB_AZIMUTHS, Spacing = 30, Orientation = Windows.Forms.Orientation.Bottom, ScaleFormat = "0" };
		/// <summary>
		/// ShowMeasurement sets its Max and Spacing from the data.
		/// </summary>
		protected LVGraphicLinAxis mAmplitudeAxis = new LVGraphicLinAxis { Orientation = Windows.Forms.Orientation.Left, ScaleFormat = "0.00" };
		protected LVGraphicLinAxis mPhaseAxis = new LVGraphicLinAxis { Min = -180, Max = 180, Spacing = 60, Orientation = Windows.Forms.Orientation.Vertical, ScaleFormat = "0" };
		protected LVGraphicCurve mAmplitudeCurve = new LVGraphicCurve { ItemColor = Color.Black }, mPhaseCurve = new LVGraphicCurve { ItemColor = Color.Green };

		public RcsModuleFrm()
		{
			mOptionsDlg = new RcsIsarOptionsDlg();
			Text = LVLanguage.GetText("RaltaLia.LVRts.RcsModule", Assembly.GetExecutingAssembly()) ?? Text;
			mTraceView.Text = Strings.RectDisplayDiagramMenuLabel?.Replace("&", "");
			mTraceView.Controls.Add(mTracePanel);
			// Both curves share the azimuth axis; each has its own vertical axis.
			mAmplitudeCurve.HorizontalAxis = mPhaseCurve.HorizontalAxis = mAzimuthAxis;
			mAmplitudeCurve.VerticalAxis = mAmplitudeAxis;
			mPhaseCurve.VerticalAxis = mPhaseAxis;
			foreach (LVGraphicAxis axis in new LVGraphicAxis[] { mAzimuthAxis, mAmplitudeAxis, mPhaseAxis })
			{
				axis.ItemColor = Color.Black;
				// Each axis goes to the panel side given by its Orientation.
				mTracePanel.AddDrawableToPanel(axis, axis.Orientation);
			}
			mTracePanel.AddDrawableToPanel(mAmplitudeCurve);
			mTracePanel.AddDrawableToPanel(mPhaseCurve);
		}

		protected override void OnLoad(object sender, EventArgs e)
		{
			TranslateAboutDialog();
			mTraceView.Show(mDockPanel, DockState.Document);
			// A null file name empties the information panel, and the still empty measurement
			// draws no curve points.
			SetMeasurement(mMeasurement, null);
		}

		/// <summary>Makes the measurement the window's, unmodified, and draws its traces.</summary>
		protected void SetMeasurement(RcsMeasurement measurement, string fileName)
		{
			mMeasurement = measurement;
			mFileName = fileName;
			mModified = false;
			ShowMeasurement();
		}

		protected void ShowMeasurement()
		{
			mPanelInfo.Text = mFileName;
			mAmplitudeCurve.ClearData();
			mPhaseCurve.ClearData();
			// Starting at 0 means negative amplitudes never raise the axis maximum.
			float max = 0;
			// The loop runs only when Amplitude is set; Phase is read with the same indexes, so it
			// must be at least as long.
			for (int azimuth = 0; mMeasurement.Amplitude != null && azimuth < mMeasurement.Amplitude.Length; azimuth++)
			{
				mAmplitudeCurve.AddData(azimuth, mMeasurement.Amplitude[azimuth]);
				mPhaseCurve.AddData(azimuth, mMeasurement.Phase[azimuth]);
				max = Math.Max(max, mMeasurement.Amplitude[azimuth]);
			}
			// Example: amplitudes 0.2, 1.5 and 0.8 give Max 1.5 and Spacing 0.3; no data, or only
			// values up to 0, gives Max 1 and Spacing 0.2.
			mAmplitudeAxis.Max = max > 0 ? max : 1;
			mAmplitudeAxis.Spacing = mAmplitudeAxis.Max / 5;
			mTracePanel.Refresh();
		}

		/// <summary>False when a wizard is open or the user keeps the modified measurement.</summary>
		protected bool CanReplaceMeasurement(string msgOnAcq, string msgModified)
		{
			if (mWizard != null)
			{
				MessageBox.Show(msgOnAcq, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// An unmodified measurement passes without a question; a modified one passes only on
			// OK.
			return !mModified || MessageBox.Show(msgModified, Strings.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK;
		}

		/// <summary>A new acquisition: an empty measurement and the wizard.</summary>
		protected override void DoFileNew()
		{
			if (!CanReplaceMeasurement(Strings.MsgNewOnAcq, Strings.MsgNewModified))
				return;
			// With a fresh measurement, Amplitude is null, so the wizard is allowed to open.
			SetMeasurement(new RcsMeasurement(), null);
			DoViewMeasurementWizard();
		}

		protected override void DoFileOpen()
		{
			if (!CanReplaceMeasurement(Strings.MsgOpenOnAcq, Strings.MsgOpenModified))
				return;
			OpenFileDialog dialog = new OpenFileDialog { Filter = BrowserFilter, DefaultExt = BrowserDefaultExt };
			// The warning follows only a chosen file that OpenFile refused; Cancel shows nothing.
			if (dialog.ShowDialog(this) == DialogResult.OK && !OpenFile(dialog.FileName))
				MessageBox.Show(Strings.InvalidRCSFileFormat, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>Opens a .sar file of this module or an older one (its settings and notes); false if it is neither.</summary>
		protected bool OpenFile(string fileName)
		{
			RcsMeasurement measurement;
			using (FileStream stream = File.OpenRead(fileName))
			{
				try
				{
					measurement = RcsMeasurement.Load(stream);
				}
				catch (SerializationException)
				{
					// The failed deserialization moved the position, and the older format is read
					// from the start.
					stream.Position = 0;
					RcsIsarDataFile old;
					try
					{
						old = OpenOldFileSettingsAndNotes(new BinaryReader(stream));
					}
					catch (EndOfStreamException)
					{
						// A stream too short for the older format is neither format.
						return false;
					}
					if (!IsRcsIsarFileFormatValid(old))
						return false;
					// An older file brings no traces, so Amplitude stays null and a wizard can
					// still acquire into it.
					measurement = new RcsMeasurement { Notes = old.Notes };
					measurement.Settings.Average = old.OldSettingsData.Average;
					measurement.Settings.RefFlag = old.OldSettingsData.RefFlag;
				}
			}
			// Only a successful read gets here, so a refused file leaves the current measurement
			// and the recent list unchanged.
			SetMeasurement(measurement, fileName);
			AddRecentFile(fileName);
			return true;
		}

		/// <summary>Save and Save As: the file is asked for, the current one proposed.</summary>
		protected override void DoFileSave()
		{
			// Cancel leaves the file name and the modified flag as they were.
			SaveFileDialog dialog = new SaveFileDialog { Filter = BrowserFilter, DefaultExt = BrowserDefaultExt, FileName = mFileName };
			if (dialog.ShowDialog(this) != DialogResult.OK)
				return;
			mMeasurement.Save(dialog.FileName);
			// Passing the same object records the new file name, clears the modified flag and
			// redraws.
			SetMeasurement(mMeasurement, dialog.FileName);
			AddRecentFile(dialog.FileName);
		}

		/// <summary>The amplitude trace per azimuth degree as a PostScript page.</summary>
		protected override void DoFileExport()
		{
			SaveFileDialog dialog = new SaveFileDialog { Filter = Strings.ExportFileFilter, DefaultExt = "ps" };
			if (dialog.ShowDialog(this) != DialogResult.OK)
				return;
			using (StreamWriter writer = new StreamWriter(dialog.FileName))
			{
				// Sets the font, writes the file name at (72, 720) and strokes a frame from x 72
				// to 540 and y 400 to 700, in points.
				writer.WriteLine("%!PS-Adobe-2.0\n/Helvetica findfont 12 scalefont setfont\n72 720 moveto (" + Path.GetFileName(mFileName) + ") show\n72 400 moveto 540 400 lineto 540 700 lineto 72 700 lineto closepath stroke");
				// x = 72 + 468 * azimuth / NB_AZIMUTHS and y = 400 + 300 * amplitude / axis Max;
				// example: at azimuth 0, an amplitude equal to Max gives "72.0 700.0 moveto".
				// InvariantCulture keeps a decimal point.
				for (int azimuth = 0; mMeasurement.Amplitude != null && azimuth < mMeasurement.Amplitude.Length; azimuth++)
					writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:0.0} {1:0.0} {2}", 72 + 468f * azimuth / RadarImgAcqCompute.NB_AZIMUTHS, 400 + 300 * mMeasurement.Amplitude[azimuth] / mAmplitudeAxis.Max, azimuth == 0 ? "moveto" : "lineto"));
				// Without amplitudes, the page holds only the name and the frame.
				writer.WriteLine("stroke\nshowpage");
			}
		}

		protected override int OpenRecentFile(LVFileManager aFileMgr, string aRecentFileName)
		{
			// 1 tells the menu item's handler to remove it, which happens only when the user
			// agrees; 0 keeps it, also after a successful open.
			if (!File.Exists(aRecentFileName))
				return AskNotExistFileMRURemove() ? 1 : 0;
			if (!OpenFile(aRecentFileName))
				return AskInvalidFileMRURemove() ? 1 : 0;
			return 0;
		}

		/// <summary>Puts the file first in File > Recent Files; an item that OpenRecentFile refuses leaves the list.</summary>
		protected void AddRecentFile(string fileName)
		{
			// An existing item for the same file is removed, so each file appears once; the break
			// stops the loop after the collection changes.
			foreach (MenuItem item in mMenuItemFileRecent.MenuItems)
				if (item.Text == fileName)
				{
					mMenuItemFileRecent.MenuItems.Remove(item);
					break;
				}
			MenuItem recent = new MenuItem(fileName);
			recent.Click += (sender, e) =>
			{
				// A nonzero result from OpenRecentFile removes this item from the list.
				if (CanReplaceMeasurement(Strings.MsgOpenOnAcq, Strings.MsgOpenModified) && OpenRecentFile(fileMgr, fileName) != 0)
					mMenuItemFileRecent.MenuItems.Remove(recent);
			};
			// Index 0 puts the newest file first.
			mMenuItemFileRecent.MenuItems.Add(0, recent);
		}

		/// <summary>Opens the wizard (once per measurement); its Finish makes the measurement.</summary>
		protected override void DoViewMeasurementWizard()
		{
			// An open wizard is brought forward instead of a second one being made; a measurement
			// that already has Amplitude refuses another acquisition.
			if (mWizard != null)
				mWizard.Activate();
			else if (mMeasurement.Amplitude != null)
				MessageBox.Show(Strings.MsgAcquisitionAlreadyDone, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
			{
				mWizard = new RcsAquisitionWizard(RadarApp.GetApp().CurrentModule.AcqFactory);
				mWizard.FormClosed += OnWizardClosed;
				mWizard.Show(this);
			}
		}

		private void OnWizardClosed(object sender, FormClosedEventArgs e)
		{
			// Only OK copies the results; in every case mWizard is cleared, so New and Open work
			// again.
			if (mWizard.DialogResult == DialogResult.OK)
			{
				RadarImgAcqCompute compute = mWizard.AcqCompute;
				mMeasurement.TargetI = compute.TargetI;
				mMeasurement.TargetQ = compute.TargetQ;
				mMeasurement.Amplitude = compute.Amplitude;
				mMeasurement.Phase = compute.Phase;
				mMeasurement.IndexPosition = compute.IndexPosition;
				// The acquisition's reference flag replaces the stored setting.
				mMeasurement.Settings.RefFlag = compute.ReferenceAcq;
				ShowMeasurement();
				mModified = true;
			}
			mWizard = null;
		}

		protected override void DoViewStatusBar()
		{
			// Toggles the visibility of the container that holds the connection panel.
			mPanelCon.Parent.Visible = !mPanelCon.Parent.Visible;
		}

		protected override void DoViewSchemasRectDisplay()
		{
			// HideOnClose makes closing the tab hide it, so this toggles between shown and hidden.
			if (mTraceView.IsHidden)
				mTraceView.Show(mDockPanel, DockState.Document);
			else
				mTraceView.Hide();
		}

		/// <summary>The measurement's settings and notes, edited in place.</summary>
		protected override void DoViewInformation()
		{
			// Controls added later are docked first: the button takes the bottom, the grid the
			// top, the label sits under the grid, and the notes fill the rest.
			using (Form dialog = new Form { Text = Strings.InfoTitle, ClientSize = new Size(360, 360), StartPosition = FormStartPosition.CenterParent, FormBorderStyle = FormBorderStyle.FixedDialog })
			{
				TextBox notes = new TextBox { Multiline = true, Dock = DockStyle.Fill, Text = mMeasurement.Notes };
				dialog.Controls.Add(notes);
				dialog.Controls.Add(new Label { Dock = DockStyle.Top, Text = Strings.InfoNotes });
				// The grid edits the measurement's settings object directly; only OK copies the
				// notes and marks the measurement modified.
				dialog.Controls.Add(new PropertyGrid { Dock = DockStyle.Top, Height = 180, SelectedObject = mMeasurement.Settings, ToolbarVisible = false });
				dialog.Controls.Add(new Button { Dock = DockStyle.Bottom, Text = Strings.InfoBtnOk, DialogResult = DialogResult.OK });
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					mMeasurement.Notes = notes.Text;
					mModified = true;
				}
			}
		}

		/// <summary>The file name, the notes and the trace display.</summary>
		protected override void OnPrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			e.Graphics.DrawString(mFileName + "\n" + mMeasurement.Notes, Font, Brushes.Black, 40, 40);
			// The traces are placed below the text, as wide as the page minus 80 and half the page
			// height.
			mTracePanel.Print(e.Graphics, new Point(40, 120), new Size(e.PageBounds.Width - 80, e.PageBounds.Height / 2));
		}
	}
}
