/*
 * Holds the choice of a state, and of one item within it, for a DNP3 item of a configuration atom,
 * from the equipment's states plus a leading N/A entry. The constructor builds the state list and
 * selects its first entry while _IsReadingFromEquipment is still true. It then clears the flag, so
 * only later selections set UserUpdate and raise ConfigurationAtomSubItemItemUserUpdated. Choosing
 * a different state auto-selects that state's first item, and choosing the N/A entry disables the
 * item selector through IsEnabledStateItem. LoadCriterion, LoadCriterionDNP3 and LoadDefault find
 * a state by criterion and an item by bit, and go through the same setters.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.ComponentModel;
using System.Windows.Media.Animation;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationAtomSubItemDNP3BusinessFViewModel : ViewModelBase, IDataErrorInfo
    {
        private EquipmentData _EquipmentData;
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;

        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;
        public event EventHandler ConfigurationAtomSubItemDropDownOpen;
        public event EventHandler ConfigurationAtomSubItemDropDownClose;

        public ConfigurationAtomSubItemDNP3BusinessFViewModel(EquipmentData equpimentData, ConfigurationAtomItem selectedConfigurationAtomItem, bool offline)
        {
            // Offline use forces the item unlocked before the lock check below, so an offline
            // instance keeps its custom name and state controls enabled.
            _Offline = offline;

            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;

            if (_Offline)
            {
                _Locked = false;
            }

            // UpdatePermission(false) runs only if _Locked is true at this point.
            if (_Locked)
            {
                UpdatePermission(false);
            }

            // _EquipmentData must be assigned before LoadStateViewModels, which reads its States
            // list.
            _EquipmentData = equpimentData;
            LoadStateViewModels();

            // The flag is cleared only after the initial selection of the placeholder and its
            // first item, so neither is reported as a user update.
            _IsReadingFromEquipment = false;
        }

        #region report
        /// <summary>
        /// Starts true so assignments made during construction are treated as loaded data rather
        /// than as user edits.
        /// </summary>
        private bool _IsReadingFromEquipment = true;
        public bool IsReadingFromEquipment
        {
            get
            {
                return _IsReadingFromEquipment;
            }
            set
            {
                _IsReadingFromEquipment = value;
            }
        }
        #endregion

        #region addres
        private UInt32 _Address;
        public UInt32 Address
        {
            get
            {
                return _Address;
            }
            set
            {
                _Address = value;
                this.RaisePropertyChanged("Address");
            }
        }
        #endregion

        #region position
        private UInt16 _Position;
        public UInt16 PositionDNP3
        {
            get
            {
                return _Position;
            }
            set
            {
                _Position = value;
                // Notifies "PositionDNP3", so bindings on the property name pick this change up.
                this.RaisePropertyChanged("PositionDNP3");
            }
        }
        #endregion

        #region state
        private ObservableCollection<ConfigurationStateBusinessFViewModel> _StateModels;
        public ObservableCollection<ConfigurationStateBusinessFViewModel> States
        {
            get
            {
                return _StateModels;
            }
            set
            {
                this.RaisePropertyChanged("States");
            }
        }
        #endregion

        #region state sel

        private ConfigurationStateBusinessFViewModel _SelectedState;

        public ConfigurationStateBusinessFViewModel SelectedState
        {
            get { return _SelectedState; }
            set
            {
                // A user change to a different state usually fires the user-updated event twice.
                // It fires once here, and again from the SelectedStateItem setter when that
                // state's first item is auto-selected.
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                // A null value keeps the previous state. Because the constructor always selects
                // the placeholder, _SelectedState is not null after construction, which the Name
                // check below relies on.
                if (value != null)
                {
                    //auto select - to left management without use of api
                    if (_SelectedState != value)
                    {
                        // This runs before _SelectedState is updated, so handlers of the
                        // SelectedStateItem notification still see the previous state. Reselecting
                        // the current state leaves its chosen item untouched.
                        SelectedStateItem = value.StateItemModels.FirstOrDefault();
                    }

                    _SelectedState = value;
                }
                this.RaisePropertyChanged("SelectedState");

                // Disables the item selector for the N/A placeholder, which is created with the
                // same IdentifierNA resource as its name; any other state enables it.
                IsEnabledStateItem = _SelectedState.Name == Resources.IdentifierNA ? false : true;
            }
        }

        private ConfigurationStateItemModel _SelectedStateItem;

        public ConfigurationStateItemModel SelectedStateItem
        {
            get { return _SelectedStateItem; }
            set
            {
                // Unlike SelectedState, this setter stores null as given, and it still reports a
                // user update while not reading from equipment.
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                _SelectedStateItem = value;

                this.RaisePropertyChanged("SelectedStateItem");
            }
        }

        /// <summary>
        /// Only this class sets it, and nothing here sets it back to false.
        /// </summary>
        public bool UserUpdate { get; private set; }
        #endregion

        #region locked
        private bool _Locked;
        private bool _Offline;
        #endregion

        #region Updates
        private bool _IsCustomNameEnabled = true;
        public bool IsCustomNameEnabled
        {
            get
            {
                return _IsCustomNameEnabled;
            }
            set
            {
                _IsCustomNameEnabled = value;
                this.RaisePropertyChanged("IsCustomNameEnabled");
            }
        }

        private bool _IsStateEnabled = true;
        public bool IsStateEnabled
        {
            get
            {
                return _IsStateEnabled;
            }
            set
            {
                _IsStateEnabled = value;
                this.RaisePropertyChanged("IsStateEnabled");
            }
        }


        private bool _IsEnabledStateItem;
        public bool IsEnabledStateItem
        {
            get
            {
                // A locked item reports the selector as disabled whatever the stored value is,
                // although the setter still stores the value and notifies.
                if (_Locked)
                {
                    return false;
                }
                else
                {
                    return _IsEnabledStateItem;
                }
            }
            set
            {
                _IsEnabledStateItem = value;
                this.RaisePropertyChanged("IsEnabledStateItem");
            }
        }
        #endregion

        #region IsDropDown

        private bool _IsDropDown;
        public bool IsDropDown
        {
            get
            {
                return _IsDropDown;
            }
            set
            {
                _IsDropDown = value;
                this.RaisePropertyChanged("IsDropDown");
                // Raises open or close on every assignment, even when the value has not changed.
                if (value)
                {
                    if (ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        ConfigurationAtomSubItemDropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (ConfigurationAtomSubItemDropDownClose != null)
                    {
                        ConfigurationAtomSubItemDropDownClose(this, new EventArgs());
                    }
                }
            }
        }
        #endregion

        #region IsDropDownItem

        private bool _IsDropDownItem;
        public bool IsDropDownItem
        {
            get
            {
                return _IsDropDownItem;
            }
            set
            {
                _IsDropDownItem = value;
                this.RaisePropertyChanged("IsDropDownItem");
                // Uses the same open and close events as IsDropDown and likewise fires on every
                // assignment.
                if (value)
                {
                    if (ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        ConfigurationAtomSubItemDropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (ConfigurationAtomSubItemDropDownClose != null)
                    {
                        ConfigurationAtomSubItemDropDownClose(this, new EventArgs());
                    }
                }
            }
        }
        #endregion

        #region Fix
        private Boolean _Fix = true;
        public Boolean Fix
        {
            get
            {
                return _Fix;
            }
            set
            {
                _Fix = value;
                this.RaisePropertyChanged("Fix");
            }
        }
        #endregion

        #region debug info

        private Visibility _VisibilityDebugInfo = Visibility.Collapsed;
        public Visibility VisibilityDebugInfo
        {
            get
            {
                return _VisibilityDebugInfo;
            }
            set
            {
                _VisibilityDebugInfo = value;
                this.RaisePropertyChanged("VisibilityDebugInfo");
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Selects the first state whose Criterion matches, then, within whichever state is now
        /// selected, the item whose Bit matches, falling back to that state's first item. If no
        /// state has the criterion, the SelectedState setter ignores the null, and the bit lookup
        /// runs against the previously selected state.
        /// </summary>
        public void LoadCriterion(UInt32 memory, UInt16 criterion, Int32 bit)
        {
            SelectedState = States.Where(x => x.Criterion == criterion).FirstOrDefault();

            // If the state changed, its setter has already picked the first item, so
            // SelectedStateItem is assigned twice here. Each assignment counts as a user update
            // when not reading from equipment.
            ConfigurationStateItemModel configurationSubItem = SelectedState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();

            if(configurationSubItem == null)
            {
                SelectedStateItem = SelectedState.StateItemModels.FirstOrDefault();
            }
            else
            {
                SelectedStateItem = configurationSubItem;
            }
        }

        /// <summary>
        /// Performs the same state lookup and bit fallback as LoadCriterion.
        /// </summary>
        public void LoadCriterionDNP3(UInt32 memory, UInt16 criterion, Int32 bit)
        {
            SelectedState = States.Where(x => x.Criterion == criterion).FirstOrDefault();

            ConfigurationStateItemModel configurationSubItem = SelectedState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();

            if (configurationSubItem == null)
            {
                SelectedStateItem = SelectedState.StateItemModels.FirstOrDefault();
            }
            else
            {
                SelectedStateItem = configurationSubItem;
            }
        }
        public void LoadDefault()
        {
            // The default state is found by the atom item's DefaultStateOne Id, and the default
            // item by DefaultBitOne, searched only within that state.
            ConfigurationStateBusinessFViewModel state = _StateModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultStateOne).FirstOrDefault();
            ConfigurationStateItemModel stateItem = state == null ? null : state.StateItemModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultBitOne).FirstOrDefault();

            // Unmatched parts fall back to 0. For example, if DefaultStateOne names no state, this
            // calls LoadCriterion(0, 0, 0), which takes the first state with criterion 0, and the
            // N/A placeholder, created first with 0, is checked before any equipment state. An
            // unmatched item gives bit 0, and LoadCriterion falls back to the first item if no
            // item has that bit.
            LoadCriterion(0, state == null ? (UInt16)0 : state.Criterion, (UInt16)(stateItem == null ? 0 : stateItem.Bit));
        }

        /// <summary>
        /// Leaves IsEnabledStateItem alone, because that property's getter applies the lock itself.
        /// </summary>
        void UpdatePermission(Boolean enabled)
        {
            IsCustomNameEnabled = enabled;
            IsStateEnabled = enabled;
        }

        /// <summary>
        /// Adds the placeholder with no Id first, then one entry per equipment state using its
        /// translated name and its criterion, in the order of _EquipmentData.States.
        /// </summary>
        private void LoadStateViewModels()
        {
            _StateModels = new ObservableCollection<ConfigurationStateBusinessFViewModel>();

            _StateModels.Add(new ConfigurationStateBusinessFViewModel(Presentation.Properties.Resources.IdentifierNA, null, _EquipmentData, 0));

            foreach (State stateItem in _EquipmentData.States)
            {
                _StateModels.Add(new ConfigurationStateBusinessFViewModel(stateItem.NameTranlated, stateItem.Id, _EquipmentData, (UInt32)stateItem.Criterion));
            }

            // The field is replaced directly rather than through the States setter, so the
            // notification has to be raised here.
            this.RaisePropertyChanged("States");
            // Selecting the placeholder also auto-selects its first item and sets
            // IsEnabledStateItem to false.
            SelectedState = States.FirstOrDefault();
        }
        #endregion

        private void ChangeStatus()
        {
            // Fires only when a handler is attached.
            if (ConfigurationAtomSubItemItemUserUpdated != null)
            {
                ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
            }
        }

        #region error provider

        public string Error
        {
            get { throw new NotImplementedException(); }
        }

        public string this[string columnName]
        {
            // Returns null for every column, which IDataErrorInfo treats as no validation error.
            get
            {
                String result = null;

                return result;
            }
        }
        #endregion
    }

}
