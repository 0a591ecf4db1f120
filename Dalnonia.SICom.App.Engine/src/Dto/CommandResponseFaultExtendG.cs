/*
 * Carries the header of one fault oscillography record in the G layout, with a status flag and
 * error text. It adds fault distance, impedance and a fault code to the fields shared with F, and
 * holds sixteen measures followed by sixteen index fields. FrecuencyCalculate converts the
 * FrecuencyBis code to a frequency.
 */
namespace Dalnonia.SICom.App.Engine.Dto
{
    using System;
    public class CommandResponseFaultExtendG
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
        /// These fault location values appear only in this layout, not in the F or H records.
        /// </summary>
        public Single FaultDistance { get; set; }
        public Single FaultImpedance { get; set; }
        public string FaultCode { get; set; }

        /// <summary>
        /// The measures and the IndexMeasure fields below come as two separate blocks of sixteen
        /// named fields rather than arrays. Any code that fills or reads them must touch each one
        /// by name.
        /// </summary>
        public Single Measure1 { get; set; }
        public Single Measure2 { get; set; }
        public Single Measure3 { get; set; }
        public Single Measure4 { get; set; }
        public Single Measure5 { get; set; }
        public Single Measure6 { get; set; }
        public Single Measure7 { get; set; }
        public Single Measure8 { get; set; }
        public Single Measure9 { get; set; }
        public Single Measure10 { get; set; }
        public Single Measure11 { get; set; }
        public Single Measure12 { get; set; }
        public Single Measure13 { get; set; }
        public Single Measure14 { get; set; }
        public Single Measure15 { get; set; }
        public Single Measure16 { get; set; }
        /// <summary>
        /// These indexes are ushort, narrower than the UInt32 MeasureIndex fields of the H layout.
        /// </summary>
        public ushort IndexMeasure1 { get; set; }
        public ushort IndexMeasure2 { get; set; }
        public ushort IndexMeasure3 { get; set; }
        public ushort IndexMeasure4 { get; set; }
        public ushort IndexMeasure5 { get; set; }
        public ushort IndexMeasure6 { get; set; }
        public ushort IndexMeasure7 { get; set; }
        public ushort IndexMeasure8 { get; set; }
        public ushort IndexMeasure9 { get; set; }
        public ushort IndexMeasure10 { get; set; }
        public ushort IndexMeasure11 { get; set; }
        public ushort IndexMeasure12 { get; set; }
        public ushort IndexMeasure13 { get; set; }
        public ushort IndexMeasure14 { get; set; }
        public ushort IndexMeasure15 { get; set; }
        public ushort IndexMeasure16 { get; set; }
        public Int32 Skew { get; set; }
        public Int32 FrecuencyBis { get; set; }
        /// <summary>
        /// Uses the same mapping as the F layout: code 0 yields 60, code 1 yields 50, and any other
        /// value, such as 25, is returned as is.
        /// </summary>
        public int FrecuencyCalculate { get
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
        /// This text is stored on its own and is not derived from OscilloDateTime anywhere in this
        /// class.
        /// </summary>
        public string FileNameDateTime { get; set; }
    }
}
