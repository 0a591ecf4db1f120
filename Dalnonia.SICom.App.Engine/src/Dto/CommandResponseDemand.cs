/*
 * Plain data holders filled by the caller. One describes a demand record with its date, the date
 * as culture text and six associated measures; the other describes an oscillography feature with a
 * channel, its unit and a scale. The only logic is in the measure text getters.
 */
#region using

using System;

#endregion

namespace Dalnonia.SICom.App.Engine.Dto
{
    public class CommandResponseDemand
    {
        #region Properties

        public bool IsCorrect { get; set; }

        public string ErrorDescription { get; set; }

        public ushort Antique { get; set; }

        public DateTime DemandDateTime { get; set; }
        public string DemandDataTimeCulture { get; set; }

        public float MeasureAsociated1 { get; set; }

        /// <summary>
        /// Each text getter formats the current value on every read with N2, so 1234.5 shows as
        /// "1,234.50" under an English culture.
        /// </summary>
        public string MeasureAsociated1Text { get { return this.MeasureAsociated1.ToString("N2"); } }

        public float MeasureAsociated2 { get; set; }

        public string MeasureAsociated2Text { get { return this.MeasureAsociated2.ToString("N2"); } }

        public float MeasureAsociated3 { get; set; }

        public string MeasureAsociated3Text { get { return this.MeasureAsociated3.ToString("N2"); } }

        public float MeasureAsociated4 { get; set; }

        public string MeasureAsociated4Text { get { return this.MeasureAsociated4.ToString("N2"); } }

        public float MeasureAsociated5 { get; set; }

        public string MeasureAsociated5Text { get { return this.MeasureAsociated5.ToString("N2"); } }

        public float MeasureAsociated6 { get; set; }

        public string MeasureAsociated6Text { get { return this.MeasureAsociated6.ToString("N2"); } }

        #endregion
    }

    public class CommandResponseOscilloFeature
    {
        #region Properties

        public bool IsCorrect { get; set; }

        public string ErrorDescription { get; set; }

        public int Feature { get; set; }

        public string ChannelType { get; set; }

        public string Channel { get; set; }

        public string ChannelUnity { get; set; }

        public float Scale { get; set; }

        #endregion
    }
}
