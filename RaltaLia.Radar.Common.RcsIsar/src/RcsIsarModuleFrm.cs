/*
 * A base Windows Forms window for the RCS/ISAR module. InitializeComponent builds the menu, tool
 * bar, status bar and dock panel, and the constructor adds the print document, the about box, the
 * file browser settings and the settings panel. Menu and tool bar clicks both reach ItemClick as
 * string ids, which dispatches them to virtual Do* hooks that are empty here, and sends unknown
 * ids to the base form. One PrintDocument is shared by print setup, preview and print, and
 * OnPrintPage draws its pages. OpenOldFileSettingsAndNotes reads an old-format header and notes
 * into an RcsIsarDataFile, and IsRcsIsarFileFormatValid checks its fields.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

using RaltaLia.Localization;

using RaltaLia.Radar.Common.RcsIsar.Resources.Translation;

using RaltaLia.RadarCommon;

using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.X.Settings;
using System.Reflection;
using System.IO;

using RaltaLia.Acq;
using RaltaLia.RadarCommon.Acq;

using System.Runtime.Serialization.Formatters.Binary;
using RaltaLia.X;

#pragma warning disable CS1591	// Avoid warnings about missing XML comments.

namespace RaltaLia.Radar.Common.RcsIsar
{
	//! Implements the RCS_ISAR module form.
	//!
	public class RcsIsarModuleFrm : LVFileModuleForm, ITranslatableContainer
	{
		#region Fields
	
		/// <summary>
		/// Shown modally, with this form as owner, by the Tools.Options menu id.
		/// </summary>
		protected LVRtsOptionsDlg       mOptionsDlg;

		/// <summary>
		/// Created and docked on the right in the constructor; DoViewSettings toggles it and
		/// OnTranslate retranslates it.
		/// </summary>
		protected RcsIsarSettingsPanel settingsPanel;

		protected LVAboutForm           mAboutForm;

		/// <summary>
		/// Stored by SetStatusBarText so that OnTranslate can redraw the status bar in the new
		/// language without the caller passing the values again.
		/// </summary>
		protected ModuleConnectionMode	mConnectionMode;
		protected bool					mnewSession;
		protected string				mIpRts;

		/// <summary>
		/// Shared by page setup, preview and print, so page settings chosen in setup remain on the
		/// document for the later calls.
		/// </summary>
		protected System.Drawing.Printing.PrintDocument printDocument;

		protected System.Windows.Forms.StatusBarPanel mPanelInfo;
		protected System.Windows.Forms.StatusBarPanel mPanelIpRts;
		protected System.Windows.Forms.StatusBarPanel mPanelCon;

		/// <summary>
		/// Taken from the current module only when an application object exists; otherwise it stays
		/// null.
		/// </summary>
		protected LVFileManager         fileMgr;

		/// <summary>
		/// Passed to the base form as its MRUMenuItem in the constructor.
		/// </summary>
		protected System.Windows.Forms.MenuItem mMenuItemFileRecent;

		protected LVLanguagePropertyProvider mLanguageProvider;

		protected WeifenLuo.WinFormsUI.Docking.DockPanel mDockPanel;

		#endregion

		#region Constructors/Destructors

		public RcsIsarModuleFrm()
		{
			//
			// required for Windows Forms object model support
			//
			InitializeComponent();

			//
			// Add any constructor code after InitializeComponent()
			//
			if (DesignMode)
				return;

			// Zero margins on the default page settings; the page content itself comes from
			// OnPrintPage.
			printDocument = new System.Drawing.Printing.PrintDocument();
			printDocument.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
			printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.OnPrintPage);

			mAboutForm = new LVAboutForm();
			// The same help file path is also given to this form and to mHelpProvider further
			// down.
			mAboutForm.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			mAboutForm.HelpNavigator = HelpNavigator.Topic;
			mAboutForm.HelpKeyword = @"Html\Help Menu.htm";
			mAboutForm.HelpFileName = "LVRTS0.chm";
			mAboutForm.Icon = this.Icon;

			// Initialisation des menus.
			//
			this.MRUMenuItem = mMenuItemFileRecent;

			// Initialisation des filtres de la boîte de dialogue d'ouverture de fichier.
			//
			this.BrowserFilter = Strings.DataFilesFilter + "|*.sar";

			// Matches the *.sar pattern in the browser filter, and the file manager's new-file
			// extension below.
			this.BrowserDefaultExt = "sar";

			if (RadarApp.GetApp() != null)
			{
				// The current module is cast to LVFileModule, so a module of any other type throws
				// InvalidCastException here.
				this.fileMgr = ((LVFileModule)RadarApp.GetApp().CurrentModule).FileManager;

				this.fileMgr.ExternSerialize = true;
				this.fileMgr.NewFileDefaultExt = "sar";
			}

			// Ajoute l'onglet des paramètres (à droite).
			//
			settingsPanel = new RcsIsarSettingsPanel();

			settingsPanel.Text = LVLanguage.GetText("LKEY_68", Assembly.GetExecutingAssembly());

			settingsPanel.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;

			// Needs mDockPanel, which InitializeComponent creates first; the panel may later float
			// or be docked on any edge.
			settingsPanel.Show(this.mDockPanel, WeifenLuo.WinFormsUI.Docking.DockState.DockRight);

			this.Load +=new EventHandler(OnLoad);

			this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
		}

		/// <summary>
		/// Empty Load handler, attached in the constructor and virtual so that derived forms can
		/// add load-time work.
		/// </summary>
		protected virtual void OnLoad(object sender, EventArgs e)
		{
		}

		#endregion

		#region Methods

		public System.Resources.ResourceManager GetRessMgr()
		{
			// GetExecutingAssembly gives the assembly holding this class, so derived forms in
			// other assemblies still get this assembly's translations.
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Both values are stored even when offline, where the IP panel is blanked, so a later call
		/// that passes the stored values back can show the address again.
		/// </summary>
		public void SetStatusBarText(ModuleConnectionMode aConnectionMode, string asIpRts)
		{
			mConnectionMode = aConnectionMode;
			mIpRts          = asIpRts;

			mPanelCon.Text = LVDescGetter.GetTranslateDesc(aConnectionMode);

			if (aConnectionMode == ModuleConnectionMode.OFFLINE)
			{
				mPanelIpRts.Text = "";
			}
			else
			{
				mPanelIpRts.Text = asIpRts;
			}
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);

			try
			{
				// The dock panel is resized only after it has been created; any exception goes to
				// debug output and is not rethrown.
				if (this.mDockPanel != null && this.mDockPanel.Created)
				{
					this.mDockPanel.Size = this.ClientSize;
				}
			}
			catch (System.Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
		}

		//! Event triggered when a translation occurs.
		//!
		//! @param paramSender the object that transmit the event.
		//! @param paramEvent  contains event data.
		//!
		public override void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			base.OnTranslate(paramSender, paramEvent);

			// The stored mode and address are replayed so that the translated connection
			// description replaces the old one.
			SetStatusBarText(mConnectionMode, mIpRts);

			settingsPanel.Translate();
		}

		/// <summary>
		/// Fields are read in a fixed order that must match the file byte for byte, because every
		/// value after a changed read would shift; a stream that ends early throws from
		/// BinaryReader. Integers are little-endian, and each flag is true for any nonzero Int32.
		/// </summary>
		protected RcsIsarDataFile OpenOldFileSettingsAndNotes(BinaryReader reader)
		{
			RcsIsarDataFile result = new RcsIsarDataFile();

			result.OldSettingsData.Type       = reader.ReadInt32();
			result.OldSettingsData.RefFlag    = Convert.ToBoolean(reader.ReadInt32());
			result.OldSettingsData.RefType    = reader.ReadInt32();
			// The reference height, width and diameter are kept as raw byte arrays of fixed
			// length, not decoded here.
			result.OldSettingsData.RefHeight  = reader.ReadBytes(RcsIsarOldSettingsData.REF_HEIGHT_LENGTH);
			result.OldSettingsData.RefWidth   = reader.ReadBytes(RcsIsarOldSettingsData.REF_WIDTH_LENGTH);
			result.OldSettingsData.RefDiameter = reader.ReadBytes(RcsIsarOldSettingsData.REF_DIAMETER_LENGTH);
			reader.ReadBytes(2);		// Come from a bug where the last byte was overwrote... so we want to skip it.
			result.OldSettingsData.RefAmpl	  = reader.ReadDouble();
			result.OldSettingsData.Mode       = reader.ReadInt32();
			result.OldSettingsData.Average    = reader.ReadInt32();
			result.OldSettingsData.TargetLength = reader.ReadBytes(RcsIsarOldSettingsData.TARGET_LENGTH);
			result.OldSettingsData.TargetAngle = reader.ReadBytes(RcsIsarOldSettingsData.TARGET_ANGLE_LENGTH);
			result.OldSettingsData.DbStepSel = reader.ReadInt32();
			// The file stores an Int32 that is narrowed to short; without overflow checking, 70000
			// becomes 4464.
			result.OldSettingsData.RefLevel  = (short) reader.ReadInt32();
			result.OldSettingsData.Origin    = reader.ReadInt32();
			result.OldSettingsData.WindowType = reader.ReadInt32();
			result.OldSettingsData.NotesFlag = Convert.ToBoolean(reader.ReadInt32());
			// NotesLen counts chars, not bytes: ReadChar decodes with the reader's encoding, so
			// one char may take more than one byte.
			result.OldSettingsData.NotesLen = reader.ReadUInt32();

			// Read the Notes text.
			//
			if (result.OldSettingsData.NotesFlag == true)
			{
				result.Notes = "";

				// True while text is still being copied; the first zero char at index 8 or later
				// sets it false. Example: with NotesLen 12, chars 0–7 are skipped and chars 8–11
				// 'a','b',0,'c' give "ab". All NotesLen chars are still read, so the reader ends
				// just after the notes.
				bool bFoundStartOfData = true;

				for (int i = 0; i < result.OldSettingsData.NotesLen; i++)
				{
					char crtChar = reader.ReadChar();

					// There may be some strange stuff at the start of the notes, therefore skip the first 8 chars and what follows the first 0.
					//
					if ((i > 7) && bFoundStartOfData)
					{
						if(crtChar != 0)
						{
							result.Notes += crtChar.ToString();
						}
						else
						{
							bFoundStartOfData = false;
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Returns false on a null file, null settings or the first failing validity check, in this
		/// order; Type, RefFlag, the byte arrays and the notes are not checked.
		/// </summary>
		protected bool IsRcsIsarFileFormatValid(RcsIsarDataFile data)
		{
			if (data == null)
			{
				return false;
			}
			
			if (data.OldSettingsData == null)
			{
				return false;
			}
			
			if (!data.OldSettingsData.IsAverageValid())
			{
				return false;
			}
			
			if (!data.OldSettingsData.IsDbStepSelValid())
			{
				return false;
			}
			
			if (!data.OldSettingsData.IsOriginValid())
			{
				return false;
			}
			
			if (!data.OldSettingsData.IsRefTypeValid())
			{
				return false;
			}
			
			if (!data.OldSettingsData.IsModeValid())
			{
				return false;
			}
			
			if (!data.OldSettingsData.IsWindowTypeValid())
			{
				return false;
			}

			return true;
		}

		#endregion

		#region Events

		protected override void OnMenuItemClick(System.Object sender, System.EventArgs e)
		{
			// Menu clicks go through the virtual ItemClick, so an override of ItemClick sees both
			// menu and tool bar clicks.
			ItemClick(sender, e);
		}

		protected void OnToolBarButtonClick(System.Object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Each tool bar button's Tag holds a menu id, so a button acts exactly like the menu
			// item with that id.
			ItemClick(sender, new LVModuleMenuEventArgs(e.Button.Tag as string, null));
		}

		protected virtual void ItemClick(System.Object sender, System.EventArgs e)
		{
			// The cast is outside the try, so an EventArgs that is not LVModuleMenuEventArgs
			// throws InvalidCastException to the caller instead of showing a message box.
			string asMenuId = ((LVModuleMenuEventArgs)e).Id;

			try
			{
				switch (asMenuId)
				{
					case "File.New":
						DoFileNew();
						break;

					case "File.Open":
						DoFileOpen();
						break;

					// Save and Save As share one hook; nothing here tells them apart.
					case "File.Save":
					case "File.SaveAs":
						DoFileSave();
						break;

					case "File.Export":
						DoFileExport();
						break;

					case "File.PrintSetup":
						DoFilePrintSetup();
						break;

					case "File.PrintPreview":
						DoFilePrintPreview();
						break;

					case "File.Print":
						DoFilePrint();
						break;

					case "File.Exit":
						this.Close();
						break;

					case "View.Home":
						DoViewHome();
						break;

					case "View.PreviousView":
						DoViewPreviousView();
						break;

					case "View.StatusBar":
						DoViewStatusBar();
						break;

					case "View.MeasurementWizard":
						DoViewMeasurementWizard();
						break;

					case "View.Settings":
						DoViewSettings();
						break;

					case "View.Information":
						DoViewInformation();
						break;

					case "View.Schemas.RectDisplay":
						DoViewSchemasRectDisplay();
						break;
					case "View.Schemas.RTMConnections":
						DoViewSchemasRTMConnections();
						break;

						case "View.Mode.PanSelect":
						DoViewModePanSelect();
						break;

					case "View.Mode.Zoom":
						DoViewModeZoom();
						break;

					case "View.Mode.ZoomWindow":
						DoViewModeZoomWindowMode();
						break;

					case "Tools.LVRtsAdministrator":
						DoToolsLVRtsAdministrator();
						break;

						case "Tools.Options":
						mOptionsDlg.ShowDialog(this);
						break;

					case "Help.ContentAndIndex":
						Help.ShowHelp(this, mHelpProvider.HelpNamespace, HelpNavigator.Topic);
						break;

					case "Help.Update":
						// Product name and version come from this assembly's file version info,
						// with "_Basic" appended to the name.
						FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
							
						RaltaLia.SoftwareUpdaterClient.LVSoftwareUpdater.CheckForUpdate(true, fvi.ProductName + "_Basic", fvi.ProductVersion);
						break;

					case "Help.AboutLVRts":
						mAboutForm.ShowDialog();
						break;

					case "Help.HomePage":
						RadarApp.GetApp().OpenBrowser("http://www.vendor.example");
						break;

					case "Help.ContactTechSupport":
						RadarApp.GetApp().OpenEmailClient("support@vendor.example", null, null, LVLanguage.GetText("LKEY_16", Assembly.GetExecutingAssembly()),
							LVLanguage.GetText("LKEY_17", Assembly.GetExecutingAssembly()));
						break;

					// These two ids are handled as no-ops, so they never reach the base handler.
					case "File.Recent":
						break;

					case "Tools.Faults":
						break;

					default:
						// Calls the base method directly rather than this class's override, which
						// would call ItemClick again.
						base.OnMenuItemClick(sender, e);
						break;
				}
			}
			catch(System.Exception ex)
			{
				// Any exception from a handler is reduced to a message box showing only its
				// message.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// This and the following Do* hooks do nothing here; ItemClick dispatches to them so that
		/// derived forms can override them.
		/// </summary>
		protected virtual void DoFileNew()
		{
		}

		protected virtual void DoFileOpen()
		{
		}

		protected virtual void DoFileSave()
		{
		}

		protected virtual void DoFileExport()
		{
		}

		protected virtual void DoViewHome()
		{
		}

		protected virtual void DoViewPreviousView()
		{
		}

		protected virtual void DoViewStatusBar()
		{
		}

		protected virtual void DoViewMeasurementWizard()
		{
		}

		protected virtual void DoViewInformation()
		{
		}

		protected virtual void DoViewSchemasRectDisplay()
		{
		}

		protected virtual void DoViewSchemasRTMConnections()
		{
		}

		protected virtual void DoViewModePanSelect()
		{
		}

		protected virtual void DoViewModeZoom()
		{
		}

		protected virtual void DoViewModeZoomWindowMode()
		{
		}

		protected void TranslateAboutDialog()
		{
			// Replaced by the application's settings when an application object exists; the two
			// years below are only fallbacks.
			LVRtsSettings settings = new LVRtsSettings();

			// Default values in program if settings is unavailable
			//
			int iBirthYear = 2006;
			int iCurrentYear = 2016;

			mAboutForm.Title = LVLanguage.GetText("LKEY_223", Assembly.GetExecutingAssembly());

			mAboutForm.SoftName = LVLanguage.GetText("LKEY_108", Assembly.GetExecutingAssembly());
			if (RadarApp.GetApp() != null)
			{
				settings = (LVRtsSettings)RadarApp.GetApp().Settings;
				// The stored setting values must be a string and two ints, or these casts throw.
				mAboutForm.Version = (string)settings[LVRtsSettings.Setting.VERSION].Value;
				iBirthYear = (int)settings[LVRtsSettings.Setting.COPY_BIRTHYEAR].Value;
				iCurrentYear = (int)settings[LVRtsSettings.Setting.COPY_YEAR].Value;
			}

			// A negative birth year shows only the current year; otherwise both years are joined
			// as "birth, current".
			if (iBirthYear < 0)
			{
				mAboutForm.Year = iCurrentYear.ToString();
			}
			else
			{
				mAboutForm.Year = iBirthYear.ToString() + ", " + iCurrentYear.ToString();
			}
		}

		protected override int OpenRecentFile(LVFileManager aFileMgr, string aRecentFileName)
		{
			// Opens nothing and always returns 0.
			return 0;
		}


		protected void DoFilePrintSetup()
		{
			System.Windows.Forms.PageSetupDialog dlg = new System.Windows.Forms.PageSetupDialog();
			dlg.MinMargins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
			// Margins can't be edited, and the minimum is zero, which matches the document's zero
			// default margins.
			dlg.AllowMargins = false;
			dlg.Document = printDocument;

			dlg.ShowDialog();
		}

		protected void DoFilePrintPreview()
		{
			PrintPreviewDialog prtPrevDlg = new PrintPreviewDialog();
			prtPrevDlg.Document = printDocument;
			printDocument.PrintController = new System.Drawing.Printing.StandardPrintController(); // Mono leaves the last preview's or print's controller on the document
			// Shows two pages side by side.
			prtPrevDlg.PrintPreviewControl.Columns = 2;
			prtPrevDlg.PrintPreviewControl.Rows = 1;
			prtPrevDlg.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;

			if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
			{
				prtPrevDlg.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			}
			else
			{
				// Placed at (20, 20) with this form's width and height when this form is not
				// maximized.
				prtPrevDlg.SetBounds(20, 20, Width, Height);
			}

			prtPrevDlg.ShowDialog();
		}

		protected void DoFilePrint()
		{
			PrintDialog printDialog = new PrintDialog();

			printDialog.Document = printDocument;
			printDocument.PrintController = new System.Drawing.Printing.StandardPrintController(); // Mono leaves the last preview's or print's controller on the document

			// The document prints only when the user confirms the dialog with OK.
			if (printDialog.ShowDialog() == DialogResult.OK)
			{
				printDocument.Print();
			}
		}

		protected virtual void DoViewSettings()
		{
			if (settingsPanel.IsHidden)
			{
				settingsPanel.Show();
			}
			else
			{
				settingsPanel.Hide();
			}
		}

		protected void DoToolsLVRtsAdministrator()
		{
			// Needs an application object; a null one throws here.
			RadarApp.GetApp().StartRtmAdmin();
		}

		protected bool AskInvalidFileMRURemove()
		{
			// Returns true only when the user answers Yes to removing the invalid entry from the
			// recent-file list.
			return MessageBox.Show(Strings.MsgMRUInvalidFile,
				Strings.Warning,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
		}
		
		protected bool AskNotExistFileMRURemove()
		{
			return MessageBox.Show(Strings.MsgMRUFileNotExist,
				Strings.Warning,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// The application object is disposed before the base handler raises Closing, so it is
			// disposed even if a Closing handler later cancels the close.
			RadarApp.GetApp().Dispose();
			base.OnClosing(e);
		}

		//! Called when printing a page.
		//!
		protected virtual void OnPrintPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
		}

		//! Disposes of the resources (other than memory) used by the form
		//!
		//! @param   disposing [in] true to release both managed and unmanaged resources; 
		//!                         false to release only unmanaged resources.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					// The container owns the language and id property providers created in
					// InitializeComponent.
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

#pragma warning disable IDE1006	// Autoriser des noms qui ne suivent pas les conventions de nommage.

		private System.ComponentModel.IContainer components;

		//! Initializes form and its controls.
		//!
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "RcsIsarModuleFrm";

			this.mLanguageProvider = new LVLanguagePropertyProvider(this.components);
			this.mDockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this.mPanelInfo = new System.Windows.Forms.StatusBarPanel();
			this.mPanelIpRts = new System.Windows.Forms.StatusBarPanel();
			this.mPanelCon = new System.Windows.Forms.StatusBarPanel();
			this.mMenuItemFileRecent = new System.Windows.Forms.MenuItem();

			((System.ComponentModel.ISupportInitialize)(this.mPanelInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mPanelIpRts)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mPanelCon)).BeginInit();
			this.SuspendLayout();

			// Menus: each item has the id ItemClick switches on, an English text and its translation key.
			LVIdPropertyProvider idProvider = new LVIdPropertyProvider(this.components);
			MenuItem Item(string id, string text, string key, params MenuItem[] items)
			{
				MenuItem item = new MenuItem(text, items);
				if (id != null)
					idProvider.SetId(item, id);
				if (key != null)
					this.mLanguageProvider.SetTranslationID(item, key);
				return item;
			}
			this.mMenuItemFileRecent.Text = "Recent Files";
			idProvider.SetId(this.mMenuItemFileRecent, "File.Recent");
			this.mLanguageProvider.SetTranslationID(this.mMenuItemFileRecent, "RecentFileMenuLabel");
			LVModuleMenu mainMenu = new LVModuleMenu();
			mainMenu.IdProvider = idProvider;
			mainMenu.MenuItems.AddRange(new MenuItem[] {
				Item("File", "File", null,
					Item("File.New", "&New", "NewFileMenuLabel"),
					Item("File.Open", "&Open...", "OpenFileMenuLabel"),
					Item("File.Save", "&Save", "SaveFileMenuLabel"),
					Item("File.SaveAs", "Save &As...", "SaveAsFileMenuLabel"),
					Item("File.Export", "Export Result File As PostScript...", "ExportFileMenuLabel"),
					new MenuItem("-"),
					Item("File.PrintSetup", "Print Setup...", "PrintSetupFileMenuLabel"),
					Item("File.PrintPreview", "Print Preview", "PrintPreviewFileMenuLabel"),
					Item("File.Print", "Print...", "PrintFileMenuLabel"),
					new MenuItem("-"),
					this.mMenuItemFileRecent,
					new MenuItem("-"),
					Item("File.Exit", "Exit", null)),
				Item("View", "View", null,
					Item("View.Home", "Home", null),
					Item("View.PreviousView", "Previous View", null),
					Item("View.StatusBar", "Status Bar", null),
					Item("View.MeasurementWizard", "&Measurement Wizard", "MeasurementWizardViewMenuLabel"),
					Item("View.Settings", "Settings", null),
					Item("View.Information", "&Acquisition Information", "InformationViewMenuLabel"),
					Item("View.Schemas", "Schemas", null,
						Item("View.Schemas.RectDisplay", "(&C) Trace Display", "RectDisplayDiagramMenuLabel"),
						Item("View.Schemas.RTMConnections", "&RTM Connections", "RTMConnectionsDiagramMenuLabel")),
					Item("View.Mode", "View Mode", null,
						Item("View.Mode.PanSelect", "Pan / Select", null),
						Item("View.Mode.Zoom", "Zoom", null),
						Item("View.Mode.ZoomWindow", "Zoom Window", null))),
				Item("Tools", "Tools", null,
					Item("Tools.LVRtsAdministrator", "LVRts Administrator", null),
					Item("Tools.Options", "Options...", null)),
				Item("Help", "Help", null,
					Item("Help.ContentAndIndex", "Content and Index...", null),
					Item("Help.Update", "Check for Update", "CheckForUpdate"),
					Item("Help.HomePage", "Visit our Website", null),
					Item("Help.ContactTechSupport", "Contact Technical Support", null),
					Item("Help.AboutLVRts", "About", null))});
			this.Menu = mainMenu;

			// Tool bar: the buttons' tags are menu ids.
			LVToolBar toolBar = new LVToolBar();
			toolBar.Appearance = ToolBarAppearance.Flat;
			toolBar.TextAlign = ToolBarTextAlign.Right;
			foreach (string[] button in new string[][] { new[] { "File.New", "New" }, new[] { "File.Open", "Open" }, new[] { "File.Save", "Save" }, new[] { "File.Print", "Print" }, new[] { "View.MeasurementWizard", "Wizard" } })
				toolBar.Buttons.Add(new ToolBarButton(button[1]) { Tag = button[0] });
			toolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.OnToolBarButtonClick);

			LVStatusBar statusBar = new LVStatusBar();
			statusBar.ShowPanels = true;
			this.mPanelInfo.AutoSize = StatusBarPanelAutoSize.Spring;
			this.mPanelIpRts.Width = 120;
			this.mPanelCon.Width = 120;
			statusBar.Panels.AddRange(new StatusBarPanel[] { this.mPanelInfo, this.mPanelIpRts, this.mPanelCon });

			this.mDockPanel.Dock = DockStyle.Fill;
			this.Controls.Add(this.mDockPanel);
			this.Controls.Add(toolBar);
			this.Controls.Add(statusBar);
			this.ClientSize = new Size(1024, 700);
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.mLanguageProvider);

			((System.ComponentModel.ISupportInitialize)(this.mPanelInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mPanelIpRts)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mPanelCon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

#pragma warning restore IDE1006	// Autoriser des noms qui ne suivent pas les conventions de nommage.

		#endregion
	}
}
