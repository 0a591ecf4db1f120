/*
 * Keeps protocol settings that belong to one definition set version by comparing the Id of each
 * setting's DefinitionSetVersion reference with the number supplied to the constructor.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class ProtocolSettingByDefinitionSetVersionIdSpecification : Specification<ProtocolSetting>
    {
        private int _DefinitionSetVersionId;
        
        public ProtocolSettingByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        #region PUBLIC METHODS

        public override Expression<Func<ProtocolSetting, bool>> SatisfiedBy()
        {
            // When the expression is compiled and run in memory, a setting whose
            // DefinitionSetVersion is null throws here instead of failing the test.
            return protocolSetting => protocolSetting.DefinitionSetVersion.Id == _DefinitionSetVersionId;

        }

        #endregion
    }
}
