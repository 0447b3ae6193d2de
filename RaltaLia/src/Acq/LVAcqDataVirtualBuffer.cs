using System.Collections;

namespace RaltaLia.Acq
{
    /// <summary>
    /// Registry of the buffers that receive each kind of frame, keyed by acquisition key.
    /// </summary>
    public class LVAcqDataVirtualBuffer
    {
        private Hashtable mBuffers = new Hashtable();

        public void AddBuffer(LVAcqDataBuffer buffer)
        {
            lock (mBuffers)
            {
                ArrayList list = (ArrayList)mBuffers[buffer.GetAcqKey()];
                if (list == null)
                    mBuffers[buffer.GetAcqKey()] = list = new ArrayList();
                list.Add(buffer);
            }
        }

        public void RemoveBuffer(LVAcqDataBuffer buffer)
        {
            lock (mBuffers)
            {
                ArrayList list = (ArrayList)mBuffers[buffer.GetAcqKey()];
                if (list != null)
                    list.Remove(buffer);
            }
        }

        /// <summary>
        /// Returns a copy of the buffers registered under <paramref name="key"/>, in the order added.
        /// </summary>
        public ArrayList FindBuffers(int key)
        {
            lock (mBuffers)
            {
                ArrayList list = (ArrayList)mBuffers[key];
                return list == null ? new ArrayList() : new ArrayList(list);
            }
        }
    }
}
