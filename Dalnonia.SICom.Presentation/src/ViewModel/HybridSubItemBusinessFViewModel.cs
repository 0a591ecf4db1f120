/*
 * Holds the state and logic for one editable value of a hybrid item, backed by a SettingItem, a
 * ConfigurationAtomSubItem, or both. The constructor decides which editor (text, IP, enum, int,
 * short or decimal) is visible and builds its range tooltips. Values come in through LoadDefault,
 * the two LoadRead overloads, the two Import methods and user edits on the Data* and
 * SelectedSettingEnumItem setters. The _IsReadingFromEquipment flag tells equipment loads apart
 * from edits: only edits set UserUpdate, show the warning image and raise
 * HybridSubItemUserUpdated. The Data getter packs the current value for writing to the equipment,
 * and LoadWrite then clears or marks the status. IDataErrorInfo validation checks values against
 * their ranges and uses the shared _ComError flag so range events fire only when the state
 * changes.
 */
namespace Dalnonia.SICom.Presentation.ViewModel {
    #region Using Directive

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using Dalnonia.SICom.App.Engine.Dto;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Data.File;
    using Dalnonia.SICom.Infrastructure.Resources;
    using Dalnonia.SICom.Presentation.Core;
    using Dalnonia.SICom.Presentation.Helpers;
    using Dalnonia.SICom.Presentation.Properties;

    #endregion

    /// <summary>
    /// Subitem de Hibrido con lógica de negocio
    /// </summary>
    public class HybridSubItemBusinessFViewModel : ViewModelBase, IDataErrorInfo {
        #region Implementation IDataErrorInfo

        /// <summary>
        /// No object-level error is ever reported; errors come only per property, through the
        /// indexer below.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// A binding calls this with the name of a bound property, and a non-null return marks that
        /// binding invalid. Each validator runs only while its editor is visible, so hidden editors
        /// never report errors and never change _ComError. The case labels must match the property
        /// names that the setters pass to RaisePropertyChanged.
        /// </summary>
        public string this[string columnName] {
            get {
                string errorMessage = null;

                switch (columnName) {
                    case "DataFloat":
                        if (VisibilityItemRangeDecimal == System.Windows.Visibility.Visible) {
                            errorMessage = ValidateDataFloat();
                        }

                        break;
                    case "DataUint":
                        if (VisibilityItemRangeInt == System.Windows.Visibility.Visible) {
                            errorMessage = ValidateDataInt();
                        }

                        break;
                    case "DataUshort":
                        if (VisibilityItemRangeShort == System.Windows.Visibility.Visible) {
                            errorMessage = ValidateDataShort();
                        }

                        break;
                    case "DataText":
                        if (VisibilityItemText == System.Windows.Visibility.Visible) {
                            errorMessage = ValidateDataText();
                        }

                        break;
                    case "DataIp":
                        if (VisibilityItemIp == System.Windows.Visibility.Visible) {
                            errorMessage = ValidateDataIp();
                        }

                        break;
                    default:
                        errorMessage = null;
                        break;
                }

                return errorMessage;
            }
        }

        /// <summary>
        /// The range is inclusive, and both bounds are converted to float before comparing. With
        /// Min 0 and Max 10, the value 10 passes and 10.5 fails. _SettingItem is read without a
        /// null check because VisibilityItemRangeDecimal is only made visible in the SettingItem
        /// branch of the constructor.
        /// </summary>
        private string ValidateDataFloat() {

            if (_DataFloat >= Convert.ToSingle(_SettingItem.SettingItemRangeDecimal.Min) && _DataFloat <= Convert.ToSingle(_SettingItem.SettingItemRangeDecimal.Max)) {
                // HybridSubItemInRange fires only when leaving the error state, so validating the
                // same valid value again raises nothing.
                if (_ComError) {
                    _ComError = false;
                    HybridSubItemInRange?.Invoke(this, new EventArgs());
                }

                return null;
            }

            if (!_ComError) {
                _ComError = true;
                HybridSubItemOutRange?.Invoke(this, new EventArgs());
            }

            // The returned "-" is only the binding's error text; the real message goes to the
            // status tooltip. VisibilityImageStatus is not changed here, so the error image shows
            // only if an earlier step made the status visible.
            ToolTipImageStatus = Resources.MessageErrorSettingOutRange;
            ImageStatus = "/SICom;component/Images/16x16/Error.png";

            return "-";
        }

        /// <summary>
        /// Uses the SettingItem's int range when one exists, and otherwise the configuration item's
        /// Min and Max.
        /// </summary>
        private string ValidateDataInt() {
            // Example: with a range of 1 to 100, a value of 0 returns "-" and raises
            // HybridSubItemOutRange, unless _ComError was already set.
            if (_SettingItem != null) {
                if (_DataUint >= _SettingItem.SettingItemRangeInt.Min && _DataUint <= _SettingItem.SettingItemRangeInt.Max) {
                    if (_ComError) {
                        _ComError = false;
                        HybridSubItemInRange?.Invoke(this, new EventArgs());
                    }

                    return null;
                }

                if (!_ComError) {
                    _ComError = true;
                    HybridSubItemOutRange?.Invoke(this, new EventArgs());
                }

                ToolTipImageStatus = Resources.MessageErrorSettingOutRange;
                ImageStatus = "/SICom;component/Images/16x16/Error.png";

                return "-";
            }

            // Min and Max are nullable here, so if either one is null the lifted comparison is
            // false and every value counts as out of range.
            if (_DataUint >= _ConfigurationAtomSubItem.Min && _DataUint <= _ConfigurationAtomSubItem.Max) {
                if (_ComError) {
                    _ComError = false;
                    HybridSubItemInRange?.Invoke(this, new EventArgs());
                }

                return null;
            }

            if (!_ComError) {
                _ComError = true;
                HybridSubItemOutRange?.Invoke(this, new EventArgs());
            }

            ToolTipImageStatus = Resources.MessageErrorSettingOutRange;
            ImageStatus = "/SICom;component/Images/16x16/Error.png";

            return "-";
        }

