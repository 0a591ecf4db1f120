namespace Dalnonia.SICom.Presentation.Core
{
    public enum StatusSelector
    {
        /// <summary>
        /// Nenhuma seleção.
        /// </summary>
        None = 0,
        /// <summary>
        /// Habilita a comunicação.
        /// </summary>
        EnabledCom = 1,
        /// <summary>
        /// Desabilita a comunicação.
        /// </summary>
        DisabledCom = 2,
        /// <summary>
        /// Habilita o grupo de operações de configurações.
        /// </summary>
        EnableConfigurationOptions = 3,
        /// <summary>
        /// Desabilita o grupo de operações de configurações.
        /// </summary>
        DisableConfigurationOptions = 4,
        /// <summary>
        /// Habilita parcialmente o grupo de operações de configurações.
        /// </summary>
        EnablePartialConfigurationOptions = 5,
        /// <summary>
        /// Habilita o grupo de operações de ajustes.
        /// </summary>
        EnableSettingsOptions = 6,
        /// <summary>
        /// Desabilita o grupo de operações de ajustes.
        /// </summary>
        DisableSettingsOptions = 7,
        /// <summary>
        /// Habilita a operação de atualização de conteúdo do ajuste.
        /// </summary>
        EnableSettingsRefresh = 8,
        /// <summary>
        /// Desabilita a operação de atualização de conteúdo do ajuste.
        /// </summary>
        DisableSettingsRefresh = 9,
        /// <summary>
        /// Desabilita os recursos de importação e exportação de ajustes.
        /// </summary>
        DisableSettingsImportExport = 10,
        /// <summary>
        /// Habilita o grupo de operações de eventos.
        /// </summary>
        EnableEventsOptions = 11,
        /// <summary>
        /// Habilita parcialmente o grupo de operações de eventos.
        /// </summary>
        EnablePartialEventsOptions = 12,
        /// <summary>
        /// Desabilita o grupo de operações de eventos.
        /// </summary>
        DisableEventsOptions = 13,
        /// <summary>
        /// Habilita o grupo de operações de faltas.
        /// </summary>
        EnableFaultsOptions = 14,
        /// <summary>
        /// Desabilita o grupo de operações de faltas.
        /// </summary>
        DisabledFaultsOptions = 15,
        /// <summary>
        /// Habilita parcialmente o grupo de operações de faltas.
        /// </summary>
        EnablePartialFaultsOptions = 16,
        /// <summary>
        /// Habilita o grupo de operações de oscilogramas.
        /// </summary>
        EnableOscillosOptions = 17,
        /// <summary>
        /// Desabilita o grupo de operações de oscilogramas.
        /// </summary>
        DisabledOscillosOptions = 18,
        /// <summary>
        /// Habilita parcialmente o grupo de operações de oscilogramas.
        /// </summary>
        EnablePartialOscillosOptions = 19,
        /// <summary>
        /// Habilita o grupo de operações de medições de demanda.
        /// </summary>
        EnableDemandsOptions = 20,
        /// <summary>
        /// Habilita parcialmente o grupo de operações de medições de demanda.
        /// </summary>
        EnablePartialDemandsOptions = 21,
        /// <summary>
        /// Desabilita o grupo de operações de medições de demanda.
        /// </summary>
        DisabledDemandsOptions = 22,
        /// <summary>
        /// Desabilita a operação de comunicação sem a seleção de um arquivo.
        /// </summary>
        DisabledComForFileMode = 23,
        /// <summary>
        /// Habilita a operação de comunicação em arquivos.
        /// </summary>
        EnabledComForFileMode = 24,
        /// <summary>
        /// Desabilita a operação de ajustes de um arquivo.
        /// </summary>
        DisableSettingsFileOptions = 25,
        /// <summary>
        /// Habilita a operação de ajustes de um arquivo.
        /// </summary>
        EnableSettingsFileOptions = 26,
        /// <summary>
        /// Desabilita a operação de configurações de um arquivo.
        /// </summary>
        DisableConfigurationsFileOptions = 27,
        /// <summary>
        /// Habilita a operação de confiurações de um arquivo.
        /// </summary>
        EnableConfigurationsFileOptions = 28,
        /// <summary>
        /// Desabilita a opções de exibição de men textura exibição das curvas.
        /// </summary>
        DisableCurveHelpOptions = 29,
        /// <summary>
        /// Habilita a opções de exibição da texturas da exibição das curvas.
        /// </summary>
        EnableCurveHelpOptions = 30,
        /// <summary>
        /// Desabilita o menu de estados.
        /// </summary>
        DisableStateOptions = 31,
        /// <summary>
        /// Habilita o menu de estados.
        /// </summary>
        EnableStateOptions = 32,
        /// <summary>
        /// Habilita parcialmente o grupo de operações de estados.
        /// </summary>
        EnablePartialSateOptions = 33,
        /// <summary>
        /// Habilita a operação de cadastro do modelo do perfil.
        /// </summary>
        EnableProfileModel = 34,
        /// <summary>
        /// Desabilita o menu de canais.
        /// </summary>
        DisableChannelOptions = 35,
        /// <summary>
        /// Habilita o menu de canais.
        /// </summary>
        EnableChannelOptions = 36,
        /// <summary>
        /// Desabilita o grupo de operações de medições.
        /// </summary>
        DisableMeasureOptions = 37,
        /// <summary>
        /// Habilita o grupo de operações de medições.
        /// </summary>
        EnableMeasureOptions = 38,
        /// <summary>
        /// Desabilita o grupo de operações de simulações.
        /// </summary>
        DisableSimulationOptions = 39,
        /// <summary>
        /// Habilita parcialmente o grupo de operações de simulações.
        /// </summary>
        EnablePartialSimulationOptions = 40,
        /// <summary>
        /// Habilita o grupo de operações de simulações.
        /// </summary>
        EnableSimulationOpitons = 41,
    }
}
