/*
 * Lists Language entities by reading the Languages set of the equipment context that the base
 * class holds as StoreContext.
 */
using System.Collections.Generic;
using System.Linq;

using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;
namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class LanguageRepository : GenericRepository<Language>, ILanguageRepository
    {
        public LanguageRepository(IEquipmentContext context)
            : base(context)
        {
        }

        #region ILanguageRepository Members

        /// <summary>
        /// Returns every language without a filter, and the query is deferred, so it runs each time
        /// the result is enumerated.
        /// </summary>
        public IEnumerable<Language> FindLanguages()
        {
            return (from languageSelected in (StoreContext as IEquipmentContext).Languages
                    select languageSelected);
        }

        #endregion
    }
}
