namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    using System.Linq;
    using System;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using Domain.Equipment.Entities;
    using Domain.Equipment.Contracts;
    using System.Collections.Generic;
    using Data.Equipment.Context;

    /// <summary>
    /// Represents a <see cref="ProtocolSetting"/> repository.
    /// </summary>
    public class ProtocolSettingRepository : GenericRepository<ProtocolSetting>, IProtocolSettingRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolSettingRepository"/> class.
        /// </summary>        
        /// <param name="context">Context for the persistence store.</param>
        public ProtocolSettingRepository(IEquipmentContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Executes a query to find a <see cref="ProtocolSetting"/> object.
        /// </summary>
        /// <param name="specification">Specification used to create the query.</param>
        /// <returns>
        /// The <see cref="ProtocolSetting"/> found.
        /// </returns>
        public IEnumerable<ProtocolSetting> FindProtocolSettingById(ProtocolSettingByIdSpecification specification)
        {
            // The check runs before the query is built, so a null specification fails here with a
            // named argument instead of as a NullReferenceException from SatisfiedBy().
            if (null == specification)
            {
                throw new ArgumentNullException("specification");
            }

            // The cast gives null if StoreContext is not an IEquipmentContext. The constructor
            // only accepts IEquipmentContext. Nothing runs against the store here: AsEnumerable()
            // defers the query until the caller enumerates, so the context must still be alive
            // then.
            return
                (from protocolSettingSelected in (StoreContext as IEquipmentContext).ProtocolSettings.Where(specification.SatisfiedBy())
                 select protocolSettingSelected).AsEnumerable();
        }

        /// <summary>
        /// Executes a query to find a <see cref="ProtocolSetting"/> objects.
        /// </summary>
        /// <param name="definitionSetVersionId">ProtocolSetting identified by its associated definitionSetVersionId.</param>
        /// <returns>
        ///  The list with the <see cref="ProtocolSetting"/> found.
        /// </returns>
        public IEnumerable<ProtocolSetting> FindProtocolSettingsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // Include loads ProtocolSettingItems in the same query as the settings, so callers can
            // read the items without another round trip. An unknown definitionSetVersionId gives
            // an empty sequence, not null. The query runs when the result is enumerated.
            return
                (from protocolSettingSelected in (StoreContext as IEquipmentContext).ProtocolSettings.Include(x => x.ProtocolSettingItems)
                    .Where(x => x.DefinitionSetVersion.Id == definitionSetVersionId)
                    select protocolSettingSelected).AsEnumerable();
        }

        /// <summary>
        /// Finds the definitionSetVersion with the given id in the repository
        /// </summary>
        /// <param name="definitionSetVersionId">definitionSetVersion id to find</param>
        /// <returns>Definition Set Version found, or null</returns>
        public DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId)
        {
            // Unlike the other lookups, FirstOrDefault runs the query at once. It returns null
            // when no version has this id. Despite the name, nothing is added to the store.
            return 
                (from definitionSetVersionSelected in (StoreContext as IEquipmentContext).DefinitionSetVersions
                                                                                           .Where(x => x.Id == definitionSetVersionId)
                    select definitionSetVersionSelected).FirstOrDefault();
        }
    }
}
