/*
 * Builds a predicate that picks out a MeasureUnit by its own Id, for callers that take a
 * Specification<MeasureUnit>.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the MeasureUnit with the given Id.
    /// </summary>
    public class MeasureUnitByIdSpecification : Specification<MeasureUnit>
    {
        private int _MeasureUnitId;

        #region CONSTRUCTOR

        public MeasureUnitByIdSpecification(int id)
        {
            _MeasureUnitId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<MeasureUnit, bool>> SatisfiedBy()
        {
            // The match is on the unit's own Id and not on its Measure. Equal Ids match and
            // nothing else does, zero included.
            return measureUnit => measureUnit.Id == _MeasureUnitId;
        }

        #endregion
    }
}
