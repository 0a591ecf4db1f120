/*
 * Holds one decoded event record from a command response, together with a status flag and error
 * text. MeasureAsociatedText builds a display string from the measure's value, unit and
 * description.
 */
namespace Dalnonia.SICom.App.Engine.Dto
{
    using System;
    public class CommandResponseEvent
    {
        public bool IsCorrect { get; set; }
        public string ErrorDescription { get; set; }
        public ushort Antique { get; set; }
        public ushort Criterion { get; set; }
        public string StateAsociated { get; set; }
        public ushort EventId { get; set; }
        public string EventAsociated { get; set; }
        public ushort EventValue { get; set; }
        public float MeasureAsociated { get; set; }
        public DateTime EventDateTime { get; set; }
        public string EventDataTimeCulture { get; set; }
        public string Unit { get; set; }
        public string Description { get; set; }
        public int? Decimals { get; set; }

        /// <summary>
        /// Formats MeasureAsociated with the "N" format, using Decimals places when set, else the
        /// default float text. With Decimals 2, 2.5 becomes "2.50"; the separators depend on the
        /// current culture.
        /// </summary>
        public string MeasureAsociatedText { get
            {
                var result = this.Decimals.HasValue ? this.MeasureAsociated.ToString("N" + this.Decimals.ToString()) : this.MeasureAsociated.ToString();
                // Unit and description are appended only when the formatted value is not "-",
                // giving for example "2.50 kV - Phase A".
                if (result != "-")
                {
                    if (this.Unit != null)
                        result += " " + this.Unit;
                    if (this.Description != null)
                        result += " - " + this.Description;
                }
                return result;
            } 
        }

        public float? DataFloat { get; set; }
        public short? DataShort { get; set; }
    }
}
