/*
 * Holds one editable relay model text whose default comes from the sub-item named
 * General.IdentifierRelayModel, with bindable properties for a status area and an error icon.
 * While IsReadingFromEquipment is false, every RelayModel assignment sets UserUpdate, checks the
 * text for an exact length of four and raises ConfigurationAtomSubItemItemUserUpdated. Setting
 * IsReadingFromEquipment to true lets equipment values load without that check or the event.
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
    /// ViewModel of ConfigurationAtomSubItemRelayModelBusinessF class.
    /// </summary>
    public class ConfigurationAtomSubItemRelayModelBusinessFViewModel : Core.ViewModelBase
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

        public Visibility VisibilityImageStatusRelayModel
        {
            get { return _VisibilityImageStatusRelayModel; }
            set
            {
                _VisibilityImageStatusRelayModel = value;
                RaisePropertyChanged("VisibilityImageStatusRelayModel");
            }
        }

        private bool _IsReadingFromEquipment = true;
        private Visibility _VisibilityStatus = Visibility.Hidden;
        private Visibility _VisibilityImageStatusRelayModel = Visibility.Hidden;
        #region Constructor
        /// <summary>
        /// Instantiates a new instance of <see cref="ConfigurationAtomSubItemRelayModelBusinessFViewModel"/> class with prefilled properties. 
        /// </summary>
        /// <param name="selectedConfigurationAtomItem"></param>
        /// <param name="equipmentData"></param>
        /// <param name="offline"></param>
        /// <returns>a new instance of <see cref="ConfigurationAtomSubItemRelayModelBusinessFViewModel"/> class</returns>
        public ConfigurationAtomSubItemRelayModelBusinessFViewModel(ConfigurationAtomItem selectedConfigurationAtomItem, EquipmentData equipmentData, bool offline)
        {
            _Offline = offline;
            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
            _EquipmentData = equipmentData;

            // Replaces the field's initial true, so RelayModel assignments count as user edits
            // from construction onward, including the one LoadDefault makes, until
            // IsReadingFromEquipment is set to true.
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
        /// Only ever set to true, and only by the RelayModel setter.
        /// </summary>
        public bool UserUpdate { get; private set; }
        private string _RelayModel;
        private string _ImageStatusRelayModel;
        private string _ImageToolTip;
        public string ImageStatusRelayModel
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
        public string RelayModel
        {
            get { return _RelayModel; }
            set
            {
                // The event fires from ChangeStatus before _RelayModel is assigned, so handlers
                // that read RelayModel during the event get the old text.
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus(value);
                }
                _RelayModel = value;
                RaisePropertyChanged("RelayModel");
            }
        }
        #endregion

        #region Validate

        /// <summary>
        /// Passes text of exactly four characters, whatever they are: "AB12" passes, while "ABC"
        /// and "ABCDE" fail. The sub-item's Length is not consulted here.
        /// </summary>
        public bool ValidateData(string RelayModel)
        {
            if (RelayModel.ToString().Length == 4 )
            {
                return true;
            }
            return false;
        }

        #endregion
        
        #region Load Default

        public void LoadDefault()
        {
            // A null DefaultText is turned into an empty string, which then fails the
            // four-character check when user edits are active.
            RelayModel = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Name == General.IdentifierRelayModel).FirstOrDefault().DefaultText ?? "";
        }
        #endregion

        private void ChangeStatus(string RelayModel)
        {
            // Shows the status area on every user edit; a valid value hides only the error icon,
            // while the tooltip and image path from the last failure remain.
            VisibilityStatus = Visibility.Visible;
            if (ValidateData(RelayModel))
            {
                VisibilityImageStatusRelayModel = Visibility.Hidden;
            }
            else
            {
                ToolTipImageStatus = Presentation.Properties.Resources.MessageErrorInvalidLenght4char;
                VisibilityImageStatusRelayModel = Visibility.Visible;
                ImageStatusRelayModel = "/SICom;component/Images/16x16/Error.png";
            }

            // Copying the delegate to a local before the null check keeps the check and the call
            // on the same delegate instance, even if a handler is removed in between.
            EventHandler handler = ConfigurationAtomSubItemItemUserUpdated;
            if (handler != null) handler(this, new EventArgs());
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// Returns null for any column name, so this indexer reports no per-property error.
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
