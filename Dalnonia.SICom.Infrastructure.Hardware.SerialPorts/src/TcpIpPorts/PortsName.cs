using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalnonia.SICom.Infrastructure.Hardware.TcpIpPorts
{
  /// <summary>
  /// The TCP ports offered for a wired connection, from a comma-separated list such as
  /// "502,2307", and the default one among them.
  /// </summary>
  public class PortsName
  {
    public PortsName(string defaultTcpIpPort, string ports)
    {
      Items = (ports ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
        .Select(x => new PortItem(x.Trim())).ToList();
      DefaultTcpIpPort = Items.FirstOrDefault(x => x.Name == defaultTcpIpPort) ?? new PortItem(defaultTcpIpPort);
    }

    public List<PortItem> Items { get; private set; }

    public PortItem DefaultTcpIpPort { get; private set; }
  }
}
