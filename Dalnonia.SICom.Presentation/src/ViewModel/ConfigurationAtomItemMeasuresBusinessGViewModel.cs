/*
 * Drives one collapsible configuration panel whose rows are measure sub-item view models, each
 * holding one measure value. Rows come from a saved file model through
 * LoadConfigurationSubItemMeasuresViewModels, or accumulate over successive read responses through
 * LoadRead. LoadRead accepts at most one response per entry of the equipment's MeasuresGroup,
 * numbers rows continuously across responses and names each row after the equipment measure whose
 * Index is one less than its position. LoadProgress turns the spinner on; LoadRead, LoadWrite,
 * NotLoadDefaultConfiguration or an error call turn it off and choose content or error. Row edits
 * and drop-down events are counted and re-raised through this object's events.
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
    public class ConfigurationAtomItemMeasuresBusinessGViewModel : ViewModelBase
    {
        #region Attributes

        /// <summary>
        /// Supplies Measures for row names and MeasuresGroup for the read limit, and is handed to
        /// every row.
        /// </summary>
        private EquipmentData _EquipmentData;
        private ObservableCollection<ConfigurationAtomSubItemMeasuresBusinessGViewModel> _ConfigurationAtomSubItemMeasure;
        /// <summary>
        /// Hidden until ChangeStatus shows the warning after a counted row edit.
        /// </summary>
        private Visibility _VisibilityStatus = Visibility.Hidden;
        /// <summary>
        /// True from construction so the spinner runs until a load finishes; an exception inside
        /// LoadRead skips turning it off.
        /// </summary>
        private bool _IsSpin = true;
        /// <summary>
        /// Panels start collapsed until a load picks content or error.
        /// </summary>
        private Visibility _VisibilityConfigurationItem = Visibility.Collapsed;
        private Visibility _VisibilityConfigurationItemError = Visibility.Collapsed;
        private bool _IsExpanded = true;
        /// <summary>
        /// Cleared while any row drop-down is open and set again when one closes.
        /// </summary>
        private bool _Fix = true;
        private string _MessageProgress;
        public string _MessageError;
        private int _AmountErrors;
        /// <summary>
        /// Recomputed from the rows' UserUpdate flags on each counted edit.
        /// </summary>
        private int _AmountUserUpdates;
        private bool _Offline;
        private string _ImageStatus;
        private string _ImageToolTip;
        /// <summary>
        /// Number of accepted LoadRead calls so far; once it reaches the MeasuresGroup count, later
        /// responses add no rows. Nothing in this class resets it.
        /// </summary>
        private int _PositionIterator;
        /// <summary>
        /// Lazily created by the CloseConfigurationCommand getter.
        /// </summary>
        private RelayCommand _CloseConfigurationCommand;

        #endregion

        #region Constructor

        // Constructor
        public ConfigurationAtomItemMeasuresBusinessGViewModel(EquipmentData equpimentData, ConfigurationAtomItem configurationAtomItem, bool offline)
        {
            _Offline = offline;

            _EquipmentData = equpimentData;

            // Header
            Position = configurationAtomItem.Position;
            // Idle progress text; LoadProgress replaces it with Progress2.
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
        /// Fixed at construction; supplies the Type tested by LoadWrite and edit counting, and the
        /// Id sent on close.
        /// </summary>
        public ConfigurationAtomItem SelectedConfigurationAtomItem { private set; get; }

        public bool IsLoaded { get; set; }

        /// <summary>
        /// Set by every row edit and never cleared here.
        /// </summary>
        public bool UserUpdated { get; set; }

        /// <summary>
        /// Load methods append to the backing field without the setter, so LoadRead raises this
        /// notification explicitly.
        /// </summary>
        public ObservableCollection<ConfigurationAtomSubItemMeasuresBusinessGViewModel> ConfigurationAtomSubItemListMeasuresBusinessG
        {
            get
            {
                return _ConfigurationAtomSubItemMeasure;
            }
            set
            {
                _ConfigurationAtomSubItemMeasure = value;
                RaisePropertyChanged("ConfigurationAtomSubItemListMeasuresBusinessG");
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
        /// Ignores its parameter and only calls CloseConfiguration.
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
        /// Row drop-down events are re-raised with this view model as sender.
        /// </summary>
        public event EventHandler ConfigurationAtomItemListDropDownOpen;
        public event EventHandler ConfigurationAtomItemListDropDownClose;
        public event EventHandler<ConfigurationAtomItemEventArgs> ConfigurationAtomItemListClose;

        #endregion

        #region Functions

        // Functions
        public void LoadConfigurationSubItemMeasuresViewModels(ConfigurationAtomItemFileModel configurationAtomItemFileModel)
        {
            // Appends to any existing list, so repeated calls accumulate rows.
            if (_ConfigurationAtomSubItemMeasure == null)
            {
                _ConfigurationAtomSubItemMeasure = new ObservableCollection<ConfigurationAtomSubItemMeasuresBusinessGViewModel>();
            }
            ConfigurationAtomSubItemMeasuresBusinessGViewModel nodo;
            // One row per file entry with its stored position; the stored value is cast to float
            // before LoadValue. Unlike LoadRead, no measure name is looked up and no Internal
            // check is made.
            for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItemMeasure.Count(); i++)
            {
                nodo = new ConfigurationAtomSubItemMeasuresBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                // Handlers go on before the value is loaded, with IsReadingFromEquipment already
                // false.
                nodo.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                nodo.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                nodo.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;
                nodo.IsReadingFromEquipment = false;
                nodo.Position = configurationAtomItemFileModel.ConfigurationAtomSubItemMeasure[i].Position;
                nodo.LoadValue((float)configurationAtomItemFileModel.ConfigurationAtomSubItemMeasure[i].Value);
                _ConfigurationAtomSubItemMeasure.Add(nodo);
            }
        }

        public void LoadRead(CommandResponse response, ushort elements)
        {
            // The catch rethrows unchanged, so any exception reaches the caller and skips the
            // spinner reset at the end.
            try
            {
                // Error responses show the error panel and do not advance _PositionIterator.
                if (response.Error)
                {
                    this.VisibilityConfigurationItemError = Visibility.Visible;
                    this.VisibilityConfigurationItem = Visibility.Collapsed;

                    // Rows already in the list stay; only the message and panel visibility change.
                    MessageError = response.DataConfigurationItem.ErrorDescription;
                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    ConfigurationAtomSubItemMeasuresBusinessGViewModel nodo;

                    if (_ConfigurationAtomSubItemMeasure == null)
                    {
                        _ConfigurationAtomSubItemMeasure = new ObservableCollection<ConfigurationAtomSubItemMeasuresBusinessGViewModel>();
                    }

                    // Limits accepted responses to the group count: with 3 groups, the first three
                    // non-error responses add rows and a fourth only stops the spinner.
                    if (_PositionIterator < _EquipmentData.MeasuresGroup.Count())
                    {
                        // Null entries are skipped and take no position.
                        for (int i = 0; i < response.DataConfigurationItem._DataMeasures.Count(); i++)
                        {
                            if (response.DataConfigurationItem._DataMeasures[i] != null)
                            {
                                nodo = new ConfigurationAtomSubItemMeasuresBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);

                                nodo.IsReadingFromEquipment = true;
                                // Rows start editable and are locked only if the measure turns out
                                // to be Internal.
                                nodo.IsEnabledValueChange = true;
                                nodo.LoadValue(response.DataConfigurationItem._DataMeasures[i].Value);

                                // Positions continue from the last row, so numbering runs across
                                // responses: a first response of 4 entries gives 1 to 4, and a
                                // second of 3 gives 5 to 7. The i + 1 branch is used only while
                                // the list is empty, so if entry 0 is null and entry 1 is not, the
                                // first row gets 2.
                                if (_ConfigurationAtomSubItemMeasure.LastOrDefault() != null)
                                {
                                    nodo.Position = (ushort)(_ConfigurationAtomSubItemMeasure.LastOrDefault().Position + 1);
                                }
                                else
                                {
                                    nodo.Position = (ushort)(i + 1);
                                }

                                try
                                {
                                    // The row at position 5 takes the name of the measure with
                                    // Index 4; if no measure has that index, FirstOrDefault
                                    // returns null, reading Name throws, and the catch below
                                    // handles the row.
                                    nodo.MeasureName = _EquipmentData.Measures.Where(x => x.Index == (nodo.Position - 1)).FirstOrDefault().Name;

                                    // A measure named exactly Internal gets a zero value and
                                    // cannot be edited.
                                    if (nodo.MeasureName == "Internal")
                                    {
                                        nodo.IsEnabledValueChange = false;
                                        nodo.Value = 0;
                                    }

                                    // Handlers are attached only on this path.
                                    nodo.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                                    nodo.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                                    nodo.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;
                                    _ConfigurationAtomSubItemMeasure.Add(nodo);
                                }
                                catch (Exception)
                                {
                                    // Fallback for rows with no matching measure: shown as
                                    // Internal, zeroed and locked, and added without handlers, so
                                    // this view model receives no edits or drop-down events from
                                    // them.
                                    nodo.MeasureName = "Internal";
                                    nodo.Value = 0;
                                    nodo.IsEnabledValueChange = false;
                                    _ConfigurationAtomSubItemMeasure.Add(nodo);
                                }
                                // Cleared for both paths, after the row is in the list.
                                nodo.IsReadingFromEquipment = false;
                            }
                        }
                        // Content is shown and bindings notified once per accepted response, after
                        // all its rows are added.
                        this.VisibilityConfigurationItem = Visibility.Visible;
                        RaisePropertyChanged("ConfigurationAtomSubItemListMeasuresBusinessG");
                        // Incremented only here, after the response's rows are added.
                        _PositionIterator++;
                    }
                }
                // Reached for error, accepted and over-limit responses alike.
                this.IsSpin = false;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public void LoadWrite(CommandResponse response)
        {
            // Only the measure item type ends the busy state here; other types leave the panel
            // unchanged.
            if (this.SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomMeasure)
            {
                this.IsSpin = false;
                this.VisibilityConfigurationItem = Visibility.Visible;
                this.VisibilityConfigurationItemError = Visibility.Collapsed;

                // Limpiando cargando...
                this.MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            }
        }
        /// <summary>
        /// Unconditional version of the LoadWrite reset.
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
        /// Sets only spinner and message; LoadRead switches the panels before calling it.
        /// </summary>
        public void LoadConfigurationItemError(string error)
        {
            this.IsSpin = false;
            this.MessageError = error;
        }
        /// <summary>
        /// Busy state: spinner, Progress2 text, both panels collapsed.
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
            // The local copy keeps an unsubscribe between check and call from causing a null
            // invocation.
            EventHandler<ConfigurationAtomItemEventArgs> onTimerEvent = ConfigurationAtomItemListClose;
            if (onTimerEvent != null) onTimerEvent(this, new ConfigurationAtomItemEventArgs(SelectedConfigurationAtomItem.Id, false));
        }

        #endregion

        #region Event functions

        /// <summary>
        /// Warning icon and tooltip mark that user changes are pending.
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

            // Counted only when the item Type matches the measure identifier; for example, three
            // rows with UserUpdate true out of eight gives 3.
            if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomMeasure)
            {
                _AmountUserUpdates = _ConfigurationAtomSubItemMeasure.Where(x => x.UserUpdate == true).Count();
                ChangeStatus();

            }
            // Forwarded in every case with the row's EventArgs.
            EventHandler onTimerEvent = ConfigurationAtomItemListUserUpdated;
            if (onTimerEvent != null) onTimerEvent(this, e);
        }
        private void ConfigurationSubItemList_DropDownOpen(object sender, EventArgs e)
        {
            // Fix stays false while a row's drop-down is open.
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
