/*
 * View model for one DNP3 analog sub-item row. It selects one measure from a measure view-model
 * collection handed in by the caller, held as the same collection object so that the caller's
 * changes are seen here. Selection changes made outside reading mode set UserUpdate and raise
 * ConfigurationAtomSubItemItemUserUpdated; unlike the channel row, no status icon is shown.
 * LoadMeasure, LoadMeasureDNP3Analog and LoadDefault select by measure Index. The dropdown flags
 * forward open and close events, and the IDataErrorInfo members report no error for any column.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.View;
using System.Collections.ObjectModel;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationAtomSubItemDNP3AnalogBusinessGViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Events

        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;
        public event EventHandler ConfigurationAtomSubItemDropDownOpen;
        public event EventHandler ConfigurationAtomSubItemDropDownClose;

        #endregion

        #region Variables

        /// <summary>
        /// While true, SelectedMeasure assignments do not set UserUpdate or raise the updated
        /// event.
        /// </summary>
        public bool IsReadingFromEquipment { get { return _IsReadingFromEquipment; } set { _IsReadingFromEquipment = value; } }
        private EquipmentData _EquipmentData;
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;
        private uint _Address;
        private ushort _Position;
        private ObservableCollection<ConfigurationMeasureBusinessGViewModel> _MeasureModels;
        private ConfigurationMeasureBusinessGViewModel _SelectedMeasure;
        private bool _Locked;
        private bool _Offline;
        private bool _IsReadingFromEquipment = true;
        private bool _IsCustomNameEnabled = true;
        private bool _IsMeasureEnabled = true;
        private bool _IsDropDown;
        private bool _IsDropDownItem;
        private bool _Fix = true;

        // disable in the release
        private Visibility _VisibilityDebugInfo = Visibility.Collapsed;
        #endregion

        #region Contructors

        /// <summary>
        /// measureModels must be assigned before LoadMeasureViewModels selects from it. Reading
        /// mode ends only after that first selection, so the first selection is not flagged.
        /// </summary>
        public ConfigurationAtomSubItemDNP3AnalogBusinessGViewModel(EquipmentData equpimentData, ConfigurationAtomItem selectedConfigurationAtomItem, bool offline, ObservableCollection<ConfigurationMeasureBusinessGViewModel> measureModels)
        {
            _Offline = offline;
            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
            if (_Offline) _Locked = false;
            if (_Locked) UpdatePermission(false);
            _EquipmentData = equpimentData;
            _MeasureModels = measureModels;
            LoadMeasureViewModels();
            _IsReadingFromEquipment = false;
        }

        #endregion

        #region Propertys

        public uint Address
        {
            get
            {
                return _Address;
            }
            set
            {
                _Address = value;
                RaisePropertyChanged("Address");
            }
        }

        public ushort PositionDNP3Analog
        {
            get { return _Position; }
            set
            {
                _Position = value;
                // The notification uses the property name
                // PositionDNP3Analog.
                RaisePropertyChanged("PositionDNP3Analog");
            }
        }

        public ObservableCollection<ConfigurationMeasureBusinessGViewModel> Measures
        {
            get
            {
                return _MeasureModels;
            }
            set
            {
                RaisePropertyChanged("Measures");
            }
        }

        public ConfigurationMeasureBusinessGViewModel SelectedMeasure
        {
            get
            {
                return _SelectedMeasure;
            }
            // A null value leaves the current selection in place but still raises the
            // notification. Outside reading mode it also still flags a user update.
            set
            {

                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                if (value != null)
                {
                    _SelectedMeasure = value;
                }

                RaisePropertyChanged("SelectedMeasure");

            }
        }

        public bool UserUpdate { get; private set; }

        public bool IsCustomNameEnabled
        {
            get
            {
                return _IsCustomNameEnabled;
            }
            set
            {
                _IsCustomNameEnabled = value;
                RaisePropertyChanged("IsCustomNameEnabled");
            }
        }

        public bool IsMeasureEnabled
        {
            get
            {
                return _IsMeasureEnabled;
            }
            set
            {
                _IsMeasureEnabled = value;
                RaisePropertyChanged("IsMeasureEnabled");
            }
        }

        public bool IsDropDown
        {
            get
            {
                return _IsDropDown;
            }
            set
            {
                _IsDropDown = value;
                RaisePropertyChanged("IsDropDown");
                if (value)
                {
                    // Send event open dropdown
                    if (ConfigurationAtomSubItemDropDownOpen != null)
                        ConfigurationAtomSubItemDropDownOpen(this, new EventArgs());
                }
                else
                {
                    // Send event close dropdown
                    if (ConfigurationAtomSubItemDropDownClose != null)
                        ConfigurationAtomSubItemDropDownClose(this, new EventArgs());

                }
            }
        }

        public bool IsDropDownItem
        {
            get
            {
                return _IsDropDownItem;
            }
            set
            {
                _IsDropDownItem = value;
                RaisePropertyChanged("IsDropDownItem");
                if (value)
                {
                    // Send event open dropdown
                    if (ConfigurationAtomSubItemDropDownOpen != null)
                        ConfigurationAtomSubItemDropDownOpen(this, new EventArgs());
                }
                else
                {
                    // Send event close dropdown
                    if (ConfigurationAtomSubItemDropDownClose != null)
                        ConfigurationAtomSubItemDropDownClose(this, new EventArgs());

                }
            }
        }

        public bool Fix
        {
            get { return _Fix; }
            set
            {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }

        public Visibility VisibilityDebugInfo
        {
            get { return _VisibilityDebugInfo; }
            set
            {
                _VisibilityDebugInfo = value;
                RaisePropertyChanged("VisibilityDebugInfo");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Example: index 4 selects the measure whose Index is 4. If none matches, the null result
        /// keeps the previous selection.
        /// </summary>
        public void LoadMeasure(uint memory, ushort index)
        {
            SelectedMeasure = Measures.Where(x => x.Index == index).FirstOrDefault();
        }

        /// <summary>
        /// Example: index 7 with no match sets SelectedMeasure to null, so the previous measure
        /// stays selected. A match is assigned normally. Outside reading mode either path flags a
        /// user update.
        /// </summary>
        public void LoadMeasureDNP3Analog(int index)
        {
            
                ConfigurationMeasureBusinessGViewModel result = Measures.Where(x => x.Index == index).FirstOrDefault();
                if (index!= 0 && result == null)
                {
                    SelectedMeasure = null;
                    return;
                }
                SelectedMeasure = result;
           
        }
        /// <summary>
        /// The atom item's DefaultStateOne is compared with measure Id here. A measure that is not
        /// found becomes index 0, which selects the Index-0 measure or keeps the current one if
        /// none exists.
        /// </summary>
        public void LoadDefault()
        {
            var measureModel = _MeasureModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultStateOne).FirstOrDefault();                        
            LoadMeasure(0, (ushort)(measureModel == null ? 0 : measureModel.Index));
        }

        private void UpdatePermission(bool enabled)
        {
            IsCustomNameEnabled = enabled;
            IsMeasureEnabled = enabled;
        }

        /// <summary>
        /// Only refreshes bindings and selects the first measure; with an empty collection
        /// FirstOrDefault is null and nothing is selected.
        /// </summary>
        private void LoadMeasureViewModels()
        {
            RaisePropertyChanged("Measures");
            SelectedMeasure = Measures.FirstOrDefault();
        }        
        
        /// <summary>
        /// Only notifies the parent of a user edit; this row has no status icon to update.
        /// </summary>
        private void ChangeStatus()
        {
            if (ConfigurationAtomSubItemItemUserUpdated != null)
                ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
        }

        #endregion       

        #region IDataErrorInfo
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Every column name yields null, so data-error validation never flags this row.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;
                result = null;
                return result;
            }
        }
        #endregion        
    }
}
