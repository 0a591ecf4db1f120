/*
 * Supplies an expression tree that matches a ConfigurationAtom only when its Id equals the id
 * handed to the constructor.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the ConfigurationAtom with the given Id.
    /// </summary>
    public class ConfigurationAtomByIdSpecification : Specification<ConfigurationAtom>
    {
        private int _ConfigurationAtomId;

        #region CONSTRUCTOR

        public ConfigurationAtomByIdSpecification(int id)
        {
            _ConfigurationAtomId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationAtom, bool>> SatisfiedBy()
        {
            // With id 12, the expression yields true only for the atom whose Id is 12, and when
            // nothing has that Id the filtered result is empty.
            return configurationAtom => configurationAtom.Id == _ConfigurationAtomId;
        }

        #endregion
    }
}
