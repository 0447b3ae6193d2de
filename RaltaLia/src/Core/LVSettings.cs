using System;
using System.Collections;

namespace RaltaLia
{
	/// <summary>Settings looked up by their Id.</summary>
	public class LVSettings : IEnumerable
	{
		private readonly ArrayList mSettings = new ArrayList();

		/// <summary>Hooked to the SettingChanged event of every setting added afterwards.</summary>
		internal EventHandler SettingChanged;

		public void Add(LVSetting setting)
		{
			mSettings.Add(setting);
			if (SettingChanged != null) setting.SettingChanged += SettingChanged;
		}

		/// <summary>The stored setting with that Id, null if none.</summary>
		public LVSetting this[int id]
		{
			get
			{
				foreach (LVSetting setting in mSettings)
					if (setting.Id == id) return setting;
				return null;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return mSettings.GetEnumerator();
		}
	}

	/// <summary>
	/// Base of the settings of an application or module: derived classes add their settings to
	/// mSettings and write a changed setting to the hardware in OnSettingsChanged.
	/// </summary>
	public class LVCommonSettings : IEnumerable
	{
		protected LVSettings mSettings = new LVSettings();

		public LVCommonSettings()
		{
			mSettings.SettingChanged = delegate(object sender, EventArgs args) { OnSettingsChanged(sender, args); };
		}

		/// <summary>The setting with that Id, null if none.</summary>
		public LVSetting this[int id]
		{
			get { return mSettings[id]; }
		}

		/// <summary>Called for every change of a contained setting; sender is the LVSetting. Writes it.</summary>
		protected virtual void OnSettingsChanged(object sender, EventArgs args)
		{
			Write((LVSetting)sender);
		}

		/// <summary>Writes every setting.</summary>
		public virtual void Write()
		{
			foreach (LVSetting setting in mSettings)
				Write(setting);
		}

		/// <summary>Writes one setting to the hardware; the base has none.</summary>
		public virtual void Write(LVSetting setting)
		{
		}

		public IEnumerator GetEnumerator()
		{
			return mSettings.GetEnumerator();
		}
	}
}
