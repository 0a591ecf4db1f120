/*
 * Holds the bindable state of one configuration sub-item: an address, a position, a float value
 * and a measure chosen from a collection the caller supplies. The constructor selects the first
 * measure while the reading-from-equipment flag is still true, then clears it, so later changes to
 * SelectedMeasure or Value set UserUpdate and raise ConfigurationAtomSubItemItemUserUpdated. The
 * load methods map a one-based index onto a measure's zero-based Index, and LoadDefault finds its
 * measure through the item's DefaultStateOne. Drop-down properties forward open and close to two
 * events the owner can track.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.View;
using System.Windows;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationAtomSubItemDNP3AnalogMultiplierBusinessGViewModel : ViewModelBase, IDataErrorInfo
    {
        private EquipmentData _EquipmentData;
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;
        private uint _Address;
        private ushort _Position;
        private ObservableCollection<ConfigurationMeasureBusinessGViewModel> _MeasureModels;
        private ConfigurationMeasureBusinessGViewModel _SelectedMeasure;
        private float _Value;
        private bool _Locked;
        private bool _Offline;
        /// <summary>
        /// Starts true so that the selection made inside the constructor counts as a load, not a
        /// user edit; the constructor clears it afterwards.
        /// </summary>
        private bool _IsReadingFromEquipment = true;
        private bool _IsCustomNameEnabled = true;
        private bool _IsMeasureEnabled = true;
        private bool _IsValueEnabled = true;
        private bool _IsDropDown;
        private bool _IsDropDownItem;
        private bool _Fix = true;
        private Visibility _VisibilityDebugInfo = Visibility.Collapsed;

        /// <summary>
        /// Event to inform that the user changed values in this Configuration (IsEnabled)
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;

        /// <summary>
        /// Event to inform that the combobox drop down is open
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemDropDownOpen;

        /// <summary>
        /// Event to inform that the combobox drop down is close
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemDropDownClose;

        /// <summary>
        /// Gets or sets a value indicating whether is reading from equipment.
        /// </summary>
        /// <value>
        ///   <c>true</c> if is reading from equipment; otherwise, <c>false</c>.
        /// </value>
        public bool IsReadingFromEquipment
        {
            get { return _IsReadingFromEquipment; }
            // The setter raises no change notification; callers set it around loads so that Value
            // and SelectedMeasure assignments skip the user-update event.
            set { _IsReadingFromEquipment = value; }
        }

        /// <summary>
        /// Order matters here: _MeasureModels must be set before LoadMeasureViewModels reads
        /// Measures, and _IsReadingFromEquipment is cleared only after it, so the first selection
        /// raises no user-update event.
        /// </summary>
        public ConfigurationAtomSubItemDNP3AnalogMultiplierBusinessGViewModel(EquipmentData equpimentData, ConfigurationAtomItem selectedConfigurationAtomItem, bool offline, 
            ObservableCollection<ConfigurationMeasureBusinessGViewModel> measureModels)
        {
            _Offline = offline;
            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
            if (_Offline)
                _Locked = false;
            if (_Locked)
                UpdatePermission(false);

            _EquipmentData = equpimentData;
            // The caller's collection instance is kept, so items the caller adds or removes later
            // appear in Measures.
            _MeasureModels = measureModels;

            LoadMeasureViewModels();

            _IsReadingFromEquipment = false;
        }

        public uint Address
        {
            get { return _Address; }
            set
            {
                _Address = value;
                RaisePropertyChanged("Address");
            }
        }

        public ushort PositionDNP3AnalogMultiplier
        {
            get 
            { 
                return _Position; 
            }
            set
            {
                _Position = value;
                // The notification names PositionDNP3AnalogMultiplier, so bindings to this
                // property's name are told of changes.
                RaisePropertyChanged("PositionDNP3AnalogMultiplier");
            }
        }

        public ObservableCollection<ConfigurationMeasureBusinessGViewModel> Measures
        {
            get { return _MeasureModels; }
            set { RaisePropertyChanged("Measures"); }
        }

        public ConfigurationMeasureBusinessGViewModel SelectedMeasure
        {
            get
            {
                return _SelectedMeasure;
            }
            set
            {
                // Status change/event
                if (!_IsReadingFromEquipment)
                {
                    // UserUpdate is set to true only here and in Value, and nothing shown resets
                    // it, so it records whether any edit happened since construction.
                    UserUpdate = true; ChangeStatus();
                }

                // A null value is ignored and the previous measure stays selected, yet the
                // user-update event above has already fired and the change notification below
                // still fires.
                if (value != null)
                    _SelectedMeasure = value;

                RaisePropertyChanged("SelectedMeasure");
            }
        }

        public float Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // Loads done while IsReadingFromEquipment is true store the value without raising
                // the user-update event.
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                _Value = value;
                RaisePropertyChanged("Value");
            }
        }

        public bool UserUpdate
        {
            get;
            private set;
        }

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

        public bool IsValueEnabled
        {
            get
            {
                return _IsValueEnabled;
            }
            set
            {
                _IsValueEnabled = value;
                RaisePropertyChanged("IsValueEnabled");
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

                // Each set raises open or close even when the value did not change; IsDropDownItem
                // raises the same two events, so listeners cannot tell which drop-down moved.
                if (value)
                {
                    if (ConfigurationAtomSubItemDropDownOpen != null)
                        ConfigurationAtomSubItemDropDownOpen(this, new EventArgs());
                }
                else
                {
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
                    if (ConfigurationAtomSubItemDropDownOpen != null)
                        ConfigurationAtomSubItemDropDownOpen(this, new EventArgs());
                }
                else
                {
                    if (ConfigurationAtomSubItemDropDownClose != null)
                        ConfigurationAtomSubItemDropDownClose(this, new EventArgs());
                }
            }
        }

        public bool Fix
        {
            get { return _Fix; }
            set { _Fix = value; RaisePropertyChanged("Fix"); }
        }

        public Visibility VisibilityDebugInfo
        {
            get { return _VisibilityDebugInfo; }
            set { _VisibilityDebugInfo = value; RaisePropertyChanged("VisibilityDebugInfo"); }
        }

        /// <summary>
        /// index is one-based: index 3 selects the measure whose Index is 2. When nothing matches,
        /// FirstOrDefault gives null and the SelectedMeasure setter keeps the current selection.
        /// </summary>
        public void LoadMeasure(uint memory, ushort index)
        {
            SelectedMeasure = Measures.Where(x => x.Index == index - 1).FirstOrDefault();
        }

        /// <summary>
        /// Uses the same one-based mapping as LoadMeasure; with memory at 0 the else branch assigns
        /// the lookup result, so a missing match leaves the previous measure selected.
        /// </summary>
        public void LoadMeasureDNP3AnalogMultiplier(int index)
        {
            int memory = 0; 

            ConfigurationMeasureBusinessGViewModel vmMeasure = Measures.Where(x => x.Index == index - 1).FirstOrDefault();
            if (memory != 0 && vmMeasure == null)
            {
                SelectedMeasure = null;
            }
            else
            {
                SelectedMeasure = vmMeasure;
            }
        }

        /// <summary>
        /// Selects the measure whose Id equals DefaultStateOne. Its Index plus one is passed on to
        /// LoadMeasure, which subtracts one. When no Id matches, 0 is passed, nothing is found, and
        /// the selection stays unchanged.
        /// </summary>
        public void LoadDefault()
        {
            ConfigurationMeasureBusinessGViewModel defaultConfigurationMeasureBusinessGViewModel = _MeasureModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultStateOne).FirstOrDefault();
            LoadMeasure(0, (ushort)(defaultConfigurationMeasureBusinessGViewModel == null ? 0 : defaultConfigurationMeasureBusinessGViewModel.Index + 1));
        }

        /// <summary>
        /// Only the name and measure switches change; IsValueEnabled keeps its value.
        /// </summary>
        private void UpdatePermission(bool enabled)
        {
            IsCustomNameEnabled = enabled;
            IsMeasureEnabled = enabled;
        }

        private void LoadMeasureViewModels()
        {
            // Raised first so bindings read the collection before SelectedMeasure points into it;
            // an empty collection yields null, which the setter ignores, leaving no selection.
            RaisePropertyChanged("Measures");
            SelectedMeasure = Measures.FirstOrDefault();
        }

        /// <summary>
        /// Sends this instance as the sender with empty EventArgs; nothing is raised when no
        /// handler is attached.
        /// </summary>
        private void ChangeStatus()
        {
            if (ConfigurationAtomSubItemItemUserUpdated != null)
                ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
        }

        #region IDataErrorInfo

        public string Error
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Returns null for every column name, so no property reports a validation error through
        /// IDataErrorInfo.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;

                return result;
            }
        }

        #endregion
    }
}
