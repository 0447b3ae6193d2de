// Namespaces that the code only imports: a using of a namespace that holds no type does not compile.
namespace RaltaLia.X { internal static class NamespaceX { } }
namespace RaltaLia.X.Settings { internal static class NamespaceXSettings { } }
namespace RaltaLia.Utilitaries { internal static class NamespaceUtilitaries { } }
namespace RaltaLia.Utilitaries.ValuesTypes { internal static class NamespaceValuesTypes { } }
namespace RaltaLia.Widgets { internal static class NamespaceWidgets { } }
namespace RaltaLia.Tools { internal static class NamespaceTools { } }
namespace RaltaLia.AcqInterfaces.Data { internal static class NamespaceAcqInterfacesData { } }
namespace RaltaLia.AcqInterfaces.Protocols { internal static class NamespaceAcqInterfacesProtocols { } }
namespace RaltaLia.Common { internal static class NamespaceCommon { } }
namespace RaltaLia.Legacy { internal static class NamespaceLegacy { } }
namespace RaltaLia.Ctrl { internal static class NamespaceCtrl { } }
namespace RaltaLia.Windows { internal static class NamespaceWindows { } }
namespace RaltaLia.LocalizationInterfaces { internal static class NamespaceLocalizationInterfaces { } }
namespace RaltaLia.Streams { internal static class NamespaceStreams { } }
