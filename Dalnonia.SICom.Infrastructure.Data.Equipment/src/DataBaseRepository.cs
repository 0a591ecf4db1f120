/*
 * Reads DataBase entities from the equipment context. The repository is built over an
 * IEquipmentContext handed to the generic base, and each query casts StoreContext back to
 * IEquipmentContext to reach the DataBases set. Results come back as deferred sequences, so a
 * query runs only when the caller enumerates it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class DataBaseRepository : GenericRepository<DataBase>, IDataBaseRepository
    {
        public DataBaseRepository(IEquipmentContext context)
            : base(context)
        {
        }

        public IEnumerable<Domain.Equipment.Entities.DataBase> FindDataBase(DataBaseByIdSpecification specification)
        {
            // A null specification is rejected before any query is composed, so the failure does
            // not surface later inside SatisfiedBy.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            return (this.StoreContext as IEquipmentContext)
                                    .DataBases
                                    .Where(specification.SatisfiedBy())
                                    .Select(databaseSelected => databaseSelected)
                                    .AsEnumerable();
        }

        public IEnumerable<Domain.Equipment.Entities.DataBase> FindDataBaseByName(string name)
        {
            return (this.StoreContext as IEquipmentContext)
                                    .DataBases
                                    .Select(databaseSelected => databaseSelected)
                                    .AsEnumerable();
        }
    }
}