        /// <summary>
        /// Items backed by a SettingItem always pass; the short editor is only made visible for
        /// configuration screen type 7.
        /// </summary>
        private string ValidateDataShort() {

            if (_SettingItem != null) {
                return null;
            }

            if (_DataUshort >= _ConfigurationAtomSubItem.Min && _DataUshort <= _ConfigurationAtomSubItem.Max) {
                if (_ComError) {
                    _ComError = false;
                    HybridSubItemInRange?.Invoke(this, new EventArgs());
                }

                return null;
            }

            if (!_ComError) {
                _ComError = true;
                HybridSubItemOutRange?.Invoke(this, new EventArgs());
            }

            ToolTipImageStatus = Resources.MessageErrorSettingOutRange;
            ImageStatus = "/SICom;component/Images/16x16/Error.png";

            return "-";
        }

        /// <summary>
        /// Only the length is checked against Max, never Min. With Max 8, "ABCDEFGHI" (9
        /// characters) fails and "ABCDEFGH" passes.
        /// </summary>
        private string ValidateDataText() {
            if (_SettingItem != null) {
                // _DataText starts as empty, but DataText can later be set to null, for example
                // from a file import; that counts as within the limit.
                if (_DataText == null || _DataText.Length <= _SettingItem.SettingItemText.Max) {
                    if (_ComError) {
                        _ComError = false;
                        HybridSubItemInRange?.Invoke(this, new EventArgs());
                    }

                    return null;
                }

                if (!_ComError) {
                    _ComError = true;
                    HybridSubItemOutRange?.Invoke(this, new EventArgs());
                }

                ToolTipImageStatus = Resources.MessageErrorSettingOutRange;
                ImageStatus = "/SICom;component/Images/16x16/Error.png";

                return "-";
            }

            // On the configuration path the same null-or-length rule applies, using the
            // configuration item's Max.
            if (_DataText == null || _DataText.Length <= _ConfigurationAtomSubItem.Max) {
                if (_ComError) {
                    _ComError = false;
                    HybridSubItemInRange?.Invoke(this, new EventArgs());
                }

                return null;
            }

            if (!_ComError) {
                _ComError = true;
                HybridSubItemOutRange?.Invoke(this, new EventArgs());
            }

            ToolTipImageStatus = Resources.MessageErrorSettingOutRange;
            ImageStatus = "/SICom;component/Images/16x16/Error.png";

            return "-";
        }

        /// <summary>
        /// Unlike the other validators, this one never touches _ComError, the status image or the
        /// range events; it only returns the resource message.
        /// </summary>
        private string ValidateDataIp() {
            if (_SettingItem != null) {
                return null;
            }

            // Empty or null text fails before parsing is tried.
            if (string.IsNullOrEmpty(_DataIp)) {
                return Resources.XamlWindowKeyError1;
            }

            // IPAddress.TryParse accepts any text it can read as an address; the parsed result is
            // discarded.
            return IPAddress.TryParse(_DataIp, out var ipAddress) ? null : Resources.XamlWindowKeyError1;
        }

        #endregion

        #region Public EventHandler

        /// <summary>
        /// Raised by each LoadRead overload when it finishes, including after an error or a caught
        /// exception.
        /// </summary>
        public event EventHandler HybridSubItemLoaded;
        /// <summary>
        /// Raised by ChangeStatus, so it fires on every user edit, before the new value is stored.
        /// </summary>
        public event EventHandler HybridSubItemUserUpdated;
        /// <summary>
        /// HybridSubItemOutRange and HybridSubItemInRange are raised only by the validators, on a
        /// change of _ComError.
        /// </summary>
        public event EventHandler HybridSubItemOutRange;
        public event EventHandler HybridSubItemInRange;
        /// <summary>
        /// Raised by CheckRelations, once for each enum rule that matches the new selection.
        /// </summary>
        public event EventHandler<HybridItemEventArgs> HybridSubItemPermission;
        /// <summary>
        /// HybridSubItemDropDownOpen and HybridSubItemDropDownClose are raised by the IsDropDown
        /// setter on each assignment.
        /// </summary>
        public event EventHandler HybridSubItemDropDownOpen;
        public event EventHandler HybridSubItemDropDownClose;

        #endregion

        #region Private Data

        /// <summary>
        /// Supplies the permission flags read in the constructor and the Culture used by
        /// SubGroupName and TranslatedName.
        /// </summary>
        private Dalnonia.SICom.App.Engine.Dto.EquipmentData _EquipmentData;
        /// <summary>
        /// Most members check _SettingItem first and fall back to _ConfigurationAtomSubItem, so if
        /// both are given the SettingItem wins there.
        /// </summary>
        private SettingItem _SettingItem;
        private ConfigurationAtomSubItem _ConfigurationAtomSubItem;
        private SettingEnumItem _SelectedSettingEnumItem;
        /// <summary>
        /// There is one backing field per editor kind; the Data getter reads only the one that
        /// matches the item's type or screen type.
        /// </summary>
        private float _DataFloat;
        private uint _DataUint;
        private ushort _DataUshort;
        private string _DataText = string.Empty;
        private string _DataIp = string.Empty;
        /// <summary>
        /// Status image path. It switches between the None, Warning and Error images depending on
        /// edits, reads, writes and validation.
        /// </summary>
        private string _ImageStatus = "/SICom;component/Images/16x16/None.png";
        private int _ScreeType;
        private string _ImageToolTip;

        private string _ToolTipRangeInt;
        private string _ToolTipRangeShort;
        private string _ToolTipRangeFloat;
        private string _ToolTipRangeText;
        private string _ToolTipRangeIp;
        private string _ToolTipRangeStep;
        private string _ToolTipRangeUnit;

        /// <summary>
        /// Set to true only while a LoadRead is running, so the setters it calls skip ChangeStatus
        /// and leave UserUpdate unchanged.
        /// </summary>
        private bool _IsReadingFromEquipment;
        private bool _ItemTextEnabled = true;
        private bool _ItemTextIpEnabled = true;
        private bool _ItemEnumEnabled = true;
        private bool _ItemRangeIntEnabled = true;
        private bool _ItemRangeShortEnabled = true;
        private bool _ItemRangeDecimalEnabled = true;
        private bool _Offline;
        /// <summary>
        /// One flag shared by the float, int, short and text validators, so the OutRange and
        /// InRange events alternate for the sub-item as a whole.
        /// </summary>
        private bool _ComError;
        /// <summary>
        /// Computed in the constructor from the equipment permissions. LoadRead uses it to mask
        /// text values.
        /// </summary>
        private bool _Locked;
        private bool _IsDropDown;

