/*
 * Maps each sampler operation to a Usb.Controller.Command with its own opcode byte, from 0x40
 * through 0x44, and attaches the caller's argument where the operation takes one. It builds no
 * bytes itself.
 */
using System;

namespace FtdiUsbDll.DualChannelSampler
{
    public class DualChannelSamplerCommand
    {
        /// <summary>
        /// These reply byte values are kept as constants for callers; none of the builders below
        /// read them.
        /// </summary>
        public static readonly byte Acknowledge = 0x50;
        public static readonly byte AckGetParameters = 0x33;

        public static Usb.Controller.Command Range(byte data)
        {
            return new Usb.Controller.Command(0x40, data);
        }
        public static Usb.Controller.Command Origin(short data)
        {
            return new Usb.Controller.Command(0x41, data);
        }
        public static Usb.Controller.Command GetParameters()
        {
            return new Usb.Controller.Command(0x42);
        }
        public static Usb.Controller.Command AskForPresence()
        {
            return new Usb.Controller.Command(0x43);
        }
        public static Usb.Controller.Command UpdateBitStream(Int32 data)
        {
            // This is the only builder that passes a third argument, 8, to Command alongside the
            // file size.
            return new Usb.Controller.Command(0x44, data, 8);
        }
    }
}
