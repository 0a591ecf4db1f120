/*
 * Edits a relay model code for a selected configuration atom item and flags it unless it is
 * exactly four characters long. The RelayModel setter, unless IsReadingFromEquipment is true,
 * marks UserUpdate and runs ChangeStatus, which calls ValidateData, sets the icon and tooltip and
 * raises ConfigurationAtomSubItemItemUserUpdated. LoadDefault takes the default text from the sub
 * item whose Name matches the relay model identifier and assigns it through the same setter.
 */
using System;
using System.Linq;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationAtomSubItemRelayModelBusinessGViewModel : ViewModelBase
    {
        #region Campos

        private EquipmentData _EquipmentData;
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;
        private String _RelayModel;

        private bool _IsReadingFromEquipment = true;
        private System.Windows.Visibility _VisibilityStatus = System.Windows.Visibility.Hidden;
        private System.Windows.Visibility _VisibilityImageStatusRelayModel = System.Windows.Visibility.Hidden;
        private String _ImageStatusRelayModel;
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

        public System.Windows.Visibility VisibilityImageStatusRelayModel
        {
            get
            {
                return _VisibilityImageStatusRelayModel;
            }
            set
            {

                _VisibilityImageStatusRelayModel = value;
                RaisePropertyChanged("VisibilityImageStatusRelayModel");
            }
        }

        #endregion

        #region Constructor


        /// <summary>
        /// Clearing IsReadingFromEquipment here means assignments after construction, LoadDefault
        /// included, go through validation.
        /// </summary>
        public ConfigurationAtomSubItemRelayModelBusinessGViewModel(ConfigurationAtomItem selectedConfigurationAtomItem, EquipmentData equipmentData, bool offline)
        {
            _Offline = offline;
            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
            _EquipmentData = equipmentData;
            _IsReadingFromEquipment = false;
        }
        #endregion

        #region Eventos

        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;

        #endregion

        #region Implementación de IChildViewModel

        public Boolean IsLoaded { get; set; }

        /// <summary>
        /// While true, the RelayModel setter only stores and notifies, with no UserUpdate,
        /// validation or event.
        /// </summary>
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
        /// Set on the first validated change and not reset anywhere in this class.
        /// </summary>
        public Boolean UserUpdate { get; private set; }
        public String ImageStatusRelayModel
        {
            get
            {
                return _ImageStatusRelayModel;
            }
            set
            {
                _ImageStatusRelayModel = value;
                RaisePropertyChanged("ImageStatusRelayModel");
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

        public String RelayModel
        {
            get
            {
                return _RelayModel;
            }
            // Validation and the event happen before the field is stored, so a handler reading
            // RelayModel sees the old value.
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus(value);
                }


                _RelayModel = value;
                RaisePropertyChanged("RelayModel");
            }
        }



        /// <summary>
        /// Only the length is checked, not the characters: "AB12" passes, while "AB1" and "AB123"
        /// fail.
        /// </summary>
        public Boolean ValidateData(String RelayModel)
        {
            if (RelayModel.ToString().Length == 4)
            {

                 return true;
            }
            return false;
        }


        /// <summary>
        /// The null fallback only covers DefaultText; the sub item is found by Name, and the setter
        /// validates the result unless IsReadingFromEquipment is true.
        /// </summary>
        public void LoadDefault()
        {

            RelayModel = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Name == Infrastructure.Resources.General.IdentifierRelayModel).FirstOrDefault().DefaultText ?? "";

        }

        private void ChangeStatus(String RelayModel)
        {
            VisibilityStatus = Visibility.Visible;

            // A passing code hides the icon but leaves the image source and tooltip from any
            // earlier failure.
            if (ValidateData(RelayModel))
            {
                VisibilityImageStatusRelayModel = System.Windows.Visibility.Hidden;              

            }
            else
            {

                // The tooltip uses the four-character length message rather than the out-of-range
                // one used by the other setting models.
                ToolTipImageStatus = Properties.Resources.MessageErrorInvalidLenght4char;
                VisibilityImageStatusRelayModel = System.Windows.Visibility.Visible;
                ImageStatusRelayModel = "/SICom;component/Images/16x16/Error.png";

            }
            // Raised on both outcomes, so listeners learn only that the code changed.
            if (ConfigurationAtomSubItemItemUserUpdated != null)
            {
                ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
            }

        }

     

        #endregion

        #region Implementación de IDataErrorInfo

        /// <summary>
        /// Returns null for any column name, so errors surface only through the icon and tooltip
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
