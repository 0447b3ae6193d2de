using System;
using System.Collections;
using System.Threading;
using Microsoft.DirectX.DirectInput;

namespace RaltaLia.DirectInput
{
    /// <summary>
    /// Define all joystick and JoystickDevice method
    /// </summary>
    public class InputDevice
    {
        #region Fields
        //Store Joystick State
        public JoystickState inputState = new JoystickState();

        JoystickState oldState = new JoystickState();

        //List contains all devices
        private ArrayList devices = new ArrayList();
        //Store current device index
        private int currentDeviceIndex;

        /// <summary>
        /// Used in MultiThread to not read input before application
        /// launch
        /// </summary>
        private ManualResetEvent threadEvent = new ManualResetEvent(true);

        /// <summary>
        /// Thread object for safe reading of joystick
        /// </summary>
        private Thread threadPollInput;

        //Min and Max range for available axis
        private int[] inputRangeMin = new int[] { -1000, -1000, -1000, -1000 };
        private int[] inputRangeMax = new int[] { 1000, 1000, 1000, 1000 };

        private int readInputTimeDelay;
        #endregion
        /// <summary>
        /// Return read input delay
        /// </summary>
        public int ReadInputTimeDelay 
        {
            get { return readInputTimeDelay; }
            // Zero or negative delays are ignored so the polling loop always sleeps between reads.
            set { if (value>0)
                    readInputTimeDelay = value; }
        }

        /// <summary>
        /// Get current device index
        /// </summary>
        public int CurrentDeviceIndex
        {
            get { return currentDeviceIndex; }
            // The index is not checked here; an out of range value makes GetInputDevice return
            // null, so reads stop without error, but GetSliderCount and GotZAxis index the list
            // directly.
            set { currentDeviceIndex = value; }
        }

        /// <summary>
        /// Get a list of all usable devices
        /// </summary>
        public ArrayList Devices
        { get { return devices; } }

        /// <summary>
        /// An event handler 
        /// </summary>
        public event MoveJoystickEvent MoveJoystick;

        /// <summary>
        /// An event handler
        /// </summary>
        public event PressButtonEvent PressButton;

        public delegate void MoveJoystickEvent(object sender, JoystickMoveEventArgs e);
        public delegate void PressButtonEvent(object sender, JoystickButtonsEventArgs e);

        /// <summary>
        /// Define all joystick axis 
        /// </summary>
        public enum Axis { X = 0, Y = 1, Z = 2, Slider = 3 };

        /// <summary>
        /// Get an array that contains the index of the buttons that are pushed.
        /// Length equal to 0 if no button are pressed.
        /// </summary>
        public int[] PushedButtons
        {
            get
            {
                //Get joystick input
                ReadInput();

                //If a button is pressed, add the index to the button list
                ArrayList buttons = new ArrayList();
                // Buttons with a non-zero state byte count as pressed; the result lists indexes in
                // ascending order.
                for (int i = 0; i < inputState.GetButtons().Length; i++)
                    if (inputState.GetButtons()[i] != 0)
                        buttons.Add(i);

                //Convert list to an array
                int[] returnButtons = new int[buttons.Count];
                buttons.CopyTo(returnButtons);

                //Return result
                return returnButtons;
            }
        }

        /// <summary>
        /// Get an array that contains the current joystick position.
        /// The array holds the X, Y, Z and first slider values.
        /// </summary>
        public int[] JoystickPositions
        {
            get
            {
                int[] valeurRetour = new int[4];

                ReadInput();
                valeurRetour[(int)Axis.X] = inputState.X;
                valeurRetour[(int)Axis.Y] = inputState.Y;
                valeurRetour[(int)Axis.Z] = inputState.Z;

                // Reads only the first slider; the value uses the slider range set through
                // Axis.Slider.
                valeurRetour[(int)Axis.Slider] = inputState.GetSlider()[0];

                return valeurRetour;
            }
        }

