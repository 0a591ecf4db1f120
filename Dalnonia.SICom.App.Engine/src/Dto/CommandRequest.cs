/*
 * Builds one Modbus request description for a piece of equipment: which map command to send, which
 * item it concerns, under what name a response is matched, and at what address and with what
 * payload. Each constructor first stores EquipmentData, then calls LoadMapCommand to look up a map
 * command by version id and command name, which sets the shared MapCommad and MapCommandFound.
 * Most constructors then call a private Init method only when the command was found. That method
 * copies id, name, position, group and once flag from a domain item and writes a two-byte address
 * into a fresh CommandExtension. For confirm requests the constructor then overwrites that address
 * with the map command's own. A few public Init methods let callers change Data and Position after
 * construction.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Hardware;
using Dalnonia.SICom.Infrastructure.Resources;
using System;
using System.Linq;

namespace Dalnonia.SICom.App.Engine.Dto
{
    /// <summary>
    /// Classe de request de Driver
    /// </summary>
    public class CommandRequest
    {
        /// <summary>
        /// Construtor para les peticions de tots els SubGrups
        /// </summary>
        /// <param name="group"></param>
        /// <param name="requestName"></param>
        /// <param name="commandName"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, string requestName, string commandName, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            // Generic named request: only the looked-up command, group, name and once flag are
            // kept. No Init method runs, so CommandExtension stays null and Id, Position and
            // Amount keep their defaults. If the lookup fails, Name stays null and Group keeps its
            // default value.
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, commandName, equipmentName, equipmentData);
            if (MapCommandFound)
            {
                this.Group = group;
                this.Name = requestName;
                this.Once = once;
            }
        }

        /// <summary>
        /// Construtor per les peticions que s'envien ha resoldre pel Ple
        /// /// </summary>
        /// <param name="group"></param>
        /// <param name="equipmentData"></param>
        /// <param name="commandName"></param>
        /// <param name="requestName"></param>
        /// <param name="amount"></param>
        public CommandRequest(DefinitionGroup group, EquipmentData equipmentData, string commandName, string requestName, int amount, string equipmentName, int mapModbusVersionId, bool once)
        {
            // Public variant of the generic request that also records Amount. It is set only when
            // the command is found, so Amount stays null after a failed lookup.
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, commandName, equipmentName, equipmentData);
            if (MapCommandFound)
            {
                this.Group = group;
                this.Name = requestName;
                this.Once = once;
                this.Amount = amount;
            }
        }

        /// <summary>
        /// Public generic request without Amount. Apart from access and argument order, it gives
        /// the same result as the first internal constructor.
        /// </summary>
        public CommandRequest(DefinitionGroup group, EquipmentData equipmentData, string commandName, string requestName, string equipmentName, int mapModbusVersionId, bool once)
        {
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, commandName, equipmentName, equipmentData);
            if (MapCommandFound)
            {
                this.Group = group;
                this.Name = requestName;
                this.Once = once;
            }
        }

        /// <summary>
        /// Internal counterpart of the public Amount constructor; only the argument order differs.
        /// Amount is filled only after a successful lookup.
        /// </summary>
        internal CommandRequest(string equipmentName, DefinitionGroup group, string requestName, string commandName, int mapModbusVersionId, int amount, bool once, EquipmentData equipmentData)
        {
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, commandName, equipmentName, equipmentData);
            if (MapCommandFound)
            {
                this.Group = group;
                this.Name = requestName;
                this.Once = once;
                this.Amount = amount;
            }
        }

        /// <summary>
        /// Construtor per a les peticions sense ser enviades al Ple
        /// </summary>
        /// <param name="group"></param>
        /// <param name="requestName"></param>
        /// <param name="commandName"></param>
        /// <param name="data"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, string requestName, string commandName, int mapModbusVersionId, bool once, object data, EquipmentData equipmentData)
        {
            // Generic request that carries caller data in Data without computing an address.
            // Nothing but EquipmentData is set when the command is missing.
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, commandName, equipmentName, equipmentData);
            if (MapCommandFound)
            {
                this.Name = requestName;
                this.Group = group;
                this.Once = once;
                this.Data = data;
            }
        }

        /// <summary>
        /// Construcor per a II.LL amb Amount. (Alarmes eventos)
        /// 
        /// </summary>
        /// <param name="group"></param>
        /// <param name="equipmentData"></param>
        /// <param name="commandName"></param>
        /// <param name="requestName"></param>
        /// <param name="amount"></param>
        /// <param name="equipmentName"></param>
        public CommandRequest(DefinitionGroup group, EquipmentData equipmentData, string commandName, string requestName, int amount, string equipmentName, int mapModbusVersionId)
        {
            // Amount request without a once argument: Once is never assigned here, so it stays
            // false for these requests. Name, Group and Amount are set only when the command
            // exists.
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, commandName, equipmentName, equipmentData);

            if (MapCommandFound)
            {
                this.Name = requestName;
                this.Group = group;
                this.Amount = amount;
            }
        }

        /// <summary>
        /// Construtor de Grup de Mesures
        /// </summary>
        /// <param name="group"></param>
        /// <param name="measure"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, Measure measure, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            // Measure requests choose the command by group. ConfigurationMeasureA reads the
            // measure's configuration at ModbusAddressConfig under an identifier-based name. Any
            // other group uses CommandName and InitReadMeasureRequest, which reads ModbusAdress
            // under the translated name and also fills Unit and Decimals.
            EquipmentData = equipmentData;
            // configuramos el comando del grupo de medidas
            if (group == DefinitionGroup.ConfigurationMeasureA)
            {
                LoadMapCommand(mapModbusVersionId, measure.CommandReadConfigName, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitReadMeasureConfiguration(group, measure, once);
                }
            }
            else
            {
                LoadMapCommand(mapModbusVersionId, measure.CommandName, equipmentName, equipmentData);
                if (MapCommandFound)
                {
                    InitReadMeasureRequest(group, measure, once);
                }
            }
        }

        /// <summary>
        /// Button read. Both branches look up CommandReadConfigName, and only the Init method
        /// differs. ConfigurationButtonA gives an identifier-plus-id name, while other groups take
        /// the translated button name. Both use ModbusAddressConfig for the address.
        /// </summary>
        internal CommandRequest(string equipmentName, DefinitionGroup group, HMIButton button, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            EquipmentData = equipmentData;
            // configuramos el comando del grupo de Boton
            if (group == DefinitionGroup.ConfigurationButtonA)
            {
                LoadMapCommand(mapModbusVersionId, button.CommandReadConfigName, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitReadButtonConfiguration(group, button, once);
                }
            }
            else
            {
                LoadMapCommand(mapModbusVersionId, button.CommandReadConfigName, equipmentName, equipmentData);
                if (MapCommandFound)
                {
                    InitReadButtonRequest(group, button, once);
                }
            }
        }

        /// <summary>
        /// Button write or confirm, chosen by isConfirm, which is stored first so it is kept even
        /// when the lookup fails. A write uses CommandWriteConfigName and the button's config
        /// address. A confirm uses CommandConfirmConfigName and a fixed confirm name.
        /// </summary>
        internal CommandRequest(string equipmentName, DefinitionGroup group, HMIButton button, int mapModbusVersionId, bool once, object data, EquipmentData equipmentData, bool isConfirm)
        {
            EquipmentData = equipmentData;
            IsConfirm = isConfirm;
            // configuramos el comando del grupo de Boton
            if (!isConfirm)
            {
                LoadMapCommand(mapModbusVersionId, button.CommandWriteConfigName, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitWriteButtonConfiguration(group, button, once, data);
                }
            }
            else
            {
                LoadMapCommand(mapModbusVersionId, button.CommandConfirmConfigName, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitConfirmButtonConfiguration(group, button, once, data);

                    // Confirm requests always take their address from the map command itself, not from
                    // the item.
                    CommandExtension.AddrHigh = MapCommad.AddrHigh;
                    CommandExtension.AddrLow = MapCommad.AddrLow;
                }
            }
        }

        /// <summary>
        /// Maneuver read, in the same shape as the button read: both branches look up
        /// CommandReadConfigName. ConfigurationManeuverA selects the identifier-named configuration
        /// read, and any other group selects the translated-name read. Both copy the maneuver's
        /// Key.
        /// </summary>
        internal CommandRequest(string equipmentName, DefinitionGroup group, Maneuver button, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            EquipmentData = equipmentData;
            // configuramos el comando del grupo de Boton
            if (group == DefinitionGroup.ConfigurationManeuverA)
            {
                LoadMapCommand(mapModbusVersionId, button.CommandReadConfigName, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitReadManeuverConfiguration(group, button, once);
                }
            }
            else
            {
                LoadMapCommand(mapModbusVersionId, button.CommandReadConfigName, equipmentName, equipmentData);
                if (MapCommandFound)
                {
                    InitReadManeuverRequest(group, button, once);
                }
            }
        }

        /// <summary>
        /// Maneuver write or confirm. It follows the same rule as buttons, with the write also
        /// copying Key. The confirm Init method does not copy Key, so Key stays zero for maneuver
        /// confirms.
        /// </summary>
        internal CommandRequest(string equipmentName, DefinitionGroup group, Maneuver button, int mapModbusVersionId, bool once, object data, EquipmentData equipmentData, bool isConfirm)
        {
            EquipmentData = equipmentData;
            IsConfirm = isConfirm;
            // configuramos el comando del grupo de Boton
            if (!isConfirm)
            {
                LoadMapCommand(mapModbusVersionId, button.CommandWriteConfigName, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitWriteManeuverConfiguration(group, button, once, data);
                }
            }
            else
            {
                LoadMapCommand(mapModbusVersionId, button.CommandConfirmConfigName, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitConfirmManeuverConfiguration(group, button, once, data);
                    // This must come after the Init call, because each confirm Init method
                    // replaces CommandExtension with a new, empty instance and would discard an
                    // address set earlier.
                    CommandExtension.AddrHigh = MapCommad.AddrHigh;
                    CommandExtension.AddrLow = MapCommad.AddrLow;
                }
            }
        }

        /// <summary>
        /// Consstructor de input
        /// </summary>
        /// <param name="group"></param>
        /// <param name="measure"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, Input input, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            // Input read is handled only for ConfigurationInputA. For any other group no lookup
            // runs, so MapCommad stays null, MapCommandFound stays false and the request holds
            // only EquipmentData.
            EquipmentData = equipmentData;
            if (group == DefinitionGroup.ConfigurationInputA)
            {
                LoadMapCommand(mapModbusVersionId, input.CommandReadConfigName, equipmentName, equipmentData);
                if (MapCommandFound)
                {
                    InitReadInputConfiguration(group, input, once);
                }
            }
        }

        /// <summary>
        /// Construtor de Grup de Mesures
        /// </summary>
        /// <param name="group"></param>
        /// <param name="measureGroup"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, MeasureGroup measureGroup, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            // Measure-group read: the Init method sets Id, Position and the group's address but
            // never Name, so these requests keep a null Name.
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, measureGroup.CommandName, equipmentName, equipmentData);

            if (MapCommandFound)
            {
                InitReadMeasureGroupRequest(group, measureGroup, once);
            }
        }

        /// <summary>
        /// Construtor de Protocol Configuration
        /// </summary>
        /// <param name="group"></param>
        /// <param name="protocol"></param>
        /// <param name="index"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, ProtocolSetting protocol, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            // Protocol read is handled only for ConfigurationProtocolDNP3A. Any other group
            // performs no lookup and leaves MapCommandFound false.
            EquipmentData = equipmentData;
            // configuramos el comando del grupo de Protocol DNP3
            if (group == DefinitionGroup.ConfigurationProtocolDNP3A)
            {
                LoadMapCommand(mapModbusVersionId, protocol.CommandNameRead, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitReadProtocolConfiguration(group, protocol, once);
                }
            }
        }

        /// <summary>
        /// Construtor de estados digitales
        /// </summary>
        /// <param name="group"></param>
        /// <param name="measure"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, State state, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            // State read. ConfigurationStateA reads configuration via CommandReadConfigName at
            // ModbusAdressConfig under an "R:" name. Other groups read via CommandName at
            // ModbusAdress and may add a byte window from OffSetPosition and Size.
            EquipmentData = equipmentData;
            if (group == DefinitionGroup.ConfigurationStateA)
            {
                LoadMapCommand(mapModbusVersionId, state.CommandReadConfigName, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitReadStateConfiguration(group, state, once);
                }
            }
            else
            {
                LoadMapCommand(mapModbusVersionId, state.CommandName, equipmentName, equipmentData);
                if (MapCommandFound)
                {
                    InitReadStateRequest(group, state, once);
                }
            }
        }

        /// <summary>
        /// Constructor de Channel (Display)
        /// </summary>
        /// <param name="group"></param>
        /// <param name="equipment"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, Channel channel, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            // Channel configuration read: there is no group check, so every group takes the same
            // "R:" plus channel name and config address.
            this.EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, channel.CommandReadConfigName, equipmentName, equipmentData);

            if (MapCommandFound)
            {
                InitReadChannelConfiguration(group, channel, once);
            }
        }

        /// <summary>
        /// Reads one row of a protocol table. Id and Position are both the given position, not the
        /// setting's Id, and the address comes from the setting's ModbusAdress.
        /// </summary>
        internal CommandRequest(string equipmentName, DefinitionGroup group, ProtocolSetting protocolSetting, int position, int mapModbusVersionId, bool once, EquipmentData equipmentData, int rows, bool DNP3)
        {
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, protocolSetting.CommandNameRead, equipmentName, equipmentData);

            if (MapCommandFound)
            {
                // The DNP3 flag picks the naming used to match responses. DNP3 names include the
                // SubType, while the other protocol uses "R:" plus the position.
                if (DNP3)
                {
                    InitReadProtocolDNP3Configuration(group, protocolSetting, once, position, rows);
                }
                else
                {
                    InitReadProtocol104Configuration(group, protocolSetting, once, position, rows);
                }
            }
        }

        /// <summary>
        /// Construtor de Grup de estados digitals
        /// </summary>
        /// <param name="group"></param>
        /// <param name="measureGroup"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, StateGroup stateGroup, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            // State-group read with the untranslated group name and the group's ModbusAddres.
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, stateGroup.CommandName, equipmentName, equipmentData);
            if (MapCommandFound)
            {
                InitReadStateGroupRequest(group, stateGroup, once);
            }
        }

        /// <summary>
        /// Construtor de Contador
        /// </summary>
        /// <param name="group"></param>
        /// <param name="counter"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, Counter counter, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            // Counter read by CommandReadName. The Init method can leave CommandExtension null
            // when the counter has no address.
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, counter.CommandReadName, equipmentName, equipmentData);

            if (MapCommandFound)
            {
                InitReadCounterRequest(group, counter, once);
            }
        }

        /// <summary>
        /// Construtor de Grup de Contadors
        /// </summary>
        /// <param name="group"></param>
        /// <param name="counterGroup"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, CounterGroup counterGroup, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            // Counter-group read: like the measure group, Name is never set.
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, counterGroup.CommandName, equipmentName, equipmentData);

            if (MapCommandFound)
            {
                InitReadCounterGroupRequest(group, counterGroup, once);
            }
        }

        #region Delegate low level

        /// <summary>
        /// Memory read for a state: the name is built only from fixed identifiers, so every such
        /// request has the same name. The state supplies Id, Position and the RAM address. The
        /// command name comes from the caller, not from the state.
        /// </summary>
        internal CommandRequest(string equipmentName, DefinitionGroup group, State state, string commandName, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, commandName, equipmentName, equipmentData);

            // The request is set up even when the command is not found; InitReadMemoryRequest then
            // only skips the address.
            InitReadMemoryRequest(state, once, group);
        }

        #endregion Delegate low level

        #region Request Logique

        /// <summary>
        /// request de lectura de logica
        /// </summary>
        /// <param name="group"></param>
        /// <param name="measureGroup"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, ConfigurationAtomItem logic, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            // Logic item read by CommandNameRead, named by atom id and item id.
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, logic.CommandNameRead, equipmentName, equipmentData);

            if (MapCommandFound)
            {
                InitReadLogicConfiguration(group, logic, once);
            }
        }

        #endregion Request Logique

        /// <summary>
        /// Counter write by CommandWriteName. The payload is built from data according to the
        /// counter's SizeType and the found command's NumBytes, which is why it runs only after a
        /// successful lookup.
        /// </summary>
        internal CommandRequest(string equipmentName, DefinitionGroup group, Counter counter, int mapModbusVersionId, bool once, object data, EquipmentData equipmentData)
        {
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, counter.CommandWriteName, equipmentName, equipmentData);

            if (MapCommandFound)
            {
                InitWriteCounterRequest(group, counter, once, data);
            }
        }

        /// <summary>
        /// State configuration write or confirm. As with the other confirm requests, the confirm
        /// address is taken from the map command after the Init call.
        /// </summary>
        internal CommandRequest(string equipmentName, DefinitionGroup group, State state, int mapModbusVersionId, bool once, object data, EquipmentData equipmentData, bool isConfirm)
        {
            EquipmentData = equipmentData;
            IsConfirm = isConfirm;

            if (!isConfirm)
            {
                LoadMapCommand(mapModbusVersionId, state.CommandWriteConfigName, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitWriteStateConfiguration(group, state, once, data);
                }
            }
            else
            {
                LoadMapCommand(mapModbusVersionId, state.CommandConfirmConfigName, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitConfirmStateConfiguration(group, state, once, data);
                    CommandExtension.AddrHigh = MapCommad.AddrHigh;
                    CommandExtension.AddrLow = MapCommad.AddrLow;
                }
            }
        }

        /// <summary>
        /// Construtor de estados digitales
        /// </summary>
        /// <param name="group"></param>
        /// <param name="measure"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, State state, int mapModbusVersionId, bool once, object data, EquipmentData equipmentData)
        {
            // State simulation write: the command is CommandWriteSimulation and the address is the
            // state's simulation address, not its config address.
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, state.CommandWriteSimulation, equipmentName, equipmentData);

            if (MapCommandFound)
            {
                InitWriteStateSimulation(group, state, once, data);
            }
        }

        #region CommandRequest Channel (Display)

        /// <summary>
        /// Channel write or confirm. A write is named "W:" plus the channel name, while a confirm
        /// is named "W:" plus the channel position.
        /// </summary>
        internal CommandRequest(string equipmentName, DefinitionGroup group, Channel channel, int mapModbusVersionId, bool once, object data, EquipmentData equipmentData, bool isConfirm)
        {
            this.EquipmentData = equipmentData;
            this.IsConfirm = isConfirm;
            if (isConfirm == false)
            {
                LoadMapCommand(mapModbusVersionId, channel.CommandWriteConfigName, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitWriteChannelConfiguration(group, channel, once, data);
                }
            }
            else
            {
                LoadMapCommand(mapModbusVersionId, channel.CommandConfirmConfigName, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitConfirmChannelConfiguration(group, channel, once, data);
                    CommandExtension.AddrHigh = MapCommad.AddrHigh;
                    CommandExtension.AddrLow = MapCommad.AddrLow;
                }
            }
        }

        #endregion CommandRequest Channel (Display)

        /// <summary>
        /// Construtor de mesures
        /// </summary>
        /// <param name="group"></param>
        /// <param name="measure"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, Measure measure, int mapModbusVersionId, bool once, object data, EquipmentData equipmentData, bool isConfirm)
        {
            // Measure configuration write or confirm, with the same shape as the state version.
            EquipmentData = equipmentData;
            IsConfirm = isConfirm;

            if (!isConfirm)
            {
                LoadMapCommand(mapModbusVersionId, measure.CommandWriteConfigName, equipmentName, equipmentData);
                if (MapCommandFound)
                {
                    InitWriteMeasureConfiguration(group, measure, once, data);
                }
            }
            else
            {
                LoadMapCommand(mapModbusVersionId, measure.CommandConfirmConfigName, equipmentName, equipmentData);
                if (MapCommandFound)
                {
                    InitConfirmMeasureConfiguration(group, measure, once, data);
                    CommandExtension.AddrHigh = MapCommad.AddrHigh;
                    CommandExtension.AddrLow = MapCommad.AddrLow;
                }
            }
        }

        /// <summary>
        /// Construtor de mesures
        /// </summary>
        /// <param name="group"></param>
        /// <param name="measure"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, Measure measure, int mapModbusVersionId, bool once, object data, EquipmentData equipmentData)
        {
            // Measure simulation write by CommandWriteSimulation, addressed at
            // ModbusAdressSimulation.
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, measure.CommandWriteSimulation, equipmentName, equipmentData);

            if (MapCommandFound)
            {
                InitWriteMeasureSimulation(group, measure, once, data);
            }
        }

        /// <summary>
        /// Construtor de Input
        /// </summary>
        /// <param name="group"></param>
        /// <param name="input"></param>
        /// <param name="once"></param>
        /// <param name="data"></param>
        internal CommandRequest(string equipmentName, DefinitionGroup group, Input input, int mapModbusVersionId, bool once, object data, EquipmentData equipmentData, bool isConfirm)
        {
            // Input configuration write or confirm. The write goes to the input's
            // ModbusAddressConfig, and the confirm goes to the address in the map command.
            EquipmentData = equipmentData;
            IsConfirm = isConfirm;

            if (!isConfirm)
            {
                LoadMapCommand(mapModbusVersionId, input.CommandWriteConfigName, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitWriteInputConfiguration(group, input, once, data);
                }
            }
            else
            {
                LoadMapCommand(mapModbusVersionId, input.CommandConfirmConfigName, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitConfirmInputConfiguration(group, input, once, data);
                    CommandExtension.AddrHigh = MapCommad.AddrHigh;
                    CommandExtension.AddrLow = MapCommad.AddrLow;
                }
            }
        }

        /// <summary>
        /// Protocol table write or confirm using the 104 Init methods. A write is named "W:" plus
        /// the position, with Id and Position set to that position. A confirm is named "W:" plus
        /// the setting's translated name, with the setting's own Id and Position.
        /// </summary>
        internal CommandRequest(string equipmentName, DefinitionGroup group, ProtocolSetting protocolSetting, int position, int mapModbusVersionId, bool once, object data, EquipmentData equipmentData, bool isConfirm)
        {
            EquipmentData = equipmentData;
            IsConfirm = isConfirm;

            if (!isConfirm)
            {
                LoadMapCommand(mapModbusVersionId, protocolSetting.CommandNameWrite, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitWrite104Configuration(group, protocolSetting, once, data, position);
                }
            }
            else
            {
                LoadMapCommand(mapModbusVersionId, protocolSetting.CommandConfirmConfigName, equipmentName, equipmentData);
                if (MapCommandFound)
                {
                    InitConfirm104Configuration(group, protocolSetting, once, data);
                    CommandExtension.AddrHigh = MapCommad.AddrHigh;
                    CommandExtension.AddrLow = MapCommad.AddrLow;
                }
            }
        }

        /// <summary>
        /// Same write/confirm split as the previous constructor, but the DNP3 flag chooses between
        /// the DNP3 and the 103 Init methods. DNP3 names also carry the setting's SubType.
        /// </summary>
        internal CommandRequest(string equipmentName, DefinitionGroup group, ProtocolSetting protocolSetting, int position, int mapModbusVersionId, bool once, object data, EquipmentData equipmentData, bool isConfirm, bool DNP3)
        {
            EquipmentData = equipmentData;
            IsConfirm = isConfirm;

            if (!isConfirm)
            {
                LoadMapCommand(mapModbusVersionId, protocolSetting.CommandNameWrite, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    if (DNP3)
                    {
                        InitWriteDNP3Configuration(group, protocolSetting, once, data, position);
                    }
                    else
                    {
                        InitWrite103Configuration(group, protocolSetting, once, data, position);
                    }
                }
            }
            else
            {
                LoadMapCommand(mapModbusVersionId, protocolSetting.CommandConfirmConfigName, equipmentName, equipmentData);
                if (MapCommandFound)
                {
                    if (DNP3)
                    {
                        InitConfirmDNP3Configuration(group, protocolSetting, once, data);
                    }
                    else
                    {
                        InitConfirm103Configuration(group, protocolSetting, once, data);
                    }

                    CommandExtension.AddrHigh = MapCommad.AddrHigh;
                    CommandExtension.AddrLow = MapCommad.AddrLow;
                }
            }
        }

        #region CommandRequest ConfigurationAtomItem

        /// <summary>
        /// Logic item write or confirm. A write reuses the atom-id and item-id naming, while a
        /// confirm always gets the fixed name "W:Confirm" whatever the item.
        /// </summary>
        internal CommandRequest(string equipmentName, DefinitionGroup group, ConfigurationAtomItem logic, int mapModbusVersionId, bool once, object data, EquipmentData equipmentData, bool isConfirm)
        {
            EquipmentData = equipmentData;
            IsConfirm = isConfirm;

            if (!isConfirm)
            {
                LoadMapCommand(mapModbusVersionId, logic.CommandNameWrite, equipmentName, equipmentData);
                if (MapCommandFound)
                {
                    InitWriteLogicConfiguration(group, logic, once, data);
                }
            }
            else
            {
                LoadMapCommand(mapModbusVersionId, logic.CommandNameConfirm, equipmentName, equipmentData);

                if (MapCommandFound)
                {
                    InitConfirmLogicConfiguration(group, logic, once, data);
                    CommandExtension.AddrHigh = MapCommad.AddrHigh;
                    CommandExtension.AddrLow = MapCommad.AddrLow;
                }
            }
        }

        #endregion CommandRequest ConfigurationAtomItem

        /// <summary>
        /// Identifier read: InitReadIdentifierRequest runs whether or not the command was found.
        /// Name is the caller's requestName, and the address, taken from settingItem.ModbusAdress,
        /// is added only on a successful lookup.
        /// </summary>
        internal CommandRequest(string equipmentName, DefinitionGroup group, string requestName, SettingItem settingItem, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, settingItem.CommandNameRead, equipmentName, equipmentData);

            InitReadIdentifierRequest(group, requestName, settingItem, once);
        }

        /// <summary>
        /// Setting-item request keyed by suffix. Write and confirm share
        /// InitWriteSettingItemRequest, which uses the suffix again to choose the confirmation
        /// address. The suffix also becomes part of Name, so a write and a confirm for one item get
        /// different names.
        /// </summary>
        public CommandRequest(string equipmentName, DefinitionGroup group, SettingItem settingItem, int mapModbusVersionId, bool once, object data, int table, string suffix, EquipmentData equipmentData)
        {
            EquipmentData = equipmentData;

            if (settingItem == null)
            {
                throw new ArgumentNullException("settingItem");
            }

            // Only one of the three suffix checks matches a given call. For any other suffix no
            // command is loaded and no fields are set. Read and write set the request up even when
            // the map command is missing; the Init methods then skip the address only.
            if (suffix == General.IdentifierRead)
            {
                LoadMapCommand(mapModbusVersionId, settingItem.CommandNameRead, equipmentName, equipmentData);
                InitReadSettingItemRequest(group, settingItem, once, table, suffix);
            }

            if (suffix == General.IdentifierWrite)
            {
                LoadMapCommand(mapModbusVersionId, settingItem.CommandNameWrite, equipmentName, equipmentData);
                InitWriteSettingItemRequest(group, settingItem, once, table, suffix, data);
            }

            if (suffix == General.IdentifierConfirm)
            {
                LoadMapCommand(mapModbusVersionId, settingItem.CommandNameConfirmation, equipmentName, equipmentData);
                InitWriteSettingItemRequest(group, settingItem, once, table, suffix, data);
            }
        }

        /// <param name="group"></param>
        /// <param name="setting"></param>
        /// <param name="once"></param>
        /// <param name="data"></param>
        /// <param name="table"></param>
        /// <param name="suffix"></param>
        public CommandRequest(string equipmentName, DefinitionGroup group, Setting setting, int mapModbusVersionId, bool once, object data, int table, string suffix, EquipmentData equipmentData, SettingItem settingItem = null)
        {
            EquipmentData = equipmentData;

            if (setting == null)
            {
                throw new ArgumentNullException("setting");
            }

            // Only the read suffix is handled here; any other suffix leaves the request empty
            // apart from EquipmentData.
            if (suffix == General.IdentifierRead)
            {
                // When an item is given, its read command and address are used instead of the
                // setting's own.
                if (settingItem == null)
                {
                    LoadMapCommand(mapModbusVersionId, setting.ModbusMapCommandNameRead, equipmentName, equipmentData);
                }
                else
                {
                    LoadMapCommand(mapModbusVersionId, settingItem.CommandNameRead, equipmentName, equipmentData);
                }

                // Runs even after a failed lookup, then sets Name, Position and Group but no
                // address. Passing settingItem changes both the naming and the address source.
                InitReadSettingRequest(group, setting, once, table, suffix, settingItem);
            }
        }

        /// <summary>
        /// Construtor de Setting Configuration
        /// </summary>
        /// <param name="group"></param>
        /// <param name="setting"></param>
        public CommandRequest(string equipmentName, DefinitionGroup group, Setting setting, int mapModbusVersionId, bool once, EquipmentData equipmentData)
        {
            // Setting configuration read: unlike the other setting paths, the Init method always
            // sets the address from setting.ModbusAdress, even when the lookup failed.
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, setting.ModbusMapCommandNameRead, equipmentName, equipmentData);
            InitReadSettingConfiguration(group, setting, once);
        }

        /// <summary>
        /// Generic read under a caller-chosen name. The Init method runs whether or not the command
        /// exists and never sets CommandExtension.
        /// </summary>
        public CommandRequest(string equipmentName, DefinitionGroup group, string requestName, string commandName, int mapModbusVersionId, bool once, int? position, EquipmentData equipmentData)
        {
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, commandName, equipmentName, equipmentData);
            InitReadRequest(group, requestName, once, position);
        }

        /// <summary>
        /// Read whose length is derived from lastPosition. The Init method rewrites NumBytes,
        /// register counts and a read stream on the found map command itself.
        /// </summary>
        public CommandRequest(string equipmentName, DefinitionGroup group, string requestName, string commandName, int mapModbusVersionId, bool once, int? position, int lastPosition, EquipmentData equipmentData)
        {
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, commandName, equipmentName, equipmentData);
            InitReadLastCommandRequest(group, requestName, once, position, lastPosition);
        }

        /// <summary>
        /// Write whose length is derived from lastPosition. The length goes into this request's own
        /// CommandExtension, and data is stored as given.
        /// </summary>
        public CommandRequest(string equipmentName, DefinitionGroup group, string requestName, string commandName, int mapModbusVersionId, bool once, object data, int lastPosition, EquipmentData equipmentData)
        {
            EquipmentData = equipmentData;
            LoadMapCommand(mapModbusVersionId, commandName, equipmentName, equipmentData);
            InitWriteLastCommandRequest(group, requestName, once, data, lastPosition);
        }

        #region Init from Channel (display)

        /// <summary>
        /// Assigning an int? with a value to the object property Data stores a boxed int, so
        /// readers of Data see an int, not a nullable.
        /// </summary>
        public void InitReadChannelsRequest(int? channelPosition, int? position)
        {
            // Null arguments leave the previous Data and Position unchanged, so these methods can
            // update one field at a time.
            if (channelPosition != null)
            {
                this.Data = channelPosition;
            }

            if (position != null)
            {
                this.Position = position.Value;
            }
        }

        /// <summary>
        /// Same update rule as InitReadChannelsRequest, here for an event index.
        /// </summary>
        public void InitReadEventRequest(int? eventPosition, int? position)
        {
            if (eventPosition != null)
            {
                this.Data = eventPosition;
            }

            if (position != null)
            {
                this.Position = position.Value;
            }
        }

        /// <summary>
        /// Unlike its neighbours, this sets Position unconditionally and never touches Data.
        /// </summary>
        public void InitReadOscilloReportRequest(int position)
        {
            this.Position = position;
        }

        /// <summary>
        /// Same update rule, here for a feature index.
        /// </summary>
        public void InitReadFeatureRequest(int? featurePosition, int? position)
        {
            if (featurePosition != null)
            {
                this.Data = featurePosition;
            }
            if (position != null)
            {
                this.Position = position.Value;
            }
        }

        /// <summary>
        /// Same update rule, here for a data row.
        /// </summary>
        public void InitReadDataRowRequest(int? dataRow, int? position)
        {
            if (dataRow != null)
            {
                this.Data = dataRow;
            }
            if (position != null)
            {
                this.Position = position.Value;
            }
        }

        /// <summary>
        /// Same update rule, here for a demand index.
        /// </summary>
        public void InitReadDemandRequest(int? demandPosition, int? position)
        {
            if (demandPosition != null)
            {
                this.Data = demandPosition;
            }
            if (position != null)
            {
                this.Position = position.Value;
            }
        }

        #endregion Init from Channel (display)

        #region Private Methods

        /// <summary>
        /// Every constructor that looks up a command goes through here before any Init method runs.
        /// The Init methods that check MapCommad, and the counter write that reads its NumBytes,
        /// therefore depend on this having run first.
        /// </summary>
        private void LoadMapCommand(int mapModbusVersionId, string commandName, string equipmentName, EquipmentData equipmentData)
        {
            // MapCommandFound is reset on every call, so it reflects only the last command looked
            // up. Callers test it before filling the request; requests whose command is not found
            // keep Name and Group unset.
            MapCommandFound = true;
            MapCommad = equipmentData.GetModbusMapCommand(mapModbusVersionId, commandName);
            if (MapCommad == null)
            {
                MapCommandFound = false;
            }
        }

        #region Init from Measure

        /// <summary>
        /// Ordinary measure read under the translated name at ModbusAdress. Of all the Init
        /// methods, only this one and the counter read fill Unit and Decimals.
        /// </summary>
        private void InitReadMeasureRequest(DefinitionGroup group, Measure measure, bool once)
        {
            Id = measure.Id;
            Name = measure.NameTranslated;
            Position = measure.Position;
            Group = group;
            Once = once;
            CommandExtension = new MapCommandExtension();
            // The 16-bit Modbus address is split into high and low bytes. For example 1000 gives
            // AddrHigh 3 and AddrLow 232, since 3 * 256 + 232 = 1000. Convert.ToByte throws
            // OverflowException for an address above 65535 or below 0. The same split is used in
            // every Init method below.
            CommandExtension.AddrHigh = Convert.ToByte(measure.ModbusAdress / 256);
            CommandExtension.AddrLow = Convert.ToByte(measure.ModbusAdress - ((measure.ModbusAdress / 256) * 256));
            // The unit comes from the measure's MeasureUnit, read here without a null check.
            Unit = measure.MeasureUnit.UnitTranslated;
            Decimals = measure.Decimal;
        }

        #endregion Init from Measure

        #region Init from Maneuver

        /// <summary>
        /// Maneuver read under the translated name. Key is copied so the request can carry the
        /// maneuver's key value, and the address is the config address.
        /// </summary>
        private void InitReadManeuverRequest(DefinitionGroup group, Maneuver maneuver, bool once)
        {
            Id = maneuver.Id;
            Name = maneuver.NameTranslated;
            Position = maneuver.Position;
            Key = maneuver.Key;
            Group = group;
            Once = once;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(maneuver.ModbusAddressConfig / 256);
            CommandExtension.AddrLow = Convert.ToByte(maneuver.ModbusAddressConfig - ((maneuver.ModbusAddressConfig / 256) * 256));
        }

        #endregion Init from Maneuver

        #region Init from HMIButton

        /// <summary>
        /// Button read under the translated name at the button's config address.
        /// </summary>
        private void InitReadButtonRequest(DefinitionGroup group, HMIButton button, bool once)
        {
            Id = button.Id;
            Name = button.NameTranslated;
            Position = button.Position;
            Group = group;
            Once = once;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(button.ModbusAddressConfig / 256);
            CommandExtension.AddrLow = Convert.ToByte(button.ModbusAddressConfig - ((button.ModbusAddressConfig / 256) * 256));
        }

        #endregion Init from HMIButton

        #region Init from MeasureGroup

        /// <summary>
        /// Name is left null. The group is identified only by Id, Position and its address.
        /// </summary>
        private void InitReadMeasureGroupRequest(DefinitionGroup group, MeasureGroup measureGroup, bool once)
        {
            Id = measureGroup.Id;
            Position = measureGroup.Position;
            Group = group;
            Once = once;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(measureGroup.ModbusAddres / 256);
            CommandExtension.AddrLow = Convert.ToByte(measureGroup.ModbusAddres - ((measureGroup.ModbusAddres / 256) * 256));
        }

        #endregion Init from MeasureGroup

        #region Init from Protocols

        /// <summary>
        /// Protocol configuration read named "R:" plus the translated name, at the setting's
        /// ModbusAdress.
        /// </summary>
        private void InitReadProtocolConfiguration(DefinitionGroup group, ProtocolSetting protocol, bool once)
        {
            Id = protocol.Id;
            Name = "R:" + protocol.NameTranslated;
            Position = protocol.Position;
            Group = group;
            Once = once;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(protocol.ModbusAdress / 256);
            CommandExtension.AddrLow = Convert.ToByte(protocol.ModbusAdress - ((protocol.ModbusAdress / 256) * 256));
        }

        #endregion Init from Protocols

        #region Init from State

        #region Read

        private void InitReadStateRequest(DefinitionGroup group, State state, bool once)
        {
            Id = state.Id;
            Name = state.NameTranlated;
            Position = state.Position;
            Group = group;
            Once = once;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(state.ModbusAdress / 256);
            CommandExtension.AddrLow = Convert.ToByte(state.ModbusAdress - ((state.ModbusAdress / 256) * 256));
            if (state.OffSetPosition.HasValue)
            {
                CommandExtension.Stream0FirstBytePosition = state.OffSetPosition.Value;
                // The stream covers Size bytes starting at the offset, with an inclusive end. For
                // example offset 4 and size 2 give bytes 4 to 5. Size must have a value whenever
                // OffSetPosition does, or .Value throws.
                CommandExtension.Stream0LastBytePosition = state.OffSetPosition.Value + state.Size.Value - 1;
            }
        }

        #endregion Read

        #region Write

        /// <summary>
        /// The simulation name has the form IdentifierWrite, SeparatorResponseName, then the state
        /// id.
        /// </summary>
        private void InitWriteStateSimulation(DefinitionGroup group, State state, bool once, object data)
        {
            Id = state.Id;
            // Simulation writes are named by identifier and id, not by display name, and use the
            // separate simulation address.
            Name = General.IdentifierWrite + General.SeparatorResponseName + state.Id;
            Position = state.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(state.ModbusAdressSimulation / 256);
            CommandExtension.AddrLow = Convert.ToByte(state.ModbusAdressSimulation - ((state.ModbusAdressSimulation / 256) * 256));
        }

        /// <summary>
        /// Measure counterpart of the state simulation write, with the same naming by identifier
        /// and id and the same use of the simulation address.
        /// </summary>
        private void InitWriteMeasureSimulation(DefinitionGroup group, Measure measure, bool once, object data)
        {
            Id = measure.Id;
            Name = General.IdentifierWrite + General.SeparatorResponseName + measure.Id;
            Position = measure.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(measure.ModbusAdressSimulation / 256);
            CommandExtension.AddrLow = Convert.ToByte(measure.ModbusAdressSimulation - ((measure.ModbusAdressSimulation / 256) * 256));
        }

        /// <summary>
        /// State configuration write: "W:" plus the translated state name, at ModbusAdressConfig,
        /// with data as the payload.
        /// </summary>
        private void InitWriteStateConfiguration(DefinitionGroup group, State state, bool once, object data)
        {
            Id = state.Id;
            Name = "W:" + state.NameTranlated;
            Position = state.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(state.ModbusAdressConfig / 256);
            CommandExtension.AddrLow = Convert.ToByte(state.ModbusAdressConfig - ((state.ModbusAdressConfig / 256) * 256));
        }

        /// <summary>
        /// The confirm gets the same name as the write for the same state. No address is set here;
        /// the constructor copies it from the map command afterwards.
        /// </summary>
        private void InitConfirmStateConfiguration(DefinitionGroup group, State state, bool once, object data)
        {
            Id = state.Id;
            Name = "W:" + state.NameTranlated;
            Position = state.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
        }

        #endregion Write

        /// <summary>
        /// State configuration read: "R:" plus the translated name, at the config address.
        /// </summary>
        private void InitReadStateConfiguration(DefinitionGroup group, State state, bool once)
        {
            Id = state.Id;
            Name = "R:" + state.NameTranlated;
            Position = state.Position;
            Group = group;
            Once = once;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(state.ModbusAdressConfig / 256);
            CommandExtension.AddrLow = Convert.ToByte(state.ModbusAdressConfig - ((state.ModbusAdressConfig / 256) * 256));
        }

        #endregion Init from State

        #region Init from StateGroup

        /// <summary>
        /// Uses the untranslated Name of the group, unlike most item reads, which use translated
        /// names.
        /// </summary>
        private void InitReadStateGroupRequest(DefinitionGroup group, StateGroup stateGroup, bool once)
        {
            Id = stateGroup.Id;
            Name = stateGroup.Name;
            Position = stateGroup.Position;
            Group = group;
            Once = once;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(stateGroup.ModbusAddres / 256);
            CommandExtension.AddrLow = Convert.ToByte(stateGroup.ModbusAddres - ((stateGroup.ModbusAddres / 256) * 256));
        }

        #endregion Init from StateGroup

        #region Init from RequestLogique

        private void InitReadLogicConfiguration(DefinitionGroup group, ConfigurationAtomItem logic, bool once)
        {
            Id = logic.Id;
            // The name holds both the atom id and the item id, so responses for items of different
            // atoms do not collide.
            Name = General.IdentifierRead + General.SeparatorResponseName + logic.ConfigurationAtom.Id + General.SeparatorResponseName + logic.Id;
            Position = logic.Position;
            Group = group;
            Once = once;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(logic.Address / 256);
            CommandExtension.AddrLow = Convert.ToByte(logic.Address - ((logic.Address / 256) * 256));
        }

        /// <summary>
        /// Same name shape and address as the logic read, with IdentifierWrite in place of
        /// IdentifierRead and data as the payload.
        /// </summary>
        private void InitWriteLogicConfiguration(DefinitionGroup group, ConfigurationAtomItem logic, bool once, object data)
        {
            Id = logic.Id;
            Name = General.IdentifierWrite + General.SeparatorResponseName + logic.ConfigurationAtom.Id + General.SeparatorResponseName + logic.Id;
            Position = logic.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(logic.Address / 256);
            CommandExtension.AddrLow = Convert.ToByte(logic.Address - ((logic.Address / 256) * 256));
        }

        /// <summary>
        /// Every logic confirm gets the same fixed name, so only Id and Position tell two confirms
        /// apart. The address is left for the constructor to copy from the map command.
        /// </summary>
        private void InitConfirmLogicConfiguration(DefinitionGroup group, ConfigurationAtomItem logic, bool once, object data)
        {
            Id = logic.Id;
            Name = "W:Confirm";
            Position = logic.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
        }

        #endregion Init from RequestLogique

        #region Init from Channel (Display)

        /// <summary>
        /// Channel configuration read: "R:" plus the untranslated channel name, at
        /// ModbusAddressConfig.
        /// </summary>
        private void InitReadChannelConfiguration(DefinitionGroup group, Channel channel, bool once)
        {
            Id = channel.Id;
            Name = "R:" + channel.Name;
            Position = channel.Position;
            Group = group;
            Once = once;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(channel.ModbusAddressConfig / 256);
            CommandExtension.AddrLow = Convert.ToByte(channel.ModbusAddressConfig - ((channel.ModbusAddressConfig / 256) * 256));
        }

        #endregion Init from Display

        #region Read/write channels

        /// <summary>
        /// Table-row read with plain naming. For example, position 3 gives Id 3, Position 3 and
        /// Name "R:3". Every row shares the setting's one ModbusAdress.
        /// </summary>
        private void InitReadProtocol104Configuration(DefinitionGroup group, ProtocolSetting protocolSetting, bool once, int position, int rows)
        {
            Id = position;
            Name = "R:" + position;
            Position = position;
            Group = group;
            Once = once;
            // Rows is carried on the request unchanged; it is not used in this class.
            Rows = rows;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(protocolSetting.ModbusAdress / 256);
            CommandExtension.AddrLow = Convert.ToByte(protocolSetting.ModbusAdress - ((protocolSetting.ModbusAdress / 256) * 256));
        }

        /// <summary>
        /// DNP3 table-row read named IdentifierRead, the position, then the SubType, joined by
        /// SeparatorResponseName. The SubType keeps rows of different subtypes at the same position
        /// apart.
        /// </summary>
        private void InitReadProtocolDNP3Configuration(DefinitionGroup group, ProtocolSetting protocolSetting, bool once, int position, int rows)
        {
            Id = position;
            Name = General.IdentifierRead + General.SeparatorResponseName + position.ToString() + General.SeparatorResponseName + protocolSetting.SubType;
            Position = position;
            Group = group;
            Once = once;
            Rows = rows;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(protocolSetting.ModbusAdress / 256);
            CommandExtension.AddrLow = Convert.ToByte(protocolSetting.ModbusAdress - ((protocolSetting.ModbusAdress / 256) * 256));
        }

        /// <summary>
        /// Channel write: "W:" plus the channel name, at the config address.
        /// </summary>
        private void InitWriteChannelConfiguration(DefinitionGroup group, Channel channel, bool once, object data)
        {
            Id = channel.Id;
            Name = "W:" + channel.Name;
            Position = channel.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(channel.ModbusAddressConfig / 256);
            CommandExtension.AddrLow = Convert.ToByte(channel.ModbusAddressConfig - ((channel.ModbusAddressConfig / 256) * 256));
        }

        /// <summary>
        /// The channel confirm is named by position, not by name, so it differs from the write name
        /// for the same channel. The address comes later from the map command.
        /// </summary>
        private void InitConfirmChannelConfiguration(DefinitionGroup group, Channel channel, bool once, object data)
        {
            Id = channel.Id;
            Name = "W:" + channel.Position;
            Position = channel.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
        }

        #endregion Read/write channels

        #region Init from Configuration Measure

        /// <summary>
        /// Configuration read of a measure, named by identifier and id, at ModbusAddressConfig
        /// rather than the measure's value address.
        /// </summary>
        private void InitReadMeasureConfiguration(DefinitionGroup group, Measure measure, bool once)
        {
            Id = measure.Id;
            Name = General.IdentifierRead + General.SeparatorResponseName + measure.Id;
            Position = measure.Position;
            Group = group;
            Once = once;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(measure.ModbusAddressConfig / 256);
            CommandExtension.AddrLow = Convert.ToByte(measure.ModbusAddressConfig - ((measure.ModbusAddressConfig / 256) * 256));
        }

        #endregion Init from Configuration Measure

        #region Init from Configuration Maneuver

        /// <summary>
        /// Maneuver configuration read, named by identifier and id. Key is copied as in the
        /// ordinary maneuver read.
        /// </summary>
        private void InitReadManeuverConfiguration(DefinitionGroup group, Maneuver maneuver, bool once)
        {
            Id = maneuver.Id;
            Name = General.IdentifierRead + General.SeparatorResponseName + maneuver.Id;
            Position = maneuver.Position;
            Key = maneuver.Key;
            Group = group;
            Once = once;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(maneuver.ModbusAddressConfig / 256);
            CommandExtension.AddrLow = Convert.ToByte(maneuver.ModbusAddressConfig - ((maneuver.ModbusAddressConfig / 256) * 256));
        }

        #endregion Init from Configuration Maneuver

        #region Init from Configuration HMIButton

        /// <summary>
        /// Button configuration read, named by identifier and id, at the config address.
        /// </summary>
        private void InitReadButtonConfiguration(DefinitionGroup group, HMIButton button, bool once)
        {
            Id = button.Id;
            Name = General.IdentifierRead + General.SeparatorResponseName + button.Id;
            Position = button.Position;
            Group = group;
            Once = once;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(button.ModbusAddressConfig / 256);
            CommandExtension.AddrLow = Convert.ToByte(button.ModbusAddressConfig - ((button.ModbusAddressConfig / 256) * 256));
        }

        #endregion Init from Configuration HMIButton

        #region Init from Write Configuration Measure

        /// <summary>
        /// Measure configuration write at ModbusAddressConfig, under the same name shape as the
        /// read but with IdentifierWrite.
        /// </summary>
        private void InitWriteMeasureConfiguration(DefinitionGroup group, Measure measure, bool once, object data)
        {
            Id = measure.Id;
            Name = General.IdentifierWrite + General.SeparatorResponseName + measure.Id;
            Position = measure.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(measure.ModbusAddressConfig / 256);
            CommandExtension.AddrLow = Convert.ToByte(measure.ModbusAddressConfig - ((measure.ModbusAddressConfig / 256) * 256));
        }

        #endregion Init from Write Configuration Measure

        #region Init from Write Configuration Button

        /// <summary>
        /// Button configuration write: IdentifierWrite, separator, button id, at the config
        /// address.
        /// </summary>
        private void InitWriteButtonConfiguration(DefinitionGroup group, HMIButton button, bool once, object data)
        {
            Id = button.Id;
            Name = General.IdentifierWrite + General.SeparatorResponseName + button.Id;
            Position = button.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(button.ModbusAddressConfig / 256);
            CommandExtension.AddrLow = Convert.ToByte(button.ModbusAddressConfig - ((button.ModbusAddressConfig / 256) * 256));
        }

        #endregion Init from Write Configuration Button

        #region Init from Write Configuration Maneuver

        /// <summary>
        /// Maneuver configuration write. Key is copied here as in the maneuver reads.
        /// </summary>
        private void InitWriteManeuverConfiguration(DefinitionGroup group, Maneuver maneuver, bool once, object data)
        {
            Id = maneuver.Id;
            Name = General.IdentifierWrite + General.SeparatorResponseName + maneuver.Id;
            Position = maneuver.Position;
            Key = maneuver.Key;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(maneuver.ModbusAddressConfig / 256);
            CommandExtension.AddrLow = Convert.ToByte(maneuver.ModbusAddressConfig - ((maneuver.ModbusAddressConfig / 256) * 256));
        }

        #endregion Init from Write Configuration Maneuver

        #region Init from Confirm Configuration Measure

        /// <summary>
        /// The measure confirm joins IdentifierWrite and IdentifierConfirm with SeparatorForName,
        /// so its name depends only on those constants, not on the measure. No address is set here.
        /// </summary>
        private void InitConfirmMeasureConfiguration(DefinitionGroup group, Measure measure, bool once, object data)
        {
            Id = measure.Id;
            Name = General.IdentifierWrite + General.SeparatorForName + General.IdentifierConfirm;
            Position = measure.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
        }

        #endregion Init from Confirm Configuration Measure

        #region Init from Confirm Configuration Maneuver

        /// <summary>
        /// The maneuver confirm name uses SeparatorResponseName and no item data, so all maneuver
        /// confirms share one name. Key is not copied.
        /// </summary>
        private void InitConfirmManeuverConfiguration(DefinitionGroup group, Maneuver maneuver, bool once, object data)
        {
            Id = maneuver.Id;
            Name = General.IdentifierWrite + General.SeparatorResponseName + General.IdentifierConfirm;
            Position = maneuver.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
        }

        #endregion Init from Confirm Configuration Maneuver

        #region Init from Confirm Configuration Button

        /// <summary>
        /// The button confirm is built the same way as the maneuver confirm, so the two share the
        /// same name.
        /// </summary>
        private void InitConfirmButtonConfiguration(DefinitionGroup group, HMIButton button, bool once, object data)
        {
            Id = button.Id;
            Name = General.IdentifierWrite + General.SeparatorResponseName + General.IdentifierConfirm;
            Position = button.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
        }

        #endregion Init from Confirm Configuration Button

        #region Init from ReadInput Configuration Input

        /// <summary>
        /// Input configuration read, named by identifier and id, at ModbusAddressConfig.
        /// </summary>
        private void InitReadInputConfiguration(DefinitionGroup group, Input input, bool once)
        {
            Id = input.Id;
            Name = General.IdentifierRead + General.SeparatorResponseName + input.Id;
            Position = input.Position;
            Group = group;
            Once = once;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(input.ModbusAddressConfig / 256);
            CommandExtension.AddrLow = Convert.ToByte(input.ModbusAddressConfig - ((input.ModbusAddressConfig / 256) * 256));
        }

        #endregion Init from ReadInput Configuration Input

        #region Init from WriteInput Configuration Input

        /// <summary>
        /// Input configuration write at the same config address as the read.
        /// </summary>
        private void InitWriteInputConfiguration(DefinitionGroup group, Input input, bool once, object data)
        {
            Id = input.Id;
            Name = General.IdentifierWrite + General.SeparatorResponseName + input.Id;
            Position = input.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(input.ModbusAddressConfig / 256);
            CommandExtension.AddrLow = Convert.ToByte(input.ModbusAddressConfig - ((input.ModbusAddressConfig / 256) * 256));
        }

        #endregion Init from WriteInput Configuration Input

        #region Init from Confirm Configuration Input

        /// <summary>
        /// The input confirm has a fixed name and no address; the constructor fills the address
        /// from the map command.
        /// </summary>
        private void InitConfirmInputConfiguration(DefinitionGroup group, Input input, bool once, object data)
        {
            Id = input.Id;
            Name = General.IdentifierWrite + General.SeparatorResponseName + General.IdentifierConfirm;
            Position = input.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
        }

        #endregion Init from Confirm Configuration Input

        #region Init from Configuration Protocol

        /// <summary>
        /// Table-row write. For example, position 3 gives Name "W:3" with Id and Position 3, at the
        /// setting's ModbusAdress.
        /// </summary>
        private void InitWrite104Configuration(DefinitionGroup group, ProtocolSetting protocolSetting, bool once, object data, int position)
        {
            Id = position;
            Name = "W:" + position;
            Position = position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(protocolSetting.ModbusAdress / 256);
            CommandExtension.AddrLow = Convert.ToByte(protocolSetting.ModbusAdress - ((protocolSetting.ModbusAdress / 256) * 256));
        }

        /// <summary>
        /// Unlike the 104 write, this confirm uses the setting's own Id, Position and translated
        /// name, not the row position.
        /// </summary>
        private void InitConfirm104Configuration(DefinitionGroup group, ProtocolSetting protocolSetting, bool once, object data)
        {
            Id = protocolSetting.Id;
            Name = "W:" + protocolSetting.NameTranslated;
            Position = protocolSetting.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
        }

        /// <summary>
        /// DNP3 row write: IdentifierWrite, position and SubType joined by SeparatorResponseName,
        /// at the setting's address.
        /// </summary>
        private void InitWriteDNP3Configuration(DefinitionGroup group, ProtocolSetting protocolSetting, bool once, object data, int position)
        {
            Id = position;
            Name = General.IdentifierWrite + General.SeparatorResponseName + position.ToString() + General.SeparatorResponseName + protocolSetting.SubType;
            Position = position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(protocolSetting.ModbusAdress / 256);
            CommandExtension.AddrLow = Convert.ToByte(protocolSetting.ModbusAdress - ((protocolSetting.ModbusAdress / 256) * 256));
        }

        /// <summary>
        /// The DNP3 confirm name ends with the SubType, so confirms for different subtypes are kept
        /// apart. Id and Position come from the setting.
        /// </summary>
        private void InitConfirmDNP3Configuration(DefinitionGroup group, ProtocolSetting protocolSetting, bool once, object data)
        {
            Id = protocolSetting.Id;
            Name = General.IdentifierWrite + General.SeparatorResponseName + General.IdentifierConfirm + General.SeparatorResponseName + protocolSetting.SubType;
            Position = protocolSetting.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
        }

        /// <summary>
        /// The 103 row write is named by identifier and position only, with no SubType.
        /// </summary>
        private void InitWrite103Configuration(DefinitionGroup group, ProtocolSetting protocolSetting, bool once, object data, int position)
        {
            Id = position;
            Name = General.IdentifierWrite + General.SeparatorResponseName + position.ToString();
            Position = position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(protocolSetting.ModbusAdress / 256);
            CommandExtension.AddrLow = Convert.ToByte(protocolSetting.ModbusAdress - ((protocolSetting.ModbusAdress / 256) * 256));
        }

        /// <summary>
        /// The 103 confirm has a fixed name built from the two identifiers, with the setting's Id
        /// and Position.
        /// </summary>
        private void InitConfirm103Configuration(DefinitionGroup group, ProtocolSetting protocolSetting, bool once, object data)
        {
            Id = protocolSetting.Id;
            Name = General.IdentifierWrite + General.SeparatorResponseName + General.IdentifierConfirm;
            Position = protocolSetting.Position;
            Group = group;
            Once = once;
            Data = data;
            CommandExtension = new MapCommandExtension();
        }

        #endregion Init from Configuration Protocol

        #region Init from Counter

        /// <summary>
        /// Counter read under a name translated with the equipment's culture. Unit and Decimals are
        /// copied, and Unit stays null when the counter has no unit.
        /// </summary>
        private void InitReadCounterRequest(DefinitionGroup group, Counter counter, bool once)
        {
            Id = counter.Id;
            // The counter name is translated with the equipment's culture, so EquipmentData must
            // be set before this call, as every constructor does first.
            Name = counter.CounterNameTranslated(this.EquipmentData.Culture);
            Position = counter.Position;
            Group = group;
            Once = once;

            // The counter address is nullable; without it no CommandExtension is created and the
            // request carries no address.
            if (counter.ModbusAdress.HasValue)
            {
                CommandExtension = new MapCommandExtension();
                CommandExtension.AddrHigh = Convert.ToByte(counter.ModbusAdress / 256);
                CommandExtension.AddrLow = Convert.ToByte(counter.ModbusAdress - ((counter.ModbusAdress / 256) * 256));
            }

            if (counter.CounterUnit != null)
            {
                Unit = counter.CounterUnit.UnitTranslated;
            }

            // Decimals is copied whether or not a unit exists.
            Decimals = counter.Decimal;
        }

        #endregion Init from Counter

        #region Init from CounterGroup

        /// <summary>
        /// Counter-group read: sets Id, Position, Group and Once, but no Name.
        /// </summary>
        private void InitReadCounterGroupRequest(DefinitionGroup group, CounterGroup counterGroup, bool once)
        {
            Id = counterGroup.Id;
            Position = counterGroup.Position;
            Group = group;
            Once = once;

            // counterGroup has already been dereferenced above, so this check never changes the
            // outcome.
            if (counterGroup != null)
            {
                CommandExtension = new MapCommandExtension();
                CommandExtension.AddrHigh = Convert.ToByte(counterGroup.ModbusAddress / 256);
                CommandExtension.AddrLow = Convert.ToByte(counterGroup.ModbusAddress - ((counterGroup.ModbusAddress / 256) * 256));
            }
        }

        #endregion Init from CounterGroup

        #region Init from Write Counter

        private void InitWriteCounterRequest(DefinitionGroup group, Counter counter, bool once, object data)
        {
            // The array is sized from the map command's NumBytes, so the map command must be
            // loaded and NumBytes set; the byte, short and long branches each produce a payload of
            // a different length, and only the short and long branches fill this array.
            byte[] array = new byte[MapCommad.NumBytes.Value];
            byte[] converter;

            // SizeType is compared with SizeCounterType values cast to int. A SizeType that
            // matches none of byte, string or short falls through to the long branch below.
            if (counter.SizeType == (int)SizeCounterType.ByteType)
            {
                // For the byte type the payload is the four bytes of the unsigned value in
                // big-endian order, replacing the array sized from NumBytes. For example
                // 0x01020304 is sent as 01 02 03 04. The cast to uint throws if data is not a
                // boxed uint.
                array = BitConverter.GetBytes((uint)data).Reverse().ToArray();
            }
            else
            {
                if (counter.SizeType == (int)SizeCounterType.StringType)
                {
                    // For strings the raw value is kept now. The zero-filled array built above is
                    // never used, because Data is later overwritten only for non-string types.
                    Data = data;
                }
                else
                {
                    if (counter.SizeType == (int)SizeCounterType.ShortType)
                    {
                        // This is a type test on the boxed value: only a boxed uint matches. A
                        // boxed int 5 takes the parse path instead, where "5" parses to 5, while
                        // -1 fails to parse and becomes 0.
                        if (data is uint)
                        {
                            converter = BitConverter.GetBytes((uint)data);
                        }
                        else
                        {
                            uint dato;

                            // Any value that is not a uint and not a number in uint range falls
                            // back to zero, so an unparsable short counter is written as 0 rather
                            // than failing.
                            if (uint.TryParse(data.ToString(), out dato))
                            {
                                converter = BitConverter.GetBytes(dato);
                            }
                            else
                            {
                                // GetBytes(0) takes an int, which also gives four bytes, so the
                                // indexing below works the same as for a uint.
                                converter = BitConverter.GetBytes(0);
                            }
                        }
                    }
                    else
                    {
                        // A long counter needs an eight-byte source; the cast throws if data is
                        // not a boxed long.
                        converter = BitConverter.GetBytes((long)data);
                    }

                    // Bytes 0 and 1 of the payload and every byte past the copied span are zero.
                    // The value is copied from the end of the little-endian buffer backwards, so
                    // it lands big-endian.
                    for (int i = 0; i < array.Length; i++)
                    {
                        if (counter.SizeType == (int)SizeCounterType.ShortType)
                        {
                            if (i >= 2 && i < 6)
                            {
                                // For i = 2..5 the source index is 4 - (i - 1), that is 3, 2, 1,
                                // 0. A uint 0x0A0B0C0D therefore gives 00 00 0A 0B 0C 0D, and
                                // NumBytes must be at least 6.
                                array[i] = converter[converter.Length - (i - 1)];
                            }
                            else
                            {
                                array[i] = 0x00;
                            }
                        }
                        else
                        {
                            if (i >= 2 && i < 10)
                            {
                                // For i = 2..9 the source index is 8 - (i - 1), that is 7 down to
                                // 0, so the long is written big-endian in bytes 2 to 9 and
                                // NumBytes must be at least 10.
                                array[i] = converter[converter.Length - (i - 1)];
                            }
                            else
                            {
                                array[i] = 0x00;
                            }
                        }
                    }
                }
            }

            // Identity fields are set only after the payload is built, so a failed cast above
            // throws out of the constructor before Id or Name is assigned.
            Id = counter.Id;
            // This name uses SeparatorForName, unlike the read name, which is the bare translated
            // counter name.
            Name = General.IdentifierWrite + General.SeparatorForName + counter.CounterNameTranslated(this.EquipmentData.Culture);
            Position = counter.Position;
            Group = group;
            Once = once;
            // For the string type Data keeps the raw value set above; every other type overwrites
            // Data with the built byte payload.
            if (counter.SizeType != (int)SizeCounterType.StringType)
            {
                Data = array;
            }

            // Without a counter address, CommandExtension stays unset for this request.
            if (counter.ModbusAdress != null)
            {
                CommandExtension = new MapCommandExtension();
                CommandExtension.AddrHigh = Convert.ToByte(counter.ModbusAdress / 256);
                CommandExtension.AddrLow = Convert.ToByte(counter.ModbusAdress - ((counter.ModbusAdress / 256) * 256));
            }
        }

        #endregion Init from Write Counter

        #region Init from Memory State

        /// <summary>
        /// Used only by the memory-read constructor. The address is the state's RAM address, not
        /// any of its config or value addresses.
        /// </summary>
        private void InitReadMemoryRequest(State state, bool once, DefinitionGroup group)
        {
            Id = state.Id;
            Name = General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfigurationMemory;
            Position = state.Position;
            Group = group;
            Once = once;

            // The address is set only when a map command was found.
            if (MapCommad != null)
            {
                CommandExtension = new MapCommandExtension();
                CommandExtension.AddrHigh = Convert.ToByte(state.ModbusRamAddress / 256);
                CommandExtension.AddrLow = Convert.ToByte(state.ModbusRamAddress - ((state.ModbusRamAddress / 256) * 256));
            }
        }

        #endregion Init from Memory State

        #region Init from Setting Item

        /// <summary>
        /// Named by table, suffix, setting name and item name, all untranslated and joined by
        /// SeparatorForName. Because the table and suffix lead the name, the same item in two
        /// tables gets two names.
        /// </summary>
        private void InitReadSettingItemRequest(DefinitionGroup group, SettingItem settingItem, bool once, int table, string suffix)
        {
            Id = settingItem.Id;
            Name = table + General.SeparatorForName + suffix + General.SeparatorForName + settingItem.Setting.Name + General.SeparatorForName + settingItem.Name;
            Position = settingItem.Position;
            Group = group;
            Once = once;

            // The address is set only when a map command was found; Name and Position are set
            // either way.
            if (MapCommad != null)
            {
                CommandExtension = new MapCommandExtension();
                CommandExtension.AddrHigh = Convert.ToByte(settingItem.ModbusAdress / 256);
                CommandExtension.AddrLow = Convert.ToByte(settingItem.ModbusAdress - ((settingItem.ModbusAdress / 256) * 256));
            }
        }

        #endregion Init from Setting Item

        #region Init from Setting

        /// <summary>
        /// Naming depends on whether the setting belongs to a group and whether an item was passed;
        /// both choices are made before the address step.
        /// </summary>
        private void InitReadSettingRequest(DefinitionGroup group, Setting setting, bool once, int table, string suffix, SettingItem settingItem = null)
        {
            Id = setting.Id;
            if (setting.SettingGroup != null)
            {
                if (settingItem != null)
                {
                    // Grouped settings are named by group position, table, setting id and item id,
                    // or by CharZero when no item is given, so a response can be matched back to
                    // the setting.
                    this.Name = suffix + General.SeparatorForName + setting.SettingGroup.Position + General.SeparatorForName + table + General.SeparatorForName + setting.Id + General.SeparatorForName + settingItem.Id;
                }
                else
                {
                    this.Name = suffix + General.SeparatorForName + setting.SettingGroup.Position + General.SeparatorForName + table + General.SeparatorForName + setting.Id + General.SeparatorForName + General.CharZero;
                }
            }
            else
            {
                // Ungrouped settings are named by table, suffix and translated name.
                this.Name = table + General.SeparatorForName + suffix + General.SeparatorForName + setting.NameTranslated;
            }

            Position = setting.Position;
            Group = group;
            Once = once;

            // The address source mirrors the constructor's lookup choice: the item's address when
            // an item was given, otherwise the setting's own.
            if (MapCommad != null)
            {
                if (settingItem == null)
                {
                    CommandExtension = new MapCommandExtension();
                    CommandExtension.AddrHigh = Convert.ToByte(setting.ModbusAdress / 256);
                    CommandExtension.AddrLow = Convert.ToByte(setting.ModbusAdress - ((setting.ModbusAdress / 256) * 256));
                }
                else
                {
                    CommandExtension = new MapCommandExtension();
                    CommandExtension.AddrHigh = Convert.ToByte(settingItem.ModbusAdress / 256);
                    CommandExtension.AddrLow = Convert.ToByte(settingItem.ModbusAdress - ((settingItem.ModbusAdress / 256) * 256));
                }
            }
        }

        #endregion Init from Setting

        #region Init from Setting Item Write

        /// <summary>
        /// Grouped items are named by suffix, group position, table, setting id and item id.
        /// Ungrouped items are named by table, suffix and both translated names. Data is stored as
        /// given.
        /// </summary>
        private void InitWriteSettingItemRequest(DefinitionGroup group, SettingItem settingItem, bool once, int table, string suffix, object data)
        {
            Id = settingItem.Id;
            if (settingItem.Setting.SettingGroup == null)
            {
                this.Name = table + General.SeparatorForName + suffix + General.SeparatorForName + settingItem.Setting.NameTranslated + General.SeparatorForName + settingItem.NameTranslated;
            }
            else
            {
                this.Name = suffix + General.SeparatorForName + settingItem.Setting.SettingGroup.Position + General.SeparatorForName + table + General.SeparatorForName + settingItem.Setting.Id + General.SeparatorForName + settingItem.Id;
            }

            Position = settingItem.Position;
            Group = group;
            Once = once;
            Data = data;

            if (MapCommad != null)
            {
                // A confirm prefers the item's own confirmation address and falls back to the
                // address in the map command.
                if (suffix == General.IdentifierConfirm)
                {
                    if (settingItem.ModbusAdressConfirmation != null)
                    {
                        CommandExtension = new MapCommandExtension();
                        CommandExtension.AddrHigh = Convert.ToByte(settingItem.ModbusAdressConfirmation / 256);
                        CommandExtension.AddrLow = Convert.ToByte(settingItem.ModbusAdressConfirmation - ((settingItem.ModbusAdressConfirmation / 256) * 256));
                    }
                    else
                    {
                        CommandExtension = new MapCommandExtension();
                        CommandExtension.AddrHigh = MapCommad.AddrHigh;
                        CommandExtension.AddrLow = MapCommad.AddrLow;
                    }
                }
                else
                {
                    // For a plain write the item's ModbusAdress is used.
                    CommandExtension = new MapCommandExtension();
                    CommandExtension.AddrHigh = Convert.ToByte(settingItem.ModbusAdress / 256);
                    CommandExtension.AddrLow = Convert.ToByte(settingItem.ModbusAdress - ((settingItem.ModbusAdress / 256) * 256));
                }
            }
        }

        #endregion Init from Setting Item Write

        #region Init from Read Setting Configuration

        /// <summary>
        /// This always builds the address from setting.ModbusAdress, with no MapCommad check, so it
        /// is set even when the lookup failed.
        /// </summary>
        private void InitReadSettingConfiguration(DefinitionGroup group, Setting setting, bool once)
        {
            Id = setting.Id;
            Name = "R:" + setting.NameTranslated;
            Position = setting.Position;
            Group = group;
            Once = once;
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(setting.ModbusAdress / 256);
            CommandExtension.AddrLow = Convert.ToByte(setting.ModbusAdress - ((setting.ModbusAdress / 256) * 256));
        }

        #endregion Init from Read Setting Configuration

        #region Init from Request Common

        /// <summary>
        /// No CommandExtension is created. When position is null, Position stays 0.
        /// </summary>
        private void InitReadRequest(DefinitionGroup group, string requestName, bool once, int? position)
        {
            Name = requestName;
            Group = group;
            Once = once;
            if (position != null)
            {
                Position = position.Value;
            }
        }

        /// <summary>
        /// Name, Group, Once and the optional Position are set as in InitReadRequest. Only the
        /// map-command changes below depend on the lookup.
        /// </summary>
        private void InitReadLastCommandRequest(DefinitionGroup group, string requestName, bool once, int? position, int lastPosition)
        {
            Name = requestName;
            Group = group;
            Once = once;

            if (position != null)
            {
                this.Position = position.Value;
            }

            if (MapCommad != null)
            {
                // The read length is lastPosition plus four bytes, and the count sent to the
                // device is in 16-bit registers. For example lastPosition 96 gives NumBytes 100,
                // 50 registers, NumHigh 0 and NumLow 50.
                MapCommad.NumBytes = lastPosition + 4;
                // This changes the shared ModbusMapCommand object returned by the equipment data,
                // not a per-request copy, so later requests using the same map command see the new
                // length.
                MapCommad.NumHigh = Convert.ToByte(MapCommad.NumBytes / 2 / 256);
                MapCommad.NumLow = Convert.ToByte(MapCommad.NumBytes / 2 - ((MapCommad.NumBytes / 2 / 256) * 256));

                // The second read stream ends three bytes after lastPosition, which is the last
                // byte inside the NumBytes length set above. The map command must define at least
                // two read streams.
                MapCommad.ModbusMapCommandReadStreams[1].LastBytePosition = lastPosition + 3; //Segons 01-ARCH_ModbusSlave_v2.pdf, Taula 16: Peticions
            }
        }

        /// <summary>
        /// Position is not set, so it stays 0. Data is the caller's object as given.
        /// </summary>
        private void InitWriteLastCommandRequest(DefinitionGroup group, string requestName, bool once, object data, int lastPosition)
        {
            Name = requestName;
            Group = group;
            Once = once;
            Data = data;

            if (this.MapCommad != null)
            {
                CommandExtension = new MapCommandExtension();
                // Same length rule as the read above, but kept in this request's own
                // CommandExtension, so the shared map command is not changed.
                CommandExtension.NumBytes = lastPosition + 4;
                CommandExtension.NumHigh = Convert.ToByte(CommandExtension.NumBytes / 2 / 256);
                CommandExtension.NumLow = Convert.ToByte(CommandExtension.NumBytes / 2 - ((CommandExtension.NumBytes / 2 / 256) * 256));
            }
        }

        /// <summary>
        /// The address comes from the setting item. Without a found command, the request has only
        /// Name, Group and Once.
        /// </summary>
        private void InitReadIdentifierRequest(DefinitionGroup group, string requestName, SettingItem settingItem, bool once)
        {
            Name = requestName;
            Group = group;
            Name = requestName;
            Once = once;

            if (MapCommad != null)
            {
                CommandExtension = new MapCommandExtension();
                CommandExtension.AddrHigh = Convert.ToByte(settingItem.ModbusAdress / 256);
                CommandExtension.AddrLow = Convert.ToByte(settingItem.ModbusAdress - ((settingItem.ModbusAdress / 256) * 256));
            }
        }

        #endregion Init from Request Common

        #endregion Private Methods

        /// <summary>
        /// Set only for maneuver requests; other requests keep it at zero.
        /// </summary>
        public int Key { get; set; }

        /// <summary>
        /// Holds the item's Id, or the row position for protocol table rows. Generic named requests
        /// leave it null.
        /// </summary>
        public int? Id { get; private set; }

        /// <summary>
        /// The map command found for commandName, or null when the lookup failed.
        /// </summary>
        public ModbusMapCommand MapCommad { get; private set; }

        /// <summary>
        /// Set together with Name by every path that builds a request. It keeps its default enum
        /// value when the lookup fails on paths that require a found command.
        /// </summary>
        public DefinitionGroup Group { get; private set; }

        public int SubGroup { get; private set; }

        /// <summary>
        /// Null for measure-group and counter-group reads, and whenever a found-only path misses
        /// its command.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Zero unless an Init method or the public position setters assign it.
        /// </summary>
        public int Position { get; private set; }

        /// <summary>
        /// Stored from the caller on every built request, except the Amount constructor without a
        /// once argument.
        /// </summary>
        public bool Once { get; private set; }

        /// <summary>
        /// The payload for write and confirm requests: raw caller data or, for counters, the built
        /// byte array.
        /// </summary>
        public object Data { get; set; }

        public int? Repeat { get; private set; }

        /// <summary>
        /// False also when a constructor skipped the lookup entirely because of its group.
        /// </summary>
        public bool MapCommandFound { get; private set; }

        /// <summary>
        /// The per-request address and length. It is null when no Init method ran.
        /// </summary>
        public MapCommandExtension CommandExtension { get; set; }

        /// <summary>
        /// Set first by every constructor. The counter Init methods read its Culture to translate
        /// names.
        /// </summary>
        public EquipmentData EquipmentData { get; private set; }

        /// <summary>
        /// Filled only by measure reads, and by counter reads whose counter has a unit.
        /// </summary>
        public string Unit { get; private set; }

        /// <summary>
        /// Filled only by measure and counter reads.
        /// </summary>
        public int? Decimals { get; private set; }

        #region PLE purposes

        /// <summary>
        /// Set only by the constructors that take an amount, and only after a successful lookup.
        /// </summary>
        public int? Amount { get; private set; }

        /// <summary>
        /// Indicates when a Data is individual For Driver must be sent in different packages
        /// </summary>
        public bool IsAlone { get; set; }

        /// <summary>
        /// Idenitifies if performing a confirm in configuration modification
        /// </summary>
        public bool IsConfirm { get; set; }

        /// <summary>
        /// Copied by the protocol table-row reads. It is zero on every other request.
        /// </summary>
        public int Rows { get; set; }

        #endregion PLE purposes
    }
}
