// Namespaces that the module's files only import: a using of a namespace that holds no type does not compile.
namespace RaltaLia.RadarDisplay { internal static class NamespaceRadarDisplay { } }
namespace LVRadarDisplay { internal static class NamespaceLVRadarDisplay { } }
namespace RaltaLia.Radar.LVRadarDisplay { internal static class NamespaceLVRadarDisplay { } }
namespace RaltaLia.Radar.ScopeRts { internal static class NamespaceScopeRts { } }
namespace RaltaLia.SyriLio.LVRadarDisplay { internal static class NamespaceLVRadarDisplay { } }
namespace RaltaLia.SyriLio.ScopeRts { internal static class NamespaceScopeRts { } }
