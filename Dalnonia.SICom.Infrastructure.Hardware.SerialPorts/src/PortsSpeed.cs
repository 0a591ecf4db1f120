using System.Collections.Generic;

namespace Dalnonia.SICom.Infrastructure.Hardware.SerialPorts
{
  /// <summary>
  /// The baud rates offered for a serial port, slowest first. None is enabled until a caller
  /// enables it.
  /// </summary>
  public class PortsSpeed
  {
    public PortsSpeed()
    {
      Items = new List<PortItem>();
      foreach (var speed in new[] { "4800", "9600", "19200", "38400", "57600", "115200" })
      {
        Items.Add(new PortItem(speed));
      }
    }

    public List<PortItem> Items { get; private set; }
  }
}
