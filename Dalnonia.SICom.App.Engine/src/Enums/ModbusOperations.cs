namespace Dalnonia.SICom.App.Engine
{
    /// <summary>
    /// Códigos de operación de ModbusMapOperation.Operation, tal como los decodifica el
    /// protocolo Modbus (0 cadena, 1 Int32, 2 float, 3 Int16, 5 byte, 8 UInt32, 9 UInt16,
    /// 10 UInt16 invertido, 16 UInt32 invertido, 17 float invertido, 18 UInt32).
    /// </summary>
    public enum FormatDataID
    {
        BI = 0,
        I32 = 1,
        F32 = 2,
        CR = 3,
        UI8 = 5,
        CT = 6,
        CP24L16 = 7,
        UI32 = 8,
        CP56L32 = 9,
        UI16 = 10,
        UI24 = 16,
        F32R = 17,
        IP = 18
    }

    /// <summary>
    /// Operaciones de los ajustes G (mismos códigos que FormatDataID).
    /// </summary>
    public enum ModbusOperation
    {
        Cadena = 0,
        Int32 = 1,
        Float = 2,
        UInt32 = 8,
        IP = 18
    }

    /// <summary>
    /// Operaciones de las lecturas de configuración (mismos códigos que FormatDataID).
    /// </summary>
    public enum ModbusMapCommandOperations
    {
        OperationText = 0,
        OperationInt32 = 1,
        OperationFloat = 2,
        OperationUInt32 = 8,
        OperationIP = 18
    }
}

namespace Dalnonia.SICom.Infrastructure.Domain.Enums
{
    /// <summary>
    /// Operaciones de las tablas de configuración (mismos códigos que FormatDataID).
    /// </summary>
    public enum Operation
    {
        Undefined = 0,
        Int32 = 1,
        Float = 2,
        Int16 = 3,
        Byte = 5,
        UInt32 = 8,
        UInt16 = 9,
        Ip = 18
    }
}
