namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// Curve help tokens of the definitions. A SettingItem's CurveToken tells which curve input
    /// the item holds (Curve to CurentStPk); a SettingEnumItem's CurveItemToken tells which curve
    /// the chosen enum value selects (IEC 60255-3 and ANSI curves). The values are those stored in
    /// the definitions database.
    /// </summary>
    public enum CurveRefLogicEnum
    {
        Curve = 1,
        TimeDial = 2,
        Tap = 3,
        CTPrimary = 4,
        CTSecundary = 5,
        CurentSetting = 6,
        CurentStPk = 7,
        IEC60255_3Standard_Inverse = 8,
        IEC60255_3Very_Inverse = 9,
        IEC60255_3Extremely_Inverse = 10,
        ANSI_ImQiuckTime_Inverse = 11,
        ANSI_Short_Time_Inverse = 12,
        ANSI_Long_Time_Inverse = 13,
        ANSI_Moderately_InverseAndVery_Inverse = 14
    }
}
