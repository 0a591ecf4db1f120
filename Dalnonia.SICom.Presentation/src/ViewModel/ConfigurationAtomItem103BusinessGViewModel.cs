/*
 * Holds the state of one 103 configuration atom item panel in a WPF view and builds its list of
 * sub item view models from either a saved file model or an equipment read response. The
 * constructor and field initializers start the panel in a loading state: spinner on, with both the
 * content area and the error area collapsed. LoadProgress returns the panel to that state.
 * LoadRead, LoadWrite and NotLoadDefaultConfiguration move it to showing either the items or the
 * error. Each sub item it creates is wired to three handlers, which update this item's flags and
 * then forward the event to this item's own listeners, so edits and drop-down state move up one
 * level. All visible state lives in properties that raise change notifications for the bound view.
 */
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using System.Collections.ObjectModel;
using System.Linq;
using System;
using Dalnonia.SICom.Presentation.Core;
using System.Windows;
using Dalnonia.SICom.Infrastructure.Data.File;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.View;
using System.Linq.Expressions;
using Dalnonia.SICom.App.Engine.Dto;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Every bound setter below raises its change notification through ViewModelBase using the
    /// property name as a literal string, so renaming a property needs that string changed as well,
    /// or the view stops updating.
    /// </summary>
    public class ConfigurationAtomItem103BusinessGViewModel : ViewModelBase
    {

        #region Members

        /// <summary>
        /// Handed unchanged to every sub item constructor; LoadRead also reads
        /// ProductionEquipmentVersion.IEC103Binarys from it as the count that triggers a whole-list
        /// notification.
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Null until the first load; both load methods create it when needed, and items are only
        /// ever appended to it.
        /// </summary>
        private ObservableCollection<ConfigurationAtomSubItem103BusinessGViewModel> _ConfigurationAtomSubItem103;
        private string _MessageProgress;

        /// <summary>
        /// Public field behind MessageError; assigning it directly raises no change notification,
        /// unlike the MessageError setter.
        /// </summary>
        public string _MessageError;
        private int _AmountErrors;
        /// <summary>
        /// Recomputed from the list on each user update rather than counted up, so a sub item
        /// updated twice still counts once.
        /// </summary>
        private int _AmountUserUpdates;
        /// <summary>
        /// Passed to each sub item constructor and not read anywhere else in this class.
        /// </summary>
        private bool _Offline;
        private string _ImageStatus;
        private string _ImageToolTip;
        private RelayCommand _CloseConfigurationCommand;

        #endregion

        #region Events

        public event EventHandler ConfigurationAtomItemListUserUpdated;

        public event EventHandler ConfigurationAtomItemListDropDownOpen;

        public event EventHandler ConfigurationAtomItemListDropDownClose;

        public event EventHandler<ConfigurationAtomItemEventArgs> ConfigurationAtomItemListClose;

        #endregion

        #region Properties (XAML)
        /// <summary>
        /// The warning status icon stays hidden until ChangeStatus shows it after the first user
        /// edit of a sub item.
        /// </summary>
        private Visibility _VisibilityStatus = Visibility.Hidden;

        /// <summary>
        /// Starts true, so together with the two collapsed areas below, a new panel shows the
        /// loading state.
        /// </summary>
        private bool _IsSpin = true;

        private Visibility _VisibilityConfigurationItem = Visibility.Collapsed;

        private Visibility _VisibilityConfigurationItemError = Visibility.Collapsed;

        private bool _IsExpanded = true;

        /// <summary>
        /// True while no sub item drop-down is open; the drop-down handlers clear it and set it
        /// back.
        /// </summary>
        private bool _Fix = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Position is copied once from the item as an int, so later changes to
        /// configurationAtomItem.Position do not reach this panel; the idle progress message is set
        /// here.
        /// </summary>
        public ConfigurationAtomItem103BusinessGViewModel(EquipmentData equpimentData, ConfigurationAtomItem configurationAtomItem, bool offline)
        {
            _Offline = offline;
            _EquipmentData = equpimentData;
            Position = configurationAtomItem.Position;
            MessageProgress = Properties.Resources.XamlWindowConfigurationsProgress1;
            SelectedConfigurationAtomItem = configurationAtomItem;
        }

        #endregion

        #region Properties (XAML)

        public bool IsSpin
        {
            get { return _IsSpin; }
            set
            {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Gets or sets visibility configuration item.
        /// </summary>
        public Visibility VisibilityConfigurationItem
        {
            get { return _VisibilityConfigurationItem; }
            set
            {
                _VisibilityConfigurationItem = value;
                RaisePropertyChanged("VisibilityConfigurationItem");
            }
        }
        /// <summary>
        /// Gets or sets visibility configuration item error.
        /// </summary> 
        public Visibility VisibilityConfigurationItemError
        {
            get { return _VisibilityConfigurationItemError; }
            set
            {
                _VisibilityConfigurationItemError = value;
                RaisePropertyChanged("VisibilityConfigurationItemError");
            }
        }

        /// <summary>
        /// Gets or sets visibility status of synchrinize.
        /// </summary>
        public Visibility VisibilityStatus
        {
            get { return _VisibilityStatus; }
            set
            {
                _VisibilityStatus = value;
                RaisePropertyChanged("VisibilityStatus");
            }
        }


        /// <summary>
        /// Is expanded this configuration item at configuration analog atom.
        /// </summary>
        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                _IsExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// Gets or sets the value that indicates if the fix.
        /// </summary>
        public bool Fix
        {
            get { return _Fix; }
            set
            {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The item this panel edits. Its Type decides whether LoadWrite and user updates act, and
        /// its Id identifies the panel when it is closed.
        /// </summary>
        public ConfigurationAtomItem SelectedConfigurationAtomItem { get; private set; }

        /// <summary>
        /// Gets or sets the value that indicates if the configuration is loaded.
        /// </summary>
        public bool IsLoaded { get; set; }

        /// <summary>
        /// Gets and sets the value that idicates if the user update.
        /// </summary>
        public bool UserUpdated { get; set; }

        /// <summary>
        /// The setter replaces the whole collection and notifies; LoadRead uses it only when the
        /// list is still null.
        /// </summary>
        public ObservableCollection<ConfigurationAtomSubItem103BusinessGViewModel> ConfigurationAtomSubItemList103BusinessG
        {
            get { return _ConfigurationAtomSubItem103; }
            set
            {
                _ConfigurationAtomSubItem103 = value;
                RaisePropertyChanged("ConfigurationAtomSubItemList103BusinessG");
            }
        }

        public string MessageProgress
        {
            get { return _MessageProgress; }
            set
            {
                _MessageProgress = value;
                RaisePropertyChanged("MessageProgress");
            }
        }

        public string MessageError
        {
            get { return _MessageError; }
            set
            {
                _MessageError = value;
                RaisePropertyChanged("MessageError");
            }
        }

        /// <summary>
        /// Gets the position this configuration item.
        /// </summary>
        public int Position { get; private set; }

        /// <summary>
        /// Gets the amount of sub items configuration.
        /// </summary>
        public int AmountErrors
        {
            get { return _AmountErrors; }
        }

        /// <summary>
        /// Gets the amount of sub items configuration updated by user.
        /// </summary>
        public int AmountUserUpdates
        {
            get { return _AmountUserUpdates; }
        }

        /// <summary>
        /// Gets or sets the image status
        /// </summary>
        public string ImageStatus
        {
            get { return _ImageStatus; }
            set
            {
                _ImageStatus = value;
                RaisePropertyChanged("ImageStatus");
            }
        }

        /// <summary>
        /// Gets or sets the tool tip for image status
        /// </summary>
        public string ToolTipImageStatus
        {
            get { return _ImageToolTip; }
            set
            {
                _ImageToolTip = value;
                RaisePropertyChanged("ToolTipImageStatus");
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Created on first access and then reused, so every binding gets the same command
        /// instance.
        /// </summary>
        public RelayCommand CloseConfigurationCommand
        {
            get
            {
                if (_CloseConfigurationCommand == null)
                {
                    _CloseConfigurationCommand = new RelayCommand(x => CloseConfiguration());
                }
                return _CloseConfigurationCommand;
            }
        }

        #endregion
        #region Gets

        #endregion

        #region Methods

        /// <summary>
        /// Builds one sub item per saved entry in file order and keeps each stored Position103 as
        /// it is, gaps included. Items are appended to any list already present and nothing is
        /// cleared first, so calling this twice doubles the entries.
        /// </summary>
        public void LoadConfigurationSubItem103ViewModels(ConfigurationAtomItemFileModel configurationAtomItemFileModel)
        {
            if (_ConfigurationAtomSubItem103 == null)
            {
                // Assigned to the field, not the property, so no change notification for the list
                // property is raised here.
                _ConfigurationAtomSubItem103 = new ObservableCollection<ConfigurationAtomSubItem103BusinessGViewModel>();
            }
            for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItem103.Count(); i++)
            {
                var item = new ConfigurationAtomSubItem103BusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                // Handlers are attached before the Load calls here, whereas LoadRead attaches them
                // after, so any of these three events raised during the loads below already
                // reaches this item's handlers.
                item.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                item.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                item.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;
                item.IsReadingFromEquipment = false;
                item.Position103 = configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Position103;
                // Address, criterion and bit criterion are passed together; Type and Cot are then
                // loaded with null as their middle argument.
                item.LoadCriterion103(configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Address, configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Criterion, configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].BitCriterion);
                item.LoadType(configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Type);
                item.LoadCot(configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Cot);
                item.Function = configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Function;
                item.Information = configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Information;
                item.LoadOnCommand103(configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].OnCommand);
                item.LoadOffCommand103(configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].OffCommand);
                _ConfigurationAtomSubItem103.Add(item);
            }
        }

        /// <summary>
        /// Handles one read response. On error it shows the error area with the response's
        /// ErrorDescription, so DataConfigurationItem must be non-null even on error. On success it
        /// appends one sub item per _Data103 entry and shows the items; elements is the count of
        /// positions already used before this response. The spinner is turned off in both cases.
        /// </summary>
        public void LoadRead(CommandResponse response, ushort elements)
        {
            if (response.Error)
            {
                VisibilityConfigurationItemError = Visibility.Visible;
                VisibilityConfigurationItem = Visibility.Collapsed;
                MessageError = response.DataConfigurationItem.ErrorDescription;
                // Sets MessageError to the same text again and turns the spinner off; the IsSpin
                // assignment at the end of the method does the same.
                LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
            }
            else
            {
                if (_ConfigurationAtomSubItem103 == null)
                {
                    // Assigned through the property so a bound view receives the new collection.
                    ConfigurationAtomSubItemList103BusinessG = new ObservableCollection<ConfigurationAtomSubItem103BusinessGViewModel>();
                }
                for (int i = 0; i < response.DataConfigurationItem._Data103.Count(); i++)
                {
                    var item = new ConfigurationAtomSubItem103BusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                    // The flag stays true through every Load call and the Add, and is cleared only
                    // once the item is in the list.
                    item.IsReadingFromEquipment = true;
                    item.Address = response.DataConfigurationItem._Data103[i].Address;
                    item.LoadCriterion103(response.DataConfigurationItem._Data103[i].Address, response.DataConfigurationItem._Data103[i].Criterion, response.DataConfigurationItem._Data103[i].BitCriterion);
                    item.LoadType(response.DataConfigurationItem._Data103[i].Address, null, response.DataConfigurationItem._Data103[i].Type);
                    item.LoadCot(response.DataConfigurationItem._Data103[i].Address, null, response.DataConfigurationItem._Data103[i].Cot);
                    item.Function = response.DataConfigurationItem._Data103[i].Function;
                    item.Information = response.DataConfigurationItem._Data103[i].Information;
                    item.LoadOnCommand103(response.DataConfigurationItem._Data103[i].OnCommand);
                    item.LoadOffCommand103(response.DataConfigurationItem._Data103[i].OffCommand);
                    // Positions are 1-based and continue after earlier responses: with elements =
                    // 32, entry i = 0 gets 33 and i = 5 gets 38. In the default unchecked context
                    // the cast wraps if the sum passes 65535.
                    item.Position103 = (ushort)(i + 1 + elements);
                    // Handlers are attached only after all values are loaded, so events raised by
                    // the Load calls above are not seen by this item.
                    item.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                    item.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                    item.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;
                    _ConfigurationAtomSubItem103.Add(item);
                    item.IsReadingFromEquipment = false;
                }
                VisibilityConfigurationItem = Visibility.Visible;
                // Added items already notify through the collection. The whole-list notification
                // is raised only once the count reaches IEC103Binarys. For example, with 64
                // expected and two responses of 32 items each, it fires only after the second
                // response, and again on every later response, because the count stays at or above
                // the limit.
                if (_ConfigurationAtomSubItem103.Count() >= _EquipmentData.ProductionEquipmentVersion.IEC103Binarys)
                {
                    RaisePropertyChanged("ConfigurationAtomSubItemList103BusinessG");
                }
            }
            IsSpin = false;
        }

        /// <summary>
        /// Returns the panel to the items view after a write, but only when the item's Type text
        /// equals the 103 identifier; for any other type the spinner and areas stay as they were.
        /// </summary>
        public void LoadWrite(CommandResponse response)
        {
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom103)
            {
                IsSpin = false;
                VisibilityConfigurationItem = Visibility.Visible;
                VisibilityConfigurationItemError = Visibility.Collapsed;
                MessageProgress = Properties.Resources.XamlWindowConfigurationsProgress1;
            }
        }

        /// <summary>
        /// Ends in the same state as LoadWrite, but without the type check.
        /// </summary>
        public void NotLoadDefaultConfiguration()
        {
            IsSpin = false;
            VisibilityConfigurationItem = Visibility.Visible;
            VisibilityConfigurationItemError = Visibility.Collapsed;
            MessageProgress = Properties.Resources.XamlWindowConfigurationsProgress1;
        }

        public void LoadConfigurationItemError(string error)
        {
            IsSpin = false;
            MessageError = error;
        }

        /// <summary>
        /// Puts the panel back into the loading state with the second progress message; only
        /// LoadRead, LoadWrite, NotLoadDefaultConfiguration or LoadConfigurationItemError turn the
        /// spinner off again.
        /// </summary>
        public void LoadProgress()
        {
            IsSpin = true;
            MessageProgress = Properties.Resources.XamlWindowConfigurationsProgress2;
            VisibilityConfigurationItem = Visibility.Collapsed;
            VisibilityConfigurationItemError = Visibility.Collapsed;
        }

        #endregion

        #region Methods (Private)

        /// <summary>
        /// Asks listeners to close this panel, passing the item's Id and false; with no subscriber,
        /// nothing happens.
        /// </summary>
        private void CloseConfiguration()
        {
            if (ConfigurationAtomItemListClose != null)
            {
                ConfigurationAtomItemListClose.Invoke(this, new ConfigurationAtomItemEventArgs(SelectedConfigurationAtomItem.Id, false));
            }
        }

        /// <summary>
        /// Shows the warning icon and tooltip that mark the item as edited; it is called only from
        /// the user-update handler.
        /// </summary>
        private void ChangeStatus()
        {
            VisibilityStatus = Visibility.Visible;
            ToolTipImageStatus = Properties.Resources.XamlWindowConfigurationsInfo8;
            ImageStatus = "/SICom;component/Images/16x16/Warning.png";
        }

        #endregion

        #region Events Handler

        /// <summary>
        /// Configuration update by user.
        /// </summary>
        /// <param name="sender">Source event.</param>
        /// <param name="e">
        /// An EventArgs containing base information 
        /// about configuration atom item.
        /// </param>
        private void ConfigurationSubItemList_UserUpdated(object sender, EventArgs e)
        {
            // Set on every sub item update, even when the type check below fails.
            UserUpdated = true;
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom103)
            {
                // Counts over the whole list each time, so three flagged sub items give 3 no
                // matter how many update events fired.
                _AmountUserUpdates = _ConfigurationAtomSubItem103
                    .Where(x => x.UserUpdate).Count();
                ChangeStatus();
            }
            if (ConfigurationAtomItemListUserUpdated != null)
            {
                // Forwards the event with this item as sender and the sub item's event args
                // unchanged.
                ConfigurationAtomItemListUserUpdated.Invoke(this, e);
            }
        }

        /// <summary>
        /// Configuration update by user open dropdowncombobox.
        /// </summary>
        /// <param name="sender">Source event.</param>
        /// <param name="e">
        /// An EventArgs containing base information 
        /// about configuration atom item.
        /// </param>
        private void ConfigurationSubItemList_DropDownOpen(object sender, EventArgs e)
        {
            // Cleared while a sub item drop-down is open and set back on close; two opens followed
            // by one close still end with it true.
            Fix = false;
            if (ConfigurationAtomItemListDropDownOpen != null)
            {
                ConfigurationAtomItemListDropDownOpen.Invoke(this, e);
            }
        }

        /// <summary>
        /// Configuration update by user close dropdowncombobox.
        /// </summary>
        /// <param name="sender">Source event.</param>
        /// <param name="e">
        /// An EventArgs containing base information 
        /// about configuration atom item.
        /// </param>
        private void ConfigurationSubItemList_DropDownClose(object sender, EventArgs e)
        {
            // Restored on any close, whichever sub item raised it.
            Fix = true;
            if (ConfigurationAtomItemListDropDownClose != null)
            {
                ConfigurationAtomItemListDropDownClose.Invoke(this, e);
            }
        }

        #endregion
    }
}
