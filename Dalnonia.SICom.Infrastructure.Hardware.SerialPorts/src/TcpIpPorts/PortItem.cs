namespace Dalnonia.SICom.Infrastructure.Hardware.TcpIpPorts
{
  /// <summary>
  /// One TCP port number offered for a wired connection.
  /// </summary>
  public class PortItem
  {
    public PortItem(string name)
    {
      Name = name;
    }

    public string Name { get; private set; }
  }
}
