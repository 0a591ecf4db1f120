using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects every MeasureUnit of one Measure, matched through the Measure navigation's Id.
    /// </summary>
    public class MeasureUnitByMeasureIdSpecification : Specification<MeasureUnit>
    {
        private int _MeasureId;

        #region CONSTRUCTOR

        public MeasureUnitByMeasureIdSpecification(int measureId)
        {
            _MeasureId = measureId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<MeasureUnit, bool>> SatisfiedBy()
        {
            return measureUnit => measureUnit.Measure.Id == _MeasureId;
        }

        #endregion
    }
}
