using System;
using System.Windows.Forms;
using RaltaLia.Instruments.Scope;

namespace RaltaLia.SyriLio.ScopeRts
{
    /// <summary>
    /// Start of the scope program: ScopeRts.exe &lt;acquisition URI&gt; &lt;parent window handle&gt;, as
    /// LVModule.StartInstrument starts it for the analog pulse radar, the module that knows the scope.
    /// </summary>
    public static class ScopeRtsProgram
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            ScopeRtsModule module = new ScopeRtsModule((IntPtr)Convert.ToInt64(args[1]), ScopeRtsModule.ModuleType.Apr, args[0]);
            module.Initialize();
            Scope scope = new Scope(module, args[0], args[1]);
            module.StartThreadAcq(module.moduleType);
            scope.run();
        }
    }
}
