/*
 * Filters setting item enumerations to those linked to a single definition set version, through
 * the Id of each entity's DefinitionSetVersion reference, and returns the test as an expression.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemEnumByDefinitionSetVersionIdSpecification : Specification<SettingItemEnum>
    {
        private int _DefinitionSetVersionId;

        #region CONSTRUCTOR

        public SettingItemEnumByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemEnum, bool>> SatisfiedBy()
        {
            // Compiled against objects, a null DefinitionSetVersion throws at this access rather
            // than evaluating to false.
            return settingItemEnum => settingItemEnum.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }

        #endregion
    }
}
