/*
 * Selects SettingItemGuidCorresp records by integer Id, the key-based counterpart to the Guid
 * filter; the target is held privately and compared inside SatisfiedBy.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemGuidCorrespByIdSpecification : Specification<SettingItemGuidCorresp>
    {
        private Int32 _SettingItemGuidCorrespId;

        #region CONSTRUCTOR

        public SettingItemGuidCorrespByIdSpecification(Int32 settingItemGuidCorrespId)
        {
            _SettingItemGuidCorrespId = settingItemGuidCorrespId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemGuidCorresp, bool>> SatisfiedBy()
        {
            // Given 17, only the record with Id 17 passes, whatever Guid it carries.
            return settingItemGuidCorresp => settingItemGuidCorresp.Id == _SettingItemGuidCorrespId;
        }

        #endregion
    }
}
