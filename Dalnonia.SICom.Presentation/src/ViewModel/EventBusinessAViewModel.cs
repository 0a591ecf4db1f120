using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Dto;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Modelo de la vista de eventos del grupo A
    /// </summary>
    public class EventBusinessAViewModel : EventBusinessBViewModel
    {
        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="EventBusinessAViewModel"/>.
        /// </summary>
        /// <param name="equipmentData">Datos del equipo.</param>
        public EventBusinessAViewModel(EquipmentData equipmentData)
            : base(equipmentData)
        {
        }

        /// <summary>
        /// Respuestas de eventos del grupo.
        /// </summary>
        protected override ObservableCollection<CommandResponse> EventsOf(CommandResponses responses) { return responses.ResponseEventsA; }
    }
}
