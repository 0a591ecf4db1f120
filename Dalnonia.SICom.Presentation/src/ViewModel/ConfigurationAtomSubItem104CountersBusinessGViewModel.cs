/*
 * View model for one counter entry of a configuration item. It holds the chosen counter, a data
 * type, a 12-bit cause mask with its display text, an IOA, and the open or closed state of the
 * entry's lists. The constructor builds the counter list from the equipment data and the type list
 * from the item's Type sub-item, then clears the reading flag. Device values arrive through
 * LoadCounter, LoadType, LoadCot and LoadIOA, and the cause selector dialog also feeds LoadCot;
 * all of them write through the public setters. Those setters raise
 * ConfigurationAtomSubItemItemUserUpdated whenever the reading flag is false, so the owner sets
 * IsReadingFromEquipment to true around later device loads.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.View;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// The IDataErrorInfo members both return null, so bound fields never show a validation error
    /// from this class.
    /// </summary>
    public class ConfigurationAtomSubItem104CountersBusinessGViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Private fields

        /// <summary>
        /// Owner handed to the dialog service when the cause selector opens; it is only stored and
        /// passed on.
        /// </summary>
        private object _Parent;
        private string _CotDisplay;
        private readonly IDialogService _DialogService;
        private Dalnonia.SICom.App.Engine.Dto.EquipmentData _EquipmentData;

        /// <summary>
        /// Definition item whose sub-items, matched by type, supply the type and cause lists. Most
        /// lookups dereference the first match directly, so the item needs a sub-item of each type
        /// that is asked for.
        /// </summary>
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;

        /// <summary>
        /// While true, setters store values without raising the user-update event. It starts true
        /// so that the constructor's own loads count as reading, not editing.
        /// </summary>
        private bool _IsReadingFromEquipment = true;
        private uint _Address;
        private ushort _Position;

        private ObservableCollection<ConfigurationCounterBusinessGViewModel> _CounterModels;
        private ConfigurationCounterBusinessGViewModel _SelectedCounter;

        private ObservableCollection<ConfigurationCounterBusinessGViewModel> _Counters;

        private ObservableCollection<SettingEnumItem> _CotSettingEnumItemModels;
        private uint _SelectedCotSettingEnumItem;

        /// <summary>
        /// The IOA setter never stores 0, so this field stays 0 until a nonzero address arrives.
        /// </summary>
        private ushort _IOA;

        private ObservableCollection<SettingEnumItem> _TypeSettingEnumItemModels;
        private SettingEnumItem _SelectedTypeSettingEnumItem;
        private bool _Locked;
        private bool _Offline;
        private bool _IsCustomNameEnabled = true;
        private bool _IsCounterEnabled = true;
        private bool _IsEnabledCOTSelector;
        private string _ToolTipRangeFunction;
        private string _ToolTipRangeInformation;
        private RelayCommand _ViewCounterCOTCommand;

        private bool _IsEnabledCounterItem;
        private bool _IsDropDown;
        private bool _IsDropDownItem;
        private bool _IsDropDownCOT;
        private bool _IsDropDownType;
        private bool _IsDropDownManeuverOn;
        private bool _IsDropDownManeuverOff;

        #endregion

        #region Public properties and Commands

        /// <summary>
        /// Raised on each edit made through a setter after construction. The drop-down pair is
        /// raised on every assignment to any of the four drop-down flags.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;
        public event EventHandler ConfigurationAtomSubItemDropDownOpen;
        public event EventHandler ConfigurationAtomSubItemDropDownClose;

        /// <summary>
        /// The setter raises no change notification, because this is a control flag for the owner
        /// and is not bound for display.
        /// </summary>
        public bool IsReadingFromEquipment
        {
            get
            {
                return _IsReadingFromEquipment;
            }
            set
            {
                if (_IsReadingFromEquipment != value)
                {
                    _IsReadingFromEquipment = value;                    
                }
            }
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

        public ushort Position104
        {
            get { return _Position; }
            set
            {
                _Position = value;
                RaisePropertyChanged("Position104");
            }
        }

        /// <summary>
        /// Returns the list that LoadCounterViewModels builds; it is null until that method has
        /// run.
        /// </summary>
        public ObservableCollection<ConfigurationCounterBusinessGViewModel> Counters
        {
            get { return _CounterModels; }
            set
            {                    
                RaisePropertyChanged("Counters");
            }
        }

        public ConfigurationCounterBusinessGViewModel SelectedCounter
        {
            get { return _SelectedCounter; }
            set
            {
                // The user-update flag and event fire before the null check. A null selection is
                // reported as an edit even though the current counter is kept.
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                // Null is ignored, so once a counter is chosen the selection can never return to
                // nothing.
                if (value != null)
                {
                    _SelectedCounter = value;
                    RaisePropertyChanged("SelectedCounter");
                }
            }
        }

        /// <summary>
        /// Holds the whole cause bit mask, not a single list item. LoadCot and the "-" type both
        /// write it through this setter, so outside of loading both count as user edits.
        /// </summary>
        public uint SelectedCotSettingEnumItem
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
        /// Text for the cause selector. LoadCot builds it from the mask, or it shows the "COT
        /// SELECTOR" placeholder when the mask is 0.
        /// </summary>
        public string CotDisplay
        {
            get
            {
                return _CotDisplay;
            }
            set
            {
                _CotDisplay = value;
                RaisePropertyChanged("CotDisplay");
            }
        }
        /// <summary>
        /// Each read builds a new collection, ordered by Position, from the first COT sub-item, and
        /// nothing is cached. Assigning any value only raises the notification, which makes
        /// bindings read a fresh list.
        /// </summary>
        public ObservableCollection<SettingEnumItem> CotSettingEnumItems
        {
            get
            {
                return new ObservableCollection<SettingEnumItem>(this._SelectedConfigurationAtomItem.ConfigurationAtomSubItems
                                        .Where(x => x.Type == (int)DigitalEvent104TypeEnum.COT)
                                        .FirstOrDefault().SettingEnum.SettingEnumItems
                                        .OrderBy(x => x.Position));
            }
            set
            {
                RaisePropertyChanged("CotSettingEnumItems");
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

                // A chosen type enables the cause selector; a null type, for example an unknown
                // value in LoadType, disables it.
                if (_SelectedTypeSettingEnumItem != null)
                {
                    this.IsEnabledCOTSelector = true;
                }
                else
                {
                    this.IsEnabledCOTSelector = false;
                }

                // The "-" type means no data type. It resets the cause mask to 0, restores the
                // placeholder text and moves the counter to the entry named "-", if one exists.
                if (_SelectedTypeSettingEnumItem != null && _SelectedTypeSettingEnumItem.Name == "-")
                {
                    // This goes through the property, so outside of loading, zeroing the mask
                    // raises the user-update event a second time.
                    this.SelectedCotSettingEnumItem = 0;
                    this.CotDisplay = "COT SELECTOR";
                    RaisePropertyChanged("CotDisplay");

                    // If no counter is named "-", null is passed on; SelectedCounter ignores null,
                    // so the current counter stays.
                    if (this.Counters != null)
                        this.SelectedCounter = this.Counters.Where(x => x.Name == "-").FirstOrDefault();
                }

                RaisePropertyChanged("SelectedTypeSettingEnumItem");
            }
        }

        public bool IsEnabledCOTSelector
        {
            get { return _IsEnabledCOTSelector; }
            set
            {
                _IsEnabledCOTSelector = value;
                RaisePropertyChanged("IsEnabledCOTSelector");
            }
        }

        /// <summary>
        /// Like CotSettingEnumItems, but it reads the first Type sub-item, and it is rebuilt on
        /// every read.
        /// </summary>
        public ObservableCollection<SettingEnumItem> TypeSettingEnumItems
        {
            get
            {
                return new ObservableCollection<SettingEnumItem>(this._SelectedConfigurationAtomItem.ConfigurationAtomSubItems
                                        .Where(x => x.Type == (int)DigitalEvent104TypeEnum.Type)
                                        .FirstOrDefault().SettingEnum.SettingEnumItems
                                        .OrderBy(x => x.Position));
            }
            set
            {
                RaisePropertyChanged("TypeSettingEnumItems");
            }
        }

        /// <summary>
        /// It is only ever set to true, on the first edit after construction, so it marks that the
        /// entry was touched at some point. It does not mark that the current values differ from
        /// the device.
        /// </summary>
        public bool UserUpdate
        {
            get;
            private set;
        }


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
        public ushort IOA
        {
            get { return _IOA; }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                // Zero is dropped, but the notification below still fires, so a binding that
                // entered 0 reads the value that was kept and shows it again.
                if (value != 0)
                {
                    _IOA = value;
                }

                RaisePropertyChanged("IOA");
            }
        }        

        /// <summary>
        /// IsCustomNameEnabled and IsCounterEnabled are switched together by UpdatePermission.
        /// </summary>
        public bool IsCustomNameEnabled
        {
            get { return _IsCustomNameEnabled; }
            set
            {
                _IsCustomNameEnabled = value;
                RaisePropertyChanged("IsCustomNameEnabled");
            }
        }

        public bool IsCounterEnabled
        {
            get { return _IsCounterEnabled; }
            set
            {
                _IsCounterEnabled = value;
                RaisePropertyChanged("IsCounterEnabled");
            }
        }

        public bool IsEnabledCounterItem
        {
            get
            {
                // The lock overrides the stored flag, so the item reads as disabled while locked,
                // whatever was assigned.
                if (_Locked)
                {
                    return false;
                }

                return _IsEnabledCounterItem;
            }
            set
            {
                _IsEnabledCounterItem = value;
                RaisePropertyChanged("IsEnabledMesaureItem");
            }
        }

        /// <summary>
        /// The open and close events are raised on every assignment, even when the value does not
        /// change. All four drop-down flags share the same pair of events, so a listener cannot
        /// tell which list opened.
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
                    var handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                else
                {
                    var handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        public bool IsDropDownItem
        {
            get { return _IsDropDownItem; }
            set
            {
                _IsDropDownItem = value;
                RaisePropertyChanged("IsDropDownItem");

                if (value)
                {
                    var handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                else
                {
                    var handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        public bool IsDropDownCOT
        {
            get { return _IsDropDownCOT; }
            set
            {
                _IsDropDownCOT = value;
                RaisePropertyChanged("IsDropDownCOT");

                if (value)
                {
                    var handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                else
                {
                    var handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        public bool IsDropDownType
        {
            get { return _IsDropDownType; }
            set
            {
                _IsDropDownType = value;
                RaisePropertyChanged("IsDropDownType");

                if (value)
                {
                    var handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                else
                {
                    var handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        private bool _Fix = true;
        public bool Fix
        {
            get { return _Fix; }
            set
            {
                this._Fix = value;
                RaisePropertyChanged("Fix");
            }
        }

        /// <summary>
        /// Starts collapsed, so the debug information stays hidden unless the owner sets it to
        /// Visible.
        /// </summary>
        private Visibility _VisibilityDebugInfo = Visibility.Collapsed;
        public Visibility VisibilityDebugInfo
        {
            get { return _VisibilityDebugInfo; }
            set {

                this._VisibilityDebugInfo = value;
                RaisePropertyChanged("VisibilityDebugInfo");
            }
        }

        /// <summary>
        /// Created on first read and reused on every later read, so the binding always sees the
        /// same command object.
        /// </summary>
        public RelayCommand ViewCounterCOTCommand
        {
            get
            {
                if (_ViewCounterCOTCommand == null)
                {
                    _ViewCounterCOTCommand = new RelayCommand(
                        x =>
                        {
                            this.ViewCounterCOT();

                        });
                }

                return _ViewCounterCOTCommand;
            }
        }

        /// <summary>
        /// Seeds the selector with the selected type's value and the current mask, so a type must
        /// be selected and its Value must be set. If the dialog returns true, the new total goes
        /// through LoadCot, which stores it as the mask and rebuilds CotDisplay. Any other result
        /// leaves both unchanged.
        /// </summary>
        public void ViewCounterCOT()
        {
            var ViewModel = new COTSelectorViewModel(this.SelectedTypeSettingEnumItem.Value.Value, (int)this.SelectedCotSettingEnumItem);
            if (_DialogService.ShowDialog<COTSelectorWindow>(_Parent, ViewModel) == true)
            {
                LoadCot(0, null, (uint)ViewModel.COTTotalValue);
                
                RaisePropertyChanged("CotDisplay");
            }
        }

        #endregion

        #region Constructors

        public ConfigurationAtomSubItem104CountersBusinessGViewModel(
            Dalnonia.SICom.App.Engine.Dto.EquipmentData equipmentData,ConfigurationAtomItem selectedConfigurationAtomItem,
            bool offline,object parent)
        {
            this._Parent = parent;
            // Resolved once here; ViewCounterCOT is its only user.
            this._DialogService = ServiceLocator.Resolve<IDialogService>();
            var cultureName = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            var culture = System.Globalization.CultureInfo.CreateSpecificCulture(cultureName);
            var nfi = culture.NumberFormat;
            // The selector shows the placeholder until LoadCot or a "-" type sets the text.
            this.CotDisplay = "COT SELECTOR";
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
                           

            // This must be set before LoadCounterViewModels, which reads its Counters and passes
            // it to each counter model.
            _EquipmentData = equipmentData;
            //Counters
            LoadCounterViewModels();
            //SettingEnumItemViewModels
            LoadCotSettingEnumItemViewModels();
            //TypeSettingEnumItemViewModels
            LoadTypeSettingEnumItemViewModels();

            // The loads above run while _IsReadingFromEquipment is still true, so selecting the
            // initial counter does not count as a user edit. Only changes made after this line
            // raise ConfigurationAtomSubItemItemUserUpdated.
            _IsReadingFromEquipment = false;
        }

        #endregion

        #region Private functions

        private void ChangeStatus()
        {
            // Copying the delegate to a local before the null test keeps a handler that
            // unsubscribes between the test and the call from causing a null invocation.
            var handler = ConfigurationAtomSubItemItemUserUpdated;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void CheckRelations()
        {

        }

        #endregion

        #region IDataErrorInfo Members

        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Returns null for every column, so no property is ever reported as invalid.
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

        #region Private Validation Functions

        private string ValidateFunction(uint value)
        {
            uint max;
            var rangeMax = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max;
            if (rangeMax.HasValue)
            {
                var functionMax = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max;
                max = (uint)functionMax.Value;
            }
            else
            {
                max = 999999;
            }
            
            var functionMin = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Min;
            
            if (value >= functionMin && value <= max)
            {
                return null;
            }

            return "-";
        }

        private string ValidateInformation(uint value)
        {
            uint max;
            var rangeMax = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max;
            if (rangeMax.HasValue)
            {
                var functionMax = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max;
                max = (uint)functionMax.Value;
            }
            else
            {
                max = 999999;
            }

            var informationMin = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Min;

            if (value >= informationMin && value <= max)
            {
                return null;
            }

            return "-";

        }




        #endregion

        #region Methods

        /// <summary>
        /// Turns the name and counter controls on or off together.
        /// </summary>
        private void UpdatePermission(bool enabled)
        {
            IsCustomNameEnabled = enabled;
            IsCounterEnabled = enabled;                     
        }

        #endregion

        #region Load ViewModels

        private void LoadCounterViewModels()
        {
            // Replaces any earlier list. Bindings learn of the new list only through the
            // notification raised below.
            this._CounterModels = new ObservableCollection<ConfigurationCounterBusinessGViewModel>();

            var identifierNa = Dalnonia.SICom.Presentation.Properties.Resources.IdentifierNA;
            // The not-assigned entry is added first, so FirstOrDefault below and the fallback in
            // LoadCounter both pick it. Its key of 999 keeps it away from real counter keys.
            _CounterModels.Add(new ConfigurationCounterBusinessGViewModel(identifierNa, null, _EquipmentData, 999));

            // The key sent to the device is the counter's position in the definition.
            foreach (var item in _EquipmentData.Counters)
            {
                // The position is cast to ushort, so a position above 65535 would wrap around to a
                // smaller key.
                _CounterModels.Add(new ConfigurationCounterBusinessGViewModel(
                    item.NameTranslated, item.Id,
                    _EquipmentData, (ushort)item.Position));
            }

            RaisePropertyChanged("Counters");
            // This runs inside the constructor while reading is still true, so choosing the
            // not-assigned entry raises no user-update event.
            SelectedCounter = Counters.FirstOrDefault();
        }

        /// <summary>
        /// Cot
        /// </summary>
        private void LoadCotSettingEnumItemViewModels()
        {
            this._CotSettingEnumItemModels = new ObservableCollection<SettingEnumItem>();
            var item = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems
                                    .Where(x => x.Type == (int)DigitalEvent104TypeEnum.COT)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Type
        /// </summary>
        private void LoadTypeSettingEnumItemViewModels()
        {
            // It throws if the item has no Type sub-item, because the match below is dereferenced.
            this._TypeSettingEnumItemModels = new ObservableCollection<SettingEnumItem>();
            var item = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems
                                    .Where(x => x.Type == (int)DigitalEvent104TypeEnum.Type)
                                    .FirstOrDefault();

            // Ordering by Position gives the same sequence that TypeSettingEnumItems builds.
            _TypeSettingEnumItemModels = new ObservableCollection<SettingEnumItem>(item.SettingEnum.SettingEnumItems
                .OrderBy(x => x.Position));
            
        }
        #endregion

        /// <summary>
        /// Outside the reading flag this selection raises the user-update event, because it goes
        /// through SelectedCounter. For example, key 7 with no counter of that key selects the
        /// first entry, which is the not-assigned one.
        /// </summary>
        public void LoadCounter(uint memory, uint key)
        {
            // Unlike measures, the key read from the device is the counter's own key. An unknown
            // key falls back to the not-assigned entry.
            var counter = Counters.Where(x => x.Key == key).FirstOrDefault();
            if (counter == null)
                counter = Counters.FirstOrDefault();
            this.SelectedCounter = counter;
        }

        public void LoadCot(uint memory, ushort? settingEnum, uint settingEnumItem)
        {
            var item = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.COT)
                .FirstOrDefault();

            // The mask is stored first because the decoding below reads it back from
            // SelectedCotSettingEnumItem instead of from the argument.
            this.SelectedCotSettingEnumItem = settingEnumItem;

            // Each bit of the 12-bit mask becomes one transmission-cause code, lowest bit first.
            // For example, 5 is binary 101, so bits 0 and 2 are set and the display reads " 1 | 3
            // |". Only the 12 cause bits are read, so the padding loop below always reaches exactly
            // 12 characters; higher bits of the relay's 16-bit value show no code.
            int[] binaryVal = new int[12];
            // Masking before converting drops the upper bits; for example 0x1005 becomes 5, which
            // converts to "101".
            string val = Convert.ToString((int)SelectedCotSettingEnumItem & 0xFFF, 2);
            // A mask of 0 gives "0", so the display shows its "COT SELECTOR" placeholder. Any
            // other mask replaces it with a blank before the codes are appended.
            if (val != "0")
            {
                this.CotDisplay = " ";
            }
            else
            {
                this.CotDisplay = "COT SELECTOR";
            }
            while (val.Count() != 12)
            {
                val = "0" + val;
            }
            // After padding, index 0 holds bit 11 and index 11 holds bit 0, so the checks below
            // walk upward from bit 0.
            for (int i = 0; i <= 11; ++i)
            {
                if (val[i] == '1')
                {
                    binaryVal[i] = 1;
                }
                else
                {
                    binaryVal[i] = 0;
                }
            }
            // The codes are appended in bit order, not numeric order. For example, mask 0x60 sets
            // bits 5 and 6 and gives "  37 | 21 |", with 37 before 21.
            if (binaryVal[11] == 1)
            {
                this.CotDisplay += " 1 |";
            }
            if (binaryVal[10] == 1)
            {
                this.CotDisplay += " 2 |";
            }
            if (binaryVal[9] == 1)
            {
                this.CotDisplay += " 3 |";
            }
            if (binaryVal[8] == 1)
            {
                this.CotDisplay += " 5 |";
            }
            if (binaryVal[7] == 1)
            {
                this.CotDisplay += " 20 |";
            }
            if (binaryVal[6] == 1)
            {
                this.CotDisplay += " 37 |";
            }
            if (binaryVal[5] == 1)
            {
                this.CotDisplay += " 21 |";
            }
            if (binaryVal[4] == 1)
            {
                this.CotDisplay += " 22 |";
            }
            if (binaryVal[3] == 1)
            {
                this.CotDisplay += " 23 |";
            }
            if (binaryVal[2] == 1)
            {
                this.CotDisplay += " 24 |";
            }
            if (binaryVal[1] == 1)
            {
                this.CotDisplay += " 38 |";
            }
            if (binaryVal[0] == 1)
            {
                this.CotDisplay += " 39 |";
            }
            if (this.CotDisplay.Contains("|"))
                this.CotDisplay.Replace("COT SELECTOR", "");
        }

        /// <summary>
        /// It matches on Value. An unknown value selects null, which disables the cause selector. A
        /// "-" match zeroes the mask and resets the counter, so a cause that was loaded before the
        /// type is lost.
        /// </summary>
        public void LoadType(uint memory, ushort? settingEnum, uint settingEnumItem)
        {
            var item = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.Type)
                .FirstOrDefault();

            this.SelectedTypeSettingEnumItem = item.SettingEnum.SettingEnumItems.Where(x => x.Value == settingEnumItem)
                .FirstOrDefault();
        }

        /// <summary>
        /// If no counter key matches, null is passed on; SelectedCounter ignores it, so the current
        /// counter stays.
        /// </summary>
        public void LoadDefault()
        {
            // The default is looked up by DefaultBitOne against counter Key.
            this.SelectedCounter = _CounterModels.Where(x => x.Key == this._SelectedConfigurationAtomItem.DefaultBitOne).FirstOrDefault();
        }

        /// <summary>
        /// The cast keeps only the low 16 bits. For example, 70000 becomes 4464, and 65536 becomes
        /// 0, which the IOA setter then ignores.
        /// </summary>
        public void LoadIOA(uint ioa)
        {
            // Goes through the property, so an address of 0 leaves the current IOA in place. The
            // counters reply carries the IOA as a 32-bit value.
            this.IOA = (ushort)ioa;
        }
    }
}
