namespace Dalnonia.SICom.App.Engine.Dto
{
    using System;

    /// <summary>
    /// Indica el tipo básico del grupo de ítems a leer.
    /// </summary>
    public enum DefinitionGroup
    {
        /// <summary>
        /// Ningún grupo.
        /// </summary>
        None = 0,

        // -- Grupos para Información General

        /// <summary>
        /// Grupo para identificar a la información general utilizada antes de la nueva tabla de definición.
        /// </summary>
        GeneralInfo,

        /// <summary>
        /// Indica que la información general se leerá de la tabla de Alias.
        /// </summary>
        GeneralInfoAlias,

        /// <summary>
        /// Grupo para identificar al serial del equipo.
        /// </summary>
        Serial,

        /// <summary>
        /// Grupo para identificar al identificador del equipo.
        /// </summary>
        Identifier,

        /// <summary>
        /// Identifica las medidas del equipo.
        /// </summary>
        Measure,

        /// <summary>
        /// Identifica las medidas del equipo B.
        /// </summary>
        MeasureB,        

        /// <summary>
        /// Identifica los estados del equipo.
        /// </summary>
        State,

        /// <summary>
        /// Identifica los estados del equipo B.
        /// </summary>
        StateB,

        /// <summary>
        /// Identifica los contadores del equipo A.
        /// </summary>
        CounterA,

        /// <summary>
        /// Identifica los contadores del equipo B.
        /// </summary>
        CounterB,

        /// <summary>
        /// Indica que se lee los contadores.
        /// </summary>
        CounterC,

        /// <summary>
        /// Indica que se lee los contadores.
        /// </summary>
        CounterF,

        /// <summary>
        /// Identifica los eventos del equipo A.
        /// </summary>
        EventA,

        /// <summary>
        /// Identifica los eventos del equipo B.
        /// </summary>
        EventB,

        /// <summary>
        /// Identifica los eventos del equipo G (Eventos).
        /// </summary>
        EventG,                

        /// <summary>
        /// Identifica las opciones de configuración de osciloperturbografía definidas en la tabla ESN_DefinitionPeriodOscil_t.
        /// </summary>
        OscilloA,

        /// <summary>
        /// Identifica las opciones de configuración de osciloperturbografía definidas en la tabla ESN_DefinitionOscilloCIR_t.
        /// </summary>
        OscilloB,

        /// <summary>
        /// Identifica las opciones de configuración de osciloperturbografía definidas en la tabla ESN_DefinitionConfigurationOscillo_t.
        /// </summary>
        OscilloC,

        /// <summary>
        /// Identifica las opciones de configuración de osciloperturbografía definidas en la tabla ESN_DefinitionConfigurationOscillo_t.
        /// </summary>
        OscilloD,

        /// <summary>
        /// Identifica las opciones de configuración de osciloperturbografía definidas en la tabla ESN_DefinitionOscilloCIR_t.
        /// </summary>
        OscilloE,

        /// <summary>
        /// Identifica las opciones de osciloperturbografía definidas en la tabla ESN_DefinitionOscillo_t.
        /// </summary>
        OscilloF,

        /// <summary>
        /// Identifica las opciones de osciloperturbografía definidas en la tabla ESN_DefinitionOscillo_t.
        /// </summary>
        OscilloG,

        /// <summary>
        /// Identifica los arreglos de parámetros del equipo definidos en la tabla ESN_DefinitionSettings_t.
        /// </summary>
        SettingA,

        /// <summary>
        /// Identifica los arreglos de parámetros del equipo definidos en la tabla ESN_SettingsArray_t.
        /// </summary>
        SettingF,

        /// <summary>
        /// Identifica los arreglos de parámetros del equipo definidos en la tabla ESN_Settings_t.
        /// </summary>
        SettingG,

        /// <summary>
        /// Identifica los arreglos de parámetros del equipo definidos en la subtabla ESN_Settings_t de la tabla ESN_SimplifiedCurveDataset_t.
        /// </summary>
        SettingH,

        /// <summary>
        /// From here on the groups carry no summaries. Their values follow in order, so inserting a
        /// member shifts every value after it.
        /// </summary>
        ConfigurationA,

        ConfigurationB,

        ConfigurationC,

        ConfigurationD,

        ConfigurationE,

        ConfigurationF,        

        /// <summary>
        /// Separate read and write groups exist for the F configuration.
        /// </summary>
        ReadConfigurationGeneralF,

        ReadConfigurationF,

        WriteConfigurationGeneralF,

        WriteConfigurationF,

        ConfigurationF_Access,

        ConfigurationFHMISetup,

        ConfigurationF_Hybrids,

        /// <summary>
        /// Hybrid configuration has its own read and write groups.
        /// </summary>
        ReadHybrid,

        WriteHybrid,

        FaultReportA,

        FaultReportF,      
        
        FaultReportG,

        FaultReportH, 

        FaultReportJ,

        /// <summary>
        /// NumberFaultReportG matches the CommandResponseNumberFaultG reply.
        /// </summary>
        NumberFaultReportF,            
        
        NumberFaultReportG,

        EventFault,

        DemandA,

        DemandF,

        DemandG,

        /// <summary>
        /// This group's name matches System.DateTime, so where both are in scope the type needs to
        /// be written in full.
        /// </summary>
        DateTime,

        Maneuver,

        ResetA,

        CurveHelpASetting,

        CurveHelpBSetting,

        ConfigurationStateA,

        ConfigurationChannelA,

        ConfigurationMeasureA,

        ConfigurationProtocol103A,

        ConfigurationProtocol104A,

        ConfigurationProtocol104ACounter,

        ConfigurationProtocol104AManeuver,

        ConfigurationProtocol104AMeasure,

        ConfigurationProtocol104AState,

        ConfigurationProtocolDNP3A,

        ConfigurationProtocolDNP3AState,

        ConfigurationProtocolDNP3AMeasure,

        ConfigurationProtocolDNP3BState,

        ConfigurationProtocolDNP3BMeasure,

        ConfigurationInputA,

        ConfigurationButtonA,

        ConfigurationManeuverA,

        ConfigurationLogicA,

        ConfigurationLogicB,

        SimulationA,

        SimulationMeasureA,

        SimulationStateA,

        /// <summary>
        /// Stops a running simulation. It sits after the simulation groups for measures and states.
        /// </summary>
        SimulationStop,

        /// <summary>
        /// Grupo para la lectura de eventos por tipo individual.
        /// </summary>
        FaultReportEventG,

        /// <summary>
        /// Grupo para la lectura de eventos por tipo individual.
        /// </summary>
        FaultReportEventJ,

        /// <summary>
        /// Grupo para la eliminación de los eventos por tipo.
        /// </summary>
        FaultReportDeleteG,

        /// <summary>
        /// Grupo para la eliminación de los eventos por tipo.
        /// </summary>
        FaultReportDeleteJ,

        /// <summary>
        /// Last member, so a new group added after it keeps all existing values unchanged.
        /// </summary>
        ConfigurationSettingA
    }
}
