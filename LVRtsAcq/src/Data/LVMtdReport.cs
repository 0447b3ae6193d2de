/*
 * Extends LVRadarReport with a report type and coordinates, all fixed at construction and
 * read-only afterwards.
 */
using System;
using System.Drawing;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    public class LVMtdReport : LVRadarReport
    {
        public enum Type
        {
            /// <summary>
            /// These numbers match byte 5 of an MTD report, which LVMtdData casts straight to this
            /// enum.
            /// </summary>
            Target = 0, Primitive = 1
        };

        private Type mReportType;
        private PointF mCoordinates;

        public LVMtdReport(int id, LVReportAction action, Type reportType, PointF coordinates)
            : base(id, action)
        {
            mReportType = reportType;
            mCoordinates = coordinates;
        }

        public PointF Coordinates
        {
            get
            {
                return mCoordinates;
            }
        }

        public Type ReportType
        {
            get
            {
                return mReportType;
            }
        }
    }
}
