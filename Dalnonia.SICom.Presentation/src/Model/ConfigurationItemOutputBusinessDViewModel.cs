/*
 * Edits one output item of an equipment configuration through four condition slots, a logic gate
 * and a pulse time, keeping a device configuration-file entry and a template output in step. The
 * constructors only store references. InitData must run next: it builds the state and gate lists,
 * finds the file entry by the configuration's Criterion, and selects values from the template
 * Guids or from the file's numeric addresses, depending on the independent-file flag. Choosing a
 * state reloads that slot's item list, resets its item and writes the RAM address. Setting an item
 * writes its bit, the low or high address, and its Guid. Most edits raise ChangedItem, and later
 * gate or pulse-time changes set IsNeedReset.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    ///  Modelo de datos para manejar la logica de los items.
    /// </summary>
    public class ConfigurationItemOutputBusinessDViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Source of the States and LogicGates lists; in the memory-address case LoadStates
        /// rewrites the RamAddressLow and RamAddressHigh of its states in place.
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Supplies Id and names for display, the Position used to index
        /// ConfigurationFileItemOutputBusinessDModels, and the Configuration.Criterion used to find
        /// the file entry.
        /// </summary>
        private ConfigurationItem _ConfigurationItem;
        /// <summary>
        /// Receives the Guids of each state, state item and gate, and the pulse time; when
        /// _IndependentFile is true, loading reads the selection back from here.
        /// </summary>
        private ConfigurationFileItemTemplateOutput _ConfigurationFileItemTemplateOutput;
        /// <summary>
        /// Its ConfigurationItems are searched by Criterion, both in LoadStates and again in the
        /// gate and pulse-time loads.
        /// </summary>
        private ConfigurationFileModel _ConfigurationFileModel;
        /// <summary>
        /// Chooses the load source: true reads template Guids, false reads numeric addresses, bits
        /// and gate type from the matching file entry.
        /// </summary>
        private Boolean _IndependentFile;
        /// <summary>
        /// Stays null until LoadStates, and also afterwards when no file entry has the Criterion;
        /// the state and item setters index into it without a check, so they need it set.
        /// </summary>
        private ConfigurationFileItemModel _ConfigurationFileItemModel; //Se asigna en el LoadStates()

        /// <summary>
        /// Built by LoadStates with the N/A entry first, followed by one entry per equipment-state
        /// name not already listed.
        /// </summary>
        private List<ConfigurationStateModel> _States;
        /// <summary>
        /// One selected state per slot; the four slots run through parallel code that differs only
        /// in the field and template member written.
        /// </summary>
        private ConfigurationStateModel _SelectedFirstConfigurationStateModel;
        private ConfigurationStateModel _SelectedSecondConfigurationStateModel;
        private ConfigurationStateModel _SelectedThirdConfigurationStateModel;
        private ConfigurationStateModel _SelectedFourthConfigurationStateModel;

        /// <summary>
        /// Each list is the selected state's StateItemModels, taken after LoadStateItemModels and
        /// replaced whenever that slot's state changes.
        /// </summary>
        private ObservableCollection<ConfigurationStateItemModel> _FirstStateItems;
        private ObservableCollection<ConfigurationStateItemModel> _SecondStateItems;
        private ObservableCollection<ConfigurationStateItemModel> _ThirdStateItems;
        private ObservableCollection<ConfigurationStateItemModel> _FourthStateItems;
        /// <summary>
        /// Only the item setters assign these, and those setters ignore null, so once set a
        /// selection is never cleared back to null.
        /// </summary>
        private ConfigurationStateItemModel _SelectedFirstConfigurationStateItemModel;
        private ConfigurationStateItemModel _SelectedSecondConfigurationStateItemModel;
        private ConfigurationStateItemModel _SelectedThirdConfigurationStateItemModel;
        private ConfigurationStateItemModel _SelectedFourthConfigurationStateItemModel;

        /// <summary>
        /// Filled by LoadLogicDoors with the N/A gate first, then one entry per equipment gate in
        /// source order.
        /// </summary>
        private List<LogicDoorModel> _LogicDoors;
        private LogicDoorModel _SelectedLogicDoor;
        /// <summary>
        /// Stored as UInt16, so the pulse time ranges from 0 to 65535; the same value goes to the
        /// file entry and the template.
        /// </summary>
        private UInt16 _TimePulse;
        /// <summary>
        /// Follows the selected gate's TimeEnabled; the gate setter compares it with the new gate
        /// before overwriting it.
        /// </summary>
        private Boolean _IsEnabledTimePulse;
        /// <summary>
        /// Set only by the second constructor; when non-null, states are built with these addresses
        /// and matching equipment states get new RAM addresses.
        /// </summary>
        private List<ConfigurationItemMemoryModel> _MemoryAddresses;

        /// <summary>
        /// Open flags for the four state lists; their setters only forward open and close events.
        /// </summary>
        private Boolean _IsDropDownFirst;
        private Boolean _IsDropDownSecond;
        private Boolean _IsDropDownThird;
        private Boolean _IsDropDownFourth;

        /// <summary>
        /// Open flags for the four state-item lists, handled the same way as the state-list flags.
        /// </summary>
        private Boolean _IsDropDownFirstItem;
        private Boolean _IsDropDownSecondItem;
        private Boolean _IsDropDownThirdItem;
        private Boolean _IsDropDownFourthItem;

        private Boolean _IsDropDownLogicDoor;

        /// <summary>
        /// Starts true and is only read and written through the Fix property here.
        /// </summary>
        private Boolean _Fix = true;
        /// <summary>
        /// True until LoadLogicDoors ends, so selecting the stored gate during load does not set
        /// _IsNeedReset.
        /// </summary>
        private Boolean _IsLoadGate = true;
        /// <summary>
        /// True until LoadTimePulse ends, so applying the stored pulse time during load does not
        /// set _IsNeedReset.
        /// </summary>
        private Boolean _IsLoadTimePulse = true;

        /// <summary>
        /// The gate and pulse-time setters write this field directly, so no IsNeedReset change
        /// notification is raised when they set it.
        /// </summary>
        private Boolean _IsNeedReset;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public ConfigurationItemOutputBusinessDViewModel(ConfigurationItem configurationItem, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel, ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput, Boolean independentFile)
        {
            // Nothing is loaded here; IsLoaded becomes true only at the end of InitData.
            this.IsLoaded = false;
            _ConfigurationItem = configurationItem;
            _ConfigurationFileModel = configurationFileModel;
            _ConfigurationFileItemTemplateOutput = configurationFileItemTemplateOutput;
            _EquipmentData = equipmentData;
            _IndependentFile = independentFile;
        }
        //Caso OS_Local
        public ConfigurationItemOutputBusinessDViewModel(ConfigurationItem configurationItem, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel, List<ConfigurationItemMemoryModel> addresses, ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput, Boolean independentFile)
        {
            // Same as the first constructor except that the memory addresses are kept, which
            // changes how LoadStates builds and addresses the states.
            this.IsLoaded = false;
            _ConfigurationItem = configurationItem;
            _ConfigurationFileModel = configurationFileModel;
            _ConfigurationFileItemTemplateOutput = configurationFileItemTemplateOutput;
            _EquipmentData = equipmentData;
            _MemoryAddresses = addresses;
            _IndependentFile = independentFile;
        }
        #endregion

        #region Delegates

        /// <summary>
        /// Event that is invoked when the model is in a responsive state.
        /// </summary>
        public event EventHandler LoadedItem;
        /// <summary>
        /// Event that is invoked when the configuration data has changed.
        /// </summary>
        public event EventHandler ChangedItem;
        /// <summary>
        /// Event that is invoked when a ComboBox is open.
        /// </summary>
        public event EventHandler DropDownOpen;
        /// <summary>
        /// Event that is invoked when a ComboBox is close.
        /// </summary>
        public event EventHandler DropDownClose;
        #endregion

        #region Properties

        /// <summary>
        /// Written from the selected gate's TimeEnabled in the gate setter and in LoadLogicDoors;
        /// setting it raises only its own change notification, not ChangedItem.
        /// </summary>
        public Boolean IsEnabledTimePulse
        {
            get
            {
                return _IsEnabledTimePulse;
            }
            set
            {
                _IsEnabledTimePulse = value;
                this.RaisePropertyChanged("IsEnabledTimePulse");
            }
        }

        /// <summary>
        /// Set to true as a side effect of gate and pulse-time edits made after loading; nothing
        /// here sets it back to false.
        /// </summary>
        public Boolean IsNeedReset
        {
            get
            {
                return _IsNeedReset;
            }
            set
            {
                _IsNeedReset = value;
                this.RaisePropertyChanged("IsNeedReset");
            }
        }


        /// <summary>
        /// Read straight from the configuration item on each access; no copy is kept.
        /// </summary>
        public Int32 Id
        {
            get
            {
                return _ConfigurationItem.Id;
            }
        }

        public String ItemName
        {
            get
            {
                return _ConfigurationItem.Name;
            }
        }

        public String TranslatedName
        {
            get
            {
                return _ConfigurationItem.NameTranlated;
            }
        }


        /// <summary>
        /// Gets or sets a value that indicates whether a model is loaded.
        /// </summary>
        public Boolean IsLoaded { get; set; }


        /// <summary>
        /// LoadStates assigns the field directly and raises the notification once the list is
        /// complete, bypassing this setter.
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
                this.RaisePropertyChanged("States");
            }
        }

        /// <summary>
        /// LoadLogicDoors also fills the field directly and raises this notification itself once
        /// the list is built.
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
                this.RaisePropertyChanged("LogicDoors");
            }
        }


        /// <summary>
        /// Order in the setter: the template Guid, then the notification, then the item reload and
        /// address write, then the all-N/A check, then ChangedItem.
        /// </summary>
        public ConfigurationStateModel SelectedFirstState
        {
            get
            {
                return _SelectedFirstConfigurationStateModel;
            }
            set
            {
                _SelectedFirstConfigurationStateModel = value;
                // The value is dereferenced before anything else, so null must never be assigned.
                _ConfigurationFileItemTemplateOutput.StateOne = value.StateGuid;
                this.RaisePropertyChanged("SelectedFirstState");
                // Reloads this slot's items, selects the first one and writes the low address or 0
                // into the file entry, so _ConfigurationFileItemModel must already be set.
                UpdateFirstState();
                // After each state change, if all four states are N/A the gate is reset to N/A,
                // which also turns off the pulse time.
                this.CheckAllStates();
                // ChangedItem may already have been raised by the item reset inside
                // UpdateFirstState, so one state change can raise it twice.
                if (this.ChangedItem != null)
                {
                    this.ChangedItem(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Runs the same sequence as SelectedFirstState for the second slot, writing StateTwo in
        /// the template and SecondState in the file entry.
        /// </summary>
        public ConfigurationStateModel SelectedSecondState
        {
            get
            {
                return _SelectedSecondConfigurationStateModel;
            }
            set
            {
                _SelectedSecondConfigurationStateModel = value;
                _ConfigurationFileItemTemplateOutput.StateTwo = value.StateGuid;
                this.RaisePropertyChanged("SelectedSecondState");
                UpdateSecondState();
                this.CheckAllStates();
                if (this.ChangedItem != null)
                {
                    this.ChangedItem(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Runs the same sequence as SelectedFirstState for the third slot, through StateThree and
        /// ThirdState.
        /// </summary>
        public ConfigurationStateModel SelectedThirdState
        {
            get
            {
                return _SelectedThirdConfigurationStateModel;
            }
            set
            {
                _SelectedThirdConfigurationStateModel = value;
                _ConfigurationFileItemTemplateOutput.StateThree = value.StateGuid;
                this.RaisePropertyChanged("SelectedThirdState");
                UpdateThirdState();
                this.CheckAllStates();
                if (this.ChangedItem != null)
                {
                    this.ChangedItem(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Runs the same sequence as SelectedFirstState for the fourth slot, through StateFour and
        /// FourthState.
        /// </summary>
        public ConfigurationStateModel SelectedFourthState
        {
            get
            {
                return _SelectedFourthConfigurationStateModel;
            }
            set
            {
                _SelectedFourthConfigurationStateModel = value;
                _ConfigurationFileItemTemplateOutput.StateFour = value.StateGuid;
                this.RaisePropertyChanged("SelectedFourthState");
                UpdateFourthState();
                this.CheckAllStates();
                if (this.ChangedItem != null)
                {
                    this.ChangedItem(this, new EventArgs());
                }
            }
        }



        /// <summary>
        /// The load and update methods assign the field directly and raise this notification
        /// themselves; this setter only serves outside callers.
        /// </summary>
        public ObservableCollection<ConfigurationStateItemModel> FirstStateItems
        {
            get
            {
                return _FirstStateItems;
            }
            set
            {
                _FirstStateItems = value;
                this.RaisePropertyChanged("FirstStateItems");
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
                this.RaisePropertyChanged("SecondStateItems");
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
                this.RaisePropertyChanged("ThirdStateItems");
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
                this.RaisePropertyChanged("FourthStateItems");
            }
        }


        /// <summary>
        /// Writes the chosen item into the file entry at the item's Position and into the template,
        /// and picks the RAM address half from the item's Position.
        /// </summary>
        public ConfigurationStateItemModel SelectedFirstStateItem
        {
            get
            {
                return _SelectedFirstConfigurationStateItemModel;
            }
            set
            {
                // Null is ignored, so a binding clearing the selection leaves both the field and
                // the stored data unchanged.
                if(value != null)
                { 
                    _SelectedFirstConfigurationStateItemModel = value;
                    this.RaisePropertyChanged("SelectedFirstStateItem");
                    // Position is nullable: an item with a Position is a real signal, while one
                    // without it clears the slot's stored bit.
                    if(value.Position != null)
                    {
                        // The bit is written before the address is chosen, and the address depends
                        // on Position: above 15 the item lives in the high word, so FirstState
                        // takes RamAddressHigh; 0 to 15 use RamAddressLow. Loading reverses this
                        // by adding 16 when the stored address matched RamAddressHigh, so both
                        // sides must keep the same 16-bit split.
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FirstStateItem = (UInt16)value.Bit;
                        // Example: an item at Position 20 stores its Bit and the state's
                        // RamAddressHigh; an item at Position 15 stores its Bit and RamAddressLow.
                        if (value.Position > 15)
                        {
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FirstState =
                                (UInt16)_SelectedFirstConfigurationStateModel.SelectedState.RamAddressHigh;
                        }
                        else
                        {
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FirstState =
                                (UInt16)_SelectedFirstConfigurationStateModel.SelectedState.RamAddressLow; 
                        }
                        // The template keeps the item by Guid, which is what an independent-file
                        // load uses to find it again.
                        _ConfigurationFileItemTemplateOutput.StateOneItem = value.StateItemGuid;
                        if (this.ChangedItem != null)
                        {
                            this.ChangedItem(this, new EventArgs());
                        }
                    }
                    else
                    {
                        // An item without Position stands for no signal: the bit becomes 0 and the
                        // template item is cleared, and ChangedItem is not raised in this case.
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FirstStateItem = 0;
                        _ConfigurationFileItemTemplateOutput.StateOneItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as SelectedFirstStateItem, writing SecondStateItem, SecondState and
        /// StateTwoItem and reading the second slot's selected state.
        /// </summary>
        public ConfigurationStateItemModel SelectedSecondStateItem
        {
            get
            {
                return _SelectedSecondConfigurationStateItemModel;
            }
            set
            {
                if (value != null)
                {
                    _SelectedSecondConfigurationStateItemModel = value;
                    this.RaisePropertyChanged("SelectedSecondStateItem");
                    if (value.Position != null)
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].SecondStateItem = (UInt16)value.Bit;
                        // Positions 16 and above select the high address of the second slot's
                        // state; 0 to 15 select the low address.
                        if (value.Position > 15)
                        {
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].SecondState =
                                (UInt16)_SelectedSecondConfigurationStateModel.SelectedState.RamAddressHigh;
                        }
                        else
                        {
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].SecondState =
                                (UInt16)_SelectedSecondConfigurationStateModel.SelectedState.RamAddressLow; 
                        }
                        _ConfigurationFileItemTemplateOutput.StateTwoItem = value.StateItemGuid;
                        if (this.ChangedItem != null)
                        {
                            this.ChangedItem(this, new EventArgs());
                        }
                    }
                    else
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].SecondStateItem = 0;
                        _ConfigurationFileItemTemplateOutput.StateTwoItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as SelectedFirstStateItem for the third slot, through ThirdStateItem,
        /// ThirdState and StateThreeItem.
        /// </summary>
        public ConfigurationStateItemModel SelectedThirdStateItem
        {
            get
            {
                return _SelectedThirdConfigurationStateItemModel;
            }
            set
            {
                if (value != null)
                {
                    _SelectedThirdConfigurationStateItemModel = value;
                    this.RaisePropertyChanged("SelectedThirdStateItem");
                    if (value.Position != null)
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].ThirdStateItem = (UInt16)value.Bit;
                        if (value.Position > 15)
                        {
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].ThirdState =
                                (UInt16)_SelectedThirdConfigurationStateModel.SelectedState.RamAddressHigh;
                        }
                        else
                        {
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].ThirdState =
                                (UInt16)_SelectedThirdConfigurationStateModel.SelectedState.RamAddressLow; 
                        }
                        _ConfigurationFileItemTemplateOutput.StateThreeItem = value.StateItemGuid;
                        if (this.ChangedItem != null)
                        {
                            this.ChangedItem(this, new EventArgs());
                        }
                    }
                    else
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].ThirdStateItem = 0;
                        _ConfigurationFileItemTemplateOutput.StateThreeItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as SelectedFirstStateItem for the fourth slot, through FourthStateItem,
        /// FourthState and StateFourItem.
        /// </summary>
        public ConfigurationStateItemModel SelectedFourthStateItem
        {
            get
            {
                return _SelectedFourthConfigurationStateItemModel;
            }
            set
            {
                if (value != null)
                {
                    _SelectedFourthConfigurationStateItemModel = value;
                    this.RaisePropertyChanged("SelectedFourthStateItem");
                    if (value.Position != null)
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FourthStateItem = (UInt16)value.Bit;
                        if (value.Position > 15)
                        {
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FourthState = 
                                (UInt16)_SelectedFourthConfigurationStateModel.SelectedState.RamAddressHigh;
                        }
                        else
                        {
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FourthState =
                                (UInt16)_SelectedFourthConfigurationStateModel.SelectedState.RamAddressLow; 
                        }
                        _ConfigurationFileItemTemplateOutput.StateFourItem = value.StateItemGuid;
                        if (this.ChangedItem != null)
                        {
                            this.ChangedItem(this, new EventArgs());
                        }
                    }
                    else
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FourthStateItem = 0;
                        _ConfigurationFileItemTemplateOutput.StateFourItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Assigned by the user, by LoadLogicDoors on a device-file load and by CheckAllStates;
        /// each assignment rewrites the template Guid, the pulse-time flag and the stored gate
        /// type.
        /// </summary>
        public LogicDoorModel SelectedLogicDoor
        {
            get
            {
                return _SelectedLogicDoor;
            }
            set
            {
                // The value is dereferenced right away, so null must never be assigned here.
                _SelectedLogicDoor = value;
                _ConfigurationFileItemTemplateOutput.LogicGate = value.LogicDoorGuid;
                this.RaisePropertyChanged("SelectedLogicDoor");
                // IsEnabledTimePulse is compared before it is overwritten below, so the reset
                // check sees the old gate's setting.
                if(this.IsEnabledTimePulse != value.TimeEnabled)
                {
                    // A change between a gate with pulse time and one without marks that the
                    // device needs a reset, except during the first load, where _IsLoadGate is
                    // still true so loading from the file never raises the flag.
                    if(!_IsLoadGate)
                        _IsNeedReset = true;
                }
                this.IsEnabledTimePulse = value.TimeEnabled;
                // The gate's numeric value is what is stored in the file; the Guid above goes to
                // the template.
                if (_ConfigurationFileItemModel != null)
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].LogicDoorType = (UInt16)value.Value;
                // Raised on every assignment, including the selection made while loading and a
                // reset to N/A made by CheckAllStates.
                if (this.ChangedItem != null)
                {
                    this.ChangedItem(this, new EventArgs());
                }
            }
        }

        public UInt16 TimePulse
        {
            get
            {
                return _TimePulse;
            }
            set
            {
                //Ignora la primera carga, pues eso es hacia SmartWrite
                if (_TimePulse != value && !_IsLoadTimePulse)
                {
                    // Example: with 100 loaded, setting 150 sets the flag, and setting 150 again
                    // leaves it as it is because the values are equal.
                    _IsNeedReset = true;
                }
                _TimePulse = value;
                this.RaisePropertyChanged("TimePulse");
                // The same value goes to the device file entry and the template, so both stay
                // consistent.
                if (_ConfigurationFileItemModel != null)
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].TimePulse = value;
                // The template is written even when no file entry exists, so both load paths
                // always leave a pulse time in the template.
                _ConfigurationFileItemTemplateOutput.TimePulse = value;
                if (this.ChangedItem != null)
                {
                    this.ChangedItem(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Starts as true; the setter only stores and notifies, with no other effect here.
        /// </summary>
        public Boolean Fix
        {
            get
            {
                return _Fix;
            }
            set
            {
                _Fix = value;
                this.RaisePropertyChanged("Fix");
            }
        }

        public Boolean IsDropDownFirst
        {
            get
            {
                return _IsDropDownFirst;
            }
            set
            {
                // No equality check is made, so each assignment raises DropDownOpen or
                // DropDownClose again, even when the value has not changed.
                _IsDropDownFirst = value;
                this.RaisePropertyChanged("IsDropDownFirst");
                // Every drop-down raises DropDownOpen or DropDownClose so the owner can react to
                // any list of this item opening or closing.
                if (value)
                {
                    if (this.DropDownOpen != null)
                    {
                        this.DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (this.DropDownClose != null)
                    {
                        this.DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same open and close forwarding as IsDropDownFirst, for the second state list.
        /// </summary>
        public Boolean IsDropDownSecond
        {
            get
            {
                return _IsDropDownSecond;
            }
            set
            {
                _IsDropDownSecond = value;
                this.RaisePropertyChanged("IsDropDownSecond");
                if (value)
                {
                    if (this.DropDownOpen != null)
                    {
                        this.DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (this.DropDownClose != null)
                    {
                        this.DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same open and close forwarding as IsDropDownFirst, for the third state list.
        /// </summary>
        public Boolean IsDropDownThird
        {
            get
            {
                return _IsDropDownThird;
            }
            set
            {
                _IsDropDownThird = value;
                this.RaisePropertyChanged("IsDropDownThird");
                if (value)
                {
                    if (this.DropDownOpen != null)
                    {
                        this.DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (this.DropDownClose != null)
                    {
                        this.DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same open and close forwarding as IsDropDownFirst, for the fourth state list.
        /// </summary>
        public Boolean IsDropDownFourth
        {
            get
            {
                return _IsDropDownFourth;
            }
            set
            {
                _IsDropDownFourth = value;
                this.RaisePropertyChanged("IsDropDownFourth");
                if (value)
                {
                    if (this.DropDownOpen != null)
                    {
                        this.DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (this.DropDownClose != null)
                    {
                        this.DropDownClose(this, new EventArgs());
                    }
                }
            }
        }


        /// <summary>
        /// The item-list flags raise the same two events as the state-list flags, so a listener
        /// cannot tell which list moved.
        /// </summary>
        public Boolean IsDropDownFirstItem
        {
            get
            {
                return _IsDropDownFirstItem;
            }
            set
            {
                _IsDropDownFirstItem = value;
                this.RaisePropertyChanged("IsDropDownFirstItem");
                if (value)
                {
                    if (this.DropDownOpen != null)
                    {
                        this.DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (this.DropDownClose != null)
                    {
                        this.DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same forwarding, for the second state-item list.
        /// </summary>
        public Boolean IsDropDownSecondItem
        {
            get
            {
                return _IsDropDownSecondItem;
            }
            set
            {
                _IsDropDownSecondItem = value;
                this.RaisePropertyChanged("IsDropDownSecondItem");
                if (value)
                {
                    if (this.DropDownOpen != null)
                    {
                        this.DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (this.DropDownClose != null)
                    {
                        this.DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same forwarding, for the third state-item list.
        /// </summary>
        public Boolean IsDropDownThirdItem
        {
            get
            {
                return _IsDropDownThirdItem;
            }
            set
            {
                _IsDropDownThirdItem = value;
                this.RaisePropertyChanged("IsDropDownThirdItem");
                if (value)
                {
                    if (this.DropDownOpen != null)
                    {
                        this.DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (this.DropDownClose != null)
                    {
                        this.DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same forwarding, for the fourth state-item list.
        /// </summary>
        public Boolean IsDropDownFourthItem
        {
            get
            {
                return _IsDropDownFourthItem;
            }
            set
            {
                _IsDropDownFourthItem = value;
                this.RaisePropertyChanged("IsDropDownFourthItem");
                if (value)
                {
                    if (this.DropDownOpen != null)
                    {
                        this.DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (this.DropDownClose != null)
                    {
                        this.DropDownClose(this, new EventArgs());
                    }
                }
            }
        }


        /// <summary>
        /// Same forwarding, for the logic-gate list.
        /// </summary>
        public Boolean IsDropDownLogicDoor
        {
            get
            {
                return _IsDropDownLogicDoor;
            }
            set
            {
                _IsDropDownLogicDoor = value;
                this.RaisePropertyChanged("IsDropDownLogicDoor");
                if (value)
                {
                    if (this.DropDownOpen != null)
                    {
                        this.DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (this.DropDownClose != null)
                    {
                        this.DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Bring '_ConfigurationFileItemModel'
        /// </summary>
        public void InitData()
        {
            // Order matters: LoadStates assigns _ConfigurationFileItemModel, which LoadLogicDoors
            // and LoadTimePulse write into, and the load flags are cleared inside those steps so
            // only edits after loading flag a reset.
            this.LoadStates();
            this.LoadLogicDoors();
            this.LoadTimePulse();
            // IsLoaded becomes true only after all three loads have finished, and before
            // LoadedItem is raised.
            this.IsLoaded = true;

            // Raised last, so listeners see the lists, selections and pulse time already set.
            if (this.LoadedItem != null)
            {
                this.LoadedItem(this, new EventArgs());
            }
        }

        /// <summary>
        /// Rebuilds the state list, applies memory addresses if any, finds the file entry by
        /// Criterion, then loads the four slots.
        /// </summary>
        private void LoadStates()
        {
            _States = new List<ConfigurationStateModel>();
            // The N/A entry is built with the memory addresses whenever they exist, like every
            // other state in that case.
            if (_MemoryAddresses == null)
            {
                // The N/A state is always the first entry, with no id; the load and CheckAllStates
                // methods find it by name, so its name must stay Resources.IdentifierNA.
                _States.Add(new ConfigurationStateModel(Resources.IdentifierNA, null, _EquipmentData));
            }
            else
            {
                _States.Add(new ConfigurationStateModel(Resources.IdentifierNA, null, _EquipmentData, _MemoryAddresses));
            }

            foreach (var item in _EquipmentData.States)
            {
                // States are matched by Name, so a second equipment state with an already listed
                // name is skipped and only the first is offered.
                ConfigurationStateModel match = _States.Where(x => x.Name == item.Name).FirstOrDefault();

                if (_MemoryAddresses != null)
                {
                    // Memory addresses are matched to equipment states by Id; a state without a
                    // matching Id keeps its existing RAM addresses.
                    ConfigurationItemMemoryModel match2 = _MemoryAddresses.Where(x => x.Id == item.Id).FirstOrDefault();
                    if (match2 != null)
                    {
                        item.RamAddressLow = match2.Address;
                        // In the memory-address case the high word is placed 2 above the low one,
                        // overwriting the equipment state's own addresses. Example: Address 100
                        // gives RamAddressLow 100 and RamAddressHigh 102. This mutates the shared
                        // EquipmentData states, not a copy.
                        item.RamAddressHigh = match2.Address + 2;
                    }

                    // The state is still listed when it has no memory address; only its RAM
                    // addresses stay as they were.
                    if (match == null)
                        _States.Add(new ConfigurationStateModel(item.NameTranlated, item.Id, _EquipmentData, _MemoryAddresses, item.Guid));
                }
                else
                {
                    if (match == null)
                        _States.Add(new ConfigurationStateModel(item.NameTranlated, item.Id, _EquipmentData, item.Guid));
                }
            }
            // One notification is raised after the whole list is built, since the field was filled
            // directly.
            this.RaisePropertyChanged("States");

            // The configuration file item is found by the configuration's Criterion and kept for
            // every later write; if none matches, the states are not loaded and the setters that
            // write into it cannot run.
            _ConfigurationFileItemModel = 
                _ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == _ConfigurationItem.Configuration.Criterion).FirstOrDefault();
            if (_ConfigurationFileItemModel != null)
            {
                // The slots load in order, each one writing its selection into the file entry and
                // the template.
                this.LoadFirstState(_ConfigurationFileItemModel);
                this.LoadSecondState(_ConfigurationFileItemModel);
                this.LoadThirdState(_ConfigurationFileItemModel);
                this.LoadFourthState(_ConfigurationFileItemModel);
            }
        }

        /// <summary>
        /// Builds the gate list, then selects the gate from the template Guid or from the file
        /// entry's numeric type, and finally clears the gate load flag.
        /// </summary>
        private void LoadLogicDoors()
        {
            _LogicDoors = new List<LogicDoorModel>();
            // The N/A gate goes first with value 0 and no pulse time; CheckAllStates and the
            // fallback above rely on it being the first element.
            _LogicDoors.Add(new LogicDoorModel(Resources.IdentifierNA, 0, "/SICom;component/Images/Special/Empty.png", false));
            // Each equipment gate keeps its name, value, pulse-time flag and Guid, and its image
            // name is prefixed with the shared image folder path.
            foreach (var item in _EquipmentData.LogicGates)
            {
                _LogicDoors.Add(new LogicDoorModel(item.Name, item.Value, "/SICom;component/Images/Special/"+item.Image, item.Time, item.Guid));
            }
            this.RaisePropertyChanged("LogicDoors");

            if (_IndependentFile)
            {
                // Independent template: the gate is taken by its Guid. This path sets the field
                // directly, so ChangedItem is not raised and the selection and the gate's pulse
                // time flag are passed on by hand; it expects LoadStates to have found
                // _ConfigurationFileItemModel for the criterion.
                _SelectedLogicDoor = 
                    _LogicDoors.Where(x => x.LogicDoorGuid == _ConfigurationFileItemTemplateOutput.LogicGate).FirstOrDefault() ?? _LogicDoors.FirstOrDefault();
                // Both the selection notification and IsEnabledTimePulse are handled by hand here,
                // because the gate setter is bypassed on this path.
                this.RaisePropertyChanged("SelectedLogicDoor");
                this.IsEnabledTimePulse = _SelectedLogicDoor.TimeEnabled;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].LogicDoorType = (UInt16)_SelectedLogicDoor.Value;
            }
            else
            {
                // The same Criterion lookup as in LoadStates is repeated here rather than reusing
                // _ConfigurationFileItemModel.
                ConfigurationFileItemModel match = _ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == _ConfigurationItem.Configuration.Criterion).FirstOrDefault();
                if (match != null)
                {
                    // Device file: the gate is matched by its numeric type and assigned through
                    // the property, so IsEnabledTimePulse follows the gate and the stored type and
                    // template Guid are rewritten.
                    this.SelectedLogicDoor = _LogicDoors.Where(x => x.Value == match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].LogicDoorType).FirstOrDefault();
                }
                else
                {
                    // No file entry for this criterion: fall back to the first gate, the N/A entry
                    // added with value 0.
                    _SelectedLogicDoor = _LogicDoors.FirstOrDefault();
                    // The template gets the N/A gate's Guid, but the file entry is left alone
                    // because none exists for this criterion.
                    _ConfigurationFileItemTemplateOutput.LogicGate = _SelectedLogicDoor.LogicDoorGuid;
                    this.RaisePropertyChanged("SelectedLogicDoor");
                    this.IsEnabledTimePulse = _SelectedLogicDoor.TimeEnabled;
                }
            }
            // Cleared only after the gate has been selected from the file, so that selection never
            // counts as a user change needing a reset.
            _IsLoadGate = false;
        }
        
        /// <summary>
        /// Applies the stored pulse time through the property, so the file entry, the template and
        /// ChangedItem all follow, while _IsLoadTimePulse keeps the reset flag untouched.
        /// </summary>
        private void LoadTimePulse()
        {
            if (_IndependentFile)
            {
                // The template's own value passes back through the setter, which also copies it
                // into the file entry when one exists.
                this.TimePulse = _ConfigurationFileItemTemplateOutput.TimePulse;
            }
            else
            {
                ConfigurationFileItemModel match = _ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == _ConfigurationItem.Configuration.Criterion).FirstOrDefault();
                if (match != null)
                {
                    this.TimePulse = match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].TimePulse;
                }
                else
                {
                    // With no file entry, the field and the template are set to 0 directly, and
                    // ChangedItem is not raised.
                    _TimePulse = 0;
                    this.RaisePropertyChanged("TimePulse");
                    _ConfigurationFileItemTemplateOutput.TimePulse = 0;
                }
            }
            // Cleared after the stored pulse time is applied, so only later edits can set
            // IsNeedReset.
            _IsLoadTimePulse = false;
        }


        /// <summary>
        /// Selects the first slot's state and item from the template or the file entry; the state
        /// field is set directly, so UpdateFirstState and CheckAllStates do not run while loading.
        /// </summary>
        private void LoadFirstState(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                // Independent template: state and item come from the template Guids, and the
                // matching file entry is rewritten from them through the item setter.
                _SelectedFirstConfigurationStateModel = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateOne).FirstOrDefault() ?? _States.FirstOrDefault();
                this.RaisePropertyChanged("SelectedFirstState");

                // LoadStateItemModels must run before StateItemModels is read, because it fills
                // the item list that is shown.
                _SelectedFirstConfigurationStateModel.LoadStateItemModels();
                _FirstStateItems = _SelectedFirstConfigurationStateModel.StateItemModels;
                this.RaisePropertyChanged("FirstStateItems");

                // If no item has the template Guid, the lookup returns null, which the setter
                // ignores, so the slot keeps no selected item.
                SelectedFirstStateItem = _FirstStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateOneItem).FirstOrDefault();
                //Recordar situacion de cuando en la carga al iniciar el SmartWrite recarga los datos de la lógica de escritura.
                if(_SelectedFirstConfigurationStateModel.SelectedState == null)
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FirstState = 0;
            }
            else
            {
                Boolean isLow = true;
                // Low address is tried first; only when no state owns the stored address as
                // RamAddressLow is it looked up as RamAddressHigh, and isLow records which half
                // matched so the bit can be mapped back to a Position.
                var matchState = _EquipmentData.States.Where(x => x.RamAddressLow == match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FirstState).FirstOrDefault();

                // Only consulted when the low lookup failed; if both fail, the slot falls back to
                // N/A.
                if (matchState == null)
                {
                    isLow = false;
                    matchState = _EquipmentData.States.Where(x => x.RamAddressHigh == match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FirstState).FirstOrDefault();
                }

                if (matchState != null)
                {
                    // Equipment states are listed under their translated name, so the translated
                    // name of the matched state finds its entry in _States.
                    _SelectedFirstConfigurationStateModel = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    // Reading from the device file also writes the matching Guid back into the
                    // template, keeping both in step.
                    _ConfigurationFileItemTemplateOutput.StateOne = _SelectedFirstConfigurationStateModel.StateGuid;
                    this.RaisePropertyChanged("SelectedFirstState");

                    // Items are reloaded for the matched state before the stored bit is mapped
                    // back to an item.
                    _SelectedFirstConfigurationStateModel.LoadStateItemModels();
                    _FirstStateItems = _SelectedFirstConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("FirstStateItems");
                    if (isLow)
                    {
                        // Low case: the stored bit equals Position directly. Example: bit 5 on
                        // RamAddressLow selects the item at Position 5.
                        SelectedFirstStateItem = _FirstStateItems.Where(x => x.Position == match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FirstStateItem).FirstOrDefault();
                    }
                    else
                    {
                        // The stored address matched RamAddressHigh, so the stored bit is relative
                        // to the high word; adding 16 turns it back into a Position. Example:
                        // stored bit 3 on the high address selects the item at Position 19.
                        SelectedFirstStateItem = _FirstStateItems.Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FirstStateItem + 16)).FirstOrDefault();
                    }
                }
                else
                {
                    // An address that matches no state, low or high, falls back to N/A and clears
                    // the template Guid.
                    _SelectedFirstConfigurationStateModel = _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateOne = null;
                    this.RaisePropertyChanged("SelectedFirstState");

                    _SelectedFirstConfigurationStateModel.LoadStateItemModels();
                    _FirstStateItems = _SelectedFirstConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("FirstStateItems");

                    // With N/A the first item is taken; items without Position reset the stored
                    // bit to 0 and clear the template item Guid.
                    SelectedFirstStateItem = _FirstStateItems.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Loads the second slot the same way as LoadFirstState, reading SecondState and
        /// SecondStateItem and writing StateTwo and StateTwoItem.
        /// </summary>
        private void LoadSecondState(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                // If the template Guid matches no state, the first entry, N/A, is taken.
                _SelectedSecondConfigurationStateModel = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateTwo).FirstOrDefault() ?? _States.FirstOrDefault();
                this.RaisePropertyChanged("SelectedSecondState");

                _SelectedSecondConfigurationStateModel.LoadStateItemModels();
                _SecondStateItems = _SelectedSecondConfigurationStateModel.StateItemModels;
                this.RaisePropertyChanged("SecondStateItems");

                SelectedSecondStateItem = _SecondStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateTwoItem).FirstOrDefault();
                //Recordar situacion de cuando en la carga al iniciar el SmartWrite recarga los datos de la lógica de escritura.
                if (_SelectedSecondConfigurationStateModel.SelectedState == null)
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].SecondState = 0;
            }
            else
            {
                Boolean isLow = true;
                // The stored address is tried as a low address first, as in LoadFirstState, and
                // isLow records which half matched.
                var matchState = _EquipmentData.States.Where(x => x.RamAddressLow == match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].SecondState).FirstOrDefault();

                if (matchState == null)
                {
                    isLow = false;
                    matchState = _EquipmentData.States.Where(x => x.RamAddressHigh == match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].SecondState).FirstOrDefault();
                }

                if (matchState != null)
                {
                    _SelectedSecondConfigurationStateModel = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateTwo = _SelectedSecondConfigurationStateModel.StateGuid;
                    this.RaisePropertyChanged("SelectedSecondState");

                    _SelectedSecondConfigurationStateModel.LoadStateItemModels();
                    _SecondStateItems = _SelectedSecondConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("SecondStateItems");
                    if (isLow)
                    {
                        SelectedSecondStateItem = _SecondStateItems.Where(x => x.Position == match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].SecondStateItem).FirstOrDefault();
                    }
                    else
                    {
                        // High case: the stored bit plus 16 gives the Position, so stored bit 0
                        // selects the item at Position 16.
                        SelectedSecondStateItem = _SecondStateItems.Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].SecondStateItem + 16)).FirstOrDefault();
                    }
                }
                else
                {
                    // An address that matches no state falls back to N/A, and the template Guid is
                    // cleared.
                    _SelectedSecondConfigurationStateModel = _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateTwo = null;
                    this.RaisePropertyChanged("SelectedSecondState");

                    _SelectedSecondConfigurationStateModel.LoadStateItemModels();
                    _SecondStateItems = _SelectedSecondConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("SecondStateItems");

                    this.SelectedSecondStateItem = _SecondStateItems.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Loads the third slot the same way as LoadFirstState, through ThirdState, ThirdStateItem,
        /// StateThree and StateThreeItem.
        /// </summary>
        private void LoadThirdState(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                _SelectedThirdConfigurationStateModel = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateThree).FirstOrDefault() ?? _States.FirstOrDefault();
                this.RaisePropertyChanged("SelectedThirdState");

                _SelectedThirdConfigurationStateModel.LoadStateItemModels();
                _ThirdStateItems = _SelectedThirdConfigurationStateModel.StateItemModels;
                this.RaisePropertyChanged("ThirdStateItems");

                this.SelectedThirdStateItem = _ThirdStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateThreeItem).FirstOrDefault();
                //Recordar situacion de cuando en la carga al iniciar el SmartWrite recarga los datos de la lógica de escritura.
                if (_SelectedThirdConfigurationStateModel.SelectedState == null)
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].ThirdState = 0;
            }
            else
            {
                Boolean isLow = true;
                // Low address first, then high, with the same 16-position offset rule for the high
                // case.
                var matchState = _EquipmentData.States.Where(x => x.RamAddressLow == match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].ThirdState).FirstOrDefault();
                if (matchState == null)
                {
                    isLow = false;
                    matchState = _EquipmentData.States.Where(x => x.RamAddressHigh == match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].ThirdState).FirstOrDefault();
                }
                if (matchState != null)
                {
                    _SelectedThirdConfigurationStateModel = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateThree = _SelectedThirdConfigurationStateModel.StateGuid;
                    this.RaisePropertyChanged("SelectedThirdState");

                    _SelectedThirdConfigurationStateModel.LoadStateItemModels();
                    _ThirdStateItems = _SelectedThirdConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("ThirdStateItems");
                    if (isLow)
                    {
                        SelectedThirdStateItem = _ThirdStateItems.Where(x => x.Position == match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].ThirdStateItem).FirstOrDefault();
                    }
                    else
                    {
                        SelectedThirdStateItem = _ThirdStateItems.Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].ThirdStateItem + 16)).FirstOrDefault();
                    }
                }
                else
                {
                    // Falls back to N/A, selecting its first item through the setter.
                    _SelectedThirdConfigurationStateModel = _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateThree = null;
                    this.RaisePropertyChanged("SelectedThirdState");

                    _SelectedThirdConfigurationStateModel.LoadStateItemModels();
                    _ThirdStateItems = _SelectedThirdConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("ThirdStateItems");

                    this.SelectedThirdStateItem = _ThirdStateItems.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Loads the fourth slot the same way as LoadFirstState, through FourthState,
        /// FourthStateItem, StateFour and StateFourItem.
        /// </summary>
        private void LoadFourthState(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                _SelectedFourthConfigurationStateModel = 
                    _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateFour).FirstOrDefault() ?? _States.FirstOrDefault();
                this.RaisePropertyChanged("SelectedFourthState");

                _SelectedFourthConfigurationStateModel.LoadStateItemModels();
                _FourthStateItems = _SelectedFourthConfigurationStateModel.StateItemModels;
                this.RaisePropertyChanged("FourthStateItems");

                this.SelectedFourthStateItem = 
                    _FourthStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateFourItem).FirstOrDefault();
                //Recordar situacion de cuando en la carga al iniciar el SmartWrite recarga los datos de la lógica de escritura.
                if (_SelectedFourthConfigurationStateModel.SelectedState == null)
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FourthState = 0;
            }
            else
            {
                Boolean isLow = true;
                // Low address first, then high, with the same 16-position offset rule for the high
                // case.
                var matchState = _EquipmentData.States.Where(x => x.RamAddressLow == match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FourthState).FirstOrDefault();
                if (matchState == null)
                {
                    isLow = false;
                    matchState = _EquipmentData.States.Where(x => x.RamAddressHigh == match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FourthState).FirstOrDefault();
                }
                if (matchState != null)
                {
                    _SelectedFourthConfigurationStateModel = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateFour = _SelectedFourthConfigurationStateModel.StateGuid;
                    this.RaisePropertyChanged("SelectedFourthState");

                    _SelectedFourthConfigurationStateModel.LoadStateItemModels();
                    _FourthStateItems = _SelectedFourthConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("FourthStateItems");
                    if (isLow)
                    {
                        SelectedFourthStateItem = _FourthStateItems.Where(x => x.Position == match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FourthStateItem).FirstOrDefault();
                    }
                    else
                    {
                        SelectedFourthStateItem = _FourthStateItems.Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FourthStateItem + 16)).FirstOrDefault();
                    }
                }
                else
                {
                    // Falls back to N/A, selecting its first item through the setter.
                    _SelectedFourthConfigurationStateModel = _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateFour = null;
                    this.RaisePropertyChanged("SelectedFourthState");

                    _SelectedFourthConfigurationStateModel.LoadStateItemModels();
                    _FourthStateItems = _SelectedFourthConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("FourthStateItems");

                    this.SelectedFourthStateItem = _FourthStateItems.FirstOrDefault();
                }
            }
        }
        


        //Actualiza Señal y Pos si cambia Estado.
        private void UpdateFirstState()
        {
            // Loads the newly chosen state's items, replacing the list shown for the first slot.
            _SelectedFirstConfigurationStateModel.LoadStateItemModels();
            _FirstStateItems = _SelectedFirstConfigurationStateModel.StateItemModels;
            this.RaisePropertyChanged("FirstStateItems");

            // Resetting the item to the first entry happens before the address is written, so the
            // address written below is the final value for this state change.
            this.SelectedFirstStateItem = _FirstStateItems.FirstOrDefault();
            
            // Changing the state always writes the low address, even though
            // SelectedFirstStateItem, set just above, may have written the high one; the state
            // item chosen afterwards by the user rewrites it according to its Position.
            if(_SelectedFirstConfigurationStateModel.SelectedState != null)
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FirstState = (UInt16)_SelectedFirstConfigurationStateModel.SelectedState.RamAddressLow;
            else
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FirstState = 0;
        }

        /// <summary>
        /// Same steps as UpdateFirstState for the second slot: reload items, reset to the first
        /// item, then write the low address or 0.
        /// </summary>
        private void UpdateSecondState()
        {
            _SelectedSecondConfigurationStateModel.LoadStateItemModels();
            _SecondStateItems = _SelectedSecondConfigurationStateModel.StateItemModels;
            this.RaisePropertyChanged("SecondStateItems");

            this.SelectedSecondStateItem = _SecondStateItems.FirstOrDefault();

            if (_SelectedSecondConfigurationStateModel.SelectedState != null)
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].SecondState = (UInt16)_SelectedSecondConfigurationStateModel.SelectedState.RamAddressLow;
            else
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].SecondState = 0;
        }

        /// <summary>
        /// Same steps as UpdateFirstState for the third slot, writing ThirdState.
        /// </summary>
        private void UpdateThirdState()
        {
            _SelectedThirdConfigurationStateModel.LoadStateItemModels();
            _ThirdStateItems = _SelectedThirdConfigurationStateModel.StateItemModels;
            this.RaisePropertyChanged("ThirdStateItems");

            this.SelectedThirdStateItem = _ThirdStateItems.FirstOrDefault();

            if (_SelectedThirdConfigurationStateModel.SelectedState != null)
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].ThirdState = (UInt16)_SelectedThirdConfigurationStateModel.SelectedState.RamAddressLow;
            else
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].ThirdState = 0;
        }

        /// <summary>
        /// Same steps as UpdateFirstState for the fourth slot, writing FourthState.
        /// </summary>
        private void UpdateFourthState()
        {
            _SelectedFourthConfigurationStateModel.LoadStateItemModels();
            _FourthStateItems = _SelectedFourthConfigurationStateModel.StateItemModels;
            this.RaisePropertyChanged("FourthStateItems");

            this.SelectedFourthStateItem = _FourthStateItems.FirstOrDefault();

            if (_SelectedFourthConfigurationStateModel.SelectedState != null)
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FourthState = (UInt16)_SelectedFourthConfigurationStateModel.SelectedState.RamAddressLow;
            else
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessDModels[_ConfigurationItem.Position].FourthState = 0;
        }

        
        /// <summary>
        /// Every selected state must be set before this runs; it reads the Name of all four.
        /// </summary>
        private void CheckAllStates()
        {
            // States are compared by Name against the N/A identifier; this runs only from the
            // state setters, not during load, where the fields are set directly.
            if (_SelectedFirstConfigurationStateModel.Name == Resources.IdentifierNA &&
                _SelectedSecondConfigurationStateModel.Name == Resources.IdentifierNA &&
                _SelectedThirdConfigurationStateModel.Name == Resources.IdentifierNA &&
                _SelectedFourthConfigurationStateModel.Name == Resources.IdentifierNA)
            {
                // Assigned through the property, so the N/A gate rewrites the stored type and
                // template Guid and raises ChangedItem; if the old gate had pulse time,
                // IsNeedReset is set.
                this.SelectedLogicDoor = this._LogicDoors.FirstOrDefault();
            }
        }

        #endregion
    }
}
