/*
 * A test data provider whose buffer is filled only by callers writing to DataBuffer, because
 * RequestData does nothing; GetData passes 2000 to the base GetData.
 */
using System;
using RaltaLia.Streams;
using RaltaLia.Collections;
using RaltaLia.Ctrl;

namespace RaltaLia.Acq.Tests
{
	/// <summary>
	/// Description résumée de SpecificAcqDataProvider.
	/// </summary>
	public class LVSpecificAcqDataProvider : LVDedicatedAcqDataProvider
	{
		public LVSpecificAcqDataProvider()
		{
			InitDataReception( typeof( LVAcqDataTest ), 1 );
		}

		#region ILVAcqDataProvider Members

		public override LVAcqData[] GetData()
		{
			return ( base.GetData( 2000 ) );
		}

		public LVAcqDataBuffer DataBuffer
		{
			get { return( mDataBuffer ); }
			set { mDataBuffer = value; }
		}

		#endregion

		#region Membres de LVDedicatedAcqDataProvider

		/// <summary>
		/// Called from the constructor: creates a buffer of dataType sized 1, then sets mIsReady.
		/// </summary>
		protected override void InitDataReception( Type dataType, int bufferSize )
		{
			mDataType = dataType;
			mDataBuffer = new LVAcqDataBuffer( dataType, bufferSize, true );
			mIsReady = true;
		}

		protected override void RequestData()
		{
			// Rien ici
		}

		#endregion
	}
}
