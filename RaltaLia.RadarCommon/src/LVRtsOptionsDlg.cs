/*
 * Options dialog for choosing the interface language and the address, port and on/off state of a
 * remote fault controller client. The constructor reads the stored language, builds the controls,
 * copies address, port and activation flag from the RadarApp settings into them, then fills the
 * language list. OK and Apply both run ApplyOptions, which stores a changed culture name and then
 * calls ApplyFaultmanagerSettings. That method saves port and address both to the in-memory
 * settings and to the XML settings file, and passes them to the running fault client.
 * mCurrentLanguage records the last applied culture, so Cancel and the Closing handler can undo an
 * unapplied choice, and the Closing handler cancels the close and hides the form so one instance
 * keeps its state between showings.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.Diagnostics;
using RaltaLia.Localization;
using RaltaLia.Util;
using RaltaLia.Windows.Forms;

#endregion

namespace RaltaLia.RadarCommon
{
    /// <summary>
    /// Summary description for LVRtsOptionsDlg.
    /// </summary>
    public class LVRtsOptionsDlg : LVForm, ITranslatableContainer
    {
        #region Attributes

        protected LVGroupBox languagesGroupBox;
        /// <summary>
        /// Culture name last applied. It starts as "en" and is overwritten by the stored language
        /// in the constructor. ApplyOptions, OnCancelClick and OnClosing compare the combo box
        /// selection against it.
        /// </summary>
        protected string mCurrentLanguage = "en";
        /// <summary>
        /// Carries the translation IDs given to the OK, Cancel and Apply buttons and the form in
        /// InitializeComponent. It is created with the components container, and the constructor
        /// registers it for this instance.
        /// </summary>
        protected LVLanguagePropertyProvider mLanguageProvider;
        protected LVButton cancelButton;
        protected LVButton applyButton;
        protected LVButton okButton;
        protected LVLanguageComboBox languagesComboBox;
        protected LVGroupBox faultManagerGroupBox;
        protected LVLabel communicationPortLabel;
        protected NumericUpDown portNumberNumericUpDown;
        private LVTextBox warningTextBox;
        private LVLabel ipAddressLabel;
        protected LVCheckBox activateCheckBox;
        protected LVTextBox ipAddressTextBox;
        private LVLabel languageLabel;
        /// <summary>
        /// Container passed to mLanguageProvider's constructor; Dispose disposes it together with
        /// the form.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters: the language field is set first, then the controls are created, then
        /// stored values are copied into them, and the language list is built last.
        /// </summary>
        public LVRtsOptionsDlg()
        {
            // Keeps the "en" default when no language is stored. This must run before
            // GenerateLanguagesComboBoxOptions, which preselects mCurrentLanguage.
            if (XMLLVRtsSettings.GetLanguage() != null)
                mCurrentLanguage = XMLLVRtsSettings.GetLanguage();
            // Every control field is null until this call, so nothing above it may touch a
            // control.
            InitializeComponent();

            // Replaces the fixed help path set in InitializeComponent with one built at run time.
            HelpNamespace = GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
            mHelpProvider.HelpNamespace = GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";

            // Registers this dialog's provider in the shared table, keyed by this instance.
            // Hashtable.Add throws on a duplicate key, so this must run only once per instance.
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);

            // Without an application object the designer defaults remain: empty address, port
            // 8002, unchecked.
            if (RadarApp.GetApp() != null)
            {
                // Settings 5, 6 and 7 hold address, port and activation. An unparsable stored
                // address ends up as an empty box.
                IPAddressText = (string)RadarApp.GetApp().Settings[(int)LVRtsSettings.Setting.FaultManagerAddress].Value;

                // A null stored port keeps the designer value 8002. Otherwise the value must unbox
                // as an int, and a value outside 1024–65535 makes the NumericUpDown setter throw
                // ArgumentOutOfRangeException.
                if (RadarApp.GetApp().Settings[(int)LVRtsSettings.Setting.PortNumber].Value != null)
                    PortNumberText = (int)RadarApp.GetApp().Settings[(int)LVRtsSettings.Setting.PortNumber].Value;

                // A null stored flag leaves the box unchecked; otherwise the value must unbox as a
                // bool.
                if (RadarApp.GetApp().Settings[(int)LVRtsSettings.Setting.EnableFaultManager].Value != null)
                    activateCheckBox.Checked = (bool)RadarApp.GetApp().Settings[(int)LVRtsSettings.Setting.EnableFaultManager].Value;
            }

            // Runs last so the combo box can preselect the language read at the top of the
            // constructor.
            GenerateLanguagesComboBoxOptions();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Text of the address box, validated with IPAddress.Parse. The getter is the validation
        /// point used when applying, and the setter is used to load or restore stored values.
        /// </summary>
        public string IPAddressText
        {
            get
            {
                try
                {
                    // Writes the parsed form back into the box, so what is saved is canonical,
                    // e.g. "::0:1" becomes "::1". An empty box is returned as is and means no
                    // address.
                    if (this.ipAddressTextBox.Text != "")
                        this.ipAddressTextBox.Text = IPAddress.Parse(ipAddressTextBox.Text).ToString();
                    return this.ipAddressTextBox.Text;
                }
                catch (FormatException exception)
                {
                    // The FormatException reaches the caller; ApplyFaultmanagerSettings relies on
                    // it to reject the input.
                    throw exception;
                }
            }
            set
            {
                try
                {
                    // Unlike the getter, the setter never throws on bad text. It traces the error
                    // and clears the box.
                    if (value != "")
                        IPAddress.Parse(value);
                    this.ipAddressTextBox.Text = value;
                }
                catch (FormatException exception)
                {
                    // The bad text is only traced; nothing is shown to the user here.
                    Trace.WriteLine(exception.ToString());
                    this.ipAddressTextBox.Text = "";
                }
            }
        }

        /// <summary>
        /// The port box value as an int.
        /// </summary>
        public int PortNumberText
        {
            // The control allows whole numbers 1024–65535 only, so the decimal-to-int cast loses
            // nothing.
            get { return (int)this.portNumberNumericUpDown.Value; }
            // Assigning a value below 1024 or above 65535 throws ArgumentOutOfRangeException from
            // the NumericUpDown.
            set { this.portNumberNumericUpDown.Value = value; }
        }

        #endregion

        /// <summary>
        /// Passes the application's startup folder and mCurrentLanguage to the combo box's
        /// GenerateLanguage.
        /// </summary>
        public void GenerateLanguagesComboBoxOptions()
        {
            string basePath = System.Windows.Forms.Application.StartupPath;

            try
            {
                // A failure is only traced, and the dialog still opens, possibly with an empty
                // language list.
                this.languagesComboBox.GenerateLanguage(basePath, this.mCurrentLanguage);
            }

            catch
            {
                Trace.WriteLine("PROBLEME !!! : Probleme avec les cultures... Chercher le Tag \"!CULTURE_ID\" dans LVRtsOptionsDlg");
            }
        }

        //////////////////////////////////////////////////////////////////////////
        // GetRessMgr
        //		Recuperer les ressources
        //
        // ENTREE:
        // SORTIE:
        //////////////////////////////////////////////////////////////////////////
        public virtual System.Resources.ResourceManager GetRessMgr()
        {
            // GetExecutingAssembly returns the assembly that holds this method, not that of a
            // subclass. A subclass in another assembly has to override this to get its own
            // resources.
            return RaltaLia.Localization.LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
        }

        #region Dispose

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Copies the current translated strings into the group boxes, labels, check box, warning
        /// box and window title. The three buttons are not set here; they carry translation IDs
        /// through mLanguageProvider instead.
        /// </summary>
        public override void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            LVThreadSafe.SetText(languagesGroupBox, Resources.Translation.Strings.LKEY_104);
            LVThreadSafe.SetText(this, Resources.Translation.Strings.LKEY_184);
            LVThreadSafe.SetText(this.languageLabel, Resources.Translation.Strings.LKEY_104);
            LVThreadSafe.SetText(this.faultManagerGroupBox, Resources.Translation.Strings.LKEY_342);
            LVThreadSafe.SetText(this.activateCheckBox, Resources.Translation.Strings.ActivateLabel);
            LVThreadSafe.SetText(this.ipAddressLabel, Resources.Translation.Strings.IpAddressLabel);
            LVThreadSafe.SetText(this.communicationPortLabel, Resources.Translation.Strings.LKEY_990);
            LVThreadSafe.SetText(this.warningTextBox, Resources.Translation.Strings.LKEY_992);
            // The texts above are set first, then the base translation runs.
            base.OnTranslate(paramSender, paramEvent);
        }

        #region Designer generated code

        //////////////////////////////////////////////////////////////////////////
        // InitializeComponent
        //		Cette fonction permet d'afficher ce qui est insérer dans
        //		le concepteur
        //
        // ENTREE:
        // SORTIE:
        //////////////////////////////////////////////////////////////////////////
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.languagesGroupBox = new LVGroupBox();
            this.languageLabel = new LVLabel();
            this.languagesComboBox = new LVLanguageComboBox();
            this.okButton = new LVButton();
            this.mLanguageProvider = new LVLanguagePropertyProvider(this.components);
            this.cancelButton = new LVButton();
            this.applyButton = new LVButton();
            this.faultManagerGroupBox = new LVGroupBox();
            this.ipAddressTextBox = new LVTextBox();
            this.ipAddressLabel = new LVLabel();
            this.activateCheckBox = new LVCheckBox();
            this.warningTextBox = new LVTextBox();
            this.portNumberNumericUpDown = new NumericUpDown();
            this.communicationPortLabel = new LVLabel();
            this.languagesGroupBox.SuspendLayout();
            this.faultManagerGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.portNumberNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = "C:\\Program Files (x86)\\Zallevia Didactic\\Helps\\LVRTS0.chm";
            // 
            // languagesGroupBox
            // 
            this.languagesGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.languagesGroupBox.Controls.Add(this.languageLabel);
            this.languagesGroupBox.Controls.Add(this.languagesComboBox);
            this.languagesGroupBox.Location = new System.Drawing.Point(12, 16);
            this.languagesGroupBox.Name = "languagesGroupBox";
            this.languagesGroupBox.Size = new System.Drawing.Size(304, 54);
            this.languagesGroupBox.TabIndex = 2;
            this.languagesGroupBox.TabStop = false;
            this.languagesGroupBox.Text = "Language";
            // 
            // languageLabel
            // 
            this.languageLabel.AutoSize = true;
            this.languageLabel.Location = new System.Drawing.Point(19, 22);
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.Size = new System.Drawing.Size(55, 13);
            this.languageLabel.TabIndex = 1;
            this.languageLabel.Text = "Language";
            // 
            // languagesComboBox
            // 
            this.languagesComboBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.languagesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languagesComboBox.Location = new System.Drawing.Point(101, 19);
            this.languagesComboBox.Name = "languagesComboBox";
            this.languagesComboBox.Size = new System.Drawing.Size(189, 21);
            this.languagesComboBox.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(79, 242);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.mLanguageProvider.SetTranslationID(this.okButton, "LKEY_105");
            this.okButton.Click += new System.EventHandler(this.OnOkclick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(160, 242);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.mLanguageProvider.SetTranslationID(this.cancelButton, "LKEY_52");
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // applyButton
            // 
            this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyButton.Location = new System.Drawing.Point(241, 242);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 23);
            this.applyButton.TabIndex = 4;
            this.applyButton.Text = "Apply";
            this.mLanguageProvider.SetTranslationID(this.applyButton, "LKEY_51");
            this.applyButton.Click += new System.EventHandler(this.OnApplyclick);
            // 
            // faultManagerGroupBox
            // 
            this.faultManagerGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.faultManagerGroupBox.Controls.Add(this.ipAddressTextBox);
            this.faultManagerGroupBox.Controls.Add(this.ipAddressLabel);
            this.faultManagerGroupBox.Controls.Add(this.activateCheckBox);
            this.faultManagerGroupBox.Controls.Add(this.warningTextBox);
            this.faultManagerGroupBox.Controls.Add(this.portNumberNumericUpDown);
            this.faultManagerGroupBox.Controls.Add(this.communicationPortLabel);
            this.faultManagerGroupBox.Location = new System.Drawing.Point(12, 76);
            this.faultManagerGroupBox.Name = "faultManagerGroupBox";
            this.faultManagerGroupBox.Size = new System.Drawing.Size(304, 157);
            this.faultManagerGroupBox.TabIndex = 7;
            this.faultManagerGroupBox.TabStop = false;
            this.faultManagerGroupBox.Tag = "";
            this.faultManagerGroupBox.Text = "Remote Fault Controller";
            // 
            // ipAddressTextBox
            // 
            this.ipAddressTextBox.Location = new System.Drawing.Point(148, 40);
            this.ipAddressTextBox.Name = "ipAddressTextBox";
            this.ipAddressTextBox.Size = new System.Drawing.Size(142, 20);
            this.ipAddressTextBox.TabIndex = 12;
            // 
            // ipAddressLabel
            // 
            this.ipAddressLabel.AutoSize = true;
            this.ipAddressLabel.Location = new System.Drawing.Point(6, 43);
            this.ipAddressLabel.Name = "ipAddressLabel";
            this.ipAddressLabel.Size = new System.Drawing.Size(58, 13);
            this.ipAddressLabel.TabIndex = 11;
            this.ipAddressLabel.Text = "IP Address";
            // 
            // activateCheckBox
            // 
            this.activateCheckBox.AutoSize = true;
            this.activateCheckBox.Location = new System.Drawing.Point(9, 19);
            this.activateCheckBox.Name = "activateCheckBox";
            this.activateCheckBox.Size = new System.Drawing.Size(65, 17);
            this.activateCheckBox.TabIndex = 10;
            this.activateCheckBox.Text = "Activate";
            this.activateCheckBox.UseVisualStyleBackColor = true;
            // 
            // warningTextBox
            // 
            this.warningTextBox.Location = new System.Drawing.Point(9, 95);
            this.warningTextBox.Multiline = true;
            this.warningTextBox.Name = "warningTextBox";
            this.warningTextBox.ReadOnly = true;
            this.warningTextBox.Size = new System.Drawing.Size(281, 49);
            this.warningTextBox.TabIndex = 9;
            this.warningTextBox.Text = "Warning : Make sure that you use the same \r\nport number in the server application" +
                "";
            // 
            // portNumberNumericUpDown
            // 
            this.portNumberNumericUpDown.Location = new System.Drawing.Point(148, 66);
            this.portNumberNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.portNumberNumericUpDown.Minimum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.portNumberNumericUpDown.Name = "portNumberNumericUpDown";
            this.portNumberNumericUpDown.Size = new System.Drawing.Size(54, 20);
            this.portNumberNumericUpDown.TabIndex = 8;
            this.portNumberNumericUpDown.Value = new decimal(new int[] {
            8002,
            0,
            0,
            0});
            // 
            // communicationPortLabel
            // 
            this.communicationPortLabel.AutoSize = true;
            this.communicationPortLabel.Location = new System.Drawing.Point(6, 68);
            this.communicationPortLabel.Name = "communicationPortLabel";
            this.communicationPortLabel.Size = new System.Drawing.Size(101, 13);
            this.communicationPortLabel.TabIndex = 3;
            this.communicationPortLabel.Text = "Communication Port";
            // 
            // LVRtsOptionsDlg
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(328, 277);
            this.Controls.Add(this.faultManagerGroupBox);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.languagesGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpFileName = "LVRTS0.chm";
            this.mHelpProvider.SetHelpKeyword(this, "Html\\Tools Menu.htm");
            this.HelpKeyword = "Html\\Tools Menu.htm";
            this.HelpNamespace = "C:\\Program Files (x86)\\Zallevia Didactic\\Helps\\LVRTS0.chm";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVRtsOptionsDlg";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.mLanguageProvider.SetTranslationID(this, "LKEY_184");
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.languagesGroupBox.ResumeLayout(false);
            this.languagesGroupBox.PerformLayout();
            this.faultManagerGroupBox.ResumeLayout(false);
            this.faultManagerGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.portNumberNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #region Protected functions

        //////////////////////////////////////////////////////////////////////////
        // ApplyOptions
        //		Appliquer les options a partir des menus selectionnes
        //
        // ENTREE:
        // SORTIE:
        //////////////////////////////////////////////////////////////////////////
        protected virtual bool ApplyOptions()
        {
            Cursor.Current = Cursors.WaitCursor;

            // The combo box holds the choice until it is applied; nothing is stored until OK or
            // Apply.
            System.Globalization.CultureInfo currentCultureInfo = languagesComboBox.SelectedCultureInfo.CultureInfo;

            // The culture name is written to Settings[1] only when it differs from the current
            // one.
            if (this.mCurrentLanguage != currentCultureInfo.Name)
            {
                RadarApp radarApp = RadarApp.GetApp();
                // Only the in-memory setting is changed here; the language is not written to the
                // XML file by this method.
                radarApp.Settings[(int)LVRtsSettings.Setting.Language].Value = currentCultureInfo.Name;
                // Updating the field makes a later Cancel or close keep the new language instead
                // of reverting it.
                this.mCurrentLanguage = currentCultureInfo.Name;
            }

            // A language change is already stored even if the fault manager settings below are
            // rejected.
            return ApplyFaultmanagerSettings();
        }

        /// <summary>
        /// Saves the port first, then the address, then updates the live client, then the
        /// activation flag. It returns true on success. It returns false if the address text fails
        /// to parse, and by then the port has already been saved.
        /// </summary>
        private bool ApplyFaultmanagerSettings()
        {
            try
            {
                // The XML file must exist before any of the setters below write to it.
                if (!XMLLVRtsSettings.IsXMLCommonSettingsExist())
                    XMLLVRtsSettings.CreateXMLCommonSettings();

                RadarApp radarApp = RadarApp.GetApp();
                // The port is stored before the address is read, so an invalid address still
                // leaves the new port saved.
                int portNumber = this.PortNumberText;
                radarApp.Settings[(int)LVRtsSettings.Setting.PortNumber].Value = portNumber;
                // Each value is written twice: to the RadarApp settings used while running, and to
                // the XML settings file.
                XMLLVRtsSettings.SetFaultManagerPortNumber(portNumber);

                // May throw FormatException, which jumps to the catch below. On success the box is
                // rewritten to the parsed form, and the same string is saved.
                string ipAddress = this.IPAddressText;
                radarApp.Settings[(int)LVRtsSettings.Setting.FaultManagerAddress].Value = ipAddress;
                XMLLVRtsSettings.SetFaultManagerAddress(ipAddress);

                // The live client takes the new endpoint only while activation is checked.
                // Unchecking leaves its current address and port.
                if (activateCheckBox.Checked)
                {
                    RadarApp.GetApp().FaultClient.ServerAddress = ipAddress;
                    RadarApp.GetApp().FaultClient.PortNumber = portNumber;
                }

                // The warning appears only when the checkbox differs from the stored flag. The
                // flag is written after the user dismisses the message.
                if (XMLLVRtsSettings.GetEnableFaultManager() != activateCheckBox.Checked)
                {
                    // Modal, so the stored flag is not updated until the message is closed.
                    MessageBox.Show(Resources.Translation.Strings.ApplyFaultManagerSettingsWarning,
                                                    Resources.Translation.Strings.LKEY_108);
                    XMLLVRtsSettings.SetEnableFaultManager(activateCheckBox.Checked);
                }
                return true;
            }
            catch (FormatException exception)
            {
                // Shows the parser's message, with the fixed caption "LVRTS".
                MessageBox.Show(exception.Message, "LVRTS");
                // Puts the last saved address back and selects it for correction. Returning false
                // keeps the dialog open on OK.
                this.IPAddressText = XMLLVRtsSettings.GetFaultManagerAddress();
                this.ipAddressTextBox.Focus();
                this.ipAddressTextBox.SelectAll();
                return false;
            }
        }

        /// <summary>
        /// Hide does not raise Closing, so the revert in OnClosing does not run, and the applied
        /// values stay in the boxes.
        /// </summary>
        protected void OnOkclick(object sender, EventArgs e)
        {
            // The dialog is hidden only after every setting was applied.
            if (ApplyOptions())
                this.Hide();
        }

        /// <summary>
        /// Unlike OK, this leaves the dialog visible whether or not the settings were accepted.
        /// </summary>
        protected void OnApplyclick(object sender, EventArgs e)
        {
            // The result is ignored because any error has already been reported to the user.
            ApplyOptions();
        }

        //////////////////////////////////////////////////////////////////////////
        // OnCancelClick
        //		Remettre la langue et les parametres precedents, puis fermer
        //
        // ENTREE: sender object, e EventArgs
        // SORTIE:
        //////////////////////////////////////////////////////////////////////////
        protected virtual void OnCancelClick(object sender, EventArgs e)
        {
            // Remettre le culture precedente
            if (this.mCurrentLanguage != languagesComboBox.SelectedCultureInfo.CultureInfo.Name)
                languagesComboBox.SetLanguage(this.mCurrentLanguage);

            // Reverts the address and port boxes to the values last applied.
            this.IPAddressText = (string)RadarApp.GetApp().Settings[(int)LVRtsSettings.Setting.FaultManagerAddress].Value;
            // Same null guard as in the constructor, so a missing stored port leaves the box as it
            // is.
            if (RadarApp.GetApp().Settings[(int)LVRtsSettings.Setting.PortNumber].Value != null)
                this.PortNumberText = (int)RadarApp.GetApp().Settings[(int)LVRtsSettings.Setting.PortNumber].Value;

            // Close raises Closing, which cancels and hides, so the instance is reused.
            this.Close();
        }

        #endregion
        #region Local Event_Function  a surcharger dans la nouvelle fenetre

        //////////////////////////////////////////////////////////////////////////
        // OnClosing
        //		Lors de l'evenement de closing, remettre la langue et l'adresse
        //		precedentes et cacher la fenetre
        //
        // ENTREE: sender object, e CancelEventArgs
        // SORTIE:
        //////////////////////////////////////////////////////////////////////////
        protected virtual void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Remettre le culture precedente
            if (this.mCurrentLanguage != languagesComboBox.SelectedCultureInfo.CultureInfo.Name)
                languagesComboBox.SetLanguage(this.mCurrentLanguage);

            // Only the address box is reset here; the port box is reset in OnCancelClick. When
            // Cancel was pressed, the language and address resets run a second time with the same
            // values.
            this.IPAddressText = (string)RadarApp.GetApp().Settings[(int)LVRtsSettings.Setting.FaultManagerAddress].Value;
            // The close is cancelled so the dialog can be shown again with its state intact. The
            // Cancel button also ends here through Close.
            e.Cancel = true;
            // Hiding rather than closing keeps the form and its controls for the next time it is
            // shown.
            this.Hide();
        }


        #endregion
    }
}
