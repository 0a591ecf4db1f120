/*
 * Backs one editable output row of a configuration template. It turns the equipment's states and
 * logic gates into pick lists and writes every choice straight into the
 * ConfigurationFileItemTemplateOutput it was given. The constructor only stores its three inputs
 * and picks a title from the output type. InitData must run next: it builds the state list,
 * restores the sixteen state and state-item selections from the template, then builds the
 * logic-gate list and restores its selection. After that, each setter for a state, state item,
 * logic gate or pulse time updates the template and raises ChangedItem, and a state change also
 * rebuilds that slot's item list. The IsDropDown flags carry no data and only relay DropDownOpen
 * or DropDownClose.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Dalnonia.SICom.Presentation.Model
{
  /// <summary>
  /// Holds sixteen parallel slots, one gate selection and a pulse time. Each slot has a state
  /// selection, an item list for that state, and an item selection. All slots pick from one shared
  /// States list, so the same ConfigurationStateModel instance can be the selection of several
  /// slots at once. LoadStateItemModels is then called on that shared instance by whichever slot
  /// changes.
  /// </summary>
  public class ConfigurationTemplateItemOutputBusinessCViewModel : ViewModelBase
  {
    #region Fields

    /// <summary>
    /// Source of the state and logic-gate lists. It is also passed into every
    /// ConfigurationStateModel built in LoadStates.
    /// </summary>
    private EquipmentData _EquipmentData;
    /// <summary>
    /// Supplies Id, ItemName, TranslatedName and SelectedConfigurationItem. In the constructor it
    /// also supplies the output type that chooses OutputDescription.
    /// </summary>
    private ConfigurationItem _ConfigurationItem;
    /// <summary>
    /// Target of every edit: state and item selections, the logic gate and TimePulse are all
    /// written here. InitData reads the saved choices back from the same object, so a row opened on
    /// an already edited template shows those edits.
    /// </summary>
    private ConfigurationFileItemTemplateOutput _ConfigurationFileItemTemplateOutput;

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public ConfigurationTemplateItemOutputBusinessCViewModel(
      ConfigurationItem configurationItem,
      EquipmentData equipmentData,
      ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput)
    {
      // Cleared at construction. Nothing else in this class sets it, so callers own the flag from
      // here on.
      IsLoaded = false;
      _ConfigurationItem = configurationItem;
      _ConfigurationFileItemTemplateOutput = configurationFileItemTemplateOutput;
      _EquipmentData = equipmentData;

      // OutputType is an int, so each enum member is cast for the comparison. Example: a value
      // equal to (int)ConfigurationItemOutputType.Logic gives TitleLogical. Any value outside the
      // three listed members falls to the default branch and shows TitleOutput, the same text as
      // Output.
      switch (_ConfigurationItem.ConfigurationItemOutput.OutputType)
      {
        case (int)ConfigurationItemOutputType.Led:
          {
            OutputDescription = Resources.TitleLed;
          } break;
        case (int)ConfigurationItemOutputType.Output:
          {
            OutputDescription = Resources.TitleOutput;
          } break;
        case (int)ConfigurationItemOutputType.Logic:
          {
            OutputDescription = Resources.TitleLogical;
          } break;
        default:
          {
            OutputDescription = Resources.TitleOutput;
          } break;
      }
    }

    #endregion

    #region Model

    /// <summary>
    /// All four visibility flags start Collapsed. InitData turns on only the right title and the
    /// output/logic panel; the left title and the text item stay collapsed unless a caller sets
    /// them.
    /// </summary>
    private Visibility _VisisbilityTitleLeft = Visibility.Collapsed;
    /// <summary>
    /// Left title visibility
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
        // The string passed to RaisePropertyChanged must match the property name exactly, or views
        // bound to it will not refresh. The same holds for every notifying setter in this class.
        RaisePropertyChanged("VisisbilityTitleLeft");
      }
    }

    /// <summary>
    /// Switched to Visible by InitData once both lists are loaded.
    /// </summary>
    private Visibility _VisisbilityTitleRight = Visibility.Collapsed;
    /// <summary>
    /// Right title visibility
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
        RaisePropertyChanged("VisisbilityTitleRight");
      }
    }

    /// <summary>
    /// Default Collapsed. InitData does not change it.
    /// </summary>
    private Visibility _VisibilityItemText = Visibility.Collapsed;
    /// <summary>
    /// Text item visibility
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
        RaisePropertyChanged("VisibilityItemText");
      }
    }

    /// <summary>
    /// Switched to Visible by InitData after LoadStates and LoadLogicDoors have filled the pick
    /// lists, so the panel appears with its lists already populated.
    /// </summary>
    private Visibility _VisibilityItemOutputPL = Visibility.Collapsed;
    /// <summary>
    /// Led output logical visibility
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

    /// <summary>
    /// Configuration item id
    /// </summary>
    public int Id
    {
      // Read through to the configuration item on every call. A later change to the item shows on
      // the next read, but no PropertyChanged is raised for it; the same applies to ItemName and
      // TranslatedName.
      get
      {
        return _ConfigurationItem.Id;
      }
    }

    /// <summary>
    /// Configuration item name
    /// </summary>
    public string ItemName
    {
      get
      {
        return _ConfigurationItem.Name;
      }
    }

    /// <summary>
    /// Configuration item translated name
    /// </summary>
    public string TranslatedName
    {
      get
      {
        return _ConfigurationItem.NameTranlated;
      }
    }

    /// <summary>
    /// Is Loaded the view item
    /// </summary>
    public bool IsLoaded { get; set; }

    /// <summary>
    /// Output Description by Type
    /// </summary>
    public string OutputDescription { get; private set; }

    /// <summary>
    /// Configuration item selected
    /// </summary>
    public ConfigurationItem SelectedConfigurationItem
    {
      get
      {
        return _ConfigurationItem;
      }
    }

    /// <summary>
    /// Built once in LoadStates, with the N/A entry at index 0 and then one entry per distinct
    /// state name. Every slot's selection is taken from this list. Assigning a new list through the
    /// setter only notifies; it does not reload the sixteen slots or their items.
    /// </summary>
    private List<ConfigurationStateModel> _States;
    /// <summary>
    /// Configuration item states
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
        RaisePropertyChanged("States");
      }
    }

    /// <summary>
    /// Built in LoadLogicDoors with the N/A gate at index 0, which CheckAllStates and the
    /// null-template case of LoadLogicDoors both rely on. The setter only notifies and does not
    /// reselect a gate.
    /// </summary>
    private List<LogicDoorModel> _LogicDoors;
    /// <summary>
    /// Logic doors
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

    private ConfigurationStateModel _SelectedConfigurationStateModelOne;
    /// <summary>
    /// Configuration item selected state One
    /// </summary>
    public ConfigurationStateModel SelectedStateOne
    {
      get
      {
        return _SelectedConfigurationStateModelOne;
      }
      set
      {
        _SelectedConfigurationStateModelOne = value;
        // Requires a non-null value, because StateGuid is read without a check. The template slot
        // takes the chosen state's guid before any notice goes out, so handlers already see the
        // new state in the template.
        _ConfigurationFileItemTemplateOutput.StateOne = value.StateGuid;
        RaisePropertyChanged("SelectedStateOne");
        // Rebuilds this slot's item list and selects its first item. That selection writes
        // StateOneItem and, when the list is not empty, raises ChangedItem on its own.
        UpdateStateOne();
        // Runs after the item reset. If this choice leaves all sixteen slots on N/A, the logic
        // gate is reset to the N/A gate, which also writes LogicGate and raises ChangedItem.
        CheckAllStates();
        // The setter's own notice comes last. One user change can therefore raise ChangedItem up
        // to three times: from the item reset, from the gate reset, then from here.
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    private ConfigurationStateModel _SelectedConfigurationStateModelTwo;
    /// <summary>
    /// Configuration item selected state Two
    /// </summary>
    public ConfigurationStateModel SelectedStateTwo
    {
      get
      {
        return _SelectedConfigurationStateModelTwo;
      }
      set
      {
        // Same sequence as SelectedStateOne, bound to StateTwo, StateItemsTwo and
        // SelectedStateItemTwo. Slots do not affect each other except through CheckAllStates.
        _SelectedConfigurationStateModelTwo = value;
        _ConfigurationFileItemTemplateOutput.StateTwo = value.StateGuid;
        RaisePropertyChanged("SelectedStateTwo");
        UpdateStateTwo();
        CheckAllStates();
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    private ConfigurationStateModel _SelectedConfigurationStateModelThree;
    /// <summary>
    /// Configuration item selected state Three
    /// </summary>
    public ConfigurationStateModel SelectedStateThree
    {
      get
      {
        return _SelectedConfigurationStateModelThree;
      }
      set
      {
        // There is no equality check. Selecting the state already shown still reloads its items
        // and moves the item selection back to the first entry.
        _SelectedConfigurationStateModelThree = value;
        _ConfigurationFileItemTemplateOutput.StateThree = value.StateGuid;
        RaisePropertyChanged("SelectedStateThree");
        UpdateStateThree();
        CheckAllStates();
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    private ConfigurationStateModel _SelectedConfigurationStateModelFour;
    /// <summary>
    /// Configuration item selected state Four
    /// </summary>
    public ConfigurationStateModel SelectedStateFour
    {
      get
      {
        return _SelectedConfigurationStateModelFour;
      }
      set
      {
        _SelectedConfigurationStateModelFour = value;
        // StateFour is written before RaisePropertyChanged and before ChangedItem. Any handler
        // therefore reads a template that already holds the new state.
        _ConfigurationFileItemTemplateOutput.StateFour = value.StateGuid;
        RaisePropertyChanged("SelectedStateFour");
        UpdateStateFour();
        CheckAllStates();
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    private ConfigurationStateModel _SelectedConfigurationStateModelFive;
    /// <summary>
    /// Configuration item selected state Five
    /// </summary>
    public ConfigurationStateModel SelectedStateFive
    {
      get
      {
        return _SelectedConfigurationStateModelFive;
      }
      set
      {
        // The template keeps only the guid. The model instance stays in the backing field, and
        // CheckAllStates inspects that instance by Name, not by guid.
        _SelectedConfigurationStateModelFive = value;
        _ConfigurationFileItemTemplateOutput.StateFive = value.StateGuid;
        RaisePropertyChanged("SelectedStateFive");
        UpdateStateFive();
        CheckAllStates();
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    private ConfigurationStateModel _SelectedConfigurationStateModelSix;
    /// <summary>
    /// Configuration item selected state Six
    /// </summary>
    public ConfigurationStateModel SelectedStateSix
    {
      get
      {
        return _SelectedConfigurationStateModelSix;
      }
      set
      {
        _SelectedConfigurationStateModelSix = value;
        _ConfigurationFileItemTemplateOutput.StateSix = value.StateGuid;
        RaisePropertyChanged("SelectedStateSix");
        // UpdateStateSix must follow the field assignment, because it loads items from
        // _SelectedConfigurationStateModelSix, not from value.
        UpdateStateSix();
        CheckAllStates();
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    private ConfigurationStateModel _SelectedConfigurationStateModelSeven;
    /// <summary>
    /// Configuration item selected state Seven
    /// </summary>
    public ConfigurationStateModel SelectedStateSeven
    {
      get
      {
        return _SelectedConfigurationStateModelSeven;
      }
      set
      {
        _SelectedConfigurationStateModelSeven = value;
        _ConfigurationFileItemTemplateOutput.StateSeven = value.StateGuid;
        // The state notice goes out before UpdateStateSeven replaces StateItemsSeven. A bound view
        // sees the new state first, then its new item list.
        RaisePropertyChanged("SelectedStateSeven");
        UpdateStateSeven();
        CheckAllStates();
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    private ConfigurationStateModel _SelectedConfigurationStateModelEight;
    /// <summary>
    /// Configuration item selected state Eight
    /// </summary>
    public ConfigurationStateModel SelectedStateEight
    {
      get
      {
        return _SelectedConfigurationStateModelEight;
      }
      set
      {
        _SelectedConfigurationStateModelEight = value;
        // Selecting the N/A entry still goes through the same path: its guid is written to
        // StateEight, its item list is loaded, and CheckAllStates then tests whether every slot is
        // N/A.
        _ConfigurationFileItemTemplateOutput.StateEight = value.StateGuid;
        RaisePropertyChanged("SelectedStateEight");
        UpdateStateEight();
        CheckAllStates();
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    private ConfigurationStateModel _SelectedConfigurationStateModelNine;
    /// <summary>
    /// Configuration item selected state Nine
    /// </summary>
    public ConfigurationStateModel SelectedStateNine
    {
      get
      {
        return _SelectedConfigurationStateModelNine;
      }
      set
      {
        _SelectedConfigurationStateModelNine = value;
        // A failure inside UpdateStateNine or CheckAllStates leaves the field and StateNine
        // already changed. In that case ChangedItem is not raised for this step.
        _ConfigurationFileItemTemplateOutput.StateNine = value.StateGuid;
        RaisePropertyChanged("SelectedStateNine");
        UpdateStateNine();
        CheckAllStates();
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    private ConfigurationStateModel _SelectedConfigurationStateModelTen;
    /// <summary>
    /// Configuration item selected state Ten
    /// </summary>
    public ConfigurationStateModel SelectedStateTen
    {
      get
      {
        return _SelectedConfigurationStateModelTen;
      }
      set
      {
        // Slot Ten reads and writes only its own backing fields and the template's StateTen and
        // StateTenItem.
        _SelectedConfigurationStateModelTen = value;
        _ConfigurationFileItemTemplateOutput.StateTen = value.StateGuid;
        RaisePropertyChanged("SelectedStateTen");
        UpdateStateTen();
        CheckAllStates();
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    private ConfigurationStateModel _SelectedConfigurationStateModelEleven;
    /// <summary>
    /// Configuration item selected state Eleven
    /// </summary>
    public ConfigurationStateModel SelectedStateEleven
    {
      get
      {
        return _SelectedConfigurationStateModelEleven;
      }
      set
      {
        _SelectedConfigurationStateModelEleven = value;
        // CheckAllStates reads all sixteen selections, so this setter works only after InitData
        // has filled every slot; before that the other backing fields are still null.
        _ConfigurationFileItemTemplateOutput.StateEleven = value.StateGuid;
        RaisePropertyChanged("SelectedStateEleven");
        UpdateStateEleven();
        CheckAllStates();
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    private ConfigurationStateModel _SelectedConfigurationStateModelTwelve;
    /// <summary>
    /// Configuration item selected state Twelve
    /// </summary>
    public ConfigurationStateModel SelectedStateTwelve
    {
      get
      {
        return _SelectedConfigurationStateModelTwelve;
      }
      set
      {
        _SelectedConfigurationStateModelTwelve = value;
        // The chosen model is not copied; the same instance may also be selected in other slots,
        // and UpdateStateTwelve calls LoadStateItemModels on that shared instance.
        _ConfigurationFileItemTemplateOutput.StateTwelve = value.StateGuid;
        RaisePropertyChanged("SelectedStateTwelve");
        UpdateStateTwelve();
        CheckAllStates();
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    private ConfigurationStateModel _SelectedConfigurationStateModelThirteen;
    /// <summary>
    /// Configuration item selected state Thirteen
    /// </summary>
    public ConfigurationStateModel SelectedStateThirteen
    {
      get
      {
        return _SelectedConfigurationStateModelThirteen;
      }
      set
      {
        // The only template fields this setter changes directly are StateThirteen, and through
        // UpdateStateThirteen, StateThirteenItem. LogicGate changes only if CheckAllStates resets
        // it.
        _SelectedConfigurationStateModelThirteen = value;
        _ConfigurationFileItemTemplateOutput.StateThirteen = value.StateGuid;
        RaisePropertyChanged("SelectedStateThirteen");
        UpdateStateThirteen();
        CheckAllStates();
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    private ConfigurationStateModel _SelectedConfigurationStateModelFourteen;
    /// <summary>
    /// Configuration item selected state Fourteen
    /// </summary>
    public ConfigurationStateModel SelectedStateFourteen
    {
      get
      {
        return _SelectedConfigurationStateModelFourteen;
      }
      set
      {
        _SelectedConfigurationStateModelFourteen = value;
        // ChangedItem carries no slot number. A listener learns only that something in this row
        // changed and must read the template to find what.
        _ConfigurationFileItemTemplateOutput.StateFourteen = value.StateGuid;
        RaisePropertyChanged("SelectedStateFourteen");
        UpdateStateFourteen();
        CheckAllStates();
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    private ConfigurationStateModel _SelectedConfigurationStateModelFifteen;
    /// <summary>
    /// Configuration item selected state Fifteen
    /// </summary>
    public ConfigurationStateModel SelectedStateFifteen
    {
      get
      {
        return _SelectedConfigurationStateModelFifteen;
      }
      set
      {
        // Changing slot Fifteen away from N/A never touches the gate; CheckAllStates acts only
        // when all sixteen are N/A.
        _SelectedConfigurationStateModelFifteen = value;
        _ConfigurationFileItemTemplateOutput.StateFifteen = value.StateGuid;
        RaisePropertyChanged("SelectedStateFifteen");
        UpdateStateFifteen();
        CheckAllStates();
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    private ConfigurationStateModel _SelectedConfigurationStateModelSixteen;
    /// <summary>
    /// Configuration item selected state Sixteen
    /// </summary>
    public ConfigurationStateModel SelectedStateSixteen
    {
      get
      {
        return _SelectedConfigurationStateModelSixteen;
      }
      set
      {
        // Example: with slots One to Fifteen already on N/A, choosing N/A here makes
        // CheckAllStates reset SelectedLogicDoor to LogicDoors[0]. Choosing any other state leaves
        // the gate as it was.
        _SelectedConfigurationStateModelSixteen = value;
        _ConfigurationFileItemTemplateOutput.StateSixteen = value.StateGuid;
        RaisePropertyChanged("SelectedStateSixteen");
        UpdateStateSixteen();
        CheckAllStates();
        if (ChangedItem != null)
        {
          ChangedItem(this, new EventArgs());
        }
      }
    }

    /// <summary>
    /// Holds the StateItemModels collection of the state chosen in slot One. It is replaced
    /// whenever that state is loaded or changed. The setter only notifies; it neither changes
    /// SelectedStateItemOne nor writes the template.
    /// </summary>
    private ObservableCollection<ConfigurationStateItemModel> _OneStateItems;
    /// <summary>
    /// Configuration item state One items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsOne
    {
      get
      {
        return _OneStateItems;
      }
      set
      {
        _OneStateItems = value;
        RaisePropertyChanged("StateItemsOne");
      }
    }

    /// <summary>
    /// Filled by LoadStateTwo at start-up and by UpdateStateTwo after each state change, always
    /// from the selected state's StateItemModels.
    /// </summary>
    private ObservableCollection<ConfigurationStateItemModel> _TwoStateItems;
    /// <summary>
    /// Configuration item state Two items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsTwo
    {
      get
      {
        return _TwoStateItems;
      }
      set
      {
        _TwoStateItems = value;
        RaisePropertyChanged("StateItemsTwo");
      }
    }

    private ObservableCollection<ConfigurationStateItemModel> _ThreeStateItems;
    /// <summary>
    /// Configuration item state Three items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsThree
    {
      get
      {
        return _ThreeStateItems;
      }
      set
      {
        _ThreeStateItems = value;
        RaisePropertyChanged("StateItemsThree");
      }
    }

    private ObservableCollection<ConfigurationStateItemModel> _FourStateItems;
    /// <summary>
    /// Configuration item state Four items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsFour
    {
      get
      {
        return _FourStateItems;
      }
      set
      {
        _FourStateItems = value;
        RaisePropertyChanged("StateItemsFour");
      }
    }

    private ObservableCollection<ConfigurationStateItemModel> _FiveStateItems;
    /// <summary>
    /// Configuration item state Five items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsFive
    {
      get
      {
        return _FiveStateItems;
      }
      set
      {
        _FiveStateItems = value;
        RaisePropertyChanged("StateItemsFive");
      }
    }

    private ObservableCollection<ConfigurationStateItemModel> _SixStateItems;
    /// <summary>
    /// Configuration item state Six items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsSix
    {
      get
      {
        return _SixStateItems;
      }
      set
      {
        _SixStateItems = value;
        RaisePropertyChanged("StateItemsSix");
      }
    }

    private ObservableCollection<ConfigurationStateItemModel> _SevenStateItems;
    /// <summary>
    /// Configuration item state Seven items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsSeven
    {
      get
      {
        return _SevenStateItems;
      }
      set
      {
        _SevenStateItems = value;
        RaisePropertyChanged("StateItemsSeven");
      }
    }

    private ObservableCollection<ConfigurationStateItemModel> _EightStateItems;
    /// <summary>
    /// Configuration item state Eight items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsEight
    {
      get
      {
        return _EightStateItems;
      }
      set
      {
        _EightStateItems = value;
        RaisePropertyChanged("StateItemsEight");
      }
    }

    /// <summary>
    /// Like the other fifteen item lists, this is a reference to the state model's own collection.
    /// Changes made to it through that model show here without a new notice.
    /// </summary>
    private ObservableCollection<ConfigurationStateItemModel> _NineStateItems;
    /// <summary>
    /// Configuration item state Nine items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsNine
    {
      get
      {
        return _NineStateItems;
      }
      set
      {
        _NineStateItems = value;
        RaisePropertyChanged("StateItemsNine");
      }
    }

    private ObservableCollection<ConfigurationStateItemModel> _TenStateItems;
    /// <summary>
    /// Configuration item state Ten items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsTen
    {
      get
      {
        return _TenStateItems;
      }
      set
      {
        _TenStateItems = value;
        RaisePropertyChanged("StateItemsTen");
      }
    }

    private ObservableCollection<ConfigurationStateItemModel> _ElevenStateItems;
    /// <summary>
    /// Configuration item state Eleven items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsEleven
    {
      get
      {
        return _ElevenStateItems;
      }
      set
      {
        _ElevenStateItems = value;
        RaisePropertyChanged("StateItemsEleven");
      }
    }

    private ObservableCollection<ConfigurationStateItemModel> _TwelveStateItems;
    /// <summary>
    /// Configuration item state Twelve items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsTwelve
    {
      get
      {
        return _TwelveStateItems;
      }
      set
      {
        _TwelveStateItems = value;
        RaisePropertyChanged("StateItemsTwelve");
      }
    }

    private ObservableCollection<ConfigurationStateItemModel> _ThirteenStateItems;
    /// <summary>
    /// Configuration item state Thirteen items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsThirteen
    {
      get
      {
        return _ThirteenStateItems;
      }
      set
      {
        _ThirteenStateItems = value;
        RaisePropertyChanged("StateItemsThirteen");
      }
    }

    private ObservableCollection<ConfigurationStateItemModel> _FourteenStateItems;
    /// <summary>
    /// Configuration item state Fourteen items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsFourteen
    {
      get
      {
        return _FourteenStateItems;
      }
      set
      {
        _FourteenStateItems = value;
        RaisePropertyChanged("StateItemsFourteen");
      }
    }

    private ObservableCollection<ConfigurationStateItemModel> _FifteenStateItems;
    /// <summary>
    /// Configuration item state Fifteen items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsFifteen
    {
      get
      {
        return _FifteenStateItems;
      }
      set
      {
        _FifteenStateItems = value;
        RaisePropertyChanged("StateItemsFifteen");
      }
    }

    /// <summary>
    /// The last of the sixteen item lists. It is set in LoadStateSixteen and UpdateStateSixteen
    /// only.
    /// </summary>
    private ObservableCollection<ConfigurationStateItemModel> _SixteenStateItems;
    /// <summary>
    /// Configuration item state Sixteen items
    /// </summary>
    public ObservableCollection<ConfigurationStateItemModel> StateItemsSixteen
    {
      get
      {
        return _SixteenStateItems;
      }
      set
      {
        _SixteenStateItems = value;
        RaisePropertyChanged("StateItemsSixteen");
      }
    }

    private ConfigurationStateItemModel _SelectedOneConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected first state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemOne
    {
      get
      {
        return _SelectedOneConfigurationStateItemModel;
      }
      set
      {
        // A null value is ignored entirely: there is no field change, no notice and no template
        // write. FirstOrDefault yields null when a lookup finds nothing or the list is empty. In
        // those cases the previous item selection and the template's StateOneItem stay in place.
        if (value != null)
        {
          _SelectedOneConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemOne");
          // Only items with a Position store their guid; an item without one clears StateOneItem
          // to null. Example: an item whose Position holds a value writes its StateItemGuid, while
          // an item with an empty Position writes null even though it is shown as selected.
          if (value.Position.HasValue)
          {
            _ConfigurationFileItemTemplateOutput.StateOneItem = value.StateItemGuid;
          }
          else
          {
            _ConfigurationFileItemTemplateOutput.StateOneItem = null;
          }
          // Raised even when the same item is selected again, since no equality check is made.
          if (ChangedItem != null)
          {
            ChangedItem(this, new EventArgs());
          }
        }
      }
    }

    private ConfigurationStateItemModel _SelectedTwoConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected two state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemTwo
    {
      get
      {
        return _SelectedTwoConfigurationStateItemModel;
      }
      set
      {
        // Same null guard as SelectedStateItemOne. LoadStateTwo relies on it when the saved
        // StateTwoItem matches no item, so the template keeps the loaded value.
        if (value != null)
        {
          _SelectedTwoConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemTwo");
          if (value.Position.HasValue)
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

    private ConfigurationStateItemModel _SelectedThreeConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected Three state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemThree
    {
      get
      {
        return _SelectedThreeConfigurationStateItemModel;
      }
      set
      {
        // The field and the notice are updated before the template write. A PropertyChanged
        // handler that reads StateThreeItem therefore still sees the old value.
        if (value != null)
        {
          _SelectedThreeConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemThree");
          if (value.Position.HasValue)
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

    private ConfigurationStateItemModel _SelectedFourConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected Four state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemFour
    {
      get
      {
        return _SelectedFourConfigurationStateItemModel;
      }
      set
      {
        if (value != null)
        {
          _SelectedFourConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemFour");
          if (value.Position.HasValue)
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

    private ConfigurationStateItemModel _SelectedFiveConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected Five state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemFive
    {
      get
      {
        return _SelectedFiveConfigurationStateItemModel;
      }
      set
      {
        // The Position test and the template write run only for non-null values, so Position is
        // never read from a null item.
        if (value != null)
        {
          _SelectedFiveConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemFive");
          if (value.Position.HasValue)
          {
            _ConfigurationFileItemTemplateOutput.StateFiveItem = value.StateItemGuid;
          }
          else
          {
            _ConfigurationFileItemTemplateOutput.StateFiveItem = null;
          }
          if (ChangedItem != null)
          {
            ChangedItem(this, new EventArgs());
          }
        }
      }
    }

    private ConfigurationStateItemModel _SelectedSixConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected Six state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemSix
    {
      get
      {
        return _SelectedSixConfigurationStateItemModel;
      }
      set
      {
        if (value != null)
        {
          _SelectedSixConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemSix");
          if (value.Position.HasValue)
          {
            _ConfigurationFileItemTemplateOutput.StateSixItem = value.StateItemGuid;
          }
          else
          {
            _ConfigurationFileItemTemplateOutput.StateSixItem = null;
          }
          if (ChangedItem != null)
          {
            ChangedItem(this, new EventArgs());
          }
        }
      }
    }

    private ConfigurationStateItemModel _SelectedSevenConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected Seven state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemSeven
    {
      get
      {
        return _SelectedSevenConfigurationStateItemModel;
      }
      set
      {
        // Called from LoadStateSeven with the saved item, and from UpdateStateSeven with the first
        // item of a new list. Both paths raise ChangedItem when the item is non-null.
        if (value != null)
        {
          _SelectedSevenConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemSeven");
          if (value.Position.HasValue)
          {
            _ConfigurationFileItemTemplateOutput.StateSevenItem = value.StateItemGuid;
          }
          else
          {
            _ConfigurationFileItemTemplateOutput.StateSevenItem = null;
          }
          if (ChangedItem != null)
          {
            ChangedItem(this, new EventArgs());
          }
        }
      }
    }

    private ConfigurationStateItemModel _SelectedEightConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected Eight state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemEight
    {
      get
      {
        return _SelectedEightConfigurationStateItemModel;
      }
      set
      {
        if (value != null)
        {
          _SelectedEightConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemEight");
          if (value.Position.HasValue)
          {
            _ConfigurationFileItemTemplateOutput.StateEightItem = value.StateItemGuid;
          }
          else
          {
            _ConfigurationFileItemTemplateOutput.StateEightItem = null;
          }
          if (ChangedItem != null)
          {
            ChangedItem(this, new EventArgs());
          }
        }
      }
    }

    private ConfigurationStateItemModel _SelectedNineConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected Nine state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemNine
    {
      get
      {
        return _SelectedNineConfigurationStateItemModel;
      }
      set
      {
        // A template StateNineItem that matches no item of the current list is neither cleared nor
        // reported here.
        if (value != null)
        {
          _SelectedNineConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemNine");
          if (value.Position.HasValue)
          {
            _ConfigurationFileItemTemplateOutput.StateNineItem = value.StateItemGuid;
          }
          else
          {
            _ConfigurationFileItemTemplateOutput.StateNineItem = null;
          }
          if (ChangedItem != null)
          {
            ChangedItem(this, new EventArgs());
          }
        }
      }
    }

    private ConfigurationStateItemModel _SelectedTenConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected Ten state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemTen
    {
      get
      {
        return _SelectedTenConfigurationStateItemModel;
      }
      set
      {
        if (value != null)
        {
          _SelectedTenConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemTen");
          if (value.Position.HasValue)
          {
            _ConfigurationFileItemTemplateOutput.StateTenItem = value.StateItemGuid;
          }
          else
          {
            _ConfigurationFileItemTemplateOutput.StateTenItem = null;
          }
          if (ChangedItem != null)
          {
            ChangedItem(this, new EventArgs());
          }
        }
      }
    }

    private ConfigurationStateItemModel _SelectedElevenConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected Eleven state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemEleven
    {
      get
      {
        return _SelectedElevenConfigurationStateItemModel;
      }
      set
      {
        // Position decides the stored value, not the guid. An item with a guid but no Position
        // still stores null.
        if (value != null)
        {
          _SelectedElevenConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemEleven");
          if (value.Position.HasValue)
          {
            _ConfigurationFileItemTemplateOutput.StateElevenItem = value.StateItemGuid;
          }
          else
          {
            _ConfigurationFileItemTemplateOutput.StateElevenItem = null;
          }
          if (ChangedItem != null)
          {
            ChangedItem(this, new EventArgs());
          }
        }
      }
    }

    private ConfigurationStateItemModel _SelectedTwelveConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected Twelve state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemTwelve
    {
      get
      {
        return _SelectedTwelveConfigurationStateItemModel;
      }
      set
      {
        if (value != null)
        {
          _SelectedTwelveConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemTwelve");
          if (value.Position.HasValue)
          {
            _ConfigurationFileItemTemplateOutput.StateTwelveItem = value.StateItemGuid;
          }
          else
          {
            _ConfigurationFileItemTemplateOutput.StateTwelveItem = null;
          }
          if (ChangedItem != null)
          {
            ChangedItem(this, new EventArgs());
          }
        }
      }
    }

    private ConfigurationStateItemModel _SelectedThirteenConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected Thirteen state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemThirteen
    {
      get
      {
        return _SelectedThirteenConfigurationStateItemModel;
      }
      set
      {
        // Writes only StateThirteenItem; the slot's state guid, StateThirteen, is left to
        // SelectedStateThirteen.
        if (value != null)
        {
          _SelectedThirteenConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemThirteen");
          if (value.Position.HasValue)
          {
            _ConfigurationFileItemTemplateOutput.StateThirteenItem = value.StateItemGuid;
          }
          else
          {
            _ConfigurationFileItemTemplateOutput.StateThirteenItem = null;
          }
          if (ChangedItem != null)
          {
            ChangedItem(this, new EventArgs());
          }
        }
      }
    }

    private ConfigurationStateItemModel _SelectedFourteenConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected Fourteen state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemFourteen
    {
      get
      {
        return _SelectedFourteenConfigurationStateItemModel;
      }
      set
      {
        if (value != null)
        {
          _SelectedFourteenConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemFourteen");
          if (value.Position.HasValue)
          {
            _ConfigurationFileItemTemplateOutput.StateFourteenItem = value.StateItemGuid;
          }
          else
          {
            _ConfigurationFileItemTemplateOutput.StateFourteenItem = null;
          }
          if (ChangedItem != null)
          {
            ChangedItem(this, new EventArgs());
          }
        }
      }
    }

    private ConfigurationStateItemModel _SelectedFifteenConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected Fifteen state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemFifteen
    {
      get
      {
        return _SelectedFifteenConfigurationStateItemModel;
      }
      set
      {
        if (value != null)
        {
          _SelectedFifteenConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemFifteen");
          if (value.Position.HasValue)
          {
            _ConfigurationFileItemTemplateOutput.StateFifteenItem = value.StateItemGuid;
          }
          else
          {
            _ConfigurationFileItemTemplateOutput.StateFifteenItem = null;
          }
          if (ChangedItem != null)
          {
            ChangedItem(this, new EventArgs());
          }
        }
      }
    }

    private ConfigurationStateItemModel _SelectedSixteenConfigurationStateItemModel;
    /// <summary>
    /// Configuration item selected Sixteen state item
    /// </summary>
    public ConfigurationStateItemModel SelectedStateItemSixteen
    {
      get
      {
        return _SelectedSixteenConfigurationStateItemModel;
      }
      set
      {
        // The last of the sixteen item setters; the same rules apply: nulls ignored, Position
        // decides between guid and null, and ChangedItem is raised on each accepted value.
        if (value != null)
        {
          _SelectedSixteenConfigurationStateItemModel = value;
          RaisePropertyChanged("SelectedStateItemSixteen");
          if (value.Position.HasValue)
          {
            _ConfigurationFileItemTemplateOutput.StateSixteenItem = value.StateItemGuid;
          }
          else
          {
            _ConfigurationFileItemTemplateOutput.StateSixteenItem = null;
          }
          if (ChangedItem != null)
          {
            ChangedItem(this, new EventArgs());
          }
        }
      }
    }

    private LogicDoorModel _SelectedLogicDoor;
    /// <summary>
    /// Selected logic door
    /// </summary>
    public LogicDoorModel SelectedLogicDoor
    {
      get
      {
        return _SelectedLogicDoor;
      }
      set
      {
        // The field takes the value even when it is null, but only a non-null gate reaches the
        // template and raises notices. A null from LoadLogicDoors therefore clears the selection
        // here while LogicGate keeps its stored guid, and no PropertyChanged is raised for it.
        _SelectedLogicDoor = value;
        if (value != null)
        {
          // The N/A gate goes through this line too, so selecting it writes whatever guid that
          // entry holds. In LoadLogicDoors that entry is built with null for its guid argument.
          _ConfigurationFileItemTemplateOutput.LogicGate = value.LogicDoorGuid;
          RaisePropertyChanged("SelectedLogicDoor");
          if (ChangedItem != null)
          {
            ChangedItem(this, new EventArgs());
          }
        }
      }
    }

    /// <summary>
    /// Time pulse for logic door
    /// </summary>
    public ushort TimePulse
    {
      // Has no backing field: the value lives only in the template, so InitData needs no step to
      // restore it. ushort limits it to 0 through 65535. Every assignment raises ChangedItem, even
      // when the value is unchanged.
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
    /// Starts true and only raises PropertyChanged. Nothing else in this class reads it or writes
    /// it to the template.
    /// </summary>
    private bool _Fix = true;
    /// <summary>
    /// To fix doors when there are several different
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
        RaisePropertyChanged("Fix");
      }
    }

    /// <summary>
    /// Each of the 33 IsDropDown flags follows this pattern: true raises DropDownOpen and false
    /// raises DropDownClose. This happens on every assignment, even when the value is unchanged.
    /// None of them touches the template or raises ChangedItem.
    /// </summary>
    private bool _IsDropDownOne = false;
    /// <summary>
    /// Is Drop Down One
    /// </summary>
    public bool IsDropDownOne
    {
      get
      {
        return _IsDropDownOne;
      }
      set
      {
        _IsDropDownOne = value;
        RaisePropertyChanged("IsDropDownOne");

        // The events pass no flag name. A listener can tell open from close but not which list
        // moved.
        if (value == true)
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

    private bool _IsDropDownTwo = false;
    /// <summary>
    /// Is Drop Down Two
    /// </summary>
    public bool IsDropDownTwo
    {
      get
      {
        return _IsDropDownTwo;
      }
      set
      {
        _IsDropDownTwo = value;
        RaisePropertyChanged("IsDropDownTwo");

        if (value == true)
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
    /// Fields without an initializer start false, the same as the explicit false on One, Two and
    /// Eleven.
    /// </summary>
    private bool _IsDropDownThree;
    /// <summary>
    /// Is Drop Down Three
    /// </summary>
    public bool IsDropDownThree
    {
      get
      {
        return _IsDropDownThree;
      }
      set
      {
        _IsDropDownThree = value;
        RaisePropertyChanged("IsDropDownThree");

        if (value == true)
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

    private bool _IsDropDownFour;
    /// <summary>
    /// Is Drop Down Four
    /// </summary>
    public bool IsDropDownFour
    {
      get
      {
        return _IsDropDownFour;
      }
      set
      {
        _IsDropDownFour = value;
        RaisePropertyChanged("IsDropDownFour");

        if (value == true)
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

    private bool _IsDropDownFive;
    /// <summary>
    /// Is Drop Down Five
    /// </summary>
    public bool IsDropDownFive
    {
      get
      {
        return _IsDropDownFive;
      }
      set
      {
        _IsDropDownFive = value;
        RaisePropertyChanged("IsDropDownFive");

        if (value == true)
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

    private bool _IsDropDownSix;
    /// <summary>
    /// Is Drop Down Six
    /// </summary>
    public bool IsDropDownSix
    {
      get
      {
        return _IsDropDownSix;
      }
      set
      {
        _IsDropDownSix = value;
        RaisePropertyChanged("IsDropDownSix");

        if (value == true)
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

    private bool _IsDropDownSeven;
    /// <summary>
    /// Is Drop Down Seven
    /// </summary>
    public bool IsDropDownSeven
    {
      get
      {
        return _IsDropDownSeven;
      }
      set
      {
        _IsDropDownSeven = value;
        RaisePropertyChanged("IsDropDownSeven");

        if (value == true)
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

    private bool _IsDropDownEight;
    /// <summary>
    /// Is Drop Down Eight
    /// </summary>
    public bool IsDropDownEight
    {
      get
      {
        return _IsDropDownEight;
      }
      set
      {
        _IsDropDownEight = value;
        RaisePropertyChanged("IsDropDownEight");

        if (value == true)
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

    private bool _IsDropDownNine;
    /// <summary>
    /// Is Drop Down Nine
    /// </summary>
    public bool IsDropDownNine
    {
      get
      {
        return _IsDropDownNine;
      }
      set
      {
        _IsDropDownNine = value;
        RaisePropertyChanged("IsDropDownNine");

        if (value == true)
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

    private bool _IsDropDownTen;
    /// <summary>
    /// Is Drop Down Ten
    /// </summary>
    public bool IsDropDownTen
    {
      get
      {
        return _IsDropDownTen;
      }
      set
      {
        _IsDropDownTen = value;
        RaisePropertyChanged("IsDropDownTen");

        if (value == true)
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

    private bool _IsDropDownEleven = false;
    /// <summary>
    /// Is Drop Down Eleven
    /// </summary>
    public bool IsDropDownEleven
    {
      get
      {
        return _IsDropDownEleven;
      }
      set
      {
        _IsDropDownEleven = value;
        RaisePropertyChanged("IsDropDownEleven");

        if (value == true)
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

    private bool _IsDropDownTwelve;
    /// <summary>
    /// Is Drop Down Twelve
    /// </summary>
    public bool IsDropDownTwelve
    {
      get
      {
        return _IsDropDownTwelve;
      }
      set
      {
        _IsDropDownTwelve = value;
        RaisePropertyChanged("IsDropDownTwelve");

        if (value == true)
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

    private bool _IsDropDownThirteen;
    /// <summary>
    /// Is Drop Down Thirteen
    /// </summary>
    public bool IsDropDownThirteen
    {
      get
      {
        return _IsDropDownThirteen;
      }
      set
      {
        _IsDropDownThirteen = value;
        RaisePropertyChanged("IsDropDownThirteen");

        if (value == true)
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

    private bool _IsDropDownFourteen;
    /// <summary>
    /// Is Drop Down Fourteen
    /// </summary>
    public bool IsDropDownFourteen
    {
      get
      {
        return _IsDropDownFourteen;
      }
      set
      {
        _IsDropDownFourteen = value;
        RaisePropertyChanged("IsDropDownFourteen");

        if (value == true)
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

    private bool _IsDropDownFifteen;
    /// <summary>
    /// Is Drop Down Fifteen
    /// </summary>
    public bool IsDropDownFifteen
    {
      get
      {
        return _IsDropDownFifteen;
      }
      set
      {
        _IsDropDownFifteen = value;
        RaisePropertyChanged("IsDropDownFifteen");

        if (value == true)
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

    private bool _IsDropDownSixteen;
    /// <summary>
    /// Is Drop Down Sixteen
    /// </summary>
    public bool IsDropDownSixteen
    {
      get
      {
        return _IsDropDownSixteen;
      }
      set
      {
        _IsDropDownSixteen = value;
        RaisePropertyChanged("IsDropDownSixteen");

        if (value == true)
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
    /// The Item flags pair with the state-item list of the same slot. They raise the same two
    /// shared events as the state flags.
    /// </summary>
    private bool _IsDropDownOneItem;
    /// <summary>
    /// Is Drop Down One Item
    /// </summary>
    public bool IsDropDownOneItem
    {
      get
      {
        return _IsDropDownOneItem;
      }
      set
      {
        _IsDropDownOneItem = value;
        RaisePropertyChanged("IsDropDownOneItem");

        if (value == true)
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

    private bool _IsDropDownTwoItem;
    /// <summary>
    /// Is Drop Down Two Item
    /// </summary>
    public bool IsDropDownTwoItem
    {
      get
      {
        return _IsDropDownTwoItem;
      }
      set
      {
        _IsDropDownTwoItem = value;
        RaisePropertyChanged("IsDropDownTwoItem");

        if (value == true)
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

    private bool _IsDropDownThreeItem;
    /// <summary>
    /// Is Drop Down Three Item
    /// </summary>
    public bool IsDropDownThreeItem
    {
      get
      {
        return _IsDropDownThreeItem;
      }
      set
      {
        _IsDropDownThreeItem = value;
        RaisePropertyChanged("IsDropDownThreeItem");

        if (value == true)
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

    private bool _IsDropDownFourItem;
    /// <summary>
    /// Is Drop Down Four Item
    /// </summary>
    public bool IsDropDownFourItem
    {
      get
      {
        return _IsDropDownFourItem;
      }
      set
      {
        _IsDropDownFourItem = value;
        RaisePropertyChanged("IsDropDownFourItem");

        if (value == true)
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

    private bool _IsDropDownFiveItem;
    /// <summary>
    /// Is Drop Down Five Item
    /// </summary>
    public bool IsDropDownFiveItem
    {
      get
      {
        return _IsDropDownFiveItem;
      }
      set
      {
        _IsDropDownFiveItem = value;
        RaisePropertyChanged("IsDropDownFiveItem");

        if (value == true)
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

    private bool _IsDropDownSixItem;
    /// <summary>
    /// Is Drop Down Six Item
    /// </summary>
    public bool IsDropDownSixItem
    {
      get
      {
        return _IsDropDownSixItem;
      }
      set
      {
        _IsDropDownSixItem = value;
        RaisePropertyChanged("IsDropDownSixItem");

        if (value == true)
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

    private bool _IsDropDownSevenItem;
    /// <summary>
    /// Is Drop Down Seven Item
    /// </summary>
    public bool IsDropDownSevenItem
    {
      get
      {
        return _IsDropDownSevenItem;
      }
      set
      {
        _IsDropDownSevenItem = value;
        RaisePropertyChanged("IsDropDownSevenItem");

        if (value == true)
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

    private bool _IsDropDownEightItem;
    /// <summary>
    /// Is Drop Down Eight Item
    /// </summary>
    public bool IsDropDownEightItem
    {
      get
      {
        return _IsDropDownEightItem;
      }
      set
      {
        _IsDropDownEightItem = value;
        RaisePropertyChanged("IsDropDownEightItem");

        if (value == true)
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

    private bool _IsDropDownNineItem;
    /// <summary>
    /// Is Drop Down Nine Item
    /// </summary>
    public bool IsDropDownNineItem
    {
      get
      {
        return _IsDropDownNineItem;
      }
      set
      {
        _IsDropDownNineItem = value;
        RaisePropertyChanged("IsDropDownNineItem");

        if (value == true)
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

    private bool _IsDropDownTenItem;
    /// <summary>
    /// Is Drop Down Ten Item
    /// </summary>
    public bool IsDropDownTenItem
    {
      get
      {
        return _IsDropDownTenItem;
      }
      set
      {
        _IsDropDownTenItem = value;
        RaisePropertyChanged("IsDropDownTenItem");

        if (value == true)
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

    private bool _IsDropDownElevenItem = false;
    /// <summary>
    /// Is Drop Down Eleven Item
    /// </summary>
    public bool IsDropDownElevenItem
    {
      get
      {
        return _IsDropDownElevenItem;
      }
      set
      {
        _IsDropDownElevenItem = value;
        RaisePropertyChanged("IsDropDownElevenItem");

        if (value == true)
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

    private bool _IsDropDownTwelveItem;
    /// <summary>
    /// Is Drop Down Twelve Item
    /// </summary>
    public bool IsDropDownTwelveItem
    {
      get
      {
        return _IsDropDownTwelveItem;
      }
      set
      {
        _IsDropDownTwelveItem = value;
        RaisePropertyChanged("IsDropDownTwelveItem");

        if (value == true)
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

    private bool _IsDropDownThirteenItem;
    /// <summary>
    /// Is Drop Down Thirteen Item
    /// </summary>
    public bool IsDropDownThirteenItem
    {
      get
      {
        return _IsDropDownThirteenItem;
      }
      set
      {
        _IsDropDownThirteenItem = value;
        RaisePropertyChanged("IsDropDownThirteenItem");

        if (value == true)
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

    private bool _IsDropDownFourteenItem;
    /// <summary>
    /// Is Drop Down Fourteen Item
    /// </summary>
    public bool IsDropDownFourteenItem
    {
      get
      {
        return _IsDropDownFourteenItem;
      }
      set
      {
        _IsDropDownFourteenItem = value;
        RaisePropertyChanged("IsDropDownFourteenItem");

        if (value == true)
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

    private bool _IsDropDownFifteenItem;
    /// <summary>
    /// Is Drop Down Fifteen Item
    /// </summary>
    public bool IsDropDownFifteenItem
    {
      get
      {
        return _IsDropDownFifteenItem;
      }
      set
      {
        _IsDropDownFifteenItem = value;
        RaisePropertyChanged("IsDropDownFifteenItem");

        if (value == true)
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

    private bool _IsDropDownSixteenItem;
    /// <summary>
    /// Is Drop Down Sixteen Item
    /// </summary>
    public bool IsDropDownSixteenItem
    {
      get
      {
        return _IsDropDownSixteenItem;
      }
      set
      {
        _IsDropDownSixteenItem = value;
        RaisePropertyChanged("IsDropDownSixteenItem");

        if (value == true)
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
    /// Pairs with the LogicDoors list and raises the same two shared events as the state and item
    /// flags.
    /// </summary>
    private bool _IsDropDownLogicDoor;
    /// <summary>
    /// Is Drop Down Logic Door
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
        RaisePropertyChanged("IsDropDownLogicDoor");

        if (value == true)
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

    #region Methods

    /// <summary>
    /// Must be called once after construction and before the row is edited. The state setters call
    /// CheckAllStates, which needs the sixteen selections and the LogicDoors list that only this
    /// method creates.
    /// </summary>
    public void InitData()
    {
      // During both loads, the item and gate setters already raise ChangedItem for restored
      // values. Listeners can therefore hear about them before LoadedItem fires.
      LoadStates();
      LoadLogicDoors();
      // The two panels become visible only after both lists and all selections are in place.
      VisisbilityTitleRight = Visibility.Visible;
      VisibilityItemOutputPL = Visibility.Visible;
      // The last step, after both lists and all selections are in place.
      if (LoadedItem != null)
      {
        LoadedItem(this, new EventArgs());
      }
    }

    private void LoadStates()
    {
      // A fresh list on each call. The LoadStateX calls below then rebuild every slot's selection
      // and item list from it.
      _States = new List<ConfigurationStateModel>();

      // The N/A entry gets null where real states pass their Id and guid, and it always sits at
      // index 0. LoadStateX falls back to it, and CheckAllStates recognises it by its Name.
      _States.Add(new ConfigurationStateModel(Resources.IdentifierNA, null, _EquipmentData, null));

      foreach (State configurationState in _EquipmentData.States)
      {
        // Skips a state when an entry with the same Name is already listed, so the first state of
        // each name wins. The scan is linear for each state, so the whole loop grows with the
        // square of the state count.
        if (_States.Where(x => x.Name == configurationState.Name).FirstOrDefault() == null)
        {
          // Guid.Value is read, so each listed state is expected to carry a guid. The entry is
          // shown under NameTranlated.
          _States.Add(new ConfigurationStateModel(configurationState.NameTranlated, configurationState.Id, _EquipmentData, configurationState.Guid.Value));
        }
      }

      // Raised once after the whole list is built, because entries were added to the field rather
      // than through the setter.
      RaisePropertyChanged("States");

      // Each call restores one slot from its own template fields. None of these calls goes through
      // a state setter, so CheckAllStates does not run during loading.
      LoadStateOne();
      LoadStateTwo();
      LoadStateThree();
      LoadStateFour();
      LoadStateFive();
      LoadStateSix();
      LoadStateSeven();
      LoadStateEight();
      LoadStateNine();
      LoadStateTen();
      LoadStateEleven();
      LoadStateTwelve();
      LoadStateThirteen();
      LoadStateFourteen();
      LoadStateFifteen();
      LoadStateSixteen();
    }

    private void LoadLogicDoors()
    {
      _LogicDoors = new List<LogicDoorModel>();   

      // The N/A gate has value 0, the empty image, false and a null guid. It is placed at index 0
      // for CheckAllStates and for the case where the template names no gate.
      _LogicDoors.Add(new LogicDoorModel(Resources.IdentifierNA, 0, "/SICom;component/Images/Special/Empty.png", false, null));

      foreach (LogicGate logicDoor in _EquipmentData.LogicGates)
      {
        // Image names from the equipment are appended to the same resource folder as the empty
        // image. Unlike states, gates are not de-duplicated.
        _LogicDoors.Add(new LogicDoorModel(logicDoor.Name, logicDoor.Value, "/SICom;component/Images/Special/" + logicDoor.Image, logicDoor.Time, logicDoor.Guid));
      }

      // Raised once after the list is built, because entries were added to the field rather than
      // through the setter.
      RaisePropertyChanged("LogicDoors");

      // Example: a null LogicGate selects LogicDoors[0], and a LogicGate equal to one gate's guid
      // selects that gate. Both go through the setter, so they write back and raise ChangedItem. A
      // guid that matches no gate gives null, which shows no selection and leaves the template
      // unchanged.
      if (_ConfigurationFileItemTemplateOutput.LogicGate == null)
      {
        SelectedLogicDoor = _LogicDoors.FirstOrDefault();
      }
      else
      {
        SelectedLogicDoor = _LogicDoors.Where(x => x.LogicDoorGuid == _ConfigurationFileItemTemplateOutput.LogicGate).FirstOrDefault();
      }
    }

    /// <summary>
    /// Assigns the backing fields directly instead of the SelectedStateOne setter. The setter would
    /// write back to the template, reset the item to the first entry through UpdateStateOne, and
    /// call CheckAllStates. CheckAllStates reads _LogicDoors, which is still unset at this point,
    /// and the other fifteen selections, which are still null. A template StateOne that matches no
    /// entry of _States falls back to the N/A entry.
    /// </summary>
    private void LoadStateOne()
    {
      _SelectedConfigurationStateModelOne = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateOne).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateOne");

      // Because of the fallback to _States[0], this instance is never null; the N/A entry is
      // always present. LoadStateItemModels must run before StateItemModels is read, so the list
      // matches this state.
      _SelectedConfigurationStateModelOne.LoadStateItemModels();
      _OneStateItems = _SelectedConfigurationStateModelOne.StateItemModels;
      RaisePropertyChanged("StateItemsOne");

      // Goes through the setter. A match writes StateOneItem back (null when the item has no
      // Position) and raises ChangedItem. No match gives null, which the setter ignores, so the
      // loaded template value stays.
      SelectedStateItemOne = StateItemsOne.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateOneItem).FirstOrDefault();
    }

    /// <summary>
    /// Same restore as LoadStateOne for slot Two, and it bypasses the SelectedStateTwo setter for
    /// the same reasons.
    /// </summary>
    private void LoadStateTwo()
    {
      _SelectedConfigurationStateModelTwo = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateTwo).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateTwo");

      _SelectedConfigurationStateModelTwo.LoadStateItemModels();
      _TwoStateItems = _SelectedConfigurationStateModelTwo.StateItemModels;
      RaisePropertyChanged("StateItemsTwo");

      SelectedStateItemTwo = StateItemsTwo.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateTwoItem).FirstOrDefault();
    }

    /// <summary>
    /// Slot Three, restored from StateThree and StateThreeItem without touching the other slots or
    /// the gate.
    /// </summary>
    private void LoadStateThree()
    {
      _SelectedConfigurationStateModelThree = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateThree).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateThree");

      _SelectedConfigurationStateModelThree.LoadStateItemModels();
      _ThreeStateItems = _SelectedConfigurationStateModelThree.StateItemModels;
      RaisePropertyChanged("StateItemsThree");

      SelectedStateItemThree = StateItemsThree.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateThreeItem).FirstOrDefault();
    }

    private void LoadStateFour()
    {
      _SelectedConfigurationStateModelFour = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateFour).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateFour");

      _SelectedConfigurationStateModelFour.LoadStateItemModels();
      _FourStateItems = _SelectedConfigurationStateModelFour.StateItemModels;
      RaisePropertyChanged("StateItemsFour");

      SelectedStateItemFour = StateItemsFour.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateFourItem).FirstOrDefault();
    }

    private void LoadStateFive()
    {
      _SelectedConfigurationStateModelFive = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateFive).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateFive");

      _SelectedConfigurationStateModelFive.LoadStateItemModels();
      _FiveStateItems = _SelectedConfigurationStateModelFive.StateItemModels;
      RaisePropertyChanged("StateItemsFive");

      SelectedStateItemFive = StateItemsFive.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateFiveItem).FirstOrDefault();
    }

    private void LoadStateSix()
    {
      _SelectedConfigurationStateModelSix = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateSix).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateSix");

      _SelectedConfigurationStateModelSix.LoadStateItemModels();
      _SixStateItems = _SelectedConfigurationStateModelSix.StateItemModels;
      RaisePropertyChanged("StateItemsSix");

      SelectedStateItemSix = StateItemsSix.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateSixItem).FirstOrDefault();
    }

    private void LoadStateSeven()
    {
      _SelectedConfigurationStateModelSeven = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateSeven).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateSeven");

      _SelectedConfigurationStateModelSeven.LoadStateItemModels();
      _SevenStateItems = _SelectedConfigurationStateModelSeven.StateItemModels;
      RaisePropertyChanged("StateItemsSeven");

      SelectedStateItemSeven = StateItemsSeven.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateSevenItem).FirstOrDefault();
    }

    private void LoadStateEight()
    {
      _SelectedConfigurationStateModelEight = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateEight).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateEight");

      _SelectedConfigurationStateModelEight.LoadStateItemModels();
      _EightStateItems = _SelectedConfigurationStateModelEight.StateItemModels;
      RaisePropertyChanged("StateItemsEight");

      SelectedStateItemEight = StateItemsEight.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateEightItem).FirstOrDefault();
    }

    /// <summary>
    /// The saved state is matched by guid and the saved item by StateItemGuid. A saved item is
    /// found only if it belongs to the restored state's item list.
    /// </summary>
    private void LoadStateNine()
    {
      _SelectedConfigurationStateModelNine = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateNine).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateNine");

      _SelectedConfigurationStateModelNine.LoadStateItemModels();
      _NineStateItems = _SelectedConfigurationStateModelNine.StateItemModels;
      RaisePropertyChanged("StateItemsNine");

      SelectedStateItemNine = StateItemsNine.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateNineItem).FirstOrDefault();
    }

    private void LoadStateTen()
    {
      _SelectedConfigurationStateModelTen = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateTen).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateTen");

      _SelectedConfigurationStateModelTen.LoadStateItemModels();
      _TenStateItems = _SelectedConfigurationStateModelTen.StateItemModels;
      RaisePropertyChanged("StateItemsTen");

      SelectedStateItemTen = StateItemsTen.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateTenItem).FirstOrDefault();
    }

    private void LoadStateEleven()
    {
      _SelectedConfigurationStateModelEleven = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateEleven).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateEleven");

      _SelectedConfigurationStateModelEleven.LoadStateItemModels();
      _ElevenStateItems = _SelectedConfigurationStateModelEleven.StateItemModels;
      RaisePropertyChanged("StateItemsEleven");

      SelectedStateItemEleven = StateItemsEleven.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateElevenItem).FirstOrDefault();
    }

    private void LoadStateTwelve()
    {
      _SelectedConfigurationStateModelTwelve = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateTwelve).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateTwelve");

      _SelectedConfigurationStateModelTwelve.LoadStateItemModels();
      _TwelveStateItems = _SelectedConfigurationStateModelTwelve.StateItemModels;
      RaisePropertyChanged("StateItemsTwelve");

      SelectedStateItemTwelve = StateItemsTwelve.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateTwelveItem).FirstOrDefault();
    }

    private void LoadStateThirteen()
    {
      _SelectedConfigurationStateModelThirteen = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateThirteen).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateThirteen");

      _SelectedConfigurationStateModelThirteen.LoadStateItemModels();
      _ThirteenStateItems = _SelectedConfigurationStateModelThirteen.StateItemModels;
      RaisePropertyChanged("StateItemsThirteen");

      SelectedStateItemThirteen = StateItemsThirteen.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateThirteenItem).FirstOrDefault();
    }

    private void LoadStateFourteen()
    {
      _SelectedConfigurationStateModelFourteen = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateFourteen).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateFourteen");

      _SelectedConfigurationStateModelFourteen.LoadStateItemModels();
      _FourteenStateItems = _SelectedConfigurationStateModelFourteen.StateItemModels;
      RaisePropertyChanged("StateItemsFourteen");

      SelectedStateItemFourteen = StateItemsFourteen.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateFourteenItem).FirstOrDefault();
    }

    private void LoadStateFifteen()
    {
      _SelectedConfigurationStateModelFifteen = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateFifteen).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateFifteen");

      _SelectedConfigurationStateModelFifteen.LoadStateItemModels();
      _FifteenStateItems = _SelectedConfigurationStateModelFifteen.StateItemModels;
      RaisePropertyChanged("StateItemsFifteen");

      SelectedStateItemFifteen = StateItemsFifteen.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateFifteenItem).FirstOrDefault();
    }

    /// <summary>
    /// Last slot loaded. When it returns, all sixteen backing fields are non-null, which
    /// CheckAllStates needs.
    /// </summary>
    private void LoadStateSixteen()
    {
      _SelectedConfigurationStateModelSixteen = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateSixteen).FirstOrDefault() ?? _States.FirstOrDefault();
      RaisePropertyChanged("SelectedStateSixteen");

      _SelectedConfigurationStateModelSixteen.LoadStateItemModels();
      _SixteenStateItems = _SelectedConfigurationStateModelSixteen.StateItemModels;
      RaisePropertyChanged("StateItemsSixteen");

      SelectedStateItemSixteen = StateItemsSixteen.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateSixteenItem).FirstOrDefault();
    }

    /// <summary>
    /// Called only from the SelectedStateOne setter. Unlike LoadStateOne, it ignores the template's
    /// saved item and always picks the first item of the new list, so changing the state drops the
    /// previous item choice.
    /// </summary>
    private void UpdateStateOne()
    {
      _SelectedConfigurationStateModelOne.LoadStateItemModels();
      _OneStateItems = _SelectedConfigurationStateModelOne.StateItemModels;
      RaisePropertyChanged("StateItemsOne");

      // If the new state has no items, FirstOrDefault yields null and the setter ignores it. The
      // previous item and StateOneItem then stay, although they may belong to the former state.
      SelectedStateItemOne = StateItemsOne.FirstOrDefault();
    }

    /// <summary>
    /// Same steps as UpdateStateOne for slot Two; it runs before CheckAllStates in the
    /// SelectedStateTwo setter.
    /// </summary>
    private void UpdateStateTwo()
    {
      _SelectedConfigurationStateModelTwo.LoadStateItemModels();
      _TwoStateItems = _SelectedConfigurationStateModelTwo.StateItemModels;
      RaisePropertyChanged("StateItemsTwo");

      SelectedStateItemTwo = StateItemsTwo.FirstOrDefault();
    }

    private void UpdateStateThree()
    {
      _SelectedConfigurationStateModelThree.LoadStateItemModels();
      _ThreeStateItems = _SelectedConfigurationStateModelThree.StateItemModels;
      RaisePropertyChanged("StateItemsThree");

      SelectedStateItemThree = StateItemsThree.FirstOrDefault();
    }

    private void UpdateStateFour()
    {
      _SelectedConfigurationStateModelFour.LoadStateItemModels();
      _FourStateItems = _SelectedConfigurationStateModelFour.StateItemModels;
      RaisePropertyChanged("StateItemsFour");

      SelectedStateItemFour = StateItemsFour.FirstOrDefault();
    }

    private void UpdateStateFive()
    {
      _SelectedConfigurationStateModelFive.LoadStateItemModels();
      _FiveStateItems = _SelectedConfigurationStateModelFive.StateItemModels;
      RaisePropertyChanged("StateItemsFive");

      SelectedStateItemFive = StateItemsFive.FirstOrDefault();
    }

    private void UpdateStateSix()
    {
      _SelectedConfigurationStateModelSix.LoadStateItemModels();
      _SixStateItems = _SelectedConfigurationStateModelSix.StateItemModels;
      RaisePropertyChanged("StateItemsSix");

      SelectedStateItemSix = StateItemsSix.FirstOrDefault();
    }

    private void UpdateStateSeven()
    {
      _SelectedConfigurationStateModelSeven.LoadStateItemModels();
      _SevenStateItems = _SelectedConfigurationStateModelSeven.StateItemModels;
      RaisePropertyChanged("StateItemsSeven");

      SelectedStateItemSeven = StateItemsSeven.FirstOrDefault();
    }

    private void UpdateStateEight()
    {
      _SelectedConfigurationStateModelEight.LoadStateItemModels();
      _EightStateItems = _SelectedConfigurationStateModelEight.StateItemModels;
      RaisePropertyChanged("StateItemsEight");

      SelectedStateItemEight = StateItemsEight.FirstOrDefault();
    }

    /// <summary>
    /// The item list is replaced and notified before the first item is selected. The view therefore
    /// has the new list when SelectedStateItemNine changes.
    /// </summary>
    private void UpdateStateNine()
    {
      _SelectedConfigurationStateModelNine.LoadStateItemModels();
      _NineStateItems = _SelectedConfigurationStateModelNine.StateItemModels;
      RaisePropertyChanged("StateItemsNine");

      SelectedStateItemNine = StateItemsNine.FirstOrDefault();
    }

    private void UpdateStateTen()
    {
      _SelectedConfigurationStateModelTen.LoadStateItemModels();
      _TenStateItems = _SelectedConfigurationStateModelTen.StateItemModels;
      RaisePropertyChanged("StateItemsTen");

      SelectedStateItemTen = StateItemsTen.FirstOrDefault();
    }

    private void UpdateStateEleven()
    {
      _SelectedConfigurationStateModelEleven.LoadStateItemModels();
      _ElevenStateItems = _SelectedConfigurationStateModelEleven.StateItemModels;
      RaisePropertyChanged("StateItemsEleven");

      SelectedStateItemEleven = StateItemsEleven.FirstOrDefault();
    }

    private void UpdateStateTwelve()
    {
      _SelectedConfigurationStateModelTwelve.LoadStateItemModels();
      _TwelveStateItems = _SelectedConfigurationStateModelTwelve.StateItemModels;
      RaisePropertyChanged("StateItemsTwelve");

      SelectedStateItemTwelve = StateItemsTwelve.FirstOrDefault();
    }

    private void UpdateStateThirteen()
    {
      _SelectedConfigurationStateModelThirteen.LoadStateItemModels();
      _ThirteenStateItems = _SelectedConfigurationStateModelThirteen.StateItemModels;
      RaisePropertyChanged("StateItemsThirteen");

      SelectedStateItemThirteen = StateItemsThirteen.FirstOrDefault();
    }

    private void UpdateStateFourteen()
    {
      _SelectedConfigurationStateModelFourteen.LoadStateItemModels();
      _FourteenStateItems = _SelectedConfigurationStateModelFourteen.StateItemModels;
      RaisePropertyChanged("StateItemsFourteen");

      SelectedStateItemFourteen = StateItemsFourteen.FirstOrDefault();
    }

    private void UpdateStateFifteen()
    {
      _SelectedConfigurationStateModelFifteen.LoadStateItemModels();
      _FifteenStateItems = _SelectedConfigurationStateModelFifteen.StateItemModels;
      RaisePropertyChanged("StateItemsFifteen");

      SelectedStateItemFifteen = StateItemsFifteen.FirstOrDefault();
    }

    /// <summary>
    /// Last of the sixteen update methods. Each reads only its own slot's backing field, so it
    /// assumes the state setter has already stored the new value.
    /// </summary>
    private void UpdateStateSixteen()
    {
      _SelectedConfigurationStateModelSixteen.LoadStateItemModels();
      _SixteenStateItems = _SelectedConfigurationStateModelSixteen.StateItemModels;
      RaisePropertyChanged("StateItemsSixteen");

      SelectedStateItemSixteen = StateItemsSixteen.FirstOrDefault();
    }

    /// <summary>
    /// Recognises the case where every slot is N/A by comparing each Name with
    /// Resources.IdentifierNA, not by guid. It needs all sixteen backing fields and _LogicDoors, so
    /// it works only after InitData. Example: fifteen slots on N/A and slot Nine on a real state
    /// leaves the gate unchanged; moving slot Nine to N/A resets the gate.
    /// </summary>
    private void CheckAllStates()
    {
      if (_SelectedConfigurationStateModelOne.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelTwo.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelThree.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelFour.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelFive.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelSix.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelSeven.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelEight.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelNine.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelTen.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelEleven.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelTwelve.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelThirteen.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelFourteen.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelFifteen.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelSixteen.Name == Resources.IdentifierNA)
      {
        // The reset goes through the setter, so it writes the N/A gate's guid into LogicGate and
        // raises ChangedItem. When any slot holds a real state, the gate is left as chosen.
        SelectedLogicDoor = _LogicDoors.FirstOrDefault();
      }
    }

    /// <summary>
    /// Raised once, at the end of InitData, after both lists and all selections are restored.
    /// </summary>
    public event EventHandler LoadedItem;

    /// <summary>
    /// Raised after each edit that writes to the template: state, state item, logic gate and
    /// TimePulse. It is also raised during InitData, when saved items and the gate are restored
    /// through their setters.
    /// </summary>
    public event EventHandler ChangedItem;

    /// <summary>
    /// Shared by all 33 drop-down flags. The sender is this row, and the EventArgs carries no data.
    /// </summary>
    public event EventHandler DropDownOpen;

    /// <summary>
    /// Counterpart of DropDownOpen, raised whenever any drop-down flag is set to false, even if it
    /// was already false.
    /// </summary>
    public event EventHandler DropDownClose;

    #endregion
  }
}
