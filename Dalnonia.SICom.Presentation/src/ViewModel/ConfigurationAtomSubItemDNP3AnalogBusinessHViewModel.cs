/*
 * Holds the editable settings of one DNP3 analog sub-item: a selected measure, a deadband and a
 * multiplier, each number kept inside a min–max range. The constructor builds the measure list
 * from the equipment data, then reads the deadband range from the first sub-item of Type 5 and the
 * multiplier range from the first of Type 6, and formats range tooltips with the current culture.
 * While _IsReadingFromEquipment is true, setters store values silently. Once it is false, editing
 * deadband, multiplier or measure sets UserUpdate and raises
 * ConfigurationAtomSubItemItemUserUpdated. Selecting a measure named "-" forces both numbers to
 * zero.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Properties;

#endregion

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationAtomSubItemDNP3AnalogBusinessHViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Fields
        EquipmentData _EquipmentData;
        /// <summary>
        /// Starts true so that the selection made inside the constructor is not counted as a user
        /// edit; the constructor clears it as its last step.
        /// </summary>
        bool _IsReadingFromEquipment = true;

        uint _Address;
        ushort _Position;
        ConfigurationAtomItem _SelectedConfigurationAtomItem;
        float _DeadBand;
        float _MultiPlayer;
        /// <summary>
        /// While true, the DeadBand and MultiPlayer setters store the value even when it is outside
        /// its range; it is set only around the zeroing done for a "-" measure.
        /// </summary>
        bool _ResetPosition;
        bool _IsCustomNameEnabled = true;
        bool _IsMeasureEnabled = true;
        ObservableCollection<ConfigurationMeasureBusinessGViewModel> _MeasureModels;
        ConfigurationMeasureBusinessGViewModel _SelectedMeasure;
        bool _Fix = true;
        bool _Locked;
        bool _Offline;

        bool _IsDropDown;

        bool _IsDropDownItem;

        Visibility _VisibilityDebugInfo = Visibility.Collapsed;
        string _ToolTipRangeDeadband;
        string _ToolTipRangeMultiplier;

        /// <summary>
        /// Inclusive range bounds, set once in the constructor; a missing Max becomes 999999.
        /// </summary>
        float deadbandMin;
        float deadbandMax;
        float multiplierMin;
        float multiplierMax;

        #endregion
        #region Events

        /// <summary>
        /// Raised by ChangeStatus on each user edit, whether or not the edited value is accepted.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;
        public event EventHandler ConfigurationAtomSubItemDropDownOpen;
        public event EventHandler ConfigurationAtomSubItemDropDownClose;
        #endregion

        #region Constructor

        /// <summary>
        /// Measures are loaded before the ranges are read, so any zeroing triggered by the initial
        /// selection is stored through _ResetPosition, not through the range check.
        /// </summary>
        public ConfigurationAtomSubItemDNP3AnalogBusinessHViewModel(EquipmentData equpimentData, ConfigurationAtomItem selectedConfigurationAtomItem, bool offline)
        {

            // The number format of the current thread's culture, used by every "N" format below,
            // so separators follow the user's locale.
            IFormatProvider Culture = CultureInfo.CreateSpecificCulture(Thread.CurrentThread.CurrentCulture.Name).NumberFormat;
            _Offline = offline;
            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
            _ResetPosition = false;
            // Offline clears _Locked; only a locked item has its name and measure controls
            // disabled through UpdatePermission.
            if (_Offline)
            {
                _Locked = false;
            }
            if (_Locked)
            {
                UpdatePermission(false);
            }
            _EquipmentData = equpimentData;

            // Runs while _IsReadingFromEquipment is still true, so selecting the first entry
            // raises no user-update event.
            LoadMeasureViewModels();

            //Min and Max for DeadBand

            ConfigurationAtomSubItem minItem = selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == 5).FirstOrDefault();

            // Requires a sub-item of Type 5 with a Min value, since Min is cast straight to float.
            deadbandMin = (float)minItem.Min;
            if (selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == 5).FirstOrDefault().Max != null)
            {
                deadbandMax = (float)selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == 5).FirstOrDefault().Max;
                // The tooltip uses that sub-item's Decimals as the digit count: Min 0, Max 100,
                // Decimals 2 under an English culture gives "(0.00 - 100.00)".
                ToolTipRangeDeadband = "(" + deadbandMin.ToString("N" + selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == 5).FirstOrDefault().Decimals, Culture) + " - " + deadbandMax.ToString("N" + selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == 5).FirstOrDefault().Decimals, Culture) + ")";
            }
            else
            {
                // With no Max the upper bound becomes 999999 and the tooltip shows only the lower
                // end, such as "(0.00 -   )".
                deadbandMax = 999999f;
                ToolTipRangeDeadband = "(" + deadbandMin.ToString("N" + selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == 5).FirstOrDefault().Decimals, Culture) + " - " + "  )";
            }

            //Min and Max for Multiplier

            multiplierMin = (float)selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == 6).FirstOrDefault().Min;
            // The multiplier range follows the same scheme, taken from the first sub-item of Type
            // 6.
            if (selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == 6).FirstOrDefault().Max != null)
            {
                multiplierMax = (float)selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == 6).FirstOrDefault().Max;
                ToolTipRangeMultiplier = "(" + multiplierMin.ToString("N" + selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == 6).FirstOrDefault().Decimals, Culture) + " - " + multiplierMax.ToString("N" + selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == 6).FirstOrDefault().Decimals, Culture) + ")";
            }
            else
            {
                multiplierMax = 999999f;
                ToolTipRangeMultiplier = "(" + multiplierMin.ToString("N" + selectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == 6).FirstOrDefault().Decimals, Culture) + " - " + "  )";
            }
            // From here on, setting DeadBand, MultiPlayer or SelectedMeasure counts as a user
            // edit.
            _IsReadingFromEquipment = false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Callers can set this to true while loading values from the equipment, so those
        /// assignments are not reported as user edits; no change notice is raised for it.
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

        public ushort PositionDNP3Analog
        {
            get
            {
                return _Position;
            }
            set
            {
                _Position = value;
                // The change notice is raised under the property's own name.
                RaisePropertyChanged("PositionDNP3Analog");
            }
        }

        public float DeadBand
        {
            get
            {
                return _DeadBand;
            }
            // The user edit is reported before the range check, so a rejected value still sets
            // UserUpdate and fires the event.
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                // An out-of-range value is discarded, but the change notice is still raised so the
                // binding reads back the kept value: with range 0–100, setting 150 leaves the old
                // value on screen.
                if (ValidateDeadBand(value) == null || _ResetPosition)
                {
                    _DeadBand = value;
                }
                RaisePropertyChanged("DeadBand");
            }
        }

        public float MultiPlayer
        {
            get
            {
                return _MultiPlayer;
            }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                // Same rule as DeadBand, using the multiplier range: a value outside it is dropped
                // unless _ResetPosition is set.
                if (ValidateMultiplier(value) == null || _ResetPosition)
                {
                    _MultiPlayer = value;
                }
                RaisePropertyChanged("MultiPlayer");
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
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    // This call is repeated on the line after the null check below. It is skipped
                    // when value is null.
                    if (value != null)
                    {
                        ValidateMeasure(value);
                    }
                    ChangeStatus();
                }
                // A null value keeps the previous selection, and the check below then runs on that
                // kept selection.
                if (value != null)
                {
                    _SelectedMeasure = value;
                }
                ValidateMeasure(_SelectedMeasure);
                RaisePropertyChanged("SelectedMeasure");
            }
        }

        /// <summary>
        /// Only ever set to true in this class, so once the user has edited anything it stays true.
        /// </summary>
        public Boolean UserUpdate { get; private set; }

        public string ToolTipRangeDeadband
        {
            get { return _ToolTipRangeDeadband; }
            set
            {
                _ToolTipRangeDeadband = value;
                RaisePropertyChanged("ToolTipRangeDeadband");
            }
        }

        public string ToolTipRangeMultiplier
        {
            get { return _ToolTipRangeMultiplier; }
            set
            {
                _ToolTipRangeMultiplier = value;
                RaisePropertyChanged("ToolTipRangeMultiplier");
            }
        }

        public bool IsCustomNameEnabled
        {
            set
            {
                _IsCustomNameEnabled = value;
                RaisePropertyChanged("IsCustomNameEnabled");
            }
            get
            {
                return _IsCustomNameEnabled;
            }
        }

        public bool IsMeasureEnabled
        {
            set
            {
                _IsMeasureEnabled = value;
                RaisePropertyChanged("IsMeasureEnabled");
            }
            get
            {
                return _IsMeasureEnabled;
            }
        }

        public bool IsDropDown
        {
            get
            {
                return _IsDropDown;
            }

            // Fires the open or close event on every assignment, even when the value does not
            // change.
            set
            {
                _IsDropDown = value;
                RaisePropertyChanged("IsDropDown");
                if (value)
                {
                    if (ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        ConfigurationAtomSubItemDropDownOpen.Invoke(this, new EventArgs());
                    }
                }
                else
                {
                    if (ConfigurationAtomSubItemDropDownClose != null)
                    {
                        ConfigurationAtomSubItemDropDownClose.Invoke(this, new EventArgs());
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

            // Uses the same two events as IsDropDown, so listeners get the same sender and
            // arguments for either flag.
            set
            {
                _IsDropDownItem = value;
                RaisePropertyChanged("IsDropDownItem");
                if (value)
                {
                    if (ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        ConfigurationAtomSubItemDropDownOpen.Invoke(this, new EventArgs());
                    }
                }
                else
                {
                    if (ConfigurationAtomSubItemDropDownClose != null)
                    {
                        ConfigurationAtomSubItemDropDownClose.Invoke(this, new EventArgs());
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

        #region Methods

        /// <summary>
        /// Selects the first measure whose Index matches; the memory argument takes no part. If
        /// none matches, the setter gets null and the current selection stays.
        /// </summary>
        public void LoadMeasure(uint memory, ushort index)
        {
            SelectedMeasure = Measures.Where(x => x.Index == index).FirstOrDefault();
        }

        /// <summary>
        /// Assigns the measure whose Index matches; if none does, null reaches the setter, which
        /// keeps the current selection.
        /// </summary>
        public void LoadMeasureDNP3Analog(int index)
        {
            int isClosed = 0;
            ConfigurationMeasureBusinessGViewModel closed = Measures.Where(x => x.Index == index).FirstOrDefault();
            if (isClosed != 0 && closed == null)
            {
                SelectedMeasure = null;
            }
            else
            {
                SelectedMeasure = closed;
            }
        }

        /// <summary>
        /// For a "-" measure, _ResetPosition lets the zeros through even when zero lies outside a
        /// range: with a deadband range of 1–10, zero would otherwise be rejected.
        /// </summary>
        public void ValidateMeasure()
        {
            ConfigurationMeasureBusinessGViewModel validateMeasureIsEmpty = SelectedMeasure;

            if (validateMeasureIsEmpty.Name.ToString() == "-")
            {
                _ResetPosition = true;
                this.DeadBand = 0.0f;
                this.MultiPlayer = 0.0f;
                _ResetPosition = false;
            }
        }

        /// <summary>
        /// Picks the measure whose Id equals DefaultStateOne and selects it by Index; if none
        /// matches, index 0 is used, which the placeholder entry added first carries.
        /// </summary>
        public void LoadDefault()
        {
            var item = _MeasureModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultStateOne).FirstOrDefault();
            LoadMeasure(0, (ushort)(item != null ? item.Index : 0));
        }

        private void UpdatePermission(bool enabled)
        {
            IsCustomNameEnabled = enabled;
            IsMeasureEnabled = enabled;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The placeholder entry comes first with a null id and index 0; each equipment measure
        /// follows with its Index, which must have a value. Selecting the first entry selects the
        /// placeholder.
        /// </summary>
        private void LoadMeasureViewModels()
        {
            _MeasureModels = new ObservableCollection<ConfigurationMeasureBusinessGViewModel>();
            _MeasureModels.Add(new ConfigurationMeasureBusinessGViewModel(Resources.IdentifierNA, null, _EquipmentData, 0));
            foreach (var measure in _EquipmentData.Measures)
            {
                _MeasureModels.Add(new ConfigurationMeasureBusinessGViewModel(measure.NameTranslated, measure.Id, _EquipmentData, (ushort)measure.Index.Value));
            }
            RaisePropertyChanged("Measures");
            SelectedMeasure = Measures.FirstOrDefault();
        }

        private void ChangeStatus()
        {

            if (ConfigurationAtomSubItemItemUserUpdated != null)
            {
                ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
            }
        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Always null, so the object as a whole never reports an error.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Returns null for every property name, so binding validation shows no errors; range
        /// limits are enforced in the setters instead.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;
                    switch (columnName)
                    {
                        default:
                            result = null;

                            break;
                    }

                return result;
            }
        }

        /// <summary>
        /// Bounds are inclusive: with range 0–100, 100 passes and 100.5 returns "-". NaN fails both
        /// comparisons and is rejected.
        /// </summary>
        string ValidateDeadBand(float value)
        {
            if (value >= deadbandMin && value <= deadbandMax)
            {
                return null;
            }
            else
            {
                return "-";
            }
        }

        string ValidateMultiplier(float value)
        {
            if (value >= multiplierMin && value <= multiplierMax)
            {
                return null;
            }
            else
            {
                return "-";
            }
        }

        /// <summary>
        /// Returns null when the measure is "-" and the zeroing ran, otherwise "-"; the zeroing
        /// uses _ResetPosition so the setters keep zero regardless of range.
        /// </summary>
        string ValidateMeasure(ConfigurationMeasureBusinessGViewModel value)
        {
            if (value.Name.ToString() == "-")
            {
                _ResetPosition = true;
                this.DeadBand = 0.0f;
                this.MultiPlayer = 0.0f;
                _ResetPosition = false;
                return null;
            }
            else
            {
                return "-";
            }
        }

        #endregion
    }
}
