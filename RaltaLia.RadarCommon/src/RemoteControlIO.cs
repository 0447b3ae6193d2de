/*
 * Moves radar remote-control settings between a settings object and three devices reached through
 * the acquisition layer's RTM controller, in both directions. Write takes a setting name, reads
 * its value from the settings, and scales it into a device code. It then sends that code either as
 * an RTM parameter or as a packet built by one of three packet builders, addressed by a fixed
 * device ID over FTDI or CP210x. WriteAll pushes every setting in one fixed sequence. Read sends a
 * fixed query to one device chosen by its number, unpacks bit fields and little-endian counts from
 * the reply, and returns them in an ArrayList in a fixed order, largely undoing Write's scaling.
 * Both look the controller up again on every call, do nothing when its type is None, and log and
 * swallow exceptions.
 */
using FtdiUsbDll.DualChannelSampler;
using Cp210xWrapper.RadarSynchronizer;
using FtdiUsbDll.RadarTransmitter;
using System;
using System.Collections;
using System.Diagnostics;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.SyriLio.BeldaVia.Data.Apr;

namespace RaltaLia.RadarCommon
{   

    /// <summary>
    /// Holds one settings object and one packet builder per device for its whole life. The
    /// controller, the last packet and the last reply are instance fields that each Read or Write
    /// call overwrites, so they only ever hold the latest call's data.
    /// </summary>
    public class RemoteControlIO
    {
        public static int NO_ERROR_READING = 0;
        //Paquet pour valeur de zéro tours par minute = 103 680.
        protected static int PACKET_VALUE_FOR_ZERO_SPEED = 103680;

        //C'est les adresses des composantes FTDI ainsi que le nombre de bytes de lecture attendus.            
        protected string DEVICE_ID_RADAR_SYNCHRONIZER = "0bad001d";
        protected string DEVICE_ID_RADAR_TRANSMITTER = "0bad001b";
        protected string DEVICE_ID_DUAL_CHANNEL_SAMPLER = "0bad001c";
        /// <summary>
        /// Reply lengths requested from each device. Read indexes bytes 2 to 6 of the synchronizer
        /// reply, 3 to 5 of the sampler reply and 3 to 10 of the transmitter reply. A shorter reply
        /// throws IndexOutOfRangeException, which Read catches and turns into an empty list.
        /// </summary>
        protected int NUMBER_OF_BYTES_RADAR_SYNCHRONIZER = 8;
        protected int NUMBER_OF_BYTES_DUAL_CHANNEL_SAMPLER = 12;
        protected int NUMBER_OF_BYTES_RADAR_TRANSMITTER = 17;
        protected string RADAR_SYNCHRONIZER_READ_DATA = "5E0706000000F6";
        protected string RADAR_TRANSMITTER_READ_DATA = "580646FF00D3";
        protected string DUAL_CHANNEL_SAMPLER_READ_DATA = "650642FF003C";

        //Valeurs écrites dans le logiciel du radar.
        private const int PRF_FREQUENCY_HZ12_VALUE = 4;
        private const int PRF_FREQUENCY_HZ18_VALUE = 3;
        private const int PRF_FREQUENCY_HZ144_VALUE = 2;
        private const int PRF_FREQUENCY_HZ216_VALUE = 1;
        private const int PRF_FREQUENCY_HZ288_VALUE = 0;
        private const int ANTENNA_ROTATION_MODE_SCAN_TRACK_VALUE = 0;
        private const int ANTENNA_ROTATION_MODE_MANUAL_VALUE = 1;
        private const int ANTENNA_ROTATION_MODE_PRF_LOCK_VALUE = 2;

        /// <summary>
        /// Replaced at the start of every Read and Write by whatever the current module's
        /// acquisition factory returns for IRtmController, so it follows the module that is current
        /// at call time.
        /// </summary>
        protected RaltaLia.Acq.IIo mRtmIo;

        //Les modules FTDI
        protected DualChannelSamplerFtdiController dualChannelController;
        /// <summary>
        /// These two builders and the sampler builder above are created once in the constructor and
        /// reused by every Write; Read does not use them.
        /// </summary>
        protected RadarSynchronizerController radarSynchronizerController;
        protected RadarTransmitterFtdiController radarTransmitterController;

        //Les settings du module
        protected RemoteControlSettings settings;

        //La donnée à écrire sur le Rtm en format string.
        protected string data;

        //Le paquet à écrire sur le Rtm en format byte[]
        protected byte[] packet;

