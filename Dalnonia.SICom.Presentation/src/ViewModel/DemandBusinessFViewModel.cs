/*
 * Turns one piece of equipment's demand responses into chart series, a displayed list and an
 * export model. LoadChannels wraps each of the equipment's demand channels for display.
 * LoadDataRows builds one DemandsModel per channel, fills the first six with the correct demand
 * responses and sets a loaded-versus-expected counter. LoadDemansToExport copies those loaded
 * demands into a DemandsFileModelF. The range and period properties are computed from the rows, so
 * LoadDataRows has to run before MaxScreen, MinScreen or the export are used, because those read
 * collections that stay null until then.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class DemandBusinessFViewModel : ViewModelBase
    {
        private EquipmentData _EquipmentData;
        private ObservableCollection<DemandChannelViewModel> _DemandChannels;
        private ObservableCollection<CommandResponseDemand> _Demands;
        private List<DemandsModel> _DemandDataRows;
        private string _TotalDemandsLoaded;
        private DemandsFileModelF _File;

        /// <summary>
        /// Only stores the equipment data; every collection and the file model stay null until the
        /// matching Load method runs.
        /// </summary>
        public DemandBusinessFViewModel(EquipmentData equipmentData)
        {
            _EquipmentData = equipmentData;   
        }

        public ObservableCollection<DemandChannelViewModel> DemandChannels
        {
            get { return _DemandChannels; }
            set
            {
                _DemandChannels = value;
                RaisePropertyChanged("DemandChannels");
            }
        }

        public List<DemandsModel> DemandDataRows
        {
            get { return _DemandDataRows; }
        }

        public ObservableCollection<CommandResponseDemand> Demands
        {
            get { return _Demands; }
            set
            {
                _Demands = value;
                RaisePropertyChanged("Demands");
            }
        }

        public double MaxScreen 
        {
            // Reads the rows without a null check, so it needs LoadDataRows to have run with at
            // least one channel, since Max over an empty sequence throws
            // InvalidOperationException; MinScreen below has the same requirement.
            get { return (from x in _DemandDataRows select x.MaxScreen).Max(); }
        }

        public double MinScreen
        {
            get { return (from x in _DemandDataRows select x.MinScreen).Min(); }
        }

        public double UpperBoundY { get; set; }
        public double LowerBoundY { get; set; }
        public DateTime UpperBoundX { get; set; }
        public DateTime LowerBoundX { get; set; }
        public bool FirstLoad { get; set; }
        public bool IsLoaded { get; set; }

        public DateTime StarDateTime 
        {
            get 
            {
                // Before LoadDataRows runs this falls back to the current time; afterwards it is
                // the earliest MinDateTime over all channel rows, and LastDateTime is the latest
                // MaxDateTime.
                return _DemandDataRows != null ? (from x in _DemandDataRows select x.MinDateTime).Min() : DateTime.Now;
            }
        }

        public DateTime LastDateTime
        {
            get
            {
                return _DemandDataRows != null ? (from x in _DemandDataRows select x.MaxDateTime).Max() : DateTime.Now;
            }
        }

        public string Period 
        {
            get 
            {
                // Hours and minutes are zero-padded to two digits, so a start at 9:05 shows as 09
                // and 05 joined by General.SeparatorItemTime, after the culture's short date.
                return StarDateTime.ToShortDateString() + General.Space + StarDateTime.Hour.ToString().PadLeft(2, '0') + General.SeparatorItemTime + StarDateTime.Minute.ToString().PadLeft(2, '0') +
                                                         General.Separator +
                                                         LastDateTime.ToShortDateString() + General.Space + LastDateTime.Hour.ToString().PadLeft(2, '0') + General.SeparatorItemTime + LastDateTime.Minute.ToString().PadLeft(2, '0');
            }
        }

        public string TotalDemandsLoaded 
        {
            get { return _TotalDemandsLoaded; } 
            set 
            {
                _TotalDemandsLoaded = value;
                RaisePropertyChanged("TotalDemandsLoaded");
            }
        }


        public DemandsFileModelF File
        {
            get { return _File; }
        }

        public void LoadChannels()
        {
            // Assigns the field, not the property, so no DemandChannels change notification is
            // raised by this call.
            _DemandChannels = new ObservableCollection<DemandChannelViewModel>();

            foreach(DemandChannel channel in _EquipmentData.DemandChannels)
            {
                var demandChannelViewModel = new DemandChannelViewModel(channel);
                _DemandChannels.Add(demandChannelViewModel);
            }

        }

        public void LoadDataRows(CommandResponses responses)
        {
            _DemandDataRows = new List<DemandsModel>();
            _Demands = new ObservableCollection<CommandResponseDemand>();

            // One row per equipment channel, each given its channel index.
            for (int i = 0; i < _EquipmentData.DemandChannels.Count; i++ )
            {
                var demandsModel = new DemandsModel(i);
                _DemandDataRows.Add(demandsModel);
            }

            // Only responses named General.RequestDemand are used, taken in ascending Position
            // order, so each row receives its points in that order.
            foreach (CommandResponse response in responses.ResponseDemandsF.Where(x => x.Name == General.RequestDemand).OrderBy(x=>x.Position))
            {
                // A response with no DataDemand, or one not marked IsCorrect, is skipped entirely:
                // it is neither listed, charted nor counted.
                if( response.DataDemand != null )
                if (response.DataDemand.IsCorrect)
                {
                    _Demands.Add(response.DataDemand);
                    // Measures 1 to 6 go to rows 0 to 5, so this needs at least six demand
                    // channels or the indexer throws ArgumentOutOfRangeException, and rows beyond
                    // the sixth never get data.
                    _DemandDataRows[0].AddData(response.DataDemand.DemandDateTime, response.DataDemand.MeasureAsociated1);
                    _DemandDataRows[1].AddData(response.DataDemand.DemandDateTime, response.DataDemand.MeasureAsociated2);
                    _DemandDataRows[2].AddData(response.DataDemand.DemandDateTime, response.DataDemand.MeasureAsociated3);
                    _DemandDataRows[3].AddData(response.DataDemand.DemandDateTime, response.DataDemand.MeasureAsociated4);
                    _DemandDataRows[4].AddData(response.DataDemand.DemandDateTime, response.DataDemand.MeasureAsociated5);
                    _DemandDataRows[5].AddData(response.DataDemand.DemandDateTime, response.DataDemand.MeasureAsociated6);
                }
            }

            // Shows how many correct demands were loaded against the count the equipment version
            // declares, for example 12 against 96, wrapped in the General counter characters.
            TotalDemandsLoaded = General.CharStartCounter + _Demands.Count + General.CharSeparatorCounter + _EquipmentData.ProductionEquipmentVersion.Demands + General.CharEndCounter;
            // The Demands collection was replaced through its field, so its notification is raised
            // here by hand.
            RaisePropertyChanged("Demands");

        }

        public void LoadDemansToExport()
        {
            // Each call builds a new file model, replacing any earlier export.
            _File = new DemandsFileModelF();
            _File.EquipmentName = _EquipmentData.EquipmentFullName;
            _File.Serial = _EquipmentData.Serial;
            _File.Identifier = _EquipmentData.Identifier;

            DemandFileModelF demandFileModel;
            List<DemandFileModelF> demands = new List<DemandFileModelF>();

            // Demands are exported in ascending Antique order, and that value also becomes each
            // entry's Id.
            foreach (CommandResponseDemand demand in _Demands.OrderBy(x=>x.Antique))
            {
                demandFileModel = new DemandFileModelF();
                demandFileModel.Id = demand.Antique;
                demandFileModel.DemandTime = demand.DemandDataTimeCulture;
                // Measures are turned into text with the parameterless ToString, which formats
                // with the current culture.
                demandFileModel.Measure1 = demand.MeasureAsociated1.ToString();
                demandFileModel.Measure2 = demand.MeasureAsociated2.ToString();
                demandFileModel.Measure3 = demand.MeasureAsociated3.ToString();
                demandFileModel.Measure4 = demand.MeasureAsociated4.ToString();
                demandFileModel.Measure5 = demand.MeasureAsociated5.ToString();
                demandFileModel.Measure6 = demand.MeasureAsociated6.ToString();
                demands.Add(demandFileModel);
            }

            // The finished list is attached only after every demand has been converted.
            _File.Demands = demands;
           
        }

        
    }
}
