namespace RaltaLia.Radar.Common.RcsIsar
{
    /// <summary>
    /// Class common to all the RcsIsar project.
    /// </summary>
    public static class RcsIsarCommon
    {
        /// <summary>
        /// State of the process.
        /// </summary>
        public enum AcqStateEnum
        {
            /// <summary>
            /// No acquisition or data.
            /// </summary>
            Empty,

            /// <summary>
            /// Data from file.
            /// </summary>
            File,

            /// <summary>
            /// Acquired new data following the user settings.
            /// </summary>
            Acquisition
        }
    }
}
