/*
 * Collects the setting items that make up one named setting, wraps each in an item view model, and
 * turns their values into a time-current curve and a single trip time for display. The constructor
 * merges the given setting's items with those of every non-main setting of the same name, orders
 * them by Position and subscribes to each item's events. Once every item reports loaded, the curve
 * selector, time dial, tap, CT or current value and bar type are read from the items into private
 * fields, the curve is built and LoadedSetting is raised. Later user edits update one field, then
 * rebuild the curve and recompute the trip time, while setting PrimaryCurrent recomputes only the
 * trip time. Read and write responses from outside are routed to items by name.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.App.Engine.Services;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Dalnonia.SICom.Presentation.Model
{
    public class CurveHelpSettingBViewModel : ViewModelBase
    {
        /// <summary>
        /// Item view models in Position order, at most one per setting item Id, since
        /// LoadSettingItems skips Ids already present.
        /// </summary>
        private ObservableCollection<CurveHelpSettingItemBViewModel> _SettingItems;
        private Visibility _VisibilitySetting = Visibility.Collapsed;
        private EquipmentData _EquipmentData;
        private bool _IsSpin = true;
        private bool _IsExpanded = true;
        /// <summary>
        /// Curve plot filled by LoadCurve, each pair being a multiple (x) and the time
        /// CalculateTime gives for it (y); stays null until LoadCurve first runs.
        /// </summary>
        private ObservableCollection<KeyValuePair<Double, Double>> _Points;
        /// <summary>
        /// Holds either the single operating point (_TripV, trip time) or nothing when no positive
        /// trip time can be computed.
        /// </summary>
        private ObservableCollection<KeyValuePair<Double, Double>> _TripPoints;
        private float _SelectedTap;
        private float _SelectedDial;
        /// <summary>
        /// Divisor for the primary current, filled from the CT primary, CT secondary, CurentSetting
        /// or CurentStPk item, whichever is read last.
        /// </summary>
        private float _SelecteCT;
        private float _PrimaryCurrent;
        private float _SecundaryCurrent;
        private float _BarType;
        /// <summary>
        /// Selects the constant set in GenConstants; any value other than 1 to 7 gives all-zero
        /// constants.
        /// </summary>
        private Int32 _SelectedCurve;
        /// <summary>
        /// Multiple of the setting at the operating point: secondary current divided by tap and by
        /// bar type, written as a side effect of CalculateTime.
        /// </summary>
        private float _TripV;
        private string _TripTime;

        /// <summary>
        /// All four events are raised with this view model as sender; UserUpdateSetting carries
        /// empty args and fires before the edited value is applied.
        /// </summary>
        public event EventHandler UserUpdateSetting;
        public event EventHandler LoadedSetting;
        public event EventHandler SettingInRange;
        public event EventHandler ErrorSettingOutRange;



        /// <summary>
        /// Items are wrapped here, but the curve fields stay unset and Points stays null until
        /// every item has raised LoadedItem.
        /// </summary>
        public CurveHelpSettingBViewModel(Setting setting, EquipmentData equipmentData)
        {
            this._EquipmentData = equipmentData;
            this.Name = setting.Name;
            this.SelectedSetting = setting;
            this._SettingItems = new ObservableCollection<CurveHelpSettingItemBViewModel>();
            this.LoadSettingItems();
        }

        public Visibility VisibilitySetting
        {
            get { return this._VisibilitySetting; }
            set
            {
                this._VisibilitySetting = value;
                this.RaisePropertyChanged("VisibilitySetting");
            }
        }

        public bool IsExpanded
        {
            get { return this._IsExpanded; }
            set
            {
                this._IsExpanded = value;
                this.RaisePropertyChanged("IsExpanded");
            }
        }

        public string Name { get; private set; }

        public ObservableCollection<CurveHelpSettingItemBViewModel> SettingItems
        {
            get { return this._SettingItems; }
            set
            {
                this._SettingItems = value;
                this.RaisePropertyChanged("SettingItems");
            }
        }

        public bool IsSpin
        {
            get { return _IsSpin; }
            set
            {
                _IsSpin = value;
                this.RaisePropertyChanged("IsSpin");
            }
        }

        public Setting SelectedSetting
        {
            get;
            private set;
        }

        /// <summary>
        /// Counts items flagged UserUpdate; it is re-evaluated on every read and raises no change
        /// notification of its own.
        /// </summary>
        public Int32 SettingsItemsToUpdate
        {
            get
            {
                return (from x in SettingItems
                        where x.UserUpdate
                        select x).Count();
            }
        }

        public ObservableCollection<KeyValuePair<Double, Double>> Points
        {
            get { return this._Points; }
            set
            {
                this._Points = value;
                this.RaisePropertyChanged("Points");
            }
        }

        public ObservableCollection<KeyValuePair<Double, Double>> TripPoints
        {
            get { return this._TripPoints; }
            set
            {
                this._TripPoints = value;
                this.RaisePropertyChanged("TripPoints");
            }
        }

        public float BarType
        {
            get { return this._BarType; }
            set
            {
                this._BarType = value;
                this.RaisePropertyChanged("BarType");
            }
        }

        /// <summary>
        /// The trip time is recomputed before notifying, so SecundaryCurrent, TripTime and
        /// TripPoints are already refreshed when listeners see PrimaryCurrent change.
        /// </summary>
        public float PrimaryCurrent
        {
            get { return this._PrimaryCurrent; }
            set
            {
                this._PrimaryCurrent = value;
                CalculateTripTime();
                this.RaisePropertyChanged("PrimaryCurrent");
            }
        }

        /// <summary>
        /// Setting this does not recompute anything, and the next trip-time computation overwrites
        /// the field with primary current divided by CT.
        /// </summary>
        public float SecundaryCurrent
        {
            get { return this._SecundaryCurrent; }
            set
            {
                this._SecundaryCurrent = value;
                this.RaisePropertyChanged("SecundaryCurrent");
            }
        }

        public string TripTime
        {
            get { return this._TripTime; }
            set
            {
                this._TripTime = value;
                this.RaisePropertyChanged("TripTime");
            }
        }

        /// <summary>
        /// Builds the merged, Position-ordered item list; each new item view model is hooked to
        /// this view model's handlers before being added.
        /// </summary>
        private void LoadSettingItems()
        {
            List<SettingItem> settingItems = new List<SettingItem>();
            // The selected setting's own items come first in the list, but order here does not
            // matter because the loop below sorts by Position.
            settingItems.InsertRange(0, this.SelectedSetting.SettingItems);

            // Every non-main setting sharing this name adds its items too, so one view shows the
            // merged set.
            foreach (Setting item in _EquipmentData.Settings.Where(x => x.Name == this.SelectedSetting.Name).Where(x => x.Main == false).ToList())
            {
                var settSelected = _EquipmentData.Settings.Where(x => x.Id == item.Id).FirstOrDefault();
                // If the equipment data holds no setting with that Id, it is fetched through the
                // setting service resolved by equipment name.
                if (settSelected == null)
                {
                    ISettingService settingsService = IoCFactory.Resolve<ISettingService>(_EquipmentData.EquipmentName);
                    settSelected = settingsService.FindSettingById(item.Id);
                }

                settingItems.InsertRange(0, settSelected.SettingItems);
            }

            // OrderBy is stable, so items with equal Position keep list order, where later-merged
            // settings' items come first because each range is inserted at index 0.
            foreach (SettingItem settingItem in settingItems.OrderBy(x => x.Position))
            {
                // An item whose Id is already wrapped is skipped, so a duplicate across settings
                // yields one view model.
                var _SettingItemModel = _SettingItems.Where(x => x.Id == settingItem.Id).FirstOrDefault();
                if (_SettingItemModel == null)
                {
                    var settingItemFileModel = new FileSettingItemModel();
                    settingItemFileModel.SettigItemId = settingItem.Guid.Value;

                    _SettingItemModel = new CurveHelpSettingItemBViewModel(settingItem);
                    // These subscriptions route item edits, load completion, permission changes
                    // and range results to the handlers below.
                    _SettingItemModel.UserUpdateSetting += new EventHandler<SettingCurveEventArgs>(Model_UserUpdateSetting);
                    _SettingItemModel.LoadedItem += Model_LoadedItem;
                    _SettingItemModel.PermissionUpdateSetting += new EventHandler<SettingEventArgs>(Model_PermissionUpdateSetting);
                    _SettingItemModel.SettingInRange += new EventHandler(Model_SettingInRange);
                    _SettingItemModel.ErrorSettingOutRange += new EventHandler(Model_ErrorSettingOutRange);

                    _SettingItems.Add(_SettingItemModel);
                    this.RaisePropertyChanged("SettingItems");
                }
            }
        }

        /// <summary>
        /// Replaces the plot with 26 points at fixed multiples from 1.1 to 50 using the current
        /// curve and dial; the list starts above 1 because at a multiple of 1 the term M^p - 1 is
        /// zero and the division has no finite result.
        /// </summary>
        private void LoadCurve()
        {
            _Points = new ObservableCollection<KeyValuePair<double, double>>();

            _Points.Add(new KeyValuePair<double, double>(1.1, (double)CalculateTime(1.1,true)));
            _Points.Add(new KeyValuePair<double, double>(1.3, (double)CalculateTime(1.3, true)));
            _Points.Add(new KeyValuePair<double, double>(1.5, (double)CalculateTime(1.5, true)));
            _Points.Add(new KeyValuePair<double, double>(2, (double)CalculateTime(2, true)));
            _Points.Add(new KeyValuePair<double, double>(2.5, (double)CalculateTime(2.5, true)));
            _Points.Add(new KeyValuePair<double, double>(3, (double)CalculateTime(3, true)));
            _Points.Add(new KeyValuePair<double, double>(3.5, (double)CalculateTime(3.5, true)));
            _Points.Add(new KeyValuePair<double, double>(4, (double)CalculateTime(4, true)));
            _Points.Add(new KeyValuePair<double, double>(4.5, (double)CalculateTime(4.5, true)));
            _Points.Add(new KeyValuePair<double, double>(5, (double)CalculateTime(5, true)));
            _Points.Add(new KeyValuePair<double, double>(5.5, (double)CalculateTime(5.5, true)));
            _Points.Add(new KeyValuePair<double, double>(6, (double)CalculateTime(6, true)));
            _Points.Add(new KeyValuePair<double, double>(6.5, (double)CalculateTime(6.5, true)));
            _Points.Add(new KeyValuePair<double, double>(7, (double)CalculateTime(7, true)));
            _Points.Add(new KeyValuePair<double, double>(7.5, (double)CalculateTime(7.5, true)));
            _Points.Add(new KeyValuePair<double, double>(8, (double)CalculateTime(8, true)));
            _Points.Add(new KeyValuePair<double, double>(8.5, (double)CalculateTime(8.5, true)));
            _Points.Add(new KeyValuePair<double, double>(9, (double)CalculateTime(9, true)));
            _Points.Add(new KeyValuePair<double, double>(9.5, (double)CalculateTime(9.5, true)));
            _Points.Add(new KeyValuePair<double, double>(10, (double)CalculateTime(10, true)));
            _Points.Add(new KeyValuePair<double, double>(15, (double)CalculateTime(15, true)));
            _Points.Add(new KeyValuePair<double, double>(20, (double)CalculateTime(20, true)));
            _Points.Add(new KeyValuePair<double, double>(25, (double)CalculateTime(25, true)));
            _Points.Add(new KeyValuePair<double, double>(30, (double)CalculateTime(30, true)));
            _Points.Add(new KeyValuePair<double, double>(40, (double)CalculateTime(40, true)));
            _Points.Add(new KeyValuePair<double, double>(50, (double)CalculateTime(50, true)));

            this.RaisePropertyChanged("Points");
        }

        /// <summary>
        /// Maps _SelectedCurve to A, B and p of t = dial × (A / (M^p − 1) + B); for an unknown
        /// selector all three are zero, so M^0 − 1 is zero, the term is 0 / 0 and every time is
        /// NaN.
        /// </summary>
        private void GenConstants(out double aConstant, out double bConstant, out double pConstant)
        {
            switch (_SelectedCurve)
            {
                case 1:
                    {
                        aConstant = 0.0515;
                        bConstant = 0.114;
                        pConstant = 0.02;
                        break;
                    }
                case 2:
                    {
                        aConstant = 19.61;
                        bConstant = 0.491;
                        pConstant = 2;
                        break;
                    }
                case 3:
                    {
                        aConstant = 28.2;
                        bConstant = 0.1217;
                        pConstant = 2;
                        break;
                    }
                case 4:
                    {
                        aConstant = 0.14;
                        bConstant = 0;
                        pConstant = 0.02;
                        break;
                    }
                case 5:
                    {
                        aConstant = 13.5;
                        bConstant = 0;
                        pConstant = 1;
                        break;
                    }
                case 6:
                    {
                        aConstant = 80;
                        bConstant = 0;
                        pConstant = 2;
                        break;
                    }
                case 7:
                    {
                        aConstant = 120;
                        bConstant = 0;
                        pConstant = 1;
                        break;
                    }
                default:
                    {
                        aConstant = 0;
                        bConstant = 0;
                        pConstant = 0;
                        break;
                    }
            }
        }

        /// <summary>
        /// Raises the multiple i to the curve exponent, e.g. i = 2 with p = 2 gives 4.
        /// </summary>
        private double CalculateVI(double pConstant, double i)
        {
            return Math.Pow(i, pConstant);
        }

        /// <summary>
        /// With iterate true, i is the multiple and only the constants and dial are used; with
        /// iterate false, i is ignored and the multiple is derived from the primary current, and
        /// the result stays null unless bar type, CT, tap and primary current are all non-zero.
        /// </summary>
        private double? CalculateTime(double i, bool iterate)
        {
            double? time = new double?();
            double aConstant;
            double bConstant;
            double pConstant;
            GenConstants(out aConstant, out bConstant, out pConstant);

            if (iterate)
            {
                // Example: curve 5 (A 13.5, B 0, p 1), dial 0.5 and multiple 2 give 0.5 × 13.5 /
                // (2 − 1) = 6.75; curve 4 at the same multiple gives 0.5 × 0.14 / (2^0.02 − 1) ≈
                // 0.5 × 10.03 ≈ 5.01.
                time = this._SelectedDial * (aConstant / (CalculateVI(pConstant, i) - 1) + bConstant);
            }
            else if (_BarType != 0.0 && this._SelecteCT != 0.0 && this._SelectedTap != 0.0 && this._PrimaryCurrent != 0.0)
            {
                // These backing fields are written without notification, and CalculateTripTime
                // raises SecundaryCurrent afterwards; e.g. primary 600 over CT 120 gives 5, and 5
                // / tap 2 / bar type 1 gives a multiple of 2.5.
                _SecundaryCurrent = _PrimaryCurrent / _SelecteCT;
                _TripV = _SecundaryCurrent / _SelectedTap / _BarType;
                // A multiple below 1 makes M^p − 1 negative, which turns the A term negative;
                // CalculateTripTime then treats a non-positive result as no trip.
                time = this._SelectedDial * (aConstant / (CalculateVI(pConstant, _TripV) - 1) + bConstant);
            }

            return time;
        }

        /// <summary>
        /// Turns the operating-point time into display state: a positive time is shown and plotted
        /// as the single trip point, while null, zero, negative or NaN (NaN fails the &gt; 0 test)
        /// clears TripTime and leaves TripPoints empty; SecundaryCurrent is notified in every
        /// branch because CalculateTime may have changed its field.
        /// </summary>
        private void CalculateTripTime()
        {
            double? tripTime = CalculateTime(0,false);
            if (tripTime != null)
            {
                if (tripTime > 0)
                {
                    // N3 uses the current culture's separators and three decimals, e.g. 6.75
                    // becomes 6.750.
                    this.TripTime = tripTime.Value.ToString("N3");
                    // A new collection is assigned and then notified, so the bound view sees
                    // TripPoints replaced rather than edited in place.
                    this._TripPoints = new ObservableCollection<KeyValuePair<double, double>>();
                    this._TripPoints.Add(new KeyValuePair<double, double>(this._TripV, tripTime.Value));
                    this.RaisePropertyChanged("TripPoints");
                    this.RaisePropertyChanged("SecundaryCurrent");
                }
                else
                {
                    this.TripTime = string.Empty;
                    this._TripPoints = new ObservableCollection<KeyValuePair<double, double>>();
                    this.RaisePropertyChanged("SecundaryCurrent");
                    this.RaisePropertyChanged("TripPoints");
                }
            }
            else
            {
                this.TripTime = string.Empty;
                this._TripPoints = new ObservableCollection<KeyValuePair<double, double>>();
                this.RaisePropertyChanged("SecundaryCurrent");
                this.RaisePropertyChanged("TripPoints");
            }
        }

        /// <summary>
        /// Routes a read response to the first item whose ItemName matches, ignoring unknown names;
        /// with a file model, the item also gets the entry whose SettigItemId equals its setting
        /// item's Guid, or null when none matches.
        /// </summary>
        public void UpdateSettingItemsRead(string name, CommandResponse response, FileSettingModel fileSettingModel)
        {
            CurveHelpSettingItemBViewModel selectedSettingItemModel = _SettingItems.Where(x => x.ItemName == name).FirstOrDefault();

            if (selectedSettingItemModel != null)
            {
                if (fileSettingModel == null)
                {
                    selectedSettingItemModel.UpdateRead(response, null);
                }
                else
                {
                    selectedSettingItemModel.UpdateRead(
                        response, fileSettingModel.Items.Where(x => x.SettigItemId == selectedSettingItemModel.SelectedSettingItem.Guid).FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// Returns the item's write result for actions W and C, which are handled the same way; any
        /// other action or an unknown name returns null without touching an item.
        /// </summary>
        public bool? UpdateSettingItemsWrite(string name, string action, CommandResponse response)
        {
            bool? result = null;

            CurveHelpSettingItemBViewModel selectedSettingItemModel = _SettingItems.Where(x => x.ItemName == name).FirstOrDefault();

            if (selectedSettingItemModel != null)
            {
                switch (action)
                {
                    case "W":
                        result = selectedSettingItemModel.UpdateWrite(response);
                        break;

                    case "C":
                        result = selectedSettingItemModel.UpdateWrite(response);
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Runs on each item's LoadedItem but acts only when no item has IsLoaded false, so the
        /// parameters are harvested when the last item finishes, and again on any later LoadedItem.
        /// </summary>
        private void Model_LoadedItem(object sender, EventArgs e)
        {
            var notLoadedItem = _SettingItems.Where(x => !x.IsLoaded).FirstOrDefault();
            if (notLoadedItem == null)
            {
                foreach (CurveHelpSettingItemBViewModel model in _SettingItems)
                {
                    // Items are read in Position order; the four CT-style tokens all write
                    // _SelecteCT, so the last such item wins.
                    switch (model.SelectedSettingItem.CurveToken)
                    {
                        case (int)CurveRefLogicEnum.Curve:
                            {
                                _SelectedCurve = model.SelectedSettingEnumItem.CurveItemToken.Value;
                                break;
                            }
                        case (int)CurveRefLogicEnum.TimeDial:
                            {
                                _SelectedDial = model.DataFloat;
                                break;
                            }
                        case (int)CurveRefLogicEnum.Tap:
                            {
                                _SelectedTap = model.DataFloat;
                                break;
                            }
                        case (int)CurveRefLogicEnum.CTPrimary:
                            {
                                _SelecteCT = (float)model.DataInt;
                                break;
                            }
                        case (int)CurveRefLogicEnum.CTSecundary:
                            {
                                _SelecteCT = (float)model.DataInt;
                                break;
                            }
                        case (int)CurveRefLogicEnum.CurentSetting:
                            {
                                _SelecteCT = model.DataFloat;
                                break;
                            }
                        case (int)CurveRefLogicEnum.CurentStPk:
                            {
                                _SelecteCT = model.DataFloat;
                                break;
                            }
                        // Tokens 8 and 9 both set the bar type through the notifying property;
                        // without a selected enum entry the previous BarType stays.
                        case 8:
                            {
                                if (model.SelectedSettingEnumItem != null)
                                {
                                    BarType = (float)model.SelectedSettingEnumItem.ItemValue.Value;
                                }

                                break;
                            }
                        case 9:
                            {
                                if (model.SelectedSettingEnumItem != null)
                                {
                                    BarType = (float)model.SelectedSettingEnumItem.ItemValue.Value;
                                }

                                break;
                            }
                    }
                }

                // The spinner is hidden, the settings shown and the curve built only after the
                // fields are filled, so the first plot uses the harvested values; no trip time is
                // computed here.
                this.IsSpin = false;
                this.VisibilitySetting = Visibility.Visible;
                this.LoadCurve();

                // The item's event args are passed on unchanged, with this view model as sender.
                EventHandler handler = this.LoadedSetting;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
        }

        /// <summary>
        /// Raises UserUpdateSetting, then updates the field matching the event's token from its
        /// typed value, and finally recomputes both the curve and the trip time.
        /// </summary>
        private void Model_UserUpdateSetting(object sender, SettingCurveEventArgs e)
        {
            EventHandler handler = this.UserUpdateSetting;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
            switch (e.CurveToken)
            {
                case (int)CurveRefLogicEnum.Curve:
                    {
                        _SelectedCurve = e.CurveItemToken.Value;
                        break;
                    }
                case (int)CurveRefLogicEnum.TimeDial:
                    {
                        _SelectedDial = e.CurveItemValueFloat.Value;
                        break;
                    }
                case (int)CurveRefLogicEnum.Tap:
                    {
                        _SelectedTap = e.CurveItemValueFloat.Value;
                        break;
                    }
                case (int)CurveRefLogicEnum.CTPrimary:
                    {
                        _SelecteCT = e.CurveItemValueInt.Value;
                        break;
                    }
                case (int)CurveRefLogicEnum.CTSecundary:
                    {
                        _SelecteCT = e.CurveItemValueInt.Value;
                        break;
                    }
                case (int)CurveRefLogicEnum.CurentSetting:
                    {
                        _SelecteCT = e.CurveItemValueFloat.Value;
                        break;
                    }
                case (int)CurveRefLogicEnum.CurentStPk:
                    {
                        _SelecteCT = e.CurveItemValueFloat.Value;
                        break;
                    }
                // A bar type with no value becomes 0, which makes CalculateTime return null and so
                // clears the trip time.
                case 8:
                    {
                        if (e.CurveItemValue.HasValue)
                        {
                            BarType = (float)e.CurveItemValue.Value;
                        }
                        else
                        {
                            BarType = 0;
                        }
                        break;
                    }
                case 9:
                    {
                        if (e.CurveItemValue.HasValue)
                        {
                            BarType = (float)e.CurveItemValue.Value;
                        }
                        else
                        {
                            BarType = 0;
                        }
                        break;
                    }
            }
            // The curve uses only curve, dial and constants; the trip time also needs bar type,
            // CT, tap and primary current, so both are refreshed after any edit.
            this.LoadCurve();
            this.CalculateTripTime();
        }

        /// <summary>
        /// The permission change goes to the item whose Id matches the event's Id, which need not
        /// be the sender; an unmatched Id is ignored.
        /// </summary>
        private void Model_PermissionUpdateSetting(object sender, SettingEventArgs e)
        {
            CurveHelpSettingItemBViewModel model = _SettingItems.Where(x => x.Id == e.Id).FirstOrDefault();
            if (model != null)
            {
                model.UpdatePermission(e.Enabled);
            }
        }

        /// <summary>
        /// Re-raises an item's in-range notification with this view model as sender and the item's
        /// event args.
        /// </summary>
        private void Model_SettingInRange(object sender, EventArgs e)
        {
            EventHandler handler = this.SettingInRange;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Re-raises an item's out-of-range notification with this view model as sender and the
        /// item's event args.
        /// </summary>
        private void Model_ErrorSettingOutRange(object sender, EventArgs e)
        {
            EventHandler handler = this.ErrorSettingOutRange;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
