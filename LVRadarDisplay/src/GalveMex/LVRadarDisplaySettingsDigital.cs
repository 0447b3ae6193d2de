/*
 * Sends the digital radar's display settings to the acquisition hardware and reacts when the user
 * changes one. The parameterless Write and Write(setting) look up the IIo in the application's
 * acquisition factory by the IRtmController type and pass it to the overloads that take an IIo.
 * Write(setting, io) turns one setting's value into an unsigned word for its RTM parameter.
 * SettingsChanged runs for each edited setting, updates dependent display state and other
 * settings, then writes the changed setting. The Mode and Surveillance cases share
 * mRemindMapRequest to save MapRequest while it is forced Off and restore it later.
 */
using System;

using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;

using RaltaLia.SyriLio.LVRadarDisplay;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.SyriLio.BeldaVia.Data;
using Dpr = RaltaLia.SyriLio.BeldaVia.Data.Dpr;
namespace RaltaLia.SyriLio.LVRadarDisplay
{
	public class LVRadarDisplaySettingsDigital : LVRadarDisplaySettings
    {
		/// <summary>
		/// Last range written, times 100, used as the divisor when the display radius is rescaled;
		/// 180 matches a range value of 1.8.
		/// </summary>
		private int mRemindRangeSetting = 180;
		/// <summary>
		/// MapRequest value saved when PPI mode or surveillance forces MapRequest Off, and put back
		/// when MTD mode is chosen or surveillance is disabled.
		/// </summary>
		private OnOffEnum mRemindMapRequest;		//	Mem-ire pour pourvoir modif MapRequest
        /// <summary>
        /// Write the settings with the specified I/O
        /// </summary>
        public override void Write()
        {
            // The I/O channel is looked up on every call, not cached; a null result throws before
            // any setting is sent.
            IIo io = (IIo)(((LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.GetInstanceOf(typeof(IRtmController)));
            if(io == null)
            {
                throw new Exception("IIo est null!");
            }
            Write(io);

        }
        public virtual void Write(IIo io)
        {
            // Range goes first, then the two threshold/intensity pairs, ordered so the active
            // mode's pair is written last. In PPI mode the PPI pair follows the MTD pair,
            // otherwise the reverse. Both threshold settings map to the same THRESHOLD parameter,
            // so the active mode's threshold is the last value written.
            Write(this[Setting.Range], io);
			//Quand j'ajoute les Seyts pour les PPI
			//  Priorité à celui qu'on vient de changer!
			if((Mode)(mSettings[(int)Setting.Mode].Value)==Mode.PPI)
			{
				Write(this[Setting.MtdThreshold], io);
				Write(this[Setting.MtdIntensity], io);
				Write(this[Setting.PpiThreshold], io);
				Write(this[Setting.PpiIntensity], io);
			}
			else
			{
				Write(this[Setting.PpiThreshold], io);
				Write(this[Setting.PpiIntensity], io);
				Write(this[Setting.MtdThreshold], io);
				Write(this[Setting.MtdIntensity], io);
			}
			// The remaining settings follow in a fixed order, with MapRequest sent before MapType.
			Write(this[Setting.Mode], io);
            Write(this[Setting.Surveillance], io);
            Write(this[Setting.AlarmCounter], io);
            Write(this[Setting.Primitives], io);
            //9 = MapRequest, 8=MapType
            Write(this[Setting.MapRequest], io);
            Write(this[Setting.MapType], io);
            Write(this[Setting.PpiDisplayMode], io);
			Write(this[Setting.ClutterMapManThreshold], io);
			Write(this[Setting.ClutterMapThreshold], io);
			Write(this[Setting.FftMapManThreshold], io);
			Write(this[Setting.FftMapThreshold], io);

		}
        public override void Write(LVSetting setting)
        {
            IIo io = (IIo)(((LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.GetInstanceOf(typeof(IRtmController)));
            if(io == null)
            {
                throw new Exception("IIo est null!");
            }
            Write(setting, io);

        }
        public virtual void Write(LVSetting setting, IIo io)
        {
            try
            {
                // Settings without a case here send nothing. An LVRtmException from the device is
                // printed and swallowed, so a failed write does not stop the caller; other
                // exceptions propagate.
                switch ((Setting)setting.Id)
                {
                    case Setting.Range:
                        // Sends the combo box's key, not its displayed value.
                        io.Write(Dpr.RtmParameter.RANGE, (uint)(int)((LVComboBoxSetting)setting).Key);
                        break;
                    case Setting.MtdThreshold:
                    case Setting.PpiThreshold:
                        // The float value is scaled by 84.66666, truncated to an integer, then
                        // multiplied by 256; e.g. 1.0 gives 84, then 21504.
                        io.Write(Dpr.RtmParameter.THRESHOLD, (uint)((Single)setting.Value * 84.66666f) * 256);
                        break;
                    case Setting.Mode:
                        io.Write(Dpr.RtmParameter.MODE, (uint)setting.ToInt());
                        break;
                    case Setting.Surveillance:
                        io.Write(Dpr.RtmParameter.SURVEILLANCE, (uint)setting.ToInt());
                        break;
                    case Setting.AlarmCounter:
                        io.Write(Dpr.RtmParameter.ALARM_DAMPING, (uint)setting.ToInt());
                        break;
                    case Setting.Primitives:
                        io.Write(Dpr.RtmParameter.PRIMITIV_DETECTION, (uint)setting.ToInt());
                        break;
                    case Setting.MapRequest:
                        io.Write(Dpr.RtmParameter.MAP_REQUEST, (uint)setting.ToInt());
                        break;
                    case Setting.MapType:
                        io.Write(Dpr.RtmParameter.MAP_TYPE, (uint)setting.ToInt());
                        break;
                    case Setting.PpiDisplayMode:
                        // Values above 1 are clamped, so the parameter only gets 0 or 1; e.g. 2 is
                        // sent as 1.
                        uint tempppiDisplayMode = (uint)setting.ToInt();
                        if (tempppiDisplayMode > 1)
                        {
                            tempppiDisplayMode = 1;
                        }
                        io.Write(Dpr.RtmParameter.PPI_DISP_MODE, tempppiDisplayMode);
                        break;
					case Setting.ClutterMapManThreshold:
						io.Write(Dpr.RtmParameter.CLUTTER_MAP_MAN_THRESHOLD, (uint)(setting.ToInt()));
						break;
					case Setting.ClutterMapThreshold:
						// Scaled by 21844.666 and truncated; e.g. 1.0 gives 21844. The two manual
						// thresholds are sent as plain integers.
						io.Write(Dpr.RtmParameter.CLUTTER_MAP_THRESHOLD, (uint)((Single)setting.Value * 21844.666f));
						break;
					case Setting.FftMapManThreshold:
						io.Write(Dpr.RtmParameter.FFT_MAP_MAN_THRESHOLD, (uint)(setting.ToInt()));
						break;
					case Setting.FftMapThreshold:
						io.Write(Dpr.RtmParameter.FFT_MAP_THRESHOLD, (uint)((Single)setting.Value * 21844.666f));
						break;
				}
			}
            catch (LVRtmException ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        protected override  void SettingsChanged(object sender)
        {
            try
            {
                switch ((Setting)((LVSetting)sender).Id)
                {
                    
                    case Setting.Range:
						((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).DisplayWindow.DisplayPanel.Rayon = ((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).DisplayWindow.DisplayPanel.Rayon * ((Single)((LVSetting)sender).Value * 100 / mRemindRangeSetting);
						LVRadarDisplay.GetApp().Settings[(int)Setting.VrmPosition].Value = (int)((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).DisplayWindow.DisplayPanel.Rayon;
						((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).SettingsPanel.RefreshPropertyGridSettings();
                        // The new range is sent before mRemindRangeSetting is updated, so the
                        // ratio above uses the range in effect before this change.
                        Write((LVSetting)sender);
						mRemindRangeSetting = (int)((Single)((LVSetting)sender).Value * 100);
						break;
                    case Setting.PpiThreshold:
                        Write((LVSetting)sender);
                        break;
                    case Setting.MtdThreshold:
                        Write((LVSetting)sender);
                        break;
					case Setting.Mode:
						switch ((Mode)((LVSetting)sender).Value)
						{
							case Mode.PPI:
								// Entering PPI saves the current MapRequest and forces it Off. It
								// then sends the mode, followed by the PPI threshold and intensity
								// taken from the application's settings object.
								mRemindMapRequest = (OnOffEnum)(this[Setting.MapRequest].Value);	//Mem-ire avant modif
								this[Setting.MapRequest].Value = OnOffEnum.Off;
								Write((LVSetting)sender);
								Write(((LVRadarDisplaySettings)LVRadarDisplay.GetApp().Settings)[Setting.PpiThreshold]);
								Write(((LVRadarDisplaySettings)LVRadarDisplay.GetApp().Settings)[Setting.PpiIntensity]);
								break;
							case Mode.MTD:
								// Back in MTD, the saved MapRequest is restored before the mode
								// and the MTD pair are sent.
								this[Setting.MapRequest].Value = mRemindMapRequest;
								Write((LVSetting)sender);
								Write(((LVRadarDisplaySettings)LVRadarDisplay.GetApp().Settings)[Setting.MtdThreshold]);
								Write(((LVRadarDisplaySettings)LVRadarDisplay.GetApp().Settings)[Setting.MtdIntensity]);
								break;
						}
						break;
                    case Setting.Surveillance:
						// Enabling surveillance saves and clears MapRequest the same way PPI does,
						// and disabling it restores the saved value; any other value writes
						// nothing.
						if ((EnabledDisabledEnum)(((LVSetting)sender).Value) == EnabledDisabledEnum.Enabled)
						{
							mRemindMapRequest = (OnOffEnum)(this[Setting.MapRequest].Value);	//Mem-ire avant modif
                            this[Setting.MapRequest].Value = OnOffEnum.Off;
                            Write((LVSetting)sender);
						}
						else if ((EnabledDisabledEnum)(((LVSetting)sender).Value) == EnabledDisabledEnum.Disabled)
						{
							this[Setting.MapRequest].Value = mRemindMapRequest;
							Write((LVSetting)sender);
						}
						break;
                    case Setting.AlarmCounter:
                    case Setting.Primitives:
                    case Setting.MapType:
                    case Setting.MapRequest:
                    case Setting.PpiDisplayMode:
					case Setting.FftMapThreshold:
					case Setting.FftMapManThreshold:
					case Setting.ClutterMapThreshold:
					case Setting.ClutterMapManThreshold:
						// These settings have no side effects and are just forwarded to the
						// device.
						Write((LVSetting)sender);
                        break;
                }
            }
            catch (LVRtmException ex)
            {
                System.Console.WriteLine(ex.Message);
            }
		}
	}
}
