/*
 * Holds the state and state-item selection for one DNP3 sub-item of a configuration atom. It picks
 * a state from a shared collection by its criterion, and an item within that state by bit number.
 * Both constructors store their inputs, then LoadStateViewModels selects the first state and
 * LoadCriterionDNP3 reselects using the stored criterion and bit. _IsReadingFromEquipment stays
 * true until construction ends, so these selections do not count as user edits; afterwards any
 * assignment to SelectedState or SelectedStateItem sets UserUpdate and raises
 * ConfigurationAtomSubItemItemUserUpdated. LoadCriterion, LoadCriterionDNP3 and LoadDefault share
 * one lookup: match the criterion, then the bit, falling back to the state's first item.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using System.Windows;


namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationAtomSubItemDNP3BusinessGViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Atributos

        private EquipmentData _EquipmentData;

        private ConfigurationAtomItem _SelectedConfigurationAtomItem;

        private uint _Address;

        private ushort _Position;

        private ObservableCollection<ConfigurationStateBusinessGViewModel> _StateModels;

        private ConfigurationStateBusinessGViewModel _SelectedState;

        private ConfigurationStateItemModel _SelectedStateItem;

        private bool _Locked;

        private bool _Offline;

        private bool _IsEnabled;

        private uint _Memory;

        /// <summary>
        /// _Criterion and _Bit are read by the parameterless LoadCriterionDNP3, which runs during
        /// construction and each time IsEnabled becomes true. The second constructor leaves both at
        /// 0.
        /// </summary>
        private ushort _Criterion;

        private int _Bit;

        private bool _IsEnabledStateItem;

        private bool _IsDropDown;

        private bool _IsDropDownItem;

        /// <summary>
        /// Starts true so that selections made during construction are not treated as user edits;
        /// both constructors clear it as their last step.
        /// </summary>
        private bool _IsReadingFromEquipment = true;

        private bool _IsCustomNameEnabled = true;

        private bool _IsStateEnabled = true;

        private bool _Fix = true;

        private Visibility _VisibilityDebugInfo = Visibility.Collapsed;

        #endregion

        #region Construtores

        /// <summary>
        /// LoadStateViewModels runs before IsEnabled is set to false, so the stored criterion and
        /// bit are already applied. Disabling only clears IsEnabledStateItem and leaves the
        /// selection as loaded.
        /// </summary>
        public ConfigurationAtomSubItemDNP3BusinessGViewModel(EquipmentData equpimentData, ConfigurationAtomItem selectedConfigurationAtomItem, bool offline, uint memory, ushort criterion, int bit, ObservableCollection<ConfigurationStateBusinessGViewModel> stateModels)
        {
            _Offline = offline;
            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
            _Memory = memory;
            _Criterion = criterion;
            _Bit = bit;

            if (_Offline)
            {
                _Locked = false;
                
            }

            if (_Locked)
            {
                UpdatePermission(false);
            }

            _EquipmentData = equpimentData;

            _StateModels = stateModels;

            LoadStateViewModels();
            IsEnabled = false;

            _IsReadingFromEquipment = false;
        }

        /// <summary>
        /// _Criterion and _Bit stay 0 here, so LoadCriterionDNP3 looks for a state with criterion
        /// 0. If there is none, both selections end up null, even though LoadStateViewModels first
        /// picked the first state.
        /// </summary>
        public ConfigurationAtomSubItemDNP3BusinessGViewModel(EquipmentData equpimentData, ConfigurationAtomItem selectedConfigurationAtomItem, bool offline, ObservableCollection<ConfigurationStateBusinessGViewModel> stateModels)
        {
            _Offline = offline;
            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;

            if (_Offline)
            {
                _Locked = false;
                
            }

            if (_Locked)
            {
                UpdatePermission(false);
            }

            _EquipmentData = equpimentData;

            _StateModels = stateModels;

            LoadStateViewModels();

            _IsReadingFromEquipment = false;
        }

        #endregion

        #region Eventos

        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;

        public event EventHandler ConfigurationAtomSubItemDropDownOpen;

        public event EventHandler ConfigurationAtomSubItemDropDownClose;

        #endregion

        #region Propriedades

        /// <summary>
        /// While true, changes to SelectedState and SelectedStateItem neither set UserUpdate nor
        /// raise ConfigurationAtomSubItemItemUserUpdated. Setting it raises no change notification.
        /// </summary>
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

        public ushort PositionDNP3
        {
            get
            {
                return _Position;
            }
            set
            {
                _Position = value;
                RaisePropertyChanged("PositionDNP3");
            }
        }

        public ObservableCollection<ConfigurationStateBusinessGViewModel> States
        {
            get
            {
                return _StateModels;
            }
            // The assigned value is not stored; the setter only raises a change notification, so
            // bindings re-read the collection given to the constructor.
            set
            {
                RaisePropertyChanged("States");
            }
        }

        public ConfigurationStateBusinessGViewModel SelectedState
        {
            get
            {
                return _SelectedState;
            }
            set
            {
                // The user-update check comes before the null test, so clearing the selection also
                // counts as a user edit when not reading from equipment.
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                if (value != null)
                {
                    // The item is reset to the new state's first item only when the state actually
                    // changes. This runs before _SelectedState is updated, and it can raise a
                    // second user-update event.
                    if (_SelectedState != value)
                    {
                        SelectedStateItem = value.StateItemModels.FirstOrDefault();
                    }

                    _SelectedState = value;
                    // A state whose name equals the IdentifierNA resource disables item selection.
                    // _IsEnabled is written directly, so this raises no IsEnabled notification and
                    // triggers no reload.
                    IsEnabledStateItem = _SelectedState.Name != Properties.Resources.IdentifierNA;
                    _IsEnabled = true;
                }
                else
                {
                    _SelectedState = null;
                }

                RaisePropertyChanged("SelectedState");
            }
        }

        public ConfigurationStateItemModel SelectedStateItem
        {
            get
            {
                return _SelectedStateItem;
            }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                _SelectedStateItem = value;
                RaisePropertyChanged("SelectedStateItem");
            }
        }

        /// <summary>
        /// Only set to true, by user-driven selection changes; nothing in this class resets it.
        /// </summary>
        public bool UserUpdate { get; private set; }

        public bool IsEnabled
        {
            get
            {
                return _IsEnabled;
            }
            set
            {
                _IsEnabled = value;
                RaisePropertyChanged("IsEnabled");

                // Enabling reloads the selection: the first state is selected, then the stored
                // criterion and bit are applied, both through LoadStateViewModels and directly.
                // Item selection is then enabled even if the chosen state is the N/A one.
                if (value)
                {
                    LoadStateViewModels();
                    LoadCriterionDNP3();
                    IsEnabledStateItem = true;
                }
                else
                {
                    IsEnabledStateItem = false;
                }
            }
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

        public bool IsStateEnabled
        {
            get
            {
                return _IsStateEnabled;
            }
            set
            {
                _IsStateEnabled = value;
                RaisePropertyChanged("IsStateEnabled");
            }
        }

        public bool IsEnabledStateItem
        {
            get
            {
                // A locked item is reported as disabled regardless of the stored flag.
                if (_Locked)
                {
                    return false;
                }

                return _IsEnabledStateItem;
            }
            set
            {
                _IsEnabledStateItem = value;
                RaisePropertyChanged("IsEnabledStateItem");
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

                // IsDropDown and IsDropDownItem raise the same open and close events, so a
                // listener can tell them apart only by reading the sender's properties.
                if (value)
                {
                    EventHandler eventHandler = ConfigurationAtomSubItemDropDownOpen;

                    if (eventHandler != null)
                    {
                        eventHandler(this, new EventArgs());
                    }
                }
                else
                {
                    EventHandler eventHandler = ConfigurationAtomSubItemDropDownClose;

                    if (eventHandler != null)
                    {
                        eventHandler(this, new EventArgs());
                    }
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
                    EventHandler eventHandler = ConfigurationAtomSubItemDropDownOpen;

                    if (eventHandler != null)
                    {
                        eventHandler(this, new EventArgs());
                    }
                }
                else
                {
                    EventHandler eventHandler = ConfigurationAtomSubItemDropDownClose;

                    if (eventHandler != null)
                    {
                        eventHandler(this, new EventArgs());
                    }
                }
            }
        }

        public bool Fix
        {
            get
            {
                return _Fix;
            }
            set
            {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }

        public Visibility VisibilityDebugInfo
        {
            get
            {
                return _VisibilityDebugInfo;
            }
            set
            {
                _VisibilityDebugInfo = value;
                RaisePropertyChanged("VisibilityDebugInfo");
            }
        }
        #endregion

        #region Metodos

        /// <summary>
        /// The memory argument is not used. The state is matched by criterion and the item by bit;
        /// a missing bit falls back to the state's first item, and a missing state clears the item.
        /// </summary>
        public void LoadCriterion(uint memory, ushort criterion, int bit)
        {
            // Example: with criterion 3 and bit 5, the first state whose Criterion is 3 is
            // selected, which already selects its first item; the item is then replaced by the one
            // whose Bit is 5, if it exists.
            SelectedState = States.Where(x => x.Criterion.Equals(criterion)).FirstOrDefault();

            if (SelectedState == null)
            {
                SelectedStateItem = null;
                return;
            }

            var stateItemModel = SelectedState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();

            if (stateItemModel == null)
            {
                SelectedStateItem = SelectedState.StateItemModels.FirstOrDefault();
            }
            else
            {
                SelectedStateItem = stateItemModel;
            }

        }

        /// <summary>
        /// Uses the criterion and bit stored at construction. A null States collection is treated
        /// like a missing state, so both selections are cleared instead of throwing.
        /// </summary>
        public void LoadCriterionDNP3()
        {
            try
            {
                ConfigurationStateBusinessGViewModel state = null;

                if (States != null)
                {
                    state = States.Where(x => x.Criterion.Equals(_Criterion)).FirstOrDefault();
                }

                if (state == null)
                {
                    SelectedState = null;
                    SelectedStateItem = null;
                    return;
                }

                SelectedState = state;

                var stateItemModel = SelectedState.StateItemModels.Where(x => x.Bit == _Bit).FirstOrDefault();

                if (stateItemModel == null)
                {
                    SelectedStateItem = SelectedState.StateItemModels.FirstOrDefault();
                }
                else
                {
                    SelectedStateItem = stateItemModel;
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Uses the same lookup as LoadCriterion, but the arguments are not stored in _Criterion
        /// and _Bit. A later IsEnabled = true therefore reapplies the values given at construction.
        /// </summary>
        public void LoadCriterionDNP3(uint memory, ushort criterion, int bit)
        {
            ConfigurationStateBusinessGViewModel state = States.Where(x => x.Criterion == criterion).FirstOrDefault();

            SelectedState = state;

            if (SelectedState == null)
            {
                SelectedStateItem = null;
                return;
            }

            var stateItemModel = SelectedState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();

            if (stateItemModel == null)
            {
                SelectedStateItem = SelectedState.StateItemModels.FirstOrDefault();
            }
            else
            {
                SelectedStateItem = stateItemModel;
            }
        }
        /// <summary>
        /// The default state and item are found by Id and then reselected through LoadCriterion by
        /// criterion and bit. If several states share that criterion, the first of them wins, which
        /// may differ from the default state itself.
        /// </summary>
        public void LoadDefault()
        {
            var stateModel = _StateModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultStateOne).FirstOrDefault();

            var stateItemModel =
                stateModel == null
                    ? null
                    : stateModel.StateItemModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultBitOne).FirstOrDefault();

            // A missing default state or item becomes 0. Example: no state with Id DefaultStateOne
            // leads to LoadCriterion(0, 0, 0), which selects a state with criterion 0 if one
            // exists.
            LoadCriterion(0, (ushort)(stateModel == null ? 0 : stateModel.Criterion), (ushort)(stateItemModel == null ? 0 : stateItemModel.Bit));
        }

        private void UpdatePermission(bool enabled)
        {
            IsCustomNameEnabled = enabled;
            IsStateEnabled = enabled;
        }

        /// <summary>
        /// Notifies bindings of States, preselects the first state when the collection is
        /// non-empty, and then lets LoadCriterionDNP3 override that choice with the stored
        /// criterion and bit.
        /// </summary>
        private void LoadStateViewModels()
        {
            RaisePropertyChanged("States");

            if (States != null && States.Count() > 0)
            {
                SelectedState = States.FirstOrDefault();
            }

            LoadCriterionDNP3();
        }

        private void ChangeStatus()
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave it null.
            EventHandler eventHandler = ConfigurationAtomSubItemItemUserUpdated;

            if (eventHandler != null)
            {
                eventHandler(this, new EventArgs());
            }
        }
        #endregion

        #region Implementação de IDataErrorInfo

        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Returns null for every column, so WPF bindings see no validation error on any property.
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
