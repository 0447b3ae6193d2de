/*
 * Shows one checkbox for each fault that can be inserted, spread over two tab pages, and keeps
 * those checkboxes in step with two fault-flag objects held in the current module's settings.
 * Load, Cancel and window closing copy the stored flags into the checkboxes. OK and Apply go the
 * other way: StoreFaults copies the checkboxes into the flags, then the list from GetFaultList
 * goes to the application's fault client. That list describes each checkbox in four languages
 * under an id made of the tab name, a semicolon and the checkbox name. SetFaults takes those ids
 * back from the fault manager, ticks or clears the matching checkbox on the UI thread and sets the
 * matching flag. Closing hides the form instead of destroying it, so one instance and its
 * checkboxes are reused between showings.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using RaltaLia.Radar;
using RaltaLia.RadarCommon;
using RaltaLia.Common;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.Localization;
using RaltaLia.RadarDisplay;
using RaltaLia.Windows.Forms;
using RaltaLia.X;

namespace RaltaLia.Radar.AnalogPulseRadar
{
    /// <summary>
    /// This form allows to insert faults in the MTI and PPI circuits of the Radar
    /// </summary>
    public class LVAprFaultForm : LVForm, ITranslatableContainer
    {
        #region Attributs

        /// <summary>
        /// Its children are the Mti and Ppi tab pages, in that index order. GetFaultList builds one
        /// fault group per child, and SetFaults finds a tab by the Name before the semicolon in a
        /// fault id.
        /// </summary>
        private LVTabControl lvTabControl1;
        private LVTabPage Mti;
        /// <summary>
        /// InitializeComponent sets this checkbox's Name to "checkBoxDoNotAskForModel9605", not
        /// "checkBox1". Fault ids and the first key tested in SetFaults use that Name, so renaming
        /// either side breaks the link between this checkbox and mti.Fault1.
        /// </summary>
        private LVCheckBox checkBox1;
        private LVCheckBox checkBox2;
        private LVCheckBox checkBox3;
        private LVCheckBox checkBox4;
        private LVCheckBox checkBox5;
        private LVCheckBox checkBox6;
        private LVCheckBox checkBox7;
        private LVCheckBox checkBox8;
        private LVCheckBox checkBox9;
        private LVCheckBox checkBox10;
        private LVCheckBox checkBox11;
        private LVCheckBox checkBox12;
        private LVTabPage Ppi;

        /// <summary>
        /// The Ppi checkboxes map to flags out of numeric order: checkBox14, checkBox17, checkBox20
        /// and checkBox13 drive ppi.Fault1 to ppi.Fault4. StoreFaults, the reload handlers and
        /// SetFaults all use this same mapping.
        /// </summary>
        private LVCheckBox checkBox13;
        private LVCheckBox checkBox14;
        private LVCheckBox checkBox20;
        private LVButton mButtonApply;
        /// <summary>
        /// The form's CancelButton, so Escape runs mButtonClose_Click and drops unapplied edits.
        /// </summary>
        private LVButton mButtonClose;
        /// <summary>
        /// Holds a translation id for each control. GetFaultList reads these ids back to fetch the
        /// same text in fixed cultures.
        /// </summary>
        private LVLanguagePropertyProvider mLanguageProvider;
        private LVLabel label4;
        private LVLabel label3;
        private LVLabel label2;
        private LVLabel label1;
        private LVLabel lvLabel1;
        private LVLabel lvLabel2;
        private LVLabel lvLabel3;
        private LVLabel lvLabel4;
        private LVLabel lvLabel5;
        private LVLabel lvLabel6;
        private LVLabel lvLabel7;
        private LVLabel lvLabel8;
        private LVLabel lvLabel9;
        private LVLabel lvLabel10;
        private LVLabel lvLabel11;
        private LVLabel lvLabel12;
        private LVCheckBox checkBox17;
        /// <summary>
        /// The form's AcceptButton, so Enter runs the same store, publish and hide path as clicking
        /// OK.
        /// </summary>
        private LVButton mOKButton;
        private LVLabel mCommentTitle;
        private LVLabel mCommentText;
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;


        #endregion

        #region Constructors

        /// <summary>
        /// Class Constructor
        /// </summary>
        public LVAprFaultForm()
        {
            InitializeComponent();

            // InitializeComponent sets both help namespaces to empty strings, so these assignments
            // must come after it. The form and its help provider then point at the same compiled
            // help file.
            this.HelpNamespace = GetProgramFilesX86Dir() + @"\Festo Didactic\Helps\LVRTS0.chm";
            mHelpProvider.HelpNamespace = GetProgramFilesX86Dir() + @"\Festo Didactic\Helps\LVRTS0.chm";

            // Registers the provider in LVLanguage's shared table, keyed by this instance. The
            // next line then applies the language named by the thread's UI culture, for example
            // "fr-CA".
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);
            SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// Returns the translation resource manager for this assembly, the same assembly whose
        /// texts GetFaultList looks up.
        /// </summary>
        public System.Resources.ResourceManager GetRessMgr()
        {
            return LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
        }

        #endregion

        /// <summary>
        /// Returns the fault list of this module.
        /// </summary>
        /// <returns></returns>
        public RaltaLia.LVFaultManager.Server.FaultList GetFaultList()
        {
            // lKeyID is reused: first for each tab's translation id, then for each checkbox's.
            string lKeyID;
            RaltaLia.LVFaultManager.Server.FaultList faultList = new RaltaLia.LVFaultManager.Server.FaultList();

            // Four fixed neutral cultures, one per language in the list sent out. Every id is
            // looked up in each of them, whatever language the form itself shows.
            System.Globalization.CultureInfo engCultureInfo = new System.Globalization.CultureInfo("en");
            System.Globalization.CultureInfo frCultureInfo = new System.Globalization.CultureInfo("fr");
            System.Globalization.CultureInfo spanishCultureInfo = new System.Globalization.CultureInfo("es");
            System.Globalization.CultureInfo indonesianCultureInfo = new System.Globalization.CultureInfo("id");

            // One group per tab page: with the current designer layout, index 0 is Mti and index 1
            // is Ppi.
            faultList.FaultGroups = new RaltaLia.LVFaultManager.Server.FaultGroup[this.lvTabControl1.Controls.Count];
            // Any exception here is only traced. The caller still gets the list as far as it was
            // filled, and any group or fault slot not yet reached stays null.
            try
            {
                //add each tab
                for (int i = 0; i < this.lvTabControl1.Controls.Count; i++)
                {
                    faultList.FaultGroups[i] = new RaltaLia.LVFaultManager.Server.FaultGroup();
                    faultList.FaultGroups[i].GroupName = new System.Collections.Generic.Dictionary<RaltaLia.LVFaultManager.Server.Lang, string>();
                    // The tab page's translation id supplies the group name in all four languages.
                    lKeyID = mLanguageProvider.GetTranslationID(this.lvTabControl1.Controls[i]);

                    faultList.FaultGroups[i].GroupName.Add(RaltaLia.LVFaultManager.Server.Lang.English_Canada, LVLanguage.GetText(lKeyID, System.Reflection.Assembly.GetExecutingAssembly(), engCultureInfo));
                    faultList.FaultGroups[i].GroupName.Add(RaltaLia.LVFaultManager.Server.Lang.Spanish_International, LVLanguage.GetText(lKeyID, System.Reflection.Assembly.GetExecutingAssembly(), spanishCultureInfo));
                    faultList.FaultGroups[i].GroupName.Add(RaltaLia.LVFaultManager.Server.Lang.French_Canada, LVLanguage.GetText(lKeyID, System.Reflection.Assembly.GetExecutingAssembly(), frCultureInfo));
                    faultList.FaultGroups[i].GroupName.Add(RaltaLia.LVFaultManager.Server.Lang.Indonesian, LVLanguage.GetText(lKeyID, System.Reflection.Assembly.GetExecutingAssembly(), indonesianCultureInfo));

                    //Get the LVCheckboxes in the present tab.
                    System.Collections.ArrayList laCheckBoxes = new System.Collections.ArrayList();
                    // Only direct LVCheckBox children are gathered, which skips the number labels.
                    // Insert at 0 reverses the collection order. Mti adds checkBox12 down to
                    // checkBox1, so the list becomes checkBox1 first and checkBox12 last. Ppi adds
                    // checkBox20, 17, 14, 13, giving 13, 14, 17, 20.
                    foreach (System.Windows.Forms.Control ctleur in this.lvTabControl1.Controls[i].Controls)
                    {
                        if (ctleur is LVCheckBox)
                        {
                            laCheckBoxes.Insert(0, ctleur);
                        }
                    }


                    // Sized to the checkboxes found: 12 for Mti and 4 for Ppi.
                    faultList.FaultGroups[i].Faults = new RaltaLia.LVFaultManager.Server.Fault[laCheckBoxes.Count];
                    for (int j = 0; j < laCheckBoxes.Count; j++)
                    {
                        lKeyID = mLanguageProvider.GetTranslationID((LVCheckBox)laCheckBoxes[j]);
                        faultList.FaultGroups[i].Faults[j] = new RaltaLia.LVFaultManager.Server.Fault();
                        faultList.FaultGroups[i].Faults[j].Description = new System.Collections.Generic.Dictionary<RaltaLia.LVFaultManager.Server.Lang, string>();
                        // For example "Ppi;checkBox17". SetFaults splits ids on the semicolon, so
                        // neither the tab Name nor the checkbox Name may contain one.
                        faultList.FaultGroups[i].Faults[j].Id = this.lvTabControl1.Controls[i].Name + @";" + ((LVCheckBox)laCheckBoxes[j]).Name;
                        // A ticked box reports Inserted and a cleared one Removed. This method
                        // never produces Leave.
                        faultList.FaultGroups[i].Faults[j].State = ((LVCheckBox)laCheckBoxes[j]).Checked ? RaltaLia.LVFaultManager.Server.State.Inserted : RaltaLia.LVFaultManager.Server.State.Removed;
                        faultList.FaultGroups[i].Faults[j].Description.Add(RaltaLia.LVFaultManager.Server.Lang.English_Canada, LVLanguage.GetText(lKeyID, System.Reflection.Assembly.GetExecutingAssembly(), engCultureInfo));
                        faultList.FaultGroups[i].Faults[j].Description.Add(RaltaLia.LVFaultManager.Server.Lang.Spanish_International, LVLanguage.GetText(lKeyID, System.Reflection.Assembly.GetExecutingAssembly(), spanishCultureInfo));
                        faultList.FaultGroups[i].Faults[j].Description.Add(RaltaLia.LVFaultManager.Server.Lang.French_Canada, LVLanguage.GetText(lKeyID, System.Reflection.Assembly.GetExecutingAssembly(), frCultureInfo));
                        faultList.FaultGroups[i].Faults[j].Description.Add(RaltaLia.LVFaultManager.Server.Lang.Indonesian, LVLanguage.GetText(lKeyID, System.Reflection.Assembly.GetExecutingAssembly(), indonesianCultureInfo));

                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("LVRtsAprFaultForm.GetFaultList: " + ex.Message);
            }

            return faultList;
        }

        /// <summary>
        /// Sets the faults in the module.
        /// </summary>
        /// <param name="faults">The faults to set in the module.</param>
        public void SetFaults(RaltaLia.LVFaultManager.Server.FaultStates faults)
        {
            // z walks the incoming states. j is the tab index and k the control index inside that
            // tab.
            int z, j, k;
            string[] strkey;


            // Both flag objects are read once, changed state by state in the loop, and written
            // back after it.
            LVModule _module = RaltaLia.RadarCommon.RadarApp.GetApp().CurrentModule;
            LVAprMtiFaults mti = (LVAprMtiFaults)(_module.Settings[(int)LVAprSettings.LVAPRMtiFaults].Value);
            LVAprPpiFaults ppi = (LVAprPpiFaults)(_module.Settings[(int)LVAprSettings.LVAPRPpiFaults].Value);

            // Each key must name an existing tab and control, because the IndexOfKey results are
            // used directly as indexes. After the checkbox update, the key is matched against a
            // fixed list, one entry per flag. A Leave value skips the assignment, so that flag
            // keeps its stored value. Example: "Ppi;checkBox13" with Inserted sets ppi.Fault4 to
            // true, and with Removed sets it to false. Keys must match checkbox Names exactly,
            // including "checkBoxDoNotAskForModel9605" for mti.Fault1.
            for (z = 0; z < faults.States.Length; z++)
            {

                strkey = faults.States[z].Key.Split(new char[] { ';' });
                j = this.lvTabControl1.Controls.IndexOfKey(strkey[0]);
                // k indexes the tab's whole control collection, number labels included, so the
                // type test below filters out non-checkboxes.
                k = ((LVTabPage)this.lvTabControl1.Controls[j]).Controls.IndexOfKey(strkey[1]);

                //Update appearance of the form
                if (this.lvTabControl1.Controls[j].Controls[k] is LVCheckBox)
                {
                    // The checkbox changes only for Inserted or Removed; Leave keeps it as it is.
                    CheckboxStateThreadSafe((LVCheckBox)this.lvTabControl1.Controls[j].Controls[k], faults.States[z].Value);
                }



                //Flags for discretes faults
                if (faults.States[z].Key == "Mti;checkBoxDoNotAskForModel9605" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    mti.Fault1 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;
                else if (faults.States[z].Key == "Mti;checkBox2" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    mti.Fault2 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;
                else if (faults.States[z].Key == "Mti;checkBox3" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    mti.Fault3 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;
                else if (faults.States[z].Key == "Mti;checkBox4" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    mti.Fault4 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;
                else if (faults.States[z].Key == "Mti;checkBox5" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    mti.Fault5 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;
                else if (faults.States[z].Key == "Mti;checkBox6" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    mti.Fault6 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;
                else if (faults.States[z].Key == "Mti;checkBox7" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    mti.Fault7 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;
                else if (faults.States[z].Key == "Mti;checkBox8" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    mti.Fault8 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;
                else if (faults.States[z].Key == "Mti;checkBox9" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    mti.Fault9 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;
                else if (faults.States[z].Key == "Mti;checkBox10" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    mti.Fault10 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;
                else if (faults.States[z].Key == "Mti;checkBox11" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    mti.Fault11 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;
                else if (faults.States[z].Key == "Mti;checkBox12" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    mti.Fault12 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;
                else if (faults.States[z].Key == "Ppi;checkBox14" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    ppi.Fault1 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;
                else if (faults.States[z].Key == "Ppi;checkBox17" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    ppi.Fault2 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;
                else if (faults.States[z].Key == "Ppi;checkBox20" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    ppi.Fault3 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;
                else if (faults.States[z].Key == "Ppi;checkBox13" && faults.States[z].Value != RaltaLia.LVFaultManager.Server.State.Leave)
                    ppi.Fault4 = faults.States[z].Value == RaltaLia.LVFaultManager.Server.State.Inserted ? true : false;

            }


            // Stores the flag objects back into their setting slots. Checkbox updates queued
            // through BeginInvoke may still be pending when this runs, so flags and display can
            // briefly disagree.
            _module.Settings[(int)LVAprSettings.LVAPRMtiFaults].Value = mti;
            _module.Settings[(int)LVAprSettings.LVAPRPpiFaults].Value = ppi;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on an explicit dispose, then lets the base form
            // release its own resources.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lvTabControl1 = new RaltaLia.Windows.Forms.LVTabControl();
            this.Mti = new RaltaLia.Windows.Forms.LVTabPage();
            this.lvLabel7 = new RaltaLia.Windows.Forms.LVLabel();
            this.lvLabel8 = new RaltaLia.Windows.Forms.LVLabel();
            this.lvLabel9 = new RaltaLia.Windows.Forms.LVLabel();
            this.lvLabel10 = new RaltaLia.Windows.Forms.LVLabel();
            this.lvLabel11 = new RaltaLia.Windows.Forms.LVLabel();
            this.lvLabel12 = new RaltaLia.Windows.Forms.LVLabel();
            this.lvLabel1 = new RaltaLia.Windows.Forms.LVLabel();
            this.lvLabel2 = new RaltaLia.Windows.Forms.LVLabel();
            this.lvLabel3 = new RaltaLia.Windows.Forms.LVLabel();
            this.lvLabel4 = new RaltaLia.Windows.Forms.LVLabel();
            this.lvLabel5 = new RaltaLia.Windows.Forms.LVLabel();
            this.lvLabel6 = new RaltaLia.Windows.Forms.LVLabel();
            this.checkBox12 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.checkBox11 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.checkBox10 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.checkBox9 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.checkBox8 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.checkBox7 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.checkBox6 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.checkBox5 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.checkBox4 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.checkBox3 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.checkBox2 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.checkBox1 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.Ppi = new RaltaLia.Windows.Forms.LVTabPage();
            this.label4 = new RaltaLia.Windows.Forms.LVLabel();
            this.label3 = new RaltaLia.Windows.Forms.LVLabel();
            this.label2 = new RaltaLia.Windows.Forms.LVLabel();
            this.label1 = new RaltaLia.Windows.Forms.LVLabel();
            this.checkBox20 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.checkBox17 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.checkBox14 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.checkBox13 = new RaltaLia.Windows.Forms.LVCheckBox();
            this.mButtonApply = new RaltaLia.Windows.Forms.LVButton();
            this.mButtonClose = new RaltaLia.Windows.Forms.LVButton();
            this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.mOKButton = new RaltaLia.Windows.Forms.LVButton();
            this.mCommentTitle = new RaltaLia.Windows.Forms.LVLabel();
            this.mCommentText = new RaltaLia.Windows.Forms.LVLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvTabControl1.SuspendLayout();
            this.Mti.SuspendLayout();
            this.Ppi.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = "";
            // 
            // lvTabControl1
            // 
            this.lvTabControl1.Controls.Add(this.Mti);
            this.lvTabControl1.Controls.Add(this.Ppi);
            this.lvTabControl1.Location = new System.Drawing.Point(8, 8);
            this.lvTabControl1.Name = "lvTabControl1";
            this.lvTabControl1.SelectedIndex = 0;
            this.lvTabControl1.Size = new System.Drawing.Size(552, 336);
            this.lvTabControl1.TabIndex = 0;
            this.mLanguageProvider.SetTranslationID(this.lvTabControl1, "LKEY_30");
            // 
            // Mti
            // 
            this.Mti.Controls.Add(this.lvLabel7);
            this.Mti.Controls.Add(this.lvLabel8);
            this.Mti.Controls.Add(this.lvLabel9);
            this.Mti.Controls.Add(this.lvLabel10);
            this.Mti.Controls.Add(this.lvLabel11);
            this.Mti.Controls.Add(this.lvLabel12);
            this.Mti.Controls.Add(this.lvLabel1);
            this.Mti.Controls.Add(this.lvLabel2);
            this.Mti.Controls.Add(this.lvLabel3);
            this.Mti.Controls.Add(this.lvLabel4);
            this.Mti.Controls.Add(this.lvLabel5);
            this.Mti.Controls.Add(this.lvLabel6);
            this.Mti.Controls.Add(this.checkBox12);
            this.Mti.Controls.Add(this.checkBox11);
            this.Mti.Controls.Add(this.checkBox10);
            this.Mti.Controls.Add(this.checkBox9);
            this.Mti.Controls.Add(this.checkBox8);
            this.Mti.Controls.Add(this.checkBox7);
            this.Mti.Controls.Add(this.checkBox6);
            this.Mti.Controls.Add(this.checkBox5);
            this.Mti.Controls.Add(this.checkBox4);
            this.Mti.Controls.Add(this.checkBox3);
            this.Mti.Controls.Add(this.checkBox2);
            this.Mti.Controls.Add(this.checkBox1);
            this.Mti.Location = new System.Drawing.Point(4, 22);
            this.Mti.Name = "Mti";
            this.Mti.Size = new System.Drawing.Size(544, 310);
            this.Mti.TabIndex = 0;
            this.Mti.Text = "MTI";
            this.mLanguageProvider.SetTranslationID(this.Mti, "LKEY_30");
            // 
            // lvLabel7
            // 
            this.lvLabel7.Location = new System.Drawing.Point(16, 280);
            this.lvLabel7.Name = "lvLabel7";
            this.lvLabel7.Size = new System.Drawing.Size(24, 16);
            this.lvLabel7.TabIndex = 30;
            this.lvLabel7.Text = "12";
            this.lvLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvLabel8
            // 
            this.lvLabel8.Location = new System.Drawing.Point(16, 248);
            this.lvLabel8.Name = "lvLabel8";
            this.lvLabel8.Size = new System.Drawing.Size(24, 16);
            this.lvLabel8.TabIndex = 29;
            this.lvLabel8.Text = "11";
            this.lvLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvLabel9
            // 
            this.lvLabel9.Location = new System.Drawing.Point(16, 224);
            this.lvLabel9.Name = "lvLabel9";
            this.lvLabel9.Size = new System.Drawing.Size(24, 16);
            this.lvLabel9.TabIndex = 28;
            this.lvLabel9.Text = "10";
            this.lvLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvLabel10
            // 
            this.lvLabel10.Location = new System.Drawing.Point(16, 200);
            this.lvLabel10.Name = "lvLabel10";
            this.lvLabel10.Size = new System.Drawing.Size(16, 16);
            this.lvLabel10.TabIndex = 27;
            this.lvLabel10.Text = "9";
            this.lvLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvLabel11
            // 
            this.lvLabel11.Location = new System.Drawing.Point(16, 176);
            this.lvLabel11.Name = "lvLabel11";
            this.lvLabel11.Size = new System.Drawing.Size(16, 16);
            this.lvLabel11.TabIndex = 26;
            this.lvLabel11.Text = "8";
            this.lvLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvLabel12
            // 
            this.lvLabel12.Location = new System.Drawing.Point(16, 152);
            this.lvLabel12.Name = "lvLabel12";
            this.lvLabel12.Size = new System.Drawing.Size(16, 16);
            this.lvLabel12.TabIndex = 25;
            this.lvLabel12.Text = "7";
            this.lvLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvLabel1
            // 
            this.lvLabel1.Location = new System.Drawing.Point(16, 128);
            this.lvLabel1.Name = "lvLabel1";
            this.lvLabel1.Size = new System.Drawing.Size(16, 16);
            this.lvLabel1.TabIndex = 24;
            this.lvLabel1.Text = "6";
            this.lvLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvLabel2
            // 
            this.lvLabel2.Location = new System.Drawing.Point(16, 104);
            this.lvLabel2.Name = "lvLabel2";
            this.lvLabel2.Size = new System.Drawing.Size(16, 16);
            this.lvLabel2.TabIndex = 23;
            this.lvLabel2.Text = "5";
            this.lvLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvLabel3
            // 
            this.lvLabel3.Location = new System.Drawing.Point(16, 80);
            this.lvLabel3.Name = "lvLabel3";
            this.lvLabel3.Size = new System.Drawing.Size(16, 16);
            this.lvLabel3.TabIndex = 22;
            this.lvLabel3.Text = "4";
            this.lvLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvLabel4
            // 
            this.lvLabel4.Location = new System.Drawing.Point(16, 56);
            this.lvLabel4.Name = "lvLabel4";
            this.lvLabel4.Size = new System.Drawing.Size(16, 16);
            this.lvLabel4.TabIndex = 21;
            this.lvLabel4.Text = "3";
            this.lvLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvLabel5
            // 
            this.lvLabel5.Location = new System.Drawing.Point(16, 32);
            this.lvLabel5.Name = "lvLabel5";
            this.lvLabel5.Size = new System.Drawing.Size(16, 16);
            this.lvLabel5.TabIndex = 20;
            this.lvLabel5.Text = "2";
            this.lvLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvLabel6
            // 
            this.lvLabel6.Location = new System.Drawing.Point(16, 8);
            this.lvLabel6.Name = "lvLabel6";
            this.lvLabel6.Size = new System.Drawing.Size(16, 16);
            this.lvLabel6.TabIndex = 19;
            this.lvLabel6.Text = "1";
            this.lvLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox12
            // 
            this.checkBox12.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox12.Location = new System.Drawing.Point(40, 280);
            this.checkBox12.Name = "checkBox12";
            this.checkBox12.Size = new System.Drawing.Size(488, 24);
            this.checkBox12.TabIndex = 11;
            this.checkBox12.Tag = "";
            this.checkBox12.Text = "Gain of video amplifier becomes null.";
            this.checkBox12.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox12, "LKEY_234");
            // 
            // checkBox11
            // 
            this.checkBox11.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox11.Location = new System.Drawing.Point(40, 248);
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.Size = new System.Drawing.Size(488, 32);
            this.checkBox11.TabIndex = 10;
            this.checkBox11.Tag = "";
            this.checkBox11.Text = "Inihibits clock of video integrator 1-PRF PERIOD delay line. Video integrator circ" +
                "uit stops functionning.";
            this.checkBox11.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox11, "LKEY_31");
            // 
            // checkBox10
            // 
            this.checkBox10.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox10.Location = new System.Drawing.Point(40, 224);
            this.checkBox10.Name = "checkBox10";
            this.checkBox10.Size = new System.Drawing.Size(488, 24);
            this.checkBox10.TabIndex = 9;
            this.checkBox10.Tag = "";
            this.checkBox10.Text = "Inhibits output if IAGC circuit.";
            this.checkBox10.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox10, "LKEY_32");
            // 
            // checkBox9
            // 
            this.checkBox9.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox9.Location = new System.Drawing.Point(40, 200);
            this.checkBox9.Name = "checkBox9";
            this.checkBox9.Size = new System.Drawing.Size(488, 24);
            this.checkBox9.TabIndex = 8;
            this.checkBox9.Tag = "";
            this.checkBox9.Text = "Inhibits output of log. amplifier.";
            this.checkBox9.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox9, "LKEY_33");
            // 
            // checkBox8
            // 
            this.checkBox8.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox8.Location = new System.Drawing.Point(40, 176);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Size = new System.Drawing.Size(488, 24);
            this.checkBox8.TabIndex = 7;
            this.checkBox8.Tag = "";
            this.checkBox8.Text = "Forces ground on Q of sqrt(I^2 + Q^2)) circuit.";
            this.checkBox8.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox8, "LKEY_34");
            // 
            // checkBox7
            // 
            this.checkBox7.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox7.Location = new System.Drawing.Point(40, 152);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(488, 24);
            this.checkBox7.TabIndex = 6;
            this.checkBox7.Tag = "";
            this.checkBox7.Text = "Inhibits output of sqrt(I^2 + Q^2)) circuit";
            this.checkBox7.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox7, "LKEY_35");
            // 
            // checkBox6
            // 
            this.checkBox6.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox6.Location = new System.Drawing.Point(40, 128);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(488, 24);
            this.checkBox6.TabIndex = 5;
            this.checkBox6.Tag = "";
            this.checkBox6.Text = "Inhibits clock of delay circuit for both I and Q channels.";
            this.checkBox6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox6, "LKEY_36");
            // 
            // checkBox5
            // 
            this.checkBox5.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox5.Location = new System.Drawing.Point(40, 104);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(488, 24);
            this.checkBox5.TabIndex = 4;
            this.checkBox5.Tag = "";
            this.checkBox5.Text = "Forces ground on I input of sqrt(I^2 + Q^2)) circuit.";
            this.checkBox5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox5, "LKEY_37");
            // 
            // checkBox4
            // 
            this.checkBox4.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox4.Location = new System.Drawing.Point(40, 80);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(488, 24);
            this.checkBox4.TabIndex = 3;
            this.checkBox4.Tag = "";
            this.checkBox4.Text = "Inhibits output of STC circuit on channel Q.";
            this.checkBox4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox4, "LKEY_38");
            // 
            // checkBox3
            // 
            this.checkBox3.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox3.Location = new System.Drawing.Point(40, 56);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(488, 24);
            this.checkBox3.TabIndex = 2;
            this.checkBox3.Tag = "";
            this.checkBox3.Text = "Inhibits output of STC circuit on channel I.";
            this.checkBox3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox3, "LKEY_39");
            // 
            // checkBox2
            // 
            this.checkBox2.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox2.Location = new System.Drawing.Point(40, 32);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(488, 24);
            this.checkBox2.TabIndex = 1;
            this.checkBox2.Tag = "";
            this.checkBox2.Text = "Increase gain of STC circuit. Causes saturation on channel Q.";
            this.checkBox2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox2, "LKEY_40");
            // 
            // checkBox1
            // 
            this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox1.Location = new System.Drawing.Point(40, 8);
            this.checkBox1.Name = "checkBoxDoNotAskForModel9605";
            this.checkBox1.Size = new System.Drawing.Size(488, 24);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Tag = "";
            this.checkBox1.Text = "Increase gain of STC circuit. Causes saturation on channel I.";
            this.checkBox1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox1, "LKEY_41");
            // 
            // Ppi
            // 
            this.Ppi.Controls.Add(this.label4);
            this.Ppi.Controls.Add(this.label3);
            this.Ppi.Controls.Add(this.label2);
            this.Ppi.Controls.Add(this.label1);
            this.Ppi.Controls.Add(this.checkBox20);
            this.Ppi.Controls.Add(this.checkBox17);
            this.Ppi.Controls.Add(this.checkBox14);
            this.Ppi.Controls.Add(this.checkBox13);
            this.Ppi.Location = new System.Drawing.Point(4, 22);
            this.Ppi.Name = "Ppi";
            this.Ppi.Size = new System.Drawing.Size(544, 310);
            this.Ppi.TabIndex = 1;
            this.Ppi.Text = "PPI";
            this.mLanguageProvider.SetTranslationID(this.Ppi, "LKEY_192");
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 16);
            this.label4.TabIndex = 24;
            this.label4.Text = "3";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(16, 16);
            this.label3.TabIndex = 23;
            this.label3.Text = "2";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 16);
            this.label2.TabIndex = 22;
            this.label2.Text = "1";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 16);
            this.label1.TabIndex = 21;
            this.label1.Text = "4";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox20
            // 
            this.checkBox20.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox20.Location = new System.Drawing.Point(40, 88);
            this.checkBox20.Name = "checkBox20";
            this.checkBox20.Size = new System.Drawing.Size(496, 32);
            this.checkBox20.TabIndex = 2;
            this.checkBox20.Text = "The threshold of the THRESHOLD COMPARATOR is 0V. The Display Threshold setting is" +
                " ignored.";
            this.checkBox20.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox20, "LKEY_43");
            // 
            // checkBox17
            // 
            this.checkBox17.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox17.Location = new System.Drawing.Point(40, 56);
            this.checkBox17.Name = "checkBox17";
            this.checkBox17.Size = new System.Drawing.Size(496, 32);
            this.checkBox17.TabIndex = 1;
            this.checkBox17.Text = "The signal at the output of the X OUTPUT D/A CONVERTER is 0 V.";
            this.checkBox17.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox17, "LKEY_44");
            // 
            // checkBox14
            // 
            this.checkBox14.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox14.Location = new System.Drawing.Point(40, 24);
            this.checkBox14.Name = "checkBox14";
            this.checkBox14.Size = new System.Drawing.Size(496, 32);
            this.checkBox14.TabIndex = 0;
            this.checkBox14.Text = "The Y OUTPUT D/A CONVERTER multiplies the signal amplitude by 0.7.";
            this.checkBox14.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox14, "LKEY_49");
            // 
            // checkBox13
            // 
            this.checkBox13.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox13.Location = new System.Drawing.Point(40, 120);
            this.checkBox13.Name = "checkBox13";
            this.checkBox13.Size = new System.Drawing.Size(496, 32);
            this.checkBox13.TabIndex = 3;
            this.checkBox13.Text = "The output of the THRESHOLD COMPARATOR is inverted.";
            this.checkBox13.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.mLanguageProvider.SetTranslationID(this.checkBox13, "LKEY_266");
            // 
            // mButtonApply
            // 
            this.mButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mButtonApply.Location = new System.Drawing.Point(480, 443);
            this.mButtonApply.Name = "mButtonApply";
            this.mButtonApply.Size = new System.Drawing.Size(75, 23);
            this.mButtonApply.TabIndex = 3;
            this.mButtonApply.Text = "Apply";
            this.mLanguageProvider.SetTranslationID(this.mButtonApply, "LKEY_51");
            this.mButtonApply.Click += new System.EventHandler(this.mButtonApply_Click);
            // 
            // mButtonClose
            // 
            this.mButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mButtonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonClose.Location = new System.Drawing.Point(400, 443);
            this.mButtonClose.Name = "mButtonClose";
            this.mButtonClose.Size = new System.Drawing.Size(75, 23);
            this.mButtonClose.TabIndex = 2;
            this.mButtonClose.Text = "Cancel";
            this.mLanguageProvider.SetTranslationID(this.mButtonClose, "LKEY_52");
            this.mButtonClose.Click += new System.EventHandler(this.mButtonClose_Click);
            // 
            // mOKButton
            // 
            this.mOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mOKButton.Location = new System.Drawing.Point(320, 443);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new System.Drawing.Size(75, 23);
            this.mOKButton.TabIndex = 1;
            this.mOKButton.Text = "OK";
            this.mLanguageProvider.SetTranslationID(this.mOKButton, "LKEY_105");
            this.mOKButton.Click += new System.EventHandler(this.mOKButton_Click);
            // 
            // mCommentTitle
            // 
            this.mCommentTitle.Location = new System.Drawing.Point(24, 8);
            this.mCommentTitle.Name = "mCommentTitle";
            this.mCommentTitle.Size = new System.Drawing.Size(504, 23);
            this.mCommentTitle.TabIndex = 4;
            this.mCommentTitle.Text = "Guided Troubleshooting in Volume 2 - Exercise 4-3:";
            this.mCommentTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.mLanguageProvider.SetTranslationID(this.mCommentTitle, "LKEY_264");
            // 
            // mCommentText
            // 
            this.mCommentText.Location = new System.Drawing.Point(24, 32);
            this.mCommentText.Name = "mCommentText";
            this.mCommentText.Size = new System.Drawing.Size(504, 48);
            this.mCommentText.TabIndex = 5;
            this.mCommentText.Text = "Activate FLT 6 in the Radar Transmitter. This fault reduces the PULSE GENERATOR o" +
                "utput amplitude by at least 50%.";
            this.mLanguageProvider.SetTranslationID(this.mCommentText, "LKEY_265");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.mCommentTitle);
            this.groupBox1.Controls.Add(this.mCommentText);
            this.groupBox1.Location = new System.Drawing.Point(8, 344);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(552, 88);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // LVRtsAprFaultForm
            // 
            this.AcceptButton = this.mOKButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.mButtonClose;
            this.ClientSize = new System.Drawing.Size(576, 473);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.mOKButton);
            this.Controls.Add(this.mButtonApply);
            this.Controls.Add(this.mButtonClose);
            this.Controls.Add(this.lvTabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpFileName = "LVRTS0.chm";
            this.HelpKeyword = "Html\\Faults.htm";
            this.mHelpProvider.SetHelpKeyword(this, "Html\\Faults.htm");
            this.HelpNamespace = "";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVRtsAprFaultForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Faults";
            this.mLanguageProvider.SetTranslationID(this, "LKEY_53");
            this.Load += new System.EventHandler(this.OnLoad);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.lvTabControl1.ResumeLayout(false);
            this.Mti.ResumeLayout(false);
            this.Ppi.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer Generated Code

        #region Control Events

        #region mButtonApply_Click

        /// <summary>
        /// Apply commits the checkboxes to the module settings and publishes the fault list, but
        /// leaves the form open.
        /// </summary>
        private void mButtonApply_Click(object sender, System.EventArgs e)
        {
            // After this call, the flags match the checkboxes that GetFaultList reads next.
            StoreFaults();

            RadarApp.GetApp().FaultClient.Faults = GetFaultList();
        }
        #endregion mButtonApply_Click

        #region StoreFaults

        /// <summary>
        /// Copies each checkbox into its flag, the inverse of the mapping used by OnLoad, OnClosing
        /// and mButtonClose_Click. Example: ticking checkBox20 sets ppi.Fault3 to true.
        /// </summary>
        private void StoreFaults()
        {
            LVModule _module = RaltaLia.RadarCommon.RadarApp.GetApp().CurrentModule;
            LVAprMtiFaults mti = (LVAprMtiFaults)(_module.Settings[(int)LVAprSettings.LVAPRMtiFaults].Value);
            LVAprPpiFaults ppi = (LVAprPpiFaults)(_module.Settings[(int)LVAprSettings.LVAPRPpiFaults].Value);

            mti.Fault1 = checkBox1.Checked;
            mti.Fault2 = checkBox2.Checked;
            mti.Fault3 = checkBox3.Checked;
            mti.Fault4 = checkBox4.Checked;
            mti.Fault5 = checkBox5.Checked;
            mti.Fault6 = checkBox6.Checked;
            mti.Fault7 = checkBox7.Checked;
            mti.Fault8 = checkBox8.Checked;
            mti.Fault9 = checkBox9.Checked;
            mti.Fault10 = checkBox10.Checked;
            mti.Fault11 = checkBox11.Checked;
            mti.Fault12 = checkBox12.Checked;

            ppi.Fault1 = checkBox14.Checked;
            ppi.Fault2 = checkBox17.Checked;
            ppi.Fault3 = checkBox20.Checked;
            ppi.Fault4 = checkBox13.Checked;

            // Writes both flag objects back to the same setting indexes they were read from.
            _module.Settings[(int)LVAprSettings.LVAPRMtiFaults].Value = mti;
            _module.Settings[(int)LVAprSettings.LVAPRPpiFaults].Value = ppi;
        }
        #endregion StoreFaults

        #region OnClosing
        /// <summary>
        /// Runs when the window is closed by other means, such as the title bar. It first resets
        /// every checkbox from the stored flags, which drops unapplied ticks. Example: ticking
        /// checkBox5 and then closing leaves mti.Fault5 as it was, and checkBox5 shows that stored
        /// value again.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            LVModule _module = RaltaLia.RadarCommon.RadarApp.GetApp().CurrentModule;
            LVAprMtiFaults mti = (LVAprMtiFaults)(_module.Settings[(int)LVAprSettings.LVAPRMtiFaults].Value);
            LVAprPpiFaults ppi = (LVAprPpiFaults)(_module.Settings[(int)LVAprSettings.LVAPRPpiFaults].Value);

            checkBox1.Checked = mti.Fault1;
            checkBox2.Checked = mti.Fault2;
            checkBox3.Checked = mti.Fault3;
            checkBox4.Checked = mti.Fault4;
            checkBox5.Checked = mti.Fault5;
            checkBox6.Checked = mti.Fault6;
            checkBox7.Checked = mti.Fault7;
            checkBox8.Checked = mti.Fault8;
            checkBox9.Checked = mti.Fault9;
            checkBox10.Checked = mti.Fault10;
            checkBox11.Checked = mti.Fault11;
            checkBox12.Checked = mti.Fault12;

            checkBox14.Checked = ppi.Fault1;
            checkBox17.Checked = ppi.Fault2;
            checkBox20.Checked = ppi.Fault3;
            checkBox13.Checked = ppi.Fault4;

            // Cancelling the close and hiding keeps the instance and its controls alive, so the
            // next showing reuses them.
            e.Cancel = true;
            this.Hide();
        }
        #endregion OnClosing

        #region mButtonClose_Click

        /// <summary>
        /// Cancel does the same reset as OnClosing, then hides the form. Nothing is stored or sent
        /// to the fault client.
        /// </summary>
        private void mButtonClose_Click(object sender, System.EventArgs e)
        {
            LVModule _module = RaltaLia.RadarCommon.RadarApp.GetApp().CurrentModule;
            LVAprMtiFaults mti = (LVAprMtiFaults)(_module.Settings[(int)LVAprSettings.LVAPRMtiFaults].Value);
            LVAprPpiFaults ppi = (LVAprPpiFaults)(_module.Settings[(int)LVAprSettings.LVAPRPpiFaults].Value);

            checkBox1.Checked = mti.Fault1;
            checkBox2.Checked = mti.Fault2;
            checkBox3.Checked = mti.Fault3;
            checkBox4.Checked = mti.Fault4;
            checkBox5.Checked = mti.Fault5;
            checkBox6.Checked = mti.Fault6;
            checkBox7.Checked = mti.Fault7;
            checkBox8.Checked = mti.Fault8;
            checkBox9.Checked = mti.Fault9;
            checkBox10.Checked = mti.Fault10;
            checkBox11.Checked = mti.Fault11;
            checkBox12.Checked = mti.Fault12;

            checkBox14.Checked = ppi.Fault1;
            checkBox17.Checked = ppi.Fault2;
            checkBox20.Checked = ppi.Fault3;
            checkBox13.Checked = ppi.Fault4;

            this.Hide();
        }
        #endregion mButtonClose_Click

        #region mOKButton_Click
        /// <summary>
        /// OK does what Apply does, then hides the form.
        /// </summary>
        private void mOKButton_Click(object sender, System.EventArgs e)
        {

            // Settings are committed first; the fault list built on the next line reads the
            // checkboxes directly.
            StoreFaults();

            RadarApp.GetApp().FaultClient.Faults = GetFaultList();
            this.Hide();
        }
        #endregion mOKButton_Click

        #region OnLoad

        /// <summary>
        /// Runs when the form is first loaded and copies the stored flags into the checkboxes.
        /// Later showings of the hidden form are kept in step by the handlers that hide it.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            LVModule _module = RaltaLia.RadarCommon.RadarApp.GetApp().CurrentModule;
            LVAprMtiFaults mti = (LVAprMtiFaults)(_module.Settings[(int)LVAprSettings.LVAPRMtiFaults].Value);
            LVAprPpiFaults ppi = (LVAprPpiFaults)(_module.Settings[(int)LVAprSettings.LVAPRPpiFaults].Value);

            checkBox1.Checked = mti.Fault1;
            checkBox2.Checked = mti.Fault2;
            checkBox3.Checked = mti.Fault3;
            checkBox4.Checked = mti.Fault4;
            checkBox5.Checked = mti.Fault5;
            checkBox6.Checked = mti.Fault6;
            checkBox7.Checked = mti.Fault7;
            checkBox8.Checked = mti.Fault8;
            checkBox9.Checked = mti.Fault9;
            checkBox10.Checked = mti.Fault10;
            checkBox11.Checked = mti.Fault11;
            checkBox12.Checked = mti.Fault12;

            checkBox14.Checked = ppi.Fault1;
            checkBox17.Checked = ppi.Fault2;
            checkBox20.Checked = ppi.Fault3;
            checkBox13.Checked = ppi.Fault4;
        }
        #endregion OnLoad


        /// <summary>
        /// Signature matching CheckboxStateThreadSafe, so that method can queue itself onto the
        /// form's thread.
        /// </summary>
        private delegate void CheckboxStateDelegate(LVCheckBox checkbox, RaltaLia.LVFaultManager.Server.State state);
        /// <summary>
        /// Can be called from any thread. Off the form's thread, it queues itself with BeginInvoke
        /// and returns at once, so the tick appears later. On the form's thread, Removed clears the
        /// box, Inserted ticks it, and any other state, such as Leave, leaves it unchanged.
        /// </summary>
        private void CheckboxStateThreadSafe(LVCheckBox checkbox, RaltaLia.LVFaultManager.Server.State state)
        {
            if (checkbox.InvokeRequired)
            {
                this.BeginInvoke(new CheckboxStateDelegate(this.CheckboxStateThreadSafe), new object[] { checkbox, state });
            }
            else
            {
                switch (state)
                {
                    case RaltaLia.LVFaultManager.Server.State.Removed:
                        checkbox.Checked = false;
                        break;
                    case RaltaLia.LVFaultManager.Server.State.Inserted:
                        checkbox.Checked = true;
                        break;
                }
            }
        }
        #endregion Control Events
    }
}
