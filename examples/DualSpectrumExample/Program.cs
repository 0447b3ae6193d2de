using System;
using System.Windows.Forms;
using DualSpectrum;
using RaltaLia.Radar.Chirp;

namespace DualSpectrumExample
{
    /// <summary>
    /// Shows the dual spectrum window of the chirp unit found on USB.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            ChirpController controller = new ChirpController();
            controller.Connect();
            DualSpectrumModule module = new DualSpectrumModule(controller);
            Application.Run(module.ModuleForm);
            controller.Disconnect();
        }
    }
}
