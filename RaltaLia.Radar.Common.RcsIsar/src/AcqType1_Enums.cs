namespace RaltaLia.Radar.Common.RcsIsar
{
    /// <summary>
    /// Enum indicating the processing step of a thread.
    /// </summary>
    public enum ProcessStepEnum
    {
        /// <summary>
        /// Initialization of a thread.
        /// </summary>
        Init = 0,

        /// <summary>
        /// Data acquisition or data processing step.
        /// </summary>
        Process,
        
        /// <summary>
        /// Thread ending or termination step.
        /// </summary>
        End,
        
        /// <summary>
        /// End step when an error occurs during the thread processing.
        /// </summary>
        Cancel
    }

    /// <summary>
    /// Enum indicating the type of acquisitions (measurements) being acquired or analyzed.
    /// </summary>
    public enum AcqTypeEnum
    {
        /// <summary>
        /// No acquisition type has been set.
        /// </summary>
        None = 0,

        /// <summary>
        /// Target acquisition type (object that we are measuring).
        /// </summary>
        Target,

        /// <summary>
        /// Clutter acquisition type (static background acquisition).
        /// </summary>
        Clutter,

        /// <summary>
        /// Reference acquisition type used in 2-step measurement method.
        /// </summary>
        Reference
    }
}
