using System;
using System.Collections.Generic;
using Dalnonia.SICom.Infrastructure.Hardware.Properties;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Infrastructure.Hardware
{
    /// <summary>
    /// The IAgentModbus overload with a byte address and an ignoreResponse flag, as the serial
    /// agent has it.
    /// </summary>
    public partial class AgentModbusTCP
    {
        #region Methods

        /// <summary>
        /// Envia una petición con determinado mensaje al puerto.
        /// Si el parámetro ignoreResponse es true, no se espera respuesta
        /// de la petición y se lanza el evento CompletedAgent sin datos.
        /// Si ocurre un error se lanza el evento ErrorAgent.
        /// </summary>
        public void SendMessage(ModbusMapCommand mapCommand, byte address, object data, bool ignoreResponse, MapCommandExtension extension)
        {
            SetLanguage();

            try
            {
                // A null map command sends nothing and reports completion with Error true and
                // RequestWithoutCommand as the only item, as on the serial agent.
                if (mapCommand == null)
                {
                    if (CompletedAgent != null)
                    {
                        List<object> response = new List<object>();
                        response.Add(Resources.RequestWithoutCommand);
                        CompletedAgent(this, new CompletedAgentEventArgs(response, true, null, _MessageName, DateTime.Now));
                    }
                }
                else if (!ignoreResponse)
                {
                    SendMessage(mapCommand, address, data, extension);
                }
                else if (_Socket != null && _Socket.Connected)
                {
                    _ModbusMapCommand = mapCommand;
                    _MessageName = _ModbusMapCommand.Name;

                    _Modbus.IsTcp = true;
                    _Modbus.Transaction = _Transaction;

                    string observation;
                    byte[] bMessage = _Modbus.GenerateMessage(mapCommand, extension, address, data, out observation);

                    // No reply is awaited, so the exchange ends with the send and the next request
                    // gets a new number.
                    _Transaction++;
                    _Socket.Send(bMessage);

                    if (CompletedAgent != null) CompletedAgent(this, new CompletedAgentEventArgs(null, observation));
                }
            }
            catch (Exception e)
            {
                // Lanzar error
                if (ErrorAgent != null) ErrorAgent(this, new ErrorAgentEventArgs(e.Message, false, AgentModbusErrorType.SendingData));
            }
        }

        #endregion
    }
}