        private System.Windows.Visibility _VisibilityItemText = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _VisibilityItemIp = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _VisibilityItemEnum = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _VisibilityItemRangeInt = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _VisibilityItemRangeShort = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _VisibilityItemRangeDecimal = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _VisibilityImageStatus = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _VisibilityItemUnDefined = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _VisibilityHybridSubItemSubGroup = System.Windows.Visibility.Collapsed;

        #endregion


        private bool _IsExpanded = true;
        private bool _Fix = true;

        /// <summary>
        /// Constructor
        /// </summary>
        public HybridSubItemBusinessFViewModel(ConfigurationAtomSubItem configurationAtomSubItem, SettingItem settingItem, EquipmentData equipmentData, bool offline) {
            // The constructor only sets visibility, tooltips and permissions; values are loaded
            // later by LoadDefault, LoadRead or an import.
            _EquipmentData = equipmentData;
            _Offline = offline;
            IsLoaded = false;
            // Range tooltips use the current thread culture's grouping, so "N0" shows 12345 as
            // "12,345" in en-US and as "12.345" in es-ES.
            var numberFormat = CultureInfo.CreateSpecificCulture(System.Threading.Thread.CurrentThread.CurrentCulture.Name).NumberFormat;

            if (settingItem != null) {
                // Editing is locked when the equipment denies setting permission. Offline mode
                // overrides this and always leaves the item unlocked.
                _Locked = !equipmentData.PermissionSettings;

                if (_Offline) {
                    _Locked = false;
                }

                if (_Locked) {
                    // Disables all six editor flags. Nothing in the constructor enables them
                    // again, so a locked item stays read-only until UpdatePermission(true) is
                    // called.
                    UpdatePermission(false);
                }

                _SettingItem = settingItem;

                if (settingItem.SettingItemEnum != null) {
                    VisibilityItemEnum = System.Windows.Visibility.Visible;
                }

                if (settingItem.SettingItemRangeInt != null) {
                    // Example: Min 0 and Max 65535 give "0 - 65,535" (en-US), wrapped in the
                    // CharStartCounter and CharEndCounter resources.
                    ToolTipRangeInt = String.Concat(Infrastructure.Resources.General.CharStartCounter, settingItem.SettingItemRangeInt.Min.Value.ToString("N0", numberFormat), @" - ", settingItem.SettingItemRangeInt.Max.Value.ToString("N0", numberFormat), Infrastructure.Resources.General.CharEndCounter);
                    // The unit text comes from the range object's ToString; if the item also has a
                    // decimal range, that range overwrites it below.
                    ToolTipRangeUnit = settingItem.SettingItemRangeInt.ToString();
                    VisibilityItemRangeInt = System.Windows.Visibility.Visible;
                }

                if (settingItem.SettingItemRangeDecimal != null) {
                    // The number of decimals comes from the range itself. With Decimal 1, Min 0
                    // and Max 2.5, the format "N1" gives "0.0 - 2.5".
                    ToolTipRangeFloat = Infrastructure.Resources.General.CharStartCounter + settingItem.SettingItemRangeDecimal.Min.Value.ToString("N" + settingItem.SettingItemRangeDecimal.Decimal, numberFormat) + @" - " + settingItem.SettingItemRangeDecimal.Max.Value.ToString("N" + settingItem.SettingItemRangeDecimal.Decimal, numberFormat) + Infrastructure.Resources.General.CharEndCounter;
                    // No format provider is passed here, so the step uses the current culture
                    // directly.
                    ToolTipRangeStep = settingItem.SettingItemRangeDecimal.Step.ToString("N" + settingItem.SettingItemRangeDecimal.Decimal);
                    ToolTipRangeUnit = settingItem.SettingItemRangeDecimal.ToString();
                    VisibilityItemRangeDecimal = System.Windows.Visibility.Visible;
                }

                if (settingItem.SettingItemText != null) {
                    ToolTipRangeText = settingItem.SettingItemText.Max.ToString();
                    VisibilityItemText = System.Windows.Visibility.Visible;
                }

                if (settingItem.SettingItemRangeIp != null) {
                    ToolTipRangeIp = String.Concat(Infrastructure.Resources.General.CharStartCounter, settingItem.SettingItemRangeIp.Min.Value.ToString("N0", numberFormat), @" - ", settingItem.SettingItemRangeIp.Max.Value.ToString("N0", numberFormat), Infrastructure.Resources.General.CharEndCounter);
                    VisibilityItemIp = System.Windows.Visibility.Visible;
                }

                // An item with none of these four kinds has nothing to read, so it is marked
                // loaded at once and the undefined marker is shown.
                if (settingItem.SettingItemEnum == null && settingItem.SettingItemRangeInt == null && settingItem.SettingItemRangeDecimal == null && settingItem.SettingItemText == null) {
                    IsLoaded = true;
                    VisibilityItemUnDefined = System.Windows.Visibility.Visible;
                }
            }

            // If both objects were passed, this block overwrites _Locked with the configuration
            // permission, and visibilities set by both blocks stay in effect.
            if (configurationAtomSubItem != null) {
                _Locked = !equipmentData.PermissionConfigurations;

                if (_Offline) {
                    _Locked = false;
                }

                if (_Locked) {
                    UpdatePermission(false);
                }

                _ConfigurationAtomSubItem = configurationAtomSubItem;

                // The screen type picks the editor: 2 and 4 are text, 3 and 5 are enum, 6 is uint,
                // 7 is ushort and 8 is IP. Types 0, 1 and any other value show no editor.
                switch (_ConfigurationAtomSubItem.ScreenType) {
                    case 0:
                    case 1:
                        break;
                    case 2:
                        // If Min is missing or not below Max, only Max is shown: Min null and Max
                        // 32 give "32", while Min 0 and Max 32 give "0 - 32".
                        if (!_ConfigurationAtomSubItem.Min.HasValue || (_ConfigurationAtomSubItem.Min >= _ConfigurationAtomSubItem.Max)) {
                            ToolTipRangeText = _ConfigurationAtomSubItem.Max.ToString();
                        } else {
                            ToolTipRangeText = _ConfigurationAtomSubItem.Min + @" - " + _ConfigurationAtomSubItem.Max;
                        }

                        VisibilityItemText = System.Windows.Visibility.Visible;
                        break;
                    case 3:
                        VisibilityItemEnum = System.Windows.Visibility.Visible;
                        break;
                    case 4:
                        if (!_ConfigurationAtomSubItem.Min.HasValue || (_ConfigurationAtomSubItem.Min >= _ConfigurationAtomSubItem.Max)) {
                            ToolTipRangeText = _ConfigurationAtomSubItem.Max.ToString();
                        } else {
                            ToolTipRangeText = _ConfigurationAtomSubItem.Min + @" - " + _ConfigurationAtomSubItem.Max;
                        }

                        VisibilityItemText = System.Windows.Visibility.Visible;
                        break;
                    case 5:
                        VisibilityItemEnum = System.Windows.Visibility.Visible;
                        break;
                    case 6:
                        // If either bound is missing, "N/A" is shown instead of a range. The
                        // bounds are cast to int before formatting.
                        if (_ConfigurationAtomSubItem.Min.HasValue && _ConfigurationAtomSubItem.Max.HasValue) {
                            ToolTipRangeInt = Infrastructure.Resources.General.CharStartCounter + ((int)_ConfigurationAtomSubItem.Min.Value).ToString("N0", numberFormat) + @" - " + ((int)_ConfigurationAtomSubItem.Max.Value).ToString("N0", numberFormat) + Infrastructure.Resources.General.CharEndCounter;
                        } else {
                            ToolTipRangeInt = @"N/A";
                        }

                        if (_ConfigurationAtomSubItem.ConfigurationAtomSubItemUnit != null) {
                            ToolTipRangeUnit = _ConfigurationAtomSubItem.ConfigurationAtomSubItemUnit.Unit.ToString();
                        }

                        VisibilityItemRangeInt = System.Windows.Visibility.Visible;
                        break;
                    case 7:
                        // This case has no fallback: Min.Value throws InvalidOperationException if
                        // Min is null.
                        ToolTipRangeShort = Infrastructure.Resources.General.CharStartCounter + ((int)_ConfigurationAtomSubItem.Min.Value).ToString("N0", numberFormat) + @" - " + ((int)_ConfigurationAtomSubItem.Max.Value).ToString("N0", numberFormat) + Infrastructure.Resources.General.CharEndCounter;
                        VisibilityItemRangeShort = System.Windows.Visibility.Visible;
                        break;
                    case 8:
                        // The IP tooltip shows only Max, unformatted.
                        ToolTipRangeIp = _ConfigurationAtomSubItem.Max.ToString();
                        VisibilityItemIp = System.Windows.Visibility.Visible;
                        break;
                }
            }
        }

