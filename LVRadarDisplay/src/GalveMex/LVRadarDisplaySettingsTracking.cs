/*
 * Sends the tracking radar's display settings to the acquisition hardware through the Rtt
 * parameter set, and updates the display when EBL, VRM or range settings change. Write() and
 * Write(setting) look up the IIo the same way as the digital settings, then call the overloads
 * that take it. Write(setting, io) handles only range, PPI threshold and PPI display mode.
 * SettingsChanged redraws the bearing and range markers, keeps the VRM position inside the new
 * range, and forwards range and PPI settings to the device.
 */
using System;

using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.SyriLio.LVRadarDisplay;
using RaltaLia.SyriLio.BeldaVia.Data;
using Rtt = RaltaLia.SyriLio.BeldaVia.Data.Rtt;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
	public class LVRadarDisplaySettingsTracking : LVRadarDisplaySettings
	{
		/// <summary>
		/// Range times 100, updated after each range write; it starts at 180, which matches a range
		/// of 1.8.
		/// </summary>
		private int mRemindRangeSetting = 180;
        /// <summary>
        /// Write the settings with the specified I/O
        /// </summary>
		public override void Write()
		{
			IIo io = (IIo)(((LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.GetInstanceOf(typeof(IRtmController)));
			if(io == null)
			{
				throw new Exception("IIo est null!");
			}
			Write(io);

		}
		public virtual void Write(IIo io)
		{
			// A full write sends only these three settings: range, PPI threshold and PPI display
			// mode.
			Write(this[Setting.Range], io);
			//Quand j'ajoute les Seyts pour les PPI
			Write(this[Setting.PpiThreshold], io);
			Write(this[Setting.PpiDisplayMode], io);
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
				// Other settings are ignored here; an LVRtmException from the device is printed
				// and swallowed.
				switch ((Setting)setting.Id)
				{
                    case Setting.PpiThreshold:	//Thresh 1 Custom
						// Same scaling as the digital threshold: value × 84.66666, truncated, then
						// × 256; 1.0 gives 21504.
						io.Write(Rtt.RtmParameter.SEUIL1_CUSTOM, (uint)((Single)setting.Value * 84.66666f) * 256);
						break;

					//Draw Screen:
					case Setting.Range:
						io.Write(Rtt.RtmParameter.PPI_RANGE, (uint)(int)((LVComboBoxSetting)setting).Key);
						break;
					case Setting.PpiDisplayMode:
						// Clamped so the device only receives 0 or 1.
						uint tempppiDisplayMode = (uint)setting.ToInt();
						if(tempppiDisplayMode >1)
						{
							tempppiDisplayMode = 1;
						}
						io.Write(Rtt.RtmParameter.PPI_DISP_MODE, tempppiDisplayMode);
						break;
				}
			}
			catch(LVRtmException ex)
			{
				System.Console.WriteLine(ex.Message);
			}
		}

		protected override  void SettingsChanged(object sender)
		{
			// There is no try block here; an LVRtmException from the device is already caught
			// inside Write(setting, io).
			switch((Setting)((LVSetting)sender).Id)
			{
				//EBL
				case Setting.Ebl:
					((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).DisplayWindow.DisplayPanel.RaiseCurDegOnOff();
					break;
				case Setting.EblPosition:
					((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).DisplayWindow.DisplayPanel.Degre=(int)((Setting)((LVSetting)sender).Value);
					((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).DisplayWindow.DisplayPanel.RaiseCurDegRefresh();
					break;

				//VRM
				case Setting.Vrm:
					((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).DisplayWindow.DisplayPanel.RaiseCurDegOnOff();
					break;
				case Setting.VrmPosition:
					((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).DisplayWindow.DisplayPanel.Rayon = (int)((Setting)((LVSetting)sender).Value) * (Single)(0.9);
					((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).DisplayWindow.DisplayPanel.RaiseCurDegRefresh();
					break;
				 
				case Setting.Range:
					((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).SettingsPanel.RefreshPropertyGridSettings();
					
					// These are exact float comparisons. At range 1.8, a VRM position of 180 or
					// more is pulled back to 179, and at 3.6 one of 360 or more is pulled back to
					// 359; the grid is then refreshed. Other ranges leave the position unchanged.
					if(1.8f == (Single)((LVSetting)sender).Value  && LVRadarDisplay.GetApp().Settings[(int)Setting.VrmPosition].ToInt() >=180)
					{
						LVRadarDisplay.GetApp().Settings[(int)Setting.VrmPosition].Value = 179;
						((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).SettingsPanel.RefreshPropertyGridSettings();
					}
					if(3.6f == (Single)((LVSetting)sender).Value  && LVRadarDisplay.GetApp().Settings[(int)Setting.VrmPosition].ToInt() >=360)
					{
						LVRadarDisplay.GetApp().Settings[(int)Setting.VrmPosition].Value = 359;
						((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).SettingsPanel.RefreshPropertyGridSettings();
					}

					Write((LVSetting)sender);
					mRemindRangeSetting=(int)((Single)((LVSetting)sender).Value*100);
					break;

				case Setting.PpiThreshold:
				case Setting.PpiDisplayMode:
                    Write((LVSetting)sender);
                    break;
			}
		}
    }
}
