using System;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// Modelo de un evento leido del equipo, con el estado y el evento de la definición asociados.
    /// </summary>
    public class EventModel
    {
        #region Variables
        private CommandResponseEvent _DataEvent; // Evento leido
        private State _State; // Estado asociado al criterio del evento
        #endregion

        #region Constructores
        public EventModel(CommandResponseEvent dataEvent)
            : this(dataEvent, null)
        {
        }

        public EventModel(CommandResponseEvent dataEvent, State state)
        {
            _DataEvent = dataEvent;
            _State = state;

            // La medida asociada llega como real o como entero según el equipo
            if (_DataEvent.DataFloat.HasValue)
                _DataEvent.MeasureAsociated = _DataEvent.DataFloat.Value;
            else if (_DataEvent.DataShort.HasValue)
                _DataEvent.MeasureAsociated = _DataEvent.DataShort.Value;
        }
        #endregion

        #region Propiedades
        public ushort Antique { get { return _DataEvent.Antique; } }

        public int Criterion { get { return _DataEvent.Criterion; } }

        public ushort EventValue { get { return _DataEvent.EventValue; } }

        public DateTime EventDateTime { get { return _DataEvent.EventDateTime; } }

        public string EventDataTimeCulture { get { return _DataEvent.EventDataTimeCulture; } }

        public string MeasureAsociatedText { get { return _DataEvent.MeasureAsociatedText; } }

        // Nombre del estado (función) del evento; un evento incorrecto muestra su error
        public string StateAsociated
        {
            get
            {
                if (_State != null) return _State.NameTranlated;
                return _DataEvent.IsCorrect ? _DataEvent.StateAsociated : _DataEvent.ErrorDescription;
            }
        }

        // Nombre del evento dentro del estado, buscado por su identificador
        public string EventAsociated
        {
            get
            {
                if (_State != null && _State.EquipmentEvents != null)
                {
                    var equipmentEvent = _State.EquipmentEvents.Where(x => x.EventId == _DataEvent.EventId).FirstOrDefault();
                    if (equipmentEvent != null) return equipmentEvent.NameTranlated;
                }
                return _DataEvent.EventAsociated;
            }
        }
        #endregion
    }
}
