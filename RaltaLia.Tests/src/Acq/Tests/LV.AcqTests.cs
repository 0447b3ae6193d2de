/*
 * Exercises LVAcqDataBuffer with writer threads that push 64-byte blocks while the test thread
 * reads them, and defines LVAcqDataTest, the 64-byte type stored in those buffers. The tests
 * expect Read to wait for data on an empty buffer rather than return null, and ReadAll to return
 * blocks in write order.
 */
using System;
using System.Collections;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using RaltaLia.Collections;

namespace RaltaLia.Acq.Tests
{
	/// <summary>
	/// Description résumée de LVAcqDataBufferTest
	/// </summary>
	[TestClass]
	public class LVAcqDataBufferTest
	{
		protected LVAcqDataBuffer DataBuffer;
		protected int mValue = 100;

		public LVAcqDataBufferTest()
		{
		}

		[TestInitialize()]
		public void Init()
		{
			DataBuffer = new LVAcqDataBuffer( typeof( LVAcqDataTest ), 40, true );
		}

		[TestMethod]
		public void TestReadEmpty()
		{
			LVAcqDataTest Data;
			System.Threading.Thread thrdJob = new System.Threading.Thread( new System.Threading.ThreadStart( this.DelayedDataAddition ) );
			thrdJob.Start();
			// Called before the writer's 2-second sleep ends, so the assertions pass only if Read
			// waits until the block carrying 100 % 255 = 100 arrives.
			Data = (LVAcqDataTest)DataBuffer.Read();
			Assert.IsNotNull( Data );
			Assert.IsTrue( Data[ 0 ] == ( mValue % 255 ) );
		}

		[TestMethod]
		public void TestRandomReadWrite()
		{
			LVAcqDataTest	Data;
			int				nRecv = 0;

			System.Threading.Thread thrdJob = new System.Threading.Thread( new System.Threading.ThreadStart( this.MultipleDataAddition ) );
			thrdJob.Start();

			for ( int i = 0; i < mValue; i++ )
			{
				Data = (LVAcqDataTest)DataBuffer.Read();
				Assert.IsNotNull( Data );
				Assert.IsNotNull( Data[ 0 ] );
				if ( Data == null )
					break;
				nRecv++;
			}

			Assert.IsTrue( nRecv == mValue );
		}

		[TestMethod]
		public void TestRandomReadAllWrite()
		{
			ArrayList	AData;
			LVAcqDataTest	Data;
			int				nRecv = 0;
			bool			bOk = true;

			System.Threading.Thread thrdJob = new System.Threading.Thread( new System.Threading.ThreadStart( this.MultipleDataAddition ) );
			thrdJob.Start();

			for ( int i = 0; i < mValue; )
			{
				AData = DataBuffer.ReadAll();
				System.Diagnostics.Trace.Write( AData.Count + ",\n" );
				for ( int j = 0; j < AData.Count; j++ )
				{
					Data = (LVAcqDataTest)AData[ j ];
					// Blocks from one ReadAll must carry consecutive indices; a mismatch stops the
					// loop, and nRecv then stays below mValue.
					if ( Data[ 0 ] != ( i % 255 ) )
					{
						System.Diagnostics.Trace.Write( "ATTENTION : Donnée perdue (donnée attendue : " + i + ", données reçue : " + Data[ 0 ] + "!\n" );
						bOk = false;
						break;
					}
					nRecv++;
					i++;
				}
				if ( bOk == false )
					break;
			}

			Assert.IsTrue( nRecv == mValue );
		}

		private void DelayedDataAddition()
		{
			byte[] Buffer = new byte[ 64 ];

			System.Threading.Thread.Sleep( 2000 );

			Buffer[ 0 ] = (byte)( mValue % 255 );

			DataBuffer.Write( Buffer, 0, 64 );
		}

		private void MultipleDataAddition()
		{
			byte[] Buffer = new byte[ 64 ];

			System.Threading.Thread.Sleep( 200 );
			for ( int i = 0; i < mValue; i++ )
			{
				// Waits 10 to 29 ms before each of the mValue writes, because Next(20) yields 0 to
				// 19, so each ReadAll finds a varying number of pending blocks.
				Random rnd = new Random();
				int nWaitTime = 10 + rnd.Next( 20 );

				System.Threading.Thread.Sleep( nWaitTime );

				Buffer[ 0 ] = (byte)( i % 255 );

				DataBuffer.Write( Buffer, 0, 64 );
			}
		}
	}

	/// <summary>
	/// Summary description for LVAcqDataTest
	/// </summary>
	public class LVAcqDataTest : LVAcqData
	{
		private const int	NB_BYTES = 64;

		public LVAcqDataTest() : base( unchecked( (LVAcqDataType)(-1) ), NB_BYTES )
		{
		}

		/// <summary>
		/// Copies every byte of mData into the fresh instance's array; CopyTo throws if that array
		/// is shorter than this one.
		/// </summary>
		public override object Clone()
		{
			LVAcqDataTest Dest = new LVAcqDataTest();

			// Copie des données
			mData.CopyTo( Dest.mData, 0 );
			return( Dest );
		}

		public int Size
		{
			get { return ( mData.Length ); }
		}

		public byte this[ int index ]
		{
			get
			{
				// Only the getter checks bounds, and it throws a plain Exception; the setter
				// leaves out-of-range indices to the array's own exception.
				if ( index >= this.Size || index < 0 )
				{
					throw new Exception( "Index hors du tableau!" );
				}
				return ( mData[ index ] );
			}
			set { mData[ index ] = value; }
		}
	}
}
