using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// View model for one input item of a device configuration. It binds the item to one of the
    /// equipment's physical inputs and writes the chosen position both into the input entry at
    /// _ConfigurationItem.Position inside the file model and into the item's file template.
    /// </summary>
    public class ConfigurationItemInputBusinessCViewModel : ViewModelBase
    {
        #region Attributes
        private EquipmentData _EquipmentData;
        private ConfigurationItem _ConfigurationItem;
        private ConfigurationFileModel _ConfigurationFileModel;
        private ConfigurationFileItemModel _ConfigurationFileItemModel;
        private ConfigurationFileItemTemplateInput _ConfigurationFileItemTemplateInput;
        private bool _IndependentFile;
        private List<Input> _Inputs;
        private Input _SelectedInput;
        #endregion

        #region Constructor
        public ConfigurationItemInputBusinessCViewModel(ConfigurationItem configurationItem, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel, ConfigurationFileItemTemplateInput configurationFileItemTemplateInput, bool independentFile)
        {
            this.IsLoaded = false;
            this._ConfigurationItem = configurationItem;
            this._ConfigurationFileModel = configurationFileModel;
            this._ConfigurationFileItemTemplateInput = configurationFileItemTemplateInput;
            this._EquipmentData = equipmentData;
            this._IndependentFile = independentFile;
        }
        #endregion

        #region Events
        public event EventHandler LoadedItem;
        public event EventHandler ChangedItem;
        #endregion

        #region Properties
        public int Id { get { return this._ConfigurationItem.Id; } }
        public string ItemName { get { return this._ConfigurationItem.Name; } }
        public string TranslatedName { get { return this._ConfigurationItem.NameTranlated; } }
        public bool IsLoaded { get; set; }

        public ConfigurationItem SelectedConfigurationItem { get { return this._ConfigurationItem; } }

        public List<Input> Inputs
        {
            get { return this._Inputs; }
            set
            {
                this._Inputs = value;
                RaisePropertyChanged("Inputs");
            }
        }

        public Input SelectedInput
        {
            get { return this._SelectedInput; }
            set
            {
                this._SelectedInput = value;
                // The position goes to the device file entry and to the template, so both stay
                // equal. No input (none matches the stored position) leaves both as they were.
                if (this._ConfigurationFileItemModel != null && value != null)
                    this._ConfigurationFileItemModel.ConfigurationFileItemInputBusinessCModels[this._ConfigurationItem.Position].PhisicalInput = (ushort)value.Position;
                if (value != null)
                    this._ConfigurationFileItemTemplateInput.PhysicalInputPosition = value.Position;

                RaisePropertyChanged("SelectedInput");
                if (this.ChangedItem != null)
                {
                    this.ChangedItem(this, new EventArgs());
                }
            }
        }
        #endregion

        #region Methods
        public void InitData()
        {
            this.LoadInputs();

            // IsLoaded is set before LoadedItem is raised, so a handler that checks IsLoaded
            // already sees this item as loaded.
            this.IsLoaded = true;
            if (this.LoadedItem != null)
            {
                this.LoadedItem(this, new EventArgs());
            }
        }
        #endregion

        #region Helpers
        private void LoadInputs()
        {
            this.Inputs = this._EquipmentData.Inputs;

            // The configuration file item is found by the configuration's Criterion, as for the
            // outputs.
            this._ConfigurationFileItemModel = this._ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == this._ConfigurationItem.Configuration.Criterion).FirstOrDefault();

            // For a standalone template the position comes from the template; otherwise from the
            // device file entry. With none, the first input is chosen.
            int? position = null;
            if (this._IndependentFile)
                position = this._ConfigurationFileItemTemplateInput.PhysicalInputPosition;
            else if (this._ConfigurationFileItemModel != null)
                position = this._ConfigurationFileItemModel.ConfigurationFileItemInputBusinessCModels[this._ConfigurationItem.Position].PhisicalInput;

            if (position == null)
            {
                this.SelectedInput = this._Inputs.FirstOrDefault();
            }
            else
            {
                this.SelectedInput = this._Inputs.Where(x => x.Position == position.Value).FirstOrDefault();
            }
        }
        #endregion
    }
}
