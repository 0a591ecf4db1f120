/*
 * Presents one selected extended fault response: its fault number, name, setting group, fault
 * type, and trip and clearing times. It also shows ten measures, each rounded, labelled by one of
 * the equipment's first ten channel names and paired with a Visibility flag. The measure getters
 * also set those flags, so a measure's visibility only changes once its value is read.
 * LoadFaultEvents appends EventModel rows built from ResponseFaultEventsF to the shared _Events
 * collection and refreshes the counter text. LoadEventsToExport then copies those rows, sorted by
 * Antique, into a new EventsFileModel, which File exposes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure;
using Dalnonia.SICom.Infrastructure.Resources;
using System.Collections.ObjectModel;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.FileModel;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class FaultBusinessFViewModel : ViewModelBase
    {
        private EquipmentData _EquipmentData;
        private ObservableCollection<EventModel> _Events;
        private CommandResponse _SelectedResponseFault;
        private EventsFileModel _File;
        private string _TotalEventsLoaded;
        /// <summary>
        /// All ten measure flags start Collapsed and change only inside the matching MeasureN
        /// getter, so a measure that is never read stays hidden even when its channel has a name.
        /// </summary>
        private Visibility _VisibilityMeasure1 = Visibility.Collapsed;
        private Visibility _VisibilityMeasure2 = Visibility.Collapsed;
        private Visibility _VisibilityMeasure3 = Visibility.Collapsed;
        private Visibility _VisibilityMeasure4 = Visibility.Collapsed;
        private Visibility _VisibilityMeasure5 = Visibility.Collapsed;
        private Visibility _VisibilityMeasure6 = Visibility.Collapsed;
        private Visibility _VisibilityMeasure7 = Visibility.Collapsed;
        private Visibility _VisibilityMeasure8 = Visibility.Collapsed;
        private Visibility _VisibilityMeasure9 = Visibility.Collapsed;
        private Visibility _VisibilityMeasure10 = Visibility.Collapsed;
        /// <summary>
        /// Each VisibilityMeasureN setter raises its own change notification on every assignment,
        /// even when the value is the same, and that happens each time the matching MeasureN getter
        /// runs.
        /// </summary>
        public Visibility VisibilityMeasure1
        {
            get { return _VisibilityMeasure1; }
            set
            {
                _VisibilityMeasure1 = value;
                RaisePropertyChanged("VisibilityMeasure1");
            }
        }
        public Visibility VisibilityMeasure2
        {
            get { return _VisibilityMeasure2; }
            set
            {
                _VisibilityMeasure2 = value;
                RaisePropertyChanged("VisibilityMeasure2");
            }
        }
        public Visibility VisibilityMeasure3
        {
            get { return _VisibilityMeasure3; }
            set
            {
                _VisibilityMeasure3 = value;
                RaisePropertyChanged("VisibilityMeasure3");
            }
        }
        public Visibility VisibilityMeasure4
        {
            get { return _VisibilityMeasure4; }
            set
            {
                _VisibilityMeasure4 = value;
                RaisePropertyChanged("VisibilityMeasure4");
            }
        }
        public Visibility VisibilityMeasure5
        {
            get { return _VisibilityMeasure5; }
            set
            {
                _VisibilityMeasure5 = value;
                RaisePropertyChanged("VisibilityMeasure5");
            }
        }
        public Visibility VisibilityMeasure6
        {
            get { return _VisibilityMeasure6; }
            set
            {
                _VisibilityMeasure6 = value;
                RaisePropertyChanged("VisibilityMeasure6");
            }
        }
        public Visibility VisibilityMeasure7
        {
            get { return _VisibilityMeasure7; }
            set
            {
                _VisibilityMeasure7 = value;
                RaisePropertyChanged("VisibilityMeasure7");
            }
        }
        public Visibility VisibilityMeasure8
        {
            get { return _VisibilityMeasure8; }
            set
            {
                _VisibilityMeasure8 = value;
                RaisePropertyChanged("VisibilityMeasure8");
            }
        }
        public Visibility VisibilityMeasure9
        {
            get { return _VisibilityMeasure9; }
            set
            {
                _VisibilityMeasure9 = value;
                RaisePropertyChanged("VisibilityMeasure9");
            }
        }
        public Visibility VisibilityMeasure10
        {
            get { return _VisibilityMeasure10; }
            set
            {
                _VisibilityMeasure10 = value;
                RaisePropertyChanged("VisibilityMeasure10");
            }
        }

        /// <summary>
        /// Only stores references and reads neither Channels nor DataFaultExtendF, so a null
        /// DataFaultExtendF only shows up as an exception when a fault property is first read.
        /// </summary>
        public FaultBusinessFViewModel(EquipmentData equipmentData, CommandResponse selectedResponseFault)
        {
            _EquipmentData = equipmentData;
            _SelectedResponseFault = selectedResponseFault;
            _Events = new ObservableCollection<EventModel>();
        }

        #region Properties View

        /// <summary>
        /// Every fault property reads DataFaultExtendF of the selected response; the Fault number
        /// is exposed as Int16, while the setting group and the times are unsigned.
        /// </summary>
        public Int16 Fault { get { return _SelectedResponseFault.DataFaultExtendF.Fault; } }
        /// <summary>
        /// Built from the culture-formatted oscillography time, then General.SeparatorOscillo, then
        /// the fault number.
        /// </summary>
        public string FaultName { get { return _SelectedResponseFault.DataFaultExtendF.OscilloDateTimeCulture + General.SeparatorOscillo + _SelectedResponseFault.DataFaultExtendF.Fault; } }
        public UInt16 ActiveSettingGroup { get { return _SelectedResponseFault.DataFaultExtendF.ActiveSettingGroup; } }
        public string FaultType { get { return _SelectedResponseFault.DataFaultExtendF.FaultType; } }
        /// <summary>
        /// Trip and clearing times are passed through unscaled as UInt32, in whatever unit
        /// DataFaultExtendF holds them.
        /// </summary>
        public UInt32 TripTime { get { return _SelectedResponseFault.DataFaultExtendF.TripTime; } }
        public UInt32 ClearingTime { get { return _SelectedResponseFault.DataFaultExtendF.ClearingTime; } }
        /// <summary>
        /// Reading this getter both returns the value and updates VisibilityMeasure1: a name that
        /// is empty or only whitespace after Trim collapses the flag, and anything else makes it
        /// visible.
        /// </summary>
        public float Measure1 
        {
            get
            {
                if (_EquipmentData.Channels[0].Name.Trim() == "") { VisibilityMeasure1 = Visibility.Collapsed; } else { VisibilityMeasure1 = Visibility.Visible; }
                // The float is widened to double, rounded to three decimals using Math.Round's
                // default to-even midpoint rule, and narrowed back; 2.71828 becomes 2.718, though
                // the float result may carry tiny binary error.
                return (float)Math.Round((double)_SelectedResponseFault.DataFaultExtendF.Measure1, 3);
            } 
        }
        /// <summary>
        /// The label is the channel name with a colon appended, so a blank name still yields ":",
        /// which is the same case in which Measure1 collapses its flag.
        /// </summary>
        public string Measure1desc { get { return _EquipmentData.Channels[0].Name + ":"; } }
        /// <summary>
        /// Measures 2 to 10 follow the same pattern, each tied to the Channels entry one below its
        /// number, so Channels needs at least ten entries for all ten getters to work.
        /// </summary>
        public float Measure2 
        {
            get
            {
                // Channel index 1 decides VisibilityMeasure2, and the flag is reassigned on every
                // read.
                if (_EquipmentData.Channels[1].Name.Trim() == "") { VisibilityMeasure2 = Visibility.Collapsed; } else { VisibilityMeasure2 = Visibility.Visible; }
                return (float)Math.Round((double)_SelectedResponseFault.DataFaultExtendF.Measure2, 3);
            }    
        }
        public string Measure2desc { get { return _EquipmentData.Channels[1].Name + ":"; } }
        public float Measure3 
        {
            get
            {
                if (_EquipmentData.Channels[2].Name.Trim() == "") { VisibilityMeasure3 = Visibility.Collapsed; } else { VisibilityMeasure3 = Visibility.Visible; }
                return (float)Math.Round((double)_SelectedResponseFault.DataFaultExtendF.Measure3 , 3);
            }    
        }
        public string Measure3desc { get { return _EquipmentData.Channels[2].Name + ":"; } }
        public float Measure4 
        {
            get
            {
                if (_EquipmentData.Channels[3].Name.Trim() == "") { VisibilityMeasure4 = Visibility.Collapsed; } else { VisibilityMeasure4 = Visibility.Visible; }
                return (float)Math.Round((double)_SelectedResponseFault.DataFaultExtendF.Measure4, 3);
            }    
        }
        public string Measure4desc { get { return _EquipmentData.Channels[3].Name + ":"; } }
        public float Measure5 
        {
            get
            {
                if (_EquipmentData.Channels[4].Name.Trim() == "") { VisibilityMeasure5 = Visibility.Collapsed; } else { VisibilityMeasure5 = Visibility.Visible; }
                return (float)Math.Round((double)_SelectedResponseFault.DataFaultExtendF.Measure5, 3);
            }    
        }
        public string Measure5desc { get { return _EquipmentData.Channels[4].Name + ":"; } }
        public float Measure6 
        {
            get
            {
                if (_EquipmentData.Channels[5].Name.Trim() == "") { VisibilityMeasure6 = Visibility.Collapsed; } else { VisibilityMeasure6 = Visibility.Visible; }
                return (float)Math.Round((double)_SelectedResponseFault.DataFaultExtendF.Measure6, 3);
            }    
        }
        public string Measure6desc { get { return _EquipmentData.Channels[5].Name + ":"; } }
        public float Measure7 
        {
            get
            {
                if (_EquipmentData.Channels[6].Name.Trim() == "") { VisibilityMeasure7 = Visibility.Collapsed; } else { VisibilityMeasure7 = Visibility.Visible; }
                return (float)Math.Round((double)_SelectedResponseFault.DataFaultExtendF.Measure7, 3);
            }    
        }
        public string Measure7desc { get { return _EquipmentData.Channels[6].Name + ":"; } }
        public float Measure8 
        {
            get
            {
                if (_EquipmentData.Channels[7].Name.Trim() == "") { VisibilityMeasure8 = Visibility.Collapsed; } else { VisibilityMeasure8 = Visibility.Visible; }
                return (float)Math.Round((double)_SelectedResponseFault.DataFaultExtendF.Measure8, 3);
            }    
        }
        public string Measure8desc { get { return _EquipmentData.Channels[7].Name + ":"; } }
        public float Measure9 
        {
            get
            {
                if (_EquipmentData.Channels[8].Name.Trim() == "") { VisibilityMeasure9 = Visibility.Collapsed; } else { VisibilityMeasure9 = Visibility.Visible; }
                return (float)Math.Round((double)_SelectedResponseFault.DataFaultExtendF.Measure9, 3);
            }    
        }
        public string Measure9desc { get { return _EquipmentData.Channels[8].Name + ":"; } }
        /// <summary>
        /// The last measure reads Channels[9], the highest index that any getter uses.
        /// </summary>
        public float Measure10 
        {
            get
            {
                // A whitespace-only name such as "  " trims to empty and collapses
                // VisibilityMeasure10, just as an empty name does.
                if (_EquipmentData.Channels[9].Name.Trim() == "") { VisibilityMeasure10 = Visibility.Collapsed; } else { VisibilityMeasure10 = Visibility.Visible; }
                return (float)Math.Round((double)_SelectedResponseFault.DataFaultExtendF.Measure10, 3);
            }    
        }
        /// <summary>
        /// Uses the untrimmed channel name, so any spaces around the name appear in the label.
        /// </summary>
        public string Measure10desc { get { return _EquipmentData.Channels[9].Name + ":"; } }

        /// <summary>
        /// Taken directly from DataFaultExtendF.FileNameDateTime, not computed here.
        /// </summary>
        public string FaultFileName { get { return _SelectedResponseFault.DataFaultExtendF.FileNameDateTime; } }
        public int Position { get { return (int)_SelectedResponseFault.Position; } }
        #endregion

        #region Properties Events
        /// <summary>
        /// Replacing the whole collection notifies the view, while adding to it relies on
        /// ObservableCollection's own change events.
        /// </summary>
        public ObservableCollection<EventModel> Events
        {
            get { return _Events; }
            set
            {
                _Events = value;
                RaisePropertyChanged("Events");
            }
        }
        /// <summary>
        /// Read-only, and null until LoadEventsToExport builds it; each call to that method
        /// replaces it with a new instance.
        /// </summary>
        public EventsFileModel File
        {
            get { return _File; }
        }
        /// <summary>
        /// The display counter is set by LoadFaultEvents; it is not recomputed when Events is
        /// replaced through its setter.
        /// </summary>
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
            // Only responses named General.RequestFaultEvent from ResponseFaultEventsF are used,
            // and they are appended in the order given. Nothing clears _Events first, so a second
            // call adds the same events again.
            foreach (CommandResponse item in responses.ResponseFaultEventsF.Where(x => x.Name == General.RequestFaultEvent))
            {
                if (item.DataEvent != null)
                {
                    // Events that pass IsCorrect are kept only when Antique is non-zero, and then
                    // get their state text from the equipment by Criterion; events that fail it
                    // are always kept, built without a state.
                    if (item.DataEvent.IsCorrect)
                    {
                        //// no se pueden ver los eventos con criterio 0 en fecha y hora
                        if (item.DataEvent.Antique != 0)
                        {
                            EventModel eventModel = new EventModel(item.DataEvent, _EquipmentData.GetStateForEvents(item.DataEvent.Criterion));
                            _Events.Add(eventModel);
                        }
                    }
                    else
                    {
                        EventModel eventModel = new EventModel(item.DataEvent);
                        _Events.Add(eventModel);
                    }
                }
            }
            // The count covers all events held, not only those added by this call: 7 events with
            // FaultEvents 30 yields CharStartCounter + "7" + CharSeparatorCounter + "30" +
            // CharEndCounter.
            TotalEventsLoaded = General.CharStartCounter + _Events.Count.ToString() + General.CharSeparatorCounter + _EquipmentData.ProductionEquipmentVersion.FaultEvents + General.CharEndCounter;
            // Signals a change on the Events property itself, even though the collection instance
            // is unchanged.
            RaisePropertyChanged("Events");
        }
        public void LoadEventsToExport()
        {
            // Starts a fresh file model on every call, stamped with the equipment's full name,
            // serial and identifier.
            _File = new EventsFileModel();
            _File.EquipmentName = _EquipmentData.EquipmentFullName;
            _File.Serial = _EquipmentData.Serial;
            _File.Identifier = _EquipmentData.Identifier;
            _File.Events = new List<EventFileModel>();
            EventFileModel eventFile;
            // OrderBy yields a sorted sequence, so rows are exported by ascending Antique while
            // _Events keeps its load order; events that share an Antique keep their relative order
            // because OrderBy is stable.
            foreach (EventModel item in _Events.OrderBy(x => x.Antique))
            {
                eventFile = new EventFileModel();
                eventFile.Id = item.Antique;
                eventFile.Function = item.StateAsociated;
                eventFile.EventDescription = item.EventAsociated;
                // Compares the string form of EventValue with "1": a value of 1 is written as the
                // activated message, and 0 or any other value as the deactivated message.
                if (item.EventValue.ToString() == "1") { eventFile.EventState = Dalnonia.SICom.Presentation.Properties.Resources.MessageInfoActivated; } else { eventFile.EventState = Dalnonia.SICom.Presentation.Properties.Resources.MessageInfoDeactivated; }
                eventFile.Measure = item.MeasureAsociatedText;
                eventFile.EventTime = item.EventDataTimeCulture;
                _File.Events.Add(eventFile);
            }
        }
        #endregion
    }
}
