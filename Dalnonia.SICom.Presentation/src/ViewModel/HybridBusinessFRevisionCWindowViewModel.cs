using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Dialog model for the HMI setup of the F equipment revision C (HMI setup type 2). The
    /// items are read and written as for the earlier revision; only its window
    /// (ChangeHMISetupBusinessFWindow) differs.
    /// </summary>
    public class HybridBusinessFRevisionCWindowViewModel : HybridBusinessFWindowViewModel
    {
        public HybridBusinessFRevisionCWindowViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent, UserSettingHelper userSettingHelper, DefinitionGroup group)
            : base(ribbon, equipmentData, engine, requests, parent, userSettingHelper, group)
        {
        }
    }
}
