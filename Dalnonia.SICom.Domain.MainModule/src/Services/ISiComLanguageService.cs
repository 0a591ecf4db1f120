using System.Collections.Generic;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Services
{
    /// <summary>
    /// Language service; single lookups return one entity, and changes return an outcome string.
    /// </summary>
    public interface ISiComLanguageService
    {
        /// <summary>
        /// Find list SICode Languages
        /// </summary>
        /// <returns>List of Languages</returns>
        List<SiComLanguage> FindLanguages();

        /// <summary>
        /// Find a Language by Id
        /// </summary>
        /// <param name="id">Language Id</param>
        /// <returns>SiComLanguage </returns>
        SiComLanguage FindLanguageById(int id);

        /// <summary>
        /// Update Sicom Language
        /// </summary>
        /// <param name="siComLanguage"></param>
        /// <returns>String with exit operations</returns>
        string UpdateLanguage(SiComLanguage siComLanguage);

        /// <summary>
        /// Delete Sicom Language
        /// </summary>
        /// <param name="siComLanguage"></param>
        /// <returns>String with exit operations</returns>
        string DeleteLanguage(SiComLanguage siComLanguage);
    }
}