        /// <summary>
        /// Get actual position of the joystick on the X axis.
        /// 0 Means joystick is at middle
        /// </summary>
        public int AxisX
        {
            get { ReadInput(); return inputState.X; }
        }

        /// <summary>
        /// Get actual position of the joystick on the Y axis.
        /// 0 Means joystick is at middle
        /// </summary>
        public int AxisY
        {
            get { ReadInput(); return inputState.Y; }
        }

        /// <summary>
        /// Get an bitwised int, containing the info on all pushed buttons.
        /// </summary>
        public int PushedButtonsBit
        {
            get
            {
                int returnValue = 0;
                //Get joystick input
                ReadInput();

                //Convert button state table to bit wised int.
                //Button 0 = 2^0, button 1 = 2^1, button 2 = 2^2, etc
                for (int i = 0; i < inputState.GetButtons().Length; i++)
                    if (inputState.GetButtons()[i] != 0)
                        returnValue |= 1 << i;

                return returnValue;
            }
        }

        /// <summary>
        /// Names are listed in the same order as Devices, so a list index can be used with
        /// SetDeviceIndex through its name.
        /// </summary>
        public string[] JoystickNames
        {
            get
            {
                ArrayList nomsManettes = new ArrayList();

                foreach (Microsoft.DirectX.DirectInput.Device d in devices)
                {
                    nomsManettes.Add(d.DeviceInformation.InstanceName);
                }

                string[] names = new string[nomsManettes.Count];
                nomsManettes.CopyTo(names);

                return names;
            }
        }

        /// <summary>
        /// Initialise the devices and launch the read input thread
        /// when at least one device is available
        /// </summary>
        public InputDevice()
        {
            // With no device found no thread is started, so DestroyRessources sees a null thread
            // and returns.
            if (!InitDirectInput())
                return;

            //Start Read input thread
            readInputTimeDelay = 10;
            // These repeat the field defaults; they also push the ranges to the selected device,
            // which InitDirectInput already did.
            SetAxisInputRange(0, -1000, 1000);
            SetAxisInputRange(1, -1000, 1000);
            SetAxisInputRange(2, -1000, 1000);
            SetAxisInputRange(3, -1000, 1000);

            // The thread starts reading right away because threadEvent is created signalled; call
            // StopGetData to hold it off.
            threadPollInput = new Thread(GetData);
            threadPollInput.IsBackground = true;
            threadPollInput.Start();
        }

        /// <summary>
        /// Start the thread that read input
        /// </summary>
        public void StartGetData()
        {
            threadEvent.Set();
        }

        /// <summary>
        /// Stop the thread that read input
        /// </summary>
        public void StopGetData()
        {
            threadEvent.Reset();
        }

        /// <summary>
        /// Abord the read input thread
        /// </summary>
        public void DestroyRessources()
        {
            if (threadPollInput == null)
                return;
            try
            {
                // The event is set first so the thread is not parked in its wait when the abort is
                // raised.
                threadEvent.Set();
                threadPollInput.Abort();
            }
            catch (ThreadStateException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Thread Error");
            }
        }

        /// <summary>
        /// Get device name at specified index
        /// </summary>
        /// <param name="index">Device index could range from 0 to Device.Count</param>
        /// <returns></returns>
        public string JoystickName(int index)
        {
            if ((index >= 0) && (index < devices.Count)
                && (GetInputDevice(index) != null))
                return GetInputDevice(index).DeviceInformation.InstanceName;
            // An empty string is returned for any index that is out of range.
            return "";
        }

