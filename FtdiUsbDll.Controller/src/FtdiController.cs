/*
 * Wraps one FtdiUsbWrapper as a UsbController: Open creates and opens it, Write and ReadData go
 * through it, and Close drops it. The wrapper field is the shared state, and null means no device
 * is open. Open must succeed before reading or writing, and a second Open without Close returns
 * false.
 */
using System;
using FtdiUsbDll;
using Usb.Controller;

namespace FtdiUsbDll.Controller
{
	public class FtdiController : UsbController
	{
		public string PortName
		{
			get { return ftdiWrapper.Description; }
		}

		FtdiUsbWrapper ftdiWrapper;

		public bool Open(string description)
		{
			// A failed open resets the field to null so Open can be retried.
			if(ftdiWrapper == null)
			{
				ftdiWrapper = new FtdiUsbWrapper (description);
				FT_STATUS ftStatus = ftdiWrapper.Open ();
				if (ftStatus != FT_STATUS.FT_OK)
					ftdiWrapper = null;
				return ftStatus == FT_STATUS.FT_OK;
			}
			else
				return false;
		}

		public bool Close()
		{
			// Expects a prior successful Open, and the field is cleared even when closing fails.
			FT_STATUS ftStatus = ftdiWrapper.Close ();
			ftdiWrapper = null;
			return ftStatus == FT_STATUS.FT_OK;
		}

		public void Write(byte[] command)
		{
			CheckWrapper ();

			UInt32 uiBytesWritten = 0;

			FT_STATUS ftStatus = ftdiWrapper.Write (command, ref uiBytesWritten);
			if (ftStatus != FT_STATUS.FT_OK)
				throw new Exception ("Cannot write on device. (" + ftStatus + ")");
		}

		public override byte[] ReadData()
		{
            byte[] uiBytesReceived = new byte[0];

			CheckWrapper ();
			FT_STATUS ftStatus = ftdiWrapper.Read (ref uiBytesReceived);
			if (ftStatus != FT_STATUS.FT_OK)
				throw new Exception ("Cannot read on device. (" + ftStatus + ")");

			return uiBytesReceived;
		}

		public string GetLibraryVersion()
		{
			string libraryVersion = "";
			string driverVersion = "Not connected";

			// With no open device, a temporary wrapper is made just for the library version, and
			// the driver version stays "Not connected".
			if (ftdiWrapper == null) 
			{
				ftdiWrapper = new FtdiUsbWrapper ();
				ftdiWrapper.GetLibraryVersion (ref libraryVersion);
				ftdiWrapper = null;
			} 
			else 
			{
				ftdiWrapper.GetLibraryVersion (ref libraryVersion);
				ftdiWrapper.GetDriverVersion (ref driverVersion);
			}

			return "FTDI library version: " + libraryVersion + "\n" + "FTDI driver version: " + driverVersion;
		}
  
		public static uint GetNumberOfDevices()
		{
			UInt32 uiNumberOfDevices = 0;

			FtdiUsbWrapper.GetNumberOfDevices(ref uiNumberOfDevices);

			return uiNumberOfDevices;
		}

		/// <summary>
		/// Throws when no successful Open is in effect.
		/// </summary>
		private void CheckWrapper()
		{
			if(ftdiWrapper == null)
			{
				throw new Exception ("Device not connected!");
			}
		}
	}
}
