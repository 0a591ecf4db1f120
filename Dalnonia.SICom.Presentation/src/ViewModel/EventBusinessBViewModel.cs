using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Modelo de la vista de eventos del grupo B
    /// </summary>
    public class EventBusinessBViewModel : ViewModelBase
    {
        /// <summary>
        /// Datos del equipo
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        /// Conjunto de eventos cargados.
        /// </summary>
        private ObservableCollection<EventModel> _Events;

        /// <summary>
        /// Eventos filtrados.
        /// </summary>
        private ObservableCollection<EventModel> _FilterEvents;

        /// <summary>
        /// Archivos de eventos.
        /// </summary>
        private EventsFileModel _File;

        /// <summary>
        /// Texto del filtro aplicado
        /// </summary>
        private string _Filter = Resources.MessageFilterNone;

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="EventBusinessBViewModel"/>.
        /// </summary>
        /// <param name="equipmentData">Datos del equipo.</param>
        public EventBusinessBViewModel(EquipmentData equipmentData)
        {
            this._EquipmentData = equipmentData;
            this._Events = new ObservableCollection<EventModel>();
        }

        /// <summary>
        /// Obtiene el nombre del archivo de eventos.
        /// </summary>
        public string EventFileName
        {
            get { return this._EquipmentData.Identifier; }
        }

        /// <summary>
        /// Obiene o establece el conjuto de eventos de la presentación.
        /// </summary>
        public ObservableCollection<EventModel> Events
        {
            get
            {
                return this._FilterEvents;
            }
            set
            {
                this._FilterEvents = value;
                this.RaisePropertyChanged("Events");
            }
        }

        /// <summary>
        /// Obtiene o establece el texto del filtro
        /// </summary>
        public string Filter
        {
            get
            {
                return this._Filter;
            }

            set
            {
                this._Filter = value;
                this.RaisePropertyChanged("Filter");
            }
        }

        /// <summary>
        /// Obtiene el archivo de eventos.
        /// </summary>
        public EventsFileModel File
        {
            get
            {
                return this._File;
            }
        }

        /// <summary>
        /// Respuestas de eventos del grupo.
        /// </summary>
        protected virtual ObservableCollection<CommandResponse> EventsOf(CommandResponses responses) { return responses.ResponseEventsB; }

        /// <summary>
        /// Cargas los grupo de datos.
        /// </summary>
        /// <param name="responses">respuestas.</param>
        public void LoadGroupEvents(CommandResponses responses)
        {
            EventModel eventModel;

            // Only event-record responses are taken; other response names in group B are ignored.
            foreach (var item in EventsOf(responses).Where(x => x.Name == General.RequestEvent))
            {
                if (item.DataEvent != null)
                {
                    // Correct events with Antique 0 are dropped, while incorrect events are always
                    // kept and shown with no associated state.
                    if (item.DataEvent.IsCorrect)
                    {
                        if (item.DataEvent.Antique != 0)
                        {
                            eventModel = new EventModel(item.DataEvent, this._EquipmentData.GetStateForEvents(item.DataEvent.Criterion));
                            this._Events.Add(eventModel);
                        }
                    }
                    else
                    {
                        eventModel = new EventModel(item.DataEvent, null);
                        this._Events.Add(eventModel);
                    }
                }
            }

            // The unfiltered view shares the same collection instance as the loaded events, so
            // later loads show up in it directly.
            this._FilterEvents = this._Events;
            this.RaisePropertyChanged("Events");
        }

        /// <summary>
        /// Cargar los datos para exportar a fichero de eventos
        /// </summary>
        public void LoadEventsToExport()
        {
            // Built from all loaded events regardless of the active filter, ordered by Antique.
            this._File = new EventsFileModel();
            this._File.EquipmentName = this._EquipmentData.EquipmentFullName;
            this._File.Serial = this._EquipmentData.Serial;
            this._File.Identifier = this._EquipmentData.Identifier;
            this._File.Events = new List<EventFileModel>();
            EventFileModel fileEvent;
            foreach (var item in this._Events.OrderBy(x => x.Antique))
            {
                fileEvent = new EventFileModel();
                fileEvent.Id = item.Antique;
                fileEvent.Function = item.StateAsociated;
                fileEvent.EventDescription = item.EventAsociated;
                // The state is compared as text, so only a value whose string form is exactly "1"
                // counts as activated.
                if (item.EventValue.ToString() == "1")
                {
                    fileEvent.EventState = Resources.MessageInfoActivated;
                }
                else
                {
                    fileEvent.EventState = Resources.MessageInfoDeactivated;
                }

                fileEvent.Measure = item.MeasureAsociatedText;
                fileEvent.EventTime = item.EventDataTimeCulture;

                this._File.Events.Add(fileEvent);
            }
        }

        /// <summary>
        /// Aplica el filtro.
        /// </summary>
        /// <param name="nodeType">Tipo de nodo</param>
        public void AplyFilter(NodeSelector nodeType, State state)
        {
            // An Event node with a null state leaves the current filter unchanged; other node
            // types also change nothing.
            if (nodeType == NodeSelector.Event && state != null)
            {
                // The filtered list is a separate copy, so events loaded afterwards do not appear
                // in it until the filter is applied again.
                this._FilterEvents = new ObservableCollection<EventModel>(
                        this._Events.Where(x => x.Criterion == state.Criterion)
                        .OrderBy(x => x.EventDateTime)
                        .ToList());
                this.RaisePropertyChanged("Events");
                this.Filter = state.NameTranlated;
            }

            if (nodeType == NodeSelector.Equipment)
            {
                this._FilterEvents = this._Events;
                this.RaisePropertyChanged("Events");
                this.Filter = Resources.MessageFilterNone;
            }
        }
    }
}