        //Les bytes à lire sur le Rtm.
        protected byte[] receivedData;

        /// <summary>
        /// Keeps the settings reference without copying any values. Write reads each value only
        /// when it runs, so later changes to the settings go out on the next Write.
        /// </summary>
        public RemoteControlIO(RemoteControlSettings moduleSettings)
        {
            settings = moduleSettings;

            dualChannelController = new DualChannelSamplerFtdiController();
            radarSynchronizerController = new RadarSynchronizerController();
            radarTransmitterController = new RadarTransmitterFtdiController();
        }

        /// <summary>
        /// Each Write catches its own exceptions, so one failing setting does not stop the rest.
        /// Mode and Pattern both send the same combined value, so it goes out twice. Speed also
        /// reads the Pattern setting when it runs.
        /// </summary>
        public void WriteAll()
        {
            Write("Enable");            
            Write("Mode");
            Write("Position_X");
            Write("Position_Y");
            Write("Speed_X");
            Write("Speed_Y");
            Write("Pattern");
            Write("Speed");
            Write("RFPower");
            Write("Mode9620");
            Write("PulseWidth");
            Write("FrequencyCarrier");
            Write("FrequencyFM");
            Write("Deviation");
            Write("FrequencyPRF");
            Write("ModePRF");
            Write("AntennaRotationMode");
            Write("DisplayMode");
            Write("AntennaRotationSpeed");
            Write("Origin");
            Write("Span");
        }

        /// <summary>
        /// Returns decoded values for device "9602", "9605" or "9620", in the order they are added
        /// below, and callers must index the list by position. Returns an empty list when the
        /// controller type is None, when the device is unknown, or when decoding throws. errorCode
        /// is handed straight to the read call and is not set here.
        /// </summary>
        public ArrayList Read(string device, ref int errorCode)
        {
            mRtmIo = (IIo)RadarApp.GetApp().CurrentModule.AcqFactory.GetInstanceOf(typeof(IRtmController));

            if (((IRtmController)mRtmIo).GetControllerType() == ControllerType.None) return new ArrayList() { };

            var datalist = new ArrayList();
            try
            {
                switch (device)
                {
                    case "9602":
                        receivedData = mRtmIo.ReadCP210X(RADAR_SYNCHRONIZER_READ_DATA, DEVICE_ID_RADAR_SYNCHRONIZER, NUMBER_OF_BYTES_RADAR_SYNCHRONIZER, ref errorCode);
                        // Bit 7 of byte 5 clear means a negative speed. Bit 7 of byte 6 set forces
                        // the speed to zero, whatever the count says.
                        int sign = (receivedData[5] >> 7) == 0 ? -1 : 1;
                        int high = receivedData[6] >> 7;
                        // The rest of byte 5 holds bit fields: the PRF code in bits 4 to 6, the
                        // rotation mode in bits 2 and 3, the PRF mode in bit 1 and the display
                        // mode in bit 0. Example: 0xA6 gives a positive sign, PRF code 2 (Hz144),
                        // rotation mode 1 (Manual), PRF mode 1 and display mode 0.
                        var receivedPrfFrequency = ConvertValueToPrfFrequency((receivedData[5] & 112) >> 4);
                        var receivedModePrf = (RemoteControlSettings.ModesPRF)((receivedData[5] & 2) >> 1);
                        var receivedAntenneRotationMode = ConvertValueToAntennaRotationMode((receivedData[5] & 12) >> 2);
                        var receivedDisplayMode = (RemoteControlSettings.DisplayModes)(receivedData[5] & 1);
                        // Bytes 2 to 4 form a little-endian 24-bit count, which the next two lines
                        // turn into a speed. Example: count 31104 gives 5308000 / 31104 ≈ 170.65,
                        // then times 60 / 1024 ≈ 9.999, rounded to 10. A count of zero makes the
                        // quotient infinite, so Convert.ToInt32 throws and the catch returns an
                        // empty list.
                        float speedData = (receivedData[4] * 65536) + (receivedData[3] * 256) + receivedData[2];
                        speedData = 5308000f / speedData;
                        speedData = speedData * 60 / 1024;
                        int receivedSpeed = Convert.ToInt32(Math.Round((double)speedData, 0));

                        if (high == 1)
                        {
                            receivedSpeed = 0;
                        }
                        if (sign == -1)
                        {
                            receivedSpeed *= -1;
                        }

                        datalist.Add(receivedPrfFrequency);
                        datalist.Add(receivedModePrf);
                        datalist.Add(receivedAntenneRotationMode);
                        datalist.Add(receivedDisplayMode);
                        datalist.Add(receivedSpeed);
                        break;
                    case "9605":
                        receivedData = mRtmIo.ReadFtdi(DUAL_CHANNEL_SAMPLER_READ_DATA, DEVICE_ID_DUAL_CHANNEL_SAMPLER, NUMBER_OF_BYTES_DUAL_CHANNEL_SAMPLER, ref errorCode);
                        // Byte 3 is cast straight to the span enum. Bytes 4 and 5 form a
                        // little-endian count scaled so that 4000 reads as 100. Example: count
                        // 2001 gives 2001 * 100 / 4000 = 50.025.
                        var receivedScaleSpan = (RemoteControlSettings.Spans)receivedData[3];
                        float receivedOrigin = (receivedData[4] + (receivedData[5] << 8)) * 100 / 4000f;
                        datalist.Add(receivedScaleSpan);
                        datalist.Add(receivedOrigin);
                        break;
                    case "9620":
                        receivedData = mRtmIo.ReadFtdi(RADAR_TRANSMITTER_READ_DATA, DEVICE_ID_RADAR_TRANSMITTER, NUMBER_OF_BYTES_RADAR_TRANSMITTER, ref errorCode);
                        // Each byte or little-endian byte pair maps linearly to a value, matching
                        // Write's scaling. Examples: pulse-width byte 4 gives 0.2 * 4 + 0.2 = 1.0;
                        // carrier count 1000 gives 0.002 * 1000 + 8.0 = 10.0; FM byte 40 gives
                        // 1.0. The deviation from bytes 9 and 10 is returned as a raw count.
                        var receivedRFPowerMode = (RemoteControlSettings.RFPowerMode)receivedData[3];
                        var receivedMode = (RemoteControlSettings.Modes9620)receivedData[4];
                        double receivedPulseWidth = (4.8 / 24) * receivedData[5] + 0.2;
                        double receivedFrequencyCarrier = 0.002 * (receivedData[6] + (receivedData[7] << 8)) + 8.0;
                        double receivedFrequencyFM = receivedData[8] * 0.025;
                        int receivedDeviation = receivedData[9] + (receivedData[10] << 8);
                        datalist.Add(receivedRFPowerMode);
                        datalist.Add(receivedMode);
                        datalist.Add(receivedPulseWidth);
                        datalist.Add(receivedFrequencyCarrier);
                        datalist.Add(receivedFrequencyFM);
                        datalist.Add(receivedDeviation);
                        break;                    
                    default:
                        // The list stays empty, so to callers an unknown device name looks the
                        // same as a failed read.
                        Trace.WriteLine("Device non supporté.");
                        break;
                }
                return datalist;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return new ArrayList() { };
            }
        }

