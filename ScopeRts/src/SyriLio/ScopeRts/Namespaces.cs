// Namespaces that the ScopeRts code only imports: a using of a namespace that holds no type does not compile.
namespace RaltaLia.SyriLio.ScopeRts.LocalExceptions { internal static class NamespaceLocalExceptions { } }
namespace RaltaLia.Instruments.Scope.SubClasses { internal static class NamespaceSubClasses { } }
namespace RaltaLia.SyriLio.BeldaVia.Importation { internal static class NamespaceImportation { } }
namespace RaltaLia.Acq.Rt { internal static class NamespaceRt { } }
