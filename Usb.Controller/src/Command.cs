namespace Usb.Controller
{
    /// <summary>
    /// Class encapsulating the command to be sent to Transducer.
    /// </summary>
    public class Command
    {
        /// <summary>
        /// Command constructor.
        /// </summary>
        /// <param name="id">Command id.</param>
        public Command(byte id) :
            this(id, CommandFactory.DUMMY_DATA, 6)
        {
            // The chained constructor has already set Id, so this assignment repeats it; the
            // default packet length is 6 bytes with DUMMY_DATA as data.
            Id = id;
        }

        /// <summary>
        /// Command constructor.
        /// </summary>
        /// <param name="id">Command id.</param>
        /// <param name="data">Command data.  Same for all commands: dummy value.</param>
        public Command(byte id, int data) :
            this(id, data, 6)
        {
            // Id is already set by the chained constructor; only the length is defaulted here, to
            // 6.
            Id = id;
        }

        /// <summary>
        /// Command constructor.
        /// </summary>
        /// <param name="id">Command id.</param>
        /// <param name="data">Command data.  Same for all commands: dummy value.</param>
        /// <param name="length">Command length.</param>
        public Command(byte id, int data, int length)
        {
            // Length must be at least 4 so the header, length, id and CRC slots fit; smaller
            // values make packet building fail.
            Id = id;
            Data = data;
            Length = length;
        }

        /// <summary>
        /// Command id property.
        /// </summary>
        public byte Id { get; set; }

        /// <summary>
        /// Command data.  Same for all commands: dummy value.
        /// </summary>
        public int Data { get; set; }

        /// <summary>
        /// Command length.
        /// </summary>
        public int Length { get; set; }
    }
}
