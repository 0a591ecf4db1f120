/*
 * Keeps setting items that belong to one definition set version by testing the Id behind each
 * item's DefinitionSetVersion reference, in an expression the Specification base exposes.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemByDefinitionSetVersionIdSpecification : Specification<SettingItem>
    {
        private int _DefinitionSetVersionId;

        #region CONSTRUCTOR

        public SettingItemByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItem, bool>> SatisfiedBy()
        {
            // Built with 3, items linked to version 3 pass, and items whose reference points to
            // any other version are filtered out.
            return settingItem => settingItem.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }

        #endregion
    }
}
