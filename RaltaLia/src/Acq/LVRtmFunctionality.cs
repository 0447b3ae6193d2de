using System;
using System.Windows.Forms;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVRtmAdmin;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Acq
{
    /// <summary>What to do after a failure of the RTM connection.</summary>
    public enum ErrorAction { Nothing, Exit, OfflineMode }

    /// <summary>
    /// The cards the module needs do not fit the RTM: missing ones (RtmNotPresent) or ones whose
    /// equivalent is there instead (RtmNotNeeded); Slots holds their slot numbers.
    /// </summary>
    public class LVRtmFunctionalityException : Exception
    {
        public enum Error { RtmNotNeeded, RtmNotPresent }

        public LVRtmFunctionalityException(Error error, Array slots)
            : base(error + ": " + string.Join(", ", (int[])slots))
        {
            ErrorCode = error;
            Slots = (int[])slots;
        }

        public Error ErrorCode { get; }
        public int[] Slots { get; }
    }

    /// <summary>
    /// Module side of the RTM: creates the RTM controller through the acquisition factory, connects
    /// it (or runs stand-alone, marked by the address 127.0.0.1), checks the cards and reports the
    /// connection state; a lost connection is handed to the user (retry, offline, exit).
    /// </summary>
    public abstract class LVRtmFunctionality
    {
        /// <summary>Address standing for "no RTM": stand-alone or offline mode.</summary>
        private const string OfflineIp = "127.0.0.1";
        /// <summary>RTM address of the start flags (32-bit words, offset GetFunctionalityStartFlagOffset).</summary>
        private const uint StartFlagsAddress = 0x80000000;
        private const int AcqPort = 8096;

        public delegate Form RequestMainFormHandler();

        /// <summary>Asked for the main window, the owner of the connection dialogs.</summary>
        public event RequestMainFormHandler RequestMainForm;
        public event EventHandler ConnectionStateChanged;

        protected string msIp, model, msBitPath, msOutPath, msDllPath, msFirmwarePath;
        protected LV9431_10Controller mController;
        protected LVRtmParameterInfoProvider mInfoProvider;
        private ConnectionState mConnectionState = ConnectionState.NotConnected;

        protected LVRtmFunctionality() { }

        public LV9431_10Controller Controller { get { return mController; } }

        public string IP { get { return msIp; } }

        public ConnectionState ConnectionState
        {
            get { return mConnectionState; }
            protected set
            {
                mConnectionState = value;
                ConnectionStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Has the RTM send its frames and, unless the controller raises its own, takes its connection errors.</summary>
        public virtual void Start()
        {
            Controller.OpenAcqPort(AcqPort);
            if (!Controller.EventDrivenException)
                RegisterAsErrorHandler();
        }

        /// <summary>Clears the functionality's start flag in the RTM.</summary>
        public virtual void Stop()
        {
            if (Controller != null && Controller.IsConnected)
                Controller.WriteMemory(StartFlagsAddress + 4 * (uint)GetFunctionalityStartFlagOffset(), 0);
        }

        /// <summary>Sets up the parameter info provider and the required cards; called once connected (or stand-alone).</summary>
        protected virtual void Initialize() { }

        /// <summary>Throws LVRtmFunctionalityException when the RTM lacks a card the module needs.</summary>
        protected virtual void CheckPreconditions() { }

        protected virtual FirwareUpdateResult AskForFirmwareUpdate()
        {
            return FirwareUpdateResult.Close;
        }

        /// <summary>Offset, in 32-bit words, of the functionality's start flag.</summary>
        public virtual int GetFunctionalityStartFlagOffset()
        {
            return 0;
        }

        /// <summary>Name shown on the RTM display.</summary>
        public virtual string GetFunctionalityModuleName()
        {
            return GetType().Name;
        }

        public void WriteFunctionalityModuleNameToRtmLCD()
        {
            if (Controller != null && Controller.IsConnected)
                Controller.WriteLcd(GetFunctionalityModuleName());
        }

        /// <summary>
        /// Gets the RTM controller from the factory: the LV9431-10 one for that model of the admin
        /// settings, the LV9431-20 one otherwise. Nothing is connected yet.
        /// </summary>
        protected void CreateController(IFactory acqFactory, bool standAlone)
        {
            XmlAdminSettings admin = (LVApp.GetApp(typeof(LVModularApp)) as LVModularApp)?.GetXMLAdminSettings() as XmlAdminSettings;
            Type type = admin?.GetDefaultRtmModel() == "9431-10" ? typeof(LV9431_10Controller) : typeof(LV9431_20Controller);
            mController = (LV9431_10Controller)acqFactory.CreateInstance(type, null);
        }

        /// <summary>
        /// Connects to the RTM at msIp (the user may retry, go offline or exit on failure), then
        /// initializes, checks the cards, sets the start flag and writes the module name. Offline,
        /// only initializes.
        /// </summary>
        protected void ConnectToRtm()
        {
            while (msIp != OfflineIp && !Controller.IsConnected)
            {
                try { Controller.Connect(msIp); }
                catch (LVRtmException e) { HandleConnectionError(e); }
            }
            Initialize();
            if (msIp == OfflineIp)
            {
                ConnectionState = ConnectionState.NoCardConnected;
                return;
            }
            try
            {
                CheckPreconditions();
            }
            catch (LVRtmFunctionalityException e)
            {
                MessageBox.Show(e.Message, "RTM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ConnectionState = e.ErrorCode == LVRtmFunctionalityException.Error.RtmNotNeeded ? ConnectionState.NoCardRequired : ConnectionState.NoCardConnected;
                return;
            }
            Controller.WriteMemory(StartFlagsAddress + 4 * (uint)GetFunctionalityStartFlagOffset(), 1);
            WriteFunctionalityModuleNameToRtmLCD();
            ConnectionState = ConnectionState.SuccessfullyConnected;
        }

        private void HandleConnectionError(LVRtmException e)
        {
            ErrorAction action = ProcessConnectionError(new LVRtmExcpetionEventArgs(e.Code));
            if (action == ErrorAction.Exit)
                CloseApplication();
            else if (action == ErrorAction.OfflineMode)
                msIp = OfflineIp;
        }

        /// <summary>Takes the controller's connection errors (once).</summary>
        protected void RegisterAsErrorHandler()
        {
            Controller.ConnectionError -= OnConnectionError;
            Controller.ConnectionError += OnConnectionError;
        }

        /// <summary>Asks the user what to do about an RTM error: retry (Nothing), work offline or exit.</summary>
        protected ErrorAction ProcessConnectionError(LVRtmExcpetionEventArgs e)
        {
            string text = "RTM " + msIp + ": error " + e.Code + (e.Code == LVRtmException.CONNECTION_FAILED ? " (connection failed)" : "");
            switch (MessageBox.Show(RequestMainForm?.Invoke(), text, "RTM", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error))
            {
                case DialogResult.Abort: return ErrorAction.Exit;
                case DialogResult.Ignore: return ErrorAction.OfflineMode;
                default: return ErrorAction.Nothing;
            }
        }

        /// <summary>Ends the application (CloseAppRequest, caught by the start code).</summary>
        protected void CloseApplication()
        {
            throw new CloseAppRequest();
        }

        /// <summary>The connection dropped (controller thread): the user decides on the UI thread; exit closes the main window.</summary>
        private void OnConnectionError(object sender, LVRtmExcpetionEventArgs e)
        {
            ConnectionState = ConnectionState.Disconnected;
            Form form = RequestMainForm?.Invoke();
            if (form == null || !form.IsHandleCreated) return;
            form.BeginInvoke(new MethodInvoker(() =>
            {
                try
                {
                    Controller.Disconnect();
                    while (!Controller.IsConnected)
                    {
                        try { Controller.Connect(msIp); }
                        catch (LVRtmException ex) { HandleConnectionError(ex); }
                        if (msIp == OfflineIp)
                        {
                            ConnectionState = ConnectionState.NoCardConnected;
                            return;
                        }
                    }
                    Start();
                    ConnectionState = ConnectionState.SuccessfullyConnected;
                }
                catch (CloseAppRequest)
                {
                    form.Close();
                }
            }));
        }
    }
}
