using System;
using System.Threading;

namespace RaltaLia.Acq
{
    /// <summary>
    /// Reads an acquisition provider on its own thread and hands every batch to a callback. The
    /// thread waits until ResumeThread, then gets its provider and reads until stopped.
    /// </summary>
    public class LVAcqClient : IAcqClient
    {
        private InitializeAcq mInitializeAcq;
        private UpdateData mUpdateData;
        private ManualResetEvent mRunEvent = new ManualResetEvent(false);
        private volatile bool mStopped;

        public LVAcqClient(InitializeAcq initializeAcq, UpdateData updateData)
            : this("LVAcqClient", initializeAcq, updateData)
        {
        }

        /// <param name="threadName">Name of the thread, which the callbacks can test.</param>
        public LVAcqClient(string threadName, InitializeAcq initializeAcq, UpdateData updateData)
        {
            mInitializeAcq = initializeAcq;
            mUpdateData = updateData;
            Thread thread = new Thread(Run);
            thread.Name = threadName;
            thread.IsBackground = true;
            thread.Start();
        }

        public void ResumeThread()
        {
            mRunEvent.Set();
        }

        public void SuspendThread()
        {
            mRunEvent.Reset();
        }

        public void StopThread()
        {
            mStopped = true;
            mRunEvent.Set();
        }

        /// <summary>
        /// Ends the thread, as StopThread.
        /// </summary>
        public void Exit()
        {
            StopThread();
        }

        private void Run()
        {
            mRunEvent.WaitOne();
            if (mStopped)
                return;
            IAcqDataProvider provider = mInitializeAcq();
            while (true)
            {
                mRunEvent.WaitOne();
                if (mStopped)
                    return;
                try
                {
                    mUpdateData(provider.GetData());
                }
                catch (Exception) when (mStopped)
                {
                    // A read still waiting when the client was stopped may end with its server, and
                    // a delivery then still waiting for its window may find it closed.
                    return;
                }
            }
        }
    }
}
