/*
 * Matches equipment events by their own Id, returning the predicate as an expression so it can run
 * inside a query or be compiled for in-memory lists.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public class EquipmentEventByIdSpecification : Specification<EquipmentEvent>
    {
        private int _EquipmentEventId;

        public EquipmentEventByIdSpecification(int equipmentEventId)
        {
            _EquipmentEventId = equipmentEventId;
        }

        public override Expression<Func<EquipmentEvent, bool>> SatisfiedBy()
        {
            // The lambda captures this instance, so the compared value is the one passed to the
            // constructor; a spec built with 7 keeps only events whose Id equals 7.
            return equipmentEvent => equipmentEvent.Id== _EquipmentEventId;
        }
    }
}