        /// <summary>
        /// Set input range for specified axis on current selected joystick
        /// </summary>
        /// <param name="currentAxis"></param>
        /// <param name="rangeMin"></param>
        /// <param name="rangeMax"></param>
        public void SetAxisInputRange(int currentAxis, int rangeMin, int rangeMax)
        {
            // A negative axis number passes this check and would index outside the arrays; callers
            // pass 0 to 3.
            if ((currentAxis < inputRangeMin.Length) && (currentAxis < inputRangeMax.Length))
            {
                inputRangeMin[currentAxis] = rangeMin;
                inputRangeMax[currentAxis] = rangeMax;

                // The new range is applied only to the selected device; other devices keep the
                // range set when they were initialised.
                if (currentDeviceIndex != -1)
                    UpdateInputRange(currentAxis, currentDeviceIndex);
            }
        }

        /// <summary>
        /// Selects the first device whose instance name matches exactly; returns false and keeps
        /// the current index when none matches. Axis ranges are not reapplied here.
        /// </summary>
        public bool SetDeviceIndex(string deviceName)
        {
            bool returnValue = false;

            for (int i = 0; i < devices.Count; i++)
                if (JoystickName(i) == deviceName)
                {
                    CurrentDeviceIndex = i;
                    returnValue = true;
                    break;
                }

            return returnValue;
        }

        /// <summary>
        /// Count how many slider can be used on the current selected joystick
        /// </summary>
        /// <returns></returns>
        public int GetSliderCount()
        {
            int sliderCount = 0;

            if (currentDeviceIndex != -1)
            {
                // Assumes currentDeviceIndex is a valid list index whenever it is not -1.
                foreach (DeviceObjectInstance doi in ((Device)devices[currentDeviceIndex]).Objects)
                {
                    if (doi.ObjectType == ObjectTypeGuid.Slider)
                        sliderCount += 1;
                }
            }
            return sliderCount;
        }

