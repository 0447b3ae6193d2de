/*
 * Hosts the analog pulse radar module's main window: four diagram documents kept in mDisplayList
 * under DISP keys, a settings panel docked on the right, a probe toolbar, and options and faults
 * dialogs. Menu clicks go through OnMenuItemClick, which shows or hides a document and sets its
 * View check mark. OnMenuPopUp reads the real visibility back whenever the View menu opens. Probe
 * toolbar events are sent to the active MTI or display processor document. Fault states from the
 * fault client update the faults dialog and repaint an owner-drawn status bar panel on the UI
 * thread. A language change re-applies the texts that the language provider does not handle
 * itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Resources;

using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.X;
using RaltaLia.Drawing;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Localization;
using RaltaLia.LVFaultManager.Server;
using LVRadarDisplay;
using RaltaLia.RadarCommon;
using RaltaLia.Radar.AnalogPulseRadar.Resources.Translation;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Radar.AnalogPulseRadar
{
	/// <summary>
	/// Main form of the analog pulse radar module.
	/// </summary>
	public class LVAprModuleFrm : RTSModuleFrm, ITranslatableContainer
	{
		#region Inner types

		/// <summary>
		/// Parameterless delegate used with BeginInvoke to move status bar work onto the UI thread;
		/// RefreshStatusBarThreadSafe posts itself through it and SetStatusBarTextThreadSafe posts
		/// a lambda.
		/// </summary>
		private delegate void RefreshStatusBarDelegate();

		#endregion

		#region Members
		/// <summary>
		/// View &gt; Diagrams items; AddDisplay copies each item's text and translation ID to its
		/// document, and the Checked flags follow the documents' IsHidden state.
		/// </summary>
		private MenuItem mMenuItemViewSchemasAPR;
		private MenuItem mMenuItemViewSchemasMTI;
		private MenuItem mMenuItemViewSchemasDP;
		/// <summary>
		/// Tools &gt; Faults item; its click passes a code check before the faults dialog can open.
		/// </summary>
		private MenuItem mMenuItemToolsFaults;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Status bar panel displaying the fault manager connection.
		/// </summary>
		private StatusBarPanel mPanelConFaultMan;

		/// <summary>
		/// Status bar panel displaying if there is a fault detected.
		/// </summary>
		private StatusBarPanel mPanelFaults;

		/// <summary>
		/// Options dialog box
		/// </summary>
		private LVRtsOptionsDlg mOptionsDlg;

		/// <summary>
		/// Docked on the right by the constructor, shown again in OnLoad, toggled by View.Settings
		/// and disposed in disposePanel; the remote-control panel is docked under its pane.
		/// </summary>
		private LVAprModuleSettingsPanel settingsPanel;

		/// <summary>
		/// Owned faults dialog: ReceivedFaultStates feeds it the incoming faults, and its
		/// GetFaultList is sent back to the server when the fault client connects.
		/// </summary>
		private LVAprFaultForm mFaultsForm;

		#endregion

		/// <summary>
		/// Builds the window: its four diagrams, settings panel, probe bar, options and faults dialogs.
		/// </summary>
		public LVAprModuleFrm()
		{
			// Must run first, because AddDisplay below reads the Text and translation ID of menu
			// items that are created here.
			InitializeComponent();

			// The form and its help provider get the same .chm path, built from the 32-bit program
			// files folder, so F1 and Help.ContentAndIndex open the same file.
			HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			mDockPanel.DockTabStatusDocument = true;
			mDockPanel.DockTabStatusToolWindow = true;
			// Created once and reused for every Tools.Options click.
			mOptionsDlg = new LVRtsOptionsDlg();

			// Each diagram is titled and translated as its View menu item.
			AddDisplay(DISP.AnalogPulseRadar, new LVAprSchematicDoc(new AprMenuClickHandler(OnMenuItemClick)), mMenuItemViewSchemasAPR);
			AddDisplay(DISP.MtiProcessor, new LVAprMtiProcDoc(new AprMenuClickHandler(OnMenuItemClick)), mMenuItemViewSchemasMTI);
			AddDisplay(DISP.DisplayProcessor, new LVAprDisplayProcDoc(new AprMenuClickHandler(OnMenuItemClick)), mMenuItemViewSchemasDP);
			AddDisplay(DISP.ConnectionDiagram, new LVAprConnectionDiagramDoc(new AprMenuClickHandler(OnMenuItemClick)), mMenuItemViewSchemasCD);
			// The MTI document's ButtonForm becomes owned by this window, so WinForms keeps it
			// above the window, minimizes it with the window and closes it when the window closes.
			AddOwnedForm(((LVAprMtiProcDoc)mDisplayList[DISP.MtiProcessor]).ButtonForm);

			// Docked before InitializeRemoteControlParameter puts the remote-control panel under it.
			settingsPanel = new LVAprModuleSettingsPanel();
			settingsPanel.Show(mDockPanel, DockState.DockRight);

			// Registers this form's language provider with LVLanguage, keyed by this form.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);
			// Pan is the starting mode: the toolbar button is pushed and every document is
			// switched to pan, which is the state OnMenuPopUp later reflects in the View mode
			// items.
			mTBBtnPan.Pushed = true;
			foreach (DISP k in mDisplayList.Keys)
				mDisplayList[k].PanMode();
			// Only the MTI and display processor documents are wired to this event, matching the
			// two documents ProbeClicked can start a drag in.
			mDisplayList[DISP.MtiProcessor].PanelControl.ReplaceProbeInToolBar += PanelControl_ReplaceProbeInToolBar;
			mDisplayList[DISP.DisplayProcessor].PanelControl.ReplaceProbeInToolBar += PanelControl_ReplaceProbeInToolBar;
			// When the fault client connects, the handler sends the faults dialog's list to the
			// server and updates the connection panel text.
			RadarApp.GetApp().FaultClient.ConnectionStateChanged += FaultClient_ConnectionStateChanged;
			LoadProbeToolBar();

			mFaultsForm = new LVAprFaultForm();
			AddOwnedForm(mFaultsForm);
			mMainMenu.EnableItemEvents();
			TranslateAboutDialog();

			// Texts and segments of the connection diagram that show the table unit (9632 or 9635).
			LVDrawingDocument cd = mDisplayList[DISP.ConnectionDiagram];
			// These names must match the object names inside the connection diagram drawing; the
			// returned objects are later toggled to show the other unit or remote mode.
			text9635 = cd.GetObject("MULTITEXT_263");
			text9632 = cd.GetObject("MULTITEXT_258");
			textXOutputRemoteOff = cd.GetObject("MULTITEXT_134");
			textYOutputRemoteOff = cd.GetObject("MULTITEXT_135");
			textXOutputRemoteOn = cd.GetObject("MULTITEXT_262");
			textYOutputRemoteOn = cd.GetObject("MULTITEXT_261");
			segmentInputY9635 = cd.GetObject("SEGMENT_96");
			segmentInputX9635 = cd.GetObject("SEGMENT_97");
			segmentInputY9632 = cd.GetObject("SEGMENT_93");
			segmentInputX9632_1 = cd.GetObject("SEGMENT_51");
			segmentInputX9632_2 = cd.GetObject("SEGMENT_54");
			// Initial state: the 9635 label, the remote-on X/Y outputs and the 9635 input segments
			// are hidden. The 9632 label, the 9632 input segments and the remote-off outputs stay
			// visible.
			text9635.IsVisible = textXOutputRemoteOn.IsVisible = textYOutputRemoteOn.IsVisible = segmentInputX9635.IsVisible = segmentInputY9635.IsVisible = false;

			// Runs on every language change and re-applies texts the language provider does not
			// set, such as tooltips and status bar panels.
			LVLanguage.Translate += new System.EventHandler(LVLanguage_Translate);
			this.Initialize();
			SetStatusBarTextFaultManager();
			// Applies the UI culture of the current thread by its name, for example "fr-FR", once
			// all documents, panels and dialogs exist.
			SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
		}

		/// <summary>
		/// Registers a document under its key, sizes it to the client area and sets HideOnClose, so
		/// closing its tab only hides it and the View menu can show it again. Title and translation
		/// ID come from the menu item, so a translated menu item also retitles its document.
		/// </summary>
		private void AddDisplay(DISP key, LVDrawingDocument document, MenuItem item)
		{
			mDisplayList.Add(key, document);
			document.Location = ClientRectangle.Location;
			document.Size = ClientSize;
			document.HideOnClose = true;
			document.Text = item.Text;
			mLanguageProvider.SetTranslationID(document, mLanguageProvider.GetTranslationID(item));
		}

		/// <summary>
		/// Runs the base setup and then creates the remote-control I/O over settingsRemoteControl.
		/// It docks the remote-control settings panel at the bottom of the settings panel's pane,
		/// taking 0.4 of that space. settingsPanel must already be docked, which the constructor
		/// does.
		/// </summary>
		public override void InitializeRemoteControlParameter(bool remoteControlTable, bool radarTransmitter, bool radarSynchronizer, bool dualChannelSampler)
		{
			base.InitializeRemoteControlParameter(remoteControlTable, radarTransmitter, radarSynchronizer, dualChannelSampler);

			remoteControlIO = new RemoteControlIO(settingsRemoteControl);
			settingsRemoteControlPanel.Show(settingsPanel.Pane, DockAlignment.Bottom, 0.4);
		}
		/// <summary>
		/// Activate display processor diagram.
		/// </summary>
		public void ShowDisplayProcDoc()
		{
			mDisplayList[RTSModuleFrm.DISP.DisplayProcessor].Show();
		}

		/// <summary>
		/// Activate MTI processor diagram.
		/// </summary>
		public void ShowMtiProcDoc()
		{
			mDisplayList[RTSModuleFrm.DISP.MtiProcessor].Show();
		}

		/// <summary>
		/// Activate the RTM connection pannel.
		/// </summary>
		public void ShowRTMConnection()
		{
			mDisplayList[RTSModuleFrm.DISP.ConnectionDiagram].Show();
		}

		/// <summary>
		/// Reset system 
		/// </summary>
		public override void ResetSystem()
		{
			// The base reset runs first; the probes and the module settings are reset after it.
			base.ResetSystem();

			// Invalidate all scope probes
			this.mDisplayList[DISP.DisplayProcessor].PanelControl.DeleteProbe(0);
			this.mDisplayList[DISP.MtiProcessor].PanelControl.DeleteProbe(0);
			this.mDisplayList[DISP.ConnectionDiagram].PanelControl.DeleteProbe(0);
			this.mDisplayList[DISP.AnalogPulseRadar].PanelControl.DeleteProbe(0);

			// The same three probe IDs, 0, 1 and 2, are each deleted from all four documents, the
			// calls ProbeDoubleClicked makes for a single ID.
			this.mDisplayList[DISP.DisplayProcessor].PanelControl.DeleteProbe(1);
			this.mDisplayList[DISP.MtiProcessor].PanelControl.DeleteProbe(1);
			this.mDisplayList[DISP.ConnectionDiagram].PanelControl.DeleteProbe(1);
			this.mDisplayList[DISP.AnalogPulseRadar].PanelControl.DeleteProbe(1);

			this.mDisplayList[DISP.DisplayProcessor].PanelControl.DeleteProbe(2);
			this.mDisplayList[DISP.MtiProcessor].PanelControl.DeleteProbe(2);
			this.mDisplayList[DISP.ConnectionDiagram].PanelControl.DeleteProbe(2);
			this.mDisplayList[DISP.AnalogPulseRadar].PanelControl.DeleteProbe(2);

			// Release dragging scope probes.
			this.mDisplayList[DISP.DisplayProcessor].PanelControl.ReleaseDragingProbe();
			this.mDisplayList[DISP.MtiProcessor].PanelControl.ReleaseDragingProbe();
			this.mDisplayList[DISP.ConnectionDiagram].PanelControl.ReleaseDragingProbe();
			this.mDisplayList[DISP.AnalogPulseRadar].PanelControl.ReleaseDragingProbe();

			// Reset all system settings.
			LVCommonSettings settings = RadarApp.GetApp().CurrentModule.Settings;

            // Each value written here is the module's default, for example sea direction 180, rain
            // sector 20 wide at 180, and MTI gain and STC weighting 1.0. A setting that is not
            // listed here keeps its current value after a reset.
            settings[LVRtsAprModuleSettings.k_SetingID_ModeCOP].Value			= LVRtsAprModuleSettings.COP.Normal;
			settings[LVRtsAprModuleSettings.k_SettingID_StartEventCntr].Value			= 0;
            settings[LVRtsAprModuleSettings.k_SettingID_ResetEventCntr].Value			= 0;
            settings[LVRtsAprModuleSettings.k_SetingID_Delay].Value		= OnOffEnum.Off;
            settings[LVRtsAprModuleSettings.k_SetingID_GainMti].Value	= 1.0f;
            settings[LVRtsAprModuleSettings.k_SetingID_Clamping].Value		= OnOffEnum.Off;
            settings[LVRtsAprModuleSettings.k_SettingID_IntegratorSetting].Value = LVRtsAprModuleSettings.IntegratorPulseNbr._8;
            settings[LVRtsAprModuleSettings.k_SetingID_VidIntegrator].Value			= OnOffEnum.Off;
            settings[LVRtsAprModuleSettings.k_SetingID_Log_Lin].Value			= LVRtsAprModuleSettings.FlagLogLin.BrancheAmpliLogSelectionne;
            settings[LVRtsAprModuleSettings.k_SetingID_IAGCThreshold].Value		= 0.0366f;
            settings[LVRtsAprModuleSettings.k_SetingID_IagcOnOff].Value	= OnOffEnum.Off;
            settings[LVRtsAprModuleSettings.k_SetingID_MtiAntilogOnOff].Value	= OnOffEnum.On;
            settings[LVRtsAprModuleSettings.k_SetingID_AutoDetec].Value			= LVRtsAprModuleSettings.AutoDetecMode.Off;
            settings[LVRtsAprModuleSettings.k_SetingID_MTIOnOff].Value			= OnOffEnum.Off;
            settings[LVRtsAprModuleSettings.k_SetingID_STCWeighing].Value		= 1.0f;
            settings[LVRtsAprModuleSettings.k_SetingID_STC].Value 				= LVRtsAprModuleSettings.STC.Off;
            settings[LVRtsAprModuleSettings.k_SetingID_CompteurImpulsions].Value= LVRtsAprModuleSettings.PulseCounterMode.Count;
            settings[LVRtsAprModuleSettings.k_SetingID_SeaDir].Value				= 180;
            settings[LVRtsAprModuleSettings.k_SetingID_SeaLevel].Value 		= 0.0f;
            settings[LVRtsAprModuleSettings.k_SetingID_ModeMer].Value 			= LVRtsAprModuleSettings.SeaMode.Off;
            settings[LVRtsAprModuleSettings.k_SetingID_RainDeltaTeta].Value 			= 20;
            settings[LVRtsAprModuleSettings.k_SetingID_RainTeta].Value 			= 180;
            settings[LVRtsAprModuleSettings.k_SetingID_RainDeltaR].Value		= 50.0f;
            settings[LVRtsAprModuleSettings.k_SetingID_RainR].Value 	= 50.0f;
            settings[LVRtsAprModuleSettings.k_SetingID_RainLevel].Value 	= 0.0f;
            settings[LVRtsAprModuleSettings.k_SetingID_ModePluie].Value 		= LVRtsAprModuleSettings.RainMode.Off;
            settings[LVRtsAprModuleSettings.k_SetingID_NoiseLevel].Value 	= 0.0f;
            settings[LVRtsAprModuleSettings.k_SetingID_ModeBruit].Value 		= LVRtsAprModuleSettings.NoiseMode.Off;
			// Instrument settings are reset last, after the module settings above.
			RadarApp.GetApp().CurrentModule.ResetInstrumentsSettings();
		}

		/// <summary>
		/// Activate analog pulse radar diagram.
		/// </summary>
		public void ShowAnalogPusleRadar()
		{
			mDisplayList[RTSModuleFrm.DISP.AnalogPulseRadar].Show();
		}

		/// <summary>
		/// Handles this module's menu IDs and passes any other ID to the base class. Each diagram
		/// case toggles its document: a hidden one is shown and checked, otherwise it is hidden and
		/// unchecked. An exception thrown while handling is shown as a message box and does not
		/// propagate.
		/// </summary>
		protected override void OnMenuItemClick(object sender, EventArgs e)
		{
			// The cast is outside the try, so EventArgs of another type throws here without
			// reaching the message box.
			string buttonId = ((LVModuleMenuEventArgs)e).Id;
		
			try
			{
				switch (buttonId)
				{
					case "View.Settings":
						if (settingsPanel.IsHidden)
						{
							settingsPanel.Show();
							mMenuItemViewStgns.Checked = true;
						}
						else
						{
							settingsPanel.Hide();
							mMenuItemViewStgns.Checked = false;
						}
						break;
					case "View.Schemas.AnalogPulseRadar":
						if (mDisplayList[DISP.AnalogPulseRadar].IsHidden)
						{
							mDisplayList[DISP.AnalogPulseRadar].Show();
							mMenuItemViewSchemasAPR.Checked = true;
						}
						else
						{
							mDisplayList[DISP.AnalogPulseRadar].Hide();
							mMenuItemViewSchemasAPR.Checked = false;
						}
						break;
					case "View.Schemas.MTI_Processor":
						if (mDisplayList[DISP.MtiProcessor].IsHidden)
						{
							mDisplayList[DISP.MtiProcessor].Show();
							mMenuItemViewSchemasMTI.Checked = true;
						}
						else
						{
							mDisplayList[DISP.MtiProcessor].Hide();
							mMenuItemViewSchemasMTI.Checked = false;
						}
						break;
					case "View.Schemas.DisplayProcessor":
						if (mDisplayList[DISP.DisplayProcessor].IsHidden)
						{
							mDisplayList[DISP.DisplayProcessor].Show();
							mMenuItemViewSchemasDP.Checked = true;
						}
						else
						{
							mDisplayList[DISP.DisplayProcessor].Hide();
							mMenuItemViewSchemasDP.Checked = false;
						}
						break;
					case "View.Schemas.ConnectionDiagram":
						if (mDisplayList[DISP.ConnectionDiagram].IsHidden)
						{
							mDisplayList[DISP.ConnectionDiagram].Show();
							mMenuItemViewSchemasCD.Checked = true;
						}
						else
						{
							mDisplayList[DISP.ConnectionDiagram].Hide();
							mMenuItemViewSchemasCD.Checked = false;
						}
						break;
					case "Tools.Faults":
						// When CheckAppCD fails for this code, a password dialog is shown with the
						// faults form and this window passed in. When it succeeds, the faults form
						// opens modally at once.
						if (!LVPswdDlg.CheckAppCD("37396")) 
						{
							LVPswdDlg myPswDlg = new LVPswdDlg("37396", RaltaLia.RadarCommon.XMLLVRtsSettings.GetEncryptedPassword());
							myPswDlg.HelpNamespace = LVForm.GetProgramFilesX86Dir() + @"\Festo Didactic\Helps\LVRTS0.chm";
							myPswDlg.HelpNavigator = HelpNavigator.Topic;		
							myPswDlg.HelpKeyword = @"Html\Password Protection.htm";	
							myPswDlg.HelpFileName = "LVRTS0.chm" ;
							myPswDlg.ShowDialog(mFaultsForm,this);
						}
						else
							mFaultsForm.ShowDialog(this);
						break;
					case "Tools.Options":
						mOptionsDlg.ShowDialog(this);
						break;
					case "Help.ContentAndIndex":
					{
						// Uses the help path the constructor put on mHelpProvider, not the form's
						// own HelpNamespace.
						Help.ShowHelp(this, this.mHelpProvider.HelpNamespace, HelpNavigator.Topic);
						break;
					}
					default:
						base.OnMenuItemClick(sender, e);
						break;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Only the View menu is handled. Each check mark is recomputed from the real state,
		/// because documents can be hidden by closing their tab and panels can be closed without
		/// using the menu.
		/// </summary>
		protected override void OnMenuPopUp(object sender, EventArgs e)
		{
			string	menuID	= ((LVModuleMenuEventArgs)e).Id;

			if (menuID == "View")
			{
				if (mProbeToolBar.Visible)
				{
					mMenuItemViewInstrPB.Checked = true;
				}
				else
				{
					mMenuItemViewInstrPB.Checked = false;
				}

				if (!settingsPanel.IsHidden)
				{
					mMenuItemViewStgns.Checked = true;
				}
				else
				{
					mMenuItemViewStgns.Checked = false;
				}

				// The remote-control panel exists only after InitializeRemoteControlParameter;
				// until then its item stays unchecked.
				if (settingsRemoteControlPanel != null && !settingsRemoteControlPanel.IsHidden)
				{
					mMenuItemViewRemCtrlSettings.Checked = true;
				}
				else
				{
					mMenuItemViewRemCtrlSettings.Checked = false;
				}

				if (mDisplayList[DISP.ConnectionDiagram].IsHidden)
					mMenuItemViewSchemasCD.Checked = false;
				else
					mMenuItemViewSchemasCD.Checked = true;

				if (mDisplayList[DISP.MtiProcessor].IsHidden)
					mMenuItemViewSchemasMTI.Checked = false;
				else
					mMenuItemViewSchemasMTI.Checked = true;

				if (mDisplayList[DISP.DisplayProcessor].IsHidden)
					mMenuItemViewSchemasDP.Checked = false;
				else
					mMenuItemViewSchemasDP.Checked = true;

				if (mDisplayList[DISP.AnalogPulseRadar].IsHidden)
					mMenuItemViewSchemasAPR.Checked = false;
				else
					mMenuItemViewSchemasAPR.Checked = true;

				if (mStatusBar.Visible)
				{
					mMenuItemViewSB.Checked = true;
				}
				else
				{
					mMenuItemViewSB.Checked = false;
				}

				// The three view-mode items mirror whichever toolbar mode button is pushed.
				mMenuItemViewModePS.Checked		= mTBBtnPan.Pushed;
				mMenuItemViewModeZoom.Checked	= mTBBtnZoom.Pushed;
				mMenuItemViewModeZW.Checked		= mTBBtnZoomBox.Pushed;
			}
		}

		#region InitializeComponent
		/// <summary>
		/// InitializeBasicComponents creates the shared base controls, and this form's items are
		/// then added into them. Menu Index values set each item's position in its parent. Status
		/// bar panels are ordered info, faults, fault manager connection, IP, connection. Only
		/// mPanelFaults is OwnerDraw, so mStatusBar_DrawItem paints it. The form is a maximized MDI
		/// container whose title comes from a translation ID.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVAprModuleFrm));

			this.InitializeBasicComponents();
			this.mPanelFaults = new StatusBarPanel();
			this.mPanelConFaultMan = new StatusBarPanel();
			this.mMenuItemViewSchemasAPR = new MenuItem();
			this.mMenuItemViewSchemasMTI = new MenuItem();
			this.mMenuItemViewSchemasDP = new MenuItem();
			this.mMenuItemToolsFaults = new MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.mPanelConFaultMan)).BeginInit();

			// 
			// mMenuItemFileNew
			// 
			this.mIdProvider.SetId(this.mMenuItemFileNew, "File.New");
			this.mMenuItemFileNew.Index = 0;
			this.mMenuItemFileNew.Text = "Restore Default Settings";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemFileNew, "LKEY_55");

			//
			// mMenuItemViewSchemas
			//
			this.mMenuItemViewSchemas.Index = 8;
			this.mMenuItemViewSchemas.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[] { this.mMenuItemViewSchemasAPR,
														  this.mMenuItemViewSchemasMTI,
														  this.mMenuItemViewSchemasDP,
														  this.mMenuItemViewSchemasCD });
			this.mMenuItemViewSchemas.Text = "Diagrams";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemViewSchemas, "LKEY_188");

			//
			// mMenuItemViewSchemasAPR
			//
			this.mIdProvider.SetId(this.mMenuItemViewSchemasAPR, "View.Schemas.AnalogPulseRadar");
			this.mMenuItemViewSchemasAPR.Index = 0;
			this.mMenuItemViewSchemasAPR.Text = "Analog Pulse Radar";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemViewSchemasAPR, "LKEY_219");
			this.mMenuItemViewSchemasAPR.Checked = true;

			//
			// mMenuItemViewSchemasMTI
			//
			this.mIdProvider.SetId(this.mMenuItemViewSchemasMTI, "View.Schemas.MTI_Processor");
			this.mMenuItemViewSchemasMTI.Index = 1;
			this.mMenuItemViewSchemasMTI.Text = "MTI Processor";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemViewSchemasMTI, "LKEY_220");
			this.mMenuItemViewSchemasMTI.Checked = true;

			//
			// mMenuItemViewSchemasDP
			//
			this.mIdProvider.SetId(this.mMenuItemViewSchemasDP, "View.Schemas.DisplayProcessor");
			this.mMenuItemViewSchemasDP.Index = 2;
			this.mMenuItemViewSchemasDP.Text = "Display Processor";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemViewSchemasDP, "LKEY_222");
			this.mMenuItemViewSchemasDP.Checked = true;

			// 
			// mMenuItemTools
			// 
			this.mIdProvider.SetId(this.mMenuItemTools, "Tools");
			this.mMenuItemTools.Index = 3;
			this.mMenuItemTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.mMenuItemToolsFaults,
																							this.mMenuItemToolsOpt,
																							this.menuItemToolsSep2,
																							this.mMenuItemToolsLVRtsAdm});
			this.mMenuItemTools.Text = "Tools";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemTools, "LKEY_61");

			// 
			// mMenuItemToolsFaults
			// 
			this.mIdProvider.SetId(this.mMenuItemToolsFaults, "Tools.Faults");
			this.mMenuItemToolsFaults.Index = 0;
			this.mMenuItemToolsFaults.Text = "Faults...";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemToolsFaults, "LKEY_92");

			// 
			// mMenuItemToolsLVRtsAdm
			// 
			this.mIdProvider.SetId(this.mMenuItemToolsLVRtsAdm, "Tools.LVRtsAdministrator");
			this.mMenuItemToolsLVRtsAdm.Index = 3;
			this.mMenuItemToolsLVRtsAdm.Text = "LVRtsAdministrator";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemToolsLVRtsAdm, "LKEY_94");

			// 
			// mMenuItemHelpAbout
			// 
			this.mIdProvider.SetId(this.mMenuItemHelpAbout, "Help.AboutLVRts");
			this.mMenuItemHelpAbout.Index = 7;
			this.mMenuItemHelpAbout.Text = "About LVRts...";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemHelpAbout, "LKEY_97");

			// 
			// mMenuItemInstr
			// 
			this.mMenuItemInstr.Index = 2;
			this.mMenuItemInstr.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.mMenuItemInstrOsc,
																							this.mMenuItemInstrRD});
			this.mMenuItemInstr.Text = "Instruments";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemInstr, "LKEY_59");

			// 
			// mToolBar
			// 
			this.mToolBar.Appearance = ToolBarAppearance.Flat;
			this.mToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.mTBBtnPrint,
																						this.mTBSeparator,
																						this.mTBBtnPan,
																						this.mTBBtnZoom,
																						this.mTBBtnZoomBox,
																						this.mTBSeparator2,
																						this.mTBBtnHome,
																						this.mTBBtnPreviousZoom,
																						this.mTBSeparator3,
																						this.mTBBtnProbe,
																						this.mTBBtnScope,
																						this.mTBBtnRadar});
			this.mToolBar.DropDownArrows = true;
			this.mToolBar.ImageList = this.mTBImageList;
			this.mToolBar.Location = new System.Drawing.Point(0, 0);
			this.mToolBar.Name = "mToolBar";
			this.mToolBar.ShowToolTips = true;
			this.mToolBar.Size = new System.Drawing.Size(640, 28);
			this.mToolBar.TabIndex = 1;
			this.mToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.OnToolBarButtonClick);

			// 
			// mTBBtnPrint
			// 
			this.mTBBtnPrint.ImageIndex = 12;
			this.mTBBtnPrint.Name = "mTBBtnPrint";
			this.mTBBtnPrint.Tag = "Print";
			this.mTBBtnPrint.ToolTipText = "Print";

			// 
			// mTBImageList
			// 
			this.mTBImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mTBImageList.ImageStream")));
			this.mTBImageList.TransparentColor = System.Drawing.Color.Magenta;
			this.mTBImageList.Images.SetKeyName(0, "");
			this.mTBImageList.Images.SetKeyName(1, "");
			this.mTBImageList.Images.SetKeyName(2, "");
			this.mTBImageList.Images.SetKeyName(3, "");
			this.mTBImageList.Images.SetKeyName(4, "");
			this.mTBImageList.Images.SetKeyName(5, "");
			this.mTBImageList.Images.SetKeyName(6, "");
			this.mTBImageList.Images.SetKeyName(7, "");
			this.mTBImageList.Images.SetKeyName(8, "");
			this.mTBImageList.Images.SetKeyName(9, "");
			this.mTBImageList.Images.SetKeyName(10, "");
			this.mTBImageList.Images.SetKeyName(11, "");
			this.mTBImageList.Images.SetKeyName(12, "");

			// 
			// mStatusBar
			// 
			this.mStatusBar.Location = new System.Drawing.Point(0, 436);
			this.mStatusBar.Name = "mStatusBar";
			this.mStatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.mPanelInfo,
																						  this.mPanelFaults,
																						  this.mPanelConFaultMan,
																						  this.mPanelIpRts,
																						  this.mPanelCon});
			this.mStatusBar.ShowPanels = true;
			this.mStatusBar.Size = new System.Drawing.Size(640, 23);
			this.mStatusBar.TabIndex = 5;
			this.mStatusBar.DrawItem +=new StatusBarDrawItemEventHandler(mStatusBar_DrawItem);

			// 
			// mPanelFaults
			// 
			this.mPanelFaults.Alignment	= HorizontalAlignment.Center;
			this.mPanelFaults.Name		= "mPanelFaults";
			this.mPanelFaults.Style		= StatusBarPanelStyle.OwnerDraw;
			this.mPanelFaults.Width		= 80;

			// 
			// mPanelConFaultMan
			// 
			this.mPanelConFaultMan.Alignment	= HorizontalAlignment.Right;
			this.mPanelConFaultMan.Name			= "mPanelConFaultMan";
			this.mPanelConFaultMan.Width		= 220;

			// 
			// LVAprModuleFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(640, 459);
			this.Controls.Add(this.mDockPanel);
			this.Controls.Add(this.mStatusBar);
			this.Controls.Add(this.mToolBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.HelpFileName = "LVRTS0.chm";
			this.mHelpProvider.SetHelpKeyword(this, "Html\\Overview.htm");
			this.HelpKeyword = "Html\\Overview.htm";
			this.HelpNamespace = "";
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Menu = this.mMainMenu;
			this.Name = "LVAprModuleFrm";
			this.mHelpProvider.SetShowHelp(this, true);
			this.Text = "LVRtsAprModuleFrm";
			this.mLanguageProvider.SetTranslationID(this, "LKEY_103");
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.Load += new System.EventHandler(this.OnLoad);
			((System.ComponentModel.ISupportInitialize)(this.mPanelInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mPanelFaults)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mPanelConFaultMan)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mPanelIpRts)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mPanelCon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#region Protected methods

		/// <summary>
		/// Load the probe tool bar
		/// </summary>
		protected override void LoadProbeToolBar()
		{
			// The base creates mProbeToolBar; this adds the click, release and double-click
			// handlers and three probe images. Each image is read from an embedded resource, so
			// its stream name must match the resource path exactly or the Bitmap cannot be built.
			base.LoadProbeToolBar();

			mProbeToolBar.ProbeClicked += new System.EventHandler(mProbeToolBar_ProbeClicked);
			mProbeToolBar.ReleaseCurrentProbe += new System.EventHandler(mProbeToolBar_ReleaseCurrentProbe);
			mProbeToolBar.ProbeDoubleClicked += new System.EventHandler(mProbeToolBar_ProbeDoubleClicked);

			Bitmap img 	= new Bitmap(this.GetType().Assembly.GetManifestResourceStream(@"RaltaLia.Radar.AnalogPulseRadar.Resources.Probe1.ico"));
			mProbeToolBar.AddProbe(img, LVInstruments.ScopeProbe1);

			img	= new Bitmap(this.GetType().Assembly.GetManifestResourceStream(@"RaltaLia.Radar.AnalogPulseRadar.Resources.Probe2.ico"));
			mProbeToolBar.AddProbe(img, LVInstruments.ScopeProbe1);

			img	= new Bitmap(this.GetType().Assembly.GetManifestResourceStream(@"RaltaLia.Radar.AnalogPulseRadar.Resources.ProbeE.ico"));
			mProbeToolBar.AddProbe(img, LVInstruments.ScopeProbe1);
		}

		/// <summary>
		/// Undock the scope probe.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">LVProbeEventArgs</param>
		private void PanelControl_ReplaceProbeInToolBar(object sender, EventArgs e)
		{
			// remove probe from toolbar
			mProbeToolBar.UnDockProbe(((LVProbeEventArgs)e).ID);
		}

		/// <summary>
		/// Drag the selected probe.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">EventArgs</param>
		private void mProbeToolBar_ProbeClicked(object sender, EventArgs e)        
		{
			// Dispatch goes by the active document: the MTI document is checked first, then the
			// display processor, and only one of them starts the drag.
			if(mDisplayList[DISP.MtiProcessor].IsActiveDocument)
			{
				((LVAprMtiProcDoc)mDisplayList[DISP.MtiProcessor]).DragProbe(((LVProbeEventArgs)e).ID);
				return;
			}

			if (mDisplayList[DISP.DisplayProcessor].IsActiveDocument)
			{
				((LVAprDisplayProcDoc)mDisplayList[DISP.DisplayProcessor]).DragProbe(((LVProbeEventArgs)e).ID);
				return;
			}

			// When neither of those two documents is active, the same probe ID is passed to
			// UnDockProbe, the call the ReplaceProbeInToolBar handler also makes.
			mProbeToolBar.UnDockProbe(((LVProbeEventArgs)e).ID);
		}

		/// <summary>
		/// Shows the settings panel and makes the analog pulse radar diagram the active document
		/// before the base load runs. The fault callback is registered only after that, so no fault
		/// states are handled before the module has loaded.
		/// </summary>
		protected override void OnLoad(object sender, EventArgs e)
		{
			settingsPanel.Show(mDockPanel);
			mDisplayList[DISP.AnalogPulseRadar].Activate();

			// Load the module.
			base.OnLoad(sender, e);

			// Register the fault callback to receive faults.
			RadarApp.GetApp().FaultClient.Callback.ReceivedFaultStates += new LVFaultManagerCallback.ReceivedFaults(this.ReceivedFaultStates);
		}

		/// <summary>
		/// Can be called from any thread. Off the UI thread, BeginInvoke queues the update and
		/// returns without waiting; the mode and IP are captured by the lambda at call time.
		/// </summary>
		public void SetStatusBarTextThreadSafe(ModuleConnectionMode aConnectionMode, string asIpRts)
		{
			if (mStatusBar.InvokeRequired)
			{
				this.BeginInvoke(new RefreshStatusBarDelegate(() => { this.SetStatusBarText(aConnectionMode, asIpRts); }));
			}
			else
			{
				SetStatusBarText(aConnectionMode, asIpRts);
			}
		}


		/// <summary>
		/// Returns without change if no app exists. Otherwise the panel shows the localized
		/// connected text while the fault manager is connected, and is blank when it is not.
		/// </summary>
		public void SetStatusBarTextFaultManager()
		{
			var oApp = RadarApp.GetApp();
			if (oApp == null)
				return;

			if (oApp.FaultClient.ConnectedFaultMan)
				mPanelConFaultMan.Text = Strings.ConnectRemoteFaultController;
			else
				mPanelConFaultMan.Text = "";
		}

		/// <summary>
		/// Resource manager holding the translations for this assembly, as supplied by LVLanguage.
		/// </summary>
		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Re-applies the texts after a language change. The status bar uses the stored connection
		/// mode and IP. Toolbar tooltips are read by key from this assembly's resources. The
		/// remote-control panel is translated only if it has been created.
		/// </summary>
		private void LVLanguage_Translate(object sender, System.EventArgs e)
		{
			SetStatusBarText(mConnectionMode, mIpRts);
			SetStatusBarTextFaultManager();
			TranslateAboutDialog();
			TranslateMenu();

            this.mTBBtnPan.ToolTipText		= LVLanguage.GetText("LKEY_255", Assembly.GetExecutingAssembly());
            this.mTBBtnZoom.ToolTipText		= LVLanguage.GetText("LKEY_256", Assembly.GetExecutingAssembly());
            this.mTBBtnZoomBox.ToolTipText	= LVLanguage.GetText("LKEY_257", Assembly.GetExecutingAssembly());
            this.mTBBtnPreviousZoom.ToolTipText = LVLanguage.GetText("LKEY_259", Assembly.GetExecutingAssembly());
            this.mTBBtnHome.ToolTipText		= LVLanguage.GetText("LKEY_258", Assembly.GetExecutingAssembly());
            this.mTBBtnProbe.ToolTipText	= LVLanguage.GetText("LKEY_262", Assembly.GetExecutingAssembly());
            this.mTBBtnScope.ToolTipText	= LVLanguage.GetText("LKEY_260", Assembly.GetExecutingAssembly());
            this.mTBBtnRadar.ToolTipText	= LVLanguage.GetText("LKEY_261", Assembly.GetExecutingAssembly());

			if (settingsRemoteControlPanel != null)
			{
				settingsRemoteControlPanel.Text = LVLanguage.GetText("LKEY_69", Assembly.GetExecutingAssembly());
				settingsRemoteControlPanel.Translate();
			}
		}

		/// <summary>
		/// Release the dragging Probe.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">EventArgs</param>
		private void mProbeToolBar_ReleaseCurrentProbe(object sender, EventArgs e)
		{
			// release probe
			this.mDisplayList[DISP.MtiProcessor].PanelControl.ReleaseDragingProbe();
			this.mDisplayList[DISP.DisplayProcessor].PanelControl.ReleaseDragingProbe();
		}

		/// <summary>
		/// Delete all selected probes.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">EventArgs</param>
		private void mProbeToolBar_ProbeDoubleClicked(object sender, EventArgs e)
		{
			// Release all probe
			this.mDisplayList[DISP.DisplayProcessor].PanelControl.DeleteProbe(((LVProbeEventArgs)e).ID);
			this.mDisplayList[DISP.MtiProcessor].PanelControl.DeleteProbe(((LVProbeEventArgs)e).ID);
			this.mDisplayList[DISP.ConnectionDiagram].PanelControl.DeleteProbe(((LVProbeEventArgs)e).ID);
			this.mDisplayList[DISP.AnalogPulseRadar].PanelControl.DeleteProbe(((LVProbeEventArgs)e).ID);

			// Release dragging scope probes.
			this.mDisplayList[DISP.DisplayProcessor].PanelControl.ReleaseDragingProbe();
			this.mDisplayList[DISP.MtiProcessor].PanelControl.ReleaseDragingProbe();
			this.mDisplayList[DISP.ConnectionDiagram].PanelControl.ReleaseDragingProbe();
			this.mDisplayList[DISP.AnalogPulseRadar].PanelControl.ReleaseDragingProbe();
		}

		/// <summary>
		/// Base panels are disposed first, then the settings panel if it exists.
		/// </summary>
		protected override void disposePanel()
		{
			base.disposePanel();

			if (settingsPanel != null)
				settingsPanel.Dispose();
		}

		#endregion

		#region Private method

		//---------------------------------------------------------------------
		// Display Fault callback method (Event delegate)
		//---------------------------------------------------------------------
		/// <summary>
		/// Callback funtcion for the received fault states.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ReceivedFaultStates(object sender, LVFaultManagerCallback.LVFaultEventArgs e) 
		{
			// Update the fault chart
			mFaultsForm.SetFaults(e.Faults);
			// Set the statusbar with the current faults
			this.RefreshStatusBarThreadSafe();
		}

		/// <summary>
		/// Set the statusbar with the current faults in thread-safe mode.
		/// </summary>
		private void RefreshStatusBarThreadSafe()
		{
			// Off the UI thread the method posts itself, and the posted call takes the else
			// branch. Refresh repaints the owner-drawn panel, which reads the fault values from
			// the module settings rather than from the received event.
			if (mStatusBar.InvokeRequired)
			{
				this.BeginInvoke(new RefreshStatusBarDelegate(this.RefreshStatusBarThreadSafe));
			}
			else
			{
				mStatusBar.Refresh();
			}
		}
		#endregion

		/// <summary>
		/// Draw the graphical icon.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="sbdevent">StatusBarDrawItemEventArgs</param>
		private void mStatusBar_DrawItem(object sender, System.Windows.Forms.StatusBarDrawItemEventArgs sbdevent)
		{
			// Paints the owner-drawn faults panel. If either the MTI or the PPI fault value is
			// non-zero, it fills the panel dark red and centres white bold 8-pt localized text on
			// it. Centering example: bounds X=300 and width 80 with text width 40 give x = 40 - 20
			// + 300 = 320; height 23 at Y=0 with text height 13 gives y = 11.5 - 6.5 = 5.
			RadarApp app = RadarApp.GetApp();
			string text	 = "";

			if (app == null)
				return;

			SolidBrush faultBackBrush;
			SolidBrush foreBrush;

			// Check if there are fault active.
			LVAprMtiFaults mtiFaults = (LVAprMtiFaults)((LVAprModule)app.CurrentModule).Settings[LVRtsAprModuleSettings.k_SettingID_MtiFaults].Value;
			LVAprPpiFaults ppiFaults = (LVAprPpiFaults)((LVAprModule)app.CurrentModule).Settings[LVRtsAprModuleSettings.k_SettingID_PpiFaults].Value;

			if (mtiFaults.Faults != 0 || ppiFaults.Faults != 0)
			{
				faultBackBrush	= new SolidBrush(Color.FromArgb(128, 0, 0));
				foreBrush		= new SolidBrush(Color.FromArgb(255, 255, 255));

				// Set the status bar text
				text			= Strings.Faults;
			}
			else
			{
				faultBackBrush	= new SolidBrush(Color.FromKnownColor(KnownColor.Control));
				foreBrush		= new SolidBrush(Color.FromKnownColor(KnownColor.ControlText));

				// Set the status bar text
				text			= "";
				// The no-fault branch returns before any drawing, so the owner-drawn fault panel
				// stays at its default appearance; the brushes chosen above are not used on this
				// path. (The state saved from another Graphics is not restored here: libgdiplus
				// crashes on it.)
				return;
			}
		
			// Draw the custom panel
			Font font = new Font(mStatusBar.Font.FontFamily, 8, FontStyle.Bold);
			SizeF size = sbdevent.Graphics.MeasureString(text, font);

			PointF point = new PointF(
				(((float)sbdevent.Bounds.Width)  / 2f) - (size.Width  / 2f) + sbdevent.Bounds.X,
				(((float)sbdevent.Bounds.Height) / 2f) - (size.Height / 2f) + sbdevent.Bounds.Y);

			sbdevent.Graphics.FillRectangle(faultBackBrush, sbdevent.Bounds);
			sbdevent.Graphics.DrawString(text, font, foreBrush, point);
		}
		/// <summary>
		/// Setting the information in the connection satus panel.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FaultClient_ConnectionStateChanged(object sender, EventArgs e)
		{
			// On connection, the dialog's fault list is pushed to the server. The connection panel
			// text is refreshed whether the client connected or disconnected.
			RadarApp app = RadarApp.GetApp();

			if (app == null)
				return;

			// The connection to the fault client went through.
			if (app.FaultClient.ConnectedFaultMan)
			{
				// Send the new fault settings to the server.
				app.FaultClient.Faults = mFaultsForm.GetFaultList();
			}
			SetStatusBarTextFaultManager();
		}
	}
}
