/*
 * Shows one selected fault from the extended fault data (the H variant) to a WPF view, and gathers
 * that fault's events for display and export. Most properties read straight through to
 * `_SelectedResponseFault.DataFaultExtendH` each time they are read. Each `MeasureNdesc` getter
 * looks up a measure name in the equipment's `Measures` list and, as a side effect, sets the
 * matching `VisibilityMeasureN`. So a measure row's visibility only updates once the view has read
 * its description. `LoadFaultEvents` appends events from a batch of command responses to `Events`
 * and builds a loaded/total counter string. `LoadEventsToExport` then copies the current `Events`
 * into the `File` model, so the events must be loaded before export.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModel {
    public class FaultBusinessHViewModel :ViewModelBase{
        #region fields
        /// <summary>
        /// Supplies the measure list for name lookups, the state lookup for events, the total event
        /// count for the counter, and the header fields of the export file.
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        /// Created empty in the constructor. `LoadFaultEvents` only appends to it and never clears
        /// it, so each call adds to what is already there.
        /// </summary>
        private ObservableCollection<EventModel> _Events;

        /// <summary>
        /// All ten flags start `Collapsed`. Apart from their public setters, only the matching
        /// `MeasureNdesc` getter changes them, so a row stays hidden until its description is read.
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
        #endregion

        #region builder
        /// <summary>
        /// Stores both references as given, with no null check. Every fault property below
        /// dereferences `selectedResponseFault.DataFaultExtendH` on each read.
        /// </summary>
        public FaultBusinessHViewModel(EquipmentData equipmentData,CommandResponse selectedResponseFault) {
         _EquipmentData = equipmentData;
         _SelectedResponseFault = selectedResponseFault;
        _Events = new ObservableCollection<EventModel>();
        }
         #endregion

        #region properties
        /// <summary>
        /// Each set raises `PropertyChanged`, even when the value is unchanged. The description
        /// getters set this on every read, so each read of `Measure1desc` also raises this
        /// notification.
        /// </summary>
        public Visibility VisibilityMeasure1 {
            get { return _VisibilityMeasure1; }
            set {
                _VisibilityMeasure1 = value;
                RaisePropertyChanged("VisibilityMeasure1");
            }
        }
        public Visibility VisibilityMeasure2 {
            get { return _VisibilityMeasure2; }
            set {
                _VisibilityMeasure2 = value;
                RaisePropertyChanged("VisibilityMeasure2");
            }
        }
        public Visibility VisibilityMeasure3 {
            get { return _VisibilityMeasure3; }
            set {
                _VisibilityMeasure3 = value;
                RaisePropertyChanged("VisibilityMeasure3");
            }
        }
        public Visibility VisibilityMeasure4 {
            get { return _VisibilityMeasure4; }
            set {
                _VisibilityMeasure4 = value;
                RaisePropertyChanged("VisibilityMeasure4");
            }
        }
        public Visibility VisibilityMeasure5 {
            get { return _VisibilityMeasure5; }
            set {
                _VisibilityMeasure5 = value;
                RaisePropertyChanged("VisibilityMeasure5");
            }
        }
        public Visibility VisibilityMeasure6 {
            get { return _VisibilityMeasure6; }
            set {
                _VisibilityMeasure6 = value;
                RaisePropertyChanged("VisibilityMeasure6");
            }
        }
        public Visibility VisibilityMeasure7 {
            get { return _VisibilityMeasure7; }
            set {
                _VisibilityMeasure7 = value;
                RaisePropertyChanged("VisibilityMeasure7");
            }
        }
        public Visibility VisibilityMeasure8 {
            get { return _VisibilityMeasure8; }
            set {
                _VisibilityMeasure8 = value;
                RaisePropertyChanged("VisibilityMeasure8");
            }
        }
        public Visibility VisibilityMeasure9 {
            get { return _VisibilityMeasure9; }
            set {
                _VisibilityMeasure9 = value;
                RaisePropertyChanged("VisibilityMeasure9");
            }
        }
        public Visibility VisibilityMeasure10 {
            get { return _VisibilityMeasure10; }
            set {
                _VisibilityMeasure10 = value;
                RaisePropertyChanged("VisibilityMeasure10");
            }
        }

        /// <summary>
        /// The fault being shown. Values are not cached: `Fault`, `FaultName`, the `MeasureN`
        /// properties and the others re-read this object on every access.
        /// </summary>
        private CommandResponse _SelectedResponseFault;
        public Int16 Fault {
            get { return _SelectedResponseFault.DataFaultExtendH.Fault; }
        }
        /// <summary>
        /// Joins the culture-formatted oscillography date-time text, the `General.SeparatorOscillo`
        /// text and the fault number into one display string, in that order.
        /// </summary>
        public String FaultName
        {
            get { return _SelectedResponseFault.DataFaultExtendH.OscilloDateTimeCulture + General.SeparatorOscillo + _SelectedResponseFault.DataFaultExtendH.Fault; }
        }
        public System.UInt16 ActiveSettingGroup {
            get { return _SelectedResponseFault.DataFaultExtendH.ActiveSettingGroup; }

        }

        public String FaultType
        {
            get { return _SelectedResponseFault.DataFaultExtendH.FaultType; }
        }
        public uint TripTime {
            get {
                return _SelectedResponseFault.DataFaultExtendH.TripTime;
            }
        }
        public uint ClearingTime {
            get { return _SelectedResponseFault.DataFaultExtendH.ClearingTime; }
        }
        /// <summary>
        /// `Math.Round` to three decimals, then a cast to float. For example, 12.34567 becomes
        /// 12.346. The default midpoint rule rounds halves to the even digit.
        /// </summary>
        public float Measure1
        {
            get {
               return  (float)Math.Round(_SelectedResponseFault.DataFaultExtendH.Measure1, 3);
            }
        }
        /// <summary>
        /// Resolves the name of the first measured value from the equipment's measure catalogue and
        /// shows or hides its row to match.
        /// </summary>
        public String Measure1desc
        {
            get
            {
                String measurename = null;

                // Finds the first measure whose `Index`, cast to a nullable long, equals
                // `MeasureIndex1`. When a match exists, the same query runs a second time on the
                // next line to read its `Name`. If several measures share the index, the first one
                // in list order wins.
                if (_EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex1).FirstOrDefault() != null)
                {
                    measurename = _EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex1).FirstOrDefault().Name;
                }
                else
                {
                   // No catalogue entry for the index gives an empty name, which collapses the row
                   // below.
                   measurename = "";
                }

                // A found measure whose `Name` is itself "" also collapses the row. A null `Name`
                // is not equal to "", so that row is made visible and null is returned.
                if (measurename == "") { this.VisibilityMeasure1 = System.Windows.Visibility.Collapsed; }
                else { this.VisibilityMeasure1 = System.Windows.Visibility.Visible; }
                return (measurename);
            }
        }

        /// <summary>
        /// Same three-decimal rounding as `Measure1`, applied to `Measure2`.
        /// </summary>
        public float Measure2
        {
            get
            {
                return (float)Math.Round(_SelectedResponseFault.DataFaultExtendH.Measure2, 3);
            }
        }
        /// <summary>
        /// Same lookup and visibility rule as `Measure1desc`, using `MeasureIndex2` and driving
        /// `VisibilityMeasure2`.
        /// </summary>
        public String Measure2desc
        {
            get
            {
                String measurename = null;

                if (_EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex2).FirstOrDefault() != null)
                {
                    measurename = _EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex2).FirstOrDefault().Name;
                }
                else
                {
                    measurename = "";
                }

                if (measurename == "") { this.VisibilityMeasure2 = System.Windows.Visibility.Collapsed; }
                else { this.VisibilityMeasure2 = System.Windows.Visibility.Visible; }
                return (measurename);
            }
        }

        /// <summary>
        /// Same three-decimal rounding as `Measure1`, applied to `Measure3`.
        /// </summary>
        public float Measure3
        {
            get
            {
                return (float)Math.Round(_SelectedResponseFault.DataFaultExtendH.Measure3, 3);
            }
        }
        /// <summary>
        /// Same lookup and visibility rule as `Measure1desc`, using `MeasureIndex3` and driving
        /// `VisibilityMeasure3`.
        /// </summary>
        public String Measure3desc
        {
            get
            {
                String measurename = null;

                if (_EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex3).FirstOrDefault() != null)
                {
                    measurename = _EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex3).FirstOrDefault().Name;
                }
                else
                {
                    measurename = "";
                }

                if (measurename == "") { this.VisibilityMeasure3 = System.Windows.Visibility.Collapsed; }
                else { this.VisibilityMeasure3 = System.Windows.Visibility.Visible; }
                return (measurename);
            }
        }

        /// <summary>
        /// Same three-decimal rounding as `Measure1`, applied to `Measure4`.
        /// </summary>
        public float Measure4
        {
            get
            {
                return (float)Math.Round(_SelectedResponseFault.DataFaultExtendH.Measure4, 3);
            }
        }

        /// <summary>
        /// Same lookup and visibility rule as `Measure1desc`, using `MeasureIndex4` and driving
        /// `VisibilityMeasure4`.
        /// </summary>
        public String Measure4desc
        {
            get
            {
                String measurename = null;

                if (_EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex4).FirstOrDefault() != null)
                {
                    measurename = _EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex4).FirstOrDefault().Name;
                }
                else
                {
                    measurename = "";
                }

                if (measurename == "") { this.VisibilityMeasure4 = System.Windows.Visibility.Collapsed; }
                else { this.VisibilityMeasure4 = System.Windows.Visibility.Visible; }
                return (measurename);

            }
        }

        /// <summary>
        /// Same three-decimal rounding as `Measure1`, applied to `Measure5`.
        /// </summary>
        public float Measure5 {
            get {
                return (float)Math.Round(_SelectedResponseFault.DataFaultExtendH.Measure5, 3);
            }
        }

        /// <summary>
        /// Same lookup and visibility rule as `Measure1desc`, using `MeasureIndex5` and driving
        /// `VisibilityMeasure5`.
        /// </summary>
        public String Measure5desc
        {
            get
            {
                String measurename = null;

                if (_EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex5).FirstOrDefault() != null)
                {
                    measurename = _EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex5).FirstOrDefault().Name;
                }
                else
                {
                    measurename = "";
                }

                if (measurename == "") { this.VisibilityMeasure5 = System.Windows.Visibility.Collapsed; }
                else { this.VisibilityMeasure5 = System.Windows.Visibility.Visible; }
                return (measurename);

            }
        }
        /// <summary>
        /// Same three-decimal rounding as `Measure1`, applied to `Measure6`.
        /// </summary>
        public float Measure6 {
            get {
                return (float)Math.Round(_SelectedResponseFault.DataFaultExtendH.Measure6, 3);
            }
        }

        /// <summary>
        /// Same lookup and visibility rule as `Measure1desc`, using `MeasureIndex6` and driving
        /// `VisibilityMeasure6`.
        /// </summary>
        public String Measure6desc
        {
            get
            {
                String measurename = null;

                if (_EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex6).FirstOrDefault() != null)
                {
                    measurename = _EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex6).FirstOrDefault().Name;
                }
                else
                {
                    measurename = "";
                }

                if (measurename == "") { this.VisibilityMeasure6 = System.Windows.Visibility.Collapsed; }
                else { this.VisibilityMeasure6 = System.Windows.Visibility.Visible; }
                return (measurename);
            }
        }

        /// <summary>
        /// Same three-decimal rounding as `Measure1`, applied to `Measure7`.
        /// </summary>
        public float Measure7 {
            get {
                return (float)Math.Round(_SelectedResponseFault.DataFaultExtendH.Measure7, 3);
            }
        }

        /// <summary>
        /// Same lookup and visibility rule as `Measure1desc`, using `MeasureIndex7` and driving
        /// `VisibilityMeasure7`.
        /// </summary>
        public String Measure7desc
        {
            get
            {
                String measurename = null;

                if (_EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex7).FirstOrDefault() != null)
                {
                    measurename = _EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex7).FirstOrDefault().Name;
                }
                else
                {
                    measurename = "";
                }

                if (measurename == "") { this.VisibilityMeasure7 = System.Windows.Visibility.Collapsed; }
                else { this.VisibilityMeasure7 = System.Windows.Visibility.Visible; }
                return (measurename);


            }
        }
        /// <summary>
        /// Same three-decimal rounding as `Measure1`, applied to `Measure8`.
        /// </summary>
        public float Measure8 {
            get {
                return (float)Math.Round(_SelectedResponseFault.DataFaultExtendH.Measure8, 3);
            }
        }

        /// <summary>
        /// Same lookup and visibility rule as `Measure1desc`, using `MeasureIndex8` and driving
        /// `VisibilityMeasure8`.
        /// </summary>
        public String Measure8desc
        {
            get
            {
                String measurename = null;

                if (_EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex8).FirstOrDefault() != null)
                {
                    measurename = _EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex8).FirstOrDefault().Name;
                }
                else
                {
                    measurename = "";
                }

                if (measurename == "") { this.VisibilityMeasure8 = System.Windows.Visibility.Collapsed; }
                else { this.VisibilityMeasure8 = System.Windows.Visibility.Visible; }
                return (measurename);


            }
        }

        /// <summary>
        /// Same three-decimal rounding as `Measure1`, applied to `Measure9`.
        /// </summary>
        public float Measure9 {
            get {
                return (float)Math.Round(_SelectedResponseFault.DataFaultExtendH.Measure9, 3);
            }
        }

        /// <summary>
        /// Same lookup and visibility rule as `Measure1desc`, using `MeasureIndex9` and driving
        /// `VisibilityMeasure9`.
        /// </summary>
        public String Measure9desc
        {
            get
            {
                String measurename = null;

                if (_EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex9).FirstOrDefault() != null)
                {
                    measurename = _EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex9).FirstOrDefault().Name;
                }
                else
                {
                    measurename = "";
                }

                if (measurename == "") { this.VisibilityMeasure9 = System.Windows.Visibility.Collapsed; }
                else { this.VisibilityMeasure9 = System.Windows.Visibility.Visible; }
                return (measurename);


            }
        }
        /// <summary>
        /// Same three-decimal rounding as `Measure1`, applied to `Measure10`.
        /// </summary>
        public float Measure10 {
            get {
                return (float)Math.Round(_SelectedResponseFault.DataFaultExtendH.Measure10, 3);
            }
        }

        /// <summary>
        /// Same lookup and visibility rule as `Measure1desc`, using `MeasureIndex10` and driving
        /// `VisibilityMeasure10`.
        /// </summary>
        public String Measure10desc
        {
            get
            {
                String measurename = null;

                if (_EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex10).FirstOrDefault() != null)
                {
                    measurename = _EquipmentData.Measures.Where(x => (Int64?)x.Index == _SelectedResponseFault.DataFaultExtendH.MeasureIndex10).FirstOrDefault().Name;
                }
                else
                {
                    measurename = "";
                }

                if (measurename == "") { this.VisibilityMeasure10 = System.Windows.Visibility.Collapsed; }
                else { this.VisibilityMeasure10 = System.Windows.Visibility.Visible; }
                return (measurename);


            }
        }


        public string FaultFileName {
            get {
                return _SelectedResponseFault.DataFaultExtendH.FileNameDateTime;
            }
        }

        
        /// <summary>
        /// Reads the nullable position with `.Value`, so a response without a position throws
        /// `InvalidOperationException` when this property is read.
        /// </summary>
        public int Position
        {
            get {
                return (_SelectedResponseFault.Position.Value);
            }
        }
        /// <summary>
        /// Replacing the whole collection raises a change notification. Adding items relies on the
        /// collection's own notifications.
        /// </summary>
        public ObservableCollection<EventModel> Events {
            get {
                return _Events;
            }
            set {
                _Events = value;
                RaisePropertyChanged("Events");
            }
        }

        private EventsFileModel _File;
        /// <summary>
        /// Null until `LoadEventsToExport` runs. Each later run replaces it, and no change
        /// notification is raised for it.
        /// </summary>
        public EventsFileModel File {
            get { return _File; }
        }

        private string _TotalEventsLoaded;
        /// <summary>
        /// Display text in the form start character, loaded count, separator, expected total, end
        /// character. It is rebuilt at the end of each `LoadFaultEvents` call.
        /// </summary>
        public string TotalEventsLoaded {
            get {
                return this._TotalEventsLoaded;
            }
            set {
                this._TotalEventsLoaded = value;
                this.RaisePropertyChanged("TotalEventsLoaded");
            }
        }
     
        #endregion

        #region Methods
        /// <summary>
        /// Only responses whose `Name` equals `General.RequestFaultEvent` are considered, and those
        /// with a null `DataEvent` are skipped. A correct event is added only when its `Antique` is
        /// non-zero, and it gets a state resolved from its `Criterion`. An event flagged as not
        /// correct is added whatever its `Antique`, with a null state.
        /// </summary>
        public void LoadFaultEvents(CommandResponses responses)
        {
            EventModel eventModel;
            foreach (CommandResponse response in responses.ResponseFaultEventsH.Where(x => x.Name == General.RequestFaultEvent))
            {
                if (response.DataEvent != null)
                {
                    if (response.DataEvent.IsCorrect)
                    {
                        if (response.DataEvent.Antique != 0)
                        {
                            // The state is looked up per event through the equipment data by the
                            // event's criterion. It is resolved once here, when the model is
                            // created.
                            eventModel = new EventModel(response.DataEvent, _EquipmentData.GetStateForEvents(response.DataEvent.Criterion));
                            _Events.Add(eventModel);
                        }
                    }
                    else
                    {
                        // Events that failed their correctness check still appear in the list, but
                        // without an associated state.
                        eventModel = new EventModel(response.DataEvent, null);
                        _Events.Add(eventModel);
                    }
                }
            }

            // The count is taken after all appends, so it includes events from earlier calls. For
            // example, 12 collected events against a configured total of 50 give start character,
            // "12", separator, "50", end character.
            this.TotalEventsLoaded = General.CharStartCounter + _Events.Count.ToString() + General.CharSeparatorCounter + this._EquipmentData.ProductionEquipmentVersion.FaultEvents + General.CharEndCounter;
            // Re-announces `Events` after the batch, so bindings reread the property even though
            // the collection reference did not change.
            this.RaisePropertyChanged("Events");
        }

        /// <summary>
        /// Builds a fresh export model on each call, with a header copied from the equipment data
        /// and one row per loaded event. Nothing is written to disk here.
        /// </summary>
        public void LoadEventsToExport()
        {
            _File = new EventsFileModel();
            _File.EquipmentName = _EquipmentData.EquipmentFullName;
            _File.Serial = _EquipmentData.Serial;
            _File.Identifier = _EquipmentData.Identifier;

            _File.Events = new List<EventFileModel>();
            EventFileModel eventFileModel;

            // Rows are written in ascending `Antique` order. `OrderBy` is stable, so events with
            // equal `Antique` keep their load order. The `Events` collection itself is not
            // reordered.
            foreach (EventModel eventModel in _Events.OrderBy(x => x.Antique))
            {
                eventFileModel = new EventFileModel();
                eventFileModel.Id = eventModel.Antique;
                eventFileModel.Function = eventModel.StateAsociated;
                eventFileModel.EventDescription = eventModel.EventAsociated;
                // The event value is compared as text. Only a value whose `ToString()` is exactly
                // "1" counts as activated, and any other value, such as 0 or 2, is exported as
                // deactivated.
                if (eventModel.EventValue.ToString() == "1")
                {
                    eventFileModel.EventState = Properties.Resources.MessageInfoActivated;
                }
                else {
                    eventFileModel.EventState = Properties.Resources.MessageInfoDeactivated;
                }
                // Measure and time are taken as the already-formatted texts the event model
                // exposes, so the export matches what the list displays.
                eventFileModel.Measure = eventModel.MeasureAsociatedText;
                eventFileModel.EventTime = eventModel.EventDataTimeCulture;
                _File.Events.Add(eventFileModel);
            }

        }

        #endregion
    }
}
