/*
 * Queries Translation rows for the equipment context. Its one finder selects translations with a
 * name specification and loads each translation's Language, so callers can read language details
 * from the deferred result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;


namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Translation repository.
    /// </summary>
    public class TranslationRepository : GenericRepository<Translation>, ITranslationRepository
    {
        /// <summary>
        /// Initializes a new instance of the Translation repository class.
        /// </summary>
        /// <param name="context">Context/param>
        public TranslationRepository(IEquipmentContext context) : base(context) { }

        public IEnumerable<Translation> FindTranslationsByName(TranslationByNameSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            // Language is included before filtering, so each returned translation carries its
            // Language; the query runs only when the result is enumerated.
            return StoreContext.As<IEquipmentContext>().Translations.Include(x => x.Language).Where(specification.SatisfiedBy()).Select(translationSelected => translationSelected).AsEnumerable();
        }

    }//End Class
}//End NameSpace
