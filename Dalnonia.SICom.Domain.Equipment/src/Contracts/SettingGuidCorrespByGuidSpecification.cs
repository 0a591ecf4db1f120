/*
 * Looks up SettingGuidCorresp records by their Guid value rather than their integer Id, returning
 * the equality test as an expression tree.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingGuidCorrespByGuidSpecification : Specification<SettingGuidCorresp>
    {
        private Guid _Guid;

        #region CONSTRUCTOR

        public SettingGuidCorrespByGuidSpecification(Guid guid)
        {
            _Guid = guid;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingGuidCorresp, bool>> SatisfiedBy()
        {
            // Guid equality compares all 128 bits, so only an exact Guid matches; the record's Id
            // is not consulted.
            return settingGuidCorresp => settingGuidCorresp.Guid == _Guid;
        }

        #endregion
    }
}
