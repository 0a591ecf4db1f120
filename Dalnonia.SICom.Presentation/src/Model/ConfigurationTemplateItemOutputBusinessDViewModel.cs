/*
 * Backs one output row of a configuration template editor, binding four state selections, their
 * state items, a logic gate, a sub logic gate and a pulse time to a
 * ConfigurationFileItemTemplateOutput record. The constructor only stores the configuration item,
 * the equipment data and the output record, and picks a description title. InitData must then run
 * to build the state and gate lists from the equipment data and restore the saved selections.
 * After that, each bound setter writes the chosen guid or value straight into the shared output
 * record and raises ChangedItem so the owner can react. Choosing a state reloads that slot's item
 * list and selects its first item, and setting all four states to N/A resets the logic gate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;


namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// View model for a single output configuration item; every edit is written into the
    /// ConfigurationFileItemTemplateOutput passed to the constructor, whose saved guids are also
    /// what InitData restores from.
    /// </summary>
    public class ConfigurationTemplateItemOutputBusinessDViewModel : ViewModelBase
    {

        #region Enventos Públicos

        /// <summary>
        /// Raised at the end of InitData, after both lists and the saved selections are in place.
        /// </summary>
        public event EventHandler LoadedItem;
        /// <summary>
        /// Raised by the state, state item, gate, sub gate and pulse setters after they write to
        /// the output record; one user change can raise it several times, because a state setter
        /// also sets the slot's item and may reset the gate, each of which raises it first.
        /// </summary>
        public event EventHandler ChangedItem;
        /// <summary>
        /// Raised by any of the eight IsDropDown setters when set to true.
        /// </summary>
        public event EventHandler DropDownOpen;
        /// <summary>
        /// Raised when any IsDropDown setter receives false, even if the flag was already false.
        /// </summary>
        public event EventHandler DropDownClose;

        #endregion

        #region Atributos Privados

        /// <summary>
        /// InitData switches only VisisbilityTitleRight and VisibilityItemOutputPL to visible; the
        /// text and left title flags stay collapsed unless set from outside.
        /// </summary>
        private Visibility _VisibilityItemText = Visibility.Collapsed;
        private Visibility _VisibilityItemOutputPL = Visibility.Collapsed;
        private Visibility _VisisbilityTitleLeft = Visibility.Collapsed;
        private Visibility _VisisbilityTitleRight = Visibility.Collapsed;

        /// <summary>
        /// Source of the state, logic gate and sub logic gate lists built by InitData.
        /// </summary>
        private Dalnonia.SICom.App.Engine.Dto.EquipmentData _EquipmentData;
        /// <summary>
        /// Supplies Id, the names and the output type used to choose OutputDescription.
        /// </summary>
        private Dalnonia.SICom.Domain.Equipment.Entities.ConfigurationItem _ConfigurationItem;
        /// <summary>
        /// Receives every selection; its saved guids and pulse time are read back at load to
        /// restore the view.
        /// </summary>
        private ConfigurationFileItemTemplateOutput _ConfigurationFileItemTemplateOutput;

        // Estados
        private List<ConfigurationStateModel> _States;
        /// <summary>
        /// Selected state per slot; assigned directly while loading and through the setters
        /// afterwards, and all four must be non-null before any state setter runs, because
        /// CheckAllStates reads each one's Name.
        /// </summary>
        private ConfigurationStateModel _SelectedFirstConfigurationStateModel;
        private ConfigurationStateModel _SelectedSecondConfigurationStateModel;
        private ConfigurationStateModel _SelectedThirdConfigurationStateModel;
        private ConfigurationStateModel _SelectedFourthConfigurationStateModel;

        // Estados Item
        private ObservableCollection<ConfigurationStateItemModel> _FirstStateItems;
        private ObservableCollection<ConfigurationStateItemModel> _SecondStateItems;
        private ObservableCollection<ConfigurationStateItemModel> _ThirdStateItems;
        private ObservableCollection<ConfigurationStateItemModel> _FourthStateItems;
        /// <summary>
        /// Selected item per slot; null assignments through the setters are ignored, so a slot
        /// keeps its previous item when a lookup finds nothing.
        /// </summary>
        private ConfigurationStateItemModel _SelectedFirstConfigurationStateItemModel;
        private ConfigurationStateItemModel _SelectedSecondConfigurationStateItemModel;
        private ConfigurationStateItemModel _SelectedThirdConfigurationStateItemModel;
        private ConfigurationStateItemModel _SelectedFourthConfigurationStateItemModel;

        // Puertas lógicas
        private List<LogicDoorModel> _LogicDoors;
        /// <summary>
        /// Both gate lists start with their own N/A entry of value 0, no pulse time and a null
        /// guid, ahead of the equipment's gates.
        /// </summary>
        private List<LogicDoorModel> _SubLogicDoors;
        private LogicDoorModel _SelectedLogicDoor;
        private LogicDoorModel _SelectedSubLogicDoor;

        // Pulso
        private bool _IsEnabledTimePulse;

        // DropDown
        private bool _IsDropDownFirst;
        private bool _IsDropDownSecond;
        private bool _IsDropDownThird;
        private bool _IsDropDownFourth;

        // DropDown Estado Item
        private bool _IsDropDownFirstItem;
        private bool _IsDropDownSecondItem;
        private bool _IsDropDownThirdItem;
        private bool _IsDropDownFourthItem;

        // DropDown Puertas Lógicas
        private bool _IsDropDownLogicDoor;
        private bool _IsDropDownSubLogicDoor;

        // Fix
        private bool _Fix = true;

        #endregion

        /// <summary>
        /// Only stores references and picks the description; the lists and selections stay empty
        /// until InitData runs, so the state setters must not be used before then.
        /// </summary>
        public ConfigurationTemplateItemOutputBusinessDViewModel(Dalnonia.SICom.Domain.Equipment.Entities.ConfigurationItem configurationItem, Dalnonia.SICom.App.Engine.Dto.EquipmentData equipmentData, ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput)
        {
            IsLoaded = false;
            _ConfigurationItem = configurationItem;
            _ConfigurationFileItemTemplateOutput = configurationFileItemTemplateOutput;
            _EquipmentData = equipmentData;

            // OutputType is compared as an int against the enum values; any value other than Led,
            // Output or Logic gets the output title, the same as Output itself.
            switch (_ConfigurationItem.ConfigurationItemOutput.OutputType)
            {
                case ((int)Dalnonia.SICom.Domain.Equipment.Entities.ConfigurationItemOutputType.Led):
                    OutputDescription = Dalnonia.SICom.Presentation.Properties.Resources.TitleLed;
                    break;
                case ((int)Dalnonia.SICom.Domain.Equipment.Entities.ConfigurationItemOutputType.Output):
                    OutputDescription = Dalnonia.SICom.Presentation.Properties.Resources.TitleOutput;
                    break;
                case ((int)Dalnonia.SICom.Domain.Equipment.Entities.ConfigurationItemOutputType.Logic):
                    OutputDescription = Dalnonia.SICom.Presentation.Properties.Resources.TitleLogical;
                    break;
                default:
                    OutputDescription = Dalnonia.SICom.Presentation.Properties.Resources.TitleOutput;
                    break;
            }
        }

        #region Propiedades Públicas

        public Visibility VisisbilityTitleLeft
        {
            get { return _VisisbilityTitleLeft; }
            set
            {
                _VisisbilityTitleLeft = value;
                RaisePropertyChanged("VisisbilityTitleLeft");
            }
        }

        public Visibility VisisbilityTitleRight
        {
            get { return _VisisbilityTitleRight; }
            set
            {
                _VisisbilityTitleRight = value;
                RaisePropertyChanged("VisisbilityTitleRight");
            }
        }

        public Visibility VisibilityItemText
        {
            get { return _VisibilityItemText; }
            set
            {
                _VisibilityItemText = value;
                RaisePropertyChanged("VisibilityItemText");
            }
        }

        public Visibility VisibilityItemOutputPL
        {
            get { return _VisibilityItemOutputPL; }
            set
            {
                _VisibilityItemOutputPL = value;
                RaisePropertyChanged("VisibilityItemOutputPL");
            }
        }

        public bool IsEnabledTimePulse
        {
            get { return _IsEnabledTimePulse; }
            set
            {
                _IsEnabledTimePulse = value;
                RaisePropertyChanged("IsEnabledTimePulse");
            }
        }

        /// <summary>
        /// Id, ItemName and TranslatedName read through to the configuration item, so they raise no
        /// change notices of their own.
        /// </summary>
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
                return _ConfigurationItem.NameTranlated;
            }
        }

        public bool IsLoaded
        {
            get;
            set;
        }

        public string OutputDescription
        {
            get;
            private set;
        }

        public Domain.Equipment.Entities.ConfigurationItem SelectedConfigurationItem
        {
            get
            {
                return _ConfigurationItem;
            }
        }

        /// <summary>
        /// LoadStates fills the backing field directly and raises this notice itself, so the setter
        /// is not used during load.
        /// </summary>
        public List<ConfigurationStateModel> States
        {
            get { return _States; }
            set
            {
                _States = value;
                RaisePropertyChanged("States");
            }
        }

        public List<LogicDoorModel> LogicDoors
        {
            get { return _LogicDoors; }
            set
            {
                _LogicDoors = value;
                RaisePropertyChanged("LogicDoors");
            }
        }

        public List<LogicDoorModel> SubLogicDoors
        {
            get { return _SubLogicDoors; }
            set
            {
                _SubLogicDoors = value;
                RaisePropertyChanged("SubLogicDoors");
            }
        }

        /// <summary>
        /// Reads value.StateGuid before anything else, so null throws here; the N/A entry carries a
        /// null guid, which clears StateOne. The item list is reloaded and its first item written
        /// back before CheckAllStates runs, and ChangedItem fires last.
        /// </summary>
        public ConfigurationStateModel SelectedFirstState
        {
            get { return _SelectedFirstConfigurationStateModel; }
            set
            {
                _SelectedFirstConfigurationStateModel = value;
                
                _ConfigurationFileItemTemplateOutput.StateOne = value.StateGuid;

                RaisePropertyChanged("SelectedFirstState");

                // Also writes StateOneItem through SelectedFirstStateItem, so the saved item
                // follows the new state unless the new list is empty.
                UpdateFirstState();

                // Runs after the field is set so the all-N/A check sees the new value; for
                // example, setting slot one to N/A while slots two to four are already N/A resets
                // the gate to N/A.
                CheckAllStates();

                if (ChangedItem != null)
                {
                    ChangedItem(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Same sequence as SelectedFirstState, writing StateTwo and driving the second item list.
        /// </summary>
        public ConfigurationStateModel SelectedSecondState
        {
            get { return _SelectedSecondConfigurationStateModel; }
            set
            {
                _SelectedSecondConfigurationStateModel = value;

                _ConfigurationFileItemTemplateOutput.StateTwo = value.StateGuid;

                RaisePropertyChanged("SelectedSecondState");

                UpdateSecondState();

                CheckAllStates();

                if (ChangedItem != null)
                {
                    ChangedItem(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Same sequence as SelectedFirstState, writing StateThree and driving the third item list.
        /// </summary>
        public ConfigurationStateModel SelectedThirdState
        {
            get { return _SelectedThirdConfigurationStateModel; }
            set
            {
                _SelectedThirdConfigurationStateModel = value;

                _ConfigurationFileItemTemplateOutput.StateThree = value.StateGuid;

                RaisePropertyChanged("SelectedThirdState");

                UpdateThirdState();

                CheckAllStates();

                if (ChangedItem != null)
                {
                    ChangedItem(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Same sequence as SelectedFirstState, writing StateFour and driving the fourth item list.
        /// </summary>
        public ConfigurationStateModel SelectedFourthState
        {
            get { return _SelectedFourthConfigurationStateModel; }
            set
            {
                _SelectedFourthConfigurationStateModel = value;

                _ConfigurationFileItemTemplateOutput.StateFour = value.StateGuid;

                RaisePropertyChanged("SelectedFourthState");

                UpdateFourthState();

                CheckAllStates();

                if (ChangedItem != null)
                {
                    ChangedItem(this, new EventArgs());
                }
            }
        }

        public ObservableCollection<ConfigurationStateItemModel> FirstStateItems
        {
            get { return _FirstStateItems; }
            set
            {
                _FirstStateItems = value;
                RaisePropertyChanged("FirstStateItems");
            }
        }

        public ObservableCollection<ConfigurationStateItemModel> SecondStateItems
        {
            get { return _SecondStateItems; }
            set
            {
                _SecondStateItems = value;
                RaisePropertyChanged("SecondStateItems");
            }
        }

        public ObservableCollection<ConfigurationStateItemModel> ThirdStateItems
        {
            get { return _ThirdStateItems; }
            set
            {
                _ThirdStateItems = value;
                RaisePropertyChanged("ThirdStateItems");
            }
        }

        public ObservableCollection<ConfigurationStateItemModel> FourthStateItems
        {
            get { return _FourthStateItems; }
            set
            {
                _FourthStateItems = value;
                RaisePropertyChanged("FourthStateItems");
            }
        }

        /// <summary>
        /// Null is ignored entirely, with no field change, write or event. An item whose Position
        /// is null stores a null StateOneItem instead of its guid, so picking such an entry clears
        /// the saved item.
        /// </summary>
        public ConfigurationStateItemModel SelectedFirstStateItem
        {
            get { return _SelectedFirstConfigurationStateItemModel; }
            set
            {
                if (value != null)
                {
                    _SelectedFirstConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedFirstStateItem");

                    if (_SelectedFirstConfigurationStateItemModel.Position != null)
                    {
                        _ConfigurationFileItemTemplateOutput.StateOneItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemTemplateOutput.StateOneItem = null;
                    }

                    if (ChangedItem != null)
                    {
                        ChangedItem(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as SelectedFirstStateItem, writing StateTwoItem.
        /// </summary>
        public ConfigurationStateItemModel SelectedSecondStateItem
        {
            get { return _SelectedSecondConfigurationStateItemModel; }
            set
            {
                if (value != null)
                {
                    _SelectedSecondConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedSecondStateItem");

                    if (_SelectedSecondConfigurationStateItemModel.Position != null)
                    {
                        _ConfigurationFileItemTemplateOutput.StateTwoItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemTemplateOutput.StateTwoItem = null;
                    }

                    if (ChangedItem != null)
                    {
                        ChangedItem(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as SelectedFirstStateItem, writing StateThreeItem.
        /// </summary>
        public ConfigurationStateItemModel SelectedThirdStateItem
        {
            get { return _SelectedThirdConfigurationStateItemModel; }
            set
            {
                if (value != null)
                {
                    _SelectedThirdConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedThirdStateItem");

                    if (_SelectedThirdConfigurationStateItemModel.Position != null)
                    {
                        _ConfigurationFileItemTemplateOutput.StateThreeItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemTemplateOutput.StateThreeItem = null;
                    }

                    if (ChangedItem != null)
                    {
                        ChangedItem(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Like the first three item setters, this one raises ChangedItem.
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

                    if (_SelectedFourthConfigurationStateItemModel.Position != null)
                    {
                        _ConfigurationFileItemTemplateOutput.StateFourItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemTemplateOutput.StateFourItem = null;
                    }

                    if (ChangedItem != null)
                    {
                        ChangedItem(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// The guid is written even for null, clearing LogicGate, but the notice, the pulse flag
        /// and ChangedItem happen only for a non-null gate, so a failed lookup at load clears the
        /// saved gate without any event.
        /// </summary>
        public LogicDoorModel SelectedLogicDoor
        {
            get { return _SelectedLogicDoor; }
            set
            {
                _SelectedLogicDoor = value;

                _ConfigurationFileItemTemplateOutput.LogicGate = value != null ? value.LogicDoorGuid : null;


                if (value != null)
                {
                    RaisePropertyChanged("SelectedLogicDoor");

                    // The sub gate setter overwrites this flag too, so whichever gate was set last
                    // decides whether the pulse time is editable.
                    IsEnabledTimePulse = value.TimeEnabled;

                    // A gate with Value 0, such as the N/A entry, forces the sub gate back to its
                    // first entry (its N/A), which in turn resets IsEnabledTimePulse from that
                    // entry; this needs _SubLogicDoors to exist already, which LoadLogicDoors
                    // ensures.
                    if (value.Value.Equals(0))
                    {
                        SelectedSubLogicDoor = _SubLogicDoors.FirstOrDefault();
                    }

                    if (ChangedItem != null)
                    {
                        ChangedItem(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same null handling as SelectedLogicDoor, writing SubLogicGate; it never changes the main
        /// gate.
        /// </summary>
        public LogicDoorModel SelectedSubLogicDoor
        {
            get { return _SelectedSubLogicDoor; }
            set
            {
                _SelectedSubLogicDoor = value;

                _ConfigurationFileItemTemplateOutput.SubLogicGate = value != null ? value.LogicDoorGuid : null;

                if (value != null)
                {
                    RaisePropertyChanged("SelectedSubLogicDoor");

                    this.IsEnabledTimePulse = value.TimeEnabled;

                    if (ChangedItem != null)
                    {
                        ChangedItem(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Reads and writes the output record directly; the only limit is the ushort range, 0 to
        /// 65535.
        /// </summary>
        public ushort TimePulse
        {
            get
            {
                return _ConfigurationFileItemTemplateOutput.TimePulse;
            }
            set
            {
                _ConfigurationFileItemTemplateOutput.TimePulse = value;

                RaisePropertyChanged("TimePulse");

                if (ChangedItem != null)
                {
                    ChangedItem(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Raises only its change notice; setting it neither touches the output record nor raises
        /// ChangedItem.
        /// </summary>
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
        /// Each IsDropDown setter stores the flag, notifies, then raises DropDownOpen for true or
        /// DropDownClose for false; it does not compare with the old value, so repeated sets raise
        /// repeated events.
        /// </summary>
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
                    {
                        DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (DropDownClose != null)
                    {
                        DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Same open and close relay as IsDropDownFirst.
        /// </summary>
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
                    {
                        DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (DropDownClose != null)
                    {
                        DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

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
                    {
                        DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (DropDownClose != null)
                    {
                        DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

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
                    {
                        DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (DropDownClose != null)
                    {
                        DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// The item list flags use the same open and close relay as the state flags.
        /// </summary>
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
                    {
                        DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (DropDownClose != null)
                    {
                        DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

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
                    {
                        DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (DropDownClose != null)
                    {
                        DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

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
                    {
                        DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (DropDownClose != null)
                    {
                        DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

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
                    {
                        DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (DropDownClose != null)
                    {
                        DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// The gate list flags follow the same open and close pattern.
        /// </summary>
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
                    {
                        DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (DropDownClose != null)
                    {
                        DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

        public bool IsDropDownSubLogicDoor
        {
            get
            {
                return _IsDropDownSubLogicDoor;
            }

            set
            {
                _IsDropDownSubLogicDoor = value;
                this.RaisePropertyChanged("IsDropDownSubLogicDoor");

                if (value)
                {
                    if (DropDownOpen != null)
                    {
                        DropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (DropDownClose != null)
                    {
                        DropDownClose(this, new EventArgs());
                    }
                }
            }
        }

        #endregion

        #region Metodos Públicos

        /// <summary>
        /// Must run before the bound setters are used: states are loaded first, then gates, so
        /// every list and all four selections exist by the time any setter can reach
        /// CheckAllStates. Restoring selections goes through setters that write back to the output
        /// record and raise ChangedItem, so listeners see those events before LoadedItem.
        /// </summary>
        public void InitData()
        {
            LoadStates();

            LoadLogicDoors();

            // Assigns TimePulse its own stored value, which leaves it unchanged and only raises
            // its notice and ChangedItem.
            LoadTimePulse();

            VisisbilityTitleRight = Visibility.Visible;

            VisibilityItemOutputPL = Visibility.Visible;

            if (LoadedItem != null)
            {
                LoadedItem(this, new EventArgs());
            }
        }

        #endregion

        #region Metodos Privados

        /// <summary>
        /// Rebuilds the list from scratch with the N/A entry at index 0, which is the fallback for
        /// every slot and the entry CheckAllStates tests for by Name.
        /// </summary>
        private void LoadStates()
        {
            _States = new List<ConfigurationStateModel>();
            _States.Add(new ConfigurationStateModel(Dalnonia.SICom.Presentation.Properties.Resources.IdentifierNA, null, _EquipmentData, null));

            // An equipment state is skipped when an entry with the same Name is already in the
            // list, so for duplicates only the first is kept; reading item.Guid.Value requires
            // each added state to carry a Guid.
            foreach (Domain.Equipment.Entities.State item in _EquipmentData.States)
            {
                if (_States.Where(x => x.Name == item.Name).FirstOrDefault() == null)
                {
                    _States.Add(new ConfigurationStateModel(item.NameTranlated, item.Id, _EquipmentData, item.Guid.Value));
                }
            }
            RaisePropertyChanged("States");

            // Each slot looks up its saved guid in _States and then dereferences the result. A
            // saved guid that matches no entry falls back to the N/A entry here.
            LoadFirstState();
            LoadSecondState();
            LoadThirdState();
            LoadFourthState();
        }

        /// <summary>
        /// Both lists are built before either selection is restored, since restoring a main gate of
        /// Value 0 reads _SubLogicDoors.
        /// </summary>
        private void LoadLogicDoors()
        {
            _LogicDoors = new List<LogicDoorModel>();
            _LogicDoors.Add(new LogicDoorModel(Dalnonia.SICom.Presentation.Properties.Resources.IdentifierNA, 0, @"/SICom;component/Images/Special/Empty.png", false, null));
            foreach (Domain.Equipment.Entities.LogicGate logicDoor in _EquipmentData.LogicGates)
            {
                // Image names become resource paths: an Image of "and.png" becomes
                // "/SICom;component/Images/Special/and.png".
                _LogicDoors.Add(new LogicDoorModel(logicDoor.Name, logicDoor.Value, "/SICom;component/Images/Special/" + logicDoor.Image, logicDoor.Time, logicDoor.Guid));
            }

            RaisePropertyChanged("LogicDoors");


            _SubLogicDoors = new List<LogicDoorModel>();
            _SubLogicDoors.Add(new LogicDoorModel(Dalnonia.SICom.Presentation.Properties.Resources.IdentifierNA, 0, @"/SICom;component/Images/Special/Empty.png", false, null));
            foreach (Domain.Equipment.Entities.LogicGate subLogicDoor in _EquipmentData.SubLogicGates)
            {
                _SubLogicDoors.Add(new LogicDoorModel(subLogicDoor.Name, subLogicDoor.Value, "/SICom;component/Images/Special/" + subLogicDoor.Image, subLogicDoor.Time, subLogicDoor.Guid));
            }

            RaisePropertyChanged("SubLogicDoors");

            // A null saved guid selects the N/A entry; a non-null guid that matches no gate yields
            // null, which the setter writes back as a null LogicGate.
            if (_ConfigurationFileItemTemplateOutput.LogicGate == null)
            {
                SelectedLogicDoor = _LogicDoors.FirstOrDefault();
            }
            else
            {
                SelectedLogicDoor = _LogicDoors.Where(x => x.LogicDoorGuid == _ConfigurationFileItemTemplateOutput.LogicGate).FirstOrDefault();
            }

            // Restored after the main gate, so a saved sub gate survives even if a main gate of
            // Value 0 first reset it to N/A; the sub gate's TimeEnabled then sets the pulse flag.
            if (_ConfigurationFileItemTemplateOutput.SubLogicGate == null)
            {
                SelectedSubLogicDoor = _SubLogicDoors.FirstOrDefault();
            }
            else
            {
                SelectedSubLogicDoor = _SubLogicDoors.Where(x => x.LogicDoorGuid == _ConfigurationFileItemTemplateOutput.SubLogicGate).FirstOrDefault();
            }
        }

        private void LoadTimePulse()
        {
            TimePulse = _ConfigurationFileItemTemplateOutput.TimePulse;
        }

        /// <summary>
        /// Assigns the field directly, not through SelectedFirstState, so loading neither writes
        /// StateOne back, nor resets the item to the first one, nor runs CheckAllStates.
        /// </summary>
        private void LoadFirstState()
        {
            _SelectedFirstConfigurationStateModel = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateOne).FirstOrDefault() ?? _States.FirstOrDefault();
            RaisePropertyChanged("SelectedFirstState");

            // The slot's item collection is taken from the state model only after
            // LoadStateItemModels, which UpdateFirstState also calls before reading it.
            _SelectedFirstConfigurationStateModel.LoadStateItemModels();
            _FirstStateItems = _SelectedFirstConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("FirstStateItems");

            // Restores the saved item by guid; with no match the setter gets null and ignores it,
            // leaving the previous selection and the saved StateOneItem untouched.
            SelectedFirstStateItem = FirstStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateOneItem).FirstOrDefault();
        }

        /// <summary>
        /// Same as LoadFirstState for slot two, using StateTwo and StateTwoItem.
        /// </summary>
        private void LoadSecondState()
        {
            _SelectedSecondConfigurationStateModel = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateTwo).FirstOrDefault() ?? _States.FirstOrDefault();
            RaisePropertyChanged("SelectedSecondState");

            _SelectedSecondConfigurationStateModel.LoadStateItemModels();
            _SecondStateItems = _SelectedSecondConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("SecondStateItems");

            SelectedSecondStateItem = SecondStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateTwoItem).FirstOrDefault();
        }

        /// <summary>
        /// Same as LoadFirstState for slot three, using StateThree and StateThreeItem.
        /// </summary>
        private void LoadThirdState()
        {
            _SelectedThirdConfigurationStateModel = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateThree).FirstOrDefault() ?? _States.FirstOrDefault();
            RaisePropertyChanged("SelectedThirdState");

            _SelectedThirdConfigurationStateModel.LoadStateItemModels();
            _ThirdStateItems = _SelectedThirdConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("ThirdStateItems");

            SelectedThirdStateItem = ThirdStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateThreeItem).FirstOrDefault();
        }

        /// <summary>
        /// Same as LoadFirstState for slot four, using StateFour and StateFourItem.
        /// </summary>
        private void LoadFourthState()
        {
            _SelectedFourthConfigurationStateModel = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateFour).FirstOrDefault() ?? _States.FirstOrDefault();
            RaisePropertyChanged("SelectedFourthState");

            _SelectedFourthConfigurationStateModel.LoadStateItemModels();
            _FourthStateItems = _SelectedFourthConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("FourthStateItems");

            SelectedFourthStateItem = FourthStateItems.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateFourItem).FirstOrDefault();
        }

        /// <summary>
        /// Unlike LoadFirstState, picks the first item of the new list; for an empty list
        /// FirstOrDefault gives null, the setter ignores it, and the old item and StateOneItem stay
        /// as they were.
        /// </summary>
        private void UpdateFirstState()
        {
            _SelectedFirstConfigurationStateModel.LoadStateItemModels();
            _FirstStateItems = _SelectedFirstConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("FirstStateItems");
            SelectedFirstStateItem = FirstStateItems.FirstOrDefault();
        }

        /// <summary>
        /// Same as UpdateFirstState for slot two.
        /// </summary>
        private void UpdateSecondState()
        {
            _SelectedSecondConfigurationStateModel.LoadStateItemModels();
            _SecondStateItems = _SelectedSecondConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("SecondStateItems");
            SelectedSecondStateItem = SecondStateItems.FirstOrDefault();
        }

        /// <summary>
        /// Same as UpdateFirstState for slot three.
        /// </summary>
        private void UpdateThirdState()
        {
            _SelectedThirdConfigurationStateModel.LoadStateItemModels();
            _ThirdStateItems = _SelectedThirdConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("ThirdStateItems");
            SelectedThirdStateItem = ThirdStateItems.FirstOrDefault();
        }

        /// <summary>
        /// Same as UpdateFirstState for slot four.
        /// </summary>
        private void UpdateFourthState()
        {
            _SelectedFourthConfigurationStateModel.LoadStateItemModels();
            _FourthStateItems = _SelectedFourthConfigurationStateModel.StateItemModels;
            RaisePropertyChanged("FourthStateItems");
            SelectedFourthStateItem = FourthStateItems.FirstOrDefault();
        }

        /// <summary>
        /// Compares the four selections by Name against the N/A text, not by reference. Only when
        /// all four are N/A does it set the gate to the first gate entry, which, having Value 0,
        /// also resets the sub gate and raises ChangedItem; if any slot holds a real state, the
        /// gate is left alone.
        /// </summary>
        private void CheckAllStates()
        {
            if (_SelectedFirstConfigurationStateModel.Name == Dalnonia.SICom.Presentation.Properties.Resources.IdentifierNA &&
                _SelectedSecondConfigurationStateModel.Name == Dalnonia.SICom.Presentation.Properties.Resources.IdentifierNA &&
                _SelectedThirdConfigurationStateModel.Name == Dalnonia.SICom.Presentation.Properties.Resources.IdentifierNA &&
                _SelectedFourthConfigurationStateModel.Name == Dalnonia.SICom.Presentation.Properties.Resources.IdentifierNA)
            {
                SelectedLogicDoor = _LogicDoors.FirstOrDefault();
            }
        }

        #endregion
    }
}
