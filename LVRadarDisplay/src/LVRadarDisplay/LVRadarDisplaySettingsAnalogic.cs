/*
 * Analog variant of the settings: it pushes range, PPI threshold and display mode to the
 * acquisition controller and drives display overlays on change. Both parameterless-io Write
 * overloads look up an IIo through the application's AcqFactory by IRtmController, throw if none
 * is found, then delegate to Write(LVSetting, IIo). SettingsChanged redraws EBL and VRM overlays
 * and clamps VrmPosition when the range shrinks.
 */
using System;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.SyriLio;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.Acq.Rtm;
using RaltaLia.SyriLio.LVRadarDisplay;

	public class LVRadarDisplaySettingsAnalogic : LVRadarDisplaySettings
	{
	public override void Write()
	{
		
		IIo io = (IIo)((LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.GetInstanceOf(typeof(IRtmController));
		if (io == null)
		{
			throw new System.Exception("IIo est null!");
		}
		this.Write(io);
	}

	public virtual void Write(IIo io)
	{

		// Sends the three controller parameters in this order; other settings are not sent.
		this.Write(this[LVRadarDisplaySettings.Setting.Range], io);
		this.Write(this[LVRadarDisplaySettings.Setting.PpiThreshold], io);
		this.Write(this[LVRadarDisplaySettings.Setting.PpiDisplayMode], io);
	}

	public override void Write(LVSetting setting)
	{
		IIo io = (IIo)((LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.GetInstanceOf(typeof(IRtmController));
		if (io == null)
		{
			throw new System.Exception("IIo est null!");
		}
		Write(setting, io);
	}

    public virtual void Write(LVSetting setting, IIo io)
    {

        try
        {
            // Only these three ids produce a write; any other id is ignored.
            switch ((LVRadarDisplaySettings.Setting)setting.Id)
            {
                case LVRadarDisplaySettings.Setting.Range:
                    // Sends the combo key as an integer (0, 1 or 2 for the Range members), not the
                    // float range.
                    io.Write(RaltaLia.SyriLio.BeldaVia.Data.Apr.RtmParameter.info_range, (uint)(int)((LVComboBoxSetting)setting).Key);
                    break;
                case LVRadarDisplaySettings.Setting.PpiThreshold:
                    // Truncation happens before the multiply by 256. 1.5 scales to just under 127
                    // and is truncated to 126, giving 32256.
                    io.Write(RaltaLia.SyriLio.BeldaVia.Data.Apr.RtmParameter.threshold, (uint)((float)setting.Value * 84.66666f) * 256u);
                    break;
                case LVRadarDisplaySettings.Setting.PpiDisplayMode:
                    // Clamps to 1, so modes 2 and 3 are sent the same as VariableIntensity.
                    uint val = ((uint)setting.ToInt());
                    if (val > 1)
                        val = 1;
                    io.Write(RaltaLia.SyriLio.BeldaVia.Data.Apr.RtmParameter.display_mode, val);
                    break;
            }
        }
        catch (LVRtmException stx)
        {
            // Controller errors are printed and swallowed; other exceptions still propagate.
            Console.WriteLine(stx.Message);
        }
    }

    /// <summary>
    /// Last range applied, times 100; it starts at the 1.8 default.
    /// </summary>
    int mRemindRangeSetting = 180;

	protected override void SettingsChanged(object sender)
	{
		switch((LVRadarDisplaySettings.Setting)((LVSetting)sender).Id)
		{
			case LVRadarDisplaySettings.Setting.Ebl:
                ((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).DisplayWindow.DisplayPanel.RaiseCurDegOnOff();
				break;
			case LVRadarDisplaySettings.Setting.EblPosition:
				((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).DisplayWindow.DisplayPanel.Degre = (int)(((LVSetting)sender).Value);
				((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).DisplayWindow.DisplayPanel.RaiseCurDegRefresh();
				break;
			case LVRadarDisplaySettings.Setting.Vrm:
                ((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).DisplayWindow.DisplayPanel.RaiseCurDegOnOff();
				break;
			case LVRadarDisplaySettings.Setting.VrmPosition:
                ((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).DisplayWindow.DisplayPanel.Rayon = ((int)(((LVSetting)sender).Value))*0.9f;
                ((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).DisplayWindow.DisplayPanel.RaiseCurDegRefresh();
				break;
			case LVRadarDisplaySettings.Setting.Range:
                ((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).SettingsPanel.RefreshPropertyGridSettings();
				// Lowers VRM positions that exceed the smaller ranges, to 179 for 1.8 and 359 for
				// 3.6, then refreshes the grid again to show the lowered value. Range 7.2 is left
				// alone.
				if(1.8f == (float)((LVSetting)sender).Value && LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.VrmPosition].ToInt() >= 180)
				{
					LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.VrmPosition].Value = 179;
                    ((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).SettingsPanel.RefreshPropertyGridSettings();
				}
                    if (3.6f == (float)((LVSetting)sender).Value && LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.VrmPosition].ToInt() >= 360)
                    {
                        LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.VrmPosition].Value = 359;
                        ((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).SettingsPanel.RefreshPropertyGridSettings();
                    }
                    // Sent after any clamping.
                    Write((LVSetting)sender);
                    mRemindRangeSetting = (int)((float)((LVSetting)sender).Value * 100);
				break;
			case LVRadarDisplaySettings.Setting.PpiThreshold:
			case LVRadarDisplaySettings.Setting.PpiDisplayMode:
				Write((LVSetting)sender);
				break;
				}
			}
		}
}
