/*
 * Holds the bindable state of one measure sub-item: position, display name, a float value, range
 * tooltips and switches for the counter, name and drop-down controls. Value changes made while
 * IsReadingFromEquipment is false set UserUpdate and raise
 * ConfigurationAtomSubItemItemUserUpdated. Here the flag starts false, so callers loading
 * equipment data must set it true first, or LoadValue counts as an edit. Four drop-down properties
 * share one pair of open and close events. The range checks read Min and Max from the sub-items of
 * the selected configuration atom item.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using System.Windows;
using Dalnonia.SICom.Presentation.View;
using System.Globalization;
using System.Threading;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationAtomSubItemMeasuresBusinessGViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Taken from ServiceLocator in the constructor rather than passed in by the caller.
        /// </summary>
        private readonly IDialogService _DialogService;
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Source of the sub-item ranges that ValidateFunction and ValidateInformation read.
        /// </summary>
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;
        private ushort _Position;
        private string _MeasureName;
        private float _Value;
        private string _ToolTipRangeFunction;
        private string _ToolTipRangeInformation;
        private RelayCommand _ViewCounterCOTCommand;
        private bool _Locked;
        private bool _Offline;
        /// <summary>
        /// Defaults to false, so a Value set before the caller sets this to true raises the
        /// user-update event.
        /// </summary>
        private bool _IsReadingFromEquipment;
        private bool _IsCustomNameEnabled = true;
        private bool _IsCounterEnabled = true;
        private bool _IsEnabledCounterItem;
        private bool _IsDropDown;
        private bool _IsDropDownItem;
        private bool _IsDropDownCOT;
        private bool _IsDropDownType;
        private bool _Fix = true;
        private Visibility _VisibilityDebugInfo = Visibility.Collapsed;

        /// <summary>
        /// Event to inform that the user changed values in this Configuration (IsEnabled)
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;
        /// <summary>
        /// Raised by IsDropDown, IsDropDownItem, IsDropDownCOT and IsDropDownType when set to true;
        /// ConfigurationAtomSubItemDropDownClose is raised by the same four when set to false.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemDropDownOpen;
        public event EventHandler ConfigurationAtomSubItemDropDownClose;

        public ConfigurationAtomSubItemMeasuresBusinessGViewModel(EquipmentData equipmentData, ConfigurationAtomItem selectedConfigurationAtomItem, bool offline)
        {
            _DialogService = ServiceLocator.Resolve<IDialogService>();
            NumberFormatInfo numberFormat = CultureInfo.CreateSpecificCulture(Thread.CurrentThread.CurrentCulture.Name).NumberFormat;

            _Offline = offline;
            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
            if (_Offline)
                _Locked = false;
            if (_Locked)
                UpdatePermission(false);

            _EquipmentData = equipmentData;
            _IsReadingFromEquipment = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether is reading from equipment.
        /// </summary>
        /// <value>
        ///   <c>true</c> if is reading from equipment; otherwise, <c>false</c>.
        /// </value>
        public bool IsReadingFromEquipment
        {
            get { return _IsReadingFromEquipment; }
            set { _IsReadingFromEquipment = value; }
        }

        public ushort Position
        {
            get { return _Position; }
            set
            {
                _Position = value;
                RaisePropertyChanged("Position");
            }
        }

        public string MeasureName
        {
            // Every colon is stripped on read while the stored name keeps it, so "Flow:" is shown
            // as "Flow". A name must be set before the first read, since Replace is called on the
            // stored string.
            get { return _MeasureName.Replace(":", null); }

            set
            {
                _MeasureName = value;
                RaisePropertyChanged("MeasureName");
            }
        }

        public bool UserUpdate
        {
            get;
            private set;
        }

        /// <summary>
        /// Plain auto-property with no change notification, so a binding does not see later
        /// changes.
        /// </summary>
        public bool IsEnabledValueChange
        {
            get;
            set;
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

        public float Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // Only edits made while not reading from equipment mark UserUpdate and raise the
                // event; UserUpdate is never reset here, so it stays true after the first edit.
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                _Value = value;
                RaisePropertyChanged("Value");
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

        public bool IsCounterEnabled
        {
            get
            {
                return _IsCounterEnabled;
            }
            set
            {
                _IsCounterEnabled = value;
                RaisePropertyChanged("IsCounterEnabled");
            }
        }

        public bool IsEnabledCounterItem
        {
            // While _Locked is true the getter reports false whatever was stored, and the stored
            // value shows again once unlocked; the setter does not check the lock.
            get { return _Locked ? false : _IsEnabledCounterItem; }
            set
            {
                _IsEnabledCounterItem = value;
                RaisePropertyChanged("IsEnabledCounterItem");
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

                // Each of the four drop-down setters raises open for true and close for false on
                // every assignment, even when the value is unchanged.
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

        public bool IsDropDownCOT
        {
            get
            {
                return _IsDropDownCOT;
            }
            set
            {
                _IsDropDownCOT = value;
                RaisePropertyChanged("IsDropDownCOT");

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

        public bool IsDropDownType
        {
            get
            {
                return _IsDropDownType;
            }
            set
            {
                _IsDropDownType = value;
                RaisePropertyChanged("IsDropDownType");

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
        /// Goes through the Value setter, so it raises the user-update event unless
        /// IsReadingFromEquipment was set true beforehand.
        /// </summary>
        public void LoadValue(float value)
        {
            Value = value;
        }

        /// <summary>
        /// Changes only the name and counter switches; IsEnabledCounterItem is gated separately by
        /// _Locked in its getter.
        /// </summary>
        private void UpdatePermission(bool enabled)
        {
            IsCustomNameEnabled = enabled;
            IsCounterEnabled = enabled;
        }

        private void ChangeStatus()
        {
            if (ConfigurationAtomSubItemItemUserUpdated != null)
                ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
        }

        private void CheckRelations()
        {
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

        /// <summary>
        /// Returns null when value lies between Min and Max of the first Information sub-item, and
        /// "-" otherwise: with Min 1 and Max 100, 50 gives null and 0 gives "-". A null Min makes
        /// the lifted decimal comparison false, so "-" is returned. At least one Information
        /// sub-item must exist.
        /// </summary>
        private string ValidateFunction(uint value)
        {
            uint MaxFunctionCode;
            decimal? MaxFunctionCodeWithInformation = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)SubItemTypes.Information).FirstOrDefault().Max;
            if (MaxFunctionCodeWithInformation == null)
                MaxFunctionCode = 999999; // Inválido
            else
                MaxFunctionCode = (uint)(MaxFunctionCodeWithInformation);

            decimal Current = (decimal)value;
            decimal? MinFunctionCode = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)SubItemTypes.Information).FirstOrDefault().Min;
            return ( Current >= MinFunctionCode && value <= MaxFunctionCode ? null : "-");
        }

        /// <summary>
        /// Takes its upper bound from the first Information sub-item, as ValidateFunction does, but
        /// its lower bound from the first Measure sub-item: with Measure Min 0 and Information Max
        /// 10, 10 gives null and 11 gives "-". Both sub-item types must exist.
        /// </summary>
        private string ValidateInformation(uint value)
        {
            uint MaxInformationCode;
            decimal? MaxInformationCodeWithInformation = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)SubItemTypes.Information).FirstOrDefault().Max;
            if (MaxInformationCodeWithInformation == null)
                MaxInformationCode = 999999; // Inválido
            else
                MaxInformationCode = (uint)(MaxInformationCodeWithInformation);

            decimal Current = (decimal)value;
            decimal? MinInformationCode = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)SubItemTypes.Measure).FirstOrDefault().Min;
            return ( Current >= MinInformationCode && value <= MaxInformationCode ? null : "-");
        }

        #endregion

    }
}
