/*
 * Carries one LVAcqData result to event handlers; Data returns the very instance given to the
 * constructor, with no copy.
 */
using RaltaLia.Acq;
using RaltaLia.SyriLio.Global.Common;
using System;

namespace RaltaLia.SyriLio.BeldaVia
{
    public class DataReadyChirpEventArgs : EventArgs
    {
        LVAcqData data;

        public DataReadyChirpEventArgs(LVAcqData dataChirp)
        {
            data = dataChirp;
        }

        public LVAcqData Data
        {
            get
            {
                return data;
            }
        }
    }
}
