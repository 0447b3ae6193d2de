/*
 * Holds the data monitor's settings, which are output mode, sector selector, azimuth, three
 * monitors that each have an enable flag, a PRF and a spectral component, and four settings that
 * are only stored, and sends them to the acquisition hardware. The constructor adds each setting
 * to mSettings under its Setting id, and the typed indexer reads them back by that id. Write()
 * resolves an IIo from the application's acquisition factory, then Write(IIo) passes each setting
 * in a fixed order through Write(LVSetting, IIo), which maps the id to an RtmParameter register.
 * OnSettingsChanged sends each single change through the same path.
 */
namespace RaltaLia.SyriLio.LVDataMonitor
{
	using System;
	using RaltaLia.Acq.Rtm;
	using RaltaLia.SyriLio.BeldaVia.Data.Dpr;
	using System.ComponentModel;
	using RaltaLia.Acq;

	/// <summary>
	/// Summary description for LVDataMonitorSettings.
	/// </summary>
	
	public class LVDataMonitorSettings : LVCommonSettings
	{		
		/// <summary>
		/// The numeric values serve as setting ids and indexer keys, so reordering them changes
		/// which setting each id means.
		/// </summary>
		public enum Setting
		{	
			Azimuth,
			SectorSelector,
			OutputMode,
			Monitor3Prf,
			Monitor3SpectralComponent,
			Monitor3Enabled,
			Monitor2Prf,
			Monitor2SpectralComponent,
			Monitor2Enabled,
			Monitor1Prf,
			Monitor1SpectralComponent,
			Monitor1Enabled,
			LimitView,
			Version,
			FromYear,
			ToYear
		}
		
		/// <summary>
		/// Write sends the underlying integer, so Normal goes to the hold register as 0 and Hold as
		/// 1.
		/// </summary>
		public enum OutputMode{ [Description("LKEY_35")]Normal, [Description("LKEY_36")]Hold}
		/// <summary>
		/// Write only tests for Low, so a value that is not Low takes the branch that adds 8 to the
		/// address.
		/// </summary>
		public enum Prf{ [Description("LKEY_37")]High, [Description("LKEY_38")]Low}		

