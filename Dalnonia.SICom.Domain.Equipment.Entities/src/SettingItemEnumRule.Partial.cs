using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    // SettingItemEnumRule
    public partial class SettingItemEnumRule
    {        
    }
}
