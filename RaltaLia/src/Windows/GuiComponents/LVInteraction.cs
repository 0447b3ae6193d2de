using System;

namespace RaltaLia.Windows.GuiComponents
{
    /// <summary>Instrument a probe or a test point of a diagram belongs to.</summary>
    public enum LVInstruments { None, Dmm, DualChannelSampler, Oscilloscope, LVOscilloscope, LVInputOutputCommunications, ScopeProbe1, INSTRUMENT_SCOPE }

    public enum MouseButton { None, Left, Right, Middle, LEFT = Left }

    public enum MouseEvent { Click, DoubleClick, Down, DOUBLE_CLICK = DoubleClick }

    /// <summary>Mouse action on an interactive object of a diagram, named by ID.</summary>
    public class LVInteractionEventArgs : EventArgs
    {
        public LVInteractionEventArgs(string id, MouseButton button, MouseEvent mouseEvent)
        {
            ID = id;
            Button = button;
            Event = mouseEvent;
        }

        public string ID { get; }
        public MouseButton Button { get; }
        public MouseEvent Event { get; }
    }

    /// <summary>A probe (ID) and the test point number (TP) it is docked on, -1 when none.</summary>
    public class LVProbeEventArgs : EventArgs
    {
        public LVProbeEventArgs(int id, int tp)
        {
            ID = id;
            TP = tp;
        }

        public int ID { get; }
        public int TP { get; }
    }
}
