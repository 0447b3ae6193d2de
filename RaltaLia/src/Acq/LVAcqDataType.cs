using System;

namespace RaltaLia.Acq
{
    /// <summary>
    /// Kind of an acquisition frame; the value is the tag the RTM puts before each frame.
    /// </summary>
    [Serializable]
    public enum LVAcqDataType
    {
        PPI_ACQ,
        PPI_POS,
        MTD,
        SURVEILLANCE,
        CLUTTER_DATA,
        DATA_MONITOR,
        ALARMCOUNT,
        PULSE_COUNTER,
        RADAR_INFO,
        TRMS,
        TRACKER_INFO,
        SCOPE_ACQ,
        SAR_ACQ,
        RCSIsar_ACQ,
        PointArray
    }

    /// <summary>
    /// State of the connection between a module and the RTM.
    /// </summary>
    public enum ConnectionState
    {
        NotConnected,
        NoConnectionAvailable,
        NoCardRequired,
        NoCardConnected,
        SuccessfullyConnected,
        Registered,
        Disconnected,
        DISCONNECTED = Disconnected
    }

    /// <summary>
    /// Model of the RTM controller behind IRtmController.
    /// </summary>
    public enum ControllerType
    {
        None,
        NONE = None,
        LV9431_10,
        LV9431_20
    }

    /// <summary>
    /// Cards of the RTM, valued by their slot (model) number; IIo.Read of a card gives 0 absent,
    /// 1 found, 2 equivalent, 3 not needed.
    /// </summary>
    public enum Cards
    {
        CARD_9632 = 9632,
        CARD_9635 = 9635,
        RTM9635 = CARD_9635
    }
}
