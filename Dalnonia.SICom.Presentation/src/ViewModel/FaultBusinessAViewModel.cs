/*
 * Wraps one selected fault response and its equipment data for display. It turns the fault-event
 * responses of a CommandResponses batch into EventModel rows, and then turns those rows into an
 * EventsFileModel for export. LoadFaultEvents fills the shared _Events collection and updates the
 * loaded-count text. LoadEventsToExport reads that collection, so it only sees events loaded
 * before it is called. File stays null until LoadEventsToExport runs, and repeated LoadFaultEvents
 * calls append events without clearing the collection.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure;
using Dalnonia.SICom.Infrastructure.Resources;
using System.Collections.ObjectModel;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.FileModel;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class FaultBusinessAViewModel : ViewModelBase
    {
        private EquipmentData _EquipmentData;
        private ObservableCollection<EventModel> _Events;
        private CommandResponse _SelectedResponseFault;
        private EventsFileModel _File;
        private string _TotalEventsLoaded;

        public FaultBusinessAViewModel(EquipmentData equipmentData, CommandResponse selectedResponseFault)
        {
            _EquipmentData = equipmentData;
            _SelectedResponseFault = selectedResponseFault;
            _Events = new ObservableCollection<EventModel>();
        }

        #region Properties View

        public Int16 Fault { get { return _SelectedResponseFault.DataFault.Fault; } }
        /// <summary>
        /// Joins the culture-formatted oscillography time and the fault number, with
        /// General.SeparatorOscillo between them.
        /// </summary>
        public string FaultName { get { return _SelectedResponseFault.DataFault.OscilloDateTimeCulture + General.SeparatorOscillo + _SelectedResponseFault.DataFault.Fault; } }
        public string FaultFileName { get { return _SelectedResponseFault.DataFault.FileNameDateTime; } }
        public int Position { get { return (int)_SelectedResponseFault.Position; } }
        #endregion

        #region Properties Events
        public ObservableCollection<EventModel> Events
        {
            get { return _Events; }
            set
            {
                _Events = value;
                RaisePropertyChanged("Events");
            }
        }
        public EventsFileModel File
        {
            get { return _File; }
        }
        public string TotalEventsLoaded
        {
            get { return _TotalEventsLoaded; }
            set
            {
                _TotalEventsLoaded = value;
                RaisePropertyChanged("TotalEventsLoaded");
            }
        }
        #endregion

        #region Metodos Busway

        /// <summary>
        /// Cada equipo se le asigan los nombres de acuerdo al estado que tiene cada evento
        /// </summary>
        /// <param name="responses"></param>
        public void LoadFaultEvents(CommandResponses responses)
        {
            // Only responses whose Name equals General.RequestFaultEvent are taken, and those with
            // a null DataEvent are passed over; the rest keep their order from
            // ResponseFaultEventsA.
            foreach (CommandResponse item in responses.ResponseFaultEventsA.Where(x => x.Name == General.RequestFaultEvent))
            {
                if (item.DataEvent != null)
                {
                    if (item.DataEvent.IsCorrect)
                    {
                        //// no se pueden ver los eventos con criterio 0 en fecha y hora
                        if (item.DataEvent.Antique != 0)
                        {
                            // A valid event gets the state text that the equipment maps to its
                            // Criterion; valid events with Antique 0 never reach this line.
                            EventModel eventModel = new EventModel(item.DataEvent, _EquipmentData.GetStateForEvents(item.DataEvent.Criterion));
                            _Events.Add(eventModel);
                        }
                    }
                    else
                    {
                        // Events that fail the IsCorrect check are added whatever their Antique
                        // value, through the constructor that does no state lookup.
                        EventModel eventModel = new EventModel(item.DataEvent);
                        _Events.Add(eventModel);
                    }
                }
            }
            // The counter counts every event held so far, not just this batch: 12 events with
            // FaultEvents 50 gives CharStartCounter + "12" + CharSeparatorCounter + "50" +
            // CharEndCounter.
            TotalEventsLoaded = General.CharStartCounter + _Events.Count.ToString() + General.CharSeparatorCounter + _EquipmentData.ProductionEquipmentVersion.FaultEvents + General.CharEndCounter;
            RaisePropertyChanged("Events");
        }
        public void LoadEventsToExport()
        {
            _File = new EventsFileModel();
            _File.EquipmentName = _EquipmentData.EquipmentFullName;
            _File.Serial = _EquipmentData.Serial;
            _File.Identifier = _EquipmentData.Identifier;
            _File.Events = new List<EventFileModel>();
            EventFileModel eventFile;
            // Sorts by Antique ascending without reordering _Events, so the export order does not
            // depend on the load order.
            foreach (EventModel item in _Events.OrderBy(x => x.Antique))
            {
                eventFile = new EventFileModel();
                eventFile.Id = item.Antique;
                eventFile.Function = item.StateAsociated;
                eventFile.EventDescription = item.EventAsociated;
                // The state text depends on the string form of EventValue: only "1" gives the
                // activated message, and any other value gives the deactivated one.
                if (item.EventValue.ToString() == "1") { eventFile.EventState = Dalnonia.SICom.Presentation.Properties.Resources.MessageInfoActivated; } else { eventFile.EventState = Dalnonia.SICom.Presentation.Properties.Resources.MessageInfoDeactivated; }
                eventFile.Measure = item.MeasureAsociatedText;
                eventFile.EventTime = item.EventDataTimeCulture;
                _File.Events.Add(eventFile);
            }
        }
        #endregion
    }
}
