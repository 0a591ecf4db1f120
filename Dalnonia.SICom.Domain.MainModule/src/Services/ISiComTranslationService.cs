using System;
using System.Collections.Generic;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Services
{
    /// <summary>
    /// Translation service; name and equipment lookups return lists because many translations can
    /// share source text or equipment, while the id lookup returns one.
    /// </summary>
    public interface ISiComTranslationService
    {
        /// <summary>
        /// Find list SICode Translations
        /// </summary>
        /// <returns>List of Translations</returns>
        List<SiComTranslation> FindTranslations();

        /// <summary>
        /// Find a Translation by Id
        /// </summary>
        /// <param name="id">Translation Id</param>
        /// <returns>SiComTranslation </returns>
        SiComTranslation FindTranslationById(int id);

        /// <summary>
        /// Find a Translations by name
        /// </summary>
        /// <param name="name">Translation name</param>
        /// <returns>SiComTranslation </returns>
        List<SiComTranslation> FindTranslationsByName(string name);

        /// <summary>
        /// Find a Translations by production equipment id
        /// </summary>
        /// <param name="productEquipmentId">Production Equipment id</param>
        /// <returns>SiComTranslation </returns>
        List<SiComTranslation> FindTranslationsByProductEquipmentId(int productEquipmentId);

        /// <summary>
        /// Update Sicom Translation
        /// </summary>
        /// <param name="siComTranslation"></param>
        /// <returns>String with exit operations</returns>
        string UpdateTranslation(SiComTranslation siComTranslation);

        /// <summary>
        /// Delete Sicom Translation
        /// </summary>
        /// <param name="siComTranslation"></param>
        /// <returns>String with exit operations</returns>
        string DeleteTranslation(SiComTranslation siComTranslation);
    }
}
