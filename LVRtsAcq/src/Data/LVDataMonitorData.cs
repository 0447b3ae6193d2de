/*
 * Parses a monitor packet in which byte 0 gives the number of monitor blocks and byte 1 the number
 * of values per block. The indexer walks the blocks, compares the requested index with each
 * block's first byte and decodes the matching block into an LVDataMonitorChannel. Nothing is
 * cached, so each lookup parses the buffer again.
 */
using System;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    [Serializable]
    public class LVDataMonitorData : LVAcqData
    {
        private const int NB_DATA = 64;
        /// <summary>
        /// 1168 = 4 + 3 × 388, which leaves room for three blocks of 64 values.
        /// </summary>
        private const int NB_BYTES = 1168;

        public LVDataMonitorData()
            : base(LVAcqDataType.DATA_MONITOR, NB_BYTES)
        {
        }

        public int NbMonitor
        {
            get
            {
                return mData[0];
            }
        }

        public int NbValues
        {
            get
            {
                return mData[1];
            }
        }

        public override Object Clone()
        {
            return null;
        }

        /// <summary>
        /// The index is a monitor id matched against block contents, not a position; the result is
        /// null when no complete block carries that id.
        /// </summary>
        public LVDataMonitorChannel this[int index]
        {
            get
            {
                int offset = 0;

                short[] values = new short[NbValues];
                int[] thresholdValues = new int[NbValues];

                for (int iterMonitor = 0; iterMonitor < NbMonitor; iterMonitor++)
                {
                    // Each block is a 4-byte header, N big-endian shorts (2N bytes) and N 4-byte
                    // thresholds, so it spans 4 × (1 + N + N/2) bytes. Example: N = 64 gives 388,
                    // so block 0 starts at 4 and block 1 at 392.
                    offset = 4 * (1 + iterMonitor * (1 + NbValues + (NbValues / 2)));

                    // The search stops at the first block that would run past the buffer, so
                    // blocks after it are never searched.
                    if (offset + 4 * (1 + NbValues + (NbValues / 2)) > mData.Length)
                    {
                        break;
                    }

                    if (index == mData[offset])
                    {
                        // Byte 4 + 2i + 1 goes into the short's first byte, so on a little-endian
                        // host the points read as big-endian; example: 0x01, 0x2C reads as 300.
                        short fftPoint;
                        for (int i = 0; i < NbValues; i++)
                        {
                            fftPoint = 0;
                            unsafe
                            {
                                // 1er niveau: 4 entier dans le pkt, 2eme niveau: 2 octets de poid fort/faible, 3eme niveau nleme item
                                *((byte*)&fftPoint) = mData[offset + (4 + (i * 2)) + 1];
                                *(((byte*)&fftPoint) + 1) = mData[offset + (4 + (i * 2))];
                            }

                            values[i] = fftPoint;
                        }

                        // On pointe sur la section Seuils
                        offset += 4 * (NbValues / 2);
                        // The step of 4 × (N/2) equals the 2N bytes of points only for even N;
                        // thresholds are copied in stored byte order, which on a little-endian
                        // host means little-endian.
                        int threshold;
                        for (int i = 0; i < NbValues; i++)
                        {
                            threshold = 0;
                            unsafe
                            {
                                // 4octets, mais c'est dingue dans l'autre sens, c'est dans l'ordre inverse maintenant! soit le MSB en "dernier"
                                *((byte*)&threshold) = mData[offset + (4 + (i * 4))];
                                *(((byte*)&threshold) + 1) = mData[offset + (4 + (i * 4)) + 1];
                                *(((byte*)&threshold) + 2) = mData[offset + (4 + (i * 4)) + 2];
                                *(((byte*)&threshold) + 3) = mData[offset + (4 + (i * 4)) + 3];
                            }

                            thresholdValues[i] = threshold;
                        }

                        return new LVDataMonitorChannel(values, thresholdValues);
                    }
                }

                return null;
            }
        }
    }
}
