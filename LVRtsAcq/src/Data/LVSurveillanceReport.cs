/*
 * Extends LVRadarReport with orientation, track, state and coordinates, all fixed at construction
 * and read-only afterwards.
 */
using System;
using System.Drawing;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    [Serializable]
    public class LVSurveillanceReport : LVRadarReport
    {
        private int mOrientation, mTrack, mState;
        private PointF mCoordinates;

        /// <summary>
        /// Argument order matters: LVSurveillanceData passes report bytes 8-9, 10 and 11 as
        /// orientation, track and state, and passes the integer coordinates widened to float.
        /// </summary>
        public LVSurveillanceReport(int id, LVReportAction action, int orientation, int track, int state, PointF coordinates)
            : base(id, action)
        {
            mOrientation = orientation;
            mTrack = track;
            mState = state;
            mCoordinates = coordinates;
        }

        public PointF Coordinates
        {
            get
            {
                return mCoordinates;
            }
        }

        public int Orientation
        {
            get
            {
                return mOrientation;
            }
        }

        public int State
        {
            get
            {
                return mState;
            }
        }

        public int Track
        {
            get
            {
                return mTrack;
            }
        }
    }
}
