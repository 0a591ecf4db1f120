/*
 * Keeps SettingItemEnumRule1 entities tied to one definition set version, wrapping the comparison
 * in an expression tree for the shared specification base.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemEnumRule1ByDefinitionSetVersionIdSpecification : Specification<SettingItemEnumRule1>
    {
        private int _DefinitionSetVersionId;
       
        #region CONSTRUCTOR

        public SettingItemEnumRule1ByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemEnumRule1, bool>> SatisfiedBy()
        {
            // DefinitionSetVersion is compared directly with the stored number, with no Id member
            // in between, unlike the other version filters here; a value of 4 matches entities
            // whose DefinitionSetVersion equals 4.
            return settingItemEnumRule1 => settingItemEnumRule1.DefinitionSetVersion == _DefinitionSetVersionId;
        }

        #endregion
    }
}
