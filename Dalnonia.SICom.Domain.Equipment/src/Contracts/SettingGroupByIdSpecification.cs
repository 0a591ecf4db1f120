/*
 * Narrows setting groups to the one with a given Id, handing the comparison to callers as an
 * expression so it can be translated into a query or compiled.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class SettingGroupByIdSpecification : Specification<SettingGroup>
    {
        private int _SettingGroupId;

        #region CONSTRUCTOR

        /// <summary>
        /// The parameter is copied unchanged into the field the predicate reads; zero or negative
        /// values are accepted as given.
        /// </summary>
        public SettingGroupByIdSpecification(int id)
        {
            _SettingGroupId = id;
        }

        #endregion


        #region PUBLIC METHODS

        public override Expression<Func<SettingGroup, bool>> SatisfiedBy()
        {
            // The match is on the group's own Id.
            return settingGroup => settingGroup.Id == _SettingGroupId;
        }

        #endregion
    }
}
