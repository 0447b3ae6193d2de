/*
 * Shared RTM-side startup logic for the radar modules. CheckPreconditions reads each required card
 * from the controller and records what it finds in cardsRequiredFound. It uses equivalentCards to
 * stand in for an alternative card, and it throws when cards are missing or when an equivalent
 * card makes one unnecessary. ValidateRtmType checks that the connected RTM matches the controller
 * type, retrying on connection errors. Choosing offline mode switches msIp to the loopback
 * address, and Stop then skips the base shutdown. AskForFirmwareUpdate gates updates behind the
 * admin password, which is read through RadarApp's admin XML settings.
 */
using System;
using System.Collections.Generic;
using RaltaLia.RadarCommon.Resources.Translation;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;

using System.Collections;

using RaltaLia.Windows.Forms;

using System.Windows.Forms;
using RaltaLia.Localization;
using System.Reflection;
using RaltaLia.Util;

namespace RaltaLia.RadarCommon
{
    /// <summary>
    ///  LVRtsFunctionality contains LVRts Acq library initialization tasks
    /// </summary>
    public abstract class RtsFunctionality : LVRtmFunctionality
    {

        protected Cp210xWrapper.Cp210xController usbControllerCP210X;

        /// <summary>
        /// Holds Cards values that CheckPreconditions reads one by one from the controller.
        /// </summary>
        protected ArrayList cardsRequired = new ArrayList();

        /// <summary>
        /// Entries are only ever appended here, never cleared. Each entry is the card itself or,
        /// for an equivalent match, the first entry of its equivalentCards list.
        /// </summary>
        protected ArrayList cardsRequiredFound = new ArrayList();

        protected ArrayList model9431Available = new ArrayList();

        /// <summary>
        /// Maps a card to its alternatives. Only the first alternative in each list is ever used,
        /// and CheckPreconditions needs an entry whenever the controller reports result 2 or 3.
        /// </summary>
        protected Dictionary<Cards, List<Cards>> equivalentCards = new Dictionary<Cards, List<Cards>>();
        
        protected string moduleNotSupportedError = Strings.ModuleNotSupportedDefaultError;

        protected RtsFunctionality() : base()
        {
            
        }

        public override void Stop()
        {
            // ValidateRtmType sets msIp to the loopback address when the user picks offline mode,
            // so in that case there is no RTM connection for the base class to stop.
            if (msIp != "127.0.0.1")
                base.Stop();
        }

        protected override FirwareUpdateResult AskForFirmwareUpdate()
        {
            // This is the number of password prompts in one round. A wrong password reopens the
            // prompt, and cancelling ends the round early.
            int attempts = 3;

            LVFirmwareConfirmForm passwordForm = new LVFirmwareConfirmForm();
            LVFirmwareFailureForm failureForm = new LVFirmwareFailureForm();
            FirmwareFailureResult failureResult;

            DialogResult result = MessageBox.Show
                (
                    LVLanguage.GetText("LKEY_226", Assembly.GetExecutingAssembly()),
                    LVLanguage.GetText("LKEY_225", Assembly.GetExecutingAssembly()),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning
                );
            
            // The loop exits only by returning Update, Close or Retry. Any other failure-form
            // outcome sets result to Yes, so the next pass goes back to the password path.
            while (true)
            {
                if (result == DialogResult.Yes)
                {
                    // The password prompt is offered only when the admin settings file exists.
                    // Otherwise the user gets a warning and then the failure form.
                    if (((RadarApp)RadarApp.GetApp()).GetXMLAdminSettings().FileExists())
                    {
                        for (int i = 0; i < attempts; i++)
                        {
                            if (passwordForm.ShowDialog() == DialogResult.OK)
                            {
                                // A correct password returns Update at once and skips any
                                // remaining attempts.
                                if (ValidatePassword(passwordForm.PasswordBoxText)) { return FirwareUpdateResult.Update; }
                            }
                            else 
                            { 
                                break; 
                            }
                        }

                        failureResult = failureForm.ShowForm();

                        if (failureResult == FirmwareFailureResult.Close) { return FirwareUpdateResult.Close; }
                        else if (failureResult == FirmwareFailureResult.Retry) { return FirwareUpdateResult.Retry; }

                        // This resets result for the next pass. After three wrong passwords, the
                        // failure form is shown and then a fresh round of three prompts begins.
                        result = DialogResult.Yes;
                    }
                    else
                    {
                        MessageBox.Show
                            (
                            LVLanguage.GetText("LKEY_228", Assembly.GetExecutingAssembly()),
                            LVLanguage.GetText("LKEY_227", Assembly.GetExecutingAssembly()),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning
                            );

                        failureResult = failureForm.ShowForm();

                        if (failureResult == FirmwareFailureResult.Close) { return FirwareUpdateResult.Close; }
                        else if (failureResult == FirmwareFailureResult.Retry) { return FirwareUpdateResult.Retry; }

                        result = DialogResult.Yes;
                    }
                }
                else
                {
                    // This branch runs when the user answered No at the first question.
                    failureResult = failureForm.ShowForm();

                    if (failureResult == FirmwareFailureResult.Close) { return FirwareUpdateResult.Close; }
                    else if (failureResult == FirmwareFailureResult.Retry) { return FirwareUpdateResult.Retry; }

                    result = DialogResult.Yes;
                }
            }
        }

