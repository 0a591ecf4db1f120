using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Offers the equipment's maneuvers as separate "on" and "off" choices and tracks whether the
    /// user has changed the selections or the IOA since loading.
    /// </summary>
    public class ConfigurationAtomSubItem104ManeuversBusinessGViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Attributes

        /// <summary>
        /// Sets if the viewmodel is loading from equipment or setting by user.
        /// </summary>
        private bool _IsReadingFromEquipment = true;

        /// <summary>
        /// Equipment data.
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        /// Configuration atom item refers to the group of subitems for read calculated topology.
        /// </summary>
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;

        /// <summary>
        /// Address of atom item.
        /// </summary>
        private uint _Address;

        /// <summary>
        /// Position of atom subitem.
        /// </summary>
        private ushort _Position;

        /// <summary>
        /// List of all on maneuvers viewmodel (closed and open).
        /// </summary>
        private ObservableCollection<ConfigurationManeuverBusinessGViewModel> _ManeuverModelsOn;

        /// <summary>
        /// List of all maneuvers off viewmodel (closed and open).
        /// </summary>
        private ObservableCollection<ConfigurationManeuverBusinessGViewModel> _ManeuverModelsOff;

        /// <summary>
        /// Selected on maneuver.
        /// </summary>
        private ConfigurationManeuverBusinessGViewModel _SelectedManeuverOn;

        /// <summary>
        /// Selected off maneuver.
        /// </summary>
        private ConfigurationManeuverBusinessGViewModel _SelectedManeuverOff;

        /// <summary>
        /// Filtered list of on maneuvers by topology.
        /// </summary>
        private ObservableCollection<ConfigurationManeuverBusinessGViewModel> _ManeuversOn;

        /// <summary>
        /// Filtered list of off maneuvers by topology.
        /// </summary>
        private ObservableCollection<ConfigurationManeuverBusinessGViewModel> _ManeuversOff;

        /// <summary>
        /// Ioa.
        /// </summary>
        private ushort _IOA;

        /// <summary>
        /// Locked. Uneditable.
        /// </summary>
        private bool _Locked;

        /// <summary>
        /// Offline mode. Uneditable.
        /// </summary>
        private bool _Offline;

        /// <summary>
        /// Custom name enabled.
        /// </summary>
        private bool _IsCustomNameEnabled = true;

        /// <summary>
        /// Maneuver enabled.
        /// </summary>
        private bool _IsManeuverEnabled = true;

        /// <summary>
        /// Tooltip for function range.
        /// </summary>
        private string _ToolTipRangeFunction;

        /// <summary>
        /// Tooltip for information range.
        /// </summary>
        private string _ToolTipRangeInformation;

        /// <summary>
        /// IsEnabled map item dropdown.
        /// </summary>
        private bool _IsEnabledManeuverItem;

        /// <summary>
        /// Sets item to unvisible state.
        /// </summary>
        private bool _Fix = true;

        /// <summary>
        /// Make dropdown.
        /// </summary>
        private bool _IsDropDown;

        /// <summary>
        /// Make dropdown.
        /// </summary>
        private bool _IsDropDownItem;

        /// <summary>
        /// Make dropdown.
        /// </summary>
        private bool _IsDropDownCOT;

        /// <summary>
        /// Make dropdown.
        /// </summary>
        private bool _IsDropDownType;

        /// <summary>
        /// Make dropDown.
        /// </summary>
        private bool _IsDropDownManeuverOn;

        /// <summary>
        /// Make dropDown.
        /// </summary>
        private bool _IsDropDownManeuverOff;

        /// <summary>
        /// Debug info.
        /// </summary>
        private Visibility _VisibilityDebugInfo = Visibility.Collapsed;

        #endregion Attributes

        #region Constructors

        public ConfigurationAtomSubItem104ManeuversBusinessGViewModel(EquipmentData equipmentData, ConfigurationAtomItem selectedConfigurationAtomItem, bool offline)
        {
            NumberFormatInfo provider = CultureInfo.CreateSpecificCulture(Thread.CurrentThread.CurrentCulture.Name).NumberFormat;

            this._Offline = offline;
            this._SelectedConfigurationAtomItem = selectedConfigurationAtomItem;

            // Offline mode always leaves the item unlocked, so the permission update below is
            // skipped.
            if (_Offline)
            {
                this._Locked = false;
            }

            // A locked item has custom name and maneuver editing turned off.
            if (_Locked)
            {
                UpdatePermission(false);
            }

            this._EquipmentData = equipmentData;

            LoadManeuverViewModels();

            // The flag is cleared only after the initial selections are made, so building the
            // lists neither sets UserUpdate nor raises ConfigurationAtomSubItemItemUserUpdated.
            _IsReadingFromEquipment = false;
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// This event ocurrs items has been userUpdate through the ui.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;

        /// <summary>
        /// Event to popup menu.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemDropDownOpen;

        /// <summary>
        /// Event to close popup menu.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemDropDownClose;

        #endregion Events

        #region Properties

        /// <summary>
        /// Sets if the viewmodel is loading from equipment or setting by user.
        /// </summary>
        public bool IsReadingFromEquipment
        {
            get { return this._IsReadingFromEquipment; }
            // This setter raises no change notification. Callers loading from the equipment after
            // construction set it to true first, so the selection setters do not report a user
            // edit.
            set { this._IsReadingFromEquipment = value; }
        }

        /// <summary>
        /// Address of atom item.
        /// </summary>
        public uint Address
        {
            get { return this._Address; }
            set
            {
                this._Address = value;
                this.RaisePropertyChanged("Address");
            }
        }

        /// <summary>
        /// Position of atom subitem.
        /// </summary>
        public ushort Position104
        {
            get { return this._Position; }
            set
            {
                this._Position = value;
                this.RaisePropertyChanged("Position104");
            }
        }

        /// <summary>
        /// List of all maneuver on (closed and open).
        /// </summary>
        public ObservableCollection<ConfigurationManeuverBusinessGViewModel> ManeuversOn
        {
            get { return this._ManeuverModelsOn; }
            set
            {
                this.RaisePropertyChanged("ManeuversOn");
            }
        }

        /// <summary>
        /// List of all maneuver off (closed and open).
        /// </summary>
        public ObservableCollection<ConfigurationManeuverBusinessGViewModel> ManeuversOff
        {
            get { return this._ManeuverModelsOff; }
            set
            {
                this.RaisePropertyChanged("ManeuversOff");
            }
        }

        /// <summary>
        /// Selected maneuver on.
        /// </summary>
        public ConfigurationManeuverBusinessGViewModel SelectedManeuverOn
        { 
            get { return this._SelectedManeuverOn; }
            set
            {
                // The edit is marked and reported before the null check, so assigning null still
                // counts as a user update even though the selection is kept.
                if (!this._IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                // A null value is ignored, so the previous selection stays in place. A binding
                // that briefly pushes null while its list refreshes cannot clear the choice.
                if (value != null)
                {
                    this._SelectedManeuverOn = value;
                    this.RaisePropertyChanged("SelectedManeuverOn");
                }
            }
        }

        /// <summary>
        /// Selected maneuver off.
        /// </summary>
        public ConfigurationManeuverBusinessGViewModel SelectedManeuverOff
        {
            get { return this._SelectedManeuverOff; }
            set
            {
                // This works the same as SelectedManeuverOn: the edit is reported before the value
                // is checked for null.
                if (!this._IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                if (value != null)
                {
                    this._SelectedManeuverOff = value;
                    this.RaisePropertyChanged("SelectedManeuverOff");
                }
            }
        }

        /// <summary>
        /// True if item has been modified through the interface.
        /// </summary>
        public bool UserUpdate { get; private set; }

        /// <summary>
        /// Tooltip hint range function information.
        /// </summary>
        public string ToolTipRangeFunction
        {
            get { return this._ToolTipRangeFunction; }
            set
            {
                this._ToolTipRangeFunction = value;
                this.RaisePropertyChanged("ToolTipRangeFunction");
            }
        }

        /// <summary>
        /// Tooltip hint range information information.
        /// </summary>
        public string ToolTipRangeInformation
        {
            get { return this._ToolTipRangeInformation; }
            set
            {
                this._ToolTipRangeInformation = value;
                this.RaisePropertyChanged("ToolTipRangeInformation");
            }
        }

        /// <summary>
        /// Ioa.
        /// </summary>
        public ushort IOA
        {
            get { return this._IOA; }
            set
            {
                // Any assignment outside equipment reading is treated as a user edit, even when
                // the value is rejected below.
                if (!this._IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                // Zero is never stored. The notification is still raised so a bound control that
                // sent 0 re-reads and shows the previous IOA. For example, with IOA 12, setting 0
                // leaves 12.
                if (value != 0)
                {
                    this._IOA = value;
                }
                this.RaisePropertyChanged("IOA");
            }
        }

        /// <summary>
        /// Custom name enabled.
        /// </summary>
        public bool IsCustomNameEnabled
        {
            get { return this._IsCustomNameEnabled; }
            set 
            { 
                this._IsCustomNameEnabled = value;
                this.RaisePropertyChanged("IsCustomNameEnabled");
            }
        }

        /// <summary>
        /// Maneuver enabled.
        /// </summary>
        public bool IsManeuverEnabled
        {
            get { return this._IsManeuverEnabled; }
            set
            {
                this._IsManeuverEnabled = value;
                this.RaisePropertyChanged("IsManeuverEnabled");
            }
        }

        /// <summary>
        /// IsEnabled map item dropdown.
        /// </summary>
        public bool IsEnabledManeuverItem
        {
            get
            {
                // A lock overrides whatever value was stored, so the dropdown stays disabled while
                // locked.
                if (_Locked) return false;

                return this._IsEnabledManeuverItem;
            }

            set
            {
                this._IsEnabledManeuverItem = value;
                RaisePropertyChanged("IsEnabledManeuverItem");
            }
        }

        /// <summary>
        /// Make dropdown.
        /// </summary>
        public bool IsDropDown
        {
            get { return this._IsDropDown; }
            set
            {
                this._IsDropDown = value;
                this.RaisePropertyChanged("IsDropDown");

                // The open or close event fires on every assignment, including setting the same
                // value again. Subscribers may therefore get repeated open or close calls.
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
        
        /// <summary>
        /// Make dropdown.
        /// </summary>
        public bool IsDropDownItem
        {
            get { return this._IsDropDownItem; }
            set
            {
                this._IsDropDownItem = value;
                this.RaisePropertyChanged("IsDropDownItem");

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

        /// <summary>
        /// Make dropdown.
        /// </summary>
        public bool IsDropDownCOT
        {
            get { return this._IsDropDownCOT; }
            set
            {
                this._IsDropDownCOT = value;
                this.RaisePropertyChanged("IsDropDownCOT");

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

        /// <summary>
        /// Make dropdown.
        /// </summary>
        public bool IsDropDownType
        {
            get { return this._IsDropDownType; }
            set
            {
                this._IsDropDownType = value;
                this.RaisePropertyChanged("IsDropDownType");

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

        /// <summary>
        /// Set item to invisible state.
        /// </summary>
        public bool Fix
        {
            get { return this._Fix; }
            set
            {
                this._Fix = value;
                this.RaisePropertyChanged("Fix");
            }
        }
        
        /// <summary>
        /// Visibility Debug Information.
        /// </summary>
        public Visibility VisibilityDebugInfo
        {
            get { return this._VisibilityDebugInfo; }
            set
            {
                this._VisibilityDebugInfo = value;
                this.RaisePropertyChanged("VisibilityDebugInfo");
            }
        }

        #endregion Properties

        #region Interface methods

        /// <summary>
        /// Load single item maneuver of on from equipment.
        /// </summary>
        public void LoadManeuverOn(UInt32 memory, UInt16 key)
        {
            // The lookup uses the maneuver key. If no maneuver has that key, the first entry is
            // used, which is the N/A entry with key 0.
            this.SelectedManeuverOn = _ManeuverModelsOn.Where(x => x.Key == key).FirstOrDefault() ?? _ManeuverModelsOn.FirstOrDefault();
        }

        /// <summary>
        /// Load single item maneuver of off from equipment.
        /// </summary>
        public void LoadManeuverOff(UInt32 memory, UInt16 key)
        {
            // This mirrors LoadManeuverOn for the off list, with the same fallback to the N/A
            // entry.
            this.SelectedManeuverOff = this._ManeuverModelsOff.Where(x => x.Key == key).FirstOrDefault() ?? this._ManeuverModelsOff.FirstOrDefault();
        }

        /// <summary>
        /// Load default.
        /// </summary>
        public void LoadDefault()
        {
            this.SelectedManeuverOn = this._ManeuverModelsOn.Where(x => x.Key == _SelectedConfigurationAtomItem.DefaultBitOne).FirstOrDefault();
            this.SelectedManeuverOff = this._ManeuverModelsOff.Where(x => x.Key == _SelectedConfigurationAtomItem.DefaultBitOne).FirstOrDefault();
        }

        /// <summary>
        /// Load ioa from equipment.
        /// </summary>
        public void LoadIOA(UInt16 ioa)
        {
            // This goes through the IOA setter, so a device value of 0 is dropped and, unless
            // IsReadingFromEquipment is true, the call counts as a user edit.
            this.IOA = ioa;
        }

        #endregion Interface methods

        #region Private methods

        /// <summary>
        /// Update the availability of commands.
        /// </summary>
        private void UpdatePermission(bool enabled)
        {
            // Both commands always take the same enabled state.
            this.IsCustomNameEnabled = enabled;
            this.IsManeuverEnabled = enabled;
        }

        /// <summary>
        /// Create maneuver viewmodels (on and off).
        /// </summary>
        private void LoadManeuverViewModels()
        {
            this._ManeuverModelsOn = new ObservableCollection<ConfigurationManeuverBusinessGViewModel>();
            this._ManeuverModelsOff = new ObservableCollection<ConfigurationManeuverBusinessGViewModel>();

            // The N/A entry always sits at index 0 with a null id and key 0. The default selection
            // and the fallback in LoadManeuverOn and LoadManeuverOff depend on this position.
            this._ManeuverModelsOn.Add(new ConfigurationManeuverBusinessGViewModel(Resources.IdentifierNA, null, _EquipmentData, 0));
            this._ManeuverModelsOff.Add(new ConfigurationManeuverBusinessGViewModel(Resources.IdentifierNA, null, _EquipmentData, 0));

            // Each maneuver gets its own view model instance in each list, so the on and off
            // selections never share an object. The key is cast to UInt16, so only its low 16 bits
            // are kept.
            foreach (Maneuver maneuver in this._EquipmentData.Maneuvers)
            {
                this._ManeuverModelsOn.Add(new ConfigurationManeuverBusinessGViewModel(maneuver.NameTranslated, maneuver.Id, _EquipmentData, (UInt16)maneuver.Key));
                this._ManeuverModelsOff.Add(new ConfigurationManeuverBusinessGViewModel(maneuver.NameTranslated, maneuver.Id, _EquipmentData, (UInt16)maneuver.Key));
            }

            // The collections are replaced rather than filled in place, so bindings are told to
            // fetch the new lists.
            RaisePropertyChanged("ManeuversOn");
            RaisePropertyChanged("ManeuversOff");

            // These selections run while _IsReadingFromEquipment is still true from construction,
            // so they are not reported as user edits.
            this.SelectedManeuverOn = this._ManeuverModelsOn.FirstOrDefault();
            this.SelectedManeuverOff = this._ManeuverModelsOff.FirstOrDefault();
        }

        /// <summary>
        /// Event raised when an item has been userUpdate is raised.
        /// </summary>
        private void ChangeStatus()
        {
            // The handler is checked for null because raising an event with no subscribers would
            // throw.
            if (ConfigurationAtomSubItemItemUserUpdated != null)
                ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
        }

        #endregion Private methods

        #region Validations

        /// <summary>
        /// Null means the view model reports no object-level error.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        public string this[string columnName]
        {
            get
            {
                string result = null;

                return result;
            }
        }

        private string ValidateFunction(uint value)
        {
            uint maximumValue;
            // This requires a subitem of Type 3 in the selected atom item; its Max sets the upper
            // bound.
            decimal? max = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max;
            if (max.HasValue)
            {
                maximumValue = (uint)_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max.Value;
            }
            else
            {
                // When no maximum is configured, values up to 999999 are accepted.
                maximumValue = 999999;
            }
            decimal? min = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Min;

            // If min is null the lifted comparison is false, so every value fails. For example,
            // with min 1 and no max, 5 passes and 0 returns "-".
            if (value >= min && value <= maximumValue)
                return null;
            else
                return "-";
        }

        private string ValidateInformation(uint value)
        {
            uint maximumValue;
            // The upper bound is taken from the Type 3 subitem, while the lower bound below comes
            // from the Type 4 subitem.
            decimal? max = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max;
            if (max.HasValue)
            {
                maximumValue = (uint)_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max.Value;
            }
            else
            {
                maximumValue = 999999;
            }
            decimal? min = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Min;

            // A null min makes every value fail, as in ValidateFunction.
            if (value >= min && value <= maximumValue)
                return null;
            else
                return "-";
        }

        #endregion Validations
    }
}
