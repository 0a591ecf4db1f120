/*
 * Wraps one configuration item as a bindable view model for editing a demand level and time. The
 * constructor only stores references, so InitData must run before the values mean anything.
 * InitData finds the file item whose Criterion matches the item's configuration, loads level and
 * then time, sets IsLoaded and raises LoadedItem. Setting either value updates the template demand
 * and, when a matching file item was found, that item's first demand entry, then raises
 * ChangedItem. With independentFile true, loading takes the values from the template instead of
 * the file.
 */
using System;
using System.Linq;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationItemDemandBusinessEViewModel: ViewModelBase
    {
        ushort _LevelDemand;
        ushort _TimeDemand;
        EquipmentData _EquipmentData;
        ConfigurationItem _ConfigurationItem;       
        ConfigurationFileItemTemplateDemand _ConfigurationFileItemTemplateDemand;
        ConfigurationFileModel _ConfigurationFileModel;
        /// <summary>
        /// When true, the load steps read level and time from the template demand rather than from
        /// the matching file item.
        /// </summary>
        bool _IndependentFile;
        /// <summary>
        /// Assigned only by InitData, so it is null before that call or when no file item matches
        /// the criterion; the setters then update the template alone.
        /// </summary>
        ConfigurationFileItemModel _ConfigurationFileItemModel;

        #region Events
        public event EventHandler LoadedItem;
        public event EventHandler ChangedItem;
        #endregion

        #region "ctors"
        public ConfigurationItemDemandBusinessEViewModel(ConfigurationItem configurationItem, EquipmentData equipmentData,
            ConfigurationFileModel configurationFileModel, ConfigurationFileItemTemplateDemand configurationFileItemTemplateDemand, 
            bool independentFile)
        {
            IsLoaded = false;
            _ConfigurationItem = configurationItem;
            _ConfigurationFileModel = configurationFileModel;
            _ConfigurationFileItemTemplateDemand = configurationFileItemTemplateDemand;
            _EquipmentData = equipmentData;
            _IndependentFile = independentFile;
        }
        #endregion

        #region Properties
        public int Id
        {
            get { return _ConfigurationItem.Id; }
        }

        public string ItemName
        {
            get { return _ConfigurationItem.Name; }
        }

        public string TranslatedName
        {
            get { return _ConfigurationItem.NameTranlated; }
        }

        public bool IsLoaded
        {
            get;
            set;
        }

        public ushort LevelDemand
        {
            get { return _LevelDemand; }
            set
            {
                _LevelDemand = value;
                RaisePropertyChanged("LevelDemand");
                if (_ConfigurationFileItemModel != null)
                {
                    // Only the entry at index 0 is written, so any further demand entries of the
                    // file item keep their old values.
                    _ConfigurationFileItemModel.ConfigurationFileItemDemandModels[0].Level = value;             
                }
                _ConfigurationFileItemTemplateDemand.Level = value;
                // This fires on every assignment, including those made while loading, so on the
                // first InitData call subscribers get ChangedItem before LoadedItem and can tell
                // them apart because IsLoaded is still false.
                if (ChangedItem != null)
                {
                    ChangedItem.Invoke(this, new EventArgs());
                }                
            }
        }

        public ushort TimeDemand
        {
            get { return _TimeDemand; }
            set
            {
                _TimeDemand = value;
                RaisePropertyChanged("TimeDemand");
                if (_ConfigurationFileItemModel != null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemDemandModels[0].Time = value;
                }
                _ConfigurationFileItemTemplateDemand.Time = value;
                if (ChangedItem != null)
                {
                    ChangedItem.Invoke(this, new EventArgs());
                }
            }
        }

        
        #endregion       

        #region Internal Functions
        public void InitData()
        {
            // FirstOrDefault yields null when nothing matches, and if several items share the
            // criterion the first one wins.
            _ConfigurationFileItemModel = _ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == _ConfigurationItem.Configuration.Criterion).FirstOrDefault();
            LoadDemandLevel();
            LoadDemandTime();
            // Set only after both values are loaded, so handlers of LoadedItem see a complete
            // state.
            IsLoaded = true;
            if (LoadedItem != null)
            {
                LoadedItem.Invoke(this, new EventArgs());
            }
        }

        private void LoadDemandLevel()
        {
            if (_IndependentFile)
            {
                // Assigning through the setter also pushes the template's value into the found
                // file item, so the file follows the template.
                LevelDemand = _ConfigurationFileItemTemplateDemand.Level;
            }
            else
            {
                ConfigurationFileItemModel configurationFileItemModel =
                _ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == _ConfigurationItem.Configuration.Criterion).FirstOrDefault();
                if (configurationFileItemModel != null)
                {
                    // The setter also writes this level into the template and the found item, so
                    // both agree afterwards.
                    LevelDemand = configurationFileItemModel.ConfigurationFileItemDemandModels[0].Level;
                    _ConfigurationFileItemTemplateDemand.Level = configurationFileItemModel.ConfigurationFileItemDemandModels[0].Level;
                }
                else
                {
                    // With no matching file item the level falls back to 0 in both the view model
                    // and the template; a file without an entry for this criterion gives level 0
                    // and time 0.
                    LevelDemand = 0;
                    _ConfigurationFileItemTemplateDemand.Level = 0;
                }
            }
            RaisePropertyChanged("LevelDemand");
        }

        private void LoadDemandTime()
        {
            if (_IndependentFile)
            {
                TimeDemand = _ConfigurationFileItemTemplateDemand.Time;
            }
            else
            {
                ConfigurationFileItemModel configurationFileItemModel =
                _ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == _ConfigurationItem.Configuration.Criterion).FirstOrDefault();
                if (configurationFileItemModel != null)
                {
                    // Same lookup and index-0 rule as for the level, applied to the time value.
                    TimeDemand = configurationFileItemModel.ConfigurationFileItemDemandModels[0].Time;
                    _ConfigurationFileItemTemplateDemand.Time = configurationFileItemModel.ConfigurationFileItemDemandModels[0].Time;
                }
                else
                {
                    // Time resets to 0 in the same way when the file has no entry for this
                    // criterion.
                    TimeDemand = 0;
                    _ConfigurationFileItemTemplateDemand.Time = 0;
                }
            }
            RaisePropertyChanged("TimeDemand");
        }
        #endregion    
    }
}
