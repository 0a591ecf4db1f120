using System.Collections.Generic;

namespace Dalnonia.SICom.App.Engine.Dto
{
    /// <summary>
    /// Estructura de datatable Datos Correctos para el Oscillo
    /// </summary>
    public class CommandResponseOscilloDataRowF
    {
        private List<short> _DataAnalog;
        private List<uint> _DataDigital;

        public CommandResponseOscilloDataRowF()
        {
            // Both lists start empty here so the Add methods can append without null checks.
            this._DataAnalog = new List<short>();
            this._DataDigital = new List<uint>();
        }

        /// <summary>
        /// Identifica si se obtuvo los Datos Correctamente
        /// </summary>
        public bool IsCorrect { get; set; }

        /// <summary>
        /// Obtiene el texto del error si no se obtuvo la información correctamente
        /// </summary>
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Calcula la cantidad de Grupos Digitales de la muestra
        /// </summary>
        public int DigitalGroups
        {
            get
            {
                // Each added digital value counts as one group, so this returns the number of
                // AddDigitalData calls so far, and 0 on an empty row.
                if (this._DataDigital != null)
                {
                    return this._DataDigital.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Número de Fila a la que corresponde
        /// </summary>
        public int Row { get; set; }

        /// <summary>
        /// Agrega el dato al Oscillo
        /// </summary>
        /// <param name="data">Dato Analógico</param>
        public void AddAnalogData(short data)
        {
            this._DataAnalog.Add(data);
        }

        /// <summary>
        /// Obtiene el dato del Oscillo de acuerdo a un índice
        /// </summary>
        /// <param name="index">Índice del Dato</param>
        /// <returns>Dato Analógico</returns>
        public short GetAnalogData(int index)
        {
            // Indexes follow insertion order, so index 0 is the first value added. An index
            // outside 0 to count minus 1 throws ArgumentOutOfRangeException.
            return this._DataAnalog[index];
        }

        /// <summary>
        /// Agrega el dato del Oscillo
        /// </summary>
        /// <param name="data">Dato Digital</param>
        public void AddDigitalData(uint data)
        {
            // Duplicates are kept, and each call adds one more group.
            this._DataDigital.Add(data);
        }

        /// <summary>
        /// Obtiene el dato del Oscillo de acuerdo a un índice
        /// </summary>
        /// <param name="index">Índice del Dato</param>
        /// <returns>Dato Digital</returns>
        public uint GetDigitalData(int index)
        {
            // Indexes follow insertion order, as in GetAnalogData. An index at or beyond
            // DigitalGroups throws ArgumentOutOfRangeException.
            return this._DataDigital[index];
        }
    }
}
