/*
 * Builds a write request for one configuration item, carrying the value to send and the item's
 * register address. The first constructor handles a fixed set of item types by passing their value
 * through unchanged. For other types it packs a list of values into a zero-filled buffer laid out
 * by the item's read command streams, encoding each stream by its operation. The second
 * constructor takes a raw byte array and slices out this command's bytes from a given start
 * offset. Both constructors split the item's address into high and low bytes in a new command
 * extension.
 */
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Hardware;
using Dalnonia.SICom.Infrastructure.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalnonia.SICom.App.Engine.Dto
{
    public class CommandRequestWriteConfigurationItem : CommandRequest
    {
        #region Public Constructors

        public CommandRequestWriteConfigurationItem(DefinitionGroup group, EquipmentData equipmentData, string requestName,
                                                    string commandName, int amount, string equipmentName, int mapModbusVersionId,
                                                    ConfigurationAtomItem configurationAtomItem, object configurationItemValue)
            : base(group, equipmentData, configurationAtomItem.CommandNameWrite, requestName, 1, equipmentName, mapModbusVersionId, true)
        {
            Id = configurationAtomItem.Id;
            Position = 1;
            // The item type is compared as text against the identifiers in General. A match keeps
            // the caller's value in Data as it is, with no byte encoding.
            if (configurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomOutputs ||
                configurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDemand ||
                configurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomMaskEvents ||
                configurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomChannels ||
                configurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomNameValue ||
                configurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomRelayModel ||
                configurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3Analog)
            {
                Data = configurationItemValue;
            }
            else
            {
                // For any other type, the value must be a List<object> with one entry per read
                // stream, in stream order.
                Data = CreateDataByteStream(equipmentData, configurationItemValue, configurationAtomItem);               
            }

            CommandExtension = new MapCommandExtension();
            // The address is split into two bytes. For Address 1000: 1000/256 gives 3 for
            // AddrHigh, and 1000 - 768 gives 232 for AddrLow. Convert.ToByte throws
            // OverflowException for addresses of 65536 or more, or below zero.
            CommandExtension.AddrHigh = Convert.ToByte(configurationAtomItem.Address/256);
            CommandExtension.AddrLow = Convert.ToByte(configurationAtomItem.Address - ((configurationAtomItem.Address/256)*256));
        }

        public CommandRequestWriteConfigurationItem(DefinitionGroup group, EquipmentData equipmentData, string requestName,
            string commandName, string equipmentName, int mapModbusVersionId, ConfigurationAtomItem configurationAtomItem, object configurationItemValue, int posicionInicio)
            : base(group, equipmentData, commandName, requestName, equipmentName, mapModbusVersionId, true)
        {
            // The value must be a byte[], or the cast throws InvalidCastException. It is copied
            // into a list so that GetRange can slice it.
            var valorByte = ((byte[])configurationItemValue).ToList();
            
            Id = configurationAtomItem.Id;
            Position = 1;

            // Only these types assign Data in this constructor. For any other type, this
            // constructor leaves Data unassigned.
            if (configurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3 ||
                            configurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3AnalogExtend ||
                            configurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom103 ||
                            configurationAtomItem.Type.ToString() == General.ConfigurationAtom104BinaryID ||
                            configurationAtomItem.Type.ToString() == General.ConfigurationAtom104MesaurementID ||
                            configurationAtomItem.Type.ToString() == General.ConfigurationAtom104CounterID ||
                            configurationAtomItem.Type.ToString() == General.ConfigurationAtom104ManeuverID ||
                            configurationAtomItem.Type.ToString() == General.IdentifierConfigurationMeasures)
            {
                // Takes NumBytes bytes starting at posicionInicio. With posicionInicio 4 and
                // NumBytes 2, bytes 4 and 5 are sent. GetRange throws if the range runs past the
                // end of the array.
                Data = valorByte.GetRange(posicionInicio, MapCommad.NumBytes.Value).ToArray();
            }

            CommandExtension = new MapCommandExtension();
            CommandExtension.AddrHigh = Convert.ToByte(configurationAtomItem.Address / 256);
            CommandExtension.AddrLow = Convert.ToByte(configurationAtomItem.Address - ((configurationAtomItem.Address / 256) * 256));
        }

        #endregion Public Constructors

        #region Public Properties

        public int Id { get; private set; }

        public int Position { get; private set; }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Lays out the buffer by the read command's streams, so the written bytes match the
        /// positions the item is read from.
        /// </summary>
        private byte[] CreateDataByteStream(EquipmentData equipmentData, object value, ConfigurationAtomItem configurationAtomItem)
        {
            try
            {
                {
                    int tamanyo = 0;
                    // Streams are sorted by FirstBytePosition. The loop index i therefore picks
                    // both the stream and the matching entry in the value list, so both must
                    // follow this order.
                    List<ModbusMapCommandReadStream> modbusMapCommandReadStreams =
                        equipmentData.GetModbusMapCommand(configurationAtomItem.CommandNameRead).ModbusMapCommandReadStreams.OrderBy(x => x.FirstBytePosition)
                        .ToList(); for (int i = 0; i < modbusMapCommandReadStreams.Count; i++)
                    {
                        // Each stream's length is inclusive of both ends. Streams spanning bytes
                        // 0..9 and 10..13 give 10 + 4 = 14 bytes.
                        tamanyo = tamanyo + (modbusMapCommandReadStreams[i].LastBytePosition.Value - modbusMapCommandReadStreams[i].FirstBytePosition) + 1;
                    }

                    // The new array is zero-filled, so any stream whose value fails to parse stays
                    // at 0.
                    byte[] buffer = new byte[tamanyo];

                    for (int i = 0; i < modbusMapCommandReadStreams.Count(); i++)
                    {
                        switch (modbusMapCommandReadStreams[i].ModbusMapOperation.Operation)
                        {
                            case (int)ModbusMapOperation.Operations.ASCIIZ:
                                // The text field size comes from the sub-item whose StreamPosition
                                // equals i. If there is no such sub-item, FirstOrDefault returns
                                // null and reading Length throws.
                                var textBytes = new byte[
                                    configurationAtomItem.ConfigurationAtomSubItems
                                        .Where(x => x.StreamPosition == i)
                                        .FirstOrDefault().Length];
                                int index = 0;
                                // Each char goes through Convert.ToByte, which throws for
                                // characters above 255.
                                foreach (var letter in ((List<object>)value)[i].ToString().ToCharArray())
                                {
                                    textBytes[index] = Convert.ToByte(letter);
                                    index++;
                                }

                                // A zero terminator follows the text. The text must therefore be
                                // shorter than the sub-item length, or this write goes out of
                                // range. For a length of 8, up to 7 characters fit.
                                textBytes[index] = 0;

                                // The whole field is copied, including the zero padding after the
                                // terminator, starting at the stream's first byte.
                                textBytes.CopyTo(buffer, modbusMapCommandReadStreams[i].FirstBytePosition);

                                break;
                            case (int)ModbusMapOperation.Operations.Q:
                                byte valorQ;
                                // A Q stream takes one byte. Values outside 0..255, or values that
                                // are not numbers, leave that byte at 0.
                                if (byte.TryParse(((List<object>)value)[i].ToString(), out valorQ))
                                    buffer[modbusMapCommandReadStreams[i].FirstBytePosition] = valorQ;
                                break;

                            case (int)ModbusMapOperation.Operations.U32:
                                {
                                    uint valorU32;
                                    if (uint.TryParse(((List<object>)value)[i].ToString(), out valorU32))
                                    {
                                        // High byte first, as Modbus registers hold it and the
                                        // Infrastructure.Hardware project reads it: 0x01020304 becomes
                                        // the bytes 01 02 03 04.
                                        BitConverter.GetBytes(valorU32).Reverse().ToArray().CopyTo(buffer, modbusMapCommandReadStreams[i].FirstBytePosition);
                                    }
                                }
                                break;
                            case (int)ModbusMapOperation.Operations.S16:
                                {
                                    short valorS16;
                                    // The S16 value is parsed as signed; if parsing fails, both
                                    // bytes are left at 0.
                                    if (short.TryParse(((List<object>)value)[i].ToString(), out valorS16))
                                    {
                                        // GetBytes gives the machine's byte order; Reverse puts
                                        // the high byte first. For -2 (0xFFFE) this writes FF then
                                        // FE.
                                        BitConverter.GetBytes(valorS16).Reverse().ToArray().CopyTo(buffer, modbusMapCommandReadStreams[i].FirstBytePosition);
                                    }
                                }
                                break;
                            case (int)ModbusMapOperation.Operations.S32:
                                {
                                    int valorS32;
                                    // The S32 value is parsed as int; if parsing fails, the four
                                    // bytes are left at 0.
                                    if (int.TryParse(((List<object>)value)[i].ToString(), out valorS32))
                                    {
                                        // For 258 (0x00000102) this writes 00 00 01 02 from the
                                        // stream's first byte onward.
                                        BitConverter.GetBytes(valorS32).Reverse().ToArray().CopyTo(buffer, modbusMapCommandReadStreams[i].FirstBytePosition);
                                    }
                                }
                                break;
                            case (int)ModbusMapOperation.Operations.U8:
                                break;
                        }
                    }

                    // The buffer holds every stream's bytes at their own offsets and becomes Data
                    // in the first constructor.
                    return buffer;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion Private Methods
    }
}
