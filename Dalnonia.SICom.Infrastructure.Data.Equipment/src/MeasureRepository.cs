using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Repository for measures; it also serves single lookups of measure groups, configuration
    /// groups and definition set versions by Id.
    /// </summary>
    public class MeasureRepository : GenericRepository<Measure>, IMeasureRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureRepository"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public MeasureRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #region IMeasureRepository Members

        /// <summary>
        /// Finds Measure with Measuretypes relations with specification
        /// Define the specification to filter
        /// </summary>
        /// <param name="specification">The specification.</param>
        /// <returns></returns>
        public IEnumerable<Measure> FindMeasureInDefinitionSetVersion(MeasureByDefinitionSetVersionIdSpecification specification)
        { 
            if (specification == null)
                throw new ArgumentNullException("specification");
            // Loads measure translations and the unit's translations together, so a caller can
            // show both names from one query.
            return (from measureSelected in (StoreContext as IEquipmentContext).Measures
                        .Include(x => x.Translations)
                        .Include("MeasureUnit.Translations")
                        .Where(specification.SatisfiedBy())
                    select measureSelected);
        }
        /// <summary>
        /// Finds the measure by id.
        /// </summary>
        /// <param name="specification">The specification.</param>
        /// <returns></returns>
        public IEnumerable<Measure> FindMeasureById(MeasureByIdSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");
            // Brings in the group and unit but no translations; the result is a sequence that may
            // hold zero items.
            return (from measureSelected in (StoreContext as IEquipmentContext).Measures
                        .Include(x => x.MeasureGroup)
                        .Include(x => x.MeasureUnit)
                        .Where(specification.SatisfiedBy())
                    select measureSelected);
        }
        /// <summary>
        /// Finds the Measure's list by the DefinitionSetVersion Id.
        /// </summary>
        /// <param name="definitionSetVersionId">The definition set version id.</param>
        /// <returns></returns>
        public IEnumerable<Measure> FindMeasuresByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // Only the unit is eagerly loaded; measures with no unit still match the filter.
            return (from measureSelected in (StoreContext as IEquipmentContext).Measures
                            .Include(x => x.MeasureUnit)
                            .Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                    select measureSelected);
        }

        /// <summary>
        /// Addes the measure group to repository.
        /// </summary>
        /// <param name="measureGroupId">The measure group id.</param>
        /// <returns></returns>
        public MeasureGroup AddMeasureGroupToRepository(int measureGroupId)
        {
            // Despite the name, this only reads a group by Id and adds nothing; it yields null
            // when the Id is absent.
            return (from measureGroupSelected in (StoreContext as IEquipmentContext).MeasureGroups.Where(x => x.Id == measureGroupId)
                    select measureGroupSelected).FirstOrDefault();
        }

        /// <summary>
        /// Finds the measures by command name.
        /// </summary>
        /// <param name="commandName">Name of the command.</param>
        /// <returns></returns>
        public IEnumerable<Measure> FindMeasuresByCommandName(string commandName)
        {
            // Exact match on CommandName, so casing and spacing follow the store's comparison; a
            // null command name is passed through to the query as it stands.
            return (from measureSelected in (StoreContext as IEquipmentContext).Measures.Where(x => x.CommandName == commandName)
                    select measureSelected);
        }

        /// <summary>
        /// Addes the measure configuration group to repository.
        /// </summary>
        /// <param name="measureConfigurationGroupId">The measure configuration group id.</param>
        /// <returns></returns>
        public MeasureConfigurationGroup AddMeasureConfigurationGroupToRepository(int measureConfigurationGroupId)
        {
            // Reads only; null when no configuration group has that Id.
            return (from measureConfigurationGroupSelected in (StoreContext as IEquipmentContext).MeasureConfigurationGroups.Where(x => x.Id == measureConfigurationGroupId)
                    select measureConfigurationGroupSelected).FirstOrDefault();
        }
        /// <summary>
        /// Adds the definition set version to repository.
        /// </summary>
        /// <param name="definitionSetVersionId">The definition set version id.</param>
        /// <returns></returns>
        public DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId)
        {
            // Reads only; null when no definition set version has that Id.
            return (from definitionSetVersionSelected in (StoreContext as IEquipmentContext).DefinitionSetVersions.Where(x => x.Id == definitionSetVersionId)
                    select definitionSetVersionSelected).FirstOrDefault();
        }

        #endregion
    }
}
