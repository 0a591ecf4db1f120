/*
 * Stores the name passed at construction, unchecked, and only this class can reassign it.
 */
namespace Dalnonia.SICom.Infrastructure.Hardware.SerialPorts
{
  public class PortAdapter
  {
    public PortAdapter(string name)
    {
      Name = name;
    }

    public string Name { get; private set; }
  }
}
