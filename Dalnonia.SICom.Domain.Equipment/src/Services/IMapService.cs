using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// Defines interface for managing MAP from clients.
    /// </summary>
    public interface IMapService
    {
        /// <summary>
        /// Find MAP by name.
        /// </summary>
        /// <param name="name">Name of the MAP.</param>
        /// <returns>Instance of <see cref="ModbusMap"/> entity.</returns>                       
        ModbusMap FindMapByName(string name);                      
    }
}
