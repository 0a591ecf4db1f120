namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// ConfigurationAtomItem.Type of the definitions. 1 to 10 are the numbers of the engine's
    /// ProductionFunctionTypes (Channel is its OscilloAtom, _104Measurement its IEC104Analog...).
    /// </summary>
    public enum ConfigurationAtomType
    {
        Channel = 1,
        DNP3 = 2,
        DNP3Analog = 4,
        _103 = 5,
        _104Measurement = 6,
        _104Binary = 7,
        _104Maneuver = 8,
        _104Counter = 9,
        Measures = 10,
        Output = 13,
        Demand = 14,
        MaskEvents = 15,
        NameValue = 16,
        RelayModel = 17,
        DNP3AnalogMultipliers = 18
    }
}