        protected bool ValidatePassword(String password)
        {
            // The typed password is encrypted the same way as the stored value, and the two
            // encrypted strings are compared. Equality means the password is correct.
            string encryptedSavedPW = ((RadarApp)RadarApp.GetApp()).GetXMLAdminSettings().GetSetting("Password");
            string encryptedUserPW = LVXmlFileSettings.EncryptValue(password);
            return (encryptedUserPW.CompareTo(encryptedSavedPW) == 0);

        }

        /// <summary>
        /// The cast throws if the app's admin settings object is not an
        /// LVRtmAdmin.XmlAdminSettings.
        /// </summary>
        protected LVRtmAdmin.XmlAdminSettings GetXmlAdminSettings()
        {
            return (LVRtmAdmin.XmlAdminSettings)RadarApp.GetApp().GetXMLAdminSettings();
        }

        /// <summary>
        /// Controller read results are interpreted as follows. 0 means the card is missing, and its
        /// slot is collected. 1 means it is present, and it is recorded as found. 2 means an
        /// equivalent card is present, and that card is recorded. 3 makes an equivalent card
        /// unneeded and throws at once. Any other value is ignored.
        /// </summary>
        protected override void CheckPreconditions()
        {
            UInt32 result;
            ArrayList failures = new ArrayList();
            ArrayList equivalentRtmFailures = new ArrayList();
            for (int i = 0; i < cardsRequired.Count; i++)
            {
                string slotName = cardsRequired[i].ToString();
                // The last four characters of the card's name are parsed as the slot number; a
                // name ending in 1234 gives 1234. Converting that number back to Cards only works
                // when each member's value equals these trailing digits.
                int slotNumber = Convert.ToInt32(slotName.Substring(slotName.Length - 4));
                result = (UInt32)((IIo)Controller).Read((Cards)cardsRequired[i]);
                if (result == 0)
                {
                    failures.Add(slotNumber);
                }
                else if (result == 1)
                {
                    cardsRequiredFound.Add((Cards)slotNumber);
                }
                else if (result == 2)
                {
                    // The lookup throws KeyNotFoundException if the card has no entry in
                    // equivalentCards.
                    cardsRequiredFound.Add(equivalentCards[(Cards)slotNumber][0]);
                }
                else if (result == 3)
                {
                    equivalentRtmFailures.Add(slotNumber);

                    string equivalentSlotName = equivalentCards[(Cards)slotNumber][0].ToString();
                    int equivalentSlotNumber = Convert.ToInt32(equivalentSlotName.Substring(equivalentSlotName.Length - 4));
                    equivalentRtmFailures.Add(equivalentSlotNumber);

                    // Both slot numbers, the card's and its first equivalent's, go into the
                    // exception. Cards later in the list are not read.
                    throw new LVRtmFunctionalityException(LVRtmFunctionalityException.Error.RtmNotNeeded, equivalentRtmFailures.ToArray(typeof(int)));

                }
            }

            if (failures.Count > 0)
            {
                // This throw comes only after every card has been read, so the exception lists all
                // missing slots together.
                throw new LVRtmFunctionalityException(LVRtmFunctionalityException.Error.RtmNotPresent, failures.ToArray(typeof(int)));
            }
        }


        /// <summary>
        /// Return true if 9431-30.
        /// The default rtm model specified in XML setting should not contains
        /// any extension (ex: 9431-30.E)
        /// </summary>
        public bool isRtm9431_30()
        {
            return GetXmlAdminSettings().GetDefaultRtmModel() == "9431-30";
        }

        protected void ValidateRtmType(Type ctrlType)
        {
            // validationResult starts as Valid, so if the user chooses offline mode before any
            // validation succeeds, no invalid-RTM message is shown.
            ValidationResult validationResult = ValidationResult.Valid;

            ErrorAction error = ErrorAction.Nothing;

            bool retry = true;
            while (retry == true)
            {
                try
                {
                    if (ctrlType == typeof(LV9431_10Controller))
                    {
                        // Each supported controller type is validated with its own fixed processor
                        // name and numeric identifiers. Any other type counts as Invalid.
                        validationResult = Controller.ValidateRTM(msIp, "SMC6XX-1", 0x1A39, (FpgaModel)0x25300E);
                    }
                    else if (ctrlType == typeof(LV9431_20Controller))
                    {
                        validationResult = Controller.ValidateRTM(msIp, "OMAP-L138", 0, (FpgaModel)0x6516);
                    }
                    else
                    {
                        validationResult = ValidationResult.Invalid;
                    }

                    retry = false;
                }
                catch (LVRtmException e)
                {
                    // ProcessConnectionError decides what happens next. Exit closes the
                    // application, OfflineMode stops retrying and switches to the loopback
                    // address, and any other action leaves retry set, so validation runs again.
                    error = ProcessConnectionError(new LVRtmExcpetionEventArgs(e.Code));
                    if (error == ErrorAction.Exit)
                    {
                        CloseApplication();
                    }
                    if (error == ErrorAction.OfflineMode)
                    {
                        retry = false;
                        this.msIp = "127.0.0.1";

                    }

                }
            }

            // An invalid RTM shows a message and closes the application.
            if (validationResult == ValidationResult.Invalid)
            {
                MessageBox.Show(
                    LVLanguage.GetText("LKEY_248", Assembly.GetExecutingAssembly()),
                    LVLanguage.GetText("LKEY_247", Assembly.GetExecutingAssembly()));
                CloseApplication();
            }
        }
        /// <summary>
        /// Callers get the live list, not a copy.
        /// </summary>
        public ArrayList CardsRequiredFound
        {
            get
            {
                return cardsRequiredFound;
            }
        }
    }
}
