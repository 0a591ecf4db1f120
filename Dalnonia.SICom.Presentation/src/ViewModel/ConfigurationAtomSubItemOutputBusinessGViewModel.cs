/*
 * Backs the WPF editor for one output sub-item. Four input slots each pick a state and a bit
 * within it, and they feed a logic gate and a follow-up operation whose pulse time and period can
 * be edited. The constructor builds the state list, then the gate and operation lists, each
 * starting with an N/A entry, and then clears the reading flag. Setting a state, bit, gate or
 * operation cascades through CheckLogicGates, CheckLogicGateType and CheckLogicGateOperationType,
 * which enable, hide, reset or clear the dependent fields. While the reading flag is set,
 * assignments are not treated as user edits; otherwise they set UserUpdate, show the status marker
 * and raise the user-updated event.
 */
namespace Dalnonia.SICom.Presentation.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using Dalnonia.SICom.App.Engine.Dto;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Presentation.Core;
    using Dalnonia.SICom.Presentation.Helpers;
    using Dalnonia.SICom.Presentation.Model;
    using Dalnonia.SICom.Presentation.Properties;
    using global::System.Windows;
    
    /// <summary>
    /// The Configuration Atom Item Business G view model.
    /// </summary>
    public class ConfigurationAtomSubItemOutputBusinessGViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Starts true so the many setter calls made during construction do not count as user
        /// edits; the constructor sets it to false once both lists are built. While it is true, the
        /// editable setters skip UserUpdate and ChangeStatus, and CheckLogicGateType does not
        /// rebuild the operation list.
        /// </summary>
        private bool _IsReadingFromEquipment = true;
        private EquipmentData _EquipmentData;
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;
        private string _Name;
        private uint _Period;
        private uint _SemiPeriod;
        private uint _FirstMemory;
        private uint _SecondMemory;
        private uint _ThirdMemory;
        private uint _FourthMemory;
        private bool _NotEnableInputLogic1;
        private bool _NotEnableInputLogic2;
        private bool _NotEnableInputLogic3;
        private bool _NotEnableInputLogic4;
        /// <summary>
        /// Holds the N/A entry first, followed by one view model per event-id state; the
        /// criterion-0 fallback in the four state setters relies on that first entry being present.
        /// </summary>
        private ObservableCollection<ConfigurationStateBusinessGViewModel> _StateModels;
        private ConfigurationStateBusinessGViewModel _SelectedFirstState;
        private ConfigurationStateBusinessGViewModel _SelectedSecondState;
        private ConfigurationStateBusinessGViewModel _SelectedThirdState;
        private ConfigurationStateBusinessGViewModel _SelectedFourthState;
        private ConfigurationStateItemModel _SelectedFirstStateItem;
        private ConfigurationStateItemModel _SelectedSecondStateItem;
        private ConfigurationStateItemModel _SelectedThirdStateItem;
        private ConfigurationStateItemModel _SelectedFourthStateItem;
        /// <summary>
        /// Gate picker entries. Like the operation list below, it begins with an N/A entry that has
        /// no Id, which is what CheckLogicGateType tests to tell N/A from a real gate.
        /// </summary>
        private ObservableCollection<ConfigurationLogicGateBusinessGViewModel> _LogicGateModels;
        private ConfigurationLogicGateBusinessGViewModel _SelectedLogicGate;
        /// <summary>
        /// Operation picker entries; CheckLogicGateType may clear and refill this collection in
        /// place whenever a real gate is chosen outside reading.
        /// </summary>
        private ObservableCollection<ConfigurationLogicGateBusinessGViewModel> _LogicGateOperationsModels;
        private ConfigurationLogicGateBusinessGViewModel _SelectedLogicGateOperation;
        /// <summary>
        /// Every gate paired with every operation as the two lists stood at construction; later
        /// rebuilds of the operation list leave it unchanged.
        /// </summary>
        private List<ConfigurationLogicGateResultBusinessGViewModel> _LogicGateResults;
        private string _ImageStatus;
        private bool _IsCustomNameEnabled = true;
        private bool _IsFirstStateEnabled = true;
        private bool _IsSecondStateEnabled = true;
        private bool _IsThirdStateEnabled = true;
        private bool _IsFourthStateEnabled = true;
        /// <summary>
        /// When true, the getters for the state-item, negate, gate, operation, time-pulse and
        /// period flags all report false regardless of their backing fields; the constructor clears
        /// it for offline editing.
        /// </summary>
        private bool _Locked;
        private bool _Offline;
        private bool _IsEnabledFirstStateItem;
        private bool _IsEnabledSecondStateItem;
        private bool _IsEnabledThirdStateItem;
        private bool _IsEnabledFourthStateItem;
        private bool _IsEnabledNotEnableInputLogic1;
        private bool _IsEnabledNotEnableInputLogic2;
        private bool _IsEnabledNotEnableInputLogic3;
        private bool _IsEnabledNotEnableInputLogic4;
        private bool _IsEnabledLogicGates;
        private bool _IsEnabledLogicGatesOperations;
        /// <summary>
        /// Latches true when a user-chosen operation enables time pulse or period; only the public
        /// IsNeedReset setter sets it back.
        /// </summary>
        private bool _IsNeedReset;
        private bool _IsDropDownFirst;
        private bool _IsDropDownSecond;
        private bool _IsDropDownThird;
        private bool _IsDropDownFourth;
        private bool _IsDropDownFirstItem;
        private bool _IsDropDownSecondItem;
        private bool _IsDropDownThirdItem;
        private bool _IsDropDownFourthItem;
        private bool _IsDropDownLogicGate;
        private bool _IsDropDownLogicGateOperation;
        private bool _IsEnabledTimePulse = true;
        private bool _IsEnabledPeriod = true;
        private Visibility _VisibilityNotEnableInputLogic1;
        private Visibility _VisibilityNotEnableInputLogic2;
        private Visibility _VisibilityNotEnableInputLogic3;
        private Visibility _VisibilityNotEnableInputLogic4;
        private Visibility _VisibilityNotEnableInputLogicTitle;
        private Visibility _VisibilityMemoryVolatil;
        private Visibility _VisibilityMemoryNotVolatil;
        private Visibility _VisibilitySecondState;
        private Visibility _VisibilityThirdState;
        private Visibility _VisibilitySecondStateItem;
        private Visibility _VisibilityThirdStateItem;
        /// <summary>
        /// Status marker starts hidden; ChangeStatus makes it visible on the first user edit and
        /// nothing in this class hides it again.
        /// </summary>
        private Visibility _VisibilityStatus = Visibility.Hidden;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationAtomSubItemOutputBusinessGViewModel" /> class.
        /// </summary>
        /// <param name="equpimentData">The equpiment data.</param>
        /// <param name="selectedConfigurationAtomItem">The selected configuration atom item.</param>
        /// <param name="offline">True if is offline, false otherwise.</param>
        public ConfigurationAtomSubItemOutputBusinessGViewModel(EquipmentData equpimentData, ConfigurationAtomItem selectedConfigurationAtomItem, bool offline)
        {
            this._Offline = offline;
            this._SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
            // Offline editing clears the lock so the enablement getters report their own flags.
            if (this._Offline)
            {
                this._Locked = false;
            }

            // When locked, the name box and the four state pickers are disabled before any list is
            // built.
            if (this._Locked)
            {
                this.UpdatePermission(false);
            }

            // Must be assigned before the two load calls below, which read its States, LogicGates
            // and SubLogicGates.
            this._EquipmentData = equpimentData;

            // States load before gates: all four state-item flags are still false, so every
            // CheckLogicGates run triggered here takes its early branch, which never reads the
            // selected operation that LoadLogicGatesViewModels has not set yet.
            this.LoadStateViewModels();
            this.LoadLogicGatesViewModels();

            // From here on every editable setter treats an assignment as a user edit unless a
            // caller sets IsReadingFromEquipment back to true.
            this._IsReadingFromEquipment = false;
        }

        /// <summary>
        /// The Configuration Atom Sub Item Item User Updated Event Handler.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;

        /// <summary>
        /// The Configuration Atom Sub Item Drop Down Open Event Handler.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemDropDownOpen;

        /// <summary>
        /// The Configuration Atom Sub Item Drop Down Close Event Handler.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemDropDownClose;

        /// <summary>
        /// The Configuration Atom Sub Item Name Change Event Handler.
        /// </summary>
        public event EventHandler<ConfigurationAtomSubItemNameEventArgs> ConfigurationAtomSubItemNameChange;

        /// <summary>
        /// Gets or sets a value indicating whether is Reading From Equipment.
        /// </summary>
        public bool IsReadingFromEquipment
        {
            get
            {
                return this._IsReadingFromEquipment;
            }

            // Plain flag with no change notification. Setting it to true before calling the Load
            // methods keeps their assignments from marking UserUpdate, showing the status marker,
            // or rebuilding the operation list.
            set
            {
                this._IsReadingFromEquipment = value;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get
            {
                return this._Name;
            }

            set
            {
                // Like every editable setter, any assignment while not reading counts as a user
                // edit, even when the new value equals the old one.
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                // The name-change event carries the new value and fires before the field is
                // stored, so a handler that reads Name at that moment still sees the previous
                // name.
                if (this.ConfigurationAtomSubItemNameChange != null)
                {
                    this.ConfigurationAtomSubItemNameChange(this, new ConfigurationAtomSubItemNameEventArgs(value));
                }

                this._Name = value;
                this.RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets the period.
        /// </summary>
        public uint Period
        {
            get
            {
                return this._Period;
            }

            set
            {
                // Internal resets also pass through this setter, for example CheckLogicGates or
                // CheckLogicGateType zeroing the period, so they count as user edits whenever the
                // class is not reading.
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                this._Period = value;
                this.RaisePropertyChanged("Period");
            }
        }

        /// <summary>
        /// Gets or sets the semi-period.
        /// </summary>
        public uint SemiPeriod
        {
            get
            {
                return this._SemiPeriod;
            }

            set
            {
                // LoadDefault fills this from the item's DefaultTimeUp, and the check methods zero
                // it whenever the gate, the operation or every bit falls back to N/A.
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                this._SemiPeriod = value;
                this.RaisePropertyChanged("SemiPeriod");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether it is not enabled the input 1.
        /// </summary>
        public bool NotEnableInputLogic1
        {
            get
            {
                return this._NotEnableInputLogic1;
            }

            set
            {
                // The Load criterion methods set this from the top bit of the stored bit number;
                // CheckLogicGates clears it when input 1 has an N/A bit, and CheckLogicGateType
                // clears it when the gate offers no negation.
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                this._NotEnableInputLogic1 = value;
                this.RaisePropertyChanged("NotEnableInputLogic1");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether it is not enabled the input 2.
        /// </summary>
        public bool NotEnableInputLogic2
        {
            get
            {
                return this._NotEnableInputLogic2;
            }

            set
            {
                // Same rules as input 1, driven by the second slot's bit and by
                // LoadSecondCriterion.
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                this._NotEnableInputLogic2 = value;
                this.RaisePropertyChanged("NotEnableInputLogic2");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether it is not enabled the input 3.
        /// </summary>
        public bool NotEnableInputLogic3
        {
            get
            {
                return this._NotEnableInputLogic3;
            }

            set
            {
                // Same rules as input 1, driven by the third slot's bit and by LoadThirdCriterion.
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                this._NotEnableInputLogic3 = value;
                this.RaisePropertyChanged("NotEnableInputLogic3");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether it is not enabled the input 4.
        /// </summary>
        public bool NotEnableInputLogic4
        {
            get
            {
                return this._NotEnableInputLogic4;
            }

            set
            {
                // Same rules as input 1, driven by the fourth slot's bit and by
                // LoadFourthCriterion.
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                this._NotEnableInputLogic4 = value;
                this.RaisePropertyChanged("NotEnableInputLogic4");
            }
        }

        /// <summary>
        /// Gets or sets the first memory.
        /// </summary>
        public uint FirstMemory
        {
            get
            {
                return this._FirstMemory;
            }

            set
            {
                // Unlike the editable setters, the four memory setters never mark a user update;
                // in this class only the Load criterion methods assign them, and LoadDefault
                // passes 0.
                this._FirstMemory = value;
                this.RaisePropertyChanged("FirstMemory");
            }
        }

        /// <summary>
        /// Gets or sets the second memory.
        /// </summary>
        public uint SecondMemory
        {
            get
            {
                return this._SecondMemory;
            }

            set
            {
                // Same behaviour as FirstMemory, assigned by LoadSecondCriterion.
                this._SecondMemory = value;
                this.RaisePropertyChanged("SecondMemory");
            }
        }

        /// <summary>
        /// Gets or sets the third memory.
        /// </summary>
        public uint ThirdMemory
        {
            get
            {
                return this._ThirdMemory;
            }

            set
            {
                // Same behaviour as FirstMemory, assigned by LoadThirdCriterion.
                this._ThirdMemory = value;
                this.RaisePropertyChanged("ThirdMemory");
            }
        }

        /// <summary>
        /// Gets or sets the fourth memory.
        /// </summary>
        public uint FourthMemory
        {
            get
            {
                return this._FourthMemory;
            }

            set
            {
                // Same behaviour as FirstMemory, assigned by LoadFourthCriterion.
                this._FourthMemory = value;
                this.RaisePropertyChanged("FourthMemory");
            }
        }

        /// <summary>
        /// Gets the states.
        /// </summary>
        public ObservableCollection<ConfigurationStateBusinessGViewModel> States
        {
            get
            {
                // Returns the live collection, so bindings see the N/A entry and the event-id
                // states in the order LoadStateViewModels added them.
                return this._StateModels;
            }
        }

        /// <summary>
        /// Gets or sets the selected first state.
        /// </summary>
        public ConfigurationStateBusinessGViewModel SelectedFirstState
        {
            get
            {
                return this._SelectedFirstState;
            }

            set
            {
                // The edit is marked first, before the null fallback and the bit reset below cause
                // further setter calls.
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                // A null selection, as produced by an unknown criterion in LoadFirstCriterion,
                // falls back to the first state with criterion 0. LoadStateViewModels adds the N/A
                // entry first with criterion 0, so this lookup lands on it and then takes its
                // first item.
                if (value == null)
                {
                    this._SelectedFirstState = this.States.Where(x => x.Criterion == 0).FirstOrDefault();
                    this.SelectedFirstStateItem = this._SelectedFirstState.StateItemModels.FirstOrDefault();
                }
                else
                {
                    // A different state resets the bit to that state's first item, while
                    // reselecting the same state keeps the current bit. The bit setter runs before
                    // the field changes, so the CheckLogicGates call inside it still sees the old
                    // state's item flag.
                    if (this._SelectedFirstState != value)
                    {
                        this.SelectedFirstStateItem = value.StateItemModels.FirstOrDefault();
                    }

                    this._SelectedFirstState = value;
                }

                this.RaisePropertyChanged("SelectedFirstState");
                // An N/A state disables its bit picker; CheckLogicGates runs again with the new flag.
                this.IsEnabledFirstStateItem = this._SelectedFirstState.Name == Resources.IdentifierNA ? false : true;
                this.CheckLogicGates();
            }
        }

        /// <summary>
        /// Gets or sets the selected second state.
        /// </summary>
        public ConfigurationStateBusinessGViewModel SelectedSecondState
        {
            get
            {
                return this._SelectedSecondState;
            }

            set
            {
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                if (value == null)
                {
                    this._SelectedSecondState = this.States.Where(x => x.Criterion == 0).FirstOrDefault();
                    this.SelectedSecondStateItem = this._SelectedSecondState.StateItemModels.FirstOrDefault();
                }
                else
                {
                    // Same reset rule as the first slot: only a change of state replaces the
                    // second bit.
                    if (this._SelectedSecondState != value)
                    {
                        this.SelectedSecondStateItem = value.StateItemModels.FirstOrDefault();
                    }

                    this._SelectedSecondState = value;
                }

                // When CheckLogicGateType hides the second and third slots for XOR or FLIPFLOP,
                // their selections are kept here and still take part in CheckLogicGates.
                this.RaisePropertyChanged("SelectedSecondState");
                this.IsEnabledSecondStateItem = this._SelectedSecondState.Name == Resources.IdentifierNA ? false : true;
                this.CheckLogicGates();
            }
        }

        /// <summary>
        /// Gets or sets the selected third state.
        /// </summary>
        public ConfigurationStateBusinessGViewModel SelectedThirdState
        {
            get
            {
                return this._SelectedThirdState;
            }

            set
            {
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                if (value == null)
                {
                    this._SelectedThirdState = this.States.Where(x => x.Criterion == 0).FirstOrDefault();
                    this.SelectedThirdStateItem = this._SelectedThirdState.StateItemModels.FirstOrDefault();
                }
                else
                {
                    // Same reset rule as the first slot: only a change of state replaces the third
                    // bit.
                    if (this._SelectedThirdState != value)
                    {
                        this.SelectedThirdStateItem = value.StateItemModels.FirstOrDefault();
                    }

                    this._SelectedThirdState = value;
                }

                this.RaisePropertyChanged("SelectedThirdState");
                this.IsEnabledThirdStateItem = this._SelectedThirdState.Name == Resources.IdentifierNA ? false : true;
                this.CheckLogicGates();
            }
        }

        /// <summary>
        /// Gets or sets the selected fourth state.
        /// </summary>
        public ConfigurationStateBusinessGViewModel SelectedFourthState
        {
            get
            {
                return this._SelectedFourthState;
            }

            set
            {
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                if (value == null)
                {
                    this._SelectedFourthState = this.States.Where(x => x.Criterion == 0).FirstOrDefault();
                    this.SelectedFourthStateItem = this._SelectedFourthState.StateItemModels.FirstOrDefault();
                }
                else
                {
                    // Same reset rule as the first slot: only a change of state replaces the
                    // fourth bit.
                    if (this._SelectedFourthState != value)
                    {
                        this.SelectedFourthStateItem = value.StateItemModels.FirstOrDefault();
                    }

                    this._SelectedFourthState = value;
                }

                this.RaisePropertyChanged("SelectedFourthState");
                this.IsEnabledFourthStateItem = this._SelectedFourthState.Name == Resources.IdentifierNA ? false : true;
                this.CheckLogicGates();
            }
        }

        /// <summary>
        /// Gets or sets the selected first state item.
        /// </summary>
        public ConfigurationStateItemModel SelectedFirstStateItem
        {
            get
            {
                return this._SelectedFirstStateItem;
            }

            set
            {
                // Stores the bit without checking that it belongs to SelectedFirstState; in this
                // class it is assigned only from the current or newly chosen state's item list.
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                this._SelectedFirstStateItem = value;
                this.RaisePropertyChanged("SelectedFirstStateItem");
                // Every bit change reruns CheckLogicGates, which may clear NotEnableInputLogic1,
                // toggle the pickers, or reset the gate and operation to N/A when all four bits
                // are N/A.
                this.CheckLogicGates();
            }
        }

        /// <summary>
        /// Gets or sets the selected second state item.
        /// </summary>
        public ConfigurationStateItemModel SelectedSecondStateItem
        {
            get
            {
                return this._SelectedSecondStateItem;
            }

            set
            {
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                this._SelectedSecondStateItem = value;
                this.RaisePropertyChanged("SelectedSecondStateItem");
                // Reruns CheckLogicGates exactly as the first slot's bit does.
                this.CheckLogicGates();
            }
        }

        /// <summary>
        /// Gets or sets the selected third state item.
        /// </summary>
        public ConfigurationStateItemModel SelectedThirdStateItem
        {
            get
            {
                return this._SelectedThirdStateItem;
            }

            set
            {
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                this._SelectedThirdStateItem = value;
                this.RaisePropertyChanged("SelectedThirdStateItem");
                // Reruns CheckLogicGates exactly as the first slot's bit does.
                this.CheckLogicGates();
            }
        }

        /// <summary>
        /// Gets or sets the selected fourth state item.
        /// </summary>
        public ConfigurationStateItemModel SelectedFourthStateItem
        {
            get
            {
                return this._SelectedFourthStateItem;
            }

            set
            {
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                this._SelectedFourthStateItem = value;
                this.RaisePropertyChanged("SelectedFourthStateItem");
                // Reruns CheckLogicGates exactly as the first slot's bit does.
                this.CheckLogicGates();
            }
        }

        /// <summary>
        /// Gets the logic gates.
        /// </summary>
        public ObservableCollection<ConfigurationLogicGateBusinessGViewModel> LogicGates
        {
            get
            {
                return this._LogicGateModels;
            }
        }

        /// <summary>
        /// Gets or sets the selected logic gate.
        /// </summary>
        public ConfigurationLogicGateBusinessGViewModel SelectedLogicGate
        {
            get
            {
                return this._SelectedLogicGate;
            }

            set
            {
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    this.ChangeStatus();
                }

                this._SelectedLogicGate = value;
                // ToolTipLogicGate has no backing field, so its change is raised here together
                // with the gate's. CheckLogicGateType then adjusts slot visibility, the operation
                // list and the negate boxes for the new gate.
                this.RaisePropertyChanged("SelectedLogicGate");
                this.RaisePropertyChanged("ToolTipLogicGate");
                this.CheckLogicGateType();
            }
        }

        /// <summary>
        /// Gets the logic gate operations.
        /// </summary>
        public ObservableCollection<ConfigurationLogicGateBusinessGViewModel> LogicGateOperations
        {
            get
            {
                return this._LogicGateOperationsModels;
            }
        }

        /// <summary>
        /// Gets or sets the selected logic gate operation.
        /// </summary>
        public ConfigurationLogicGateBusinessGViewModel SelectedLogicGateOperation
        {
            get
            {
                return this._SelectedLogicGateOperation;
            }

            set
            {
                // On a user choice, the time-pulse and period inputs follow the new operation's
                // flags before ChangeStatus runs, and CheckLogicGateOperationType sets them again
                // after the field is stored.
                if (!this._IsReadingFromEquipment)
                {
                    this.UserUpdate = true;
                    if (value != null)
                    {
                        this.IsEnabledTimePulse = value.TimeEnabled;
                        this.IsEnabledPeriod = value.PeriodEnabled;
                        // Latches: once an operation with time or period has been chosen,
                        // _IsNeedReset stays true even if a later choice has neither. It is
                        // written to the field, so no IsNeedReset change is raised, and while
                        // locked both getters read here return false.
                        this._IsNeedReset = this._IsNeedReset || this.IsEnabledTimePulse || this.IsEnabledPeriod;
                    }

                    this.ChangeStatus();
                }

                this._SelectedLogicGateOperation = value;
                this.RaisePropertyChanged("SelectedLogicGateOperation");
                // A null operation is stored as it is; CheckLogicGateOperationType then leaves the
                // memory visibilities and time flags unchanged.
                this.CheckLogicGateOperationType();
            }
        }

        /// <summary>
        /// Gets the tool tip logic gate.
        /// </summary>
        public string ToolTipLogicGate
        {
            get
            {
                // Read straight from the selected gate's translated name; the constructor selects
                // the N/A gate before returning.
                return this._SelectedLogicGate.TranslatedName;
            }

            set
            {
                // The assigned value is discarded; setting this only re-raises the change
                // notification.
                this.RaisePropertyChanged("ToolTipLogicGate");
            }
        }

        /// <summary>
        /// Gets the logic gate results.
        /// </summary>
        public List<ConfigurationLogicGateResultBusinessGViewModel> LogicGateResults
        {
            get
            {
                return this._LogicGateResults;
            }
        }

        /// <summary>
        /// Gets the selected logic gate results.
        /// </summary>
        public ConfigurationLogicGateResultBusinessGViewModel SelectedLogicGateResult
        {
            get
            {
                // Matches by Value rather than by reference, because CheckLogicGateType rebuilds
                // the operation list with new instances while LogicGateResults keeps the ones from
                // construction. Example: a gate with Value 2 and an operation with Value 5 return
                // the stored pair whose Operation.Value is 2 and SubOperation.Value is 5, or null
                // if no such pair was built.
                return this._LogicGateResults.Where(x => x.Operation.Value == this._SelectedLogicGate.Value).Where(x => x.SubOperation.Value == this._SelectedLogicGateOperation.Value).FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets a value indicating whether is User Updated.
        /// </summary>
        public bool UserUpdate { get; private set; }

        /// <summary>
        /// Gets or sets the image status.
        /// </summary>
        public string ImageStatus
        {
            get
            {
                return this._ImageStatus;
            }

            set
            {
                this._ImageStatus = value;
                this.RaisePropertyChanged("ImageStatus");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Custom Name Enabled.
        /// </summary>
        public bool IsCustomNameEnabled
        {
            get
            {
                return this._IsCustomNameEnabled;
            }

            set
            {
                // This flag and the four state-picker flags below are set only through
                // UpdatePermission in this class, and their getters do not consult _Locked.
                this._IsCustomNameEnabled = value;
                this.RaisePropertyChanged("IsCustomNameEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is First State Enabled.
        /// </summary>
        public bool IsFirstStateEnabled
        {
            get
            {
                return this._IsFirstStateEnabled;
            }

            set
            {
                this._IsFirstStateEnabled = value;
                this.RaisePropertyChanged("IsFirstStateEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Second State Enabled.
        /// </summary>
        public bool IsSecondStateEnabled
        {
            get
            {
                return this._IsSecondStateEnabled;
            }

            set
            {
                this._IsSecondStateEnabled = value;
                this.RaisePropertyChanged("IsSecondStateEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Third State Enabled.
        /// </summary>
        public bool IsThirdStateEnabled
        {
            get
            {
                return this._IsThirdStateEnabled;
            }

            set
            {
                this._IsThirdStateEnabled = value;
                this.RaisePropertyChanged("IsThirdStateEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Fourth State Enabled.
        /// </summary>
        public bool IsFourthStateEnabled
        {
            get
            {
                return this._IsFourthStateEnabled;
            }

            set
            {
                this._IsFourthStateEnabled = value;
                this.RaisePropertyChanged("IsFourthStateEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is First State Item Enabled.
        /// </summary>
        public bool IsEnabledFirstStateItem
        {
            get
            {
                // The lock overrides the stored flag in the getter only; CheckLogicGates reads the
                // backing field, so its decisions are the same whether locked or not.
                if (this._Locked)
                {
                    return false;
                }

                return this._IsEnabledFirstStateItem;
            }

            set
            {
                // Raises a change even while locked, so bindings re-read the getter and still
                // receive false.
                this._IsEnabledFirstStateItem = value;
                this.RaisePropertyChanged("IsEnabledFirstStateItem");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Second State Item Enabled.
        /// </summary>
        public bool IsEnabledSecondStateItem
        {
            get
            {
                // Same lock override as the first state-item flag.
                if (this._Locked)
                {
                    return false;
                }

                return this._IsEnabledSecondStateItem;
            }

            set
            {
                this._IsEnabledSecondStateItem = value;
                this.RaisePropertyChanged("IsEnabledSecondStateItem");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Third State Item Enabled.
        /// </summary>
        public bool IsEnabledThirdStateItem
        {
            get
            {
                // Same lock override as the first state-item flag.
                if (this._Locked)
                {
                    return false;
                }

                return this._IsEnabledThirdStateItem;
            }

            set
            {
                this._IsEnabledThirdStateItem = value;
                this.RaisePropertyChanged("IsEnabledThirdStateItem");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Fourth State Item Enabled.
        /// </summary>
        public bool IsEnabledFourthStateItem
        {
            get
            {
                // Same lock override as the first state-item flag.
                if (this._Locked)
                {
                    return false;
                }

                return this._IsEnabledFourthStateItem;
            }

            set
            {
                this._IsEnabledFourthStateItem = value;
                this.RaisePropertyChanged("IsEnabledFourthStateItem");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Not Enable Input Logic 1 Enabled.
        /// </summary>
        public bool IsEnabledNotEnableInputLogic1
        {
            get
            {
                // CheckLogicGates and CheckLogicGateType enable negate box 1 only when input 1 has
                // a bit other than N/A; the lock still takes precedence here.
                if (this._Locked)
                {
                    return false;
                }

                return this._IsEnabledNotEnableInputLogic1;
            }

            set
            {
                this._IsEnabledNotEnableInputLogic1 = value;
                this.RaisePropertyChanged("IsEnabledNotEnableInputLogic1");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Not Enable Input Logic 2 Enabled.
        /// </summary>
        public bool IsEnabledNotEnableInputLogic2
        {
            get
            {
                // Enabled under the same rule as negate box 1, using the second slot's bit.
                if (this._Locked)
                {
                    return false;
                }

                return this._IsEnabledNotEnableInputLogic2;
            }

            set
            {
                this._IsEnabledNotEnableInputLogic2 = value;
                this.RaisePropertyChanged("IsEnabledNotEnableInputLogic2");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Not Enable Input Logic 3 Enabled.
        /// </summary>
        public bool IsEnabledNotEnableInputLogic3
        {
            get
            {
                // Enabled under the same rule as negate box 1, using the third slot's bit.
                if (this._Locked)
                {
                    return false;
                }

                return this._IsEnabledNotEnableInputLogic3;
            }

            set
            {
                this._IsEnabledNotEnableInputLogic3 = value;
                this.RaisePropertyChanged("IsEnabledNotEnableInputLogic3");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Not Enable Input Logic 4 Enabled.
        /// </summary>
        public bool IsEnabledNotEnableInputLogic4
        {
            get
            {
                // Enabled under the same rule as negate box 1, using the fourth slot's bit.
                if (this._Locked)
                {
                    return false;
                }

                return this._IsEnabledNotEnableInputLogic4;
            }

            set
            {
                this._IsEnabledNotEnableInputLogic4 = value;
                this.RaisePropertyChanged("IsEnabledNotEnableInputLogic4");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the logic gates are enabled.
        /// </summary>
        public bool IsEnabledLogicGates
        {
            get
            {
                // CheckLogicGates disables the gate picker whenever every state slot is N/A or
                // every bit is N/A, and enables it otherwise.
                if (this._Locked)
                {
                    return false;
                }

                return this._IsEnabledLogicGates;
            }

            set
            {
                this._IsEnabledLogicGates = value;
                this.RaisePropertyChanged("IsEnabledLogicGates");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the logic gate operations are enabled.
        /// </summary>
        public bool IsEnabledLogicGateOperations
        {
            get
            {
                // The backing field name differs from the property name; the notification below
                // uses the property name, which is the one bindings observe.
                if (this._Locked)
                {
                    return false;
                }

                return this._IsEnabledLogicGatesOperations;
            }

            set
            {
                this._IsEnabledLogicGatesOperations = value;
                this.RaisePropertyChanged("IsEnabledLogicGateOperations");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Drop Down First.
        /// </summary>
        public bool IsDropDownFirst
        {
            get
            {
                return this._IsDropDownFirst;
            }

            // Each assignment raises the open or close event even when the value is unchanged, so
            // a listener can receive several closes in a row.
            set
            {
                this._IsDropDownFirst = value;
                this.RaisePropertyChanged("IsDropDownFirst");
                // True raises the open event and false the close event. All ten drop-down flags
                // share these two events and pass empty EventArgs, so a listener learns only that
                // one of this sub-item's pickers opened or closed.
                if (value)
                {
                    if (this.ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        this.ConfigurationAtomSubItemDropDownOpen(this, new System.EventArgs());
                    }
                }
                else
                {
                    if (this.ConfigurationAtomSubItemDropDownClose != null)
                    {
                        this.ConfigurationAtomSubItemDropDownClose(this, new System.EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Drop Down Second.
        /// </summary>
        public bool IsDropDownSecond
        {
            get
            {
                return this._IsDropDownSecond;
            }

            set
            {
                // Same open/close signalling as IsDropDownFirst.
                this._IsDropDownSecond = value;
                this.RaisePropertyChanged("IsDropDownSecond");
                if (value)
                {
                    if (this.ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        this.ConfigurationAtomSubItemDropDownOpen(this, new System.EventArgs());
                    }
                }
                else
                {
                    if (this.ConfigurationAtomSubItemDropDownClose != null)
                    {
                        this.ConfigurationAtomSubItemDropDownClose(this, new System.EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Drop Down Third.
        /// </summary>
        public bool IsDropDownThird
        {
            get
            {
                return this._IsDropDownThird;
            }

            set
            {
                // Same open/close signalling as IsDropDownFirst.
                this._IsDropDownThird = value;
                this.RaisePropertyChanged("IsDropDownThird");
                if (value)
                {
                    if (this.ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        this.ConfigurationAtomSubItemDropDownOpen(this, new System.EventArgs());
                    }
                }
                else
                {
                    if (this.ConfigurationAtomSubItemDropDownClose != null)
                    {
                        this.ConfigurationAtomSubItemDropDownClose(this, new System.EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Drop Down Fourth.
        /// </summary>
        public bool IsDropDownFourth
        {
            get
            {
                return this._IsDropDownFourth;
            }

            set
            {
                // Same open/close signalling as IsDropDownFirst.
                this._IsDropDownFourth = value;
                this.RaisePropertyChanged("IsDropDownFourth");
                if (value)
                {
                    if (this.ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        this.ConfigurationAtomSubItemDropDownOpen(this, new System.EventArgs());
                    }
                }
                else
                {
                    if (this.ConfigurationAtomSubItemDropDownClose != null)
                    {
                        this.ConfigurationAtomSubItemDropDownClose(this, new System.EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Drop Down First Item.
        /// </summary>
        public bool IsDropDownFirstItem
        {
            get
            {
                return this._IsDropDownFirstItem;
            }

            set
            {
                // Same open/close signalling as IsDropDownFirst, for the first bit picker.
                this._IsDropDownFirstItem = value;
                this.RaisePropertyChanged("IsDropDownFirstItem");
                if (value)
                {
                    if (this.ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        this.ConfigurationAtomSubItemDropDownOpen(this, new System.EventArgs());
                    }
                }
                else
                {
                    if (this.ConfigurationAtomSubItemDropDownClose != null)
                    {
                        this.ConfigurationAtomSubItemDropDownClose(this, new System.EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Drop Down Second Item.
        /// </summary>
        public bool IsDropDownSecondItem
        {
            get
            {
                return this._IsDropDownSecondItem;
            }

            set
            {
                // Same open/close signalling as IsDropDownFirst, for the second bit picker.
                this._IsDropDownSecondItem = value;
                this.RaisePropertyChanged("IsDropDownSecondItem");
                if (value)
                {
                    if (this.ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        this.ConfigurationAtomSubItemDropDownOpen(this, new System.EventArgs());
                    }
                }
                else
                {
                    if (this.ConfigurationAtomSubItemDropDownClose != null)
                    {
                        this.ConfigurationAtomSubItemDropDownClose(this, new System.EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Drop Down Third Item.
        /// </summary>
        public bool IsDropDownThirdItem
        {
            get
            {
                return this._IsDropDownThirdItem;
            }

            set
            {
                // Same open/close signalling as IsDropDownFirst, for the third bit picker.
                this._IsDropDownThirdItem = value;
                this.RaisePropertyChanged("IsDropDownThirdItem");
                if (value)
                {
                    if (this.ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        this.ConfigurationAtomSubItemDropDownOpen(this, new System.EventArgs());
                    }
                }
                else
                {
                    if (this.ConfigurationAtomSubItemDropDownClose != null)
                    {
                        this.ConfigurationAtomSubItemDropDownClose(this, new System.EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Drop Down Fourth Item.
        /// </summary>
        public bool IsDropDownFourthItem
        {
            get
            {
                return this._IsDropDownFourthItem;
            }

            set
            {
                // Same open/close signalling as IsDropDownFirst, for the fourth bit picker.
                this._IsDropDownFourthItem = value;
                this.RaisePropertyChanged("IsDropDownFourthItem");
                if (value)
                {
                    if (this.ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        this.ConfigurationAtomSubItemDropDownOpen(this, new System.EventArgs());
                    }
                }
                else
                {
                    if (this.ConfigurationAtomSubItemDropDownClose != null)
                    {
                        this.ConfigurationAtomSubItemDropDownClose(this, new System.EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the visibility for not enable input logic title.
        /// </summary>
        public Visibility VisibilityNotEnableInputLogicTitle
        {
            get
            {
                return this._VisibilityNotEnableInputLogicTitle;
            }

            set
            {
                // CheckLogicGateType shows this title together with the four negate boxes and
                // collapses all five at once.
                this._VisibilityNotEnableInputLogicTitle = value;
                this.RaisePropertyChanged("VisibilityNotEnableInputLogicTitle");
            }
        }

        /// <summary>
        /// Gets or sets the visibility for not enable input logic 1.
        /// </summary>
        public Visibility VisibilityNotEnableInputLogic1
        {
            get
            {
                return this._VisibilityNotEnableInputLogic1;
            }

            set
            {
                this._VisibilityNotEnableInputLogic1 = value;
                this.RaisePropertyChanged("VisibilityNotEnableInputLogic1");
            }
        }

        /// <summary>
        /// Gets or sets the visibility for not enable input logic 2.
        /// </summary>
        public Visibility VisibilityNotEnableInputLogic2
        {
            get
            {
                return this._VisibilityNotEnableInputLogic2;
            }

            set
            {
                this._VisibilityNotEnableInputLogic2 = value;
                this.RaisePropertyChanged("VisibilityNotEnableInputLogic2");
            }
        }

        /// <summary>
        /// Gets or sets the visibility for not enable input logic 3.
        /// </summary>
        public Visibility VisibilityNotEnableInputLogic3
        {
            get
            {
                return this._VisibilityNotEnableInputLogic3;
            }

            set
            {
                this._VisibilityNotEnableInputLogic3 = value;
                this.RaisePropertyChanged("VisibilityNotEnableInputLogic3");
            }
        }

        /// <summary>
        /// Gets or sets the visibility for not enable input logic 4.
        /// </summary>
        public Visibility VisibilityNotEnableInputLogic4
        {
            get
            {
                return this._VisibilityNotEnableInputLogic4;
            }

            set
            {
                this._VisibilityNotEnableInputLogic4 = value;
                this.RaisePropertyChanged("VisibilityNotEnableInputLogic4");
            }
        }

        /// <summary>
        /// Gets or sets the visibility for memory volatil.
        /// </summary>
        public Visibility VisibilityMemoryVolatil
        {
            get
            {
                return this._VisibilityMemoryVolatil;
            }

            set
            {
                // CheckLogicGateOperationType keeps exactly one of the two memory visibilities
                // Visible and the other Hidden, depending on the selected operation.
                this._VisibilityMemoryVolatil = value;
                this.RaisePropertyChanged("VisibilityMemoryVolatil");
            }
        }

        /// <summary>
        /// Gets or sets the visibility for memory not volatil.
        /// </summary>
        public Visibility VisibilityMemoryNotVolatil
        {
            get
            {
                return this._VisibilityMemoryNotVolatil;
            }

            set
            {
                this._VisibilityMemoryNotVolatil = value;
                this.RaisePropertyChanged("VisibilityMemoryNotVolatil");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Drop Down LogicGate.
        /// </summary>
        public bool IsDropDownLogicGate
        {
            get
            {
                return _IsDropDownLogicGate;
            }

            set
            {
                // Same open/close signalling as IsDropDownFirst, for the gate picker.
                _IsDropDownLogicGate = value;
                RaisePropertyChanged("IsDropDownLogicGate");
                if (value)
                {
                    if (this.ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        this.ConfigurationAtomSubItemDropDownOpen(this, new System.EventArgs());
                    }
                }
                else
                {
                    if (this.ConfigurationAtomSubItemDropDownClose != null)
                    {
                        this.ConfigurationAtomSubItemDropDownClose(this, new System.EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Drop Down LogicGate Operation.
        /// </summary>
        public bool IsDropDownLogicGateOperation
        {
            get
            {
                return _IsDropDownLogicGateOperation;
            }

            set
            {
                // Same open/close signalling as IsDropDownFirst, for the operation picker.
                _IsDropDownLogicGateOperation = value;
                RaisePropertyChanged("IsDropDownLogicGateOperation");
                if (value)
                {
                    if (this.ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        this.ConfigurationAtomSubItemDropDownOpen(this, new System.EventArgs());
                    }
                }
                else
                {
                    if (this.ConfigurationAtomSubItemDropDownClose != null)
                    {
                        this.ConfigurationAtomSubItemDropDownClose(this, new System.EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Time Pulse Enabled.
        /// </summary>
        public bool IsEnabledTimePulse
        {
            get
            {
                // Set from the operation's TimeEnabled flag, and forced false whenever the gate,
                // every bit, or the operation is N/A; the lock overrides it here.
                if (this._Locked)
                {
                    return false;
                }

                return this._IsEnabledTimePulse;
            }

            set
            {
                this._IsEnabledTimePulse = value;
                this.RaisePropertyChanged("IsEnabledTimePulse");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Period Enabled.
        /// </summary>
        public bool IsEnabledPeriod
        {
            get
            {
                // Set from the operation's PeriodEnabled flag and forced false in the same N/A
                // cases as the time-pulse input.
                if (this._Locked)
                {
                    return false;
                }

                return this._IsEnabledPeriod;
            }

            set
            {
                this._IsEnabledPeriod = value;
                this.RaisePropertyChanged("IsEnabledPeriod");
            }
        }

        /// <summary>
        /// Gets or sets the Visibility for Second State.
        /// </summary>
        public Visibility VisibilitySecondState
        {
            get
            {
                return this._VisibilitySecondState;
            }

            set
            {
                // Hidden rather than Collapsed for XOR and FLIPFLOP, so the layout keeps the
                // slot's space; the selection itself is not cleared.
                this._VisibilitySecondState = value;
                this.RaisePropertyChanged("VisibilitySecondState");
            }
        }

        /// <summary>
        /// Gets or sets the Visibility for ThirdState.
        /// </summary>
        public Visibility VisibilityThirdState
        {
            get
            {
                return this._VisibilityThirdState;
            }

            set
            {
                // Follows the second-state visibility; both change together in CheckLogicGateType.
                this._VisibilityThirdState = value;
                this.RaisePropertyChanged("VisibilityThirdState");
            }
        }

        /// <summary>
        /// Gets or sets the Visibility for Second State Item.
        /// </summary>
        public Visibility VisibilitySecondStateItem
        {
            get
            {
                return this._VisibilitySecondStateItem;
            }

            set
            {
                this._VisibilitySecondStateItem = value;
                this.RaisePropertyChanged("VisibilitySecondStateItem");
            }
        }

        /// <summary>
        /// Gets or sets the Visibility for Third State Item.
        /// </summary>
        public Visibility VisibilityThirdStateItem
        {
            get
            {
                return this._VisibilityThirdStateItem;
            }

            set
            {
                this._VisibilityThirdStateItem = value;
                this.RaisePropertyChanged("VisibilityThirdStateItem");
            }
        }

        /// <summary>
        /// Gets or sets the Visibility for Status.
        /// </summary>
        public Visibility VisibilityStatus
        {
            get
            {
                return this._VisibilityStatus;
            }

            set
            {
                // Made visible by ChangeStatus on the first user edit.
                this._VisibilityStatus = value;
                this.RaisePropertyChanged("VisibilityStatus");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Need Reset.
        /// </summary>
        public bool IsNeedReset
        {
            get
            {
                return this._IsNeedReset;
            }

            set
            {
                // The only path that clears the latch set by SelectedLogicGateOperation; unlike
                // that latch, it raises a change notification.
                this._IsNeedReset = value;
                this.RaisePropertyChanged("IsNeedReset");
            }
        }

        /// <summary>
        /// Loads the logic gate.
        /// </summary>
        /// <param name="value">The value.</param>
        public void LoadLogicGate(int value)
        {
            // The argument is compared with each stored pair's own Value; when none matches, the
            // gate and operation stay as they are.
            var savedResult = this._LogicGateResults.Where(x => x.Value == value).FirstOrDefault();

            if (savedResult != null)
            {
                // The gate is set first because its setter runs CheckLogicGateType, which may
                // reset the operation to N/A and, outside reading, rebuild the operation list. The
                // operation is then looked up in the list as it now stands and becomes null if
                // that Value is absent.
                this.SelectedLogicGate = this._LogicGateModels.Where(x => x.Value == savedResult.Operation.Value).FirstOrDefault();
                this.SelectedLogicGateOperation = this._LogicGateOperationsModels.Where(x => x.Value == savedResult.SubOperation.Value).FirstOrDefault();
            }
        }

        /// <summary>
        /// Loads the first criterion.
        /// </summary>
        /// <param name="memory">The memory.</param>
        /// <param name="criterion">The criterion.</param>
        /// <param name="bit">The bit.</param>
        public void LoadFirstCriterion(uint memory, ushort criterion, ushort bit)
        {
            // Stores the memory without marking a user edit.
            this.FirstMemory = memory;
            // An unknown criterion yields null, which the state setter turns into the N/A entry.
            this.SelectedFirstState = this.States.Where(x => x.Criterion == criterion).FirstOrDefault();
            // Values of 32768 and above carry the top bit of the 16-bit field as the negate flag,
            // which is removed before the bit lookup. Example: 32771 sets NotEnableInputLogic1 and
            // looks up bit 3, while 3 clears the flag and looks up bit 3 as well.
            if (bit >= 32768)
            {
                bit -= 32768;
                this.NotEnableInputLogic1 = true;
            }
            else
            {
                this.NotEnableInputLogic1 = false;
            }

            // When no item has that bit, the state's first item is used. The bit setter reruns
            // CheckLogicGates, which clears the negate flag set just above if the chosen bit is
            // N/A and at least one state slot is enabled.
            var savedBit = this.SelectedFirstState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();
            if (savedBit == null)
            {
                this.SelectedFirstStateItem = this.SelectedFirstState.StateItemModels.FirstOrDefault();
            }
            else
            {
                this.SelectedFirstStateItem = savedBit;
            }
        }

        /// <summary>
        /// Loads the second criterion.
        /// </summary>
        /// <param name="memory">The memory.</param>
        /// <param name="criterion">The criterion.</param>
        /// <param name="bit">The bit.</param>
        public void LoadSecondCriterion(uint memory, ushort criterion, ushort bit)
        {
            this.SecondMemory = memory;
            this.SelectedSecondState = this.States.Where(x => x.Criterion == criterion).FirstOrDefault();
            // Same top-bit split as the first slot, feeding NotEnableInputLogic2.
            if (bit >= 32768)
            {
                bit -= 32768;
                this.NotEnableInputLogic2 = true;
            }
            else
            {
                this.NotEnableInputLogic2 = false;
            }

            // Same fallback to the state's first item as the first slot.
            var savedBit = this.SelectedSecondState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();
            if (savedBit == null)
            {
                this.SelectedSecondStateItem = this.SelectedSecondState.StateItemModels.FirstOrDefault();
            }
            else
            {
                this.SelectedSecondStateItem = savedBit;
            }
        }

        /// <summary>
        /// Loads the third criterion.
        /// </summary>
        /// <param name="memory">The memory.</param>
        /// <param name="criterion">The criterion.</param>
        /// <param name="bit">The bit.</param>
        public void LoadThirdCriterion(uint memory, ushort criterion, ushort bit)
        {
            this.ThirdMemory = memory;
            this.SelectedThirdState = this.States.Where(x => x.Criterion == criterion).FirstOrDefault();
            // Same top-bit split as the first slot, feeding NotEnableInputLogic3.
            if (bit >= 32768)
            {
                bit -= 32768;
                this.NotEnableInputLogic3 = true;
            }
            else
            {
                this.NotEnableInputLogic3 = false;
            }

            // Same fallback to the state's first item as the first slot.
            var savedBit = this.SelectedThirdState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();
            if (savedBit == null)
            {
                this.SelectedThirdStateItem = this.SelectedThirdState.StateItemModels.FirstOrDefault();
            }
            else
            {
                this.SelectedThirdStateItem = savedBit;
            }
        }

        /// <summary>
        /// Loads the fourth criterion.
        /// </summary>
        /// <param name="memory">The memory.</param>
        /// <param name="criterion">The criterion.</param>
        /// <param name="bit">The bit.</param>
        public void LoadFourthCriterion(uint memory, ushort criterion, ushort bit)
        {
            this.FourthMemory = memory;
            this.SelectedFourthState = this.States.Where(x => x.Criterion == criterion).FirstOrDefault();
            // Same top-bit split as the first slot, feeding NotEnableInputLogic4.
            if (bit >= 32768)
            {
                bit -= 32768;
                this.NotEnableInputLogic4 = true;
            }
            else
            {
                this.NotEnableInputLogic4 = false;
            }

            // Same fallback to the state's first item as the first slot.
            var savedBit = this.SelectedFourthState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();
            if (savedBit == null)
            {
                this.SelectedFourthStateItem = this.SelectedFourthState.StateItemModels.FirstOrDefault();
            }
            else
            {
                this.SelectedFourthStateItem = savedBit;
            }
        }

        /// <summary>
        /// Loads the default criterion.
        /// </summary>
        public void LoadDefault()
        {
            // Default states are matched by Id, not by criterion; an Id with no match leaves the
            // state null, which the calls below turn into criterion 0 and so the N/A entry.
            ConfigurationStateBusinessGViewModel stateOne = this._StateModels.Where(x => x.Id == this._SelectedConfigurationAtomItem.DefaultStateOne).FirstOrDefault();
            ConfigurationStateBusinessGViewModel stateTwo = this._StateModels.Where(x => x.Id == this._SelectedConfigurationAtomItem.DefaultStateTwo).FirstOrDefault();
            ConfigurationStateBusinessGViewModel stateThree = this._StateModels.Where(x => x.Id == this._SelectedConfigurationAtomItem.DefaultStateThree).FirstOrDefault();
            ConfigurationStateBusinessGViewModel stateFour = this._StateModels.Where(x => x.Id == this._SelectedConfigurationAtomItem.DefaultStateFour).FirstOrDefault();

            // Each default bit is searched only within its own default state, by Id; with no state
            // or no matching item, bit 0 is passed instead.
            ConfigurationStateItemModel bitOne = (stateOne == null) ? null : stateOne.StateItemModels.Where(x => x.Id == this._SelectedConfigurationAtomItem.DefaultBitOne).FirstOrDefault();
            ConfigurationStateItemModel bitTwo = (stateTwo == null) ? null : stateTwo.StateItemModels.Where(x => x.Id == this._SelectedConfigurationAtomItem.DefaultBitTwo).FirstOrDefault();
            ConfigurationStateItemModel bitThree = (stateThree == null) ? null : stateThree.StateItemModels.Where(x => x.Id == this._SelectedConfigurationAtomItem.DefaultBitThree).FirstOrDefault();
            ConfigurationStateItemModel bitFour = (stateFour == null) ? null : stateFour.StateItemModels.Where(x => x.Id == this._SelectedConfigurationAtomItem.DefaultBitFour).FirstOrDefault();

            // Assigning the name raises the name-change event and, when not reading, marks a user
            // edit like any other assignment.
            this.Name = this._SelectedConfigurationAtomItem.DefaultCustomName;
            // Default memory is always 0. A missing state gives criterion 0, which selects the N/A
            // entry; bit 0 then picks an item whose Bit is 0, or else the state's first item.
            this.LoadFirstCriterion((uint)0, (ushort)(stateOne != null ? stateOne.Criterion : 0), (ushort)(bitOne != null ? bitOne.Bit : 0 ).Value);
            this.LoadSecondCriterion((uint)0, (ushort)(stateTwo != null ? stateTwo.Criterion : 0), (ushort)(bitTwo != null ? bitTwo.Bit : 0).Value);
            this.LoadThirdCriterion((uint)0, (ushort)(stateThree != null ? stateThree.Criterion : 0), (ushort)(bitThree != null ? bitThree.Bit : 0).Value);
            this.LoadFourthCriterion((uint)0, (ushort)(stateFour != null ? stateFour.Criterion : 0), (ushort)(bitFour != null ? bitFour.Bit : 0).Value);

            // The gate is chosen after all four slots so that CheckLogicGateType sees the default
            // bits when enabling the negate boxes.
            this.SelectedLogicGate = this._LogicGateModels.Where(x => x.Id == this._SelectedConfigurationAtomItem.DefaultLogicGate).FirstOrDefault();
            // The default negate flags are applied after the gate because CheckLogicGateType
            // clears all four when the gate offers no negation; a missing default counts as false.
            if (this.SelectedLogicGate.NotEnable)
            {
                this.NotEnableInputLogic1 = ((this._SelectedConfigurationAtomItem.DefaultNotValueInputLogic1.HasValue) ? this._SelectedConfigurationAtomItem.DefaultNotValueInputLogic1 : false).Value;
                this.NotEnableInputLogic2 = ((this._SelectedConfigurationAtomItem.DefaultNotValueInputLogic2.HasValue) ? this._SelectedConfigurationAtomItem.DefaultNotValueInputLogic2 : false).Value;
                this.NotEnableInputLogic3 = ((this._SelectedConfigurationAtomItem.DefaultNotValueInputLogic3.HasValue) ? this._SelectedConfigurationAtomItem.DefaultNotValueInputLogic3 : false).Value;
                this.NotEnableInputLogic4 = ((this._SelectedConfigurationAtomItem.DefaultNotValueInputLogic4.HasValue) ? this._SelectedConfigurationAtomItem.DefaultNotValueInputLogic4 : false).Value;
            }

            // Picked from the operation list as it stands after the gate setter, which may have
            // rebuilt it.
            this.SelectedLogicGateOperation = this._LogicGateOperationsModels.Where(x => x.Id == this._SelectedConfigurationAtomItem.DefaultOperation).FirstOrDefault();
            // Period and time-up are assigned last so the zeroing done by the cascades above does
            // not overwrite them; a missing default becomes 0.
            this.Period = (this._SelectedConfigurationAtomItem.DefaultPeriod.HasValue) ? (uint)this._SelectedConfigurationAtomItem.DefaultPeriod : (uint)0;
            this.SemiPeriod = (this._SelectedConfigurationAtomItem.DefaultTimeUp.HasValue) ? (uint)this._SelectedConfigurationAtomItem.DefaultTimeUp : (uint)0;
        }

        private void UpdatePermission(bool enabled)
        {
            // Sets the name box and the four state pickers to the same value in one step.
            this.IsCustomNameEnabled = enabled;
            this.IsFirstStateEnabled = enabled;
            this.IsSecondStateEnabled = enabled;
            this.IsThirdStateEnabled = enabled;
            this.IsFourthStateEnabled = enabled;
        }

        private void LoadStateViewModels()
        {
            this._StateModels = new ObservableCollection<ConfigurationStateBusinessGViewModel>();
            // The N/A entry goes first, with no Id, criterion 0 and an empty item list.
            this._StateModels.Add(new ConfigurationStateBusinessGViewModel(Resources.IdentifierNA, null, this._EquipmentData, (uint)0, new ObservableCollection<StateItem>()));
            // Only states flagged IsEventId are offered. Each is given a new collection holding
            // its items, separate from the equipment state's own list.
            foreach (var state in this._EquipmentData.States.Where(x => x.IsEventId))
            {
                this._StateModels.Add(new ConfigurationStateBusinessGViewModel(state.NameTranlated, state.Id, this._EquipmentData, (uint)state.Criterion, new ObservableCollection<StateItem>(state.StateItems)));
            }

            this.RaisePropertyChanged("States");
            // Putting all four slots on the N/A entry runs CheckLogicGates eight times, twice per
            // slot, before any gate exists; each run takes the early branch because the N/A slots
            // leave every state-item flag false.
            this.SelectedFirstState = this.States.FirstOrDefault();
            this.SelectedSecondState = this.States.FirstOrDefault();
            this.SelectedThirdState = this.States.FirstOrDefault();
            this.SelectedFourthState = this.States.FirstOrDefault();
        }

        private void LoadLogicGatesViewModels()
        {
            this._LogicGateModels = new ObservableCollection<ConfigurationLogicGateBusinessGViewModel>();
            // Both lists start with an N/A entry built with value 0, no Id and the empty image.
            this._LogicGateModels.Add(new ConfigurationLogicGateBusinessGViewModel(Resources.IdentifierNA, Resources.IdentifierNA, 0, @"/SICom;component/Images/Special/Empty.png", null, false, false, true));
            this._LogicGateOperationsModels = new ObservableCollection<ConfigurationLogicGateBusinessGViewModel>();
            this._LogicGateOperationsModels.Add(new ConfigurationLogicGateBusinessGViewModel(Resources.IdentifierNA, Resources.IdentifierNA, 0, @"/SICom;component/Images/Special/Empty.png", null, false, false, true));

            // Gates flagged SubOperation go to the operation list and the rest to the gate list;
            // each image path is the shared image folder prefix plus the gate's image name.
            foreach (LogicGate logicGate in this._EquipmentData.LogicGates)
            {
                if (logicGate.SubOperation)
                {
                    this._LogicGateOperationsModels.Add(new ConfigurationLogicGateBusinessGViewModel(logicGate.Name, logicGate.NameTranslated, logicGate.Value, @"/SICom;component/Images/Special/" + logicGate.Image, logicGate.Id, logicGate.Time, logicGate.Period, logicGate.NotEnable));
                }
                else
                {
                    this._LogicGateModels.Add(new ConfigurationLogicGateBusinessGViewModel(logicGate.Name, logicGate.NameTranslated, logicGate.Value, @"/SICom;component/Images/Special/" + logicGate.Image, logicGate.Id, logicGate.Time, logicGate.Period, logicGate.NotEnable));
                }
            }

            // Every SubLogicGates entry is appended to the operations here; the rebuild in
            // CheckLogicGateType draws only on this source and also requires the SubOperation
            // flag.
            foreach (LogicGate logicGate in this._EquipmentData.SubLogicGates)
            {
                this._LogicGateOperationsModels.Add(new ConfigurationLogicGateBusinessGViewModel(logicGate.Name, logicGate.NameTranslated, logicGate.Value, @"/SICom;component/Images/Special/" + logicGate.Image, logicGate.Id, logicGate.Time, logicGate.Period, logicGate.NotEnable));
            }

            this.RaisePropertyChanged("LogicGates");
            this.RaisePropertyChanged("LogicGateOperations");

            // Selecting the N/A gate runs CheckLogicGateType, which already resets the operation
            // to N/A; because the class is still reading, the operation list is not rebuilt.
            this.SelectedLogicGate = this.LogicGates.FirstOrDefault();
            this.SelectedLogicGateOperation = this.LogicGateOperations.FirstOrDefault();

            // SelectedLogicGateResult depends on this list, which exists only once the loop below
            // has run. It is the full cross product, N/A entries included: 3 gates and 4
            // operations give 12 pairs.
            this._LogicGateResults = new List<ConfigurationLogicGateResultBusinessGViewModel>();
            foreach (var logicGate in this._LogicGateModels)
            {
                foreach (var logicGateOperation in this._LogicGateOperationsModels)
                {
                    this._LogicGateResults.Add(new ConfigurationLogicGateResultBusinessGViewModel(logicGate, logicGateOperation));
                }
            }
        }

        /// <summary>
        /// Recomputes which pickers are enabled from the four state-item flags and the four
        /// selected bits, and resets dependent choices when nothing is left to combine.
        /// </summary>
        private void CheckLogicGates()
        {
            // Early branch: every slot's state is N/A. The gate picker is disabled, the operation
            // picker is enabled only when all four bits exist and at least one is not N/A, and the
            // time inputs are always disabled; nothing is reset.
            if (!this._IsEnabledFirstStateItem && !this._IsEnabledSecondStateItem && !this._IsEnabledThirdStateItem && !this._IsEnabledFourthStateItem)
            {
                this.IsEnabledLogicGates = false;
                // The fields are checked for null before any Name is read, which covers the empty
                // bit slots present while the constructor is still filling them.
                if (this._SelectedFirstStateItem == null || this._SelectedSecondStateItem == null || this._SelectedThirdStateItem == null || this._SelectedFourthStateItem == null)
                {
                    this.IsEnabledLogicGateOperations = false;
                }
                else
                {
                    if (this._SelectedFirstStateItem.Name == Resources.IdentifierNA && this._SelectedSecondStateItem.Name == Resources.IdentifierNA && this._SelectedThirdStateItem.Name == Resources.IdentifierNA && this._SelectedFourthStateItem.Name == Resources.IdentifierNA)
                    {
                        this.IsEnabledLogicGateOperations = false;
                    }
                    else
                    {
                        this.IsEnabledLogicGateOperations = true;
                    }
                }

                this.IsEnabledTimePulse = false;
                this.IsEnabledPeriod = false;
                return;
            }
            else
            {
                // At least one slot has a real state. If all four bits are N/A, the gate and
                // operation return to N/A and the times are zeroed; those setters run
                // CheckLogicGateType and CheckLogicGateOperationType in turn.
                if (this._SelectedFirstStateItem.Name == Resources.IdentifierNA && this._SelectedSecondStateItem.Name == Resources.IdentifierNA && this._SelectedThirdStateItem.Name == Resources.IdentifierNA && this._SelectedFourthStateItem.Name == Resources.IdentifierNA)
                {
                    this.SelectedLogicGate = this._LogicGateModels.FirstOrDefault();
                    this.SelectedLogicGateOperation = this._LogicGateOperationsModels.FirstOrDefault();

                    this.Period = 0;
                    this.SemiPeriod = 0;
                    this.IsEnabledLogicGates = false;
                    this.IsEnabledLogicGateOperations = false;
                    this.IsEnabledTimePulse = false;
                    this.IsEnabledPeriod = false;
                    return;
                }

                // For each slot, an N/A bit clears and disables its negate box; a real bit only
                // re-enables the box and keeps its current negate value.
                if (this._SelectedFirstStateItem.Name == Resources.IdentifierNA)
                {
                    this.NotEnableInputLogic1 = false;
                    this.IsEnabledNotEnableInputLogic1 = false;
                }
                else
                {
                    this.IsEnabledNotEnableInputLogic1 = true;
                }

                if (this._SelectedSecondStateItem.Name == Resources.IdentifierNA)
                {
                    this.NotEnableInputLogic2 = false;
                    this.IsEnabledNotEnableInputLogic2 = false;
                }
                else
                {
                    this.IsEnabledNotEnableInputLogic2 = true;
                }

                if (this._SelectedThirdStateItem.Name == Resources.IdentifierNA)
                {
                    this.NotEnableInputLogic3 = false;
                    this.IsEnabledNotEnableInputLogic3 = false;
                }
                else
                {
                    this.IsEnabledNotEnableInputLogic3 = true;
                }

                if (this._SelectedFourthStateItem.Name == Resources.IdentifierNA)
                {
                    this.NotEnableInputLogic4 = false;
                    this.IsEnabledNotEnableInputLogic4 = false;
                }
                else
                {
                    this.IsEnabledNotEnableInputLogic4 = true;
                }

                // With an N/A operation the times are zeroed and both time inputs disabled;
                // otherwise CheckLogicGateOperationType sets them from the operation's flags.
                // Example: real bits in slots 1 and 2 with operation N/A leave both pickers
                // enabled, Period and SemiPeriod at 0, and time pulse and period disabled.
                if (this._SelectedLogicGateOperation.Name == Resources.IdentifierNA)
                {
                    this.Period = 0;
                    this.SemiPeriod = 0;
                    this.IsEnabledTimePulse = false;
                    this.IsEnabledPeriod = false;
                    this.IsEnabledLogicGates = true;
                    this.IsEnabledLogicGateOperations = true;
                }
                else
                {
                    this.IsEnabledLogicGates = true;
                    this.IsEnabledLogicGateOperations = true;
                    this.CheckLogicGateOperationType();
                }
            }
        }

        /// <summary>
        /// Applies the selected gate to the view in this order: slot visibility, operation
        /// availability, the filtered operation list, then the negate boxes.
        /// </summary>
        private void CheckLogicGateType()
        {
            // XOR and FLIPFLOP are matched by their untranslated Name; they hide the second and
            // third slots, leaving the first and fourth visible.
            if (this._SelectedLogicGate.Name == "XOR" || this._SelectedLogicGate.Name == "FLIPFLOP")
            {
                this.VisibilitySecondState = System.Windows.Visibility.Hidden;
                this.VisibilitySecondStateItem = System.Windows.Visibility.Hidden;
                this.VisibilityThirdState = System.Windows.Visibility.Hidden;
                this.VisibilityThirdStateItem = System.Windows.Visibility.Hidden;
            }
            else
            {
                this.VisibilitySecondState = System.Windows.Visibility.Visible;
                this.VisibilitySecondStateItem = System.Windows.Visibility.Visible;
                this.VisibilityThirdState = System.Windows.Visibility.Visible;
                this.VisibilityThirdStateItem = System.Windows.Visibility.Visible;
            }

            // An N/A gate forces the operation back to N/A, zeroes both times, and disables the
            // operation, time-pulse and period inputs.
            if (this._SelectedLogicGate.Name == Resources.IdentifierNA)
            {
                this.SelectedLogicGateOperation = this._LogicGateOperationsModels.FirstOrDefault();
                this.Period = 0;
                this.SemiPeriod = 0;
                this.IsEnabledLogicGateOperations = false;
                this.IsEnabledTimePulse = false;
                this.IsEnabledPeriod = false;
            }
            else
            {
                this.IsEnabledLogicGateOperations = true;
            }

            // Only a real gate outside reading rebuilds the operation list. LogicGateMistacheds
            // holds gate and sub-operation pairs; each SubLogicGates entry paired with this gate
            // there is left out, as is any entry whose SubOperation flag is false.
            if (this.SelectedLogicGate.Id.HasValue)
            {
                if(!this._IsReadingFromEquipment)
                {
                    var mistach = this._EquipmentData.LogicGateMistacheds.Where(x => x.LogicGate.Id == this.SelectedLogicGate.Id).ToList();
                    if (mistach != null)
                    {
                        // The collection is cleared and refilled in place so bindings on
                        // LogicGateOperations follow it. The N/A entry is re-added first and then
                        // selected, so any earlier operation choice is dropped.
                        this._LogicGateOperationsModels.Clear();
                        this._LogicGateOperationsModels.Add(new ConfigurationLogicGateBusinessGViewModel(Resources.IdentifierNA, Resources.IdentifierNA, 0, @"/SICom;component/Images/Special/Empty.png", null, false, false, true));
                        foreach (var item in this._EquipmentData.SubLogicGates)
                        {
                            if (mistach.Where(x => x.SubOperation.Id == item.Id).FirstOrDefault() == null)
                            {
                                if (item.SubOperation)
                                {
                                    this._LogicGateOperationsModels.Add(new ConfigurationLogicGateBusinessGViewModel(item.Name, item.NameTranslated, item.Value, @"/SICom;component/Images/Special/" + item.Image, item.Id, item.Time, item.Period, item.NotEnable));
                                }
                            }
                        }

                        this.SelectedLogicGateOperation = this._LogicGateOperationsModels.FirstOrDefault();
                        this.RaisePropertyChanged("LogicGateOperations");
                    }
                }
            }

            // Negate boxes appear only for a real gate flagged NotEnable, and each box is enabled
            // only when its slot's bit is not N/A. The N/A gate has no Id, so it always takes the
            // else branch.
            if (this.SelectedLogicGate.NotEnable && this.SelectedLogicGate.Id.HasValue)
            {
                this.VisibilityNotEnableInputLogicTitle = Visibility.Visible;
                this.VisibilityNotEnableInputLogic1 = Visibility.Visible;
                this.IsEnabledNotEnableInputLogic1 = (this._SelectedFirstStateItem.Name == Resources.IdentifierNA) ? false : true;
                this.VisibilityNotEnableInputLogic2 = Visibility.Visible;
                this.IsEnabledNotEnableInputLogic2 = (this._SelectedSecondStateItem.Name == Resources.IdentifierNA) ? false : true;
                this.VisibilityNotEnableInputLogic3 = Visibility.Visible;
                this.IsEnabledNotEnableInputLogic3 = (this._SelectedThirdStateItem.Name == Resources.IdentifierNA) ? false : true;
                this.VisibilityNotEnableInputLogic4 = Visibility.Visible;
                this.IsEnabledNotEnableInputLogic4 = (this._SelectedFourthStateItem.Name == Resources.IdentifierNA) ? false : true;
            }
            else
            {
                // For any other gate all four negate flags are cleared and the boxes collapsed;
                // these assignments count as user edits when not reading.
                this.VisibilityNotEnableInputLogicTitle = Visibility.Collapsed;
                this.NotEnableInputLogic1 = false;
                this.VisibilityNotEnableInputLogic1 = Visibility.Collapsed;
                this.NotEnableInputLogic2 = false;
                this.VisibilityNotEnableInputLogic2 = Visibility.Collapsed;
                this.NotEnableInputLogic3 = false;
                this.VisibilityNotEnableInputLogic3 = Visibility.Collapsed;
                this.NotEnableInputLogic4 = false;
                this.VisibilityNotEnableInputLogic4 = Visibility.Collapsed;
            }
        }

        private void CheckLogicGateOperationType()
        {
            if (this._SelectedLogicGateOperation != null)
            {
                // The operation Name is upper-cased before comparison with NO VOLATIL, so
                // differences in letter case still match. That operation shows the non-volatile
                // memory field; every other operation shows the volatile one.
                if (this._SelectedLogicGateOperation.Name.ToUpper() == ("NO VOLATIL"))
                {
                    this.VisibilityMemoryVolatil = System.Windows.Visibility.Hidden;
                    this.VisibilityMemoryNotVolatil = System.Windows.Visibility.Visible;
                }
                else
                {
                    this.VisibilityMemoryVolatil = System.Windows.Visibility.Visible;
                    this.VisibilityMemoryNotVolatil = System.Windows.Visibility.Hidden;
                }

                // The time-pulse and period inputs then follow the operation's own flags,
                // overwriting what CheckLogicGates or the operation setter set just before.
                this.IsEnabledTimePulse = this._SelectedLogicGateOperation.TimeEnabled;
                this.IsEnabledPeriod = this._SelectedLogicGateOperation.PeriodEnabled;
            }
        }

        private void ChangeStatus()
        {
            // Runs from every editable setter when not reading, so one user action that cascades
            // through several setters raises the user-updated event several times.
            this.VisibilityStatus = System.Windows.Visibility.Visible;
            if (this.ConfigurationAtomSubItemItemUserUpdated != null)
            {
                this.ConfigurationAtomSubItemItemUserUpdated(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Gets Error.
        /// </summary>
        public string Error
        {
            // Always null, so no object-level validation error is ever reported.
            get { return null; }
        }

        /// <summary>
        /// Per-column IDataErrorInfo check; every column name yields null, so bindings that
        /// validate through it never see an error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;

                result = null;

                return result;
            }
        }
    }
}
