/*
 * Reads setting GUID correspondence records from the equipment context: either all of them, or
 * those matching one of two specifications. The two filtered lookups share the same body and
 * differ only in the specification type. What each one matches, by id or by GUID, therefore lies
 * entirely in the specification's SatisfiedBy predicate. Results are deferred sequences that are
 * empty when nothing matches.
 */
using Dalnonia.SICom.Infrastructure.Data.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class SettingGuidCorrespRepository : GenericRepository<SettingGuidCorresp>, ISettingGuidCorrespRepository
    {
        public SettingGuidCorrespRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #region ISettingGuidCorrespRepository Members

        public IEnumerable<SettingGuidCorresp> FindSettingGuidCorresps()
        {
            // No filter and no eager loading: every record in the set is returned when the
            // sequence is enumerated.
            return (from settingGuidCorrespSelected in (StoreContext as IEquipmentContext).SettingGuidCorresps
                    select settingGuidCorrespSelected).AsEnumerable();
        }

        public IEnumerable<SettingGuidCorresp> FindSettingGuidCorrespById(SettingGuidCorrespByIdSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            return (from settingGuidCorrespSelected in (StoreContext as IEquipmentContext).SettingGuidCorresps.Where(specification.SatisfiedBy())
                    select settingGuidCorrespSelected).AsEnumerable();
        }

        public IEnumerable<SettingGuidCorresp> FindSettingGuidCorrespByGuid(SettingGuidCorrespByGuidSpecification specification)
        {
            // A null specification is rejected up front rather than failing later inside
            // SatisfiedBy.
            if (specification == null)
                throw new ArgumentNullException("specification");

            return (from settingGuidCorrespSelected in (StoreContext as IEquipmentContext).SettingGuidCorresps.Where(specification.SatisfiedBy())
                    select settingGuidCorrespSelected).AsEnumerable();
        }
        #endregion
    }
}
