/*
 * Supplies the E-variant hooks of the shared configurations workspace: definition group,
 * configuration and memory response collections, a memory-address read, a new demand template on
 * each file model, the E configuration view model and the E online save. AddFileTemplates and
 * CreateConfiguration work as a pair. The demand template placed on the file model is the one
 * later passed to each view model, and _MemoryAddresses is shared between editing and saving.
 */
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.ViewModelNode;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Workspace for the configuration image of a business E device.
    /// </summary>
    public class ConfigurationsBusinessEViewModel : ConfigurationsBusinessBaseViewModel
    {
        #region Constructor
        public ConfigurationsBusinessEViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent)
            : base(ribbon, equipmentData, engine, requests, parent)
        {
        }
        #endregion

        #region Metodos Protegidos
        protected override DefinitionGroup ConfigurationGroup { get { return DefinitionGroup.ConfigurationE; } }

        protected override ObservableCollection<CommandResponse> ConfigurationOf(CommandResponses responses) { return responses.ResponseConfigurationE; }

        protected override bool ReadsMemoryAddresses { get { return true; } }

        protected override ObservableCollection<CommandResponse> MemoryOf(CommandResponses responses) { return responses.ResponseConfigurationMemoryE; }

        protected override void AddFileTemplates(FileConfigurationModel file)
        {
            // Each call replaces any demand template already on this file with a new one; view
            // models built afterwards get this new instance.
            file.ConfigurationItemDemand = new ConfigurationFileItemTemplateDemand();
        }

        protected override ViewModelBase CreateConfiguration(Configuration configuration, string filter, FileConfigurationModel file, bool independentFile)
        {
            // Combines the file's output templates, the demand template set by AddFileTemplates
            // and the memory addresses read for this device.
            return new ConfigurationBusinessEViewModel(configuration, _EquipmentData, _ConfigurationFileModel, _MemoryAddresses, filter, file.ConfigurationItemOutputs, file.ConfigurationItemDemand, independentFile);
        }

        protected override void SaveConfigurationOnLineAsync(string fileName)
        {
            // Same shape as the D save but calls the E worker method; _Nodes[0] has to be the
            // equipment node.
            _Worker.SaveConfigurationOnLineBusinessEAsync(fileName, _EquipmentData, _ConfigurationFileModel, _FileConfigurationModel, (EquipmentNodeViewModel)_Nodes[0], _MemoryAddresses);
        }
        #endregion
    }
}
