/*
 * Filters SettingItemText entities to the one whose Id equals the constructor argument, returning
 * the test as an expression tree.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingItemTextByIdSpecification : Specification<SettingItemText>
    {
        private Int32 _SettingItemTextId;

        #region CONSTRUCTOR

        public SettingItemTextByIdSpecification(Int32 settingItemTextId)
        {
            _SettingItemTextId = settingItemTextId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<SettingItemText, bool>> SatisfiedBy()
        {
            // Built with 22, only the text entity with Id 22 passes.
            return settingItemText => settingItemText.Id == _SettingItemTextId;
        }

        #endregion
    }
}
