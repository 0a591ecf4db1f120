/*
 * Wraps one maneuver entry for selection lists. The constructor trims trailing colons from the
 * display name and resolves the Maneuver matching Id. It looks first in the equipment's Maneuvers
 * collection and, when that fails, asks the IManeuverService resolved for the equipment's name. A
 * null Id gives no maneuver. Key is stored as given for callers to use.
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
    public class ConfigurationManeuverBusinessGViewModel : ViewModelBase
    {
        #region Variables

        private EquipmentData _EquipmentData;

        #endregion

        #region Constructors

        public ConfigurationManeuverBusinessGViewModel(string name, int? id, EquipmentData equipmentData, int key)
        {
            // TrimEnd removes every trailing colon, so "Open::" becomes "Open"; a null name throws
            // here.
            Name = name.TrimEnd(':');
            Id = id;
            Key = key;
            _EquipmentData = equipmentData;
            LoadManeuverItemModels();
        }

        #endregion

        #region Properties
        public string Name { get; private set; }
        public int? Id { get; private set; }
        public Maneuver SelectedManeuver { get; private set; }
        public int Key { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// The local list is checked first so that the service lookup is used only for ids not
        /// already loaded in _EquipmentData.
        /// </summary>
        public void LoadManeuverItemModels()
        {
            IManeuverService maneuverService = IoCFactory.Resolve<IManeuverService>(_EquipmentData.EquipmentName);
            if (Id != null)
            {
                SelectedManeuver = _EquipmentData.Maneuvers.Where(x => x.Id == Id).FirstOrDefault();
                if(SelectedManeuver == null)
                    SelectedManeuver = maneuverService.FindManeuverById(Id.Value);
            }
            else
            {
                SelectedManeuver = null;
            }
        }

        #endregion
    }
}
