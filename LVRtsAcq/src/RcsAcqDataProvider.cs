/*
 * Supplies RcsIsarAcqData records from a one-slot buffer registered with the controller the
 * factory returns for IRtmController, and returns a default record when reading fails.
 */
using System;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;
using RaltaLia.SyriLio.BeldaVia.Data;

namespace RaltaLia.SyriLio.BeldaVia;

public class RcsAcqDataProvider : LVDedicatedAcqDataProvider
{
	public RcsAcqDataProvider(IFactory acqFactory)
	{
		// Each lookup result must implement the interface it is cast to, or the constructor throws
		// InvalidCastException.
		mBufferController = (IBufferController)acqFactory.GetInstanceOf(typeof(IRtmController));
		mIIo = (IIo)acqFactory.GetInstanceOf(typeof(IRtmController));
		InitDataReception(typeof(RcsIsarAcqData), 1);
	}

	public override LVAcqData[] GetData()
	{
		try
		{
			return base.GetData(666);
		}
		catch (Exception)
		{
			// Any exception gives the caller one default-constructed record instead of an error.
			return new LVAcqData[1]
			{
				new RcsIsarAcqData()
			};
		}
	}

	protected override void InitDataReception(Type dataType, int bufferSize)
	{
		mDataType = dataType;
		mDataBuffer = new LVAcqDataBuffer(dataType, bufferSize, allowReception: true);
		mBufferController.AddBuffer(mDataBuffer);
		mIsReady = true;
	}

	protected override void RequestData()
	{
	}
}
