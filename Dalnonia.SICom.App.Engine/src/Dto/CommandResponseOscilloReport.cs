/*
 * Plain holder for an oscillography report header, set by the caller. It carries channel and cycle
 * counts, the fault row, the record time and its culture text, the equipment identifier and a time
 * skew.
 */
#region using

using System;

#endregion

namespace Dalnonia.SICom.App.Engine.Dto
{
    public class CommandResponseOscilloReport
    {
        #region Properties

        public bool IsCorrect { get; set; }

        public string ErrorDescription { get; set; }

        public ushort AnalogChannels { get; set; }

        public ushort DigialChannels { get; set; }

        public ushort FaultCycles { get; set; }

        public ushort TotalCycles { get; set; }

        public ushort SamplesCycles { get; set; }

        public ushort FaultRow { get; set; }

        public Int16 Fault { get; set; }

        public ushort Frecuency { get; set; }

        public DateTime OscilloDateTime { get; set; }

        public string OscilloDateTimeCulture { get; set; }

        public string Reserved { get; set; }

        public string EquipmentIdentifier { get; set; }

        public int Skew { get; set; }


        public int FrecuencyBis { get; set; }

        // Retorno de los Hz de funcionamiento del oscilografias
        public int FrecuencyCalculate
        {
                // FrecuencyBis 0 yields 60 and 1 yields 50; every other value is returned
                // unchanged, so 50 stays 50.
                get
                {
                if (this.FrecuencyBis == 0)  // valor baja pr defecto
                    return 60;

                if (this.FrecuencyBis == 1) // Cambio de baja a alta
                    return 50;
               
                return this.FrecuencyBis;               
                }
        }

        public string FileNameDateTime { get; set; }

        #endregion
    }
}
