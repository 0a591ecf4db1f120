using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Services
{
    /// <summary>
    /// Only lookup by name is offered for Modbus map commands, returning a single command.
    /// </summary>
    public interface ISiComMapCommandService
    {
        /// <summary>
        /// Find a Modbus Map Command by name
        /// </summary>
        /// <param name="name">Map Command name</param>
        /// <returns>SiComModbusMapCommand </returns>
        SiComModbusMapCommand FindMapCommandByName(string name);
    }
}
