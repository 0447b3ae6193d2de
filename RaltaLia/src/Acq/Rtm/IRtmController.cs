namespace RaltaLia.Acq.Rtm
{
    /// <summary>
    /// The RTM (real-time module): the training hardware that holds the module registers and
    /// streams the acquisition frames.
    /// </summary>
    public interface IRtmController
    {
        bool IsConnected { get; }

        /// <summary>
        /// Connects to the RTM at <paramref name="ip"/>; throws LVRtmException when it cannot.
        /// </summary>
        void Connect(string ip);

        /// <summary>
        /// Has the RTM send its frames to <paramref name="port"/> and routes them to the buffers.
        /// </summary>
        void OpenAcqPort(int port);

        void Disconnect();

        ControllerType GetControllerType();

        /// <summary>
        /// Reads <paramref name="count"/> 32-bit words of RTM memory from <paramref name="address"/>.
        /// </summary>
        uint[] ReadMemory(uint address, int count);
    }
}
