/*
 * Shows a dockable panel listing eight surveillance tracks, each with a color swatch, its number
 * and a status value. Status arrays arrive through OnStatusChanged or UpdateStatus, and -1 is
 * shown as a dash. A change to the PPI display mode or the mode setting blanks every status.
 * Header texts are read again from the same translation keys on each OnTranslate.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Localization;
using RaltaLia.Acq;
using RaltaLia.Windows.Forms;
using System.Resources;
using System.Reflection;


namespace RaltaLia.SyriLio.LVRadarDisplay
{

	/// <summary>
	/// Keeps a reference to the caller's array; the panel reads entries 0 to 7 as the statuses of
	/// tracks 0 to 7.
	/// </summary>
	public class LVTrackStatusEventArgs : System.EventArgs
	{
		// EVENT
		private short[] mTrackStatus;

		// CONSTRUCTOR
		public LVTrackStatusEventArgs(
			short[] aTrackStatus) 
		{
			mTrackStatus = aTrackStatus;
		}
		// PROPERTIES
		public short[] TrackStatus
		{
			get{return mTrackStatus ;}
			set{mTrackStatus = value;}
		}
	}

	public class LVTrackStatusPanel : WeifenLuo.WinFormsUI.Docking.DockContent, ITranslatableContainer
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		LVLanguagePropertyProvider mLanguageProvider;
		LVStaticGrid mGrid;

		public LVTrackStatusPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            /////////////////////////////////////////////
			// LANGUAGE

			LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);
			// Must follow InitializeComponent, which creates the mGrid and Border that BuildGrid
			// fills and sizes.
			BuildGrid();


			LVRadarDisplay.GetApp().Settings[(int)(LVRadarDisplaySettings.Setting.PpiDisplayMode)].SettingChanged += new EventHandler(OnSettingChanged);
			LVRadarDisplay.GetApp().Settings[(int)(LVRadarDisplaySettings.Setting.Mode)].SettingChanged += new EventHandler(OnSettingChanged);
			//by default set the current language
			SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);

		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		public void OnStatusChanged(object sender, System.EventArgs args)
		{
			// convert args to tab of state
			short[] lStatus = ((LVTrackStatusEventArgs)args).TrackStatus;
			// The cast throws if args is not an LVTrackStatusEventArgs.
			UpdateStatus(lStatus);
		}

		public void UpdateStatus(short[] aStatus)
		{
			// Shorter arrays leave the grid unchanged, and entries after index 7 are never read.
			if(aStatus.Length<8)
				return;

			// Slot 0 holds the headers, so slot lCount shows entry lCount-1: for {4, -1, ...},
			// track 0 shows "4" and track 1 shows "-".
			for(int lCount = 1;lCount<9;lCount++)
			{
				if(aStatus[lCount-1]==-1)
				{
					mGrid[lCount][2].Text = "-";
				}
				else
				{
					mGrid[lCount][2].Text = aStatus[lCount-1].ToString();
				}
			}
		}

		public override void OnTranslate(System.Object sender, System.EventArgs e)
		{
			mGrid.CategoryText = LVLanguage.GetText("LKEY_119", Assembly.GetExecutingAssembly());
			mGrid[0][0].Text = LVLanguage.GetText("LKEY_15", Assembly.GetExecutingAssembly());
			mGrid[0][1].Text = LVLanguage.GetText("LKEY_16", Assembly.GetExecutingAssembly());
			mGrid[0][2].Text = LVLanguage.GetText("LKEY_17", Assembly.GetExecutingAssembly());
			base.OnTranslate(sender,e);
		}

		protected void OnSettingChanged(object sender, System.EventArgs args)
		{
			int lSetting = ((LVSetting)sender).Id ;

			if(lSetting == (int)(LVRadarDisplaySettings.Setting.PpiDisplayMode)
				|| lSetting == (int)(LVRadarDisplaySettings.Setting.Mode))
			{
				// Eight entries of -1 are the fewest UpdateStatus accepts, and they make every
				// track show "-".
				short[] lArray = {(short)(-1),(short)(-1),(short)(-1),(short)(-1),(short)(-1),(short)(-1),(short)(-1),(short)(-1),};
				UpdateStatus(lArray);
			}

		}

		private void BuildGrid()
		{
			// Nine values, one per grid slot from 0 to 8: the header slot gets 36 and each track
			// slot gets 8.
			float[] sizes = {36,8,8,8,8,8,8,8,8,};

			mGrid.CategoryText = LVLanguage.GetText("LKEY_119", Assembly.GetExecutingAssembly());
			mGrid[0][0].Text = LVLanguage.GetText("LKEY_15", Assembly.GetExecutingAssembly());
			mGrid[0][1].Text = LVLanguage.GetText("LKEY_16", Assembly.GetExecutingAssembly());
			mGrid[0][2].Text = LVLanguage.GetText("LKEY_17", Assembly.GetExecutingAssembly());
			mGrid[0][0].Bold = true;
			mGrid[0][1].Bold = true;
			mGrid[0][2].Bold = true;

			// The first grid index runs 1 to 8 and the second 0 to 2, matching the designer's
			// ColumnCount of 9 and RowCount of 3. Sub-slot 1 holds the track number and sub-slot 2
			// its status.
			for(int lIndex = 1; lIndex<9;lIndex++)
			{
				for(int lSub = 1; lSub<3;lSub++)
				{
					mGrid[lIndex][lSub].TextAlign = ContentAlignment.TopCenter;
				}
				mGrid[lIndex][0].BackColor = LVRTSDisplayConstants.SurveillanceColor[lIndex-1];
				mGrid[lIndex][1].Text = (lIndex-1).ToString();
				mGrid[lIndex][2].Text = "-";
				mGrid[lIndex][1].Bold = true;
				mGrid[lIndex][2].Bold = true;
			}

			mGrid.ResizeColumns(sizes);
			// The grid sits at (1, 1), so the extra 2 pixels leave a one-pixel frame of the border
			// color above and below it.
			Border.Size = new Size(Border.Size.Width, mGrid.Size.Height + 2);

			mGrid.Collapse += new EventHandler(mGrid_Collapse);
			mGrid.Expand += new EventHandler(mGrid_Expand);
		}


		#region Code generated by the Windows Form Designer
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.Border = new System.Windows.Forms.Panel();
            this.mGrid = new RaltaLia.Windows.Forms.LVStaticGrid();
            this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.Border.SuspendLayout();
            this.SuspendLayout();
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
            // 
            // Border
            // 
            this.Border.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(168)))), ((int)(((byte)(153)))));
            this.Border.Controls.Add(this.mGrid);
            this.Border.Location = new System.Drawing.Point(0, 0);
            this.Border.Name = "Border";
            this.Border.Size = new System.Drawing.Size(416, 136);
            this.Border.TabIndex = 0;
            // 
            // mGrid
            // 
            this.mGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mGrid.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.mGrid.CategoryText = "Tracks";
            this.mGrid.ColumnCount = 9;
            this.mGrid.ColumnSizes = new string[] {
        "11",
        "11",
        "11",
        "11",
        "11",
        "11",
        "11",
        "11"};
            this.mGrid.ItemTypes = null;
            this.mGrid.Location = new System.Drawing.Point(1, 1);
            this.mGrid.Name = "mGrid";
            this.mGrid.RowCount = 3;
            this.mGrid.Size = new System.Drawing.Size(414, 66);
            this.mGrid.TabIndex = 0;
            // 
            // mLanguageProvider
            // 
            this.mLanguageProvider.SetTranslationID(this.mGrid, "LKEY_119");
            // 
            // LVTrackStatusPanel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(416, 70);
            this.Controls.Add(this.Border);
            this.DockPadding.Bottom = 3;
            this.DockPadding.Top = 3;
            this.HelpFileName = "LVRTS0.chm";
            this.mHelpProvider.SetHelpKeyword(this, "Html\\View Menu On Radar Display.htm");
            this.HelpKeyword = "Html\\View Menu On Radar Display.htm";
            this.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.HelpString = "";
            this.mHelpProvider.SetHelpString(this, "");
            this.HideOnClose = true;
            this.Name = "LVTrackStatusPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
            this.Text = "Surveillance";
            this.mLanguageProvider.SetTranslationID(this, "LKEY_20");
            this.Resize += new System.EventHandler(this.OnResizePanel);
            this.Border.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        private Panel Border;

		private void mGrid_Collapse(object sender, EventArgs e)
		{
			Border.Size = new Size(Border.Size.Width, mGrid.Size.Height + 2);
		}

		private void mGrid_Expand(object sender, EventArgs e)
		{
			Border.Size = new Size(Border.Size.Width, mGrid.Size.Height + 2);
		}

		private void OnResizePanel(object sender, EventArgs e)
		{
			// Scrolling is on only while the panel is shorter than the framed grid.
			if(this.Size.Height<mGrid.Size.Height + 2)
			{
				AutoScroll =true;
			}
			else
			{
				AutoScroll=false;
			}
		}
	}
}
