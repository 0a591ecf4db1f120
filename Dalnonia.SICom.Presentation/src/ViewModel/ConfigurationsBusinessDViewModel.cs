/*
 * Supplies the D-variant hooks of the shared configurations workspace: the definition group, the
 * collection that holds configuration responses, and a memory-address read drawn from a separate D
 * memory response collection. _MemoryAddresses joins the pieces. It goes into every configuration
 * view model built here and into the worker's online save, so the same address data serves both
 * editing and saving. The constructor only passes its arguments to the base class, and
 * AddFileTemplates is not overridden.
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
    /// Workspace for the configuration image of a business D device.
    /// </summary>
    public class ConfigurationsBusinessDViewModel : ConfigurationsBusinessBaseViewModel
    {
        #region Constructor
        public ConfigurationsBusinessDViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent)
            : base(ribbon, equipmentData, engine, requests, parent)
        {
        }
        #endregion

        #region Metodos Protegidos
        protected override DefinitionGroup ConfigurationGroup { get { return DefinitionGroup.ConfigurationD; } }

        protected override ObservableCollection<CommandResponse> ConfigurationOf(CommandResponses responses) { return responses.ResponseConfigurationD; }

        /// <summary>
        /// True pairs with MemoryOf below, which names the D memory responses as the source of the
        /// memory addresses.
        /// </summary>
        protected override bool ReadsMemoryAddresses { get { return true; } }

        protected override ObservableCollection<CommandResponse> MemoryOf(CommandResponses responses) { return responses.ResponseConfigurationMemoryD; }

        protected override ViewModelBase CreateConfiguration(Configuration configuration, string filter, FileConfigurationModel file, bool independentFile)
        {
            // Gets the file's output templates together with _MemoryAddresses; unlike the C
            // variant, no input template list is used.
            return new ConfigurationBusinessDViewModel(configuration, _EquipmentData, _ConfigurationFileModel, _MemoryAddresses, filter, file.ConfigurationItemOutputs, independentFile);
        }

        protected override void SaveConfigurationOnLineAsync(string fileName)
        {
            // Hands _MemoryAddresses to the worker along with the file models. _Nodes[0] must be
            // the equipment node, or the cast throws.
            _Worker.SaveConfigurationOnLineBusinessDAsync(fileName, _EquipmentData, _ConfigurationFileModel, _FileConfigurationModel, (EquipmentNodeViewModel)_Nodes[0], _MemoryAddresses);
        }
        #endregion
    }
}
