/*
 * View model for one channel sub-item row. It builds a list of state view models from the
 * equipment's states, with an N/A entry first, and tracks the chosen state and the chosen bit item
 * inside that state. Selection changes made after construction mark the row as user-updated, show
 * a warning icon and raise ConfigurationAtomSubItemItemUserUpdated. Changes made while
 * IsReadingFromEquipment is true do neither. LoadCriterion and LoadDefault pick the state and bit
 * from a criterion/bit pair or from the atom item's default ids. The two dropdown flags forward
 * open and close events, and the IDataErrorInfo members report no error for any column.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.View;
using System.Collections.ObjectModel;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationAtomSubItemChannelBusinessGViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Events

        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;
        public event EventHandler ConfigurationAtomSubItemDropDownOpen;
        public event EventHandler ConfigurationAtomSubItemDropDownClose;

        #endregion

        #region Variables

        /// <summary>
        /// While this is true, the SelectedState and SelectedStateItem setters skip the user-update
        /// marking. Callers can set it around loads from equipment so those loads are not flagged
        /// as edits.
        /// </summary>
        public bool IsReadingFromEquipment { get { return _IsReadingFromEquipment; } set { _IsReadingFromEquipment = value; } }
        private EquipmentData _EquipmentData;
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;
        private uint _Address;
        private ObservableCollection<ConfigurationStateBusinessGViewModel> _StateModels;
        private ConfigurationStateBusinessGViewModel _SelectedState;
        private ConfigurationStateItemModel _SelectedStateItem;
        private string _ImageStatus;
        private string _ImageToolTip;
        private bool _Locked;
        private bool _Offline;
        /// <summary>
        /// Starts true so that the selection made inside the constructor is not flagged; the
        /// constructor clears it as its last step.
        /// </summary>
        private bool _IsReadingFromEquipment = true;
        private bool _IsCustomNameEnabled = true;
        private bool _IsStateEnabled = true;
        private bool _IsEnabledStateItem;
        private bool _IsDropDown;
        private bool _IsDropDownItem;
        private Visibility _VisibilityStatus = Visibility.Hidden;

        #endregion

        #region Contructors

        /// <summary>
        /// Order matters: _EquipmentData must be assigned before LoadStateViewModels reads its
        /// States, and _IsReadingFromEquipment is cleared only after loading so the initial
        /// selection is not flagged.
        /// </summary>
        public ConfigurationAtomSubItemChannelBusinessGViewModel(EquipmentData equpimentData, ConfigurationAtomItem selectedConfigurationAtomItem, bool offline)
        {
            _Offline = offline;            
            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
            // Offline editing is never locked; when locked, custom name and state editing are
            // disabled.
            if (_Offline) _Locked = false;
            if (_Locked) UpdatePermission(false);
            _EquipmentData = equpimentData;
            LoadStateViewModels();
            _IsReadingFromEquipment = false;
        }

        #endregion

        #region Propertys

        public uint Address
        {
            get
            {
                return _Address;
            }
            set
            {
                _Address = value;
                RaisePropertyChanged("Address");
            }
        }

        public ObservableCollection<ConfigurationStateBusinessGViewModel> States
        {
            get
            {
                return _StateModels;
            }
        }

        public ConfigurationStateBusinessGViewModel SelectedState
        {
            get
            {
                return _SelectedState;
            }
            set
            {
                // ChangeStatus runs before the field is assigned, so UserUpdated listeners still
                // read the previous selection.
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                // The N/A entry is added first with 0 passed where each equipment state passes its
                // Criterion. A null value therefore falls back to the first entry whose Criterion
                // is 0, and to that entry's first item.
                if (value == null)
                {
                    _SelectedState = States.Where(x => x.Criterion == 0).FirstOrDefault();
                    SelectedStateItem = _SelectedState.StateItemModels.FirstOrDefault();
                }
                else
                {
                    // The item is reset only when the state really changes, so assigning the same
                    // state again keeps the bit the user already picked.
                    if(_SelectedState != value)
                        SelectedStateItem = value.StateItemModels.FirstOrDefault();

                    _SelectedState = value;
                }
                RaisePropertyChanged("SelectedState");
                // The bit combo is enabled only for a real state, not N/A; the IsEnabledStateItem
                // getter also forces false while locked.
                IsEnabledStateItem = _SelectedState.Name == Resources.IdentifierNA ? false : true;
            }
        }

        public ConfigurationStateItemModel SelectedStateItem
        {
            get
            {
                return _SelectedStateItem;
            }
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }
                _SelectedStateItem = value;
                RaisePropertyChanged("SelectedStateItem");
            }
        }

        /// <summary>
        /// Set true on the first selection change outside reading mode; this class never sets it
        /// back to false.
        /// </summary>
        public bool UserUpdate { get; private set; }

        public string ImageStatus
        {
            get
            {
                return _ImageStatus;
            }
            set
            {
                _ImageStatus = value;
                RaisePropertyChanged("ImageStatus");
            }
        }

        public string ToolTipImageStatus
        {
            get
            {
                return _ImageToolTip;
            }
            set
            {
                _ImageToolTip = value;
                RaisePropertyChanged("ToolTipImageStatus");
            }
        }

        public bool IsCustomNameEnabled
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

        public bool IsStateEnabled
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
        /// The stored flag and the lock are combined on read, so locking overrides whatever
        /// SelectedState last wrote here.
        /// </summary>
        public bool IsEnabledStateItem
        {
            get
            {                
                return _Locked ? false : _IsEnabledStateItem;
            }
            set
            {
                _IsEnabledStateItem = value;
                RaisePropertyChanged("IsEnabledStateItem");
            }
        }

        /// <summary>
        /// Both this flag and IsDropDownItem raise the same open and close events. Setting false
        /// raises Close even if the flag was already false.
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
                if(value)
                {
                    // Send event open dropdown
                    if (ConfigurationAtomSubItemDropDownOpen != null)
                        ConfigurationAtomSubItemDropDownOpen(this, new EventArgs());
                }
                else
                {
                    // Send event close dropdown
                    if (ConfigurationAtomSubItemDropDownClose != null)
                        ConfigurationAtomSubItemDropDownClose(this, new EventArgs());
                        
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
                    // Send event open dropdown
                    if (ConfigurationAtomSubItemDropDownOpen != null)
                        ConfigurationAtomSubItemDropDownOpen(this, new EventArgs());
                }
                else
                {
                    // Send event close dropdown
                    if (ConfigurationAtomSubItemDropDownClose != null)
                        ConfigurationAtomSubItemDropDownClose(this, new EventArgs());

                }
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

        #endregion

        #region Methods

        /// <summary>
        /// Example: criterion 3 and bit 5 select the state with Criterion 3 and its item with Bit
        /// 5. If no state has Criterion 3, the setter receives null and falls back to the
        /// Criterion-0 entry. If the state has no Bit 5 item, its first item is used.
        /// </summary>
        public void LoadCriterion(uint memory, ushort criterion, int bit)
        {
            SelectedState = States.Where(x => x.Criterion == criterion).FirstOrDefault();
            var item = SelectedState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();
            // The SelectedState setter may already have picked the first item; this assignment
            // overrides it with the requested bit when one matches.
            if (item == null) SelectedStateItem = SelectedState.StateItemModels.FirstOrDefault();
            else SelectedStateItem = item;
        }

        /// <summary>
        /// The defaults are stored as ids, so they are turned into a criterion and bit before being
        /// passed to LoadCriterion. A default state or bit that is not found becomes 0, and
        /// LoadCriterion then picks the Criterion-0 entry or the state's first item.
        /// </summary>
        public void LoadDefault()
        {
            var stateModel = _StateModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultStateOne).FirstOrDefault();
            var stateItemModel = stateModel == null ? null : stateModel.StateItemModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultBitOne).FirstOrDefault();
            LoadCriterion(0, (ushort)(stateModel == null ? 0 : stateModel.Criterion), (ushort)(stateItemModel == null ? 0 : stateItemModel.Bit));
        }

        private void UpdatePermission(bool enabled)
        {
            IsCustomNameEnabled = enabled;
            IsStateEnabled = enabled;
        }

        /// <summary>
        /// Runs from the constructor while _IsReadingFromEquipment is still true. Because of that,
        /// the initial SelectedState assignment neither sets UserUpdate nor shows the warning icon.
        /// </summary>
        private void LoadStateViewModels()
        {
            //preencho lo combo box
            _StateModels = new ObservableCollection<ConfigurationStateBusinessGViewModel>();
            //agrego un estado por defecto
            _StateModels.Add(new ConfigurationStateBusinessGViewModel(Resources.IdentifierNA, null, _EquipmentData, 0, new ObservableCollection<Domain.Equipment.Entities.StateItem>()));
            // Each equipment state becomes one entry, in the same order as _EquipmentData.States,
            // and carries its translated name, id, criterion and a new collection of its state
            // items.
            foreach (State state in _EquipmentData.States)
                _StateModels.Add(new ConfigurationStateBusinessGViewModel(state.NameTranlated, state.Id, _EquipmentData, (uint)state.Criterion, new ObservableCollection<StateItem>(state.StateItems)));
            RaisePropertyChanged("States");
            // Selects the N/A entry, which is always first; its empty item list leaves
            // SelectedStateItem null and the bit combo disabled.
            SelectedState = States.FirstOrDefault();
        }
        /// <summary>
        /// Shows the warning icon with its tooltip, then notifies the parent that this row was
        /// edited by the user.
        /// </summary>
        private void ChangeStatus()
        {
            VisibilityStatus = Visibility.Visible;
            ToolTipImageStatus = Resources.XamlWindowConfigurationsInfo8;
            ImageStatus = "/SICom;component/Images/16x16/Warning.png";
            if (ConfigurationAtomSubItemItemUserUpdated != null)
                ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
        }
        #endregion

        #region IDataErrorInfo
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Every column name yields null, so bindings that use data-error validation never show an
        /// error for this row.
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