        /// <summary>
        /// This setter and the similar ones below raise PropertyChanged on every assignment, even
        /// when the value has not changed.
        /// </summary>
        public System.Windows.Visibility VisibilityItemText {
            get => _VisibilityItemText;
            set {
                _VisibilityItemText = value;
                RaisePropertyChanged("VisibilityItemText");
            }
        }

        public System.Windows.Visibility VisibilityItemIp {
            get => _VisibilityItemIp;
            set {
                _VisibilityItemIp = value;
                RaisePropertyChanged("VisibilityItemIp");
            }
        }

        public System.Windows.Visibility VisibilityItemEnum {
            get => _VisibilityItemEnum;
            set {
                _VisibilityItemEnum = value;
                RaisePropertyChanged("VisibilityItemEnum");
            }
        }

        public System.Windows.Visibility VisibilityItemRangeInt {
            get => _VisibilityItemRangeInt;
            set {
                _VisibilityItemRangeInt = value;
                RaisePropertyChanged("VisibilityItemRangeInt");
            }
        }

        public System.Windows.Visibility VisibilityItemRangeShort {
            get => _VisibilityItemRangeShort;
            set {
                _VisibilityItemRangeShort = value;
                RaisePropertyChanged("VisibilityItemRangeShort");
            }
        }

        public System.Windows.Visibility VisibilityItemRangeDecimal {
            get => _VisibilityItemRangeDecimal;
            set {
                _VisibilityItemRangeDecimal = value;
                RaisePropertyChanged("VisibilityItemRangeDecimal");
            }
        }

        public System.Windows.Visibility VisibilityImageStatus {
            get => _VisibilityImageStatus;
            set {
                _VisibilityImageStatus = value;
                RaisePropertyChanged("VisibilityImageStatus");
            }
        }

        public System.Windows.Visibility VisibilityItemUnDefined {
            get => _VisibilityItemUnDefined;
            set {
                _VisibilityItemUnDefined = value;
                RaisePropertyChanged("VisibilityItemUnDefined");
            }
        }

        public System.Windows.Visibility VisibilityHybridSubItemSubGroup {
            get => _VisibilityHybridSubItemSubGroup;
            set {
                _VisibilityHybridSubItemSubGroup = value;
                RaisePropertyChanged("VisibilityHybridSubItemSubGroup");
            }
        }

        /// <summary>
        /// Always visible; it has no backing field.
        /// </summary>
        public System.Windows.Visibility VisibilityStatusSubGroup => System.Windows.Visibility.Visible;

