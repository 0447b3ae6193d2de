using System;
using System.Collections;
using System.Threading;

namespace RaltaLia.Acq
{
    /// <summary>
    /// Ring of frames of one data type: writers copy raw frames in, overwriting the oldest when the
    /// ring is full; readers block until frames arrive.
    /// </summary>
    public class LVAcqDataBuffer
    {
        protected Type mType;
        protected ArrayList mDataList;
        protected int mReadPtr;
        protected int mWritePtr;
        protected int mSize;
        protected int mAllocatedSize;
        protected object mSizeLock = new object();
        protected object mReadPtrLock = new object();
        protected object mWritePtrLock = new object();
        protected ManualResetEvent mDataReceivedEvent = new ManualResetEvent(false);
        protected ManualResetEvent mAcquisitionEndEvent = new ManualResetEvent(false);
        protected WaitHandle[] mEvents;
        private bool mAllowDataReception;

        public LVAcqDataBuffer(Type type, int size)
            : this(type, size, true)
        {
        }

        /// <param name="allowReception">False drops written frames until AllowDataReception is set.</param>
        public LVAcqDataBuffer(Type type, int size, bool allowReception)
        {
            mType = type;
            mAllocatedSize = size;
            mAllowDataReception = allowReception;
            mDataList = new ArrayList(size);
            for (int i = 0; i < size; i++)
                mDataList.Add(Activator.CreateInstance(type));
            mEvents = new WaitHandle[] { mDataReceivedEvent, mAcquisitionEndEvent };
        }

        public bool AllowDataReception
        {
            get { return mAllowDataReception; }
            set { mAllowDataReception = value; }
        }

        public LVAcqDataType GetDataType()
        {
            return ((LVAcqData)mDataList[0]).DataType;
        }

        /// <summary>
        /// Key under which frames for this buffer are routed: its data type.
        /// </summary>
        public int GetAcqKey()
        {
            return (int)GetDataType();
        }

        /// <summary>
        /// Copies a frame into a fresh slot, so the caller may reuse <paramref name="rawData"/>
        /// and frames already read are never changed.
        /// </summary>
        public virtual void Write(byte[] rawData, int sourceIndex, int length)
        {
            if (!mAllowDataReception)
                return;
            LVAcqData data = (LVAcqData)Activator.CreateInstance(mType);
            data.Assign(rawData, sourceIndex, length);
            lock (mDataList)
            {
                if (mSize == mAllocatedSize)
                {
                    mReadPtr = ComputeNextValue(mReadPtr);
                    mSize--;
                }
                mDataList[mWritePtr] = data;
                mWritePtr = ComputeNextValue(mWritePtr);
                mSize++;
                mDataReceivedEvent.Set();
            }
        }

        /// <summary>
        /// Waits for the oldest frame and returns it.
        /// </summary>
        public object Read()
        {
            return Read(Timeout.Infinite);
        }

        /// <summary>
        /// Waits at most <paramref name="timeOut"/> ms for the oldest frame; throws on time-out,
        /// returns null when the acquisition was stopped.
        /// </summary>
        public object Read(int timeOut)
        {
            while (true)
            {
                int num = WaitHandle.WaitAny(mEvents, timeOut);
                if (num == WaitHandle.WaitTimeout)
                    throw new Exception("Le Time out de " + timeOut + "ms a été atteint !");
                if (num == 1)
                    return null;
                lock (mDataList)
                {
                    if (mSize == 0)
                    {
                        mDataReceivedEvent.Reset();
                        continue;
                    }
                    object data = mDataList[mReadPtr];
                    mReadPtr = ComputeNextValue(mReadPtr);
                    if (--mSize == 0)
                        mDataReceivedEvent.Reset();
                    return data;
                }
            }
        }

        /// <summary>
        /// Waits for frames and returns all the pending ones, oldest first.
        /// </summary>
        public ArrayList ReadAll()
        {
            return ReadAll(Timeout.Infinite);
        }

        /// <summary>
        /// Waits at most <paramref name="timeOut"/> ms (-1: no limit) and returns the pending frames,
        /// oldest first; empty on time-out or stop.
        /// </summary>
        public virtual ArrayList ReadAll(int timeOut)
        {
            ArrayList list = new ArrayList();
            int num = WaitHandle.WaitAny(mEvents, timeOut);
            if (num == 1)
                mAcquisitionEndEvent.Reset();
            if (num != 0)
                return list;
            lock (mDataList)
            {
                for (; mSize > 0; mSize--)
                {
                    list.Add(mDataList[mReadPtr]);
                    mReadPtr = ComputeNextValue(mReadPtr);
                }
                mDataReceivedEvent.Reset();
            }
            return list;
        }

        /// <summary>
        /// Ends the acquisition: waiting readers return.
        /// </summary>
        public virtual void Stop()
        {
            mAcquisitionEndEvent.Set();
        }

        protected int ComputeNextValue(int value)
        {
            return (value + 1) % mAllocatedSize;
        }
    }
}
