/*
 * Backs the editor for one configuration sub-item: a state and bit choice, a cause-of-transmission
 * and a type choice from setting enumerations, a function and an information number checked
 * against ranges, and on/off maneuvers. The constructor builds every option list from the
 * equipment data and reads the RangeFUN and RangeINF sub-items for the editable ranges and their
 * tooltips. Each editable setter reports a user edit through
 * ConfigurationAtomSubItemItemUserUpdated unless IsReadingFromEquipment is true. The Load methods
 * map raw values read from the equipment onto those selections. The drop-down flags forward open
 * and close notifications so a container can follow which popup is showing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Model;
using System.Collections.ObjectModel;
using System.Globalization;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationAtomSubItem103BusinessHViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// Source of the states and maneuvers listed in the editor; it must be set before the
        /// Load*ViewModels calls in the constructor read it.
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Parent item whose sub-items, matched by their Type, supply the COT and Type enumerations
        /// and the function and information ranges.
        /// </summary>
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;

        private uint _Address;

        private ushort _Position;

        /// <summary>
        /// Starts true so that selections made while the constructor fills the lists do not count
        /// as user edits; the constructor's last step clears it.
        /// </summary>
        private bool _IsReadingFromEquipment = true;

        private bool _IsCustomNameEnabled = true;

        private bool _IsStateEnabled = true;

        /// <summary>
        /// Index 0 always holds the N/A placeholder, followed by one entry per equipment state in
        /// the order the equipment lists them.
        /// </summary>
        private ObservableCollection<ConfigurationStateBusinessGViewModel> _StateModels;
        private ConfigurationStateBusinessGViewModel _SelectedState;

        private ConfigurationStateItemModel _SelectedStateItem;

        private ObservableCollection<SettingEnumItem> _CotSettingEnumItemModels;
        private SettingEnumItem _SelectedCotSettingEnumItem;

        private ushort _Function;

        private ushort _Information;

        private ObservableCollection<SettingEnumItem> _TypeSettingEnumItemModels;
        private SettingEnumItem _SelectedTypeSettingEnumItem;

        /// <summary>
        /// Index 0 is the N/A placeholder with key 0, and the default for both the on and the off
        /// command.
        /// </summary>
        private ObservableCollection<ConfigurationManeuverBusinessHViewModel> _ManeuverModels;
        private ConfigurationManeuverBusinessHViewModel _SelectedOnCommand;
        private ConfigurationManeuverBusinessHViewModel _SelectedOffCommand;

        private bool _Locked;
        private bool _Offline;

        private string _ToolTipRangeFunction;
        private string _ToolTipRangeInformation;

        /// <summary>
        /// Bounds read once in the constructor for the tooltips; the validators re-read the range
        /// sub-items on every call instead of using these.
        /// </summary>
        private float functionMin;
        private float functionMax;

        private float informationMin;
        private float informationMax;

        /// <summary>
        /// Raw value behind IsEnabledStateItem; the getter returns false instead whenever _Locked
        /// is set.
        /// </summary>
        private bool _IsEnabledStateItem;

        private bool _IsDropDown;
        private bool _IsDropDownItem;
        private bool _IsDropDownCOT;
        private bool _IsDropDownType;
        private bool _IsDropDownManeuverOn;
        private bool _IsDropDownManeuverOff;

        private bool _Fix = true;

        private Visibility _VisibilityDebugInfo = Visibility.Collapsed;

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters here: equipment data is stored before the lists are loaded, and the ranges
        /// are read last; every selection made inside runs with _IsReadingFromEquipment still true,
        /// so no update event is raised during construction.
        /// </summary>
        public ConfigurationAtomSubItem103BusinessHViewModel(EquipmentData equipmentData, ConfigurationAtomItem selectedConfigurationAtomItem, bool offline)
        {
            // Number format of the current thread's culture, used only for the function tooltip so
            // its separators match the user's locale.
            var nfi = CultureInfo.CreateSpecificCulture(System.Threading.Thread.CurrentThread.CurrentCulture.Name).NumberFormat;

            _Offline = offline;

            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;

            // Offline editing always clears the lock, so in that mode the permission update below
            // is skipped.
            if(_Offline)
            {
                _Locked = false;
            }

            if (_Locked)
            {
                UpdatePermission(false);
            }

            _EquipmentData = equipmentData;

            LoadStateViewModels();

            LoadManeuverViewModels();

            LoadCotSettingEnumItemViewModels();

            LoadTypeSettingEnumItemViewModels();

            // Rangos de edicion.

            functionMin = (float)selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Min.Value;

            if (selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max.HasValue)
            {
                functionMax = (float)selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max.Value;

                // Example: Min 0, Max 255 and Decimals 0 give format "N0" and the tooltip "(0 -
                // 255)"; with Decimals 2 and an en-US culture, Max 1000 would show as "1,000.00".
                ToolTipRangeFunction = "(" + functionMin.ToString("N" + selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Decimals, nfi) + " - " + functionMax.ToString("N" + selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Decimals, nfi) + ")";
            }
            else
            {
                // With no Max the tooltip leaves the upper end blank, e.g. "(0 -   )".
                ToolTipRangeFunction = "(" + functionMin.ToString("N" + selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Decimals, nfi) + " -   )";
            }

            informationMin = (float)selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Min.Value;

            if (selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Max.HasValue)
            {
                informationMax = (float)selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Max.Value;

                // Unlike the function tooltip, this one uses the default ToString with no culture
                // format, so Min 1 and Max 4095 read "(1 - 4095)" without group separators.
                ToolTipRangeInformation = "(" + informationMin.ToString() + " - " + selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Max.ToString() + ")";
            }
            else
            {
                ToolTipRangeInformation = "(" + selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Min.ToString() + " -   )";
            }

            // From here on every setter that edits a value raises the user-update event.
            _IsReadingFromEquipment = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Callers can set this to true around the Load methods so equipment values are not
        /// reported as user edits; changing it raises no notification.
        /// </summary>
        public bool IsReadingFromEquipment
        {
            get { return _IsReadingFromEquipment; }
            set { _IsReadingFromEquipment = value; }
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

        public ushort Position103
        {
            get { return _Position; }

            set
            {
                _Position = value;
                RaisePropertyChanged("Position103");
            }
        }

        /// <summary>
        /// The setter ignores its value and only raises a change notification for the list.
        /// </summary>
        public ObservableCollection<ConfigurationStateBusinessGViewModel> States
        {
            get { return _StateModels; }
            set { RaisePropertyChanged("States"); }
        }

        /// <summary>
        /// Picks the state; switching to a different state also selects that state's first bit, and
        /// that nested setter raises its own update event, so a user change of state notifies
        /// twice.
        /// </summary>
        public ConfigurationStateBusinessGViewModel SelectedState
        {
            get { return _SelectedState; }

            set
            {
                // The event handlers run before the new value is stored, so they still see the
                // previous selection.
                if (!_IsReadingFromEquipment)
                {
                     UserUpdate = true;
                    ChangeStatus();
                }

                // A null value keeps the current selection but still raises PropertyChanged, so a
                // bound list box shows the old state again.
                if (value != null)
                {
                    if (_SelectedState != value)
                    {
                        SelectedStateItem = value.StateItemModels.FirstOrDefault();
                    }

                    _SelectedState = value;
                }
                RaisePropertyChanged("SelectedState");
                // Bit selection is disabled while the N/A placeholder is the chosen state, found
                // by comparing its name with the IdentifierNA resource.
                IsEnabledStateItem = _SelectedState.Name == Presentation.Properties.Resources.IdentifierNA ? false : true;
            }
        }

        public ConfigurationStateItemModel SelectedStateItem
        {
            get { return _SelectedStateItem; }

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
        /// Reports a user edit like the other setters but stores null without a guard, so an
        /// unmatched value from LoadCot clears the selection.
        /// </summary>
        public SettingEnumItem SelectedCotSettingEnumItem
        {
            get { return _SelectedCotSettingEnumItem; }

            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                _SelectedCotSettingEnumItem = value;
                RaisePropertyChanged("SelectedCotSettingEnumItem");
            }
        }

        /// <summary>
        /// Each read builds a new collection from the COT sub-item's enumeration, ordered by
        /// Position; the setter only raises a notification.
        /// </summary>
        public ObservableCollection<SettingEnumItem> CotSettingEnumItems
        {
            get
            {
                return new ObservableCollection<SettingEnumItem>(_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.COT).FirstOrDefault().SettingEnum.SettingEnumItems.OrderBy(x => x.Position));
            }

            set { RaisePropertyChanged("CotSettingEnumItems"); }
        }

        /// <summary>
        /// Values outside the RangeFUN bounds are discarded, not stored, yet the edit is still
        /// reported and PropertyChanged still raises, so the view reverts to the last accepted
        /// value.
        /// </summary>
        public ushort Function
        {
            get 
            { 
                return _Function; 
            }

            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                // Example: with Min 1 and Max 255, setting 0 or 300 makes ValidateFunction return
                // "-" and _Function stays unchanged; setting 10 is stored.
                if (ValidateFunction(value) == null)
                {
                    _Function = value;
                }
                RaisePropertyChanged("Function");
            }
        }

        /// <summary>
        /// Same rule as Function, checked against the RangeINF bounds.
        /// </summary>
        public ushort Information
        {
            get 
            { 
                return _Information; 
            }

            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                if (ValidateInformation(value) == null)
                {
                    _Information = value;
                }
                
                RaisePropertyChanged("Information");
            }
        }

        public SettingEnumItem SelectedTypeSettingEnumItem
        {
            get { return _SelectedTypeSettingEnumItem; }

            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                _SelectedTypeSettingEnumItem = value;
                RaisePropertyChanged("SelectedTypeSettingEnumItem");
            }
        }

        public ObservableCollection<ConfigurationManeuverBusinessHViewModel> Maneuvers
        {
            get { return _ManeuverModels; }
            set { RaisePropertyChanged("Maneuvers"); }
        }

        /// <summary>
        /// Like CotSettingEnumItems, each read rebuilds the list from the Type sub-item, ordered by
        /// Position.
        /// </summary>
        public ObservableCollection<SettingEnumItem> TypeSettingEnumItems
        {
            get
            {
                return new ObservableCollection<SettingEnumItem>(_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.Type).FirstOrDefault().SettingEnum.SettingEnumItems.OrderBy(x => x.Position));
            }

            set { RaisePropertyChanged("TypeSettingEnumItems"); }
        }

        /// <summary>
        /// A null value is ignored so the previous command stays selected; the update event is
        /// still raised first when not reading from equipment.
        /// </summary>
        public ConfigurationManeuverBusinessHViewModel SelectedOnCommand
        {
            get { return _SelectedOnCommand; }

            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                if (value != null)
                {
                    _SelectedOnCommand = value;
                }
                RaisePropertyChanged("SelectedOnCommand");
            }
        }

        /// <summary>
        /// Same null rule as SelectedOnCommand, applied to the off command.
        /// </summary>
        public ConfigurationManeuverBusinessHViewModel SelectedOffCommand
        {
            get { return _SelectedOffCommand; }

            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                if (value != null)
                {
                    _SelectedOffCommand = value;
                }
                RaisePropertyChanged("SelectedOffCommand");
            }
        }

        /// <summary>
        /// Set to true by the first user edit; nothing in this class sets it back to false.
        /// </summary>
        public bool UserUpdate { get; private set; }

        public string ToolTipRangeFunction
        {
            get { return _ToolTipRangeFunction; }

            set
            {
                _ToolTipRangeFunction = value;
                RaisePropertyChanged("ToolTipRangeFunction");
            }
        }

        public string ToolTipRangeInformation
        {
            get { return _ToolTipRangeInformation; }

            set
            {
                _ToolTipRangeInformation = value;
                RaisePropertyChanged("ToolTipRangeInformation");
            }
        }

        public bool IsCustomNameEnabled
        {
            get { return _IsCustomNameEnabled; }
            set
            {
                _IsCustomNameEnabled = value;
                RaisePropertyChanged("IsCustomNameEnabled");
            }
        }

        public bool IsStateEnabled
        {
            get { return _IsStateEnabled; }
            set
            {
                _IsStateEnabled = value;
                RaisePropertyChanged("IsStateEnabled");
            }
        }

        /// <summary>
        /// The lock overrides the stored flag, so a locked editor never enables bit selection
        /// whatever the selected state.
        /// </summary>
        public bool IsEnabledStateItem
        {
            get
            {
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

        /// <summary>
        /// Each drop-down flag raises the open event when set to true and the close event when set
        /// to false, without checking the previous value, so setting false twice raises close
        /// twice.
        /// </summary>
        public bool IsDropDown
        {
            get { return _IsDropDown; }

            set
            {
                _IsDropDown = value;

                RaisePropertyChanged("IsDropDown");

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

        /// <summary>
        /// Same open/close forwarding as IsDropDown, for the bit drop-down.
        /// </summary>
        public bool IsDropDownItem
        {
            get { return _IsDropDownItem; }

            set
            {
                _IsDropDownItem = value;

                RaisePropertyChanged("IsDropDownItem");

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

        /// <summary>
        /// Same open/close forwarding, for the COT drop-down.
        /// </summary>
        public bool IsDropDownCOT
        {
            get { return _IsDropDownCOT; }

            set
            {
                _IsDropDownCOT = value;

                RaisePropertyChanged("IsDropDownCOT");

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

        /// <summary>
        /// Same open/close forwarding, for the Type drop-down.
        /// </summary>
        public bool IsDropDownType
        {
            get { return _IsDropDownType; }

            set
            {
                _IsDropDownType = value;

                RaisePropertyChanged("IsDropDownType");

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

        /// <summary>
        /// Same open/close forwarding, for the on-command drop-down.
        /// </summary>
        public bool IsDropDownManeuverOn
        {
            get { return _IsDropDownManeuverOn; }

            set
            {
                _IsDropDownManeuverOn = value;

                RaisePropertyChanged("IsDropDownManeuverOn");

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

        /// <summary>
        /// Same open/close forwarding, for the off-command drop-down.
        /// </summary>
        public bool IsDropDownManeuverOff
        {
            get { return _IsDropDownManeuverOff; }

            set
            {
                _IsDropDownManeuverOff = value;

                RaisePropertyChanged("IsDropDownManeuverOff");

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
        /// Selects the state whose Criterion matches and then the item with the given bit, falling
        /// back to the state's first item when that bit is not defined; the memory argument is not
        /// read.
        /// </summary>
        public void LoadCriterion(uint memory, ushort criterion, int bit)
        {
            // The N/A placeholder sits first and is built with 0 as its criterion argument, so a
            // search for criterion 0 reaches it before any equipment state.
            SelectedState = States.Where(x => x.Criterion == criterion).FirstOrDefault();
                
            // Tiene bit actual.
            var stateItem = SelectedState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();

            if (stateItem == null)
            {
                SelectedStateItem = SelectedState.StateItemModels.FirstOrDefault();

            }
            else
            {
                SelectedStateItem = stateItem;
            }
        }

        /// <summary>
        /// Variant of LoadCriterion that checks whether a nonzero criterion exists in the state
        /// list before choosing the state and bit.
        /// </summary>
        public void LoadCriterion103(uint memory, ushort criterion, int bit)
        {
            // Nunca cargaremos el CRITERIO que no esta definido en los STATES del equipo. (BIT 0)
            if (criterion != 0)
            {
                // Comprobamos si tenemos el criterio en la lista de estados.
                var state = States.Where(x => x.Criterion == criterion).FirstOrDefault();

                if (state == null)
                {
                    SelectedState = null;
                    SelectedStateItem = SelectedState.StateItemModels.FirstOrDefault();
                }
                else
                {
                    SelectedState = state;

                    // Tiene bit actual.
                    var stateItem = SelectedState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();

                    if (stateItem == null)
                    {
                        SelectedStateItem = SelectedState.StateItemModels.FirstOrDefault();

                    }
                    else
                    {
                        SelectedStateItem = stateItem;
                    }
                }
            }
            else
            {

                // For criterion 0 the lookup goes straight to the list, as in LoadCriterion.
                SelectedState = States.Where(x => x.Criterion == criterion).FirstOrDefault();

                // Tiene bit actual.
                var stateItem = SelectedState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();

                if (stateItem == null)
                {
                    SelectedStateItem = SelectedState.StateItemModels.FirstOrDefault();

                }
                else
                {
                    SelectedStateItem = stateItem;
                }
            }
        }

        /// <summary>
        /// Matches the equipment value against each enumeration item's Value, not its Position;
        /// with no match the selection becomes null. The settingEnum argument is not read.
        /// </summary>
        public void LoadCot(uint memory, ushort? settingEnum, uint settingEnumItem)
        {
            var balConfigurationAtomSubItem = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.COT).FirstOrDefault();

            SelectedCotSettingEnumItem = balConfigurationAtomSubItem.SettingEnum.SettingEnumItems.Where(x => x.Value == settingEnumItem).FirstOrDefault();
        }

        /// <summary>
        /// Same lookup as LoadCot, against the Type sub-item's enumeration.
        /// </summary>
        public void LoadType(uint memory, ushort? settingEnum, uint settingEnumItem)
        {
            var balConfigurationAtomSubItem = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.Type).FirstOrDefault();

            SelectedTypeSettingEnumItem = balConfigurationAtomSubItem.SettingEnum.SettingEnumItems.Where(x => x.Value == settingEnumItem).FirstOrDefault();
        }

        /// <summary>
        /// Finds the maneuver by Key; when none matches, null is passed and the setter keeps the
        /// previous command. Key 0 selects the N/A placeholder.
        /// </summary>
        public void LoadOnCommand103(int key)
        {
            var onCommand = Maneuvers.Where(x => x.Key == key).FirstOrDefault();

            SelectedOnCommand = onCommand;
        }

        public void LoadOffCommand103(int key)
        {
            var offCommand = Maneuvers.Where(x => x.Key == key).FirstOrDefault();

            SelectedOffCommand = offCommand;
        }

        /// <summary>
        /// Applies the item's default state and bit: DefaultStateOne is matched against state Ids
        /// and DefaultBitOne against that state's item Ids, then the match's criterion and bit go
        /// through LoadCriterion.
        /// </summary>
        public void LoadDefault()
        {
            var state = _StateModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultStateOne).FirstOrDefault();
            var stateItem = state == null ? null :state.StateItemModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultBitOne).FirstOrDefault();

            // A default state not found gives criterion 0 and bit 0, which selects the N/A
            // placeholder.
            LoadCriterion(0, (ushort)(state == null ? 0 : state.Criterion), (ushort)(stateItem == null ? 0 : stateItem.Bit) );
        }

        /// <summary>
        /// Used by the constructor when the editor is locked, to turn off both the custom name and
        /// the state controls.
        /// </summary>
        private void UpdatePermission(bool enabled)
        {
            IsCustomNameEnabled = enabled;
            IsStateEnabled = enabled;
        }

        /// <summary>
        /// Builds the state list and selects its first entry, the placeholder; because this runs in
        /// the constructor while _IsReadingFromEquipment is true, no update event is raised.
        /// </summary>
        private void LoadStateViewModels()
        {
            _StateModels = new ObservableCollection<ConfigurationStateBusinessGViewModel>();

            // The placeholder has a null Id, 0 as its criterion and an empty item collection.
            _StateModels.Add(new ConfigurationStateBusinessGViewModel(Presentation.Properties.Resources.IdentifierNA, null, _EquipmentData, 0, new ObservableCollection<StateItem>()));

            foreach (var state in _EquipmentData.States)
            {
                _StateModels.Add(new ConfigurationStateBusinessGViewModel(state.NameTranlated, state.Id, _EquipmentData, (uint)state.Criterion, new ObservableCollection<StateItem>(state.StateItems)));
            }
            RaisePropertyChanged("States");

            SelectedState = States.FirstOrDefault();
        }

        /// <summary>
        /// Reads the COT sub-item's enumeration ordered by Position; the sub-item must exist or the
        /// SettingEnum access throws.
        /// </summary>
        private void LoadCotSettingEnumItemViewModels()
        {
            _CotSettingEnumItemModels = new ObservableCollection<SettingEnumItem>();

            var balConfigurationAtomSubItem = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.COT).FirstOrDefault();

            _CotSettingEnumItemModels = new ObservableCollection<SettingEnumItem>(balConfigurationAtomSubItem.SettingEnum.SettingEnumItems.OrderBy(x => x.Position));
        }

        /// <summary>
        /// Same as the COT loader, for the Type sub-item.
        /// </summary>
        private void LoadTypeSettingEnumItemViewModels()
        {
            _TypeSettingEnumItemModels = new ObservableCollection<SettingEnumItem>();

            var balConfigurationAtomSubItem = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.Type).FirstOrDefault();

            _TypeSettingEnumItemModels = new ObservableCollection<SettingEnumItem>(balConfigurationAtomSubItem.SettingEnum.SettingEnumItems.OrderBy(x => x.Position));
        }

        /// <summary>
        /// Builds the maneuver list with the N/A placeholder first, then one entry per equipment
        /// maneuver with its translated name, Id and Key.
        /// </summary>
        private void LoadManeuverViewModels()
        {
            _ManeuverModels = new ObservableCollection<ConfigurationManeuverBusinessHViewModel>();

            _ManeuverModels.Add(new ConfigurationManeuverBusinessHViewModel(Presentation.Properties.Resources.IdentifierNA, null, _EquipmentData, 0));

            foreach (var maneuver in _EquipmentData.Maneuvers)
            {
                _ManeuverModels.Add(new ConfigurationManeuverBusinessHViewModel(maneuver.NameTranslated, maneuver.Id, _EquipmentData,maneuver.Key));
            }
            RaisePropertyChanged("Maneuvers");

            // Both commands start on the placeholder until LoadOnCommand103 or LoadOffCommand103
            // replaces them.
            SelectedOnCommand = Maneuvers.FirstOrDefault();
            SelectedOffCommand = Maneuvers.FirstOrDefault();
        }

        /// <summary>
        /// Raised by every editing setter when not reading from equipment, before the new value is
        /// stored.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;

        public event EventHandler ConfigurationAtomSubItemDropDownOpen;

        public event EventHandler ConfigurationAtomSubItemDropDownClose;

        /// <summary>
        /// Raises the user-update event if anyone has subscribed.
        /// </summary>
        private void ChangeStatus()
        {
            if (ConfigurationAtomSubItemItemUserUpdated != null)
            {
                ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
            }
        }

        private void CheckRelations()
        {
        }

        #endregion

        #region IDataErrorInfo

        /// <summary>
        /// No object-level error is reported; bad numbers are rejected in the setters instead.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Returns no message for any column, so the view never shows validation errors;
        /// out-of-range input just reverts.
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

        /// <summary>
        /// Returns null when value lies in the RangeFUN bounds and "-" otherwise; the upper bound
        /// is 999999 unless the sub-item has a Max.
        /// </summary>
        private string ValidateFunction(uint value)
        {
            uint max = 999999;
            
            var tmax = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max;
            
            if (tmax.HasValue)
            {
                tmax = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max;
                
                // The cast to uint drops any fraction, so a Max of 255.9 becomes 255.
                max = (uint)tmax;
            }

            // Widened to decimal so it can be compared with the sub-item's Min; if Min is null the
            // lifted comparison is false and every value is rejected.
            decimal tmp = value;

            var tmin = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Min;

            // Function is a ushort, at most 65535, so without a Max only the lower bound can
            // reject a value from the setter.
            if ((tmp >= tmin) && (value <= max))
            {
                return null;
            }

            return "-";
        }

        /// <summary>
        /// Same checks as ValidateFunction, against the RangeINF sub-item.
        /// </summary>
        private string ValidateInformation(uint value)
        {
            uint max = 999999;

            var tmax = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Max;

            if (tmax.HasValue)
            {
                tmax = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Max;

                max = (uint)tmax;
            }

            decimal tmp = value;

            var tmin = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Min;

            if ((tmp >= tmin) && (value <= max))
            {
                return null;
            }

            return "-";
        }

        #endregion
    }
}
