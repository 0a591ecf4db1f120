namespace Dalnonia.SICom.App.Engine.Dto
{
    /// <summary>
    /// One IEC 60870-5-103 point read from the configuration, in the order the reply gives its
    /// values. The name argument is not stored, as in the other configuration records.
    /// </summary>
    public class ConfigurationData103
    {
        public ConfigurationData103(string name, uint type, ushort ioa, ushort analogPort, ushort analogPortOn, ushort analogPortOff, ushort analogOn, ushort analogOff, ushort binaryPort, ushort analogNormalize)
        {
            Type = type;
            Address = ioa;
            Criterion = analogPort;
            BitCriterion = analogPortOn;
            Cot = analogPortOff;
            Function = analogOn;
            Information = analogOff;
            OnCommand = binaryPort;
            OffCommand = analogNormalize;
        }
        public uint Type { get; set; }
        public ushort Address { get; set; }
        public ushort Criterion { get; set; }
        public ushort BitCriterion { get; set; }
        public ushort Cot { get; set; }
        public ushort Function { get; set; }
        public ushort Information { get; set; }
        public ushort OnCommand { get; set; }
        public ushort OffCommand { get; set; }
    }

    /// <summary>
    /// One IEC 60870-5-104 binary point: IOA, port, port value, negated, send and priority.
    /// </summary>
    public class ConfigurationData104Binary
    {
        public ConfigurationData104Binary(string name, uint ioa, ushort port, ushort portValue, ushort negated, ushort send, ushort priority)
        {
            IOA = (ushort)ioa;
            Address = port;
            Criterion = portValue;
            BitCriterion0 = negated;
            BitCriterion1 = send;
            Cot = priority;
        }
        public ushort IOA { get; set; }
        public ushort Address { get; set; }
        public ushort Criterion { get; set; }
        public ushort BitCriterion0 { get; set; }
        public ushort BitCriterion1 { get; set; }
        public ushort Cot { get; set; }
        public ushort Type { get; set; }
    }

    /// <summary>
    /// One IEC 60870-5-104 measurement: IOA, port, normalize and priority.
    /// </summary>
    public class ConfigurationData104Measurements
    {
        public ConfigurationData104Measurements(uint ioa, ushort port, ushort normalize, ushort priority)
        {
            IOA = (ushort)ioa;
            Address = port;
            Index = normalize;
            Cot = priority;
        }
        public ushort IOA { get; set; }
        public ushort Address { get; set; }
        public ushort Index { get; set; }
        public ushort Cot { get; set; }
        public ushort Type { get; set; }
    }

    /// <summary>
    /// One IEC 60870-5-104 counter: IOA, port, normalize and priority.
    /// </summary>
    public class ConfigurationData104Counters
    {
        public ConfigurationData104Counters(uint ioa, ushort port, ushort normalize, ushort priority)
        {
            IOA = (ushort)ioa;
            Address = port;
            Key = normalize;
            Cot = priority;
        }
        public ushort IOA { get; set; }
        public ushort Address { get; set; }
        public ushort Key { get; set; }
        public ushort Cot { get; set; }
        public ushort Type { get; set; }
    }

    /// <summary>
    /// One IEC 60870-5-104 maneuver: IOA, then the on and off commands.
    /// </summary>
    public class ConfigurationData104Maneuvers
    {
        public ConfigurationData104Maneuvers(ushort ioa, ushort onCommand, ushort offCommand)
        {
            IOA = ioa;
            Address = ioa;
            OnCmmd = onCommand;
            OffCmmd = offCommand;
        }
        public ushort IOA { get; set; }
        public ushort Address { get; set; }
        public ushort OnCmmd { get; set; }
        public ushort OffCmmd { get; set; }
    }

    /// <summary>
    /// DNP3 analog point with its dead band and gain.
    /// </summary>
    public class ConfigurationDataDNP3AnalogExtend
    {
        public ConfigurationDataDNP3AnalogExtend(string name, ushort index, float deadBand, float multiplier)
        {
            Index = index;
            DeadBand = deadBand;
            MultiPlayer = multiplier;
        }
        public ushort Index { get; set; }
        public float DeadBand { get; set; }
        public float MultiPlayer { get; set; }
    }

    /// <summary>
    /// DNP3 analog multiplier by address.
    /// </summary>
    public class ConfigurationDataDNP3AnalogMultiplier
    {
        public ConfigurationDataDNP3AnalogMultiplier(uint index, float value)
        {
            Index = index;
            Value = value;
        }
        public uint Index { get; set; }
        public float Value { get; set; }
    }

    /// <summary>
    /// One measure multiplier.
    /// </summary>
    public class ConfigurationDataMeasures
    {
        public ConfigurationDataMeasures(float value)
        {
            Value = value;
        }
        public float Value { get; set; }
    }
}
