using System;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Infrastructure.Hardware
{
  #region Enumeradores

  /// <summary>
  /// None is zero, so a default-initialized value reports no error; the other members follow in
  /// declaration order, so inserting one shifts every later value.
  /// </summary>
  public enum AgentModbusErrorType
  {
    None = 0,
    PortOpen,
    Timeout,
    TcpPort,
    SerialPort,
    ReceivingData,
    SendingData,
    WriteFunction,
    ReadFunction,
    Parse,
    // Kinds the engine gives a response it has decoded: No for a good value, ErrorRead when the
    // values do not parse, ErrorText when the reply carries an error text, General after a good
    // read, AgentModbusWriteConfigurationError when a configuration write is rejected.
    No,
    ErrorRead,
    ErrorText,
    General,
    AgentModbusWriteConfigurationError,
    // The engine's spelling of None.
    NONE = None
  }
  

  #endregion Enumeradores


  public interface IAgentModbus : IDisposable
  {
    #region Eventos

    event EventHandler<ErrorAgentEventArgs> ErrorAgent;
    event EventHandler<CompletedAgentEventArgs> CompletedAgent;

    #endregion Eventos

    /// <summary>
    /// Only this overload takes a byte address and an ignoreResponse flag; the others take an int
    /// address.
    /// </summary>
    void SendMessage(ModbusMapCommand mapCommand, byte address, object data, bool ignoreResponse, MapCommandExtension extension);

    void SendMessage(string messageName, int address, object data, string equipmentName);

    void SendMessage(ModbusMapCommand mapCommand, int address, object data, MapCommandExtension extension);
  }

  public interface IAgentModbusExtended 
  {
    #region Eventos

    event EventHandler RepeatRequestAgent;

    #endregion Eventos
  }  
}
