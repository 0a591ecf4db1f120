/*
 * Represents one maneuver entry: it keeps a display name, an optional id and a key, and resolves
 * the Maneuver object on construction. The lookup searches the equipment's maneuver list first
 * and, if that fails, asks a maneuver service resolved by the equipment name.
 */
using System;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationManeuverBusinessHViewModel : ViewModelBase
    {
        #region Fields
        EquipmentData _EquipmentData;
        #endregion

        #region Constructor
        public ConfigurationManeuverBusinessHViewModel(string name, int? id, EquipmentData equipmentData, int key)
        {
            // Removes every trailing colon, so "Open::" becomes "Open".
            Name = name.TrimEnd(new[] { ':' });
            Id = id;
            Key = key;
            _EquipmentData = equipmentData;
            LoadManeuverItemModels();
        }

        #endregion
        #region Public Properties

        public string Name { get; private set; }

        public int? Id { get; private set; }

        public Maneuver SelectedManeuver { get; private set; }

        public int Key { get; private set; }
        #endregion

        #region Public Methods

        public void LoadManeuverItemModels()
        {
         // The service is resolved on every call, also when Id is null.
         var  maneuverservice = IoCFactory.Resolve<IManeuverService>(_EquipmentData.EquipmentName);

          // Without an Id no lookup is done and SelectedManeuver is cleared.
          if (Id.HasValue)
            {
                SelectedManeuver = _EquipmentData.Maneuvers.Where(x => x.Id == Id).FirstOrDefault();
                if (SelectedManeuver == null)//for backward compatibility
                {
                  SelectedManeuver = maneuverservice.FindManeuverById(Id.Value);
                }
            }
            else
            {
                SelectedManeuver = null;
            }
        }
        #endregion
    }
}
