using System;
using System.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.SyriLio.BeldaVia;

namespace RaltaLia.Radar.Common.RcsIsar
{
	/// <summary>
	/// Measurement wizard of the RCS module: from its load to its close, an acquisition client reads
	/// the RCS/ISAR frames of the acquisition server and hands them to UpdateData.
	/// </summary>
	public class RcsAquisitionWizard : RadarImgAquisitionWizard
	{
		private IFactory mAcqFactory;
		private LVAcqClient mAcqClient;

		public RcsAquisitionWizard(IFactory acqFactory)
		{
			mAcqFactory = acqFactory;
		}

		public override void InitWizardType()
		{
			wizardType = RcsIsarEnum.Rcs;
			acqCompute = new RadarImgAcqCompute();
			graphDrawer = new RadarImgWizardGraphDrawer(wizardGraphPanel, wizardSettings);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The first tab's text, graph and buttons, as a tab change sets them.
			OnWizardTabsSelectedIndexChanged(this, e);
			mAcqClient = new LVAcqClient("Rcs", () => (IAcqDataProvider)mAcqFactory.CreateInstance(typeof(RcsAcqDataProvider), null), OnAcqData);
			mAcqClient.ResumeThread();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			mAcqClient?.StopThread();
			base.OnFormClosed(e);
		}

		/// <summary>Frames arriving while the window closes are dropped.</summary>
		private void OnAcqData(LVAcqData[] aData)
		{
			try
			{
				if (!IsDisposed)
					UpdateData(aData);
			}
			catch (InvalidOperationException)
			{
			}
		}
	}
}
