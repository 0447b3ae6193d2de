/*
 * Holds one detected device's native index, its hex VID and PID strings, product string, serial
 * number and mapped COM port name, as filled in by the controller's scan; ComPort is empty when no
 * port matched.
 */
namespace Cp210xWrapper {
  public class Cp210xDevice {
    public Cp210xDevice(int id, string vid, string pid, string description, string serialNumber, string comPort) {
      Id = id;
      Vid = vid;
      Pid = pid;
      Description = description;
      SerialNumber = serialNumber;
      ComPort = comPort;
    }

    public int Id { get; set; }
    public string Vid { get; set; }
    public string Pid { get; set; }
    public string Description { get; set; }
    public string SerialNumber { get; set; }
    public string ComPort { get; set; }
  }
}
