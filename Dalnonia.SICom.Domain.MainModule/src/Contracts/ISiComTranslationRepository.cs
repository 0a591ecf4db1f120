using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.Domain.MainModule.Contracts;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Translation queries; the by-name lookup compares the Original text through its
    /// specification.
    /// </summary>
    public interface ISiComTranslationRepository : IRepository<SiComTranslation>
    {
        
        /// <summary>
        /// Queries all translations  by name
        /// </summary>
        /// <param name="specification"></param>
        /// <returns></returns>
        IEnumerable<SiComTranslation> FindTranslationsByName(SiComTranslationByNameSpecification specification);

        /// <summary>
        /// Queries all translations
        /// </summary>
        /// <returns></returns>
        IEnumerable<SiComTranslation> FindTranslations();

        /// <summary>
        /// Queries all translations by id
        /// </summary>
        /// <param name="specification"></param>
        /// <returns></returns>
        IEnumerable<SiComTranslation> FindTranslationById(SiComTranslationByIdSpecification specification);

        /// <summary>
        /// Queries all translations by product equipment's id
        /// </summary>
        /// <param name="specification"></param>
        /// <returns></returns>
        IEnumerable<SiComTranslation> FindTranslationsByProductEquipmentId(SiComTranslationByProductEquipmentIdSpecification specification);
    }
}