        /// <summary>
        /// Tell if the current joystick has a z axis 
        /// </summary>
        /// <returns>True if joystick has a z axis
        /// False otherwise or no joystick is selected</returns>
        public bool GotZAxis()
        {
            if (currentDeviceIndex != -1)
            {
                foreach (DeviceObjectInstance doi in ((Device)devices[currentDeviceIndex]).Objects)
                {
                    if (doi.ObjectType == ObjectTypeGuid.ZAxis)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Launch an event handler for joystick position
        /// </summary>
        private void UpdateJoystick()
        {
            //Launch joystick event handler
            if (MoveJoystick != null)
            {
                // Each JoystickPositions access calls ReadInput again, so the four values in one
                // event can come from four separate reads.
                MoveJoystick(this, new JoystickMoveEventArgs(JoystickPositions[(int)Axis.X], JoystickPositions[(int)Axis.Y], JoystickPositions[(int)Axis.Z], JoystickPositions[(int)Axis.Slider]));
            }

        }

        /// <summary>
        /// Launch an event handler for buttons
        /// </summary>
        private void UpdateButtons()
        {
            //Launch event handler on change
            if (PressButton != null)
            {
                // PushedButtons and PushedButtonsBit each read the device again, so the array and
                // the bit mask may describe slightly different moments.
                PressButton(this, new JoystickButtonsEventArgs(PushedButtons,
                    PushedButtonsBit));
            }
        }

        /// <summary>
        /// Thread routine
        /// when reading is enabled, read input and check input changes
        /// </summary>
        private void GetData()
        {
            while (true)
            {
                // The 5 ms wait keeps the loop from blocking forever while reading is stopped, so
                // it keeps checking until StartGetData sets the event again.
                if (threadEvent.WaitOne(5))
                {
                    ReadInput();
                    JoystickState checkedState = inputState;
                    if (CheckButtonChanges())
                        UpdateButtons();
                    if (CheckJoystickChanges())
                        UpdateJoystick();
                    // JoystickState is a struct, so this copies the whole state; the next pass
                    // compares the fresh read against this copy, and the first pass compares
                    // against an empty default state.
                    oldState = checkedState;
                    Thread.Sleep(ReadInputTimeDelay);
                }
            }
        }

        /// <summary>
        /// Device object initialisation
        /// return true if devices are available and input range has been initialised
        /// return false othrewise
        /// </summary>
        /// <returns></returns>
        private bool InitDirectInput()
        {
            devices.Clear();

            //Search all devices
            foreach (DeviceInstance device in Manager.GetDevices(DeviceClass.GameControl,
                                                                    EnumDevicesFlags.AttachedOnly))
            {
                devices.Add(new Microsoft.DirectX.DirectInput.Device(device.InstanceGuid));
            }

            //If none has been found, we can stop the method here
            if (devices.Count == 0)
            {
                // -1 marks that no device is selected; the slider, Z axis and range methods test
                // for it before touching the list.
                currentDeviceIndex = -1;
                return false;
            }
            else
                currentDeviceIndex = 0;

            //Initialise all devices and input ranges
            for (int i = 0; i < devices.Count; i++)
            {
                //We search all available device and all axis
                GetInputDevice(i).SetDataFormat(DeviceDataFormat.Joystick);
                // Applies the current X, Y, Z and slider ranges, by default -1000 to 1000, to
                // every found device.
                UpdateInputRange(i);
            }
            return true;
        }

        /// <summary>
        /// Get the axis ID according to axis name and device index
        /// </summary>
        /// <param name="axis">one of axis enum value</param>
        /// <param name="deviceIndex">current device index</param>
        /// <returns>axis id</returns>
        private int GetAxisID(int axis, int deviceIndex)
        {
            Guid objectType = ObjectTypeGuid.XAxis;

            //The method can't give back axis when the device index doesn't exist
            if (GetInputDevice(deviceIndex) == null)
                return -1;

            //Setup the objectType according to axis name
            switch (axis)
            {
                case (int)Axis.X:
                    objectType = ObjectTypeGuid.XAxis;
                    break;
                case (int)Axis.Y:
                    objectType = ObjectTypeGuid.YAxis;
                    break;
                case (int)Axis.Z:
                    objectType = ObjectTypeGuid.ZAxis;
                    break;
                case (int)Axis.Slider:
                    objectType = ObjectTypeGuid.Slider;
                    break;
                // An unknown axis number keeps the X axis type, but UpdateInputRange would still
                // index the range arrays with it, so callers pass 0 to 3 only.
                default:
                    break;
            }

            //Find the correct axis
            foreach (DeviceObjectInstance doi in GetInputDevice(deviceIndex).Objects)
            {
                // The object id must carry the axis flag as well as the matching type, so buttons
                // or other objects with the same type are skipped.
                if (((doi.ObjectId & (int)DeviceObjectTypeFlags.Axis) != 0)
                    && (doi.ObjectType == objectType))
                    return doi.ObjectId;
            }
            //return -1 if not found
            return -1;
        }

        /// <summary>
        /// Update input range for specified axis and device index
        /// </summary>
        /// <param name="currentAxis">Axis index for input changes</param>
        /// <param name="deviceIndex">Device index for input changes</param>
        private void UpdateInputRange(int currentAxis, int deviceIndex)
        {
            if (GetInputDevice(deviceIndex) == null)
                return;

            int axisId = GetAxisID(currentAxis, deviceIndex);
            if (axisId != -1)
            {
                GetInputDevice(deviceIndex).Properties.SetRange(ParameterHow.ById, axisId,
                                                                    new InputRange(inputRangeMin[currentAxis],
                                                                                    inputRangeMax[currentAxis]));
            }

        }

        /// <summary>
        /// Update input range for specified device index
        /// </summary>
        /// <param name="deviceIndex">Device index for input changes</param>
        private void UpdateInputRange(int deviceIndex)
        {
            UpdateInputRange((int)Axis.X, deviceIndex);
            UpdateInputRange((int)Axis.Y, deviceIndex);
            UpdateInputRange((int)Axis.Z, deviceIndex);
            UpdateInputRange((int)Axis.Slider, deviceIndex);
        }

        /// <summary>
        /// Read input from selected joystick; one thread at a time, as the polling thread and the
        /// callers of the properties both read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void ReadInput()
        {
            if (GetInputDevice(currentDeviceIndex) == null)
                return;

            try
            {
                GetInputDevice(currentDeviceIndex).Poll();
            }
            catch (InputException inex)
            {
                // Only a device that is not acquired or has lost input is re-acquired; any other
                // poll failure falls through and the state is still read.
                if (inex is NotAcquiredException ||
                    inex is InputLostException)
                {
                    try
                    {
                        GetInputDevice(currentDeviceIndex).Acquire();
                    }
                    catch (InputException)
                    {
                        // If acquiring fails, inputState keeps its previous value and no event
                        // sees a change on this pass.
                        return;
                    }
                }
            }

            // A failed state read is swallowed, leaving inputState unchanged, which the change
            // checks then treat as no movement.
            try
            {
                //Get Joystick state  
                inputState = GetInputDevice(currentDeviceIndex).CurrentJoystickState;
            }
            catch (InputException)
            { }
        }

        /// <summary>
        /// Check if an button has been changed since last input
        /// </summary>
        /// <returns>true if some buttons has changed
        /// false otherwise</returns>
        private bool CheckButtonChanges()
        {
            int i = 0;
            foreach (byte b in inputState.GetButtons())
            {
                // Assumes the previous state has at least as many button entries as the current
                // one; the loop stops at the first difference.
                if ((byte)oldState.GetButtons().GetValue(i) != b)
                {
                    return true;
                }
                i++;
            }

            return false;
        }

        /// <summary>
        /// check if joystick position has changed
        /// </summary>
        /// <returns>true if position has changed
        /// false otherwise</returns>
        private bool CheckJoystickChanges()
        {
            if (oldState.X != inputState.X || oldState.Y != inputState.Y
                || oldState.Z != inputState.Z || oldState.GetSlider()[0] != inputState.GetSlider()[0])
                return true;
            return false;
        }

        /// <summary>
        /// Get the device for the given index
        /// </summary>
        /// <param name="deviceIndex"></param>
        /// <returns></returns>
        private Microsoft.DirectX.DirectInput.Device GetInputDevice(int deviceIndex)
        {
            //Return device for current index

            if ((deviceIndex >= 0) && (deviceIndex < devices.Count))
                return (Microsoft.DirectX.DirectInput.Device)(devices[deviceIndex]);
            return null;
        }
    }

    /// <summary>
    /// Carries a copy of one position sample: X, Y, Z and the first slider, each within the range
    /// set for that axis.
    /// </summary>
    public class JoystickMoveEventArgs : EventArgs
    {
        private int x;
        private int y;
        private int z;
        private int slider0;

        public int X
        { get { return x; } }

        public int Y
        { get { return y; } }

        public int Z
        { get { return z; } }

        public int Slider0
        { get { return slider0; } }

        public JoystickMoveEventArgs(int newX, int newY, int newZ, int newSlider0)
        {
            x = newX;
            y = newY;
            z = newZ;
            slider0 = newSlider0;
        }
    }

    /// <summary>
    /// Defines an arguments class that contains info on the pushed buttons  
    /// </summary>
    public class JoystickButtonsEventArgs : EventArgs
    {
        private int[] pushedButtons;
        private int pushedButtonsBit;

        /// <summary>
        /// Get an array that contains the index of the buttons that are pushed.
        /// Length equal to 0 if no button are pressed.
        /// </summary>
        public int[] PushedButtons
        { get { return pushedButtons; } }

        /// <summary>
        /// Get an bitwised int, containing the info on all pushed buttons.
        /// </summary>
        public int PushedButtonsBit
        { get { return pushedButtonsBit; } }

        /// <summary>
        /// The array is stored as given, not copied, so every handler of one event shares it.
        /// </summary>
        public JoystickButtonsEventArgs(int[] newButtons, int newButtonsBit)
        {
            pushedButtons = newButtons;
            pushedButtonsBit = newButtonsBit;
        }
    }

}
