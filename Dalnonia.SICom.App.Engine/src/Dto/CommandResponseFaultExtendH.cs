/*
 * Carries the header of one fault oscillography record in the H layout, with a status flag and
 * error text. It holds the shared channel, cycle, time and fault-type fields, then ten measures,
 * each preceded by a UInt32 index. FrecuencyCalculate converts the FrecuencyBis code to a
 * frequency.
 */
namespace Dalnonia.SICom.App.Engine.Dto
{
    using System;
    public class CommandResponseFaultExtendH
    {
        public bool IsCorrect { get; set; }
        public string ErrorDescription { get; set; }
        public ushort AnalogChannels { get; set; }
        public ushort DigialChannels { get; set; }
        public ushort FaultCycles { get; set; }
        public ushort TotalCycles { get; set; }
        public ushort SamplesCycles { get; set; }
        public ushort FaultRow { get; set; }
        public short Fault { get; set; }
        public ushort Frecuency { get; set; }
        public DateTime OscilloDateTime { get; set; }
        public string OscilloDateTimeCulture { get; set; }

        public string Reserved { get; set; }
        public string EquipmentIdentifier { get; set; }
        public ushort ActiveSettingGroup { get; set; }
        public string FaultType { get; set; }
        public UInt32 TripTime { get; set; }
        public UInt32 ClearingTime { get; set; }
        /// <summary>
        /// Index and value alternate field by field, MeasureIndex1 then Measure1 and so on up to
        /// 10. The G layout instead puts all values before all indexes.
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
        public UInt32 MeasureIndex9 { get; set; }
        public Single Measure9 { get; set; }
        public UInt32 MeasureIndex10 { get; set; }
        public Single Measure10 { get; set; }
        public Int32 Skew { get; set; }
        public Int32 FrecuencyBis { get; set; }
        /// <summary>
        /// Code 0 gives 60 and code 1 gives 50. Other values, including a literal 60, come back
        /// unchanged.
        /// </summary>
        public int FrecuencyCalculate
        {
            get
            {
                switch (FrecuencyBis)
                {
                    case 0:
                        return 60;
                    case 1:
                        return 50;
                    default:
                        return FrecuencyBis;
                }
            }
        }

        /// <summary>
        /// Kept independent of OscilloDateTime; nothing in this class keeps the two in step.
        /// </summary>
        public string FileNameDateTime { get; set; }

    }
}
