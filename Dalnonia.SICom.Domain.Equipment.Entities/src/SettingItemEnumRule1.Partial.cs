using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    // SettingItemEnumRule1
    public partial class SettingItemEnumRule1
    {        
    }
}
