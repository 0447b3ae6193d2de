using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.AcqInterfaces;
using RaltaLia.Instruments;

namespace RaltaLia
{
	/// <summary>
	/// A module of the application: its settings, acquisition factory, functionality and forms, and the
	/// instruments it starts in their own processes and talks to over .NET Remoting.
	/// </summary>
	public abstract class LVModule : IDisposable
	{
		/// <summary>Acquisition server of the main program, as the instruments reach it.</summary>
		public const string AcqUri = "tcp://localhost:9000/LVRtsAcq.rem";
		private const string CallbackChannelName = "LVModule.Callback";

		protected KnownInstrumentTypeCollection mKnownInstruments = new KnownInstrumentTypeCollection();
		protected LVInstrumentEventSink mInstrumentEventSink;
		protected bool mRemotingInitializationInProgress;
		protected LVCommonSettings mSettings;
		protected IFactory mAcqFactory;
		/// <summary>The module's functionality (an LVRtmFunctionality subclass of the radar part), typed dynamic so modules use its members directly.</summary>
		protected dynamic mFunctionality;
		/// <summary>Forms of the module; the first form is the module form.</summary>
		protected ArrayList mControls = new ArrayList();

		public LVModule()
		{
			mInstrumentEventSink = new LVInstrumentEventSink(this);
		}

		public LVCommonSettings Settings { get { return mSettings; } }
		public IFactory AcqFactory { get { return mAcqFactory; } }
		public object Functionality { get { return mFunctionality; } }
		public ModuleConnectionMode ConnectionMode { get; set; }
		public ArrayList Controls { get { return mControls; } }

		public Form ModuleForm
		{
			get
			{
				foreach (object control in mControls)
					if (control is Form form) return form;
				return null;
			}
		}

		public virtual void Dispose() { }

		/// <summary>Initializes the acquisition; 0 means success.</summary>
		public virtual int Initialize()
		{
			InitializeAcq();
			return 0;
		}

		protected abstract void InitializeAcq();

		/// <summary>
		/// Starts the known instrument of that type (or of a type derived from it) in its host process,
		/// then connects to it; an instrument already running is shown instead.
		/// </summary>
		public virtual void StartInstrument(Type instrument)
		{
			KnownInstrumentType known = FindKnownInstrument(instrument);
			if (known == null) throw new ArgumentException("Unknown instrument: " + instrument, "instrument");
			if (mRemotingInitializationInProgress) return;
			if (known.RemoteObjects.Count > 0)
			{
				foreach (object remoteObject in known.RemoteObjects)
					if (remoteObject is IWindowsFormProxy proxy) proxy.Show();
				return;
			}
			(int port, string factory, string hostExe) = GetInstrumentHost(known.Type);
			string hWnd = (ModuleForm == null ? 0 : ModuleForm.Handle.ToInt64()).ToString();
			string arguments = hostExe == null
				? "\"" + known.Type.Assembly.Location + "\" " + known.Type.FullName + " " + AcqUri + " " + hWnd
				: AcqUri + " " + hWnd;
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, hostExe ?? "LVInstrumentLauncher.exe");
			if (Type.GetType("Mono.Runtime") != null) Process.Start("mono", "\"" + exe + "\" " + arguments);
			else Process.Start(exe, arguments);
			RegisterCallbackChannel();
			mRemotingInitializationInProgress = true;
			WaitForPort(port);
			lock (mKnownInstruments)
				InitRemotingRelationship(new Type[] { typeof(IInstrument), typeof(IWindowsFormProxy) }, known.Name, "tcp://localhost:" + port + "/" + factory + ".rem");
		}

		/// <summary>
		/// Waits, 30 s at most, until the started host listens on its port: where a refused connection
		/// returns at once, the retries of InitRemotingRelationship would all be spent before it is up.
		/// </summary>
		private static void WaitForPort(int port)
		{
			for (int i = 0; i < 300; i++)
			{
				try { using (new System.Net.Sockets.TcpClient("localhost", port)) return; }
				catch (System.Net.Sockets.SocketException) { Thread.Sleep(100); }
			}
		}

		/// <summary>The known instrument whose type is, or derives from, the given type; null if none.</summary>
		protected KnownInstrumentType FindKnownInstrument(Type instrument)
		{
			foreach (KnownInstrumentType known in mKnownInstruments)
				if (instrument != null && known.Type != null && instrument.IsAssignableFrom(known.Type)) return known;
			return null;
		}

