/*
 * Ties the shared oscillo base view model to the OscilloD group by naming the response collections
 * it reads. All other behaviour comes from the base class.
 */
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Dto;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// View model for one fault recording of the OscilloD group.
    /// </summary>
    public class OscilloBusinessDViewModel : OscilloBusinessBaseViewModel
    {
        #region Constructores
        /// <summary>
        /// Both arguments go to the base unchanged, and no state is added here.
        /// </summary>
        public OscilloBusinessDViewModel(EquipmentData equipmentData,CommandResponse selectedResponseOscillo)
            : base(equipmentData, selectedResponseOscillo)
        {
        }
        #endregion

        #region Metodos Protegidos
        /// <summary>
        /// Each override returns the OscilloD property of the given responses as is, without
        /// filtering.
        /// </summary>
        protected override ObservableCollection<CommandResponse> FeaturesOf(CommandResponses responses) { return responses.ResponseFeaturesOscilloD; }
        protected override ObservableCollection<CommandResponse> DataRowsOf(CommandResponses responses) { return responses.ResponseDataRowsOscilloD; }
        #endregion
    }
}
