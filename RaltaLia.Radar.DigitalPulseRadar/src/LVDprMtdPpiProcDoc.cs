/*
 * Drives an interactive processor diagram for the digital pulse radar, tying clickable shapes, a
 * context menu, probe docking and a gain knob window to the current module's settings. Clicks and
 * knob moves only write settings; the on-screen labels and knob then follow through the
 * SettingChanged events handled in OnSettingChanged. Three acquisition clients named PPI, Azimuth
 * and Info share InitializeAcq and UpdateData and are told apart by the running thread's name. The
 * PPI and Azimuth streams store the latest azimuth in mAzimuth, and the Info stream swaps which of
 * two diagram paths is enabled when the reported mode changes. A 666 ms timer shows mAzimuth in
 * the azimuth label and writes the background setting to the hardware, stopping for good once the
 * module is found disconnected or on the loopback address.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Resources;
using System.Collections.Generic;

using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Drawing;
using RaltaLia.Drawing.Event;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.RadarCommon;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;
using RaltaLia.SyriLio.BeldaVia;
using RaltaLia.SyriLio.BeldaVia.Data;

using WeifenLuo.WinFormsUI.Docking;
namespace RaltaLia.Radar.DigitalPulseRadar
{
	/// <summary>
	/// Owns the diagram panel, the gain knob window, the probe controller, a timer and three
	/// acquisition threads. The timer and the threads are stopped in Dispose.
	/// </summary>
	public class LVDprMtdPpiProcDoc : LVDrawingDocument
	{
		private LVCodePropertyProvider mCodePropertyProvider;
		private LVDrawingContextMenu mDrawingContextMenu;
		private LVIdPropertyProvider mIdPropertyProvider;
		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created from the module's acquisition factory in the constructor; it receives probe dock
        /// and undock requests for probe ids below 3.
        /// </summary>
        private SyriLioDprProbeController mProbeController;
        private LVLanguagePropertyProvider mLanguageProvider;

		private MenuItem mMenuItemSeparator1;

		private MenuItem mMenuItemPan;
		private MenuItem mMenuItemZoom;
		private MenuItem mMenuItemZoomWindow;

		private MenuItem mMenuItemHome;
		private MenuItem mMenuItemPreviousView;
		private MenuItem mMenuItemProbes;
		private MenuItem mMenuItemPpiGain;
		/// <summary>
		/// Owned window holding the PPI gain knob. It is shown from the CIRCLE_6 click and from the
		/// PpiGain menu item. Its value is kept equal to the PpiGain setting in both directions.
		/// </summary>
		private RtsBtnForm mButton;

		/// <summary>
		/// Probe id captured when the context menu opens, so the later "Probes" menu click knows
		/// which probe to delete; -1 means the menu did not open over a probe.
		/// </summary>
		private int mContextMenuProbe = -1;
		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread, so OnTimer must not touch
		/// controls directly; UpdateAzimuth refreshes through LVThreadSafe.
		/// </summary>
		private System.Timers.Timer mTimer = new System.Timers.Timer();
		/// <summary>
		/// Holds the three LVAcqClient instances so Dispose can stop their threads.
		/// </summary>
		private ArrayList mAcqClients = new ArrayList();
		// Last display mode reported (-1: none yet, so the first report selects a path).
		private int mLastMode = -1;
		/// <summary>
		/// Latest azimuth from the PPI or Azimuth stream, written by the acquisition threads and
		/// read by the timer; -1 means none received yet and shows as "---".
		/// </summary>
		private int mAzimuth = -1;


		/// <summary>
		/// Each lookup of a drawing object by id comes after InitializeControl, and the diagram
		/// resource names are set before it. Moving a GetObject-based call above InitializeControl
		/// would break that order.
		/// </summary>
		public LVDprMtdPpiProcDoc()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			// Both help namespaces point at the same compiled help file under the 32-bit Program
			// Files folder.
			base.HelpNamespace =RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir()+"\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir()+"\\Zallevia Didactic\\Helps\\LVRTS0.chm";

			// Registers this form's language provider so the localization layer can find it when
			// translating.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this,mLanguageProvider);
			mSchemasDisplayPanel = new LVInteractiveDisplayPanel(true);
			mXmlRessource = "RaltaLia.Radar.DigitalPulseRadar.Resources.XmlDiagrams.DigitalMTD_PPIProcessorFinal.xml";
			mRessourcesFile = "DigitalMTD_PPIProcessor_res";
			mSchemasDisplayPanel.MaxPreviousViews = 200;
			
			InitializeControl();

			// Reassigns the providers that InitializeComponent already set, then replaces the
			// panel's context menu with this one. Item clicks then come to MenuItemClick.
			mDrawingContextMenu.CodeProvider = mCodePropertyProvider;
			mDrawingContextMenu.IdProvider = mIdPropertyProvider;
			mSchemasDisplayPanel.ContextMenu = 
				mDrawingContextMenu;
			((LVDrawingContextMenu)mSchemasDisplayPanel.ContextMenu).EnableItemEvents();
			((LVDrawingContextMenu)mSchemasDisplayPanel.ContextMenu).
				ItemClick +=new EventHandler(MenuItemClick);
			// Starts the menu with the "Always" and "Default" codes. DrawingContextMenuPop
			// rebuilds this code set every time the menu opens.
			mDrawingContextMenu.SetCode("Always, Default");
			mSchemasDisplayPanel.DrawingContextMenuPop+=new EventHandler(DrawingContextMenuPop);
			
			MoveText("TEXT_109",-1.1f, 0.0f);
			MoveText("TEXT_107",-0.74734f,0.0f);
			MoveText("TEXT_106",-0.92591f,0.0f);
			MoveText("TEXT_104",-0.6f,0.0f);
			mSchemasDisplayPanel.SetZoomBounds(0.1f,5);          


			// The panel is added to Controls before the application assigns its cursor and loads
			// probes onto it.
			Controls.Add(mSchemasDisplayPanel);
			RadarApp.GetApp().AssignCursor(mSchemasDisplayPanel);
			RadarApp.GetApp().LoadProbes(mSchemasDisplayPanel);
			
			// Each of the four ids registered as interactive below has a case in
			// mSchemasDisplayPanel_InteractiveMouseClick. A new clickable shape needs both an
			// entry here and a case there.
			mSchemasDisplayPanel.InteractiveMouseClick+=new EventHandler(mSchemasDisplayPanel_InteractiveMouseClick);
			mSchemasDisplayPanel.InteractiveObjects.Add("RECTANGLE_21");
			mSchemasDisplayPanel.InteractiveObjects.Add("RECTANGLE_17");
			mSchemasDisplayPanel.InteractiveObjects.Add("RECTANGLE_8");	
			mSchemasDisplayPanel.InteractiveObjects.Add("CIRCLE_6");
			// The knob window is created before the SettingChanged subscriptions below, because
			// OnSettingChanged writes mButton.KnobValue for the PpiGain setting.
			mButton = new RtsBtnForm();
			
			mButton.Text = LVLanguage.GetText("LKEY_70",Assembly.GetExecutingAssembly());
			AddOwnedForm(mButton);
			// The knob starts at the current PpiGain setting, unboxed as a float.
			mButton.KnobValue = (float)RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.PpiGain].Value;
			mButton.KnobValueChanged +=new EventHandler(mButton_PpiGainChanged);

			LVLanguage.Translate += new EventHandler(LVLanguage_Translate);
			PrepareTps();
			mSchemasDisplayPanel.DockedProbe +=new EventHandler(OnDockedProbe);
			mSchemasDisplayPanel.UnDockedProbe +=new EventHandler(OnUnDockedProbe);

			// Shows the current state of the three toggle settings before their change events are
			// subscribed, so the labels are right from the first paint.
			SynchroniseToggleButtons();
			RadarApp.GetApp().CurrentModule.Settings[5].SettingChanged +=new EventHandler(OnSettingChanged);
			RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.BaselineAdjustementUpdate].SettingChanged +=new EventHandler(OnSettingChanged);
			RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.ComparatorOutputPolarity].SettingChanged +=new EventHandler(OnSettingChanged);
			RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.PpiGain].SettingChanged +=new EventHandler(OnSettingChanged);

			IFactory xAcqFactory = RadarApp.GetApp().CurrentModule.AcqFactory;
			mProbeController = (SyriLioDprProbeController)xAcqFactory.CreateInstance(typeof(SyriLioDprProbeController), null);
			// mAzimuth is still -1 here, so the azimuth label starts as "---".
			UpdateAzimuth(mAzimuth);
			
			mTimer.Elapsed += new ElapsedEventHandler(OnTimer);
			mTimer.Interval = 666;
			mTimer.Start();
			// All three clients share the same two callbacks. InitializeAcq and UpdateData tell
			// them apart by the current thread's name, so these names must match the case labels
			// in both methods exactly.
			mAcqClients.Add(new LVAcqClient("PPI", new InitializeAcq(InitializeAcq), new UpdateData(UpdateData)));
			mAcqClients.Add(new LVAcqClient("Azimuth", new InitializeAcq(InitializeAcq), new UpdateData(UpdateData)));
			mAcqClients.Add(new LVAcqClient("Info", new InitializeAcq(InitializeAcq), new UpdateData(UpdateData)));
			((LVAcqClient)mAcqClients[0]).ResumeThread();
            ((LVAcqClient)mAcqClients[1]).ResumeThread();
			((LVAcqClient)mAcqClients[2]).ResumeThread();

            // These three labels get their text in code from SynchroniseToggleButtons, which
            // LVLanguage_Translate calls again after a language change.
            SetDoTranslation("MULTITEXT_66", false);
            SetDoTranslation("MULTITEXT_47", false);
            SetDoTranslation("MULTITEXT_26", false);

			// Inserting thetas char in a MultiText
			ReplaceTheta("MULTITEXT_85");
			// Each call swaps the first "?" in that label for θ.
			ReplaceTheta("MULTITEXT_79");
			ReplaceTheta("MULTITEXT_42");
			ReplaceTheta("MULTITEXT_40");
            ReplaceTheta("MULTITEXT_39");

			// In Theory mode only the path for mode 0 is enabled. Otherwise both paths start
			// enabled, until the Info stream reports a mode and SetPpiMtdPath picks one.
			if(RadarApp.GetApp().CurrentModule.ConnectionMode == ModuleConnectionMode.Theory) {
				SetPpiMtdPath(true);
			}
			else {
				EnablePpiAndMtdPath();
			}
			SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
		}
		
		public LVForm ButtonForm { get { return mButton; } }

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Passes the probe index straight to the display panel's drag handling.
		/// </summary>
		public void DragProbe(int anIndice)
		{
			mSchemasDisplayPanel.DragProbe(anIndice);
		}

		/// <summary>
		/// Receives changes from the four settings subscribed in the constructor. The three toggle
		/// settings refresh all toggle labels together, and a PpiGain change is copied into the
		/// knob. A knob move writes PpiGain, and that write fires this handler, which sets the knob
		/// to the same value.
		/// </summary>
		public void OnSettingChanged(object sender, EventArgs args)
		{
			switch(((LVSetting)sender).Id)
			{
				//Background dpr setting
				case 5:
					SynchroniseToggleButtons();
					break;
				case (int)LVRtsDprModuleSettings.Setting.BaselineAdjustementUpdate:
					SynchroniseToggleButtons();
					break;
				case (int)LVRtsDprModuleSettings.Setting.ComparatorOutputPolarity:
					SynchroniseToggleButtons();
					break;
				case (int)LVRtsDprModuleSettings.Setting.PpiGain: //Ppi Gain
					mButton.KnobValue = (float)RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.PpiGain].Value;
					break;
				default:
					break;
			}
		}

        /// <summary>
        /// The timer is stopped only on an explicit dispose. The acquisition threads are stopped
        /// after base.Dispose on both the disposing and the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mTimer.Stop();
                mTimer.Dispose();
            }
            base.Dispose(disposing);
            
        	foreach (LVAcqClient client in mAcqClients)
   			{
    	      	client.StopThread();
			}
        }

		/// <summary>
		/// Keeps at most one of Pan, Zoom and Zoom Window checked, matching the panel's mouse mode.
		/// Any other mode leaves the check marks as they were.
		/// </summary>
		protected override void OnViewModeChanged(object sender, LVInteractiveDisplayPanel.MouseMode mM)
		{
			switch(mM)
			{
				case LVInteractiveDisplayPanel.MouseMode.Pan:
					mMenuItemPan.Checked = true;
					mMenuItemZoom.Checked = false;
					mMenuItemZoomWindow.Checked = false;
					break;
				case LVInteractiveDisplayPanel.MouseMode.Zoom:
					mMenuItemPan.Checked = false;
					mMenuItemZoom.Checked = true;
					mMenuItemZoomWindow.Checked = false;
					break;
				case LVInteractiveDisplayPanel.MouseMode.ZoomWindow:
					mMenuItemPan.Checked = false;
					mMenuItemZoom.Checked = false;
					mMenuItemZoomWindow.Checked = true;
					break;
				default:
					break;
			}
		}

		
		// Base class abstract methods implementations	
		protected void UpdateData(LVAcqData[] aData)
		{
			if(aData == null || aData.Length == 0)
				return;
			switch (Thread.CurrentThread.Name)
			{
				case "PPI":
					mAzimuth = ((LVPpiData)aData[0]).Azimuth;
					break;
				case "Azimuth":
					mAzimuth = ((LVAzimuthData)aData[0]).Azimuth;
					break;
				case "Info":
					// Hide or show ppi and index MTD path depending on selected mode 
					if(mLastMode != ((LVRadarInfoData)aData[0]).Mode)
					{
						if(((LVRadarInfoData)aData[0]).Mode == 0)
						{
							SetPpiMtdPath(true);
						}
						else // Pulse mode display
						{
							SetPpiMtdPath(false);
						}
						// Refreshes through LVThreadSafe because this runs off the UI thread.
						LVThreadSafe.Refresh(this);
						mLastMode = ((LVRadarInfoData)aData[0]).Mode;
					}
					break;
			}
		}

		/// <summary>
		/// Builds a separate data provider for whichever client thread is calling, set up to
		/// receive that client's data type. A thread with any other name gets null.
		/// </summary>
		protected IAcqDataProvider InitializeAcq()
		{
			IBasicAcqDataProvider xAcq = null;
			switch (Thread.CurrentThread.Name)
			{
				case "PPI":
					xAcq = (IBasicAcqDataProvider)RadarApp.GetApp().CurrentModule.AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
						xAcq.InitDataReception(typeof(LVPpiData), 1);
					break;
				case "Azimuth":
					xAcq = (IBasicAcqDataProvider)RadarApp.GetApp().CurrentModule.AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
						xAcq.InitDataReception(typeof(LVAzimuthData), 1);
					break;
				case "Info":
					xAcq = (IBasicAcqDataProvider)RadarApp.GetApp().CurrentModule.AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
						xAcq.InitDataReception(typeof(LVRadarInfoData), 1);
					break;
			}
			return xAcq;
		}

		/// <summary>
		/// Gives the fifteen diagram test points the numbers 1 to 15, each used once and in this
		/// listed order rather than by object id, and all of them the dual-channel sampler.
		/// SetPpiMtdPath later clears or restores the instrument on six of them, the ones numbered
		/// 10 to 15 here.
		/// </summary>
		private void PrepareTps()
		{
			LVTestPoint tp = ((LVTestPoint)GetObject("TestPoint_10"));
			tp.TP=1;
			tp.Instruments=LVInstruments.DualChannelSampler;
			tp = ((LVTestPoint)GetObject("TestPoint_11"));
			tp.TP=2;
			tp.Instruments=LVInstruments.DualChannelSampler;
			tp = ((LVTestPoint)GetObject("TestPoint_12"));
			tp.TP=3;
			tp.Instruments=LVInstruments.DualChannelSampler;
			tp = ((LVTestPoint)GetObject("TestPoint_15"));
			tp.TP=4;
			tp.Instruments=LVInstruments.DualChannelSampler;
			tp = ((LVTestPoint)GetObject("TestPoint_7"));
			tp.TP=5;
			tp.Instruments=LVInstruments.DualChannelSampler;
			tp = ((LVTestPoint)GetObject("TestPoint_14"));
			tp.TP=6;
			tp.Instruments=LVInstruments.DualChannelSampler;
			tp = ((LVTestPoint)GetObject("TestPoint_8"));
			tp.TP=7;
			tp.Instruments=LVInstruments.DualChannelSampler;
			tp = ((LVTestPoint)GetObject("TestPoint_9"));
			tp.TP=8;
			tp.Instruments=LVInstruments.DualChannelSampler;
			tp = ((LVTestPoint)GetObject("TestPoint_13"));
			tp.TP=9;
			tp.Instruments=LVInstruments.DualChannelSampler;
			tp = ((LVTestPoint)GetObject("TestPoint_3"));
			tp.TP=10;
			tp.Instruments=LVInstruments.DualChannelSampler;
			tp = ((LVTestPoint)GetObject("TestPoint_2"));
			tp.TP=11;
			tp.Instruments=LVInstruments.DualChannelSampler;
			tp = ((LVTestPoint)GetObject("TestPoint_1"));
			tp.TP=12;
			tp.Instruments=LVInstruments.DualChannelSampler;
			tp = ((LVTestPoint)GetObject("TestPoint_4"));
			tp.TP=13;
			tp.Instruments=LVInstruments.DualChannelSampler;
			tp = ((LVTestPoint)GetObject("TestPoint_5"));
			tp.TP=14;
			tp.Instruments=LVInstruments.DualChannelSampler;
			tp = ((LVTestPoint)GetObject("TestPoint_6"));
			tp.TP=15;
			tp.Instruments=LVInstruments.DualChannelSampler;
		}

		#region Ppi And Mtd Path manipulation
		/// <summary>
		/// Passing true enables the first group of objects and instruments six of its test points.
		/// It also disables the second group, which is listed after the if/else. Passing false does
		/// the reverse. UpdateData uses true for mode 0 and false for any other mode. Both groups
		/// must stay the same as the lists in EnablePpiAndMtdPath.
		/// </summary>
		private void SetPpiMtdPath(bool abPpi)
		{
			GetObject("SEGMENT_33").IsEnabled = abPpi;
			GetObject("SEGMENT_35").IsEnabled = abPpi;
			GetObject("SEGMENT_12").IsEnabled = abPpi;
			GetObject("SEGMENT_10").IsEnabled = abPpi;
			GetObject("SEGMENT_11").IsEnabled = abPpi;
			GetObject("SEGMENT_6").IsEnabled = abPpi;
			GetObject("SEGMENT_5").IsEnabled = abPpi;
			GetObject("SEGMENT_7").IsEnabled = abPpi;
			GetObject("SEGMENT_8").IsEnabled = abPpi;
			GetObject("SEGMENT_3").IsEnabled = abPpi;
			GetObject("SEGMENT_500").IsEnabled = abPpi;
			GetObject("SEGMENT_4").IsEnabled = abPpi;
			GetObject("SEGMENT_14").IsEnabled = abPpi;
			GetObject("SEGMENT_29").IsEnabled = abPpi;
			GetObject("SEGMENT_17").IsEnabled = abPpi;
			GetObject("SEGMENT_18").IsEnabled = abPpi;
			GetObject("SEGMENT_32").IsEnabled = abPpi;
			GetObject("TRIANGLE_100").IsEnabled = abPpi;
			GetObject("TRIANGLE_86").IsEnabled = abPpi;
			GetObject("TRIANGLE_85").IsEnabled = abPpi;
			GetObject("TRIANGLE_87").IsEnabled = abPpi;
			GetObject("TRIANGLE_83").IsEnabled = abPpi;
			GetObject("TRIANGLE_81").IsEnabled = abPpi;
			GetObject("TRIANGLE_77").IsEnabled = abPpi;
			GetObject("TRIANGLE_78").IsEnabled = abPpi;
			GetObject("TRIANGLE_88").IsEnabled = abPpi;
			GetObject("TRIANGLE_89").IsEnabled = abPpi;
			GetObject("RECTANGLE_32").IsEnabled = abPpi;
			GetObject("RECTANGLE_3").IsEnabled = abPpi;
			GetObject("RECTANGLE_2").IsEnabled = abPpi;
			GetObject("RECTANGLE_1").IsEnabled = abPpi;
			GetObject("RECTANGLE_7").IsEnabled = abPpi;
			GetObject("RECTANGLE_8").IsEnabled = abPpi;
			GetObject("RECTANGLE_6").IsEnabled = abPpi;
			GetObject("CIRCLE_12").IsEnabled = abPpi;
			GetObject("CIRCLE_4").IsEnabled = abPpi;
			GetObject("CIRCLE_5").IsEnabled = abPpi;
			GetObject("CIRCLE_6").IsEnabled = abPpi;
			GetObject("CIRCLE_2").IsEnabled = abPpi;
			GetObject("CIRCLE_1").IsEnabled = abPpi;
			GetObject("MULTITEXT_46").IsEnabled = abPpi;
			GetObject("MULTITEXT_91").IsEnabled = abPpi;
			GetObject("MULTITEXT_45").IsEnabled = abPpi;
			GetObject("MULTITEXT_14").IsEnabled = abPpi;
			GetObject("MULTITEXT_13").IsEnabled = abPpi;
			GetObject("MULTITEXT_15").IsEnabled = abPpi;
			GetObject("MULTITEXT_12").IsEnabled = abPpi;
			GetObject("MULTITEXT_7").IsEnabled = abPpi;
			GetObject("MULTITEXT_16").IsEnabled = abPpi;
			GetObject("MULTITEXT_8").IsEnabled = abPpi;
			GetObject("MULTITEXT_10").IsEnabled = abPpi;
			GetObject("MULTITEXT_5").IsEnabled = abPpi;
			GetObject("MULTITEXT_6").IsEnabled = abPpi;
			GetObject("MULTITEXT_26").IsEnabled = abPpi;
			GetObject("MULTITEXT_25").IsEnabled = abPpi;
			GetObject("MULTITEXT_23").IsEnabled = abPpi;
			GetObject("MULTITEXT_28").IsEnabled = abPpi;
			GetObject("MULTITEXT_27").IsEnabled = abPpi;
			GetObject("MULTITEXT_20").IsEnabled = abPpi;
			GetObject("MULTITEXT_9").IsEnabled = abPpi;
			GetObject("TESTPOINT_3").IsEnabled = abPpi;
			GetObject("TESTPOINT_2").IsEnabled = abPpi;
			GetObject("TESTPOINT_1").IsEnabled = abPpi;
			GetObject("TESTPOINT_4").IsEnabled = abPpi;
			GetObject("SEGMENT_15").IsEnabled = abPpi;
			GetObject("SEGMENT_16").IsEnabled = abPpi;
			GetObject("SEGMENT_19").IsEnabled = abPpi;
			GetObject("SEGMENT_20").IsEnabled = abPpi;
			GetObject("SEGMENT_21").IsEnabled = abPpi;
			GetObject("SEGMENT_22").IsEnabled = abPpi;
			GetObject("SEGMENT_23").IsEnabled = abPpi;
			GetObject("SEGMENT_24").IsEnabled = abPpi;
			GetObject("SEGMENT_25").IsEnabled = abPpi;
			GetObject("SEGMENT_26").IsEnabled = abPpi;
			GetObject("SEGMENT_27").IsEnabled = abPpi;
			GetObject("SEGMENT_28").IsEnabled = abPpi;
			GetObject("SEGMENT_76").IsEnabled = abPpi;
			GetObject("TRIANGLE_79").IsEnabled = abPpi;
			GetObject("TRIANGLE_80").IsEnabled = abPpi;
			GetObject("TRIANGLE_90").IsEnabled = abPpi;
			GetObject("TRIANGLE_91").IsEnabled = abPpi;
			GetObject("TRIANGLE_92").IsEnabled = abPpi;
			GetObject("TRIANGLE_93").IsEnabled = abPpi;
			GetObject("TRIANGLE_94").IsEnabled = abPpi;
			GetObject("TRIANGLE_95").IsEnabled = abPpi;
			GetObject("TRIANGLE_96").IsEnabled = abPpi;
			GetObject("CIRCLE_7").IsEnabled = abPpi;
			GetObject("CIRCLE_8").IsEnabled = abPpi;
			GetObject("BANANA_1").IsEnabled = abPpi;
			GetObject("BANANA_2").IsEnabled = abPpi;
			GetObject("RECTANGLE_9").IsEnabled = abPpi;
			GetObject("RECTANGLE_10").IsEnabled = abPpi;
			GetObject("RECTANGLE_11").IsEnabled = abPpi;
			GetObject("RECTANGLE_12").IsEnabled = abPpi;
			GetObject("RECTANGLE_13").IsEnabled = abPpi;
			GetObject("TESTPOINT_5").IsEnabled = abPpi;
			GetObject("TESTPOINT_6").IsEnabled = abPpi;
			GetObject("MULTITEXT_21").IsEnabled = abPpi;
			GetObject("MULTITEXT_22").IsEnabled = abPpi;
			GetObject("MULTITEXT_29").IsEnabled = abPpi;
			GetObject("MULTITEXT_30").IsEnabled = abPpi;
			GetObject("MULTITEXT_33").IsEnabled = abPpi;
			GetObject("MULTITEXT_34").IsEnabled = abPpi;
			GetObject("MULTITEXT_35").IsEnabled = abPpi;
			GetObject("MULTITEXT_36").IsEnabled = abPpi;
			GetObject("MULTITEXT_37").IsEnabled = abPpi;
			GetObject("MULTITEXT_38").IsEnabled = abPpi;
			GetObject("MULTITEXT_39").IsEnabled = abPpi;
			GetObject("MULTITEXT_40").IsEnabled = abPpi;
			GetObject("MULTITEXT_41").IsEnabled = abPpi;
			GetObject("MULTITEXT_42").IsEnabled = abPpi;
			GetObject("MULTITEXT_98").IsEnabled = abPpi;
			GetObject("MULTITEXT_99").IsEnabled = abPpi;

			// A disabled path also loses its instrument, so those test points cannot be used to
			// sample while hidden.
			if (abPpi) {
				((LVTestPoint)GetObject("TestPoint_5")).Instruments = LVInstruments.DualChannelSampler;
				((LVTestPoint)GetObject("TestPoint_6")).Instruments = LVInstruments.DualChannelSampler;
				((LVTestPoint)GetObject("TestPoint_3")).Instruments = LVInstruments.DualChannelSampler;
				((LVTestPoint)GetObject("TestPoint_2")).Instruments = LVInstruments.DualChannelSampler;
				((LVTestPoint)GetObject("TestPoint_1")).Instruments = LVInstruments.DualChannelSampler;
				((LVTestPoint)GetObject("TestPoint_4")).Instruments = LVInstruments.DualChannelSampler;
			}
			else {
				((LVTestPoint)GetObject("TestPoint_5")).Instruments = LVInstruments.None;
				((LVTestPoint)GetObject("TestPoint_6")).Instruments = LVInstruments.None;
				((LVTestPoint)GetObject("TestPoint_3")).Instruments = LVInstruments.None;
				((LVTestPoint)GetObject("TestPoint_2")).Instruments = LVInstruments.None;
				((LVTestPoint)GetObject("TestPoint_1")).Instruments = LVInstruments.None;
				((LVTestPoint)GetObject("TestPoint_4")).Instruments = LVInstruments.None;
			}

			// This second group is always the opposite of the first, so exactly one group is
			// enabled after each call.
			GetObject("SEGMENT_36").IsEnabled = !abPpi;
			GetObject("SEGMENT_31").IsEnabled = !abPpi;
			GetObject("SEGMENT_2").IsEnabled = !abPpi;
			GetObject("SEGMENT_13").IsEnabled = !abPpi;
			GetObject("SEGMENT_9").IsEnabled = !abPpi;
			GetObject("SEGMENT_30").IsEnabled = !abPpi;
			GetObject("TRIANGLE_98").IsEnabled = !abPpi;
			GetObject("TRIANGLE_84").IsEnabled = !abPpi;
			GetObject("TRIANGLE_82").IsEnabled = !abPpi;
			GetObject("TRIANGLE_76").IsEnabled = !abPpi;
			GetObject("TRIANGLE_97").IsEnabled = !abPpi;
			GetObject("TRIANGLE_99").IsEnabled = !abPpi;
			GetObject("CIRCLE_9").IsEnabled = !abPpi;
			GetObject("CIRCLE_10").IsEnabled = !abPpi;
			GetObject("CIRCLE_11").IsEnabled = !abPpi;
			GetObject("CIRCLE_3").IsEnabled = !abPpi;
			GetObject("RECTANGLE_31").IsEnabled = !abPpi;
			GetObject("RECTANGLE_4").IsEnabled = !abPpi;
			GetObject("RECTANGLE_5").IsEnabled = !abPpi;
			GetObject("RECTANGLE_30").IsEnabled = !abPpi;
			GetObject("MULTITEXT_43").IsEnabled = !abPpi;
			GetObject("MULTITEXT_95").IsEnabled = !abPpi;
			GetObject("MULTITEXT_44").IsEnabled = !abPpi;
			GetObject("MULTITEXT_94").IsEnabled = !abPpi;
			GetObject("MULTITEXT_4").IsEnabled = !abPpi;
			GetObject("MULTITEXT_11").IsEnabled = !abPpi;
			GetObject("MULTITEXT_18").IsEnabled = !abPpi;
			GetObject("MULTITEXT_3").IsEnabled = !abPpi;
			GetObject("MULTITEXT_17").IsEnabled = !abPpi;
			GetObject("MULTITEXT_93").IsEnabled = !abPpi;
			GetObject("MULTITEXT_19").IsEnabled = !abPpi;
			GetObject("MULTITEXT_92").IsEnabled = !abPpi;
		}

		/// <summary>
		/// Enables both groups that SetPpiMtdPath switches between and instruments all six of its
		/// test points. It is used when not in Theory mode, until the first Info report selects one
		/// path. Any object added to or removed from SetPpiMtdPath must be changed here too.
		/// </summary>
		private void EnablePpiAndMtdPath()
		{
			GetObject("SEGMENT_33").IsEnabled = true;
			GetObject("SEGMENT_35").IsEnabled = true;
			GetObject("SEGMENT_12").IsEnabled = true;
			GetObject("SEGMENT_10").IsEnabled = true;
			GetObject("SEGMENT_11").IsEnabled = true;
			GetObject("SEGMENT_6").IsEnabled = true;
			GetObject("SEGMENT_5").IsEnabled = true;
			GetObject("SEGMENT_7").IsEnabled = true;
			GetObject("SEGMENT_8").IsEnabled = true;
			GetObject("SEGMENT_3").IsEnabled = true;
			GetObject("SEGMENT_500").IsEnabled = true;
			GetObject("SEGMENT_4").IsEnabled = true;
			GetObject("SEGMENT_14").IsEnabled = true;
			GetObject("SEGMENT_29").IsEnabled = true;
			GetObject("SEGMENT_17").IsEnabled = true;
			GetObject("SEGMENT_18").IsEnabled = true;
			GetObject("SEGMENT_32").IsEnabled = true;
			GetObject("TRIANGLE_100").IsEnabled = true;
			GetObject("TRIANGLE_86").IsEnabled = true;
			GetObject("TRIANGLE_85").IsEnabled = true;
			GetObject("TRIANGLE_87").IsEnabled = true;
			GetObject("TRIANGLE_83").IsEnabled = true;
			GetObject("TRIANGLE_81").IsEnabled = true;
			GetObject("TRIANGLE_77").IsEnabled = true;
			GetObject("TRIANGLE_78").IsEnabled = true;
			GetObject("TRIANGLE_88").IsEnabled = true;
			GetObject("TRIANGLE_89").IsEnabled = true;
			GetObject("RECTANGLE_32").IsEnabled = true;
			GetObject("RECTANGLE_3").IsEnabled = true;
			GetObject("RECTANGLE_2").IsEnabled = true;
			GetObject("RECTANGLE_1").IsEnabled = true;
			GetObject("RECTANGLE_7").IsEnabled = true;
			GetObject("RECTANGLE_8").IsEnabled = true;
			GetObject("RECTANGLE_6").IsEnabled = true;
			GetObject("CIRCLE_12").IsEnabled = true;
			GetObject("CIRCLE_4").IsEnabled = true;
			GetObject("CIRCLE_5").IsEnabled = true;
			GetObject("CIRCLE_6").IsEnabled = true;
			GetObject("CIRCLE_2").IsEnabled = true;
			GetObject("CIRCLE_1").IsEnabled = true;
			GetObject("MULTITEXT_46").IsEnabled = true;
			GetObject("MULTITEXT_91").IsEnabled = true;
			GetObject("MULTITEXT_45").IsEnabled = true;
			GetObject("MULTITEXT_14").IsEnabled = true;
			GetObject("MULTITEXT_13").IsEnabled = true;
			GetObject("MULTITEXT_15").IsEnabled = true;
			GetObject("MULTITEXT_12").IsEnabled = true;
			GetObject("MULTITEXT_7").IsEnabled = true;
			GetObject("MULTITEXT_16").IsEnabled = true;
			GetObject("MULTITEXT_8").IsEnabled = true;
			GetObject("MULTITEXT_10").IsEnabled = true;
			GetObject("MULTITEXT_5").IsEnabled = true;
			GetObject("MULTITEXT_6").IsEnabled = true;
			GetObject("MULTITEXT_26").IsEnabled = true;
			GetObject("MULTITEXT_25").IsEnabled = true;
			GetObject("MULTITEXT_23").IsEnabled = true;
			GetObject("MULTITEXT_28").IsEnabled = true;
			GetObject("MULTITEXT_27").IsEnabled = true;
			GetObject("MULTITEXT_20").IsEnabled = true;
			GetObject("MULTITEXT_9").IsEnabled = true;
			GetObject("TESTPOINT_3").IsEnabled = true;
			GetObject("TESTPOINT_2").IsEnabled = true;
			GetObject("TESTPOINT_1").IsEnabled = true;
			GetObject("TESTPOINT_4").IsEnabled = true;
			GetObject("SEGMENT_15").IsEnabled = true;
			GetObject("SEGMENT_16").IsEnabled = true;
			GetObject("SEGMENT_19").IsEnabled = true;
			GetObject("SEGMENT_20").IsEnabled = true;
			GetObject("SEGMENT_21").IsEnabled = true;
			GetObject("SEGMENT_22").IsEnabled = true;
			GetObject("SEGMENT_23").IsEnabled = true;
			GetObject("SEGMENT_24").IsEnabled = true;
			GetObject("SEGMENT_25").IsEnabled = true;
			GetObject("SEGMENT_26").IsEnabled = true;
			GetObject("SEGMENT_27").IsEnabled = true;
			GetObject("SEGMENT_28").IsEnabled = true;
			GetObject("SEGMENT_76").IsEnabled = true;
			GetObject("TRIANGLE_79").IsEnabled = true;
			GetObject("TRIANGLE_80").IsEnabled = true;
			GetObject("TRIANGLE_90").IsEnabled = true;
			GetObject("TRIANGLE_91").IsEnabled = true;
			GetObject("TRIANGLE_92").IsEnabled = true;
			GetObject("TRIANGLE_93").IsEnabled = true;
			GetObject("TRIANGLE_94").IsEnabled = true;
			GetObject("TRIANGLE_95").IsEnabled = true;
			GetObject("TRIANGLE_96").IsEnabled = true;
			GetObject("CIRCLE_7").IsEnabled = true;
			GetObject("CIRCLE_8").IsEnabled = true;
			GetObject("BANANA_1").IsEnabled = true;
			GetObject("BANANA_2").IsEnabled = true;
			GetObject("RECTANGLE_9").IsEnabled = true;
			GetObject("RECTANGLE_10").IsEnabled = true;
			GetObject("RECTANGLE_11").IsEnabled = true;
			GetObject("RECTANGLE_12").IsEnabled = true;
			GetObject("RECTANGLE_13").IsEnabled = true;
			GetObject("TESTPOINT_5").IsEnabled = true;
			GetObject("TESTPOINT_6").IsEnabled = true;
			GetObject("MULTITEXT_21").IsEnabled = true;
			GetObject("MULTITEXT_22").IsEnabled = true;
			GetObject("MULTITEXT_29").IsEnabled = true;
			GetObject("MULTITEXT_30").IsEnabled = true;
			GetObject("MULTITEXT_33").IsEnabled = true;
			GetObject("MULTITEXT_34").IsEnabled = true;
			GetObject("MULTITEXT_35").IsEnabled = true;
			GetObject("MULTITEXT_36").IsEnabled = true;
			GetObject("MULTITEXT_37").IsEnabled = true;
			GetObject("MULTITEXT_38").IsEnabled = true;
			GetObject("MULTITEXT_39").IsEnabled = true;
			GetObject("MULTITEXT_40").IsEnabled = true;
			GetObject("MULTITEXT_41").IsEnabled = true;
			GetObject("MULTITEXT_42").IsEnabled = true;
			GetObject("MULTITEXT_98").IsEnabled = true;
			GetObject("MULTITEXT_99").IsEnabled = true;

			((LVTestPoint)GetObject("TestPoint_5")).Instruments = LVInstruments.DualChannelSampler;
			((LVTestPoint)GetObject("TestPoint_6")).Instruments = LVInstruments.DualChannelSampler;
			((LVTestPoint)GetObject("TestPoint_3")).Instruments = LVInstruments.DualChannelSampler;
			((LVTestPoint)GetObject("TestPoint_2")).Instruments = LVInstruments.DualChannelSampler;
			((LVTestPoint)GetObject("TestPoint_1")).Instruments = LVInstruments.DualChannelSampler;
			((LVTestPoint)GetObject("TestPoint_4")).Instruments = LVInstruments.DualChannelSampler;

			GetObject("SEGMENT_36").IsEnabled = true;
			GetObject("SEGMENT_31").IsEnabled = true;
			GetObject("SEGMENT_2").IsEnabled = true;
			GetObject("SEGMENT_13").IsEnabled = true;
			GetObject("SEGMENT_9").IsEnabled = true;
			GetObject("SEGMENT_30").IsEnabled = true;
			GetObject("TRIANGLE_98").IsEnabled = true;
			GetObject("TRIANGLE_84").IsEnabled = true;
			GetObject("TRIANGLE_82").IsEnabled = true;
			GetObject("TRIANGLE_76").IsEnabled = true;
			GetObject("TRIANGLE_97").IsEnabled = true;
			GetObject("TRIANGLE_99").IsEnabled = true;
			GetObject("CIRCLE_9").IsEnabled = true;
			GetObject("CIRCLE_10").IsEnabled = true;
			GetObject("CIRCLE_11").IsEnabled = true;
			GetObject("CIRCLE_3").IsEnabled = true;
			GetObject("RECTANGLE_31").IsEnabled = true;
			GetObject("RECTANGLE_4").IsEnabled = true;
			GetObject("RECTANGLE_5").IsEnabled = true;
			GetObject("RECTANGLE_30").IsEnabled = true;
			GetObject("MULTITEXT_43").IsEnabled = true;
			GetObject("MULTITEXT_95").IsEnabled = true;
			GetObject("MULTITEXT_44").IsEnabled = true;
			GetObject("MULTITEXT_94").IsEnabled = true;
			GetObject("MULTITEXT_4").IsEnabled = true;
			GetObject("MULTITEXT_11").IsEnabled = true;
			GetObject("MULTITEXT_18").IsEnabled = true;
			GetObject("MULTITEXT_3").IsEnabled = true;
			GetObject("MULTITEXT_17").IsEnabled = true;
			GetObject("MULTITEXT_93").IsEnabled = true;
			GetObject("MULTITEXT_19").IsEnabled = true;
			GetObject("MULTITEXT_92").IsEnabled = true;
		}
		#endregion

		/// <summary>
		/// Handles left clicks on the four interactive shapes. The three toggle shapes only write
		/// the next setting value, and the label updates through OnSettingChanged.
		/// </summary>
		private void mSchemasDisplayPanel_InteractiveMouseClick(object sender, System.EventArgs e)
		{
			switch(((LVInteractionEventArgs)e).ID)
			{
				// Flips setting 5 between On and Off. Setting 5 is the value OnTimer writes to the
				// hardware background switch.
				case "RECTANGLE_21":
					if( ((LVInteractionEventArgs)e).Button == MouseButton.Left &&
						((LVInteractionEventArgs)e).Event == MouseEvent.Click)
						if((OnOffEnum)RadarApp.GetApp().CurrentModule.Settings[5].Value == OnOffEnum.On)
							RadarApp.GetApp().CurrentModule.Settings[5].Value = OnOffEnum.Off;
						else
							RadarApp.GetApp().CurrentModule.Settings[5].Value = OnOffEnum.On;
					break;
				// Steps the baseline adjustment update setting through On to Hold, Hold to Off,
				// and Off to On. Any other value also goes to On.
				case "RECTANGLE_17":
					if( ((LVInteractionEventArgs)e).Button == MouseButton.Left &&
						((LVInteractionEventArgs)e).Event == MouseEvent.Click)
						if((LVRtsDprModuleSettings.HoldOnOffEnum)RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.BaselineAdjustementUpdate].Value == LVRtsDprModuleSettings.HoldOnOffEnum.On)
							RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.BaselineAdjustementUpdate].Value = LVRtsDprModuleSettings.HoldOnOffEnum.Hold;
						else if((LVRtsDprModuleSettings.HoldOnOffEnum)RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.BaselineAdjustementUpdate].Value == LVRtsDprModuleSettings.HoldOnOffEnum.Hold)
							RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.BaselineAdjustementUpdate].Value = LVRtsDprModuleSettings.HoldOnOffEnum.Off;
						else
							RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.BaselineAdjustementUpdate].Value = LVRtsDprModuleSettings.HoldOnOffEnum.On;
					break;
				// The polarity can be flipped only while its label MULTITEXT_26 is enabled, which
				// is only while the first path of SetPpiMtdPath is on.
				case "RECTANGLE_8":
					if( ((LVInteractionEventArgs)e).Button == MouseButton.Left &&
						((LVInteractionEventArgs)e).Event == MouseEvent.Click &&
						GetObject("MULTITEXT_26").IsEnabled)

						if((LVRtsDprModuleSettings.COP)RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.ComparatorOutputPolarity].Value == LVRtsDprModuleSettings.COP.Normal)
							RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.ComparatorOutputPolarity].Value = LVRtsDprModuleSettings.COP.Inverted;
						else
							RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.ComparatorOutputPolarity].Value = LVRtsDprModuleSettings.COP.Normal;
					break;
				// The gain knob opens only while CIRCLE_6 is enabled. CIRCLE_6 belongs to the same
				// path group as the polarity label.
				case "CIRCLE_6":
					if( ((LVInteractionEventArgs)e).Button == MouseButton.Left &&
						((LVInteractionEventArgs)e).Event == MouseEvent.Click &&
						GetObject("CIRCLE_6").IsEnabled)
					{
						mButton.Show();
					}
					break;
			}
		}

		/// <summary>
		/// Builds the context menu. The code each item gets from mCodePropertyProvider decides when
		/// it is offered: Pan, Zoom, Zoom Window and the separator always; Home and Previous View
		/// by default; Disconnect Probe over a probe; and Adjust Ppi Gain over CIRCLE_6. The Id
		/// values are the strings MenuItemClick switches on.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mCodePropertyProvider = new LVCodePropertyProvider(this.components);
			this.mMenuItemPan = new System.Windows.Forms.MenuItem();
			this.mMenuItemZoom = new System.Windows.Forms.MenuItem();
			this.mMenuItemZoomWindow = new System.Windows.Forms.MenuItem();
			this.mMenuItemSeparator1 = new System.Windows.Forms.MenuItem();
			this.mMenuItemHome = new System.Windows.Forms.MenuItem();
			this.mMenuItemPreviousView = new System.Windows.Forms.MenuItem();
			this.mMenuItemProbes = new System.Windows.Forms.MenuItem();
			this.mMenuItemPpiGain = new System.Windows.Forms.MenuItem();
			this.mDrawingContextMenu = new LVDrawingContextMenu();
			this.mIdPropertyProvider = new LVIdPropertyProvider(this.components);
			this.mLanguageProvider = new LVLanguagePropertyProvider(this.components);
			this.mHelpProvider.HelpNamespace = "";
			this.mCodePropertyProvider.SetCode(this.mMenuItemPan, "Always");
			this.mIdPropertyProvider.SetId(this.mMenuItemPan, "PAN");
			this.mMenuItemPan.Index = 0;
			this.mMenuItemPan.Text = "Pan / Select";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemPan, "LKEY_21");
			this.mCodePropertyProvider.SetCode(this.mMenuItemZoom, "Always");
			this.mIdPropertyProvider.SetId(this.mMenuItemZoom, "ZOOM");
			this.mMenuItemZoom.Index = 1;
			this.mMenuItemZoom.Text = "Zoom";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemZoom, "LKEY_22");
			this.mCodePropertyProvider.SetCode(this.mMenuItemZoomWindow, "Always");
			this.mIdPropertyProvider.SetId(this.mMenuItemZoomWindow, "ZOOM_WINDOW");
			this.mMenuItemZoomWindow.Index = 2;
			this.mMenuItemZoomWindow.Text = "Zoom Window";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemZoomWindow, "LKEY_23");
			this.mCodePropertyProvider.SetCode(this.mMenuItemSeparator1, "Always");
			this.mMenuItemSeparator1.Index = 3;
			this.mMenuItemSeparator1.Text = "-";
			this.mCodePropertyProvider.SetCode(this.mMenuItemHome, "Default");
			this.mIdPropertyProvider.SetId(this.mMenuItemHome, "Home");
			this.mMenuItemHome.Index = 4;
			this.mMenuItemHome.Text = "Home";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemHome, "LKEY_24");
			this.mCodePropertyProvider.SetCode(this.mMenuItemPreviousView, "Default");
			this.mIdPropertyProvider.SetId(this.mMenuItemPreviousView, "PreviousView");
			this.mMenuItemPreviousView.Index = 5;
			this.mMenuItemPreviousView.Text = "Previous View";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemPreviousView, "LKEY_25");
			this.mCodePropertyProvider.SetCode(this.mMenuItemProbes, "Probes");
			this.mIdPropertyProvider.SetId(this.mMenuItemProbes, "Probes");
			this.mMenuItemProbes.Index = 6;
			this.mMenuItemProbes.Text = "Disconnect Probe";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemProbes, "LKEY_26");
			this.mCodePropertyProvider.SetCode(this.mMenuItemPpiGain, "OcxButton");
			this.mIdPropertyProvider.SetId(this.mMenuItemPpiGain, "PpiGain");
			this.mMenuItemPpiGain.Index = 7;
			this.mMenuItemPpiGain.Text = "Adjust Ppi Gain...";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemPpiGain, "LKEY_27");
			this.mDrawingContextMenu.CodeProvider = this.mCodePropertyProvider;
			this.mDrawingContextMenu.Codes = new string[] {
				"None",
				"Always",
				"Default",
				"Probes",
				"OcxButton"};
			this.mDrawingContextMenu.IdProvider = this.mIdPropertyProvider;
			this.mDrawingContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mMenuItemPan,
				this.mMenuItemZoom,
				this.mMenuItemZoomWindow,
				this.mMenuItemSeparator1,
				this.mMenuItemHome,
				this.mMenuItemPreviousView,
				this.mMenuItemProbes,
				this.mMenuItemPpiGain});
			this.mDrawingContextMenu.ParentForm = null;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1292, 972);
			this.DockPadding.All = 2;
			this.HelpFileName = "LVRTS0.chm";
			this.mHelpProvider.SetHelpKeyword(this, "Html\\Diagrams.htm");
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "LVDprMtdPpiProcDoc";
			this.mHelpProvider.SetShowHelp(this, true);
		}

		/// <summary>
		/// Writes the knob value into the PpiGain setting. The setting's change event then copies
		/// the same value back to the knob.
		/// </summary>
		private void mButton_PpiGainChanged(object sender, EventArgs e)
		{
			RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.PpiGain].Value = mButton.KnobValue;
		}

		#region Synchronisation of Hardware LEDS
		/// <summary>
		/// Sets the label to the LKEY_200 text for On and to the LKEY_201 text for anything else.
		/// </summary>
		private void ToggleOnOffButton(string id, OnOffEnum State)
		{
			LVMultiText mtxt = (LVMultiText) GetObject(id);
			if(State == OnOffEnum.On)
				mtxt.Text = LVLanguage.GetText("LKEY_200",Assembly.GetExecutingAssembly());
			else
				mtxt.Text = LVLanguage.GetText("LKEY_201",Assembly.GetExecutingAssembly());
		}
		/// <summary>
		/// Rebuilds the three toggle labels from the current settings. It runs at construction,
		/// when one of the toggle settings changes, and after a language change, so the labels
		/// always follow the settings and never follow clicks directly.
		/// </summary>
		private void SynchroniseToggleButtons()
		{
			ToggleOnOffButton("MULTITEXT_66",(OnOffEnum)RadarApp.GetApp().CurrentModule.Settings[5].Value);
			LVMultiText mtxt = (LVMultiText)GetObject("MULTITEXT_47");
			// The baseline label has three texts: LKEY_200 for On, LKEY_210 for Hold, and LKEY_201
			// for everything else.
			if((LVRtsDprModuleSettings.HoldOnOffEnum)RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.BaselineAdjustementUpdate].Value == LVRtsDprModuleSettings.HoldOnOffEnum.On)
				mtxt.Text = LVLanguage.GetText("LKEY_200",Assembly.GetExecutingAssembly());
			else if((LVRtsDprModuleSettings.HoldOnOffEnum)RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.BaselineAdjustementUpdate].Value == LVRtsDprModuleSettings.HoldOnOffEnum.Hold)
				mtxt.Text = LVLanguage.GetText("LKEY_210",Assembly.GetExecutingAssembly());
			else
				mtxt.Text = LVLanguage.GetText("LKEY_201",Assembly.GetExecutingAssembly());
			mtxt = (LVMultiText)GetObject("MULTITEXT_26");
			if((LVRtsDprModuleSettings.COP)RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.ComparatorOutputPolarity].Value == LVRtsDprModuleSettings.COP.Normal)
				mtxt.Text = LVLanguage.GetText("LKEY_208",Assembly.GetExecutingAssembly());
			else
				mtxt.Text = LVLanguage.GetText("LKEY_209",Assembly.GetExecutingAssembly());
			Refresh();
		}
		#endregion 
		/// <summary>
		/// Only probe ids 0 to 2 are passed to the probe controller, together with the test point
		/// the probe was docked on. Higher ids stay on the diagram without reaching the hardware.
		/// </summary>
		private void OnDockedProbe(object sender, EventArgs e)	
		{
			int id = ((LVProbeEventArgs)e).ID;
			int tp = ((LVProbeEventArgs)e).TP;
			if(id<3)
			    mProbeController.SetProbe(id, 1, 9624, tp);
		}

		/// <summary>
		/// Mirrors OnDockedProbe with the same id filter and arguments, so a probe is removed from
		/// the controller only if docking could have set it.
		/// </summary>
		private void OnUnDockedProbe(object sender, EventArgs e)
		{
			int id = ((LVProbeEventArgs)e).ID;
			int tp = ((LVProbeEventArgs)e).TP;
			if(id<3)
				mProbeController.RemoveProbe(id, 1, 9624, tp);
		}

		/// <summary>
		/// Builds the code set for the menu that is about to open. A click with CIRCLE_6 among the
		/// hit objects and no probe gives "Always, OcxButton"; a click on a probe gives "Always,
		/// Probes"; a click on neither gives "Always, Default". Default items appear only when
		/// nothing more specific applies, and each CIRCLE_6 hit adds its own ", OcxButton".
		/// </summary>
		private void DrawingContextMenuPop(object sender, System.EventArgs e)
		{
			string currentText = "Always";
			bool defaultChanged = true;
			for(int i = 0; i < ((LVContextMenuPopEventArgs)e).ObjectId.Length;i++)
			{
				if(((LVContextMenuPopEventArgs)e).ObjectId[i] == "CIRCLE_6")
				{
						currentText += ", OcxButton";
						defaultChanged = false;
				}
			}
			if(((LVContextMenuPopEventArgs)e).ProbeId != -1)
			{
				currentText += ", Probes";
				defaultChanged = false;
			}
			if(defaultChanged)
			{
				currentText += ", Default";
			}
			// The probe id is saved on every open, so a later "Probes" click acts on the probe
			// under this menu and not an older one.
			mContextMenuProbe = ((LVContextMenuPopEventArgs)e).ProbeId;
			mDrawingContextMenu.SetCode(currentText);
		}
		/// <summary>
		/// Dispatches by the menu item Id set in InitializeComponent. Pan, Zoom and Zoom Window
		/// have no case here.
		/// </summary>
		private void MenuItemClick(object sender, System.EventArgs e)
		{
			switch (((LVModuleMenuEventArgs)e).Id)
			{
				case "Home":
					AutoFitDrawing();
					break;
				case "PreviousView":
					PreviousView();
					break;
				case "Probes":
					// Deletes only when the menu opened over a probe (id 0 or more).
					if(mContextMenuProbe >  -1)
						mSchemasDisplayPanel.DeleteProbe(mContextMenuProbe);
					break;
				case "PpiGain":
					mButton.Show();
					break;
			}
		}
        /// <summary>
        /// Converts a raw azimuth to degrees as 450 − a × 360 / 1024, wraps the result with % 360,
        /// and shows it as three digits. For example, 0 gives 450, shown as "090°", and 512 gives
        /// 270, shown as "270°". An exact 360, from a = 256, skips the wrap and shows "360°". Then
        /// -1 shows "---".
        /// </summary>
        private void UpdateAzimuth(int anAzimuth)
        {
            LVMultiText mtxt = (LVMultiText)GetObject("MULTITEXT_96");
            if (anAzimuth == -1)
                mtxt.Text = "---";
            else
            {
            	float lfVal = 450f-(((float)anAzimuth/1024.0f)*360.0f);
            	int liVal;
	        	if(lfVal != 360)
		        	liVal = (int)(lfVal % 360);
		        else
		        	liVal = (int)lfVal;
                mtxt.Text = liVal.ToString("000")+"°";
			}
			LVThreadSafe.Refresh(this);
        }

        #region Display thetas chars in the GUI

        /// <summary>
        /// Replaces only the first "?" in the label with θ, keeping its position; for example
        /// "?-axis" becomes "θ-axis". A label with no "?" is left unchanged, and later question
        /// marks stay as they are.
        /// </summary>
        private void ReplaceTheta(string id)
        { 
            int toFind = 0;
            if ((toFind = ((LVMultiText)GetObject(id)).Text.IndexOf("?")) >= 0)
            {
                string multiTxt;
                
                //Delete "?"
                multiTxt = ((LVMultiText)GetObject(id)).Text;
                multiTxt = multiTxt.Remove(toFind, 1);
                ((LVMultiText)GetObject(id)).Text = multiTxt;

                //Insert a Theta
                multiTxt = ((LVMultiText)GetObject(id)).Text;
                multiTxt = multiTxt.Insert(toFind, "θ");
                ((LVMultiText)GetObject(id)).Text = multiTxt;
            }
        }
        #endregion
		/// <summary>
		/// Runs every 666 ms on a timer thread. It always updates the azimuth label first. It stops
		/// the timer for good when the module is not connected or its IP is the loopback address,
		/// and otherwise writes setting 5 to the background switch. Write errors are traced and
		/// ignored, except CloseAppRequest, which is rethrown.
		/// </summary>
		private void OnTimer(object sender, EventArgs eArgs)
		{
			UpdateAzimuth(mAzimuth);
			RadarApp app = RadarApp.GetApp();
			if(app != null)
			{
				LVModule module = app.CurrentModule;
				if(((LVRtmFunctionality)module.Functionality).ConnectionState == ConnectionState.NotConnected ||
					((LVRtmFunctionality)module.Functionality).IP == "127.0.0.1")
				{
					mTimer.Stop();
					return;
				}
				IIo xIo = (IIo)module.AcqFactory.GetInstanceOf(typeof(IIo));
				try
				{
					xIo.Write(RaltaLia.SyriLio.BeldaVia.Data.Dpr.RtmParameter.BackgroundSwitch, (uint)((int)(OnOffEnum)module.Settings[5].Value));
				}
				catch(Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(ex.Message);
					if(ex is CloseAppRequest)
						throw ex;
				}
			}
		}
		/// <summary>
		/// After a language change, the knob window title and the three toggle labels are set again
		/// from the new language's resources.
		/// </summary>
		private void LVLanguage_Translate(object sender, EventArgs e)
		{				
			mButton.Text = LVLanguage.GetText("LKEY_70",Assembly.GetExecutingAssembly());
			SynchroniseToggleButtons();
		}
	}
}
