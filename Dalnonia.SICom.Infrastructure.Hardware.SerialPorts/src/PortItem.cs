namespace Dalnonia.SICom.Infrastructure.Hardware.SerialPorts
{
  /// <summary>
  /// One entry of a port list: a port name or a baud rate. Enabled marks the baud rates tried
  /// when identifying a device.
  /// </summary>
  public class PortItem
  {
    public PortItem(string name)
    {
      Name = name;
    }

    public string Name { get; private set; }

    public bool Enabled { get; set; }
  }
}
