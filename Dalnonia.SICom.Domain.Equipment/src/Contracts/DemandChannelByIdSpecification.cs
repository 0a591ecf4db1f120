/*
 * Builds an expression-tree predicate that selects DemandChannel entities by an Id fixed when the
 * specification is constructed.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the DemandChannel with the given Id.
    /// </summary>
    public class DemandChannelByIdSpecification : Specification<DemandChannel>
    {
        /// <summary>
        /// Kept as given, with no check for zero or negative values.
        /// </summary>
        private int _DemandChannelId;

        #region CONSTRUCTOR

        public DemandChannelByIdSpecification(int id)
        {
            _DemandChannelId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<DemandChannel, bool>> SatisfiedBy()
        {
            // With id 1, only a DemandChannel whose Id is 1 matches.
            return demandChannel => demandChannel.Id == _DemandChannelId;
        }

        #endregion
    }
}
