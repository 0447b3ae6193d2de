/*
 * Keeps thirteen fault checkboxes, the current module's Faults setting and the application's
 * FaultClient in step. OnLoad, Cancel and the Closing handler copy the stored setting into the
 * checkboxes. Apply and OK go the other way: StoreFaults writes the checkboxes into the setting,
 * then GetFaultList builds a FaultList that is handed to the FaultClient. SetFaults handles states
 * that arrive keyed as "group;checkbox" and updates both the checkboxes and the stored setting.
 * Closing is cancelled and the form is only hidden, so the same instance is reused every time it
 * is shown.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Collections.Generic;
using RaltaLia;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
namespace RaltaLia.Radar.DigitalPulseRadar
{
	/// <summary>
	/// Schnittstelle fuer Faulthandling, zur Ansteuerung von Faults am Geraet.
	/// </summary>
	public partial class LVDprFaultsForm : LVForm , RaltaLia.Localization.ITranslatableContainer
	{
        /// <summary>
        /// Has the same signature as CheckboxStateThreadSafe, so that method can queue a call to
        /// itself on the form's UI thread.
        /// </summary>
        private delegate void CheckboxStateDelegate(LVCheckBox checkbox, RaltaLia.LVFaultManager.Server.State state);

		/// <summary>
		/// Looks up the translation resource manager of the assembly containing this form on every
		/// call; nothing is cached here.
		/// </summary>
		public System.Resources.ResourceManager GetRessMgr()
		{
			return RaltaLia.Localization.LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// The base translation runs first, then the text of fault 11 is rebuilt from two keys
		/// joined by a space. That checkbox has no translation ID in the designer, so translating
		/// by ID would leave its resource text in place.
		/// </summary>
		public override void OnTranslate(object paramSender, System.EventArgs paramEvent)
		{
			base.OnTranslate(paramSender, paramEvent);

            mCheckBoxFault11.Text = RaltaLia.Localization.LVLanguage.GetText("LKEY_74", Assembly.GetExecutingAssembly()) + " " + RaltaLia.Localization.LVLanguage.GetText("LKEY_333", Assembly.GetExecutingAssembly());
		}

        /// <summary>
        /// Builds a single fault group for the checkbox group box. Group names and descriptions are
        /// fetched for four fixed cultures (en, es, fr, id), not the current UI culture, so the
        /// receiver gets every language at once. Any exception is traced and the list built so far
        /// is still returned, possibly with a null group or a partly filled Faults array.
        /// </summary>
        public RaltaLia.LVFaultManager.Server.FaultList GetFaultList()
        {
            RaltaLia.LVFaultManager.Server.FaultList fault_list = new RaltaLia.LVFaultManager.Server.FaultList();
            string id;

            CultureInfo en = new CultureInfo("en");
            CultureInfo fr = new CultureInfo("fr");
            CultureInfo es = new CultureInfo("es");
            CultureInfo id_culture = new CultureInfo("id");

            // One group only, and its contents are the checkboxes inside mGroupBox.
            fault_list.FaultGroups = new RaltaLia.LVFaultManager.Server.FaultGroup[1];
            try
            {
                fault_list.FaultGroups[0] = new RaltaLia.LVFaultManager.Server.FaultGroup();
                fault_list.FaultGroups[0].GroupName = new Dictionary<RaltaLia.LVFaultManager.Server.Lang, string>();
                // The group name comes from the language key the designer assigned to mGroupBox.
                id = mLanguageProvider.GetTranslationID(mGroupBox);
                fault_list.FaultGroups[0].GroupName.Add(RaltaLia.LVFaultManager.Server.Lang.EN, RaltaLia.Localization.LVLanguage.GetText(id, Assembly.GetExecutingAssembly(), en));
                fault_list.FaultGroups[0].GroupName.Add(RaltaLia.LVFaultManager.Server.Lang.ES, RaltaLia.Localization.LVLanguage.GetText(id, Assembly.GetExecutingAssembly(), es));
                fault_list.FaultGroups[0].GroupName.Add(RaltaLia.LVFaultManager.Server.Lang.FR, RaltaLia.Localization.LVLanguage.GetText(id, Assembly.GetExecutingAssembly(), fr));
                fault_list.FaultGroups[0].GroupName.Add(RaltaLia.LVFaultManager.Server.Lang.ID, RaltaLia.Localization.LVLanguage.GetText(id, Assembly.GetExecutingAssembly(), id_culture));

                ArrayList leaf_elements = new ArrayList();
                // Labels in the group box are skipped; only checkboxes become faults.
                foreach (Control c in mGroupBox.Controls)
                {
                    if (c is LVCheckBox)
                    {
                        // Worked case: the designer adds mCheckBoxFault13 first and
                        // mCheckBoxFault1 last. Inserting each one at position 0 leaves
                        // leaf_elements[0] = mCheckBoxFault1 and leaf_elements[12] =
                        // mCheckBoxFault13.
                        leaf_elements.Insert(0, c); //the elements are stored in the reverse order of their tab indexes
                        //and so they need to be reversed so the view of the faults trainer
                        //matches the view in the add3011
                    }
                }
                fault_list.FaultGroups[0].Faults = new RaltaLia.LVFaultManager.Server.Fault[leaf_elements.Count];
                for (int i = 0; i < leaf_elements.Count; i++)
                {
                    id = mLanguageProvider.GetTranslationID((LVCheckBox)leaf_elements[i]);
                    fault_list.FaultGroups[0].Faults[i] = new RaltaLia.LVFaultManager.Server.Fault();
                    fault_list.FaultGroups[0].Faults[i].Description = new Dictionary<RaltaLia.LVFaultManager.Server.Lang, string>();
                    // For example "mGroupBox;mCheckBoxFault3". SetFaults splits on ';' and
                    // compares against exactly this form, so renaming either control breaks the
                    // round trip.
                    fault_list.FaultGroups[0].Faults[i].Id = mGroupBox.Name + ";" + ((LVCheckBox)leaf_elements[i]).Name;
                    // A checked box becomes Active and an unchecked one InActive; this method
                    // never produces Absent.
                    fault_list.FaultGroups[0].Faults[i].State =
                         ((LVCheckBox)leaf_elements[i]).Checked ? RaltaLia.LVFaultManager.Server.State.Active : RaltaLia.LVFaultManager.Server.State.InActive;
                    // The text for this key is used as a format string, with the θ character
                    // passed as both arguments. LVLanguage_Translate fills the on-screen checkbox
                    // the same way, so the sent description matches the visible one.
                    if (id == "LKEY_75")
                    {
                        fault_list.FaultGroups[0].Faults[i].Description.Add(RaltaLia.LVFaultManager.Server.Lang.EN, String.Format(RaltaLia.Localization.LVLanguage.GetText(id, Assembly.GetExecutingAssembly(), en), "θ", "θ"));
                        fault_list.FaultGroups[0].Faults[i].Description.Add(RaltaLia.LVFaultManager.Server.Lang.ES, String.Format(RaltaLia.Localization.LVLanguage.GetText(id, Assembly.GetExecutingAssembly(), es), "θ", "θ"));
                        fault_list.FaultGroups[0].Faults[i].Description.Add(RaltaLia.LVFaultManager.Server.Lang.FR, String.Format(RaltaLia.Localization.LVLanguage.GetText(id, Assembly.GetExecutingAssembly(), fr), "θ", "θ"));
                        fault_list.FaultGroups[0].Faults[i].Description.Add(RaltaLia.LVFaultManager.Server.Lang.ID, String.Format(RaltaLia.Localization.LVLanguage.GetText(id, Assembly.GetExecutingAssembly(), id_culture), "θ", "θ"));
                    }
                    else if (id != "") //If we have the translation key
                    {
                        // Checkboxes that carry an ordinary key get a plain lookup in each of the
                        // four cultures.
                        fault_list.FaultGroups[0].Faults[i].Description.Add(RaltaLia.LVFaultManager.Server.Lang.EN, RaltaLia.Localization.LVLanguage.GetText(id, Assembly.GetExecutingAssembly(), en));
                        fault_list.FaultGroups[0].Faults[i].Description.Add(RaltaLia.LVFaultManager.Server.Lang.ES, RaltaLia.Localization.LVLanguage.GetText(id, Assembly.GetExecutingAssembly(), es));
                        fault_list.FaultGroups[0].Faults[i].Description.Add(RaltaLia.LVFaultManager.Server.Lang.FR, RaltaLia.Localization.LVLanguage.GetText(id, Assembly.GetExecutingAssembly(), fr));
                        fault_list.FaultGroups[0].Faults[i].Description.Add(RaltaLia.LVFaultManager.Server.Lang.ID, RaltaLia.Localization.LVLanguage.GetText(id, Assembly.GetExecutingAssembly(), id_culture));

                    }
                    else //take the hardcoded description
                    {
                        // Fallback for a key that compares equal to an empty string. GetFaultText
                        // composes text only for mCheckBoxFault11 and returns an empty string for
                        // any other checkbox.
                        fault_list.FaultGroups[0].Faults[i].Description.Add(RaltaLia.LVFaultManager.Server.Lang.EN, GetFaultText((LVCheckBox)leaf_elements[i], en));
                        fault_list.FaultGroups[0].Faults[i].Description.Add(RaltaLia.LVFaultManager.Server.Lang.ES, GetFaultText((LVCheckBox)leaf_elements[i], es));
                        fault_list.FaultGroups[0].Faults[i].Description.Add(RaltaLia.LVFaultManager.Server.Lang.FR, GetFaultText((LVCheckBox)leaf_elements[i], fr));
                        fault_list.FaultGroups[0].Faults[i].Description.Add(RaltaLia.LVFaultManager.Server.Lang.ID, GetFaultText((LVCheckBox)leaf_elements[i], id_culture));
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("LVRtsDprFaultForm.GetFaultList: " + e.Message);
            }
            return fault_list;
        }

        /// <summary>
        /// Applies states received from outside. The checkbox name after the ';' locates the
        /// control, whose check state is updated through the thread-safe helper. The matching
        /// FaultN flag in the stored setting is updated too. Absent leaves both the checkbox and
        /// the flag unchanged.
        /// </summary>
        public void SetFaults(RaltaLia.LVFaultManager.Server.FaultStates faults)
        {
            int index;
            string[] split_string;
            // The setting object is read once, changed inside the loop, and assigned back after
            // it.
            LVDprFaults faults_settings = (LVDprFaults)RaltaLia.RadarCommon.RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.Faults].Value;
            for (int i = 0; i < faults.States.Length; i++)
            {
                split_string = faults.States[i].Key.Split(new char[] { ';' });
                // IndexOfKey finds a control by its Name. For example, the key
                // "mGroupBox;mCheckBoxFault4" splits into "mGroupBox" and "mCheckBoxFault4", and
                // the second part is looked up.
                index = mGroupBox.Controls.IndexOfKey(split_string[1]);
                if (mGroupBox.Controls[index] is LVCheckBox)
                {
                    // This may run off the UI thread. The helper then posts the change, so the
                    // checkbox can update after the setting flags below are already written.
                    CheckboxStateThreadSafe((LVCheckBox)mGroupBox.Controls[index], faults.States[i].Value);
                }

                // Each key maps to one FaultN property. Active sets it to true and InActive to
                // false.
                if (faults.States[i].Key == "mGroupBox;mCheckBoxFault1")
                {
                    if (faults.States[i].Value != RaltaLia.LVFaultManager.Server.State.Absent) faults_settings.Fault1 = (faults.States[i].Value == RaltaLia.LVFaultManager.Server.State.Active) ? true : false;
                }
                else if (faults.States[i].Key == "mGroupBox;mCheckBoxFault2")
                {
                    if (faults.States[i].Value != RaltaLia.LVFaultManager.Server.State.Absent) faults_settings.Fault2 = (faults.States[i].Value == RaltaLia.LVFaultManager.Server.State.Active) ? true : false;
                }
                else if (faults.States[i].Key == "mGroupBox;mCheckBoxFault3")
                {
                    if (faults.States[i].Value != RaltaLia.LVFaultManager.Server.State.Absent) faults_settings.Fault3 = (faults.States[i].Value == RaltaLia.LVFaultManager.Server.State.Active) ? true : false;
                }
                else if (faults.States[i].Key == "mGroupBox;mCheckBoxFault4")
                {
                    if (faults.States[i].Value != RaltaLia.LVFaultManager.Server.State.Absent) faults_settings.Fault4 = (faults.States[i].Value == RaltaLia.LVFaultManager.Server.State.Active) ? true : false;
                }
                else if (faults.States[i].Key == "mGroupBox;mCheckBoxFault5")
                {
                    if (faults.States[i].Value != RaltaLia.LVFaultManager.Server.State.Absent) faults_settings.Fault5 = (faults.States[i].Value == RaltaLia.LVFaultManager.Server.State.Active) ? true : false;
                }
                else if (faults.States[i].Key == "mGroupBox;mCheckBoxFault6")
                {
                    if (faults.States[i].Value != RaltaLia.LVFaultManager.Server.State.Absent) faults_settings.Fault6 = (faults.States[i].Value == RaltaLia.LVFaultManager.Server.State.Active) ? true : false;
                }
                else if (faults.States[i].Key == "mGroupBox;mCheckBoxFault7")
                {
                    if (faults.States[i].Value != RaltaLia.LVFaultManager.Server.State.Absent) faults_settings.Fault7 = (faults.States[i].Value == RaltaLia.LVFaultManager.Server.State.Active) ? true : false;
                }
                else if (faults.States[i].Key == "mGroupBox;mCheckBoxFault8")
                {
                    if (faults.States[i].Value != RaltaLia.LVFaultManager.Server.State.Absent) faults_settings.Fault8 = (faults.States[i].Value == RaltaLia.LVFaultManager.Server.State.Active) ? true : false;
                }
                else if (faults.States[i].Key == "mGroupBox;mCheckBoxFault9")
                {
                    if (faults.States[i].Value != RaltaLia.LVFaultManager.Server.State.Absent) faults_settings.Fault9 = (faults.States[i].Value == RaltaLia.LVFaultManager.Server.State.Active) ? true : false;
                }
                else if (faults.States[i].Key == "mGroupBox;mCheckBoxFault10")
                {
                    if (faults.States[i].Value != RaltaLia.LVFaultManager.Server.State.Absent) faults_settings.Fault10 = (faults.States[i].Value == RaltaLia.LVFaultManager.Server.State.Active) ? true : false;
                }
                else if (faults.States[i].Key == "mGroupBox;mCheckBoxFault11")
                {
                    if (faults.States[i].Value != RaltaLia.LVFaultManager.Server.State.Absent) faults_settings.Fault11 = (faults.States[i].Value == RaltaLia.LVFaultManager.Server.State.Active) ? true : false;
                }
                else if (faults.States[i].Key == "mGroupBox;mCheckBoxFault12")
                {
                    if (faults.States[i].Value != RaltaLia.LVFaultManager.Server.State.Absent) faults_settings.Fault12 = (faults.States[i].Value == RaltaLia.LVFaultManager.Server.State.Active) ? true : false;
                }
                else if (faults.States[i].Key == "mGroupBox;mCheckBoxFault13")
                {
                    if (faults.States[i].Value != RaltaLia.LVFaultManager.Server.State.Absent) faults_settings.Fault13 = (faults.States[i].Value == RaltaLia.LVFaultManager.Server.State.Active) ? true : false;
                }
            }
            // Writes the changed object back through the Value setter, as StoreFaults does.
            RaltaLia.RadarCommon.RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.Faults].Value = faults_settings;
        }

		#region Constructor, destructor
		/// <summary>
		/// InitializeComponent must run first, because the lines after it use mHelpProvider and
		/// mLanguageProvider, which it creates.
		/// </summary>
		public LVDprFaultsForm()
		{
			//
			// Die Grundinitialisierung
			//
			InitializeComponent();

			// Hilfesystem initialisieren
			//---------------------------
			HelpNamespace = GetProgramFilesX86Dir() + @"\Festo Didactic\Helps\"+ "LVRTS0" + ".chm";
			// Replaces the empty HelpNamespace the designer set with the full path of the help
			// file under the x86 program files directory.
			this.mHelpProvider.HelpNamespace = GetProgramFilesX86Dir() + @"\Festo Didactic\Helps\"+ "LVRTS0" + ".chm";

			//Language 
			//Following lines have to be added for initializing LNKit language
			RaltaLia.Localization.LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.mLanguageProvider);
			// On every global language change, the handler re-formats the fault 10 text, which
			// takes θ arguments.
			RaltaLia.Localization.LVLanguage.Translate += new EventHandler(LVLanguage_Translate);
			// Applies the current UI culture right away, so the texts are translated before the
			// form is first shown.
			this.SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
		}
		#endregion
		#region Methods


		/// <summary>
		/// Throws away unapplied edits by reloading every checkbox from the stored setting, then
		/// hides the form. This button is the CancelButton and has DialogResult.Cancel, so Escape
		/// leads here as well.
		/// </summary>
		private void mButtonClose_Click(object sender, EventArgs e)
		{
			LVDprFaults faults_settings = (LVDprFaults)RaltaLia.RadarCommon.RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.Faults].Value;
			this.mCheckBoxFault1.Checked = faults_settings.Fault1;
			this.mCheckBoxFault2.Checked = faults_settings.Fault2;
			this.mCheckBoxFault3.Checked = faults_settings.Fault3;
			this.mCheckBoxFault4.Checked = faults_settings.Fault4;
			this.mCheckBoxFault5.Checked = faults_settings.Fault5;
			this.mCheckBoxFault6.Checked = faults_settings.Fault6;
			this.mCheckBoxFault7.Checked = faults_settings.Fault7;
			this.mCheckBoxFault8.Checked = faults_settings.Fault8;
			this.mCheckBoxFault9.Checked = faults_settings.Fault9;
			this.mCheckBoxFault10.Checked = faults_settings.Fault10;
			this.mCheckBoxFault11.Checked = faults_settings.Fault11;
            this.mCheckBoxFault12.Checked = faults_settings.Fault12;
            this.mCheckBoxFault13.Checked = faults_settings.Fault13;
			this.Hide();
		}

		/// <summary>
		/// Makes the same revert as Cancel, then cancels the close. The form is kept and hidden,
		/// and on reopening it shows the stored states, not the abandoned edits.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LVDprFaults faults_settings = (LVDprFaults)RaltaLia.RadarCommon.RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.Faults].Value;
			this.mCheckBoxFault1.Checked = faults_settings.Fault1;
			this.mCheckBoxFault2.Checked = faults_settings.Fault2;
			this.mCheckBoxFault3.Checked = faults_settings.Fault3;
			this.mCheckBoxFault4.Checked = faults_settings.Fault4;
			this.mCheckBoxFault5.Checked = faults_settings.Fault5;
			this.mCheckBoxFault6.Checked = faults_settings.Fault6;
			this.mCheckBoxFault7.Checked = faults_settings.Fault7;
			this.mCheckBoxFault8.Checked = faults_settings.Fault8;
			this.mCheckBoxFault9.Checked = faults_settings.Fault9;
			this.mCheckBoxFault10.Checked = faults_settings.Fault10;
			this.mCheckBoxFault11.Checked = faults_settings.Fault11;
            this.mCheckBoxFault12.Checked = faults_settings.Fault12;
            this.mCheckBoxFault13.Checked = faults_settings.Fault13;
			// Without this the form would be disposed, and this single instance could no longer be
			// shown.
			e.Cancel = true;
			this.Hide();
		}

        /// <summary>
        /// Both StoreFaults and GetFaultList read the checkboxes, so the stored setting and the
        /// list given to the FaultClient carry the same states. The form stays open.
        /// </summary>
        private void mButtonApply_Click(object sender, EventArgs e)
        {
            StoreFaults();
            RaltaLia.RadarCommon.RadarApp.GetApp().FaultClient.Faults = GetFaultList();
        }

        /// <summary>
        /// Does the same as Apply, then hides the form. This is the AcceptButton, so Enter triggers
        /// it.
        /// </summary>
        private void mOKButton_Click(object sender, EventArgs e)
        {
            StoreFaults();
            RaltaLia.RadarCommon.RadarApp.GetApp().FaultClient.Faults = GetFaultList();
            Hide();
        }

        /// <summary>
        /// Copies all thirteen check states into the Faults setting object and assigns the object
        /// back to the module's settings slot.
        /// </summary>
        private void StoreFaults()
        {
            LVDprFaults faults_settings = (LVDprFaults)RaltaLia.RadarCommon.RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.Faults].Value;
            faults_settings.Fault1 = this.mCheckBoxFault1.Checked;
            faults_settings.Fault2 = this.mCheckBoxFault2.Checked;
            faults_settings.Fault3 = this.mCheckBoxFault3.Checked;
            faults_settings.Fault4 = this.mCheckBoxFault4.Checked;
            faults_settings.Fault5 = this.mCheckBoxFault5.Checked;
            faults_settings.Fault6 = this.mCheckBoxFault6.Checked;
            faults_settings.Fault7 = this.mCheckBoxFault7.Checked;
            faults_settings.Fault8 = this.mCheckBoxFault8.Checked;
            faults_settings.Fault9 = this.mCheckBoxFault9.Checked;
            faults_settings.Fault10 = this.mCheckBoxFault10.Checked;
            faults_settings.Fault11 = this.mCheckBoxFault11.Checked;
            faults_settings.Fault12 = this.mCheckBoxFault12.Checked;
            faults_settings.Fault13 = this.mCheckBoxFault13.Checked;
            RaltaLia.RadarCommon.RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.Faults].Value = faults_settings;
        }

		#endregion
		#region Translate

        /// <summary>
        /// Runs on every global Translate event and overwrites the fault 10 text with the key's
        /// text formatted with θ for both arguments.
        /// </summary>
        private void LVLanguage_Translate(object sender, EventArgs e)
        {
            mCheckBoxFault10.Text = String.Format(RaltaLia.Localization.LVLanguage.GetText("LKEY_75", Assembly.GetExecutingAssembly()), "θ", "θ");
        }

        /// <summary>
        /// Fills the checkboxes from the stored setting when the form first loads, so they start
        /// out matching what Apply or OK last stored or SetFaults last received.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            LVDprFaults faults_settings = (LVDprFaults)RaltaLia.RadarCommon.RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.Faults].Value;
            this.mCheckBoxFault1.Checked = faults_settings.Fault1;
            this.mCheckBoxFault2.Checked = faults_settings.Fault2;
            this.mCheckBoxFault3.Checked = faults_settings.Fault3;
            this.mCheckBoxFault4.Checked = faults_settings.Fault4;
            this.mCheckBoxFault5.Checked = faults_settings.Fault5;
            this.mCheckBoxFault6.Checked = faults_settings.Fault6;
            this.mCheckBoxFault7.Checked = faults_settings.Fault7;
            this.mCheckBoxFault8.Checked = faults_settings.Fault8;
            this.mCheckBoxFault9.Checked = faults_settings.Fault9;
            this.mCheckBoxFault10.Checked = faults_settings.Fault10;
            this.mCheckBoxFault11.Checked = faults_settings.Fault11;
            this.mCheckBoxFault12.Checked = faults_settings.Fault12;
            this.mCheckBoxFault13.Checked = faults_settings.Fault13;
        }

        /// <summary>
        /// Gives the culture-specific version of the composed fault 11 text used by OnTranslate.
        /// Any other checkbox gets an empty string.
        /// </summary>
        private string GetFaultText(LVCheckBox checkbox, CultureInfo culture)
        {
            if (checkbox.Equals(mCheckBoxFault11))
            {
                return RaltaLia.Localization.LVLanguage.GetText("LKEY_74", Assembly.GetExecutingAssembly(), culture) + " " + RaltaLia.Localization.LVLanguage.GetText("LKEY_333", Assembly.GetExecutingAssembly(), culture);
            }
            else
            {
                return "";
            }

        }

        /// <summary>
        /// When called off the UI thread, it queues a call to itself with BeginInvoke and returns
        /// without waiting. On the UI thread, it maps the state onto the checkbox.
        /// </summary>
        private void CheckboxStateThreadSafe(LVCheckBox checkbox, RaltaLia.LVFaultManager.Server.State state)
        {
            if (checkbox.InvokeRequired)
            {
                // The call is queued on the form's thread, which also owns the checkboxes it
                // contains.
                BeginInvoke(new CheckboxStateDelegate(CheckboxStateThreadSafe), new object[] { checkbox, state });
            }
            else
            {
                switch (state)
                {
                    // Absent means no information, so the checkbox keeps its current state.
                    case RaltaLia.LVFaultManager.Server.State.Absent:
                        break;
                    case RaltaLia.LVFaultManager.Server.State.InActive:
                        checkbox.Checked = false;
                        break;
                    case RaltaLia.LVFaultManager.Server.State.Active:
                        checkbox.Checked = true;
                        break;
                }
            }
        }
        #endregion
    }
}
