using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    ///   Represents the item of a configuration template of a business E device. It works as
    ///   ConfigurationTemplateItemOutputBusinessBViewModel.
    /// </summary>
    public class ConfigurationTemplateItemOutputBusinessEViewModel : ConfigurationTemplateItemOutputBusinessBViewModel
    {
        #region Constructor - Destructor
        /// <summary>
        /// Builds only the title from the output type. The lists and selections stay empty until
        /// InitData runs.
        /// </summary>
        public ConfigurationTemplateItemOutputBusinessEViewModel(ConfigurationItem configurationItem,
                                                        EquipmentData equipmentData, 
                                                        ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput)
            : base(configurationItem, equipmentData, configurationFileItemTemplateOutput)
        {
        }
        #endregion
    }
}
