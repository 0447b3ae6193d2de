// The 010 Acq tests import these framework namespaces; declared here until RaltaLia holds types
// in them (RaltaLia.Collections comes with the framework core).
namespace RaltaLia.Streams { }
namespace RaltaLia.Collections { }
namespace RaltaLia.Ctrl { }
