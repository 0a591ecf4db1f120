using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using System.Collections.Generic;
using System.Linq;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Implementation of the <see cref="IFirmwareSetRepository"/>.
    /// </summary>
    public class FirmwareSetRepository : GenericRepository<FirmwareSet>, IFirmwareSetRepository
    {
        /// <summary>
        /// Creates an instance of <see cref="FirmwareSetRepository"/> 
        /// with the given parameter context.
        /// </summary>
        /// <param name="context">The context from which create this instance.</param>
        public FirmwareSetRepository(Context.IEquipmentContext context)
            : base(context)
        {

        }

        /// <summary>
        /// FindFirmwareSets method returns a list of firmware sets.
        /// </summary>
        /// <returns>The list of firmware sets found.</returns>
        public IEnumerable<FirmwareSet> FindFirmwareSets()
        {
            // Unfiltered and deferred, so every enumeration runs a new query over all firmware
            // sets.
            return (from selected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .FirmwareSets
                    select selected).AsEnumerable();
        }
        
        /// <summary>
        /// FindFirmwareSetById method returns a firmware set.
        /// </summary>
        /// <param name="specification">The specification that specifies the search
        /// filters to evaluate.</param>
        /// <returns>The firmware set found.</returns>
        public FirmwareSet FindFirmwareSetById(FirmwareSetByIdSpecification specification)
        {
            // Runs immediately and returns null when no firmware set satisfies the specification.
            return (from selected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .FirmwareSets.Where(specification.SatisfiedBy())
                    select selected).FirstOrDefault();
        }
    }
}
