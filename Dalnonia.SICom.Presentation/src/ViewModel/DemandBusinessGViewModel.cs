/*
 * Builds the screen and export state for the demand records of one piece of equipment, from the
 * equipment data passed to the constructor. LoadChannels turns the equipment's demand channels
 * into channel view models. LoadGroupDataRows filters the command responses, stores the valid
 * demands and spreads their six measures over one series per channel, then builds a loaded/total
 * counter. LoadDemansToExport copies the stored demands into a file model with the equipment's
 * identity. LoadGroupDataRows must run before MaxScreen, MinScreen and LoadDemansToExport, because
 * they read collections that only it creates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.FileModel;


namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Working model demand
    /// </summary>
    
    public class DemandBusinessGViewModel : ViewModelBase
    {
        /// <summary>
        /// Source of the channel list, the channel count, the demand capacity and the identity
        /// fields written to the export file.
        /// </summary>
        private EquipmentData _EquipmentData;
        private ObservableCollection<DemandChannelViewModel> _DemandChannels;
        private ObservableCollection<CommandResponseDemand> _Demands;
        /// <summary>
        /// Holds one series per demand channel, and each series' index is its channel position.
        /// </summary>
        private List<DemandsModel> _DemandDataRows;
        private String _TotalDemandsLoaded;
        private DemandsFileModelF _File;


        public DemandBusinessGViewModel(EquipmentData equipmentData)
        {
            _EquipmentData = equipmentData;
        }


        public ObservableCollection<DemandChannelViewModel> DemandChannels
        {
            get
            {
                return _DemandChannels;
            }
            set
            {
                _DemandChannels = value;
                RaisePropertyChanged("DemandChannels");
            }
        }

        public List<DemandsModel> DemandDataRows
        {
            get
            {
                return _DemandDataRows;
            }
        }

        public ObservableCollection<CommandResponseDemand> Demands
        {
            get
            {
                return _Demands;
            }
            set
            {
                _Demands = value;
                RaisePropertyChanged("Demands");
            }
        }

        public Double MaxScreen
        {
            get
            {
                // Largest MaxScreen over all channel series. LINQ Max throws if the list was never
                // loaded (null) or holds no series.
                return _DemandDataRows.Max(x => x.MaxScreen);
            }
        }

        public Double MinScreen
        {
            get
            {
                return _DemandDataRows.Min(x => x.MinScreen);
            }
        }

        public Double UpperBoundY { get; set; }

        public Double LowerBoundY { get; set; }

        public DateTime UpperBoundX { get; set; }

        public DateTime LowerBoundX { get; set; }

        public Boolean FirstLoad { get; set; }

        public Boolean IsLoaded { get; set; }

        public DateTime StarDateTime
        {
            get
            {
                // Until LoadGroupDataRows runs, the current time stands in for the start of the
                // period.
                if (_DemandDataRows != null)
                {
                    return _DemandDataRows.Min(x => x.MinDateTime);
                }

                return DateTime.Now;
            }
        }

        public DateTime LastDateTime
        {
            get
            {
                if (_DemandDataRows != null)
                {
                    return _DemandDataRows.Max(x => x.MaxDateTime);
                }

                return DateTime.Now;
            }
        }

        public String Period
        {
            get
            {
                // Joins start and end into one text: short date, space, hour and minute padded to
                // two digits, with the separators taken from General. For example, 9:05 becomes
                // "09" and "05". Each read of StarDateTime or LastDateTime scans all series again.
                return StarDateTime.ToShortDateString() + General.Space + StarDateTime.Hour.ToString().PadLeft(2, '0') +
                        General.SeparatorItemTime + StarDateTime.Minute.ToString().PadLeft(2, '0') + General.Separator +
                        LastDateTime.ToShortDateString() + General.Space + LastDateTime.Hour.ToString().PadLeft(2, '0') +
                        General.SeparatorItemTime + LastDateTime.Minute.ToString().PadLeft(2, '0');
            }
        }

        public String TotalDemandsLoaded
        {
            get
            {
                return _TotalDemandsLoaded;
            }
            set
            {
                _TotalDemandsLoaded = value;
                RaisePropertyChanged("TotalDemandsLoaded");
            }
        }

        public DemandsFileModelF File
        {
            get
            {
                return _File;
            }
        }


        public void LoadChannels()
        {
            // Writes the field, not the property, so no change notification is raised for the new
            // collection.
            _DemandChannels = new ObservableCollection<DemandChannelViewModel>();
            DemandChannelViewModel channel;

            foreach (DemandChannel channelDomain in _EquipmentData.DemandChannels)
            {
                channel = new DemandChannelViewModel(channelDomain);
                _DemandChannels.Add(channel);
            }
        }

        public void LoadGroupDataRows(CommandResponses responses)
        {
            // Series and demands are rebuilt from scratch on every call, with one DemandsModel per
            // channel created with its index.
            _DemandDataRows = new List<DemandsModel>();
            _Demands = new ObservableCollection<CommandResponseDemand>();

            DemandsModel demandsModel;

            for (int channels = 0; channels < _EquipmentData.DemandChannels.Count; channels++)
            {
                demandsModel = new DemandsModel(channels);
                _DemandDataRows.Add(demandsModel);
            }

            // Load groups dates

            foreach (CommandResponse item in responses.ResponseDemandsG.Where(x => x.Name == General.RequestDemand).OrderBy(x => x.Position))
            {
                // Only responses named RequestDemand are taken, in Position order. Of these, only
                // ones that carry data marked correct are stored and plotted.
                if (item.DataDemand != null && item.DataDemand.IsCorrect)
                {
                    _Demands.Add(item.DataDemand);

                    // Each demand carries six measures, which go to series 0 to 5 in order with
                    // the demand's time. This needs at least six channel series, since indexing
                    // past the list's count throws.
                    _DemandDataRows[0].AddData(item.DataDemand.DemandDateTime, item.DataDemand.MeasureAsociated1);
                    _DemandDataRows[1].AddData(item.DataDemand.DemandDateTime, item.DataDemand.MeasureAsociated2);
                    _DemandDataRows[2].AddData(item.DataDemand.DemandDateTime, item.DataDemand.MeasureAsociated3);
                    _DemandDataRows[3].AddData(item.DataDemand.DemandDateTime, item.DataDemand.MeasureAsociated4);
                    _DemandDataRows[4].AddData(item.DataDemand.DemandDateTime, item.DataDemand.MeasureAsociated5);
                    _DemandDataRows[5].AddData(item.DataDemand.DemandDateTime, item.DataDemand.MeasureAsociated6);
                }
            }

            // Counter text made of a start character, the number of demands loaded, a separator,
            // the capacity from the production version and an end character.
            TotalDemandsLoaded = General.CharStartCounter + _Demands.Count.ToString() + General.CharSeparatorCounter + _EquipmentData.ProductionEquipmentVersion.Demands +
                                 General.CharEndCounter;
            // _Demands was replaced through its field, so the notification is raised here so that
            // bindings pick up the new collection.
            RaisePropertyChanged("Demands");
        }

        public void LoadDemansToExport()
        {
            // A fresh file model is built on every call, stamped with the equipment's name, serial
            // and identifier.
            _File = new DemandsFileModelF();
            _File.EquipmentName = _EquipmentData.EquipmentFullName;
            _File.Serial = _EquipmentData.Serial;
            _File.Identifier = _EquipmentData.Identifier;

            DemandFileModelF demandFile; 
            List<DemandFileModelF> demandsFile = new List<DemandFileModelF>();

            // Export rows are ordered by Antique, not by the Position order used when loading, and
            // Antique becomes the row's Id.
            foreach (CommandResponseDemand item in _Demands.OrderBy(x => x.Antique))
            {
                demandFile = new DemandFileModelF();

                demandFile.Id = item.Antique;
                demandFile.DemandTime = item.DemandDataTimeCulture;
                // Each of the six measures is stored in the file as text through the value's own
                // ToString.
                demandFile.Measure1 = item.MeasureAsociated1.ToString();
                demandFile.Measure2 = item.MeasureAsociated2.ToString();
                demandFile.Measure3 = item.MeasureAsociated3.ToString();
                demandFile.Measure4 = item.MeasureAsociated4.ToString();
                demandFile.Measure5 = item.MeasureAsociated5.ToString();
                demandFile.Measure6 = item.MeasureAsociated6.ToString();

                demandsFile.Add(demandFile);
            }

            _File.Demands = demandsFile;
        }
    }
}
