/*
 * Extends the generic IRepository for Translation with one lookup by name through a specification,
 * returning a sequence.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    public interface ITranslationRepository: IRepository<Translation>
    {
        IEnumerable<Translation> FindTranslationsByName(TranslationByNameSpecification specification);
    }
}
