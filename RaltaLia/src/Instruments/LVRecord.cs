using System;

namespace RaltaLia.Instruments
{
	/// <summary>A row of an instrument's report settings table: label, unit and value, as texts.</summary>
	[Serializable]
	public class LVRecordSetting
	{
		public LVRecordSetting() { }

		public LVRecordSetting(string instrument, string name, string unit, string value)
		{
			Instrument = instrument;
			Name = name;
			Unit = unit;
			Value = value;
		}

		public string Instrument { get; }
		public string Name { get; }
		public string Unit { get; }
		public string Value { get; }
	}

	/// <summary>A measured value of an instrument's report data table.</summary>
	[Serializable]
	public class LVRecordData
	{
		public LVRecordData() { }

		public LVRecordData(string instrument, string name, float value)
		{
			Instrument = instrument;
			Name = name;
			Value = value;
		}

		public string Instrument { get; }
		public string Name { get; }
		public float Value { get; }
	}
}
