/*
 * Drives a 9616 through a transport supplied by subclasses. A background thread sleeps 100 ms per
 * cycle, then reads the acknowledge of the command in flight, then, after a scope or spectrum
 * refresh, polls for ready data and reads channel B, and last writes the next queued command.
 * Public setters only enqueue frames built by ChirpCommand, and waitForAcknowledge keeps one
 * exchange in flight at a time. A firmware update rides the same acknowledge loop, sending the
 * image in 4000-byte sections and reporting progress through FirmwareProgressChanged; received
 * data goes into AcqData before the matching event fires on the acquisition thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Threading;

namespace RaltaLia.SyriLio.BeldaVia
{
    /// <summary>
    /// ReadAcknowledge, ReadChannelB and WriteCommand run only on the acquisition thread;
    /// OpenConnection, CloseConnection and IsOneOrMore9616Present run on whichever thread calls
    /// Connect, Disconnect or Is9616Connected.
    /// </summary>
    public abstract class ChirpUSBDataReceiverAbstract
    {
        //Acquisition thread
        private Thread acqProcess;
        private bool processStarted = true;

        //List of commands to write
        private List<byte[]> commands = new List<byte[]>();

        //Flags for acknowledge
        private bool waitForAcknowledge = false;
        private bool waitForReadChannelB = false;
        /// <summary>
        /// Set when the UpdateFirmware frame is written, so its plain acknowledge starts sending
        /// the image instead of freeing the queue.
        /// </summary>
        private bool waitForUpdatingFirmware = false;

        //Updating firmware
        private bool transferCompleted = false;
        private byte[] firmware;
        public delegate void FirmwareProgressChangedHandler(int value);
        public event FirmwareProgressChangedHandler FirmwareProgressChanged;
        /// <summary>
        /// Holds 0 to 99 while sections go out, 100 after the final acknowledge and -1 after
        /// TransferInterupted; the -1 is stored but not passed to the event.
        /// </summary>
        private int transferProgress;
        /// <summary>
        /// Offset of the next section; it grows by the full packet size even after a short last
        /// section, so it can pass the image length.
        /// </summary>
        private int indexInFile = 0;
        private const int firmwarePacketSize = 4000;

        //Data available for acquisition
        public enum DataReadyType { None = 0, Scope = 1, DualSpectrum = 2}

        public event EventHandler DataChirpReadyScope;
        public event EventHandler DataChirpReadyDualSpectrum;

        /// <summary>
        /// The thread starts before Connect; while no command is queued or awaited it makes no
        /// transport call.
        /// </summary>
        public ChirpUSBDataReceiverAbstract()
        {
            acqProcess = new Thread(new ThreadStart(AcqProcess));
            acqProcess.Name = "9616 acq process";
            acqProcess.Start();
        }

        public byte[] AcqData
        {
            get;
            set;
        }

        /// <summary>
        /// After a Disconnect, Join waits until the old thread sees processStarted false and leaves
        /// its loop, so old and new loops never overlap. The thread runs whatever OpenConnection
        /// returns.
        /// </summary>
        public bool Connect()
        {
            if (processStarted == false)
            {
                acqProcess.Join();
                processStarted = true;
                acqProcess = new Thread(new ThreadStart(AcqProcess));
                acqProcess.Name = "9616 acq process";
                acqProcess.Start();
            }
            return OpenConnection();
        }

        /// <summary>
        /// Closing comes before the flag is cleared, so the thread may finish its current cycle
        /// against a closed connection; the queue and flags are kept for the next Connect.
        /// </summary>
        public void Disconnect()
        {
            CloseConnection();
            processStarted = false;
        }

        public bool Is9616Connected()
        {
            return IsOneOrMore9616Present();
        }

        /// <summary>
        /// Each setter only queues a frame; it is written on a later cycle, after every earlier
        /// command has been acknowledged.
        /// </summary>
        public void Origin(short data)
        {
            AddCommand(ChirpCommand.Origin(data));
        }

        public void Span(short data)
        {
            AddCommand(ChirpCommand.Span(data));
        }

        public void Modulation(short data)
        {
            AddCommand(ChirpCommand.Modulation(data));
        }

        public void IFChirpOutput(short data)
        {
            AddCommand(ChirpCommand.IFChirpOutput(data));
        }

        public void MonitorAOutput(short data)
        {
            AddCommand(ChirpCommand.MonitorAOutput(data));
        }

        public void MonitorBOutput(short data)
        {
            AddCommand(ChirpCommand.MonitorBOutput(data));
        }

        public void Domain(short data)
        {
            AddCommand(ChirpCommand.Domain(data));
        }

        public void BT(short data)
        {
            AddCommand(ChirpCommand.BT(data));
        }

        public void WeightingWindow(short data)
        {
            AddCommand(ChirpCommand.WeightingWindow(data));
        }

        public void ScopeTimebase(short data)
        {
            AddCommand(ChirpCommand.ScopeTimebase(data));
        }

        public void ScopeProbe1(short data)
        {
            AddCommand(ChirpCommand.ScopeProbe1(data));
        }

        public void ScopeProbe2(short data)
        {
            AddCommand(ChirpCommand.ScopeProbe2(data));
        }

        public void ScopeExternalTrig(short data)
        {
            AddCommand(ChirpCommand.ScopeExternalTrig(data));
        }

        public void SpectrumProbe1(short data)
        {
            AddCommand(ChirpCommand.SpectrumProbe1(data));
        }

        public void SpectrumProbe2(short data)
        {
            AddCommand(ChirpCommand.SpectrumProbe2(data));
        }

        /// <summary>
        /// Keeps a reference to the image for the section transfer; the queued UpdateFirmware frame
        /// starts the transfer once it is acknowledged.
        /// </summary>
        public void UpdateFirmware(byte[] data)
        {
            firmware = data;
            transferProgress = 0;
            AddCommand(ChirpCommand.UpdateFirmware(data));
        }

        protected void AddCommand(byte[] command)
        {
            lock (commands)
                commands.Add(command);
        }

        /// <summary>
        /// Exceptions are traced and the loop goes on, so a failed transport call is retried next
        /// cycle with the flags as the failure left them.
        /// </summary>
        private void AcqProcess()
        {
            while (processStarted == true)
            {
                try
                {
                    Thread.Sleep(100);

                    //Acknowledge
                    ProcessAcknowledge();

                    //Check if data is ready to be read
                    ProcessReadChannelB();

                    //Peek a command if we are awaiting acknowledge it means we sent a command the instant before
                    ProcessCommandsToWrite();
                }
                catch(Exception ex)
                {
                    Trace.WriteLine("ChirpUSBDataReceiverAbstract.AcqProcess: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs only while a reply is awaited. AckNotReady and the data-ready codes keep waiting;
        /// every other code clears waitForAcknowledge, except while firmware is sending, where the
        /// next section is written and the wait set again.
        /// </summary>
        private void ProcessAcknowledge()
        {
            if (waitForAcknowledge == false)
                return;

            switch (ReadAcknowledge())
            {
                case ChirpCommand.ResultCode.AckNotReady:   //Continue waiting for acknowledge
                    break;
                case ChirpCommand.ResultCode.FirmwareTransfering:
                    // Progress comes from the next-section offset: with a 10000-byte image, the
                    // reply after the first section gives 4000/10000*100 = 40, the next 80;
                    // capping at 99 leaves 100 for the final acknowledge.
                    transferProgress = (int) ((double) indexInFile/firmware.GetLength(0) * 100);
                    if (transferProgress > 99)
                        transferProgress = 99;

                    if(FirmwareProgressChanged != null)
                        FirmwareProgressChanged(transferProgress);

                    transferCompleted = TransferFirmwareSection();
                    break;
                case ChirpCommand.ResultCode.TransferInterupted:
                    waitForAcknowledge = false;
                    transferProgress = -1;
                    break;
                case ChirpCommand.ResultCode.None: //Acknowledge was received
                    if (waitForUpdatingFirmware == true)
                    {
                        indexInFile = 0;
                        TransferFirmwareSection();
                        waitForUpdatingFirmware = false;
                    }
                    else if (transferCompleted == true)
                    {
                        transferCompleted = false;
                        transferProgress = 100;
                        if (FirmwareProgressChanged != null)
                            FirmwareProgressChanged(transferProgress);
                        waitForAcknowledge = false;
                    }
                    else
                        waitForAcknowledge = false;
                    break;
                case ChirpCommand.ResultCode.ScopeDataReady:
                    break;
                case ChirpCommand.ResultCode.SpectrumDataReady:
                    break;
                // Error codes clear the wait with no retry or report, so the failed command is
                // dropped and the next queued one goes out.
                case ChirpCommand.ResultCode.UnknownError:
                    waitForAcknowledge = false;
                    break;
                case ChirpCommand.ResultCode.HeaderError:
                    waitForAcknowledge = false;
                    break;
                case ChirpCommand.ResultCode.CRCError:
                    waitForAcknowledge = false;
                    break;
                case ChirpCommand.ResultCode.UnknownCommand:
                    waitForAcknowledge = false;
                    break;

                case ChirpCommand.ResultCode.InvalidCommandLength:
                    waitForAcknowledge = false;
                    break;

                case ChirpCommand.ResultCode.Timeout:
                    waitForAcknowledge = false;
                    break;

                case ChirpCommand.ResultCode.InvalidParam:
                    waitForAcknowledge = false;
                    break;
            }
        }   //ProcessAcknowledge

        /// <summary>
        /// Sends at most 4000 bytes from indexInFile: a 10000-byte image goes as 4000, 4000 and
        /// 2000 bytes, leaving indexInFile at 12000, so the third call returns true. The wait is
        /// set before writing so the same cycle sends no queued command.
        /// </summary>
        private bool TransferFirmwareSection()
        {
            int length = firmware.GetLength(0) - indexInFile > firmwarePacketSize ? firmwarePacketSize : firmware.GetLength(0) - indexInFile;

            byte[] section = new byte[length];
            for (int i = 0; i < length; i++)
                section[i] = firmware[indexInFile + i];

            waitForAcknowledge = true;
            WriteCommand(section);

            indexInFile += firmwarePacketSize;

            return indexInFile >= firmware.GetLength(0);
        }

        /// <summary>
        /// AcqData is set before the event so handlers can read it from the sender. An empty buffer
        /// is only traced: CheckDataReady has already cleared waitForReadChannelB, so that data is
        /// not polled again.
        /// </summary>
        private void ProcessReadChannelB()
        {
            DataReadyType dataReady = CheckDataReady();
            if (dataReady != DataReadyType.None)
            {
                //Read channel B
                byte[] acqData = ReadChannelB();
                if (acqData.Length != 0)
                {
                    AcqData = acqData;

                    if(dataReady == DataReadyType.Scope && DataChirpReadyScope != null)
                        DataChirpReadyScope(this, new EventArgs());
                    else if(dataReady == DataReadyType.DualSpectrum && DataChirpReadyDualSpectrum != null)
                        DataChirpReadyDualSpectrum(this, new EventArgs());

                }
                else
                    Trace.WriteLine("La lecture des données sur le Chirp a échouée.");
            }
        }   //ProcessReadChannelB

        /// <summary>
        /// The refresh and firmware flags are set before WriteCommand so later cycles know to poll
        /// for data or start the image; if WriteCommand throws, the popped frame is not requeued.
        /// </summary>
        private void ProcessCommandsToWrite()
        {
            if (waitForAcknowledge == true)
                return;

            byte[] command = PopCommand();
            if (command != null)
            {
                waitForAcknowledge = true;

                if (CommandIsRefreshScope(command) == true)
                {
                    waitForReadChannelB = true;
                }
                else if (CommandIsRefreshDualSpectrum(command) == true)
                {
                    waitForReadChannelB = true;
                }
                else if(CommandIsUpdatingFirmware(command) == true)
                {
                    waitForUpdatingFirmware = true;
                }

                WriteCommand(command);
            }
        }   //ProcessCommandsToWrite

        /// <summary>
        /// Polls up to 5 times with 100 ms after each miss, so one cycle can block about 500 ms.
        /// Results other than the two data-ready codes are consumed here and never reach
        /// ProcessAcknowledge; if none arrives, the flag stays set and polling resumes next cycle.
        /// </summary>
        private DataReadyType CheckDataReady()
        {
            DataReadyType dataReady = DataReadyType.None;

            if (waitForReadChannelB == false)
                return dataReady;

            int maxCheck = 5;
            for (int check = 0; check < maxCheck; check++)
            {
                ChirpCommand.ResultCode result = ReadAcknowledge();
                if (result == ChirpCommand.ResultCode.ScopeDataReady)
                {
                    waitForReadChannelB = false;
                    dataReady = DataReadyType.Scope;
                    break;
                }
                else if (result == ChirpCommand.ResultCode.SpectrumDataReady)
                {
                    waitForReadChannelB = false;
                    dataReady = DataReadyType.DualSpectrum;
                    break;
                }
                else
                    System.Threading.Thread.Sleep(100);
            }

            return dataReady;
        }   //CheckDataReady

        /// <summary>
        /// Oldest first, under the same lock as AddCommand; null when empty.
        /// </summary>
        private byte[] PopCommand()
        {
            lock (commands)
            {
                if (commands.Count > 0)
                {
                    byte[] firstCommand = commands.ElementAt(0);
                    commands.RemoveAt(0);

                    return firstCommand;
                }
            }

            return null;
        }   //PopCommand

        /// <summary>
        /// The length checks guard the index read on short frames; all three tests compare the byte
        /// at CommandStructure.Id, and the firmware test needs the larger frame size.
        /// </summary>
        private bool CommandIsRefreshScope(byte[] command)
        {
            if (command == null || command.Length < ChirpCommand.COMMAND_SIZE)
                return false;

            return command[(int)ChirpCommand.CommandStructure.Id] == (byte)ChirpCommand.ID.RefreshScope;
        }

        private bool CommandIsRefreshDualSpectrum(byte[] command)
        {
            if (command == null || command.Length < ChirpCommand.COMMAND_SIZE)
                return false;

            return command[(int)ChirpCommand.CommandStructure.Id] == (byte)ChirpCommand.ID.RefreshSpectrum;
        }

        private bool CommandIsUpdatingFirmware(byte[] command)
        {
            if (command == null || command.Length < ChirpCommand.COMMAND_LARGE_SIZE)
                return false;

            return command[(int)ChirpCommand.CommandStructure.Id] == (byte)ChirpCommand.ID.UpdateFirmware;
        }

        /// <summary>
        /// Lit l'acknowledge de la commande.
        /// </summary>
        /// <returns>Le code de résultat retourné par le chirp.</returns>
        protected abstract ChirpCommand.ResultCode ReadAcknowledge();

        /// <summary>
        /// Lit le buffer de données canal B.
        /// </summary>
        /// <returns>Les données pour le scope ou un "buffer" vide en cas d'erreur ou d'absence de réponse.</returns>
        protected abstract byte[] ReadChannelB();

        /// <summary>
        /// Écrire une commande au COC.
        /// </summary>
        /// <param name="commandData">La commande à envoyer au COC.</param>
        protected abstract void WriteCommand(byte[] commandData);

        /// <summary>
        /// Connection au COC.
        /// </summary>
        /// <returns>Retourne true si la connexion est réussie, sinon false.</returns>
        protected abstract bool OpenConnection();

        protected abstract void CloseConnection();

        /// <summary>
        /// Vérifie si le 9616 est présent.
        /// </summary>
        /// <returns>True ou false.</returns>
        protected abstract bool IsOneOrMore9616Present();
    }   //ChirpUSBDataReceiverAbstract
}
