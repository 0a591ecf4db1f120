using System.Collections.Generic;
using System.Linq;

using Dalnonia.SICom.Infrastructure.Resources;
using System.Collections.ObjectModel;

namespace Dalnonia.SICom.App.Engine.Dto
{
    public partial class CommandResponses : List<CommandResponse>
    {
        /// <summary>
        /// Obtiene las respuestas a mostrar de parámetros Modo Ajuste para el grupo F
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseSettingsF { get { return new ObservableCollection<CommandResponse>((from x in this.ToList().Where(x => x.Group == DefinitionGroup.SettingF) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de parámetros Modo Ajuste para el grupo G
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseSettingsG { get { return new ObservableCollection<CommandResponse>((from x in this.ToList().Where(x => x.Group == DefinitionGroup.SettingG) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de parámetros Modo Ajuste para el grupo H
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseSettingsH { get { return new ObservableCollection<CommandResponse>((from x in this.ToList().Where(x => x.Group == DefinitionGroup.SettingH) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de parámetros Modo Configuracion para el grupo A
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseConfigurationA { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.ConfigurationA) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de parámetros Modo Configuracion para el grupo B
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseConfigurationB { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.ConfigurationB).Where(x => !x.DataInt32.HasValue) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de parámetros Modo Configuracion para el grupo C
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseConfigurationC { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.ConfigurationC).Where(x => !x.DataInt32.HasValue) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de parámetros Modo Configuracion para el grupo D
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseConfigurationD { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.ConfigurationD).Where(x => !x.DataInt32.HasValue) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de parámetros Modo Configuracion para el grupo E
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseConfigurationE { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.ConfigurationE).Where(x => !x.DataInt32.HasValue) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de parámetros Modo Configuracion para el grupo B (Memoria)
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseConfigurationMemoryB { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.ConfigurationB).Where(x => x.DataInt32.HasValue) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de parámetros Modo Configuracion para el grupo D (Memoria)
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseConfigurationMemoryD { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.ConfigurationD).Where(x => x.DataInt32.HasValue) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de parámetros Modo Configuracion para el grupo E (Memoria)
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseConfigurationMemoryE { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.ConfigurationE).Where(x => x.DataInt32.HasValue) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de eventos grupo A
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseEventsA { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.EventA) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de eventos grupo B
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseEventsB { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.EventB) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de eventos grupo G
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseEventsG { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.EventG) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de faltas grupo A
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseFaultsA { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.FaultReportA) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de faltas grupo F
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseFaultsF { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.FaultReportF) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de faltas grupo G
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseFaultsG { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.FaultReportG) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Removes every response of group FaultReportG, whatever its PackageName, so both
        /// ResponseFaultsG and the entries that would carry the fault-events package name in that
        /// group become empty. It does not touch FaultReportEventG, which ResponseFaultEventsG
        /// reads, nor NumberFaultReportG, which ResponseFaultsG does not cover. Clearing reports
        /// without clearing counts leaves the count view showing values from the earlier read.
        /// Collections already taken from ResponseFaultsG are separate copies and keep their items.
        /// Only the next read of the property reflects the removal. An empty group is not an error:
        /// nothing is removed and the returned count is discarded.
        /// </summary>
        public void ClearResponseFaultsG() { this.RemoveAll(x => x.Group == DefinitionGroup.FaultReportG); }
        /// <summary>
        /// Obtiene las respuestas a mostrar de faltas grupo H
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseFaultsH { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.FaultReportH) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de número de faltas grupo F
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseNumberFaultsF { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.NumberFaultReportF) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de número de faltas grupo G
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseNumberFaultsG { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.NumberFaultReportG) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Removes only the fault-count responses of group NumberFaultReportG. The fault reports
        /// themselves (FaultReportG) and the fault events (FaultReportEventG) are separate groups
        /// and stay in the list until their own clear methods run. As with the other clear methods,
        /// existing ObservableCollection instances from ResponseNumberFaultsG are not updated and
        /// must be fetched again. Calling this when no such entry exists does nothing.
        /// </summary>
        public void ClearResponseNumberFaultsG() { this.RemoveAll(x => x.Group == DefinitionGroup.NumberFaultReportG); }
        /// <summary>
        /// Obtiene las respuestas a mostrar de Faltas Eventos grupo A
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseFaultEventsA { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.FaultReportA).Where(x => x.PackageName == General.IdentifierPackageFaultEvents) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de Faltas Eventos grupo F
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseFaultEventsF { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.FaultReportF).Where(x => x.PackageName == General.IdentifierPackageFaultEvents) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de Faltas Eventos grupo G
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseFaultEventsG { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.FaultReportEventG).Where(x => x.PackageName == General.IdentifierPackageFaultEvents) orderby x.Position select x).ToList()); } }
        public void ClearResponseFaultEventsG() { this.RemoveAll(x => x.Group == DefinitionGroup.FaultReportEventG); }
        /// <summary>
        /// Obtiene las respuestas a mostrar de Faltas Eventos grupo H
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseFaultEventsH { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.FaultReportH).Where(x => x.PackageName == General.IdentifierPackageFaultEvents) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de información oscilografica A
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseOscilloA { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.OscilloA) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de información oscilografica B
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseOscilloB { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.OscilloB) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de información oscilografica C
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseOscilloC { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.OscilloC) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de información oscilografica D
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseOscilloD { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.OscilloD) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de información oscilografica E
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseOscilloE { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.OscilloE) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de información oscilografica F
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseOscilloF { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.OscilloF) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de información oscilografica G
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseOscilloG { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.OscilloG) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de informacion oscilografica grupo A
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseFeaturesOscilloA { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.OscilloA).Where(x => x.PackageName == General.IdentifierPackageOscilloFeatures) orderby x.Position select x).ToList()); } }

        /// <summary>
        /// Obtiene las respuestas a mostrar de informacion oscilografica grupo B
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseFeaturesOscilloB { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.OscilloB).Where(x => x.PackageName == General.IdentifierPackageOscilloFeatures) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de informacion oscilografica grupo C
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseFeaturesOscilloC { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.OscilloC).Where(x => x.PackageName == General.IdentifierPackageOscilloFeatures) orderby x.Position select x).ToList()); } }
        /// <summary>
        /// Obtiene las respuestas a mostrar de informacion oscilografica grupo D
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseFeaturesOscilloD { get { return new ObservableCollection<CommandResponse>((from x in this.Where(x => x.Group == DefinitionGroup.OscilloD).Where(x => x.PackageName == General.IdentifierPackageOscilloFeatures) orderby x.Position select x).ToList()); } }
    }
}
