/*
 * Maps each chirp device operation to a Usb.Controller.Command with a one-byte opcode, and each
 * opcode from 0x40 through 0x52 belongs to exactly one method. Methods that take a short pass it
 * as the command's data. RefreshScope, RefreshSpectrum and AskForPresence build commands from the
 * opcode alone. The class holds no state and checks no ranges: ChirpCommandFactory validates each
 * argument before it calls these methods and then turns the returned Command into bytes.
 */
using System;
using Usb.Controller;

namespace FtdiUsbDll.Chirp
{
    public class ChirpCommand
    {
        /// <summary>
        /// Public constant 0x31 lies outside the opcode range 0x40–0x52 used below, so it cannot be
        /// mistaken for any command built here.
        /// </summary>
        public static readonly byte Acknowledge = 0x31;
        public static global::Usb.Controller.Command Origin(short data)
        {
            return new global::Usb.Controller.Command(0x40, data);
        }

        public static global::Usb.Controller.Command Span(short data) 
        {
            return new global::Usb.Controller.Command(0x41, data);
        }

        public static global::Usb.Controller.Command Modulation(short data)
        {
            return new global::Usb.Controller.Command(0x42, data);
        }

        public static global::Usb.Controller.Command IFChirpOutput(short data) 
        {
            return new global::Usb.Controller.Command(0x43, data);
        }

        public static global::Usb.Controller.Command MonitorAOutput(short data) 
        {
             return new global::Usb.Controller.Command(0x44, data);
        }

        public static global::Usb.Controller.Command MonitorBOutput(short data) 
        {
            return new global::Usb.Controller.Command(0x45, data);
        }

        public static global::Usb.Controller.Command Domain(short data) 
        {
            return new global::Usb.Controller.Command(0x46, data);
        }

        public static global::Usb.Controller.Command BT(short data) 
        {
            return new global::Usb.Controller.Command(0x47, data);
        }

        public static global::Usb.Controller.Command WeightingWindow(short data)
        {
            return new global::Usb.Controller.Command(0x48, data);
        }

        public static global::Usb.Controller.Command ScopeProbe1(short data)
        {
            return new global::Usb.Controller.Command(0x49, data);
        }

        public static global::Usb.Controller.Command ScopeProbe2(short data)
        {
            return new global::Usb.Controller.Command(0x4A, data);
        }

        public static global::Usb.Controller.Command ScopeExtTrig(short data)
        {
            return new global::Usb.Controller.Command(0x4B, data);
        }

        public static global::Usb.Controller.Command SpectrumProbe1(short data)
        {
            return new global::Usb.Controller.Command(0x4C, data);
        }
        /// <summary>
        /// This command carries no data: it uses the single-argument Command constructor, which
        /// takes only the opcode.
        /// </summary>
        public static global::Usb.Controller.Command RefreshScope()
        {
            return new global::Usb.Controller.Command(0x4D);
        }
        public static global::Usb.Controller.Command RefreshSpectrum()
        {
            return new global::Usb.Controller.Command(0x4E);
        }
        public static global::Usb.Controller.Command ScopeTimebase(short data)
        {
            return new global::Usb.Controller.Command(0x4F, data);
        }

        public static global::Usb.Controller.Command AskForPresence()
        {
            return new global::Usb.Controller.Command(0x50);
        }

        /// <summary>
        /// Uses 0x51, not a value next to SpectrumProbe1's 0x4C, because 0x4D through 0x50 already
        /// belong to other commands here. A new command must likewise take an unused opcode; the
        /// next free one is 0x53.
        /// </summary>
        public static global::Usb.Controller.Command SpectrumProbe2(short data)
        {
            return new global::Usb.Controller.Command(0x51, data);
        }

        /// <summary>
        /// Takes an int rather than a short and calls the three-argument Command constructor with 8
        /// as the extra value. ChirpCommandFactory passes the length of the firmware image here,
        /// not the image bytes.
        /// </summary>
        public static global::Usb.Controller.Command UpdateFirmware(int data)
        {
            return new global::Usb.Controller.Command(0x52, data, 8);
        }
    }
}
