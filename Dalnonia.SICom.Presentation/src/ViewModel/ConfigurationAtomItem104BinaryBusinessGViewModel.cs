/*
 * Holds the state of one 104 binary configuration atom item panel in a WPF view and builds its
 * list of sub item view models from either a saved file model or equipment read responses. It uses
 * the same loading, showing and error states as the 103 panel. It also passes a parent object,
 * which it never reads itself, to every sub item. Read items are numbered from a response counter,
 * _PositionIterator, which counts successful read responses; only the first sixteen of them add
 * items. Sub item events update this item's flags and are forwarded to this item's listeners.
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
    /// Bound properties below notify by a literal name string, so a rename must update that string
    /// too.
    /// </summary>
    public class ConfigurationAtomItem104BinaryBusinessGViewModel : ViewModelBase
    {

        #region Members

        /// <summary>
        /// Stored only to be handed to each sub item constructor.
        /// </summary>
        private object _Parent;
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Null until the first load; both load methods create it when needed and only append to
        /// it.
        /// </summary>
        private ObservableCollection<ConfigurationAtomSubItem104BinaryBusinessGViewModel> _ConfigurationAtomSubItem104Binary;
        private string _MessageProgress;

        /// <summary>
        /// Public field behind MessageError; assigning it directly raises no change notification.
        /// </summary>
        public string _MessageError;
        private int _AmountErrors;
        /// <summary>
        /// Recomputed from the list on each user update rather than counted up.
        /// </summary>
        private int _AmountUserUpdates;
        private bool _Offline;
        private string _ImageStatus;
        private string _ImageToolTip;
        /// <summary>
        /// Counts successful LoadRead calls. Times 16, it gives each response's numbering block,
        /// and once it reaches 16, no more items are created. Error responses do not advance it,
        /// and nothing here resets it, so a second read pass on the same instance continues from
        /// where the first stopped.
        /// </summary>
        private int _PositionIterator;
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
        /// Hidden until ChangeStatus shows the warning after the first user edit.
        /// </summary>
        private Visibility _VisibilityStatus = Visibility.Hidden;

        /// <summary>
        /// Starts true, so a new panel shows the spinner with both areas below collapsed.
        /// </summary>
        private bool _IsSpin = true;

        private Visibility _VisibilityConfigurationItem = Visibility.Collapsed;

        private Visibility _VisibilityConfigurationItemError = Visibility.Collapsed;

        private bool _IsExpanded = true;

        /// <summary>
        /// True while no sub item drop-down is open; the drop-down handlers clear it and restore
        /// it.
        /// </summary>
        private bool _Fix = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Copies Position once and sets the idle progress message; the loading state comes from
        /// the field initializers.
        /// </summary>
        public ConfigurationAtomItem104BinaryBusinessGViewModel(EquipmentData equpimentData, ConfigurationAtomItem configurationAtomItem, bool offline, object parent)
        {
            _Parent = parent;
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
        /// The item this panel edits. Its Type gates LoadWrite and the user-update count, and its
        /// Id is sent when the panel is closed.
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
        /// The setter replaces the whole collection and notifies; LoadRead uses it only while the
        /// list is null.
        /// </summary>
        public ObservableCollection<ConfigurationAtomSubItem104BinaryBusinessGViewModel> ConfigurationAtomSubItemList104BinaryBusinessG
        {
            get { return _ConfigurationAtomSubItem104Binary; }
            set
            {
                _ConfigurationAtomSubItem104Binary = value;
                RaisePropertyChanged("ConfigurationAtomSubItemList104BinaryBusinessG");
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
        /// Created on first access and reused afterwards.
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
        /// Builds one sub item per saved binary entry in file order, keeping each saved
        /// Position104. Items are appended to any existing list, so repeated calls add duplicates.
        /// </summary>
        public void LoadConfigurationSubItem104ViewModels(ConfigurationAtomItemFileModel configurationAtomItemFileModel)
        {
            if (_ConfigurationAtomSubItem104Binary == null)
            {
                // Assigned to the field directly, so no change notification for the list property
                // is raised here.
                _ConfigurationAtomSubItem104Binary = new ObservableCollection<ConfigurationAtomSubItem104BinaryBusinessGViewModel>();
            }
            for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary.Count(); i++)
            {
                var item = new ConfigurationAtomSubItem104BinaryBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline, _Parent);
                // Handlers are attached before loading here, so events raised by the Load calls
                // below already reach this item.
                item.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                item.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                item.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;
                item.IsReadingFromEquipment = false;
                item.Position104 = configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Position104;
                // Both criterion loads take the same Address and Criterion and differ only in the
                // bit passed; the same two bits are loaded again below through Load0Bit104 and
                // Load1Bit104.
                item.LoadCriterion104Bit0(configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Address, configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Criterion, configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Bit0);
                item.LoadCriterion104Bit1(configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Address, configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Criterion, configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Bit1);
                // The saved Type value is passed to LoadType and the saved Cot value to LoadCot.
                item.LoadType(configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Type);
                item.LoadCot(configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Cot);
                item.Load0Bit104(configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Bit0);
                item.Load1Bit104(configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Bit1);                
                _ConfigurationAtomSubItem104Binary.Add(item);
            }
        }

        /// <summary>
        /// Handles one read response. On error it shows the error area with ErrorDescription, so
        /// DataConfigurationItem must be non-null even on error. On success it adds items from
        /// _Data104Binary only while fewer than sixteen successful responses have been taken, then
        /// shows the items. Numbering comes from _PositionIterator.
        /// </summary>
        public void LoadRead(CommandResponse response, ushort elements)
        {
            try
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
                    if (_ConfigurationAtomSubItem104Binary == null)
                    {
                        // Assigned through the property so a bound view receives the new
                        // collection.
                        ConfigurationAtomSubItemList104BinaryBusinessG = new ObservableCollection<ConfigurationAtomSubItem104BinaryBusinessGViewModel>();
                    }

                    // From the seventeenth successful response on, nothing is added, but the
                    // counter still advances and the items area is still made visible.
                    if (_PositionIterator < 16)
                    {
                        for (int i = 0; i < response.DataConfigurationItem._Data104Binary.Count(); i++)
                        {
                            // Null entries are skipped but i still advances, so their positions
                            // stay empty: if entry 4 of the second response is null, entry 5 still
                            // gets 22.
                            if (response.DataConfigurationItem._Data104Binary[i] != null)
                            {
                                var item = new ConfigurationAtomSubItem104BinaryBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline, _Parent);
                                // The flag stays true through every Load call and the Add, and is
                                // cleared only once the item is in the list.
                                item.IsReadingFromEquipment = true;
                                item.Address = response.DataConfigurationItem._Data104Binary[i].Address;
                                item.LoadCriterion104Bit0(response.DataConfigurationItem._Data104Binary[i].Address, response.DataConfigurationItem._Data104Binary[i].Criterion, response.DataConfigurationItem._Data104Binary[i].BitCriterion0);
                                item.LoadCriterion104Bit1(response.DataConfigurationItem._Data104Binary[i].Address, response.DataConfigurationItem._Data104Binary[i].Criterion, response.DataConfigurationItem._Data104Binary[i].BitCriterion1);
                                item.LoadType(response.DataConfigurationItem._Data104Binary[i].Address, null, response.DataConfigurationItem._Data104Binary[i].Type);
                                item.LoadCot(response.DataConfigurationItem._Data104Binary[i].Address, null, response.DataConfigurationItem._Data104Binary[i].Cot);
                                // IOA is loaded only on this read path.
                                item.LoadIOA(response.DataConfigurationItem._Data104Binary[i].IOA);
                                // Each response gets a block of 16 positions, starting at 1: the
                                // first response with i = 0 gives 1, and the third response
                                // (counter 2) with i = 3 gives 36. A response with more than 16
                                // entries would reuse numbers from the next block.
                                item.Position104 = (ushort)(i + (_PositionIterator * 16) + 1);
                                // Handlers are attached only after all values are loaded, so
                                // events raised during loading are not seen here.
                                item.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                                item.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                                item.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;
                                _ConfigurationAtomSubItem104Binary.Add(item);
                                item.IsReadingFromEquipment = false;
                            }
                        }
                        _PositionIterator += 1;
                    }
                    else
                    {
                        _PositionIterator += 1;
                    }

                    VisibilityConfigurationItem = Visibility.Visible;

                    // The whole-list notification fires once the count reaches two less than
                    // IEC103Binarys: with 32 it fires at 30 items, and again on every later
                    // response.
                    if (_ConfigurationAtomSubItem104Binary.Count() >= _EquipmentData.ProductionEquipmentVersion.IEC103Binarys - 2)
                    {
                        RaisePropertyChanged("ConfigurationAtomSubItemList104BinaryBusinessG");
                    }
                }
                IsSpin = false;
            }
            catch (Exception)
            {
                // Rethrows with the original stack; when an exception escapes, the IsSpin
                // assignment above is skipped and the spinner keeps showing.
                throw;
            }
        }

        /// <summary>
        /// Returns to the items view after a write only when the item's Type text equals the 104
        /// binary identifier; for other types the state is left as it was.
        /// </summary>
        public void LoadWrite(CommandResponse response)
        {
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom104Binary)
            {
                IsSpin = false;
                VisibilityConfigurationItem = Visibility.Visible;
                VisibilityConfigurationItemError = Visibility.Collapsed;
                MessageProgress = Properties.Resources.XamlWindowConfigurationsProgress1;
            }
        }

        /// <summary>
        /// Ends in the same state as LoadWrite, without the type check.
        /// </summary>
        public void NotLoadDefaultConfiguration()
        {
            IsSpin = false;
            VisibilityConfigurationItem = Visibility.Visible;
            VisibilityConfigurationItemError = Visibility.Collapsed;
            MessageProgress = Properties.Resources.XamlWindowConfigurationsProgress1;
        }

        /// <summary>
        /// Turns the spinner off and sets the error text; in LoadRead's error branch this repeats
        /// the MessageError set just before it.
        /// </summary>
        public void LoadConfigurationItemError(string error)
        {
            IsSpin = false;
            MessageError = error;
        }

        /// <summary>
        /// Puts the panel back into the loading state with the second progress message, hiding both
        /// the items and the error.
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
        /// Asks listeners to close this panel with the item's Id and false; with no subscriber,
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
        /// Shows the warning icon and tooltip marking the item as edited; it is called only from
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
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom104Binary)
            {
                // Counts over the whole list each time, so the value equals the number of sub
                // items currently flagged.
                _AmountUserUpdates = _ConfigurationAtomSubItem104Binary
                    .Where(x => x.UserUpdate).Count();
                ChangeStatus();
            }
            if (ConfigurationAtomItemListUserUpdated != null)
            {
                // Forwards the event with this item as sender and the original args.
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
            // Cleared while a drop-down is open; the close handler sets it back.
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
