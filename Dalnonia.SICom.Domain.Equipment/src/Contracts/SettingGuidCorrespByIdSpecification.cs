/*
 * Selects SettingGuidCorresp records by integer Id, the counterpart to the Guid-based filter; the
 * number passed in is held privately and compared in SatisfiedBy.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingGuidCorrespByIdSpecification : Specification<SettingGuidCorresp>
    {
        private Int32 _SettingGuidCorrespId;

        #region CONSTRUCTOR

        public SettingGuidCorrespByIdSpecification(Int32 settingGuidCorrespId)
        {
            _SettingGuidCorrespId = settingGuidCorrespId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingGuidCorresp, bool>> SatisfiedBy()
        {
            // For 11, only the record with Id 11 passes, regardless of its Guid.
            return settingGuidCorresp => settingGuidCorresp.Id == _SettingGuidCorrespId;
        }

        #endregion
    }
}
