namespace Dalnonia.SICom.App.Engine
{
    /// <summary>
    /// Valores de ProductionEquipmentVersion.StatesType. None (0) es sin estados; 1 es la lista
    /// plana; los valores desde StateGializaGroup usan los grupos filtrados por versión.
    /// </summary>
    public enum StateType
    {
        None = 0,
        StateSelectedGroup = 2,
        StateGializaGroup,
        StateVGGroup,
        StateBitWiseVisibility
    }

    /// <summary>
    /// Valores de ProductionEquipmentVersion.CounterType. None (0) es sin contadores; 1 es la
    /// lista plana.
    /// </summary>
    public enum CounterType
    {
        None = 0,
        CounterSelectedGroup = 2,
        CounterGializaGroup,
        CounterVGPlataformaGroup
    }

    /// <summary>
    /// Valores de ProductionEquipmentVersion.MeasuresType. None (0) es sin medidas; 1 es la
    /// lista plana.
    /// </summary>
    public enum MeasureType
    {
        None = 0,
        MeasureSelectedGroup = 2,
        MeasureGializaGroup,
        MeasureVGGroup
    }

    /// <summary>
    /// Valores de ProductionEquipmentVersion.ConfigurationType, en orden: se comparan con
    /// mayor y menor que. 1 a 5 son las configuraciones de imagen (A, D, B, C, E); las de tablas
    /// empiezan en 6 (F, G, H).
    /// </summary>
    public enum ConfigurationType
    {
        None = 0,
        ConfigTable = 6,
        ConfigTable_NoHelp,
        ConfigTable_MoreItems,
        ConfigTable_NewHMI,
        ConfigNewHMI
    }

    public enum SettingType
    {
        None = 0
    }

    public enum EventType
    {
        None = 0
    }

    public enum HMISetupType
    {
        None = 0
    }

    public enum HasFaultReport
    {
        NonExistent = 0
    }

    public enum HasOscillo
    {
        NonExistent = 0
    }

    public enum HasDemand
    {
        NonExistent = 0
    }

    public enum HasChangeFields
    {
        NonExistent = 0
    }

    public enum HasCurveHelpType
    {
        NonExistent = 0
    }

    /// <summary>
    /// Tamaño del valor de un contador (Counter.SizeType).
    /// </summary>
    public enum SizeCounterType
    {
        ByteType = 0,
        StringType,
        ShortType
    }
}
