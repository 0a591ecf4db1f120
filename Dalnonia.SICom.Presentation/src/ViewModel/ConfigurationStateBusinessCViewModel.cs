using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Event configuration of one state (states type E): an up and a down flag per state bit,
    /// kept in the device as two masks where bit n stands for the state bit n.
    /// </summary>
    public class ConfigurationStateBusinessCViewModel : ViewModelBase
    {
        #region Fields

        private Dictionary<ConfigurationStateItemBusinessFViewModel, int> _Bits;
        private List<StateItem> _DefaultItems = new List<StateItem>();
        private ObservableCollection<ConfigurationStateItemBusinessFViewModel> _StateItems;
        private Visibility _VisibilityStatus = Visibility.Hidden;
        private string _ImageStatus = "/SICom;component/Images/16x16/None.png";
        private string _ImageToolTip;

        #endregion

        #region Events

        public event EventHandler ConfigurationStateUserUpdated;

        #endregion

        #region Constructor

        public ConfigurationStateBusinessCViewModel(State state, EquipmentData equipmentData)
        {
            this.SelectedState = state;
            this.Name = state.NameTranlated;
            _Bits = new Dictionary<ConfigurationStateItemBusinessFViewModel, int>();
            _StateItems = new ObservableCollection<ConfigurationStateItemBusinessFViewModel>();

            // The state is loaded with its items through the service, as the configuration
            // editors do.
            IStateService stateService = IoCFactory.Resolve<IStateService>(equipmentData.EquipmentName);
            State stateWithItems = stateService.FindStateById(state.Id);
            foreach (StateItem stateItem in stateWithItems.StateItems.OrderBy(x => x.Position))
            {
                ConfigurationStateItemBusinessFViewModel item = new ConfigurationStateItemBusinessFViewModel(stateItem.NameTranslated, stateItem.Position);
                // The item starts in reading mode; edits count from here on.
                item.IsReadingFromEquipment = false;
                item.ConfigurationStateItemItemUserUpdated += StateItem_UserUpdated;
                _Bits.Add(item, (int)stateItem.Bit);
                _StateItems.Add(item);
                _DefaultItems.Add(stateItem);
            }
        }

        #endregion

        #region Properties

        public State SelectedState { get; private set; }

        public string Name { get; private set; }

        public ObservableCollection<ConfigurationStateItemBusinessFViewModel> StateItems
        {
            get { return _StateItems; }
        }

        /// <summary>
        /// True once a flag is edited and until the masks are read or written again.
        /// </summary>
        public bool UserUpdate { get; private set; }

        public bool IsLoaded { get; private set; }

        public string ImageStatus
        {
            get { return _ImageStatus; }
            set
            {
                _ImageStatus = value;
                RaisePropertyChanged("ImageStatus");
            }
        }

        public string ToolTipImageStatus
        {
            get { return _ImageToolTip; }
            set
            {
                _ImageToolTip = value;
                RaisePropertyChanged("ToolTipImageStatus");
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
        /// Bit n is set when the item on state bit n raises an event on rising.
        /// </summary>
        public uint MaskEventsUp
        {
            get { return GetMask(true); }
        }

        /// <summary>
        /// Bit n is set when the item on state bit n raises an event on falling.
        /// </summary>
        public uint MaskEventsDown
        {
            get { return GetMask(false); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the masks read from the device without counting them as user edits.
        /// </summary>
        public void LoadRead(uint maskEventsUp, uint maskEventsDown)
        {
            foreach (var item in _StateItems)
            {
                item.IsReadingFromEquipment = true;
                item.FlagUp = (maskEventsUp & (1u << _Bits[item])) != 0;
                item.FlagDown = (maskEventsDown & (1u << _Bits[item])) != 0;
                item.IsReadingFromEquipment = false;
            }
            UserUpdate = false;
            IsLoaded = true;
            VisibilityStatus = Visibility.Hidden;
            ToolTipImageStatus = null;
            ImageStatus = "/SICom;component/Images/16x16/None.png";
        }

        /// <summary>
        /// Shows the masks imported from a file; they count as user edits, so they are sent next.
        /// </summary>
        public void LoadImport(uint maskEventsUp, uint maskEventsDown)
        {
            foreach (var item in _StateItems)
            {
                item.FlagUp = (maskEventsUp & (1u << _Bits[item])) != 0;
                item.FlagDown = (maskEventsDown & (1u << _Bits[item])) != 0;
            }
        }

        /// <summary>
        /// Sets the default flags of the definitions; they count as user edits.
        /// </summary>
        public void LoadDefault()
        {
            foreach (var item in _StateItems)
            {
                StateItem stateItem = _DefaultItems.Where(x => x.Position == item.Position).FirstOrDefault();
                if (stateItem != null)
                {
                    item.FlagDown = stateItem.DefaultFlagDown != null ? stateItem.DefaultFlagDown.Value : false;
                    item.FlagUp = stateItem.DefaultFlagUp != null ? stateItem.DefaultFlagUp.Value : false;
                }
            }
        }

        public void LoadError(string message)
        {
            VisibilityStatus = Visibility.Visible;
            ToolTipImageStatus = message;
            ImageStatus = "/SICom;component/Images/16x16/Error.png";
        }

        /// <summary>
        /// A successful write clears the pending edit.
        /// </summary>
        public void LoadWrite()
        {
            UserUpdate = false;
            VisibilityStatus = Visibility.Hidden;
            ToolTipImageStatus = null;
            ImageStatus = "/SICom;component/Images/16x16/None.png";
        }

        private uint GetMask(bool up)
        {
            uint mask = 0;
            foreach (var item in _StateItems)
            {
                if (up ? item.FlagUp : item.FlagDown)
                {
                    mask |= 1u << _Bits[item];
                }
            }
            return mask;
        }

        private void StateItem_UserUpdated(object sender, EventArgs e)
        {
            UserUpdate = true;
            VisibilityStatus = Visibility.Visible;
            ToolTipImageStatus = Resources.XamlWindowConfigurationsInfo8;
            ImageStatus = "/SICom;component/Images/16x16/Warning.png";

            if (ConfigurationStateUserUpdated != null)
            {
                ConfigurationStateUserUpdated(this, new EventArgs());
            }
        }

        #endregion
    }
}
