using System.Collections.Generic;

namespace Usb.Controller
{
    /// <summary>
    /// Abstract class defining USB controller interface
    /// </summary>
    public abstract class UsbController
    {
        /// <summary>
        /// Reads from connected device.
        /// </summary>
        /// <returns>The last command executed.</returns>
        public abstract byte[] ReadData();

        /// <summary>
        /// Provide command in string format outside of the controller instance.
        /// </summary>
        /// <param name="bytesRead">Bytes read from USB.</param>
        /// <returns>String containing the data read.</returns>
        public string ReadDataAsString(ref int bytesRead)
        {
            byte[] data = ReadData();

            // bytesRead is set even when nothing was read, so callers can see zero.
            bytesRead = data.Length;

            if (bytesRead == 0)
            {
                return "";
            }

            return GetDataAsString(data);
        }

        /// <summary>
        /// Returns the command as a decoded string.
        /// </summary>
        /// <param name="data">The command in byte array format.</param>
        /// <returns>string, the decoded command in string format.</returns>
        protected virtual string GetDataAsString(byte[] data)
        {
            string result = "";
            List<byte> workingData = new List<byte>(data);

            // The reply may hold several packets back to back; each pass prints one and removes it
            // from the front.
            while (workingData.Count > 0)
            {
                // Print the even packet in hex.
                int length = workingData.Count > (int)AckStructure.Length
                    ? workingData[(int)AckStructure.Length]
                    : workingData.Count;

                // A packet cannot be empty or extend past the bytes received.
                if (length == 0 || length > workingData.Count)
                {
                    // Falling back to the remaining count makes sure each pass removes at least
                    // one byte, so the loop always ends.
                    length = workingData.Count;
                }

                for (int index = 0; index < length; index++)
                {
                    result += string.Format("{0:X2}", workingData[index]) + " ";
                }

                // Print special string for packet.
                result += ("\r\n");
                // Subclasses receive exactly one packet's bytes and can add their own decoded text
                // after its hex line.
                result += GetSpecialDataString(workingData.GetRange(0, length).ToArray());

                workingData.RemoveRange(0, length);
            }
            
            return result;
        }

        /// <summary>
        /// Returns the command as a decoded string for overriding classes.
        /// </summary>
        /// <param name="data">The command in byte array format.</param>
        /// <returns>string, the decoded command in string format.</returns>
        protected virtual string GetSpecialDataString(byte[] data)
        {
            return "";
        }
    }
}
