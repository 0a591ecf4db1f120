/*
 * Holds one editable text value whose rules come from the configuration item's sub-item named
 * General.IdentifierNameValue, and exposes bindable properties for a status area and an error
 * icon. While IsReadingFromEquipment is false, each assignment to NameValue sets UserUpdate,
 * validates the text and raises ConfigurationAtomSubItemItemUserUpdated. Setting
 * IsReadingFromEquipment to true before assigning values read from the equipment lets them load
 * without validation or the event.
 */
using System.Linq;
using System.Windows;
using System;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;

namespace Dalnonia.SICom.Presentation.Model
{    
    /// <summary>
    /// ViewModel of ConfigurationAtomSubItemNameValueBusinessF class.
    /// </summary>
    public class ConfigurationAtomSubItemNameValueBusinessFViewModel : Core.ViewModelBase
    {
        private EquipmentData _EquipmentData;

        private ConfigurationAtomItem _SelectedConfigurationAtomItem;

        private bool _Offline;

        public Visibility VisibilityStatus
        {
            get { return _VisibilityStatus; }
            set { 
                _VisibilityStatus = value;
                RaisePropertyChanged("VisibilityStatus");
            }
        }

        public Visibility VisibilityImageStatusNameValue
        {
            get { return _VisibilityImageStatusNameValue; }
            set
            {
                _VisibilityImageStatusNameValue = value;
                RaisePropertyChanged("VisibilityImageStatusNameValue");
            }
        }

        private bool _IsReadingFromEquipment = true;
        private Visibility _VisibilityStatus = Visibility.Hidden;
        private Visibility _VisibilityImageStatusNameValue = Visibility.Hidden;
        #region Constructor
        /// <summary>
        /// Instantiates a new instance of <see cref="ConfigurationAtomSubItemNameValueBusinessFViewModel"/> class with prefilled properties. 
        /// </summary>
        /// <param name="selectedConfigurationAtomItem"></param>
        /// <param name="equipmentData"></param>
        /// <param name="offline"></param>
        /// <returns>a new instance of <see cref="ConfigurationAtomSubItemNameValueBusinessFViewModel"/> class</returns>
        public ConfigurationAtomSubItemNameValueBusinessFViewModel(ConfigurationAtomItem selectedConfigurationAtomItem, EquipmentData equipmentData, bool offline)
        {
            _Offline = offline;
            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
            _EquipmentData = equipmentData;

            // Overrides the field's initial true, so a new instance treats every NameValue
            // assignment as a user edit until IsReadingFromEquipment is set to true, including the
            // assignment LoadDefault makes.
            _IsReadingFromEquipment = false;
        }
        #endregion

        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;

        #region Properties        
        public bool IsLoaded { get; set; }

        public bool IsReadingFromEquipment
        {
            get { return _IsReadingFromEquipment; }
            set { _IsReadingFromEquipment = value; }
        }

        /// <summary>
        /// Set to true by the NameValue setter on a user edit; nothing in this class sets it back
        /// to false.
        /// </summary>
        public bool UserUpdate { get; private set; }
        private string _NameValue;
        private string _ImageStatusNameValue;
        private string _ImageToolTip;
        public string ImageStatusNameValue
        {
            get
            {
                return _ImageStatusNameValue;
            }
            set
            {
                _ImageStatusNameValue = value;
                RaisePropertyChanged("ImageStatusNameValue");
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

        public string TranslatedName
        {
            get
            {
                // Returns the English text of the first sub-item named
                // General.IdentifierNameValue, or an empty string when that text is null.
                return _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Name == General.IdentifierNameValue).FirstOrDefault().Lang_02_EN_us ?? "";
            }
        }

        public string NameValue
        {
            get { return _NameValue; }
            set
            {
                // ChangeStatus runs before the backing field changes, so validation uses the
                // incoming value while event handlers that read NameValue still see the previous
                // one.
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus(value);
                }
                _NameValue = value;
                RaisePropertyChanged("NameValue");
            }
        }
        #endregion

        #region Validate

        /// <summary>
        /// Accepts text of at least one character that is no longer than the Length of the first
        /// sub-item named General.IdentifierNameValue, when the item has sub-items. For example,
        /// with Length 8, "ABC" passes, "" fails the first check and "ABCDEFGHI" fails the length
        /// check. With no sub-items, any non-empty text passes.
        /// </summary>
        public bool ValidateData(string NameValue)
        {
            if (NameValue.ToString().Length >= 1)
            {
                if (_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Count() > 0)
                {
                    if (NameValue.ToString().Length <= _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Name == General.IdentifierNameValue).FirstOrDefault().Length)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        
        #region Load Default

        public void LoadDefault()
        {
            // Assigns through the NameValue setter, so the default is validated and raises the
            // update event unless IsReadingFromEquipment is true; a null DefaultText becomes an
            // empty string.
            NameValue = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Name == General.IdentifierNameValue).FirstOrDefault().DefaultText ?? "";
        }
        #endregion

        private void ChangeStatus(string NameValue)
        {
            // The status area becomes visible on the first user edit and is never hidden again
            // here; a later valid value hides only the error icon, while the tooltip and image
            // path from the last failure remain set.
            VisibilityStatus = Visibility.Visible;
            if (ValidateData(NameValue))
            {
                VisibilityImageStatusNameValue = Visibility.Hidden;
            }
            else
            {
                ToolTipImageStatus = Presentation.Properties.Resources.MessageErrorSettingOutRange;
                VisibilityImageStatusNameValue = Visibility.Visible;
                ImageStatusNameValue = "/SICom;component/Images/16x16/Error.png";
            }

            // Copying the delegate to a local before the null check keeps the check and the call
            // on the same delegate instance, even if a handler is removed in between.
            EventHandler handler = ConfigurationAtomSubItemItemUserUpdated;
            if (handler != null) handler(this, new EventArgs());
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// Returns null for every column name, so this indexer never supplies a per-property
        /// message.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                var result = string.Empty;
                result = null;
                return result;
            }
        }

        #endregion

    }
}
