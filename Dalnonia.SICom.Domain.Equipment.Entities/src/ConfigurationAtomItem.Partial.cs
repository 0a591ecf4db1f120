using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using Dalnonia.SICom.Domain.Core.Entities;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Entities 
{
    [KnownType(typeof(ConfigurationAtom))]
    [KnownType(typeof(ConfigurationAtomSubItem))]
    [KnownType(typeof(State))]
    public partial class ConfigurationAtomItem 
    {

    }
}
