/*
 * Backs one output row of a configuration editor. The row offers four state selectors, each with
 * its own list of state items, plus a logic gate and a pulse time. Each choice is mirrored into
 * two shared objects: the slot at this item's Position inside the matching configuration-file
 * item, which holds RAM addresses, bit numbers, the gate value and the pulse, and the template
 * output, which holds GUIDs and the pulse. The constructors only store references. InitData must
 * then run LoadStates, LoadLogicDoors and LoadTimePulse in that order, because LoadStates finds
 * the file item that the later steps and the setters write into. Saved values are restored either
 * from the template (independent file) or from the file item's addresses; after that, the state,
 * item, gate and pulse setters update both targets and in most cases raise ChangedItem.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;

using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Properties;

#endregion

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// View model for one output configuration item. Its selections are only meaningful after
    /// InitData has run, because most setters write through fields that the load steps fill.
    /// </summary>
    public class ConfigurationItemOutputBusinessAViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Equipment catalogue that supplies the States and LogicGates lists. When memory addresses
        /// are given, LoadStates writes RamAddressLow and RamAddressHigh into the State entities
        /// this catalogue lists, so those values change on the entities themselves.
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Source of Id, Name and NameTranlated. Its Position is the index of this row's slot in
        /// ConfigurationFileItemOutputBusinessAModels, and its Configuration.Criterion selects the
        /// file item to use.
        /// </summary>
        private Domain.Equipment.Entities.ConfigurationItem _ConfigurationItem;
        /// <summary>
        /// File model whose ConfigurationItems are searched by Criterion to find the file item this
        /// row edits.
        /// </summary>
        private ConfigurationFileModel _ConfigurationFileModel;
        /// <summary>
        /// Template output that receives the GUIDs of the chosen states, items and gate, plus the
        /// pulse time. In independent mode it is also the source the selections are restored from.
        /// </summary>
        private ConfigurationFileItemTemplateOutput _ConfigurationFileItemTemplateOutput;
        /// <summary>
        /// Chooses the restore source during loading: true reads GUIDs from the template, false
        /// reads RAM addresses and bit numbers from the file item.
        /// </summary>
        private bool _IndependentFile;
        /// <summary>
        /// Null until LoadStates finds the file item whose Criterion matches. The setters and
        /// Update methods write into its ConfigurationFileItemOutputBusinessAModels entry at
        /// _ConfigurationItem.Position.
        /// </summary>
        private ConfigurationFileItemModel _ConfigurationFileItemModel;
        /// <summary>
        /// Optional memory map, set only by the second constructor. When it is null, LoadStates
        /// uses the ConfigurationStateModel constructors without addresses and leaves the states'
        /// RAM addresses as they are.
        /// </summary>
        private List<ConfigurationItemMemoryModel> _MemoryAddresses;

        private System.Windows.Visibility _VisibilityItemText = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _VisisbilityTitleLeft = System.Windows.Visibility.Collapsed;
        public System.Windows.Visibility VisisbilityTitleLeft
        {
            get
            {
                return _VisisbilityTitleLeft;
            }
            set
            {
                _VisisbilityTitleLeft = value;
                this.RaisePropertyChanged("VisisbilityTitleLeft");
            }
        }
        private System.Windows.Visibility _VisisbilityTitleRight = System.Windows.Visibility.Collapsed;
        public System.Windows.Visibility VisisbilityTitleRight
        {
            get
            {
                return _VisisbilityTitleRight;
            }
            set
            {
                _VisisbilityTitleRight = value;
                this.RaisePropertyChanged("VisisbilityTitleRight");
            }
        }
        public System.Windows.Visibility VisibilityItemText
        {
            get
            {
                return _VisibilityItemText;
            }
            set
            {
                _VisibilityItemText = value;
                this.RaisePropertyChanged("VisibilityItemText");
            }
        }

        /// <summary>
        /// Follows the TimeEnabled flag of the selected gate. It is set whenever SelectedLogicDoor
        /// changes and by LoadLogicDoors in independent mode.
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
                this.RaisePropertyChanged("IsEnabledTimePulse");
            }
        }

        /// <summary>
        /// Id, ItemName and TranslatedName read straight from the configuration item on every get,
        /// with nothing cached here.
        /// </summary>
        public int Id
        {
            get { return _ConfigurationItem.Id; }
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
                return _ConfigurationItem.NameTranlated;
            }
        }

        /// <summary>
        /// False from construction until the end of InitData, and set to true just before
        /// LoadedItem is raised.
        /// </summary>
        public bool IsLoaded { get; set; }

        /// <summary>
        /// Diagnóstico que forzará a la puerta de salida
        /// </summary>
        private List<ConfigurationStateModel> _States;
        /// <summary>
        /// Built by LoadStates with the NA entry first. Replacing the list through this setter only
        /// raises a notification; it does not change any selection.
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
        /// Built by LoadLogicDoors: the NA door first, then one entry per gate in the order of
        /// EquipmentData.LogicGates.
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
                this.RaisePropertyChanged("LogicDoors");
            }
        }

        private bool _Fix = true;
        public bool Fix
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
        /// <summary>
        /// Every set, even to the same value, raises a property change and then DropDownOpen for
        /// true or DropDownClose for false. The seven other drop-down flags below follow the same
        /// pattern, so handlers cannot tell from the event which list opened.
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
                this.RaisePropertyChanged("IsDropDownFirst");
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

        /// <summary>
        /// Drop-down flag for the second state list; raises DropDownOpen or DropDownClose like
        /// IsDropDownFirst.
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
                this.RaisePropertyChanged("IsDropDownSecond");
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

        /// <summary>
        /// Drop-down flag for the third state list; same events as IsDropDownFirst.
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
                this.RaisePropertyChanged("IsDropDownThird");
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

        /// <summary>
        /// Drop-down flag for the fourth state list; same events as IsDropDownFirst.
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
                this.RaisePropertyChanged("IsDropDownFourth");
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
        /// <summary>
        /// Drop-down flag for the first state's item list. Opening or closing it raises the same
        /// shared events as the state flags.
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
                this.RaisePropertyChanged("IsDropDownFirstItem");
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
                this.RaisePropertyChanged("IsDropDownSecondItem");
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
                this.RaisePropertyChanged("IsDropDownThirdItem");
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
                this.RaisePropertyChanged("IsDropDownFourthItem");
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
        /// <summary>
        /// Drop-down flag for the logic gate list; raises the same DropDownOpen and DropDownClose
        /// events.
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
                this.RaisePropertyChanged("IsDropDownLogicDoor");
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

        /// <summary>
        /// Backing fields of the four state selections. The Load methods assign them directly so
        /// that UpdateXState, CheckAllStates and ChangedItem from the setters do not run while
        /// restoring.
        /// </summary>
        ConfigurationStateModel _SelectedFirstConfigurationStateModel;
        ConfigurationStateModel _SelectedSecondConfigurationStateModel;
        ConfigurationStateModel _SelectedThirdConfigurationStateModel;
        ConfigurationStateModel _SelectedFourthConfigurationStateModel;

        /// <summary>
        /// Runs a fixed sequence: store the entry, write its GUID to the template's StateOne,
        /// notify, rebuild the item list and file address through UpdateFirstState, let
        /// CheckAllStates reset the gate, and finally raise ChangedItem. The setter reads
        /// value.StateGuid at once, so callers pass a non-null entry.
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
                _ConfigurationFileItemTemplateOutput.StateOne = value.StateGuid;
                this.RaisePropertyChanged("SelectedFirstState");
                // Runs before CheckAllStates so the item list and FirstState address already match
                // the new state when the gate check runs.
                UpdateFirstState();
                // When all four states are NA, this sets SelectedLogicDoor, whose own ChangedItem
                // fires before the one below, so one change can raise ChangedItem twice.
                CheckAllStates();
                
                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }

        /// <summary>
        /// Same sequence as SelectedFirstState, applied to StateTwo, UpdateSecondState and the
        /// second slot.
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
                CheckAllStates();

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }

        /// <summary>
        /// Same sequence as SelectedFirstState, applied to StateThree, UpdateThirdState and the
        /// third slot.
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
                CheckAllStates();

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }

        /// <summary>
        /// Same sequence as SelectedFirstState, applied to StateFour, UpdateFourthState and the
        /// fourth slot.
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
                CheckAllStates();

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }

        /// <summary>
        /// Item lists for the four selectors. Each holds the StateItemModels collection of the
        /// currently selected state model itself, taken after LoadStateItemModels, not a copy made
        /// here.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<ConfigurationStateItemModel> _FirstStateItems;
        System.Collections.ObjectModel.ObservableCollection<ConfigurationStateItemModel> _SecondStateItems;
        System.Collections.ObjectModel.ObservableCollection<ConfigurationStateItemModel> _ThirdStateItems;
        System.Collections.ObjectModel.ObservableCollection<ConfigurationStateItemModel> _FourthStateItems;

        /// <summary>
        /// The setter only notifies. The Load and Update methods assign the backing field directly
        /// and raise the notification themselves.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ConfigurationStateItemModel> FirstStateItems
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

        public System.Collections.ObjectModel.ObservableCollection<ConfigurationStateItemModel> SecondStateItems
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

        public System.Collections.ObjectModel.ObservableCollection<ConfigurationStateItemModel> ThirdStateItems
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

        public System.Collections.ObjectModel.ObservableCollection<ConfigurationStateItemModel> FourthStateItems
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
        /// Backing fields of the selected items. Because the setters ignore null, a field keeps its
        /// last non-null item when a lookup finds nothing.
        /// </summary>
        ConfigurationStateItemModel _SelectedFirstConfigurationStateItemModel;
        ConfigurationStateItemModel _SelectedSecondConfigurationStateItemModel;
        ConfigurationStateItemModel _SelectedThirdConfigurationStateItemModel;
        ConfigurationStateItemModel _SelectedFourthConfigurationStateItemModel;

        /// <summary>
        /// On a non-null item with a Position, it writes value.Bit into FirstStateItem and rewrites
        /// FirstState from the selected state model's SelectedState. Position 20 picks
        /// RamAddressHigh and Position 3 picks RamAddressLow. It then stores the item GUID in the
        /// template and raises ChangedItem. Because it reads _SelectedFirstConfigurationStateModel,
        /// that field must be set before this setter runs.
        /// </summary>
        public ConfigurationStateItemModel SelectedFirstStateItem
        {
            get
            {
                return _SelectedFirstConfigurationStateItemModel;
            }
            set
            {
                // A null value is dropped entirely: no field change, no notification and no file
                // write. This is what happens when a FirstOrDefault lookup during loading finds no
                // item.
                if (value != null)
                {
                    _SelectedFirstConfigurationStateItemModel = value;
                    this.RaisePropertyChanged("SelectedFirstStateItem");

                    // Items without a Position carry no bit in memory, so they take the else
                    // branch below.
                    if (value.Position.HasValue)
                    {
                        // Reads value.Bit.Value, so an item with a Position is expected to carry a
                        // Bit as well.
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FirstStateItem = (ushort)value.Bit.Value;
                        // Positions 16 and above address the high word and 0 to 15 the low word,
                        // which is why LoadFirstState adds 16 to the stored bit when it matched a
                        // high address.
                        if (value.Position > 15)
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FirstState = (ushort)_SelectedFirstConfigurationStateModel.SelectedState.RamAddressHigh;
                        else
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FirstState = (ushort)_SelectedFirstConfigurationStateModel.SelectedState.RamAddressLow;

                        // The template keeps the item's GUID so that independent loading can find
                        // the same item again by StateItemGuid.
                        _ConfigurationFileItemTemplateOutput.StateOneItem = value.StateItemGuid;
                        if (ChangedItem != null)
                            ChangedItem(this, new EventArgs());
                    }
                    else
                    {
                        // Clears the bit to 0 and the template item to null. FirstState keeps its
                        // current value, and ChangedItem is not raised on this path.
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FirstStateItem = 0;
                        _ConfigurationFileItemTemplateOutput.StateOneItem = null;
                    }
                }

            }
        }

        /// <summary>
        /// Same rules as SelectedFirstStateItem, writing SecondStateItem, SecondState and the
        /// template's StateTwoItem.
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

                    if (value.Position.HasValue)
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].SecondStateItem = (ushort)value.Bit.Value;
                        if (value.Position > 15)
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].SecondState = (ushort)_SelectedSecondConfigurationStateModel.SelectedState.RamAddressHigh;
                        else
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].SecondState = (ushort)_SelectedSecondConfigurationStateModel.SelectedState.RamAddressLow;
                        _ConfigurationFileItemTemplateOutput.StateTwoItem = value.StateItemGuid;

                        if (ChangedItem != null)
                            ChangedItem(this, new EventArgs());
                    }
                    else
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].SecondStateItem = 0;
                        _ConfigurationFileItemTemplateOutput.StateTwoItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as SelectedFirstStateItem, writing ThirdStateItem, ThirdState and the
        /// template's StateThreeItem.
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

                    if (value.Position.HasValue)
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].ThirdStateItem = (ushort)value.Bit.Value;
                        if (value.Position > 15)
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].ThirdState = (ushort)_SelectedThirdConfigurationStateModel.SelectedState.RamAddressHigh;
                        else
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].ThirdState = (ushort)_SelectedThirdConfigurationStateModel.SelectedState.RamAddressLow;
                        _ConfigurationFileItemTemplateOutput.StateThreeItem = value.StateItemGuid;

                        if (ChangedItem != null)
                            ChangedItem(this, new EventArgs());
                    }
                    else
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].ThirdStateItem = 0;
                        _ConfigurationFileItemTemplateOutput.StateThreeItem = null;
                    }
                    
                }
            }
        }

        /// <summary>
        /// Same rules as SelectedFirstStateItem, writing FourthStateItem, FourthState and the
        /// template's StateFourItem.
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

                    if (value.Position.HasValue)
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FourthStateItem = (ushort)value.Bit.Value;
                        if (value.Position > 15)
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FourthState = (ushort)_SelectedFourthConfigurationStateModel.SelectedState.RamAddressHigh;
                        else
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FourthState = (ushort)_SelectedFourthConfigurationStateModel.SelectedState.RamAddressLow;
                        _ConfigurationFileItemTemplateOutput.StateFourItem = value.StateItemGuid;

                        if (ChangedItem != null)
                            ChangedItem(this, new EventArgs());
                    }
                    else
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FourthStateItem = 0;
                        _ConfigurationFileItemTemplateOutput.StateFourItem = null;
                    }
                }
            }
        }

        LogicDoorModel _SelectedLogicDoor;
        /// <summary>
        /// Writes the gate GUID to the template, follows its TimeEnabled flag, writes its Value as
        /// LogicDoorType to the file slot and raises ChangedItem. CheckAllStates and
        /// non-independent loading both go through this setter.
        /// </summary>
        public LogicDoorModel SelectedLogicDoor
        {
            get
            {
                return _SelectedLogicDoor;
            }
            set
            {
                _SelectedLogicDoor = value;
                // value is read straight away, so a non-null door is expected here.
                _ConfigurationFileItemTemplateOutput.LogicGate = value.LogicDoorGuid;
                this.RaisePropertyChanged("SelectedLogicDoor");
                IsEnabledTimePulse = value.TimeEnabled;
                // Before LoadStates has found the file item, only the template and the time flag
                // are updated.
                if (_ConfigurationFileItemModel != null)
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].LogicDoorType = (ushort)value.Value;

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }

        ushort _TimePulse;
        /// <summary>
        /// Range is that of ushort, 0 to 65535. Each set writes the value to the file slot when one
        /// is found and always to the template, then raises ChangedItem, including the set made by
        /// LoadTimePulse.
        /// </summary>
        public ushort TimePulse
        {
            get
            {
                return _TimePulse;
            }
            set
            {
                _TimePulse = value;
                this.RaisePropertyChanged("TimePulse");
                if (_ConfigurationFileItemModel != null)
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].TimePulse = value;
                _ConfigurationFileItemTemplateOutput.TimePulse = value;
                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }

        #endregion

       

        #region Constructor
        /// <summary>
        /// Constructor without a memory map: _MemoryAddresses stays null, so states keep their
        /// existing RAM addresses. Nothing is loaded until InitData is called.
        /// </summary>
        public ConfigurationItemOutputBusinessAViewModel(Domain.Equipment.Entities.ConfigurationItem configurationItem, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel, ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput, bool independentFile)
        {
            IsLoaded = false;
            _ConfigurationItem = configurationItem;
            _ConfigurationFileModel = configurationFileModel;
            _ConfigurationFileItemTemplateOutput = configurationFileItemTemplateOutput;
            _EquipmentData = equipmentData;

            _IndependentFile = independentFile;
        }

        /// <summary>
        /// Constructor with a memory map: LoadStates takes each state's addresses from the entry
        /// with the same Id.
        /// </summary>
        public ConfigurationItemOutputBusinessAViewModel(Domain.Equipment.Entities.ConfigurationItem configurationItem, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel, List<ConfigurationItemMemoryModel> addresses, ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput, bool independentFile)
        {
            IsLoaded = false;
            _ConfigurationItem = configurationItem;
            _ConfigurationFileModel = configurationFileModel;
            _ConfigurationFileItemTemplateOutput = configurationFileItemTemplateOutput;
            _EquipmentData = equipmentData;
            _MemoryAddresses = addresses;

            _IndependentFile = independentFile;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Raised once at the end of each InitData call, after IsLoaded has become true.
        /// </summary>
        public event EventHandler LoadedItem;
        /// <summary>
        /// Raised by the state, item, gate and pulse setters. It also fires during InitData, since
        /// loading goes through the item, gate and pulse setters.
        /// </summary>
        public event EventHandler ChangedItem;

        /// <summary>
        /// Shared by all eight drop-down flags: DropDownOpen on a true set and DropDownClose on a
        /// false set.
        /// </summary>
        public event EventHandler DropDownOpen;
        public event EventHandler DropDownClose;

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads everything and announces completion. The order matters: LoadStates sets
        /// _ConfigurationFileItemModel, which the independent branch of LoadLogicDoors and the
        /// setters used by LoadTimePulse write into.
        /// </summary>
        public void InitData()
        {
            LoadStates();//Estados
            LoadLogicDoors();//Puntas Lógicas
            LoadTimePulse();//Time pulse
            // Only the right-hand title is switched on here; the other visibilities keep their
            // current values.
            VisisbilityTitleRight = System.Windows.Visibility.Visible;
            // Set before LoadedItem so that handlers already see IsLoaded as true.
            IsLoaded = true;
            if (LoadedItem != null)
                LoadedItem(this, new EventArgs());
        }

        #endregion

        #region Private helper methods

        /// <summary>
        /// Builds the state list, optionally applies memory addresses, then finds the file item and
        /// restores the four selections from it or from the template.
        /// </summary>
        private void LoadStates()
        {
            // Assigned to the field, so the list is rebuilt without a notification until the
            // single RaisePropertyChanged after the loop.
            _States = new List<ConfigurationStateModel>();

            // The NA entry goes first, so _States.FirstOrDefault() in the independent loads falls
            // back to it.
            if (_MemoryAddresses == null)
                _States.Add(new ConfigurationStateModel(Resources.IdentifierNA, null, _EquipmentData, null));
            else
                _States.Add(new ConfigurationStateModel(Resources.IdentifierNA, null, _EquipmentData, _MemoryAddresses, null));

            // Each equipment state is visited once, in catalogue order, whether or not it ends up
            // in the list.
            foreach (Domain.Equipment.Entities.State s in _EquipmentData.States)
            {
                // Looks for an entry already in the list with this state's Name; the state is
                // added only when none exists.
                ConfigurationStateModel x = (from item in _States where item.Name == s.Name select item).FirstOrDefault();

                if (_MemoryAddresses != null)
                {
                    // Looks up the memory entry whose Id equals the state's Id; states without one
                    // keep their current addresses.
                    ConfigurationItemMemoryModel mem = (from item in _MemoryAddresses where item.Id == s.Id select item).FirstOrDefault();
                    if (mem != null)
                    {
                         // For example, Address 100 gives RamAddressLow 100 and RamAddressHigh
                         // 102. The load methods later match stored file values against these two
                         // numbers.
                         s.RamAddressLow = mem.Address;
                         s.RamAddressHigh = mem.Address + 2;
                    }

                    

                    // The address update above runs even when the name is already listed, so the
                    // state's addresses change either way.
                    if (x == null)
                        _States.Add(new ConfigurationStateModel(s.NameTranlated, s.Id, _EquipmentData, _MemoryAddresses, s.Guid));
                }
                else
                {
                    if (x == null)
                        _States.Add(new ConfigurationStateModel(s.NameTranlated, s.Id, _EquipmentData, s.Guid));
                }
            }
            // One notification covers the whole rebuilt list.
            this.RaisePropertyChanged("States");

            // The first file item whose Criterion equals this item's Configuration.Criterion wins.
            // If none matches, the field stays null and the four selections are not restored.
            _ConfigurationFileItemModel = (from item in _ConfigurationFileModel.ConfigurationItems where item.Criterion == _ConfigurationItem.Configuration.Criterion select item).FirstOrDefault();
            // All four slots are restored from the same file item, in order one to four.
            if (_ConfigurationFileItemModel != null)
            {
                LoadFirstState(_ConfigurationFileItemModel);
                LoadSecondState(_ConfigurationFileItemModel);
                LoadThirdState(_ConfigurationFileItemModel);
                LoadFourthState(_ConfigurationFileItemModel);
            }
        }

        /// <summary>
        /// Builds the gate list and restores the selected gate, either from the template GUID or
        /// from the LogicDoorType stored in the file.
        /// </summary>
        private void LoadLogicDoors()
        {
            _LogicDoors = new List<LogicDoorModel>();
            // The NA door is built with value 0, no pulse time and a null GUID, and it is the
            // entry CheckAllStates falls back to.
            _LogicDoors.Add(new LogicDoorModel(Resources.IdentifierNA, 0, "/SICom;component/Images/Special/Empty.png", false, null));
            foreach (Domain.Equipment.Entities.LogicGate l in _EquipmentData.LogicGates)
            {
                // Each gate's image name is appended to the fixed image folder path, and its
                // Value, Time and Guid are passed along.
                _LogicDoors.Add(new LogicDoorModel(l.Name, l.Value, "/SICom;component/Images/Special/" + l.Image, l.Time, l.Guid));
            }

            this.RaisePropertyChanged("LogicDoors");

            // In independent mode the template's LogicGate GUID decides, with the NA door as
            // fallback. The write on the last line of this branch has no null check, so it depends
            // on LoadStates having found the file item.
            if (_IndependentFile)
            {
                // This assigns the field instead of the property, so ChangedItem is not raised
                // here; the selection and the gate's pulse time flag are passed on by hand. The
                // door type is then copied back from the template into the file.
                _SelectedLogicDoor = (from x in _LogicDoors where x.LogicDoorGuid == _ConfigurationFileItemTemplateOutput.LogicGate select x).FirstOrDefault() ?? _LogicDoors.FirstOrDefault();
                this.RaisePropertyChanged("SelectedLogicDoor");
                IsEnabledTimePulse = _SelectedLogicDoor.TimeEnabled;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].LogicDoorType = (ushort)_SelectedLogicDoor.Value;
            }
            else
            {
                // Repeats the Criterion lookup used by LoadStates, so it finds the same file item
                // when the list is unchanged.
                ConfigurationFileItemModel match = (from item in _ConfigurationFileModel.ConfigurationItems where item.Criterion == _ConfigurationItem.Configuration.Criterion select item).FirstOrDefault();
                // Selects the door whose Value equals the stored LogicDoorType; for example, a
                // stored 0 matches the NA door. Going through the property also updates the
                // template, the time flag and the file, and raises ChangedItem.
                if (match != null)
                    SelectedLogicDoor = (from x in _LogicDoors where x.Value == match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].LogicDoorType select x).FirstOrDefault();
                else
                    SelectedLogicDoor = (from x in _LogicDoors select x).FirstOrDefault();
            }
        }

        /// <summary>
        /// Restores the pulse through the TimePulse property, so the value is written back to both
        /// the file slot and the template.
        /// </summary>
        private void LoadTimePulse()
        {
            if (_IndependentFile)
            {
                // In independent mode the template's own pulse is set again, which also copies it
                // into the file slot.
                TimePulse = _ConfigurationFileItemTemplateOutput.TimePulse;
            }
            else
            {
                // The same Criterion lookup as LoadStates. Without a match the pulse becomes 0.
                ConfigurationFileItemModel match = (from item in _ConfigurationFileModel.ConfigurationItems where item.Criterion == _ConfigurationItem.Configuration.Criterion select item).FirstOrDefault();
                if (match != null)
                    TimePulse = match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].TimePulse;
                else
                    TimePulse = 0;
            }
        }

        /// <summary>
        /// Restores the first selector. Independent mode uses the template GUIDs; otherwise the
        /// stored address and bit are translated back into a state and an item.
        /// </summary>
        private void LoadFirstState(ConfigurationFileItemModel match)
        {
            // Template path: the state is found by StateGuid, falling back to the NA entry, and
            // the item by StateItemGuid.
            if (_IndependentFile)
            {
                //Carga del estado
                _SelectedFirstConfigurationStateModel = (from x in _States where x.StateGuid == _ConfigurationFileItemTemplateOutput.StateOne select x).FirstOrDefault() ?? _States.FirstOrDefault();
                // The field is assigned instead of the property, so no UpdateFirstState,
                // CheckAllStates or ChangedItem runs; only the view is notified.
                this.RaisePropertyChanged("SelectedFirstState");
                //Carga de items del estado
                _SelectedFirstConfigurationStateModel.LoadStateItemModels();
                // The list is taken from the state model right after it loads its items, and the
                // item lookup below searches it.
                _FirstStateItems = _SelectedFirstConfigurationStateModel.StateItemModels;
                this.RaisePropertyChanged("FirstStateItems");
                //Carga del elemento que tiene el estado
                SelectedFirstStateItem = (from x in FirstStateItems where x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateOneItem select x).FirstOrDefault();
                // When the chosen entry has no SelectedState, the stored address is reset to 0.
                // When no item matched, the item setter received null and wrote nothing.
                if (_SelectedFirstConfigurationStateModel.SelectedState == null)
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FirstState = 0;
            }
            else
            {
                // Records whether the stored address matched a low word, which decides how the
                // stored bit maps to an item Position.
                bool low = true;
                // Low addresses are checked before high ones. With memory addresses, a state at
                // Address 100 has high 102; if another state has Address 102, a stored 102
                // resolves to that second state's low word.
                Domain.Equipment.Entities.State matchState = (from s in _EquipmentData.States where s.RamAddressLow == match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FirstState select s).FirstOrDefault();

                // Falls back to matching the stored address against the high words.
                if (matchState == null)
                {
                    low = false;
                    matchState = (from s in _EquipmentData.States where s.RamAddressHigh == match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FirstState select s).FirstOrDefault();
                }

                // No match, for example a stored 0 when no state has address 0, leads to the NA
                // branch below.
                if (matchState != null)
                {
                    // Finds the list entry by the state's NameTranlated, the same text LoadStates
                    // passed when it built the entry.
                    _SelectedFirstConfigurationStateModel = (from x in _States where x.Name == matchState.NameTranlated select x).FirstOrDefault();
                    //Guarda el ID del valor seleccionado en el modelo de salida
                    _ConfigurationFileItemTemplateOutput.StateOne = _SelectedFirstConfigurationStateModel.StateGuid;
                    // The field was assigned directly, so only the view is notified here.
                    this.RaisePropertyChanged("SelectedFirstState");

                    // Item models must be loaded before the item lookup below can find anything.
                    _SelectedFirstConfigurationStateModel.LoadStateItemModels();
                    _FirstStateItems = _SelectedFirstConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("FirstStateItems");
                    // Low word: the item Position equals the stored bit. High word: the stored bit
                    // plus 16, so a stored 3 at a high address selects Position 19.
                    if (low)
                        SelectedFirstStateItem = (from x in FirstStateItems where x.Position == match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FirstStateItem select x).FirstOrDefault();
                    else
                        SelectedFirstStateItem = (from x in FirstStateItems where x.Position == (match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FirstStateItem + 16) select x).FirstOrDefault();
                }
                else
                {
                    // Unknown address: the selector shows NA and the template loses its StateOne
                    // GUID.
                    _SelectedFirstConfigurationStateModel = (from x in _States where x.Name == Resources.IdentifierNA select x).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateOne = null;
                    this.RaisePropertyChanged("SelectedFirstState");
                    _SelectedFirstConfigurationStateModel.LoadStateItemModels();
                    _FirstStateItems = _SelectedFirstConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("FirstStateItems");
                    // The first item goes through the setter, so it may write a bit and address to
                    // the file when it has a Position.
                    SelectedFirstStateItem = FirstStateItems.FirstOrDefault();
                }
                
            }
        }

        /// <summary>
        /// Same restore logic as LoadFirstState, for the second selector and the StateTwo,
        /// StateTwoItem, SecondState and SecondStateItem values.
        /// </summary>
        private void LoadSecondState(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                //Carga del estado
                _SelectedSecondConfigurationStateModel = (from x in _States where x.StateGuid == _ConfigurationFileItemTemplateOutput.StateTwo select x).FirstOrDefault() ?? _States.FirstOrDefault();
                this.RaisePropertyChanged("SelectedSecondState");
                //Carga de items del estado
                _SelectedSecondConfigurationStateModel.LoadStateItemModels();
                _SecondStateItems = _SelectedSecondConfigurationStateModel.StateItemModels;
                this.RaisePropertyChanged("SecondStateItems");
                //Carga del elemento que tiene el estado
                SelectedSecondStateItem = (from x in SecondStateItems where x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateTwoItem select x).FirstOrDefault();
                if (_SelectedSecondConfigurationStateModel.SelectedState == null)
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].SecondState = 0;
            }
            else
            {
                bool low = true;
                Domain.Equipment.Entities.State matchState = (from s in _EquipmentData.States where s.RamAddressLow == match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].SecondState select s).FirstOrDefault();

                if (matchState == null)
                {
                    low = false;
                    matchState = (from s in _EquipmentData.States where s.RamAddressHigh == match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].SecondState select s).FirstOrDefault();
                }

                if (matchState != null)
                {
                   
                    _SelectedSecondConfigurationStateModel = (from x in _States where x.Name == matchState.NameTranlated select x).FirstOrDefault();
                    //Guarda el ID del valor seleccionado en el modelo de salida
                    _ConfigurationFileItemTemplateOutput.StateTwo = _SelectedSecondConfigurationStateModel.StateGuid;
                    this.RaisePropertyChanged("SelectedSecondState");

                    _SelectedSecondConfigurationStateModel.LoadStateItemModels();
                    _SecondStateItems = _SelectedSecondConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("SecondStateItems");
                    if (low)
                        SelectedSecondStateItem = (from x in SecondStateItems where x.Position == match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].SecondStateItem select x).FirstOrDefault();
                    else
                        SelectedSecondStateItem = (from x in SecondStateItems where x.Position == (match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].SecondStateItem + 16) select x).FirstOrDefault();
                }
                else
                {
                    _SelectedSecondConfigurationStateModel = (from x in _States where x.Name == Resources.IdentifierNA select x).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateTwo = null;
                    this.RaisePropertyChanged("SelectedSecondState");
                    _SelectedSecondConfigurationStateModel.LoadStateItemModels();
                    _SecondStateItems = _SelectedSecondConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("SecondStateItems");
                    SelectedSecondStateItem = SecondStateItems.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Same restore logic as LoadFirstState, for the third selector and its StateThree,
        /// StateThreeItem, ThirdState and ThirdStateItem values.
        /// </summary>
        private void LoadThirdState(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                //Carga del estado
                _SelectedThirdConfigurationStateModel = (from x in _States where x.StateGuid == _ConfigurationFileItemTemplateOutput.StateThree select x).FirstOrDefault() ?? _States.FirstOrDefault();
                this.RaisePropertyChanged("SelectedThirdState");
                //Carga de items del estado
                _SelectedThirdConfigurationStateModel.LoadStateItemModels();
                _ThirdStateItems = _SelectedThirdConfigurationStateModel.StateItemModels;
                this.RaisePropertyChanged("ThirdStateItems");
                //Carga del elemento que tiene el estado
                SelectedThirdStateItem = (from x in ThirdStateItems where x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateThreeItem select x).FirstOrDefault();
                if (_SelectedThirdConfigurationStateModel.SelectedState == null)
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].ThirdState = 0;
            }
            else
            {
                bool low = true;
                Domain.Equipment.Entities.State matchState = (from s in _EquipmentData.States where s.RamAddressLow == match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].ThirdState select s).FirstOrDefault();

                if (matchState == null)
                {
                    low = false;
                    matchState = (from s in _EquipmentData.States where s.RamAddressHigh == match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].ThirdState select s).FirstOrDefault();
                }

                if (matchState != null)
                {
                   
                    _SelectedThirdConfigurationStateModel = (from x in _States where x.Name == matchState.NameTranlated select x).FirstOrDefault();
                    //Guarda el ID del valor seleccionado en el modelo de salida
                    _ConfigurationFileItemTemplateOutput.StateThree = _SelectedThirdConfigurationStateModel.StateGuid;
                    this.RaisePropertyChanged("SelectedThirdState");

                    _SelectedThirdConfigurationStateModel.LoadStateItemModels();
                    _ThirdStateItems = _SelectedThirdConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("ThirdStateItems");
                    if (low)
                        SelectedThirdStateItem = (from x in ThirdStateItems where x.Position == match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].ThirdStateItem select x).FirstOrDefault();
                    else
                        SelectedThirdStateItem = (from x in ThirdStateItems where x.Position == (match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].ThirdStateItem + 16) select x).FirstOrDefault();
                }
                else
                {
                    _SelectedThirdConfigurationStateModel = (from x in _States where x.Name == Resources.IdentifierNA select x).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateThree = null;
                    this.RaisePropertyChanged("SelectedThirdState");
                    _SelectedThirdConfigurationStateModel.LoadStateItemModels();
                    _ThirdStateItems = _SelectedThirdConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("ThirdStateItems");
                    SelectedThirdStateItem = ThirdStateItems.FirstOrDefault();
                }
                
            }
        }

        /// <summary>
        /// Same restore logic as LoadFirstState, for the fourth selector and its StateFour,
        /// StateFourItem, FourthState and FourthStateItem values.
        /// </summary>
        private void LoadFourthState(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                //Carga del estado
                _SelectedFourthConfigurationStateModel = (from x in _States where x.StateGuid == _ConfigurationFileItemTemplateOutput.StateFour select x).FirstOrDefault() ?? _States.FirstOrDefault();
                this.RaisePropertyChanged("SelectedFourthState");
                //Carga de items del estado
                _SelectedFourthConfigurationStateModel.LoadStateItemModels();
                _FourthStateItems = _SelectedFourthConfigurationStateModel.StateItemModels;
                this.RaisePropertyChanged("FourthStateItems");
                //Carga del elemento que tiene el estado
                SelectedFourthStateItem = (from x in FourthStateItems where x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateFourItem select x).FirstOrDefault();
                if (_SelectedFourthConfigurationStateModel.SelectedState == null)
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FourthState = 0;
            }
            else
            {
                bool low = true;
                Domain.Equipment.Entities.State matchState = (from s in _EquipmentData.States where s.RamAddressLow == match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FourthState select s).FirstOrDefault();

                if (matchState == null)
                {
                    low = false;
                    matchState = (from s in _EquipmentData.States where s.RamAddressHigh == match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FourthState select s).FirstOrDefault();
                }

                if (matchState != null)
                {
                   
                    _SelectedFourthConfigurationStateModel = (from x in _States where x.Name == matchState.NameTranlated select x).FirstOrDefault();
                    //Guarda el ID del valor seleccionado en el modelo de salida
                    _ConfigurationFileItemTemplateOutput.StateFour = _SelectedFourthConfigurationStateModel.StateGuid;
                    this.RaisePropertyChanged("SelectedFourthState");

                    _SelectedFourthConfigurationStateModel.LoadStateItemModels();
                    _FourthStateItems = _SelectedFourthConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("FourthStateItems");
                    if (low)
                        SelectedFourthStateItem = (from x in FourthStateItems where x.Position == match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FourthStateItem select x).FirstOrDefault();
                    else
                        SelectedFourthStateItem = (from x in FourthStateItems where x.Position == (match.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FourthStateItem + 16) select x).FirstOrDefault();
                }
                else
                {
                    _SelectedFourthConfigurationStateModel = (from x in _States where x.Name == Resources.IdentifierNA select x).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateFour = null;
                    this.RaisePropertyChanged("SelectedFourthState");
                    _SelectedFourthConfigurationStateModel.LoadStateItemModels();
                    _FourthStateItems = _SelectedFourthConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("FourthStateItems");
                    SelectedFourthStateItem = FourthStateItems.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Called by the SelectedFirstState setter. It reloads the new state's items, selects the
        /// first one, and writes the state's low address, or 0, into FirstState. It writes to
        /// _ConfigurationFileItemModel without a null check.
        /// </summary>
        private void UpdateFirstState()
        {
            _SelectedFirstConfigurationStateModel.LoadStateItemModels();
            _FirstStateItems = _SelectedFirstConfigurationStateModel.StateItemModels;
            this.RaisePropertyChanged("FirstStateItems");
            // The item setter runs first and may store the high address for a Position above 15.
            // The assignment just below then replaces FirstState with RamAddressLow.
            SelectedFirstStateItem = FirstStateItems.FirstOrDefault();
            // When the entry has no SelectedState, as happens for the NA choice, 0 is stored as
            // the address.
            if (_SelectedFirstConfigurationStateModel.SelectedState != null)
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FirstState = (ushort)_SelectedFirstConfigurationStateModel.SelectedState.RamAddressLow;
            else
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FirstState = 0;
        }

        /// <summary>
        /// Same as UpdateFirstState for the second selector and SecondState.
        /// </summary>
        private void UpdateSecondState()
        {
            _SelectedSecondConfigurationStateModel.LoadStateItemModels();
            _SecondStateItems = _SelectedSecondConfigurationStateModel.StateItemModels;
            this.RaisePropertyChanged("SecondStateItems");
            SelectedSecondStateItem = SecondStateItems.FirstOrDefault();
            if (_SelectedSecondConfigurationStateModel.SelectedState != null)
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].SecondState = (ushort)_SelectedSecondConfigurationStateModel.SelectedState.RamAddressLow;
            else
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].SecondState = 0;
        }

        /// <summary>
        /// Same as UpdateFirstState for the third selector and ThirdState.
        /// </summary>
        private void UpdateThirdState()
        {
            _SelectedThirdConfigurationStateModel.LoadStateItemModels();
            _ThirdStateItems = _SelectedThirdConfigurationStateModel.StateItemModels;
            this.RaisePropertyChanged("ThirdStateItems");
            SelectedThirdStateItem = ThirdStateItems.FirstOrDefault();
            if (_SelectedThirdConfigurationStateModel.SelectedState != null)
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].ThirdState = (ushort)_SelectedThirdConfigurationStateModel.SelectedState.RamAddressLow;
            else
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].ThirdState = 0;
        }

        /// <summary>
        /// Same as UpdateFirstState for the fourth selector and FourthState.
        /// </summary>
        private void UpdateFourthState()
        {
            _SelectedFourthConfigurationStateModel.LoadStateItemModels();
            _FourthStateItems = _SelectedFourthConfigurationStateModel.StateItemModels;
            this.RaisePropertyChanged("FourthStateItems");
            SelectedFourthStateItem = FourthStateItems.FirstOrDefault();
            if (_SelectedFourthConfigurationStateModel.SelectedState != null)
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FourthState = (ushort)_SelectedFourthConfigurationStateModel.SelectedState.RamAddressLow;
            else
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessAModels[_ConfigurationItem.Position].FourthState = 0;
        }

        /// <summary>
        /// Resets the gate once no selector has a real state left, and reads all four selection
        /// fields to decide.
        /// </summary>
        private void CheckAllStates()
        {
            // Names are compared to the NA resource text. Only when all four match is the first
            // door, the NA door, set through the property, which writes its value 0 to the file,
            // clears the time flag, updates the template and raises ChangedItem.
            if ((_SelectedFirstConfigurationStateModel.Name == Resources.IdentifierNA
                    && _SelectedSecondConfigurationStateModel.Name == Resources.IdentifierNA
                    && _SelectedThirdConfigurationStateModel.Name == Resources.IdentifierNA
                    && _SelectedFourthConfigurationStateModel.Name == Resources.IdentifierNA))
                 SelectedLogicDoor = (from x in _LogicDoors select x).FirstOrDefault();
        }

        #endregion
    }
}
