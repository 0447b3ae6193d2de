/*
 * Translates one named remote-control setting into a hardware write for the digital pulse radar.
 * Write looks up the current module's RTM controller and stops if its controller type is NONE. It
 * then reads the value from the inherited settings collection and scales it into a device code.
 * Motion values go to RTM registers through Write. Transmitter and dual-channel sampler commands
 * are built as packets and sent through WriteFtdi, and synchronizer packets go through
 * WriteCP210X. Errors inside the switch are only traced.
 */
using System;
using System.Diagnostics;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.SyriLio.BeldaVia.Data.Dpr;
using RaltaLia.Settings;

namespace RaltaLia.RadarCommon
{
	public class LVDprRemoteControlIO : RemoteControlIO
    {
		/// <summary>
		/// Passes the settings to the base; the fields Write uses, including settings, packet and
		/// the device controllers, are inherited.
		/// </summary>
		public LVDprRemoteControlIO(RemoteControlSettings moduleSettings) : base(moduleSettings)
        {
        }

        /// <summary>
        /// The setting name selects the case and is also the key read from settings. Mode and
        /// Pattern both read two keys, and Speed also reads Pattern.
        /// </summary>
        public override void Write(string setting)
        {
            // The controller is fetched again on every call, so writes follow whichever module is
            // current. This lookup and the type check below sit outside the try block, so a
            // failure there reaches the caller.
            mRtmIo = (IIo)RadarApp.GetApp().CurrentModule.AcqFactory.GetInstanceOf(typeof(IRtmController));

            if (((IRtmController)mRtmIo).GetControllerType() == ControllerType.NONE)
                return;

            try
            {
                switch (setting)
                {
                    case "Enable":
                        // The boxed value must be an int; it is sent unchanged as the register
                        // value.
                        mRtmIo.Write(RtmParameter.ENABLE, (uint)(int)settings[setting].Value);
                        break;
                    case "Mode":
                    case "Pattern":
                        // Both keys are read whichever one changed, so the register always
                        // receives the full combined word.
                        short mode = (short)(int)settings["Mode"].Value;
                        short pattern = (short)(int)settings["Pattern"].Value;
                        // Pattern sits above two low mode bits, so pattern 3 with mode 1 gives 12
                        // + 1 = 13. A mode above 3 would carry into the pattern bits.
                        int modePattern = (pattern << 2) + mode;
                        mRtmIo.Write(RtmParameter.MOTION_CONFIG, (uint)modePattern);
                        break;
                    case "Position_X":
                        // A setting of 90 maps to 4095; 45 gives 2047.5, which Math.Round's
                        // default round-half-to-even makes 2048. The boxed value must be a double,
                        // or the unboxing cast throws and is caught below.
                        int positionX = (int)Math.Round((double)settings[setting].Value * 4095 / 90, 0);
                        mRtmIo.Write(RtmParameter.GOTO_X, (uint)positionX);
                        break;
                    case "Position_Y":
                        int positionY = (int)Math.Round((double)settings[setting].Value * 4095 / 90, 0);
                        mRtmIo.Write(RtmParameter.GOTO_Y, (uint)positionY);
                        break;
                    case "Speed_X":
                        // The value is scaled by 5.09 and rounded, so 100 becomes 509.
                        mRtmIo.Write(RtmParameter.AXIS_SPEED_X, (uint)Math.Round(5.09 * (int)settings[setting].Value));
                        break;
                    case "Speed_Y":
                        mRtmIo.Write(RtmParameter.AXIS_SPEED_Y, (uint)Math.Round(5.09 * (int)settings[setting].Value));
                        break;
                    case "Speed":
                        // Patterns without a listed factor keep 1, so the value is sent unscaled.
                        float speedDivideFactor = 1f;
                        switch ((RemoteControlSettings.Patterns)settings["Pattern"].Value)
                        {
                            case RemoteControlSettings.Patterns.Circle:
                                speedDivideFactor = RemoteControlSettings.CIRCLE_SPEED_FACTOR;
                                break;
                            case RemoteControlSettings.Patterns.Diagonal:
                                speedDivideFactor = RemoteControlSettings.DIAGONAL_SPEED_FACTOR;
                                break;
                            case RemoteControlSettings.Patterns.Square:
                                speedDivideFactor = RemoteControlSettings.SQUARE_SPEED_FACTOR;
                                break;
                            case RemoteControlSettings.Patterns.Infinite8:
                                speedDivideFactor = RemoteControlSettings.INFINITE8_SPEED_FACTOR;
                                break;
                        }
                        mRtmIo.Write(RtmParameter.MOTION_SPEED, (uint)Math.Round(speedDivideFactor * (int)settings[setting].Value));
                        break;
                    case "RFPower":
                        // Convert.ToByte throws OverflowException for values outside 0 to 255, and
                        // the catch below only traces it.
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
                        // Each 0.2 step is one code because 24 / 4.8 = 5: 1.0 gives 0.8 * 5 = 4.
                        // Adding 0.5 makes the truncating cast round to nearest, which also
                        // absorbs floating-point error such as 3.9999.
                        byte pulseWidthValue = (byte)((((double)settings[setting].Value - 0.2) * 24 / 4.8) + 0.5);
                        packet = radarTransmitterController.PulseWidth(pulseWidthValue);
                        mRtmIo.WriteFtdi(packet, DEVICE_ID_RADAR_TRANSMITTER);
                        break;
                    case "FrequencyCarrier":
                        // Each code is a step of 0.002 above a base of 8, so 9.4 gives 1.4 * 500 =
                        // 700. Adding 0.5 lets the cast round to nearest.
                        short carrierValue = (short)((((double)settings[setting].Value - 8) * 1000 / 2) + 0.5);
                        packet = radarTransmitterController.FrequencyCarrier(carrierValue);
                        mRtmIo.WriteFtdi(packet, DEVICE_ID_RADAR_TRANSMITTER);
                        break;
                    case "FrequencyFM":
                        // The value is counted in steps of 0.025, so 1.0 gives 40.
                        byte frequencyValue = (byte)(Math.Round((double)settings[setting].Value / 0.025));
                        packet = radarTransmitterController.FmFrequency(frequencyValue);
                        mRtmIo.WriteFtdi(packet, DEVICE_ID_RADAR_TRANSMITTER);
                        break;
                    case "Deviation":
                        short deviationValue = Convert.ToInt16(settings[setting].Value);
                        packet = radarTransmitterController.FmDeviation(deviationValue);
                        mRtmIo.WriteFtdi(packet, DEVICE_ID_RADAR_TRANSMITTER);
                        break;
                    case "FrequencyPRF":
                        // The inherited converter maps the enum value to a code before it is
                        // packed.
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
                        double antennaRotationSpeedValue = Convert.ToDouble(settings[setting].Value);
                        if (Convert.ToInt32(Math.Round(antennaRotationSpeedValue, 0)) == 0)
                        {
                            packet = radarSynchronizerController.Speed(RemoteControlIO.PACKET_VALUE_FOR_ZERO_SPEED);
                        }
                        else
                        {
                            // The sign is dropped here, and direction is carried only by byte 5
                            // below. For example, 30 gives 30 * 1024 / 60 = 512, and 5308416 / 512
                            // = 10368; 15 to 3 give the synchronizer's limits 20736 to 103680.
                            int value = Convert.ToInt32(Math.Round(Math.Abs(5308416d / (antennaRotationSpeedValue * 1024 / 60)), 0));
                            packet = radarSynchronizerController.Speed(value);
                        }
                        // This tests the unrounded value, so 0.3 sends the zero packet with 16
                        // added. Negative and zero speeds leave byte 5 unchanged. The CRC is
                        // computed again over the flagged packet, which the synchronizer checks.
                        if (antennaRotationSpeedValue > 0)
                        {
                            packet[5] += 16;
                            packet[6] = Usb.Controller.CommandFactory.CRC(packet);
                        }
                        mRtmIo.WriteCP210X(packet, DEVICE_ID_RADAR_SYNCHRONIZER);
                        break;
                    case "Origin":
                        // The value is read as a float, mapped onto 4000 counts, and then 1 is
                        // added. 50 gives 2001, and 100 gives 4001, which the clamp below brings
                        // back to 4000.
                        short originValue = (short)(((float)settings[setting].Value * 4000d / 100d) + 1d);
                        if (originValue > 4000)
                            originValue = 4000;

                        packet = dualChannelController.Origin(originValue);
                        mRtmIo.WriteFtdi(packet, DEVICE_ID_DUAL_CHANNEL_SAMPLER);
                        break;
                    case "Span":
                        byte spanValue = Convert.ToByte(settings[setting].Value);
                        packet = dualChannelController.Range(spanValue);
                        mRtmIo.WriteFtdi(packet, DEVICE_ID_DUAL_CHANNEL_SAMPLER);
                        break;
                    default:
                        // Any other name sends nothing and only writes a trace line.
                        Trace.WriteLine("Paramètre ne s'écrivant pas sur le Rtm.");
                        break;
                }
            }
            catch (Exception e)
            {
                // Only the message is traced; the setting is not sent and the caller is not told.
                Trace.WriteLine(e.Message);
            }
        }
	}
}
