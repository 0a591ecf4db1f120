using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Change access dialog of the F equipment (change access type 3). Passwords and their levels
    /// are hybrid items of the access group, so they are read, edited and written like the HMI
    /// setup items; the dialog has no ribbon of its own and asks before sending.
    /// </summary>
    public class ChangePasswordsNewWindowViewModel : HybridBusinessFWindowViewModel
    {
        public ChangePasswordsNewWindowViewModel(EquipmentData equipmentData, SIComEngine engine, CommandRequests requests)
            : base(new RibbonStatus(), equipmentData, engine, requests, null, null, DefinitionGroup.ConfigurationF_Access)
        {
        }

        public override string Title
        {
            get { return Resources.XamlWindowChangeAccess; }
        }

        public override string Info
        {
            get { return Resources.XamlWindowChangeAccessInfo; }
        }

        /// <summary>
        /// The caller only disposes this dialog model, so the engine packages and subscription are
        /// released here as well.
        /// </summary>
        public new void Dispose()
        {
            FreeData();
            base.Dispose();
        }
    }
}
