/*
 * Plain data record for one extended fault read-out: a validity flag and error text, channel,
 * cycle and sample counts, fault row and code, a frequency value, an oscillography timestamp with
 * a text form, equipment and setting-group details, and eight index/value measure pairs. It has no
 * logic, so each property keeps its type's default (0, null or DateTime.MinValue) until assigned.
 */
namespace Dalnonia.SICom.App.Engine.Dto
{
    using System;
    /// <summary>
    /// Extended fault record without trip or clearing times, skew, or frequency code; unlike F, G
    /// and H, the channel count here is spelled DigitalChannels.
    /// </summary>
    public class CommandResponseFaultExtendJ
    {
        public bool IsCorrect { get; set; }
        public string ErrorDescription { get; set; }
        public ushort AnalogChannels { get; set; }
        public ushort DigitalChannels { get; set; }
        public ushort FaultCycles { get; set; }
        public ushort TotalCycles { get; set; }
        public ushort SamplesCycles { get; set; }
        public ushort FaultRow { get; set; }
        /// <summary>
        /// Fault is a signed short while the counts around it are unsigned, so it can hold negative
        /// values.
        /// </summary>
        public short Fault { get; set; }
        public ushort Frecuency { get; set; }
        public DateTime OscilloDateTime { get; set; }
        public string OscilloDateTimeCulture { get; set; }

        public string Reserved { get; set; }
        public string EquipmentIdentifier { get; set; }
        public ushort ActiveSettingGroup { get; set; }
        public string FaultType { get; set; }
        /// <summary>
        /// The eight measures are flat numbered pairs rather than a collection, so code that walks
        /// them must name each pair, e.g. MeasureIndex3 with Measure3.
        /// </summary>
        public UInt32 MeasureIndex1 { get; set; }
        public Single Measure1 { get; set; }
        public UInt32 MeasureIndex2 { get; set; }
        public Single Measure2 { get; set; }
        public UInt32 MeasureIndex3 { get; set; }
        public Single Measure3 { get; set; }
        public UInt32 MeasureIndex4 { get; set; }
        public Single Measure4 { get; set; }
        public UInt32 MeasureIndex5 { get; set; }
        public Single Measure5 { get; set; }
        public UInt32 MeasureIndex6 { get; set; }
        public Single Measure6 { get; set; }
        public UInt32 MeasureIndex7 { get; set; }
        public Single Measure7 { get; set; }
        public UInt32 MeasureIndex8 { get; set; }
        public Single Measure8 { get; set; }

        public string FileNameDateTime { get; set; }
    }
}
