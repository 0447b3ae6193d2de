namespace RaltaLia.Tests
{
    /// <summary>
    /// This is a dummy class that inherits from LVApp and 
    /// is only used for test purpose.
    /// </summary>
    public class SomeLVApp : LVApp
    {
        /// <summary>
        /// Constructing an instance registers it with LVApp, which GetApp and InstanceCount rely
        /// on.
        /// </summary>
        public SomeLVApp() { }
    }
}
