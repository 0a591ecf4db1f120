/*
 * Read-only contract that returns the Translation entities for a given name, as a list.
 */
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.Generic;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface ITranslationService
    {
        List<Translation> FindTranslationsByName(string name);
    }
}
