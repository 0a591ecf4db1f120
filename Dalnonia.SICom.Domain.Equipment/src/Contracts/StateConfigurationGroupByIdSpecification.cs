/*
 * Narrows StateConfigurationGroup entities to one Id, keeping the target in a private field and
 * returning an equality expression from SatisfiedBy.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class StateConfigurationGroupByIdSpecification : Specification<StateConfigurationGroup>
    {
        private int _StateConfigurationGroupId;

        #region CONSTRUCTOR

        public StateConfigurationGroupByIdSpecification(int id)
        {
            _StateConfigurationGroupId = id;
        }

        #endregion


        #region PUBLIC METHODS

        public override Expression<Func<StateConfigurationGroup, bool>> SatisfiedBy()
        {
            // A spec built with 2 matches only the group whose Id is 2; the value is used exactly
            // as passed, with no validation.
            return stateConfigurationGroup => stateConfigurationGroup.Id == _StateConfigurationGroupId;
        }

        #endregion
    }
}
