/*
 * One row of a settings table: a WPF view model that wraps a SettingItem and shows an editor for
 * each kind its SettingItem defines (enum combo, int range, decimal range, text, IP). The
 * constructor fills the editor from the file model or from the item's defaults while IsLoaded is
 * false, so that loading is not treated as an edit. Once loaded, every data setter shows the
 * warning icon, raises UserUpdateSetting, sets UserUpdate and writes the value through to
 * FileSettingItemModel. WPF validation then calls the IDataErrorInfo indexer, whose validators
 * share one _ComError flag so that ErrorSettingOutRange and SettingInRange fire only when validity
 * changes. Choosing an enum entry runs CheckRelations, which tells listeners to enable or disable
 * other settings.
 */
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Implementing IDataErrorInfo lets bindings with validation query the indexer below after each
    /// PropertyChanged.
    /// </summary>
    public class SettingsTableSettingItemTemplateViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Events

        /// <summary>
        /// Raised by ChangeStatus on every post-load assignment to a data property, even when the
        /// same value is assigned again.
        /// </summary>
        public event EventHandler UserUpdateSetting;

        /// <summary>
        /// Raised by CheckRelations once per rule that matches the selected enum entry, carrying
        /// the target setting and its enabled flag.
        /// </summary>
        public event EventHandler<SettingEventArgs> PermissionUpdateSetting;

        /// <summary>
        /// Raised only when a validator moves from valid to invalid; repeated invalid checks do not
        /// raise it again.
        /// </summary>
        public event EventHandler ErrorSettingOutRange;

        /// <summary>
        /// Raised only when a previously flagged value passes the float, int or text validator
        /// again; ValidateDataIp never raises it.
        /// </summary>
        public event EventHandler SettingInRange;

        /// <summary>
        /// DropDownOpen and DropDownClose are raised by the IsDropDown setter on every assignment,
        /// not only on changes.
        /// </summary>
        public event EventHandler DropDownOpen;

        public event EventHandler DropDownClose;
 
        #endregion

        #region Private Members

        /// <summary>
        /// Nearly every member dereferences this, and the constructor does not check it for null.
        /// </summary>
        private SettingItem _SettingItem;

        private Visibility _VisibilityItemText = Visibility.Collapsed;

        private Visibility _VisibilityItemEnum = Visibility.Collapsed;

        private Visibility _VisibilityItemRangeInt = Visibility.Collapsed;

        private Visibility _VisibilityItemRangeDecimal = Visibility.Collapsed;

        private Visibility _VisibilityItemIp = Visibility.Collapsed;

        private Visibility _VisibilityImageStatus = Visibility.Collapsed;

        /// <summary>
        /// Receives a write-through from every data setter, so it always holds the latest value
        /// entered in this row.
        /// </summary>
        private FileSettingItemModel _FileSettingItemModel;

        private SettingEnumItem _SelectedSettingEnumItem;

        private float _DataFloat;

        private int _DataInt;

        private string _DataText;

        private string _DataIp = String.Empty;

        private string _ImageStatus;

        private string _ImageToolTip;

        private string _ToolTipRangeInt;

        private string _ToolTipRangeFloat;

        private string _ToolTipRangeText;

        private string _ToolTipRangeIp;

        private string _ToolTipRangeStep;

        private string _ToolTipRangeUnit;

        private bool _ItemTextEnabled = true;

        private bool _ItemEnumEnabled = true;

        private bool _ItemRangeIntEnabled = true;

        private bool _ItemRangeDecimalEnabled = true;

        /// <summary>
        /// A single flag shared by the float, int and text validators; it stores the last validity
        /// they reported and prevents repeated error or in-range events.
        /// </summary>
        private bool _ComError = false;

        private bool _Fix = true;

        private bool _IsDropDown;

        #endregion

        #region Constructors

        public SettingsTableSettingItemTemplateViewModel(SettingItem settingItem, FileSettingItemModel fileSettingItemModel, bool openFile)
        {
            // While false, the setters called below skip ChangeStatus and UserUpdate but still
            // write through to the file model and raise PropertyChanged.
            IsLoaded = false;

            // Built from the current thread culture so the range tooltips use the user's
            // separators; for example, Min 1000 and Max 65535 under en-US become "(1,000 -
            // 65,535)".
            System.Globalization.NumberFormatInfo numberFormatInfo = CultureInfo.CreateSpecificCulture(Thread.CurrentThread.CurrentCulture.Name).NumberFormat;

            _SettingItem = settingItem;
            _FileSettingItemModel = fileSettingItemModel;

            // Show enum combo
            if (settingItem.SettingItemEnum != null)
            {
                // Each kind is checked on its own, so an item defining several parts shows several
                // editors, and Data later chooses among them in a fixed order.
                VisibilityItemEnum = Visibility.Visible;

                if (openFile)
                {
                    // When a file is opened, the entry is found by comparing its Value with the
                    // stored DataInt; if nothing matches, FirstOrDefault gives null and the combo
                    // is left empty. No handler can be attached yet inside the constructor, so the
                    // CheckRelations call in the setter raises nothing here.
                    SelectedSettingEnumItem = _SettingItem.SettingItemEnum.SettingEnum.SettingEnumItems.Where(x => x.Value == _FileSettingItemModel.DataInt).FirstOrDefault();
                }
                else
                {
                    // Without a file, the item's current SettingEnumItem value selects the entry.
                    SelectedSettingEnumItem = _SettingItem.SettingItemEnum.SettingEnum.SettingEnumItems.Where(x => x.Value == settingItem.SettingItemEnum.SettingEnumItem.Value).FirstOrDefault();
                }
            }

            // Show range int
            if (settingItem.SettingItemRangeInt != null)
            {
                // Min.Value and Max.Value throw InvalidOperationException if either bound is
                // missing, so an int range item must define both.
                ToolTipRangeInt = "(" + (settingItem.SettingItemRangeInt.Min.Value).ToString("N0", numberFormatInfo) +
                    " - " + (settingItem.SettingItemRangeInt.Max.Value).ToString("N0", numberFormatInfo) + ")";
                ToolTipRangeUnit = settingItem.SettingItemRangeInt.UnitTranslated;

                VisibilityItemRangeInt = Visibility.Visible;

                if (openFile)
                {
                    DataInt = _FileSettingItemModel.DataInt;
                }
                else
                {
                    // Otherwise the item's Default is cast to int and written into the file model
                    // through the setter.
                    DataInt = (int)_SettingItem.SettingItemRangeInt.Default;
                }
            }

            // Show range decimal
            if (settingItem.SettingItemRangeDecimal != null)
            {
                // The format is "N" followed by the decimal count; with Decimal 2, Min 0.5 and Max
                // 10 the tooltip reads "(0.50 - 10.00)".
                ToolTipRangeFloat = "(" + settingItem.SettingItemRangeDecimal.Min.Value.ToString("N" + settingItem.SettingItemRangeDecimal.Decimal, numberFormatInfo) +
                    " - " + settingItem.SettingItemRangeDecimal.Max.Value.ToString("N" + settingItem.SettingItemRangeDecimal.Decimal, numberFormatInfo) + ")";
                // The step is formatted with the same decimal count but without numberFormatInfo,
                // so the culture's defaults apply.
                ToolTipRangeStep = settingItem.SettingItemRangeDecimal.Step.ToString("N" + settingItem.SettingItemRangeDecimal.Decimal);
                ToolTipRangeUnit = settingItem.SettingItemRangeDecimal.UnitTranslated;
                VisibilityItemRangeDecimal = Visibility.Visible;

                if (_FileSettingItemModel.DataFloat == 0.0f)
                    DataFloat = 0.0f;

                if (openFile)
                {
                    DataFloat = _FileSettingItemModel.DataFloat;
                } 
                else
                {
                    // Otherwise the item's Default is cast to float.
                    DataFloat = (float)_SettingItem.SettingItemRangeDecimal.Default;
                }
            }

            // Show text
            if (settingItem.SettingItemText != null)
            {
                // For text items the tooltip holds only the maximum length, with no parentheses.
                ToolTipRangeText = settingItem.SettingItemText.Max.ToString();
                VisibilityItemText = Visibility.Visible;

                if (openFile)
                {
                    DataText = _FileSettingItemModel.DataText;
                }
                else
                {
                    DataText = _SettingItem.SettingItemText.Default;
                }
            }

            // Show ip
            if (settingItem.SettingItemRangeIp != null)
            {
                // The IP bounds are shown as grouped numbers in the same way as int ranges;
                // ValidateDataIp does not check them.
                ToolTipRangeIp = "(" + (settingItem.SettingItemRangeIp.Min.Value).ToString("N0", numberFormatInfo) +
                    " - " + (settingItem.SettingItemRangeIp.Max.Value).ToString("N0", numberFormatInfo) + ")";
                VisibilityItemRangeIp = Visibility.Visible;

                if (openFile)
                {
                    DataIp = _FileSettingItemModel.DataIp;
                }
                else
                {
                    // The default is stored as its string form, and Data later parses it with
                    // IPAddress.Parse.
                    DataIp = _SettingItem.SettingItemRangeIp.Default.ToString();
                }
            }

            // Starts with the neutral icon, the same state that CleanStatus restores.
            ImageStatus = "/SICom;component/Images/16x16/None.png";

            // From here on, every assignment to a data property counts as a user edit.
            IsLoaded = true;
        }

        #endregion

       #region Visibilities

        public Visibility VisibilityItemText
        {
            get { return _VisibilityItemText; }
            set { _VisibilityItemText = value; RaisePropertyChanged("VisibilityItemText"); }
        }

        public Visibility VisibilityItemEnum
        {
            get { return _VisibilityItemEnum; }
            set { _VisibilityItemEnum = value; RaisePropertyChanged("VisibilityItemEnum"); }
        }

        public Visibility VisibilityItemRangeInt
        {
            get { return _VisibilityItemRangeInt; }
            set { _VisibilityItemRangeInt = value; RaisePropertyChanged("VisibilityItemRangeInt"); }
        }

        public Visibility VisibilityItemRangeDecimal
        {
            get { return _VisibilityItemRangeDecimal; }
            set { _VisibilityItemRangeDecimal = value; RaisePropertyChanged("VisibilityItemRangeDecimal"); }
        }

        public Visibility VisibilityItemRangeIp
        {
            get { return _VisibilityItemIp; }
            set { _VisibilityItemIp = value; RaisePropertyChanged("VisibilityItemRangeIp"); }
        }

        public Visibility VisibilityImageStatus
        {
            get { return _VisibilityImageStatus; }
            set { _VisibilityImageStatus = value; RaisePropertyChanged("VisibilityImageStatus"); }
        }

       #endregion

       #region IsEnabled

        public bool ItemTextEnabled
        {
            get { return _ItemTextEnabled; }
            set { _ItemTextEnabled = value; RaisePropertyChanged("ItemTextEnabled"); }
        }

        public bool ItemEnumEnabled
        {
            get { return _ItemEnumEnabled; }
            set { _ItemEnumEnabled = value; RaisePropertyChanged("ItemEnumEnabled"); }
        }

        public bool ItemRangeIntEnabled
        {
            get { return _ItemRangeIntEnabled; }
            set { _ItemRangeIntEnabled = value; RaisePropertyChanged("ItemRangeIntEnabled"); }
        }

        public bool ItemRangeDecimalEnabled
        {
            get { return _ItemRangeDecimalEnabled; }
            set { _ItemRangeDecimalEnabled = value; RaisePropertyChanged("ItemRangeDecimalEnabled"); }
        }

        #endregion

        public bool IsDropDown
        {
            get { return _IsDropDown; }
            set
            {
                _IsDropDown = value;
                RaisePropertyChanged("IsDropDown");

                if (value)
                {
                    if (DropDownOpen != null)
                    {
                        DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (DropDownClose != null)
                    {
                        DropDownClose(this, new EventArgs());
                    }
                }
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

        /// <summary>
        /// ChangeStatus runs before the field is assigned, so UserUpdateSetting handlers that read
        /// DataFloat still see the old value. PropertyChanged is raised last, after the
        /// write-through, so validation checks the new value.
        /// </summary>
        public float DataFloat
        {
            get { return _DataFloat; }
            set
            {
                if (IsLoaded)
                {
                    ChangeStatus();
                    UserUpdate = true;
                }

                _DataFloat = value;

                _FileSettingItemModel.DataFloat = _DataFloat;

                RaisePropertyChanged("DataFloat");
            }
        }

        /// <summary>
        /// Follows the same order as DataFloat: status and event first, then the field, then the
        /// file model, then notification.
        /// </summary>
        public int DataInt
        {
            get { return _DataInt; }
            set
            {
                if (IsLoaded)
                {
                    ChangeStatus();
                    UserUpdate = true;
                }

                _DataInt = value;

                _FileSettingItemModel.DataInt = _DataInt;

                RaisePropertyChanged("DataInt");
            }
        }

        /// <summary>
        /// Follows the same order as DataFloat; the new value may be null and is passed to the file
        /// model unchanged.
        /// </summary>
        public string DataText
        {
            get { return _DataText; }
            set
            {
                if (IsLoaded)
                {
                    ChangeStatus();
                    UserUpdate = true;
                }

                _DataText = value;

                _FileSettingItemModel.DataText = _DataText;

                RaisePropertyChanged("DataText");
            }
        }

        /// <summary>
        /// The string is stored without checking; its format is checked only through the indexer by
        /// ValidateDataIp.
        /// </summary>
        public string DataIp
        {
            get { return _DataIp; }
            set
            {

                if (IsLoaded)
                {
                    ChangeStatus();
                    UserUpdate = true;
                }

                _DataIp = value;

                _FileSettingItemModel.DataIp = _DataIp;

                RaisePropertyChanged("DataIp");
            }
        }

        /// <summary>
        /// Set to true on the first edit after loading; nothing in this class sets it back to
        /// false.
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
        /// The kinds are checked in order and each non-null kind overwrites the one before it, so
        /// for an item defining several kinds the last one wins (IP over text over decimal over int
        /// over enum).
        /// </summary>
        public object Data
        {
            get
            {
                object data = null;

                if (_SettingItem.SettingItemEnum != null)
                {
                    // This is the selected entry's Value, or null when nothing is selected.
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

                if (_SettingItem.SettingItemRangeIp != null)
                {
                    data = IPAddress.Parse(_DataIp).GetAddressBytes().Reverse().ToArray();
                }

                return data;
            }
        }

        /// <summary>
        /// Each read builds a new collection sorted by Position, so bound lists never share an
        /// instance; non-enum rows get null.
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
                // The assigned value is ignored; assigning anything only raises PropertyChanged so
                // that bindings read a freshly built list again.
                set {
                    RaisePropertyChanged("SettingEnumItems");
                    
                }
        }

        /// <summary>
        /// Setting null clears the selection but leaves the file model's DataInt unchanged.
        /// </summary>
        public SettingEnumItem SelectedSettingEnumItem
        {
            get { return _SelectedSettingEnumItem; }
            set
            {
                if (IsLoaded)
                {
                    ChangeStatus();
                    UserUpdate = true;
                }

                _SelectedSettingEnumItem = value;

                if (_SelectedSettingEnumItem != null)
                    _FileSettingItemModel.DataInt = _SelectedSettingEnumItem.Value.Value;

                RaisePropertyChanged("SelectedSettingEnumItem");

                // Runs after every assignment, including during construction; it reads
                // SettingItemEnum without a null check, so this setter is meant only for enum
                // rows.
                CheckRelations();
            }
        }

       #region Status

        public string ImageStatus
        {
            get { return _ImageStatus; }
            set { _ImageStatus = value; RaisePropertyChanged("ImageStatus"); }
        }

        public string ToolTipImageStatus
        {
            get { return _ImageToolTip; }
            set { _ImageToolTip = value; RaisePropertyChanged("ToolTipImageStatus"); }
        }

        public bool IsLoaded { get; private set; }

        #endregion

       #region Settings info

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

        public string ToolTipRangeIp
        {
            get { return _ToolTipRangeIp; }
            set { _ToolTipRangeIp = value; RaisePropertyChanged("ToolTipRangeIp"); }
        }

        #endregion

        public bool Fix
        {
            get { return _Fix; }
            set { _Fix = value; RaisePropertyChanged("Fix"); }
        }

        #region Public Methods

        /// <summary>
        /// Switches the text, enum, int and decimal editors together; the IP editor has no enabled
        /// flag here.
        /// </summary>
        public void UpdatePermission(bool enabled)
        {
            ItemTextEnabled = enabled;
            ItemEnumEnabled = enabled;
            ItemRangeIntEnabled = enabled;
            ItemRangeDecimalEnabled = enabled;
        }

        /// <summary>
        /// Rules are matched against the selected entry's Id, not its Value. Only matching rules
        /// raise events, so a setting disabled by an earlier choice is enabled again only if some
        /// rule for the new choice names it with Enabled true.
        /// </summary>
        public void CheckRelations()
        {
            if (_SettingItem.SettingItemEnum.Rules != null)
            {
                foreach (SettingItemEnumRule1 settingItemEnumRule in _SettingItem.SettingItemEnum.Rules)
                {
                    if (_SelectedSettingEnumItem != null)
                    {
                        if (settingItemEnumRule.SettingEnumItem == _SelectedSettingEnumItem.Id)
                        {
                            if (PermissionUpdateSetting != null)
                            {
                                PermissionUpdateSetting(this, new SettingEventArgs(settingItemEnumRule.SettingItem, settingItemEnumRule.Enabled));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores the icon state set by the constructor; UserUpdate and _ComError are left as
        /// they are.
        /// </summary>
        public void CleanStatus()
        {
            VisibilityImageStatus = Visibility.Collapsed;
            ToolTipImageStatus = String.Empty;
            ImageStatus = "/SICom;component/Images/16x16/None.png";
        }

        /// <summary>
        /// Shows the warning icon for an edit; if validation then fails, the validators replace it
        /// with the error icon and message.
        /// </summary>
        private void ChangeStatus()
        {
            VisibilityImageStatus = Visibility.Visible;
            ToolTipImageStatus = Resources.MessageWarningSettingUpdate;
            ImageStatus = "/SICom;component/Images/16x16/Warning.png";

            if (UserUpdateSetting != null)
            {
                UserUpdateSetting(this, new EventArgs());
            }
        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Always null, so only errors on single properties are reported.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// A property is validated only when its editor is visible, so a row never reports errors
        /// for kinds it does not have and never reads their missing range parts.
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
                    case "DataIp":
                        if (VisibilityItemRangeIp == Visibility.Visible)
                        {
                            result = ValidateDataIp();
                        }
                        break;
                    default:
                        result = null;
                        break;
                }

                return result;
            }
        }

        #endregion

        #region private Methods

        /// <summary>
        /// The bounds are inclusive and compared as floats; with Min 0.5 and Max 10, entering 12
        /// fails and 10 passes.
        /// </summary>
        private string ValidateDataFloat()
        {
            if (!(_DataFloat >= (float)_SettingItem.SettingItemRangeDecimal.Min && _DataFloat <= (float)_SettingItem.SettingItemRangeDecimal.Max))
            {
                if (!_ComError)
                {
                    _ComError = true;

                    if (ErrorSettingOutRange != null)
                    {
                        ErrorSettingOutRange(this, new EventArgs());
                    }
                }

                ToolTipImageStatus = Resources.MessageErrorSettingOutRange;
                ImageStatus = "/SICom;component/Images/16x16/Error.png";

                // The non-null "-" marks the binding as invalid; the readable message is placed in
                // the status tooltip instead.
                return "-";
            }
            else
            {
                // A value back in range clears the shared flag and raises SettingInRange once; the
                // error icon stays until CleanStatus or another edit changes it.
                if (_ComError)
                {
                    _ComError = false;

                    if (SettingInRange != null)
                    {
                        SettingInRange(this, new EventArgs());
                    }
                }

                return null; // is valid
            }
        }

        /// <summary>
        /// Inclusive int bounds: with Min 1 and Max 100, the values 0 and 101 fail while 1 and 100
        /// pass.
        /// </summary>
        private string ValidateDataInt()
        {
            if (!(_DataInt >= _SettingItem.SettingItemRangeInt.Min && _DataInt <= _SettingItem.SettingItemRangeInt.Max))
            {
                if (!_ComError)
                {
                    _ComError = true;

                    if (ErrorSettingOutRange != null)
                    {
                        ErrorSettingOutRange(this, new EventArgs());
                    }
                }

                ToolTipImageStatus = Resources.MessageErrorSettingOutRange;
                ImageStatus = "/SICom;component/Images/16x16/Error.png";

                return "-";
            }
            else
            {
                if (_ComError)
                {
                    _ComError = false;

                    if (SettingInRange != null)
                    {
                        SettingInRange(this, new EventArgs());
                    }
                }

                return null; // is valid
            }
        }

        /// <summary>
        /// Null text counts as valid, and only a length strictly above Max fails; with Max 8, a
        /// 9-character string is rejected.
        /// </summary>
        private string ValidateDataText()
        {
            if (_DataText != null && _DataText.Length > _SettingItem.SettingItemText.Max)
            {
                if (!_ComError)
                {
                    _ComError = true;

                    if (ErrorSettingOutRange != null)
                    {
                        ErrorSettingOutRange(this, new EventArgs());
                    }
                }

                ToolTipImageStatus = Resources.MessageErrorSettingOutRange;
                ImageStatus = "/SICom;component/Images/16x16/Error.png";

                return "-";
            }
            else
            {
                if (_ComError)
                {
                    _ComError = false;

                    if (SettingInRange != null)
                    {
                        SettingInRange(this, new EventArgs());
                    }
                }

                return null; // is valid
            }
        }

        /// <summary>
        /// Only the format is checked here; this validator does not touch _ComError, the status
        /// icon or the range events.
        /// </summary>
        private string ValidateDataIp()
        {
            if (_SettingItem == null)
                return null;

			// Empty or null text returns the resource message, which WPF shows as the error.
			if(String.IsNullOrEmpty(_DataIp))
				return Resources.XamlWindowKeyError1;
			
            IPAddress address;

            // IPAddress.TryParse also accepts IPv6 and shortened IPv4 forms.
            if (IPAddress.TryParse(_DataIp, out address))
            {
                return null; // is valid
            }
            else
            {
                return Resources.XamlWindowKeyError1;
            }
        }

        #endregion
    }
}
