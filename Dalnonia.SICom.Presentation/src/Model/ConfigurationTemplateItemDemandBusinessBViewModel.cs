using System;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// ViewModel for the item demans.
    /// </summary>
    public class ConfigurationTemplateItemDemandBusinessBViewModel : ViewModelBase
    {
        #region Variables

        /// <summary>
        /// Passed in by the parent and never read in this class.
        /// </summary>
        private EquipmentData _EquipmentData;
        private ConfigurationItem _ConfigurationItem;

        private ConfigurationFileItemTemplateDemand _ConfigurationFileItemTemplateDemand;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize the viewmodel with the data to show.
        /// </summary>
        /// <param name="configurationItem">Data to load.</param>
        /// <param name="configurationFileItemTemplateDemand">Configuration file demand item</param>
        /// <param name="equipmentData">Equipment data with configurations</param>
        public ConfigurationTemplateItemDemandBusinessBViewModel(ConfigurationItem configurationItem, EquipmentData equipmentData,
            ConfigurationFileItemTemplateDemand configurationFileItemTemplateDemand)
        {
            _ConfigurationItem = configurationItem;
            _ConfigurationFileItemTemplateDemand = configurationFileItemTemplateDemand;
            _EquipmentData = equipmentData;
        }
        #endregion

        #region Events
        /// <summary>
        /// The item has load all of its data.
        /// </summary>
        public event EventHandler LoadedItem;

        /// <summary>
        /// Raised when the item does somethinig that cause a changes in
        /// the template.
        /// </summary>
        public event EventHandler ChangedItem;

        #endregion

        #region Properties

        /// <summary>
        /// Item's id
        /// </summary>
        public int Id { get { return _ConfigurationItem.Id; } }

        /// <summary>
        /// Name of the item.
        /// </summary>
        public String ItemName { get { return _ConfigurationItem.Name; } }

        /// <summary>
        /// Translated name of the item.
        /// </summary>
        public String TranslatedName { get { return _ConfigurationItem.NameTranlated; } }

        /// <summary>
        /// Level value.
        /// </summary>
        public UInt16 LevelDemand
        {
            set
            {
                // The value is written straight into the shared template demand object. Here that
                // is the same object the parent holds, so the edit goes into the template without
                // any copy.
                _ConfigurationFileItemTemplateDemand.Level = value;

                RaisePropertyChanged("LevelDemand");

                // ChangedItem fires on every set, even when the value stays the same, so the
                // parent reports a template change each time.
                if (ChangedItem != null)
                {
                    ChangedItem(this, new EventArgs());
                }
            }
            get { return _ConfigurationFileItemTemplateDemand.Level; }
        }

        /// <summary>
        /// Time value.
        /// </summary>
        public UInt16 TimeDemand
        {
            set
            {
                // Same rule as LevelDemand. The write goes to the shared template object and
                // ChangedItem always fires.
                _ConfigurationFileItemTemplateDemand.Time = value;

                RaisePropertyChanged("TimeDemand");

                if (ChangedItem != null)
                {
                    ChangedItem(this, new EventArgs());
                }
            }

            get { return _ConfigurationFileItemTemplateDemand.Time; }
        }
        #endregion

        #region Public

        /// <summary>
        /// Init all the data of the viewmodel and 
        /// Rise the loaded item event.
        /// </summary>
        public void InitData()
        {
            // Nothing is loaded asynchronously, so LoadedItem is raised at once, during the
            // InitData call itself.
            if (LoadedItem != null)
            {
                LoadedItem(this, new EventArgs());
            }
        }

        #endregion
    }
}
