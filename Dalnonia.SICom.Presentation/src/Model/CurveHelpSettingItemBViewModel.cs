/*
 * Backs one editable curve setting in a WPF view. The constructor checks which parts of the
 * SettingItem are non-null (enum list, integer range, decimal range or text) and shows the
 * matching editor with range tooltips. UpdateRead loads a value read from equipment through the
 * same property setters while _IsReadingFromEquipment is set, so those writes are not treated as
 * user edits; it can then apply a value imported from file. Edits made while the flag is clear go
 * through ChangeStatus, which shows a not-sent warning and raises UserUpdateSetting, and a
 * successful UpdateWrite clears that state. IDataErrorInfo validation checks each value against
 * its range and raises an event each time the value crosses into or out of range.
 */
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
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// The indexer near the end is the IDataErrorInfo entry point: bindings ask it for an error
    /// message by property name, and it validates only the editor that is visible.
    /// </summary>
    public class CurveHelpSettingItemBViewModel : ViewModelBase, IDataErrorInfo
    {

        #region Constructor

        public CurveHelpSettingItemBViewModel(SettingItem settingItem)
        {
            // Stays false until the first UpdateRead finishes, whether that read succeeded or
            // failed.
            IsLoaded = false;

            // Number format of the current thread's culture, used for the range tooltips so group
            // and decimal separators follow the user's locale.
            var numberFormatInfo = CultureInfo.CreateSpecificCulture(Thread.CurrentThread.CurrentCulture.Name).NumberFormat;

            this._SettingItem = settingItem;

            // The four kinds are tested independently, so a SettingItem with more than one part
            // set makes several editors visible.
            if (settingItem.SettingItemEnum != null)
            {
                VisibilityItemEnum = Visibility.Visible;
            }

            if (settingItem.SettingItemRangeInt != null)
            {
                // Formats with no decimals and group separators; in an en-US culture, Min 0 and
                // Max 1500 give "(0 - 1,500)".
                ToolTipRangeInt = "(" + settingItem.SettingItemRangeInt.Min.Value.ToString("N0", numberFormatInfo) + " - " + settingItem.SettingItemRangeInt.Max.Value.ToString("N0", numberFormatInfo) + ")";
                ToolTipRangeUnit = settingItem.SettingItemRangeInt.UnitTranslated;
                VisibilityItemRangeInt = Visibility.Visible;
            }

            if (settingItem.SettingItemRangeDecimal != null)
            {
                // The digit count comes from the item's Decimal value; Decimal 2, Min 0.5 and Max
                // 10 give "(0.50 - 10.00)" in en-US.
                ToolTipRangeFloat = "(" + settingItem.SettingItemRangeDecimal.Min.Value.ToString("N" + settingItem.SettingItemRangeDecimal.Decimal, numberFormatInfo) + " - " + settingItem.SettingItemRangeDecimal.Max.Value.ToString("N" + settingItem.SettingItemRangeDecimal.Decimal, numberFormatInfo) + ")";
                // This call passes no format provider, so the step is formatted with the thread's
                // current culture instead of numberFormatInfo.
                ToolTipRangeStep = settingItem.SettingItemRangeDecimal.Step.ToString("N" + settingItem.SettingItemRangeDecimal.Decimal);
                ToolTipRangeUnit = settingItem.SettingItemRangeDecimal.UnitTranslated;
                VisibilityItemRangeDecimal = Visibility.Visible;
            }

            if (settingItem.SettingItemText != null)
            {
                // Shows the maximum text length, the same limit ValidateDataText enforces.
                ToolTipRangeText = settingItem.SettingItemText.Max.ToString();
                VisibilityItemText = Visibility.Visible;
            }

        }
        #endregion

        #region Events

        /// <summary>
        /// Raised near the end of every UpdateRead, on success and on error, before any file import
        /// runs.
        /// </summary>
        public event EventHandler LoadedItem;

        /// <summary>
        /// Raised from ChangeStatus for user edits, and only when the setting has a CurveToken.
        /// </summary>
        public event EventHandler<SettingCurveEventArgs> UserUpdateSetting;

        /// <summary>
        /// Raised by CheckRelations once for each enum rule that matches the newly selected item.
        /// </summary>
        public event EventHandler<SettingEventArgs> PermissionUpdateSetting;

        /// <summary>
        /// Raised only when validation moves from in range to out of range, not on every failed
        /// check.
        /// </summary>
        public event EventHandler ErrorSettingOutRange;

        /// <summary>
        /// Raised only when validation moves from out of range back to in range.
        /// </summary>
        public event EventHandler SettingInRange;

        #endregion

        #region Fields

        private SettingItem _SettingItem;

        private SettingEnumItem _SelectedSettingEnumItem;

        private float _DataFloat;

        private Int32 _DataInt;

        private string _DataText;

        private string _ImageStatus;

        private string _ImageToolTip;

        private Visibility _VisibilityItemText = Visibility.Collapsed;

        private Visibility _VisibilityItemEnum = Visibility.Collapsed;

        private Visibility _VisibilityItemRangeInt = Visibility.Collapsed;

        private Visibility _VisibilityItemRangeDecimal = Visibility.Collapsed;

        private Visibility _VisibilityImageStatus = Visibility.Hidden;

        private string _ToolTipRangeInt;

        private string _ToolTipRangeFloat;

        private string _ToolTipRangeText;

        private string _ToolTipRangeStep;

        private string _ToolTipRangeUnit;

        /// <summary>
        /// Set only during the loading part of UpdateRead; the data setters check it to tell
        /// equipment loads apart from user edits.
        /// </summary>
        private bool _IsReadingFromEquipment;

        /// <summary>
        /// Shared by all three validators; it records whether the last check failed so the range
        /// events fire only on transitions.
        /// </summary>
        private bool _ComError;

        private bool _ItemTextEnabled = true;

        private bool _ItemEnumEnabled = true;

        private bool _ItemRangeIntEnabled = true;

        private bool _ItemRangeDecimalEnabled = true;
        #endregion

        #region Properties

        public Visibility VisibilityItemText
        {
            get { return _VisibilityItemText; }
            set
            {
                _VisibilityItemText = value;
                RaisePropertyChanged("VisibilityItemText");
            }
        }

        public Visibility VisibilityItemEnum
        {
            get { return _VisibilityItemEnum; }
            set
            {
                _VisibilityItemEnum = value;
                RaisePropertyChanged("VisibilityItemEnum");
            }
        }

        public Visibility VisibilityItemRangeInt
        {
            get { return _VisibilityItemRangeInt; }
            set
            {
                _VisibilityItemRangeInt = value;
                RaisePropertyChanged("VisibilityItemRangeInt");
            }
        }

        public Visibility VisibilityItemRangeDecimal
        {
            get { return _VisibilityItemRangeDecimal; }
            set
            {
                _VisibilityItemRangeDecimal = value;
                RaisePropertyChanged("VisibilityItemRangeDecimal");
            }
        }

        public Visibility VisibilityImageStatus
        {
            get { return _VisibilityImageStatus; }
            set
            {
                _VisibilityImageStatus = value;
                RaisePropertyChanged("VisibilityImageStatus");
            }
        }

        public bool ItemTextEnabled
        {
            get { return _ItemTextEnabled; }
            set
            {
                _ItemTextEnabled = value;
                RaisePropertyChanged("ItemTextEnabled");
            }
        }

        public bool ItemEnumEnabled
        {
            get { return _ItemEnumEnabled; }
            set
            {
                _ItemEnumEnabled = value;
                RaisePropertyChanged("ItemEnumEnabled");
            }
        }

        public bool ItemRangeIntEnabled
        {
            get { return _ItemRangeIntEnabled; }
            set
            {
                _ItemRangeIntEnabled = value;
                RaisePropertyChanged("ItemRangeIntEnabled");
            }
        }

        public bool ItemRangeDecimalEnabled
        {
            get { return _ItemRangeDecimalEnabled; }
            set
            {
                _ItemRangeDecimalEnabled = value;
                RaisePropertyChanged("ItemRangeDecimalEnabled");
            }
        }

        public int Id
        {
            get { return _SettingItem.Id; }
        }

        public string ItemName
        {
            get { return _SettingItem.Name; }
        }

        public string TranslatedName
        {
            get { return _SettingItem.NameTranslated; }
        }

        public float DataFloat
        {
            get { return _DataFloat; }
            // ChangeStatus runs before the field is stored, so handlers of UserUpdateSetting still
            // see the old _DataFloat, but the new value travels in the event args.
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    ChangeStatus(valueFloat: value);
                    UserUpdate = true;
                }

                _DataFloat = value;
                RaisePropertyChanged("DataFloat");
            }
        }

        public Int32 DataInt
        {
            get { return _DataInt; }
            // Works like DataFloat, except the new value goes to ChangeStatus as valueInt.
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    ChangeStatus(valueInt: value);
                    UserUpdate = true;
                }

                _DataInt = value;
                RaisePropertyChanged("DataInt");
            }
        }

        public string DataText
        {
            get { return _DataText; }
            // ChangeStatus gets no values here, so the event carries only the curve token and
            // nulls for the text edit.
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    ChangeStatus();
                    UserUpdate = true;
                }

                _DataText = value;
                RaisePropertyChanged("DataText");
            }
        }

        /// <summary>
        /// Set by any user edit. UpdateRead clears it, and so does a successful UpdateWrite; a
        /// failed write leaves it set.
        /// </summary>
        public bool UserUpdate { get; private set; }

        public SettingItem SelectedSettingItem
        {
            get { return _SettingItem; }
        }

        /// <summary>
        /// The checks run in order and each overwrites the last, so if a SettingItem has several
        /// parts the text value wins, then decimal, then integer. For an enum it returns the boxed
        /// Value of the selection, or null when nothing is selected.
        /// </summary>
        public object Data
        {
            get
            {
                object dataFile = null;

                if (_SettingItem.SettingItemEnum != null)
                {
                    dataFile = _SelectedSettingEnumItem == null ? null : (object)_SelectedSettingEnumItem.Value;
                }
                if (_SettingItem.SettingItemRangeInt != null)
                {
                    dataFile = _DataInt;
                }
                if (_SettingItem.SettingItemRangeDecimal != null)
                {
                    dataFile = _DataFloat;
                }
                if (_SettingItem.SettingItemText != null)
                {
                    dataFile = _DataText;
                }

                return dataFile;
            }
        }

        /// <summary>
        /// Each get builds a new collection sorted by Position.
        /// </summary>
        public ObservableCollection<SettingEnumItem> SettingEnumItems
        {
            get
            {
                if (_SettingItem.SettingItemEnum != null)
                {
                    return new ObservableCollection<SettingEnumItem>(_SettingItem.SettingItemEnum.SettingEnum.SettingEnumItems.OrderBy(x => x.Position));

                }
                return null;

            }
            // The assigned value is ignored; assigning anything only raises PropertyChanged, so
            // bindings read a freshly sorted copy again.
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


                // During UpdateRead the flag skips this dereference, so a null from an unmatched
                // FirstOrDefault is stored as the selection.
                if (!_IsReadingFromEquipment)
                {
                    // Passes the item's CurveItemToken and ItemValue to the event, not the Value
                    // that Data returns.
                    ChangeStatus(valueCurveItem: value.CurveItemToken, valueItem: value.ItemValue);
                    UserUpdate = true;

                }

                _SelectedSettingEnumItem = value;
                RaisePropertyChanged("SelectedSettingEnumItem");

                // Runs for equipment loads and for user edits alike, so reading a value also
                // applies its enum rules.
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
            get { return _ImageToolTip; }
            set { _ImageToolTip = value; RaisePropertyChanged("ToolTipImageStatus"); }
        }

        public bool IsLoaded { get; set; }

        public string ToolTipRangeInt
        {
            get { return _ToolTipRangeInt; }
            set { _ToolTipRangeInt = value; RaisePropertyChanged("ToolTipRangeInt"); }
        }

        public string ToolTipRangeFloat
        {
            get { return _ToolTipRangeFloat; }
            set { _ToolTipRangeFloat = value; RaisePropertyChanged("ToolTipRangeFloat"); }
        }

        public string ToolTipRangeStep
        {
            get { return _ToolTipRangeStep; }
            set { _ToolTipRangeStep = value; RaisePropertyChanged("ToolTipRangeStep"); }
        }

        public string ToolTipRangeUnit
        {
            get { return _ToolTipRangeUnit; }
            set { _ToolTipRangeUnit = value; RaisePropertyChanged("ToolTipRangeUnit"); }
        }

        public string ToolTipRangeText
        {
            get { return _ToolTipRangeText; }
            set { _ToolTipRangeText = value; RaisePropertyChanged("ToolTipRangeText"); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads one equipment response into the editors. While the reading flag is set, the
        /// setters store values without warnings or events. The fileSettingItemModel, if given, is
        /// applied afterwards as a user edit.
        /// </summary>
        public void UpdateRead(CommandResponse response, FileSettingItemModel fileSettingItemModel)
        {

            _IsReadingFromEquipment = true;
            // Resets the status icon before the outcome is known.
            ImageStatus = "/SICom;component/Images/16x16/None.png";

            // On error no data property is touched, so the editors keep their previous values and
            // only the error icon and message change.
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
                    // The response carries the enum as an unsigned value that is matched against
                    // each item's Value.
                    SelectedSettingEnumItem = _SettingItem.SettingItemEnum.SettingEnum.SettingEnumItems.Where(x => x.Value == response.DataUInt32).FirstOrDefault();
                }
                if (_SettingItem.SettingItemRangeInt != null)
                {
                    // Only the nullable field for this setting's kind is read; the others are not
                    // accessed.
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
                // Only the image is reset; VisibilityImageStatus is not changed here.
                ImageStatus = "/SICom;component/Images/16x16/None.png";
            }

            // Cleared after the setters run, since they skip setting it while reading anyway and
            // an earlier edit may have left it true.
            UserUpdate = false;
            IsLoaded = true;

            var handler = LoadedItem;

            if (handler != null)
                handler(this, new EventArgs());

            // Cleared before the import on purpose: imported values go through the setters as user
            // edits, so they show the not-sent warning, raise UserUpdateSetting and set
            // UserUpdate.
            _IsReadingFromEquipment = false;

            if (fileSettingItemModel != null)
            {
                ImportSettingItem(fileSettingItemModel);
            }
        }

        /// <summary>
        /// Applies the result of writing this setting. On error the icon visibility and UserUpdate
        /// are left as they were, so the value still counts as not sent and false is returned.
        /// </summary>
        public Boolean UpdateWrite(CommandResponse response)
        {
            if (response.Error)
            {
                ToolTipImageStatus = response.MessageError;
                ImageStatus = "/SICom;component/Images/16x16/Error.png";
                return false;
            }
            else
            {
                VisibilityImageStatus = Visibility.Hidden;
                ToolTipImageStatus = String.Empty;
                ImageStatus = "/SICom;component/Images/16x16/None.png";
            }

            UserUpdate = false;

            return true;
        }

        /// <summary>
        /// Copies a file value into the editor only when it differs from the current one, so
        /// matching values are not marked as not sent.
        /// </summary>
        public void ImportSettingItem(FileSettingItemModel fileSettingItemModel)
        {
            if (_SettingItem.SettingItemEnum != null)
            {
                // An enum value in the file is stored in the file model's DataInt field.
                SettingEnumItem newSettingEnum = _SettingItem.SettingItemEnum.SettingEnum.SettingEnumItems.Where(x => x.Value == fileSettingItemModel.DataInt).FirstOrDefault();
                // The selection changes only if the file value matches an item, an item is already
                // selected, and the values differ; with no current selection the file value is
                // ignored.
                if (newSettingEnum != null && _SelectedSettingEnumItem != null && _SelectedSettingEnumItem.Value != newSettingEnum.Value)
                {
                    SelectedSettingEnumItem = _SettingItem.SettingItemEnum.SettingEnum.SettingEnumItems.Where(x => x.Value == fileSettingItemModel.DataInt).FirstOrDefault();
                }
            }


            if (_SettingItem.SettingItemRangeInt != null)
            {
                // With DataInt 5, a file value of 5 changes nothing, while 7 goes through the
                // setter and is marked as an unsent edit.
                if (DataInt != fileSettingItemModel.DataInt)
                {
                    DataInt = fileSettingItemModel.DataInt;
                }
            }

            if (_SettingItem.SettingItemRangeDecimal != null)
            {
                // Both sides are float, so only an exactly equal file value counts as unchanged
                // and stays out of the setter.
                if (DataFloat != fileSettingItemModel.DataFloat)
                {
                    DataFloat = fileSettingItemModel.DataFloat;
                }
            }

            // String != compares contents, so an equal text is not assigned again; a null on
            // either side counts as different from any non-null text.
            if (_SettingItem.SettingItemText != null)
            {
                if (DataText != fileSettingItemModel.DataText)
                {
                    DataText = fileSettingItemModel.DataText;
                }
            }
        }

        /// <summary>
        /// Sets all four enabled flags together, whichever editor is visible;
        /// PermissionUpdateSetting handlers can call this on the target item.
        /// </summary>
        public void UpdatePermission(Boolean enabled)
        {
            ItemTextEnabled = enabled;
            ItemEnumEnabled = enabled;
            ItemRangeIntEnabled = enabled;
            ItemRangeDecimalEnabled = enabled;
        }

        /// <summary>
        /// Marks the setting as edited but not sent, with a warning icon and tooltip, and reports
        /// the change. Only the argument for this item's kind is non-null, apart from the enum
        /// case, which passes two.
        /// </summary>
        private void ChangeStatus(float? valueFloat = null, Int32? valueInt = null, Int32? valueCurveItem = null, Decimal? valueItem = null)
        {

            VisibilityImageStatus = Visibility.Visible;
            ToolTipImageStatus = Properties.Resources.MessageWarningSettingNotSent;
            ImageStatus = "/SICom;component/Images/16x16/Warning.png";

            //this method fires the event with changed data
            var handler = UserUpdateSetting;


            if (handler != null)
            {
                // Without a CurveToken the warning is still shown but no event is raised.
                if (_SettingItem.CurveToken != null)
                {
                    handler(this, new SettingCurveEventArgs(_SettingItem.CurveToken.Value, valueCurveItem, valueFloat, valueInt, valueItem));
                }


            }

        }

        /// <summary>
        /// For each enum rule whose trigger item has the same Id as the new selection, reports the
        /// rule's target SettingItem Id and its Enabled flag. Several matching rules raise several
        /// events, and rules for other items are not reverted.
        /// </summary>
        private void CheckRelations()
        {

            if (_SettingItem.SettingItemEnum.SettingItemEnumRules != null)
            {

                foreach (var rule in _SettingItem.SettingItemEnum.SettingItemEnumRules)
                {
                    if (_SelectedSettingEnumItem != null && rule.SettingEnumItem.Id == _SelectedSettingEnumItem.Id)
                    {

                        //this method fires the event with changed data
                        var handler = PermissionUpdateSetting;
                        if (handler != null)
                        {
                            handler(this, new SettingEventArgs(rule.SettingItem.Id, rule.Enabled));
                        }
                    }
                }

            }

        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Returns null, so no error is reported for the object as a whole; errors are only
        /// reported per property.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Validates only the property whose editor is visible, so a hidden editor never reports an
        /// error; other names return null.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;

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

        /// <summary>
        /// With Min 0 and Max 10, setting 12 raises ErrorSettingOutRange once and returns "-" on
        /// every check; a later 5 raises SettingInRange once and returns null.
        /// </summary>
        private string ValidateDataFloat()
        {

            // Min and Max are cast to float, so the comparison uses float precision.
            if ((_DataFloat >= (float)_SettingItem.SettingItemRangeDecimal.Min) && (_DataFloat <= (float)_SettingItem.SettingItemRangeDecimal.Max))
            {
                if (_ComError)
                {
                    _ComError = false;

                    var handler = SettingInRange;
                    if (handler != null)
                        handler(this, new EventArgs());
                }

                return null;
            }



            if (!_ComError)
            {
                _ComError = true;

                var handler = ErrorSettingOutRange;
                if (handler != null)
                    handler(this, new EventArgs());
            }


            // Sets the error icon and tooltip but not VisibilityImageStatus.
            ToolTipImageStatus = Properties.Resources.MessageErrorSettingOutRange;
            ImageStatus = "/SICom;component/Images/16x16/Error.png";
            // Any non-null string marks the binding invalid; the user-facing message is the
            // tooltip set above.
            return "-";
        }

        private string ValidateDataInt()
        {
            // Min and Max are nullable, so the comparison is lifted: if either is null the test is
            // false and the value counts as out of range.
            if ((_DataInt >= _SettingItem.SettingItemRangeInt.Min) && (_DataInt <= _SettingItem.SettingItemRangeInt.Max))
            {
                if (_ComError)
                {
                    _ComError = false;

                    var handler = SettingInRange;
                    if (handler != null)
                        handler(this, new EventArgs());
                }

                return null;
            }


            if (!_ComError)
            {
                _ComError = true;

                var handler = ErrorSettingOutRange;
                if (handler != null)
                    handler(this, new EventArgs());
            }



            ToolTipImageStatus = Properties.Resources.MessageErrorSettingOutRange;
            ImageStatus = "/SICom;component/Images/16x16/Error.png";
            return "-";
        }

        private string ValidateDataText()
        {
            // A null text is valid; with Max 10, a text of 11 characters fails and 10 passes.
            if (_DataText == null || _DataText.Length <= _SettingItem.SettingItemText.Max)
            {
                if (_ComError)
                {
                    _ComError = false;

                    var handler = SettingInRange;
                    if (handler != null)
                        handler(this, new EventArgs());
                }

                return null;
            }



            if (!_ComError)
            {
                _ComError = true;

                var handler = ErrorSettingOutRange;
                if (handler != null)
                    handler(this, new EventArgs());
            }



            // Same status handling as the numeric validators, with the same shared _ComError flag.
            ToolTipImageStatus = Properties.Resources.MessageErrorSettingOutRange;
            ImageStatus = "/SICom;component/Images/16x16/Error.png";
            return "-";
        }



        #endregion

    }
}
