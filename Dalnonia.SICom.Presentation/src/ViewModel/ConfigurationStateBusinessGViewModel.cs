/*
 * Holds one state choice for binding: a name, an optional state Id, a criterion and two lists of
 * selectable state items. LoadStateItemModels resolves SelectedState by Id, first in
 * StatesWithItems and then in States, adding a state found only in States to StatesWithItems. Both
 * option lists start with a not-applicable entry, followed by the given items ordered by position.
 */
using System;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Model;
using System.Collections.ObjectModel;
using System.Windows;
using Dalnonia.SICom.Presentation.Properties;
using System.Linq;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.App.Engine.Dto;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationStateBusinessGViewModel : ViewModelBase
    {
        #region Attribute

        private EquipmentData _EquipmentData;       
        #endregion

        #region Event Contructor

        public ConfigurationStateBusinessGViewModel(string name, int? id, EquipmentData equipmentData, uint criterion, ObservableCollection<StateItem> stateItems)
        {
            Name = name;

            Id = id;

            // The value is truncated to ushort, so values above 65535 wrap; for example, 65536
            // becomes 0.
            Criterion = (ushort)criterion;

            _EquipmentData = equipmentData;

            LoadStateItemModels(stateItems);
        }

        /// <summary>
        /// When Id is null, stateItems are ignored and only the not-applicable entry is offered.
        /// Otherwise each item's Bit is shifted to 1-based, so bit 0 is shown as 1.
        /// </summary>
        public void LoadStateItemModels(ObservableCollection<StateItem> stateItems)
        {
            ObservableCollection<ConfigurationStateItemModel> r;

            r = new ObservableCollection<ConfigurationStateItemModel>();

            // This entry has a null position, and OrderBy sorts null int? values first, so it
            // always heads both lists.
            r.Add(new ConfigurationStateItemModel(Resources.IdentifierNA,null, null, null, null));

            if (Id != null)
            {
                SelectedState = _EquipmentData.StatesWithItems.Where(x => x.Id == Id).FirstOrDefault();

                if (SelectedState == null)
                {
                    // If the id is in neither list, SelectedState stays null and nothing is
                    // appended to StatesWithItems.
                    SelectedState = _EquipmentData.States.Where(x => x.Id == Id).FirstOrDefault();

                    if (SelectedState != null)
                        _EquipmentData.StatesWithItems.Add(SelectedState);
                }

                foreach (var item in stateItems)
                {
                    r.Add(new ConfigurationStateItemModel(
                       item.NameTranslated,
                       item.Position,
                       item.Bit + 1,
                       item.Guid, 
                       item.Id
                       ));
                }
            }
            else
            {
                SelectedState = null;
            }

            // These are two distinct collections holding the same model instances, so adding to or
            // removing from one leaves the other intact. The auto-property setters raise no change
            // notification.
            StateItemModels = new ObservableCollection<ConfigurationStateItemModel>(r.OrderBy(x => x.Position).ToList());

            StateItemModels1 = new ObservableCollection<ConfigurationStateItemModel>(r.OrderBy(x => x.Position).ToList());

        }

        #endregion

        #region Properties

            public string Name { get; private set; }

            public int? Id { get; private set; }

            public State SelectedState { get; private set; }

            public ObservableCollection<ConfigurationStateItemModel> StateItemModels { get; set; }

            public ObservableCollection<ConfigurationStateItemModel> StateItemModels1 { get; set; }

            public ushort Criterion { get; private set; }

        #endregion


    }
}
