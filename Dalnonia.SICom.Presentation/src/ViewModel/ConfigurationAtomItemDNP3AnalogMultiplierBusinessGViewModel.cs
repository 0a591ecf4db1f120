/*
 * Drives one collapsible configuration panel whose rows are DNP3 analog multiplier sub-item view
 * models. Rows come either from a saved file model through
 * LoadConfigurationSubItemDNP3AnalogMultiplierViewModels or from an equipment read response
 * through LoadRead. Both build a measure choice list (an N/A entry, then every equipment measure),
 * create one row per entry, hook the row's edit and drop-down events and append it. LoadProgress
 * turns the spinner on and hides the panel; LoadRead, LoadWrite or NotLoadDefaultConfiguration end
 * that state by showing content or the error. Row events are counted and re-raised through this
 * object's own events, and the close command raises ConfigurationAtomItemListClose.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.File;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationAtomItemDNP3AnalogMultiplierBusinessGViewModel : ViewModelBase
    {
        #region Attributes

        /// <summary>
        /// Equipment whose Measures fill the choice list; passed unchanged to every row and measure
        /// view model.
        /// </summary>
        private EquipmentData _EquipmentData;
        private ObservableCollection<ConfigurationAtomSubItemDNP3AnalogMultiplierBusinessGViewModel> _ConfigurationAtomSubItemDNP3AnalogMultiplier;
        /// <summary>
        /// Starts Hidden; ChangeStatus makes it Visible after a counted row edit, and nothing in
        /// this class hides it again.
        /// </summary>
        private Visibility _VisibilityStatus = Visibility.Hidden;
        /// <summary>
        /// Starts true so the spinner shows from construction until a load, write or error call
        /// turns it off.
        /// </summary>
        private bool _IsSpin = true;
        /// <summary>
        /// Both panels start collapsed; the load methods decide which one becomes visible.
        /// </summary>
        private Visibility _VisibilityConfigurationItem = Visibility.Collapsed;
        private Visibility _VisibilityConfigurationItemError = Visibility.Collapsed;
        private bool _IsExpanded = true;
        /// <summary>
        /// True while no row drop-down is open: the drop-down open handler clears it and the close
        /// handler sets it back.
        /// </summary>
        private bool _Fix = true;
        private string _MessageProgress;
        public string _MessageError;
        private int _AmountErrors;
        /// <summary>
        /// Recounted from the rows in ConfigurationSubItemList_UserUpdated rather than incremented,
        /// so after each counted edit it equals the number of rows whose UserUpdate is true.
        /// </summary>
        private int _AmountUserUpdates;
        /// <summary>
        /// Offline flag forwarded to each row's constructor.
        /// </summary>
        private bool _Offline;
        private string _ImageStatus;
        private string _ImageToolTip;
        /// <summary>
        /// Created on first access of CloseConfigurationCommand and reused afterwards.
        /// </summary>
        private RelayCommand _CloseConfigurationCommand;

        #endregion

        #region Constructor

        // Constructor
        public ConfigurationAtomItemDNP3AnalogMultiplierBusinessGViewModel(EquipmentData equpimentData, ConfigurationAtomItem configurationAtomItem, bool offline)
        {
            _Offline = offline;

            _EquipmentData = equpimentData;

            // Header
            Position = configurationAtomItem.Position;
            // Progress1 is the idle text; LoadProgress swaps in Progress2 and LoadWrite or
            // NotLoadDefaultConfiguration restore this one.
            MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            SelectedConfigurationAtomItem = configurationAtomItem;
        }

        #endregion

        #region Properties

        // Properties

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
        /// Set only in the constructor; its Type string gates LoadWrite and edit counting, its Id
        /// is sent on close, and it is handed to every row.
        /// </summary>
        public ConfigurationAtomItem SelectedConfigurationAtomItem { private set; get; }

        public bool IsLoaded { get; set; }

        /// <summary>
        /// Set to true by any row edit, whatever the item type, and never cleared in this class.
        /// </summary>
        public bool UserUpdated { get; set; }

        /// <summary>
        /// The setter notifies bindings, but the load methods append to the backing field, so
        /// LoadRead raises the notification itself.
        /// </summary>
        public ObservableCollection<ConfigurationAtomSubItemDNP3AnalogMultiplierBusinessGViewModel> ConfigurationAtomSubItemListDNP3AnalogMultiplierBusinessG
        {
            get
            {
                return _ConfigurationAtomSubItemDNP3AnalogMultiplier;
            }
            set
            {
                _ConfigurationAtomSubItemDNP3AnalogMultiplier = value;
                RaisePropertyChanged("ConfigurationAtomSubItemListDNP3AnalogMultiplierBusinessG");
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

        public int Position { private set; get; }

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

        /// <summary>
        /// The command parameter is ignored; every execution just calls CloseConfiguration.
        /// </summary>
        public RelayCommand CloseConfigurationCommand
        {
            get
            {
                if (_CloseConfigurationCommand == null)
                {
                    _CloseConfigurationCommand = new RelayCommand(x =>
                    {
                        CloseConfiguration();
                    }
                    );
                }
                return _CloseConfigurationCommand;
            }
        }

        #endregion

        #region Event

        // Event

        public event EventHandler ConfigurationAtomItemListUserUpdated;
        /// <summary>
        /// Drop-down events from rows are re-raised with the row's EventArgs but with this view
        /// model as sender.
        /// </summary>
        public event EventHandler ConfigurationAtomItemListDropDownOpen;
        public event EventHandler ConfigurationAtomItemListDropDownClose;
        public event EventHandler<ConfigurationAtomItemEventArgs> ConfigurationAtomItemListClose;

        #endregion

        #region Functions

        // Functions
        public void LoadConfigurationSubItemDNP3AnalogMultiplierViewModels(ConfigurationAtomItemFileModel configurationAtomItemFileModel)
        {
            // Creates the list only when missing; an existing list is appended to, so a second
            // call adds the file's rows again after the first set.
            if (_ConfigurationAtomSubItemDNP3AnalogMultiplier == null)
            {
                _ConfigurationAtomSubItemDNP3AnalogMultiplier = new ObservableCollection<ConfigurationAtomSubItemDNP3AnalogMultiplierBusinessGViewModel>();
            }

            ConfigurationAtomSubItemDNP3AnalogMultiplierBusinessGViewModel nodo;

            // One list shared by every row created in this call; its first entry is N/A with a
            // null Id and index 100, followed by each equipment measure in order.
            var lstMeasures = new ObservableCollection<ConfigurationMeasureBusinessGViewModel>();
            lstMeasures.Add(new ConfigurationMeasureBusinessGViewModel(Resources.IdentifierNA, null, _EquipmentData, 100));
            foreach (Measure measures in _EquipmentData.Measures)
            {
                lstMeasures.Add(new ConfigurationMeasureBusinessGViewModel(measures.NameTranslated, measures.Id, _EquipmentData, (ushort)measures.Index.Value));
            }

            // One row per file entry, keeping the stored position and passing the stored Index,
            // cast to int, to LoadMeasureDNP3AnalogMultiplier.
            for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3AnalogMultiplier.Count(); i++)
            {
                nodo = new ConfigurationAtomSubItemDNP3AnalogMultiplierBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline, lstMeasures);

                // Handlers are attached before position and measure are applied here, whereas
                // LoadRead applies values first and brackets them with IsReadingFromEquipment.
                nodo.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                nodo.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                nodo.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;

                nodo.PositionDNP3AnalogMultiplier = configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3AnalogMultiplier[i].PositionDNP3AnalogMultiplier;
                nodo.LoadMeasureDNP3AnalogMultiplier((int)configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3AnalogMultiplier[i].Index);
                _ConfigurationAtomSubItemDNP3AnalogMultiplier.Add(nodo);
            }
        }

        public void LoadRead(CommandResponse response)
        {
            // Error path: show the error panel with the response's description; the spinner is
            // switched off below for both outcomes.
            if (response.Error)
            {
                this.VisibilityConfigurationItemError = Visibility.Visible;
                this.VisibilityConfigurationItem = Visibility.Collapsed;

                MessageError = response.DataConfigurationItem.ErrorDescription;
                LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
            }
            else
            {
                if (_ConfigurationAtomSubItemDNP3AnalogMultiplier == null)
                {
                    _ConfigurationAtomSubItemDNP3AnalogMultiplier = new ObservableCollection<ConfigurationAtomSubItemDNP3AnalogMultiplierBusinessGViewModel>();
                }

                ConfigurationAtomSubItemDNP3AnalogMultiplierBusinessGViewModel nodo;

                // Same choice list as the file path, rebuilt for this read.
                var lstMeasures = new ObservableCollection<ConfigurationMeasureBusinessGViewModel>();
                lstMeasures.Add(new ConfigurationMeasureBusinessGViewModel(Resources.IdentifierNA, null, _EquipmentData, 100));
                foreach (Measure measures in _EquipmentData.Measures)
                {
                    lstMeasures.Add(new ConfigurationMeasureBusinessGViewModel(measures.NameTranslated, measures.Id, _EquipmentData, (ushort)measures.Index.Value));
                }

                // Rows are numbered by their order in the response, not by any stored position:
                // the third entry gets PositionDNP3AnalogMultiplier 3.
                for (int i = 0; i < response.DataConfigurationItem._DataDNP3AnalogMultiplier.Count(); i++)
                {
                    nodo = new ConfigurationAtomSubItemDNP3AnalogMultiplierBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline, lstMeasures);

                    // Raised before the measure and value are loaded and cleared only after the
                    // row is added, so everything set in between is flagged as read from
                    // equipment.
                    nodo.IsReadingFromEquipment = true;
                    nodo.LoadMeasureDNP3AnalogMultiplier((int)response.DataConfigurationItem._DataDNP3AnalogMultiplier[i].Index);
                    nodo.Value = response.DataConfigurationItem._DataDNP3AnalogMultiplier[i].Value;
                    nodo.PositionDNP3AnalogMultiplier = (ushort)(i + 1);
                    nodo.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                    nodo.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                    nodo.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;
                    _ConfigurationAtomSubItemDNP3AnalogMultiplier.Add(nodo);
                    nodo.IsReadingFromEquipment = false;
                }
                this.VisibilityConfigurationItem = Visibility.Visible;
                // Rows were added to the backing field, bypassing the setter, so bindings are told
                // about the list explicitly.
                RaisePropertyChanged("ConfigurationAtomSubItemListDNP3AnalogMultiplierBusinessG");
            }
            this.IsSpin = false;
        }
        public void LoadWrite(CommandResponse response)
        {
            // Acts only when the item's Type text matches the DNP3 analog multiplier identifier;
            // for any other type this call changes nothing and the spinner keeps running.
            if (this.SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3AnalogMultiplier)
            {
                this.IsSpin = false;
                this.VisibilityConfigurationItem = Visibility.Visible;
                this.VisibilityConfigurationItemError = Visibility.Collapsed;

                // Limpiando cargando...
                this.MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            }
        }
        /// <summary>
        /// Same reset as LoadWrite, but without the type check.
        /// </summary>
        public void NotLoadDefaultConfiguration()
        {
            this.IsSpin = false;
            this.VisibilityConfigurationItem = Visibility.Visible;
            this.VisibilityConfigurationItemError = Visibility.Collapsed;

            // Limpiando cargando...
            this.MessageProgress = Resources.XamlWindowConfigurationsProgress1;
        }
        /// <summary>
        /// Touches only spinner and message; callers set the panel visibility, as LoadRead does
        /// before calling it.
        /// </summary>
        public void LoadConfigurationItemError(string error)
        {
            this.IsSpin = false;
            this.MessageError = error;
        }
        /// <summary>
        /// Puts the panel in its busy state until LoadRead, LoadWrite, NotLoadDefaultConfiguration
        /// or an error call ends it.
        /// </summary>
        public void LoadProgress()
        {
            this.IsSpin = true;
            this.MessageProgress = Resources.XamlWindowConfigurationsProgress2;
            this.VisibilityConfigurationItem = Visibility.Collapsed;
            this.VisibilityConfigurationItemError = Visibility.Collapsed;
        }
        #endregion

        #region Commands

        private void CloseConfiguration()
        {
            // Copying the handler to a local means an unsubscribe between the null check and the
            // call cannot leave a null delegate to invoke.
            EventHandler<ConfigurationAtomItemEventArgs> onTimerEvent = ConfigurationAtomItemListClose;
            if (onTimerEvent != null) onTimerEvent(this, new ConfigurationAtomItemEventArgs(SelectedConfigurationAtomItem.Id, false));
        }

        #endregion

        #region Event functions

        /// <summary>
        /// Shows a warning icon with its tooltip to mark pending user changes.
        /// </summary>
        private void ChangeStatus()
        {
            this.VisibilityStatus = Visibility.Visible;
            this.ToolTipImageStatus = Resources.XamlWindowConfigurationsInfo8;
            this.ImageStatus = "/SICom;component/Images/16x16/Warning.png";
        }
        private void ConfigurationSubItemList_UserUpdated(object sender, EventArgs e)
        {
            UserUpdated = true;

            // Counts only for the matching item type; for example, with five rows of which two
            // report UserUpdate, AmountUserUpdates becomes 2.
            if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3AnalogMultiplier)
            {
                _AmountUserUpdates = _ConfigurationAtomSubItemDNP3AnalogMultiplier.Where(x => x.UserUpdate == true).Count();
                ChangeStatus();
            }
            // Forwarded with the row's EventArgs, whatever the item type.
            EventHandler onTimerEvent = ConfigurationAtomItemListUserUpdated;
            if (onTimerEvent != null) onTimerEvent(this, e);
        }
        private void ConfigurationSubItemList_DropDownOpen(object sender, EventArgs e)
        {
            this.Fix = false;
            EventHandler onTimerEvent = ConfigurationAtomItemListDropDownOpen;
            if (onTimerEvent != null) onTimerEvent(this, e);
        }
        private void ConfigurationSubItemList_DropDownClose(object sender, EventArgs e)
        {
            this.Fix = true;
            EventHandler onTimerEvent = ConfigurationAtomItemListDropDownClose;
            if (onTimerEvent != null) onTimerEvent(this, e);
        }

        #endregion
    }
}
