/*
 * Hosts a stack of graphic monitor panels in a docking window and feeds them with frames from an
 * acquisition client. The client's callback marshals each frame onto the window's thread, where
 * UpdateData hands entry i of the frame to panel i if that panel is visible. A 90 ms timer, raised
 * on the window's thread, invalidates panels whose DataChanged flag is set and clears it. Showing
 * the first panel starts the timer and resumes the clients; hiding the last one suspends them and
 * stops the timer. Visible panels share the client height equally.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

using RaltaLia.Instruments;
using RaltaLia.Localization;
using RaltaLia.Acq;
using RaltaLia.SyriLio.BeldaVia.Data;

using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Windows.Forms;
using System.Windows.Forms;

namespace RaltaLia.SyriLio.LVDataMonitor
{
	/// <summary>
	/// possibility to add new displays and to destroy existing ones
	/// </summary>
	public class LVDataMonitorDisplayWindow : DockContent, ILayerContainer
	{
		private System.ComponentModel.IContainer components;
		private System.Timers.Timer mTimer;
		/// <summary>
		/// Panels in creation order; a panel's index here is also the index of its entry in each
		/// data frame.
		/// </summary>
		private ArrayList mDisplayPanelList;
		private System.Windows.Forms.Panel mPanel;
		/// <summary>
		/// LVAcqClient instances; the constructor adds one, and Exit, SuspendThread and
		/// ResumeThread loop over every entry.
		/// </summary>
		private ArrayList mAcqClients;
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider lvLanguagePropertyProvider1;

		/// <summary>
		/// One acquisition client reads the data monitor frames; it runs while a panel is visible.
		/// </summary>
		public LVDataMonitorDisplayWindow()
		{
			mDisplayPanelList = new ArrayList();
			mAcqClients = new ArrayList();
			InitializeComponent();
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, lvLanguagePropertyProvider1);
			AddAcqClient(new InitializeAcq(InitializeAcq), new UpdateData(OnAcqData));
		}

		/// <summary>
		/// The provider of the data monitor frames, created in the acquisition server.
		/// </summary>
		private IAcqDataProvider InitializeAcq()
		{
			// No constructor arguments are passed, and the result is cast to IAcqDataProvider, so
			// an object of another type throws InvalidCastException.
			return (IAcqDataProvider)((LVDataMonitor)LVDataMonitor.GetApp()).AcqFactory.CreateInstance(typeof(RaltaLia.SyriLio.BeldaVia.LVDataMonitorAcqDataProvider), null);
		}

		/// <summary>
		/// Called on the acquisition thread: the frames reach UpdateData on the window's thread.
		/// </summary>
		private void OnAcqData(LVAcqData[] acqData)
		{
			// Invoke blocks the acquisition thread until UpdateData returns; the check skips
			// frames that arrive before the handle exists or after disposal, when Invoke cannot
			// marshal them.
			if (IsHandleCreated && !IsDisposed)
				Invoke(new UpdateData(UpdateData), new object[] { acqData });
		}

		public void CreatePanel()
		{
			LVDataMonitorGraphicScreen tmpScreen = new LVDataMonitorGraphicScreen();

			// The number comes from the current count, so with two panels already listed the new
			// one gets 3; OnTranslate later renumbers all titles from list order.
			tmpScreen.Title = LVLanguage.GetText("LKEY_1", System.Reflection.Assembly.GetExecutingAssembly()) +
				" " + 
				(mDisplayPanelList.Count + 1).ToString();
			tmpScreen.Anchor = AnchorStyles.Top | AnchorStyles.Left;

			this.mDisplayPanelList.Add(tmpScreen);
			mPanel.Controls.Add(tmpScreen);

			// New panels start hidden, so creating one neither resumes acquisition nor takes any
			// height until EnablePanel is called.
			tmpScreen.Visible = false;

			this.ReArrangeMonitors();
		}

		/// <summary>
		/// Destruction Fenetre Display
		/// </summary>
		public void DestroyPanel(int position)
		{
			// Only an empty list is guarded; a position outside 0..Count-1 throws from the
			// ArrayList indexer.
			if (mDisplayPanelList.Count > 0)
			{
				LVDataMonitorGraphicScreen tmpScreen = (LVDataMonitorGraphicScreen)mDisplayPanelList[position];

				if (tmpScreen.Visible)
				{
					// Hiding first lets DisablePanel suspend the clients and stop the timer when
					// this was the last visible panel.
					this.DisablePanel(position);
				}

				// Panels after this position move down one index, so each now receives the frame
				// entry of its new index.
				this.mDisplayPanelList.RemoveAt(position);
				mPanel.Controls.Remove(tmpScreen);

				this.ReArrangeMonitors();
			}
		}


		/// <param name="position">Position of the monitor</param>
		public void EnablePanel(int position)
		{
			LVDataMonitorGraphicScreen tmpScreen = (LVDataMonitorGraphicScreen)mDisplayPanelList[position];
			if (!tmpScreen.Visible)
			{
				tmpScreen.Visible = true;
				tmpScreen.AdjustScales();
				// A count of one means this panel is the first visible one, so the timer and the
				// clients are started only on that transition.
				if (this.GetVisiblePanelQty() == 1)
				{
					if (!this.mTimer.Enabled)
					{
						this.mTimer.Enabled = true;
					}
					this.ResumeThread();
				}
			}
			this.ReArrangeMonitors();
		}

		/// <param name="position">Position of the monitor</param>
		public void DisablePanel(int position)
		{
			LVDataMonitorGraphicScreen tmpScreen = (LVDataMonitorGraphicScreen)mDisplayPanelList[position];
			if (tmpScreen.Visible)
			{
				tmpScreen.Visible = false;
				// Zero visible panels means none needs data, so acquisition is suspended and
				// repainting stops.
				if (this.GetVisiblePanelQty() == 0)
				{
					this.SuspendThread();
					this.mTimer.Enabled = false;
				}
				this.ReArrangeMonitors();
			}

		}

		/// <summary>
		/// Retorune la liste des moniteurs à l'orde ou ils ont étés ajouté
		/// </summary>
		public ArrayList DisplayPanelList
		{
			get
			{
				return this.mDisplayPanelList;
			}
		}

		/// <summary>
		/// Envoi la demande d'arrêt d'acquision à tout les client acq.
		/// </summary>
		public void Exit()
		{
			//Envoi la demande d'arrêt d'acquision à tout les client acq.
			for (int i = 0; i < mAcqClients.Count; i++)
			{
				((LVAcqClient)mAcqClients[i]).Exit();
			}
		}

		/// <summary>
		/// Suspendre les acquisitions de tout les clients acquisitions.
		/// </summary>
		public void SuspendThread()
		{
			//Suspendre les acquisitions de tout les clients acquisitions.
			for (int i = 0; i < mAcqClients.Count; i++)
			{
				((LVAcqClient)mAcqClients[i]).SuspendThread();
			}
		}


		/// <summary>
		/// Resumes every client; EnablePanel calls this when the first panel becomes visible.
		/// </summary>
		public void ResumeThread()
		{
			for (int i = 0; i < mAcqClients.Count; i++)
			{
				((LVAcqClient)mAcqClients[i]).ResumeThread();
			}
		}

		public void UpdateData(LVAcqData[] acqData)
		{
			if (acqData.Length > 0)
			{
				// Only the first frame of the batch is read; any further entries are ignored.
				LVDataMonitorData lVDataMonitorData = (LVDataMonitorData)acqData[0];
				LVDataMonitorGraphicScreen display;
				for (int i = 0; i < mDisplayPanelList.Count; i++)
				{
					display = (LVDataMonitorGraphicScreen)mDisplayPanelList[i];
					// A panel whose DataChanged flag is still set is skipped until OnTick
					// invalidates it and clears the flag.
					if (display.Visible && lVDataMonitorData[i] != null && !display.DataChanged)
					{
						display.UpdateData(lVDataMonitorData[i]);
					}
				}

			}
		}

		/// <summary>
		///  Method : Rearrange the different graphic display
		///  @param none
		///  @return void
		/// </summary>
		protected void ReArrangeMonitors()
		{
			int nbChart = this.GetVisiblePanelQty();
			int height = 0;
			int j = 0;

			if (nbChart > 0)
			{
				// Integer division: a 266-pixel client with three visible panels gives height 88,
				// so they sit at y = 0, 88 and 176 and the last 2 pixels stay empty.
				height = this.ClientSize.Height / nbChart;

				for (int i = 0; i < mDisplayPanelList.Count; i++)
				{
					// Visible panels are stacked in list order; hidden ones keep full width but
					// get zero height at the current offset, so they take no space.
					if (((LVDataMonitorGraphicScreen)mDisplayPanelList[i]).Visible)
					{
						((LVDataMonitorGraphicScreen)mDisplayPanelList[i]).Location = new Point(0, j * height);
						((LVDataMonitorGraphicScreen)mDisplayPanelList[i]).ClientSize = new Size(this.ClientSize.Width, height);
						j++;
					}
					else
					{
						((LVDataMonitorGraphicScreen)mDisplayPanelList[i]).Location = new Point(0, j * height);
						((LVDataMonitorGraphicScreen)mDisplayPanelList[i]).ClientSize = new Size(this.ClientSize.Width, 0);

					}
				}

			}
			else
			{
				// With no visible panel every panel collapses to zero height at the origin.
				for (int i = 0; i < mDisplayPanelList.Count; i++)
				{
					((LVDataMonitorGraphicScreen)mDisplayPanelList[i]).Location = new Point(0, 0);
					((LVDataMonitorGraphicScreen)mDisplayPanelList[i]).ClientSize = new Size(this.ClientSize.Width, 0);
				}
			}

		}

		protected int GetVisiblePanelQty()
		{
			int qty = 0;
			for (int i = 0; i < mDisplayPanelList.Count; i++)
			{
				if (((LVDataMonitorGraphicScreen)mDisplayPanelList[i]).Visible)
				{
					qty++;
				}
			}
			return qty;
		}

		/// <summary>
		/// Fermeture correcte du client d'acquisition, dans le cas
		/// Où la liaison avec le terminal d'acquisition a été perdue.
		/// </summary>
		/// <param name="disposing">true if disposing</param>
		protected override void Dispose(bool disposing)
		{
			// Clients are told to exit only when disposing with a created components container;
			// any exception from Exit or components.Dispose is caught so base.Dispose still runs.
			if (disposing && (components != null))
			{
				try
				{
					//Fermeture correcte du client d'acquisition, dans le cas ou la liaison avec le terminal d'acquisition a été perdue.
					foreach (LVAcqClient client in mAcqClients)
					{
						client.Exit();
					}
					components.Dispose();
				}
				catch (Exception e)
				{
				}
			}
			base.Dispose(disposing);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				// Arrow keys are reported as input keys so they reach this window's key handling
				// instead of moving focus between controls.
				case Keys.Up
					:
				case Keys.Down
					:
				case Keys.Left
					:
				case Keys.Right
					: break;
				default: return base.IsInputKey(keyData);
			}
			return true;
		}

		#region Composants Windows

		/// <summary>
		/// The timer's SynchronizingObject is this window, so Elapsed, and thus OnTick, runs on the
		/// window's thread; SizeChanged keeps the panels laid out on resize.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mTimer = new System.Timers.Timer();
			this.mPanel = new System.Windows.Forms.Panel();
			this.lvLanguagePropertyProvider1 = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.mTimer)).BeginInit();
			this.SuspendLayout();
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + @"\Zallevia Didactic\Helps\LVRTS0.chm";
			this.mHelpProvider.SetShowHelp(this, true);
			// 
			// mTimer
			// 
			this.mTimer.Enabled = true;
			this.mTimer.Interval = 90;
			this.mTimer.SynchronizingObject = this;
			this.mTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTick);
			// 
			// mPanel
			// 
			this.mPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mPanel.Location = new System.Drawing.Point(0, 0);
			this.mPanel.Name = "mPanel";
			this.mPanel.Size = new System.Drawing.Size(292, 266);
			this.mPanel.TabIndex = 1;
			this.mPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mPanel_MouseDown);
			// 
			// LVDataMonitorDisplayWindow
			// 
			this.AllowEndUserDocking = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.mPanel);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.HelpFileName = "LVRTS0.chm";
			this.mHelpProvider.SetHelpKeyword(this, "Html\\Data Monitor.htm");
			this.HelpKeyword = "Html\\Data Monitor.htm";
			this.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + @"\Zallevia Didactic\Helps\LVRTS0.chm";
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
			this.Name = "LVDataMonitorDisplayWindow";
			this.Padding = new System.Windows.Forms.Padding(2);
			this.TabText = "Monitors";
			this.Text = "Monitors";
			this.lvLanguagePropertyProvider1.SetTranslationID(this, "LKEY_2");
			this.SizeChanged += new System.EventHandler(this.LVDataMonitorDisplayWindow_Resize);
			((System.ComponentModel.ISupportInitialize)(this.mTimer)).EndInit();
			this.ResumeLayout(false);

		}

		private void AddAcqClient(InitializeAcq ia, UpdateData ud)
		{
			// Each client gets its own delegates wrapping the given callbacks; here the init
			// callback creates the provider through the application's acquisition factory.
			mAcqClients.Add(new LVAcqClient(new InitializeAcq(ia),
				new UpdateData(ud)));
		}

		#endregion
		private void OnTick(object sender, System.Timers.ElapsedEventArgs e)
		{
			LVDataMonitorGraphicScreen display;
			for (int i = 0; i < mDisplayPanelList.Count; i++)
			{
				display = (LVDataMonitorGraphicScreen)mDisplayPanelList[i];
				// Only flagged panels are invalidated; clearing the flag lets UpdateData feed the
				// panel again.
				if (display.DataChanged)
				{
					display.Invalidate();
					display.DataChanged = false;
				}
			}
		}

		private void LVDataMonitorDisplayWindow_Resize(object sender, System.EventArgs e)
		{
			// With no visible panel the layout is left as it is; otherwise panels are resized and
			// Refresh repaints each one at once rather than waiting for the next tick.
			if (this.GetVisiblePanelQty() > 0)
			{
				this.ReArrangeMonitors();

				for (int i = 0; i < mDisplayPanelList.Count; i++)
				{
					((LVDataMonitorGraphicScreen)mDisplayPanelList[i]).Refresh();
				}
			}
		}


		private void mPanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//'focus the applet that was clicked
			this.Focus();
		}
		public Bitmap[] getImage()
		{
			//' define an ArrayList to store the Panel in Bitmap
			ArrayList bitmaps = new ArrayList();
			int position = 0;
			LVDataMonitorGraphicScreen display;
			Color col;
			for (int panel = 0; panel < mDisplayPanelList.Count; panel++)
			{
				if (((LVDataMonitorGraphicScreen)mDisplayPanelList[panel]).Visible)
				{
					//'save each panel into a different picture
					display = (LVDataMonitorGraphicScreen)mDisplayPanelList[panel];
					// Panels are captured in list order, skipping hidden ones, so bitmap k matches
					// getTitlePanel(k).
					position = bitmaps.Add(display.print());
					for (int i = 0; i < ((Bitmap)bitmaps[position]).Size.Width; i++)
					{
						// Rows from 25 down have their colours inverted while the first 25 rows
						// are kept; a pixel (0, 0, 0) becomes (255, 255, 255), and FromArgb sets
						// alpha to 255.
						for (int j = 25; j < ((Bitmap)bitmaps[position]).Size.Height; j++)
						{
							col = ((Bitmap)bitmaps[position]).GetPixel(i, j);
							((Bitmap)bitmaps[position]).SetPixel(i, j, Color.FromArgb(255 - col.R, 255 - col.G, 255 - col.B));
						}
					}
				}
			}
			//' return those picture as BitMap
			return (Bitmap[])bitmaps.ToArray(typeof(Bitmap));
		}
		public string getTitlePanel(int position)
		{
			LVDataMonitorGraphicScreen display;
			int cpt = 0;
			// Position counts visible panels only: with panel 0 hidden and panels 1 and 2 visible,
			// position 1 returns panel 2's title; a position past the last visible panel gives an
			// empty string.
			for (int i = 0; i < mDisplayPanelList.Count; i++)
			{
				if (((LVDataMonitorGraphicScreen)mDisplayPanelList[i]).Visible)
				{
					if (cpt == position)
					{
						display = (LVDataMonitorGraphicScreen)mDisplayPanelList[i];
						return display.Title;
					}
					else
					{
						cpt++;
					}
				}
			}
			return (String.Empty);
		}

		public override void OnTranslate(object sender, System.EventArgs e)
		{
			// Titles are rebuilt from the current list order, so numbers become consecutive again
			// after a panel has been destroyed.
			for (int i = 0; i < mDisplayPanelList.Count; i++)
			{
				((LVDataMonitorGraphicScreen)mDisplayPanelList[i]).Title = LVLanguage.GetText("LKEY_1", System.Reflection.Assembly.GetExecutingAssembly()) +
				" " +
				(i + 1).ToString();
			}

			base.OnTranslate(sender, e);
		}

	}
}
