/*
 * Returns an expression tree that keeps each ConfigurationAtom whose related DefinitionSetVersion
 * has the Id given at construction, comparing through the navigation rather than through a key
 * column on the atom.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects every ConfigurationAtom of one DefinitionSetVersion, matched through the DefinitionSetVersion navigation's Id.
    /// </summary>
    public class ConfigurationAtomByDefinitionSetVersionIdSpecification : Specification<ConfigurationAtom>
    {
        private int _DefinitionSetVersionId;

        #region CONSTRUCTOR

        public ConfigurationAtomByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<ConfigurationAtom, bool>> SatisfiedBy()
        {
            // When compiled and run on in-memory objects, this throws NullReferenceException for
            // an atom whose DefinitionSetVersion is null.
            return configurationAtom => configurationAtom.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }

        #endregion
    }
}
