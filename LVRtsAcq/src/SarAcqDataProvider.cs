/*
 * Supplies SarAcqData records from a one-slot SarAcqDataBuffer registered with the controller the
 * factory returns for IRtmController.
 */
using System;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;
using RaltaLia.SyriLio.BeldaVia.Data;

namespace RaltaLia.SyriLio.BeldaVia;

public class SarAcqDataProvider : LVDedicatedAcqDataProvider
{
	public SarAcqDataProvider(IFactory acqFactory)
	{
		mBufferController = (IBufferController)acqFactory.GetInstanceOf(typeof(IRtmController));
		mIIo = (IIo)acqFactory.GetInstanceOf(typeof(IRtmController));
		InitDataReception(typeof(SarAcqData), 1);
	}

	public override LVAcqData[] GetData()
	{
		try
		{
			// Converts the buffer's list into an array of the data type set in InitDataReception.
			return (LVAcqData[])mDataBuffer.ReadAll().ToArray(mDataType);
		}
		catch (Exception)
		{
			// Any exception gives the caller one default-constructed record instead of an error.
			return new LVAcqData[1]
			{
				new SarAcqData()
			};
		}
	}

	protected override void InitDataReception(Type dataType, int bufferSize)
	{
		mDataType = dataType;
		mDataBuffer = new SarAcqDataBuffer(dataType, bufferSize, allowReception: true);
		mBufferController.AddBuffer(mDataBuffer);
		mIsReady = true;
	}

	protected override void RequestData()
	{
	}
}
