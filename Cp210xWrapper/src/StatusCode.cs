/*
 * Lists the native library's return values, each tagged with the text that GetDescription reads
 * for error messages; Success is zero and DeviceNotFound is 0xFF.
 */
using System.ComponentModel;

namespace Cp210xWrapper {
  public enum StatusCode {
    [Description("Success")] Success = 0x00,
    [Description("Device not found")] DeviceNotFound = 0xFF,
    [Description("Invalid handle")] InvalidHandle = 0x01,
    [Description("Invalid parameter")] InvalidParameter = 0x02,
    [Description("Device IO failed")] DeviceIOFailed = 0x03,
    [Description("Function not supported")] FunctionNotSupported = 0x04,
    [Description("Global data error")] GlobalDataError = 0x05,
    [Description("File error")] FileError = 0x06,
    [Description("Command failed")] CommandFailed = 0x08,
    [Description("Invalid access type")] InvalidAccessType = 0x09
  }
}
