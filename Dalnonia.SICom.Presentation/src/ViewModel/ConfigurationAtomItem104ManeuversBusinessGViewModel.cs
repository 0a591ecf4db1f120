/*
 * Holds the state of one maneuver configuration item and builds its list of sub-item view models,
 * either from a saved file model through LoadConfigurationSubItem104ViewModels or from an
 * equipment read response through LoadRead. Unlike the counter variant, a read fills the list from
 * the first successful response only, and later responses leave the list untouched. LoadProgress
 * turns the spinner on and hides both panels, and LoadRead, LoadWrite and
 * NotLoadDefaultConfiguration turn it off again. Every sub-item created is wired to three private
 * handlers that update this object's state and re-raise the matching public event.
 */
namespace Dalnonia.SICom.Presentation.ViewModel {
    #region using directives

    using System;
    using System.Windows;
    using Dalnonia.SICom.App.Engine.Dto;
    using Dalnonia.SICom.Infrastructure.Data.File;
    using Model = Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Presentation.Core;
    using Dalnonia.SICom.Presentation.Helpers;
    using Dalnonia.SICom.Presentation.Properties;
    using Dalnonia.SICom.Infrastructure.Resources;
    using System.Collections.ObjectModel;
    using System.Linq;

    #endregion

    /// <summary>
    /// Each instance is bound to one Model.ConfigurationAtomItem, fixed in the constructor, and
    /// owns the collection of its maneuver sub-item view models. Unlike the counter variant, it
    /// takes no parent object.
    /// </summary>
    public class ConfigurationAtomItem104ManeuversBusinessGViewModel : ViewModelBase {

        #region events

        // Define a delegate for communicating property changes to UI
        public event EventHandler ConfigurationAtomItemListUserUpdated;

        // Define a delegate for communicating property changes to UI
        public event EventHandler ConfigurationAtomItemListDropDownOpen;

        // Define a delegate for communicating property changes to UI
        public event EventHandler ConfigurationAtomItemListDropDownClose;

        // Define a delegate for communicating property changes to UI
        public event EventHandler<ConfigurationAtomItemEventArgs> ConfigurationAtomItemListClose;

        #endregion

        #region Attributes

        /// <summary>
        /// This value and the offline flag are passed unchanged to every sub-item view model this
        /// class creates.
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        /// Field of ConfigurationAtomSubItem104FilesModel ViewModel Object
        /// </summary>
        private ObservableCollection<ConfigurationAtomSubItem104ManeuversBusinessGViewModel> _ConfigurationAtomSubItem104;

        /// <summary>
        /// Field of MessageProgress ViewModel Object
        /// </summary>
        private string _MessageProgress;

        /// <summary>
        /// Field of MessageError ViewModel Object 
        /// </summary>
        public string _MessageError;

        /// <summary>
        /// Field of AmountErrors
        /// </summary>
        private int _AmountErrors;

        /// <summary>
        /// Field of AmountUserUpdate
        /// </summary>
        private int _AmountUserUpdates;

        /// <summary>
        /// Set in the constructor and passed to each sub-item.
        /// </summary>
        private bool _Offline;

        /// <summary>
        /// Field of ImageStatus
        /// </summary>
        private string _ImageStatus;

        /// <summary>
        /// Field of ImageStatus tooltip
        /// </summary>
        private string _ImageToolTip;

        /// <summary>
        /// Starts Hidden, and ChangeStatus is the only place in this class that makes the warning
        /// icon visible.
        /// </summary>
        private System.Windows.Visibility _VisibilityStatus = System.Windows.Visibility.Hidden;

        /// <summary>
        /// Starts true, so the spinner shows until a load, write or error call clears it.
        /// </summary>
        private bool _IsSpin = true;

        /// <summary>
        /// Both panels start Collapsed, and the load methods choose which one to show.
        /// </summary>
        private System.Windows.Visibility _VisibilityConfigurationItem = System.Windows.Visibility.Collapsed;

