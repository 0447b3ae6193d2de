/*
 * Wraps the native FTDI ftd2xx.dll library through P/Invoke so managed code can list the attached
 * devices, open one by its description string, and exchange bytes with it. Each instance keeps one
 * native handle in deviceHandle. Open fills it, Close clears it after a successful native close,
 * and the I/O, status, purge, reset and driver-version calls in between pass it to the library.
 * Public methods return the library's FT_STATUS instead of throwing. The Read overloads and Write
 * turn a short transfer that reported success into FT_READ_TIMEOUT or FT_WRITE_TIMEOUT.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace FtdiUsbDll
{
    public class FtdiUsbWrapper
    {
        private const string DLLNAME = "ftd2xx.dll";

        /// <summary>
        /// Zero means no device is open. Open resets it to zero before opening, and Close sets it
        /// back to zero only when the native close succeeds.
        /// </summary>
        private nint deviceHandle = IntPtr.Zero;

        private const int FT_OPEN_BY_SERIAL_NUMBER = 1;
        /// <summary>
        /// Passed as dwFlags to FT_OpenEx so that its string argument is matched against device
        /// descriptions rather than serial numbers.
        /// </summary>
        private const int FT_OPEN_BY_DESCRIPTION = 2;

        /// <summary>
        /// Open passes this string to FT_OpenEx, so set it before calling Open; it must equal the
        /// description of an attached device.
        /// </summary>
        public string Description { get; set; }

        public FtdiUsbWrapper(string description)
        {
            Description = description;
        }
        public FtdiUsbWrapper() : this("") {}

        // FT_CreateDeviceInfoList
        public static FT_STATUS GetNumberOfDevices(ref uint numberOfDevices)
        {
            // Static because it needs no open handle; the native call writes the number of
            // attached devices into the ref argument.
            return FT_CreateDeviceInfoList(ref numberOfDevices);
        }

        // FT_GetDeviceInfoDetail
        public FT_STATUS GetDeviceInfoDetail(ref FT_DEVICE_INFO_NODE[] devices)
        {
            uint numberDevices = 0;
            FT_STATUS ftStatus = GetNumberOfDevices(ref numberDevices);
            
            // A zero count returns FT_DEVICE_NOT_FOUND before the status is checked, and the
            // caller's array is then left unchanged.
            if (numberDevices <= 0)
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            if (ftStatus != FT_STATUS.FT_OK)
                return ftStatus;
            
            // Replaces the caller's array with a new one sized to the fresh count, so its length
            // always equals the number of devices found.
            devices = new FT_DEVICE_INFO_NODE[numberDevices];

            // Both buffers are reused for every device. The code expects each to hold a
            // null-terminated ASCII string after the native call.
            byte[] serialNumber = new byte[16];
            byte[] description = new byte[64];
          
            for (uint i = 0; i < numberDevices; i++)
            {
                // Numeric fields are written straight into the array element by ref. ftStatus is
                // overwritten on each pass, so the method returns the status of the last device
                // queried.
                ftStatus = FT_GetDeviceInfoDetail(
                    i,
                    ref devices[i].Flags,
                    ref devices[i].Type,
                    ref devices[i].ID,
                    ref devices[i].Locid,
                    serialNumber,
                    description,        
                    ref devices[i].ftHandle);

                devices[i].SerialNumber = System.Text.Encoding.ASCII.GetString(serialNumber);
                // Cuts the decoded buffer at the first null, e.g. "FT1234\0..." becomes "FT1234".
                // This also drops leftover bytes that a longer string from an earlier device left
                // past the terminator.
                devices[i].SerialNumber = devices[i].SerialNumber.Substring(0, devices[i].SerialNumber.IndexOf('\0'));

                devices[i].Description = System.Text.Encoding.ASCII.GetString(description);
                devices[i].Description = devices[i].Description.Substring(0, devices[i].Description.IndexOf('\0'));
            }

            return ftStatus;
        }

        // FT_CreateDeviceInfoList and FT_OpenEx
        public FT_STATUS Open()
        {
            uint deviceCount = 0;
            FT_STATUS ftStatus = FT_STATUS.FT_OK;

            // Refreshes the native device list before opening; a failure here is returned as it
            // stands.
            ftStatus = FT_CreateDeviceInfoList(ref deviceCount);
            if (ftStatus != FT_STATUS.FT_OK)
                return ftStatus;

            deviceHandle = IntPtr.Zero;

            if (deviceCount > 0)
                ftStatus = FT_OpenEx(Description, FT_OPEN_BY_DESCRIPTION, ref deviceHandle);
            else
                return FT_STATUS.FT_DEVICE_NOT_FOUND;

            if (ftStatus != FT_STATUS.FT_OK)
                return ftStatus;

            // Applies 5000 ms read and write timeouts, and Open returns that call's status. If
            // this step fails, the handle is already set, so Close still releases it.
            return SetTimeouts(5000, 5000);
        } // Open

        // FT_Close
        public FT_STATUS Close()
        {
            FT_STATUS ftStatus = FT_STATUS.FT_OK;

            // With no open handle, Close returns FT_OK without calling the library. A failed close
            // keeps the handle, so Close can be called again.
            if (deviceHandle != IntPtr.Zero)
            {
                ftStatus = FT_Close(deviceHandle);
                if (ftStatus == FT_STATUS.FT_OK)
                    deviceHandle = IntPtr.Zero;
            }
            return ftStatus;
        } // Close

        // FT_SetTimeouts
        public FT_STATUS SetTimeouts(uint readTimeout, uint writeTimeout)
        {
            return FT_SetTimeouts(deviceHandle, readTimeout, writeTimeout);
        }

        // FT_GetQueueStatus and FT_Read
        public FT_STATUS Read(ref byte[] readBuffer)
        {
            FT_STATUS ftStatus = FT_STATUS.FT_OK;
            uint bytesToRead = 0;
            uint bytesRead = 0;

            // Asks how many bytes are waiting and then reads exactly that many. An empty queue
            // returns FT_OK and leaves the caller's buffer untouched.
            ftStatus = FT_GetQueueStatus(deviceHandle, ref bytesToRead);

            if (ftStatus != FT_STATUS.FT_OK || (int)bytesToRead == 0)
                return ftStatus;
            
            readBuffer = new byte[bytesToRead];

            ftStatus = FT_Read(deviceHandle, readBuffer, bytesToRead, ref bytesRead);
            
            // On a short read the buffer keeps the bytes that arrived, and its remaining elements
            // stay zero.
            if (ftStatus == FT_STATUS.FT_OK && bytesRead < bytesToRead)
                return FT_STATUS.FT_READ_TIMEOUT;

            return ftStatus;
        } // Read

        // FT_GetQueueStatus and FT_Read
        public FT_STATUS Read(ref byte[] readBuffer, uint bufferSize)
        {
            FT_STATUS ftStatus = FT_STATUS.FT_OK;
            uint bytesToRead = 0;
            uint bytesRead = 0;

            ftStatus = FT_GetQueueStatus(deviceHandle, ref bytesToRead);

            if (ftStatus != FT_STATUS.FT_OK || (int)bytesToRead == 0)
                return ftStatus;

            // Caps the read at the queued amount. For example, with 100 bytes queued and
            // bufferSize 32, it reads 32 and leaves 68 queued. With 10 queued and bufferSize 32,
            // it returns a 10-byte buffer.
            if (bytesToRead < bufferSize)
                bufferSize = bytesToRead;
            readBuffer = new byte[bufferSize];

            ftStatus = FT_Read(deviceHandle, readBuffer, bufferSize, ref bytesRead);

            if (ftStatus == FT_STATUS.FT_OK && bytesRead < bufferSize)
                return FT_STATUS.FT_READ_TIMEOUT;

            return ftStatus;
        } // Read

        // FT_Write
        public FT_STATUS Write(byte[] writeBuffer, ref uint bytesWritten)
        {
            // Sends the whole array in one call. bytesWritten is still reported to the caller when
            // the result is mapped to FT_WRITE_TIMEOUT.
            FT_STATUS ftStatus = FT_Write(deviceHandle, writeBuffer, (uint)writeBuffer.Length, ref bytesWritten);
            if (ftStatus == FT_STATUS.FT_OK && bytesWritten < writeBuffer.Length)
                return FT_STATUS.FT_WRITE_TIMEOUT;
            return ftStatus;
        } // Write

        // FT_GetDriverVersion
        public FT_STATUS GetDriverVersion(ref string driverVersion)
        {
            uint version = 0;
            FT_STATUS ftStatus = FT_GetDriverVersion(deviceHandle, ref version);

            // The string is built even when the call fails; if version is left at its initial 0,
            // the string is "0.0.0".
            driverVersion  = GetVersionFromUint(version);
            return ftStatus;
        }

        // FT_GetLibraryVersion
        public FT_STATUS GetLibraryVersion(ref string libraryVersion)
        {
            uint version = 0;
            FT_STATUS ftStatus = FT_GetLibraryVersion(ref version);

            libraryVersion = GetVersionFromUint(version);
            return ftStatus;
        }

        // FT_GetStatus
        public FT_STATUS GetStatus(ref uint rxQueue, ref uint txQueue, ref uint eventStatus)
        {
            // Queue sizes and event status are written into the caller's ref arguments.
            return FT_GetStatus(deviceHandle, ref rxQueue, ref txQueue, ref eventStatus);
        }

        // FT_Purge
        public FT_STATUS Purge(uint mask)
        {
            // mask combines FT_PURGE bits, cast to uint; for example RX | TX = 3 clears both
            // queues.
            return FT_Purge(deviceHandle, mask);
        }

        // FT_ResetDevice
        public FT_STATUS ResetDevice()
        {
            return FT_ResetDevice(deviceHandle);
        }

        // FT_CyclePort
        public FT_STATUS CyclePort()
        {
            return FT_CyclePort(deviceHandle);
        }

        // Extracts string version from the UInt32 version number given by FT_GetDriverVersion / FT_GetLibraryVersion
        private string GetVersionFromUint(uint version)
        {
            // Keeps the low three bytes and prints them most significant first, in hex without
            // padding. The top byte is ignored. For example, 0x00021208 gives byte2 0x02, byte1
            // 0x12 and byte0 0x08, so the result is "2.12.8".
            byte byte0 = (byte)(version);
            byte byte1 = (byte)(version >> 8);
            byte byte2 = (byte)(version >> 16);

            return byte2.ToString("X") + "." + byte1.ToString("X") + "." + byte0.ToString("X");
        }

        // DLL External Functions

        [DllImport(DLLNAME)]
        private static extern FT_STATUS FT_CreateDeviceInfoList(ref uint lpdwNumDevs);
      
        /// <summary>
        /// The byte arrays are marshalled as buffers the library fills; their sizes are set by the
        /// caller, GetDeviceInfoDetail.
        /// </summary>
        [DllImport(DLLNAME)]
        private static extern FT_STATUS FT_GetDeviceInfoDetail(
            uint index,
            ref uint flags,
            ref FT_DEVICE chipType,
            ref uint id,
            ref uint locid,
            byte[] serialNumber,
            byte[] desc,
            ref nint ftHandle);

        [DllImport(DLLNAME)]
        private static extern FT_STATUS FT_Open(
            int deviceIndex,
            ref nint ftHandle);

        /// <summary>
        /// With DllImport's default CharSet, the string is marshalled as ANSI.
        /// </summary>
        [DllImport(DLLNAME)]
        private static extern FT_STATUS FT_OpenEx(
            string arg1,
            uint dwFlags,
            ref nint ftHandle);

        [DllImport(DLLNAME)]
        private static extern FT_STATUS FT_Close(nint ftHandle);

        [DllImport(DLLNAME)]
        private static extern FT_STATUS FT_GetQueueStatus(nint ftHandle, ref uint dwRxBytes);

        [DllImport(DLLNAME)]
        private static extern FT_STATUS FT_SetTimeouts(nint ftHandle, uint readTimeout, uint writeTimeout);

        [DllImport(DLLNAME)]
        private static extern FT_STATUS FT_Read(
            nint ftHandle, 
            byte[] lpBuffer, 
            uint dwBytesToRead, 
            ref uint dwBytesReturned);

        [DllImport(DLLNAME)]
        private static extern FT_STATUS FT_Write(
            nint ftHandle,
            byte[] lpBuffer,
            uint dwBytesToWrite,
            ref uint lpBytesWritten);

        [DllImport(DLLNAME)]
        private static extern FT_STATUS FT_GetDriverVersion(
            nint ftHandle,
            ref uint lpdwDriverVersion);

        [DllImport(DLLNAME)]
        private static extern FT_STATUS FT_GetLibraryVersion(
            ref uint lpdwDLLVersion);

        [DllImport(DLLNAME)]
        private static extern FT_STATUS FT_GetStatus(
            nint ftHandle,
            ref uint lpdwAmountInRxQueue,
            ref uint lpdwAmountInTxQueue,
            ref uint lpdwEventStatus);

        [DllImport(DLLNAME)]
        private static extern FT_STATUS FT_Purge(
            nint ftHandle,
            uint mask);

        [DllImport(DLLNAME)]
        private static extern FT_STATUS FT_ResetDevice(
            nint ftHandle);

        [DllImport(DLLNAME)]
        private static extern FT_STATUS FT_CyclePort(
            nint ftHandle);

    } // FtdiUsbWrapper
    
    /// <summary>
    /// Values are implicit and numbered from 0, so each member's position must match the library's
    /// status numbering. FT_READ_TIMEOUT and FT_WRITE_TIMEOUT are also what Read and Write return
    /// for short transfers.
    /// </summary>
    public enum FT_STATUS
    {
        FT_OK = 0,
        FT_INVALID_HANDLE,
        FT_DEVICE_NOT_FOUND,
        FT_DEVICE_NOT_OPENED,
        FT_IO_ERROR,
        FT_INSUFFICIENT_RESOURCES,
        FT_INVALID_PARAMETER,
        FT_INVALID_BAUD_RATE,

        FT_DEVICE_NOT_OPENED_FOR_ERASE,
        FT_DEVICE_NOT_OPENED_FOR_WRITE,
        FT_FAILED_TO_WRITE_DEVICE,
        FT_EEPROM_READ_FAILED,
        FT_EEPROM_WRITE_FAILED,
        FT_EEPROM_ERASE_FAILED,
        FT_EEPROM_NOT_PRESENT,
        FT_EEPROM_NOT_PROGRAMMED,
        FT_INVALID_ARGS,
        FT_NOT_SUPPORTED,
        FT_OTHER_ERROR,

        FT_DEVICE_LIST_NOT_READY,
        FT_READ_TIMEOUT,
        FT_WRITE_TIMEOUT
    } // FT_STATUS

    /// <summary>
    /// Values 0 to 14 by position; they are filled through a ref argument of
    /// FT_GetDeviceInfoDetail, so their order must follow the library's chip-type numbering.
    /// </summary>
    public enum FT_DEVICE
    {
        FT_DEVICE_BM,
        FT_DEVICE_AM,
        FT_DEVICE_100AX,
        FT_DEVICE_UNKNOWN,
        FT_DEVICE_2232C,
        FT_DEVICE_232R,
        FT_DEVICE_2232H,
        FT_DEVICE_4232H,
        FT_DEVICE_232H,
        FT_DEVICE_X_SERIES,
        FT_DEVICE_4222H_0,
        FT_DEVICE_4222H_1_2,
        FT_DEVICE_4222H_3,
        FT_DEVICE_4222_PROG,
        FT_DEVICE_900
    } // FT_DEVICE

    /// <summary>
    /// Flag bits RX = 1 and TX = 2 that can be combined and passed to Purge.
    /// </summary>
    public enum FT_PURGE
    {
        RX = 1 << 0,
        TX = 1 << 1
    } // FT_PURGE

    /// <summary>
    /// Filled by GetDeviceInfoDetail: numeric fields by ref from the native call, strings decoded
    /// afterwards from the byte buffers.
    /// </summary>
    public struct FT_DEVICE_INFO_NODE
    {
        public uint Flags;
        public FT_DEVICE Type;
        public uint ID;
        public uint Locid;
        public string SerialNumber;
        public string Description;
        /// <summary>
        /// Written by the info call for each device; it is separate from the wrapper's
        /// deviceHandle, which only Open sets.
        /// </summary>
        public nint ftHandle;
    } // FT_DEVICE_INFO_NODE

    /// <summary>
    /// Static readonly ints rather than const, so they are not compile-time constants and cannot
    /// serve as switch case labels.
    /// </summary>
    public class ResultCode
    {
        public static readonly int None = 0;
        public static readonly int HeaderError = 1;
        public static readonly int CRCError = 2;
        public static readonly int UnknownCommand = 3;
        public static readonly int InvalidCommandLength = 4;
        public static readonly int Timeout = 5;
        public static readonly int InvalidParam = 6;
    } // ResultCode
}
