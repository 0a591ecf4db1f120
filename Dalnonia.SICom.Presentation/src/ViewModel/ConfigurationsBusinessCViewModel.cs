/*
 * Supplies the C-variant hooks of ConfigurationsBusinessBaseViewModel: its definition group, the
 * response collection for C configurations, an empty list of input templates for each file model,
 * the view model built for each configuration, and the online save done by the worker. The
 * constructor only passes its arguments to the base class. The input list that AddFileTemplates
 * puts on a file model is the same list that CreateConfiguration later hands on, so the file model
 * carries it from one hook to the next.
 */
using System.Collections.Generic;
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
    /// Workspace for the configuration image of a business C device.
    /// </summary>
    public class ConfigurationsBusinessCViewModel : ConfigurationsBusinessBaseViewModel
    {
        #region Constructor
        public ConfigurationsBusinessCViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent)
            : base(ribbon, equipmentData, engine, requests, parent)
        {
        }
        #endregion

        #region Metodos Protegidos
        protected override DefinitionGroup ConfigurationGroup { get { return DefinitionGroup.ConfigurationC; } }

        protected override ObservableCollection<CommandResponse> ConfigurationOf(CommandResponses responses) { return responses.ResponseConfigurationC; }

        protected override void AddFileTemplates(FileConfigurationModel file)
        {
            // Starts empty and replaces any earlier list; CreateConfiguration passes
            // file.ConfigurationItemInputs to each view model it builds for this file.
            file.ConfigurationItemInputs = new List<ConfigurationFileItemTemplateInput>();
        }

        protected override ViewModelBase CreateConfiguration(Configuration configuration, string filter, FileConfigurationModel file, bool independentFile)
        {
            return new ConfigurationBusinessCViewModel(configuration, _EquipmentData, _ConfigurationFileModel, filter, file.ConfigurationItemOutputs, file.ConfigurationItemInputs, independentFile);
        }

        protected override void SaveConfigurationOnLineAsync(string fileName)
        {
            // _Nodes[0] must already be the equipment node, because the cast to
            // EquipmentNodeViewModel throws otherwise. Unlike D and E, no memory addresses are
            // passed.
            _Worker.SaveConfigurationOnLineBusinessCAsync(fileName, _EquipmentData, _ConfigurationFileModel, _FileConfigurationModel, (EquipmentNodeViewModel)_Nodes[0]);
        }
        #endregion
    }
}