        private System.Windows.Visibility _VisibilityConfigurationItemError = System.Windows.Visibility.Collapsed;

        private bool _IsExpanded = true;

        /// <summary>
        /// Set false when a sub-item drop-down opens and true when one closes. It starts true.
        /// </summary>
        private bool _Fix = true;

        /// <summary>
        /// Goes from 0 to 1 on the first successful read. LoadRead adds sub-items only while it is
        /// 0.
        /// </summary>
        private int _PositionIterator;

        private RelayCommand _CloseConfigurationCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets IsSpin ViewModel Object
        /// </summary>
        public bool IsSpin {
            get { return _IsSpin; }
            set {

                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Gets or sets VisibilityConfigurationItem ViewModel Object
        /// </summary>
        public Visibility VisibilityConfigurationItem {
            get { return _VisibilityConfigurationItem; }
            set {

                _VisibilityConfigurationItem = value;
                RaisePropertyChanged("VisibilityConfigurationItem");
            }
        }

        /// <summary>
        /// Gets or sets VisibilityConfigurationItemError ViewModel Object
        /// </summary>
        public Visibility VisibilityConfigurationItemError {
            get { return _VisibilityConfigurationItemError; }
            set {

                _VisibilityConfigurationItemError = value;
                RaisePropertyChanged("VisibilityConfigurationItemError");
            }
        }

        /// <summary>
        /// Gets or sets VisibilityStatus ViewModel Object
        /// </summary>
        public Visibility VisibilityStatus {
            get { return _VisibilityStatus; }
            set {

                _VisibilityStatus = value;
                RaisePropertyChanged("VisibilityStatus");
            }
        }

        /// <summary>
        /// Gets or sets IsExpanded ViewModel Object
        /// </summary>
        public bool IsExpanded {
            get { return _IsExpanded; }
            set {
                _IsExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// Gets or sets Fix ViewModel Object
        /// </summary>
        public bool Fix {
            get { return _Fix; }
            set {

                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }
        
        /// <summary>
        /// Set once in the constructor. Its Type and Id drive LoadWrite, the user-update handler
        /// and CloseConfiguration, and it is passed to every sub-item.
        /// </summary>
        public Model.ConfigurationAtomItem SelectedConfigurationAtomItem {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets IsLoaded ViewModel Object
        /// </summary>
        public bool IsLoaded {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets UserUpdated ViewModel Object
        /// </summary>
        public bool UserUpdated {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets ConfigurationAtomSubItem104FilesModel ViewModel Object
        /// </summary>
        public ObservableCollection<ConfigurationAtomSubItem104ManeuversBusinessGViewModel> ConfigurationAtomSubItemList104ManeuversBusinessG {
            get { return _ConfigurationAtomSubItem104;}
            set {

                // The setter notifies the binding. LoadConfigurationSubItem104ViewModels assigns
                // the field directly, so a collection created there raises no change notification.
                _ConfigurationAtomSubItem104 = value;
                RaisePropertyChanged("ConfigurationAtomSubItemList104ManeuversBusinessG");
            }
        }

        /// <summary>
        /// Gets or sets MessageProgress ViewModel Object
        /// </summary>
        public string MessageProgress {
            get { return _MessageProgress; }
            set {

                _MessageProgress = value;
                RaisePropertyChanged("MessageProgress");
            }
        }

        /// <summary>
        /// Gets or sets MessageError ViewModel Object
        /// </summary>
        public string MessageError {
            get { return _MessageError; }
            set {

                _MessageError = value;
                RaisePropertyChanged("MessageError");
            }
        }

        /// <summary>
        /// Copied from the configuration item in the constructor and not changed afterwards.
        /// </summary>
        public int Position {
            get;
            private set;
        }

        public int AmountErrors {
            get { return this._AmountErrors; }
        }

        /// <summary>
        /// Only the user-update handler sets this value, by recounting edited sub-items each time.
        /// </summary>
        public int AmountUserUpdates {
            get { return this._AmountUserUpdates; }
        }

        /// <summary>
        /// Gets or sets ImageStatus ViewModel Object
        /// </summary>
        public string ImageStatus {
            get { return _ImageStatus; }
            set {

                _ImageStatus = value;
                RaisePropertyChanged("ImageStatus");
            }
        }

        /// <summary>
        /// Gets or sets ToolTipImageStatus ViewModel Object
        /// </summary>
        public string ToolTipImageStatus {
            get { return _ImageToolTip; }
            set {

                _ImageToolTip = value;
                RaisePropertyChanged("ToolTipImageStatus");
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards. Running it ignores its parameter and
        /// raises ConfigurationAtomItemListClose.
        /// </summary>
        public RelayCommand CloseConfigurationCommand {
            get {
                if (this._CloseConfigurationCommand == null) {
                    this._CloseConfigurationCommand = new RelayCommand(x => this.CloseConfiguration());
                }
                return this._CloseConfigurationCommand;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurationAtomItem104ManeuversBusinessGViewModel(
            EquipmentData equpimentData,
            Model.ConfigurationAtomItem configurationAtomItem,
            bool offline) {
            
            this._Offline = offline;

            this._EquipmentData = equpimentData;

            // The configuration item is dereferenced here, so a null item throws after the offline
            // flag and equipment data are stored.
            this.Position = configurationAtomItem.Position;

            // LoadProgress replaces this first progress message with the second, and the load and
            // write methods restore it.
            this.MessageProgress = Resources.XamlWindowConfigurationsProgress1;

            this.SelectedConfigurationAtomItem = configurationAtomItem;
        }

        #endregion

        #region ViewModel methods

        /// <summary>
        /// Appends one sub-item per saved ConfigurationAtomSubItem104Maneuver entry, with the saved
        /// Position104, IOA and on/off commands. This path leaves _PositionIterator, the spinner
        /// and panel visibility unchanged, so a later LoadRead would still add a batch.
        /// </summary>
        public void LoadConfigurationSubItem104ViewModels(ConfigurationAtomItemFileModel configurationAtomItemFileModel) {
            if (this._ConfigurationAtomSubItem104 == null) {
                this._ConfigurationAtomSubItem104 = new ObservableCollection<ConfigurationAtomSubItem104ManeuversBusinessGViewModel>();
            }

            ConfigurationAtomSubItem104ManeuversBusinessGViewModel viewModel;
            for (int iterator = 0; iterator < configurationAtomItemFileModel.ConfigurationAtomSubItem104Maneuver.Count(); iterator++) {
                viewModel = new ConfigurationAtomSubItem104ManeuversBusinessGViewModel(this._EquipmentData, SelectedConfigurationAtomItem, this._Offline);
                // Handlers are attached before the Load calls, so if one of them raises a
                // user-update event, this object sees it.
                viewModel.ConfigurationAtomSubItemItemUserUpdated += this.ConfigurationSubItemList_UserUpdated;
                viewModel.ConfigurationAtomSubItemDropDownClose += this.ConfigurationSubItemList_DropDownClose;
                viewModel.ConfigurationAtomSubItemDropDownOpen += this.ConfigurationSubItemList_DropDownOpen;
                viewModel.IsReadingFromEquipment = false;
                viewModel.Position104 = configurationAtomItemFileModel.ConfigurationAtomSubItem104Maneuver[iterator].Position104;

                // The IOA is loaded before the on and off commands here, whereas the read path
                // loads it after them.
                viewModel.LoadIOA(configurationAtomItemFileModel.ConfigurationAtomSubItem104Maneuver[iterator].IOA);
                viewModel.LoadManeuverOn(configurationAtomItemFileModel.ConfigurationAtomSubItem104Maneuver[iterator].Address, configurationAtomItemFileModel.ConfigurationAtomSubItem104Maneuver[iterator].OnCmmd);
                viewModel.LoadManeuverOff(configurationAtomItemFileModel.ConfigurationAtomSubItem104Maneuver[iterator].Address, configurationAtomItemFileModel.ConfigurationAtomSubItem104Maneuver[iterator].OffCmmd);

                this._ConfigurationAtomSubItem104.Add(viewModel);
            }
        }

        /// <summary>
        /// Handles one read response. On error it shows the error panel with the response's
        /// description. Otherwise only the first successful response adds sub-items, and every
        /// later one changes nothing except clearing the spinner.
        /// </summary>
        public void LoadRead(CommandResponse response, ushort elements) {
            try {
                if (response.Error) {
                    VisibilityConfigurationItemError = System.Windows.Visibility.Visible;
                    VisibilityConfigurationItem = System.Windows.Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;
                    this.LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else {
                    // Created through the property so that the binding learns about the new
                    // collection.
                    if (this._ConfigurationAtomSubItem104 == null) {
                        this.ConfigurationAtomSubItemList104ManeuversBusinessG = new ObservableCollection<ConfigurationAtomSubItem104ManeuversBusinessGViewModel>();
                    }

                    // Only one batch is ever read. After it, _PositionIterator is 1 and every
                    // later response skips this block, including the panel visibility update
                    // inside it.
                    if (this._PositionIterator == 0) {
                        ConfigurationAtomSubItem104ManeuversBusinessGViewModel viewModel;

                        for (int iterator = 0; iterator < response.DataConfigurationItem._Data104Maneuvers.Count(); iterator++) {
                            // Null slots are skipped but keep their index, so [a, null, c] numbers
                            // a as 1 and c as 3.
                            if (response.DataConfigurationItem._Data104Maneuvers[iterator] != null) {
                                viewModel = new ConfigurationAtomSubItem104ManeuversBusinessGViewModel(this._EquipmentData, SelectedConfigurationAtomItem, this._Offline);
                                // True only during loading and Add, then reset on the line after
                                // Add.
                                viewModel.IsReadingFromEquipment = true;

                                viewModel.LoadManeuverOn(response.DataConfigurationItem._Data104Maneuvers[iterator].Address, response.DataConfigurationItem._Data104Maneuvers[iterator].OnCmmd);
                                viewModel.LoadManeuverOff(response.DataConfigurationItem._Data104Maneuvers[iterator].Address, response.DataConfigurationItem._Data104Maneuvers[iterator].OffCmmd);
                                viewModel.LoadIOA(response.DataConfigurationItem._Data104Maneuvers[iterator].IOA);

                                // Numbering is simply the response index plus one, with no batch
                                // offset, because only one batch is ever read.
                                viewModel.Position104 = (ushort)(iterator + 1);

                                // Handlers are attached after the values are loaded, so no
                                // user-update event raised during those Load calls reaches this
                                // object.
                                viewModel.ConfigurationAtomSubItemItemUserUpdated += this.ConfigurationSubItemList_UserUpdated;
                                viewModel.ConfigurationAtomSubItemDropDownClose += this.ConfigurationSubItemList_DropDownClose;
                                viewModel.ConfigurationAtomSubItemDropDownOpen += this.ConfigurationSubItemList_DropDownOpen;

                                this._ConfigurationAtomSubItem104.Add(viewModel);
                                viewModel.IsReadingFromEquipment = false;
                            }
                        }

                        // The item panel is shown here only, so a response after the first leaves
                        // visibility as it was.
                        VisibilityConfigurationItem = System.Windows.Visibility.Visible;
                        /* Para cargar todos los datos a la vez comentar este if - Condicional de carga en cascada */
                        if (this._ConfigurationAtomSubItem104.Count() >= 32) {
                            // The whole-collection notification fires only once at least 32
                            // sub-items exist. Below that count, the UI sees only the collection's
                            // own change events.
                            RaisePropertyChanged("ConfigurationAtomSubItemList104ManeuversBusinessG");
                        }

                        // Advanced after the batch and the notification, which closes this block
                        // for all later responses.
                        this._PositionIterator++;

                    }
                }

                // Reached on both branches and for ignored responses. Any exception skips it and
                // is rethrown unchanged.
                this.IsSpin = false;
            }
            catch (Exception) {
                throw;
            }
        }

        public void LoadWrite(CommandResponse response) {
            // Acts only when the item's Type, as a string, equals the maneuver identifier.
            // Otherwise the spinner and panels keep their state.
            if (SelectedConfigurationAtomItem.Type.ToString().Equals(General.IdentifierConfigurationAtom104Maneuver)) {
                this.IsSpin = false;

                VisibilityConfigurationItem = Visibility.Visible;
                VisibilityConfigurationItemError = Visibility.Collapsed;
                MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            }
        }

        /// <summary>
        /// Do the configuration no load
        /// </summary>
        public void NotLoadDefaultConfiguration() {
            // Produces the same visible state as a successful write, but without the type check.
            this.IsSpin = false;
            VisibilityConfigurationItem = Visibility.Visible;
            VisibilityConfigurationItemError = Visibility.Collapsed;
            MessageProgress = Resources.XamlWindowConfigurationsProgress1;
        }

        /// <summary>
        /// Do the configuration error
        /// </summary>
        public void LoadConfigurationItemError(string error) {
            // Changes only the spinner and message. The caller sets panel visibility.
            this.IsSpin = false;
            MessageError = error;
        }

        /// <summary>
        /// Show the configuration progress
        /// </summary>
        public void LoadProgress() {
            // Spinner on and both panels hidden, which the load and write methods later reverse.
            this.IsSpin = true;
            MessageProgress = Resources.XamlWindowConfigurationsProgress2;
            VisibilityConfigurationItem = Visibility.Collapsed;
            VisibilityConfigurationItemError = Visibility.Collapsed;
        }

        #endregion

        #region Events and functions

        private void CloseConfiguration() {
            // Raises the event with the item's Id and false. If nothing is subscribed, nothing
            // happens.
            if (this.ConfigurationAtomItemListClose != null) {
                this.ConfigurationAtomItemListClose(this, new ConfigurationAtomItemEventArgs(this.SelectedConfigurationAtomItem.Id, false));
            }
        }

        private void ChangeStatus() {
            this.VisibilityStatus = Visibility.Visible;
            this.ToolTipImageStatus = Resources.XamlWindowConfigurationsInfo8;
            // Pack-style resource path to a warning icon inside the SICom assembly.
            this.ImageStatus = "/SICom;component/Images/16x16/Warning.png";
        }

        private void ConfigurationSubItemList_UserUpdated(object sender, EventArgs e) {
            // Marks this item as edited whenever any sub-item reports a user edit, whatever the
            // item's type.
            this.UserUpdated = true;

            if (this.SelectedConfigurationAtomItem.Type.ToString().Equals(General.IdentifierConfigurationAtom104Maneuver)) {
                // Recounted over the whole collection, so repeated events from one sub-item don't
                // inflate the total. Two edited sub-items give 2, however many events fired.
                this._AmountUserUpdates = this._ConfigurationAtomSubItem104.Where(x => x.UserUpdate).Count();
                this.ChangeStatus();
            }

            if (this.ConfigurationAtomItemListUserUpdated != null) {
                // Forwards the sub-item's EventArgs, with this view model as the sender.
                this.ConfigurationAtomItemListUserUpdated(this, e);
            }
        }

        private void ConfigurationSubItemList_DropDownOpen(object sender, EventArgs e) {
            // Cleared while a sub-item drop-down is open, and the close handler restores it.
            this.Fix = false;

            if (this.ConfigurationAtomItemListDropDownOpen != null) {
                this.ConfigurationAtomItemListDropDownOpen(this, e);
            }
        }

        private void ConfigurationSubItemList_DropDownClose(object sender, EventArgs e) {
            this.Fix = true;

            if (this.ConfigurationAtomItemListDropDownClose != null) {
                this.ConfigurationAtomItemListDropDownClose(this, e);
            }
        }

        #endregion
    }
}
