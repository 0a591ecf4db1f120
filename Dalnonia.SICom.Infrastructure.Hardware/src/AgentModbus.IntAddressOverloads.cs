using System;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Infrastructure.Hardware
{
    /// <summary>
    /// The IAgentModbus overloads with an int address. On the serial line every request waits for
    /// its reply, so both forward to the byte-address methods with ignoreResponse false.
    /// </summary>
    public partial class AgentModbus
    {
        #region Methods

        /// <summary>
        /// Envia una petición por nombre de comando, buscado en la base de datos principal.
        /// </summary>
        public void SendMessage(string messageName, int address, object data, string equipmentName)
        {
            SendMessageDogTags((byte)address, messageName, data, false, equipmentName);
        }

        /// <summary>
        /// Envia una petición con el comando del mapa y espera su respuesta.
        /// </summary>
        public void SendMessage(ModbusMapCommand mapCommand, int address, object data, MapCommandExtension extension)
        {
            SendMessage(mapCommand, (byte)address, data, false, extension);
        }

        #endregion
    }
}
