/*
 * Holds the cursor mode of the scope display as a ScopeNewSettings.CursorsEnum value, which the
 * property reads and writes without any check.
 */
#region
#endregion
using RaltaLia.Instruments.Scope;

namespace RaltaLia.Instruments
{
    /// <summary>
    /// Curseur ecran
    /// </summary>
    public class ScopeCursors
    {
        /// <summary>
        /// Starts at the enum's zero value until the property is set.
        /// </summary>
        ScopeNewSettings.CursorsEnum cursorsType;
            
        public ScopeCursors()
        {

        }
        public ScopeNewSettings.CursorsEnum CursorsType
        { 
            get
            {
                return cursorsType;
            }
            set
            {
                cursorsType = value;
            }
        }
    }
}
