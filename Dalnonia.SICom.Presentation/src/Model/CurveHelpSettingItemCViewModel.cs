/*
 * Backs one editable setting row in a WPF view. The constructor checks which definitions on the
 * SettingItem are present (enum, integer range, decimal range, text), shows the matching editors
 * and fills their range tool tips. Equipment values arrive through UpdateRead, which may then
 * apply values from an import file. The result of a write comes back through UpdateWrite. Edits
 * made outside a read show a warning icon, set UserUpdate and raise UserUpdateSetting; the
 * _IsReadingFromEquipment flag is what tells equipment values apart from user edits. Bindings
 * validate through IDataErrorInfo, and the validators raise ErrorSettingOutRange or SettingInRange
 * only when the in-range state flips.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// Implements IDataErrorInfo: bindings that validate on data errors call the indexer with a
    /// property name, and any non-null string marks that input as invalid.
    /// </summary>
    public class CurveHelpSettingItemCViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Events

        /// <summary>
        /// Raised at the end of every UpdateRead, after an error response too, and before any
        /// import file values are applied.
        /// </summary>
        public event EventHandler LoadedItem;
        /// <summary>
        /// Raised from ChangeStatus for a user edit, and only when the setting item has a
        /// CurveToken.
        /// </summary>
        public event EventHandler<SettingCurveEventArgs> UserUpdateSetting;
        /// <summary>
        /// Raised from CheckRelations once for each enum rule whose trigger item is the current
        /// selection, carrying the rule's target item Id and its Enabled flag.
        /// </summary>
        public event EventHandler<SettingEventArgs> PermissionUpdateSetting;
        /// <summary>
        /// This event and SettingInRange fire only when _ComError changes, so a value that stays
        /// out of range raises one error event however often it is validated.
        /// </summary>
        public event EventHandler ErrorSettingOutRange;
        public event EventHandler SettingInRange;
        #endregion

        #region Vars

        private SettingItem _SettingItem;
        private SettingEnumItem _SelectedSettingEnumItem;
        private Visibility _VisibilityItemText = Visibility.Collapsed;
        private Visibility _VisibilityItemEnum = Visibility.Collapsed;
        private Visibility _VisibilityItemRangeInt = Visibility.Collapsed;
        private Visibility _VisibilityItemRangeDecimal = Visibility.Collapsed;
        /// <summary>
        /// Hidden rather than Collapsed, so the status icon keeps its space in the layout before it
        /// is first shown.
        /// </summary>
        private Visibility _VisibilityImageStatus = Visibility.Hidden;
        private float _DataFloat;
        private int _DataInt;
        private string _DataText;
        private string _ImageStatus;
        private string _ImageToolTip;
        private string _ToolTipRangeInt;
        private string _ToolTipRangeFloat;
        private string _ToolTipRangeText;
        private string _ToolTipRangeStep;
        private string _ToolTipRangeUnit;
        private bool _ItemTextEnabled = true;
        private bool _ItemEnumEnabled = true;
        private bool _ItemRangeIntEnabled = true;
        private bool _ItemRangeDecimalEnabled = true;
        /// <summary>
        /// True only while UpdateRead assigns equipment values; while it is set, the value setters
        /// skip ChangeStatus and leave UserUpdate alone.
        /// </summary>
        private bool _IsReadingFromEquipment;
        /// <summary>
        /// Last validation state, shared by all three validators; it flips only when a value
        /// crosses between in range and out of range.
        /// </summary>
        private bool _ComError;

        #endregion

        #region Init

        /// <summary>
        /// Every editor starts Collapsed and only those whose definitions are non-null become
        /// visible. If both range kinds are present, the decimal unit overwrites the integer unit
        /// in ToolTipRangeUnit.
        /// </summary>
        public CurveHelpSettingItemCViewModel(SettingItem settingItem)
        {
            IsLoaded = false;

            //Cultura
            var cultureNumberInfo = System.Globalization.CultureInfo.CreateSpecificCulture(System.Threading.Thread.CurrentThread.CurrentCulture.Name).NumberFormat;

            _SettingItem = settingItem;

            if (settingItem.SettingItemEnum != null)
            {
                VisibilityItemEnum = Visibility.Visible;
            }

            if (settingItem.SettingItemRangeInt != null)
            {
                // Min and Max are cast to int and formatted with N0; for example, Min 0 and Max
                // 1500 in an en-US culture give "(0 - 1,500)".
                ToolTipRangeInt = "(" + ((int)settingItem.SettingItemRangeInt.Min).ToString("N0", cultureNumberInfo) + " - " + ((int)settingItem.SettingItemRangeInt.Max).ToString("N0", cultureNumberInfo) + ")";
                ToolTipRangeUnit = settingItem.SettingItemRangeInt.UnitTranslated;

                VisibilityItemRangeInt = Visibility.Visible;
            }

            if (settingItem.SettingItemRangeDecimal != null)
            {
                // "N" plus the Decimal count sets the displayed precision: Decimal 2 with Min 0.5
                // and Max 10 gives "(0.50 - 10.00)".
                ToolTipRangeFloat = "(" + settingItem.SettingItemRangeDecimal.Min.Value.ToString("N" + settingItem.SettingItemRangeDecimal.Decimal, cultureNumberInfo) + " - " + settingItem.SettingItemRangeDecimal.Max.Value.ToString("N" + settingItem.SettingItemRangeDecimal.Decimal, cultureNumberInfo) + ")";
                // No format provider is passed here, so the step uses the thread's current culture
                // directly.
                ToolTipRangeStep = settingItem.SettingItemRangeDecimal.Step.ToString("N" + settingItem.SettingItemRangeDecimal.Decimal);
                ToolTipRangeUnit = settingItem.SettingItemRangeDecimal.UnitTranslated;
                VisibilityItemRangeDecimal = Visibility.Visible;
            }

            if (settingItem.SettingItemText != null)
            {
                // For a text setting, Max is the length limit, and it is the same value that
                // ValidateDataText compares against.
                ToolTipRangeText = settingItem.SettingItemText.Max.ToString();
                VisibilityItemText = Visibility.Visible;
            }
        }

        #endregion

        #region Properties

        public Visibility VisibilityItemText
        {
            get
            {
                return _VisibilityItemText;
            }
            set
            {
                _VisibilityItemText = value;
                RaisePropertyChanged("VisibilityItemText");
            }
        }

        public Visibility VisibilityItemEnum
        {
            get
            {
                return _VisibilityItemEnum;
            }
            set
            {
                _VisibilityItemEnum = value;
                RaisePropertyChanged("VisibilityItemEnum");
            }
        }

        public Visibility VisibilityItemRangeInt
        {
            get
            {
                return _VisibilityItemRangeInt;
            }
            set
            {
                _VisibilityItemRangeInt = value;
                RaisePropertyChanged("VisibilityItemRangeInt");
            }
        }

        public Visibility VisibilityItemRangeDecimal
        {
            get
            {
                return _VisibilityItemRangeDecimal;
            }
            set
            {
                _VisibilityItemRangeDecimal = value;
                RaisePropertyChanged("VisibilityItemRangeDecimal");
            }
        }

        public Visibility VisibilityImageStatus
        {
            get
            {
                return _VisibilityImageStatus;
            }
            set
            {
                _VisibilityImageStatus = value;
                RaisePropertyChanged("VisibilityImageStatus");
            }
        }

        public bool ItemTextEnabled
        {
            get
            {
                return _ItemTextEnabled;
            }
            set
            {
                _ItemTextEnabled = value;
                RaisePropertyChanged("ItemTextEnabled");
            }
        }

        public bool ItemEnumEnabled
        {
            get
            {
                return _ItemEnumEnabled;
            }
            set
            {
                _ItemEnumEnabled = value;
                RaisePropertyChanged("ItemEnumEnabled");
            }
        }

        public bool ItemRangeIntEnabled
        {
            get
            {
                return _ItemRangeIntEnabled;
            }
            set
            {
                _ItemRangeIntEnabled = value;
                RaisePropertyChanged("ItemRangeIntEnabled");
            }
        }

        public bool ItemRangeDecimalEnabled
        {
            get
            {
                return _ItemRangeDecimalEnabled;
            }
            set
            {
                _ItemRangeDecimalEnabled = value;
                RaisePropertyChanged("ItemRangeDecimalEnabled");
            }
        }

        public int Id
        {
            get
            {
                return _SettingItem.Id;
            }
        }

        public string ItemName
        {
            get
            {
                return _SettingItem.Name;
            }
        }

        public string TranslatedName
        {
            get
            {
                return _SettingItem.NameTranslated;
            }
        }

        public float DataFloat
        {
            get
            {
                return _DataFloat;
            }
            set
            {
                // Only edits made outside UpdateRead count as user changes, and the new value is
                // passed to UserUpdateSetting listeners. ChangeStatus runs before the field is
                // stored, so a listener that reads DataFloat still sees the old value.
                if (!_IsReadingFromEquipment)
                {
                    ChangeStatus(valueFloat: value);
                    UserUpdate = true;
                }

                _DataFloat = value;
                RaisePropertyChanged("DataFloat");
            }
        }

        public int DataInt
        {
            get
            {
                return _DataInt;
            }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    // The integer value goes to listeners in the valueInt slot; the other value
                    // arguments stay null.
                    ChangeStatus(valueInt: value);
                    UserUpdate = true;
                }

                _DataInt = value;
                RaisePropertyChanged("DataInt");
            }
        }

        public string DataText
        {
            get
            {
                return _DataText;
            }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    // Text edits are reported without a value, so listeners receive only the curve
                    // token.
                    ChangeStatus();
                    UserUpdate = true;
                }

                _DataText = value;
                RaisePropertyChanged("DataText");
            }
        }

        /// <summary>
        /// Set by any user edit and cleared by both UpdateRead and UpdateWrite.
        /// </summary>
        public bool UserUpdate { get; private set; }

        public SettingItem SelectedSettingItem
        {
            get
            {
                return _SettingItem;
            }
        }

        /// <summary>
        /// Returns the value of the item's editor kind. The checks run in sequence, so if several
        /// definitions were present the last one wins: text over decimal over integer over enum. An
        /// enum item with no selection yields null.
        /// </summary>
        public object Data
        {
            get
            {
                object data = null;
                if (_SettingItem.SettingItemEnum != null)
                {
                    data = _SelectedSettingEnumItem == null ? null : (object)_SelectedSettingEnumItem.Value;
                }
                if (_SettingItem.SettingItemRangeInt != null)
                {
                    data = _DataInt;
                }
                if (_SettingItem.SettingItemRangeDecimal != null)
                {
                    data = _DataFloat;
                }
                if (_SettingItem.SettingItemText != null)
                {
                    data = _DataText;
                }
                return data;
            }
        }

        public ObservableCollection<SettingEnumItem> SettingEnumItems
        {
            get
            {
                if (_SettingItem.SettingItemEnum != null)
                {
                    // A new collection is built on every read, ordered by Position. The setter
                    // ignores the assigned value and only tells bindings to read the getter again.
                    return new ObservableCollection<SettingEnumItem>(_SettingItem.SettingItemEnum.SettingEnum.SettingEnumItems.OrderBy(x => x.Position));
                }
                return null;
            }
            set
            {
                RaisePropertyChanged("SettingEnumItems");
            }
        }

        public SettingEnumItem SelectedSettingEnumItem
        {
            get
            {
                return _SelectedSettingEnumItem;
            }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    // For a user pick, the item's CurveItemToken and ItemValue are passed to
                    // listeners with the change notification.
                    ChangeStatus(valueCurveItem: value.CurveItemToken, valueItem: value.ItemValue);
                    UserUpdate = true;
                }
                _SelectedSettingEnumItem = value;

                RaisePropertyChanged("SelectedSettingEnumItem");
                // Relations are checked on every assignment, including the one UpdateRead makes.
                // Dependent settings therefore follow equipment values as well as user choices.
                CheckRelations();
            }
        }

        public string ImageStatus
        {
            get
            {
                return _ImageStatus;
            }
            set
            {
                _ImageStatus = value;
                RaisePropertyChanged("ImageStatus");
            }
        }

        public string ToolTipImageStatus
        {
            get
            {
                return _ImageToolTip;
            }
            set
            {
                _ImageToolTip = value;
                RaisePropertyChanged("ToolTipImageStatus");
            }
        }

        /// <summary>
        /// Becomes true at the end of UpdateRead.
        /// </summary>
        public bool IsLoaded { get; set; }

        #region ToolTips

        public string ToolTipRangeInt
        {
            get
            {
                return _ToolTipRangeInt;
            }
            set
            {
                _ToolTipRangeInt = value;
                RaisePropertyChanged("ToolTipRangeInt");
            }
        }

        public string ToolTipRangeFloat
        {
            get
            {
                return _ToolTipRangeFloat;
            }
            set
            {
                _ToolTipRangeFloat = value;
                RaisePropertyChanged("ToolTipRangeFloat");
            }
        }

        public string ToolTipRangeStep
        {
            get
            {
                return _ToolTipRangeStep;
            }
            set
            {
                _ToolTipRangeStep = value;
                RaisePropertyChanged("ToolTipRangeStep");
            }
        }

        public string ToolTipRangeUnit
        {
            get
            {
                return _ToolTipRangeUnit;
            }
            set
            {
                _ToolTipRangeUnit = value;
                RaisePropertyChanged("ToolTipRangeUnit");
            }
        }

        public string ToolTipRangeText
        {
            get
            {
                return _ToolTipRangeText;
            }
            set
            {
                _ToolTipRangeText = value;
                RaisePropertyChanged("ToolTipRangeText");
            }
        }

        #endregion ToolTips

        #endregion

        #region Methods

        public void UpdateRead(CommandResponse response, FileSettingItemModel fileSettingItemModel)
        {
            // The flag makes the assignments below count as equipment values rather than user
            // edits.
            _IsReadingFromEquipment = true;

            // The icon is reset first. On an error it becomes visible with the response message;
            // otherwise the matching response field is copied into the editor.
            ImageStatus = "/SICom;component/Images/16x16/None.png";
            if (response.Error)
            {
                VisibilityImageStatus = Visibility.Visible;
                ToolTipImageStatus = response.MessageError;
                ImageStatus = "/SICom;component/Images/16x16/Error.png";
            }
            else
            {
                if (_SettingItem.SettingItemEnum != null)
                {
                    // Looks for the enum item whose Value equals the unsigned response value
                    // widened to long?; if nothing matches, the selection is null.
                    SelectedSettingEnumItem = _SettingItem.SettingItemEnum.SettingEnum.SettingEnumItems.Where(x => x.Value == (long?)response.DataUInt32).FirstOrDefault();
                }
                if (_SettingItem.SettingItemRangeInt != null)
                {
                    // DataInt32 and DataFloat are nullable, and .Value throws
                    // InvalidOperationException if the response lacks the field for this item
                    // kind.
                    DataInt = response.DataInt32.Value;
                }
                if (_SettingItem.SettingItemRangeDecimal != null)
                {
                    DataFloat = response.DataFloat.Value;
                }
                if (_SettingItem.SettingItemText != null)
                {
                    DataText = response.DataText;
                }
                ImageStatus = "/SICom;component/Images/16x16/None.png";
            }
            // Cleared after the assignments, so a read leaves the item with no pending user
            // change.
            UserUpdate = false;
            IsLoaded = true;
            EventHandler handler = LoadedItem;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }

            // The flag is lowered before the import, so file values that differ from the
            // equipment's are treated as user edits: they show the warning icon, set UserUpdate
            // and raise UserUpdateSetting.
            _IsReadingFromEquipment = false;

            if (fileSettingItemModel != null)
            {
                ImportSettingItem(fileSettingItemModel);
            }
        }

        public bool UpdateWrite(CommandResponse response)
        {
            // Returns whether the write succeeded. On failure the icon shows the error message and
            // UserUpdate is still cleared; on success the icon is hidden again.
            if (response.Error)
            {
                ToolTipImageStatus = response.MessageError;
                ImageStatus = "/SICom;component/Images/16x16/Error.png";
                UserUpdate = false;
                return false;
            }

            VisibilityImageStatus = Visibility.Hidden;
            ToolTipImageStatus = string.Empty;
            ImageStatus = "/SICom;component/Images/16x16/None.png";
            UserUpdate = false;

            return true;
        }

        /// <summary>
        /// Copy data of import file to data model
        /// </summary>
        public void ImportSettingItem(FileSettingItemModel fileSettingItemModel)
        {
            // Each value is assigned only when it differs, so matching values raise no warning and
            // no UserUpdateSetting. The enum selection changes only when the file value matches an
            // item and a selection already exists. The float comparison is exact, so even a
            // difference in the last bit counts as a change.
            if (_SettingItem.SettingItemEnum != null)
            {
                var settingEnumItem = _SettingItem.SettingItemEnum.SettingEnum.SettingEnumItems.Where(x => x.Value == fileSettingItemModel.DataInt).FirstOrDefault();
                if (settingEnumItem != null && _SelectedSettingEnumItem != null)
                {
                    if (_SelectedSettingEnumItem.Value != settingEnumItem.Value)
                    {
                        SelectedSettingEnumItem = _SettingItem.SettingItemEnum.SettingEnum.SettingEnumItems.Where(x => x.Value == fileSettingItemModel.DataInt).FirstOrDefault();
                    }
                }
            }
            if (_SettingItem.SettingItemRangeInt != null)
            {
                if (DataInt != fileSettingItemModel.DataInt)
                {
                    DataInt = fileSettingItemModel.DataInt;
                }
            }
            if (_SettingItem.SettingItemRangeDecimal != null)
            {
                if (DataFloat != fileSettingItemModel.DataFloat)
                {
                    DataFloat = fileSettingItemModel.DataFloat;
                }
            }
            if (_SettingItem.SettingItemText != null)
            {
                if (DataText != fileSettingItemModel.DataText)
                {
                    DataText = fileSettingItemModel.DataText;
                }
            }
        }

        public void UpdatePermission(bool enabled)
        {
            // Applies one enabled state to all four editors; the editors that are not visible are
            // set too but stay hidden.
            ItemTextEnabled = enabled;
            ItemEnumEnabled = enabled;
            ItemRangeIntEnabled = enabled;
            ItemRangeDecimalEnabled = enabled;
        }

        private void ChangeStatus(float? valueFloat = null, int? valueInt = null, int? valueCurveItem = null, decimal? valueItem = null)
        {
            // Marks the row as changed but not yet sent. The icon and tool tip change even when
            // the item has no CurveToken and no event is raised. Each editor kind fills its own
            // value argument, so a listener can tell which kind of value changed.
            VisibilityImageStatus = Visibility.Visible;
            ToolTipImageStatus = Resources.MessageWarningSettingNotSent;
            ImageStatus = "/SICom;component/Images/16x16/Warning.png";

            EventHandler<SettingCurveEventArgs> handler = UserUpdateSetting;
            if (handler != null)
            {
                if (_SettingItem.CurveToken != null)
                {
                    handler(this, new SettingCurveEventArgs(_SettingItem.CurveToken.Value, valueCurveItem, valueFloat, valueInt, valueItem));
                }
            }
        }

        private void CheckRelations()
        {
            // Requires an enum definition. Each rule whose SettingEnumItem has the selection's Id
            // raises PermissionUpdateSetting for the rule's target SettingItem; with no selection,
            // no rule matches.
            if (_SettingItem.SettingItemEnum.SettingItemEnumRules != null)
            {
                foreach (SettingItemEnumRule settingItemEnumRule in _SettingItem.SettingItemEnum.SettingItemEnumRules)
                {
                    if (_SelectedSettingEnumItem != null && settingItemEnumRule.SettingEnumItem.Id == _SelectedSettingEnumItem.Id)
                    {
                        EventHandler<SettingEventArgs> handler = PermissionUpdateSetting;
                        if (handler != null)
                        {
                            handler(this, new SettingEventArgs(settingItemEnumRule.SettingItem.Id, settingItemEnumRule.Enabled));
                        }
                    }
                }
            }
        }

        #endregion

        #region Validation

        public string Error
        {
            // Null means there is no object-level error; validation is done per property through
            // the indexer.
            get { return null; }
        }

        public string this[string columnName]
        {
            get
            {
                string result = null;
                // Only the visible editor is validated. The other kinds, and any other property
                // name, report no error.
                switch (columnName)
                {
                    case "DataFloat":
                        if (VisibilityItemRangeDecimal == Visibility.Visible)
                        {
                            result = ValidateDataFloat();
                        }
                        break;
                    case "DataInt":
                        if (VisibilityItemRangeInt == Visibility.Visible)
                        {
                            result = ValidateDataInt();
                        }
                        break;
                    case "DataText":
                        if (VisibilityItemText == Visibility.Visible)
                        {
                            result = ValidateDataText();
                        }
                        break;
                    default:
                        result = null;
                        break;
                }
                return result;
            }
        }
        #region Private Methods

        /// <summary>
        /// Validation float
        /// </summary>
        private string ValidateDataFloat()
        {
            // Inclusive bounds after casting Min and Max to float: with Min 0 and Max 100, the
            // value 100 is valid and 100.5 is not.
            if ((_DataFloat >= (float)_SettingItem.SettingItemRangeDecimal.Min
                && _DataFloat <= (float)_SettingItem.SettingItemRangeDecimal.Max))
            {
                // Coming back into range after an error resets the flag and raises SettingInRange
                // once.
                if(_ComError)
                {
                    _ComError = false;
                    EventHandler handler = SettingInRange;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                return null;
            }

            // Send error
            if(!_ComError)
            {
                _ComError = true;
                EventHandler handler = ErrorSettingOutRange;
                if (handler != null)
                {
                    handler(this, new EventArgs());
                }
            }

            // The error icon is set on every failing validation, but an in-range result does not
            // restore it. ImageStatus changes back only through UpdateRead, UpdateWrite or
            // ChangeStatus.
            ToolTipImageStatus = Resources.MessageErrorSettingOutRange;
            ImageStatus = "/SICom;component/Images/16x16/Error.png";

            // Any non-null string marks the binding invalid; the readable message goes to
            // ToolTipImageStatus instead.
            return "-";
        }

        /// <summary>
        /// Validation int
        /// </summary>
        private string ValidateDataInt()
        {
            // The same inclusive check for integers: Min 1 and Max 10 accept 1 and 10 and reject 0
            // and 11.
            if ((_DataInt >= _SettingItem.SettingItemRangeInt.Min
                && _DataInt <= _SettingItem.SettingItemRangeInt.Max))
            {
                if (_ComError)
                {
                    _ComError = false;
                    EventHandler handler = SettingInRange;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                return null;
            }

            // Send error
            if (!_ComError)
            {
                _ComError = true;
                EventHandler handler = ErrorSettingOutRange;
                if (handler != null)
                {
                    handler(this, new EventArgs());
                }
            }

            ToolTipImageStatus = Resources.MessageErrorSettingOutRange;
            ImageStatus = "/SICom;component/Images/16x16/Error.png";

            return "-";
        }

        /// <summary>
        /// Checks only the length in characters against SettingItemText.Max: with Max 8, an
        /// eight-character text passes and a ninth character fails.
        /// </summary>
        private string ValidateDataText()
        {
            // DataText is null before any read or import; that counts as within the limit.
            if (_DataText == null || _DataText.Length <= _SettingItem.SettingItemText.Max)
            {
                if (_ComError)
                {
                    _ComError = false;
                    EventHandler handler = SettingInRange;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                return null;
            }

            // Send error
            if (!_ComError)
            {
                _ComError = true;
                EventHandler handler = ErrorSettingOutRange;
                if (handler != null)
                {
                    handler(this, new EventArgs());
                }
            }

            ToolTipImageStatus = Resources.MessageErrorSettingOutRange;
            ImageStatus = "/SICom;component/Images/16x16/Error.png";

            return "-";
        }

        #endregion

        #endregion
    }

}
