/*
 * Declares a callback that receives a list of domain ConfigurationAtom entities.
 */
namespace Dalnonia.SICom.App.Engine
{
    using System.Collections.Generic;

    using Domain = Dalnonia.SICom.Domain.Equipment.Entities;

    public delegate void LoadConfigurationsAtomDelegate(List<Domain.ConfigurationAtom> ConfigurationsAtom);
}
