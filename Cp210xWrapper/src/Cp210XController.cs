/*
 * Finds attached CP210x USB-serial bridges through the native manufacturing library and then talks
 * to a chosen one over its Windows COM port. DetectHardware walks the device indexes and opens
 * each one natively just long enough to read its IDs and strings. It then maps those values to a
 * COM port name with a WMI query. Open must come before Write, ReadData and PortName, because all
 * of them use the shared serialPort field, and Close releases that field and clears it.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Management;
using System.Text;
using Usb.Controller;

namespace Cp210xWrapper {
  public class Cp210xController : UsbController {
    /// <summary>
    /// Set by Open and cleared by Close, so it is null before the first Open and after any Close.
    /// </summary>
    private SerialPort serialPort;

    /// <summary>
    /// Returns only devices whose product string equals description exactly, and an empty list if
    /// the count call fails or nothing matches.
    /// </summary>
    public List<Cp210xDevice> DetectHardware(string description) {
      List<Cp210xDevice> result = new List<Cp210xDevice>();

      int numdev = 0;
      // On failure numdev stays 0, so the loop never runs.
      if (Cp210xWrapper.GetNumDevices(ref numdev) == StatusCode.Success) {
        for (int i = 0; i < numdev; i++) {
          Cp210xDevice device = GetDevice(i, description);
          if (device != null) {
            result.Add(device);
          }
        }
      }

      return result;
    }

    public string PortName {
      get {
        return serialPort.PortName;
      }
    }

    public bool Open(Cp210xDevice device) {
      serialPort = new SerialPort(device.ComPort, 115000, Parity.None, 8, StopBits.One);
      // A missing or busy port makes this throw, so the method never returns false.
      serialPort.Open();
      return true;
    }

    /// <summary>
    /// Calling it again, or before Open, does nothing and still returns true.
    /// </summary>
    public bool Close() {
      if (serialPort != null) {
        serialPort.Close();
        serialPort.Dispose();
        serialPort = null;
      }
      return true;
    }

    public void Write(byte[] data) {
      // Data is dropped without error when no port is open.
      if (serialPort != null) {
        serialPort.Write(data, 0, data.Length);
      }
    }

    public override byte[] ReadData() {
      // Reads only what is already buffered, without waiting, so the result is an empty array when
      // nothing has arrived.
      int len = serialPort.BytesToRead;
      byte[] data = new byte[len];
      serialPort.Read(data, 0, len);
      return data;
    }

    /// <summary>
    /// The getters use this so that any failure reaches the single catch in GetDevice.
    /// </summary>
    private void ValidateStatus(StatusCode status) {
      if (status != StatusCode.Success) {
        throw new Exception("Device error: " + status.GetDescription());
      }
    }

    /// <summary>
    /// Returns null if the native open fails, if any read throws, or if the product string differs
    /// from description.
    /// </summary>
    private Cp210xDevice GetDevice(int deviceId, string description) {
      IntPtr handle = IntPtr.Zero;
      StatusCode status = Cp210xWrapper.Open(deviceId, ref handle);
      Cp210xDevice result = null;

      if (status == StatusCode.Success) {
        try {
          string vid = GetVid(handle);
          string pid = GetPid(handle);
          string productString = GetProductString(handle);
          string serialNumber = GetSerialNumber(handle);
          string comPort = GetComPort(vid, pid, serialNumber);

          if (productString.ToString() == description) {
            result = new Cp210xDevice(deviceId, vid, pid, productString, serialNumber, comPort);
          }
        }
        catch (Exception) {
        }
        // The catch swallows every error, so the native handle is closed whenever the open
        // succeeded.
        Cp210xWrapper.Close(handle);
      }

      return result;
    }

    private string GetVid(IntPtr handle) {
      short id = 0;
      ValidateStatus(Cp210xWrapper.GetDeviceVid(handle, ref id));
      // Gives four upper-case hex digits, for example 4660 becomes "1234", which is the form the
      // WMI device ID text uses.
      return id.ToString("X4");
    }

    private string GetPid(IntPtr handle) {
      short id = 0;
      ValidateStatus(Cp210xWrapper.GetDevicePid(handle, ref id));
      return id.ToString("X4");
    }

    private string GetProductString(IntPtr handle) {
      // The native call fills this buffer, and the method returns whatever text ends up in it.
      StringBuilder stringBuilder = new StringBuilder(255);
      byte count = 0;
      ValidateStatus(Cp210xWrapper.GetDeviceProductString(handle, stringBuilder, ref count, false));
      return stringBuilder.ToString();
    }

    private string GetSerialNumber(IntPtr handle) {
      StringBuilder stringBuilder = new StringBuilder(255);
      byte count = 0;
      ValidateStatus(Cp210xWrapper.GetDeviceSerialNumber(handle, stringBuilder, ref count, false));
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Builds an ID such as "USB\VID_1234&amp;PID_5678\A1" from vid "1234", pid "5678" and serial
    /// "A1", and returns the DeviceId of the matching entry, or an empty string if no entry
    /// matches.
    /// </summary>
    private string GetComPort(string vid, string pid, string serialNumber) {
      // find the serial port
      ManagementObjectSearcher Search = new ManagementObjectSearcher("SELECT * FROM WIN32_SerialPort");
      foreach (ManagementObject Port in Search.Get()) {
        // An entry whose property read throws is skipped and the scan goes on.
        try {
          if (Port.GetPropertyValue("PNPDeviceID").ToString() == "USB\\VID_" + vid + "&PID_" + pid + "\\" + serialNumber) {
            return Port.GetPropertyValue("DeviceId").ToString();
          }
        }
        catch (Exception) {
        }
      }
      return "";
    }
  }
}
