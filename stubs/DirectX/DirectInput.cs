// Stand-in for Managed DirectX 1.1 DirectInput (Microsoft.DirectX.DirectInput.dll): no game
// controller is attached, so GetDevices lists none and no device can be created.
using System;
using System.Collections;

namespace Microsoft.DirectX.DirectInput
{
    public enum DeviceClass { GameControl = 4 }
    [Flags] public enum EnumDevicesFlags { AttachedOnly = 1 }
    [Flags] public enum DeviceObjectTypeFlags { Axis = 3 }
    public enum ParameterHow { ById = 2 }
    public enum DeviceDataFormat { Joystick = 3 }

    /// <summary>Object type identifiers of dinput.h.</summary>
    public static class ObjectTypeGuid
    {
        public static readonly Guid XAxis = new Guid("a36d02e0-c9f3-11cf-bfc7-444553540000");
        public static readonly Guid YAxis = new Guid("a36d02e1-c9f3-11cf-bfc7-444553540000");
        public static readonly Guid ZAxis = new Guid("a36d02e2-c9f3-11cf-bfc7-444553540000");
        public static readonly Guid Slider = new Guid("a36d02e4-c9f3-11cf-bfc7-444553540000");
    }

    public struct DeviceInstance
    {
        public Guid InstanceGuid { get; }
        public string InstanceName { get; }
    }

    public struct DeviceObjectInstance
    {
        public Guid ObjectType { get; }
        public int ObjectId { get; }
    }

    public struct InputRange
    {
        public int Min, Max;
        public InputRange(int min, int max) { Min = min; Max = max; }
    }

    /// <summary>State of a joystick: 128 buttons and 2 sliders, all at rest.</summary>
    public struct JoystickState
    {
        public int X { get; }
        public int Y { get; }
        public int Z { get; }
        public byte[] GetButtons() { return new byte[128]; }
        public int[] GetSlider() { return new int[2]; }
    }

    public static class Manager
    {
        /// <summary>No device is attached.</summary>
        public static IEnumerable GetDevices(DeviceClass deviceClass, EnumDevicesFlags flags) { return new DeviceInstance[0]; }
    }

    public class DeviceProperties
    {
        /// <summary>
        /// Ignores the range, unlike DirectInput, where SetRange sets the values an axis reports
        /// between Min and Max.
        /// </summary>
        public void SetRange(ParameterHow parameterHow, int objectId, InputRange range) { }
    }

    public class Device : IDisposable
    {
        /// <summary>No device is registered under any instance identifier.</summary>
        public Device(Guid deviceGuid) { throw new InputException("Device not registered."); }

        public DeviceInstance DeviceInformation => default;
        public IEnumerable Objects => new DeviceObjectInstance[0];
        public DeviceProperties Properties => new DeviceProperties();
        public JoystickState CurrentJoystickState => default;
        public void SetDataFormat(DeviceDataFormat df) { }
        /// <summary>
        /// Poll and Acquire do nothing here, unlike DirectInput, where Acquire gains access to the
        /// device and Poll refreshes its state.
        /// </summary>
        public void Poll() { }
        public void Acquire() { }
        public void Dispose() { }
    }

    public class InputException : DirectXException
    {
        public InputException(string message) : base(message) { }
    }

    public class NotAcquiredException : InputException
    {
        public NotAcquiredException() : base("The device is not acquired.") { }
    }

    public class InputLostException : InputException
    {
        public InputLostException() : base("Access to the device was lost.") { }
    }
}
