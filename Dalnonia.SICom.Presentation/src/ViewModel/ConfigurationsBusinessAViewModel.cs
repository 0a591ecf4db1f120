/*
 * Fits the shared configuration workspace to business A devices. The base class queues the reads
 * and writes for ConfigurationA, takes image blocks from the ResponseConfigurationA responses and
 * calls back here to build editors and save the image. Memory addresses are not read, and a new
 * file holds only output templates, since both base defaults are kept.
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
    /// Workspace for the configuration image of a business A device.
    /// </summary>
    public class ConfigurationsBusinessAViewModel : ConfigurationsBusinessBaseViewModel
    {
        #region Constructor
        public ConfigurationsBusinessAViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent)
            : base(ribbon, equipmentData, engine, requests, parent)
        {
        }
        #endregion

        #region Metodos Protegidos
        protected override DefinitionGroup ConfigurationGroup { get { return DefinitionGroup.ConfigurationA; } }

        /// <summary>
        /// The base class looks up each block here by its position before copying it into the
        /// image.
        /// </summary>
        protected override ObservableCollection<CommandResponse> ConfigurationOf(CommandResponses responses) { return responses.ResponseConfigurationA; }

        protected override ViewModelBase CreateConfiguration(Configuration configuration, string filter, FileConfigurationModel file, bool independentFile)
        {
            // Receives empty templates when a node is selected, or a loaded file's templates on
            // import; only the output templates are passed on.
            return new ConfigurationBusinessAViewModel(configuration, _EquipmentData, _ConfigurationFileModel, filter, file.ConfigurationItemOutputs, independentFile);
        }

        protected override void SaveConfigurationOnLineAsync(string fileName)
        {
            // _Nodes[0] is the equipment node that LoadNode adds first, and
            // _FileConfigurationModel has just been built by SaveConfigurationToFile.
            _Worker.SaveConfigurationOnLineBusinessAAsync(fileName, _EquipmentData, _ConfigurationFileModel, _FileConfigurationModel, (EquipmentNodeViewModel)_Nodes[0]);
        }
        #endregion
    }
}
