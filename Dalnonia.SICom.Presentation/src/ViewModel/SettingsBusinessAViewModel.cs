/*
 * Ties the shared settings workspace to the SettingA group: the base class uses SettingsGroup to
 * tag queued requests and filter engine progress events, and SettingsOf to pick which response
 * collection to read.
 */
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Settings workspace of the SettingA group.
    /// </summary>
    public class SettingsBusinessAViewModel : SettingsBusinessBaseViewModel
    {
        #region Constructors

        public SettingsBusinessAViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests,object parent)
            : base(ribbon, equipmentData, engine, requests, parent)
        {
        }

        #endregion Constructors

        #region Protected Method

        /// <summary>
        /// The base constructor reads this through InitData, so it must not depend on fields of
        /// this class.
        /// </summary>
        protected override DefinitionGroup SettingsGroup { get { return DefinitionGroup.SettingA; } }

        /// <summary>
        /// Called only for engine progress events of the SettingA group.
        /// </summary>
        protected override ObservableCollection<CommandResponse> SettingsOf(CommandResponses responses) { return responses.ResponseSettingsA; }

        #endregion Protected Method
    }
}
