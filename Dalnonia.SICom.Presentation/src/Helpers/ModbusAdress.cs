namespace Dalnonia.SICom.Presentation.Helpers
{
    /// <summary>
    /// A Modbus slave address offered for selection.
    /// </summary>
    public class ModbusAdress
    {
        public ModbusAdress(int address)
        {
            this.Name = address.ToString();
        }

        public string Name { get; set; }
    }
}
