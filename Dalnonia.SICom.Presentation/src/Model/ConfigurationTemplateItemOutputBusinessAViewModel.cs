/*
 * Presents one output item of a configuration template for editing: four state slots, each with a
 * chosen state and a chosen state item, plus a logic gate and a pulse time. Every edit is written
 * straight into the ConfigurationFileItemTemplateOutput passed to the constructor, which is both
 * the source InitData reads saved selections from and the place edits land. The constructor only
 * sets defaults and the output description, so InitData must run before the lists and selections
 * are filled, and it ends by raising LoadedItem. Edits raise ChangedItem, and the nine drop-down
 * flags all report through the shared DropDownOpen and DropDownClose events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// Every settable property raises its notification through the base class's
    /// RaisePropertyChanged with its own name as a string, so renaming a property means renaming
    /// that string too.
    /// </summary>
    public class ConfigurationTemplateItemOutputBusinessAViewModel : ViewModelBase
    {
        /// <summary>
        /// Template record edited in place: the state, item, gate and pulse setters write into it,
        /// and the Load methods read saved selections from it.
        /// </summary>
        private ConfigurationFileItemTemplateOutput _ConfigurationFileItemTemplate;
        /// <summary>
        /// Source of the states and logic gates offered in the lists; it is also handed to each
        /// ConfigurationStateModel that LoadStates builds.
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Only read here, for the Id, the names and the output type.
        /// </summary>
        private ConfigurationItem _ConfigurationItem;
        /// <summary>
        /// Stores the three inputs and sets defaults; no list is built until InitData runs, so
        /// States, LogicDoors and the selections stay null until then. ConfigurationItemOutput of
        /// the given item is read at once, so it must not be null.
        /// </summary>
        public ConfigurationTemplateItemOutputBusinessAViewModel(ConfigurationItem configurationItem, EquipmentData equipmentData, ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput)
        {
            _ConfigurationFileItemTemplate = configurationFileItemTemplateOutput;
            // Title, text and output panels start hidden; InitData later shows only the right
            // title and the output panel.
            VisisbilityTitleLeft = Visibility.Collapsed;
            VisisbilityTitleRight = Visibility.Collapsed;
            VisibilityItemText = Visibility.Collapsed;
            VisibilityItemOutputPL = Visibility.Collapsed;
            Fix = true;
            IsLoaded = false;
            _EquipmentData = equipmentData;
            _ConfigurationItem = configurationItem;
            // OutputType is an int, so each enum member is cast for comparison; any value other
            // than Led, Output or Logic gets the same title as Output.
            switch (_ConfigurationItem.ConfigurationItemOutput.OutputType)
            {
                case (int)ConfigurationItemOutputType.Led:
                    OutputDescription = Presentation.Properties.Resources.TitleLed;
                    break;
                case (int)ConfigurationItemOutputType.Output:
                    OutputDescription = Presentation.Properties.Resources.TitleOutput;
                    break;
                case (int)ConfigurationItemOutputType.Logic:
                    OutputDescription = Presentation.Properties.Resources.TitleLogical;
                    break;
                default:
                    OutputDescription = Presentation.Properties.Resources.TitleOutput;
                    break;
            }
        }
        /// <summary>
        /// Builds the lists in a fixed order: states and their items, then logic gates, then the
        /// pulse time. ChangedItem can be raised several times during this call: whenever a saved
        /// item or gate is matched, and always once more by LoadTimePulse, all before LoadedItem.
        /// </summary>
        public void InitData()
        {
            LoadStates();
            LoadLogicDoors();
            LoadTimePulse();
            // VisisbilityTitleLeft and VisibilityItemText are not touched here, so they keep the
            // collapsed value from the constructor unless a caller changed them.
            VisisbilityTitleRight = Visibility.Visible;
            VisibilityItemOutputPL = Visibility.Visible;
            // Raised last, so handlers see every list and selection already in place.
            if (LoadedItem != null)
                LoadedItem(this, new EventArgs());
        }
        public int Id
        {
            get
            {
                return _ConfigurationItem.Id;
            }
        }
        public string ItemName
        {
            get
            {
                return _ConfigurationItem.Name;
            }
        }
        public string TranslatedName
        {
            get
            {
                // Reads NameTranlated as it stands, with no fallback to Name.
                return _ConfigurationItem.NameTranlated;
            }
        }
        /// <summary>
        /// Starts false in the constructor and is changed nowhere in this class, InitData included,
        /// so it only reflects what callers set.
        /// </summary>
        public bool IsLoaded { get; set; }
        /// <summary>
        /// Fixed once by the constructor from the output type; the private setter keeps it
        /// read-only for the view.
        /// </summary>
        public string OutputDescription { get; private set; }
        /// <summary>
        /// Returns the instance given to the constructor.
        /// </summary>
        public ConfigurationItem SelectedConfigurationItem
        {
            get
            {
                return _ConfigurationItem;
            }
        }
        #region State
        /// <summary>
        /// After LoadStates, index 0 is the not-assigned entry and the rest come from
        /// EquipmentData.States; the same list serves all four slots.
        /// </summary>
        private List<ConfigurationStateModel> _States;
        /// <summary>
        /// Assigning a new list here only notifies the view; none of the four slot selections is
        /// re-matched against it.
        /// </summary>
        public List<ConfigurationStateModel> States
        {
            get
            {
                return _States;
            }
            set
            {
                _States = value;
                base.RaisePropertyChanged("States");
            }
        }
        /// <summary>
        /// One selected state per slot. The Load methods write these fields directly, which skips
        /// the setters' side effects; the view goes through the setters.
        /// </summary>
        private ConfigurationStateModel _SelectedFirstConfigurationStateModel;
        private ConfigurationStateModel _SelectedSecondConfigurationStateModel;
        private ConfigurationStateModel _SelectedThirdConfigurationStateModel;
        private ConfigurationStateModel _SelectedFourthConfigurationStateModel;
        public ConfigurationStateModel SelectedFirstState
        {
            get { return _SelectedFirstConfigurationStateModel; }
            // value must not be null, since its StateGuid is read at once. Per change: the guid
            // goes to the template, the item list is rebuilt and its first item selected,
            // CheckAllStates may reset the gate, and ChangedItem fires last. One change can
            // therefore raise ChangedItem up to three times.
            set
            {
                _SelectedFirstConfigurationStateModel = value;
                _ConfigurationFileItemTemplate.StateOne = value.StateGuid;
                base.RaisePropertyChanged("SelectedFirstState");
                UpdateFirstState();
                CheckAllStates();
                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        public ConfigurationStateModel SelectedSecondState
        {
            get { return _SelectedSecondConfigurationStateModel; }
            // Same sequence as SelectedFirstState, writing StateTwo and rebuilding the second item
            // list.
            set
            {
                _SelectedSecondConfigurationStateModel = value;
                _ConfigurationFileItemTemplate.StateTwo = value.StateGuid;
                base.RaisePropertyChanged("SelectedSecondState");
                UpdateSecondState();
                CheckAllStates();
                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        public ConfigurationStateModel SelectedThirdState
        {
            get { return _SelectedThirdConfigurationStateModel; }
            // Same sequence as SelectedFirstState, writing StateThree and rebuilding the third
            // item list.
            set
            {
                _SelectedThirdConfigurationStateModel = value;
                _ConfigurationFileItemTemplate.StateThree = value.StateGuid;
                base.RaisePropertyChanged("SelectedThirdState");
                UpdateThirdState();
                CheckAllStates();
                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        public ConfigurationStateModel SelectedFourthState
        {
            get { return _SelectedFourthConfigurationStateModel; }
            // Same sequence as SelectedFirstState, writing StateFour and rebuilding the fourth
            // item list.
            set
            {
                _SelectedFourthConfigurationStateModel = value;
                _ConfigurationFileItemTemplate.StateFour = value.StateGuid;
                base.RaisePropertyChanged("SelectedFourthState");
                UpdateFourthState();
                CheckAllStates();
                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion
        #region StateItem
        /// <summary>
        /// Item list per slot, taken from the selected state's StateItemModels after
        /// LoadStateItemModels has run on that state.
        /// </summary>
        private ObservableCollection<ConfigurationStateItemModel> _FirstStateItems;
        private ObservableCollection<ConfigurationStateItemModel> _SecondStateItems;
        private ObservableCollection<ConfigurationStateItemModel> _ThirdStateItems;
        private ObservableCollection<ConfigurationStateItemModel> _FourthStateItems;
        public ObservableCollection<ConfigurationStateItemModel> FirstStateItems
        {
            get
            {
                return _FirstStateItems;
            }
            set
            {
                _FirstStateItems = value;
                base.RaisePropertyChanged("FirstStateItems");
            }
        }
        public ObservableCollection<ConfigurationStateItemModel> SecondStateItems
        {
            get
            {
                return _SecondStateItems;
            }
            set
            {
                _SecondStateItems = value;
                base.RaisePropertyChanged("SecondStateItems");
            }
        }
        public ObservableCollection<ConfigurationStateItemModel> ThirdStateItems
        {
            get
            {
                return _ThirdStateItems;
            }
            set
            {
                _ThirdStateItems = value;
                base.RaisePropertyChanged("ThirdStateItems");
            }
        }
        public ObservableCollection<ConfigurationStateItemModel> FourthStateItems
        {
            get
            {
                return _FourthStateItems;
            }
            set
            {
                _FourthStateItems = value;
                base.RaisePropertyChanged("FourthStateItems");
            }
        }
        /// <summary>
        /// Selected item per slot; because the setters ignore null, each stays null only until its
        /// first non-null assignment.
        /// </summary>
        private ConfigurationStateItemModel _SelectedFirstConfigurationStateItemModel;
        private ConfigurationStateItemModel _SelectedSecondConfigurationStateItemModel;
        private ConfigurationStateItemModel _SelectedThirdConfigurationStateItemModel;
        private ConfigurationStateItemModel _SelectedFourthConfigurationStateItemModel;
        public ConfigurationStateItemModel SelectedFirstStateItem
        {
            get
            {
                return _SelectedFirstConfigurationStateItemModel;
            }
            set
            {
                // A null value, which FirstOrDefault returns for an empty list or an unmatched
                // saved guid, is ignored entirely: the field, StateOneItem in the template and
                // ChangedItem are all left as they were.
                if (value != null)
                {
                    _SelectedFirstConfigurationStateItemModel = value;
                    base.RaisePropertyChanged("SelectedFirstStateItem");
                    // An item with no Position stores null in the template instead of its guid, so
                    // choosing such an item clears the saved item.
                    if (value.Position != null)
                        _ConfigurationFileItemTemplate.StateOneItem = value.StateItemGuid;
                    else
                        _ConfigurationFileItemTemplate.StateOneItem = null;
                    if (ChangedItem != null)
                        ChangedItem(this, new EventArgs());
                }

            }
        }
        public ConfigurationStateItemModel SelectedSecondStateItem
        {
            get
            {
                return _SelectedSecondConfigurationStateItemModel;
            }
            set
            {
                // Same rules as SelectedFirstStateItem, writing StateTwoItem.
                if (value != null)
                {
                    _SelectedSecondConfigurationStateItemModel = value;
                    base.RaisePropertyChanged("SelectedSecondStateItem");
                    if (value.Position != null)
                        _ConfigurationFileItemTemplate.StateTwoItem = value.StateItemGuid;
                    else
                        _ConfigurationFileItemTemplate.StateTwoItem = null;
                    if (ChangedItem != null)
                        ChangedItem(this, new EventArgs());
                }
            }
        }
        public ConfigurationStateItemModel SelectedThirdStateItem
        {
            get
            {
                return _SelectedThirdConfigurationStateItemModel;
            }
            set
            {
                // Same rules as SelectedFirstStateItem, writing StateThreeItem.
                if (value != null)
                {
                    _SelectedThirdConfigurationStateItemModel = value;
                    base.RaisePropertyChanged("SelectedThirdStateItem");
                    if (value.Position != null)
                        _ConfigurationFileItemTemplate.StateThreeItem = value.StateItemGuid;
                    else
                        _ConfigurationFileItemTemplate.StateThreeItem = null;
                    if (ChangedItem != null)
                        ChangedItem(this, new EventArgs());
                }
            }
        }
        public ConfigurationStateItemModel SelectedFourthStateItem
        {
            get
            {
                return _SelectedFourthConfigurationStateItemModel;
            }
            set
            {
                // Same rules as SelectedFirstStateItem, writing StateFourItem.
                if (value != null)
                {
                    _SelectedFourthConfigurationStateItemModel = value;
                    base.RaisePropertyChanged("SelectedFourthStateItem");
                    if (value.Position != null)
                        _ConfigurationFileItemTemplate.StateFourItem = value.StateItemGuid;
                    else
                        _ConfigurationFileItemTemplate.StateFourItem = null;
                    if (ChangedItem != null)
                        ChangedItem(this, new EventArgs());
                }
            }
        }
        #endregion
        #region LogicDoor
        /// <summary>
        /// After LoadLogicDoors, the first entry is the not-assigned gate, built with value 0, the
        /// Empty.png image and a false time flag, followed by one entry per gate in EquipmentData.
        /// </summary>
        private List<LogicDoorModel> _LogicDoors;
        public List<LogicDoorModel> LogicDoors
        {
            get
            {
                return _LogicDoors;
            }
            set
            {
                _LogicDoors = value;
                base.RaisePropertyChanged("LogicDoors");
            }
        }
        private LogicDoorModel _SelectedLogicDoor;
        public LogicDoorModel SelectedLogicDoor
        {
            get
            {
                return _SelectedLogicDoor;
            }
            set
            {
                
                // Even a null value replaces the stored selection, yet it raises no notification
                // and leaves the template, IsEnabledTimePulse and ChangedItem untouched.
                // LoadLogicDoors passes null when the saved gate guid matches no entry.
                _SelectedLogicDoor = value;
                // The gate guid is written to the template only when a gate is assigned.
                if (value != null)
                {
                    _ConfigurationFileItemTemplate.LogicGate = value.LogicDoorGuid;
                    base.RaisePropertyChanged("SelectedLogicDoor");
                    // The gate controls whether the pulse time can be edited: a gate whose
                    // TimeEnabled is false turns editing off but keeps the stored TimePulse value.
                    IsEnabledTimePulse = value.TimeEnabled;
                    if (ChangedItem != null)
                        ChangedItem(this, new EventArgs());
                }
            }
        }
        #endregion
        #region TimePulse
        /// <summary>
        /// Set only from the selected gate; it does not change what TimePulse stores.
        /// </summary>
        private bool _IsEnabledTimePulse;
        public bool IsEnabledTimePulse
        {
            get
            {
                return _IsEnabledTimePulse;
            }
            set
            {
                _IsEnabledTimePulse = value;
                base.RaisePropertyChanged("IsEnabledTimePulse");
            }
        }
        /// <summary>
        /// Has no backing field, so reads and writes go straight to the template. As a ushort it
        /// ranges from 0 to 65535.
        /// </summary>
        public ushort TimePulse
        {
            get
            {
                return _ConfigurationFileItemTemplate.TimePulse;
            }
            set
            {
                // Every assignment notifies and raises ChangedItem, even when the value is
                // unchanged.
                _ConfigurationFileItemTemplate.TimePulse = value;
                base.RaisePropertyChanged("TimePulse");
                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion
        private Visibility _VisibilityItemText;
        /// <summary>
        /// Starts collapsed, and InitData leaves it that way.
        /// </summary>
        public Visibility VisibilityItemText
        {
            get
            {
                return _VisibilityItemText;
            }
            set
            {
                _VisibilityItemText = value;
                base.RaisePropertyChanged("VisibilityItemText");
            }
        }
        private Visibility _VisibilityItemOutputPL;
        /// <summary>
        /// Collapsed by the constructor and made visible by InitData.
        /// </summary>
        public Visibility VisibilityItemOutputPL
        {
            get
            {
                return _VisibilityItemOutputPL;
            }
            set
            {
                _VisibilityItemOutputPL = value;
                base.RaisePropertyChanged("VisibilityItemOutputPL");
            }
        }
        private Visibility _VisisbilityTitleLeft;
        /// <summary>
        /// Collapsed by the constructor and left unchanged by InitData.
        /// </summary>
        public Visibility VisisbilityTitleLeft
        {
            get
            {
                return _VisisbilityTitleLeft;
            }
            set
            {
                _VisisbilityTitleLeft = value;
                base.RaisePropertyChanged("VisisbilityTitleLeft");
            }
        }
        private Visibility _VisisbilityTitleRight;
        /// <summary>
        /// Raised once at the end of each InitData call.
        /// </summary>
        public event EventHandler LoadedItem;
        /// <summary>
        /// Raised after each edit that writes the template, and also while InitData restores saved
        /// item and gate selections and reloads the pulse time.
        /// </summary>
        public event EventHandler ChangedItem;

        /// <summary>
        /// Collapsed by the constructor and made visible by InitData.
        /// </summary>
        public Visibility VisisbilityTitleRight
        {
            get
            {
                return _VisisbilityTitleRight;
            }
            set
            {
                _VisisbilityTitleRight = value;
                base.RaisePropertyChanged("VisisbilityTitleRight");
            }
        }
        /// <summary>
        /// Only the constructor assigns it in this class, setting it to true.
        /// </summary>
        private bool _Fix;
        public bool Fix
        {
            get
            {
                return _Fix;
            }
            set
            {
                _Fix = value;
                base.RaisePropertyChanged("Fix");
            }
        }
        
        #region DropDown
        /// <summary>
        /// Shared by all nine drop-down flags; the sender is always this view model and the
        /// EventArgs carry nothing, so a handler cannot tell which list opened or closed.
        /// </summary>
        public event EventHandler DropDownOpen;
        public event EventHandler DropDownClose;
        private bool _IsDropDownFirst;
        public bool IsDropDownFirst
        {
            get
            {
                return _IsDropDownFirst;
            }
            // Every assignment raises an event, even one that repeats the current value: true
            // raises DropDownOpen, false raises DropDownClose.
            set
            {
                _IsDropDownFirst = value;
                base.RaisePropertyChanged("IsDropDownFirst");
                if (value)
                {
                    
                    if (DropDownOpen != null)
                        DropDownOpen(this, new EventArgs());
                }
                else
                {
                    if (DropDownClose != null)
                        DropDownClose(this, new EventArgs());
                }
            }
        }
        private bool _IsDropDownSecond;
        public bool IsDropDownSecond
        {
            get
            {
                return _IsDropDownSecond;
            }
            // Same open/close pattern as IsDropDownFirst.
            set
            {
                _IsDropDownSecond = value;
                base.RaisePropertyChanged("IsDropDownSecond");
                if (value)
                {
                    
                    if (DropDownOpen != null)
                        DropDownOpen(this, new EventArgs());
                }
                else
                {
                    if (DropDownClose != null)
                        DropDownClose(this, new EventArgs());
                }
            }
        }
        private bool _IsDropDownThird;
        public bool IsDropDownThird
        {
            get
            {
                return _IsDropDownThird;
            }
            set
            {
                _IsDropDownThird = value;
                base.RaisePropertyChanged("IsDropDownThird");
                if (value)
                {
                    
                    if (DropDownOpen != null)
                        DropDownOpen(this, new EventArgs());
                }
                else
                {
                    if (DropDownClose != null)
                        DropDownClose(this, new EventArgs());
                }
            }
        }
        private bool _IsDropDownFourth;
        public bool IsDropDownFourth
        {
            get
            {
                return _IsDropDownFourth;
            }
            set
            {
                _IsDropDownFourth = value;
                base.RaisePropertyChanged("IsDropDownFourth");
                if (value)
                {
                    
                    if (DropDownOpen != null)
                        DropDownOpen(this, new EventArgs());
                }
                else
                {
                    if (DropDownClose != null)
                        DropDownClose(this, new EventArgs());
                }
            }
        }
        private bool _IsDropDownFirstItem;
        public bool IsDropDownFirstItem
        {
            get
            {
                return _IsDropDownFirstItem;
            }
            // Same open/close pattern as IsDropDownFirst; the item lists and the two gate lists
            // report through the same events as the state lists.
            set
            {
                _IsDropDownFirstItem = value;
                base.RaisePropertyChanged("IsDropDownFirstItem");
                if (value)
                {
                    
                    if (DropDownOpen != null)
                        DropDownOpen(this, new EventArgs());
                }
                else
                {
                    if (DropDownClose != null)
                        DropDownClose(this, new EventArgs());
                }
            }
        }
        private bool _IsDropDownSecondItem;
        public bool IsDropDownSecondItem
        {
            get
            {
                return _IsDropDownSecondItem;
            }
            set
            {
                _IsDropDownSecondItem = value;
                base.RaisePropertyChanged("IsDropDownSecondItem");
                if (value)
                {
                    
                    if (DropDownOpen != null)
                        DropDownOpen(this, new EventArgs());
                }
                else
                {
                    if (DropDownClose != null)
                        DropDownClose(this, new EventArgs());
                }
            }
        }
        private bool _IsDropDownThirdItem;
        public bool IsDropDownThirdItem
        {
            get
            {
                return _IsDropDownThirdItem;
            }
            set
            {
                _IsDropDownThirdItem = value;
                base.RaisePropertyChanged("IsDropDownThirdItem");
                if (value)
                {
                    
                    if (DropDownOpen != null)
                        DropDownOpen(this, new EventArgs());
                }
                else
                {
                    if (DropDownClose != null)
                        DropDownClose(this, new EventArgs());
                }
            }
        }
        private bool _IsDropDownFourthItem;
        public bool IsDropDownFourthItem
        {
            get
            {
                return _IsDropDownFourthItem;
            }
            set
            {
                _IsDropDownFourthItem = value;
                base.RaisePropertyChanged("IsDropDownFourthItem");
                if (value)
                {
                    
                    if (DropDownOpen != null)
                        DropDownOpen(this, new EventArgs());
                }
                else
                {
                    if (DropDownClose != null)
                        DropDownClose(this, new EventArgs());
                }
            }
        }
        private bool _IsDropDownLogicDoor;
        public bool IsDropDownLogicDoor
        {
            get
            {
                return _IsDropDownLogicDoor;
            }
            set
            {
                _IsDropDownLogicDoor = value;
                base.RaisePropertyChanged("IsDropDownLogicDoor");
                if (value)
                {
                    
                    if (DropDownOpen != null)
                        DropDownOpen(this, new EventArgs());
                }
                else
                {
                    if (DropDownClose != null)
                        DropDownClose(this, new EventArgs());
                }
            }
        }
        private bool _IsDropDownSubLogicDoor;
        public bool IsDropDownSubLogicDoor
        {
            get
            {
                return _IsDropDownSubLogicDoor;
            }
            set
            {
                _IsDropDownSubLogicDoor = value;
                base.RaisePropertyChanged("IsDropDownSubLogicDoor");
                if (value)
                {
                    
                    if (DropDownOpen != null)
                        DropDownOpen(this, new EventArgs());
                }
                else
                {
                    if (DropDownClose != null)
                        DropDownClose(this, new EventArgs());
                }
            }
        }
        #endregion
        #region LoadMethods
        /// <summary>
        /// Assigns the template's own value back through the TimePulse setter, so the value does
        /// not change but the view is notified and ChangedItem is raised.
        /// </summary>
        private void LoadTimePulse()
        {
            TimePulse = _ConfigurationFileItemTemplate.TimePulse;
        }
        /// <summary>
        /// Rebuilds the state list from scratch on every call and then restores all four slots from
        /// the template.
        /// </summary>
        private void LoadStates()
        {
            _States = new List<ConfigurationStateModel>();
            // The not-assigned entry goes first, with null in the id and guid positions, so it is
            // the fallback each slot picks when its saved guid is missing or unknown.
            _States.Add(new ConfigurationStateModel(Properties.Resources.IdentifierNA, null, _EquipmentData, null));
            foreach (State item in _EquipmentData.States)
            {
                // A state is skipped when an entry already in the list has a Name equal to the
                // state's Name. Only the first such state's guid is then offered, so a template
                // holding a skipped duplicate's guid falls back to the not-assigned entry.
                if(_States.FirstOrDefault(x => x.Name == item.Name) == null)
                    _States.Add(new ConfigurationStateModel(item.NameTranlated, item.Id, _EquipmentData, item.Guid));
                
            }
            base.RaisePropertyChanged("States");
            // Slots load in order from one to four. Each writes its backing field directly, so the
            // state setters' item reset and CheckAllStates do not run while later slots are still
            // null.
            LoadFirstState();
            LoadSecondState();
            LoadThirdState();
            LoadFourthState();
        }
        /// <summary>
        /// Rebuilds the gate list and restores the saved gate through the SelectedLogicDoor setter.
        /// That setter also sets IsEnabledTimePulse and raises ChangedItem for any gate it finds.
        /// </summary>
        private void LoadLogicDoors()
        {
            _LogicDoors = new List<LogicDoorModel>();
            _LogicDoors.Add(new LogicDoorModel(Presentation.Properties.Resources.IdentifierNA, 0, "/SICom;component/Images/Special/Empty.png", false, null));
            foreach (LogicGate item in _EquipmentData.LogicGates)
            {
                // Image paths are component resource paths, built by appending the gate's Image
                // name to the Special images folder.
                _LogicDoors.Add(new LogicDoorModel(item.Name, item.Value, "/SICom;component/Images/Special/" + item.Image, item.Time, item.Guid));
            }
            base.RaisePropertyChanged("LogicDoors");
            // With no saved gate, the first (not-assigned) entry is selected. A saved guid that
            // matches no gate yields null, which the setter stores without writing the template.
            if (_ConfigurationFileItemTemplate.LogicGate == null)
                SelectedLogicDoor = _LogicDoors.FirstOrDefault();
            else
                SelectedLogicDoor = _LogicDoors.Where(x => x.LogicDoorGuid == _ConfigurationFileItemTemplate.LogicGate).FirstOrDefault();
        }
        /// <summary>
        /// Falls back to the first list entry, the not-assigned one, when StateOne is null or
        /// matches no state. Example: if StateOne holds a guid absent from EquipmentData.States,
        /// the slot shows the not-assigned entry, but the template keeps the old guid, because only
        /// the field is set here.
        /// </summary>
        private void LoadFirstState()
        {
            _SelectedFirstConfigurationStateModel = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplate.StateOne).FirstOrDefault() ?? _States.FirstOrDefault();
            base.RaisePropertyChanged("SelectedFirstState");
            // The chosen state's items must be loaded before the next line reads them.
            _SelectedFirstConfigurationStateModel.LoadStateItemModels();
            _FirstStateItems = _SelectedFirstConfigurationStateModel.StateItemModels;
            base.RaisePropertyChanged("FirstStateItems");
            // Goes through the setter, so a match writes StateOneItem back and raises ChangedItem.
            // No match gives null, which the setter ignores, leaving the previous item selection
            // in place.
            SelectedFirstStateItem = FirstStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplate.StateOneItem).FirstOrDefault();
            
        }
        /// <summary>
        /// Same steps as LoadFirstState for slot two, using StateTwo and StateTwoItem.
        /// </summary>
        private void LoadSecondState()
        {
            _SelectedSecondConfigurationStateModel = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplate.StateTwo).FirstOrDefault() ?? _States.FirstOrDefault();
            base.RaisePropertyChanged("SelectedSecondState");
            _SelectedSecondConfigurationStateModel.LoadStateItemModels();
            _SecondStateItems = _SelectedSecondConfigurationStateModel.StateItemModels;
            base.RaisePropertyChanged("SecondStateItems");
            SelectedSecondStateItem = SecondStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplate.StateTwoItem).FirstOrDefault();
        }
        /// <summary>
        /// Same steps as LoadFirstState for slot three, using StateThree and StateThreeItem.
        /// </summary>
        private void LoadThirdState()
        {
            _SelectedThirdConfigurationStateModel = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplate.StateThree).FirstOrDefault() ?? _States.FirstOrDefault();
            base.RaisePropertyChanged("SelectedThirdState");
            _SelectedThirdConfigurationStateModel.LoadStateItemModels();
            _ThirdStateItems = _SelectedThirdConfigurationStateModel.StateItemModels;
            base.RaisePropertyChanged("ThirdStateItems");
            SelectedThirdStateItem = ThirdStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplate.StateThreeItem).FirstOrDefault();
        }
        /// <summary>
        /// Same steps as LoadFirstState for slot four, using StateFour and StateFourItem.
        /// </summary>
        private void LoadFourthState()
        {
            _SelectedFourthConfigurationStateModel = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplate.StateFour).FirstOrDefault() ?? _States.FirstOrDefault();
            base.RaisePropertyChanged("SelectedFourthState");
            _SelectedFourthConfigurationStateModel.LoadStateItemModels();
            _FourthStateItems = _SelectedFourthConfigurationStateModel.StateItemModels;
            base.RaisePropertyChanged("FourthStateItems");
            SelectedFourthStateItem = FourthStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplate.StateFourItem).FirstOrDefault();
        }
        #endregion


        /// <summary>
        /// Runs from the SelectedFirstState setter after the new state is stored. Unlike
        /// LoadFirstState, it ignores the saved item and selects the first item of the new list,
        /// which overwrites StateOneItem. An empty list leaves the old item selected and saved,
        /// since the item setter ignores null.
        /// </summary>
        private void UpdateFirstState()
        {
            _SelectedFirstConfigurationStateModel.LoadStateItemModels();
            _FirstStateItems = _SelectedFirstConfigurationStateModel.StateItemModels;
            base.RaisePropertyChanged("FirstStateItems");
            SelectedFirstStateItem = FirstStateItems.FirstOrDefault();
        }
        /// <summary>
        /// Same as UpdateFirstState for slot two, overwriting StateTwoItem with the first item of
        /// the new list.
        /// </summary>
        private void UpdateSecondState()
        {
            _SelectedSecondConfigurationStateModel.LoadStateItemModels();
            _SecondStateItems = _SelectedSecondConfigurationStateModel.StateItemModels;
            base.RaisePropertyChanged("SecondStateItems");
            SelectedSecondStateItem = SecondStateItems.FirstOrDefault();
        }
        /// <summary>
        /// Same as UpdateFirstState for slot three, overwriting StateThreeItem.
        /// </summary>
        private void UpdateThirdState()
        {
            _SelectedThirdConfigurationStateModel.LoadStateItemModels();
            _ThirdStateItems = _SelectedThirdConfigurationStateModel.StateItemModels;
            base.RaisePropertyChanged("ThirdStateItems");
            SelectedThirdStateItem = ThirdStateItems.FirstOrDefault();
        }
        /// <summary>
        /// Same as UpdateFirstState for slot four, overwriting StateFourItem.
        /// </summary>
        private void UpdateFourthState()
        {
            _SelectedFourthConfigurationStateModel.LoadStateItemModels();
            _FourthStateItems = _SelectedFourthConfigurationStateModel.StateItemModels;
            base.RaisePropertyChanged("FourthStateItems");
            SelectedFourthStateItem = FourthStateItems.FirstOrDefault();
        }
        /// <summary>
        /// When all four slots hold an entry whose Name equals the not-assigned text, the gate is
        /// reset to the first gate entry. The chain stops at the first slot that differs, so a null
        /// slot throws only if every earlier slot matched. Example: slots one to three not assigned
        /// and slot four set to a real state leaves the gate unchanged.
        /// </summary>
        private void CheckAllStates()
        {
            if(_SelectedFirstConfigurationStateModel.Name == Presentation.Properties.Resources.IdentifierNA 
                && _SelectedSecondConfigurationStateModel.Name == Presentation.Properties.Resources.IdentifierNA 
                && _SelectedThirdConfigurationStateModel.Name == Presentation.Properties.Resources.IdentifierNA 
                && _SelectedFourthConfigurationStateModel.Name == Presentation.Properties.Resources.IdentifierNA)
            {
                // Goes through the setter, so the template's LogicGate, IsEnabledTimePulse and
                // ChangedItem all follow. After LoadLogicDoors, this first entry is the
                // not-assigned gate.
                SelectedLogicDoor = _LogicDoors.FirstOrDefault();
            }
        }
    }
}
