/*
 * Holds, for one configuration atom item, the editable rows of every state item belonging to the
 * states that share the item's state name, and reports when the user changes any of them. The
 * constructor builds the rows through LoadState while the reading flag is still true, then clears
 * the flag, so only later changes count as user edits. A row's user-updated event sets UserUpdate,
 * shows the warning image and tooltip through ChangeStatus, and is passed on to this model's
 * listeners. LoadDefault later resets the rows' up and down flags to the stored defaults of the
 * item's state.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using System.Collections.ObjectModel;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationAtomSubItemStateBusinessGViewModel : ViewModelBase
	{
		#region Definition

		#region Atributo_s

        /// <summary>
        /// Supplies the equipment name that selects the state service, and the list of states
        /// searched by name.
        /// </summary>
        private EquipmentData _EquipmentData;
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;
        private ObservableCollection<ConfigurationStateItemBusinessGViewModel> _Items;
        /// <summary>
        /// The item's own state; its Name decides which equipment states LoadState gathers.
        /// </summary>
        private State _State;

        /// <summary>
        /// True only until the constructor finishes, so that filling the rows during LoadState is
        /// not taken as a user edit.
        /// </summary>
        private bool _IsReadingFromEquipment = true;

        private Visibility _VisibilityStatus = System.Windows.Visibility.Hidden;

        private string _ImageStatus;
        private string _ImageToolTip;
		
        #endregion

		#endregion

		#region Propertie_s
        public bool IsReadingFromEquipment
        {
            get
            {
                return _IsReadingFromEquipment;
            }
            set
            {
                _IsReadingFromEquipment = value;
            }
        }

		/// <summary>
		/// Set by any row edit or by replacing StateItems after construction; nothing in this class
		/// clears it.
		/// </summary>
		public bool UserUpdate { get; set; }
        
        public string Name { get; private set; }

        public int Position { get; private set; }

        public ObservableCollection<ConfigurationStateItemBusinessGViewModel> StateItems
        {
            get
            {
                return _Items;
            }
            set
            {
                // The status is marked before the collection is replaced, so any assignment after
                // construction shows the warning, even one with the same rows.
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    this.ChangeStatus();
                }
                _Items = value;
                this.RaisePropertyChanged("StateItems");
            }
        }

        public uint MaskEventsUp { get; set; }
        public uint MaskEventsDown { get; set; }

        public string ImageStatus 
		{
			get
            {
                return (_ImageStatus);
            }
            set
            {
                _ImageStatus = value;
                this.RaisePropertyChanged("ImageStatus");
            }
		}

        public string ToolTipImageStatus 
        {
            get
            {
                return (_ImageToolTip);
            }

            set
            {
                _ImageToolTip = value;
                this.RaisePropertyChanged("ToolTipImageStatus");
            }
        }

        public Visibility VisibilityStatus 
        { 
            get
            {
                return (_VisibilityStatus);
            }
            set
            {
                _VisibilityStatus = value;
                this.RaisePropertyChanged("VisibilityStatus");
            }
        }
		#endregion

		#region Constructor

        public ConfigurationAtomSubItemStateBusinessGViewModel(ConfigurationAtomItem selectedConfigurationAtomItem, EquipmentData equipmentData, int position)
		{
            this.Name = selectedConfigurationAtomItem.Name;
            this._SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
            this.Position = position;
            this._EquipmentData = equipmentData;

            this.LoadState();

            // Cleared only after LoadState, because its StateItems assignment goes through the
            // setter, which would otherwise mark the item as changed.
            _IsReadingFromEquipment = false;
		}

		#endregion

		#region Method_s

        public void LoadDefault()
        {
            List<StateItem> currentStateItems = new List<StateItem>();

            IStateService stateService = IoCFactory.Resolve<IStateService>(_EquipmentData.EquipmentName);
            State currentState = stateService.FindStateById(this._SelectedConfigurationAtomItem.State.Id);

            // Defaults are applied only when the row count equals this state's own item count;
            // rows gathered from more than one same-named state can make the counts differ, and
            // then no row is reset.
            if (this.StateItems.Count() == currentState.StateItems.Count())
            {
                foreach (StateItem itemState in currentState.StateItems)
                {
                    // Rows are matched to state items by Position, the key LoadState gave them.
                    ConfigurationStateItemBusinessGViewModel stateItemBusinessGViewModel = this.StateItems.Where(x => x.Position == itemState.Position).FirstOrDefault();
                    // A missing default counts as false for both flags.
                    stateItemBusinessGViewModel.FlagDown = itemState.DefaultFlagDown != null ? itemState.DefaultFlagDown.Value : false;
                    stateItemBusinessGViewModel.FlagUp = itemState.DefaultFlagUp != null ? itemState.DefaultFlagUp.Value : false;
                }
            }
        }
        
        private void LoadState()
        {
            List<StateItem> currentStateItems = new List<StateItem>();

            IStateService stateService = IoCFactory.Resolve<IStateService>(_EquipmentData.EquipmentName);
            _State = this._SelectedConfigurationAtomItem.State;

            // Membership all state data stuff for get states named by needed
            foreach (State state in _EquipmentData.States.Where(x => x.Name == _State.Name))
            {
                // Each same-named state is reloaded by id, so its items come from the service
                // rather than from the equipment's state list.
                State t = stateService.FindStateById(state.Id);
                foreach (StateItem stateItem in t.StateItems)
                {
                    currentStateItems.Add(stateItem);
                }
            }


            // End - Membership

                if (this.StateItems == null)
                {
                    this.StateItems = new ObservableCollection<ConfigurationStateItemBusinessGViewModel>();
                }
            // Rows are added in ascending Position whatever state they came from; equal positions
            // from two states each get a row.
            foreach (StateItem itemState in currentStateItems.OrderBy(x => x.Position))
            {
                ConfigurationStateItemBusinessGViewModel stateItem = new ConfigurationStateItemBusinessGViewModel(itemState.NameTranslated, itemState.Position);
                // A row's edit is routed to the handler below, which marks this item and forwards
                // the event.
                stateItem.ConfigurationStateItemItemUserUpdated += new EventHandler(this.ConfigurationAtomSubItemStateItem_UserUpdated);
                this.StateItems.Add(stateItem);
            }
        }

        /// <summary>
        /// Only turns the warning on; nothing in this class hides it again.
        /// </summary>
        public void ChangeStatus()
        {
            this.VisibilityStatus = System.Windows.Visibility.Visible;
            this.ToolTipImageStatus = Properties.Resources.XamlWindowConfigurationsInfo8;
            this.ImageStatus = "/SICom;component/Images/16x16/Warning.png";
        }

        #endregion

        #region Event_s

        /// <summary>
        /// Raised with this model as sender after a row reports a user edit, once UserUpdate and
        /// the status have been set.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;

        private void ConfigurationAtomSubItemStateItem_UserUpdated(object sender, EventArgs e)
        {
            UserUpdate = true;
            this.ChangeStatus();

            if (this.ConfigurationAtomSubItemItemUserUpdated != null)
            {
                this.ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
            }
        }
        
        #endregion
    }
}
