namespace RaltaLia.SyriLio.BeldaVia
{
    using System;
    using System.Diagnostics;
    using FtdiUsbDll.Chirp;

    /// <summary>
    /// Class encapsulating the USB communication with the chirp.
    /// USB version
    /// </summary>
    public class ChirpUSBDataReceiver  : ChirpUSBDataReceiverAbstract
    {
        private FtdiUsbDll.Chirp.ChirpFtdiController controllerA = null;
        private FtdiUsbDll.Chirp.ChirpFtdiController controllerB = null;
        /// <summary>
        /// Open the 9616 usb connection to the 9616
        /// </summary>
        /// <returns>True if the Usb connection was correctly open, else false</returns>
        protected override bool OpenConnection()
        {
            //first make sure it's closed
            CloseConnection();

            controllerA = new ChirpFtdiController();
            controllerB = new ChirpFtdiController();

            // Both channels must open. Channel A carries commands and acknowledgements, and
            // channel B carries the measurement data.
            if (!controllerA.Open("9616 FM Pulse Compression A"))
                return false;

            if (!controllerB.Open("9616 FM Pulse Compression B"))
                return false;

            return true;
        }
        /// <summary>
        /// Close the usb connection
        /// </summary>
        protected override void CloseConnection()
        {
            try
            {
                // Any exception here, including one from a controller that was never created, is
                // only traced, so closing can be called at any time.
                controllerA.Close();
                controllerB.Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("ChirpUSBDataReceiver.CloseConnection: " +  ex.Message);
            }
        }
        /// <summary>
        /// Read the channel B data from the device
        /// </summary>
        /// <returns>The read data as a byte array</returns>
        protected override byte[] ReadChannelB()
        {
            return controllerB.ReadData();
        }
        /// <summary>
        /// Write the command to the 9616 USB device
        /// </summary>
        /// <param name="commandData">Command to write</param>
        protected override void WriteCommand(byte[] commandData)
        {
            // Every command goes out on channel A. The device's replies to it are read back from
            // the same channel in ReadAcknowledge.
            ChirpCommand.DumpCommand(commandData);
            controllerA.Write(commandData);
        }
        /// <summary>
        /// Read an Acknowledge code from the 9616 USB device
        /// </summary>
        /// <returns>The result of the Acknowledge</returns>
        protected override ChirpCommand.ResultCode ReadAcknowledge()
        {
            ChirpCommand.ResultCode result = ChirpCommand.ResultCode.None;
            //read the ack
            byte[] ack = controllerA.ReadData();
            ChirpCommand.DumpCommand(ack);

            //if the ack response is ok
            if (ack.Length == ChirpCommand.ACK_LENGTH)
                result = (ChirpCommand.ResultCode)ack[(byte)ChirpCommand.AckStructure.Data];
            else if (ack.Length == 0)
                result = ChirpCommand.ResultCode.AckNotReady;
            else
                result = ChirpCommand.ResultCode.UnknownError;
           
            return result;
        }
        /// <summary>
        /// Method connecting to a given chirp channel
        /// </summary>
        /// <param name="channel">channel to connect</param>
        private bool ConnectToChannel(FtdiUsbDll.FtdiUsbWrapper channel )
        {
            FtdiUsbDll.FT_STATUS status = FtdiUsbDll.FT_STATUS.FT_OK;
            status = channel.Open();

            if (status != FtdiUsbDll.FT_STATUS.FT_OK)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Get the number of FTDI USB device
        /// </summary>
        /// <returns>Number of FTDI USB 9616</returns>
        protected override bool IsOneOrMore9616Present()
        {
                UInt32 num;
                num = FtdiUsbDll.Controller.FtdiController.GetNumberOfDevices();
                        
                // This counts every FTDI device attached, so any such device makes this return
                // true.
                if (num > 0)
                    return true;
                else
                    return false;
        }
    }
}
