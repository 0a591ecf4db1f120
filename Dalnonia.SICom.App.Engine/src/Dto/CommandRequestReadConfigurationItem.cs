/*
 * Builds requests that read one configuration item from a piece of equipment. Each constructor
 * hands the group, equipment, request name and Modbus map version to a CommandRequest base
 * constructor, then copies the item's Id and Position. It then sorts the item's read command name
 * into a ConfigurationAtomItems category and splits the item's register address into the two bytes
 * of a new MapCommandExtension. The three constructors differ only in which base overload they
 * call and what they pass to it; the classification and address steps run the same way in each.
 * The added properties have private setters, and only these constructors assign them.
 */
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Hardware;
using Dalnonia.SICom.Infrastructure.Resources;
using System;

namespace Dalnonia.SICom.App.Engine.Dto
{
    /// <summary>
    /// Adds Id, Position, Table and TypeConfigurationItem to what CommandRequest carries, and each
    /// constructor assigns CommandExtension after the base constructor has run.
    /// </summary>
    public class CommandRequestReadConfigurationItem : CommandRequest
    {
        #region Public Constructors

        /// <summary>
        /// Builds a read request for one configuration item; the command sent is always the item's
        /// CommandNameRead, so the commandName argument is not passed on.
        /// </summary>
        public CommandRequestReadConfigurationItem(DefinitionGroup group, EquipmentData equipmentData, string requestName,
            string commandName, int amount, int mapModbusVersionId, bool once,
            ConfigurationAtomItem configurationAtomItem) : base(@group, equipmentData, configurationAtomItem.CommandNameRead, requestName, amount, equipmentData.EquipmentName,
            mapModbusVersionId, once)
        {
            // configurationAtomItem and equipmentData are already dereferenced in the
            // base-constructor arguments, so a null for either throws NullReferenceException
            // before this body runs. Id and Position come from the item, not from the requestName
            // or commandName arguments.
            Id = configurationAtomItem.Id;
            Position = configurationAtomItem.Position;
            // The checks are independent ifs, not else-ifs, so if two command constants ever held
            // the same text, the last matching line would decide the category. With no match,
            // TypeConfigurationItem keeps its default enum value.
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadMaskEvents) TypeConfigurationItem = ConfigurationAtomItems.MaskEvents;
            // Each test uses string ==, which compares ordinally and case-sensitively, so a
            // command name that differs from a constant only in letter case matches no category.
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadOutput) TypeConfigurationItem = ConfigurationAtomItems.Output;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadGeneral) TypeConfigurationItem = ConfigurationAtomItems.General;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadCommunication)
                TypeConfigurationItem = ConfigurationAtomItems.Communication;
            // The Wi-Fi and HMI communication reads get categories of their own, separate from the
            // general Communication one above.
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadCommunicationWifi)
                TypeConfigurationItem = ConfigurationAtomItems.CommunicationWifi;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadCommunicationHMI)
                TypeConfigurationItem = ConfigurationAtomItems.CommunicationHMI;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadOscillo) TypeConfigurationItem = ConfigurationAtomItems.Oscillo;
            // The channel-configuration read is classed as ChannelsOscillo, a category separate
            // from the Oscillo one above.
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadConfiguracionChannel)
                TypeConfigurationItem = ConfigurationAtomItems.ChannelsOscillo;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDemand) TypeConfigurationItem = ConfigurationAtomItems.Demand;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadSNTP) TypeConfigurationItem = ConfigurationAtomItems.SNTP;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadINPUT) TypeConfigurationItem = ConfigurationAtomItems.Input;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadRelayModel)
                TypeConfigurationItem = ConfigurationAtomItems.RelayModel;
            // The DNP3 init command is matched against CommandNameRead like the read commands, so
            // it yields DNP3Init only when it is the item's read command.
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationDNP3Init)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3Init;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDNP3)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3;
            // The TCP variant of the DNP3 read maps to the same category as the serial one, so
            // both are handled alike downstream. The same holds for the Analog and AnalogExtend
            // TCP reads below.
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDNP3TCP)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDNP3Analog)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3Analog;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDNP3AnalogTCP)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3Analog;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDNP3AnalogExtend)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3AnalogExtend;
            if (configurationAtomItem.CommandNameRead == General.CommandConfigurationReadDNP3AnalogExtendTCP)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3AnalogExtend;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationRead103)
                TypeConfigurationItem = ConfigurationAtomItems.Configuration103;
            
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationMeasures)
                TypeConfigurationItem = ConfigurationAtomItems.ConfigurationMeasures;

            // 104
            if (configurationAtomItem.CommandNameRead == General.CommandConfigurationRead104Binary)
                TypeConfigurationItem = ConfigurationAtomItems.Configuration104Binary;
            // This and the neighbouring 104 checks give each of the four 104 commands its own
            // category, with no TCP variants as there are for DNP3.
            if (configurationAtomItem.CommandNameRead == General.CommandConfigurationRead104Measurement)
                TypeConfigurationItem = ConfigurationAtomItems.Configuration104Measurements;
            if (configurationAtomItem.CommandNameRead == General.CommandConfigurationRead104Counter)
                TypeConfigurationItem = ConfigurationAtomItems.Configuration104Counters;
            if (configurationAtomItem.CommandNameRead == General.CommandConfigurationRead104Maneuver)
                TypeConfigurationItem = ConfigurationAtomItems.Configuration104Maneuvers;

            // Splits the item's register address into a high and a low byte. For example, address
            // 1000 gives AddrHigh 3 (1000/256) and AddrLow 232 (1000 - 768). Convert.ToByte throws
            // OverflowException for addresses of 65536 or more, and for negative ones.
            CommandExtension = new MapCommandExtension();
            // Integer division truncates, so the high byte is the count of whole 256-blocks in
            // Address: 255 gives 0, 256 gives 1, 65535 gives 255.
            CommandExtension.AddrHigh = Convert.ToByte(configurationAtomItem.Address/256);
            // For a non-negative address this equals Address modulo 256, what is left once the
            // high byte's share is removed: 256 gives 0, 65535 gives 255.
            CommandExtension.AddrLow = Convert.ToByte(configurationAtomItem.Address - ((configurationAtomItem.Address/256)*256));
        }

        /// <summary>
        /// Same mapping as the constructor above, but without an amount; it also recognises the
        /// measures command.
        /// </summary>
        public CommandRequestReadConfigurationItem(DefinitionGroup group, EquipmentData equipmentData, string requestName,
            string commandName, int mapModbusVersionId, bool once,
            ConfigurationAtomItem configurationAtomItem)
            : base(@group, equipmentData, configurationAtomItem.CommandNameRead, requestName, equipmentData.EquipmentName,
            mapModbusVersionId, once)
        {
            // Unlike the first constructor, no amount is passed to the base constructor; the rest
            // of this body repeats the first constructor's steps.
            Id = configurationAtomItem.Id;
            Position = configurationAtomItem.Position;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadMaskEvents) TypeConfigurationItem = ConfigurationAtomItems.MaskEvents;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadOutput) TypeConfigurationItem = ConfigurationAtomItems.Output;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadGeneral) TypeConfigurationItem = ConfigurationAtomItems.General;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadCommunication)
                TypeConfigurationItem = ConfigurationAtomItems.Communication;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadCommunicationWifi)
                TypeConfigurationItem = ConfigurationAtomItems.CommunicationWifi;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadCommunicationHMI)
                TypeConfigurationItem = ConfigurationAtomItems.CommunicationHMI;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadOscillo) TypeConfigurationItem = ConfigurationAtomItems.Oscillo;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadConfiguracionChannel)
                TypeConfigurationItem = ConfigurationAtomItems.ChannelsOscillo;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDemand) TypeConfigurationItem = ConfigurationAtomItems.Demand;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadSNTP) TypeConfigurationItem = ConfigurationAtomItems.SNTP;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadINPUT) TypeConfigurationItem = ConfigurationAtomItems.Input;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadRelayModel)
                TypeConfigurationItem = ConfigurationAtomItems.RelayModel;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationDNP3Init)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3Init;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDNP3)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDNP3TCP)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDNP3Analog)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3Analog;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDNP3AnalogTCP)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3Analog;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDNP3AnalogExtend)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3AnalogExtend;
            if (configurationAtomItem.CommandNameRead == General.CommandConfigurationReadDNP3AnalogExtendTCP)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3AnalogExtend;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationRead103)
                TypeConfigurationItem = ConfigurationAtomItems.Configuration103;
            // This constructor maps the measures command to a category, as the first
            // constructor does.
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationMeasures)
                TypeConfigurationItem = ConfigurationAtomItems.ConfigurationMeasures;

            // 104
            if (configurationAtomItem.CommandNameRead == General.CommandConfigurationRead104Binary)
                TypeConfigurationItem = ConfigurationAtomItems.Configuration104Binary;
            // The 104 checks come in a different order than in the first constructor; the outcome
            // is the same unless two of those constants share a value, since the last matching
            // check wins.
            if (configurationAtomItem.CommandNameRead == General.CommandConfigurationRead104Counter)
                TypeConfigurationItem = ConfigurationAtomItems.Configuration104Counters;
            if (configurationAtomItem.CommandNameRead == General.CommandConfigurationRead104Maneuver)
                TypeConfigurationItem = ConfigurationAtomItems.Configuration104Maneuvers;
            if (configurationAtomItem.CommandNameRead == General.CommandConfigurationRead104Measurement)
                TypeConfigurationItem = ConfigurationAtomItems.Configuration104Measurements;

            // The address is split exactly as in the first constructor, with the same
            // OverflowException for addresses outside 0 to 65535.
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(configurationAtomItem.Address/256);
            CommandExtension.AddrLow = Convert.ToByte(configurationAtomItem.Address - ((configurationAtomItem.Address/256)*256));
        }

        /// <summary>
        /// This overload passes the caller's commandName and the item's Position to a different
        /// base constructor, rather than the item's CommandNameRead. The category mapping below
        /// still keys on CommandNameRead, and the position argument is not read.
        /// </summary>
        public CommandRequestReadConfigurationItem(DefinitionGroup group, EquipmentData equipmentData, string requestName,
            string commandName, int mapModbusVersionId, bool once,
            ConfigurationAtomItem configurationAtomItem, int position)
            : base(equipmentData.EquipmentName, @group, requestName, commandName, mapModbusVersionId, once,
                configurationAtomItem.Position, equipmentData)
        {
            // configurationAtomItem is dereferenced in the base-constructor arguments here too, so
            // a null item throws before this body runs.
            Id = configurationAtomItem.Id;
            Position = configurationAtomItem.Position;
            // The base received commandName as the command to send, so TypeConfigurationItem names
            // the category of the item's read command even when commandName is a different
            // command.
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadMaskEvents) TypeConfigurationItem = ConfigurationAtomItems.MaskEvents;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadOutput) TypeConfigurationItem = ConfigurationAtomItems.Output;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadGeneral) TypeConfigurationItem = ConfigurationAtomItems.General;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadCommunication)
                TypeConfigurationItem = ConfigurationAtomItems.Communication;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadCommunicationWifi)
                TypeConfigurationItem = ConfigurationAtomItems.CommunicationWifi;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadCommunicationHMI)
                TypeConfigurationItem = ConfigurationAtomItems.CommunicationHMI;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadOscillo) TypeConfigurationItem = ConfigurationAtomItems.Oscillo;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadConfiguracionChannel)
                TypeConfigurationItem = ConfigurationAtomItems.ChannelsOscillo;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDemand) TypeConfigurationItem = ConfigurationAtomItems.Demand;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadSNTP) TypeConfigurationItem = ConfigurationAtomItems.SNTP;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadINPUT) TypeConfigurationItem = ConfigurationAtomItems.Input;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadRelayModel)
                TypeConfigurationItem = ConfigurationAtomItems.RelayModel;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationDNP3Init)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3Init;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDNP3)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDNP3TCP)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDNP3Analog)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3Analog;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDNP3AnalogTCP)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3Analog;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationReadDNP3AnalogExtend)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3AnalogExtend;
            if (configurationAtomItem.CommandNameRead == General.CommandConfigurationReadDNP3AnalogExtendTCP)
                TypeConfigurationItem = ConfigurationAtomItems.DNP3AnalogExtend;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationRead103)
                TypeConfigurationItem = ConfigurationAtomItems.Configuration103;
            if (configurationAtomItem.CommandNameRead ==
                General.CommandConfigurationMeasures)
                TypeConfigurationItem = ConfigurationAtomItems.ConfigurationMeasures;

            // 104
            if (configurationAtomItem.CommandNameRead == General.CommandConfigurationRead104Binary)
                TypeConfigurationItem = ConfigurationAtomItems.Configuration104Binary;
            if (configurationAtomItem.CommandNameRead == General.CommandConfigurationRead104Counter)
                TypeConfigurationItem = ConfigurationAtomItems.Configuration104Counters;
            if (configurationAtomItem.CommandNameRead == General.CommandConfigurationRead104Maneuver)
                TypeConfigurationItem = ConfigurationAtomItems.Configuration104Maneuvers;
            if (configurationAtomItem.CommandNameRead == General.CommandConfigurationRead104Measurement)
                TypeConfigurationItem = ConfigurationAtomItems.Configuration104Measurements;

            // Same split as above: address 4660 gives AddrHigh 18 (4660/256) and AddrLow 52 (4660
            // - 4608).
            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(configurationAtomItem.Address / 256);
            CommandExtension.AddrLow = Convert.ToByte(configurationAtomItem.Address - ((configurationAtomItem.Address / 256) * 256));
        }
        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Set from configurationAtomItem.Id in each constructor, and nothing else in this class
        /// changes it.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Always the item's Position; in the third constructor the same value is also handed to
        /// the base constructor.
        /// </summary>
        public int Position { get; private set; }

        /// <summary>
        /// Table is never assigned in this class, so it stays 0.
        /// </summary>
        public int Table { get; private set; }
        
        #endregion Public Properties

        /// <summary>
        /// The category derived from the item's read command, so callers can route the response.
        /// </summary>
        public ConfigurationAtomItems TypeConfigurationItem { get; private set; }
    }
}
