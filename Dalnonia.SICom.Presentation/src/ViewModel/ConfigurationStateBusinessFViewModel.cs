/*
 * Represents one selectable state together with the items a user can pick within it.
 * LoadStateItemModels resolves the State, first from the equipment data's StatesWithItems and
 * otherwise through the state service. A State found through the service is added to that shared
 * list, so later lookups for the same id find it there. It then builds StateItemModels with an N/A
 * entry plus one entry per state item, sorted by Position.
 */
using System;
using System.Collections.ObjectModel;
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
    public class ConfigurationStateBusinessFViewModel : ViewModelBase
    {
        private EquipmentData _EquipmentData;

        public ConfigurationStateBusinessFViewModel(string name, int? id, EquipmentData equipmentData, uint criterion)
        {
            Name = name;
            Id = id;
            // The narrowing cast keeps only the low 16 bits; for example, 65537 becomes 1.
            Criterion = (ushort)criterion;

            _EquipmentData = equipmentData;

            LoadStateItemModels();
        }

        public void LoadStateItemModels()
        {
            IStateService stateService = IoCFactory.Resolve<IStateService>(_EquipmentData.EquipmentName);

            ObservableCollection<ConfigurationStateItemModel> auxProperties = new ObservableCollection<ConfigurationStateItemModel>();

            // The N/A entry, with all values null, comes first in the list before sorting, and is
            // the only entry when Id is null.
            auxProperties.Add(new ConfigurationStateItemModel(Dalnonia.SICom.Presentation.Properties.Resources.IdentifierNA, null, null, null, null));

            if (Id.HasValue)
            {
                SelectedState = _EquipmentData.StatesWithItems.Where(x => x.Id == Id).FirstOrDefault();

                if (SelectedState == null)
                {
                    SelectedState = stateService.FindStateById(Id.Value);
                    // Caching the found State in the shared StatesWithItems list lets other state
                    // view models built from the same equipment data skip the service call.
                    if (SelectedState != null)
                        _EquipmentData.StatesWithItems.Add(SelectedState);
                }

                foreach (StateItem stateItem in SelectedState.StateItems)
                {
                    // The item's Bit is passed increased by one, so a stored Bit of 0 is shown to
                    // the view as 1.
                    auxProperties.Add(new ConfigurationStateItemModel(stateItem.NameTranslated, stateItem.Position, stateItem.Bit + 1, stateItem.Guid, stateItem.Id));
                }

            }
            else
                SelectedState = null;

            // LINQ OrderBy is stable, so items with equal Position keep the order in which they
            // were added.
            StateItemModels = new ObservableCollection<ConfigurationStateItemModel>(auxProperties.OrderBy(x => x.Position).ToList());
        }

        public string Name { get; private set; }
        public int? Id { get; private set; }
        public State SelectedState { get; private set; }
        /// <summary>
        /// Unlike the other properties, this one has a public setter, so callers can replace the
        /// item list after it is built.
        /// </summary>
        public ObservableCollection<ConfigurationStateItemModel> StateItemModels { get; set; }
        public ushort Criterion { get; private set; }
    }
}
