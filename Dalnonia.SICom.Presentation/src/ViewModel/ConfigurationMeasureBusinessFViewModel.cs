/*
 * Describes one measure option by a name, an optional id and an index, and resolves the matching
 * Measure entity. The Measure is looked up first among the equipment data's loaded measures and
 * then through the measure service for that equipment. Unlike the state lookup, a measure found
 * through the service is not added to the equipment data.
 */
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationMeasureBusinessFViewModel : ViewModelBase
    {
        private EquipmentData _EquipmentData;

        public ConfigurationMeasureBusinessFViewModel(string name, int? id, EquipmentData equipmentData, ushort index)
        {
            // Removes every trailing colon, so "Voltage::" becomes "Voltage".
            Name = name.TrimEnd(new[] { ':' });
            Id = id;
            Index = index;

            _EquipmentData = equipmentData;

            LoadMeasureItemModels();
        }

        public void LoadMeasureItemModels()
        {
            // The service is resolved by equipment name, so each equipment gets its own
            // implementation.
            IMeasureService measureService = IoCFactory.Resolve<IMeasureService>(_EquipmentData.EquipmentName);
            
            if (Id.HasValue)
            {
                SelectedMeasure = _EquipmentData.Measures.Where(x => x.Id == Id).FirstOrDefault();

                // When no loaded measure has this Id, the measure is looked up through the
                // service by the Id itself.
                if (SelectedMeasure == null)
                {
                    SelectedMeasure = measureService.FindMeasureById(Id.Value);
                }
            }
            else
            {
                // With no id, the option has no Measure.
                SelectedMeasure = null;
            }
        }

        public string Name { get; private set; }
        public int? Id { get; private set; }
        public Measure SelectedMeasure { get; private set; }
        public ushort Index { get; private set; }
    }
}
