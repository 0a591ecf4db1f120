/*
 * Lets the user pick one equipment state and one item of that state for a channel, and reports
 * when the user changes the pick. The constructor builds the state list with an N/A entry first
 * and then one entry per equipment state, each entry loading its own items. While the reading flag
 * is true, selection changes are not counted as user edits. Once it is false, every change to the
 * state or item sets UserUpdate, shows a warning icon and raises
 * ConfigurationAtomSubItemItemUserUpdated. LoadCriterion and LoadDefault set the selection from a
 * criterion and bit, or from the atom item's defaults.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using Fluent;
using System.Linq;
using System.Windows;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationAtomSubItemChannelBusinessFViewModel : ViewModelBase, IDataErrorInfo
    {
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Supplies DefaultStateOne and DefaultBitOne, which LoadDefault matches against state and
        /// item Ids.
        /// </summary>
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;

        private uint _Address;
        private ObservableCollection<ConfigurationStateBusinessFViewModel> _StateModels;
        private ConfigurationStateBusinessFViewModel _SelectedState;
        private ConfigurationStateItemModel _SelectedStateItem;
        private string _ImageStatus;
        private string _ImageToolTip;
        /// <summary>
        /// When true, IsEnabledStateItem reads false whatever was last stored in
        /// _IsEnabledStateItem.
        /// </summary>
        private bool _Locked;
        private bool _Offline;
        private bool _IsEnabledStateItem;
        private bool _IsDropDown;
        private bool _IsDropDownItem;

        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;
        public event EventHandler ConfigurationAtomSubItemDropDownOpen;
        public event EventHandler ConfigurationAtomSubItemDropDownClose;

        /// <summary>
        /// Starts true so the first-state selection made during construction is not counted as a
        /// user edit; the constructor sets it to false at the end. Setting it to true again before
        /// LoadCriterion or LoadDefault keeps those loads from being flagged.
        /// </summary>
        private bool _IsReadingFromEquipment = true;
        public bool IsReadingFromEquipment
        {
            get { return _IsReadingFromEquipment; }
            set { _IsReadingFromEquipment = value; }
        }

        private bool _IsCustomNameEnabled = true;
        private bool _IsStateEnabled = true;

        /// <summary>
        /// _EquipmentData must be assigned before LoadStateViewModels, which reads its States and
        /// passes it to every state entry; the reading flag is cleared only after the initial
        /// selection is made.
        /// </summary>
        public ConfigurationAtomSubItemChannelBusinessFViewModel(EquipmentData equpimentData, ConfigurationAtomItem selectedConfigurationAtomItem, bool offline)
        {
            _Offline = offline;
            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;

            if (_Offline)
            {
                _Locked = false;
            }

            if (_Locked)
            {
                UpdatePermission(false);
            }

            _EquipmentData = equpimentData;
            
            LoadStateViewModels();

            _IsReadingFromEquipment = false;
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

        public ObservableCollection<ConfigurationStateBusinessFViewModel> States { get { return _StateModels; } }

        public ConfigurationStateBusinessFViewModel SelectedState
        {
            get { return _SelectedState; }
            set
            {
                
                // Runs on every assignment, even when the same state is set again.
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;

                    ChangeStatus();
                }

                // A new state resets the item to the first entry of that state's item list; the
                // item setter runs its own user-update check as well.
                if (_SelectedState != value)
                {
                    SelectedStateItem = value.StateItemModels.FirstOrDefault(); 
                }

                _SelectedState = value;


                RaisePropertyChanged("SelectedState");

                // Selecting the N/A entry, recognised by its resource name, disables the item
                // picker.
                IsEnabledStateItem = _SelectedState.Name == Dalnonia.SICom.Presentation.Properties.Resources.IdentifierNA ? false : true;
            }
        }

        public ConfigurationStateItemModel SelectedStateItem
        {
            get { return _SelectedStateItem; }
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
        /// Indica si el usurio modifico o no algun elemento de esta clase
        /// </summary>
        public bool UserUpdate { get; private set; }

        public string ImageStatus
        {
            get { return _ImageStatus; }
            set { _ImageStatus = value; RaisePropertyChanged("ImageStatus"); }
        }

        public string ToolTipImageStatus
        {
            get { return _ImageToolTip; }
            set { _ImageToolTip = value; RaisePropertyChanged("ToolTipImageStatus"); }
        }

        public bool IsCustomNameEnabled
        {
            get { return _IsCustomNameEnabled; }
            set { _IsCustomNameEnabled = value; RaisePropertyChanged("IsCustomNameEnabled"); }
        }

        public bool IsStateEnabled
        {
            get { return _IsStateEnabled; }
            set { _IsStateEnabled = value; RaisePropertyChanged("IsStateEnabled"); }
        }

        /// <summary>
        /// _Locked takes precedence over the stored value.
        /// </summary>
        public bool IsEnabledStateItem
        {
            get { return _Locked == true ? false : _IsEnabledStateItem;  }
            set { _IsEnabledStateItem = value; RaisePropertyChanged("IsEnabledStateItem"); }
        }

        public bool IsDropDown
        {
            get { return _IsDropDown; }
            // The open or close event is raised on every assignment, even when the value is
            // unchanged.
            set
            {
                _IsDropDown = value; RaisePropertyChanged("IsDropDown");

                if (value)
                {
                    var handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null) handler(this, new EventArgs());
                }
                else
                {
                    var handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null) handler(this, new EventArgs());
                }
            }
        }

        public bool IsDropDownItem
        {
            get { return _IsDropDownItem; }
            // Raises the same open and close events as IsDropDown, so a listener cannot tell which
            // of the two drop-downs caused them.
            set
            {
                _IsDropDownItem = value; RaisePropertyChanged("IsDropDownItem");

                if (value)
                {
                    var handler = ConfigurationAtomSubItemDropDownOpen;
                    if (handler != null) handler(this, new EventArgs());
                }
                else
                {
                    var handler = ConfigurationAtomSubItemDropDownClose;
                    if (handler != null) handler(this, new EventArgs());
                }
            }
        }
        
        /// <summary>
        /// Stays hidden until ChangeStatus first shows the warning icon.
        /// </summary>
        private Visibility _VisibilityStatus = Visibility.Hidden;
        public Visibility VisibilityStatus
        {
            get { return _VisibilityStatus; }
            set { _VisibilityStatus = value; RaisePropertyChanged("VisibilityStatus"); }
        }

        /// <summary>
        /// Picks the first state whose Criterion matches and, within it, the item whose Bit
        /// matches, falling back to the state's first item. Criterion 0 always selects the N/A
        /// entry, because it was built with criterion 0 and sits first in the list.
        /// </summary>
        public void LoadCriterion(uint memory, ushort criterion, int bit)
        {
            SelectedState = States.Where(x => x.Criterion == criterion).FirstOrDefault();
            var stateItem = SelectedState.StateItemModels.Where(x => x.Bit == bit).FirstOrDefault();
            if (stateItem == null)
            {
                SelectedStateItem = SelectedState.StateItemModels.FirstOrDefault();
            }
            else
            {
                SelectedStateItem = stateItem;
            }
        }

        /// <summary>
        /// When no state has the default Id, the criterion falls back to 0 and LoadCriterion
        /// selects the N/A entry. A missing default item passes bit 0, and if no item has bit 0 the
        /// state's first item is chosen.
        /// </summary>
        public void LoadDefault()
        {
            var state = _StateModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultStateOne).FirstOrDefault();
            var bit = state != null ? state.StateItemModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultBitOne).FirstOrDefault() : null;
            
            LoadCriterion(0, (ushort)(state != null ? state.Criterion : 0), (ushort)(bit != null ? bit.Bit : 0));
        }

        /// <summary>
        /// Enables or disables both the custom name and the state editors together.
        /// </summary>
        private void UpdatePermission(bool enabled)
        {
            IsCustomNameEnabled = enabled;
            IsStateEnabled = enabled;
        }

        /// <summary>
        /// The N/A entry has no id and criterion 0; the remaining entries follow the order of
        /// _EquipmentData.States. Selecting the first entry here happens while the reading flag is
        /// still true, so it does not mark a user update.
        /// </summary>
        private void LoadStateViewModels()
        {
            _StateModels = new ObservableCollection<ConfigurationStateBusinessFViewModel>();

            _StateModels.Add(new ConfigurationStateBusinessFViewModel(Dalnonia.SICom.Presentation.Properties.Resources.IdentifierNA, null, _EquipmentData, 0));

            foreach (State state in _EquipmentData.States)
            {
                _StateModels.Add(new ConfigurationStateBusinessFViewModel(state.NameTranlated, state.Id, _EquipmentData, (uint)state.Criterion));
            }

            RaisePropertyChanged("States");

            SelectedState = States.FirstOrDefault();
        }

        /// <summary>
        /// Sets the tooltip and icon before raising the update event, so handlers already see the
        /// warning status.
        /// </summary>
        private void ChangeStatus()
        {
            VisibilityStatus = Visibility.Visible;
            ToolTipImageStatus = Dalnonia.SICom.Presentation.Properties.Resources.XamlWindowConfigurationsInfo8;
            ImageStatus = "/SICom;component/Images/16x16/Warning.png";

            var handler = ConfigurationAtomSubItemItemUserUpdated;
            if (handler != null) handler(this, new EventArgs());
        }

        /// <summary>
        /// Through IDataErrorInfo, the object-level error and the error for every column are always
        /// null, so bindings that validate through this interface never show an error.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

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
