/*
 * Holds the editable setup of one programmable output and keeps its parts consistent: four
 * criterion rows, each a state and one of its items, plus a logic gate, an operation, a period and
 * a pulse time. The constructor builds the selectable lists from EquipmentData, each led by an N/A
 * entry, and then a gate-by-operation result table. LoadLogicGate and the four criterion loaders
 * map device values onto these lists, and LoadDefault applies the Default values of the atom item.
 * Every selection setter runs CheckLogicGates or CheckLogicGateType, and these checks assign other
 * properties and re-enter their setters. The order of assignments in the constructor, the loaders
 * and LoadDefault therefore matters. Setters flag an edit through UserUpdate and ChangeStatus
 * unless IsReadingFromEquipment is true, and the drop-down and Name setters raise their own events
 * on every assignment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using System.Collections.ObjectModel;
using Dalnonia.SICom.Presentation.Helpers;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// View model for one programmable output: up to four state/bit criteria, a logic gate, a
    /// timing operation, and period and pulse times. Setters flag a user edit only while
    /// _IsReadingFromEquipment is false.
    /// </summary>
    public class ConfigurationAtomSubItemOutputBusinessFViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Property Declarations
        #region Attributes
        /// <summary>
        /// Read only by the two list loaders the constructor calls, which take the states, gates
        /// and sub logic gates from it.
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Source of every Default value LoadDefault applies; no other method reads it.
        /// </summary>
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;
        /// <summary>
        /// Starts true so the setters run by the constructor's list loading do not count as user
        /// edits. The constructor clears it once loading ends.
        /// </summary>
        private bool _IsReadingFromEquipment = true;
        private string _Name;
        /// <summary>
        /// Period and SemiPeriod go back to 0 whenever CheckLogicGates or CheckLogicGateType falls
        /// back to N/A, and these writes go through the setters, so they can flag an edit of their
        /// own.
        /// </summary>
        private uint _Period;
        private uint _SemiPeriod;
        /// <summary>
        /// Raw memory values handed to the criterion loaders; LoadDefault passes 0 for all four.
        /// </summary>
        private uint _FirstMemory;
        private uint _SecondMemory;
        private uint _ThirdMemory;
        private uint _FourthMemory;
        #endregion
        #region State definition collections
        /// <summary>
        /// Index 0 is the N/A state. Only LoadStateViewModels assigns this field, and it raises the
        /// change for States itself.
        /// </summary>
        private ObservableCollection<ConfigurationStateBusinessFViewModel> _StateModels;
        /// <summary>
        /// Each row pairs a state with one of its items. The state setters replace the item of
        /// their row, and the item setters never change the state.
        /// </summary>
        private ConfigurationStateBusinessFViewModel _SelectedFirstState;
        private ConfigurationStateBusinessFViewModel _SelectedSecondState;
        private ConfigurationStateBusinessFViewModel _SelectedThirdState;
        private ConfigurationStateBusinessFViewModel _SelectedFourthState;
        private ConfigurationStateItemModel _SelectedFirstStateItem;
        private ConfigurationStateItemModel _SelectedSecondStateItem;
        private ConfigurationStateItemModel _SelectedThirdStateItem;
        private ConfigurationStateItemModel _SelectedFourthStateItem;
        #endregion
        #region Logic gate collections
        /// <summary>
        /// Gates whose equipment entry is not a sub operation, after the N/A entry.
        /// </summary>
        private ObservableCollection<ConfigurationLogicGateBusinessFViewModel> _LogicGateModels;
        private ConfigurationLogicGateBusinessFViewModel _SelectedLogicGate;
        /// <summary>
        /// Operations: the N/A entry, then the sub-operation gates, then the sub logic gates, each
        /// in equipment order.
        /// </summary>
        private ObservableCollection<ConfigurationLogicGateBusinessFViewModel> _LogicGateOperationsModels;
        private ConfigurationLogicGateBusinessFViewModel _SelectedLogicGateOperation;
        /// <summary>
        /// Built once at the end of LoadLogicGatesViewModels, after the default selections are
        /// made; LoadLogicGate and SelectedLogicGateResult search it.
        /// </summary>
        private List<ConfigurationLogicGateResultBusinessFViewModel> _LogicGateResults;
        #endregion
        #region Visual attributes
        private string _ImageStatus;
        /// <summary>
        /// Inside this class the name flag and the four state flags change only through
        /// UpdatePermission.
        /// </summary>
        private bool _IsCustomNameEnabled = true;
        private bool _IsFirstStateEnabled = true;
        private bool _IsSecondStateEnabled = true;
        private bool _IsThirdStateEnabled = true;
        private bool _IsFourthStateEnabled = true;
        /// <summary>
        /// While true, each IsEnabled getter that checks it reports false. The backing flags below
        /// keep their values and are still written by the checks.
        /// </summary>
        private bool _Locked;
        private bool _Offline;
        /// <summary>
        /// Stay false through the first state assignments of construction, and a state setter sets
        /// its row's flag to true when the chosen state is not N/A.
        /// </summary>
        private bool _IsEnabledFirstStateItem;
        private bool _IsEnabledSecondStateItem;
        private bool _IsEnabledThirdStateItem;
        private bool _IsEnabledFourthStateItem;
        /// <summary>
        /// Written by CheckLogicGates and CheckLogicGateType; the getters mask them with the lock.
        /// </summary>
        private bool _IsEnabledLogicGates;
        private bool _IsEnabledLogicGatesOperations;
        /// <summary>
        /// Start true, but the constructor's first CheckLogicGates run sets them false. From then
        /// on the selected operation's time and period flags and the checks decide them.
        /// </summary>
        private bool _IsEnabledTimePulse = true;
        private bool _IsEnabledPeriod = true;
        /// <summary>
        /// Latched to true by a user choice of an operation that uses time or period.
        /// </summary>
        private bool _IsNeedReset;
        /// <summary>
        /// Open state of each combo box; every assignment raises the open or close event.
        /// </summary>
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
        /// <summary>
        /// Hidden until the first flagged edit calls ChangeStatus.
        /// </summary>
        private Visibility _VisibilityStatus = Visibility.Hidden;
        /// <summary>
        /// The default Visibility value is Visible. CheckLogicGateType sets these during
        /// construction when the N/A gate is selected.
        /// </summary>
        private Visibility _VisibilitySecondState;
        private Visibility _VisibilityThirdState;
        private Visibility _VisibilitySecondStateItem;
        private Visibility _VisibilityThirdStateItem;
        #endregion
        #endregion

        #region Interface ViewModel
        /// <summary>
        /// Raised by ChangeStatus, so one user action can raise it several times: a state change
        /// runs the state setter, the item setter and the zeroing setters, and each of them can
        /// call ChangeStatus.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;
        /// <summary>
        /// Raised from every drop-down setter of this output; there is no argument telling which
        /// list opened or closed.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemDropDownOpen;
        public event EventHandler ConfigurationAtomSubItemDropDownClose;
        /// <summary>
        /// Raised by every Name assignment, device reads and LoadDefault included, and carries the
        /// new name.
        /// </summary>
        public event EventHandler<ConfigurationAtomSubItemNameEventArgs> ConfigurationAtomSubItemNameChange;
        #endregion
        #region Constructor
        /// <summary>
        /// After construction every row is on N/A, the gate and operation are on N/A, both times
        /// are 0, every item, gate, operation and timing control is disabled, UserUpdate is false
        /// and the status marker is hidden.
        /// </summary>
        public ConfigurationAtomSubItemOutputBusinessFViewModel(EquipmentData equpimentData, ConfigurationAtomItem selectedConfigurationAtomItem, bool offline)
        {
            _Offline = offline;
            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
            // Offline editing always clears the lock, so the permission update below is skipped.
            if (_Offline)
                _Locked = false;
            if (_Locked)
                UpdatePermission(false);
            // Assigned before the list loaders below, since both of them read it.
            _EquipmentData = equpimentData;
            // States must load before logic gates. While states load, the item enable flags are
            // all still false, so CheckLogicGates takes its first branch and never reads the logic
            // gate selections, which are still null at that point.
            LoadStateViewModels();
            LoadLogicGatesViewModels();
            // From here on every selection or time change made through a setter counts as a user
            // update.
            _IsReadingFromEquipment = false;
        }
        #endregion
        #region Interface The ViewModel fills the View

        /// <summary>
        /// Callers set this to true around reads from the device so that loaded values do not mark
        /// the output as edited.
        /// </summary>
        public bool IsReadingFromEquipment
        {
            // The setter raises no change notification and runs no check; it only changes how
            // later setters treat their values.
            get { return _IsReadingFromEquipment; }
            set { _IsReadingFromEquipment = value; }
        }

        /// <summary>
        /// There is no equality check, so assigning the same name again still flags an edit and
        /// raises the name event.
        /// </summary>
        public string Name 
        {
            get { return _Name; }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                // The name change event is raised before _Name is stored, so a handler that reads
                // Name still sees the old value.
                EventHandler<ConfigurationAtomSubItemNameEventArgs> handler = ConfigurationAtomSubItemNameChange;
                // The delegate is copied to a local first, so a subscriber that leaves between the
                // null check and the call cannot turn the call into a null dereference.
                if (handler != null)
                    handler(this, new ConfigurationAtomSubItemNameEventArgs(value));
                _Name = value;
                RaisePropertyChanged("Name");
            }
        }
        /// <summary>
        /// Any uint is stored without a range check. Like the other edit setters, it flags an edit
        /// even when the value is unchanged.
        /// </summary>
        public uint Period 
        {
            get { return _Period; }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                _Period = value;
                RaisePropertyChanged("Period");
            }
        }
        /// <summary>
        /// Pulse time; LoadDefault fills it from DefaultTimeUp.
        /// </summary>
        public uint SemiPeriod
        {
            get { return _SemiPeriod; }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                _SemiPeriod = value;
                RaisePropertyChanged("SemiPeriod");
            }
        }

        /// <summary>
        /// The memory values are stored without setting UserUpdate. Only the criterion loaders
        /// write them.
        /// </summary>
        public uint FirstMemory
        {
            get { return _FirstMemory; }
            set
            {
                _FirstMemory = value;
                RaisePropertyChanged("FirstMemory");
            }
        }
        public uint SecondMemory
        {
            get { return _SecondMemory; }
            set
            {
                _SecondMemory = value;
                RaisePropertyChanged("SecondMemory");
            }
        }
        public uint ThirdMemory
        {
            get { return _ThirdMemory; }
            set
            {
                _ThirdMemory = value;
                RaisePropertyChanged("ThirdMemory");
            }
        }
        public uint FourthMemory
        {
            get { return _FourthMemory; }
            set
            {
                _FourthMemory = value;
                RaisePropertyChanged("FourthMemory");
            }
        }

        public bool IsCustomNameEnabled
        {
            get { return _IsCustomNameEnabled; }
            set
            {
                _IsCustomNameEnabled = value;
                RaisePropertyChanged("IsCustomNameEnabled");
            }
        }
        public bool IsFirstStateEnabled
        {
            get { return _IsFirstStateEnabled; }
            set
            {
                _IsFirstStateEnabled = value;
                RaisePropertyChanged("IsFirstStateEnabled");
            }
        }
        public bool IsSecondStateEnabled
        {
            get { return _IsSecondStateEnabled; }
            set
            {
                _IsSecondStateEnabled = value;
                RaisePropertyChanged("IsSecondStateEnabled");
            }
        }
        public bool IsThirdStateEnabled
        {
            get { return _IsThirdStateEnabled; }
            set
            {
                _IsThirdStateEnabled = value;
                RaisePropertyChanged("IsThirdStateEnabled");
            }
        }
        public bool IsFourthStateEnabled
        {
            get { return _IsFourthStateEnabled; }
            set
            {
                _IsFourthStateEnabled = value;
                RaisePropertyChanged("IsFourthStateEnabled");
            }
        }
        /// <summary>
        /// A locked view model always reports these controls as disabled, whatever the stored flag
        /// holds.
        /// </summary>
        public bool IsEnabledFirstStateItem
        {
            // The view binds to these getters. CheckLogicGates reads the backing fields, so the
            // lock cannot change the branch it takes.
            get { return _Locked ? false : _IsEnabledFirstStateItem; }
            set
            {
                _IsEnabledFirstStateItem = value;
                RaisePropertyChanged("IsEnabledFirstStateItem");
            }
        }
        public bool IsEnabledSecondStateItem
        {
            get { return _Locked ? false : _IsEnabledSecondStateItem; }
            set
            {
                _IsEnabledSecondStateItem = value;
                RaisePropertyChanged("IsEnabledSecondStateItem");
            }
        }
        public bool IsEnabledThirdStateItem
        {
            get { return _Locked ? false : _IsEnabledThirdStateItem; }
            set
            {
                _IsEnabledThirdStateItem = value;
                RaisePropertyChanged("IsEnabledThirdStateItem");
            }
        }
        public bool IsEnabledFourthStateItem
        {
            get { return _Locked ? false : _IsEnabledFourthStateItem; }
            set
            {
                _IsEnabledFourthStateItem = value;
                RaisePropertyChanged("IsEnabledFourthStateItem");
            }
        }
        public bool IsEnabledLogicGates
        {
            get { return _Locked ? false : _IsEnabledLogicGates; }
            set
            {
                _IsEnabledLogicGates = value;
                RaisePropertyChanged("IsEnabledLogicGates");
            }
        }
        public bool IsEnabledLogicGateOperations
        {
            get { return _Locked ? false : _IsEnabledLogicGatesOperations; }
            set
            {
                _IsEnabledLogicGatesOperations = value;
                RaisePropertyChanged("IsEnabledLogicGateOperations");
            }
        }

        /// <summary>
        /// Each drop-down raises the shared open or close event so that the owner can track whether
        /// any list of this output is expanded.
        /// </summary>
        public bool IsDropDownFirst
        {
            get { return _IsDropDownFirst; }
            set
            {
                _IsDropDownFirst = value;
                RaisePropertyChanged("IsDropDownFirst");
                // The event fires on every assignment, a repeat of the same value included, so the
                // owner can receive a close without an earlier open.
                if (value)
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
                else
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
            }
        }
        
        public bool IsDropDownSecond
        {
            get { return _IsDropDownSecond; }
            set
            {
                _IsDropDownSecond = value;
                RaisePropertyChanged("IsDropDownSecond");
                if (value)
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
                else
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
            }
        }
        
        public bool IsDropDownThird
        {
            get { return _IsDropDownThird; }
            set
            {
                _IsDropDownThird = value;
                RaisePropertyChanged("IsDropDownThird");
                if (value)
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
                else
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
            }
        }
        
        public bool IsDropDownFourth
        {
            get { return _IsDropDownFourth; }
            set
            {
                _IsDropDownFourth = value;
                RaisePropertyChanged("IsDropDownFourth");
                if (value)
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
                else
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
            }
        }
        
        public bool IsDropDownFirstItem
        {
            get { return _IsDropDownFirstItem; }
            set
            {
                _IsDropDownFirstItem = value;
                RaisePropertyChanged("IsDropDownFirstItem");
                if (value)
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
                else
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
            }
        }
        
        public bool IsDropDownSecondItem
        {
            get { return _IsDropDownSecondItem; }
            set
            {
                _IsDropDownSecondItem = value;
                RaisePropertyChanged("IsDropDownSecondItem");
                if (value)
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
                else
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
            }
        }
        
        public bool IsDropDownThirdItem
        {
            get { return _IsDropDownThirdItem; }
            set
            {
                _IsDropDownThirdItem = value;
                RaisePropertyChanged("IsDropDownThirdItem");
                if (value)
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
                else
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
            }
        }
        
        public bool IsDropDownFourthItem
        {
            get { return _IsDropDownFourthItem; }
            set
            {
                _IsDropDownFourthItem = value;
                RaisePropertyChanged("IsDropDownFourthItem");
                if (value)
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
                else
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
            }
        }
        
        public bool IsDropDownLogicGate
        {
            get { return _IsDropDownLogicGate; }
            set
            {
                _IsDropDownLogicGate = value;
                RaisePropertyChanged("IsDropDownLogicGate");
                if (value)
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
                else
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
            }
        }
        
        public bool IsDropDownLogicGateOperation
        {
            get { return _IsDropDownLogicGateOperation; }
            set
            {
                _IsDropDownLogicGateOperation = value;
                RaisePropertyChanged("IsDropDownLogicGateOperation");
                if (value)
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
                else
                {
                    EventHandler handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
            }
        }
        /// <summary>
        /// Driven by the selected operation's TimeEnabled, and forced off whenever the checks find
        /// the gate, the operation or every item on N/A.
        /// </summary>
        public bool IsEnabledTimePulse
        {
            get { return _Locked ? false : _IsEnabledTimePulse; }
            set
            {
                _IsEnabledTimePulse = value;
                RaisePropertyChanged("IsEnabledTimePulse");
            }
        }
        public bool IsEnabledPeriod
        {
            get { return _Locked ? false : _IsEnabledPeriod; }
            set
            {
                _IsEnabledPeriod = value;
                RaisePropertyChanged("IsEnabledPeriod");
            }
        }
        /// <summary>
        /// Inside this class only CheckLogicGateType writes the four row visibilities.
        /// </summary>
        public Visibility VisibilitySecondState
        {
            get { return _VisibilitySecondState; }
            set
            {
                _VisibilitySecondState = value;
                RaisePropertyChanged("VisibilitySecondState");
            }
        }
        public Visibility VisibilityThirdState
        {
            get { return _VisibilityThirdState; }
            set
            {
                _VisibilityThirdState = value;
                RaisePropertyChanged("VisibilityThirdState");
            }
        }
        public Visibility VisibilitySecondStateItem
        {
            get { return _VisibilitySecondStateItem; }
            set
            {
                _VisibilitySecondStateItem = value;
                RaisePropertyChanged("VisibilitySecondStateItem");
            }
        }
        public Visibility VisibilityThirdStateItem
        {
            get { return _VisibilityThirdStateItem; }
            set
            {
                _VisibilityThirdStateItem = value;
                RaisePropertyChanged("VisibilityThirdStateItem");
            }
        }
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
        /// This setter is the only way to clear the latch, because the operation setter only ever
        /// moves it to true.
        /// </summary>
        public bool IsNeedReset
        {
            get { return _IsNeedReset; }
            set
            {
                _IsNeedReset = value;
                RaisePropertyChanged("IsNeedReset");
            }
        }
        #endregion
        #region Interface The View fills the ViewModel
        /// <summary>
        /// Maps a single device value back onto a gate and operation pair through the precomputed
        /// result table. An unknown value leaves both selections unchanged.
        /// </summary>
        public void LoadLogicGate(int value)
        {
            // When several rows share the value, the first one in gate-major order wins.
            ConfigurationLogicGateResultBusinessFViewModel match = _LogicGateResults.Where(x => x.Value == value).FirstOrDefault();
            if (match != null)
            {
                // The gate is set first because, for an N/A gate, its setter puts the operation
                // back on N/A, and the next line must overwrite that. Both lookups go by Value, so
                // a Value shared by two entries picks the earlier one.
                SelectedLogicGate = _LogicGateModels.Where(x => x.Value == match.Operation.Value).FirstOrDefault();
                SelectedLogicGateOperation = _LogicGateOperationsModels.Where(x => x.Value == match.SubOperation.Value).FirstOrDefault();
            }
        }
        /// <summary>
        /// The state is matched by criterion and the item by bit. If the bit is absent from that
        /// state, the first item of the state is used, which is the item the state setter already
        /// picked.
        /// </summary>
        public void LoadFirstCriterion(uint memory, UInt16 criterion, UInt16 bit)
        {
            // The memory is stored without flagging an edit, whatever IsReadingFromEquipment
            // holds.
            FirstMemory = memory;
            // Setting the state first replaces the item with the first item of the new state. The
            // item assignment below must come after it, or that replacement would undo the chosen
            // bit.
            SelectedFirstState = States.Where(x => x.Criterion == criterion).FirstOrDefault() ?? States.FirstOrDefault();
            // Criterion 0 always lands on N/A, because N/A sits at index 0 with criterion 0, and
            // an unknown criterion falls back to that same entry. The bit is compared as a
            // nullable value, so an item with no bit never matches.
            ConfigurationStateItemModel stateItemModel = SelectedFirstState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();
            // When the state did not change, the state setter kept the old item, so this branch is
            // what moves it to the first item.
            if (stateItemModel == null)
                SelectedFirstStateItem = SelectedFirstState.StateItemModels.FirstOrDefault();
            else
                SelectedFirstStateItem = stateItemModel;
        }
        /// <summary>
        /// Same steps as LoadFirstCriterion, for the second row.
        /// </summary>
        public void LoadSecondCriterion(uint memory, UInt16 criterion, UInt16 bit)
        {
            SecondMemory = memory;
            SelectedSecondState = States.Where(x => x.Criterion == criterion).FirstOrDefault() ?? States.FirstOrDefault();
            ConfigurationStateItemModel stateItemModel = SelectedSecondState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();
            if (stateItemModel == null)
                SelectedSecondStateItem = SelectedSecondState.StateItemModels.FirstOrDefault();
            else
                SelectedSecondStateItem = stateItemModel;
        }
        /// <summary>
        /// Same steps as LoadFirstCriterion, for the third row.
        /// </summary>
        public void LoadThirdCriterion(uint memory, UInt16 criterion, UInt16 bit)
        {
            ThirdMemory = memory;
            SelectedThirdState = States.Where(x => x.Criterion == criterion).FirstOrDefault() ?? States.FirstOrDefault();
            ConfigurationStateItemModel stateItemModel = SelectedThirdState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();
            if (stateItemModel == null)
                SelectedThirdStateItem = SelectedThirdState.StateItemModels.FirstOrDefault();
            else
                SelectedThirdStateItem = stateItemModel;
        }
        /// <summary>
        /// Same steps as LoadFirstCriterion, for the fourth row.
        /// </summary>
        public void LoadFourthCriterion(uint memory, UInt16 criterion, UInt16 bit)
        {
            FourthMemory = memory;
            SelectedFourthState = States.Where(x => x.Criterion == criterion).FirstOrDefault() ?? States.FirstOrDefault();
            ConfigurationStateItemModel stateItemModel = SelectedFourthState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();
            if (stateItemModel == null)
                SelectedFourthStateItem = SelectedFourthState.StateItemModels.FirstOrDefault();
            else
                SelectedFourthStateItem = stateItemModel;
        }
        /// <summary>
        /// Load from file atom
        /// </summary>
        public void LoadDefault()
        {
            // Attributes
            var states = _StateModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultStateOne).FirstOrDefault();
            // Each default state is found by Id, and each default bit by item Id within its state;
            // a state or item that is not found leaves its variable null. IsReadingFromEquipment
            // is not changed here, so when it is false every assignment below flags an edit and
            // raises the user update event.
            var state = _StateModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultStateTwo).FirstOrDefault();
            var stateOne = _StateModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultStateThree).FirstOrDefault();
            var stateTwo = _StateModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultStateFour).FirstOrDefault();

            // The items are found by Id, but the criterion loaders then search again by criterion
            // and bit. When two states share a criterion, the first of them is chosen, which need
            // not be the state with the default Id.
            var StateItemModels1 = states == null ? null : states.StateItemModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultBitOne).FirstOrDefault();
            var StateItemModels2 = state == null ? null : state.StateItemModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultBitTwo).FirstOrDefault();
            var StateItemModels3 = stateOne == null ? null : stateOne.StateItemModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultBitThree).FirstOrDefault();
            var StateItemModels4 = stateTwo == null ? null : stateTwo.StateItemModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultBitFour).FirstOrDefault();

            // Update
            Name = _SelectedConfigurationAtomItem.DefaultCustomName;
            // The cast applies .Value to the nullable bit, so a state item whose Bit is null makes
            // this call throw.
            LoadFirstCriterion(0, (UInt16)(states == null ? 0 : states.Criterion), (UInt16)(StateItemModels1 != null ? StateItemModels1.Bit : 0).Value);
            // A missing state passes criterion 0 and a missing item passes bit 0. The loader then
            // falls back to the N/A state, or to the first item of the state.
            LoadSecondCriterion(0, (UInt16)(state == null ? 0 : state.Criterion), (UInt16)(StateItemModels2 != null ? StateItemModels2.Bit : 0).Value);
            LoadThirdCriterion(0, (UInt16)(stateOne == null ? 0 : stateOne.Criterion), (UInt16)(StateItemModels3 != null ? StateItemModels3.Bit : 0).Value);
            LoadFourthCriterion(0, (UInt16)(stateTwo == null ? 0 : stateTwo.Criterion), (UInt16)(StateItemModels4 != null ? StateItemModels4.Bit : 0).Value);
            // The gate is set before the operation because the gate setter may reset the operation
            // to N/A when the gate is N/A.
            SelectedLogicGate = LogicGates.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultLogicGate).FirstOrDefault();
            // The gate and operation must come after the criteria, because each criterion load
            // runs CheckLogicGates, which puts both back on N/A while all items are N/A. The gate
            // setter dereferences the gate, so DefaultLogicGate must match an entry's Id. The
            // operation setter then sets the time and period enable flags from the chosen
            // operation.
            SelectedLogicGateOperation = LogicGateOperations.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultOperation).FirstOrDefault();
            // A missing default period or pulse time becomes 0.
            Period = (uint)(_SelectedConfigurationAtomItem.DefaultPeriod == null ? 0 : _SelectedConfigurationAtomItem.DefaultPeriod);
            // The times are written last, because the gate and criterion steps above can zero
            // them.
            SemiPeriod = (uint)(_SelectedConfigurationAtomItem.DefaultTimeUp == null ? 0 : _SelectedConfigurationAtomItem.DefaultTimeUp);
        }
        /// <summary>
        /// Only ever set to true inside this class. Nothing shown resets it.
        /// </summary>
        public bool UserUpdate { get; private set; }

        #region Visual Attribute
        public String ImageStatus
        {
            get { return _ImageStatus; }
            set
            {
                _ImageStatus = value;
                RaisePropertyChanged("ImageStatus");
            }
        }
        #endregion
        #endregion
        #region ObservableCollection
        #region State
        /// <summary>
        /// Read-only: LoadStateViewModels assigns the collection and raises the change for it.
        /// </summary>
        public ObservableCollection<ConfigurationStateBusinessFViewModel> States
        {
            get { return _StateModels; }
        }

        /// <summary>
        /// The value is dereferenced without a check, so it must not be null.
        /// </summary>
        public ConfigurationStateBusinessFViewModel SelectedFirstState
        {
            get { return _SelectedFirstState; }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                // Avoid select a state item 
                if (_SelectedFirstState != value)
                    SelectedFirstStateItem = value.StateItemModels.FirstOrDefault();
                // The item is replaced before the new state is stored, so the CheckLogicGates call
                // inside the item setter still sees the old enable flag, and the call at the end
                // runs with the new one. A state change therefore runs CheckLogicGates twice.
                _SelectedFirstState = value;
                RaisePropertyChanged("SelectedFirstState");
                // The N/A state has no selectable bits, so its item list is disabled.
                IsEnabledFirstStateItem = _SelectedFirstState.Name == Properties.Resources.IdentifierNA ? false : true;
                // Runs after the enable flag is updated. Example: moving row one from N/A to a
                // real state while the other rows stay N/A makes the first branch fail, and the
                // gate controls are checked again.
                CheckLogicGates();
            }
        }
        /// <summary>
        /// Same sequence as SelectedFirstState, for the second row.
        /// </summary>
        public ConfigurationStateBusinessFViewModel SelectedSecondState
        {
            get { return _SelectedSecondState; }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                // Avoid select a state item 
                if (_SelectedSecondState != value)
                    SelectedSecondStateItem = value.StateItemModels.FirstOrDefault();
                _SelectedSecondState = value;
                RaisePropertyChanged("SelectedSecondState");
                IsEnabledSecondStateItem = _SelectedSecondState.Name == Properties.Resources.IdentifierNA ? false : true;
                CheckLogicGates();
            }
        }
        /// <summary>
        /// Same sequence as SelectedFirstState, for the third row.
        /// </summary>
        public ConfigurationStateBusinessFViewModel SelectedThirdState
        {
            get { return _SelectedThirdState; }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                // Avoid select a state item 
                if (_SelectedThirdState != value)
                    SelectedThirdStateItem = value.StateItemModels.FirstOrDefault();
                _SelectedThirdState = value;
                RaisePropertyChanged("SelectedThirdState");
                IsEnabledThirdStateItem = _SelectedThirdState.Name == Properties.Resources.IdentifierNA ? false : true;
                CheckLogicGates();
            }
        }
        /// <summary>
        /// Same sequence as SelectedFirstState, for the fourth row.
        /// </summary>
        public ConfigurationStateBusinessFViewModel SelectedFourthState
        {
            get { return _SelectedFourthState; }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                // Avoid select a state item 
                if (_SelectedFourthState != value)
                    SelectedFourthStateItem = value.StateItemModels.FirstOrDefault();
                _SelectedFourthState = value;
                RaisePropertyChanged("SelectedFourthState");
                IsEnabledFourthStateItem = _SelectedFourthState.Name == Properties.Resources.IdentifierNA ? false : true;
                CheckLogicGates();
            }
        }

        /// <summary>
        /// Every item change re-evaluates which gate, operation and timing controls are usable.
        /// </summary>
        public ConfigurationStateItemModel SelectedFirstStateItem
        {
            get { return _SelectedFirstStateItem; }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                _SelectedFirstStateItem = value;
                RaisePropertyChanged("SelectedFirstStateItem");
                CheckLogicGates();
            }
        }
        /// <summary>
        /// Counterpart of SelectedFirstStateItem for the second row. CheckLogicGates reads all four
        /// item fields, so a change in any row can reset the gate.
        /// </summary>
        public ConfigurationStateItemModel SelectedSecondStateItem
        {
            get { return _SelectedSecondStateItem; }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                _SelectedSecondStateItem = value;
                RaisePropertyChanged("SelectedSecondStateItem");
                CheckLogicGates();
            }
        }
        public ConfigurationStateItemModel SelectedThirdStateItem
        {
            get { return _SelectedThirdStateItem; }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                _SelectedThirdStateItem = value;
                RaisePropertyChanged("SelectedThirdStateItem");
                CheckLogicGates();
            }
        }
        public ConfigurationStateItemModel SelectedFourthStateItem
        {
            get { return _SelectedFourthStateItem; }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                _SelectedFourthStateItem = value;
                RaisePropertyChanged("SelectedFourthStateItem");
                CheckLogicGates();
            }
        }
        #endregion
        #region Logic Gates
        public ObservableCollection<ConfigurationLogicGateBusinessFViewModel> LogicGates
        {
            get { return _LogicGateModels; }
        }
        /// <summary>
        /// Does not run CheckLogicGates, so choosing a gate does not check the criterion rows
        /// again.
        /// </summary>
        public ConfigurationLogicGateBusinessFViewModel SelectedLogicGate
        {
            get { return _SelectedLogicGate; }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                // Stored before CheckLogicGateType runs, because that method reads
                // _SelectedLogicGate.
                _SelectedLogicGate = value;
                RaisePropertyChanged("SelectedLogicGate");
                // The tooltip follows the gate name, so it is refreshed together with the gate.
                RaisePropertyChanged("ToolTipLogicGate");
                // May hide the second and third criteria rows and may reset the operation and
                // times.
                CheckLogicGateType();
            }
        }

        public ObservableCollection<ConfigurationLogicGateBusinessFViewModel> LogicGateOperations
        {
            get { return _LogicGateOperationsModels; }
        }
        /// <summary>
        /// The value is dereferenced without a check, so it must not be null.
        /// </summary>
        public ConfigurationLogicGateBusinessFViewModel SelectedLogicGateOperation
        {
            get { return _SelectedLogicGateOperation; }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    // The operation decides whether the pulse time and period can be edited, both
                    // for user edits and for device reads.
                    IsEnabledTimePulse = value.TimeEnabled;
                    IsEnabledPeriod = value.PeriodEnabled;
                    // Once a user picks an operation that uses the time or the period, IsNeedReset
                    // latches to true and no later choice in this class clears it. The field is
                    // written directly, so no change notification is raised for it here.
                    _IsNeedReset = _IsNeedReset ? true : (IsEnabledTimePulse || IsEnabledPeriod) ? true : false;
                    // The latch reads the enable properties, not the operation's flags. Example:
                    // an unlocked operation with TimeEnabled true sets it, and a later switch to
                    // N/A leaves it true. While locked, the properties report false, so the latch
                    // does not move.
                    ChangeStatus();
                }
                else
                {
                    // Device reads update only the enable flags; the latch, UserUpdate and the
                    // status marker stay as they are.
                    IsEnabledTimePulse = value.TimeEnabled;
                    IsEnabledPeriod = value.PeriodEnabled;
                }
                // Neither check runs here, so picking an operation never zeroes the times. It can,
                // however, re-enable the time controls that the third branch of CheckLogicGates
                // turned off.
                _SelectedLogicGateOperation = value;
                RaisePropertyChanged("SelectedLogicGateOperation");
            }
        }
        /// <summary>
        /// Assigning any value only raises a refresh. The text always comes from the selected gate.
        /// </summary>
        public String ToolTipLogicGate
        {
            get { return _SelectedLogicGate.TranslatedName; }
            set { RaisePropertyChanged("ToolTipLogicGate"); }
        }

        /// <summary>
        /// Built once during construction; nothing in this class rebuilds it.
        /// </summary>
        public List<ConfigurationLogicGateResultBusinessFViewModel> LogicGateResults
        {
            get { return _LogicGateResults; }
        }
        /// <summary>
        /// Returns the table entry for the current gate and operation pair, or null when the pair
        /// is absent.
        /// </summary>
        public ConfigurationLogicGateResultBusinessFViewModel SelectedLogicGateResult
        {
            get
            {
                // Rows are compared by Value, not by object, so when entries share a Value the
                // earliest row in gate-major order is returned.
                return _LogicGateResults
                    .Where(x => x.Operation.Value == _SelectedLogicGate.Value)
                    .Where(x => x.SubOperation.Value == _SelectedLogicGateOperation.Value)
                    .FirstOrDefault();
            }
        }
        #endregion
        #endregion
        #region Load default StateMonitoring Lists
        /// <summary>
        /// Index 0 is always the N/A state, with a null Id and criterion 0. Only equipment states
        /// flagged as event ids follow it.
        /// </summary>
        private void LoadStateViewModels()
        {
            // A new collection replaces any earlier one, and the four selections below point into
            // this instance.
            _StateModels = new ObservableCollection<ConfigurationStateBusinessFViewModel>();
            _StateModels.Add(new ConfigurationStateBusinessFViewModel(Properties.Resources.IdentifierNA, null, _EquipmentData, 0));
            // Only states flagged IsEventId become choices, and they keep the order of
            // _EquipmentData.States.
            foreach (var item in (_EquipmentData.States.Where(x => x.IsEventId)))
            {
                // Criterion is cast to uint for the state view model, and the criterion loaders
                // compare it with a UInt16 argument.
                _StateModels.Add(new ConfigurationStateBusinessFViewModel(item.NameTranlated, item.Id, _EquipmentData, (uint)item.Criterion));
            }
            // Needed because States has no setter, so bindings would not otherwise notice the new
            // instance.
            RaisePropertyChanged("States");
            // All four criteria start on N/A.
            SelectedFirstState = _StateModels.FirstOrDefault();
            // Each assignment runs the state setter while IsReadingFromEquipment is still true, so
            // none of them flags an edit.
            SelectedSecondState = _StateModels.FirstOrDefault();
            SelectedThirdState = _StateModels.FirstOrDefault();
            SelectedFourthState = _StateModels.FirstOrDefault();
        }
        #endregion
        #region Load default Logic Gate Lists
        /// <summary>
        /// Index 0 of both lists is an N/A entry with value 0 and with time and period disabled. An
        /// equipment gate whose SubOperation is true goes into the operation list, and every
        /// SubLogicGate does as well.
        /// </summary>
        private void LoadLogicGatesViewModels()
        {
            _LogicGateModels = new ObservableCollection<ConfigurationLogicGateBusinessFViewModel>();
            _LogicGateModels.Add(new ConfigurationLogicGateBusinessFViewModel(Properties.Resources.IdentifierNA, Properties.Resources.IdentifierNA, 0, "/SICom;component/Images/Special/Empty.png", null, false, false));

            _LogicGateOperationsModels = new ObservableCollection<ConfigurationLogicGateBusinessFViewModel>();
            _LogicGateOperationsModels.Add(new ConfigurationLogicGateBusinessFViewModel(Properties.Resources.IdentifierNA, Properties.Resources.IdentifierNA, 0, "/SICom;component/Images/Special/Empty.png", null, false, false));

            // Each equipment gate lands in exactly one list, chosen by its SubOperation flag.
            foreach (var item in _EquipmentData.LogicGates)
            {
                if (item.SubOperation)
                    _LogicGateOperationsModels.Add(new ConfigurationLogicGateBusinessFViewModel(item.Name, item.NameTranslated, item.Value, "/SICom;component/Images/Special/" + item.Image, item.Id, item.Time, item.Period));
                else
                    _LogicGateModels.Add(new ConfigurationLogicGateBusinessFViewModel(item.Name, item.NameTranslated, item.Value, "/SICom;component/Images/Special/" + item.Image, item.Id, item.Time, item.Period));
            }
            // Sub logic gates always go to the operation list, after the sub-operation gates.
            foreach (var item in _EquipmentData.SubLogicGates)
            {
                _LogicGateOperationsModels.Add(new ConfigurationLogicGateBusinessFViewModel(item.Name, item.NameTranslated, item.Value, "/SICom;component/Images/Special/" + item.Image, item.Id, item.Time, item.Period));
            }
            // Both lists are new instances behind properties with no setters, so these
            // notifications are what refresh their bindings.
            RaisePropertyChanged("LogicGates");
            RaisePropertyChanged("LogicGateOperations");
            // The gate is selected before the operation because the gate setter runs
            // CheckLogicGateType, which itself selects the first operation when the gate is N/A.
            SelectedLogicGate = LogicGates.FirstOrDefault();
            SelectedLogicGateOperation = LogicGateOperations.FirstOrDefault();

            // The table is the full cross product, including the N/A rows. For example, 3 gates
            // times 4 operations gives 12 results.
            _LogicGateResults = new List<ConfigurationLogicGateResultBusinessFViewModel>();
            // Gate outer, operation inner: with 3 gates and 4 operations, the row for gate index 1
            // and operation index 2 is at 1 * 4 + 2 = 6. The N/A gate rows come first.
            foreach (var operation in _LogicGateModels)
            {
                foreach (var subOperation in _LogicGateOperationsModels)
                {
                    _LogicGateResults.Add(new ConfigurationLogicGateResultBusinessFViewModel(operation, subOperation));
                }
            }
        }
        #endregion

        #region CheckFields
        /// <summary>
        /// Enables or disables the name field and the four state selectors together.
        /// </summary>
        private void UpdatePermission(bool enabled)
        {
            // Covers only the name and the state selectors. The item, gate and timing controls
            // follow the lock through their getters instead.
            IsCustomNameEnabled = enabled;
            IsFirstStateEnabled = enabled;
            IsSecondStateEnabled = enabled;
            IsThirdStateEnabled = enabled;
            IsFourthStateEnabled = enabled;
        }
        /// <summary>
        /// Check field relations loading atom
        /// </summary>
        private void CheckLogicGates()
        {
            // The backing fields are read here, not the properties, so the lock does not affect
            // this decision.
            if (_IsEnabledFirstStateItem == false && _IsEnabledSecondStateItem == false && _IsEnabledThirdStateItem == false && _IsEnabledFourthStateItem == false)
            {
                // No row has a real state, so gates, operations and times are switched off. The
                // current gate, operation and times are kept, not reset.
                IsEnabledLogicGates = false;
                IsEnabledLogicGateOperations = false;
                IsEnabledTimePulse = false;
                IsEnabledPeriod = false;
            }
            else if (_SelectedFirstStateItem.Name == Properties.Resources.IdentifierNA && _SelectedSecondStateItem.Name == Properties.Resources.IdentifierNA && _SelectedThirdStateItem.Name == Properties.Resources.IdentifierNA && _SelectedFourthStateItem.Name == Properties.Resources.IdentifierNA)
            {
                // These assignments re-enter the gate and operation setters, which can run
                // CheckLogicGateType and flag a user update.
                SelectedLogicGate = LogicGates.FirstOrDefault();
                // Reached when at least one row has a real state but every row's item is N/A.
                // Example: row one is on a state whose item is N/A and rows two to four are on
                // N/A. The flags are cleared after these assignments, because the operation setter
                // rewrites the time and period flags from the chosen operation. All four item
                // fields are dereferenced, so each must be set.
                SelectedLogicGateOperation = LogicGateOperations.FirstOrDefault();
                Period = 0;
                SemiPeriod = 0;
                IsEnabledLogicGates = false;
                IsEnabledLogicGateOperations = false;
                IsEnabledTimePulse = false;
                IsEnabledPeriod = false;
            }
            else if (_SelectedLogicGateOperation.Name == Properties.Resources.IdentifierNA)
            {
                // Items are chosen but the operation is N/A, so the times are zeroed and locked
                // and the gate list opens. The operation list is left as CheckLogicGateType last
                // set it.
                Period = 0;
                SemiPeriod = 0;
                IsEnabledTimePulse = false;
                IsEnabledPeriod = false;
                IsEnabledLogicGates = true;
            }
            else
            {
                // Items and an operation are both chosen, so both lists open. Time and period keep
                // the flags the operation setter gave them.
                IsEnabledLogicGates = true;
                IsEnabledLogicGateOperations = true;
            }
        }
        /// <summary>
        /// Called only from the gate setter, after the gate is stored. It reads the gate's Name, so
        /// the gate must not be null.
        /// </summary>
        private void CheckLogicGateType()
        {
            // XOR and FLIPFLOP hide only the second and third criteria rows. The first and fourth
            // rows stay visible.
            if (_SelectedLogicGate.Name == "XOR" || _SelectedLogicGate.Name == "FLIPFLOP")
            {
                // Only visibility changes here. The hidden rows keep their selections and still
                // count in CheckLogicGates.
                VisibilitySecondState = Visibility.Hidden;
                VisibilitySecondStateItem = Visibility.Hidden;
                VisibilityThirdState = Visibility.Hidden;
                VisibilityThirdStateItem = Visibility.Hidden;
            }
            else
            {
                // Any other gate, N/A included, shows all rows. The names are compared exactly
                // against Name, not the translated name.
                VisibilitySecondState = Visibility.Visible;
                VisibilitySecondStateItem = Visibility.Visible;
                VisibilityThirdState = Visibility.Visible;
                VisibilityThirdStateItem = Visibility.Visible;
            }

            // With no gate chosen, the operation goes back to N/A and the times go back to 0, so
            // no timing is left behind without a gate.
            if (_SelectedLogicGate.Name == Properties.Resources.IdentifierNA)
            {
                SelectedLogicGateOperation = LogicGateOperations.FirstOrDefault();
                Period = 0;
                SemiPeriod = 0;
                // IsEnabledLogicGates is not touched here, so the gate list stays as
                // CheckLogicGates left it.
                IsEnabledLogicGateOperations = false;
                IsEnabledTimePulse = false;
                IsEnabledPeriod = false;
            }
            else
            {
                // Only the operation list opens. Time and period stay as the current operation
                // left them.
                IsEnabledLogicGateOperations = true;
            }
        }
        #endregion
        #region Change Status
        /// <summary>
        /// Shows the edited status marker and tells the owner that this output changed. The marker
        /// is never hidden here.
        /// </summary>
        private void ChangeStatus()
        {
            // Each edit setter calls this before it stores its new value, so a handler that reads
            // the changed property still sees the old value.
            VisibilityStatus = Visibility.Visible;
            EventHandler handler = ConfigurationAtomSubItemItemUserUpdated;
            if (handler != null)
                handler(this, new EventArgs());
        }
        #endregion
        #region IDataErrorInfo Members

        public string Error
        {
            // Null tells IDataErrorInfo consumers that the object as a whole has no error.
            get { return null; }
        }

        /// <summary>
        /// Reports no validation error for any column.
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
        #endregion
    }
}
