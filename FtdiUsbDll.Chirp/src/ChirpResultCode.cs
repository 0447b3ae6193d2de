/*
 * Extends ResultCode with chirp status values: positive codes 7 to 10, plus negative codes for an
 * acknowledgement that is not ready and for an unknown error.
 */
namespace FtdiUsbDll.Chirp
{
    public class ChirpResultCode : ResultCode
    {
        public static readonly int ScopeDataReady = 7;
        public static readonly int SpectrumDataReady = 8;
        public static readonly int FirmwareTransfering = 9;
        public static readonly int TransferInterupted = 10;
        public static readonly int AckNotReady = -1;
        public static readonly int UnknownError = -2;
    }
}
