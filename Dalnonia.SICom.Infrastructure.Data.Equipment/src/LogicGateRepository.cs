/*
 * Reads LogicGate entities from the LogicGates set of the equipment context that the base class
 * holds as StoreContext. One lookup filters by an id specification, and one filters by a
 * definition set version specification while eager-loading Translations. The third filters
 * directly on the definition set version id. None of the three materializes its results, so each
 * query runs when the caller enumerates it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;
namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class LogicGateRepository : GenericRepository<LogicGate>, ILogicGateRepository
    {
        public LogicGateRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #region ILogicGateRepository Members

        /// <summary>
        /// Returns a sequence rather than a single gate, so a caller wanting one gate must take its
        /// first element, and no match gives an empty sequence.
        /// </summary>
        public IEnumerable<LogicGate> FindLogicGateById(LogicGateByIdSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");
            return (from LogicGateSelected in (StoreContext as IEquipmentContext).LogicGates
                    .Where(specification.SatisfiedBy())
                    select LogicGateSelected);
        }

        /// <summary>
        /// Finds the logic gates in definition set version.
        /// </summary>
        /// <param name="specification">The specification.</param>
        /// <returns></returns>
        public IEnumerable<LogicGate> FindLogicGatesInDefinitionSetVersion(LogicGateByDefinitionSetVersionIdSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");
            return (from logicGateSelected in (StoreContext as IEquipmentContext).LogicGates
                        .Include(x => x.Translations)
                        .Where(specification.SatisfiedBy())
                    select logicGateSelected);
        }

        /// <summary>
        /// Finds the logic gates by definition set version id.
        /// </summary>
        /// <param name="definitionSetVersionId">The definition set version id.</param>
        /// <returns></returns>
        public IEnumerable<LogicGate> FindLogicGatesByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // Matches gates through their related DefinitionSetVersion's Id inside the query, and
            // unlike the specification lookup it does not include Translations.
            return (from LogicGateSelected in (StoreContext as IEquipmentContext).LogicGates
                    .Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                    select LogicGateSelected);
        }

        #endregion
    }
}
