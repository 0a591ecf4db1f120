using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using System.Collections.Generic;
using System.Linq;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Implementation of the <see cref="IFirmwareRepository"/>.
    /// </summary>
    public class FirmwareRepository : GenericRepository<Firmware>, IFirmwareRepository
    {
        /// <summary>
        /// Creates an instance of <see cref="FirmwareRepository"/> 
        /// with the given parameter context.
        /// </summary>
        /// <param name="context">The context from which create this instance.</param>
        public FirmwareRepository(Context.IEquipmentContext context)
            : base(context)
        {

        }

        public List<Firmware> FindFirmwaresByFirmwareVersionSetId(int featureSetVersionId)
        {
            return null;
        }

        /// <summary>
        /// FindFirmwares method returns a list of firmwares.
        /// </summary>
        /// <returns>The list of firmwares found.</returns>
        public IEnumerable<Firmware> FindFirmwares()
        {
            // Unfiltered and deferred, so every enumeration runs a new query over all firmwares.
            return (from selected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .Firmwares
                    select selected).AsEnumerable();
        }

        /// <summary>
        /// FindFirmwareById method returns a Firmware with its firmware set versions. 
        /// </summary>
        /// <param name="specification">The specification that specifies the search
        /// filters to evaluate.</param>
        /// <returns>The Firmware found.</returns>
        public Firmware FindFirmwareById(FirmwareByIdSpecification specification)
        {
            // Include is applied after the filter, so only the matched firmware has its set
            // versions loaded eagerly. FirstOrDefault runs at once and yields null when there is
            // no match.
            return (from selected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .Firmwares.Where(specification.SatisfiedBy())
                    select selected).Include(x => x.FirmwareSetVersions).FirstOrDefault();
        }

        /// <summary>
        /// FindFirmwaresInFirmwareSetVersion method returns a list of firmwares in a firmware set version.
        /// </summary>
        /// <param name="firmwareSetVersionId">Firmware set Version identifier.</param>
        /// <returns>The list of firmwares found.</returns>
        public IEnumerable<Firmware> FindFirmwaresInFirmwareSetVersion(int firmwareSetVersionId)
        {
            // The version and its firmwares load in one query through Include. The method returns
            // the collection of the first version whose Id matches.
            return (from selected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .FirmwareSetVersions.Include(x => x.Firmwares).Where(x => x.Id == firmwareSetVersionId)
                    select selected).FirstOrDefault()?.Firmwares ?? Enumerable.Empty<Firmware>();
        }
    }
}
