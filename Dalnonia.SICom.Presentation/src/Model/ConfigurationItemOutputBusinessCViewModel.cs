/*
 * Backs an editing screen for one configuration item with sixteen numbered state slots. For each
 * slot it holds a chosen state, a list of items to choose from and a chosen item, and it pushes
 * every choice out to shared objects. The constructor only stores references. The template it
 * receives is the caller's own object, so the setters write straight into it. Choosing a state
 * stores the state's guid in the template, raises the binding notice, calls that slot's
 * UpdateState method and then CheckAllStates, and raises ChangedItem last. Choosing an item writes
 * its bit plus one into the file entry at the configuration item's Position, puts its guid in the
 * template, then raises ChangedItem.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.Model
{
    public partial class
        ConfigurationItemOutputBusinessCViewModel : ViewModelBase
    {
        #region Private Fields

        /// <summary>
        /// Backing fields for SelectedStateOne to SelectedStateSixteen. They start null and the
        /// getters return them unchanged, so a binding reads null for a slot until a state is first
        /// set for it.
        /// </summary>
        private ConfigurationStateModel _SelectedConfigurationStateModelOne;
        private ConfigurationStateModel _SelectedConfigurationStateModelTwo;
        private ConfigurationStateModel _SelectedConfigurationStateModelThree;
        private ConfigurationStateModel _SelectedConfigurationStateModelFour;
        private ConfigurationStateModel _SelectedConfigurationStateModelFive;
        private ConfigurationStateModel _SelectedConfigurationStateModelSix;
        private ConfigurationStateModel _SelectedConfigurationStateModelSeven;
        private ConfigurationStateModel _SelectedConfigurationStateModelEight;
        private ConfigurationStateModel _SelectedConfigurationStateModelNine;
        private ConfigurationStateModel _SelectedConfigurationStateModelTen;
        private ConfigurationStateModel _SelectedConfigurationStateModelEleven;
        private ConfigurationStateModel _SelectedConfigurationStateModelTwelve;
        private ConfigurationStateModel _SelectedConfigurationStateModelThirteen;
        private ConfigurationStateModel _SelectedConfigurationStateModelFourteen;
        private ConfigurationStateModel _SelectedConfigurationStateModelFifteen;
        private ConfigurationStateModel _SelectedConfigurationStateModelSixteen;

        /// <summary>
        /// Backing field for StateItemsOne. The fifteen fields that follow do the same for states
        /// two to sixteen. Each starts null, so the getter returns null until a collection is
        /// assigned through the matching setter.
        /// </summary>
        private ObservableCollection<ConfigurationStateItemModel>
            _OneStateItems;

        private ObservableCollection<ConfigurationStateItemModel>
            _TwoStateItems;

        private ObservableCollection<ConfigurationStateItemModel>
            _ThreeStateItems;

        private ObservableCollection<ConfigurationStateItemModel>
            _FourStateItems;

        private ObservableCollection<ConfigurationStateItemModel>
            _FiveStateItems;

        private ObservableCollection<ConfigurationStateItemModel>
            _SixStateItems;

        private ObservableCollection<ConfigurationStateItemModel>
            _SevenStateItems;

        private ObservableCollection<ConfigurationStateItemModel>
            _EightStateItems;

        private ObservableCollection<ConfigurationStateItemModel>
            _NineStateItems;

        private ObservableCollection<ConfigurationStateItemModel>
            _TenStateItems;

        private ObservableCollection<ConfigurationStateItemModel>
            _ElevenStateItems;

        private ObservableCollection<ConfigurationStateItemModel>
            _TwelveStateItems;

        private ObservableCollection<ConfigurationStateItemModel>
            _ThirteenStateItems;

        private ObservableCollection<ConfigurationStateItemModel>
            _FourteenStateItems;

        private ObservableCollection<ConfigurationStateItemModel>
            _FifteenStateItems;

        private ObservableCollection<ConfigurationStateItemModel>
            _SixteenStateItems;

        /// <summary>
        /// Backing fields for the chosen item of each state. The SelectedStateItem setters store
        /// only non-null values, so once one of those setters has filled a slot, that setter cannot
        /// put the slot back to null.
        /// </summary>
        private ConfigurationStateItemModel
            _SelectedOneConfigurationStateItemModel;

        private ConfigurationStateItemModel
            _SelectedTwoConfigurationStateItemModel;

        private ConfigurationStateItemModel
            _SelectedThreeConfigurationStateItemModel;

        private ConfigurationStateItemModel
            _SelectedFourConfigurationStateItemModel;

        private ConfigurationStateItemModel
            _SelectedFiveConfigurationStateItemModel;

        private ConfigurationStateItemModel
            _SelectedSixConfigurationStateItemModel;

        private ConfigurationStateItemModel
            _SelectedSevenConfigurationStateItemModel;

        private ConfigurationStateItemModel
            _SelectedEightConfigurationStateItemModel;

        private ConfigurationStateItemModel
            _SelectedNineConfigurationStateItemModel;

        private ConfigurationStateItemModel
            _SelectedTenConfigurationStateItemModel;

        private ConfigurationStateItemModel
            _SelectedElevenConfigurationStateItemModel;

        private ConfigurationStateItemModel
            _SelectedTwelveConfigurationStateItemModel;

        private ConfigurationStateItemModel
            _SelectedThirteenConfigurationStateItemModel;

        private ConfigurationStateItemModel
            _SelectedFourteenConfigurationStateItemModel;

        private ConfigurationStateItemModel
            _SelectedFifteenConfigurationStateItemModel;

        private ConfigurationStateItemModel
            _SelectedSixteenConfigurationStateItemModel;

        /// <summary>
        /// LogicDoors and States are whole lists that are replaced, not edited in place. Their
        /// setters raise change notices so bindings pick up the new list.
        /// </summary>
        private List<LogicDoorModel> _LogicDoors;
        private LogicDoorModel _SelectedLogicDoor;
        private List<ConfigurationStateModel> _States;
        /// <summary>
        /// These are the memory addresses passed to the constructor, kept for use elsewhere in the
        /// class.
        /// </summary>
        private List<ConfigurationItemMemoryModel> _MemoryAddresses;

        /// <summary>
        /// The wrapped configuration item. Its Position is the index the item setters use to pick
        /// the entry in ConfigurationFileItemOutputBusinessCModels, so every item slot of this view
        /// model writes into that one entry.
        /// </summary>
        private ConfigurationItem _ConfigurationItem;
        private EquipmentData _EquipmentData;

        /// <summary>
        /// Supplies ConfigurationFileItemOutputBusinessCModels, which every item setter indexes.
        /// The constructor does not assign it, so it must be set before any item is chosen.
        /// Otherwise the setter throws a NullReferenceException after it has already stored the
        /// item and raised its notice.
        /// </summary>
        private ConfigurationFileItemModel _ConfigurationFileItemModel;
        private ConfigurationFileModel _ConfigurationFileModel;

        /// <summary>
        /// The template shared with the caller. State setters fill its StateOne to StateSixteen
        /// guids and item setters fill the matching StateOneItem-style guids. Whoever holds the
        /// same object sees each choice as soon as the setter writes it.
        /// </summary>
        private ConfigurationFileItemTemplateOutput
            _ConfigurationFileItemTemplateOutput;

        /// <summary>
        /// Starts true. It has no other use here.
        /// </summary>
        private bool _Fix = true;
        /// <summary>
        /// One open flag per state drop-down. Like any bool field they start false.
        /// </summary>
        private bool _IsDropDownOne;
        private bool _IsDropDownTwo;
        private bool _IsDropDownThree;
        private bool _IsDropDownFour;
        private bool _IsDropDownFive;
        private bool _IsDropDownSix;
        private bool _IsDropDownSeven;
        private bool _IsDropDownEight;
        private bool _IsDropDownNine;
        private bool _IsDropDownTen;
        private bool _IsDropDownEleven;
        private bool _IsDropDownTwelve;
        private bool _IsDropDownThirteen;
        private bool _IsDropDownFourteen;
        private bool _IsDropDownFifteen;
        private bool _IsDropDownSixteen;
        /// <summary>
        /// One open flag per item drop-down, also starting false.
        /// </summary>
        private bool _IsDropDownOneItem;
        private bool _IsDropDownTwoItem;
        private bool _IsDropDownThreeItem;
        private bool _IsDropDownFourItem;
        private bool _IsDropDownFiveItem;
        private bool _IsDropDownSixItem;
        private bool _IsDropDownSevenItem;
        private bool _IsDropDownEightItem;
        private bool _IsDropDownNineItem;
        private bool _IsDropDownTenItem;
        private bool _IsDropDownElevenItem;
        private bool _IsDropDownTwelveItem;
        private bool _IsDropDownThirteenItem;
        private bool _IsDropDownFourteenItem;
        private bool _IsDropDownFifteenItem;
        private bool _IsDropDownSixteenItem;
        /// <summary>
        /// Open flag for the logic door drop-down, starting false.
        /// </summary>
        private bool _IsDropDownLogicDoor;

        /// <summary>
        /// Comes from the constructor and is not changed here.
        /// </summary>
        private bool _IndependentFile;
        #endregion

        #region Constructor

        /// <summary>
        /// Keeps the objects it is given rather than copying them. Selections made here write
        /// straight into the template it was passed. IsLoaded stays false until loading marks it
        /// otherwise.
        /// </summary>
        public ConfigurationItemOutputBusinessCViewModel(
            ConfigurationItem configurationItem, EquipmentData equipmentData,
            ConfigurationFileModel configurationFileModel,
            List<ConfigurationItemMemoryModel> addresses,
            ConfigurationFileItemTemplateOutput
                configurationFileItemTemplateOutput, bool independentFile)
        {
            // Stays false here, so code that checks IsLoaded can tell this view model has not been
            // loaded yet.
            IsLoaded = false;

            // Each argument is stored as given and none is checked for null. A null configuration
            // item shows up later, when Id, ItemName or TranslatedName is read or when an item
            // setter reads its Position.
            _ConfigurationItem = configurationItem;
            _ConfigurationFileModel = configurationFileModel;
            _ConfigurationFileItemTemplateOutput =
                configurationFileItemTemplateOutput;
            _EquipmentData = equipmentData;
            // The list reference is kept, so items the caller adds to or removes from that list
            // later are seen through this field.
            _MemoryAddresses = addresses;
            _IndependentFile = independentFile;
        }
        #endregion
        #region Events

        /// <summary>
        /// LoadedItem is meant for when loading ends, and ChangedItem fires after every state or
        /// item choice. DropDownOpen and DropDownClose go with the IsDropDown flags.
        /// </summary>
        public event EventHandler LoadedItem;

        /// <summary>
        /// Raised by each SelectedState setter, and by each SelectedStateItem setter given a
        /// non-null value. The sender is this view model and the args are a new empty EventArgs.
        /// Handlers run synchronously, so they finish before the setter returns.
        /// </summary>
        public event EventHandler ChangedItem;

        public event EventHandler DropDownOpen;

        public event EventHandler DropDownClose;
        #endregion
        #region Public Properties

        /// <summary>
        /// Read through to the wrapped configuration item on each call, so it always matches that
        /// item.
        /// </summary>
        public int Id
        {
            get { return _ConfigurationItem.Id; }
        }

        public string ItemName
        {
                // Read through on each call. A new name on the wrapped item shows on the next
                // read, but no change notice is raised for it.
                get { return _ConfigurationItem.Name; }
        }

        public string TranslatedName
        {
            // Returns the wrapped item's NameTranlated as it stands. There is no fallback to
            // ItemName when that value is null.
            get { return _ConfigurationItem.NameTranlated; }
        }

        /// <summary>
        /// A plain auto-property. Setting it raises no change notice, so a binding sees a new value
        /// only when it reads the property again.
        /// </summary>
        public bool IsLoaded { get; set; }

        /// <summary>
        /// Setting this raises the notice even when the same list is set again.
        /// </summary>
        public List<ConfigurationStateModel> States
        {
            get { return _States; }
            set
            {
                // The list is kept by reference. Adding to it or removing from it afterwards
                // raises nothing, because List<T> has no change notices of its own, so only
                // assigning a list here refreshes bindings.
                _States = value;
                RaisePropertyChanged("States");
        }
        }

        public List<LogicDoorModel> LogicDoors
        {
            get { return _LogicDoors; }
            set
            {
                // Null is accepted and stored as is, and the getter then returns null.
                _LogicDoors = value;
                RaisePropertyChanged("LogicDoors");
            }
        }
        #region States Properties

        #region Seleccion del Estado Uno
        /// <summary>
        /// Setting any of the sixteen SelectedState properties follows the same order. The state's
        /// guid goes into the template first. The binding is notified, then the state's own Update
        /// method runs, then CheckAllStates. ChangedItem is raised last, so listeners see the
        /// template and the dependent lists already updated. The value must not be null, because
        /// StateGuid is read from it without a check.
        /// </summary>
        public ConfigurationStateModel SelectedStateOne
        {
            get { return _SelectedConfigurationStateModelOne; }
            set
            {
                // The field is assigned before StateGuid is read. A null value is therefore kept
                // by the getter even though the next statement throws, no notice is raised and the
                // template keeps its previous StateOne guid.
                _SelectedConfigurationStateModelOne = value;
                                // Only the StateOne slot of the template changes here. The other
                                // state guids and all item guids stay as they were.
                                _ConfigurationFileItemTemplateOutput.StateOne =
                                    value.StateGuid;
                // The notice goes out before UpdateStateOne and CheckAllStates run, so a handler
                // reacting to SelectedStateOne sees the new state before either of those calls has
                // happened.
                RaisePropertyChanged("SelectedStateOne");
                                    // Per-slot call for state one, made once the template and the
                                    // binding already carry the new state. The setter itself does
                                    // not touch SelectedStateItemOne or StateItemsOne.
                                    UpdateStateOne();
                // Runs after the per-slot call, so it sees whatever that call changed. It runs
                // once for each state change, so setting all sixteen states one by one calls it
                // sixteen times. If it or UpdateStateOne throws, the field and template are
                // already updated but ChangedItem is not raised.
                CheckAllStates();

                // The null check is needed because invoking an event with no handlers attached
                // throws a NullReferenceException. With no handler attached, the new state is
                // still kept.
                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion

        #region Seleccion del Estado Dos
        public ConfigurationStateModel SelectedStateTwo
        {
            get { return _SelectedConfigurationStateModelTwo; }
            set
            {
                // Nothing compares the new value with the old one. Choosing the state already
                // shown repeats every step, including the template write and ChangedItem.
                _SelectedConfigurationStateModelTwo = value;
                _ConfigurationFileItemTemplateOutput.StateTwo =
                    value.StateGuid;
                RaisePropertyChanged("SelectedStateTwo");
                // Per-slot call for state two. As with state one, it runs after the notice and
                // before CheckAllStates.
                UpdateStateTwo();
                // CheckAllStates runs again here even if only state two changed.
                CheckAllStates();

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion

        #region Seleccion del Estado Tres
        public ConfigurationStateModel SelectedStateThree
        {
            get { return _SelectedConfigurationStateModelThree; }
            set
            {
                // Each numbered copy has to use its own number everywhere: field, template slot,
                // notice name and Update call. A mismatch would store the choice under a different
                // state without any error.
                _SelectedConfigurationStateModelThree = value;
                _ConfigurationFileItemTemplateOutput.StateThree =
                    value.StateGuid;
                RaisePropertyChanged("SelectedStateThree");
                UpdateStateThree();
                CheckAllStates();

                // A new EventArgs is built on each raise, so handlers get a fresh empty instance
                // every time.
                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion

        #region Seleccion del Estado Cuatro
        public ConfigurationStateModel SelectedStateFour
        {
            get { return _SelectedConfigurationStateModelFour; }
            set
            {
                // The value is stored before the template write. If reading StateGuid throws, the
                // field and the template disagree for slot four until a valid state is set.
                _SelectedConfigurationStateModelFour = value;
                _ConfigurationFileItemTemplateOutput.StateFour =
                    value.StateGuid;
                RaisePropertyChanged("SelectedStateFour");
                UpdateStateFour();
                // Per-slot update for state four runs before this, so CheckAllStates works on the
                // results of UpdateStateFour.
                CheckAllStates();

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion

        #region Seleccion del Estado Cinco
        public ConfigurationStateModel SelectedStateFive
        {
            get { return _SelectedConfigurationStateModelFive; }
            set
            {
                // Slot five: the guid goes to the template's StateFive and the chosen item is set
                // separately through SelectedStateItemFive.
                _SelectedConfigurationStateModelFive = value;
                _ConfigurationFileItemTemplateOutput.StateFive =
                    value.StateGuid;
                // The notice text must match the property name exactly, or a binding on
                // SelectedStateFive would not refresh.
                RaisePropertyChanged("SelectedStateFive");
                UpdateStateFive();
                CheckAllStates();

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion

        #region Seleccion del Estado Seis
        public ConfigurationStateModel SelectedStateSix
        {
            get { return _SelectedConfigurationStateModelSix; }
            set
            {
                // Slot six follows the same steps as slot one. Only its own field and the
                // template's StateSix change here.
                _SelectedConfigurationStateModelSix = value;
                _ConfigurationFileItemTemplateOutput.StateSix =
                    value.StateGuid;
                RaisePropertyChanged("SelectedStateSix");
                UpdateStateSix();
                CheckAllStates();

                // A ChangedItem handler that sets another state re-enters this flow and runs
                // CheckAllStates again before this setter returns.
                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion

        #region Seleccion del Estado Siete
        public ConfigurationStateModel SelectedStateSeven
        {
            get { return _SelectedConfigurationStateModelSeven; }
            set
            {
                // Slot seven: setting it with the state it already holds still rewrites StateSeven
                // and raises every notice again.
                _SelectedConfigurationStateModelSeven = value;
                _ConfigurationFileItemTemplateOutput.StateSeven =
                    value.StateGuid;
                RaisePropertyChanged("SelectedStateSeven");
                UpdateStateSeven();
                CheckAllStates();

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion

        #region Seleccion del Estado Ocho
        public ConfigurationStateModel SelectedStateEight
        {
            get { return _SelectedConfigurationStateModelEight; }
            set
            {
                // Slot eight: a null value leaves the template's StateEight as it was, while the
                // getter returns null.
                _SelectedConfigurationStateModelEight = value;
                _ConfigurationFileItemTemplateOutput.StateEight =
                    value.StateGuid;
                RaisePropertyChanged("SelectedStateEight");
                UpdateStateEight();
                CheckAllStates();

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion

        #region Seleccion del Estado Nueve
        public ConfigurationStateModel SelectedStateNine
        {
            get { return _SelectedConfigurationStateModelNine; }
            set
            {
                // Slot nine: the field, the StateNine template slot, UpdateStateNine and the
                // notice name all use the same number.
                _SelectedConfigurationStateModelNine = value;
                _ConfigurationFileItemTemplateOutput.StateNine =
                    value.StateGuid;
                RaisePropertyChanged("SelectedStateNine");
                UpdateStateNine();
                CheckAllStates();

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion

        #region Seleccion del Estado Diez
        public ConfigurationStateModel SelectedStateTen
        {
            get { return _SelectedConfigurationStateModelTen; }
            set
            {
                // Slot ten: the choice is written to the template before any listener hears of it.
                _SelectedConfigurationStateModelTen = value;
                _ConfigurationFileItemTemplateOutput.StateTen =
                    value.StateGuid;
                RaisePropertyChanged("SelectedStateTen");
                UpdateStateTen();
                CheckAllStates();

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }

        #endregion

        #region Seleccion del Estado Once
        public ConfigurationStateModel SelectedStateEleven
        {
            get { return _SelectedConfigurationStateModelEleven; }
            set
            {
                // Slot eleven: if UpdateStateEleven throws, the new state is already stored but
                // ChangedItem is skipped.
                _SelectedConfigurationStateModelEleven = value;
                _ConfigurationFileItemTemplateOutput.StateEleven =
                    value.StateGuid;
                RaisePropertyChanged("SelectedStateEleven");
                UpdateStateEleven();
                CheckAllStates();

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion

        #region Seleccion del Estado Doce
        public ConfigurationStateModel SelectedStateTwelve
        {
            get { return _SelectedConfigurationStateModelTwelve; }
            set
            {
                // Slot twelve: CheckAllStates runs after every change to this slot as well as
                // after every other slot.
                _SelectedConfigurationStateModelTwelve = value;
                _ConfigurationFileItemTemplateOutput.StateTwelve =
                    value.StateGuid;
                RaisePropertyChanged("SelectedStateTwelve");
                UpdateStateTwelve();
                CheckAllStates();

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion

        #region Seleccion del Estado Trece
        public ConfigurationStateModel SelectedStateThirteen
        {
            get { return _SelectedConfigurationStateModelThirteen; }
            set
            {
                // Slot thirteen: a handler on the SelectedStateThirteen notice runs before
                // UpdateStateThirteen.
                _SelectedConfigurationStateModelThirteen = value;
                _ConfigurationFileItemTemplateOutput.StateThirteen =
                    value.StateGuid;
                RaisePropertyChanged("SelectedStateThirteen");
                UpdateStateThirteen();
                CheckAllStates();

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion

        #region Seleccion del Estado Catorce
        public ConfigurationStateModel SelectedStateFourteen
        {
            get { return _SelectedConfigurationStateModelFourteen; }
            set
            {
                // Slot fourteen: only StateFourteen changes in the template, and no item guid is
                // touched.
                _SelectedConfigurationStateModelFourteen = value;
                _ConfigurationFileItemTemplateOutput.StateFourteen =
                    value.StateGuid;
                RaisePropertyChanged("SelectedStateFourteen");
                UpdateStateFourteen();
                CheckAllStates();

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion

        #region Seleccion del Estado Quince
        public ConfigurationStateModel SelectedStateFifteen
        {
            get { return _SelectedConfigurationStateModelFifteen; }
            set
            {
                // Slot fifteen: re-entering from a ChangedItem handler that sets this same
                // property again would repeat the whole sequence.
                _SelectedConfigurationStateModelFifteen = value;
                _ConfigurationFileItemTemplateOutput.StateFifteen =
                    value.StateGuid;
                RaisePropertyChanged("SelectedStateFifteen");
                UpdateStateFifteen();
                CheckAllStates();

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion

        #region Seleccion del Estado Dieciseis
        public ConfigurationStateModel SelectedStateSixteen
        {
            get { return _SelectedConfigurationStateModelSixteen; }
            set
            {
                // Slot sixteen: the last of the numbered state setters, using the same order as
                // the rest.
                _SelectedConfigurationStateModelSixteen = value;
                _ConfigurationFileItemTemplateOutput.StateSixteen =
                    value.StateGuid;
                RaisePropertyChanged("SelectedStateSixteen");
                UpdateStateSixteen();
                CheckAllStates();

                // Raised last, after the template write, the notice, UpdateStateSixteen and
                // CheckAllStates have all completed.
                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }
        #endregion
        #endregion

        #region Items de cada Estado
        #region Items del Estado Uno
        /// <summary>
        /// Each StateItems list holds the items to choose from for one state. Replacing a list
        /// raises the notice, but changes inside the list are reported by the ObservableCollection
        /// itself.
        /// </summary>
        public ObservableCollection<ConfigurationStateItemModel> StateItemsOne
        {
            get { return _OneStateItems; }
            set
            {
                // Assigning a new collection swaps the reference only. Anyone still holding the
                // old collection keeps it, and SelectedStateItemOne is neither cleared nor checked
                // against the new list.
                _OneStateItems = value;
                RaisePropertyChanged("StateItemsOne");
            }
        }
        #endregion

        #region Items del Estado Dos
        public ObservableCollection<ConfigurationStateItemModel> StateItemsTwo
        {
            get { return _TwoStateItems; }
            set
            {
                // The chosen item for state two is not checked against this list, so it may still
                // be an item the new list does not contain.
                _TwoStateItems = value;
                RaisePropertyChanged("StateItemsTwo");
            }
        }
        #endregion

        #region Items del Estado Tres
        public ObservableCollection<ConfigurationStateItemModel> StateItemsThree
        {
            get { return _ThreeStateItems; }
            set
            {
                // Null is stored as is, and the getter then returns null.
                _ThreeStateItems = value;
                RaisePropertyChanged("StateItemsThree");
            }
        }
        #endregion

        #region Items del Estado Cuatro
        public ObservableCollection<ConfigurationStateItemModel> StateItemsFour
        {
            get { return _FourStateItems; }
            set
            {
                // Replacing the list does not change what the file entry or template already hold
                // for state four.
                _FourStateItems = value;
                RaisePropertyChanged("StateItemsFour");
            }
        }
        #endregion

        #region Items del Estado Cinco
        public ObservableCollection<ConfigurationStateItemModel> StateItemsFive
        {
            get { return _FiveStateItems; }
            set
            {
                // Items added to the collection later are reported by the collection itself, not
                // by this setter.
                _FiveStateItems = value;
                RaisePropertyChanged("StateItemsFive");
            }
        }
        #endregion

        #region Items del Estado Seis
        public ObservableCollection<ConfigurationStateItemModel> StateItemsSix
        {
            get { return _SixStateItems; }
            set
            {
                _SixStateItems = value;
                RaisePropertyChanged("StateItemsSix");
            }
        }
        #endregion

        #region Items del Estado Siete
        public ObservableCollection<ConfigurationStateItemModel> StateItemsSeven
        {
            get { return _SevenStateItems; }
            set
            {
                _SevenStateItems = value;
                RaisePropertyChanged("StateItemsSeven");
            }
        }
        #endregion

        #region Items del Estado Ocho
        public ObservableCollection<ConfigurationStateItemModel> StateItemsEight
        {
            get { return _EightStateItems; }
            set
            {
                _EightStateItems = value;
                RaisePropertyChanged("StateItemsEight");
            }
        }
        #endregion

        #region Items del Estado Nueve
        public ObservableCollection<ConfigurationStateItemModel> StateItemsNine
        {
            get { return _NineStateItems; }
            set
            {
                _NineStateItems = value;
                RaisePropertyChanged("StateItemsNine");
            }
        }
        #endregion

        #region Items del Estado Diez
        public ObservableCollection<ConfigurationStateItemModel> StateItemsTen
        {
            get { return _TenStateItems; }
            set
            {
                _TenStateItems = value;
                RaisePropertyChanged("StateItemsTen");
            }
        }
        #endregion

        #region Items del Estado Once
        public ObservableCollection<ConfigurationStateItemModel>
            StateItemsEleven
        {
            get { return _ElevenStateItems; }
            set
            {
                // Null is accepted and stored, and the getter then returns null.
                _ElevenStateItems = value;
                RaisePropertyChanged("StateItemsEleven");
            }
        }
        #endregion

        #region Items del Estado Doce
        public ObservableCollection<ConfigurationStateItemModel>
            StateItemsTwelve
        {
            get { return _TwelveStateItems; }
            set
            {
                _TwelveStateItems = value;
                RaisePropertyChanged("StateItemsTwelve");
            }
        }
        #endregion

        #region Items del Estado Trece
        public ObservableCollection<ConfigurationStateItemModel>
            StateItemsThirteen
        {
            get { return _ThirteenStateItems; }
            set
            {
                _ThirteenStateItems = value;
                RaisePropertyChanged("StateItemsThirteen");
            }
        }
        #endregion

        #region Items del Estado Catorce
        public ObservableCollection<ConfigurationStateItemModel>
            StateItemsFourteen
        {
            get { return _FourteenStateItems; }
            set
            {
                _FourteenStateItems = value;
                RaisePropertyChanged("StateItemsFourteen");
            }
        }
        #endregion

        #region Items del Estado Quince
        public ObservableCollection<ConfigurationStateItemModel>
            StateItemsFifteen
        {
            get { return _FifteenStateItems; }
            set
            {
                _FifteenStateItems = value;
                RaisePropertyChanged("StateItemsFifteen");
            }
        }
        #endregion

        #region Items del Estado Dieciseis
        public ObservableCollection<ConfigurationStateItemModel>
            StateItemsSixteen
        {
            get { return _SixteenStateItems; }
            set
            {
                // Same pattern as the other lists. Replacing it leaves the stored choices in the
                // file and template untouched.
                _SixteenStateItems = value;
                RaisePropertyChanged("StateItemsSixteen");
            }
        }
        #endregion
        #endregion
        #region Selección del item de cada Estado
        #region Selección del item del Estado Uno
        /// <summary>
        /// Setting any of the SelectedStateItem properties ignores null. The previous item stays
        /// selected and the file is not touched, so clearing the list behind the drop-down does not
        /// wipe the stored choice. To clear the stored item, pass an item whose Position has no
        /// value.
        /// </summary>
        public ConfigurationStateItemModel SelectedStateItemOne
        {
            get { return _SelectedOneConfigurationStateItemModel; }
            set
            {
                if (value != null)
                {
                    // The item is stored and announced before the file write. If that write
                    // throws, the binding already shows the new item while the file and template
                    // keep the old one.
                    _SelectedOneConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemOne");
                    // An item with a Position is written into the file as its bit plus one, so 0
                    // is left to mean "no item". For example, bit 0 is stored as 1 and bit 5 as 6.
                    // The code reads Bit.Value whenever Position has a value, so such an item must
                    // also carry a Bit.
                    if (value.Position.HasValue)
                    {
                        // The file entry is picked by this configuration item's Position, so that
                        // index must be valid in ConfigurationFileItemOutputBusinessCModels. The
                        // sum is cast back to ushort, so a bit of 65535 wraps round to 0, the same
                        // as "no item".
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemOne =
                            (ushort) (1 + (ushort) value.Bit.Value);
                        _ConfigurationFileItemTemplateOutput.StateOneItem =
                            value.StateItemGuid;
                    }
                    else
                    {
                        // An item without a Position stands for "none". It stores 0 in the file
                        // and null in the template, so the two stay in step.
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemOne = 0;
                        _ConfigurationFileItemTemplateOutput.StateOneItem =
                            null;
                    }
                    // Listeners are told only after both the file and the template hold the new
                    // choice.
                    if (ChangedItem != null)
                        ChangedItem(this, new EventArgs());
                }
            }
        }
        #endregion

        #region Selección del item del Estado Dos
        public ConfigurationStateItemModel SelectedStateItemTwo
        {
            get { return _SelectedTwoConfigurationStateItemModel; }
            set
            {
                // Unlike SelectedStateTwo, a null value here is skipped silently instead of
                // throwing, and nothing reaches the template.
                if (value != null)
                {
                    _SelectedTwoConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemTwo");
                    // Same rule as state one: bit plus one, with 0 for no item.
                    if (value.Position.HasValue)
                    {
                        // Worked example: an item with Position set and Bit 3 stores 1 + 3 = 4 in
                        // StateItemTwo of the entry at the configuration item's Position, and its
                        // StateItemGuid goes to the template's StateTwoItem.
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemTwo =
                            (ushort) (1 + (ushort) value.Bit.Value);
                        _ConfigurationFileItemTemplateOutput.StateTwoItem =
                            value.StateItemGuid;
                    }
                    else
                    {
                        // Only whether the item's Position has a value matters. Its number is not
                        // used, and Bit is not read on this path, so an item without a Bit is fine
                        // here.
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemTwo = 0;
                        _ConfigurationFileItemTemplateOutput.StateTwoItem =
                            null;
                    }
                    // This setter does not call UpdateStateTwo or CheckAllStates, so choosing an
                    // item does not rerun those state-level updates.
                    if (ChangedItem != null)
                        ChangedItem(this, new EventArgs());
                }
        }
        }
        #endregion

        #region Selección del item del Estado Tres
        public ConfigurationStateItemModel SelectedStateItemThree
        {
            get { return _SelectedThreeConfigurationStateItemModel; }
            set
            {
                if (value != null)
                {
                    _SelectedThreeConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemThree");
                    // Same rule as state one: bit plus one, with 0 for no item.
                    if (value.Position.HasValue)
                    {
                        // If Position has a value but Bit does not, Bit.Value throws
                        // InvalidOperationException here, after the field and the notice have
                        // already changed.
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemThree =
                            (ushort) (1 + (ushort) value.Bit.Value);
                        _ConfigurationFileItemTemplateOutput.StateThreeItem =
                            value.StateItemGuid;
                    }
                    else
                    {
                        // Zero is written even when the entry already holds zero, and the template
                        // slot is set to null even when it is already null.
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemThree = 0;
                        _ConfigurationFileItemTemplateOutput.StateThreeItem =
                            null;
                    }
                    // Re-selecting the same item repeats both writes and raises ChangedItem again,
                    // since nothing compares with the previous item.
                    if (ChangedItem != null)
                        ChangedItem(this, new EventArgs());
                }
            }
        }
        #endregion

        #region Selección del item del Estado Cuatro
        public ConfigurationStateItemModel SelectedStateItemFour
        {
            get { return _SelectedFourConfigurationStateItemModel; }
            set
            {
                if (value != null)
                {
                    _SelectedFourConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemFour");
                    if (value.Position.HasValue)
                    {
                        // Worked example: Bit 15 stores 1 + 15 = 16 in StateItemFour.
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemFour =
                            (ushort) (1 + (ushort) value.Bit.Value);
                        _ConfigurationFileItemTemplateOutput.StateFourItem =
                            value.StateItemGuid;
                    }
                    else
                    {
                        // The "none" case writes 0 to StateItemFour and null to StateFourItem
                        // together, so the file and template agree.
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemFour = 0;
                        _ConfigurationFileItemTemplateOutput.StateFourItem =
                            null;
                    }
                    // Raised only after both writes have succeeded.
                    if (ChangedItem != null)
                        ChangedItem(this, new EventArgs());
                }
            }
        }
        #endregion

        #region Selección del item del Estado Cinco
        public ConfigurationStateItemModel SelectedStateItemFive
        {
            get { return _SelectedFiveConfigurationStateItemModel; }
            set
            {
                if (value != null)
                {
                    _SelectedFiveConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemFive");
                    // The item's Position decides the branch. Whatever its StateItemGuid holds, an
                    // item with a Position takes the first branch.
                    if (value.Position.HasValue)
                    {
                        // Each item slot writes only its own field of the entry, StateItemFive
                        // here. The other states' stored items in the same entry stay as they
                        // were.
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemFive =
                            (ushort) (1 + (ushort) value.Bit.Value);
                        _ConfigurationFileItemTemplateOutput.StateFiveItem =
                            value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemFive = 0;
                        _ConfigurationFileItemTemplateOutput.StateFiveItem =
                            null;
                    }
                    if (ChangedItem != null)
                        ChangedItem(this, new EventArgs());
                }
            }
        }
        #endregion

        #region Selección del item del Estado Seis
        public ConfigurationStateItemModel SelectedStateItemSix
        {
            get { return _SelectedSixConfigurationStateItemModel; }
            set
            {
                if (value != null)
                {
                    _SelectedSixConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemSix");
                    // Slot six: as elsewhere, an item with a Position must also carry a Bit for
                    // the first branch to succeed.
                    if (value.Position.HasValue)
                    {
                        // Worked example: Bit 2 stores 3 in StateItemSix.
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemSix =
                            (ushort) (1 + (ushort) value.Bit.Value);
                        _ConfigurationFileItemTemplateOutput.StateSixItem =
                            value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemSix = 0;
                        _ConfigurationFileItemTemplateOutput.StateSixItem =
                            null;
                    }
                    if (ChangedItem != null)
                        ChangedItem(this, new EventArgs());
                }
            }
        }
        #endregion

        #region Selección del item del Estado Siete
        public ConfigurationStateItemModel SelectedStateItemSeven
        {
            get { return _SelectedSevenConfigurationStateItemModel; }
            set
            {
                if (value != null)
                {
                    _SelectedSevenConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemSeven");
                    if (value.Position.HasValue)
                    {
                        // The entry index comes from the configuration item, not from the selected
                        // item, so every item slot here writes into the same entry.
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemSeven =
                            (ushort) (1 + (ushort) value.Bit.Value);
                        _ConfigurationFileItemTemplateOutput.StateSevenItem =
                            value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemSeven = 0;
                        _ConfigurationFileItemTemplateOutput.StateSevenItem =
                            null;
                    }
                    if (ChangedItem != null)
                        ChangedItem(this, new EventArgs());
                }
            }
        }
        #endregion

        #region Selección del item del Estado Ocho
        public ConfigurationStateItemModel SelectedStateItemEight
        {
            get { return _SelectedEightConfigurationStateItemModel; }
            set
            {
                if (value != null)
                {
                    _SelectedEightConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemEight");
                    if (value.Position.HasValue)
                    {
                        // Worked example: Bit 7 stores 8 in StateItemEight.
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemEight =
                            (ushort) (1 + (ushort) value.Bit.Value);
                        _ConfigurationFileItemTemplateOutput.StateEightItem =
                            value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemEight = 0;
                        _ConfigurationFileItemTemplateOutput.StateEightItem =
                            null;
                    }
                    // Raised once per non-null selection, whether it stored an item or cleared it.
                    if (ChangedItem != null)
                        ChangedItem(this, new EventArgs());
                }
            }
        }
        #endregion

        #region Selección del item del Estado Nueve
        public ConfigurationStateItemModel SelectedStateItemNine
        {
            get { return _SelectedNineConfigurationStateItemModel; }
            set
            {
                if (value != null)
                {
                    _SelectedNineConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemNine");
                    if (value.Position.HasValue)
                    {
                        // Worked example: Bit 10 stores 11 in StateItemNine and the item's guid in
                        // StateNineItem.
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemNine =
                            (ushort) (1 + (ushort) value.Bit.Value);
                        _ConfigurationFileItemTemplateOutput.StateNineItem =
                            value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemNine = 0;
                        _ConfigurationFileItemTemplateOutput.StateNineItem =
                            null;
                    }
                    // A handler that reads the file entry here already sees the new StateItemNine
                    // value.
                    if (ChangedItem != null)
                        ChangedItem(this, new EventArgs());
                }
            }
        }
        #endregion

        #region Selección del item del Estado Diez
        public ConfigurationStateItemModel SelectedStateItemTen
        {
            get { return _SelectedTenConfigurationStateItemModel; }
            set
            {
                if (value != null)
                {
                    _SelectedTenConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemTen");
                    if (value.Position.HasValue)
                    {
                        // Worked example: Bit 1 stores 2 in StateItemTen. An item whose Position
                        // has no value would store 0 instead.
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemTen =
                            (ushort) (1 + (ushort) value.Bit.Value);
                        _ConfigurationFileItemTemplateOutput.StateTenItem =
                            value.StateItemGuid;
                    }
                    else
                    {
                        // Clearing state ten's item writes 0 and null, the same pair used by every
                        // other item slot.
                        _ConfigurationFileItemModel.
                            ConfigurationFileItemOutputBusinessCModels[
                                _ConfigurationItem.Position].StateItemTen = 0;
                        _ConfigurationFileItemTemplateOutput.StateTenItem =
                            null;
                    }
                    // Listeners are told only after the file entry and the template both hold
                    // state ten's new choice.
                    if (ChangedItem != null)
                        ChangedItem(this, new EventArgs());
                }
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
