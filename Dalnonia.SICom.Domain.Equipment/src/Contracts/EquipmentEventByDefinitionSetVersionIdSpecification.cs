/*
 * Builds a filter over equipment events that keeps only those tied to one definition set version.
 * The filter is returned as an expression tree that a query provider can translate, rather than as
 * a compiled delegate.
 */
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class EquipmentEventByDefinitionSetVersionIdSpecification: Specification<EquipmentEvent>
    {
        private int _DefinitionSetVersionId;

        #region CONSTRUCTOR

        public EquipmentEventByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<System.Func<EquipmentEvent, bool>> SatisfiedBy()
        {
            // Reaches through the DefinitionSetVersion reference to its Id. Built with 12, an
            // event whose version Id is 12 passes and one with 13 does not.
            return equipmentEvent => equipmentEvent.DefinitionSetVersion.Id== _DefinitionSetVersionId;
        }
        #endregion
    }
}
