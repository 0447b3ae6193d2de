/*
 * Builds the MTI processor document: the diagram panel loaded from an embedded XML resource, its
 * context menu, probes and clickable elements, a knob form for the PPI gain, and handlers that
 * follow the module settings. It shares the acquisition factory's single
 * SyriLioAprProbeController, starts a 666 ms timer, and starts an LVAcqClient named RmsValue.
 * SynchroniseToggleButtons writes each switch setting into the diagram text whose number matches
 * that switch's clickable rectangle, then refreshes the form.
 */
using System;
using System.Collections;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.Drawing;
using RaltaLia.Localization;
using RaltaLia.RadarCommon;
using RaltaLia.SyriLio.BeldaVia;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Radar.AnalogPulseRadar
{
	public partial class LVAprMtiProcDoc
	{
		/// <summary>
		/// Loads the MTI processor diagram, its test points, switches and gain knob, and starts the RMS value polling.
		/// </summary>
		public LVAprMtiProcDoc()
		{
			InitializeComponent();

			// The form and its help provider both point to the same help file under the 32-bit
			// program files folder.
			HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);
			mSchemasDisplayPanel = new LVInteractiveDisplayPanel(true);
			// The resource names are assigned before InitializeControl, the next call, so they are
			// already set when it runs.
			mXmlRessource = "RaltaLia.Radar.AnalogPulseRadar.Resources.XmlDiagrams.APR_MtiProcessor.xml";
			mRessourcesFile = "APR_MtiProcessor_res";
			mSchemasDisplayPanel.MaxPreviousViews = 200;
			InitializeControl();

			mDrawingContextMenu.CodeProvider = mCodeProvider;
			mDrawingContextMenu.IdProvider = mIdProvider;
			mSchemasDisplayPanel.ContextMenu = mDrawingContextMenu;
			mDrawingContextMenu.EnableItemEvents();
			mDrawingContextMenu.ItemClick += new EventHandler(MenuItemClick);
			mSchemasDisplayPanel.DrawingContextMenuPop += new EventHandler(DrawingContextMenuPop);
			mSchemasDisplayPanel.SetZoomBounds(0.1f, 5.0f);
			Controls.Add(mSchemasDisplayPanel);
			RadarApp.GetApp().AssignCursor(mSchemasDisplayPanel);
			RadarApp.GetApp().LoadProbes(mSchemasDisplayPanel);

			mSchemasDisplayPanel.InteractiveMouseClick += new EventHandler(InteractiveObjectClick);
			// Only these elements react to clicks. Each RECTANGLE_n pairs with the MULTITEXT_n
			// that SynchroniseToggleButtons updates, for example RECTANGLE_21 with the MTI running
			// text MULTITEXT_21; CIRCLE_2 has no text set there.
			foreach (string id in new string[] { "CIRCLE_2", "RECTANGLE_22", "RECTANGLE_21", "RECTANGLE_25", "RECTANGLE_20", "RECTANGLE_18", "RECTANGLE_8", "RECTANGLE_24", "RECTANGLE_9", "RECTANGLE_33", "RECTANGLE_37" })
				mSchemasDisplayPanel.InteractiveObjects.Add(id);

			LVCommonSettings settings = RadarApp.GetApp().CurrentModule.Settings;
			mButton = new RtsBtnForm();
			mButton.Text = LVLanguage.GetText("LKEY_207", System.Reflection.Assembly.GetExecutingAssembly());
			AddOwnedForm(mButton);
			// The knob starts at the stored PPI gain, and later turns reach
			// mButton_PpiGainChanged.
			mButton.KnobValue = (float)settings[(int)LVRtsAprModuleSettings.ModuleSettings.PPIGAIN].Value;
			mButton.KnobValueChanged += new EventHandler(mButton_PpiGainChanged);

			LVLanguage.Translate += new EventHandler(LVLanguage_Translate);
			PrepareTps();
			mSchemasDisplayPanel.DockedProbe += new EventHandler(OnDockedProbe);
			mSchemasDisplayPanel.UnDockedProbe += new EventHandler(OnUnDockedProbe);

			// The switch texts are filled before the handlers are attached, so the initial state
			// is shown and later changes arrive through OnSettingChanged.
			SynchroniseToggleButtons();
			// Every ModuleSettings value gets the handler, not only the switches shown in the
			// diagram.
			foreach (int id in Enum.GetValues(typeof(LVRtsAprModuleSettings.ModuleSettings)))
				settings[id].SettingChanged += new EventHandler(OnSettingChanged);

			// GetInstanceOf returns null only while the factory holds no controller; in that case
			// this document creates it, otherwise it reuses the existing one.
			IFactory acqFactory = RadarApp.GetApp().CurrentModule.AcqFactory;
			// The factory holds one probe controller, shared with the display processor diagram.
			mProbeController = (SyriLioAprProbeController)(acqFactory.GetInstanceOf(typeof(SyriLioAprProbeController)) ?? acqFactory.CreateInstance(typeof(SyriLioAprProbeController), null));
			mRmsValue = new float[2];
			// System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, every
			// 666 ms.
			mTimer = new System.Timers.Timer(666);
			mTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimer);
			mTimer.Start();
			mAcqClients = new ArrayList();
			// The client is stored first and then started by ResumeThread on the next line.
			mAcqClients.Add(new LVAcqClient("RmsValue", new InitializeAcq(InitializeAcq), new UpdateData(UpdateData)));
			((LVAcqClient)mAcqClients[0]).ResumeThread();

			// Applies the language of the current UI culture once all controls and handlers exist.
			SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
		}

		/// <summary>
		/// Shows the state of each switch in the text of the same number as its rectangle.
		/// </summary>
		public void SynchroniseToggleButtons()
		{
			// Settings with several values show their translated description, and on/off settings
			// go through ToggleOnOffButton.
			LVCommonSettings settings = RadarApp.GetApp().CurrentModule.Settings;
			((LVMultiText)GetObject("MULTITEXT_22")).Text = LVDescGetter.GetTranslateDesc(settings[(int)LVRtsAprModuleSettings.ModuleSettings.STC].Value);
			ToggleOnOffButton("MULTITEXT_21", (OnOffEnum)settings[(int)LVRtsAprModuleSettings.ModuleSettings.MTIRUNNING].Value);
			((LVMultiText)GetObject("MULTITEXT_25")).Text = LVDescGetter.GetTranslateDesc(settings[(int)LVRtsAprModuleSettings.ModuleSettings.THRESHOLD].Value);
			ToggleOnOffButton("MULTITEXT_20", (OnOffEnum)settings[(int)LVRtsAprModuleSettings.ModuleSettings.FLATTARGETS].Value);
			((LVMultiText)GetObject("MULTITEXT_18")).Text = LVDescGetter.GetTranslateDesc(settings[(int)LVRtsAprModuleSettings.ModuleSettings.INTEGRATORPULSENBR].Value);
			ToggleOnOffButton("MULTITEXT_8", (OnOffEnum)settings[(int)LVRtsAprModuleSettings.ModuleSettings.FASTTIMECONSTANT].Value);
			((LVMultiText)GetObject("MULTITEXT_24")).Text = LVDescGetter.GetTranslateDesc(settings[(int)LVRtsAprModuleSettings.ModuleSettings.FLAGLOGLIN].Value);
			ToggleOnOffButton("MULTITEXT_9", (OnOffEnum)settings[(int)LVRtsAprModuleSettings.ModuleSettings.FIRSTSTAGEGAIN].Value);
			ToggleOnOffButton("MULTITEXT_33", (OnOffEnum)settings[(int)LVRtsAprModuleSettings.ModuleSettings.FAST].Value);
			ToggleOnOffButton("MULTITEXT_37", (OnOffEnum)settings[(int)LVRtsAprModuleSettings.ModuleSettings.BBNOISESUPERPRESSION].Value);
			// Redraws once, after all ten texts are set, rather than after each one.
			LVThreadSafe.Refresh(this);
		}
	}
}
