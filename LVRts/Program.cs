using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RaltaLia.Components;
using RaltaLia.LVFaultManager.Server;
using RaltaLia.Localization;
using RaltaLia.RadarCommon;

namespace RaltaLia.LVRts
{
    /// <summary>
    /// The trainer's application: RadarApp with its probe icons and cursors in this assembly
    /// (RaltaLia.LVRts.Resources.*) and its link to the fault manager.
    /// </summary>
    public class LVRtsApp : RadarApp
    {
        public LVRtsApp()
        {
            LVRtsSettings settings = (LVRtsSettings)Settings;
            faultClient = new LVFaultManagerClient((string)settings[LVRtsSettings.Setting.FaultManagerAddress].Value,
                (int)settings[LVRtsSettings.Setting.PortNumber].Value, (bool)settings[LVRtsSettings.Setting.EnableFaultManager].Value,
                (ContractVersion)settings[LVRtsSettings.Setting.ContractVersion].Value);
        }

        public override void Dispose()
        {
            faultClient.Dispose();
            base.Dispose();
        }
    }

    public static class Program
    {
        /// <summary>Module classes by command-line word; each lives in the assembly named after its namespace.</summary>
        private static readonly Dictionary<string, string> Modules = new Dictionary<string, string>
        {
            { "apr", "RaltaLia.Radar.AnalogPulseRadar.LVAprModule" },
            { "dpr", "RaltaLia.Radar.DigitalPulseRadar.LVDprModule" },
            { "rcs", "RaltaLia.Radar.Common.RcsIsar.RcsModule" }
        };

        /// <summary>
        /// LVRts.exe apr|dpr|rcs [standalone]: starts the module (connected to the RTM unless
        /// standalone) in its main window; a CloseAppRequest ends the program.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0 || !Modules.TryGetValue(args[0].ToLowerInvariant(), out string name))
            {
                Console.Error.WriteLine("Usage: LVRts.exe " + string.Join("|", Modules.Keys) + " [standalone]");
                return 1;
            }
            Type type = Type.GetType(name + ", " + name.Substring(0, name.LastIndexOf('.')));
            if (type == null)
            {
                Console.Error.WriteLine("Module " + args[0] + " (" + name + ") is not built.");
                return 1;
            }
            Application.EnableVisualStyles();
            XMLLVRtsSettings.CreateXMLUserSettings();
            LVLanguage.SetLanguage(XMLLVRtsSettings.GetLanguage());
            try
            {
                LVRtsApp app = new LVRtsApp();
                LVModule module = (LVModule)Activator.CreateInstance(type);
                app.CurrentModule = module;
                module.ConnectionMode = args.Length > 1 && args[1] == "standalone" ? ModuleConnectionMode.StandAlone : ModuleConnectionMode.Communication;
                module.Initialize();
                LVSplasher.Close();
                app.MainForm = module.ModuleForm;
                Application.Run(app.MainForm);
                module.Dispose();
            }
            catch (CloseAppRequest)
            {
            }
            return 0;
        }
    }
}
