/*
 * Reads setting groups from the equipment context either by specification, with their Settings
 * loaded, or by production equipment version id, without them, returning each query unrun through
 * AsEnumerable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;
using System.Data.Entity.Core.Objects;
using System.Linq.Expressions;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class SettingGroupRepository : GenericRepository<SettingGroup>, ISettingGroupRepository
    {
        public SettingGroupRepository(IEquipmentContext context)
            : base(context)
        { }


        #region Declaracion de metodos de busqueda
        public IEnumerable<SettingGroup> FindSettingGroupById(SettingGroupByIdSpecification spec)
        {
            // Rejects a null specification before the query is built.
            if (spec == null)
            {
                throw new ArgumentNullException("specification");
            }
            // Include puts each group's Settings in the same query, so callers get them along with
            // the groups.
            var settingGroups = (StoreContext as IEquipmentContext).SettingGroups
                .Include(x => x.Settings)
                .Where(spec.SatisfiedBy()).Select(
                settingGroupSelected => settingGroupSelected);

            return settingGroups.AsEnumerable<SettingGroup>();
        }

        public IEnumerable<SettingGroup> FindSettingGroupByProductionEquipmentVersion(int productionEquipmentVersionId)
        {
            // Matches on the related version's Id only, so id 3 returns the groups of version 3
            // alone; with no Include, Settings are not eagerly loaded.
            var settingGroups = (StoreContext as IEquipmentContext).SettingGroups
                .Where(x=>x.ProductionEquipmentVersion.Id == productionEquipmentVersionId)
                .Select(
                settingGroupSelected => settingGroupSelected);

            return settingGroups.AsEnumerable<SettingGroup>();
        }
        #endregion

    }
}
