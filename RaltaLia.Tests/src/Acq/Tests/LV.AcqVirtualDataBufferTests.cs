/*
 * Tests LVAcqDataVirtualBuffer, which holds registered LVAcqDataBuffer instances and returns them
 * by key through FindBuffers. The add and remove tests check that FindBuffers lists buffers in the
 * order they were added and drops removed ones. TestAddData runs one writer and two readers on
 * separate threads: the writer writes the same block to every buffer found under mDataBuffer's
 * key, and the two readers drain their buffers with ReadAll. The mShouldRun flag is set before the
 * threads start and cleared after the last write, and it is what ends StartRead2.
 */
using System;
using System.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Collections;
using RaltaLia.Streams;

namespace RaltaLia.Acq.Tests
{
	[TestClass]
	public class LVAcqDataVirtualBufferTest
	{
		protected const int				NB_ITER = 5000;
		protected LVAcqDataVirtualBuffer	mAcqDataVirtualBuffer;
		protected LVAcqDataBuffer			mDataBuffer;
		protected LVAcqDataBuffer			mDataBuffer2;
		protected bool					mShouldRun;

		public LVAcqDataVirtualBufferTest()
		{
		}

		#region Additional test attributes

		// Use TestInitialize to run code before running each test 
		[TestInitialize()]
		public void LVAcqDataVirtualBufferSetup()
		{
			mAcqDataVirtualBuffer = new LVAcqDataVirtualBuffer();
		}

		// Use TestCleanup to run code after each test has run
		[TestCleanup()]
		public void LVAcqDataVirtualBufferTearDown()
		{
			mAcqDataVirtualBuffer = null;

		}

		#endregion

		///<summary>
		///A test for AddBuffer
		///</summary>
		[TestMethod()]
		public void TestAddBuffer()
		{
			LVAcqDataBuffer		AcqDataBuffer = new LVAcqDataBuffer( typeof( LVAcqDataTest ), 32 );
			LVAcqDataBuffer		AcqDataBuffer2 = new LVAcqDataBuffer( typeof( LVAcqDataTest ), 32 );

			mAcqDataVirtualBuffer.AddBuffer( AcqDataBuffer );

			// Buffers are looked up by their data type cast to int; both hold LVAcqDataTest, and
			// the test expects both to be found under that one key in the order they were added.
			LVAcqDataBuffer CopyAcqDataBuffer = (LVAcqDataBuffer)mAcqDataVirtualBuffer.FindBuffers( (int)AcqDataBuffer.GetDataType() )[ 0 ];
			Assert.IsTrue( CopyAcqDataBuffer.Equals( AcqDataBuffer ) );

			mAcqDataVirtualBuffer.AddBuffer( AcqDataBuffer2 );

			CopyAcqDataBuffer = (LVAcqDataBuffer)mAcqDataVirtualBuffer.FindBuffers( (int)AcqDataBuffer.GetDataType() )[ 0 ];
			Assert.IsTrue( CopyAcqDataBuffer.Equals( AcqDataBuffer ) );
			CopyAcqDataBuffer = (LVAcqDataBuffer)mAcqDataVirtualBuffer.FindBuffers( (int)AcqDataBuffer.GetDataType() )[ 1 ];
			Assert.IsTrue( CopyAcqDataBuffer.Equals( AcqDataBuffer2 ) );
		}

		///<summary>
		///A test for RemoveBuffer
		///</summary>
		[TestMethod()]
		public void TestRemoveBuffer()
		{
			LVAcqDataBuffer		AcqDataBuffer = new LVAcqDataBuffer( typeof( LVAcqDataTest ), 32 );
			LVAcqDataBuffer		AcqDataBuffer2 = new LVAcqDataBuffer( typeof( LVAcqDataTest ), 32 );

			mAcqDataVirtualBuffer.AddBuffer( AcqDataBuffer );
			mAcqDataVirtualBuffer.AddBuffer( AcqDataBuffer2 );

			LVAcqDataBuffer		CopyAcqDataBuffer = (LVAcqDataBuffer)mAcqDataVirtualBuffer.FindBuffers( (int)AcqDataBuffer.GetDataType() )[ 0 ];
			Assert.IsTrue( CopyAcqDataBuffer.Equals( AcqDataBuffer ) );
			CopyAcqDataBuffer = (LVAcqDataBuffer)mAcqDataVirtualBuffer.FindBuffers( (int)AcqDataBuffer.GetDataType() )[ 1 ];
			Assert.IsTrue( CopyAcqDataBuffer.Equals( AcqDataBuffer2 ) );

			mAcqDataVirtualBuffer.RemoveBuffer( AcqDataBuffer );

			// After the first buffer is removed, the second moves to index 0, and removing it too
			// leaves an empty list rather than null.
			CopyAcqDataBuffer = (LVAcqDataBuffer)mAcqDataVirtualBuffer.FindBuffers( (int)AcqDataBuffer.GetDataType() )[ 0 ];
			Assert.IsTrue( CopyAcqDataBuffer.Equals( AcqDataBuffer2 ) );
			mAcqDataVirtualBuffer.RemoveBuffer( AcqDataBuffer2 );
			Assert.IsTrue( mAcqDataVirtualBuffer.FindBuffers( (int)AcqDataBuffer.GetDataType() ).Count == 0 );
		}