        /// <summary>
        /// The value is read from the settings under the same name, and Mode, Pattern and Speed
        /// also read other entries. The casts below unbox, so a value stored as a different type
        /// than its case expects throws InvalidCastException; the catch logs it and nothing is
        /// sent.
        /// </summary>
        public virtual void Write(string setting)
        {
            //J'initialize un Acq io.
            mRtmIo = (IIo)RadarApp.GetApp().CurrentModule.AcqFactory.GetInstanceOf(typeof(IRtmController));

            //Faut quitter si on est ni en emu ni en PCI.
            if (((IRtmController)mRtmIo).GetControllerType() == ControllerType.None) return;

            try
            {
                switch (setting)
                {
                    case "Enable":
                        // The boxed int is sent unscaled as an unsigned RTM parameter.
                        mRtmIo.Write(RaltaLia.SyriLio.BeldaVia.Data.Apr.RtmParameter.OpMode, (uint)(int)settings[setting].Value);
                        break;
                    case "Mode":
                    case "Pattern":
                        // Mode and Pattern share one RTM parameter, so a change to either reads
                        // both and sends them together as the pattern shifted left two bits plus
                        // the mode. Example: pattern 3 and mode 1 give 12 + 1 = 13. The two fields
                        // stay apart only while the mode is 0 to 3.
                        short mode = (short)(int)settings["Mode"].Value;
                        short pattern = (short)(int)settings["Pattern"].Value;
                        int modepattern = (pattern << 2) + mode;
                        mRtmIo.Write(RtmParameter.JogFwd, (uint)modepattern);
                        break;
                    case "Position_X":
                        // Scales 0 to 90 onto 0 to 4095. Example: 45 gives 2047.5, which
                        // Math.Round takes to the even 2048. Negative results wrap when cast to
                        // uint.
                        int position_data_x = (int)Math.Round((double)settings[setting].Value * 4095.0 / 90, 0);
                        mRtmIo.Write(RaltaLia.SyriLio.BeldaVia.Data.Apr.RtmParameter.ModeCdt, (uint)position_data_x);
                        break;
                    case "Position_Y":
                        int position_data_y = (int)Math.Round((double)settings[setting].Value * 4095.0 / 90, 0);
                        mRtmIo.Write(RaltaLia.SyriLio.BeldaVia.Data.Apr.RtmParameter.JogBack, (uint)position_data_y);
                        break;
                    case "Speed_X":
                        // Example: 10 gives 5.09 * 10 = 50.9, rounded to 51. The value must be a
                        // boxed int.
                        int speed_data_x = (int)Math.Round(5.09 * ((int)settings[setting].Value));
                        mRtmIo.Write(RaltaLia.SyriLio.BeldaVia.Data.Apr.RtmParameter.JogGo, (uint)speed_data_x);
                        break;
                    case "Speed_Y":
                        int speed_data_y = (int)Math.Round(5.09 * ((int)settings[setting].Value));
                        mRtmIo.Write(RaltaLia.SyriLio.BeldaVia.Data.Apr.RtmParameter.JogStop, (uint)speed_data_y);
                        break;
                    case "Speed":
                        float factor = 1f;

                        // The speed is scaled by a factor picked from the current Pattern setting.
                        // Patterns without a case keep a factor of 1, and the product is rounded
                        // before sending.
                        switch ((RemoteControlSettings.Patterns)settings["Pattern"].Value)
                        {
                            case RemoteControlSettings.Patterns.Circle:
                                factor = RemoteControlSettings.CIRCLE_SPEED_FACTOR;
                                break;
                            case RemoteControlSettings.Patterns.Diagonal:
                                factor = RemoteControlSettings.DIAGONAL_SPEED_FACTOR;
                                break;
                            case RemoteControlSettings.Patterns.Square:
                                factor = RemoteControlSettings.SQUARE_SPEED_FACTOR;
                                break;
                            case RemoteControlSettings.Patterns.Infinite8:
                                factor = RemoteControlSettings.INFINITE8_SPEED_FACTOR;
                                break;
                        }
                        mRtmIo.Write(RtmParameter.AntRotAmpl, (uint)Math.Round(factor * (int)settings[setting].Value));
                        break;
                    case "RFPower":
                        // Convert.ToByte accepts any convertible value but throws
                        // OverflowException outside 0 to 255, which the catch logs.
                        byte rfPowerValue = Convert.ToByte(settings[setting].Value);
                        packet = radarTransmitterController.RfPower(rfPowerValue);
                        mRtmIo.WriteFtdi(packet, DEVICE_ID_RADAR_TRANSMITTER);
                        break;
                    case "Mode9620":
                        byte modeValue = Convert.ToByte(settings[setting].Value);
                        packet = radarTransmitterController.Mode(modeValue);
                        mRtmIo.WriteFtdi(packet, DEVICE_ID_RADAR_TRANSMITTER);
                        break;
                    case "PulseWidth":
                        // Inverts Read's pulse-width formula; adding 0.5 before the byte cast
                        // rounds halves up for positive results. Example: 1.0 gives (0.8 * 24 /
                        // 4.8) + 0.5 = 4.5, cast to 4.
                        byte pulseWidthValue = (byte)((((double)settings[setting].Value - 0.2) * 24 / 4.8) + 0.5);
                        packet = radarTransmitterController.PulseWidth(pulseWidthValue);
                        mRtmIo.WriteFtdi(packet, DEVICE_ID_RADAR_TRANSMITTER);
                        break;
                    case "FrequencyCarrier":
                        // Example: 10.0 gives (2 * 1000 / 2) + 0.5 = 1000.5, cast to 1000, which
                        // Read turns back into 10.0.
                        short carrierValue = (short)((((double)settings[setting].Value - 8) * 1000 / 2) + 0.5);
                        packet = radarTransmitterController.FrequencyCarrier(carrierValue);
                        mRtmIo.WriteFtdi(packet, DEVICE_ID_RADAR_TRANSMITTER);
                        break;
                    case "FrequencyFM":
                        // Example: 1.0 / 0.025 = 40, the byte Read multiplies back by 0.025.
                        byte frequencyValue = (byte)Math.Round((double)settings[setting].Value / 0.025);
                        packet = radarTransmitterController.FmFrequency(frequencyValue);
                        mRtmIo.WriteFtdi(packet, DEVICE_ID_RADAR_TRANSMITTER);
                        break;
                    case "Deviation":
                        short deviationValue = Convert.ToInt16(settings[setting].Value);
                        packet = radarTransmitterController.FmDeviation(deviationValue);
                        mRtmIo.WriteFtdi(packet, DEVICE_ID_RADAR_TRANSMITTER);
                        break;
                    case "FrequencyPRF":
                        // The enum is mapped to the synchronizer's code table rather than sent as
                        // its own number. Any unmatched value becomes the Hz12 code.
                        byte codeValue = Convert.ToByte(ConvertPrfFrequencyToValue((RemoteControlSettings.PRF_Frequency)settings[setting].Value));
                        packet = radarSynchronizerController.PrfCode(codeValue);
                        mRtmIo.WriteCP210X(packet, DEVICE_ID_RADAR_SYNCHRONIZER);
                        break;
                    case "ModePRF":
                        byte prfModeValue = Convert.ToByte(settings[setting].Value);
                        packet = radarSynchronizerController.PrfMode(prfModeValue);
                        mRtmIo.WriteCP210X(packet, DEVICE_ID_RADAR_SYNCHRONIZER);
                        break;
                    case "AntennaRotationMode":
                        // Mapped the same way as the PRF frequency; any unmatched mode becomes the
                        // Manual code.
                        byte rotationMode = Convert.ToByte(ConvertAntennaRotationModeToValue((RemoteControlSettings.AntennaRotationModes)settings[setting].Value));
                        packet = radarSynchronizerController.RotationMode(rotationMode);
                        mRtmIo.WriteCP210X(packet, DEVICE_ID_RADAR_SYNCHRONIZER);
                        break;
                    case "DisplayMode":
                        byte displayMode = Convert.ToByte(settings[setting].Value);
                        packet = radarSynchronizerController.DisplayMode(displayMode);
                        mRtmIo.WriteCP210X(packet, DEVICE_ID_RADAR_SYNCHRONIZER);
                        break;
                    case "AntennaRotationSpeed":
                        double speedData = Convert.ToDouble(settings[setting].Value);
                        int roundedSpeed = Convert.ToInt32(Math.Round(speedData, 0));

                        // Speeds under 0.5 in size round to 0 and take the fixed zero-speed count
                        // instead of the formula. Negative speeds reach the formula through
                        // Math.Abs and get no direction flag below.
                        if (roundedSpeed == 0)
                        {
                            packet = radarSynchronizerController.Speed(PACKET_VALUE_FOR_ZERO_SPEED);
                        }
                        else
                        {
                            // Converts rpm to a period count, the inverse of Read. Example: 10 rpm
                            // gives 5308416 / (10 * 1024 / 60) = 31104; the synchronizer's limits
                            // 20736 and 103680 are 15 and 3 rpm. Only the magnitude goes here; the
                            // direction is added to the packet afterwards.
                            int convertedSpeed = Convert.ToInt32(Math.Round(Math.Abs(5308416.0 / ((speedData * 1024.0) / 60.0)), 0));
                            packet = radarSynchronizerController.Speed(convertedSpeed);
                        }
                                                
                        // This tests the unrounded value, so 0.3 rpm sends the zero-speed count
                        // with the positive-direction flag. The CRC is computed again over the
                        // flagged packet, which the synchronizer checks.
                        if (speedData > 0)
                        {
                            packet[5] += 0x10;
                            packet[6] = Usb.Controller.CommandFactory.CRC(packet);
                        }
                        mRtmIo.WriteCP210X(packet, DEVICE_ID_RADAR_SYNCHRONIZER);

                        break;
                    case "Origin":
                        // Scales 0 to 100 onto the sampler's count, adds one, then truncates.
                        // Example: 50 gives 2000 + 1 = 2001, which Read reports as 50.025; 100
                        // gives 4001 and is capped to 4000. The value must be a boxed float.
                        short originValue = (short)((float)settings[setting].Value * 4000.0 / 100.0 + 1);
                        if (originValue > 4000) 
                        { 
                            originValue = 4000; 
                        }
                        packet = dualChannelController.Origin(originValue);
                        mRtmIo.WriteFtdi(packet, DEVICE_ID_DUAL_CHANNEL_SAMPLER);
                        break;
                    case "Span":
                        // Sent as is; Read casts byte 3 of the sampler reply straight back to the
                        // span enum.
                        byte spanValue = Convert.ToByte(settings[setting].Value);
                        packet = dualChannelController.Range(spanValue);
                        mRtmIo.WriteFtdi(packet, DEVICE_ID_DUAL_CHANNEL_SAMPLER);
                        break;
                    default:
                        Trace.WriteLine("Paramètre ne s'écrivant pas sur le Rtm.");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so the caller gets no sign that the setting was not
                // sent.
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Gives the rotation mode code that Write sends to the synchronizer. Any unmatched mode
        /// yields the Manual code.
        /// </summary>
        protected int ConvertAntennaRotationModeToValue(RemoteControlSettings.AntennaRotationModes antennaRotationMode)
        {
            switch(antennaRotationMode)
            {
                case RemoteControlSettings.AntennaRotationModes.Scan_Track:
                    return ANTENNA_ROTATION_MODE_SCAN_TRACK_VALUE;
                case RemoteControlSettings.AntennaRotationModes.Manual:
                    return ANTENNA_ROTATION_MODE_MANUAL_VALUE;
                case RemoteControlSettings.AntennaRotationModes.PRF_Lock:
                    return ANTENNA_ROTATION_MODE_PRF_LOCK_VALUE;
                default:
                    return ANTENNA_ROTATION_MODE_MANUAL_VALUE;
            }
        }

        /// <summary>
        /// Decodes the two-bit field that Read extracts. Only 0, 1 and 2 are named, so 3 comes back
        /// as Manual.
        /// </summary>
        private RemoteControlSettings.AntennaRotationModes ConvertValueToAntennaRotationMode(int value)
        {
            switch(value)
            {
                case ANTENNA_ROTATION_MODE_SCAN_TRACK_VALUE:
                    return RemoteControlSettings.AntennaRotationModes.Scan_Track;
                case ANTENNA_ROTATION_MODE_MANUAL_VALUE:
                    return RemoteControlSettings.AntennaRotationModes.Manual;
                case ANTENNA_ROTATION_MODE_PRF_LOCK_VALUE:
                    return RemoteControlSettings.AntennaRotationModes.PRF_Lock;
                default:
                    return RemoteControlSettings.AntennaRotationModes.Manual;
            }
        }

        /// <summary>
        /// Gives the PRF code that Write sends. The codes fall from 4 for Hz12 to 0 for Hz288, and
        /// any unmatched value yields the Hz12 code.
        /// </summary>
        protected int ConvertPrfFrequencyToValue(RemoteControlSettings.PRF_Frequency pRF_Frequency)
        {
            switch(pRF_Frequency)
            {
                case RemoteControlSettings.PRF_Frequency.Hz12:
                    return PRF_FREQUENCY_HZ12_VALUE;
                case RemoteControlSettings.PRF_Frequency.Hz18:
                    return PRF_FREQUENCY_HZ18_VALUE;
                case RemoteControlSettings.PRF_Frequency.Hz144:
                    return PRF_FREQUENCY_HZ144_VALUE;
                case RemoteControlSettings.PRF_Frequency.Hz216:
                    return PRF_FREQUENCY_HZ216_VALUE;
                case RemoteControlSettings.PRF_Frequency.Hz288:
                    return PRF_FREQUENCY_HZ288_VALUE;
                default:
                    return PRF_FREQUENCY_HZ12_VALUE;
            }
        }

        /// <summary>
        /// Decodes the three-bit PRF field from Read. Codes 5 to 7 come back as Hz12, so a
        /// read-back cannot tell them from a true Hz12.
        /// </summary>
        private RemoteControlSettings.PRF_Frequency ConvertValueToPrfFrequency(int value)
        {
            switch(value)
            {
                case PRF_FREQUENCY_HZ12_VALUE:
                    return RemoteControlSettings.PRF_Frequency.Hz12;
                case PRF_FREQUENCY_HZ18_VALUE:
                    return RemoteControlSettings.PRF_Frequency.Hz18;
                case PRF_FREQUENCY_HZ144_VALUE:
                    return RemoteControlSettings.PRF_Frequency.Hz144;
                case PRF_FREQUENCY_HZ216_VALUE:
                    return RemoteControlSettings.PRF_Frequency.Hz216;
                case PRF_FREQUENCY_HZ288_VALUE:
                    return RemoteControlSettings.PRF_Frequency.Hz288;
                default:
                    return RemoteControlSettings.PRF_Frequency.Hz12;
            }
        }
    }
}
