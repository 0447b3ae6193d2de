using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.SyriLio.LVDataMonitor
{
	/// <summary>
	/// Main window of the data monitor: the monitors (one panel per RTM monitor, shown while its
	/// MonitorNEnabled setting is Yes) and the settings panel, with print, close and help menus.
	/// </summary>
	public class LVDataMonitorMainFrm : LVModuleForm
	{
		/// <summary>Enabled setting of each monitor; panel i shows monitor i + 1.</summary>
		private static readonly LVDataMonitorSettings.Setting[] MONITORS_ENABLED = {
			LVDataMonitorSettings.Setting.Monitor1Enabled,
			LVDataMonitorSettings.Setting.Monitor2Enabled,
			LVDataMonitorSettings.Setting.Monitor3Enabled };

		private System.ComponentModel.IContainer components;
		private LVModuleMenu mMainMenu;
		private LVIdPropertyProvider mIdPropertyProvider;
		private MenuItem mMenuItemViewSettings;
		private DockPanel mDockPanel;
		private PrintDocument mPrintDocument;
		private LVDataMonitorDisplayWindow mDisplayWindow;
		private LVDataMonitorSettingsPanel mSettingsPanel;

		public LVDataMonitorMainFrm()
		{
			InitializeComponent();
			mDisplayWindow = new LVDataMonitorDisplayWindow();
			for (int i = 0; i < MONITORS_ENABLED.Length; i++)
			{
				mDisplayWindow.CreatePanel();
			}
			mSettingsPanel = new LVDataMonitorSettingsPanel();
			// The window belongs to the program that started the instrument.
			Win32.SetWindowLong(Handle, Win32.GWW_HWNDPARENT, LVDataMonitor.GetApp().GetWndParent());
		}

		/// <summary>
		/// Called when the form must no longer be owned by the starting program's window.
		/// </summary>
		public void releaseParent()
		{
			Win32.SetWindowLong(Handle, Win32.GWW_HWNDPARENT, IntPtr.Zero);
		}

		public void Translate(string language)
		{
			LVLanguage.SetLanguage(language);
		}

		/// <summary>
		/// Gives every setting of the panel its default value again (each change is written to the RTM).
		/// </summary>
		public void ResetSettings()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(ResetSettings));
				return;
			}
			LVCommonSettings settings = LVDataMonitor.GetApp().Settings;
			foreach (LVSetting setting in new LVDataMonitorSettings())
			{
				if (setting.Categories.Length > 0)
				{
					settings[setting.Id].Value = setting.Value;
				}
			}
			mSettingsPanel.RefreshGrid();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			mDisplayWindow.Show(mDockPanel, DockState.Document);
			mSettingsPanel.Show(mDockPanel, DockState.DockRight);
		}

		/// <summary>
		/// The monitors follow their settings from the time the window is shown, since the panels of a
		/// hidden window count as hidden.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			foreach (LVDataMonitorSettings.Setting id in MONITORS_ENABLED)
			{
				LVSetting setting = LVDataMonitor.GetApp().Settings[(int)id];
				setting.SettingChanged += new EventHandler(OnMonitorEnabledChanged);
				OnMonitorEnabledChanged(setting, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The display window and the application are disposed with the form; the application tells its
		/// subscribers that the instrument closes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				mDisplayWindow.Dispose();
				if (components != null)
				{
					components.Dispose();
				}
				LVApp app = LVDataMonitor.GetApp();
				if (app != null)
				{
					app.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		protected override void OnMenuItemClick(object sender, EventArgs e)
		{
			switch (((LVModuleMenuEventArgs)e).Id)
			{
				case "File.Print":
					PrintDialog printDialog = new PrintDialog();
					printDialog.Document = mPrintDocument;
					mPrintDocument.PrintController = new StandardPrintController(); // Mono leaves the last preview's or print's controller on the document
					if (printDialog.ShowDialog() == DialogResult.OK)
					{
						mPrintDocument.Print();
					}
					break;
				case "File.Preview":
					PrintPreviewDialog preview = new PrintPreviewDialog();
					preview.Document = mPrintDocument;
					mPrintDocument.PrintController = new StandardPrintController(); // Mono leaves the last preview's or print's controller on the document
					preview.ShowDialog();
					break;
				case "File.PageSetup":
					PageSetupDialog pageSetup = new PageSetupDialog();
					pageSetup.Document = mPrintDocument;
					pageSetup.ShowDialog();
					break;
				case "View.SettingsPanel":
					if (mSettingsPanel.IsHidden)
					{
						mSettingsPanel.Show(mDockPanel, DockState.DockRight);
					}
					else
					{
						mSettingsPanel.Hide();
					}
					break;
				default:
					base.OnMenuItemClick(sender, e);
					break;
			}
		}

		protected override void OnMenuPopUp(object sender, EventArgs e)
		{
			if (((LVModuleMenuEventArgs)e).Id == "View")
			{
				mMenuItemViewSettings.Checked = !mSettingsPanel.IsHidden;
			}
		}

		private void OnMonitorEnabledChanged(object sender, EventArgs e)
		{
			int position = Array.IndexOf(MONITORS_ENABLED, (LVDataMonitorSettings.Setting)((LVSetting)sender).Id);
			if ((YesNoEnum)((LVSetting)sender).Value == YesNoEnum.Yes)
			{
				mDisplayWindow.EnablePanel(position);
			}
			else
			{
				mDisplayWindow.DisablePanel(position);
			}
		}

		/// <summary>
		/// One page: the visible monitors (titled, printed black on white) one under the other, each in
		/// its share of the page height and keeping its proportions.
		/// </summary>
		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			Bitmap[] images = mDisplayWindow.getImage();
			float top = e.MarginBounds.Top;
			foreach (Bitmap image in images)
			{
				float scale = Math.Min((float)e.MarginBounds.Width / image.Width, (float)e.MarginBounds.Height / images.Length / image.Height);
				e.Graphics.DrawImage(image, e.MarginBounds.Left, top, image.Width * scale, image.Height * scale);
				top += image.Height * scale;
				image.Dispose();
			}
			e.HasMorePages = false;
		}

		private MenuItem NewMenuItem(string id, string text, params MenuItem[] items)
		{
			MenuItem item = new MenuItem(text, items);
			mIdPropertyProvider.SetId(item, id);
			return item;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mIdPropertyProvider = new LVIdPropertyProvider(this.components);
			this.mMenuItemViewSettings = NewMenuItem("View.SettingsPanel", "&Settings");
			this.mMainMenu = new LVModuleMenu();
			this.mMainMenu.IdProvider = this.mIdPropertyProvider;
			this.mMainMenu.MenuItems.AddRange(new MenuItem[] {
				NewMenuItem("File", "&File",
					NewMenuItem("File.Print", "&Print..."),
					NewMenuItem("File.Preview", "Print Pre&view..."),
					NewMenuItem("File.PageSetup", "Print &Setup..."),
					new MenuItem("-"),
					NewMenuItem("File.Exit", "&Close")),
				NewMenuItem("View", "&View", this.mMenuItemViewSettings),
				NewMenuItem("Help", "&Help", NewMenuItem("Help.Contents", "&Contents and Index..."))});
			this.mDockPanel = new DockPanel();
			this.mDockPanel.Dock = DockStyle.Fill;
			this.mDockPanel.DocumentStyle = DocumentStyle.DockingSdi;
			this.mPrintDocument = new PrintDocument();
			this.mPrintDocument.PrintPage += new PrintPageEventHandler(this.OnPrintPage);
			this.ClientSize = new Size(800, 600);
			this.Controls.Add(this.mDockPanel);
			this.HelpFileName = "LVRTS0.chm";
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + @"\Zallevia Didactic\Helps\LVRTS0.chm";
			this.HelpKeyword = "Html\\Data Monitor.htm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.Menu = this.mMainMenu;
			this.Name = "LVDataMonitorMainFrm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Data Monitor";
		}
	}
}
