/*
 * Displays oscilloscope acquisitions in a dockable, translatable panel. Each UpdateData overload
 * moves the persistence history one slot older, refills the active trace and the external curve
 * with new samples, then redraws curves and cursors and refreshes the labels. The cursor mode held
 * by scopeCursors decides which measurement labels are filled and which cursor lines are drawn,
 * and at what brightness. UpdateOtherData rebuilds the time base, trigger state and trigger source
 * texts from the module settings, and OnTranslate reloads the title labels before calling it.
 * Label writes go through helpers that marshal to the UI thread when called from another thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RaltaLia.Windows.Forms;
using RaltaLia.Localization;

using WeifenLuo.WinFormsUI.Docking;

using RaltaLia.Settings;
using RaltaLia.Tools;
using RaltaLia.Acq;

namespace RaltaLia.Instruments.Scope
{
#region ScopeGraphicPanel definition

	public partial class ScopeGraphicPanel : DockContent , ITranslatableContainer
	{
		#region Members variables

		//--------------------

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// To translate values of components by clicking on the 'Translate' button.
		/// </summary>
		protected LVLanguagePropertyProvider languageProvider;

		protected System.Collections.ArrayList curveCh = new System.Collections.ArrayList();
		protected LVGraphicPointCurve[] curveM1Ch;
		protected LVGraphicPointCurve[] curveM2Ch;

		/// <summary>
		/// One XY curve per persistence slot. Its fixed length caps nbrTrace at
		/// NBR_TRACE_MAX_PERSISTENCE, because the shift loops index this array, and curveHAxis, up
		/// to nbrTrace-1.
		/// </summary>
		protected LVGraphicPointCurve[] curveXY = new LVGraphicPointCurve[NBR_TRACE_MAX_PERSISTENCE];
		/// <summary>
		/// Single external-input curve with no persistence history: every update clears it and
		/// refills it from the newest data.
		/// </summary>
		protected LVGraphicPointCurve curveExt = new LVGraphicPointCurve();
		protected LVGraphicPointCurve curveMath = new LVGraphicPointCurve();

        /// <summary>
        /// Filled by AverageData. Each must hold at least as many values as the incoming point
        /// arrays, since UpdateData reads them by the same sample index.
        /// </summary>
        protected float[] averageDataCh1;
        protected float[] averageDataCh2;
        protected float[] averageDataExt;

        protected LVGraphicLinAxis[] curveVAxis;
        protected LVGraphicLinAxis curveVMathAxis = new LVGraphicLinAxis();

        protected LVGraphicLinAxis[] curveVM1Axis;
        protected LVGraphicLinAxis[] curveVM2Axis;

		/// <summary>
		/// Horizontal axis range per persistence slot. It is shifted together with the traces, so
		/// an older trace keeps the Min/Max it was drawn with.
		/// </summary>
		protected LVGraphicLinAxis[] curveHAxis = new LVGraphicLinAxis[NBR_TRACE_MAX_PERSISTENCE];
		protected LVGraphicLinAxis curveHM1Axis = new LVGraphicLinAxis();
		protected LVGraphicLinAxis curveHM2Axis = new LVGraphicLinAxis();

		protected LVGraphicLinTriangleCursor graphicXCursor = new LVGraphicLinTriangleCursor(15,7);
		protected LVGraphicLinTriangleCursor graphicTrigDelay = new LVGraphicLinTriangleCursor(15,7);
		protected LVGraphicLinTriangleCursor graphicTrigLevel = new LVGraphicLinTriangleCursor(15, 7);
		protected LVGraphicLinTriangleCursor[] graphicPosTrace;
		protected LVGraphicLinTriangleCursor[] graphicPosTraceM1;
		protected LVGraphicLinTriangleCursor[] graphicPosTraceM2;
		protected LVGraphicLinTriangleCursor graphicPosTraceMath = new LVGraphicLinTriangleCursor(15, 7);
		protected LVGraphicLinTriangleCursor graphicPosTraceExt = new LVGraphicLinTriangleCursor(15, 7);

		protected LVGraphicCursor[] posTraceCursor;
		protected LVGraphicCursor[] posTraceCursorM1;
		protected LVGraphicCursor[] posTraceCursorM2;
		protected LVGraphicCursor posTraceCursorMath = new LVGraphicCursor();
		protected LVGraphicCursor posTraceCursorExt = new LVGraphicCursor();
		protected LVGraphicCursor trigDelayCursor = new LVGraphicCursor();
		protected LVGraphicCursor xCursor = new LVGraphicCursor();
		protected LVGraphicCursor trigLevelCursor = new LVGraphicCursor();

        protected LVGraphicCenterLinAxis graphicHAxis = new LVGraphicCenterLinAxis();
        protected LVGraphicCenterLinAxis graphicVAxis = new LVGraphicCenterLinAxis();

        protected LVGraphicGrid graphicGrid = new LVGraphicGrid();

        /// <summary>
        /// The two vertical and two horizontal measurement cursors. DisplayCursors sets their color
        /// and visibility from the cursor mode.
        /// </summary>
        protected LVGraphicCursor verticalCursor1 = new LVGraphicCursor();
        protected LVGraphicCursor verticalCursor2 = new LVGraphicCursor();
        protected LVGraphicCursor horizontalCursor1 = new LVGraphicCursor();
        protected LVGraphicCursor horizontalCursor2 = new LVGraphicCursor();

		protected bool xCursorSelected = false;
		protected bool trigDelayCursorSelected = false;
		protected bool trigLevelCursorSelected = false;
		protected bool[] posTraceCursorSelected;
		protected bool[] posTraceCursorM1Selected;
		protected bool[] posTraceCursorM2Selected;
		protected bool posTraceCursorMathSelected;
		protected bool posTraceCursorExtSelected;
		protected LVGraphicDrawable selectedCursor = null;

		protected LVGraphicPanel graphicPanel;
	
		/// <summary>
		/// Chooses the trigger-state text and color in UpdateOtherData.
		/// </summary>
		protected bool isTriggered = false;
		/// <summary>
		/// Slot that receives the newest samples. The shift loops move slot i-1 into slot i, so
		/// slot 0 is the newest history position.
		/// </summary>
		protected int traceActive = 0;

		protected float posTrigM1 = 0f;
		protected float posTrigM2 = 0f;

		protected bool[] m1ChOn;
		protected bool[] m2ChOn;

		/// <summary>
		/// Number of persistence slots kept and shifted on each update. It must stay between 1 and
		/// NBR_TRACE_MAX_PERSISTENCE because curveXY and curveHAxis have fixed sizes.
		/// </summary>
		protected int nbrTrace = 1;
		protected int nbrAcqPoints = 601;
        protected int nbrDisplayedPoints = 301;

		#region Consts

		protected const int NBR_TRACE_MAX_PERSISTENCE = 16;
		protected const float POS_TRACE_INIT = 0.5f;

		
		protected const float MAX_VOLTAGE = 40F;
		protected const float MIN_VOLTAGE = -40F;

		protected LVLabel labelCh1Desc;
		protected LVLabel labelCh2Desc;
		protected LVLabel labelChEDesc;

		protected LVLabel labelTimeBaseDesc;

		protected LVLabel labelTrigState;
		protected LVLabel labelTrigSource;

		protected LVLabel labelCh1Title;
		protected LVLabel labelCh2Title;
		protected LVLabel labelTimeTitle;

		protected LVLabel labelCurs1Title;
		protected LVLabel labelCh1C1;
		protected LVLabel labelCh2C1;
		protected LVLabel labelTimeC1;
		protected LVLabel labelCurs2Title;
		protected LVLabel labelCh1C2;
		protected LVLabel labelCh2C2;
		protected LVLabel labelTimeC2;

		protected LVLabel labelDiffTitle;
		protected LVLabel labelCh1Diff;
		protected LVLabel labelCh2Diff;
		protected LVLabel labelTimeDiff;

		protected LVLabel labelRMSTitle;
		protected LVLabel labelCh1RMS;
		protected LVLabel labelCh2RMS;

		protected LVLabel labelAVGTitle;
		protected LVLabel labelCh1AVG;
		protected LVLabel labelCh2AVG;

		protected LVLabel labelFreqTitle;
		protected LVLabel labelCh1Freq;
		protected LVLabel labelTimeFreq;	
		protected LVLabel labelCh2Freq;
		
		protected Point cursorTablePos = new Point(24,50);
		protected int informationPanelHeight = 130;
		protected int nbrChannels = 2; //if more or less than 2 channel use the other construct to set the nbr of channels in the scope

		#endregion


        /// <summary>
        /// Cursor mode and trigger source read by DisplayCursors, UpdateCursorsData and
        /// UpdateOtherData.
        /// </summary>
        protected ScopeCursors scopeCursors = new ScopeCursors();
        protected ScopeTrigger scopeTrigger = new ScopeTrigger();

		#endregion

		#region Constructors

		public ScopeGraphicPanel()
		{
			InitializeComponent();

			// The provider is registered after InitializeComponent has run. Hashtable.Add throws
			// on a duplicate key, so registering the same panel instance a second time would fail.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);

			CreateTraces();
			InitGraphicChannels();

			posTraceCursorMathSelected = false;
			posTraceCursorExtSelected = false;
		}

        public ScopeGraphicPanel(int channels)
        {
            // Set before InitializeComponent and CreateTraces, so anything built from the channel
            // count sees the requested value instead of the default 2.
            this.nbrChannels = channels;
            InitializeComponent();

            LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);

            CreateTraces();
            InitGraphicChannels();

            posTraceCursorMathSelected = false;
            posTraceCursorExtSelected = false;
        }

		#endregion

		#region Methods

		/// <summary>
		/// Returns the translation resource manager for the assembly that contains this panel.
		/// </summary>
		public System.Resources.ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Two-channel update with an external input. The length of pointsCh1 drives every loop, so
		/// pointsCh2 and pointsExt must be at least as long.
		/// </summary>
		public void UpdateData(float[] pointsCh1, float[] pointsCh2, float[] pointsExt)
		{
			ScopeModule module = Scope.GetApp().Module;
			ScopeNewSettings.Averaging averaging = (ScopeNewSettings.Averaging) Scope.GetApp().Module.ScopeNewSettings["Average"].Value;
			ScopeColorSettings scopeColor = module.ColorSettings;
			Color colorCh1 = (Color) scopeColor[ScopeColorSettings.Setting.LastAcquisition1Color].Value;
			Color colorCh2 = (Color) scopeColor[ScopeColorSettings.Setting.LastAcquisition2Color].Value;
			Color colorXY = (Color) scopeColor[ScopeColorSettings.Setting.XYColor].Value;
			Color colorBackground = (Color) scopeColor[ScopeColorSettings.Setting.BackgroundColor].Value;

			// Moves the history one slot older: with nbrTrace 3, slot 2 takes slot 1, then slot 1
			// takes slot 0. The loop runs downward so each slot is read before it is overwritten;
			// an upward loop would copy slot 0 into every slot. With nbrTrace 1 nothing moves.
			for(int i=nbrTrace-1; i>0; i--)
			{
				CurveCh(0)[i].CopyDataFrom(CurveCh(0)[i-1]);
				CurveCh(1)[i].CopyDataFrom(CurveCh(1)[i-1]);
				curveXY[i].CopyDataFrom(curveXY[i-1]);
				curveHAxis[i].Max = curveHAxis[i-1].Max;
				curveHAxis[i].Min = curveHAxis[i-1].Min;
			}

			CurveCh(0)[traceActive].ClearData();
			CurveCh(1)[traceActive].ClearData();
			curveExt.ClearData();

			// Each sample becomes a point with x equal to its index and y equal to its raw value.
			for(int i=0; i<pointsCh1.Length; i++)
			{
				CurveCh(0)[traceActive].AddData(i, pointsCh1[i]);
				CurveCh(1)[traceActive].AddData(i, pointsCh2[i]);
				curveExt.AddData(i, pointsExt[i]);
			}

			// When averaging is on, the raw points are passed to AverageData per curve and the
			// active trace is rebuilt from the averaged arrays. The raw values added above are
			// therefore replaced before anything is drawn.
			if(averaging != ScopeNewSettings.Averaging.Off)
			{
				AverageData(pointsCh1, Curve.Ch1);
				AverageData(pointsCh2, Curve.Ch2);
				AverageData(pointsExt, Curve.Ext);

				CurveCh(0)[traceActive].ClearData();
				CurveCh(1)[traceActive].ClearData();
				curveExt.ClearData();

				for(int i=0; i<pointsCh1.Length; i++)
				{
					CurveCh(0)[traceActive].AddData(i, averageDataCh1[i]);
					CurveCh(1)[traceActive].AddData(i, averageDataCh2[i]);
					curveExt.AddData(i, averageDataExt[i]);
				}
			}

			DisplayCurves();
			DisplayCursors();
			UpdateCursorsData();
			UpdateOtherData();
		}

		/// <summary>
		/// General N-channel update. curveData holds one float[] per channel in channel order, with
		/// the external array last. The point count comes from the first array, so every array must
		/// be at least that long. No averaging is applied here. Example: with nbrChannels 2 and
		/// three arrays, indexes 0 and 1 fill the channels and index 2 fills curveExt.
		/// </summary>
		public void UpdateData(System.Collections.ArrayList curveData)
		{
			ScopeModule module = Scope.GetApp().Module;

			// Move the old traces to the next index
			for (int j = nbrTrace - 1; j > 0; j--)
			{
				// Slot j-1 is still unchanged when it is read, because j counts down from the
				// oldest slot.
				for (int i = 0; i < nbrChannels; i++)
                {
                    CurveCh(i)[j].CopyDataFrom(CurveCh(i)[j - 1]);
                }
				curveXY[j].CopyDataFrom(curveXY[j - 1]);
				curveHAxis[j].Max = curveHAxis[j - 1].Max;
				curveHAxis[j].Min = curveHAxis[j - 1].Min;
			}

			// Clear the toppest trace (active trace)
			for(int i = 0; i < nbrChannels; i++)
            {
                CurveCh(i)[traceActive].ClearData();
            }
			curveExt.ClearData();

			// Sample index j becomes the x value, just as in the three-array overload.
			int pointCount = ((float[])curveData[0]).Length;
			for (int j = 0; j < pointCount; j++)
			{
				for (int k = 0; k < nbrChannels; k++)
				{
					CurveCh(k)[traceActive].AddData(j, ((float[])curveData[k])[j]);
				}				
                curveExt.AddData(j, ((float[])curveData[curveData.Count - 1])[j]); // The last float[] is always external
			}

			DisplayCurves();
			DisplayCursors();
			UpdateCursorsData();
			UpdateOtherData();
		}

        /// <summary>
        /// Fills the cursor measurement labels according to the cursor mode. Vertical and BothV use
        /// the vertical-cursor readout, and Horizontal and BothH use the horizontal one. Any other
        /// mode blanks all ten cursor labels.
        /// </summary>
        public void UpdateCursorsData()
        {
            ScopeModule module = Scope.GetApp().Module;
            ScopeNewSettings settings = module.ScopeNewSettings;
            ScopeNewSettings.CursorsEnum cursorEnumType = scopeCursors.CursorsType;

            if (cursorEnumType == ScopeNewSettings.CursorsEnum.Vertical || cursorEnumType == ScopeNewSettings.CursorsEnum.BothV)
            {
                UpdateVerticalCursorsData();
            }
            else if (cursorEnumType == ScopeNewSettings.CursorsEnum.Horizontal || cursorEnumType == ScopeNewSettings.CursorsEnum.BothH)
            {
                UpdateHorizontalCursorsData();
            }
            else
            {
                // These labels are assigned directly rather than through SetLabelTextThreadSafe,
                // so this branch has to run on the UI thread.
                labelCh1C1.Text = "";
                labelCh1C2.Text = "";
                labelCh1Diff.Text = "";
                labelCh2C1.Text = "";
                labelCh2C2.Text = "";
                labelCh2Diff.Text = "";
                labelTimeC1.Text = "";
                labelTimeC2.Text = "";
                labelTimeDiff.Text = "";
                labelTimeFreq.Text = "";
            }
        }

		/// <summary>
		/// Translates all the contents of the panel.
		/// </summary>
		public override void OnTranslate(System.Object paramSender, System.EventArgs paramEvent)
		{
			// Each title is looked up under the key made of the full type name, a dot and the
			// label name, in this assembly's translation resources.
			base.OnTranslate(paramSender, paramEvent);

			string txt = "";
	
			txt = LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".labelCh1Title", System.Reflection.Assembly.GetExecutingAssembly());
			SetLabelTextThreadSafe(labelCh1Title, txt);

			txt = LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".labelCh2Title", System.Reflection.Assembly.GetExecutingAssembly());
			SetLabelTextThreadSafe(labelCh2Title, txt);

			txt = LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".labelTimeTitle", System.Reflection.Assembly.GetExecutingAssembly());
			SetLabelTextThreadSafe(labelTimeTitle, txt);

			txt = LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".labelCurs1Title", System.Reflection.Assembly.GetExecutingAssembly());
			SetLabelTextThreadSafe(labelCurs1Title, txt);

			txt = LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".labelCurs2Title", System.Reflection.Assembly.GetExecutingAssembly());
			SetLabelTextThreadSafe(labelCurs2Title, txt);

			txt = LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".labelDiffTitle", System.Reflection.Assembly.GetExecutingAssembly());
			SetLabelTextThreadSafe(labelDiffTitle, txt);

			txt = LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".labelRMSTitle", System.Reflection.Assembly.GetExecutingAssembly());
			SetLabelTextThreadSafe(labelRMSTitle, txt);

			txt = LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".labelAVGTitle", System.Reflection.Assembly.GetExecutingAssembly());
			SetLabelTextThreadSafe(labelAVGTitle, txt);

			txt = LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".labelFreqTitle", System.Reflection.Assembly.GetExecutingAssembly());
			SetLabelTextThreadSafe(labelFreqTitle, txt);

			// Runs last because the time base and trigger labels are assembled from translated
			// unit and state texts, so they have to be rebuilt in the new language too.
			UpdateOtherData();
		}

		public virtual void UpdateOtherData()
		{
            // Returns quietly while the application or its module is not available, so nothing
            // below reads settings that do not exist.
            if (Scope.GetApp() == null)
                return;

            if (Scope.GetApp().Module == null)
                return;

            ScopeNewSettings settings = Scope.GetApp().Module.ScopeNewSettings;
			string txt = "";
			ScopeNewSettings.SourceEnum sourceEnum;

			UpdateChannelData();
			UpdateSettingCh(0);
			UpdateSettingCh(1);
            UpdateSettingCh(2);

			 // Update Time Base Description
			float tblocal = (float) settings["TimeBase"].Value;
			if((ScopeNewSettings.OnOffEnum)settings["XYMode"].Value == ScopeNewSettings.OnOffEnum.Off) 
			{
				txt = LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".semiScope", System.Reflection.Assembly.GetExecutingAssembly()) + " ";
				// Uses the first of micro, milli or base unit in which the scaled value is below
				// 100. For example, 0.00005 gives 50.00 with the .uS text, 0.0005 gives 0.50 with
				// the .mS text, and 0.2 gives 0.20 with the .S text.
				if((tblocal * 1000000f) < 100)
				{
					txt += ((tblocal * 1000000f).ToString("0.00")) + " " + LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".uS", System.Reflection.Assembly.GetExecutingAssembly()); 
				}
				else if((tblocal * 1000) < 100)
				{
					txt += ((tblocal * 1000).ToString("0.00")) + " "+ LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".mS", System.Reflection.Assembly.GetExecutingAssembly());
				}
				else
				{
					txt += ((tblocal).ToString("0.00")) + " " + LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".S", System.Reflection.Assembly.GetExecutingAssembly());
				}
			}
			else
			{
                txt = LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".XYmode", System.Reflection.Assembly.GetExecutingAssembly()) + ": ";
				// In XY mode the label shows delta, which is the time base times 20, in
				// per-division voltage units with the same below-100 scaling. For example, 0.0005
				// gives delta 0.01, shown as 10.00 with the .mVdiv text.
				float delta = tblocal * 20;
				if((delta * 1000000f) < 100)
				{
					txt += ((delta * 1000000f).ToString("0.00")) + " " + LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".uVdiv", System.Reflection.Assembly.GetExecutingAssembly());
				}
				else if((delta * 1000) < 100)
				{
					txt += ((delta * 1000).ToString("0.00")) + " " + LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".mVdiv", System.Reflection.Assembly.GetExecutingAssembly());
				}
				else
				{
					txt += ((delta).ToString("0.00")) + " " + LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".Vdiv", System.Reflection.Assembly.GetExecutingAssembly());
				}
			}
			SetLabelTextThreadSafe(labelTimeBaseDesc, txt);

			//Trigger informations
			if(isTriggered)
			{
				SetLabelTextThreadSafe(labelTrigState, LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".TriggerTriggered", System.Reflection.Assembly.GetExecutingAssembly()));
				SetLabelTextColorThreadSafe(labelTrigState, Color.White);
			}
			else
			{
				SetLabelTextThreadSafe(labelTrigState, LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".TriggerScanning", System.Reflection.Assembly.GetExecutingAssembly()));
				SetLabelTextColorThreadSafe(labelTrigState, Color.Red);
			}

			// For Ext, AC is appended when ChExtCoupling is AC and DC for every other value. The
			// coupling word is the enum name, not a translated text. Any source other than Ch1,
			// Ch2 or Ext clears the label.
			sourceEnum = scopeTrigger.TriggerSource;
			txt = (LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".Source", System.Reflection.Assembly.GetExecutingAssembly())) + " ";
			if(sourceEnum == ScopeNewSettings.SourceEnum.Ch1)
			{
				txt += (LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".ch1", System.Reflection.Assembly.GetExecutingAssembly())) ;
			}
			else if(sourceEnum == ScopeNewSettings.SourceEnum.Ch2)
			{
				txt += (LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".ch2", System.Reflection.Assembly.GetExecutingAssembly()));
			}
			else if(sourceEnum == ScopeNewSettings.SourceEnum.Ext)
			{
				txt += (LVLanguage.GetText(typeof(RaltaLia.Instruments.Scope.ScopeGraphicPanel).FullName + ".ext", System.Reflection.Assembly.GetExecutingAssembly()));

				if((ScopeNewSettings.AcDcEnum)settings["ChExtCoupling"].Value == ScopeNewSettings.AcDcEnum.AC)
					txt += " " + ScopeNewSettings.AcDcEnum.AC.ToString();
				else
					txt += " " + ScopeNewSettings.AcDcEnum.DC.ToString();
			}
			else
				txt = "";

			SetLabelTextThreadSafe(labelTrigSource, txt);


		}


		/// <summary>
		/// Set the label text thread-safe.
		/// </summary>
		/// <param name="label">The label object to change the text of.</param>
		/// <param name="text">The new text.</param>
		public void SetLabelTextThreadSafe(LVLabel label, string text)
		{
            // Off the UI thread, this queues a call to itself with the same arguments through this
            // panel's BeginInvoke and returns at once. The text then changes later, on the UI
            // thread, where InvokeRequired is false and the assignment runs. Any exception, such
            // as BeginInvoke before the window handle exists, is swallowed, so a failed update is
            // silent.
            try
            {
                // InvokeRequired required compares the thread ID of the
                // calling thread to the thread ID of the creating thread.
                // If these threads are different, it returns true.
                if (label.InvokeRequired)
                {
                    SetTextCallback d = new SetTextCallback(SetLabelTextThreadSafe);
                    BeginInvoke(d, new object[] { label, text });
                }
                else
                {
                    label.Text = text;
                }
            }
            catch
            {
            }
		}

		/// <summary>
		/// Set the label text color thread-safe.
		/// </summary>
		/// <param name="label">The label object to change the text color of.</param>
		/// <param name="color">The new text color.</param>
		public void SetLabelTextColorThreadSafe(LVLabel label, System.Drawing.Color color)
		{
            // Same pattern as SetLabelTextThreadSafe, except that the call is queued through the
            // label's own BeginInvoke. Exceptions are swallowed here too.
            try
            {
                // InvokeRequired required compares the thread ID of the
                // calling thread to the thread ID of the creating thread.
                // If these threads are different, it returns true.
                if (label.InvokeRequired)
                {
                    SetColorCallback d = new SetColorCallback(SetLabelTextColorThreadSafe);
                    label.BeginInvoke(d, new object[] { label, color });
                }
                else
                {
                    label.ForeColor = color;
                }
            }
            catch
            {
            }
		}

		/// <summary>
		/// Maps the cursor mode to cursor colors and visibility, then repaints the panel
		/// synchronously with Refresh.
		/// </summary>
		public void DisplayCursors()
		{
			ScopeModule module = Scope.GetApp().Module;
			ScopeNewSettings settings = module.ScopeNewSettings;
			ScopeColorSettings colorSettings = module.ColorSettings;
			Color cursorColor1 = (Color)colorSettings[ScopeColorSettings.Setting.Cursor1Color].Value;
			Color cursorColor2 = (Color)colorSettings[ScopeColorSettings.Setting.Cursor2Color].Value;
			ScopeNewSettings.CursorsEnum cursorEnumType = scopeCursors.CursorsType;
			// Half-brightness variants with full alpha. Integer division truncates, so (200, 100,
			// 51) becomes (100, 50, 25).
			Color cursorColor1Half = Color.FromArgb(cursorColor1.R/2, cursorColor1.G/2, cursorColor1.B/2);
			Color cursorColor2Half = Color.FromArgb(cursorColor2.R/2, cursorColor2.G/2, cursorColor2.B/2);

            // In the two Both modes the pair being measured keeps full color and the other pair is
            // dimmed. Every other mode uses full color for all four cursors.
            if (cursorEnumType == ScopeNewSettings.CursorsEnum.BothH)
            {
                horizontalCursor1.ItemColor = cursorColor1;
                horizontalCursor2.ItemColor = cursorColor2;
                verticalCursor1.ItemColor = cursorColor1Half;
                verticalCursor2.ItemColor = cursorColor2Half;
            }
            else if (cursorEnumType == ScopeNewSettings.CursorsEnum.BothV)
            {
                horizontalCursor1.ItemColor = cursorColor1Half;
                horizontalCursor2.ItemColor = cursorColor2Half;
                verticalCursor1.ItemColor = cursorColor1;
                verticalCursor2.ItemColor = cursorColor2;
            }
            else
            {
                horizontalCursor1.ItemColor = cursorColor1;
                horizontalCursor2.ItemColor = cursorColor2;
                verticalCursor1.ItemColor = cursorColor1;
                verticalCursor2.ItemColor = cursorColor2;
            }

            // Horizontal cursors are hidden only in None and Vertical mode, and vertical cursors
            // only in None and Horizontal mode. Both Both modes therefore show all four.
            horizontalCursor1.DoDraw = (cursorEnumType != ScopeNewSettings.CursorsEnum.None && cursorEnumType != ScopeNewSettings.CursorsEnum.Vertical);
            horizontalCursor2.DoDraw = (cursorEnumType != ScopeNewSettings.CursorsEnum.None && cursorEnumType != ScopeNewSettings.CursorsEnum.Vertical);
            verticalCursor1.DoDraw = (cursorEnumType != ScopeNewSettings.CursorsEnum.None && cursorEnumType != ScopeNewSettings.CursorsEnum.Horizontal);
            verticalCursor2.DoDraw = (cursorEnumType != ScopeNewSettings.CursorsEnum.None && cursorEnumType != ScopeNewSettings.CursorsEnum.Horizontal);

            graphicPanel.Refresh();
		}
		#endregion
    }

    #endregion
}
