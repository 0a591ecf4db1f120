/*
 * Wraps one counter entry for selection lists. The constructor trims trailing colons from the
 * display name and resolves the Counter matching Id. It looks first in the equipment's Counters
 * collection and, when that fails, asks the ICounterService resolved for the equipment's name. A
 * null Id gives no counter. Key is stored as given for callers to use.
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
    public class ConfigurationCounterBusinessGViewModel : ViewModelBase
    {
        #region Variables

        private EquipmentData _EquipmentData;

        #endregion

        #region Constructors

        public ConfigurationCounterBusinessGViewModel(string name, int? id, EquipmentData equipmentData, ushort key)
        {
            // TrimEnd removes every trailing colon, so "Counter A::" becomes "Counter A"; a null
            // name throws here.
            Name = name.TrimEnd(':');
            Id = id;
            Key = key;
            _EquipmentData = equipmentData;
            LoadCounterItemModels();
        }

        #endregion

        #region Properties

        public string Name { get; private set; }
        public int? Id { get; private set; }
        public Counter SelectedCounter { get; private set; }
        public ushort Key { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// The local list is checked first so that the service lookup is used only for ids not
        /// already loaded in _EquipmentData.
        /// </summary>
        public void LoadCounterItemModels()
        {
            ICounterService counterService = IoCFactory.Resolve<ICounterService>(_EquipmentData.EquipmentName);
            if (Id != null)
            {
                SelectedCounter = _EquipmentData.Counters.Where(x => x.Id == Id).FirstOrDefault();
                if (SelectedCounter == null)
                    SelectedCounter = counterService.FindCounterById(Id.Value);
            }
            else
            {
                SelectedCounter = null;
            }
        }

        #endregion
    }
}