		/// <summary>
		/// The three monitors differ only in their group key and their enable default. Monitor 1
		/// starts enabled and monitors 2 and 3 disabled, and every monitor starts at PRF Low with
		/// component 0.
		/// </summary>
		public LVDataMonitorSettings()
		{				
			mSettings.Add(
				new LVComboBoxSetting(
				OutputMode.Normal, 
				(int)Setting.OutputMode, 
				"LKEY_14",
				"LKEY_31",
				"LKEY_15",				
				typeof(OutputMode),
				new LVSettingCategory[] {new LVSettingCategory("DataMonitor")},
				null,
				null));
			mSettings.Add(
				new LVComboBoxSetting(
				EnabledDisabledEnum.Disabled, 
				(int)Setting.SectorSelector, 
				"LKEY_16",
				"LKEY_31",
				"LKEY_17",
				typeof(EnabledDisabledEnum),
				new LVSettingCategory[] {new LVSettingCategory("DataMonitor")},
				null,
				null));
			// The azimuth is shown as 1 to 60 and written to the hardware as 0 to 59.
			mSettings.Add(
				new LVSetting(
				1, 
				(int)Setting.Azimuth,
				"LKEY_18", 
				"LKEY_31",
				"LKEY_52",				
				typeof(int),
				new LVSettingCategory[] {new LVSettingCategory("DataMonitor")},
				null,
				new IValidater[] { new LVTypeValidater(typeof(int)), new LVDomainValidater(1, 60)},
				"RaltaLia.IncIntTypeConverter, RaltaLia"));


			mSettings.Add(
				new LVComboBoxSetting(
				YesNoEnum.Yes, 
				(int)Setting.Monitor1Enabled, 
				"LKEY_19",
				"LKEY_32",
				"LKEY_20",				
				typeof(YesNoEnum),
				new LVSettingCategory[] {new LVSettingCategory("DataMonitor")},
				null,
				null));
			mSettings.Add(
				new LVComboBoxSetting(
				Prf.Low, 
				(int)Setting.Monitor1Prf, 
				"LKEY_21",
				"LKEY_32", 
				"LKEY_22",
				typeof(Prf),
				new LVSettingCategory[] {new LVSettingCategory("DataMonitor")},
				null,
				null));
			// Spectral components range from 0 to 7; with a high PRF the address is shifted by 8,
			// giving 8 to 15.
			mSettings.Add(
				new LVSetting(
				0,
				(int)Setting.Monitor1SpectralComponent,
				"LKEY_23",
				"LKEY_32",
				"LKEY_24",
				typeof(int),
				new LVSettingCategory[] {new LVSettingCategory("DataMonitor")},
				null,
				new IValidater[] { new LVTypeValidater(typeof(int)), new LVDomainValidater(0, 7)}));


			mSettings.Add(
				new LVComboBoxSetting(
				YesNoEnum.No, 
				(int)Setting.Monitor2Enabled, 
				"LKEY_19",
				"LKEY_33", 
				"LKEY_25", 
				typeof(YesNoEnum),
				new LVSettingCategory[] {new LVSettingCategory("DataMonitor")},
				null,
				null));
			mSettings.Add(
				new LVComboBoxSetting(
				Prf.Low,
				(int)Setting.Monitor2Prf, 
				"LKEY_21",
				"LKEY_33",
				"LKEY_26", 
				typeof(Prf),
				new LVSettingCategory[] {new LVSettingCategory("DataMonitor")},
				null,
				null));
			mSettings.Add(
				new LVSetting(
				0,
				(int)Setting.Monitor2SpectralComponent,
				"LKEY_23",
				"LKEY_33",
				"LKEY_27",
				typeof(int),
				new LVSettingCategory[] {new LVSettingCategory("DataMonitor")},
				null,
				new IValidater[] { new LVTypeValidater(typeof(int)), new LVDomainValidater(0, 7)}));
				

			mSettings.Add(new LVComboBoxSetting(
				YesNoEnum.No, 
				(int)Setting.Monitor3Enabled, 
				"LKEY_19",
				"LKEY_34",
				"LKEY_28",
				typeof(YesNoEnum),
				new LVSettingCategory[] {new LVSettingCategory("DataMonitor")},
				null,
				null));
			mSettings.Add(
				new LVComboBoxSetting(
				Prf.Low,
				(int)Setting.Monitor3Prf,
				"LKEY_21",
				"LKEY_34",
				"LKEY_29", 
				typeof(Prf),
				new LVSettingCategory[] {new LVSettingCategory("DataMonitor")},
				null,
				null));
			mSettings.Add(
				new LVSetting(
				0,
				(int)Setting.Monitor3SpectralComponent,
				"LKEY_23",
				"LKEY_34",
				"LKEY_30",
				typeof(int),
				new LVSettingCategory[] {new LVSettingCategory("DataMonitor")},
				null,
				new IValidater[] { new LVTypeValidater(typeof(int)), new LVDomainValidater(0, 7)}));


			// The last four settings use the short constructor with no text keys or category.
			// Their ids have no case in Write(LVSetting, IIo), so they are kept here but never
			// written to the hardware.
			mSettings.Add(new LVSetting(
				YesNoEnum.No, 
				(int)Setting.LimitView, 
				typeof(YesNoEnum),
				new IValidater[] { new LVTypeValidater(typeof(YesNoEnum))}));			

			mSettings.Add(new LVSetting(
				(float)2.0, 
				(int)Setting.Version, 
				typeof(float)));
			mSettings.Add(new LVSetting(
				2006,
				(int)Setting.FromYear, 
				typeof(int)));
			mSettings.Add(new LVSetting(
				2015,
				(int)Setting.ToYear, 
				typeof(int)));
		}

		/// <summary>
		/// The enum is cast to int and passed to the base indexer, so a lookup only works because
		/// the constructor added each setting with that same (int)Setting id.
		/// </summary>
		public LVSetting this[Setting index]
		{
			get
			{
				return base[(int)index];
			}
		}
		
		// write all the settings on IO
		public override void Write()
		{	
			// The RTM controller instance is cast to IIo; a null result stops the write with an
			// exception before any register is touched.
			IIo io = ((IIo)((LVDataMonitor)LVDataMonitor.GetApp()).AcqFactory.GetInstanceOf(typeof(IRtmController)));
			if(io==null)
				throw new Exception("IIo est null!");
			Write(io);
		}

		/// <summary>
		/// The enable flags are written first, then the spectral addresses, then mode, azimuth and
		/// sector.
		/// </summary>
		public virtual void Write(IIo io)
		{					
			// The Prf and SpectralComponent settings of a monitor rebuild the same address from
			// both current values. A full write therefore sends each monitor address twice, with
			// the same value.
			this.Write(this[Setting.Monitor1Enabled],io );
			this.Write(this[Setting.Monitor2Enabled],io );
			this.Write(this[Setting.Monitor3Enabled],io );
			this.Write(this[Setting.Monitor1Prf],io );
			this.Write(this[Setting.Monitor1SpectralComponent],io );
			this.Write(this[Setting.Monitor2Prf],io );
			this.Write(this[Setting.Monitor2SpectralComponent],io );
			this.Write(this[Setting.Monitor3Prf],io );
			this.Write(this[Setting.Monitor3SpectralComponent],io );
			
			this.Write(this[Setting.OutputMode],io);
			this.Write(this[Setting.Azimuth],io);			
			this.Write(this[Setting.SectorSelector],io);
		}
		
