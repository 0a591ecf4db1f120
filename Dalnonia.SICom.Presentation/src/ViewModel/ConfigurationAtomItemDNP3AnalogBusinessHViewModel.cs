/*
 * Holds the state for one DNP3 analog configuration atom item: a list of sub-item view models, a
 * busy spinner, and the visibility of the content and error panels. The list is filled either from
 * a saved file model or from an equipment read response. Each sub-item's user-update,
 * drop-down-open and drop-down-close events are caught here, update local state and are raised
 * again as this item's own events. LoadProgress shows the spinner and hides both panels, and the
 * load and write methods later hide the spinner and show the content or the error. The close
 * command raises a close event that carries the item's Id.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.File;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationAtomItemDNP3AnalogBusinessHViewModel : ViewModelBase
    {

        #region Private variables

        /// <summary>
        /// Passed unchanged to every sub-item view model this class creates.
        /// </summary>
        private EquipmentData _EquipmentData;        
        /// <summary>
        /// Null until the first load, where either load method creates it; both methods append to
        /// it, so loading twice keeps the earlier entries. The list property setter replaces it
        /// outright.
        /// </summary>
        private ObservableCollection<ConfigurationAtomSubItemDNP3AnalogBusinessHViewModel> _ConfigurationAtomSubItemDNP3AnalogExtend;
        private string _MessageProgress;
        /// <summary>
        /// Backs MessageError; only the property setter raises PropertyChanged, and assigning this
        /// field directly does not.
        /// </summary>
        public string _MessageError;
        private int _AmountErrors;
        /// <summary>
        /// Count of sub-items whose UserUpdate flag is set; it is recomputed only in
        /// ConfigurationSubItemList_UserUpdated.
        /// </summary>
        private int _AmountUserUpdates;        
        /// <summary>
        /// Forwarded to each sub-item view model at creation.
        /// </summary>
        private bool _Offline;
        /// <summary>
        /// Stays hidden until ChangeStatus shows the warning icon; nothing in this class hides it
        /// again.
        /// </summary>
        private Visibility _VisibilityStatus = Visibility.Hidden;
        private string _ImageStatus;
        private string _ImageToolTip;

        #endregion

        #region Constructor

        /// <summary>
        /// Copies Position and keeps the item, and starts with the first progress message. The
        /// sub-item list stays null until a load method runs.
        /// </summary>
        public ConfigurationAtomItemDNP3AnalogBusinessHViewModel(EquipmentData equpimentData, ConfigurationAtomItem configurationAtomItem, bool offline)
        {
            _Offline = offline;
            _EquipmentData = equpimentData;
            Position = configurationAtomItem.Position;
            MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            SelectedConfigurationAtomItem = configurationAtomItem;
        }

        #endregion

        #region Properties to View

        /// <summary>
        /// Starts true, so the spinner shows from construction until a load, write, default or
        /// error method clears it.
        /// </summary>
        private bool _IsSpin = true;
        public bool IsSpin
        {
            get
            {
                return _IsSpin;
            }
            set
            {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Collapsed until a successful read, a write for the matching type, or
        /// NotLoadDefaultConfiguration makes it visible.
        /// </summary>
        private Visibility _VisibilityConfigurationItem = Visibility.Collapsed;
        public Visibility VisibilityConfigurationItem
        {
            get
            {
                return _VisibilityConfigurationItem;
            }
            set
            {
                _VisibilityConfigurationItem = value;
                RaisePropertyChanged("VisibilityConfigurationItem");
            }
        }

        /// <summary>
        /// Set visible only by a failed read in LoadRead, and collapsed again by LoadWrite,
        /// NotLoadDefaultConfiguration and LoadProgress.
        /// </summary>
        private Visibility _VisibilityConfigurationItemError = Visibility.Collapsed;
        public Visibility VisibilityConfigurationItemError
        {
            get
            {
                return _VisibilityConfigurationItemError;
            }
            set
            {
                _VisibilityConfigurationItemError = value;
                RaisePropertyChanged("VisibilityConfigurationItemError");
            }          
        }

        public Visibility VisibilityStatus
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

        private bool _IsExpanded = true;
        public bool IsExpanded
        {
            get
            {
                return _IsExpanded;
            }
            set
            {
                _IsExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }
        
        /// <summary>
        /// True except while a sub-item drop-down is open; the two drop-down handlers toggle it.
        /// </summary>
        private bool _Fix = true;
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

        /// <summary>
        /// Assigned only in the constructor; its Id and Type drive the close event and the type
        /// checks.
        /// </summary>
        public ConfigurationAtomItem SelectedConfigurationAtomItem { get; private set; }                

        public bool IsLoaded { get; set; }

        /// <summary>
        /// Set true by any sub-item user update and never reset in this class.
        /// </summary>
        public bool UserUpdated { get; set; }
        
        public ObservableCollection<ConfigurationAtomSubItemDNP3AnalogBusinessHViewModel> ConfigurationAtomSubItemListDNP3AnalogBusinessH
        {
            get
            {                
                return _ConfigurationAtomSubItemDNP3AnalogExtend;
            }
            set
            {
                _ConfigurationAtomSubItemDNP3AnalogExtend = value;
                RaisePropertyChanged("ConfigurationAtomSubItemListDNP3AnalogBusinessH");
            }
        }

        public event EventHandler ConfigurationAtomItemListUserUpdated;

        public event EventHandler ConfigurationAtomItemListDropDownOpen;
        
        public event EventHandler ConfigurationAtomItemListDropDownClose;

        public event EventHandler<ConfigurationAtomItemEventArgs> ConfigurationAtomItemListClose;

        public string MessageProgress
        {
            get
            {
                return _MessageProgress;
            }
            set
            {
                _MessageProgress = value;
                RaisePropertyChanged("MessageProgress");
            }
        }

        public string MessageError
        {
            get
            {
                return _MessageError;
            }
            set
            {
                _MessageError = value;
                RaisePropertyChanged("MessageError");
            }
        }

        public int Position { get; private set; }
        
        public int AmountErrors
        {
            get
            {
                return _AmountErrors;
            }
        }       
        
        /// <summary>
        /// Not refreshed after a load, only when a sub-item reports a user update.
        /// </summary>
        public int AmountUserUpdates
        {
            get
            {
                return _AmountUserUpdates;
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

        #endregion

        #region Commands
          
        private RelayCommand _CloseConfigurationCommand;
        /// <summary>
        /// Created lazily on first access and then reused; the command parameter is ignored.
        /// </summary>
        public RelayCommand CloseConfigurationCommand
        {
            get
            {
                if (_CloseConfigurationCommand == null)
                {
                    _CloseConfigurationCommand = new RelayCommand(
                        x =>
                        {
                            CloseConfiguration();
                        });
                }

                return _CloseConfigurationCommand;
            }
        }               
        
        #endregion

        #region Methods to View/Disk
        
        /// <summary>
        /// Builds one sub-item per entry of the file model, in order, taking position, dead band,
        /// multiplier and measure index straight from the saved values. Handlers are attached
        /// before those values are assigned, the reverse of LoadRead. A list created here goes into
        /// the field, so no PropertyChanged for the list property is raised.
        /// </summary>
        public void LoadConfigurationSubItemDNP3AnalogViewModels(ConfigurationAtomItemFileModel configurationAtomItemFileModel)
        {
            if (_ConfigurationAtomSubItemDNP3AnalogExtend == null)
            {
                _ConfigurationAtomSubItemDNP3AnalogExtend = new ObservableCollection<ConfigurationAtomSubItemDNP3AnalogBusinessHViewModel>();
            }

            // Count() is evaluated again on each pass; an empty sequence adds nothing but still
            // leaves an empty list in place.
            for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3AnalogExtend.Count(); i++)
            {
                ConfigurationAtomSubItemDNP3AnalogBusinessHViewModel configurationAtomSubItemViewModel;
                configurationAtomSubItemViewModel = new ConfigurationAtomSubItemDNP3AnalogBusinessHViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                configurationAtomSubItemViewModel.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                configurationAtomSubItemViewModel.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                configurationAtomSubItemViewModel.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;
                configurationAtomSubItemViewModel.PositionDNP3Analog = configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3AnalogExtend[i].PositionDNP3Analog;
                configurationAtomSubItemViewModel.DeadBand = configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3AnalogExtend[i].DeadBand;
                configurationAtomSubItemViewModel.MultiPlayer = configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3AnalogExtend[i].MultiPlayer;
                configurationAtomSubItemViewModel.LoadMeasureDNP3Analog(configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3AnalogExtend[i].Index);
                _ConfigurationAtomSubItemDNP3AnalogExtend.Add(configurationAtomSubItemViewModel);
            }
        }

        /// <summary>
        /// On error, shows the error panel with the response's description and builds nothing. On
        /// success, appends one sub-item per analog entry and shows the content. The spinner is
        /// cleared in both branches. The elements argument offsets the positions given to the new
        /// entries.
        /// </summary>
        public void LoadRead(CommandResponse response, ushort elements)
        {
            if (response.Error)
            {
                VisibilityConfigurationItemError = Visibility.Visible;
                VisibilityConfigurationItem = Visibility.Collapsed;
                // LoadConfigurationItemError sets the same text again and clears the spinner, so
                // the error branch needs no more than this.
                MessageError = response.DataConfigurationItem.ErrorDescription;
                LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
            }
            else
            {
                if (_ConfigurationAtomSubItemDNP3AnalogExtend == null)
                {
                    _ConfigurationAtomSubItemDNP3AnalogExtend = new ObservableCollection<ConfigurationAtomSubItemDNP3AnalogBusinessHViewModel>();
                }

                for (int i = 0; i < response.DataConfigurationItem._DataDNP3AnalogExtend.Count(); i++)
                {
                    ConfigurationAtomSubItemDNP3AnalogBusinessHViewModel configurationAtomSubItemViewModel;
                    configurationAtomSubItemViewModel = new ConfigurationAtomSubItemDNP3AnalogBusinessHViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                    // The flag is on only while the response values are set and validated, and it
                    // is cleared after the item is added to the list.
                    configurationAtomSubItemViewModel.IsReadingFromEquipment = true;
                    configurationAtomSubItemViewModel.LoadMeasureDNP3Analog(response.DataConfigurationItem._DataDNP3AnalogExtend[i].Index);
                    // Positions are 1-based and continue after elements; for example, with
                    // elements = 10, entries 0, 1 and 2 get 11, 12 and 13. The ushort cast wraps
                    // if the sum passes 65535.
                    configurationAtomSubItemViewModel.PositionDNP3Analog = (ushort)((i + 1) + elements);
                    configurationAtomSubItemViewModel.DeadBand = response.DataConfigurationItem._DataDNP3AnalogExtend[i].DeadBand;
                    configurationAtomSubItemViewModel.MultiPlayer = response.DataConfigurationItem._DataDNP3AnalogExtend[i].MultiPlayer;
                    configurationAtomSubItemViewModel.ValidateMeasure();
                    // Handlers are attached only after the values are assigned and validated, so
                    // that setup does not reach this class through these subscriptions.
                    configurationAtomSubItemViewModel.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                    configurationAtomSubItemViewModel.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                    configurationAtomSubItemViewModel.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;
                    _ConfigurationAtomSubItemDNP3AnalogExtend.Add(configurationAtomSubItemViewModel);
                    configurationAtomSubItemViewModel.IsReadingFromEquipment = false;
                }
                VisibilityConfigurationItem = Visibility.Visible;
                // Raised explicitly because the field may have been assigned without going through
                // the property setter.
                RaisePropertyChanged("ConfigurationAtomSubItemListDNP3AnalogBusinessH");
            }
            IsSpin = false;
        }

        /// <summary>
        /// Acts only when the item's type string equals the DNP3 analog extend identifier; for any
        /// other type nothing changes and the spinner keeps running.
        /// </summary>
        public void LoadWrite(CommandResponse response)
        {
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3AnalogExtend)
            {
                IsSpin = false;                
                VisibilityConfigurationItem = Visibility.Visible;
                VisibilityConfigurationItemError = Visibility.Collapsed;
                MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            }
            
        }

        /// <summary>
        /// Performs the same UI reset as LoadWrite, without the type check.
        /// </summary>
        public void NotLoadDefaultConfiguration()
        {
            IsSpin = false;
            VisibilityConfigurationItem = Visibility.Visible;
            VisibilityConfigurationItemError = Visibility.Collapsed;
            MessageProgress = Resources.XamlWindowConfigurationsProgress1;
        }

        /// <summary>
        /// Clears the spinner and sets the message only; panel visibility is left to the caller, as
        /// LoadRead shows.
        /// </summary>
        public void LoadConfigurationItemError(string error)
        {
            IsSpin = false;
            MessageError = error;
        }

        /// <summary>
        /// Shows the spinner with the second progress message and hides both the content and the
        /// error panel.
        /// </summary>
        public void LoadProgress()
        {
            IsSpin = true;
            MessageProgress = Resources.XamlWindowConfigurationsProgress2;
            VisibilityConfigurationItem = Visibility.Collapsed;
            VisibilityConfigurationItemError = Visibility.Collapsed;
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// Sends the item Id with false; with no subscribers nothing happens.
        /// </summary>
        private void CloseConfiguration()
        {
            if(ConfigurationAtomItemListClose != null)
            {
                ConfigurationAtomItemListClose(this, new ConfigurationAtomItemEventArgs(SelectedConfigurationAtomItem.Id, false));
            }
        }

        /// <summary>
        /// Turns on the warning icon and its tooltip to mark the item as changed.
        /// </summary>
        private void ChangeStatus()
        {
            VisibilityStatus = Visibility.Visible;
            ToolTipImageStatus = Resources.XamlWindowConfigurationsInfo8;
            ImageStatus = "/SICom;component/Images/16x16/Warning.png";
        }

        #endregion

        #region Events

        /// <summary>
        /// Marks the item as updated. For the DNP3 analog extend type it also recounts the updated
        /// sub-items and shows the warning status. It then passes the same EventArgs upward, with
        /// this view model as the sender instead of the sub-item.
        /// </summary>
        void ConfigurationSubItemList_UserUpdated(object sender, EventArgs e)
        {
            UserUpdated = true;
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3AnalogExtend)
            {
                // For example, with five sub-items of which two have UserUpdate set, the count
                // becomes 2.
                _AmountUserUpdates = _ConfigurationAtomSubItemDNP3AnalogExtend.Where(x => x.UserUpdate).Count();
                ChangeStatus();
            }
            if (ConfigurationAtomItemListUserUpdated != null)
            {
                ConfigurationAtomItemListUserUpdated(this, e);
            }            
        }

        /// <summary>
        /// Clears Fix while a sub-item drop-down is open, then notifies listeners.
        /// </summary>
        private void ConfigurationSubItemList_DropDownOpen(object sender, EventArgs e)
        {
            Fix = false;
            if (ConfigurationAtomItemListDropDownOpen != null)
            {
                ConfigurationAtomItemListDropDownOpen(this, e);
            }
        }

        /// <summary>
        /// Restores Fix when the drop-down closes, then notifies listeners.
        /// </summary>
        private void ConfigurationSubItemList_DropDownClose(object sender, EventArgs e)
        {           
            Fix = true;
            if (ConfigurationAtomItemListDropDownClose != null)
            {
                ConfigurationAtomItemListDropDownClose(this, e);
            }
        }
        #endregion
    }
}
