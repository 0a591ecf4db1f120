namespace Dalnonia.SICom.App.Engine
{
    /// <summary>
    /// Tipo de un elemento de configuración (ConfigurationAtomItem.Type) y tipo de lectura de una
    /// petición de configuración.
    /// </summary>
    public enum ProductionFunctionTypes
    {
        OscilloAtom = 1,
        DNP3Atom,
        DNP3AnalogAtom,
        DNP3Analog,
        IEC103,
        IEC104Analog,
        IEC104Binary,
        IEC104Commands,
        IEC104Counters,
        Measures
    }
}
