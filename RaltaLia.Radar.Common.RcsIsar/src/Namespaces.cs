// Namespaces that this module only imports: a using of a namespace that holds no type does not compile.
namespace RaltaLia.Acq.Data { internal static class NamespaceAcqData { } }
namespace RaltaLia.RadarCommon.Acq { internal static class NamespaceRadarCommonAcq { } }
