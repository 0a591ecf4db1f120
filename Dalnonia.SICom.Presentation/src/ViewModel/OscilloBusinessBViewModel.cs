/*
 * Points the shared fault-recording view model at the OscilloB group's channel feature and data
 * row responses; the loading and export logic comes from the base class.
 */
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Dto;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// View model for one fault recording of the OscilloB group.
    /// </summary>
    public class OscilloBusinessBViewModel : OscilloBusinessBaseViewModel
    {
        #region Constructores
        public OscilloBusinessBViewModel(EquipmentData equipmentData,CommandResponse selectedResponseOscillo)
            : base(equipmentData, selectedResponseOscillo)
        {
        }
        #endregion

        #region Metodos Protegidos
        /// <summary>
        /// LoadChannels reads channel features from this collection, keeping those with the feature
        /// name, ordered by Position.
        /// </summary>
        protected override ObservableCollection<CommandResponse> FeaturesOf(CommandResponses responses) { return responses.ResponseFeaturesOscilloB; }
        /// <summary>
        /// LoadDataRows reads the sample rows from this collection, so LoadChannels must run first.
        /// </summary>
        protected override ObservableCollection<CommandResponse> DataRowsOf(CommandResponses responses) { return responses.ResponseDataRowsOscilloB; }
        #endregion
    }
}
