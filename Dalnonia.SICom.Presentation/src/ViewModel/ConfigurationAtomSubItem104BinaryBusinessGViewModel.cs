/*
 * Backs one editable binary-item row. It holds a selected state with two state items (bit 0 and
 * bit 1), on and off maneuvers, a type choice, a COT bit mask with its text form in CotDisplay,
 * and an IOA. The constructor builds the state and maneuver lists from EquipmentData, each led by
 * an NA placeholder, while _IsReadingFromEquipment is true, so those selections raise no
 * user-update event. After that, each selection setter sets UserUpdate and fires
 * ConfigurationAtomSubItemItemUserUpdated. The Load* methods push stored values into the
 * selections; LoadCot also turns the mask into a list of codes, and the dropdown flags raise open
 * or close events for the parent.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// It implements IDataErrorInfo, but the indexer and Error both return null, so bindings that
    /// validate through this interface never see an error.
    /// </summary>
    public class ConfigurationAtomSubItem104BinaryBusinessGViewModel : ViewModelBase , IDataErrorInfo
    {
        #region Members

        /// <summary>
        /// Passed to the dialog service as the owner when ViewBinaryCOT shows the COT selector
        /// window.
        /// </summary>
        private object _Parent;
        private readonly IDialogService _DialogService;
        
        private EquipmentData _EquipmentData;
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;
        private uint _Address;
        private ushort _Position;

        
        /// <summary>
        /// Starts true so that selections made while the constructor fills the lists count as
        /// loading, not as user edits. The constructor clears it as its last step.
        /// </summary>
        private bool _IsReadingFromEquipment = true;
        private ObservableCollection<ConfigurationStateBusinessGViewModel> _StateModels;
        private ConfigurationStateBusinessGViewModel _SelectedState;
        private bool _IsCustomNameEnabled = true;
        private bool _IsStateEnabled = true;

        /// <summary>
        /// Item lists for the two bits. For a real state, the SelectedState setter fills each list
        /// with its own copies of the state's items. LoadCriterion104Bit0 and LoadCriterion104Bit1
        /// instead point them at the state's own StateItemModels collection.
        /// </summary>
        private ObservableCollection<ConfigurationStateItemModel> _StateItems0;
        private ObservableCollection<ConfigurationStateItemModel> _StateItems1;
        private ConfigurationStateItemModel _SelectedStateItem0;
        private ConfigurationStateItemModel _SelectedStateItem1;
        private ObservableCollection<SettingEnumItem> _CotSettingEnumItemModels;
        /// <summary>
        /// COT bit mask that LoadCot decodes; bit 0 becomes the first code appended to CotDisplay
        /// and bit 11 the last.
        /// </summary>
        private uint _SelectedCotSettingEnumItem;
        private string _CotDisplay;

        /// <summary>
        /// Never becomes zero through the IOA setter, which ignores a zero value.
        /// </summary>
        private ushort _IOA;
      
        private ObservableCollection<SettingEnumItem> _TypeSettingEnumItemModels;
        private SettingEnumItem _SelectedTypeSettingEnumItem;
        private ObservableCollection<ConfigurationManeuverBusinessHViewModel> _ManeuverModels;
        private ConfigurationManeuverBusinessHViewModel _SelectedOnCommand;
        private ConfigurationManeuverBusinessHViewModel _SelectedOffCommand;

        /// <summary>
        /// While true, the IsEnabledStateItem getter reports false whatever value was last stored.
        /// Offline construction sets it false.
        /// </summary>
        private bool _Locked;
        private bool _Offline;
        private bool _IsEnabledCOTSelector;
        private bool _IsEnabledStateItem1;

        private string _ToolTipRangeFunction;
        private string _ToolTipRangeInformation;
        private bool _IsEnabledStateItem;
        private bool _IsDropDown;
        private bool _IsDropDownItem;
        private bool _IsDropDownCOT;
        private bool _IsDropDownType;
        private bool _IsDropDownManeuverOn;
        private bool _IsDropDownManeuverOff;
        private bool _Fix = true;

        private RelayCommand _ViewBinaryCOTCommand;
        private Visibility _VisibilityDebugInfo = Visibility.Collapsed;

        #endregion

        #region Constructors
 
        /// <summary>
        /// The atom item must contain a Type sub-item, because LoadTypeSettingEnumItemViewModels
        /// dereferences its SettingEnum without a null check.
        /// </summary>
        public ConfigurationAtomSubItem104BinaryBusinessGViewModel(EquipmentData equipmentData, ConfigurationAtomItem selectedConfigurationAtomItem, Boolean offline, object parent)
        {

            _Parent = parent;

            // Resolved once here; ViewBinaryCOT uses it to show the COT selector dialog.
            _DialogService = ServiceLocator.Resolve<IDialogService>();
            var numberFormatInfo = System.Globalization.CultureInfo.CreateSpecificCulture(System.Threading.Thread.CurrentThread.CurrentCulture.Name).NumberFormat;


            // Same placeholder text that LoadCot writes for an empty mask, so a fresh row and a
            // zero mask look alike.
            CotDisplay = "COT SELECTOR";
      
            _Offline = offline;

            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;

            if(_Offline)
            {
                _Locked = false;
            }

            // The custom name and state editors are disabled only on this locked path; otherwise
            // they keep their default of true.
            if (_Locked)
            {
                UpdatePermission(false);
            }

            _EquipmentData = equipmentData;
            // Selects the NA placeholder state, which fills StateItems0 and StateItems1 with one
            // NA entry each. The two raises that follow make bindings reread both lists.
            LoadStateViewModels();

            RaisePropertyChanged("StateItems0");
            RaisePropertyChanged("StateItems1");

            LoadManeuverViewModels();
            LoadCotSettingEnumItemViewModels();
            LoadTypeSettingEnumItemViewModels();

            // From here on, each selection setter counts as a user edit unless a caller sets
            // IsReadingFromEquipment back to true.
            _IsReadingFromEquipment = false;
        }

        #endregion

        #region Events

        /// <summary>
        /// Fired by ChangeStatus whenever a selection setter runs while IsReadingFromEquipment is
        /// false, even if the new value equals the old one.
        /// </summary>
        public event System.EventHandler ConfigurationAtomSubItemItemUserUpdated;
        /// <summary>
        /// Fired when any of the six IsDropDown* flags is set to true; the Close event follows a
        /// set to false.
        /// </summary>
        public event System.EventHandler ConfigurationAtomSubItemDropDownOpen;
        public event System.EventHandler ConfigurationAtomSubItemDropDownClose;

        #endregion

        #region Properties

        /// <summary>
        /// Plain flag with no change notification. Callers can set it around their own Load* calls
        /// so those selections are not reported as user edits.
        /// </summary>
        public bool IsReadingFromEquipment
        {
            get { return _IsReadingFromEquipment; }
            set { _IsReadingFromEquipment = value; }
        }

 
        public uint Address
        {
            get { return _Address; }
            set 
            { 
                _Address = value;
                RaisePropertyChanged("Address");
            }
        }
        public ushort Position104
        {
            get { return _Position; }
            set 
            { 
                _Position = value;
                RaisePropertyChanged("Position104");
            }
        }
        /// <summary>
        /// The setter discards its value and only raises a change; LoadStateViewModels is what
        /// replaces the list.
        /// </summary>
        public ObservableCollection<ConfigurationStateBusinessGViewModel> States
        {
            get 
            {
                return _StateModels;
            }
            set
            {
                RaisePropertyChanged("States");
            }
        }
        /// <summary>
        /// A null value keeps the current state, yet the setter still runs the rest of its logic
        /// against that kept state. For a real state it rebuilds both item lists even then.
        /// </summary>
        public ConfigurationStateBusinessGViewModel SelectedState
        {
            get 
            {
                return _SelectedState;
            }
            set 
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                if (value != null)
                {
                    _SelectedState = value;
                    RaisePropertyChanged("SelectedState");
                    
                }

               // The NA placeholder is recognised by its name, and selecting it disables the state
               // item pickers.
               if(_SelectedState.Name == Resources.IdentifierNA){
                  IsEnabledStateItem = false;
                  }
                else{
                     IsEnabledStateItem = true;
                }

                if (_SelectedState.Name != Resources.IdentifierNA)
                {
                    // Each state item is copied into two new models, one per list, built from
                    // Name, Position, Bit, StateItemGuid and Id, so the two lists hold distinct
                    // instances.
                    StateItems0 = new ObservableCollection<ConfigurationStateItemModel>();
                    StateItems1 = new ObservableCollection<ConfigurationStateItemModel>();
                    foreach (var item in _SelectedState.StateItemModels)
                    {
                        StateItems0.Add(new ConfigurationStateItemModel(item.Name, item.Position, item.Bit, item.StateItemGuid, item.Id));
                        StateItems1.Add(new ConfigurationStateItemModel(item.Name, item.Position, item.Bit, item.StateItemGuid, item.Id));
                    }

                    if (value != null)
                    {
                         if (_SelectedState != value && SelectedStateItem0 == null)
                        {
                            SelectedStateItem0 = value.StateItemModels.FirstOrDefault();
                        }

                        if (_SelectedState != value && SelectedStateItem1 == null)
                        {
                            SelectedStateItem1 = value.StateItemModels.FirstOrDefault();
                        }

                        RaisePropertyChanged("StateItems0");
                        RaisePropertyChanged("StateItems1");
                        RaisePropertyChanged("SelectedStateItem0");
                        RaisePropertyChanged("SelectedStateItem1");                 
                    }
                }
                else
                {
                    if (value != null)
                    {
                        // The placeholder state gets a single NA entry in each list, each with a
                        // freshly generated Guid.
                        StateItems0 = new ObservableCollection<ConfigurationStateItemModel>();
                        StateItems1 = new ObservableCollection<ConfigurationStateItemModel>();

                        StateItems0.Add(new ConfigurationStateItemModel(Resources.IdentifierNA, null, 0, Guid.NewGuid()));
                        StateItems1.Add(new ConfigurationStateItemModel(Resources.IdentifierNA, null, 0, Guid.NewGuid()));

                        if (_SelectedState != value && SelectedStateItem0 == null)
                        {
                            SelectedStateItem0 = value.StateItemModels.FirstOrDefault();
                        }

                        if (_SelectedState != value && SelectedStateItem1 == null)
                        {
                            SelectedStateItem1 = value.StateItemModels.FirstOrDefault();
                        }

                        RaisePropertyChanged("SelectedStateItem0");
                        RaisePropertyChanged("SelectedStateItem1");
                    }
                }
            }
        }
        public ObservableCollection<ConfigurationStateItemModel> StateItems0
        {
            get
            {
                return _StateItems0;
            }
            set
            {
                _StateItems0 = value;
                RaisePropertyChanged("StateItems0");
            }
        }
        public ObservableCollection<ConfigurationStateItemModel> StateItems1
        {
            get
            {
                return _StateItems1;
            }
            set
            {
                _StateItems1 = value;
                RaisePropertyChanged("StateItems1");
            }
        }
        /// <summary>
        /// Records a user edit before storing. A null value is stored as given, unlike in
        /// SelectedState and the maneuver setters, which keep their old value.
        /// </summary>
        public ConfigurationStateItemModel SelectedStateItem0
        {
            get
            {
                return _SelectedStateItem0;
            }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                _SelectedStateItem0 = value;
                RaisePropertyChanged("SelectedStateItem0");
            }
        }
        public ConfigurationStateItemModel SelectedStateItem1
        {
            get
            {
                return _SelectedStateItem1;
            }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
         
                _SelectedStateItem1 = value;
                RaisePropertyChanged("SelectedStateItem1");
            }
        }
        /// <summary>
        /// Only stores the mask and notifies. CotDisplay is rebuilt by LoadCot, not by this setter,
        /// so setting the mask alone leaves the text as it was.
        /// </summary>
        public uint SelectedCotSettingEnumItem
        {
            get
            {
                return _SelectedCotSettingEnumItem;
            }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                _SelectedCotSettingEnumItem = value;
                RaisePropertyChanged("SelectedCotSettingEnumItem");
            }
        }
        public string CotDisplay
        {
            get
            {
                return _CotDisplay;
            }
            set
            {
               _CotDisplay = value;
               RaisePropertyChanged("CotDisplay");
            }
        }
        /// <summary>
        /// Builds a new collection on every read from the COT sub-item's enum items, ordered by
        /// Position. Reading it needs a COT sub-item with a SettingEnum, since the first match is
        /// dereferenced directly.
        /// </summary>
        public ObservableCollection<SettingEnumItem> CotSettingEnumItems
        {
            get
            {
                return new ObservableCollection<SettingEnumItem>((_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.COT).FirstOrDefault().SettingEnum.SettingEnumItems).OrderBy(x => x.Position));
            }
            set
            {
                 RaisePropertyChanged("CotSettingEnumItems");
            }
        }
        /// <summary>
        /// Any non-null type enables the COT selector and null disables it; the bit-1 enablement
        /// depends on the type's Value.
        /// </summary>
        public SettingEnumItem SelectedTypeSettingEnumItem
        {
            get
            {
                return _SelectedTypeSettingEnumItem;
            }
            set
            {
              if (!_IsReadingFromEquipment)
              {
                  UserUpdate = true;
                  ChangeStatus();
              }

              _SelectedTypeSettingEnumItem = value;

              if (_SelectedTypeSettingEnumItem != null)
              {
                  IsEnabledCOTSelector = true;

                  // Types with Value 0, 1 or 30 disable the second state item, and
                  // IsEnabledStateItem1 then snaps SelectedStateItem1 to the first entry of
                  // StateItems1. All other values enable it.
                  if (_SelectedTypeSettingEnumItem.Value == 0 || _SelectedTypeSettingEnumItem.Value == 1 || _SelectedTypeSettingEnumItem.Value == 30)
                  {
                      IsEnabledStateItem1 = false;
                  }
                  else
                  {
                      IsEnabledStateItem1 = true;
                  }

                  RaisePropertyChanged("IsEnabledStateItem1");
              }
              else
              {
                  IsEnabledCOTSelector = false;
              }

              // Choosing the "-" type resets the dependent choices. The mask becomes 0 and
              // CotDisplay is set directly, because assigning the mask does not rebuild the text.
              // Maneuvers, state and both state items are then set to entries named "-". A list
              // with no such entry yields null: the maneuver and state setters then keep their
              // current values, while the two state item setters store the null.
              if (_SelectedTypeSettingEnumItem != null && _SelectedTypeSettingEnumItem.Name == "-")
              {
                  SelectedCotSettingEnumItem = 0;
                  CotDisplay = "COT SELECTOR";
                  RaisePropertyChanged("CotDisplay");

                  if (Maneuvers != null)
                  {
                      SelectedOnCommand = Maneuvers.Where(x => x.Name == "-").FirstOrDefault();
                      SelectedOffCommand = Maneuvers.Where(x => x.Name == "-").FirstOrDefault();
                  }

                  if (States != null)
                      SelectedState = States.Where(x => x.Name == "-").FirstOrDefault();

                  if (StateItems0 != null)
                      SelectedStateItem0 = StateItems0.Where(x => x.Name == "-").FirstOrDefault();

                  if (StateItems1 != null)
                      SelectedStateItem1 = StateItems1.Where(x => x.Name == "-").FirstOrDefault();

              }

              RaisePropertyChanged("SelectedTypeSettingEnumItem"); 
            }
        }
        public bool IsEnabledCOTSelector
        {
            get
            {
                return _IsEnabledCOTSelector;
            }
            set
            {
                _IsEnabledCOTSelector = value;
                RaisePropertyChanged("IsEnabledCOTSelector"); 
            }
        }
        /// <summary>
        /// Disabling snaps SelectedStateItem1 to the first entry of StateItems1, so StateItems1
        /// must already exist. Enabling leaves the current selection alone.
        /// </summary>
        public bool IsEnabledStateItem1
        {
            get
            {
                return _IsEnabledStateItem1;
            }
            set
            {
                if (value == false)
                {
                    SelectedStateItem1 = StateItems1.FirstOrDefault();
                    RaisePropertyChanged("SelectedStateItem1"); 
                }

                _IsEnabledStateItem1 = value;
                RaisePropertyChanged("IsEnabledStateItem1"); 
            }
        } 
        /// <summary>
        /// The setter discards its value and only raises a change; LoadManeuverViewModels fills the
        /// list.
        /// </summary>
        public ObservableCollection<ConfigurationManeuverBusinessHViewModel> Maneuvers
        {
            get
            {
                return _ManeuverModels;
            }
            set
            {
                RaisePropertyChanged("Maneuvers"); 
            }
        }
        /// <summary>
        /// Like CotSettingEnumItems, this returns a fresh copy ordered by Position on each read,
        /// here taken from the Type sub-item.
        /// </summary>
        public ObservableCollection<SettingEnumItem> TypeSettingEnumItems
        {
            get
            {
                return new ObservableCollection<SettingEnumItem>((_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x=>x.Type == (int)DigitalEvent104TypeEnum.Type).FirstOrDefault().SettingEnum.SettingEnumItems).OrderBy(x=>x.Position));
            }
            set
            {
                RaisePropertyChanged("TypeSettingEnumItems");
            }
        }
        /// <summary>
        /// A null value is ignored, but the change is still raised so bindings reread the kept
        /// command, and the user-update event still fires outside loading.
        /// </summary>
        public ConfigurationManeuverBusinessHViewModel SelectedOnCommand
        {
            get 
            {
                return _SelectedOnCommand;
            }
            set 
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                
                if (value != null)
                {
                    _SelectedOnCommand = value;
                }

                RaisePropertyChanged("SelectedOnCommand");            
            }
        }
        public ConfigurationManeuverBusinessHViewModel SelectedOffCommand
        {
            get 
            {
                return _SelectedOffCommand;
            }
            set 
            {
               if (!_IsReadingFromEquipment)
               {
                   UserUpdate = true;
                   ChangeStatus();
               }
             
                
               if (value != null)
                {
                    _SelectedOffCommand = value;
                }

                RaisePropertyChanged("SelectedOffCommand");
            }
        }

        /// <summary>
        /// Set true by the first recorded user edit; no shown code sets it back to false.
        /// </summary>
        public bool UserUpdate { get; private set; }

        #region ToolTips

        public string ToolTipRangeFunction
        {
            get { return _ToolTipRangeFunction; }
            set {
                _ToolTipRangeFunction = value;
                RaisePropertyChanged("ToolTipRangeFunction");
            }
        }
        public string ToolTipRangeInformation
        {
            get { return _ToolTipRangeInformation; }
            set
            {
                _ToolTipRangeInformation = value;
                RaisePropertyChanged("ToolTipRangeInformation");
            }
        }
  
        #endregion
 
        /// <summary>
        /// Zero leaves the previous IOA in place. For example, an IOA of 15 stays 15 after
        /// LoadIOA(0), though a user edit is still flagged outside loading.
        /// </summary>
        public ushort IOA
        {
            get
            {
                return _IOA;
            }
            set {

                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

                if (value != 0)
                {
                    _IOA = value;
                }
                RaisePropertyChanged("IOA");
            }
        }
        public Boolean IsCustomNameEnabled
        {
            get 
            { 
                return _IsCustomNameEnabled; 
            }
            set 
            {
            
                _IsCustomNameEnabled = value;
                RaisePropertyChanged("IsCustomNameEnabled"); 
            }
        }     
        public Boolean IsStateEnabled
        {
            get 
            { 
                return _IsStateEnabled; 
            }
            set 
            {
                _IsStateEnabled = value; 
                RaisePropertyChanged("IsStateEnabled"); 
            }
        }
        /// <summary>
        /// Reads false while _Locked is set, whatever was last assigned. The setter still stores
        /// the value, so it takes effect once _Locked is false.
        /// </summary>
        public Boolean IsEnabledStateItem
        {
            get
            { 
                if(_Locked)
                {
                    return false;
                }
                else
                {
                    return _IsEnabledStateItem;
                }           
    
            }
            set
            {
                _IsEnabledStateItem = value;
                RaisePropertyChanged("IsEnabledStateItem"); 
            }
        }
        /// <summary>
        /// Each set raises Open or Close, even when the value is unchanged. All six dropdown flags
        /// share these two events with plain EventArgs, so a handler cannot tell from the event
        /// alone which list opened.
        /// </summary>
        public bool IsDropDown
        {
            get
            {
                return _IsDropDown;
            }
            set
            {
                _IsDropDown = value;
                RaisePropertyChanged("IsDropDown");


                if (value)
                {
                    ConfigurationAtomSubItemDropDownOpen?.Invoke(this, new EventArgs());
                }
                else
                {
                    ConfigurationAtomSubItemDropDownClose?.Invoke(this, new EventArgs());
                }
            }
        }
        public bool IsDropDownItem
        {
            get
            {
                return _IsDropDownItem;
            }
            set
            {
                _IsDropDownItem = value;
                RaisePropertyChanged("IsDropDownItem");


                if (value)
                {
                    ConfigurationAtomSubItemDropDownOpen?.Invoke(this, new EventArgs());
                }
                else
                {
                    ConfigurationAtomSubItemDropDownClose?.Invoke(this, new EventArgs());
                }
            }
        }
        public bool IsDropDownCOT
        {
            get
            {
                return _IsDropDownCOT;
            }
            set
            {
                _IsDropDownCOT = value;
                RaisePropertyChanged("IsDropDownCOT");


                if (value)
                {
                    ConfigurationAtomSubItemDropDownOpen?.Invoke(this, new EventArgs());
                }
                else
                {
                    ConfigurationAtomSubItemDropDownClose?.Invoke(this, new EventArgs());
                }
            }
        }
        public bool IsDropDownType
        {
            get
            {
                return _IsDropDownType;
            }
            set
            {
                _IsDropDownType = value;
                RaisePropertyChanged("IsDropDownType");


                if (value)
                {
                    ConfigurationAtomSubItemDropDownOpen?.Invoke(this, new EventArgs());
                }
                else
                {
                    ConfigurationAtomSubItemDropDownClose?.Invoke(this, new EventArgs());
                }
            }
        }
        public bool IsDropDownManeuverOn
        {
            get
            {
                return _IsDropDownManeuverOn;
            }
            set
            {
                _IsDropDownManeuverOn = value;
                RaisePropertyChanged("IsDropDownManeuverOn");


                if (value)
                {
                    ConfigurationAtomSubItemDropDownOpen?.Invoke(this, new EventArgs());
                }
                else
                {
                    ConfigurationAtomSubItemDropDownClose?.Invoke(this, new EventArgs());
                }
            }
        }
        public bool IsDropDownManeuverOff
        {
            get
            {
                return _IsDropDownManeuverOff;
            }
            set
            {
                _IsDropDownManeuverOff = value;
                RaisePropertyChanged("IsDropDownManeuverOff");


                if (value)
                {
                    ConfigurationAtomSubItemDropDownOpen?.Invoke(this, new EventArgs());
                }
                else
                {
                    ConfigurationAtomSubItemDropDownClose?.Invoke(this, new EventArgs());
                }
            }
        }

        public Boolean Fix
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
        public Visibility VisibilityDebugInfo
        {
            get 
            { 
                return _VisibilityDebugInfo; 
            }
            set
            { 
                _VisibilityDebugInfo = value;
                RaisePropertyChanged("VisibilityDebugInfo"); 
            } 
        }

        #endregion

        #region Commands

        /// <summary>
        /// Created on first read and cached, so the view always binds to the same command instance.
        /// </summary>
        public RelayCommand ViewBinaryCOTCommand
        {
            get
            {
                if (_ViewBinaryCOTCommand == null)
                {
                    _ViewBinaryCOTCommand = new RelayCommand(x => ViewBinaryCOT());
                }

                return _ViewBinaryCOTCommand;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Opens the COT selector with the selected type's Value and the current mask, so a type
        /// with a Value must be selected first. Only a dialog result of true applies the returned
        /// COTTotalValue, and it does so through LoadCot, which also rebuilds CotDisplay. Any other
        /// result leaves the mask and the text unchanged.
        /// </summary>
        public void ViewBinaryCOT()
        {
            var viewModel = new COTSelectorViewModel(this.SelectedTypeSettingEnumItem.Value.Value, (int?)this.SelectedCotSettingEnumItem);

            if (_DialogService.ShowDialog<Dalnonia.SICom.Presentation.View.COTSelectorWindow>(_Parent, viewModel) == true)
            {
                var item = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.COT).FirstOrDefault();
                this.LoadCot(0, null, (uint)viewModel.COTTotalValue.Value);              
                RaisePropertyChanged("CotDisplay");
            }

        }
        /// <summary>
        /// Finds the first state whose Criterion matches, then the item with the requested bit,
        /// falling back to that state's first item, and gives both bit selections the same item. An
        /// unknown criterion passes null to SelectedState, which keeps its current state, so the
        /// bit search then runs on that state.
        /// </summary>
        public void LoadCriterion(uint memory, ushort criterion, int bit)
        {
            SelectedState = States.Where(x => x.Criterion == criterion).FirstOrDefault();

            var matchingItem = SelectedState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();

            if (matchingItem == null)
            {
                matchingItem = SelectedState.StateItemModels.FirstOrDefault();
            }

            SelectedStateItem0 = matchingItem;
            SelectedStateItem1 = matchingItem;
        }
        /// <summary>
        /// Selects the state for the criterion, then replaces StateItems0 with the state's own
        /// StateItemModels so that the chosen item is an entry of that list. An unmatched bit falls
        /// back to the first entry; for example, asking for bit 5 from items with bits 0, 1 and 2
        /// selects whichever item comes first.
        /// </summary>
        public void LoadCriterion104Bit0(uint memory, ushort criterion, int bit)
        {
            try
            {
                var state = States.Where(x => x.Criterion == criterion).FirstOrDefault();

                SelectedState = state;
                // This must come after the SelectedState assignment, because the state setter
                // rebuilds StateItems0 with copies and would otherwise overwrite this list.
                StateItems0 = SelectedState.StateItemModels;

                var matchingItem = SelectedState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();

                if (matchingItem == null)
                {
                    SelectedStateItem0 = StateItems0.FirstOrDefault();
                }
                else
                {
                    SelectedStateItem0 = matchingItem;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Works like LoadCriterion104Bit0 for the second bit, but it reassigns SelectedState only
        /// when the state differs. The state setter rebuilds both item lists, so an unconditional
        /// assignment would replace the StateItems0 list that LoadCriterion104Bit0 just set for the
        /// same criterion.
        /// </summary>
        public void LoadCriterion104Bit1(uint memory, ushort criterion, int bit)
        {

            var state = States.Where(x => x.Criterion == criterion).FirstOrDefault();

            if (SelectedState != state)
            {
                SelectedState = state;
            }
            StateItems1 = SelectedState.StateItemModels;

            var matchingItem = SelectedState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();

            if (matchingItem == null)
            {
                SelectedStateItem1 = StateItems1.FirstOrDefault();
            }
            else
            {
                SelectedStateItem1 = matchingItem;
            }
        }

        /// <summary>
        /// Stores the mask, then rebuilds CotDisplay from it. Each code appended for a set bit goes
        /// through the CotDisplay setter and raises a change.
        /// </summary>
        public void LoadCot(uint memory, ushort? settingEnum, uint settingEnumItem)
        {
            var item = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.COT).FirstOrDefault();

            SelectedCotSettingEnumItem = settingEnumItem;

            int[] vet = new int[12];

            // Only the 12 cause bits are read; higher bits of the relay's 16-bit value show no code.
            string value = Convert.ToString((int)SelectedCotSettingEnumItem & 0xFFF, 2);
            // A zero mask shows the "COT SELECTOR" placeholder. Any other mask clears the text
            // before the causes are appended.
            if (value != "0")
            {
                this.CotDisplay = " ";
            }
            else
            {
                this.CotDisplay = "COT SELECTOR";
            }
            // Left-padding to 12 characters puts bit 0 at index 11 and bit 11 at index 0. For
            // example, mask 5 gives "101", padded to "000000000101", so only vet[11] and vet[9]
            // are 1.
            while (value.Count<Char>() != 12)
            {
                value = "0" + value;
            }
            for (int i = 0; i <= 11; i++)
            {

                if (value[i] == '1')
                {
                    vet[i] = 1;
                }
                else
                {
                    vet[i] = 0;
                }
            }

            // Codes are appended from bit 0 upward, each as a space, the code and " |". For mask 5
            // the text becomes " " + " 1 |" + " 3 |", that is "  1 | 3 |".
            if (vet[11] == 1)
                this.CotDisplay += " 1" + " |";

            if (vet[10] == 1)
                this.CotDisplay += " 2" + " |";

            if (vet[9] == 1)
                this.CotDisplay += " 3" + " |";

            if (vet[8] == 1)
                this.CotDisplay += " 5" + " |";

            if (vet[7] == 1)
                this.CotDisplay += " 20" + " |";

            if (vet[6] == 1)
                this.CotDisplay += " 37" + " |";

            if (vet[5] == 1)
                this.CotDisplay += " 21" + " |";

            if (vet[4] == 1)
                this.CotDisplay += " 22" + " |";

            if (vet[3] == 1)
                this.CotDisplay += " 23" + " |";

            if (vet[2] == 1)
                this.CotDisplay += " 24" + " |";

            if (vet[1] == 1)
                this.CotDisplay += " 38" + " |";

            if (vet[0] == 1)
                this.CotDisplay += " 39" + " |";

            if (this.CotDisplay.Contains("|"))
            {
                this.CotDisplay.Replace("COT SELECTOR", null);
            }
        }
        /// <summary>
        /// Picks the Type enum item whose Value equals settingEnumItem and needs the Type sub-item
        /// to exist. No match selects null, which disables the COT selector.
        /// </summary>
        public void LoadType(uint memory, ushort? settingEnum, uint settingEnumItem)
        {
            var item = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.Type).FirstOrDefault();

            SelectedTypeSettingEnumItem = item.SettingEnum.SettingEnumItems.Where(x => x.Value == settingEnumItem).FirstOrDefault();
        }

        /// <summary>
        /// Unlike the LoadCriterion methods there is no fallback: an unmatched bit sets the
        /// selection to null. Nothing changes when no state is selected.
        /// </summary>
        public void Load1Bit104(int key)
        {
            if (SelectedState != null)
            {
                SelectedStateItem1 = SelectedState.StateItemModels.Where(x => x.Bit == key).FirstOrDefault();
            }
        }
        public void Load0Bit104(int key)
        {
            if (SelectedState != null)
            {
                SelectedStateItem0 = SelectedState.StateItemModels.Where(x => x.Bit == key).FirstOrDefault();
            }
        }

        /// <summary>
        /// Looks up the default state by Id, then its two default items by Id, and loads them by
        /// criterion and bit. Anything not found becomes 0: with no default state, criterion 0
        /// matches the NA placeholder first, because LoadStateViewModels adds it at index 0 with
        /// criterion 0.
        /// </summary>
        public void LoadDefault()
        {
            var state = _StateModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultStateOne).FirstOrDefault();
            ConfigurationStateItemModel stateItem;
            ConfigurationStateItemModel stateItem2;

            if (state != null)
            {
                stateItem = state.StateItemModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultBitOne).FirstOrDefault();
            }
            else
            {
                stateItem = null;
            }

            if (state != null)
            {
                stateItem2 = state.StateItemModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultBitTwo).FirstOrDefault();
            }
            else
            {
                stateItem2 = null;
            }
          
            
            // Bit 0 is loaded before bit 1, so LoadCriterion104Bit1 finds the state already
            // selected and leaves StateItems0 as LoadCriterion104Bit0 set it.
            this.LoadCriterion104Bit0(0, (ushort)(state?.Criterion ?? 0), (ushort)(stateItem?.Bit ?? 0));
            this.LoadCriterion104Bit1(0, (ushort)(state?.Criterion ?? 0), (ushort)(stateItem2?.Bit ?? 0));
        }

        /// <summary>
        /// Goes through the IOA setter, so zero is ignored and, outside loading, a user edit is
        /// flagged.
        /// </summary>
        public void LoadIOA(ushort ioa)
        {
            IOA = ioa;
        }
        private void UpdatePermission(bool enabled)
        {
            IsCustomNameEnabled = enabled;
            IsStateEnabled = enabled;
        }
  
        /// <summary>
        /// The NA placeholder comes first, with no Id, criterion 0 and no items. One model per
        /// equipment state follows in EquipmentData order, and the first entry is then selected,
        /// which also fills both item lists.
        /// </summary>
        private void LoadStateViewModels()
        {
            _StateModels = new ObservableCollection<ConfigurationStateBusinessGViewModel>();
            _StateModels.Add(new ConfigurationStateBusinessGViewModel(Resources.IdentifierNA, null, _EquipmentData, 0, new ObservableCollection<StateItem>()));
            
            foreach (State item in _EquipmentData.States)
            {
                _StateModels.Add(new ConfigurationStateBusinessGViewModel(item.NameTranlated, item.Id, _EquipmentData, (uint)item.Criterion, new ObservableCollection<StateItem>(item.StateItems.ToList())));
            }  

            RaisePropertyChanged("States");
   
            SelectedState = States.FirstOrDefault();
        }
        /// <summary>
        /// Leaves _CotSettingEnumItemModels empty; the COT options shown come from
        /// CotSettingEnumItems, which rebuilds them on each read.
        /// </summary>
        private void LoadCotSettingEnumItemViewModels()
        {
            _CotSettingEnumItemModels = new ObservableCollection<SettingEnumItem>();
            var cotSubItem = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.COT).FirstOrDefault();
        }
        /// <summary>
        /// Fills the type list from the Type sub-item ordered by Position. It needs a Type
        /// sub-item, because FirstOrDefault yields null otherwise and the dereference throws.
        /// </summary>
        private void LoadTypeSettingEnumItemViewModels()
        {
            _TypeSettingEnumItemModels = new ObservableCollection<SettingEnumItem>();

            var typeSubItem = _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.Type).FirstOrDefault();
            _TypeSettingEnumItemModels = new ObservableCollection<SettingEnumItem>((typeSubItem.SettingEnum.SettingEnumItems.OrderBy(x=>x.Position)));
            
        }

        /// <summary>
        /// The NA placeholder, with key 0, leads the list, followed by the equipment maneuvers in
        /// order, and both commands start on it.
        /// </summary>
        private void LoadManeuverViewModels()
        {
            _ManeuverModels = new ObservableCollection<ConfigurationManeuverBusinessHViewModel>();
            _ManeuverModels.Add(new ConfigurationManeuverBusinessHViewModel(Resources.IdentifierNA, null, _EquipmentData, 0));

            foreach (Maneuver item in _EquipmentData.Maneuvers)
            {
                _ManeuverModels.Add(new ConfigurationManeuverBusinessHViewModel(item.NameTranslated, item.Id, _EquipmentData, item.Key));
            }

            RaisePropertyChanged("Maneuvers");

            SelectedOnCommand = Maneuvers.FirstOrDefault();
            SelectedOffCommand = Maneuvers.FirstOrDefault();
        }
        /// <summary>
        /// Fired for each recorded edit. The plain EventArgs do not say which property changed.
        /// </summary>
        private void ChangeStatus()
        {
            if (this.ConfigurationAtomSubItemItemUserUpdated != null)
                this.ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
        }
        private void CheckRelations()
        {
        }

        #endregion

        #region IDataErrorInfo

        /// <summary>
        /// Every column is reported as error-free.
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
        public string Error
        {
            get { return null; }
        }
        /// <summary>
        /// Checks the value against the RangeFUN sub-item's Min and Max, using 999999 as the upper
        /// bound when Max is unset. It returns null inside the range and "-" outside; for example,
        /// Min 1 with no Max gives "-" for 0 and null for 500. It needs a RangeFUN sub-item.
        /// </summary>
        private string ValidateFunction(uint value)
        {
            uint maxValue;

            if (_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max.HasValue)
            {
                maxValue = (uint)_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max;
            }
            else
            {
                maxValue = 999999;
            }

            decimal decimalValue = value;

            if (decimalValue >= _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Min &&
                value <= maxValue)
            {
                return null;
            }
            else
            {
                return "-";
            }
        }
        /// <summary>
        /// Same shape as ValidateFunction. The lower bound is the RangeINF sub-item's Min, and the
        /// upper bound is found exactly as in ValidateFunction, with 999999 when unset.
        /// </summary>
        private string ValidateInformation(uint value)
        {
            uint maxValue;
            if (_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max.HasValue)
            {
                maxValue = (uint)_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeFUN).FirstOrDefault().Max;
            }
            else
            {
                maxValue = 999999;
            }
            decimal decimalValue = value;
            if (decimalValue >= _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Type == (int)DigitalEvent104TypeEnum.RangeINF).FirstOrDefault().Min &&
                value <= maxValue)
            {
                return null;
            }
            else
            {
                return "-";
            }
        }
        #endregion
    }
}
