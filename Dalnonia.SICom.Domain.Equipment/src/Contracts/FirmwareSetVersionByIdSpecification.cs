/*
 * Yields an expression-tree predicate over FirmwareSetVersion that compares each record's Id with
 * one fixed at construction.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Filter that selects the FirmwareSetVersion with the given Id.
    /// </summary>
    public class FirmwareSetVersionByIdSpecification : Specification<FirmwareSetVersion>
    {
        /// <summary>
        /// Stored as given, with no range check.
        /// </summary>
        private int _FirmwareSetVersionId;

        #region CONSTRUCTOR

        public FirmwareSetVersionByIdSpecification(int id)
        {
            _FirmwareSetVersionId = id;
        }

        #endregion

        #region PUBLIC METHODS

        public override Expression<Func<FirmwareSetVersion, bool>> SatisfiedBy()
        {
            // Built with 13, a version with Id 13 satisfies it and one with Id 31 does not.
            return firmwareSetVersion => firmwareSetVersion.Id == _FirmwareSetVersionId;
        }

        #endregion
    }
}
