/*
 * Holds the view state for one DNP3 analog configuration item and the list of sub-item view models
 * beneath it. The list is filled either from a saved file model
 * (LoadConfigurationSubItemDNP3AnalogViewModels) or from a device read response (LoadRead). Each
 * sub-item's user-update and drop-down events are wired to handlers here, which recount user
 * edits, show a warning status icon, toggle Fix and re-raise the event to the hosting control.
 * LoadProgress, LoadRead, LoadWrite and NotLoadDefaultConfiguration switch between spinner,
 * content and error views through IsSpin and the visibility properties. CloseConfigurationCommand
 * asks the parent to close the item by raising ConfigurationAtomItemListClose with the item's Id.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.File;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationAtomItemDNP3AnalogBusinessFViewModel : ViewModelBase
    {
        #region Attribute

        private EquipmentData _EquipmentData;

        private ObservableCollection<ConfigurationAtomSubItemDNP3AnalogBusinessFViewModel> _ConfigurationAtomSubItemDNP3Analog;

        private string _MessageProgress;

        public string _MessageError;

        private int _AmountErrors;

        /// <summary>
        /// Recomputed in ConfigurationSubItemList_UserUpdated as the number of sub-items whose
        /// UserUpdate is set. It is exposed only through the read-only AmountUserUpdates, which
        /// raises no change notification.
        /// </summary>
        private int _AmountUserUpdates;

        /// <summary>
        /// Passed unchanged to every sub-item view model this class creates.
        /// </summary>
        private bool _Offline;

        private string _ImageStatus;
        private string _ImageToolTip;

        private RelayCommand _CloseConfigurationCommand;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds no sub-items; one of the load methods must run afterwards to fill the list.
        /// Position is copied once from the item here and is not refreshed later.
        /// </summary>
        public ConfigurationAtomItemDNP3AnalogBusinessFViewModel(EquipmentData equpimentData, ConfigurationAtomItem configurationAtomItem, bool offline)
        {
            _Offline = offline;

            _EquipmentData = equpimentData;                       

            Position = configurationAtomItem.Position;

            MessageProgress = Resources.XamlWindowConfigurationsProgress1;

            SelectedConfigurationAtomItem = configurationAtomItem;

        }
        #endregion


        #region Properties

        /// <summary>
        /// Starts true, so the spinner shows from construction until LoadRead, LoadWrite,
        /// NotLoadDefaultConfiguration or LoadConfigurationItemError clears it.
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
        /// Starts collapsed; only a successful LoadRead, a matching LoadWrite or
        /// NotLoadDefaultConfiguration reveals the content.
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

        /// <summary>
        /// Hidden rather than Collapsed, so the status image keeps its layout space until
        /// ChangeStatus makes it visible.
        /// </summary>
        private Visibility _VisibilityStatus = Visibility.Hidden;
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
        /// Starts true; set false while any sub-item drop-down is open and back to true when one
        /// closes.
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
        /// Assigned only by the constructor. Its Id is sent on close, and its Type gates LoadWrite
        /// and the user-update count.
        /// </summary>
        public ConfigurationAtomItem SelectedConfigurationAtomItem { get; private set; }

        public bool IsLoaded { get; set; }

        /// <summary>
        /// Set true by the first sub-item user update; nothing in this class resets it.
        /// </summary>
        public bool UserUpdated { get; set; }

        /// <summary>
        /// The setter replaces the whole collection and notifies. The load methods instead write to
        /// the backing field and append to any existing collection, so calling a loader twice
        /// doubles the entries.
        /// </summary>
        public ObservableCollection<ConfigurationAtomSubItemDNP3AnalogBusinessFViewModel> ConfigurationAtomSubItemListDNP3AnalogBusinessF
        {
            get
            {
                return _ConfigurationAtomSubItemDNP3Analog;
            }
            set
            {
                _ConfigurationAtomSubItemDNP3Analog = value;

                RaisePropertyChanged("ConfigurationAtomSubItemListDNP3AnalogBusinessF");
            }
        }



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

        /// <summary>
        /// Created lazily on first access and reused afterwards; the command parameter is ignored.
        /// </summary>
        public RelayCommand CloseConfigurationCommand
        {
            get
            {
                if (_CloseConfigurationCommand == null)
                {
                    _CloseConfigurationCommand = new RelayCommand(x =>
                    CloseConfiguration());
                }

                return _CloseConfigurationCommand;
            }
        }

        #endregion

        #region Load Data

        /// <summary>
        /// For each entry in the file model, creates a sub-item view model, subscribes the three
        /// handlers, copies the stored position and loads the measure by the entry's Index. Unlike
        /// LoadRead, the handlers are attached before LoadMeasureDNP3Analog runs and
        /// IsReadingFromEquipment is not set.
        /// </summary>
        public void LoadConfigurationSubItemDNP3AnalogViewModels(ConfigurationAtomItemFileModel configurationAtomItemFileModel)
        {
            if (_ConfigurationAtomSubItemDNP3Analog == null)
            {
                _ConfigurationAtomSubItemDNP3Analog = new ObservableCollection<ConfigurationAtomSubItemDNP3AnalogBusinessFViewModel>();
            }

            ConfigurationAtomSubItemDNP3AnalogBusinessFViewModel model;

            for (int j = 0; j < configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3Analog.Count(); j++)
            {
                model = new ConfigurationAtomSubItemDNP3AnalogBusinessFViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);

                model.ConfigurationAtomSubItemItemUserUpdated += new EventHandler(ConfigurationSubItemList_UserUpdated);

                model.ConfigurationAtomSubItemDropDownClose += new EventHandler(ConfigurationSubItemList_DropDownClose);

                model.ConfigurationAtomSubItemDropDownOpen += new EventHandler(ConfigurationSubItemList_DropDownOpen);

                model.PositionDNP3Analog = configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3Analog[j].PositionDNP3Analog;

                model.LoadMeasureDNP3Analog(configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3Analog[j].Index);

                _ConfigurationAtomSubItemDNP3Analog.Add(model);

            }

        }


        #endregion

        #region Load Response

        /// <summary>
        /// Both branches stop the spinner. On error the error panel replaces the content and the
        /// description is set twice, once directly and once through LoadConfigurationItemError. On
        /// success one sub-item is built per analog entry in the response.
        /// </summary>
        public void LoadRead(CommandResponse response)
        {
            if (response.Error)
            {
                VisibilityConfigurationItemError = Visibility.Visible;

                VisibilityConfigurationItem = Visibility.Collapsed;

                MessageError = response.DataConfigurationItem.ErrorDescription;

                LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
            }
            else
            {
                if (_ConfigurationAtomSubItemDNP3Analog == null)
                {
                    _ConfigurationAtomSubItemDNP3Analog = new ObservableCollection<ConfigurationAtomSubItemDNP3AnalogBusinessFViewModel>();
                }

                ConfigurationAtomSubItemDNP3AnalogBusinessFViewModel model;

                for (int j = 0; j < response.DataConfigurationItem._DataDNP3Analog.Count(); j++)
                {
                    model = new ConfigurationAtomSubItemDNP3AnalogBusinessFViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);

                    // The flag stays true across LoadMeasureDNP3Analog and the Add, and is only
                    // cleared once the sub-item is already in the collection.
                    model.IsReadingFromEquipment = true;

                    model.LoadMeasureDNP3Analog(response.DataConfigurationItem._DataDNP3Analog[j].Index);
                    // The position is 1-based and follows the order of the response, not the
                    // device Index. For example, the third entry (j = 2) gets position 3. The
                    // ushort cast wraps past 65535.
                    model.PositionDNP3Analog = (ushort)(j + 1);

                    // Handlers are attached only after the measure has loaded, so any event the
                    // sub-item raises during LoadMeasureDNP3Analog does not reach this view model.
                    model.ConfigurationAtomSubItemItemUserUpdated += new EventHandler(ConfigurationSubItemList_UserUpdated);

                    model.ConfigurationAtomSubItemDropDownClose += new EventHandler(ConfigurationSubItemList_DropDownClose);

                    model.ConfigurationAtomSubItemDropDownOpen += new EventHandler(ConfigurationSubItemList_DropDownOpen);

                    _ConfigurationAtomSubItemDNP3Analog.Add(model);


                    model.IsReadingFromEquipment = false;
                }

                VisibilityConfigurationItem = Visibility.Visible;

                // Raised for the whole list because the backing field may have just been created
                // without going through the setter.
                RaisePropertyChanged("ConfigurationAtomSubItemListDNP3AnalogBusinessF");
            }

            IsSpin = false;
        }

        /// <summary>
        /// The response is not inspected. The view is reset only when the item's Type string
        /// matches the DNP3 analog identifier; otherwise the spinner and the panels stay as
        /// LoadProgress left them.
        /// </summary>
        public void LoadWrite(CommandResponse response)
        {
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3Analog)
            {
                IsSpin = false;
                VisibilityConfigurationItem = Visibility.Visible;
                VisibilityConfigurationItemError = Visibility.Collapsed;
                MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            }
        }

        /// <summary>
        /// Same reset as LoadWrite, but with no type check.
        /// </summary>
        public void NotLoadDefaultConfiguration()
        {
            IsSpin = false;
            VisibilityConfigurationItem = Visibility.Visible;
            VisibilityConfigurationItemError = Visibility.Collapsed;
            MessageProgress = Resources.XamlWindowConfigurationsProgress1;
        }

        /// <summary>
        /// Leaves the visibilities untouched; LoadRead sets them before calling this.
        /// </summary>
        public void LoadConfigurationItemError(string error)
        {
            IsSpin = false;
            MessageError = error;
        }

        /// <summary>
        /// Shows the spinner with the second progress text and hides both panels. LoadRead,
        /// LoadWrite or NotLoadDefaultConfiguration reverse this.
        /// </summary>
        public void LoadProgress()
        {
            IsSpin = true;
            MessageProgress = Resources.XamlWindowConfigurationsProgress2;
            VisibilityConfigurationItem = Visibility.Collapsed;
            VisibilityConfigurationItemError = Visibility.Collapsed;

        }
        #endregion

        #region Events

        #region Events Raise to user control (optional)

         /// <summary>
         /// These three events re-raise sub-item events with this view model as the sender and the
         /// original EventArgs.
         /// </summary>
         public event EventHandler ConfigurationAtomItemListUserUpdated;

         public event EventHandler ConfigurationAtomItemListDropDownOpen;

         public event EventHandler ConfigurationAtomItemListDropDownClose;

        #endregion

        #region Events to Parent User Control (essential)

         public event EventHandler<ConfigurationAtomItemEventArgs> ConfigurationAtomItemListClose;

        #endregion

        #region Events in constructor ConfigurationAtomSubItemModelView

        /// <summary>
        /// The handler is copied to a local so it cannot become null between the check and the
        /// call. The args carry the item Id and false.
        /// </summary>
        private void CloseConfiguration()
        {
            EventHandler<ConfigurationAtomItemEventArgs> handler = ConfigurationAtomItemListClose;
            if (handler != null) handler(this, new ConfigurationAtomItemEventArgs(SelectedConfigurationAtomItem.Id,false));
        }

        /// <summary>
        /// Shows the warning icon and tooltip; no method here hides it again.
        /// </summary>
        private void ChangeStatus()
        {
            VisibilityStatus = Visibility.Visible;

            ToolTipImageStatus = Resources.XamlWindowConfigurationsInfo8;

            ImageStatus = "/SICom;component/Images/16x16/Warning.png";

        }

        /// <summary>
        /// Marks the item as edited and forwards the event in every case. The count and the icon
        /// change only for the DNP3 analog type. For example, with 5 sub-items of which 2 have
        /// UserUpdate set, _AmountUserUpdates becomes 2.
        /// </summary>
        private void ConfigurationSubItemList_UserUpdated(object sender, EventArgs e)
        {
            UserUpdated = true;

            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3Analog)
            {
                _AmountUserUpdates = _ConfigurationAtomSubItemDNP3Analog.Where(x => x.UserUpdate).Count();

                ChangeStatus();
            }

            EventHandler handler = ConfigurationAtomItemListUserUpdated;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Pairs with ConfigurationSubItemList_DropDownClose. Fix is a single flag, not a count, so
        /// one close after two opens sets it true again.
        /// </summary>
        private void ConfigurationSubItemList_DropDownOpen(object sender, EventArgs e)
        {
            Fix = false;

            EventHandler handler = ConfigurationAtomItemListDropDownOpen;
            if (handler != null) handler(this, e);
        }

        private void ConfigurationSubItemList_DropDownClose(object sender, EventArgs e)
        {
            Fix = true;

            EventHandler handler = ConfigurationAtomItemListDropDownClose;
            if (handler != null) handler(this, e);
        }
        #endregion

        #endregion

    }
}
