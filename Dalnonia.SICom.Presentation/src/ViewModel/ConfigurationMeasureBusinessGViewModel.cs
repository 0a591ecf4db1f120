/*
 * Wraps one configured measure for display. The constructor stores a name with trailing colons
 * removed, an optional measure id and an index, then resolves the matching Measure. It looks in
 * the equipment data's measures first and asks the measure service only when none matches.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Presentation.Core;
using System;
using System.Linq;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationMeasureBusinessGViewModel : ViewModelBase
    {
        #region Constructors
        public ConfigurationMeasureBusinessGViewModel(string name, int? id, EquipmentData equipmentData, ushort index)
        {
            // Removes every trailing colon, so "Speed::" becomes "Speed".
            Name = name.TrimEnd(':');
            Id = id;
            Index = index;

            // Must be set before LoadMeasureItemModels runs, because that method reads it.
            _EquipmentData = equipmentData;

            LoadMeasureItemModels();
        }

        #region Methods
        public void LoadMeasureItemModels()
        {
            // The service is resolved by equipment name even when Id is null.
            var measureService = IoCFactory.Resolve<IMeasureService>(_EquipmentData.EquipmentName);

            if (Id.HasValue)
            {
                SelectedMeasure = _EquipmentData.Measures.Where(x => x.Id == Id).FirstOrDefault();

                if (SelectedMeasure == null)
                {
                    // Used only when the id is not among the equipment data's measures.
                    SelectedMeasure = measureService.FindMeasureById(Id.Value);
                }
            }
            else
            {
                SelectedMeasure = null;
            }
        }

        #endregion
        #endregion

        #region Properties

        public string Name { get; private set; }

        public int? Id { get; private set; }

        public Measure SelectedMeasure { get; private set; }

        public ushort Index { get; private set; }

        #endregion
        #region Fields

        private EquipmentData _EquipmentData;

        #endregion
    }
}
