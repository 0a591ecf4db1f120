/*
 * Backs one output row of a configuration template editor. It offers an equipment's states, each
 * state's positions, its logic gates and its sub logic gates as pick lists, and writes every pick
 * (and the pulse time) into the ConfigurationFileItemTemplateOutput passed to the constructor. The
 * constructor only stores its three inputs and picks an output caption; the lists stay null until
 * InitData builds them, restores the saved picks and raises LoadedItem. After that, each setter
 * updates the output object, raises PropertyChanged for binding and raises ChangedItem for the
 * owner. Picking a state refills its positions and selects the first one, and when all four states
 * are N/A the logic gate falls back to N/A.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    ///   Represents the item of a configuration template.
    /// </summary>
    public class ConfigurationTemplateItemOutputBusinessBViewModel : ViewModelBase
    {
        #region Constructor - Destructor
        /// <summary>
        /// Only stores its arguments and sets the caption. No list or selection exists until
        /// InitData runs, so bindings to States, LogicDoors or the selected items read null before
        /// then.
        /// </summary>
        public ConfigurationTemplateItemOutputBusinessBViewModel(ConfigurationItem configurationItem,
                                                        EquipmentData equipmentData, 
                                                        ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput)
        {
            // This constructor is the only place in this class that assigns IsLoaded; after this
            // it changes only through its public setter.
            IsLoaded = false;

            _ConfigurationItem = configurationItem;
            _ConfigurationFileItemTemplateOutput = configurationFileItemTemplateOutput;
            _EquipmentData = equipmentData;

            // OutputType is stored as an int, so each case casts the enum member. A value matching
            // no member falls to default and gets the same caption as Output. For example, a Logic
            // item gets TitleLogical, and an unknown value such as 99 gets TitleOutput.
            switch (_ConfigurationItem.ConfigurationItemOutput.OutputType)
            {
                case (int)ConfigurationItemOutputType.Led:
                    OutputDescription = Resources.TitleLed;
                    break;

                case (int)ConfigurationItemOutputType.Output:
                    OutputDescription = Resources.TitleOutput;
                    break;

                case (int)ConfigurationItemOutputType.Logic:
                    OutputDescription = Resources.TitleLogical;
                    break;

                default:
                    OutputDescription = Resources.TitleOutput;
                    break;
            }
        }
        #endregion  // Constructor - Destructor

        #region Events

        /// <summary>
        /// Raised only as the last step of InitData, so a handler already sees filled lists,
        /// restored selections and the two panels made visible.
        /// </summary>
        public event EventHandler LoadedItem;

        #endregion

        #region Display properties

        /// <summary>
        /// Starts collapsed. InitData makes only VisisbilityTitleRight and VisibilityItemOutputPL
        /// visible, so this one and VisisbilityTitleLeft stay collapsed unless a caller sets them.
        /// </summary>
        private Visibility _VisibilityItemText = Visibility.Collapsed;
        /// <summary>
        /// Visibility TextBlock acordind to name of the Item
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
                // The string must match the property name exactly, or bound controls never
                // refresh. Like every setter here, it raises the event even when the new value
                // equals the old one.
                RaisePropertyChanged("VisibilityItemText");
            }
        }

        private Visibility _VisibilityItemOutputPL = Visibility.Collapsed;
        /// <summary>
        /// Visibility TextBlock acordind to name of the Item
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
                RaisePropertyChanged("VisibilityItemOutputPL");
            }
        }

        private Visibility _VisisbilityTitleLeft = Visibility.Collapsed;
        public Visibility VisisbilityTitleLeft
        {
            get
            {
                return _VisisbilityTitleLeft;
            }
            set
            {
                _VisisbilityTitleLeft = value;
                RaisePropertyChanged("VisisbilityTitleLeft");
            }
        }

        private Visibility _VisisbilityTitleRight = Visibility.Collapsed;
        public Visibility VisisbilityTitleRight
        {
            get
            {
                return _VisisbilityTitleRight;
            }
            set
            {
                _VisisbilityTitleRight = value;
                RaisePropertyChanged("VisisbilityTitleRight");
            }
        }

        /// <summary>
        /// Follows the TimeEnabled flag of whichever of SelectedLogicDoor or SelectedSubLogicDoor
        /// was given a non-null value last; nothing else in this class sets it.
        /// </summary>
        private bool _IsEnabledTimePulse = false;
        public bool IsEnabledTimePulse
        {
            get
            {
                return _IsEnabledTimePulse;
            }
            set
            {
                _IsEnabledTimePulse = value;
                RaisePropertyChanged("IsEnabledTimePulse");
            }
        }

        #endregion

        #region Properties

        public int Id
        {
            get { return _ConfigurationItem.Id; }
        }

        public string ItemName
        {
            get { return _ConfigurationItem.Name; }
        }

        public string TranslatedName
        {
            get { return _ConfigurationItem.NameTranlated; }
        }


        /// <summary>
        /// Set to false by the constructor. InitData does not change it, so its later value depends
        /// on whoever sets it through this public setter.
        /// </summary>
        public bool IsLoaded { get; set; }

        /// <summary>
        /// Fixed once by the constructor's switch on the output type; the private setter keeps it
        /// read-only to bindings.
        /// </summary>
        public string OutputDescription { get; private set; }

        public ConfigurationItem SelectedConfigurationItem
        {
            get { return _ConfigurationItem; }
        }
        #endregion

        #region States

        /// <summary>
        /// The ten IsDropDown flags all behave alike. Each stores the flag, notifies, then raises
        /// DropDownOpen for true or DropDownClose for false. Only the sender (this item) reaches
        /// the handler, so a subscriber cannot tell which drop-down moved.
        /// </summary>
        private bool _IsDropDownFirst = false;
        public bool IsDropDownFirst
        {
            get
            {
                return _IsDropDownFirst;
            }
            set
            {
                _IsDropDownFirst = value;
                RaisePropertyChanged("IsDropDownFirst");
                // The event fires on every assignment, not only on a change. Setting false twice
                // raises DropDownClose twice.
                if (value)
                {
                    // The handler is copied to a local first so that an unsubscribe between the
                    // null check and the call cannot leave a null delegate to invoke.
                    var handler = DropDownOpen;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                else
                {
                    var handler = DropDownClose;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same open/close relay as IsDropDownFirst, for the second state list.
        /// </summary>
        private bool _IsDropDownSecond = false;
        public bool IsDropDownSecond
        {
            get
            {
                return _IsDropDownSecond;
            }
            set
            {
                _IsDropDownSecond = value;
                RaisePropertyChanged("IsDropDownSecond");
                if (value)
                {
                    var handler = DropDownOpen;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                else
                {
                    var handler = DropDownClose;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same relay, for the third state list.
        /// </summary>
        private bool _IsDropDownThird = false;
        public bool IsDropDownThird
        {
            get
            {
                return _IsDropDownThird;
            }
            set
            {
                _IsDropDownThird = value;
                RaisePropertyChanged("IsDropDownThird");
                if (value)
                {
                    var handler = DropDownOpen;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                else
                {
                    var handler = DropDownClose;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same relay, for the fourth state list.
        /// </summary>
        private bool _IsDropDownFourth = false;
        public bool IsDropDownFourth
        {
            get
            {
                return _IsDropDownFourth;
            }
            set
            {
                _IsDropDownFourth = value;
                RaisePropertyChanged("IsDropDownFourth");
                if (value)
                {
                    var handler = DropDownOpen;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                else
                {
                    var handler = DropDownClose;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same relay, for the position list of the first state.
        /// </summary>
        private bool _IsDropDownFirstItem = false;
        public bool IsDropDownFirstItem
        {
            get
            {
                return _IsDropDownFirstItem;
            }
            set
            {
                _IsDropDownFirstItem = value;
                RaisePropertyChanged("IsDropDownFirstItem");
                if (value)
                {
                    var handler = DropDownOpen;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                else
                {
                    var handler = DropDownClose;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        private bool _IsDropDownSecondItem = false;
        public bool IsDropDownSecondItem
        {
            get
            {
                return _IsDropDownSecondItem;
            }
            set
            {
                _IsDropDownSecondItem = value;
                RaisePropertyChanged("IsDropDownSecondItem");
                if (value)
                {
                    var handler = DropDownOpen;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                else
                {
                    var handler = DropDownClose;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same relay, for the position list of the third state.
        /// </summary>
        private bool _IsDropDownThirdItem = false;
        public bool IsDropDownThirdItem
        {
            get
            {
                return _IsDropDownThirdItem;
            }
            set
            {
                _IsDropDownThirdItem = value;
                RaisePropertyChanged("IsDropDownThirdItem");
                if (value)
                {
                    var handler = DropDownOpen;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                else
                {
                    var handler = DropDownClose;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        private bool _IsDropDownFourthItem = false;
        public bool IsDropDownFourthItem
        {
            get
            {
                return _IsDropDownFourthItem;
            }
            set
            {
                _IsDropDownFourthItem = value;
                RaisePropertyChanged("IsDropDownFourthItem");
                if (value)
                {
                    var handler = DropDownOpen;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                else
                {
                    var handler = DropDownClose;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same relay, for the logic gate list; IsDropDownSubLogicDoor below does the same for the
        /// sub logic gate list.
        /// </summary>
        private bool _IsDropDownLogicDoor = false;
        public bool IsDropDownLogicDoor
        {
            get
            {
                return _IsDropDownLogicDoor;
            }
            set
            {
                _IsDropDownLogicDoor = value;
                RaisePropertyChanged("IsDropDownLogicDoor");
                if (value)
                {
                    var handler = DropDownOpen;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                else
                {
                    var handler = DropDownClose;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        private bool _IsDropDownSubLogicDoor = false;
        public bool IsDropDownSubLogicDoor
        {
            get
            {
                return _IsDropDownSubLogicDoor;
            }
            set
            {
                _IsDropDownSubLogicDoor = value;
                RaisePropertyChanged("IsDropDownSubLogicDoor");
                if (value)
                {
                    var handler = DropDownOpen;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
                else
                {
                    var handler = DropDownClose;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Evento producido cuando cambia alguna propiedad del model.
        /// </summary>
        public event EventHandler ChangedItem;

        /// <summary>
        /// Shared by all ten IsDropDown flags, together with DropDownClose below; both pass empty
        /// EventArgs.
        /// </summary>
        public event EventHandler DropDownOpen;

        public event EventHandler DropDownClose;
        #endregion

        #region Methods
        /// <summary>
        /// Public method for init all controls for this item.
        /// </summary>
        public void InitData()
        {
            // The order matters. LoadStates restores the four states through their backing fields,
            // so it needs no logic gate list. LoadLogicDoors then builds both gate lists, and
            // LoadTimePulse comes last. Several steps go through public setters, so ChangedItem
            // fires more than once during InitData.
            LoadStates();
            LoadLogicDoors();
            LoadTimePulse();
            // Only these two visibilities change here; the left title and item text stay as they
            // were.
            VisisbilityTitleRight = Visibility.Visible;
            VisibilityItemOutputPL = Visibility.Visible;
            // LoadedItem comes after every list and selection is in place, so a handler can read
            // any property safely.
            var handler = LoadedItem;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Load states items
        /// </summary>
        private void LoadStates()
        {
            // A fresh list is built on each call, so calling InitData again discards earlier
            // entries and any selection objects taken from them.
            _States = new List<ConfigurationStateModel>();
            // The N/A entry always sits at index 0 with a null id and a null guid. The ??
            // fallbacks in the Load methods and the null-guid match for unsaved states both depend
            // on it being first.
            _States.Add(new ConfigurationStateModel(Resources.IdentifierNA, null, _EquipmentData, null)); //adicionamos el valor por defecto.
            foreach (var item in _EquipmentData.States)
            {
                // Skips an equipment state whose Name matches the Name of an entry already in the
                // list. The check is a linear scan per state, so the loop grows quadratically with
                // the state count.
                var stateOb = _States.Where(x => x.Name == item.Name).FirstOrDefault();
                if (stateOb == null)
                {
                    _States.Add(new ConfigurationStateModel(item.NameTranlated, item.Id, _EquipmentData, item.Guid));
                }
            }
            // The list is announced before the four selections are restored, so a bound combo box
            // has its items when the selection arrives.
            RaisePropertyChanged("States");

            // Each Load method restores one slot from its own saved guid (StateOne to StateFour)
            // and its own saved position guid.
            LoadFirstState();
            LoadSecondState();
            LoadThirdState();
            LoadFourthState();
        }

        /// <summary>
        /// Load LogicDoor items
        /// </summary>
        private void LoadLogicDoors()
        {
            // The N/A gate is built with value 0, the empty image, a false time argument and a
            // null guid. That null guid lets a null saved LogicGate match it.
            _LogicDoors = new List<LogicDoorModel>();
            _LogicDoors.Add(new LogicDoorModel(Resources.IdentifierNA, 0, "/SICom;component/Images/Special/Empty.png", false, null)); //adicionamos el valor por defecto.
            foreach (var item in _EquipmentData.LogicGates)
            {
                // item.Image is appended to the Special images folder path, so it must be a name
                // relative to that folder.
                _LogicDoors.Add(new LogicDoorModel(item.Name, item.Value, "/SICom;component/Images/Special/" + item.Image, item.Time, item.Guid));
            }
            RaisePropertyChanged("LogicDoors");

            // The sub logic list is built the same way from SubLogicGates and gets its own N/A
            // entry at index 0.
            _SubLogicDoors = new List<LogicDoorModel>();
            _SubLogicDoors.Add(new LogicDoorModel(Resources.IdentifierNA, 0, "/SICom;component/Images/Special/Empty.png", false, null)); //adicionamos el valor por defecto.
            foreach (var item in _EquipmentData.SubLogicGates)
            {
                _SubLogicDoors.Add(new LogicDoorModel(item.Name, item.Value, "/SICom;component/Images/Special/" + item.Image, item.Time, item.Guid));
            }
            RaisePropertyChanged("SubLogicDoors");

            // A null saved guid selects the N/A entry. A saved guid found nowhere in the list
            // makes FirstOrDefault return null; the setter then stores null, leaves LogicGate
            // unchanged and raises nothing.
            if (_ConfigurationFileItemTemplateOutput.LogicGate == null)
            {
                SelectedLogicDoor = _LogicDoors.FirstOrDefault();
            }
            else
            {
                SelectedLogicDoor = _LogicDoors.Where(x => x.LogicDoorGuid == _ConfigurationFileItemTemplateOutput.LogicGate).FirstOrDefault();
            }

            // This runs after the main gate is restored. If it finds an entry, IsEnabledTimePulse
            // ends up reflecting the sub gate. For example, a main gate with time enabled plus an
            // N/A sub gate leaves IsEnabledTimePulse taken from the N/A entry.
            if (_ConfigurationFileItemTemplateOutput.SubLogicGate == null)
            {
                SelectedSubLogicDoor = _SubLogicDoors.FirstOrDefault();
            }
            else
            {
                SelectedSubLogicDoor = _SubLogicDoors.Where(x => x.LogicDoorGuid == _ConfigurationFileItemTemplateOutput.SubLogicGate).FirstOrDefault();
            }
        }

        /// <summary>
        /// Load TimePulse
        /// </summary>
        private void LoadTimePulse()
        {
            // Writes the stored value back through the setter. The value does not change, but
            // PropertyChanged("TimePulse") and ChangedItem are still raised.
            TimePulse = _ConfigurationFileItemTemplateOutput.TimePulse;
        }

        /// <summary>
        /// Carga el Primer estado con su primera position
        /// </summary>
        private void LoadFirstState()
        {
            // A stored StateOne guid that matches no entry in _States falls back to the N/A entry.
            // A null guid selects the N/A entry, since that entry carries a null guid.
            _SelectedFirstConfigurationStateModel = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateOne).FirstOrDefault() ?? _States.FirstOrDefault();
            // The state was assigned through its backing field, not the SelectedFirstState setter.
            // That keeps StateOne from being rewritten, keeps the saved position from being
            // replaced by the first one, and keeps CheckAllStates from running while _LogicDoors
            // is still null. It also raises no ChangedItem.
            RaisePropertyChanged("SelectedFirstState");

            // The positions are filled on demand for the chosen state before they are read.
            _SelectedFirstConfigurationStateModel.LoadStateItemModels();
            _FirstStateItems = _SelectedFirstConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("FirstStateItems");

            // Restores the saved position by guid. With no match the result is null, which the
            // setter ignores, so the selection stays as it was (null on a first InitData) and
            // StateOneItem keeps its stored value.
            SelectedFirstStateItem = FirstStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateOneItem).FirstOrDefault();
        }
        /// <summary>
        /// Carga el Segundo estado con su primera position
        /// </summary>
        private void LoadSecondState()
        {
            // Same restore as the first state, driven by StateTwo and StateTwoItem.
            _SelectedSecondConfigurationStateModel = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateTwo).FirstOrDefault() ?? _States.FirstOrDefault();
            RaisePropertyChanged("SelectedSecondState");

            _SelectedSecondConfigurationStateModel.LoadStateItemModels();
            _SecondStateItems = _SelectedSecondConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("SecondStateItems");

            // A position guid that is absent from this state's positions leaves the second
            // selection unset and StateTwoItem unchanged.
            SelectedSecondStateItem = SecondStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateTwoItem).FirstOrDefault();
        }
        /// <summary>
        /// Carga el Tercero estado con su primera position
        /// </summary>
        private void LoadThirdState()
        {
            // Same restore, driven by StateThree and StateThreeItem.
            _SelectedThirdConfigurationStateModel = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateThree).FirstOrDefault() ?? _States.FirstOrDefault();
            RaisePropertyChanged("SelectedThirdState");

            _SelectedThirdConfigurationStateModel.LoadStateItemModels(); 
            _ThirdStateItems = _SelectedThirdConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("ThirdStateItems");

            // A missing position guid leaves the third selection unset and StateThreeItem
            // unchanged.
            SelectedThirdStateItem = ThirdStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateThreeItem).FirstOrDefault();
        }
        /// <summary>
        /// Carga el Cuarto estado con su primera position
        /// </summary>
        private void LoadFourthState()
        {
            // Same restore, driven by StateFour and StateFourItem.
            _SelectedFourthConfigurationStateModel = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateFour).FirstOrDefault() ?? _States.FirstOrDefault();
            RaisePropertyChanged("SelectedFourthState");

            _SelectedFourthConfigurationStateModel.LoadStateItemModels();
            _FourthStateItems = _SelectedFourthConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("FourthStateItems");

            // A missing position guid leaves the fourth selection unset and StateFourItem
            // unchanged.
            SelectedFourthStateItem = FourthStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateFourItem).FirstOrDefault();
        }

        /// <summary>
        /// Update Available Positions On First State
        /// </summary>
        private void UpdateFirstState()
        {
            // Unlike LoadFirstState, this runs after a user picks a state, so it selects the first
            // position instead of the saved one; the saved position belonged to the previous
            // state.
            _SelectedFirstConfigurationStateModel.LoadStateItemModels();
            _FirstStateItems = _SelectedFirstConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("FirstStateItems");
            // When the new state has no positions, FirstOrDefault gives null and the setter
            // ignores it. The old selection and the old StateOneItem guid then remain in place.
            SelectedFirstStateItem = FirstStateItems.FirstOrDefault();
        }

        /// <summary>
        /// Update Available Positions On Second State
        /// </summary>
        private void UpdateSecondState()
        {
            // Same refresh for the second state; it selects the first position of the new state.
            _SelectedSecondConfigurationStateModel.LoadStateItemModels();
            _SecondStateItems = _SelectedSecondConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("SecondStateItems");
            SelectedSecondStateItem = SecondStateItems.FirstOrDefault();
        }

        /// <summary>
        /// Update Available Positions On Third State
        /// </summary>
        private void UpdateThirdState()
        {
            // Same refresh for the third state.
            _SelectedThirdConfigurationStateModel.LoadStateItemModels();
            _ThirdStateItems = _SelectedThirdConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("ThirdStateItems");
            SelectedThirdStateItem = ThirdStateItems.FirstOrDefault();
        }

        /// <summary>
        /// Update Available Positions On Fourth State
        /// </summary>
        private void UpdateFourthState()
        {
            // Same refresh for the fourth state.
            _SelectedFourthConfigurationStateModel.LoadStateItemModels();
            _FourthStateItems = _SelectedFourthConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("FourthStateItems");
            SelectedFourthStateItem = FourthStateItems.FirstOrDefault();
        }

        /// <summary>
        /// Run by each of the four state setters after its positions refresh. It resets only the
        /// main logic gate; the sub logic gate is left as it is.
        /// </summary>
        private void CheckAllStates()
        {
            // The test compares each state's Name text to the N/A resource, not its guid, so any
            // state whose Name equals that text counts as N/A.
            if(_SelectedFirstConfigurationStateModel.Name == Resources.IdentifierNA &&
                _SelectedSecondConfigurationStateModel.Name == Resources.IdentifierNA &&
                _SelectedThirdConfigurationStateModel.Name == Resources.IdentifierNA &&
                _SelectedFourthConfigurationStateModel.Name == Resources.IdentifierNA)
            {
                // Assigns through the setter, so the N/A gate's guid goes into LogicGate,
                // IsEnabledTimePulse follows the N/A entry and ChangedItem fires once more.
                SelectedLogicDoor = _LogicDoors.FirstOrDefault();
            }
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// Source of the states, logic gates and sub logic gates; it is also handed to every
        /// ConfigurationStateModel built in LoadStates.
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Source of Id, the two names and the output type that chooses OutputDescription.
        /// </summary>
        private ConfigurationItem _ConfigurationItem;
        /// <summary>
        /// The target of every selection setter and of TimePulse. State, position and gate picks
        /// are stored here as guids, and the pulse time as a number.
        /// </summary>
        private ConfigurationFileItemTemplateOutput _ConfigurationFileItemTemplateOutput;

        #region States
        /// <summary>
        /// Holds the N/A entry plus one entry per distinct state Name, in equipment order.
        /// </summary>
        private List<ConfigurationStateModel> _States;
        /// <summary>
        /// States
        /// </summary>
        public List<ConfigurationStateModel> States
        {
            get 
            { 
                return _States; 
            }
            // Replacing the list does not touch the four selected states, so they may no longer be
            // members of the new list.
            set
            {
                _States = value;
                RaisePropertyChanged("States");
            }
        }

        /// <summary>
        /// Built by LoadLogicDoors with the N/A gate first; CheckAllStates reads its first entry.
        /// </summary>
        private List<LogicDoorModel> _LogicDoors;
        /// <summary>
        /// LogicDoors
        /// </summary>
        public List<LogicDoorModel> LogicDoors
        {
            get 
            { 
                return _LogicDoors; 
            }
            set
            {
                _LogicDoors = value;
                RaisePropertyChanged("LogicDoors");
            }
        }

        private List<LogicDoorModel> _SubLogicDoors;
        /// <summary>
        /// LogicDoors
        /// </summary>
        public List<LogicDoorModel> SubLogicDoors
        {
            get
            {
                return _SubLogicDoors;
            }
            set
            {
                _SubLogicDoors = value;
                RaisePropertyChanged("SubLogicDoors");
            }
        }

        /// <summary>
        /// Also written directly by LoadFirstState and read by CheckAllStates and UpdateFirstState,
        /// so it must be non-null once InitData has run.
        /// </summary>
        private ConfigurationStateModel _SelectedFirstConfigurationStateModel;
        /// <summary>
        /// SelectedFirstState
        /// </summary>
        public ConfigurationStateModel SelectedFirstState
        {
            get { return _SelectedFirstConfigurationStateModel; }
            // The value must be non-null, since its StateGuid is read at once. Steps run in this
            // order: store the guid, notify, refresh the positions (which picks the first one and
            // raises ChangedItem), check for all-N/A, then raise ChangedItem again. One pick
            // therefore yields two ChangedItem events, or three if the logic gate resets.
            set
            {
                _SelectedFirstConfigurationStateModel = value;
                // Picking the N/A entry stores its null guid in StateOne.
                _ConfigurationFileItemTemplateOutput.StateOne = value.StateGuid;
                RaisePropertyChanged("SelectedFirstState");
                UpdateFirstState();
                CheckAllStates();
                var handler = ChangedItem;
                if (handler != null)
                {
                    handler(this, new EventArgs());
                }
            }
        }

        private ConfigurationStateModel _SelectedSecondConfigurationStateModel;
        /// <summary>
        /// SelectedSecondState
        /// </summary>
        public ConfigurationStateModel SelectedSecondState
        {
            get { return _SelectedSecondConfigurationStateModel; }
            // Same sequence as SelectedFirstState, writing StateTwo and refreshing the second
            // position list.
            set
            {
                _SelectedSecondConfigurationStateModel = value;
                _ConfigurationFileItemTemplateOutput.StateTwo = value.StateGuid;
                RaisePropertyChanged("SelectedSecondState");
                UpdateSecondState();
                CheckAllStates();
                var handler = ChangedItem;
                if (handler != null)
                {
                    handler(this, new EventArgs());
                }
            }
        }

        private ConfigurationStateModel _SelectedThirdConfigurationStateModel;
        /// <summary>
        /// SelectedThirdState
        /// </summary>
        public ConfigurationStateModel SelectedThirdState
        {
            get { return _SelectedThirdConfigurationStateModel; }
            // Same sequence, writing StateThree and refreshing the third position list.
            set
            {
                _SelectedThirdConfigurationStateModel = value;
                _ConfigurationFileItemTemplateOutput.StateThree = value.StateGuid;
                RaisePropertyChanged("SelectedThirdState");
                UpdateThirdState();
                CheckAllStates();
                var handler = ChangedItem;
                if (handler != null)
                {
                    handler(this, new EventArgs());
                }
            }
        }

        private ConfigurationStateModel _SelectedFourthConfigurationStateModel;
        /// <summary>
        /// SelectedFourthState
        /// </summary>
        public ConfigurationStateModel SelectedFourthState
        {
            get { return _SelectedFourthConfigurationStateModel; }
            // Same sequence, writing StateFour and refreshing the fourth position list.
            set
            {
                _SelectedFourthConfigurationStateModel = value;
                _ConfigurationFileItemTemplateOutput.StateFour = value.StateGuid;
                RaisePropertyChanged("SelectedFourthState");
                UpdateFourthState();
                CheckAllStates();
                var handler = ChangedItem;
                if (handler != null)
                {
                    handler(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Points at the StateItemModels collection of the selected first state; it is replaced
        /// whenever that state is loaded or changed.
        /// </summary>
        private ObservableCollection<ConfigurationStateItemModel> _FirstStateItems;
        public ObservableCollection<ConfigurationStateItemModel> FirstStateItems
        {
            get
            {
                return _FirstStateItems;
            }
            set
            {
                _FirstStateItems = value;
                RaisePropertyChanged("FirstStateItems");
            }
        }

        /// <summary>
        /// Points at the second state's position collection.
        /// </summary>
        private ObservableCollection<ConfigurationStateItemModel> _SecondStateItems;
        public ObservableCollection<ConfigurationStateItemModel> SecondStateItems
        {
            get
            {
                return _SecondStateItems;
            }
            set
            {
                _SecondStateItems = value;
                RaisePropertyChanged("SecondStateItems");
            }
        }

        /// <summary>
        /// Points at the third state's position collection.
        /// </summary>
        private ObservableCollection<ConfigurationStateItemModel> _ThirdStateItems;
        public ObservableCollection<ConfigurationStateItemModel> ThirdStateItems
        {
            get
            {
                return _ThirdStateItems;
            }
            set
            {
                _ThirdStateItems = value;
                RaisePropertyChanged("ThirdStateItems");
            }
        }

        /// <summary>
        /// Points at the fourth state's position collection.
        /// </summary>
        private ObservableCollection<ConfigurationStateItemModel> _FourthStateItems;
        public ObservableCollection<ConfigurationStateItemModel> FourthStateItems
        {
            get
            {
                return _FourthStateItems;
            }
            set
            {
                _FourthStateItems = value;
                RaisePropertyChanged("FourthStateItems");
            }
        }

        private ConfigurationStateItemModel _SelectedFirstConfigurationStateItemModel;
        /// <summary>
        /// SelectedFirstStateItem
        /// </summary>
        public ConfigurationStateItemModel SelectedFirstStateItem
        {
            get { return _SelectedFirstConfigurationStateItemModel; }
            set
            {
                // A null value is ignored entirely, so a lookup that finds nothing never clears
                // the current pick or the stored guid.
                if (value != null)
                {
                    _SelectedFirstConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedFirstStateItem");
                    // A position with no Position value stores null in StateOneItem rather than
                    // its guid.
                    if (value.Position.HasValue)
                    {
                        _ConfigurationFileItemTemplateOutput.StateOneItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemTemplateOutput.StateOneItem = null;
                    }

                    var handler = ChangedItem;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        private ConfigurationStateItemModel _SelectedSecondConfigurationStateItemModel;
        /// <summary>
        /// SelectedSecondStateItem
        /// </summary>
        public ConfigurationStateItemModel SelectedSecondStateItem
        {
            get { return _SelectedSecondConfigurationStateItemModel; }
            set
            {
                if (value != null)
                {
                    // Same null rule as the first position, writing StateTwoItem.
                    _SelectedSecondConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedSecondStateItem");
                    if (value.Position.HasValue)
                    {
                        _ConfigurationFileItemTemplateOutput.StateTwoItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemTemplateOutput.StateTwoItem = null;
                    }

                    var handler = ChangedItem;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        private ConfigurationStateItemModel _SelectedThirdConfigurationStateItemModel;
        /// <summary>
        /// SelectecThirdState
        /// </summary>
        public ConfigurationStateItemModel SelectedThirdStateItem
        {
            get { return _SelectedThirdConfigurationStateItemModel; }
            set
            {
                if (value != null)
                {
                    // Same null rule, writing StateThreeItem.
                    _SelectedThirdConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedThirdStateItem");
                    if (value.Position.HasValue)
                    {
                        _ConfigurationFileItemTemplateOutput.StateThreeItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemTemplateOutput.StateThreeItem = null;
                    }

                    var handler = ChangedItem;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        private ConfigurationStateItemModel _SelectedFourthConfigurationStateItemModel;
        /// <summary>
        /// SelecteFourthState
        /// </summary>
        public ConfigurationStateItemModel SelectedFourthStateItem
        {
            get { return _SelectedFourthConfigurationStateItemModel; }
            set
            {
                if (value != null)
                {
                    _SelectedFourthConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedFourthStateItem");
                    // Follows the same null rule as SelectedFirstStateItem. This setter raises
                    // ChangedItem like the others.
                    if (value.Position.HasValue)
                    {
                        _ConfigurationFileItemTemplateOutput.StateFourItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemTemplateOutput.StateFourItem = null;
                    }

                    var handler = ChangedItem;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Written by LoadLogicDoors, by CheckAllStates and by bindings.
        /// </summary>
        private LogicDoorModel _SelectedLogicDoor;
        /// <summary>
        /// SelectedLogicDoors
        /// </summary>
        public LogicDoorModel SelectedLogicDoor
        {
            get { return _SelectedLogicDoor; }
            set
            {
                // The field is set before the null check. A null value therefore makes the getter
                // return null while LogicGate keeps its previous guid and no notification is
                // raised.
                _SelectedLogicDoor = value;
                if (value != null)
                {
                    _ConfigurationFileItemTemplateOutput.LogicGate = value.LogicDoorGuid;
                    RaisePropertyChanged("SelectedLogicDoor");
                    // A gate whose TimeEnabled is false disables the time pulse input. A gate with
                    // it true enables the input.
                    IsEnabledTimePulse = value.TimeEnabled;
                    var handler = ChangedItem;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        private LogicDoorModel _SelectedSubLogicDoor;
        /// <summary>
        /// SelectedSubLogicDoors
        /// </summary>
        public LogicDoorModel SelectedSubLogicDoor
        {
            get
            {
                return _SelectedSubLogicDoor;
            }
            set
            {
                // Same null handling as SelectedLogicDoor. A null is stored but not written to
                // SubLogicGate.
                _SelectedSubLogicDoor = value;
                if (value != null)
                {
                    _ConfigurationFileItemTemplateOutput.SubLogicGate = value.LogicDoorGuid;
                    RaisePropertyChanged("SelectedSubLogicDoor");
                    // This writes the same flag as the main gate, so whichever of the two was
                    // assigned last decides whether the pulse time can be edited.
                    IsEnabledTimePulse = value.TimeEnabled;
                    var handler = ChangedItem;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Has no backing field; it reads and writes the output object directly. As a ushort it
        /// holds values from 0 to 65535.
        /// </summary>
        public ushort TimePulse
        {
            get
            {
                return _ConfigurationFileItemTemplateOutput.TimePulse;
            }
            set
            {
                // Each write raises ChangedItem even when the value is unchanged, as the round
                // trip in LoadTimePulse shows.
                _ConfigurationFileItemTemplateOutput.TimePulse = value;
                RaisePropertyChanged("TimePulse");
                var handler = ChangedItem;
                if (handler != null)
                {
                    handler(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Starts true and lives only in this view model, unlike TimePulse, which is stored in the
        /// output object.
        /// </summary>
        private bool _Fix = true; //Fixed Time true or false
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
        #endregion


        #endregion
    }
}