		/// <summary>Port, factory name and host program (null: LVInstrumentLauncher.exe) of an instrument.</summary>
		private static (int, string, string) GetInstrumentHost(Type instrument)
		{
			switch (instrument.Name)
			{
				case "LVDataMonitor": return (9005, "LVDataMonitorFactory", null);
				case "LVRadarDisplayAnalogic":
				case "LVRadarDisplayRPAA": return (9010, "LVRadarDisplayFactory", null);
				case "LVRadarDisplayDigital": return (9015, "LVRadarDisplayFactory", null);
				case "LVRadarDisplayTracking": return (9280, "LVRadarDisplayFactory", null);
				case "Scope": return (9270, "ScopeFactory", "ScopeRts.exe");
				case "LVOScope": return (9035, "LVOScopeFactory", "LVOScopeRts.exe");
				default: throw new ArgumentException("No host program for instrument " + instrument.FullName);
			}
		}

		/// <summary>
		/// A channel of this process on which the instruments call back (Loaded, Closing); the full filter
		/// level lets their calls carry the event sink's delegates. Registered once per process.
		/// </summary>
		internal static void RegisterCallbackChannel()
		{
			lock (typeof(LVModule))
			{
				if (ChannelServices.GetChannel(CallbackChannelName) != null) return;
				Hashtable properties = new Hashtable { { "name", CallbackChannelName }, { "port", 0 }, { "priority", 10 }, { "bindTo", "127.0.0.1" }, { "machineName", "127.0.0.1" } };
				BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
				ChannelServices.RegisterChannel(new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), server), false);
			}
		}

		/// <summary>
		/// Creates through the instrument's factory one remote object per type, in order, retrying while the
		/// instrument starts (30 tries per type, 20 ms apart, then 2 s); hooks the instrument's events and
		/// keeps the objects in the known instrument's RemoteObjects.
		/// </summary>
		protected virtual void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri)
		{
			IFactory factory = (IFactory)RemotingServices.Connect(typeof(IFactory), channelUri);
			for (int i = 0, tries = 1; i < types.Length && tries < 30; tries++)
			{
				object remoteObject = null;
				try { remoteObject = factory.CreateInstance(types[i], null); }
				catch (Exception ex) { Trace.WriteLine(knownInstrumentName + ": try " + tries + " to create " + types[i].FullName + " failed: " + ex.Message); }
				if (remoteObject == null)
				{
					Thread.Sleep(tries < 18 ? 20 : 2000);
					continue;
				}
				if (remoteObject is IInstrument instrument)
				{
					instrument.Closing += new InstrumentClosingHandler(mInstrumentEventSink.OnInstrumentClosing);
					instrument.Loaded += new InstrumentLoadedHandler(mInstrumentEventSink.OnInstrumentLoaded);
				}
				mKnownInstruments[knownInstrumentName].RemoteObjects.Add(remoteObject);
				i++;
				tries = 0;
			}
			mRemotingInitializationInProgress = false;
		}

		protected virtual void OnInstrumentLoaded(LVInstrumentEventArgs e) { }

		protected virtual void OnInstrumentClosing(LVInstrumentEventArgs e)
		{
			mKnownInstruments[e.InstrumentType.Name].RemoteObjects.Clear();
		}

		/// <summary>Puts the settings of the running instruments back to their defaults; the base module has none to reset.</summary>
		public virtual void ResetInstrumentsSettings() { }

		/// <summary>An instrument the module may start; Type is null when its assembly could not be found.</summary>
		public class KnownInstrumentType
		{
			public KnownInstrumentType(Type type)
			{
				Type = type;
			}

			public string Name { get { return Type?.Name; } }
			public Type Type { get; }
			/// <summary>The objects created in the instrument's process (IInstrument, IWindowsFormProxy).</summary>
			public ArrayList RemoteObjects { get; } = new ArrayList();
		}

		/// <summary>The known instruments, by name.</summary>
		public class KnownInstrumentTypeCollection : KeyedCollection<string, KnownInstrumentType>
		{
			protected override string GetKeyForItem(KnownInstrumentType item)
			{
				return item.Name;
			}
		}

		/// <summary>Receives the instruments' events in this process and hands them to the module.</summary>
		public class LVInstrumentEventSink : MarshalByRefObject
		{
			private LVModule mModule;

			public LVInstrumentEventSink(LVModule module)
			{
				mModule = module;
			}

			/// <summary>
			/// Returns at once: the instrument raises Loaded on its form's thread, which the module's calls
			/// back to its form (SetLanguage) need. The module handles it once StartInstrument has put all the
			/// instrument's remote objects in place.
			/// </summary>
			public void OnInstrumentLoaded(LVInstrumentEventArgs e)
			{
				ThreadPool.QueueUserWorkItem(state => { lock (mModule.mKnownInstruments) mModule.OnInstrumentLoaded(e); });
			}
			public void OnInstrumentClosing(LVInstrumentEventArgs e) { mModule.OnInstrumentClosing(e); }

			public override object InitializeLifetimeService()
			{
				return null;
			}
		}
	}
}
