/*
 * Tests LVRingBuffer with room for 2 LVAcqDataTest items, created fresh before each test. The
 * tests write items tagged by their first byte and read them back, checking Size, IsEmpty and
 * IsFull after each step. They also check that reads come back in write order, that reading an
 * empty buffer returns null, and that writing to a full buffer drops the oldest item while Size
 * stays at 2.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Streams;

namespace RaltaLia.Collections.Tests
{
   	/// <summary>
	/// Summary description for RaltaLia.Collections.Tests
	/// </summary>
	[TestClass]
   public class LVRingBufferTest
   {
      private LVRingBuffer RingBuffer;

      public LVRingBufferTest()
      {
      }

      #region Additional test attributes

      // Use TestInitialize to run code before running each test 
      [TestInitialize()]
      public void Init()
      {
         // The type comes from an instance's GetType, which equals typeof(LVAcqDataTest); 2 is the
         // item count the tests expect the buffer to hold.
         RingBuffer = new LVRingBuffer(new RaltaLia.Acq.Tests.LVAcqDataTest().GetType(), 2);
      }

      #endregion

      [TestMethod]
      public void TestEmpty()
      {
         Assert.IsTrue(RingBuffer.Size==0);
         Assert.IsTrue(RingBuffer.IsEmpty());
      }

      [TestMethod]
      public void TestWrite()
      {
        Acq.Tests.LVAcqDataTest DataBuffer = new RaltaLia.Acq.Tests.LVAcqDataTest();
        // Only the first byte is set, and the other 63 stay 0.
        DataBuffer[0] = 1;
        RingBuffer.Write(DataBuffer);
        Assert.IsTrue(RingBuffer.Size==1);
        Assert.IsFalse(RingBuffer.IsFull());
        Assert.IsFalse(RingBuffer.IsEmpty());

        DataBuffer[0] = 2;
        RingBuffer.Write(DataBuffer);
        Assert.IsTrue(RingBuffer.Size==2);
        Assert.IsTrue(RingBuffer.IsFull());
        Assert.IsFalse(RingBuffer.IsEmpty());

        // A third write into a full buffer does not fail: Size stays 2 and the buffer stays full.
        DataBuffer[0] = 3;
        RingBuffer.Write(DataBuffer);
        Assert.IsTrue(RingBuffer.Size==2);
        Assert.IsTrue(RingBuffer.IsFull());
        Assert.IsFalse(RingBuffer.IsEmpty());
      }

      [TestMethod]
      public void TestRead()
      {
        Acq.Tests.LVAcqDataTest DataBuffer  = new RaltaLia.Acq.Tests.LVAcqDataTest();
        Acq.Tests.LVAcqDataTest DataBuffer2  = new RaltaLia.Acq.Tests.LVAcqDataTest();
        
        DataBuffer[0] = 1;
        RingBuffer.Write(DataBuffer);
        DataBuffer2[0] = 2;
        RingBuffer.Write(DataBuffer2);

        // Reads come back oldest first, because the item tagged 1 was written before the one
        // tagged 2.
        DataBuffer2 = (Acq.Tests.LVAcqDataTest) RingBuffer.Read();
        Assert.IsTrue(RingBuffer.Size==1);
        Assert.IsTrue(DataBuffer2[0] == 1);
        Assert.IsFalse(RingBuffer.IsFull());
        Assert.IsFalse(RingBuffer.IsEmpty());
        DataBuffer = (Acq.Tests.LVAcqDataTest) RingBuffer.Read();
        Assert.IsTrue(RingBuffer.Size==0);
        Assert.IsTrue(DataBuffer[0] == 2);
        Assert.IsFalse(RingBuffer.IsFull());
        Assert.IsTrue(RingBuffer.IsEmpty());
        // Reading an empty buffer returns null and leaves Size, IsFull and IsEmpty unchanged.
        DataBuffer = (Acq.Tests.LVAcqDataTest) RingBuffer.Read();
        Assert.IsNull(DataBuffer);
        Assert.IsTrue(RingBuffer.Size==0);
        Assert.IsFalse(RingBuffer.IsFull());
        Assert.IsTrue(RingBuffer.IsEmpty());
      }

      [TestMethod]
      public void TestRreadWritePtrRoll()
      {
        Acq.Tests.LVAcqDataTest DataBuffer  = new RaltaLia.Acq.Tests.LVAcqDataTest();
        Acq.Tests.LVAcqDataTest DataBuffer2  = new RaltaLia.Acq.Tests.LVAcqDataTest();
        Acq.Tests.LVAcqDataTest DataBuffer3  = new RaltaLia.Acq.Tests.LVAcqDataTest();

        DataBuffer[0]=1;
        RingBuffer.Write(DataBuffer);
        Assert.IsTrue(RingBuffer.Size==1);
        Acq.Tests.LVAcqDataTest ToRead = (Acq.Tests.LVAcqDataTest) RingBuffer.Read();
        Assert.IsTrue(RingBuffer.Size==0);
        Assert.IsTrue(RingBuffer.IsEmpty());
        Assert.IsTrue(ToRead[0]==1);

        DataBuffer2[0]=2;
        RingBuffer.Write(DataBuffer2);
        Assert.IsTrue(RingBuffer.Size==1);
        ToRead[0]=0;
        ToRead = (Acq.Tests.LVAcqDataTest) RingBuffer.Read();
        Assert.IsTrue(RingBuffer.Size==0);
        Assert.IsTrue(RingBuffer.IsEmpty());
        Assert.IsTrue(ToRead[0]==2);
        // After the read and write positions have each advanced twice, writing 3, 4 and 5 into the
        // two-item buffer overflows it by one. The reads that follow return 4 and then 5, so the
        // item tagged 3 was dropped.
        DataBuffer[0]=3;
        RingBuffer.Write(DataBuffer);
        DataBuffer2[0]=4;
        RingBuffer.Write(DataBuffer2);
        DataBuffer3[0]=5;
        RingBuffer.Write(DataBuffer3);
        Assert.IsTrue(RingBuffer.Size==2);
        Assert.IsTrue(RingBuffer.IsFull());
        DataBuffer = (Acq.Tests.LVAcqDataTest) RingBuffer.Read();
        Assert.IsTrue(RingBuffer.Size==1);
        Assert.IsTrue(DataBuffer[0]==4);
        DataBuffer2 = (Acq.Tests.LVAcqDataTest) RingBuffer.Read();
        Assert.IsTrue(RingBuffer.Size==0);
        Assert.IsTrue(RingBuffer.IsEmpty());
        Assert.IsTrue(DataBuffer2[0]==5);
      }
   }
}
