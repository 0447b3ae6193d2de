/*
 * Declares a chirp device controller that is also a buffer controller: connection handling, scope
 * and spectrum data-ready events, short-valued settings, refresh calls and firmware upload.
 */
using System;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia;

public interface IChirpController : IController, IBufferController
{
	/// <summary>
	/// Has a setter, so the state can be changed outside Connect and Disconnect.
	/// </summary>
	bool IsConnected { get; set; }

	event EventHandler<DataReadyChirpEventArgs> DataReadyScope;

	event EventHandler<DataReadyChirpEventArgs> DataReadySpectrum;

	bool Connect();

	void Disconnect();

	void Origin(short data);

	void Span(short data);

	void Modulation(short data);

	void IFChirpOutput(short data);

	void MonitorAOutput(short data);

	void MonitorBOutput(short data);

	void Domain(short data);

	void BT(short data);

	void WeightingWindow(short data);

	void ScopeTimebase(short data);

	void RefreshScope();

	void ScopeProbe1(short data);

	void ScopeProbe2(short data);

	void ScopeExternalTrig(short data);

	void SpectrumProbe1(short data);

	void SpectrumProbe2(short data);

	void RefreshSpectrum();

	void SetStatusRtmScopeProbe(int probeId, bool status);

	void UpdateFirmware(byte[] data);
}
