using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Threading;

namespace RaltaLia.LVFaultManager.Server
{
    /// <summary>Languages of the fault texts (the second names are those of the older contract).</summary>
    public enum Lang { EN, ES, FR, ID, English_Canada = EN, Spanish_International = ES, French_Canada = FR, Indonesian = ID }

    /// <summary>State of a fault on a station.</summary>
    public enum State { Absent, Active, InActive, Inserted, Leave, Removed }

    /// <summary>Version of the contract between the stations and the fault manager.</summary>
    [Serializable]
    public class ContractVersion
    {
        public int Major { get; set; }
        public int Minor { get; set; }
    }

    [Serializable]
    public class Fault
    {
        /// <summary>"Group;Control" names of the fault on its station.</summary>
        public string Id { get; set; }
        public State State { get; set; }
        public Dictionary<Lang, string> Description { get; set; }
    }

    [Serializable]
    public class FaultGroup
    {
        public Dictionary<Lang, string> GroupName { get; set; }
        public Fault[] Faults { get; set; }
    }

    /// <summary>The faults a station offers, by group.</summary>
    [Serializable]
    public class FaultList
    {
        public FaultGroup[] FaultGroups { get; set; }
    }

    /// <summary>The states the fault manager sets, by fault id.</summary>
    [Serializable]
    public class FaultStates
    {
        public KeyValuePair<string, State>[] States { get; set; }
    }

    /// <summary>The fault manager server (another program), published as "LVFaultManager.rem".</summary>
    public interface ILVFaultManager
    {
        /// <summary>Registers a station (again); false if the contract version is not served.</summary>
        bool Register(ContractVersion version, LVFaultManagerCallback callback);

        /// <summary>The faults the station offers.</summary>
        void SetFaults(LVFaultManagerCallback callback, FaultList faults);
    }

    /// <summary>Called by the fault manager with the fault states it sets.</summary>
    public class LVFaultManagerCallback : MarshalByRefObject
    {
        public delegate void ReceivedFaults(object sender, LVFaultEventArgs e);

        public event ReceivedFaults ReceivedFaultStates;

        public void SetFaultStates(FaultStates faults)
        {
            ReceivedFaultStates?.Invoke(this, new LVFaultEventArgs { Faults = faults });
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public class LVFaultEventArgs : EventArgs
        {
            public FaultStates Faults { get; set; }
        }
    }

    /// <summary>
    /// A station's link to the fault manager at ServerAddress:PortNumber: registers every 2 s while
    /// enabled, from the moment the station listens for its connection changes (so the station
    /// hears the first connection and sends its faults then); sends the station's faults and
    /// receives their states.
    /// </summary>
    public class LVFaultManagerClient : IDisposable
    {
        private readonly bool mEnabled;
        private readonly ContractVersion mVersion;
        private string mServerAddress;
        private int mPortNumber;
        private FaultList mFaults;
        private ILVFaultManager mServer;
        private Timer mTimer;

        public LVFaultManagerClient(string serverAddress, int portNumber, bool enabled, ContractVersion version)
        {
            mServerAddress = serverAddress;
            mPortNumber = portNumber;
            mEnabled = enabled;
            mVersion = version;
            if (enabled)
                LVModule.RegisterCallbackChannel();
        }

        public LVFaultManagerCallback Callback { get; } = new LVFaultManagerCallback();

        public bool ConnectedFaultMan { get; private set; }

        private EventHandler mConnectionStateChanged;

        public event EventHandler ConnectionStateChanged
        {
            add
            {
                mConnectionStateChanged += value;
                if (mEnabled && mTimer == null) mTimer = new Timer(state => Register(), null, 0, 2000);
            }
            remove { mConnectionStateChanged -= value; }
        }

        public string ServerAddress
        {
            set { mServerAddress = value; Reconnect(); }
        }

        public int PortNumber
        {
            set { mPortNumber = value; Reconnect(); }
        }

        /// <summary>The station's faults, sent now if connected, else on connection.</summary>
        public FaultList Faults
        {
            set
            {
                mFaults = value;
                lock (this)
                    if (ConnectedFaultMan)
                        try { mServer.SetFaults(Callback, value); }
                        catch (Exception) { SetConnected(false); }
            }
        }

        private void Reconnect()
        {
            lock (this)
            {
                mServer = null;
                SetConnected(false);
            }
        }

        private void Register()
        {
            lock (this)
            {
                try
                {
                    if (mServer == null)
                        mServer = (ILVFaultManager)RemotingServices.Connect(typeof(ILVFaultManager), "tcp://" + mServerAddress + ":" + mPortNumber + "/LVFaultManager.rem");
                    bool connected = mServer.Register(mVersion, Callback);
                    if (connected && !ConnectedFaultMan && mFaults != null)
                        mServer.SetFaults(Callback, mFaults);
                    SetConnected(connected);
                }
                catch (Exception)
                {
                    SetConnected(false);
                }
            }
        }

        private void SetConnected(bool connected)
        {
            if (connected == ConnectedFaultMan) return;
            ConnectedFaultMan = connected;
            mConnectionStateChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            mTimer?.Dispose();
        }
    }
}
