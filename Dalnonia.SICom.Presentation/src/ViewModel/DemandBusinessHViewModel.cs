/*
 * The view model turns an equipment's demand responses into six per-channel chart series, a
 * channel list, a loaded-count label and an export file model. LoadChannels builds one channel
 * view model per demand channel of the equipment data. LoadGroupDataRows filters the responses,
 * fills _Demands and one DemandsModel per channel. LoadDemansToExport reads _Demands, so it must
 * run after LoadGroupDataRows. DemandDataRows, MaxScreen and MinScreen have no rows to work on
 * until LoadGroupDataRows has run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Resources;
using System.Windows.Threading;
using System.IO;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.App.Engine.Dto;
using System.Windows;
using Dalnonia.SICom.Presentation.FileModel;

namespace Dalnonia.SICom.Presentation.ViewModel {
    public class DemandBusinessHViewModel : ViewModelBase {
        private EquipmentData _EquipmentData;
        private ObservableCollection<DemandChannelViewModel> _DemandChannels;
        private ObservableCollection<CommandResponseDemand> _Demands;
        private List<DemandsModel> _DemandDataRows;
        private string _TotalDemandsLoaded;
        private DemandsFileModelF _File;

        public DemandBusinessHViewModel(EquipmentData equipmentData)
        {
            _EquipmentData = equipmentData;
        }

        public ObservableCollection<DemandChannelViewModel> DemandChannels {
            get { return _DemandChannels; }
            set {
                _DemandChannels = value;
                RaisePropertyChanged("DemandChannels");
            }
        }

        public List<DemandsModel> DemandDataRows {
            get { return _DemandDataRows; }
        }

        public ObservableCollection<CommandResponseDemand> Demands {
            get { return _Demands; }
            set {
                _Demands = value;
                RaisePropertyChanged("Demands");
            }
        }

        public double MaxScreen {
            // Takes the highest MaxScreen across every channel series, so the chart's top fits all
            // channels at once.
            get { return _DemandDataRows.Max(x => x.MaxScreen); }
        }

        public double MinScreen {
            get { return _DemandDataRows.Min(x => x.MinScreen); }
        }

        public double UpperBoundY { get; set; }

        public double LowerBoundY { get; set; }

        public DateTime UpperBoundX { get; set; }

        public DateTime LowerBoundX { get; set; }

        public Boolean FirstLoad { get; set; }

        public Boolean IsLoaded { get; set; }

        /// <summary>
        /// Earliest MinDateTime over all channel series, or the current time while no rows have
        /// been loaded yet.
        /// </summary>
        public DateTime StarDateTime {
            get {
                if (_DemandDataRows != null) {
                    return _DemandDataRows.Min(x => x.MinDateTime);
                }

                return DateTime.Now;
            }
        }

        /// <summary>
        /// Latest MaxDateTime over all channel series, with the same current-time fallback before
        /// loading.
        /// </summary>
        public DateTime LastDateTime {
            get {
                if (_DemandDataRows != null) {
                    return _DemandDataRows.Max(x => x.MaxDateTime);
                }

                return DateTime.Now;
            }
        }

        /// <summary>
        /// Pads hour and minute to two digits, so a start at 9:05 renders as the short date,
        /// General.Space, then "09", General.SeparatorItemTime and "05". Both bounds are recomputed
        /// from the rows on every read.
        /// </summary>
        public String Period {
            get {
                return StarDateTime.ToShortDateString() + General.Space + StarDateTime.Hour.ToString().PadLeft(2, '0') + General.SeparatorItemTime + StarDateTime.Minute.ToString().PadLeft(2, '0') + General.Separator +
                       LastDateTime.ToShortDateString() + General.Space + LastDateTime.Hour.ToString().PadLeft(2, '0') + General.SeparatorItemTime + LastDateTime.Minute.ToString().PadLeft(2, '0');
            }
        }

        public String TotalDemandsLoaded {
            get { return _TotalDemandsLoaded; }
            set {
                _TotalDemandsLoaded = value;
                RaisePropertyChanged("TotalDemandsLoaded");
            }
        }

        public DemandsFileModelF File {
            get { return _File; }
        }

        public void LoadChannels() {
            // The collection field is replaced, and the view models are added in the order the
            // equipment lists its channels.
            _DemandChannels = new ObservableCollection<DemandChannelViewModel>();
            DemandChannelViewModel enVM;

            foreach (DemandChannel item in _EquipmentData.DemandChannels) {
                enVM = new DemandChannelViewModel(item);
                _DemandChannels.Add(enVM);
            }
        }

        public void LoadGroupDataRows(CommandResponses responses) {
            _DemandDataRows = new List<DemandsModel>();
            _Demands = new ObservableCollection<CommandResponseDemand>();

            DemandsModel demandsModel;

            // Row index i matches the equipment's channel position, which the fixed indexes below
            // depend on.
            for (int i = 0; i < _EquipmentData.DemandChannels.Count; i++) {
                demandsModel = new DemandsModel(i);
                _DemandDataRows.Add(demandsModel);
            }

            // Only responses named General.RequestDemand are used, taken in ascending Position
            // order, so each series gets its points in that order.
            foreach (CommandResponse response in responses.ResponseDemandsG.Where(x => x.Name == General.RequestDemand).OrderBy(x => x.Position)) {

                // Responses with no demand data or not flagged correct are skipped and do not
                // count toward the loaded total.
                if ((response.DataDemand != null) && response.DataDemand.IsCorrect) {
                    _Demands.Add(response.DataDemand);
                    // Rows 0 to 5 receive MeasureAsociated1 to MeasureAsociated6 in turn, so the
                    // equipment must define at least six demand channels or the indexing throws.
                    _DemandDataRows[0].AddData(response.DataDemand.DemandDateTime, response.DataDemand.MeasureAsociated1);
                    _DemandDataRows[1].AddData(response.DataDemand.DemandDateTime, response.DataDemand.MeasureAsociated2);
                    _DemandDataRows[2].AddData(response.DataDemand.DemandDateTime, response.DataDemand.MeasureAsociated3);
                    _DemandDataRows[3].AddData(response.DataDemand.DemandDateTime, response.DataDemand.MeasureAsociated4);
                    _DemandDataRows[4].AddData(response.DataDemand.DemandDateTime, response.DataDemand.MeasureAsociated5);
                    _DemandDataRows[5].AddData(response.DataDemand.DemandDateTime, response.DataDemand.MeasureAsociated6);
                }
            }

            // Builds the counter label from the accepted count and the production version's
            // Demands value; 12 accepted against 20 gives CharStartCounter, "12",
            // CharSeparatorCounter, "20", CharEndCounter.
            TotalDemandsLoaded = General.CharStartCounter + _Demands.Count.ToString() + General.CharSeparatorCounter + _EquipmentData.ProductionEquipmentVersion.Demands + General.CharEndCounter;
            // _Demands was set through its field, so bound views are notified explicitly here.
            RaisePropertyChanged("Demands");
        }

        public void LoadDemansToExport() {
            // Each call builds a new file model, replacing any earlier export.
            _File = new DemandsFileModelF();
            _File.EquipmentName = _EquipmentData.EquipmentFullName;
            _File.Serial = _EquipmentData.Serial;
            _File.Identifier = _EquipmentData.Identifier;
            DemandFileModelF demand;

            var demands = new List<DemandFileModelF>();

            // Demands are ordered by Antique, which also becomes each exported Id, and each
            // measure is written with its default ToString text.
            foreach (var item in _Demands.OrderBy(x => x.Antique)) {
                demand = new DemandFileModelF();
                demand.Id = item.Antique;
                demand.DemandTime = item.DemandDataTimeCulture;
                demand.Measure1 = item.MeasureAsociated1.ToString();
                demand.Measure2 = item.MeasureAsociated2.ToString();
                demand.Measure3 = item.MeasureAsociated3.ToString();
                demand.Measure4 = item.MeasureAsociated4.ToString();
                demand.Measure5 = item.MeasureAsociated5.ToString();
                demand.Measure6 = item.MeasureAsociated6.ToString();
                demands.Add(demand);
            }

            _File.Demands = demands;
        }
    }
}
