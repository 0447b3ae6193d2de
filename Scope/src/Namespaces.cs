// Namespaces that the scope code only imports: a using of a namespace that holds no type does not compile.
namespace RaltaLia.Instruments.Scope.MathProperties { internal static class NamespaceMathProperties { } }
namespace RaltaLia.Instruments.Scope.Interface { internal static class NamespaceInterface { } }
namespace RaltaLia.Instruments.Scope.Module { internal static class NamespaceModule { } }
namespace RaltaLia.Instruments.Scope.InstrumentUserControl { internal static class NamespaceInstrumentUserControl { } }
namespace RaltaLia.Instruments.ScriptObject { internal static class NamespaceScriptObject { } }
namespace RaltaLia.Acq.Devices { internal static class NamespaceDevices { } }
namespace RaltaLia.Acq.Devices.Impl { internal static class NamespaceImpl { } }
