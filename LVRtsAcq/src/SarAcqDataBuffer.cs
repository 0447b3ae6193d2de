/*
 * Buffers raw frames in a first-in, first-out queue and hands them out one per read, on top of the
 * base class's pointers and counters. Write copies each frame into the queue, advances the write
 * pointer, keeps the size no larger than the allocated size and signals the data-received event.
 * ReadAll waits on the base events, copies the oldest frame into the slot at the write pointer and
 * resets the event. A background thread signals the event again every 25 ms while frames remain,
 * so later reads are not left waiting on a queue that still holds frames.
 */
#define TRACE
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Permissions;
using System.Threading;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia;

public class SarAcqDataBuffer : LVAcqDataBuffer
{
	protected Thread dataManager;

	/// <summary>
	/// Copied frames waiting for ReadAll, oldest first; Write adds to it and each ReadAll takes
	/// one.
	/// </summary>
	protected ArrayList dataInQueue = new ArrayList();

	protected bool dataManagerIsAlive = true;

	public SarAcqDataBuffer(Type type, int size)
		: base(type, size)
	{
		dataManager = new Thread(ManageDataInQueue);
		dataManager.IsBackground = true;
		dataManager.Start();
	}

	public SarAcqDataBuffer(Type type, int size, bool allowReception)
		: base(type, size, allowReception)
	{
		dataManager = new Thread(ManageDataInQueue);
		dataManager.IsBackground = true;
		dataManager.Start();
	}

	public override void Stop()
	{
		base.Stop();
		// The data thread checks this flag after each 25 ms sleep and then ends.
		dataManagerIsAlive = false;
	}

	public override ArrayList ReadAll(int timeOut)
	{
		ArrayList arrayList = new ArrayList();
		base.AllowDataReception = true;
		int eventIndex;
		if (timeOut != -1)
		{
			// A timeout of -1 means wait with no limit.
			eventIndex = WaitHandle.WaitAny(mEvents, timeOut);
		}
		else
		{
			eventIndex = WaitHandle.WaitAny(mEvents);
		}
		switch (eventIndex)
		{
		default:
			if (eventIndex == WaitHandle.WaitTimeout)
			{
				throw new Exception("Le Time out de " + timeOut + "ms a été atteint !");
			}
			break;
		case 0:
			lock (mDataList)
			{
				mDataReceivedEvent.Reset();
				if (dataInQueue.Count == 0)
				{
					// Trace.WriteLine is compiled in only because TRACE is defined at the top of
					// this file.
					System.Diagnostics.Trace.WriteLine("!!!! No Data Ready !!!!");
					// An empty queue gives null, not an empty list.
					return null;
				}
				byte[] frame = (byte[])dataInQueue[0];
				dataInQueue.RemoveAt(0);
				object slot = mDataList[mWritePtr];
				((LVAcqData)slot).Assign(frame);
				arrayList.Add(slot);
			}
			break;
		case 1:
			mAcquisitionEndEvent.Reset();
			break;
		}
		return arrayList;
	}

	public override void Write(byte[] rawData, int sourceIndex, int length)
	{
		if (!base.AllowDataReception)
		{
			return;
		}
		lock (mDataList)
		{
			object lockObject = mSizeLock;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(lockObject, ref lockTaken);
				// When full, the oldest entry is dropped by moving the read pointer; with the size
				// of 1 that the providers use, every write after the first takes the size from 1
				// to 0 and back to 1.
				if (mSize == mAllocatedSize)
				{
					lock (mReadPtrLock)
					{
						mReadPtr = ComputeNextValue(mReadPtr);
					}
					mSize--;
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(lockObject);
				}
			}
			byte[] frame = new byte[length];
			Array.Copy(rawData, sourceIndex, frame, 0, length);
			dataInQueue.Add(frame);
			lockObject = mWritePtrLock;
			lockTaken = false;
			try
			{
				Monitor.Enter(lockObject, ref lockTaken);
				mWritePtr = ComputeNextValue(mWritePtr);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(lockObject);
				}
			}
			lockObject = mSizeLock;
			lockTaken = false;
			try
			{
				Monitor.Enter(lockObject, ref lockTaken);
				if (mSize < mAllocatedSize)
				{
					mSize++;
				}
				mDataReceivedEvent.Set();
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(lockObject);
				}
			}
		}
	}

	private void ManageDataInQueue()
	{
		while (dataManagerIsAlive)
		{
			if (dataInQueue.Count != 0)
			{
				mDataReceivedEvent.Set();
			}
			Thread.Sleep(25);
		}
	}
}
