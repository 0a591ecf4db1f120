using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using System.Collections.Generic;
using System.Linq;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Implementation of the <see cref="IFirmwareCombinationRepository"/>.
    /// </summary>
    public class FirmwareCombinationRepository : GenericRepository<FirmwareCombination>, IFirmwareCombinationRepository
    {
        /// <summary>
        /// Creates an instance of <see cref="FirmwareCombinationRepository"/> 
        /// with the given parameter context.
        /// </summary>
        /// <param name="context">The context from which create this instance.</param>
        public FirmwareCombinationRepository(Context.IEquipmentContext context)
            : base(context)
        {

        }

        public List<FirmwareCombination> FindFirmwareCombinationsByFirmwareCombinationVersionSetId(int featureSetVersionId)
        {
            return null;
        }

        /// <summary>
        /// FindFirmareCombinations method returns a list of Firmware Combinations.
        /// </summary>
        /// <returns>The list of Firmware Combinations found.</returns>
        public IEnumerable<FirmwareCombination> FindFirmwareCombinations()
        {
            // Returns the whole set unfiltered. The query is deferred, so it runs on each
            // enumeration and reads every row each time.
            return (from selected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .FirmwareCombinations
                    select selected).AsEnumerable();
        }

        /// <summary>
        /// FindFirmwareCombinationById method returns a Firmware Combination.
        /// </summary>
        /// <param name="specification">The specification that specifies the search
        /// filters to evaluate.</param>
        /// <returns>The Firmware Combination found.</returns>
        public FirmwareCombination FindFirmwareCombinationById(FirmwareCombinationByIdSpecification specification)
        {
            // Runs immediately and returns null when no combination satisfies the specification.
            return (from selected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .FirmwareCombinations.Where(specification.SatisfiedBy())
                    select selected).FirstOrDefault();
        }

        /// <summary>
        /// FindFirmwareCombinationsInFirmwareSetVersion method returns a list of firmware combinations.
        /// </summary>
        /// <param name="firmwareSetVersion">Firmware set version.</param>
        /// <returns>The list of firmware combinations found.</returns>
        public IEnumerable<FirmwareCombination> FindFirmwareCombinationsInFirmwareSetVersion(int firmwareSetVersion)
        {
            // Include makes the version's combinations load together with the version in one
            // query. Only the first version matching the id is used, and its combinations
            // collection is what comes back, or an empty set when no version has that id.
            var version = (from selected in (base.StoreContext as Dalnonia.SICom.Infrastructure.Data.Equipment.Context.IEquipmentContext)
                .FirmwareSetVersions.Include(x => x.FirmareCombinations).Where(x => x.Id == firmwareSetVersion)
                    select selected).FirstOrDefault();
            return version != null ? version.FirmareCombinations : Enumerable.Empty<FirmwareCombination>();
        }
    }
}
