using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.Domain.MainModule.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Infrastructure.Hardware.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;

namespace Dalnonia.SICom.Infrastructure.Hardware
{
    /// <summary>
    /// Classe que implementa os metodos de criação da mensagem modbus e a leitura da resposta.
    /// </summary>
    internal class ModbusProtocol
    {
       
        #region | Fields |

        /// <summary>
        /// The last frame built by any Create* method. CheckMessageRTU reads its function byte at
        /// index 1, CheckMessageTCP reads it at index 7, and MessageSend formats it for error
        /// texts. It stays null until the first successful build.
        /// </summary>
        private byte[] _Message;
        /// <summary>
        /// Command behind the last frame when that frame came from GenerateMessage with a map
        /// command; GenerateMessageWithoutMap clears it. Reply decoding picks the CreateResponse
        /// overload according to whichever of this field and _SiComModbusMapCommand is non-null.
        /// </summary>
        private ModbusMapCommand _MapModbusCommand;
        /// <summary>
        /// Command behind the last frame when it was looked up by name; the map-command
        /// GenerateMessage clears it first. It is assigned only after a lookup succeeds.
        /// </summary>
        private SiComModbusMapCommand _SiComModbusMapCommand;
        /// <summary>
        /// Optional per-call overrides for the map-command path. Each nullable field that has a
        /// value replaces the matching header byte or byte count, or, for the first read stream
        /// only, the byte positions used when decoding. It is set to null for the by-name path,
        /// whose builders and decoder never read it.
        /// </summary>
        private MapCommandExtension _Extension;
        /// <summary>
        /// The list the checks hand back, which is the same object the caller receives.
        /// CheckMessageRTU's mismatch branch appends to the list returned by the previous check on
        /// this instance instead of starting a new one.
        /// </summary>
        private List<object> _Response;
        /// <summary>
        /// Culture name applied to the current thread by SetLanguage. CultureInfo throws for an
        /// unknown name, but that only shows when a method calls SetLanguage, not in the
        /// constructor.
        /// </summary>
        private string _Culture;
        #endregion

        #region | Constructors |
        /// <summary>
        /// Inicializa uma nova instância da classe Modbus Protocol.
        /// </summary>
        /// <param name="culture"></param>
        internal ModbusProtocol(string culture)
        {
            _Culture = culture;
        }
        #endregion | Constructors |

