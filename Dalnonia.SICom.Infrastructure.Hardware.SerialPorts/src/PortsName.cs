using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;

namespace Dalnonia.SICom.Infrastructure.Hardware.SerialPorts
{
  /// <summary>
  /// The serial ports of this computer, read when the list is created.
  /// </summary>
  public class PortsName
  {
    public PortsName()
    {
      Items = SerialPort.GetPortNames().OrderBy(x => x).Select(x => new PortItem(x)).ToList();
    }

    public List<PortItem> Items { get; private set; }
  }
}
