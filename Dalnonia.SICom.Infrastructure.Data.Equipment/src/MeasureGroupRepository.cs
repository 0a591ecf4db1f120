/*
 * Reads measure groups from the equipment context, most queries loading each group's Measures.
 * Groups with no production equipment version and groups of one given version are read by separate
 * methods. A specification narrows by id, and a command-name search returns the groups alone.
 * Every method returns its query unrun through AsEnumerable, so it executes on enumeration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;
using System.Data.Entity.Core.Objects;
using System.Linq.Expressions;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class MeasureGroupRepository : GenericRepository<MeasureGroup>, IMeasureGroupRepository
    {
        public MeasureGroupRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #region Declaracion de metodos de busqueda
        public IEnumerable<MeasureGroup> FindMeasureGroup()
        {
            // Keeps only groups not tied to any production equipment version, the counterpart of
            // FindMeasureGroupFilter.
            var measureGroups = (StoreContext as IEquipmentContext).MeasureGroups.Where(x=>x.ProductionEquipmentVersion == null).Include(x => x.Measures).Select(measureGroupSelected => measureGroupSelected);
            return measureGroups.AsEnumerable();
        }
        public IEnumerable<MeasureGroup> FindMeasureGroupById(MeasureGroupByIdSpecification spec)
        {
            // Throws before querying, so SatisfiedBy is never reached with a null spec.
            if (spec == null)
            {
                throw new ArgumentNullException("specification");
            }
            var measureGroups = (StoreContext as IEquipmentContext).MeasureGroups
                .Where(spec.SatisfiedBy())
                .Include(x => x.Measures).Select(
                measureGroupSelected => measureGroupSelected);
                  
            return measureGroups.AsEnumerable<MeasureGroup>();
        }
        public IEnumerable<MeasureGroup> FindMeasureGroupFilter(int productionEquipmentVersion_Id)
        {
            // Matches on the related ProductionEquipmentVersion's Id, for example 7 returns only
            // groups attached to version 7, each with its Measures.
            var measureGroups = (StoreContext as IEquipmentContext).MeasureGroups
                .Where(x=>x.ProductionEquipmentVersion.Id==productionEquipmentVersion_Id)
                .Include(x => x.Measures).Select(
                measureGroupSelected => measureGroupSelected);
                  
            return measureGroups.AsEnumerable<MeasureGroup>();
        }

        public IEnumerable<MeasureGroup> FindMeasureGroupsByCommandName(string commandName)
        {
            // Unlike the other methods this query has no Include, so Measures are not eagerly
            // loaded with the groups.
            var measureGroups = (from measureGroup in ((StoreContext) as IEquipmentContext).MeasureGroups 
                                 where measureGroup.CommandName == commandName 
                                 select measureGroup);
            return measureGroups.AsEnumerable<MeasureGroup>();
        }
        #endregion
    }
}
