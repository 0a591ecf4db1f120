/*
 * Turns one Id into an expression-tree predicate over CurveInformation, which a query provider can
 * translate or callers can compile.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the CurveInformation with the given Id.
    /// </summary>
    public class CurveInformationByIdSpecification : Specification<CurveInformation>
    {
        /// <summary>
        /// Assigned only in the constructor.
        /// </summary>
        private int _CurveInformationId;

        #region CONSTRUCTOR

        public CurveInformationByIdSpecification(int id)
        {
            _CurveInformationId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<CurveInformation, bool>> SatisfiedBy()
        {
            // Example: built with 11, a record with Id 11 passes and one with Id 10 fails.
            return curveInformation => curveInformation.Id == _CurveInformationId;
        }

        #endregion
    }
}
