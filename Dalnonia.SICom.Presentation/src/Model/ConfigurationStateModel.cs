using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// One equipment state offered by the configuration output editors, with its list of
    /// selectable state bits, always headed by an N/A item. The items are loaded on demand by
    /// LoadStateItemModels.
    /// </summary>
    public class ConfigurationStateModel : ViewModelBase
    {
        #region Fields

        private EquipmentData _EquipmentData;

        #endregion

        #region Constructors

        /// <summary>
        /// A state without memory addresses. The N/A entry is built with a null id.
        /// </summary>
        public ConfigurationStateModel(string name, int? id, EquipmentData equipmentData, Guid? stateGuid = null)
        {
            this.Name = name;
            this.Id = id;
            this.StateGuid = stateGuid;
            _EquipmentData = equipmentData;
            this.StateItemModels = new ObservableCollection<ConfigurationStateItemModel>();
        }

        /// <summary>
        /// A state of an equipment whose outputs address states by RAM; the addresses are kept
        /// with the state.
        /// </summary>
        public ConfigurationStateModel(string name, int? id, EquipmentData equipmentData, List<ConfigurationItemMemoryModel> memoryAddresses, Guid? stateGuid = null)
            : this(name, id, equipmentData, stateGuid)
        {
            this.MemoryAddresses = memoryAddresses;
        }

        #endregion

        #region Methods

        /// <summary>
        /// States are loaded with their items on demand. The first model for an Id fetches the
        /// state from the service and adds it to StatesWithItems, so later models reuse that
        /// cached copy. Bits are shifted by one, so equipment bit 0 is shown and compared as 1,
        /// leaving null for the N/A item.
        /// </summary>
        public void LoadStateItemModels()
        {
            ObservableCollection<ConfigurationStateItemModel> items = new ObservableCollection<ConfigurationStateItemModel>();

            items.Add(new ConfigurationStateItemModel(Dalnonia.SICom.Presentation.Properties.Resources.IdentifierNA, null, null, null, null));

            if (Id.HasValue)
            {
                SelectedState = _EquipmentData.StatesWithItems.Where(x => x.Id == Id).FirstOrDefault();

                if (SelectedState == null)
                {
                    IStateService stateService = IoCFactory.Resolve<IStateService>(_EquipmentData.EquipmentName);
                    SelectedState = stateService.FindStateById(Id.Value);
                    if (SelectedState != null)
                        _EquipmentData.StatesWithItems.Add(SelectedState);
                }

                foreach (StateItem stateItem in SelectedState.StateItems)
                {
                    items.Add(new ConfigurationStateItemModel(stateItem.NameTranslated, stateItem.Position, stateItem.Bit + 1, stateItem.Guid, stateItem.Id));
                }
            }
            else
            {
                SelectedState = null;
            }

            // The N/A item has a null Position, which sorts before any value, so it stays first.
            StateItemModels = new ObservableCollection<ConfigurationStateItemModel>(items.OrderBy(x => x.Position).ToList());
            RaisePropertyChanged("StateItemModels");
        }

        #endregion

        #region Properties

        public string Name { get; private set; }

        public int? Id { get; private set; }

        public Guid? StateGuid { get; private set; }

        public List<ConfigurationItemMemoryModel> MemoryAddresses { get; private set; }

        public State SelectedState { get; private set; }

        public ObservableCollection<ConfigurationStateItemModel> StateItemModels { get; set; }

        #endregion
    }
}