		///<summary>
		///A test for AddData
		///</summary>
		[TestMethod()]
		public void TestAddData()
		{
			// The second constructor arguments differ, 54 against 1, so the same stream of writes
			// is drained from a roomy buffer and from one sized for a single block.
			mDataBuffer = new LVAcqDataBuffer( typeof( LVAcqDataTest ), 54, true );
			mDataBuffer2 = new LVAcqDataBuffer( typeof( LVAcqDataTest ), 1, true );
			mAcqDataVirtualBuffer.AddBuffer( mDataBuffer );
			mAcqDataVirtualBuffer.AddBuffer( mDataBuffer2 );

			Thread thrdTask = new Thread( new ThreadStart( StartAddDataTest ) );
			thrdTask.Start();

			thrdTask.Join();
		}

		protected void StartAddDataTest()
		{
			mShouldRun = true;
			Thread thrdTask = new Thread( new ThreadStart( StartRead ) );
			thrdTask.Start();

			Thread thrdTask2 = new Thread( new ThreadStart( StartRead2 ) );
			thrdTask2.Start();

			Thread thrdTask3 = new Thread( new ThreadStart( StartWrite ) );
			thrdTask3.Start();

			// Joins the writer first; StartRead2 can stop only after StartWrite clears mShouldRun.
			thrdTask3.Join();
			thrdTask.Join();
			thrdTask2.Join();
		}

		protected void StartRead()
		{
			LVAcqData[] AData;
			int nRead = 0;
			int nOkIter = 0;
			// Stops once NB_ITER blocks have been counted, which matches the 5000 writes made to
			// mDataBuffer.
			while ( nRead < NB_ITER )
			{
				// Passes 1000 to ReadAll and converts whatever comes back to an LVAcqData array,
				// so its length can be added to nRead.
				AData = (LVAcqData[])mDataBuffer.ReadAll( 1000 ).ToArray( typeof( LVAcqData ) );
				Assert.IsNotNull( AData, "Réception d'un tableau null (StartRead)" );
				nRead += AData.Length;
				for ( int i = 0; i < AData.Length; i++ )
				{
					Assert.IsNotNull( AData[ i ], "Réception d'un objet null (StartRead)" );
					for ( int j = 0; j < 64; j++ )
					{
						Assert.IsTrue( ( (LVAcqDataTest)AData[ 0 ] )[ j ] == j );
					}
				}
				nOkIter++;
			}
			Console.WriteLine( "Lecture en paquet de 4 réussi en " + nOkIter + " essais [Total:" + nRead + "]." );
		}

		protected void StartRead2()
		{
			LVAcqData[] AData;
			int nRead = 0;
			int nOkIter = 0;
			// Unlike StartRead, this loop does not count toward a total; it checks mShouldRun once
			// per ReadAll call and ends after the writer clears it.
			while ( mShouldRun )
			{
				AData = (LVAcqData[])mDataBuffer2.ReadAll( 1000 ).ToArray( typeof( LVAcqData ) );
				Assert.IsNotNull( AData, "Réception d'un tableau null (StartRead2)" );
				Assert.IsNotNull( AData[ 0 ], "Réception d'un objet null (StartRead2)" );
				for ( int j = 0; j < 64; j++ )
				{
					Assert.IsTrue( ( (LVAcqDataTest)AData[ 0 ] )[ j ] == j );
				}
				nRead += AData.Length;
				nOkIter++;
			}
			Console.WriteLine( "Lecture en paquet de 1 réussi en " + nOkIter + " essais [Total:" + nRead + "]." );
		}

		protected void StartWrite()
		{
			byte[] ABuf = new byte[ 64 ];
			Random rnd = new Random();
			Thread.Sleep( 50 );

			// Byte j of every block holds j, from 0 to 63, which is what both readers check.
			for ( int j = 0; j < 64; j++ )
			{
				ABuf[ j ] = (byte)( j );
			}

			for ( int i = 0; i < NB_ITER; i++ )
			{
				// Looks up the destination buffers on every iteration, so each write goes to every
				// buffer registered under mDataBuffer's key at that moment.
				LVAcqDataBuffer[] DestBuffers = (LVAcqDataBuffer[])mAcqDataVirtualBuffer.FindBuffers( mDataBuffer.GetAcqKey() ).ToArray( typeof( LVAcqDataBuffer ) );
				foreach ( LVAcqDataBuffer buf in DestBuffers )
				{
					buf.Write( ABuf, 0, 64 );
				}
				// Pauses on every fourth write, 1250 times over 5000 writes, for 20 to 39 ms each,
				// so writes come in bursts of four.
				if ( ( i % 4 ) == 0 )
					Thread.Sleep( 20 + rnd.Next( 20 ) );
			}

			mShouldRun = false;
		}
	}
}