		/// <summary>
		/// Single-setting path reached from OnSettingsChanged. The IIo is resolved again on every
		/// call, and the null check throws outside the try block of Write(LVSetting, IIo), so that
		/// exception does reach the caller.
		/// </summary>
		public override void Write(LVSetting setting)
		{
			IIo io = ((IIo)((LVDataMonitor)LVDataMonitor.GetApp()).AcqFactory.GetInstanceOf(typeof(IRtmController)));
			if(io==null)
				throw new Exception("IIo est null!");
			Write(setting,io);
		}
		
		public virtual void Write(LVSetting setting, IIo io)
		{
			// Any failure while writing is swallowed, so one bad setting does not stop the rest.
			try	{
				// The id is cast back to Setting. LimitView, Version, FromYear and ToYear have no
				// case, so they fall through and nothing is written for them.
				switch((Setting)setting.Id)
				{
					case Setting.Monitor1Enabled:
						// The YesNoEnum value is unboxed as int and sent unchanged, so the
						// register receives the enum's numeric value.
						io.Write(RtmParameter.Monitor1Enabled, (uint)(int)setting.Value);
						break;
					case Setting.Monitor2Enabled:
						io.Write(RtmParameter.Monitor2Enabled, (uint)(int)setting.Value);
						break;
					case Setting.Monitor3Enabled:
						io.Write(RtmParameter.Monitor3Enabled, (uint)(int)setting.Value);
						break;					
					case Setting.Monitor1Prf:
					// Changing either PRF or component rewrites the same address from both current
					// values; Low gives the component itself, High gives the component plus 8, so
					// component 3 at High writes 11.
					case Setting.Monitor1SpectralComponent:
						// The current values are read through the indexer, not from the setting
						// passed in. A change to either the PRF or the component therefore always
						// writes the pair as it stands now.
						if((Prf)this[Setting.Monitor1Prf].Value==Prf.Low)
							io.Write(RtmParameter.Monitor1SL, (uint)(int)this[Setting.Monitor1SpectralComponent].Value);
						else
							io.Write(RtmParameter.Monitor1SL, (uint)(8+(int)this[Setting.Monitor1SpectralComponent].Value));
						break;
					case Setting.Monitor2Prf:
					case Setting.Monitor2SpectralComponent:
						if((Prf)this[Setting.Monitor2Prf].Value==Prf.Low)
							io.Write(RtmParameter.Monitor2SL, (uint)(int)this[Setting.Monitor2SpectralComponent].Value);
						else
							io.Write(RtmParameter.Monitor2SL, (uint)(8+(int)this[Setting.Monitor2SpectralComponent].Value));
						break;
					case Setting.Monitor3Prf:
					case Setting.Monitor3SpectralComponent:
						if((Prf)this[Setting.Monitor3Prf].Value==Prf.Low)
							io.Write(RtmParameter.Monitor3SL, (uint)(int)this[Setting.Monitor3SpectralComponent].Value);
						else
							io.Write(RtmParameter.Monitor3SL, (uint)(8+(int)this[Setting.Monitor3SpectralComponent].Value));
						break;
					case Setting.OutputMode:
						// The setting is cast to LVComboBoxSetting, which matches how OutputMode
						// was registered. A different type would throw here, and the exception
						// would then be swallowed by the catch below.
						io.Write(RtmParameter.MonitorHold, (uint)(int)((LVComboBoxSetting)setting).Value);
						break;
					case Setting.SectorSelector:
						// SectorSelector is an EnabledDisabledEnum, and its integer value is
						// written as the azimuth enable flag.
						io.Write(RtmParameter.MonitorAzimuthEnable, (uint)(int)((LVComboBoxSetting)setting).Value);
						break;
					case Setting.Azimuth:
						// Azimuth 1 is sent as 0, and 60 as 59.
						io.Write(RtmParameter.MonitorAzimuth, (uint)((int)setting.Value - 1));
						break;
					
				}				
			}
			catch {}
		}

		/// <summary>
		/// Every change is sent to the hardware at once.
		/// </summary>
		protected override void OnSettingsChanged(object sender, EventArgs args)
		{ 
			// The sender is cast to LVSetting outside any try block, so a sender of another type
			// throws here before anything is written.
			this.Write((LVSetting)sender);
		}		
	}
}
