/*
 * Produces an expression tree that keeps each ConfigurationAtom whose integer Criterion equals the
 * value fixed at construction; unlike the Id filters, several atoms may match at once.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the ConfigurationAtom entries with the given criterion.
    /// </summary>
    public class ConfigurationAtomByCriterionSpecification : Specification<ConfigurationAtom>
    {
        private int _Criterion;

        #region CONSTRUCTOR

        public ConfigurationAtomByCriterionSpecification(int criterion)
        {
            _Criterion = criterion;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationAtom, bool>> SatisfiedBy()
        {
            // The lambda reads the stored field through this instance whenever the expression is
            // evaluated or translated.
            return configurationAtom => configurationAtom.Criterion == _Criterion;
        }

        #endregion
    }
}
