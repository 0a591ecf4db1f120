namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    // SettingItemGuidCorresp
    public partial class SettingItemGuidCorresp
    {        
    }
}
