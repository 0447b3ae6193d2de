namespace RaltaLia.Instruments.Tests
{
    /// <summary>
    /// This is a dummy class that inherits from LVInstrument and 
    /// is only used for test purpose.
    /// </summary>
    public class SomeLVInstrument : LVInstrument
    {
        #region Constructor
        /// <summary>
        /// Passes null to the base constructor so the instrument needs no outside configuration.
        /// </summary>
        public SomeLVInstrument() : base(null) { }
        #endregion
    }
}
