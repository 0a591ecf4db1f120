using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.Generic;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// View model for one configurable output line of a business E device. It works as
    /// ConfigurationItemOutputBusinessBViewModel and also marks when a change made after loading
    /// needs the device to be reset.
    /// </summary>
    public class ConfigurationItemOutputBusinessEViewModel : ConfigurationItemOutputBusinessBViewModel
    {
        public ConfigurationItemOutputBusinessEViewModel(ConfigurationItem configurationItem, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel, ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput, bool independentFile)
            : base(configurationItem, equipmentData, configurationFileModel, configurationFileItemTemplateOutput, independentFile)
        {
        }

        public ConfigurationItemOutputBusinessEViewModel(ConfigurationItem configurationItem, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel, List<ConfigurationItemMemoryModel> addresses, ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput, bool independentFile)
            : base(configurationItem, equipmentData, configurationFileModel, addresses, configurationFileItemTemplateOutput, independentFile)
        {
        }

        /// <summary>
        /// True once a change made after loading needs the device to be reset.
        /// </summary>
        public bool IsNeedReset
        {
            get { return _IsNeedReset; }
            set
            {
                _IsNeedReset = value;
                this.RaisePropertyChanged("IsNeedReset");
            }
        }
        private bool _IsNeedReset;

        /// <summary>
        /// Tiempo de pulso
        /// </summary>
        public override ushort TimePulse
        {
            get { return base.TimePulse; }
            set
            {
                // A pulse time changed after loading means the device needs a reset, as for the
                // outputs of business D.
                if (base.TimePulse != value && this.IsLoaded)
                    this.IsNeedReset = true;
                base.TimePulse = value;
            }
        }
    }
}
