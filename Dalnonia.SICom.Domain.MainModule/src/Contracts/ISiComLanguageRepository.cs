using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Language queries; the id lookup returns a sequence, leaving single-result choice to callers.
    /// </summary>
    public interface ISiComLanguageRepository: IRepository<SiComLanguage>
    {
        /// <summary>
        /// Queries all languages
        /// </summary>
        /// <returns></returns>
        IEnumerable<SiComLanguage> FindLanguages();

        /// <summary>
        /// Queries languages by id
        /// </summary>
        /// <param name="specification"></param>
        /// <returns></returns>
        IEnumerable<SiComLanguage> FindLanguageById(SiComLanguageByIdSpecification specification);
    }
}
