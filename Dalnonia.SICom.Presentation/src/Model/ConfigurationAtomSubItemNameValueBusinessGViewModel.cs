/*
 * Edits one text setting, a name value, for a selected configuration atom item and shows an error
 * icon when its length is out of bounds. The NameValue setter, unless IsReadingFromEquipment is
 * true, marks UserUpdate and runs ChangeStatus, which calls ValidateData, updates the icon and
 * raises ConfigurationAtomSubItemItemUserUpdated. The maximum length and the default text both
 * come from the sub item whose Name matches the name-value identifier; LoadDefault assigns that
 * default through the setter, so it is validated too.
 */
using System;
using System.Linq;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationAtomSubItemNameValueBusinessGViewModel : ViewModelBase
    {
        #region Campos

        private EquipmentData _EquipmentData;
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;
        private String _NameValue;

        private bool _IsReadingFromEquipment = true;
        private System.Windows.Visibility _VisibilityStatus = System.Windows.Visibility.Hidden;
        private System.Windows.Visibility _VisibilityImageStatusNameValue = System.Windows.Visibility.Hidden;
        private String _ImageStatusNameValue;
        private string _ImageToolTip;

        private bool _Offline;
        #endregion

        #region Propiedades

        public System.Windows.Visibility VisibilityStatus
        {
            get
            {
                return _VisibilityStatus;
            }
            set
            {
                _VisibilityStatus = value;
                RaisePropertyChanged("VisibilityStatus");
            }
        }

        public System.Windows.Visibility VisibilityImageStatusNameValue
        {
            get
            {
                return _VisibilityImageStatusNameValue;
            }
            set
            {

                _VisibilityImageStatusNameValue = value;
                RaisePropertyChanged("VisibilityImageStatusNameValue");
            }
        }

        #endregion

        #region Constructor


        /// <summary>
        /// IsReadingFromEquipment is cleared here, so every later assignment to NameValue,
        /// including from LoadDefault, is treated as a user change.
        /// </summary>
        public ConfigurationAtomSubItemNameValueBusinessGViewModel(ConfigurationAtomItem selectedConfigurationAtomItem, EquipmentData equipmentData, bool offline)
        {

            _Offline = offline;
            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
            _EquipmentData = equipmentData;
            _IsReadingFromEquipment = false;


        }
        #endregion

        #region Eventos

        /// <summary>
        /// Raised after every validated change, whether it passed or failed.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;

        #endregion

        #region Implementación de IChildViewModel

        public Boolean IsLoaded { get; set; }

        public Boolean IsReadingFromEquipment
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

        /// <summary>
        /// Set by the first validated change; nothing in this class resets it.
        /// </summary>
        public Boolean UserUpdate { get; private set; }

        public String ImageStatusNameValue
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
        public String ToolTipImageStatus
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
        /// Returns the English text of the name-value sub item, or an empty string when that text
        /// is null.
        /// </summary>
        public String TranslatedName
        {
            get
            {
                return _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Name == Infrastructure.Resources.General.IdentifierNameValue).FirstOrDefault().Lang_02_EN_us ?? "";
            }

        }

        public String NameValue
        {
            get
            {
                return _NameValue;
            }
            // ChangeStatus and the event run before the field is stored, so a handler reading
            // NameValue sees the previous value.
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus(value);
                }


                _NameValue = value;
                RaisePropertyChanged("NameValue");
            }
        }



        /// <summary>
        /// A value needs at least one character; when the item has sub items it must also be no
        /// longer than the name-value sub item's Length, and with no sub items any non-empty value
        /// passes. Example: with Length 16, a 16-character name passes and a 17-character one
        /// fails.
        /// </summary>
        public Boolean ValidateData(String NameValue)
        {
            if (NameValue.ToString().Length >= 1)
            {

                if (_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Count() > 0)
                {
                    if (NameValue.ToString().Length <= _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Name == Infrastructure.Resources.General.IdentifierNameValue).FirstOrDefault().Length)
                    {
                        return true;
                    }

                    return false;

                }
                return true;

            }
            return false;
        }


        /// <summary>
        /// Falls back to an empty string only when DefaultText is null; the setter then validates
        /// the result unless IsReadingFromEquipment is true.
        /// </summary>
        public void LoadDefault()
        {
           
            NameValue = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Name == Infrastructure.Resources.General.IdentifierNameValue).FirstOrDefault().DefaultText ?? "";

        }

        private void ChangeStatus(String NameValue )
        {
            VisibilityStatus = Visibility.Visible;

            // A passing value only hides the icon, leaving the image source and tooltip from any
            // earlier failure in place.
            if (ValidateData(NameValue))
            {
                VisibilityImageStatusNameValue = System.Windows.Visibility.Hidden;
                
            }
            else
            {

                // The out-of-range message is used as the tooltip for a value that is empty or too
                // long.
                ToolTipImageStatus = Properties.Resources.MessageErrorSettingOutRange;
                VisibilityImageStatusNameValue = System.Windows.Visibility.Visible;
                ImageStatusNameValue = "/SICom;component/Images/16x16/Error.png";

            }
            // Fired on both outcomes, so listeners learn that the value changed, not whether it is
            // valid.
            if (ConfigurationAtomSubItemItemUserUpdated != null)
            {
                ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
            }

        }


        #endregion

        #region Implementación de IDataErrorInfo

        /// <summary>
        /// Returns null for every column name, so validation feedback comes only from the icon
        /// properties.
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
    }
}
