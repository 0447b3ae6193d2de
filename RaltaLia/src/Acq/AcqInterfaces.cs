using System;

namespace RaltaLia.Acq
{
    /// <summary>
    /// Component of the acquisition that holds a resource to release.
    /// </summary>
    public interface IController : IDisposable
    {
    }

    /// <summary>
    /// Routes received frames to the buffers of their data type.
    /// </summary>
    public interface IBufferController
    {
        void AddBuffer(LVAcqDataBuffer buffer);
    }

    /// <summary>
    /// Reads and writes RTM parameters and talks to the USB devices behind the RTM.
    /// </summary>
    public interface IIo
    {
        void Write(object param, object value);

        object Read(object param);

        void SetParameterInfoProvider(Rtm.LVRtmParameterInfoProvider infoProvider);

        void WriteFtdi(byte[] packet, string deviceId);

        void WriteCP210X(byte[] packet, string deviceId);

        byte[] ReadFtdi(string command, string deviceId, int nbBytes, ref int errorCode);

        byte[] ReadCP210X(string command, string deviceId, int nbBytes, ref int errorCode);
    }

    /// <summary>
    /// Connects test points to the probes of an instrument (1 = scope).
    /// </summary>
    public interface IProbeController
    {
        void SetProbe(int idProbe, int idInstrument, int idModule, int idTestPoint);

        void RemoveProbe(int idProbe, int idInstrument, int idModule, int idTestPoint);

        void RemoveAllProbes();

        void RemoveAllProbes(int idInstrument);
    }

    public interface IAcqDataProvider
    {
        LVAcqData[] GetData();
    }

    public interface IBasicAcqDataProvider : IAcqDataProvider
    {
        /// <summary>
        /// Starts receiving frames of <paramref name="dataType"/> in a buffer of <paramref name="bufferSize"/> frames.
        /// </summary>
        void InitDataReception(Type dataType, int bufferSize);
    }

    /// <summary>
    /// Client that reads an acquisition provider on its own thread.
    /// </summary>
    public interface IAcqClient
    {
    }

    /// <summary>
    /// Gives the provider an acquisition client reads from.
    /// </summary>
    public delegate IAcqDataProvider InitializeAcq();

    /// <summary>
    /// Receives the frames an acquisition client has read.
    /// </summary>
    public delegate void UpdateData(LVAcqData[] data);
}
