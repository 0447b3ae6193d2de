using System;

namespace RaltaLia.Radar.AnalogPulseRadar
{
    /// <summary>
    /// Handler of the diagram context-menu items a document leaves to its main window.
    /// </summary>
    public delegate void AprMenuClickHandler(object sender, EventArgs e);
}
