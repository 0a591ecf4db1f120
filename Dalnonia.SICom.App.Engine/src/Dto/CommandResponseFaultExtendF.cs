/*
 * Carries the header of one fault oscillography record in the F layout, with a status flag and
 * error text. It holds channel and cycle counts, the fault row and timestamp, trip and clearing
 * times and ten measures. FrecuencyCalculate turns the FrecuencyBis code into a frequency.
 */
namespace Dalnonia.SICom.App.Engine.Dto
{
    using System;
    public class CommandResponseFaultExtendF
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
        /// The ten measures are plain positional fields with no index attached, unlike the H
        /// layout, so readers must address each one by name.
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

        public Int32 Skew { get; set; }
        public Int32 FrecuencyBis { get; set; }
        /// <summary>
        /// Maps FrecuencyBis code 0 to 60 and code 1 to 50. Any other value passes through
        /// unchanged, so a raw 50 stays 50 and a 2 returns 2.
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

        public string FileNameDateTime { get; set; }
    }
}