        public bool IsExpanded {
            get => _IsExpanded;
            set {
                _IsExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        public bool ItemTextEnabled {
            get => _ItemTextEnabled;
            set {
                _ItemTextEnabled = value;
                RaisePropertyChanged("ItemTextEnabled");
            }
        }

        public bool ItemTextIpEnabled {
            get => _ItemTextIpEnabled;
            set {
                _ItemTextIpEnabled = value;
                RaisePropertyChanged("ItemTextIpEnabled");
            }
        }

        public bool ItemEnumEnabled {
            get => _ItemEnumEnabled;
            set {
                _ItemEnumEnabled = value;
                RaisePropertyChanged("ItemEnumEnabled");
            }
        }

        public bool ItemRangeIntEnabled {
            get => _ItemRangeIntEnabled;
            set {
                _ItemRangeIntEnabled = value;
                RaisePropertyChanged("ItemRangeIntEnabled");
            }
        }

        public bool ItemRangeShortEnabled {
            get => _ItemRangeShortEnabled;
            set {
                _ItemRangeShortEnabled = value;
                RaisePropertyChanged("ItemRangeShortEnabled");
            }
        }

        public bool ItemRangeDecimalEnabled {
            get => _ItemRangeDecimalEnabled;
            set {
                _ItemRangeDecimalEnabled = value;
                RaisePropertyChanged("ItemRangeDecimalEnabled");
            }
        }

        /// <summary>
        /// Notifies the binding first, then raises the open or close event. This happens on every
        /// assignment, including a repeat of the same value.
        /// </summary>
        public bool IsDropDown {
            get => _IsDropDown;
            set {
                _IsDropDown = value;
                RaisePropertyChanged("IsDropDown");
                if (value) {
                    HybridSubItemDropDownOpen?.Invoke(this, new EventArgs());
                } else {
                    HybridSubItemDropDownClose?.Invoke(this, new EventArgs());
                }
            }
        }

        public bool Fix {
            get => _Fix;
            set {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }



        /// <summary>
        /// Id para los ojetos MasterMind
        /// </summary>
        public int Id {
            // The SettingItem's Id is used when present; otherwise the configuration item must
            // have been supplied, or this throws.
            get {
                if (_SettingItem != null) {
                    return _SettingItem.Id;
                }

                return _ConfigurationAtomSubItem.Id;
            }
        }

        /// <summary>
        /// Nombre para los ojetos MasterMind
        /// </summary>
        public string ItemName {
            get {
                if (_SettingItem != null) {
                    return _SettingItem.Name;
                }

                return _ConfigurationAtomSubItem.Name;
            }
        }

        /// <summary>
        /// Reads only the configuration item, so it needs _ConfigurationAtomSubItem to be set.
        /// </summary>
        public int ScreenType {
            get => _ConfigurationAtomSubItem.ScreenType;
        }

        public string SubGroupName {
            get {
                // A null name gives an empty string instead of a split.
                if (_ConfigurationAtomSubItem.SubGroupName == null) {
                    return "";
                }

                // The name holds one ';'-separated part per language, in the order es, en, tr. For
                // "Grupo;Group;Grup", en-US returns "Group"; any other culture falls back to the
                // first part.
                switch (_EquipmentData.Culture) {
                    case "es-ES":
                        return _ConfigurationAtomSubItem.SubGroupName.Split(';')[0];
                    case "en-US":
                        return _ConfigurationAtomSubItem.SubGroupName.Split(';')[1];
                    case "tr-TR":
                        return _ConfigurationAtomSubItem.SubGroupName.Split(';')[2];
                }

                return _ConfigurationAtomSubItem.SubGroupName.Split(';')[0];
            }
        }

        /// <summary>
        /// Traducción del nombre de para los ojetos MasterMind
        /// </summary>
        public string TranslatedName {
            get {
                if (_SettingItem != null) {
                    return _SettingItem.Name.ToString();
                }

                // The configuration item does the translation itself, using the equipment's
                // culture.
                return _ConfigurationAtomSubItem.ConfigurationAtomSubItemTranslated(_EquipmentData.Culture);
            }
        }

        /// <summary>
        /// Path de la imagen de ajustes para los objetos MasterMind
        /// </summary>
        public string ImageSource { get; set; }

        /// <summary>
        /// Dato Float
        /// </summary>
        public float DataFloat {
            get => _DataFloat;
            set {
                // ChangeStatus runs before the new value is stored, so HybridSubItemUserUpdated
                // handlers still see the previous DataFloat. There is no equality check, so
                // assigning the same value still counts as an edit.
                if (!_IsReadingFromEquipment) {
                    UserUpdate = true;
                    ChangeStatus();
                }

                _DataFloat = value;
                RaisePropertyChanged("DataFloat");
            }
        }

        /// <summary>
        /// Dato Uint
        /// </summary>
        public uint DataUint {
            get => _DataUint;
            set {
                // Same edit rule as DataFloat: outside an equipment read, any assignment marks the
                // item as user-updated.
                if (!_IsReadingFromEquipment) {
                    UserUpdate = true;
                    ChangeStatus();
                }

                _DataUint = value;
                RaisePropertyChanged("DataUint");
            }
        }

        /// <summary>
        /// Dato Ushort
        /// </summary>
        public ushort DataUshort {
            get => _DataUshort;
            set {
                // Here ChangeStatus runs before UserUpdate is set, so a HybridSubItemUserUpdated
                // handler can still read UserUpdate as false on the first edit.
                if (!_IsReadingFromEquipment) {
                    ChangeStatus();
                    UserUpdate = true;
                }

                _DataUshort = value;
                RaisePropertyChanged("DataUshort");
            }
        }

        /// <summary>
        /// Dato Texto
        /// </summary>
        public string DataText {
            get => _DataText;
            set {
                // Null is stored as is; ValidateDataText treats a null value as within the limit.
                if (!_IsReadingFromEquipment) {
                    UserUpdate = true;
                    ChangeStatus();
                }

                _DataText = value;
                RaisePropertyChanged("DataText");
            }
        }

        public string DataIp {
            get => _DataIp;
            set {
                // The text is stored without parsing; checks happen in ValidateDataIp, and the
                // Data getter parses it.
                if (!_IsReadingFromEquipment) {
                    UserUpdate = true;
                    ChangeStatus();
                }

                _DataIp = value;
                RaisePropertyChanged("DataIp");
            }
        }

        /// <summary>
        /// Devolver el estado de UserUpdate
        /// </summary>
        public bool UserUpdate { get; private set; }

        /// <summary>
        /// SettingItem seleccionado
        /// </summary>
        public SettingItem SelectedSettingItem => _SettingItem;

        /// <summary>
        /// ConfigurationAtomSubItem seleccionado
        /// </summary>
        public ConfigurationAtomSubItem SelectedConfigurationAtomSubItem => _ConfigurationAtomSubItem;

        /// <summary>
        /// Devolver los datos seleccionados en funcion al tipo de ajuste
        /// </summary>
        public object Data {
            get {
                object data = null;

                // For a SettingItem the kinds are checked in this order, and each one that exists
                // overwrites data, so the last kind present wins.
                if (_SettingItem != null) {
                    // Escribir SettingItemEnum
                    if (_SettingItem.SettingItemEnum != null) {
                        // With no enum selection, null is written.
                        data = _SelectedSettingEnumItem == null ? null : (object)_SelectedSettingEnumItem.Value;
                    }

                    // Escribir SettingItemRangeInt
                    if (_SettingItem.SettingItemRangeInt != null) {
                        data = _DataUint;
                    }

                    // Escribir SettingItemRangeDecimal
                    if (_SettingItem.SettingItemRangeDecimal != null) {
                        data = _DataFloat;
                    }

                    // Escribir SettingItemText
                    if (_SettingItem.SettingItemText != null) {
                        data = _DataText;
                    }

                    // Escribir SettingItemRangeIp
                    if (_SettingItem.SettingItemRangeIp != null) {
                        data = IPAddress.Parse(_DataIp).GetAddressBytes().Reverse().ToArray();
                    }
                } else {
                    // Screen types 0, 1 and any unknown value leave data null.
                    switch (_ConfigurationAtomSubItem.ScreenType) {
                        case 0:
                        case 1:
                            break;
                        case 2:
                            data = _DataText;
                            break;
                        case 3:
                            data = _SelectedSettingEnumItem == null ? null : (object)_SelectedSettingEnumItem.Value;
                            break;
                        case 4:
                            data = _DataText;
                            break;
                        case 5:
                            data = _SelectedSettingEnumItem == null ? null : (object)_SelectedSettingEnumItem.Value;
                            break;
                        case 6:
                            data = _DataUint;
                            break;
                        case 7:
                            data = _DataUshort;
                            break;
                        case 8:
                            data = BitConverter.ToUInt32(IPAddress.Parse(_DataIp).GetAddressBytes(), 0);
                            break;
                    }
                }

                return data;
            }
        }

        /// <summary>
        /// Colección de SettingEnumItems
        /// </summary>
        public ObservableCollection<SettingEnumItem> SettingEnumItems {
            // A new ordered collection is built on every get, sorted by Position. It is null when
            // the item has no enum.
            get {
                if (_SettingItem != null) {
                    if (_SettingItem.SettingItemEnum != null) {
                        return new ObservableCollection<SettingEnumItem>(_SettingItem.SettingItemEnum.SettingEnum.SettingEnumItems.OrderBy(x => x.Position));
                    }

                    return null;
                }

                if (_ConfigurationAtomSubItem.SettingEnum != null) {
                    return new ObservableCollection<SettingEnumItem>(_ConfigurationAtomSubItem.SettingEnum.SettingEnumItems.OrderBy(x => x.Position));
                }

                return null;
            }

            // The assigned value is ignored; assigning anything only tells bindings to read the
            // getter again.
            set {
                RaisePropertyChanged("SettingEnumItems");
            }
        }

        /// <summary>
        /// SettingEnumItem seleccionado
        /// </summary>
        public SettingEnumItem SelectedSettingEnumItem {
            get => _SelectedSettingEnumItem;
            // After storing, CheckRelations runs so that rules see the new selection.
            set {
                if (!_IsReadingFromEquipment) {
                    UserUpdate = true;
                    ChangeStatus();
                }

                _SelectedSettingEnumItem = value;
                RaisePropertyChanged("SelectedSettingEnumItem");

                CheckRelations();
            }
        }

        /// <summary>
        /// Path de la imagen de estado para los objetos MasterMind
        /// </summary>
        public string ImageStatus {
            // Paths point at the application's 16x16 status images.
            get => _ImageStatus;
            set {
                _ImageStatus = value;
                RaisePropertyChanged("ImageStatus");
            }
        }

        public string ToolTipImageStatus {
            get => _ImageToolTip;
            set {
                _ImageToolTip = value;
                RaisePropertyChanged("ToolTipImageStatus");
            }
        }


        /// <summary>
        /// Indica si los datos del subitem estan cargados
        /// </summary>
        public bool IsLoaded { get; set; }

        /// <summary>
        /// The int, short and float tooltips are filled once by the constructor.
        /// </summary>
        public string ToolTipRangeInt {
            get => _ToolTipRangeInt;
            set {
                _ToolTipRangeInt = value;
                RaisePropertyChanged("ToolTipRangeInt");
            }
        }

        public string ToolTipRangeShort {
            get => _ToolTipRangeShort;
            set {
                _ToolTipRangeShort = value;
                RaisePropertyChanged("ToolTipRangeShort");
            }
        }

        public string ToolTipRangeFloat {
            get => _ToolTipRangeFloat;
            set {
                _ToolTipRangeFloat = value;
                RaisePropertyChanged("ToolTipRangeFloat");
            }
        }

        public string ToolTipRangeStep {
            get => _ToolTipRangeStep;
            set {
                _ToolTipRangeStep = value;
                RaisePropertyChanged("ToolTipRangeStep");
            }
        }

        public string ToolTipRangeUnit {
            get => _ToolTipRangeUnit;
            set {
                _ToolTipRangeUnit = value;
                RaisePropertyChanged("ToolTipRangeUnit");
            }
        }

        public string ToolTipRangeText {
            get => _ToolTipRangeText;
            set {
                _ToolTipRangeText = value;
                RaisePropertyChanged("ToolTipRangeText");
            }
        }

        public string ToolTipRangeIp {
            get => _ToolTipRangeIp;
            set {
                _ToolTipRangeIp = value;
                RaisePropertyChanged("ToolTipRangeIp");
            }
        }

        /// <summary>
        /// Cargar valores por defecto para el subitem
        /// </summary>
        public void LoadDefault() {
            // Every default is assigned through the public setters while _IsReadingFromEquipment
            // is false, so loading defaults counts as a user edit: UserUpdate becomes true, the
            // warning image shows and HybridSubItemUserUpdated fires.
            if (_SettingItem != null) {
                // Default SettingItemEnum
                if (_SettingItem.SettingItemEnum != null) {
                    // The default enum item is found with ==; if no item matches, the selection
                    // becomes null.
                    SelectedSettingEnumItem = _SettingItem.SettingItemEnum.SettingEnum.SettingEnumItems.Where(x => x == _SettingItem.SettingItemEnum.SettingEnumItem).FirstOrDefault();
                }

                // Default SettingItemRangeInt
                if (_SettingItem.SettingItemRangeInt != null) {
                    DataUint = (uint)_SettingItem.SettingItemRangeInt.Default;
                }

                // Default SettingItemRangeDecimal
                if (_SettingItem.SettingItemRangeDecimal != null) {
                    DataFloat = (float)_SettingItem.SettingItemRangeDecimal.Default;
                }

                // Default SettingItemText
                if (_SettingItem.SettingItemText != null) {
                    // A null default is passed straight to DataText; the configuration branch
                    // below replaces a null default with an empty string.
                    DataText = _SettingItem.SettingItemText.Default;
                }

                // Default SettingItemRangeIp
                if (_SettingItem.SettingItemRangeIp != null) {
                    DataIp = _SettingItem.SettingItemRangeIp.Default.ToString();
                }
            }

            if (_ConfigurationAtomSubItem != null) {
                // Escribir ConfigurationAtomSubItem
                switch (_ConfigurationAtomSubItem.ScreenType) {
                    case 0:
                    case 1:
                        break;

                    case 2:
                        DataText = _ConfigurationAtomSubItem.DefaultText ?? string.Empty;
                        break;

                    case 3:
                        if (_ConfigurationAtomSubItem.DefaultLong.HasValue) {
                            // Screen type 3 compares enum values with the default narrowed to
                            // uint; type 5 narrows it to byte instead.
                            SelectedSettingEnumItem = _ConfigurationAtomSubItem.SettingEnum.SettingEnumItems.Where(x => x.Value == (uint)_ConfigurationAtomSubItem.DefaultLong.Value).FirstOrDefault();
                        } else {
                            SelectedSettingEnumItem = null;
                        }

                        break;

                    case 4:
                        DataText = _ConfigurationAtomSubItem.DefaultText ?? string.Empty;
                        break;

                    case 5:
                        if (_ConfigurationAtomSubItem.DefaultLong.HasValue) {
                            SelectedSettingEnumItem = _ConfigurationAtomSubItem.SettingEnum.SettingEnumItems.Where(x => x.Value == (byte)_ConfigurationAtomSubItem.DefaultLong.Value).FirstOrDefault();
                        } else {
                            SelectedSettingEnumItem = null;
                        }

                        break;

                    case 6:
                        if (_ConfigurationAtomSubItem.DefaultLong.HasValue) {
                            // A missing default gives 0 for both the uint and the ushort editors.
                            DataUint = (uint)_ConfigurationAtomSubItem.DefaultLong.Value;
                        } else {
                            DataUint = 0;
                        }

                        break;

                    case 7:
                        if (_ConfigurationAtomSubItem.DefaultLong.HasValue) {
                            DataUshort = (ushort)_ConfigurationAtomSubItem.DefaultLong.Value;
                        } else {
                            DataUshort = 0;
                        }

                        break;

                    case 8:
                        byte[] byteIp;

                        if (_ConfigurationAtomSubItem.DefaultLong.HasValue) {
                            byteIp = BitConverter.GetBytes((uint)_ConfigurationAtomSubItem.DefaultLong.Value);
                        } else {
                            byteIp = BitConverter.GetBytes(0u);
                        }

                        IPAddress ipAddress = new IPAddress(byteIp);
                        DataIp = ipAddress.ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Al leer de la centralita correctamente
        /// </summary>
        public void LoadRead(CommandResponse response) {
            // This overload applies no value; it only updates the status and marks the item
            // loaded. The flag keeps any setter calls from counting as edits.
            _IsReadingFromEquipment = true;
            ImageStatus = "/SICom;component/Images/16x16/None.png";

            // Si existe error en la respuesta de la comunicación     
            if (response.Error) {
                // A communication error makes the status image visible, with the response's
                // message as the tooltip.
                VisibilityImageStatus = System.Windows.Visibility.Visible;
                ToolTipImageStatus = response.MessageError;
                ImageStatus = "/SICom;component/Images/16x16/Error.png";
            } else {
                ImageStatus = "/SICom;component/Images/16x16/None.png";
            }

            // Any pending user edit is dropped. IsLoaded is set before HybridSubItemLoaded fires,
            // so handlers see the item as loaded.
            UserUpdate = false;
            IsLoaded = true;
            HybridSubItemLoaded?.Invoke(this, new EventArgs());
            _IsReadingFromEquipment = false;
        }

        /// <summary>
        /// The value for screen type 6 comes from the value argument, while types 2 and 5 read from
        /// the response's DataList. Types 3, 4, 7 and 8 keep their current value but are still
        /// marked loaded.
        /// </summary>
        public void LoadRead(object value, CommandResponse response) {
            try {
                _IsReadingFromEquipment = true;
                ImageStatus = "/SICom;component/Images/16x16/None.png";

                // Si existe error en la respuesta de la comunicación     
                if (response.Error) {
                    VisibilityImageStatus = System.Windows.Visibility.Visible;
                    ToolTipImageStatus = response.MessageError;
                    ImageStatus = "/SICom;component/Images/16x16/Error.png";
                } else {
                    // StreamPosition counts from zero, as in HybridItemBusinessFViewModel, which
                    // hands slot i to the sub-item whose StreamPosition is i.
                    switch (_ConfigurationAtomSubItem.ScreenType) {
                        case 0:
                        case 1:
                            break;

                        case 2:
                            if (_Locked) {
                                // A locked item shows a fixed mask instead of the equipment's
                                // text.
                                DataText = "----------";
                            } else {
                                DataText = response.DataConfigurationItem.Data.DataList[_ConfigurationAtomSubItem.StreamPosition.Value].ToString();
                            }

                            break;

                        case 5:
                            // The raw entry is converted to int and matched against enum values;
                            // if nothing matches, the selection becomes null.
                            var responseValue = Convert.ToInt32(response.DataConfigurationItem.Data.DataList[_ConfigurationAtomSubItem.StreamPosition.Value]);
                            SelectedSettingEnumItem = _ConfigurationAtomSubItem.SettingEnum.SettingEnumItems.Where(x => x.Value == responseValue).FirstOrDefault();
                            break;

                        case 6:
                            // The value is parsed from its text form, so 1500 becomes "1500" and
                            // then 1500u. Negative or non-numeric values throw and are caught
                            // below.
                            DataUint = uint.Parse(value.ToString());
                            break;
                    }
                }

                UserUpdate = false;
                IsLoaded = true;
                HybridSubItemLoaded?.Invoke(this, new EventArgs());
                _IsReadingFromEquipment = false;
            } catch (Exception exception) {
                VisibilityImageStatus = System.Windows.Visibility.Visible;
                ToolTipImageStatus = exception.Message;
                ImageStatus = "/SICom;component/Images/16x16/Error.png";

                UserUpdate = false;
                IsLoaded = true;
                HybridSubItemLoaded?.Invoke(this, new EventArgs());
                _IsReadingFromEquipment = false;
            }
        }

        /// <summary>
        /// Al escribir correctamente
        /// </summary>
        public bool LoadWrite(CommandResponse response) {
            // Si existe error en la respuesta de la comunicación
            if (response.Error) {
                // LoadWrite returns false on a communication error and shows the message.
                // VisibilityImageStatus is left as it was, and UserUpdate is cleared even though
                // the write failed.
                ToolTipImageStatus = response.MessageError;
                ImageStatus = "/SICom;component/Images/16x16/Error.png";

                UserUpdate = false;

                return false;
            }

            // After a successful write the status is collapsed, and true tells the caller the
            // write was accepted.
            VisibilityImageStatus = System.Windows.Visibility.Collapsed;
            ToolTipImageStatus = string.Empty;
            ImageStatus = "/SICom;component/Images/16x16/None.png";

            UserUpdate = false;

            return true;
        }

        /// <summary>
        /// All six editor flags are set together; there is no per-editor control.
        /// </summary>
        public void UpdatePermission(bool enabled) {
            ItemTextEnabled = enabled;
            ItemTextIpEnabled = enabled;
            ItemEnumEnabled = enabled;
            ItemRangeIntEnabled = enabled;
            ItemRangeDecimalEnabled = enabled;
            ItemRangeShortEnabled = enabled;
        }

        public void RestoreStatus() {
            // Hidden keeps the image's layout space in WPF, whereas LoadWrite uses Collapsed,
            // which removes it.
            VisibilityImageStatus = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// ImportSettingItem requires _SettingItem. The values go through the public setters, so an
        /// import counts as a user edit, just as LoadDefault does.
        /// </summary>
        public void ImportSettingItem(SettingItemFileModel settingItemFileModel) {
            // Escribir SettingItemEnum
            if (_SettingItem.SettingItemEnum != null) {
                var settingEnumItem = _SettingItem.SettingItemEnum.SettingEnum.SettingEnumItems.Where(x => x.Value == settingItemFileModel.DataEnum).FirstOrDefault();

                // The selection is assigned only when the file's value matches an item, so an
                // unknown value keeps the previous selection.
                if (settingEnumItem != null) {
                    SelectedSettingEnumItem = _SettingItem.SettingItemEnum.SettingEnum.SettingEnumItems.Where(x => x.Value == settingItemFileModel.DataEnum).FirstOrDefault();
                }
            }

            // Escribir SettingItemRangeInt
            if (_SettingItem.SettingItemRangeInt != null) {
                // DataUint.Value and DataFloat.Value throw InvalidOperationException if the file
                // left the matching field null.
                DataUint = settingItemFileModel.DataUint.Value;
            }

            // Escribir SettingItemRangeDecimal
            if (_SettingItem.SettingItemRangeDecimal != null) {
                DataFloat = settingItemFileModel.DataFloat.Value;
            }

            // Escribir SettingItemText
            if (_SettingItem.SettingItemText != null) {
                DataText = settingItemFileModel.DataText;
            }

            // Escribir SettingItemRangeIp
            if (_SettingItem.SettingItemRangeIp != null) {
                DataIp = settingItemFileModel.DataIP;
            }
        }

        /// <summary>
        /// ImportConfigurationSubItem switches on the file's ScreenType, not the item's own. Screen
        /// types 0, 1 and unknown values import nothing.
        /// </summary>
        public void ImportConfigurationSubItem(ConfigurationAtomSubItemFileModel configurationAtomSubItemFileModel) {
            // Escribir ConfigurationAtomSubItem
            switch (configurationAtomSubItemFileModel.ScreenType) {
                case 2:
                    DataText = configurationAtomSubItemFileModel.DataText;
                    break;
                case 3:
                    // Unlike ImportSettingItem, a value with no matching item sets the selection
                    // to null here.
                    SelectedSettingEnumItem = _ConfigurationAtomSubItem.SettingEnum.SettingEnumItems.Where(x => x.Value == (uint)configurationAtomSubItemFileModel.DataEnum.Value).FirstOrDefault();
                    break;
                case 4:
                    DataText = configurationAtomSubItemFileModel.DataText;
                    break;
                case 5:
                    SelectedSettingEnumItem = _ConfigurationAtomSubItem.SettingEnum.SettingEnumItems.Where(x => x.Value == (byte)configurationAtomSubItemFileModel.DataEnum.Value).FirstOrDefault();
                    break;
                case 6:
                    DataUint = configurationAtomSubItemFileModel.DataUint.Value;
                    break;
                case 7:
                    // The file stores the short value as a uint and narrows it here.
                    DataUshort = (ushort)configurationAtomSubItemFileModel.DataUint.Value;
                    break;
                case 8:
                    // This turns the packed uint back into text, the same way LoadDefault does for
                    // screen type 8.
                    var ipAddress = new IPAddress(BitConverter.GetBytes(configurationAtomSubItemFileModel.DataUint.Value));
                    DataIp = ipAddress.ToString();
                    break;
            }
        }

        /// <summary>
        /// Cambiar al estado Modificado
        /// </summary>
        private void ChangeStatus() {
            // ChangeStatus shows the warning image and message, then notifies listeners. It is
            // called by every setter outside an equipment read.
            VisibilityImageStatus = System.Windows.Visibility.Visible;
            ToolTipImageStatus = Resources.MessageWarningSettingUpdate;
            ImageStatus = "/SICom;component/Images/16x16/Warning.png";

            HybridSubItemUserUpdated?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Only items backed by a SettingItem have rules. Each rule whose enum item has the same Id
        /// as the new selection fires HybridSubItemPermission with the rule's target SettingItem Id
        /// and its Enabled flag, so several rules can fire for one selection.
        /// </summary>
        private void CheckRelations() {
            if (_SettingItem != null && _SettingItem.SettingItemEnum.SettingItemEnumRules != null) {
                foreach (var settingItemEnumRule in _SettingItem.SettingItemEnum.SettingItemEnumRules) {
                    // A null selection matches no rule, and nothing is raised when no handler is
                    // attached.
                    if (_SelectedSettingEnumItem != null && settingItemEnumRule.SettingEnumItem.Id == _SelectedSettingEnumItem.Id && HybridSubItemPermission != null) {
                        HybridSubItemPermission(this, new HybridItemEventArgs(settingItemEnumRule.SettingItem.Id, settingItemEnumRule.Enabled));
                    }
                }
            }
        }
    }
}
