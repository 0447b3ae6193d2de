using System;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.RadarCommon;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Radar.DigitalPulseRadar
{
	/// <summary>
	/// Training functions of the instructor: Function1 and Function2 of the module's faults
	/// setting (Settings[6]), written to the RTM with the faults. Closing only hides the form.
	/// </summary>
	public class LVDprFunctionsForm : LVForm
	{
		private LVCheckBox mCheckBoxFunction1 = new LVCheckBox { Name = "mCheckBoxFunction1", Text = "Function 1", Location = new Point(12, 12), AutoSize = true };
		private LVCheckBox mCheckBoxFunction2 = new LVCheckBox { Name = "mCheckBoxFunction2", Text = "Function 2", Location = new Point(12, 38), AutoSize = true };

		public LVDprFunctionsForm()
		{
			LVButton ok = new LVButton { Text = "OK", Location = new Point(12, 70) };
			LVButton cancel = new LVButton { Text = "Cancel", Location = new Point(95, 70) };
			ok.Click += (sender, e) => { StoreFunctions(); Hide(); };
			cancel.Click += (sender, e) => Close();
			Controls.AddRange(new Control[] { mCheckBoxFunction1, mCheckBoxFunction2, ok, cancel });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			ClientSize = new Size(185, 105);
			Text = "Training Functions";
			VisibleChanged += (sender, e) => { if (Visible) LoadFunctions(); };
			Closing += (sender, e) => { e.Cancel = true; Hide(); };
		}

		private static LVCommonSettings Settings => RadarApp.GetApp().CurrentModule.Settings;

		/// <summary>The check boxes show the stored functions.</summary>
		private void LoadFunctions()
		{
			LVDprFaults faults = (LVDprFaults)Settings[(int)LVRtsDprModuleSettings.Setting.Faults].Value;
			mCheckBoxFunction1.Checked = faults.Function1;
			mCheckBoxFunction2.Checked = faults.Function2;
		}

		/// <summary>Stores the check boxes and sets the setting again, so it is written to the RTM.</summary>
		private void StoreFunctions()
		{
			LVDprFaults faults = (LVDprFaults)Settings[(int)LVRtsDprModuleSettings.Setting.Faults].Value;
			faults.Function1 = mCheckBoxFunction1.Checked;
			faults.Function2 = mCheckBoxFunction2.Checked;
			Settings[(int)LVRtsDprModuleSettings.Setting.Faults].Value = faults;
		}
	}
}
