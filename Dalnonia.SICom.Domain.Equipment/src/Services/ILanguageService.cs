/*
 * Returns the full list of Language entities; no lookup or change method is declared.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface ILanguageService
    {
        List<Language> FindLanguages();
    }
}
