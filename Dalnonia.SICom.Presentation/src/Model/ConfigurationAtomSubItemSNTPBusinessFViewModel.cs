namespace Dalnonia.SICom.Presentation.Model
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;

    using Dalnonia.SICom.App.Engine.Dto;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Resources;
    using Dalnonia.SICom.Presentation.Core;
    using Dalnonia.SICom.Presentation.Properties;

    /// <summary>
    /// Defines a ConfigurationAtomSubItemSNTPBusinessF view model.
    /// </summary>
    public class ConfigurationAtomSubItemSNTPBusinessFViewModel : ViewModelBase
    {
        #region Class members

        /// <summary>
        /// Stores the equipment data
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        /// Stores selected configuration atom item
        /// </summary>
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;

        /// <summary>
        /// Stores the Text for SNTP
        /// </summary>
        private string _SNTP;

        /// <summary>
        /// The flag read information of the equipment
        /// </summary>
        private bool _IsReadingFromEquipment = true;

        /// <summary>
        /// The flag lock controls
        /// </summary>
        private bool _Locked = false;

        /// <summary>
        /// Stores ImageStatusSNTP
        /// </summary>
        private string _ImageStatusSNTP = null;

        /// <summary>
        /// Stores Image ToolTip
        /// </summary>
        private string _ImageToolTip = null;

        /// <summary>
        /// Stores the Visibility of this status image control
        /// </summary>
        private Visibility _VisibilityStatus = Visibility.Hidden;

        /// <summary>
        /// Stores the Visibility of this image status of the control
        /// </summary>
        private Visibility _VisibilityImageStatusSNTP = Visibility.Hidden;

        /// <summary>
        /// Stores the Equipment operation mode.
        /// True, Offline
        /// False, Online
        /// </summary>
        private bool _Offline = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationAtomSubItemSNTPBusinessFViewModel" /> class.
        /// </summary>
        public ConfigurationAtomSubItemSNTPBusinessFViewModel(ConfigurationAtomItem selectedConfigurationAtomItem, EquipmentData equipmentData, bool offline)
        {
            // Stores the equipment operation mode
            this._Offline = offline;

            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;

            if (this._Offline)
            {
                this._Locked = false;
            }

            _EquipmentData = equipmentData;

            // From here on, any assignment to SNTP counts as a user change, including the one made
            // by LoadDefault. Set IsReadingFromEquipment to true before loading equipment values
            // so that they do not raise the user-updated event.
            _IsReadingFromEquipment = false;
        }

        #endregion

        #region Class events

        /// <summary>
        /// Declares the user updated event.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;

        #endregion

        #region Properties

        public bool IsLoaded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the value is being read from the equipment.
        /// </summary>
        public bool IsReadingFromEquipment
        {
            get
            {
                return _IsReadingFromEquipment;
            }


            // While this is true, the SNTP setter stores the value without validating it, marking
            // UserUpdate or raising the user-updated event.
            set
            {
                _IsReadingFromEquipment = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether user has changed the control.
        /// </summary>
        public bool UserUpdate { get; private set; }


        /// <summary>
        /// Gets or sets ImageStatusSNTP
        /// Actual ImageStatus
        /// </summary>
        public string ImageStatusSNTP
        {
            get
            {
                return _ImageStatusSNTP;
            }

            set
            {
                _ImageStatusSNTP = value;
                this.RaisePropertyChanged("ImageStatusSNTP");
            }
        }

        /// <summary>
        /// Gets or sets ToolTip of the status image
        /// </summary>
        public string ToolTipImageStatus
        {
            get
            {
                return _ImageToolTip;
            }

            set
            {
                _ImageToolTip = value;
                this.RaisePropertyChanged("ToolTipImageStatus");
            }
        }

        /// <summary>
        /// Gets or sets the SNTP text
        /// </summary>
        public string SNTP
        {
            get
            {
                return _SNTP;
            }

            // Validation runs on the incoming value before the field is stored. Listeners of the
            // user-updated event therefore still see the previous value through the getter.
            set
            {
                // Validate data of SNTP text
                if (!_IsReadingFromEquipment)
                {
                    // Schedules user change
                    this.UserUpdate = true;
                    // This shows or hides the error marker and always raises
                    // ConfigurationAtomSubItemItemUserUpdated, whether the value is valid or not.
                    this.ChangeStatus(value);
                }

                // The value is stored even when it fails validation. Invalid text is kept and only
                // flagged.
                _SNTP = value;
                // Notifies property changed
                this.RaisePropertyChanged("SNTP");
            }
        }
       
      
        #endregion

        #region Class operations
        /// <summary>
        /// Validates the data.
        /// </summary>
        /// <returns>bool value valid or not</returns>
        public bool ValidateData(string SNTP)
        {
            bool valid = false;
            // The only rule is at least one character. For example, a single space is accepted,
            // while an empty string is rejected.
            if (SNTP.ToString().Length >= 1)
            {
                    return true;
            }
                return valid;
           
        }

        /// <summary>
        /// Gets Default Values to be used in ConfigurationAtomSubItem
        /// </summary>
        public void LoadDefault()
        {
            // Assigning through the property rather than the field means the default goes through
            // validation and raises the user-updated event unless IsReadingFromEquipment is true.
            // When the default text is null, an empty string is assigned, which shows the error
            // marker.
            this.SNTP = this._SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Name == General.IdentifierSNTP).FirstOrDefault().DefaultText ?? string.Empty;
        }

        /// <summary>
        /// Dynamically change StatusImage of this control
        /// </summary>
        /// <param name="SNTP">Text of this control</param>
        private void ChangeStatus(string SNTP)
        {
            // Once the user has edited the value, the status area stays visible, and only the
            // image inside it is toggled.
            this.VisibilityStatus = Visibility.Visible;

            // if validate is true --> set image status empty
            if (this.ValidateData(SNTP))
            {                
                    // Only the visibility is reset here. The last error tooltip and image path are
                    // left in place but are no longer shown.
                    this.VisibilityImageStatusSNTP = Visibility.Hidden;
            }

            else
            {
                // error in range SNTP
                this.ToolTipImageStatus = Resources.MessageErrorSettingOutRange;
                this.VisibilityImageStatusSNTP = Visibility.Visible;
                // This is a pack-style resource path into the application's own assembly.
                this.ImageStatusSNTP = "/SICom;component/Images/16x16/Error.png";
            }

            // Raise event notifying user updated
            EventHandler eventHandler = ConfigurationAtomSubItemItemUserUpdated;
            // The handler is copied to a local first, so a listener unsubscribing between the null
            // check and the call cannot cause a null invoke.
            if (eventHandler != null)
            {
                eventHandler(this, new EventArgs());
            }
        }

        #endregion

        #region Class proxy properties

        /// <summary>
        /// Gets or sets Visibility Status of this control to set it to empty or myImageStatus
        /// </summary>
        public Visibility VisibilityStatus
        {
            get
            {
                return _VisibilityStatus;
            }

            set
            {
                _VisibilityStatus = value;
                this.RaisePropertyChanged("VisibilityStatus");
            }
        }

        /// <summary>
        /// Gets or sets Visibility Image Status SNTP of this control
        /// </summary>
        public Visibility VisibilityImageStatusSNTP
        {
            get
            {
                return _VisibilityImageStatusSNTP;
            }

            set
            {
                _VisibilityImageStatusSNTP = value;
                this.RaisePropertyChanged("VisibilityImageStatusSNTP");
            }
        }

        #endregion

        #region IDataErrorInfo

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        /// <param name="columnName">The name of the column to validate.</param>
        /// <returns>The error message.</returns>
        public string this[string columnName]
        {
            get
            {
                // Returning null reports no error for any property. The error marker above is the
                // only validation feedback.
                return null;
            }
        }
        #endregion
    }
}
