/*
 * Defines the action shared by MTD and surveillance reports, plus an abstract base holding a
 * report id and an action, both set once in the constructor.
 */
using System;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    public enum LVReportAction
    {
        /// <summary>
        /// Add = 1 is the byte value that the packet parsers test to choose the longer report
        /// layout.
        /// </summary>
        Remove = 0, Add = 1
    };

    [Serializable]
    public abstract class LVRadarReport
    {
        private int mId;
        private LVReportAction mAction;

        public LVRadarReport(int id, LVReportAction action)
        {
            mId = id;
            mAction = action;
        }

        public int Id
        {
            get
            {
                return mId;
            }
        }

        public LVReportAction Action
        {
            get
            {
                return mAction;
            }
        }
    }
}
