/*
 * Lists the configuration sections as an enum whose members have no explicit values, so each
 * member's number is its position counted from zero.
 */
namespace Dalnonia.SICom.App.Engine.Dto
{
    /// <summary>
    /// Inserting or reordering members shifts the numeric value of every later member.
    /// </summary>
    public enum ConfigurationAtomItems
    {
        MaskEvents,

        Output,

        General,

        Communication,

        Oscillo,

        Demand,

        CommunicationWifi,

        CommunicationHMI,

        CommunicationHMINew,

        ChannelsOscillo,
        
        SNTP,

        Input,

        RelayModel,

        DNP3Init,

        MeasureInit,

        DNP3,

        DNP3TCP,

        DNP3Final,

        DNP3TCPFinal,

        DNP3Analog,

        DNP3AnalogMultiplier,

        DNP3AnalogExtend,

        Configuration103,

        Configuration104Binary,

        Configuration104Measurements,

        Configuration104Counters,

        Configuration104Maneuvers,

        ConfigurationMeasures,

        ConfigurationHMIKeys
    }

}
