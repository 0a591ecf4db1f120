/*
 * Backs the editor for one sub-item of a configuration atom. The user picks a state and one of its
 * bit items, a COT entry and a type entry from setting enums, function and information numbers
 * bounded by ranges, and on and off maneuver commands. The constructor builds the state and
 * maneuver lists from EquipmentData, each headed by a Resources.IdentifierNA placeholder, and
 * reads the RangeFUN and RangeINF sub-items of the selected atom item to build the range tooltips.
 * The Load* methods then push values read from the equipment into the selection properties. Every
 * editing setter sets UserUpdate and raises ConfigurationAtomSubItemItemUserUpdated unless
 * IsReadingFromEquipment is true, and each dropdown flag raises an open or close event for the
 * owner.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.App.Engine.Services;
using Dalnonia.SICom.Presentation.View;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationAtomSubItem103BusinessGViewModel : ViewModelBase, System.ComponentModel.IDataErrorInfo
    {
        #region Variables

        /// <summary>
        /// Starts true so that the selections made while the constructor fills its lists are not
        /// counted as user edits. The constructor clears it as its last step.
        /// </summary>
        private bool _IsReadingFromEquipment = true;

        private EquipmentData _EquipmentData;
        
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;

        private uint _Address;

        private ushort _Position;


        private ObservableCollection<ConfigurationStateBusinessGViewModel> _StateModels;

        private ConfigurationStateBusinessGViewModel _SelectedState;
        private ConfigurationStateItemModel _SelectedStateItem;
        

        private ObservableCollection<SettingEnumItem> _CotSettingEnumItemModels;

        private SettingEnumItem _SelectedCotSettingEnumItem;

        
        private ushort _Function;

        private ushort _Information;

        
        private ObservableCollection<SettingEnumItem> _TypeSettingEnumItemModels;

        private SettingEnumItem _SelectedTypeSettingEnumItem;


        private ObservableCollection<ConfigurationManeuverBusinessHViewModel> _ManeuverModels;

        private ConfigurationManeuverBusinessHViewModel _SelectedOnCommand;

        private ConfigurationManeuverBusinessHViewModel _SelectedOffCommand;


        /// <summary>
        /// When true, IsEnabledStateItem reads false whatever its stored value, and the constructor
        /// calls UpdatePermission(false). Offline mode forces it false.
        /// </summary>
        private bool _Locked;

        private bool _Offline;

        private bool _IsCustomNameEnabled = true;

        private bool _IsStateEnabled = true;

        private string _ToolTipRangeFunction;

        private string _ToolTipRangeInformation;


        /// <summary>
        /// These bounds are copied from the RangeFUN and RangeINF sub-items to build the tooltips.
        /// ValidateFunction and ValidateInformation read the sub-items again and do not use these
        /// fields.
        /// </summary>
        private float functionMin = 0;

        private float functionMax = 0;

        private float informationMin = 0;

        private float informationMax = 0;


        private bool _IsEnabledStateItem;

        private bool _IsDropDown = false;

        private bool _IsDropDownItem = false;

        private bool _IsDropDownCOT = false;

        private bool _IsDropDownType = false;

        private bool _IsDropDownManeuverOn = false;

        private bool _IsDropDownManeuverOff = false;

        private bool _Fix = true;

        private System.Windows.Visibility _VisibilityDebugInfo = System.Windows.Visibility.Collapsed;

        #endregion

        #region Events

        /// <summary>
        /// Raised through ChangeStatus whenever an editing setter runs while
        /// _IsReadingFromEquipment is false. It fires before the new value is stored.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;

        /// <summary>
        /// Raised by the six IsDropDown* setters. Open fires when a flag is set true and Close when
        /// it is set false, even if the flag already held that value.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemDropDownOpen;
        public event EventHandler ConfigurationAtomSubItemDropDownClose;

        #endregion

        #region Construtores

        public ConfigurationAtomSubItem103BusinessGViewModel(EquipmentData equipmentData, ConfigurationAtomItem selectedConfigurationAtomItem, bool offline)
        {
            // The number format of a specific culture built from the current thread's culture
            // name. The function tooltip uses it, so group and decimal separators follow the
            // user's locale.
            var format = System.Globalization.CultureInfo.CreateSpecificCulture(System.Threading.Thread.CurrentThread.CurrentCulture.Name).NumberFormat;
            
            _Offline = offline;
            
            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;

            // An offline editor is never locked, so the permission flags and IsEnabledStateItem
            // stay as loaded.
            if (_Offline)
                _Locked = false;

            if (_Locked) UpdatePermission(false);
            
            _EquipmentData = equipmentData;

            // Both loaders select their first (placeholder) entry through the public setters. That
            // runs while _IsReadingFromEquipment is still true, so no user-update event fires
            // during construction.
            LoadStateViewModels();
            LoadManeuverViewModels();

            LoadCotSettingEnumItemViewModels();
            LoadTypeSettingEnumItemViewModels();

            // Requires the atom item to contain a RangeFUN sub-item. FirstOrDefault returns null
            // otherwise and the member access throws; the same holds for RangeINF, COT and Type
            // below.
            functionMin = (float)_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Min;


            if (_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max != null)
            {
                functionMax = (float)_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max;

                // The bounds are formatted with "N" plus the sub-item's Decimals. For example, Min
                // 1, Max 1000 and Decimals 0 under en-US give "(1 - 1,000)", and Decimals 2 gives
                // "(1.00 - 1,000.00)".
                ToolTipRangeFunction = "(" + functionMin.ToString("N" + _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Decimals, format) + " - " + functionMax.ToString("N" + _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Decimals, format) + ")";
            }
            else
            {
                // With no maximum configured, the tooltip shows only the lower bound, e.g. "(1 -
                // )".
                ToolTipRangeFunction = "(" + functionMin.ToString("N" + _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Decimals, format) + " -   )";
            }

            informationMin = (float)_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Min;

            if (_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Max != null)
            {
                informationMax = (float)_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Max;

                // Unlike the function tooltip, these bounds are not formatted with Decimals. The
                // minimum uses float.ToString() in the current culture and the maximum is
                // concatenated as stored on the sub-item.
                ToolTipRangeInformation = "(" + informationMin.ToString() + " - " + _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Max + ")";
            }
            else
            {
                ToolTipRangeInformation = "(" + _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Min + " -   )";
            }
            
            // From here on, every editing setter treats assignments as user changes until an owner
            // sets IsReadingFromEquipment back to true.
            _IsReadingFromEquipment = false;
        }
        
        #endregion

        #region Propriedades

        /// <summary>
        /// Indica quando a tela está carregando informações do equipamento
        /// </summary>
        public bool IsReadingFromEquipment
        {
            get { return _IsReadingFromEquipment; }
            // Owners can set this true around their own Load* calls so equipment values are not
            // reported as user edits. The setter raises no PropertyChanged.
            set { _IsReadingFromEquipment = value; }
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

        public ushort Position103
        {
            get
            {
                return _Position;
            }
            set
            {
                _Position = value;

                RaisePropertyChanged("Position103");
            }
        }

        # region State

        public ObservableCollection<ConfigurationStateBusinessGViewModel> States
        {
            get
            {
                return _StateModels;
            }
            // Assigning stores nothing; it only raises PropertyChanged so bindings re-read the
            // collection built by LoadStateViewModels.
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
                // ChangeStatus runs before anything is stored, so a handler reading SelectedState
                // at that moment still sees the previous state.
                if (_IsReadingFromEquipment == false)
                {
                    UserUpdate = true;

                    ChangeStatus();
                }

                // A null value leaves the current state selected, but PropertyChanged is still
                // raised so the view re-reads it.
                if (value != null)
                {

                    if (_SelectedState != value)
                    {
                        // Switching to a different state resets the item to that state's first
                        // item. That goes through the SelectedStateItem setter, so a user edit
                        // raises the update event twice. Reselecting the same state keeps the
                        // current item.
                        SelectedStateItem = value.StateItemModels.FirstOrDefault();
                    }
                    
                    _SelectedState = value;
                }

                RaisePropertyChanged("SelectedState");

                // The item selector is disabled while the placeholder state is selected, since its
                // name is Resources.IdentifierNA.
                IsEnabledStateItem = _SelectedState.Name != Resources.IdentifierNA;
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
                // As in the other editing setters, the event fires before the field changes, so
                // handlers see the old item.
                if (_IsReadingFromEquipment == false)
                {
                    UserUpdate = true;

                    ChangeStatus();
                }

                _SelectedStateItem = value;
                RaisePropertyChanged("SelectedStateItem");
            }
        }

        #endregion
        
        #region CotSettingEnum

        public SettingEnumItem SelectedCotSettingEnumItem
        {
            get
            {
                return _SelectedCotSettingEnumItem;
            }
            set
            {
                if (_IsReadingFromEquipment == false)
                {
                    UserUpdate = true;

                    ChangeStatus();
                }

                _SelectedCotSettingEnumItem = value;

                RaisePropertyChanged("SelectedCotSettingEnumItem");
            }
        }

        public ObservableCollection<SettingEnumItem> CotSettingEnumItems
        {
            get
            {
                // A new collection is built on every read, ordered by Position, from the same
                // SettingEnumItem instances held by the COT sub-item. The instance chosen by
                // LoadCot is therefore found by reference in the bound list.
                return new ObservableCollection<SettingEnumItem>(_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.COT).FirstOrDefault().SettingEnum.SettingEnumItems.OrderBy(x => x.Position));
            }
            set
            {
                // Only notifies; reading the property again rebuilds the list from the sub-item.
                RaisePropertyChanged("CotSettingEnumItems");
            }
        }

        #endregion

        public ushort Function
        {
            get
            {
                return _Function;
            }
            set
            {
                if (_IsReadingFromEquipment == false)
                {
                    UserUpdate = true;

                    ChangeStatus();
                }

                // An out-of-range value is dropped, but PropertyChanged still fires so the view
                // reverts to the stored value. For example, with RangeFUN 1 to 255, typing 300
                // leaves _Function unchanged. The user-update event has already been raised by
                // then.
                if (ValidateFunction(value) == null)
                    _Function = value;

                RaisePropertyChanged("Function");
            }
        }

        public ushort Information
        {
            get
            {
                return _Information;
            }
            set
            {
                if (_IsReadingFromEquipment == false)
                {
                    UserUpdate = true;

                    ChangeStatus();
                }

                // Same rule as Function, checked against the RangeINF sub-item by
                // ValidateInformation.
                if (ValidateInformation(value) == null)
                    _Information = value;

                RaisePropertyChanged("Information");
            }
        }

        #region TypeSettingEnum

        public SettingEnumItem SelectedTypeSettingEnumItem
        {
            get
            {
                return _SelectedTypeSettingEnumItem;
            }
            set
            {
                if (_IsReadingFromEquipment == false)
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
            get
            {
                return _ManeuverModels;
            }
            set
            {
                RaisePropertyChanged("Maneuvers");
            }
        }

        public ObservableCollection<SettingEnumItem> TypeSettingEnumItems
        {
            get
            {
                // Built the same way as CotSettingEnumItems, but from the Type sub-item, ordered
                // by Position and rebuilt on each read.
                return new ObservableCollection<SettingEnumItem>(_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.Type).FirstOrDefault().SettingEnum.SettingEnumItems.OrderBy(x => x.Position));
            }
            set
            {
                RaisePropertyChanged("TypeSettingEnumItems");
            }
        }
        #endregion

        #region Maneuver

        public ConfigurationManeuverBusinessHViewModel SelectedOnCommand
        {
            get
            {
                return _SelectedOnCommand;
            }
            set
            {
                if (_IsReadingFromEquipment == false)
                {
                    UserUpdate = true;

                    ChangeStatus();
                }

                // A null assignment, such as LoadOnCommand103 with an unknown key, keeps the
                // previous command, while still raising PropertyChanged and, outside reading mode,
                // the update event.
                if (value != null)
                {
                    _SelectedOnCommand = value;
                }

                RaisePropertyChanged("SelectedOnCommand");
            }
        }

        public ConfigurationManeuverBusinessHViewModel SelectedOffCommand
        {
            get
            {
                return _SelectedOffCommand;
            }
            set
            {
                if (_IsReadingFromEquipment == false)
                {
                    UserUpdate = true;

                    ChangeStatus();
                }

                if (value != null)
                {
                    // Same null rule as SelectedOnCommand.
                    _SelectedOffCommand = value;
                }

                RaisePropertyChanged("SelectedOffCommand");
            }
        }

        #endregion

        /// <summary>
        /// Indica se algum item da atomic foi alterado pelo usuário
        /// </summary>
        public bool UserUpdate { get; private set; }

        public string ToolTipRangeFunction
        {
            get
            {
                return _ToolTipRangeFunction;
            }
            set
            {
                _ToolTipRangeFunction = value;

                RaisePropertyChanged("ToolTipRangeFunction");
            }
        }

        public string ToolTipRangeInformation
        {
            get
            {
                return _ToolTipRangeInformation;
            }
            set
            {
                _ToolTipRangeInformation = value;
                RaisePropertyChanged("ToolTipRangeInformation");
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
                // A lock overrides the stored flag. The value written by the SelectedState setter
                // is kept and takes effect again once _Locked is false.
                if (_Locked)
                    return false;

                return _IsEnabledStateItem;
            }
            set
            {
                _IsEnabledStateItem = value;
                RaisePropertyChanged("IsEnabledStateItem");
            }
        }

        /// <summary>
        /// All six dropdown flags share one pattern: store, notify, then raise Open or Close. An
        /// owner can therefore tell when any list of this sub-item is expanded without watching
        /// each flag.
        /// </summary>
        public bool IsDropDown
        {
            get
            {
                return this._IsDropDown;
            }

            set
            {
                _IsDropDown = value;
                
                RaisePropertyChanged("IsDropDown");

                if (value == true)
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
                return this._IsDropDownItem;
            }

            set
            {
                _IsDropDownItem = value;
                
                RaisePropertyChanged("IsDropDownItem");

                if (value == true)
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

        public bool IsDropDownCOT
        {
            get
            {
                return this._IsDropDownCOT;
            }

            set
            {
                _IsDropDownCOT = value;
                
                RaisePropertyChanged("IsDropDownCOT");

                if (value == true)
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

        public bool IsDropDownType
        {
            get
            {
                return this._IsDropDownType;
            }

            set
            {
                _IsDropDownType = value;
                
                RaisePropertyChanged("IsDropDownType");

                if (value == true)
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

        public bool IsDropDownManeuverOn
        {
            get
            {
                return this._IsDropDownManeuverOn;
            }

            set
            {
                _IsDropDownManeuverOn = value;
                
                RaisePropertyChanged("IsDropDownManeuverOn");

                if (value == true)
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

        public bool IsDropDownManeuverOff
        {
            get
            {
                return this._IsDropDownManeuverOff;
            }

            set
            {
                _IsDropDownManeuverOff = value;
                
                RaisePropertyChanged("IsDropDownManeuverOff");

                if (value == true)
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

        public System.Windows.Visibility VisibilityDebugInfo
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

        #region Métodos

        /// <summary>
        /// Selects the first state whose Criterion matches, then that state's item with the given
        /// Bit, falling back to its first item. If no state matches, the null is ignored by the
        /// setter, so the bit lookup runs against the state already selected. The memory argument
        /// is not read.
        /// </summary>
        public void LoadCriterion(uint memory, ushort criterion, int bit)
        {
            SelectedState = States.Where(x => x.Criterion == criterion).FirstOrDefault();

            // For example, criterion 3 with bit 5 picks the state with Criterion 3 and its item
            // with Bit 5. If that state has no Bit 5, its first item is selected.
            var bitStateItem = SelectedState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();

            if (bitStateItem == null)
                SelectedStateItem = SelectedState.StateItemModels.FirstOrDefault(); 
            else
                SelectedStateItem = bitStateItem;
        }

        /// <summary>
        /// Follows the same lookup and fallback as LoadCriterion.
        /// </summary>
        public void LoadCriterion103(uint memory, ushort criterion, int bit)
        {
            var selectedStateViewModel = States.Where(x => x.Criterion == criterion).FirstOrDefault();

            SelectedState = selectedStateViewModel;

            var bitStateItem = SelectedState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();

            if (bitStateItem == null)
                SelectedStateItem = SelectedState.StateItemModels.FirstOrDefault();
            else
                SelectedStateItem = bitStateItem;
        }

        /// <summary>
        /// Items are matched on Value, not on Position, so the displayed order does not matter. An
        /// unmatched value stores null in the selection. The memory and settingEnum arguments are
        /// not read.
        /// </summary>
        public void LoadCot(uint memory, ushort? settingEnum, uint settingEnumItem)
        {
            var typeItemSettingEnum = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.COT).FirstOrDefault();

            SelectedCotSettingEnumItem = typeItemSettingEnum.SettingEnum.SettingEnumItems.Where(x => x.Value == settingEnumItem).FirstOrDefault();
        }

        public void LoadType(uint memory, ushort? settingEnum, uint settingEnumItem)
        {
            // Same lookup as LoadCot, against the Type sub-item's enum.
            var typeItemSettingEnum = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.Type).FirstOrDefault();
            
            SelectedTypeSettingEnumItem = typeItemSettingEnum.SettingEnum.SettingEnumItems.Where(x => x.Value == settingEnumItem).FirstOrDefault();
        }

        /// <summary>
        /// Looks the command up by Key. Key 0 matches the placeholder first, since it is inserted
        /// ahead of the equipment maneuvers with key 0.
        /// </summary>
        public void LoadOnCommand103(int key)
        {
            var onItemCommand = Maneuvers.Where(x => x.Key == key).FirstOrDefault();
            
            SelectedOnCommand = onItemCommand;
        }

        public void LoadOffCommand103(int key)
        {
            var offItemCommand = Maneuvers.Where(x => x.Key == key).FirstOrDefault();
            
            SelectedOffCommand = offItemCommand;
        }
        
        /// <summary>
        /// Resolves the atom item's DefaultStateOne and DefaultBitOne, which are ids, into the
        /// criterion and bit that LoadCriterion expects. A missing id becomes 0.
        /// </summary>
        public void LoadDefault()
        {
            var stateViewModelDefault = _StateModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultStateOne).FirstOrDefault();

            var stateItemDefault = stateViewModelDefault == null ? null : stateViewModelDefault.StateItemModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultBitOne).FirstOrDefault();

            // For example, when DefaultStateOne matches no state, criterion 0 is passed. The
            // placeholder is first in the list with Criterion 0, so it is selected ahead of any
            // real state that also has criterion 0.
            LoadCriterion(0, (ushort)(stateViewModelDefault == null ? 0 : stateViewModelDefault.Criterion), (ushort)(stateItemDefault == null ? 0 : stateItemDefault.Bit));
        }

        private void UpdatePermission(bool enabled)
        {
            // Setting these through the properties raises PropertyChanged, so bound controls
            // update at once.
            IsCustomNameEnabled = enabled;
            IsStateEnabled = enabled;
        }

        #region State

        /// <summary>
        /// Rebuilds the list from EquipmentData.States with a placeholder at index 0, then selects
        /// that placeholder. SelectedState reads _SelectedState right after, so a first entry must
        /// exist; the placeholder guarantees it.
        /// </summary>
        private void LoadStateViewModels()
        {
            _StateModels = new ObservableCollection<ConfigurationStateBusinessGViewModel>();

            // The placeholder has no id, criterion 0 and no state items. Selecting it disables the
            // item selector through its IdentifierNA name.
            _StateModels.Add(new ConfigurationStateBusinessGViewModel(Resources.IdentifierNA, null, _EquipmentData, (uint)0, new ObservableCollection<StateItem>()));

            foreach (var item in _EquipmentData.States)
            {
                // Each equipment state keeps its translated name, id and criterion, and gets its
                // own copy of the state item list.
                _StateModels.Add(new ConfigurationStateBusinessGViewModel(item.NameTranlated, item.Id, _EquipmentData, (uint)item.Criterion, new ObservableCollection<StateItem>(item.StateItems)));
            }

            RaisePropertyChanged("States");

            SelectedState = States.FirstOrDefault();
        }

        #endregion
        #region CotSettingEnum

        private void LoadCotSettingEnumItemViewModels()
        {
            // The list holds the COT enum items ordered by Position. The CotSettingEnumItems
            // getter builds its own list instead of returning this one.
            _CotSettingEnumItemModels = new ObservableCollection<SettingEnumItem>();
            
            var typeItemSettingEnum = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.COT).FirstOrDefault();

            _CotSettingEnumItemModels = new ObservableCollection<SettingEnumItem>(typeItemSettingEnum.SettingEnum.SettingEnumItems.OrderBy(x => x.Position));
        }

        #endregion
        #region TypeSettingEnum

        private void LoadTypeSettingEnumItemViewModels()
        {
            // Same as the COT loader, using the Type sub-item.
            _TypeSettingEnumItemModels = new ObservableCollection<SettingEnumItem>();
            
            var typeItemSettingEnum = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.Type).FirstOrDefault();

            _TypeSettingEnumItemModels = new ObservableCollection<SettingEnumItem>(typeItemSettingEnum.SettingEnum.SettingEnumItems.OrderBy(x => x.Position));
        }

        #endregion
        #region Maneuver

        private void LoadManeuverViewModels()
        {
            _ManeuverModels = new ObservableCollection<ConfigurationManeuverBusinessHViewModel>();

            // The placeholder maneuver has no id and key 0, which is what LoadOnCommand103 and
            // LoadOffCommand103 match for "no command".
            _ManeuverModels.Add(new ConfigurationManeuverBusinessHViewModel(Resources.IdentifierNA, null, _EquipmentData, 0));

            foreach (var item in _EquipmentData.Maneuvers)
            {
                _ManeuverModels.Add(new ConfigurationManeuverBusinessHViewModel(item.NameTranslated, item.Id, _EquipmentData, item.Key));
            }

            RaisePropertyChanged("Maneuvers");

            // Both commands start on the placeholder. This runs during construction, so no update
            // event fires.
            SelectedOnCommand = Maneuvers.FirstOrDefault();
            SelectedOffCommand = Maneuvers.FirstOrDefault();
        }

        #endregion

        private void ChangeStatus()
        {
            // Raised only when a handler is attached. The event carries no data; handlers read the
            // properties they need from the sender.
            if (ConfigurationAtomSubItemItemUserUpdated != null)
                ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
        }

        private void CheckRelations()
        {
        }

        #region Validate

        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Reports no error for any column, so bindings show no validation message. Range checks
        /// happen in the Function and Information setters instead.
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
        /// Returns null when the value lies within the RangeFUN bounds and "-" otherwise. The
        /// setter only tests for null, so the text itself is not shown.
        /// </summary>
        private string ValidateFunction(uint value)
        {
            uint function;
            
            var functionMax = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max;
            
            // The maximum is truncated to uint, so a Max of 255.9 allows up to 255. With no
            // maximum configured, 999999 is used as the upper bound.
            if (functionMax != null)
                function = (uint)functionMax;
            else
                function = 999999;
            
            var functionValue = (decimal)value;
            var functionMin = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Min;

            // The minimum is compared as a decimal and the maximum as a uint. With Min 1 and Max
            // 255, the value 0 fails the first test, 255 passes both, and 256 fails the second.
            if ((functionValue >= functionMin) && value <= function)
            {
                return null;
            }
            else
            {
                return "-";
            }
        }

        /// <summary>
        /// Same rule as ValidateFunction, using the RangeINF sub-item: null within range, "-"
        /// outside.
        /// </summary>
        private string ValidateInformation(uint value)
        {
            uint information;

            var informationMax = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Max;

            // With no maximum configured, 999999 bounds the information value as well.
            if (informationMax != null)
                information = (uint)informationMax;
            else
                information = 999999;
            
            var informationValue = (decimal)value;

            var informationMin = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Min;

            if ((informationValue >= informationMin) && value <= information)
            {
                return null;
            }
            else
            {
                return "-";
            }
        }

        #endregion

        #endregion
    }
}
