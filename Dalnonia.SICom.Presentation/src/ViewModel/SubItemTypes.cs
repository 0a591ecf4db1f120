namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// ConfigurationAtomSubItem.Type values of the IEC 60870-5-104 atom editors: 1 the COT
    /// enum, 2 the ASDU type enum, 3 the function (FUN) range, 4 the information (INF) range,
    /// as the 103 and 104 binary editors test them.
    /// </summary>
    public enum DigitalEvent104TypeEnum
    {
        COT = 1,
        Type = 2,
        RangeFUN = 3,
        RangeINF = 4
    }

    /// <summary>
    /// ConfigurationAtomSubItem.Type values of the measure atom editor: the information
    /// sub-item gives the function code range (3), the measure sub-item the lower bound of the
    /// information code (4), in the numbering of the other atom editors.
    /// </summary>
    public enum SubItemTypes
    {
        Information = 3,
        Measure = 4
    }
}
