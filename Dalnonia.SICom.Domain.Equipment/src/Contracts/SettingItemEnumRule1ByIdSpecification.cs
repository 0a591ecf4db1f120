/*
 * Picks SettingItemEnumRule1 entities by their own Id, storing the target in the constructor and
 * returning an equality expression from SatisfiedBy.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemEnumRule1ByIdSpecification : Specification<SettingItemEnumRule1>
    {
        private int _SettingItemEnumRule1Id;

        #region CONSTRUCTOR

        public SettingItemEnumRule1ByIdSpecification(int settingItemEnumRule1Id)
        {
            _SettingItemEnumRule1Id = settingItemEnumRule1Id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemEnumRule1, bool>> SatisfiedBy()
        {
            // With 21 stored, an entity with Id 21 passes and all others fail; the
            // DefinitionSetVersion member plays no part.
            return settingItemEnumRule1 => settingItemEnumRule1.Id == _SettingItemEnumRule1Id;
        }

        #endregion
    }
}
