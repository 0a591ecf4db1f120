/*
 * Finds SettingItemGuidCorresp records by Guid instead of integer Id, returning the exact-equality
 * test as an expression tree.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemGuidCorrespByGuidSpecification : Specification<SettingItemGuidCorresp>
    {
        private Guid _Guid;

        #region CONSTRUCTOR

        public SettingItemGuidCorrespByGuidSpecification(Guid guid)
        {
            _Guid = guid;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemGuidCorresp, bool>> SatisfiedBy()
        {
            // Matching is on the full Guid value, so two Guids that differ in any byte do not
            // match.
            return settingItemGuidCorresp => settingItemGuidCorresp.Guid == _Guid;
        }

        #endregion
    }
}