        #region | Propriedades |
        /// <summary>
        /// Renders the last built frame as decimal byte values joined by " - "; for example, the
        /// bytes 1, 3, 0 give "1 - 3 - 0". CheckMessageTCP appends this text to NACK and exception
        /// entries.
        /// </summary>
        private string MessageSend
        {
            get
            {
                var result = string.Empty;
                for (var i = 0; i < _Message.Length; i++)
                {
                    if (i == 0)
                    {
                        result = _Message[i].ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        result = string.Concat(result, " - ", _Message[i].ToString(CultureInfo.InvariantCulture));
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Transaction identifier copied high byte first into bytes 0 and 1 of every TCP frame. It
        /// is only read inside this class, so any per-request change has to be made from outside
        /// before the build.
        /// </summary>
        internal ushort Transaction { get; set; }

        /// <summary>
        /// Selects the TCP builders (MBAP header, no CRC) instead of the RTU builders. It does not
        /// affect the checks, so the caller must also pick CheckMessageRTU or CheckMessageTCP to
        /// match.
        /// </summary>
        public bool IsTcp { get; set; }
        #endregion | Propriedades |


        #region | Methods |
        /// <summary>
        /// Cria a mensagem no protocolo Modbus para leitura ou escrita.
        /// </summary>
        /// <param name="command">Comando Modbus.</param>
        /// <param name="extension">Extensão de .</param>
        /// <param name="address">Equipment address.</param>
        /// <param name="data">Dado que será escrito em caso de operação de escrita.</param>
        /// <param name="observation">Output Observation from bd's register modbus command.</param>
        internal byte[] GenerateMessage(ModbusMapCommand command, MapCommandExtension extension, int address, object data, out string observation)
        {
            try
            {
                // Records the command and extension before dispatch, because the private builders
                // read _Extension and the later reply check reads _MapModbusCommand. Clearing
                // _SiComModbusMapCommand keeps an earlier by-name command from also being decoded
                // against the next reply. The description is returned as observation even when no
                // frame is built.
                _SiComModbusMapCommand = null;
                _MapModbusCommand = command;
                _Extension = extension;
                observation = command.Description;
                // Only function codes 3 and 16 produce a frame, each built in RTU or TCP form
                // according to IsTcp.
                switch (command.ModbusMapFunction.Function)
                {
                    case 03:
                        if (!IsTcp)
                        {
                            CreateReadMessageRTU(command, address);
                        }
                        else
                        {
                            CreateReadMessageTCP(command, address);
                        }
                        break;
                    case 16:
                        if (!IsTcp)
                        {
                            CreateWriteMessageRTU(command, address, data);
                        }
                        else
                        {
                            CreateWriteMessageTCP(command, address, data);
                        }
                        break;
                    // Any other function code builds nothing, and the method returns whatever
                    // _Message already held, which is null before the first build.
                    default:
                        break;
                }
                return _Message;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Cria a mensagem no protocolo Modbus para leitura ou escrita.
        /// </summary>
        /// <param name="command">Comando Modbus.</param>
        /// <param name="extension">Extensão de .</param>
        /// <param name="address">Equipment address.</param>
        /// <param name="data">Dado que será escrito em caso de operação de escrita.</param>
        internal byte[] GenerateMessage(ModbusMapCommand command, MapCommandExtension extension, int address, object data)
        {
            // Same as the overload above with the observation discarded; the returned array is
            // also the one kept in _Message.
            var observation = "";
            _Message = GenerateMessage(command, extension, address, data,out observation);
            return _Message;
        }

        /// <summary>
        /// Cria a mensagem no protocolo Modbus para leitura ou escrita.
        /// </summary>
        /// <param name="address"> Equipment Address.</param>
        /// <param name="messageName">Command Modbus Name.</param>
        /// <param name="data">Dado que será escrito em caso de operação de escrita.</param>
        /// <param name="observation">Output Observation from bd's register modbus command.</param>
        /// <param name="equipmentName"> Equipment Name.</param>
        internal byte[] GenerateMessageWithoutMap(int address, string messageName, object data, out string observation, string equipmentName)
        {
            try
            {
                // Switched first so that the CommandNotFoundException text taken from Resources is
                // in the configured language.
                SetLanguage();
                _MapModbusCommand = null;
                _Extension = null;

                ISiComMapCommandService mapCommandService;
                // With an equipment name, the service is resolved under that name; with null, the
                // default registration is used.
                if (equipmentName == null)
                {
                     mapCommandService = IoCFactory.Resolve<ISiComMapCommandService>();
                }
                else
                {
                     mapCommandService = IoCFactory.Resolve<ISiComMapCommandService>(equipmentName);
                }

                // A name missing from the table raises CommandNotFoundException after only
                // _MapModbusCommand and _Extension have been cleared, so _Message and
                // _SiComModbusMapCommand still describe the previous request.
                var mapModbusCommand = mapCommandService.FindMapCommandByName(messageName);
                if (mapModbusCommand == null)
                    throw new CommandNotFoundException(Resources.ErrorCommandNotFound);

                _SiComModbusMapCommand = mapModbusCommand;
                observation = mapModbusCommand.Description;
                // Dispatch mirrors the map-command overload: function 3 builds a read, 16 builds a
                // write, and anything else leaves _Message unchanged.
                switch (mapModbusCommand.SiComModbusMapFunction.Function)
                {
                    case 3:
                        if (!IsTcp)
                        {
                            CreateReadMessageRTU(mapModbusCommand, address);
                        }
                        else
                        {
                            CreateReadMessageTCP(mapModbusCommand, address);
                        }
                        break;
                    case 16:
                        if (!IsTcp)
                        {
                            CreateWriteMessageRTU(mapModbusCommand, address, data);
                        }
                        else
                        {
                            CreateWriteMessageTCP(mapModbusCommand, address, data);
                        }
                        break;
                    default:
                        break;
                }
                return _Message;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Cria a mensagem no protocolo Modbus para leitura ou escrita.
        /// </summary>
        /// <param name="address"> Equipment Address.</param>
        /// <param name="messageName">Command Modbus Name.</param>
        /// <param name="data">Dado que será escrito em caso de operação de escrita.</param>
        /// <param name="equipmentName"> Equipment Name.</param>
        internal byte[] GenerateMessage(int address, string messageName, object data, string equipmentName)
        {
            // Same as GenerateMessageWithoutMap with the observation discarded.
            var observation = "";
            _Message = GenerateMessageWithoutMap(address, messageName, data, out observation, equipmentName);
            return _Message;
        }

        /// <summary>
        /// Verifica se é final da mensagem Modbus.
        /// </summary>
        /// <param name="attemps">Quantidade de consultas ao método de leitura da porta serial.</param>
        /// <param name="bytesReceived">Mensagem recebida.</param>
        /// <param name="outputError">Retorna true se houve erro no tamanho da mensagem.</param>
        internal static bool CheckMessageEnd(int attemps, List<byte> bytesReceived, out bool outputError)
        {
            // Decides from the bytes read so far whether a reply is complete; a false result with
            // outputError false means keep reading. The expected lengths include the two trailing
            // CRC bytes of an RTU reply, and the attemps argument does not take part in the
            // decision.
            var result = false;
            outputError = false;
           
            // Fewer than three bytes is flagged as an error but not as complete. This way the
            // function byte and the byte count are only read once they exist.
            if (bytesReceived.Count < 3)
            {
                outputError = true;
                return result;
            }
            switch (bytesReceived.ElementAt(1))
            {
                case 3:
                    // A read reply is address, function, byte count, the data bytes and two CRC
                    // bytes, hence count + 5; with a byte count of 4 the reply is complete at 9
                    // bytes. Receiving more than that still ends the read, but sets outputError.
                    var qtdeBytes = (bytesReceived.ElementAt(2) + 5);
                    if (bytesReceived.Count == qtdeBytes)
                    {
                        result = true;
                    }
                    else if(bytesReceived.Count > qtdeBytes)
                    {
                        outputError = true;
                        result = true;
                    }
                    break;
                case 16:
                    // A write reply echoes address, function, start address and quantity before
                    // the CRC, which is 8 bytes; a length of 9 is also accepted as complete.
                    if (bytesReceived.Count == 9 || bytesReceived.Count == 8)
                        result = true;
                    break;
                // 0x90 and 0x83 are the write and read function codes with the high bit set, i.e.
                // Modbus exception replies: address, function, exception code and CRC, 5 bytes in
                // all. Any other length returns false without an error, so reading continues.
                case 0x90:
                    if (bytesReceived.Count == 5)
                        result = true;
                    break;
                case 0x83:
                    if (bytesReceived.Count == 5)
                        result = true;
                    break;
                // An unrecognised function byte is complete at exactly 5 bytes. At any other
                // length it ends the read at once with outputError set, even after only 3 or 4
                // bytes.
                default:
                    if (bytesReceived.Count == 5)
                        result = true;
                    else
                    {
                        outputError = true;
                        result = true;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Chekca a mensagem RTU se esta gravada ou se é valor lido.
        /// </summary>
        /// <param name="bytesReceived">Mensagem recebida.</param>
        /// <param name="error">Indica se houve algum erro.</param>
        /// <returns>Retorna o resultado ou o erro em forma de string</returns>
        internal List<Object> CheckMessageRTU(List<byte> bytesReceived, out bool error)
        {
            // Switched first so the NACK text added below comes from Resources in the configured
            // language.
            SetLanguage();

            // Compares the reply's function byte with the last request's. A matching byte goes on
            // to the CRC test, while an exception reply such as 0x83 differs from 0x03 and lands
            // in the else branch.
            if (_Message[1] == bytesReceived.ElementAt(1))
            {
                // Check mode recomputes the CRC over all but the last two received bytes and
                // compares it with them, low byte first. A mismatch returns null with error set
                // rather than a list.
                if (GetCRC(bytesReceived.ToArray(), true))
                {
                    // A fresh list on success, so values from an earlier reply are not mixed in.
                    _Response = new List<object>();

                    // Only read replies carry data; a matching write echo returns an empty list
                    // with error false.
                    if (bytesReceived.ElementAt(1) == 3)
                    {
                        // After a successful build only one of the two commands is set, so only
                        // one CreateResponse overload runs. A stream position beyond the received
                        // bytes throws out of this method, since nothing here catches it.
                        if (_MapModbusCommand != null)
                        {
                            CreateResponse(bytesReceived.ToArray(), _MapModbusCommand);
                        }
                        if (_SiComModbusMapCommand != null)
                        {
                            CreateResponse(bytesReceived.ToArray(), _SiComModbusMapCommand);
                        }
                    }
                    error = false;
                    return _Response;
                }
                else
                {
                    error = true;
                    return null;
                }
            }
            else
            {
                // On a mismatch the existing list is kept rather than replaced, so entries from
                // the previous check on this instance are still in it and the NACK text is
                // appended after them.
                if (_Response == null)
                {
                    _Response = new List<object>();
                }

                // Only a read exception adds a message here. A write exception (0x90), or any
                // other mismatch, returns the list with error set and no new entry.
                if (bytesReceived.ElementAt(1) == 0x83)
                {
                    _Response.Add(Resources.ErrorNackRead);
                }

                error = true;
                return _Response;
            }
        }

        /// <summary>
        /// Chekca a mensagem TCP se esta gravada ou se é valor lido.
        /// </summary>
        /// <param name="bytesReceived">Mensagem recebida.</param>
        /// <param name="error">Indica se houve algum erro.</param>
        /// <returns>Retorna o resultado ou o erro em forma de string</returns>
        public List<Object> CheckMessageTCP(List<byte> bytesReceived, out bool error)
        {
           
            // Each call starts from an empty list. It is created outside the try so the catch
            // block can always append to it.
            _Response = new List<object>();

            try
            {
                // Called inside the try, so an unknown culture name becomes an error entry instead
                // of an exception.
                SetLanguage();

                // In a TCP request the function code sits at index 7, after the 7-byte MBAP
                // header. The reply, however, is read with the function at index 1 and data from
                // index 3, the same layout CreateResponse uses for RTU, so the received list is
                // expected to start at the unit identifier. No CRC is checked because TCP frames
                // carry none.
                if (_Message[7] == bytesReceived.ElementAt(1))
                {

                    if (bytesReceived.ElementAt(1) == 3)

                    {
                        if (_MapModbusCommand != null)
                        {
                            CreateResponse(bytesReceived.ToArray(), _MapModbusCommand);
                        }
                        if (_SiComModbusMapCommand != null)
                        {
                            CreateResponse(bytesReceived.ToArray(), _SiComModbusMapCommand);
                        }
                    }
                    // As in RTU, a matching write reply gives an empty list with error false.
                    error = false;
                    return _Response;
                }
                else
                {
                    if (_Response == null)
                    {
                        _Response = new List<object>();
                    }

                    // Read and write exception replies each add the localized NACK text followed
                    // by the sent frame as text. Other mismatches add nothing but still report an
                    // error.
                    if (bytesReceived.ElementAt(1) == 0x83)
                    {
                        _Response.Add(Resources.ErrorNackRead);
                        _Response.Add(MessageSend);
                    }
                    if (bytesReceived.ElementAt(1) == 0x90)
                    {
                        _Response.Add(Resources.ErrorNackWrite);
                        _Response.Add(MessageSend);
                    }

                    error = true;
                    return _Response;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the steps above, such as indexing past the end of a short reply
                // or a decoder getting too few bytes, is returned as an error. Its message and the
                // sent frame are appended to whatever the list already held.
                error = true;
                _Response.Add(ex.Message);
                _Response.Add(MessageSend);
                return _Response;
            }
        }

        #endregion | Methods |

        #region | Private Methods |

        /// <summary>
        /// Cria a mensagem RTU para leitura.
        /// </summary>
        /// <param name="modbusItem">Parametros do comando modbus.</param>
        /// <param name="address">Equipamento address.</param>
        private void CreateReadMessageRTU(ModbusMapCommand modbusItem, int address)
        {
            // An RTU read request is 8 bytes: unit address, function 3, start register high and
            // low, register count high and low, then the CRC low and high bytes that GetCRC fills
            // in. The cast keeps only the low byte of the address.
            int messageLength = 0x08;

            _Message = new byte[messageLength];
            _Message[0] = (byte)address;
            _Message[1] = 0x03;

            // Without an extension, every command byte must have a value, since .Value on an empty
            // nullable throws InvalidOperationException.
            if (_Extension == null)
            {
                _Message[2] = modbusItem.AddrHigh.Value;
                _Message[3] = modbusItem.AddrLow.Value;
                _Message[4] = modbusItem.NumHigh.Value;
                _Message[5] = modbusItem.NumLow.Value;
            }
            else
            {
                // Each byte is chosen on its own: the extension value when present, otherwise the
                // command's. An extension may therefore override just the start address and keep
                // the command's quantity. The cast also throws when both sources are empty.
                if (!_Extension.AddrHigh.HasValue)
                    _Message[2] = (byte)modbusItem.AddrHigh;
                else
                    _Message[2] = (byte)_Extension.AddrHigh;

                if (!_Extension.AddrLow.HasValue)
                    _Message[3] = (byte)modbusItem.AddrLow;
                else
                    _Message[3] = (byte)_Extension.AddrLow;

                if (!_Extension.NumHigh.HasValue)
                    _Message[4] = (byte)modbusItem.NumHigh;
                else
                    _Message[4] = (byte)_Extension.NumHigh;

                if (!_Extension.NumLow.HasValue)
                    _Message[5] = (byte)modbusItem.NumLow;
                else
                    _Message[5] = (byte)_Extension.NumLow;
            }

            // Runs last because the CRC covers bytes 0 to 5 and is written into bytes 6 and 7.
            GetCRC(_Message);
        }

        /// <summary>
        ///  Cria a mensagem RTU para leitura.
        /// </summary>
        /// <param name="modbusItem">Parametros do comando modbus.</param>
        /// <param name="address">Equipamento address.</param>
        private void CreateReadMessageRTU(SiComModbusMapCommand modbusItem, int address)
        {
            // Same 8-byte layout as the map-command overload, with no extension to consult; all
            // four command bytes must have values.
            int messageLength = 0x08;

            _Message = new byte[messageLength];
            _Message[0] = (byte)address;
            _Message[1] = 0x03;
            _Message[2] = modbusItem.AddrHigh.Value;
            _Message[3] = modbusItem.AddrLow.Value;
            _Message[4] = modbusItem.NumHigh.Value;
            _Message[5] = modbusItem.NumLow.Value;

            GetCRC(_Message);
        }

        /// <summary>
        ///  Cria a mensagem TCP para leitura.
        /// </summary>
        /// <param name="modbusItem">Parametros do comando modbus.</param>
        /// <param name="address">Equipamento address.</param>
        private void CreateReadMessageTCP(SiComModbusMapCommand modbusItem, int address)
        {
            // A TCP read request is 12 bytes: the MBAP header (transaction identifier of 2 bytes,
            // protocol identifier 0, length 6, unit identifier), then function 3, start register
            // and register count. There is no CRC.
            int messageLength = 0x0C;

            _Message = new byte[messageLength];
            var transaction_identifier_Bytes = new byte[2];
            // BitConverter.GetBytes returns host byte order, so on a little-endian host taking
            // index 1 and then index 0 writes the identifier high byte first; for example, 0x0102
            // becomes 0x01, 0x02.
            transaction_identifier_Bytes = BitConverter.GetBytes(Transaction);

            _Message[0] = transaction_identifier_Bytes[1];
            _Message[1] = transaction_identifier_Bytes[0];

            // Protocol identifier 0, then a length of 6, which counts the unit identifier, the
            // function code and the four address and quantity bytes that follow.
            _Message[2] = (byte)0;
            _Message[3] = (byte)0;
            _Message[4] = (byte)0;
            _Message[5] = (byte)6;

            _Message[6] = (byte)address;
            _Message[7] = 0x03;
            _Message[8] = modbusItem.AddrHigh.Value;
            _Message[9] = modbusItem.AddrLow.Value;
            _Message[10] = modbusItem.NumHigh.Value;
            _Message[11] = modbusItem.NumLow.Value;
        }

        /// <summary>
        ///  Cria a mensagem TCP para leitura.
        /// </summary>
        /// <param name="modbusItem">Parametros do comando modbus.</param>
        /// <param name="address">Equipamento address.</param>
        private void CreateReadMessageTCP(ModbusMapCommand modbusItem, int address)
        {
            // Same TCP layout as the by-name overload; the extension override rules match
            // CreateReadMessageRTU.
            int messageLength = 0x0C;

            _Message = new byte[messageLength];
            var transaction_identifier_Bytes = new byte[2];
            transaction_identifier_Bytes = BitConverter.GetBytes(Transaction);

            _Message[0] = transaction_identifier_Bytes[1];
            _Message[1] = transaction_identifier_Bytes[0];

            _Message[2] = (byte)0;
            _Message[3] = (byte)0;
            _Message[4] = (byte)0;
            _Message[5] = (byte)6;

            _Message[6] = (byte)address;
            _Message[7] = 0x03;

            if (_Extension == null)
            {
                _Message[8] = modbusItem.AddrHigh.Value;
                _Message[9] = modbusItem.AddrLow.Value;
                _Message[10] = modbusItem.NumHigh.Value;
                _Message[11] = modbusItem.NumLow.Value;
            }
            else
            {
                if (!_Extension.AddrHigh.HasValue)
                    _Message[8] = (byte)modbusItem.AddrHigh;
                else
                    _Message[8] = (byte)_Extension.AddrHigh;

                if (!_Extension.AddrLow.HasValue)
                    _Message[9] = (byte)modbusItem.AddrLow;
                else
                    _Message[9] = (byte)_Extension.AddrLow;

                if (!_Extension.NumHigh.HasValue)
                    _Message[10] = (byte)modbusItem.NumHigh;
                else
                    _Message[10] = (byte)_Extension.NumHigh;

                if (!_Extension.NumLow.HasValue)
                    _Message[11] = (byte)modbusItem.NumLow;
                else
                    _Message[11] = (byte)_Extension.NumLow;
            }
        }

        /// <summary>
        ///  Cria a mensagem RTU para escrita.
        /// </summary>
        /// <param name="modbusItem">Parametros do comando modbus.</param>
        /// <param name="address">Equipamento address.</param>
        /// <param name="data">Dado que será escrito.</param>
        private void CreateWriteMessageRTU(SiComModbusMapCommand modbusItem, int address, object data)
        {
            // The buffer starts at NumBytes long, but CreateByteArray may replace it with an array
            // whose length depends on the operation (4 bytes for INT32, for instance). The copy
            // below reads NumBytes entries from whatever array comes back.
            var dataBytes = new byte[modbusItem.NumBytes.Value];

            // When serialization throws, CreateByteArray returns false, and then no frame is built
            // and an ArgumentException is thrown.
            if (CreateByteArray(modbusItem.SiComModbusMapOperation.Operation, ref dataBytes, data))
            {
                // Seven header bytes (address, function, start high and low, count high and low,
                // byte count), then two data bytes per register taken from NumLow only, then two
                // CRC bytes; with NumLow 2 the frame is 13 bytes. The data fills its slots exactly
                // when NumBytes equals 2 * NumLow.
                int messageLength = (0x7 + 2 * modbusItem.NumLow.Value + 2);

                _Message = new byte[messageLength];

                _Message[0] = (byte)address;
                _Message[1] = 0x10;

                _Message[2] = modbusItem.AddrHigh.Value;
                _Message[3] = modbusItem.AddrLow.Value;
                _Message[4] = modbusItem.NumHigh.Value;
                _Message[5] = modbusItem.NumLow.Value;
                _Message[6] = (byte)modbusItem.NumBytes.Value;
                for (int i = 0; i < modbusItem.NumBytes.Value; i++)
                {
                    _Message[7 + i] = dataBytes[i];
                }

                GetCRC(_Message);
            }
            else
            {
                throw new ArgumentException("Data could not be converted for the write operation.", "data");
            }
        }

        /// <summary>
        ///  Cria a mensagem RTU para escrita.
        /// </summary>
        /// <param name="modbusItem">Parametros do comando modbus.</param>
        /// <param name="address">Equipamento address.</param>
        /// <param name="data">Dado que será escrito.</param>
        private void CreateWriteMessageRTU(ModbusMapCommand modbusItem, int address, object data)
        {
            // Only when isWrite is true is a new frame built. Otherwise an ArgumentException is
            // thrown.
            var isWrite = false;
            // The buffer size comes from the extension's NumBytes when set, otherwise from the
            // command's. When the command has read streams, it must hold all stream values
            // together.
            byte[] dataBytes;

            if (_Extension == null)
                dataBytes = new byte[modbusItem.NumBytes.Value];
            else
            {
                if (!_Extension.NumBytes.HasValue)
                    dataBytes = new byte[modbusItem.NumBytes.Value];
                else
                    dataBytes = new byte[_Extension.NumBytes.Value];
            }
            // Commands with read streams take data as a list with one value per stream. Without
            // streams, or with an empty stream collection, data is a single value converted by the
            // command's own operation.
            if (modbusItem.ModbusMapCommandReadStreams != null)
            {
                if (modbusItem.ModbusMapCommandReadStreams.Count > 0)
                {
                    // If data is not a List<object>, arrayData is null and the first index throws
                    // NullReferenceException. A list shorter than the stream count throws
                    // ArgumentOutOfRangeException.
                    var arrayData = data as List<object>;
                    var arrayPos = 0;
                    var dataBytesPos = 0;

                    // Values are taken in FirstBytePosition order and packed back to back into
                    // dataBytes, ignoring any gap between streams. For streams at 0–3 and 4–5,
                    // list item 0 fills bytes 0–3 and item 1 fills bytes 4–5.
                    foreach (var read in modbusItem.ModbusMapCommandReadStreams.OrderBy(x => x.FirstBytePosition))
                    {
                        // The span length is only a starting size. CreateByteArray may swap in an
                        // array of the operation's own length, and that many bytes are appended,
                        // so the running total must still fit the buffer allocated above.
                        var dataBytesTmp = new byte[read.LastBytePosition.Value - read.FirstBytePosition + 1];

                        if (!CreateByteArray(read.ModbusMapOperation.Operation, ref dataBytesTmp, arrayData[arrayPos]))
                            throw new ArgumentException("Data could not be converted for the write operation.", "data");

                        arrayPos++;

                        foreach (var tmp in dataBytesTmp)
                        {
                            dataBytes[dataBytesPos] = tmp;
                            dataBytesPos++;
                        }
                    }

                    // A stream value that cannot be serialized throws, so a frame is built only
                    // when every stream value converted.
                    isWrite = true;
                }
                else
                {
                    isWrite = CreateByteArray(modbusItem.ModbusMapOperation.Operation, ref dataBytes, data);
                }
            }
            else
            {
                isWrite = CreateByteArray(modbusItem.ModbusMapOperation.Operation, ref dataBytes, data);
            }


            if (isWrite)
            {
                // The length uses the command's NumLow even when the extension overrides NumLow or
                // NumBytes, so an overriding NumBytes must still fit the 2 * NumLow data slots of
                // the command.
                int messageLength = (7 + 2 * modbusItem.NumLow.Value + 2);

                _Message = new byte[messageLength];

                _Message[0] = (byte)address;
                _Message[1] = 0x10;
                if (_Extension == null)
                {
                    _Message[2] = modbusItem.AddrHigh.Value;
                    _Message[3] = modbusItem.AddrLow.Value;
                    _Message[4] = modbusItem.NumHigh.Value;
                    _Message[5] = modbusItem.NumLow.Value;
                    _Message[6] = (byte)modbusItem.NumBytes.Value;
                    for (int i = 0; i < modbusItem.NumBytes.Value; i++)
                    {
                        _Message[7 + i] = dataBytes[i];
                    }
                }
                else
                {
                    if (!_Extension.AddrHigh.HasValue)
                        _Message[2] = (byte)modbusItem.AddrHigh;
                    else
                        _Message[2] = (byte)_Extension.AddrHigh;
                    if (!_Extension.AddrLow.HasValue)
                        _Message[3] = (byte)modbusItem.AddrLow;
                    else
                        _Message[3] = (byte)_Extension.AddrLow;
                    if (!_Extension.NumHigh.HasValue)
                        _Message[4] = (byte)modbusItem.NumHigh;
                    else
                        _Message[4] = (byte)_Extension.NumHigh;
                    if (!_Extension.NumLow.HasValue)
                        _Message[5] = (byte)modbusItem.NumLow;
                    else
                        _Message[5] = (byte)_Extension.NumLow;
                    // The byte count and the number of bytes copied follow the extension's
                    // NumBytes when set, the same source that sized dataBytes.
                    if (!_Extension.NumBytes.HasValue)
                    {
                        _Message[6] = (byte)modbusItem.NumBytes.Value;
                        for (int i = 0; i < modbusItem.NumBytes.Value; i++)
                        {
                            _Message[7 + i] = dataBytes[i];
                        }
                    }
                    else
                    {
                        _Message[6] = (byte)_Extension.NumBytes.Value;
                        for (int i = 0; i < _Extension.NumBytes.Value; i++)
                        {
                            _Message[7 + i] = dataBytes[i];
                        }

                    }
                }


                // The CRC covers every byte before the last two, so it is computed after the data
                // copy.
                GetCRC(_Message);
            }
            else
            {
                throw new ArgumentException("Data could not be converted for the write operation.", "data");
            }
        }

        /// <summary>
        ///  Cria a mensagem TCP para escrita.
        /// </summary>
        /// <param name="modbusItem">Parametros do comando modbus.</param>
        /// <param name="address">Equipamento address.</param>
        /// <param name="data">Dado que será escrito.</param>
        private void CreateWriteMessageTCP(SiComModbusMapCommand modbusItem, int address, object data, bool isTcp = false)
        {
            // The buffer and conversion follow the same rules as the by-name RTU writer; only the
            // framing differs.
            var dataBytes = new byte[modbusItem.NumBytes.Value];

            if (CreateByteArray(modbusItem.SiComModbusMapOperation.Operation, ref dataBytes, data))
            {
                // 13 header bytes (7 for MBAP, then function, start high and low, count high and
                // low, byte count) plus two per register from NumLow, with no CRC; NumLow 2 gives
                // 17 bytes.
                int messageLength = (0xD + 2 * modbusItem.NumLow.Value);

                _Message = new byte[messageLength];

                // The MBAP length counts everything after its own field, i.e. the frame minus the
                // transaction, protocol and length fields: 17 - 6 = 11 for NumLow 2.
                var pduLen = (ushort)(messageLength - 6);

                var transaction_identifier_Bytes = new byte[2];
                transaction_identifier_Bytes = BitConverter.GetBytes(Transaction);

                var messageLengthBytes = BitConverter.GetBytes(pduLen);

                // Transaction and length are both written high byte first from host-order
                // BitConverter output, as in the TCP read builder.
                _Message[0] = transaction_identifier_Bytes[1];
                _Message[1] = transaction_identifier_Bytes[0];

                _Message[2] = (byte)0;
                _Message[3] = (byte)0;
                _Message[4] = messageLengthBytes[1];
                _Message[5] = messageLengthBytes[0];

                _Message[6] = (byte)address;
                _Message[7] = 0x10;

                _Message[8] = modbusItem.AddrHigh.Value;
                _Message[9] = modbusItem.AddrLow.Value;
                _Message[10] = modbusItem.NumHigh.Value;
                _Message[11] = modbusItem.NumLow.Value;
                _Message[12] = (byte)modbusItem.NumBytes.Value;

                for (int i = 0; i < modbusItem.NumBytes.Value; i++)
                {
                    _Message[13 + i] = dataBytes[i];
                }
            }
            else
            {
                throw new ArgumentException("Data could not be converted for the write operation.", "data");
            }
        }

        /// <summary>
        ///  Cria a mensagem TCP para escrita.
        /// </summary>
        /// <param name="modbusItem">Parametros do comando modbus.</param>
        /// <param name="address">Equipamento address.</param>
        /// <param name="data">Dado que será escrito.</param>
        private void CreateWriteMessageTCP(ModbusMapCommand modbusItem, int address, object data)
        {
            // Builds the data buffer exactly as CreateWriteMessageRTU does for a map command, then
            // wraps it in the TCP layout of the by-name TCP writer.
            var isWrite = false;
            byte[] dataBytes;

            if (_Extension == null)
                dataBytes = new byte[modbusItem.NumBytes.Value];
            else
            {
                if (!_Extension.NumBytes.HasValue)
                    dataBytes = new byte[modbusItem.NumBytes.Value];
                else
                    dataBytes = new byte[_Extension.NumBytes.Value];
            }

            // Stream values must arrive as a List<object> and are packed without gaps in
            // FirstBytePosition order, as in the RTU writer.
            if (modbusItem.ModbusMapCommandReadStreams != null)
            {
                if (modbusItem.ModbusMapCommandReadStreams.Count > 0)
                {
                    var arrayData = data as List<object>;
                    var arrayPos = 0;
                    var dataBytesPos = 0;

                    foreach (var read in modbusItem.ModbusMapCommandReadStreams.OrderBy(x => x.FirstBytePosition))
                    {
                        var dataBytesTmp = new byte[read.LastBytePosition.Value - read.FirstBytePosition + 1];

                        if (!CreateByteArray(read.ModbusMapOperation.Operation, ref dataBytesTmp, arrayData[arrayPos]))
                            throw new ArgumentException("Data could not be converted for the write operation.", "data");

                        arrayPos++;

                        foreach (var tmp in dataBytesTmp)
                        {
                            dataBytes[dataBytesPos] = tmp;
                            dataBytesPos++;
                        }
                    }

                    isWrite = true;
                }
                else
                {
                    isWrite = CreateByteArray(modbusItem.ModbusMapOperation.Operation, ref dataBytes, data);
                }
            }
            else
            {
                isWrite = CreateByteArray(modbusItem.ModbusMapOperation.Operation, ref dataBytes, data);
            }

            if (isWrite)
            {
                // The length again comes from the command's NumLow regardless of extension
                // overrides. The MBAP length below is derived from it, so the two always change
                // together.
                int messageLength = (13 + 2 * modbusItem.NumLow.Value);

                _Message = new byte[messageLength];

                var pduLen = (ushort)(messageLength - 6);

                var transaction_identifier_Bytes = new byte[2];
                transaction_identifier_Bytes = BitConverter.GetBytes(Transaction);

                var messageLengthBytes = BitConverter.GetBytes(pduLen);

                _Message[0] = transaction_identifier_Bytes[1];
                _Message[1] = transaction_identifier_Bytes[0];

                _Message[2] = (byte)0;
                _Message[3] = (byte)0;
                _Message[4] = messageLengthBytes[1];
                _Message[5] = messageLengthBytes[0];

                _Message[6] = (byte)address;
                _Message[7] = 0x10;

                // Header bytes and the data count are overridden one at a time from the extension,
                // with the same rules as the RTU writer, at indices shifted by the six extra
                // header bytes.
                if (_Extension == null)
                {
                    _Message[8] = modbusItem.AddrHigh.Value;
                    _Message[9] = modbusItem.AddrLow.Value;
                    _Message[10] = modbusItem.NumHigh.Value;
                    _Message[11] = modbusItem.NumLow.Value;
                    _Message[12] = (byte)modbusItem.NumBytes.Value;
                    for (int i = 0; i < modbusItem.NumBytes.Value; i++)
                    {
                        _Message[13 + i] = dataBytes[i];
                    }
                }
                else
                {
                    if (!_Extension.AddrHigh.HasValue)
                        _Message[8] = (byte)modbusItem.AddrHigh;
                    else
                        _Message[8] = (byte)_Extension.AddrHigh;
                    if (!_Extension.AddrLow.HasValue)
                        _Message[9] = (byte)modbusItem.AddrLow;
                    else
                        _Message[9] = (byte)_Extension.AddrLow;
                    if (!_Extension.NumHigh.HasValue)
                        _Message[10] = (byte)modbusItem.NumHigh;
                    else
                        _Message[10] = (byte)_Extension.NumHigh;
                    if (!_Extension.NumLow.HasValue)
                        _Message[11] = (byte)modbusItem.NumLow;
                    else
                        _Message[11] = (byte)_Extension.NumLow;
                    if (!_Extension.NumBytes.HasValue)
                    {
                        _Message[12] = (byte)modbusItem.NumBytes.Value;
                        for (int i = 0; i < modbusItem.NumBytes.Value; i++)
                        {
                            _Message[13 + i] = dataBytes[i];
                        }
                    }
                    else
                    {
                        _Message[12] = (byte)_Extension.NumBytes.Value;
                        for (int i = 0; i < _Extension.NumBytes.Value; i++)
                        {
                            _Message[13 + i] = dataBytes[i];
                        }
                    }
                }
            }
            else
            {
                throw new ArgumentException("Data could not be converted for the write operation.", "data");
            }
        }

        /// <summary>
        /// Gera o CRC da mensagem RTU ou a verifica da reposta recebida
        /// </summary>
        /// <param name="data">Array de bytes onde será calculado o CRC.</param>
        /// <param name="check">Indica se é para gerar o CRC ou verificar if it is to generated CRC or checking.</param>
        /// <returns></returns>
        private static bool GetCRC(byte[] data, bool check = false)
        {
            // CRC-16 as used by Modbus RTU: start at 0xFFFF, XOR each byte in, then shift right
            // eight times, XORing 0xA001 whenever the bit shifted out was 1. For the request 01 03
            // 00 00 00 01 this gives 0x0A84, stored as 0x84 then 0x0A.
            ushort crc = 0xFFFF;
            int i, j;
            ushort pbit;

            // The last two bytes are excluded because they hold, or will hold, the CRC itself, so
            // the array must have room for them.
            for (i = 0; i < data.Length - 2; i++)
            {
                crc = (ushort)(crc ^ data[i]);
                for (j = 0; j < 8; j++)
                {
                    pbit = (ushort)(crc & 0x01);
                    crc = (ushort)((crc >> 1) & 0x7FFF);
                    if (pbit == 1)
                    {
                        crc = (ushort)(crc ^ 0xA001);
                    }
                }
            }

            // Generate mode writes the low byte at length - 2 and the high byte at length - 1,
            // then returns true. Check mode compares the same two positions and returns the
            // result.
            if (!check)
            {
                data[data.Count() - 1] = (byte)((crc >> 8) & 0xFF);
                data[data.Count() - 2] = (byte)(crc & 0xFF);
                return true;
            }
            else
            {
                if ((data[data.Count() - 1] == (byte)((crc >> 8) & 0xFF)) && (data[data.Count() - 2] == (byte)(crc & 0xFF)))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Create response for read command
        /// </summary>
        /// <param name="data">Message response</param>
        /// <param name="modbusMapCommand">Map command</param>
        private void CreateResponse(byte[] data, ModbusMapCommand modbusMapCommand)
        {
            // Counts streams in sorted order so the extension's Stream0 positions apply only to
            // the first one.
            int mapCount = 0;
            // Sorting by FirstBytePosition means the response list holds the decoded entries in
            // byte order, whatever order the collection is stored in.
            foreach (var read in modbusMapCommand.ModbusMapCommandReadStreams.ToList().OrderBy(x => x.FirstBytePosition))
            {
                var chars = new List<char>();
                var bytes = new List<byte>();
                var count = 0;
                var firstBytePositionAux = read.FirstBytePosition;
                var lastBytePositionAux = read.LastBytePosition.Value;

                // Extension overrides apply only to the first stream by position. Each of its two
                // bounds comes from the extension when set, otherwise from the stream.
                if (_Extension != null && mapCount == 0)
                {
                    if (!_Extension.Stream0FirstBytePosition.HasValue)
                        firstBytePositionAux = read.FirstBytePosition;
                    else
                        firstBytePositionAux = _Extension.Stream0FirstBytePosition.Value;
                    if (!_Extension.Stream0LastBytePosition.HasValue)
                        lastBytePositionAux = read.LastBytePosition.Value;
                    else
                        lastBytePositionAux = _Extension.Stream0LastBytePosition.Value;
                }

                // Positions are relative to the data area, hence + 3 to skip address, function and
                // byte count; a stream at 0–3 reads data[3] to data[6]. LastBytePosition must have
                // a value, and a position past the end of data throws.
                for (var i = firstBytePositionAux; i < lastBytePositionAux + 1; i++, count++)
                {
                    switch (read.ModbusMapOperation.Operation)
                    {
                        case 0: // String
                            // String streams keep one char per byte; every other listed operation
                            // collects raw bytes. An operation code missing from both switches
                            // collects nothing and adds no response entry, so later entries shift
                            // down by one.
                            chars.Add(Convert.ToChar(data[i + 3]));
                            break;
                        case 1: // int 
                            bytes.Add(data[i + 3]);
                            break;
                        case 2: // float 
                            bytes.Add(data[i + 3]);
                            break;
                        case 3: // int 16
                            bytes.Add(data[i + 3]);
                            break;
                        case 4: // ByteArray
                            bytes.Add(data[i + 3]);
                            break;
                        case 5: // byte
                            bytes.Add(data[i + 3]);
                            break;
                        case 8: // UInt32
                            bytes.Add(data[i + 3]);
                            break;
                        case 9: // UInt16
                            bytes.Add(data[i + 3]);
                            break;
                        case 10: // UInt16Reverse
                            bytes.Add(data[i + 3]);
                            break;
                        case 11: // Int16Reverse 
                            bytes.Add(data[i + 3]);
                            break;
                        case 13: //Int32 Chop 
                            bytes.Add(data[i + 3]);
                            break;
                        case 14: //Int64  
                            bytes.Add(data[i + 3]);
                            break;
                        case 15: //DateTime   
                            bytes.Add(data[i + 3]);
                            break;
                        case 16: //UInt32Reverse    
                            bytes.Add(data[i + 3]);
                            break;
                        case 17: //FloatReverse  
                            bytes.Add(data[i + 3]);
                            break;
                        case 18: //UInt32  
                            bytes.Add(data[i + 3]);
                            break;
                    }

                }

                // Read-side operation codes are numbered independently of the write-side codes in
                // CreateByteArray; there, for instance, 2 means INT32 rather than float. Each
                // decoder needs at least as many bytes as its type is wide.
                switch (read.ModbusMapOperation.Operation)
                {
                    case 0: // String
                        var strResult = new StringBuilder();
                        foreach (var ch in chars)
                        {
                            // The text ends at the first NUL byte; the bytes 'A', 'B', 0, 'C' give
                            // "AB".
                            if (ch == Convert.ToChar(0))
                                break;

                            strResult.Append(ch);
                        }

                        _Response.Add(strResult.ToString());
                        break;
                    case 1: // int 
                        // Int32 is assembled big-endian from the first four bytes: 00 00 01 02
                        // gives 258.
                        _Response.Add(ByteArrayToInt32(bytes, true));
                        break;
                    case 2: // float 
                        // Float and the other non-Reverse numeric decoders read the bytes as
                        // big-endian on a little-endian host. The Reverse variants (10, 11, 16,
                        // 17) read them in host order without swapping.
                        _Response.Add(ByteArrayToFloat(bytes));
                        break;
                    case 3: // int 16
                        _Response.Add(ByteArrayToInt16(bytes));
                        break;
                    case 4: // ByteArray
                        // ByteArray returns the collected bytes unchanged as a new array.
                        _Response.Add(bytes.ToArray());
                        break;
                    case 5: // byte
                        _Response.Add(ByteArrayToUCHAR(bytes));
                        break;
                    case 8: // UInt32
                        _Response.Add(ByteArrayToUInt32(bytes));
                        break;
                    case 9: // UInt16
                        _Response.Add(ByteArrayToUInt16(bytes));
                        break;
                    case 10: // UInt16Reverse
                        _Response.Add(ByteArrayToUInt16Reverse(bytes));
                        break;
                    case 11: // Int16Reverse   
                        _Response.Add(ByteArrayToInt16Reverse(bytes));
                        break;
                    case 13: //Int32 Chop    
                        // Int32 Chop swaps the bytes within each 16-bit pair; ByteArrayToInt32Chop
                        // shows the resulting word order.
                        _Response.Add(ByteArrayToInt32Chop(bytes));
                        break;
                    case 14: //Int64  
                        _Response.Add(ByteArrayToInt64(bytes));
                        break;
                    case 15: //DateTime  
                        _Response.Add(ByteArrayToDateTime(bytes));
                        break;
                    case 16: //UInt32Reverse   
                        _Response.Add(ByteArrayToUInt32Reverse(bytes));
                        break;
                    case 17: //FloatReverse  
                        _Response.Add(ByteArrayToFloatReverse(bytes));
                        break;
                    case 18: //UInt32  
                        _Response.Add(ByteArrayToUInt32(bytes));
                        break;
                }
                mapCount++;
            }
        }

        /// <summary>
        /// Create response for read command
        /// </summary>
        /// <param name="data">Message response</param>
        /// <param name="modbusMapCommand">Map command</param>
        private void CreateResponse(byte[] data, SiComModbusMapCommand modbusMapCommand)
        {
            // Same two-pass decode as the map-command overload, but without extension overrides
            // and with a smaller set of operations (0 to 5 and 8 to 10). Any other code adds no
            // entry.
            foreach (var read in modbusMapCommand.SiComModbusMapCommandReadStreams.ToList().OrderBy(x => x.FirstBytePosition))
            {
                var chars = new List<char>();
                var bytes = new List<byte>();
                var count = 0;
                for (var i = read.FirstBytePosition; i < read.LastBytePosition + 1; i++, count++)
                {
                    switch (read.SiComModbusMapOperation.Operation)
                    {
                        case 0: // String
                            chars.Add(Convert.ToChar(data[i + 3]));
                            break;
                        case 1: // Int32 
                            bytes.Add(data[i + 3]);
                            break;
                        case 2: // float 
                            bytes.Add(data[i + 3]);
                            break;
                        case 3: // Int16
                            bytes.Add(data[i + 3]);
                            break;
                        case 4: // ByteArray
                            bytes.Add(data[i + 3]);
                            break;
                        case 5: // byte
                            bytes.Add(data[i + 3]);
                            break;
                        case 8: // UInt32
                            bytes.Add(data[i + 3]);
                            break;
                        case 9: // UInt16
                            bytes.Add(data[i + 3]);
                            break;
                        case 10: // UInt16Reverse
                            bytes.Add(data[i + 3]);
                            break;
                    }

                }

                switch (read.SiComModbusMapOperation.Operation)
                {
                    case 0: // String
                        var strResult = new StringBuilder();
                        foreach (var ch in chars)
                        {
                            if (ch == Convert.ToChar(0))
                                break;

                            strResult.Append(ch);
                        }

                        _Response.Add(strResult.ToString());
                        break;
                    case 1: // Int32 
                        _Response.Add(ByteArrayToInt32(bytes, true));
                        break;
                    case 2: // float 
                        _Response.Add(ByteArrayToFloat(bytes));
                        break;
                    case 3: // Int16
                        _Response.Add(ByteArrayToInt16(bytes));
                        break;
                    case 4: // ByteArray
                        _Response.Add(bytes.ToArray());
                        break;
                    case 5: // byte
                        _Response.Add(ByteArrayToUCHAR(bytes));
                        break;
                    case 8: // UInt32
                        _Response.Add(ByteArrayToUInt32(bytes));
                        break;
                    case 9: // UInt16
                        _Response.Add(ByteArrayToUInt16(bytes));
                        break;
                    case 10: // UInt16Reverse
                        _Response.Add(ByteArrayToUInt16Reverse(bytes));
                        break;
                }
            }
        }

        /// <summary>
        /// Cria um array de bytes.
        /// </summary>
        /// <param name="operation">Tipo da operação.</param>
        /// <param name="dataBytes">Retorna o array convertido.</param>
        /// <param name="data">Dado que será serializado.</param>
        internal static bool CreateByteArray(int operation, ref byte[] dataBytes, object data)
        {
            try
            {
                // Serializes data for a write according to the write-side operation code. Several
                // cases replace dataBytes with a new array sized by the type (4 for INT32, UINT32
                // and float, 2 for USHORT, 10 for DateTime), discarding the caller's buffer size;
                // ASCII and case 20 write into the existing buffer. An unlisted operation code
                // leaves the buffer as it was and still returns true.
                switch (operation)
                {
                    case 0: //Hexa
                        // Hexa expects data to already be a byte[] and uses that very array. Any
                        // other type fails the cast and returns false.
                        dataBytes = (byte[])data;
                        break;
                    case 1: //ASCII
                        // Each char becomes one byte. A string longer than the buffer, or a char
                        // above 255, throws and returns false; a shorter string leaves the rest of
                        // the buffer as it was.
                        var aux = 0;
                        foreach (var ch in ((string)data).ToCharArray())
                        {
                            dataBytes[aux] = Convert.ToByte(ch);
                            aux++;
                        }
                        break;
                    case 2: // INT32
                        // Parsed from the value's text with the current thread culture, then
                        // reversed so the most significant byte comes first on a little-endian
                        // host: 258 becomes 00 00 01 02. Out-of-range text overflows and returns
                        // false.
                        dataBytes = BitConverter.GetBytes(Int32.Parse(data.ToString())).Reverse().ToArray();
                        break;
                    case 3: //UINT32
                        dataBytes = BitConverter.GetBytes(UInt32.Parse(data.ToString())).Reverse().ToArray();
                        break;
                    case 4: //USHORT
                        dataBytes = BitConverter.GetBytes(UInt16.Parse(data.ToString())).Reverse().ToArray();
                        break;
                    case 5: //FLOAT
                        // Unboxes data as float, so a boxed double or a string fails the cast and
                        // returns false. The bytes are then reversed to big-endian, while case 7
                        // keeps host order.
                        dataBytes = BitConverter.GetBytes((float)data).Reverse().ToArray();
                        break;
                    case 6: //DateTime
                        // The value's text must use the '#', '/' and ':' separators that
                        // StringDateTimetoByteArray splits on. That helper absorbs its own parse
                        // failures, so bad text does not make this case return false.
                        dataBytes = StringDateTimetoByteArray(data.ToString());
                        break;
                    case 7:
                        dataBytes = BitConverter.GetBytes((float)data).ToArray();
                        break;
                    case 16: //ULongReverse
                        // ULongReverse and UShortReverse keep BitConverter's host order, the
                        // counterpart of the Reverse decoders on the read side.
                        dataBytes = BitConverter.GetBytes(UInt32.Parse(data.ToString())).ToArray();
                        break;
                    case 17: //UShortReverse
                        dataBytes = BitConverter.GetBytes(UInt16.Parse(data.ToString())).ToArray();
                        break;
                    case 20:
                        // Requires data to be a boxed byte; an int or any other type fails the
                        // unboxing and returns false.
                        dataBytes[0] = (byte)data;
                        break;
                }
                return true;
            }
            catch (Exception)
            {
                // Every conversion failure, whatever its exception type, is reported only as
                // false.
                return false;
            }
        }

        private void SetLanguage()
        {
            //Define o idioma das Resources
            var cultureInfo = new CultureInfo(_Culture);
            // Sets both the formatting culture and the UI culture used by Resources lookups on the
            // calling thread, and both stay set after this class returns.
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        /// <summary>
        /// Metodo que transforma array de bytes em Inteiro.
        /// </summary>
        /// <param name="value">Array de bytes.</param>
        /// <param name="bigEndian">Indica se é ordem reversa BitEndian.</param>
        private static int ByteArrayToInt32(List<byte> value, bool bigEndian)
        {
            int byte3;
            int byte2;
            int byte1;
            int byte0;

            // With bigEndian true, value[0] is the most significant byte; with false, value[3] is.
            // 00 00 01 02 gives 258 in the first case and 0x02010000 in the second. Only the first
            // four bytes are used.
            if (bigEndian)
            {
                byte0 = (value[0] & 0xFF) << 24;
                byte1 = (value[1] & 0xFF) << 16;
                byte2 = (value[2] & 0xFF) << 8;
                byte3 = value[3] & 0xFF;
            }
            else
            {
                byte0 = (value[3] & 0xFF) << 24;
                byte1 = (value[2] & 0xFF) << 16;
                byte2 = (value[1] & 0xFF) << 8;
                byte3 = value[0] & 0xFF;
            }

            return byte0 | byte1 | byte2 | byte3;
        }

        /// <summary>
        /// Metodo que transforma array de bytes em Float Point.
        /// </summary>
        /// <param name="value">Array de bytes.</param>
        private static float ByteArrayToFloat(List<byte> value)
        {
            // Reverses on little-endian hosts so the first byte is the most significant on any
            // host: 3F 80 00 00 gives 1.0. The whole list is reversed, so with more than four
            // bytes the last four are decoded.
            var bytes = value.ToArray();
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return BitConverter.ToSingle(bytes, 0);
        }

        /// <summary>
        /// Metodo que transforma array de bytes em Ushort.
        /// </summary>
        /// <param name="value">Array de bytes.</param>
        private static ushort ByteArrayToUInt16(List<byte> value)
        {
            // Big-endian on any host: 01 02 gives 258. With more than two bytes, the last two are
            // decoded.
            var bytes = value.ToArray();
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return BitConverter.ToUInt16(bytes, 0);
        }

        /// <summary>
        /// Metodo que transforma array de bytes em Ushort.
        /// </summary>
        /// <param name="value">Array de bytes.</param>
        private static ushort ByteArrayToUInt16Reverse(List<byte> value)
        {
            // Host order without swapping: on a little-endian host 01 02 gives 513. Only the first
            // two bytes are used.
            return BitConverter.ToUInt16(value.ToArray(), 0);
        }

        /// <summary>
        /// Metodo que transforma array de bytes em Short reverso.
        /// </summary>
        /// <param name="value">Array de bytes.</param>
        private static short ByteArrayToInt16Reverse(List<byte> value)
        {
            // Signed counterpart of ByteArrayToUInt16Reverse, reading the first two bytes in host
            // order; FF 7F gives 32767 on a little-endian host.
            return BitConverter.ToInt16(value.ToArray(), 0);
        }

        /// <summary>
        /// Metodo que transforma array de bytes em Int16.
        /// </summary>
        /// <param name="value">Array de bytes.</param>
        private static short ByteArrayToInt16(List<byte> value)
        {
            // Big-endian on any host; FF FE gives -2.
            var bytes = value.ToArray();
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return BitConverter.ToInt16(bytes, 0);
        }

        /// <summary>
        /// Metodo que transforma array de bytes em UInt32.
        /// </summary>
        /// <param name="value">Array de bytes.</param>
        private static uint ByteArrayToUInt32(List<byte> value)
        {
            // Big-endian on any host: 00 00 01 00 gives 256. The whole list is reversed, so extra
            // bytes change which four are read.
            var bytes = value.ToArray();
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return BitConverter.ToUInt32(bytes, 0);
        }

        /// <summary>
        /// Metodo que transforma array de bytes em UInt32.
        /// </summary>
        /// <param name="value">Array de bytes.</param>
        private static uint ByteArrayToUInt32Reverse(List<byte> value)
        {
            // Host order, first four bytes: 00 01 00 00 gives 256 on a little-endian host.
            return BitConverter.ToUInt32(value.ToArray(), 0);
        }

        /// <summary>
        /// Metodo que transforma array de bytes em Inteiro.
        /// </summary>
        /// <param name="value">Array de bytes.</param>
        private static int ByteArrayToInt32(List<byte> value)
        {
            // Reverses unconditionally, so this reads big-endian only on a little-endian host, and
            // with more than four bytes it decodes the last four.
            var bytes = value.ToArray();
            Array.Reverse(bytes);
            return BitConverter.ToInt32(bytes, 0);
        }

        /// <summary>
        /// Metodo que transforma array de bytes em Float reverso.
        /// </summary>
        /// <param name="value">Array de bytes.</param>
        private static float ByteArrayToFloatReverse(List<byte> value)
        {
            // Host order, first four bytes: on a little-endian host 00 00 80 3F gives 1.0.
            return BitConverter.ToSingle(value.ToArray(), 0);
        }

        /// <summary>
        /// Metodo que transforma array de bytes em Int32Chop.
        /// </summary>
        /// <param name="value">Array de bytes.</param>
        private static int ByteArrayToInt32Chop(List<byte> value)
        {
            // Swaps the bytes inside each 16-bit pair and reads the result in host order. On a
            // little-endian host this reads each register big-endian, with the second register as
            // the high word, so 00 01 00 02 gives 0x00020001, that is 131073.
            return BitConverter.ToInt32(new byte[] { value[1], value[0], value[3], value[2] }, 0);
        }

        /// <summary>
        /// Metodo que transforma array de bytes em byte.
        /// </summary>
        /// <param name="value">Array de bytes.</param>
        private static byte ByteArrayToUCHAR(List<byte> value)
        {
            // Only the first byte is returned; a longer stream is truncated and an empty one
            // throws.
            return value[0];
        }

        /// <summary>
        /// Metodo que transforma Uma string de data em formato para escrita(M3000).
        /// </summary>
        /// <param name="dateTime">Data ase ser convertida. yyyy/MM/dd#hh:mm:ss</param>
        private static byte[] StringDateTimetoByteArray(string dateTime)
        {
            // Builds the 10-byte layout that ByteArrayToDateTime reads back: year high and low,
            // month, day, hour, minute, second, then three zero bytes, the last two of which the
            // decoder reads as milliseconds.
            var dataBytes = new byte[10];

            try
            {
                //2012/07/19#09:21:14
                var arrayDateTime = dateTime.Split('#');

                // Text before '#' is split on '/' and text after it on ':'. A missing '#' or too
                // few fields throws into the catch.
                var arrayDate = arrayDateTime[0].Split('/');
                var arrayTime = arrayDateTime[1].Split(':');

                // Each part is parsed on its own, so a value such as month 13 is accepted as long
                // as it fits in a byte.
                var year = UInt16.Parse(arrayDate[0]);
                var month = Byte.Parse(arrayDate[1]);
                var day = Byte.Parse(arrayDate[2]);
                var hour = Byte.Parse(arrayTime[0]);
                var minute = Byte.Parse(arrayTime[1]);
                var second = Byte.Parse(arrayTime[2]);

                // The year goes high byte first: "2012/07/19#09:21:14" gives 07 DC 07 13 09 15 0E
                // 00 00 00.
                dataBytes[0] = BitConverter.GetBytes(UInt16.Parse(year.ToString())).Reverse().ToArray()[0];
                dataBytes[1] = BitConverter.GetBytes(UInt16.Parse(year.ToString())).Reverse().ToArray()[1];
                dataBytes[2] = month;
                dataBytes[3] = day;
                dataBytes[4] = hour;
                dataBytes[5] = minute;
                dataBytes[6] = second;
                dataBytes[7] = 0;
                dataBytes[8] = 0;
                dataBytes[9] = 0;
            }
            catch (Exception)
            {
                // Any parse failure yields ten zero bytes instead of an exception, which
                // CreateByteArray then reports as a successful conversion.
                dataBytes[0] = 0;
                dataBytes[1] = 0;
                dataBytes[2] = 0;
                dataBytes[3] = 0;
                dataBytes[4] = 0;
                dataBytes[5] = 0;
                dataBytes[6] = 0;
                dataBytes[7] = 0;
                dataBytes[8] = 0;
                dataBytes[9] = 0;
            }
            return dataBytes;

        }

        /// <summary>
        /// Metodo que transforma array de bytes em Int64.
        /// </summary>
        /// <param name="value">Array de bytes.</param>
        private static long ByteArrayToInt64(List<byte> value)
        {
            // Reverses the whole list, so on a little-endian host exactly eight collected bytes
            // are read big-endian; seven zero bytes followed by 01 give 1.
            return BitConverter.ToInt64(value.ToArray().Reverse().ToArray(), 0);
        }

        /// <summary>
        /// Metodo que transforma array de bytes em DataTime.
        /// </summary>
        /// <param name="value">Array de bytes.</param>
        private static DateTime ByteArrayToDateTime(List<byte> value)
        {
            // The year comes from bytes 0 and 1, high byte first on a little-endian host (07 DC
            // gives 2012), then month, day, hour, minute and second at one byte each. Byte 7 is
            // skipped, and bytes 8 and 9 give the milliseconds high byte first. At least ten bytes
            // are needed, and out-of-range values such as month 0 or milliseconds above 999 make
            // the DateTime constructor throw.
            var year = BitConverter.ToUInt16(new byte[] { value[1], value[0] }, 0);
            var month = value[2];
            var day = value[3];
            var hour = value[4];
            var minute = value[5];
            var second = value[6];
            var milisegundo = BitConverter.ToUInt16(new byte[] { value[9], value[8] }, 0);

            return new DateTime(year, month, day, hour, minute, second, milisegundo);
        }
        #endregion | Private Methods |

    }
}
