/*
 * Declares the Language repository contract, adding a parameterless listing of languages.
 */
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.Generic;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{

    public interface ILanguageRepository : IRepository<Language>
    {
        IEnumerable<Language> FindLanguages();
    }
}
