/*
 * Wraps one input-type configuration item, offering the equipment's inputs as choices and storing
 * the chosen input's position in the item's file template. InitData must be called after handlers
 * are subscribed. It fills the choices, selects the input at the saved position (or the first
 * input when none is saved), marks the item loaded and raises LoadedItem. Every selection change
 * writes the template and raises ChangedItem, including the one made during InitData.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationTemplateItemInputBusinessCViewModel : ViewModelBase
    {
        #region Attributes
        private EquipmentData _EquipmentData;
        private ConfigurationItem _ConfigurationItem;
        private ConfigurationFileItemTemplateInput _ConfigurationFileItemTemplateInput;
        private List<Input> _Inputs;
        private Input _SelectedInput;
        #endregion

        #region Constructor
        public ConfigurationTemplateItemInputBusinessCViewModel(ConfigurationItem configurationItem, EquipmentData equipmentData, ConfigurationFileItemTemplateInput configurationFileItemTemplateInput)
        {
            // Stays false until InitData completes.
            this.IsLoaded = false;
            this._ConfigurationItem = configurationItem;
            this._ConfigurationFileItemTemplateInput = configurationFileItemTemplateInput;
            this._EquipmentData = equipmentData;
        }
        #endregion

        #region Events
        public event EventHandler LoadedItem;
        public event EventHandler ChangedItem;
        #endregion

        #region Properties
        /// <summary>
        /// The parent compares this id to avoid creating two children for one configuration item.
        /// </summary>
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
                // Writing the position straight into the template is what persists the choice. A
                // null value, for example when the equipment has no inputs or no input matches the
                // saved position, leaves no selection and the saved position as it was.
                if (value != null)
                    this._ConfigurationFileItemTemplateInput.PhysicalInputPosition = value.Position;

                RaisePropertyChanged("SelectedInput");
                // Fires on every assignment, null included, so the programmatic selection in
                // LoadInputs reports a change before IsLoaded is set and LoadedItem is raised.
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

            // Set before LoadedItem is raised, so a handler that checks IsLoaded already sees this
            // item as loaded.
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
            // Inputs shares the equipment's list instance; it is not a copy.
            this.Inputs = this._EquipmentData.Inputs;
            if (this._ConfigurationFileItemTemplateInput.PhysicalInputPosition == null)
            {
                // With no saved position, the first input is chosen, and the setter writes its
                // position into the template, so a fresh template holds a position after loading.
                // An empty list gives null and leaves the template unset.
                this.SelectedInput = this._Inputs.FirstOrDefault();
            }
            else
            {
                // Inputs are matched by their Position value, not by list index.
                this.SelectedInput = this._Inputs.Where(x => x.Position == this._ConfigurationFileItemTemplateInput.PhysicalInputPosition.Value).FirstOrDefault();
            }
        }
        #endregion
    }
}
