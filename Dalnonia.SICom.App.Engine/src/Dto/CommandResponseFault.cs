/*
 * Plain holder for an oscillography fault header filled by the caller. It carries channel and
 * cycle counts, the record time as a DateTime and as culture text, and a file name text. Its one
 * computed member maps the FrecuencyBis code to the working frequency.
 */
#region using

using System;

#endregion

namespace Dalnonia.SICom.App.Engine.Dto
{
    public class CommandResponseFault
    {
        #region Constructors and Destructors
        #endregion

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

        /// <summary>
        /// Desface respecto al tiempo universal
        /// </summary>
        public int Skew { get; set; }


        public int FrecuencyBis { get; set; }

        // Retorno de los Hz de funcionamiento del oscilografias
        public int FrecuencyCalculate
        {
            // Codes 0 and 1 map to 60 and 50, and any other value passes through unchanged, so
            // FrecuencyBis 25 gives 25.
            get
            {
                if (this.FrecuencyBis == 0) // valor baja pr defecto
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
