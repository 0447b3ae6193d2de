/*
 * Puts ChirpUSBDataReceiver behind IChirpController. The receiver's scope and dual-spectrum
 * notifications become ScopeData and DualSpectrumData, built from its current AcqData and raised
 * as DataReadyScope and DataReadySpectrum. Refresh requests are queued as commands, and Connect
 * and Disconnect keep IsConnected in step with the base connection.
 */
using System;
using RaltaLia.Acq;
using RaltaLia.SyriLio.BeldaVia;
using RaltaLia.SyriLio.BeldaVia.Data;

namespace RaltaLia.Radar.Chirp
{
    /// <summary>
    /// The 9616 chirp over USB, as the factory and the chirp windows know it: the frames read by the
    /// receiver are decoded and handed out through DataReadyScope and DataReadySpectrum.
    /// </summary>
    public class ChirpController : ChirpUSBDataReceiver, IChirpController
    {
        public event EventHandler<DataReadyChirpEventArgs> DataReadyScope;
        public event EventHandler<DataReadyChirpEventArgs> DataReadySpectrum;

        /// <summary>
        /// Subscribing here means every frame the receiver signals is forwarded from construction
        /// onwards.
        /// </summary>
        public ChirpController()
        {
            DataChirpReadyScope += OnDataChirpReadyScope;
            DataChirpReadyDualSpectrum += OnDataChirpReadyDualSpectrum;
        }

        public bool IsConnected { get; set; }

        /// <summary>
        /// Opens both channels; IsConnected tells the result.
        /// </summary>
        public new bool Connect()
        {
            // Because new hides the base method, a caller that holds a ChirpUSBDataReceiver
            // reference reaches base.Connect directly and IsConnected is not updated.
            IsConnected = base.Connect();
            return IsConnected;
        }

        public new void Disconnect()
        {
            base.Disconnect();
            IsConnected = false;
        }

        public void RefreshScope()
        {
            AddCommand(ChirpCommand.RefreshScope());
        }

        public void RefreshSpectrum()
        {
            AddCommand(ChirpCommand.RefreshSpectrum());
        }

        public void SetStatusRtmScopeProbe(int probeId, bool status)
        {
            throw new NotImplementedException("Cette méthode n'est pas utilisée dans SYRILIO");
        }

        public void AddBuffer(LVAcqDataBuffer buffer)
        {
            throw new NotImplementedException("Cette méthode n'est pas utilisée dans SYRILIO");
        }

        /// <summary>
        /// Disposing only disconnects, which also sets IsConnected back to false.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
        }

        private void OnDataChirpReadyScope(object sender, EventArgs e)
        {
            // AcqData is read when the event fires; ?.Invoke skips raising the event when nobody
            // has subscribed.
            ScopeData data = new ScopeData();
            data.SetBuffer(AcqData);
            DataReadyScope?.Invoke(this, new DataReadyChirpEventArgs(data));
        }

        private void OnDataChirpReadyDualSpectrum(object sender, EventArgs e)
        {
            DualSpectrumData data = new DualSpectrumData();
            data.SetBuffer(AcqData);
            DataReadySpectrum?.Invoke(this, new DataReadyChirpEventArgs(data));
        }
    }
}
