/*
 * Queries LogicGateMistached records from the equipment context held by the GenericRepository
 * base. It can select them by a caller-supplied specification, by the id of the related LogicGate,
 * or all at once. Every method returns a deferred query, so the store is read only when the caller
 * enumerates the result, and again on each later enumeration. Only the by-gate query asks for the
 * related LogicGate and SubOperation to be loaded with each record.
 */
namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Dalnonia.SICom.Domain.Core;
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

    public class LogicGateMistachedRepository : GenericRepository<LogicGateMistached>, ILogicGateMistachedRepository
    {
        #region Constructors

        public LogicGateMistachedRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #endregion

        #region Methods

        public IEnumerable<LogicGateMistached> FindLogicGateMistachedById(LogicGateMistachedByIdSpecification specification)
        {
            // The null check runs first, because SatisfiedBy is called on the specification while
            // the query is built.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // SatisfiedBy supplies the filter expression, so the specification alone decides which
            // rows match; despite the id in the name, the result is a sequence and may be empty.
            var logicGateMistachedList = from LogicGateMistachedSelected in (this.StoreContext as IEquipmentContext).LogicGateMistacheds.Where(specification.SatisfiedBy())
                                 select LogicGateMistachedSelected;

            return logicGateMistachedList.AsEnumerable();
        }

        public IEnumerable<LogicGateMistached> FindLogicGateMistachedsByLogicGateId(int logicGateId) 
        {
            // Filters on the related LogicGate's id and loads both gates; the query runs only when the result is
            // enumerated, so the context must still be open then.
            var LogicGateMistachedList = from LogicGateMistachedSelected in (this.StoreContext as IEquipmentContext).LogicGateMistacheds.Include("LogicGate").Include("SubOperation").Where(x => x.LogicGate.Id == logicGateId)
                                         select LogicGateMistachedSelected;
            // An unknown logicGateId yields an empty sequence, not null.
            return LogicGateMistachedList.AsEnumerable();
        }

        public IEnumerable<LogicGateMistached> FindLogicGateMistacheds()
        {
            // There is no filter, so enumerating this reads the whole LogicGateMistacheds set.
            var logicGateMistachedList = from LogicGateMistachedSelected in (this.StoreContext as IEquipmentContext).LogicGateMistacheds
                                 select LogicGateMistachedSelected;

            return logicGateMistachedList.AsEnumerable();
        }
        #endregion
    }
}
