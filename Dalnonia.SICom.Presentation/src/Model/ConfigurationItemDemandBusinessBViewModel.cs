/*
 * Holds the level and time demand values of one configuration item and keeps the configuration
 * file model and the item's template in step with them. InitData must run first: it finds the file
 * item whose Criterion matches the item's configuration, loads both values, marks the object
 * loaded and raises LoadedItem. After that, each change to LevelDemand or TimeDemand is written
 * into the first demand entry of that file item when one was found. It is always written into the
 * template and then reported through ChangedItem.
 */
using System;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>Item de demanda: parametros de nivel y tiempo que el usuario puede modificar</summary>
    public class ConfigurationItemDemandBusinessBViewModel : ViewModelBase
    {
        private EquipmentData _EquipmentData;
        private ConfigurationItem _ConfigurationItem;
        private ConfigurationFileItemTemplateDemand _ConfigurationFileItemTemplateDemand;
        private ConfigurationFileModel _ConfigurationFileModel;
        private Boolean _IndependentFile;
        /// <summary>
        /// Null until InitData finds a file item with a matching Criterion; while it is null, the
        /// setters update only the template.
        /// </summary>
        private ConfigurationFileItemModel _ConfigurationFileItemModel;
        /// <summary>
        /// UInt16, so both demand values range from 0 to 65535.
        /// </summary>
        private UInt16 _LevelDemand;
        private UInt16 _TimeDemand;

        public ConfigurationItemDemandBusinessBViewModel(
            ConfigurationItem configurationItem,
            EquipmentData equipmentData,
            ConfigurationFileModel configurationFileModel,
            ConfigurationFileItemTemplateDemand configurationFileItemTemplateDemand,
            Boolean independentFile)
        {
            //get item data
            this.IsLoaded = false;
            this._ConfigurationItem = configurationItem;
            this._ConfigurationFileModel = configurationFileModel;
            this._ConfigurationFileItemTemplateDemand = configurationFileItemTemplateDemand;
            this._EquipmentData = equipmentData;
            this._IndependentFile = independentFile;
        }

        public event EventHandler LoadedItem;
        public event EventHandler ChangedItem;

        /// <summary>Id</summary>
        public Int32 Id { get { return this._ConfigurationItem.Id; } }
        /// <summary>Item name</summary>
        public String ItemName { get { return this._ConfigurationItem.Name; } }
        /// <summary>Translated name</summary>
        public String TranslatedName { get { return this._ConfigurationItem.NameTranlated; } }

        /// <summary>Object is loaded</summary>
        public Boolean IsLoaded { get; set; }
        /// <summary>Level Demand</summary>
        public UInt16 LevelDemand
        {
            get { return this._LevelDemand; }
            set
            {
                this._LevelDemand = value;
                this.RaisePropertyChanged("LevelDemand");

                // Before InitData, or when no file item matches, only the template and the
                // listeners receive the new value.
                if (this._ConfigurationFileItemModel != null)
                {
		            this._ConfigurationFileItemModel.ConfigurationFileItemDemandModels[0].Level = value;
                }
                this._ConfigurationFileItemTemplateDemand.Level = value;
                // ChangedItem is raised on every assignment, including those made while InitData
                // loads the values, not only on user edits.
                if (this.ChangedItem != null) this.ChangedItem(this, new EventArgs());
            }
        }
        /// <summary>Time Demand</summary>
        public UInt16 TimeDemand
        {
            get { return this._TimeDemand; }
            set
            {
                this._TimeDemand = value;
                this.RaisePropertyChanged("TimeDemand");
                
                if (this._ConfigurationFileItemModel != null)
                {
                    this._ConfigurationFileItemModel.ConfigurationFileItemDemandModels[0].Time = value;
                }
                this._ConfigurationFileItemTemplateDemand.Time = value;
                if (this.ChangedItem != null) this.ChangedItem(this, new EventArgs());                
            }
        }

        /// <summary>Carga los datos</summary>
        public void InitData()
        {
            // FirstOrDefault takes the first file item with a matching Criterion, or null when
            // none matches.
            this._ConfigurationFileItemModel = this._ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == this._ConfigurationItem.Configuration.Criterion).FirstOrDefault();
            //demand level
            this.LoadDemandLevel();
            //demand time
            this.LoadDemandTime();

            // IsLoaded is set before LoadedItem is raised, so a listener that checks all items
            // sees this one as loaded.
            this.IsLoaded = true;
            if (this.LoadedItem != null) this.LoadedItem(this, new EventArgs());
        }
        /// <summary>Load Demand Level</summary>
        private void LoadDemandLevel()
        {
            // With an independent file the template is the source. A template Level of 5 becomes
            // LevelDemand 5, and the setter copies 5 back into the file item if one was found.
            // Assigning through the property also raises ChangedItem during loading.
            if (this._IndependentFile == true)
            {
                this.LevelDemand = this._ConfigurationFileItemTemplateDemand.Level;
            }
            else
            {
                // Otherwise the file model is the source, and the template is overwritten with its
                // value, or with 0 when no file item matches the Criterion.
                var itemDemand = this._ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == this._ConfigurationItem.Configuration.Criterion).FirstOrDefault();
                if (itemDemand != null)
                {
                    this.LevelDemand = itemDemand.ConfigurationFileItemDemandModels[0].Level;
                    this._ConfigurationFileItemTemplateDemand.Level = itemDemand.ConfigurationFileItemDemandModels[0].Level;
                }
                else
                {
                    this.LevelDemand = 0;
                    this._ConfigurationFileItemTemplateDemand.Level = 0;
                }
            }
            this.RaisePropertyChanged("LevelDemand");
        }
        /// <summary>Load demand time</summary>
        private void LoadDemandTime()
        {
            // Same rules as LoadDemandLevel, applied to the time value.
            if (this._IndependentFile == true)
            {
                this.TimeDemand = this._ConfigurationFileItemTemplateDemand.Time;
            }
            else
            {
                var itemDemand = this._ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == this._ConfigurationItem.Configuration.Criterion).FirstOrDefault();
                if (itemDemand != null)
                {
                    this.TimeDemand = itemDemand.ConfigurationFileItemDemandModels[0].Time;
                    this._ConfigurationFileItemTemplateDemand.Time = itemDemand.ConfigurationFileItemDemandModels[0].Time;
                }
                else
                {
                    this.TimeDemand = 0;
                    this._ConfigurationFileItemTemplateDemand.Time = 0;
                }
            }
            this.RaisePropertyChanged("TimeDemand");
        }
    }
}
