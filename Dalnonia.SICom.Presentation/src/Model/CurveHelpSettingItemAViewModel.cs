using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// Screen model for one curve setting of the A curve help. It works as
    /// CurveHelpSettingItemBViewModel.
    /// </summary>
    public class CurveHelpSettingItemAViewModel : CurveHelpSettingItemBViewModel
    {

        #region Constructor

        public CurveHelpSettingItemAViewModel(SettingItem settingItem)
            : base(settingItem)
        {
        }

        #endregion
    }
}
