/*
 * Declares P/Invoke entry points into the CP210x manufacturing DLL, and each one returns the
 * library's status as a StatusCode. A handle from Open is passed to the getter calls and is
 * released with Close. Device indexes run from zero to one less than the count that GetNumDevices
 * reports.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Cp210xWrapper {
  public class Cp210xWrapper {
    private const String DLLNAME = "CP210xManufacturing.dll";

    [DllImport(DLLNAME, EntryPoint = "CP210x_GetNumDevices")]
    public static extern StatusCode GetNumDevices(ref Int32 lpdwNumDevices);

    [DllImport(DLLNAME, EntryPoint = "CP210x_Open")]
    public static extern StatusCode Open(Int32 deviceId, ref IntPtr handle);

    [DllImport(DLLNAME, EntryPoint = "CP210x_Close")]
    public static extern StatusCode Close(IntPtr handle);

    [DllImport(DLLNAME, EntryPoint = "CP210x_GetDeviceVid")]
    public static extern StatusCode GetDeviceVid(IntPtr handle, ref Int16 lpwVid);

    [DllImport(DLLNAME, EntryPoint = "CP210x_GetDevicePid")]
    public static extern StatusCode GetDevicePid(IntPtr handle, ref Int16 lpwPid);

    /// <summary>
    /// The caller supplies a StringBuilder with room for the text, lpbLength receives the length
    /// written, and LPTStr marshaling uses the platform's string width.
    /// </summary>
    [DllImport(DLLNAME, EntryPoint = "CP210x_GetDeviceProductString")]
    public static extern StatusCode GetDeviceProductString(IntPtr handle, [Out, MarshalAs(UnmanagedType.LPTStr)] StringBuilder lpProduct, ref byte lpbLength, bool bConvertToASCII = false);

    [DllImport(DLLNAME, EntryPoint = "CP210x_GetDeviceSerialNumber")]
    public static extern StatusCode GetDeviceSerialNumber(IntPtr handle, [Out, MarshalAs(UnmanagedType.LPTStr)] StringBuilder lpSerialNumber, ref byte lpbLength, bool bConvertToASCII = false);
  }
}
