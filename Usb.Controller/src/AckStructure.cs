namespace Usb.Controller
{
    /// <summary>
    /// Acknowledge structure.  Transducer acknowledge format:
    /// [Header][Length][Id][Dummy][Dummy][Dummy][Dummy][CRC]
    /// </summary>
    public enum AckStructure
    {
        /// <summary>
        /// Header index.
        /// </summary>
        Header = 0,

        /// <summary>
        /// Length index.
        /// </summary>
        Length = 1, 

        /// <summary>
        /// Id index.
        /// </summary>
        Id = 2, 

        /// <summary>
        /// Data start index.
        /// </summary>
        Data = 3,

        /// <summary>
        /// CRC index.
        /// </summary>
        CRC = 4,
    }
}
