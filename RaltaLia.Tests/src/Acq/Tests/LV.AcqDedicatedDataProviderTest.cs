/*
 * Checks that LVSpecificAcqDataProvider returns the blocks a background thread writes into its
 * DataBuffer, in order and without gaps. Each test sets mnWait, starts WriteData on a new thread,
 * and then calls GetData until mnIter blocks have arrived. Each block's first byte is compared
 * with the running count i. The writer and the reader share the provider created in Init and the
 * mnIter and mnWait fields, so mnWait must be set before the thread starts.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Streams;

namespace RaltaLia.Acq.Tests
{
	/// <summary>
	/// Description résumée de LVDedicatedAcqDataProviderTest
	/// </summary>
	[TestClass]
	public class LVDedicatedAcqDataProviderTest
	{
		protected LVSpecificAcqDataProvider DataProvider;
		protected int	mnValue = 111;
		protected int	mnIter = 3;
		/// <summary>
		/// Pause in milliseconds before each write; the tests raise it from 1000 to 7000 to space
		/// the blocks further apart.
		/// </summary>
		protected int	mnWait = 1000;

		public LVDedicatedAcqDataProviderTest()
		{
		}

		#region Attributs de tests supplémentaires

		// Utilisez TestInitialize pour exécuter du code avant d'exécuter chaque test 
		[TestInitialize()]
		public void Init()
		{
			DataProvider = new LVSpecificAcqDataProvider();
		}

		#endregion

		[TestMethod]
		public void GetDataTimeOut0()
		{
			LVAcqData[]	AData = null;
			LVAcqDataTest Data;
			int				nRecv = 0;
			bool			bOk = true;

			mnWait = 1000;
			System.Threading.Thread thrdJob = new System.Threading.Thread( new System.Threading.ThreadStart( this.WriteData ) );
			thrdJob.Start();

			// i advances only inside the inner loop, once per block received, so one GetData call
			// may return several blocks and the loop ends after mnIter blocks in total. With
			// mnIter at 3, the expected first bytes are 0, 1 and 2.
			for ( int i = 0; i < mnIter; )
			{
				AData = DataProvider.GetData();
				Console.WriteLine( AData.Length );
				for ( int j = 0; j < AData.Length; j++ )
				{
					Data = (LVAcqDataTest)AData[ j ];
					if ( Data[ 0 ] != ( i % 255 ) )
					{
						Console.Write( "ATTENTION : Donnée perdue (donnée attendue : " + i + ", données reçue : " + Data[ 0 ] + "!\n" );
						bOk = false;
						break;
					}
					nRecv++;
					i++;
				}
				if ( bOk == false )
					break;
			}

			Assert.IsTrue( nRecv == mnIter );
		}

		[TestMethod]
		public void GetDataTimeOut1()
		{
			LVAcqData[]	AData = null;
			LVAcqDataTest Data;
			int				nRecv = 0;
			bool			bOk = true;

			mnWait = 3000;
			System.Threading.Thread thrdJob = new System.Threading.Thread( new System.Threading.ThreadStart( this.WriteData ) );
			thrdJob.Start();

			for ( int i = 0; i < mnIter; )
			{
				AData = DataProvider.GetData();
				Console.WriteLine( AData.Length );
				for ( int j = 0; j < AData.Length; j++ )
				{
					Data = (LVAcqDataTest)AData[ j ];
					if ( Data[ 0 ] != ( i % 255 ) )
					{
						Console.Write( "ATTENTION : Donnée perdue (donnée attendue : " + i + ", données reçue : " + Data[ 0 ] + "!\n" );
						bOk = false;
						break;
					}
					nRecv++;
					i++;
				}
				if ( bOk == false )
					break;
			}

			Assert.IsTrue( nRecv == mnIter );
		}

		[TestMethod]
		public void GetDataTimeOut2()
		{
			LVAcqData[]	AData = null;
			LVAcqDataTest Data;
			int				nRecv = 0;
			bool			bOk = true;

			mnWait = 5000;
			System.Threading.Thread thrdJob = new System.Threading.Thread( new System.Threading.ThreadStart( this.WriteData ) );
			thrdJob.Start();

			for ( int i = 0; i < mnIter; )
			{
				AData = DataProvider.GetData();
				Console.WriteLine( AData.Length );
				for ( int j = 0; j < AData.Length; j++ )
				{
					Data = (LVAcqDataTest)AData[ j ];
					if ( Data[ 0 ] != ( i % 255 ) )
					{
						Console.Write( "ATTENTION : Donnée perdue (donnée attendue : " + i + ", données reçue : " + Data[ 0 ] + "!\n" );
						bOk = false;
						break;
					}
					nRecv++;
					i++;
				}
				if ( bOk == false )
					break;
			}

			Assert.IsTrue( nRecv == mnIter );
		}

		[TestMethod]
		public void GetDataTimeOut3()
		{
			// Exceptions from GetData are caught and printed, and this test makes no assertion.
			mnWait = 7000;
			System.Threading.Thread thrdJob = new System.Threading.Thread( new System.Threading.ThreadStart( this.WriteData ) );
			thrdJob.Start();

			for ( int i = 0; i < mnIter; i++ )
			{
				try
				{
					DataProvider.GetData();
				}
				catch ( Exception e )
				{
					Console.WriteLine( e.ToString() );
				}
			}
		}

		private void WriteData()
		{
			byte[] Buffer = new byte[ 64 ];

			for ( int i = 0; i < mnIter; i++ )
			{
				System.Threading.Thread.Sleep( mnWait );

				// Tags the block with its index modulo 255, so index 255 would read 0 again; the
				// readers check the same formula.
				Buffer[ 0 ] = (byte)( i % 255 );

				DataProvider.DataBuffer.Write( Buffer, 0, 64 );
			}
		}
	}
}
