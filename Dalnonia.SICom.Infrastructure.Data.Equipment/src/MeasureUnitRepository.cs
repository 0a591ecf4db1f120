/*
 * Serves MeasureUnit lookups over the equipment context held by the GenericRepository base. Units
 * can be selected by a measure specification, by an id specification, or by the id of the owning
 * Measure. Each method builds its query and returns it unrun, so filtering happens in the store
 * when the caller enumerates. Only the lookup by measure specification asks for each unit's
 * Translations to be loaded with it.
 */
namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using System.Collections.Generic;
    using System.Linq;

    using Dalnonia.SICom.Domain.Core;
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;
    using System;

    public class MeasureUnitRepository : GenericRepository<MeasureUnit>, IMeasureUnitRepository
    {
        #region Constructors

        public MeasureUnitRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #endregion

        #region Methods

        public IEnumerable<MeasureUnit> FindMeasureUnitInMeasure(MeasureUnitByMeasureIdSpecification specification)
        {
            // The check comes first, since SatisfiedBy is called on the specification while the
            // query is built.
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // Both Include calls name the Translations navigation, so each unit comes back with
            // its translations loaded alongside it.
            var measureUnitList = from measureUnitSelected in (this.StoreContext as IEquipmentContext).MeasureUnits.Include(x => x.Translations).Include("Translations").Where(specification.SatisfiedBy())
                    select measureUnitSelected;

            return measureUnitList.AsEnumerable();
        }

        public IEnumerable<MeasureUnit> FindMeasureUnitById(MeasureUnitByIdSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            var measureUnitList = from measureUnitSelected in (this.StoreContext as IEquipmentContext).MeasureUnits.Where(specification.SatisfiedBy())
                                   select measureUnitSelected;

            // Even an id lookup returns a sequence; callers pick the element they need and get an
            // empty sequence when nothing matches.
            return measureUnitList.AsEnumerable();
        }

        public IEnumerable<MeasureUnit> FindMeasuresUnitsByMeasureId(int measureId) 
        {
            // Unlike the two specification lookups, this one takes a raw id and filters through
            // the Measure navigation's Id, with no argument check.
            var measureUnitList = from measureUnitSelected in (this.StoreContext as IEquipmentContext).MeasureUnits.Where(x => x.Measure.Id == measureId)
                                  select measureUnitSelected;

            return measureUnitList.AsEnumerable();
        }
        #endregion
    }
}
