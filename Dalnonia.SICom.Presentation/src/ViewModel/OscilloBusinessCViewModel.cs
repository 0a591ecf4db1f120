/*
 * Ties the shared oscillo base view model to the OscilloC group by naming the response collections
 * it reads. All other behaviour comes from the base class.
 */
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Dto;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// View model for one fault recording of the OscilloC group.
    /// </summary>
    public class OscilloBusinessCViewModel : OscilloBusinessBaseViewModel
    {
        #region Constructores
        /// <summary>
        /// Both arguments go to the base unchanged, and no state is added here.
        /// </summary>
        public OscilloBusinessCViewModel(EquipmentData equipmentData,CommandResponse selectedResponseOscillo)
            : base(equipmentData, selectedResponseOscillo)
        {
        }
        #endregion

        #region Metodos Protegidos
        /// <summary>
        /// Each override returns the OscilloC property of the given responses as is, without
        /// filtering.
        /// </summary>
        protected override ObservableCollection<CommandResponse> FeaturesOf(CommandResponses responses) { return responses.ResponseFeaturesOscilloC; }
        protected override ObservableCollection<CommandResponse> DataRowsOf(CommandResponses responses) { return responses.ResponseDataRowsOscilloC; }
        #endregion
    }
}
