using System;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Instruments
{
	/// <summary>
	/// Application object of an instrument process: it keeps the acquisition factory it reads its
	/// data through and the window handle of the program that started it.
	/// </summary>
	public class LVInstrument : LVApp
	{
		protected IFactory mAcqFactory;

		public LVInstrument(IFactory acqFactory) : this(acqFactory, null) { }

		/// <param name="ahMainWnd">Parent window handle as a decimal string; null or empty for none.</param>
		public LVInstrument(IFactory acqFactory, string ahMainWnd)
		{
			mAcqFactory = acqFactory;
			if (!string.IsNullOrEmpty(ahMainWnd))
				mWndParent = new IntPtr(long.Parse(ahMainWnd));
		}
	}

	/// <summary>Events an instrument raises to the program that started it.</summary>
	public interface IInstrument
	{
		event InstrumentLoadedHandler Loaded;
		event InstrumentClosingHandler Closing;
	}

	public delegate void InstrumentLoadedHandler(LVInstrumentEventArgs e);

	public delegate void InstrumentClosingHandler(LVInstrumentEventArgs e);

	/// <summary>Names the instrument that raised the event; copied to the other process.</summary>
	[Serializable]
	public class LVInstrumentEventArgs : EventArgs
	{
		public LVInstrumentEventArgs(LVInstrument instrument)
		{
			InstrumentType = instrument.GetType();
		}

		public Type InstrumentType { get; private set; }
	}

	/// <summary>What the starting program may do with an instrument's main window.</summary>
	public interface IWindowsFormProxy
	{
		System.Windows.Forms.Form Owner { set; }
		void Close();
		void SetLanguage(string language);
		void ResetSettings();
		void Show();
		void Activate();
		object GetRealObject();
	}

	/// <summary>The measurement tables and controls an instrument offers to the starting program.</summary>
	public interface IDataInstrumentProxy
	{
		void GetTableSetting(ref string instrument, ref string instrumentName, ref System.Collections.ArrayList setting);
		void GetTableData(ref System.Collections.ArrayList data);
		void SetMWGain(int port, int gain);
	}
}
