/*
 * Holds one protection setting and its item view models, and draws an inverse-time trip curve from
 * their values. The constructor gathers the items of every setting that shares the setting's name,
 * sorts them by Position and subscribes to each one's events. When every item reports loaded, the
 * curve, dial, tap and current values are read from the items, the curve points are built and
 * LoadedSetting is raised. Later user edits update one parameter at a time and redraw the curve. A
 * change to PrimaryCurrent recomputes the secondary current, the multiple and the trip time, which
 * are shown as a single extra chart point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Helpers;
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.FileModel;
using System.Windows;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.App.Engine.Services;

namespace Dalnonia.SICom.Presentation.Model
{
    public class CurveHelpSettingAViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Holds at most one view model per item Id. LoadSettingItems skips an Id that is already
        /// present.
        /// </summary>
        private ObservableCollection<CurveHelpSettingItemAViewModel> _SettingItems;
        /// <summary>
        /// Starts collapsed and becomes Visible only once every item has loaded.
        /// </summary>
        private Visibility _VisibilitySetting = Visibility.Collapsed;
        /// <summary>
        /// Starts true so a busy indicator shows until the last item reports loaded.
        /// </summary>
        private bool _IsSpin = true;
	    private bool _IsExpanded = true;
	    private EquipmentData _EquipmentData;
        /// <summary>
        /// Used as a divisor in the trip-multiple calculation. Zero means no trip time is computed.
        /// </summary>
        private float _SelectedTap;
        private float _SelectedDial;
        /// <summary>
        /// Written by four different curve tokens, so the value is whichever matching item was
        /// handled last. It is used as the divisor that turns primary current into secondary
        /// current.
        /// </summary>
        private float _SelecteCT;
        private float _PrimaryCurrent;
        private float _SecundaryCurrent;
        /// <summary>
        /// Taken from the model-string feature in the constructor. Zero suppresses the trip time
        /// because it divides the multiple.
        /// </summary>
        private float _BarType;
        /// <summary>
        /// Stores an int that is compared against CurveRefLogicEnum values in GenConstants.
        /// </summary>
        private int _SelectedCurve;
        private ObservableCollection<KeyValuePair<double, double>> _Points;
        private ObservableCollection<KeyValuePair<double, double>> _TripPoints;
        /// <summary>
        /// The multiple of tap computed from the primary current. It becomes the x value of the
        /// single trip point.
        /// </summary>
        private float _TripV;
        private string _TripTime;
        #endregion

        #region Events
        public event EventHandler UserUpdateSetting;
        public event EventHandler LoadedSetting;
        public event EventHandler SettingInRange;
        public event EventHandler ErrorSettingOutRange;
        #endregion

        #region Constructor
        /// <summary>
        /// Fields must be set before LoadSettingItems runs, because it reads both _EquipmentData
        /// and SelectedSetting.
        /// </summary>
        public CurveHelpSettingAViewModel(Setting setting, EquipmentData equipmentData)
        {
            _EquipmentData = equipmentData;
            this.Name = setting.Name;
            this.SelectedSetting = setting;
            _SettingItems = new ObservableCollection<CurveHelpSettingItemAViewModel>();
            LoadSettingItems();

            // The feature position is 1-based in the model string. For example, position 5 with a
            // first feature value of length 1 reads Model.Substring(4, 1), the fifth character.
            // That text is matched against the feature values to pick the bar type.
            // String.Substring throws ArgumentOutOfRangeException when the model string is too
            // short for that position and length.
            if (setting.FeaturePosition.HasValue)
            {
                Feature feature = _EquipmentData.Features.Where(x => x.Position == (setting.FeaturePosition.Value)).FirstOrDefault();
                if (feature != null && feature.FeatureValues.Count > 0)
                {
                    int len = feature.FeatureValues[0].Value.ToString().Length;
                    string featureChar = _EquipmentData.Model.Substring(setting.FeaturePosition.Value - 1, len);
                    FeatureValue fv = feature.FeatureValues.Where(x => x.Value == featureChar).FirstOrDefault();
                    if (fv != null)
                    {
                        _BarType = (float)fv.CurveHelpOne;
                    }
                }
            }
        }
        #endregion

        #region Properties
	    public Visibility VisibilitySetting
	    {
		    get { return _VisibilitySetting; }
		    set { 
                _VisibilitySetting = value;
                RaisePropertyChanged("VisibilitySetting");
            }
	    }

        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                _IsExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        public string Name { get; private set; }
        /// <summary>
        /// Raises a change notification on replacement only. Items added later in LoadSettingItems
        /// raise SettingItems by name themselves.
        /// </summary>
        public ObservableCollection<CurveHelpSettingItemAViewModel> SettingItems
        {
            get { return _SettingItems; }
            set { 
                _SettingItems = value;
                RaisePropertyChanged("SettingItems");
            }
        }
        public bool IsSpin
        {
            get { return _IsSpin; }
            set
            {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }
        public Setting SelectedSetting { get; private set; }

        /// <summary>
        /// Gets the number of setting items updated by the user.
        /// Usefull for write all purpose.
        /// </summary>
        public int SettingsItemsToUpdate
        {
            // Counts the items whose UserUpdate flag is true. Zero means nothing is pending.
            get { return SettingItems.Where(x => x.UserUpdate == true).Count(); }
        }

        public ObservableCollection<KeyValuePair<double, double>> Points
        {
            get { return _Points; }
            set { _Points = value; RaisePropertyChanged("Points");}
        }

        public ObservableCollection<KeyValuePair<double, double>> TripPoints
        {
            get { return _TripPoints; }
            set { _TripPoints = value; RaisePropertyChanged("TripPoints"); }
        }
        public float BarType
        {
            get { return _BarType; }
            set { _BarType = value; RaisePropertyChanged("BarType"); }
        }

        public float PrimaryCurrent
        {
            get { return _PrimaryCurrent; }
            // Recalculates before notifying, so TripTime, TripPoints and SecundaryCurrent
            // notifications are raised ahead of the PrimaryCurrent notification.
            set { _PrimaryCurrent = value; CalculateTripTime(); RaisePropertyChanged("PrimaryCurrent"); }
        }
        
        public float SecundaryCurrent
        {
            get { return _SecundaryCurrent; }
            // Setting this does not trigger a recalculation. The next CalculateTime call with
            // iterate false overwrites it with PrimaryCurrent divided by the CT value.
            set { _SecundaryCurrent = value;  RaisePropertyChanged("SecundaryCurrent"); }
        }

        public string TripTime
        {
            get { return _TripTime; }
            set { _TripTime = value;  RaisePropertyChanged("TripTime");}
        }

        #endregion

        #region Load
        /// <summary>
        /// Load setting items.
        /// </summary>
        private void LoadSettingItems()
        {
            // Starts from the selected setting's own items. Then it prepends the items of every
            // non-main setting that has the same name. The final order comes from sorting by
            // Position, so the insertion order does not matter.
            Setting setting;
            List<SettingItem> settingItems = new List<SettingItem>();            
            settingItems.InsertRange(0, this.SelectedSetting.SettingItems);
            foreach (Setting item in _EquipmentData.Settings.Where(x => x.Name == this.SelectedSetting.Name).Where(x => x.Main == false).ToList())
            {
                setting = this._EquipmentData.Settings.Where(x => x.Id == item.Id).FirstOrDefault();

                // Falls back to the setting service resolved for this equipment's name when the Id
                // is not in the local settings list.
                if (setting == null)
                {
                    setting = IoCFactory.Resolve<ISettingService>(_EquipmentData.EquipmentName).FindSettingById(item.Id);
                }

                settingItems.InsertRange(0, setting.SettingItems);
            }

            foreach (SettingItem item in settingItems.OrderBy(x => x.Position))
            {
                // This check runs against the collection as it grows, so two items that share an
                // Id produce only the first view model.
                CurveHelpSettingItemAViewModel csavm = this._SettingItems.Where(x => x.Id == item.Id).FirstOrDefault();

                if (csavm == null)
                {
                    FileSettingItemModel fsim = new FileSettingItemModel();
                    fsim.SettigItemId = (Guid)item.Guid;
                    csavm = new CurveHelpSettingItemAViewModel(item);
                    // All five handlers are attached here. These events are how loading, edits,
                    // permission changes and range checks reach this view model.
                    csavm.UserUpdateSetting += Model_UserUpdateSetting;
                    csavm.LoadedItem += Model_LoadedItem;
                    csavm.PermissionUpdateSetting += Model_PermissionUpdateSetting;
                    csavm.SettingInRange += Model_SettingInRange;
                    csavm.ErrorSettingOutRange += Model_ErrorSettingOutRange;
                    this._SettingItems.Add(csavm);
                    RaisePropertyChanged("SettingItems");
                }
                                    
            }
        }
        #endregion

        #region Load Curve
        /// <summary>
        /// Builds a new collection each time and assigns the field directly, then raises Points, so
        /// a bound chart receives a fresh reference. The x values are fixed multiples from 1.1 to
        /// 50. At a multiple of exactly 1, i^p − 1 is zero and the formula has no finite value.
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
            RaisePropertyChanged("Points");
        }

        /// <summary>
        /// Maps the selected curve to the constants of t = dial × (A / (M^p − 1) + B). For example,
        /// IEC Very Inverse gives A=13.5, B=0 and p=1. Any curve value not listed yields all three
        /// constants as zero.
        /// </summary>
        private void GenConstants(out double aConstant, out double bConstant, out double pConstant)
        {
            switch (_SelectedCurve)
            {
                case (int)CurveRefLogicEnum.IEC60255_3Standard_Inverse:
                    aConstant = 0.14;
                    bConstant = 0;
                    pConstant = 0.02;
                    break;
                case (int)CurveRefLogicEnum.IEC60255_3Very_Inverse:
                    aConstant = 13.5;
                    bConstant = 0;
                    pConstant = 1;
                    break;
                case (int)CurveRefLogicEnum.IEC60255_3Extremely_Inverse:
                    aConstant = 80;
                    bConstant = 0;
                    pConstant = 2;
                    break;
                case (int)CurveRefLogicEnum.ANSI_ImQiuckTime_Inverse:
                    aConstant = 0.0515;
                    bConstant = 0.114;
                    pConstant = 0.02;
                    break;
                case (int)CurveRefLogicEnum.ANSI_Short_Time_Inverse:
                    aConstant = 28.2;
                    bConstant = 0.1217;
                    pConstant = 2;
                    break;
                case (int)CurveRefLogicEnum.ANSI_Long_Time_Inverse:
                    aConstant = 19.61;
                    bConstant = 0.491;
                    pConstant = 2;
                    break;
                case (int)CurveRefLogicEnum.ANSI_Moderately_InverseAndVery_Inverse:
                    aConstant = 120;
                    bConstant = 0;
                    pConstant = 1;
                    break;
                default:
                    aConstant = 0;
                    bConstant = 0;
                    pConstant = 0;
                    break;
            }
        }

        /// <summary>
        /// Raises the multiple to the curve exponent. For example, 2^0.02 ≈ 1.01396.
        /// </summary>
        private double CalculateVI(double pConstant, double i)
        { 
            return Math.Pow(i, pConstant);
        }

        /// <summary>
        /// With iterate true, the given multiple is used directly. For example, Standard Inverse
        /// with dial 1 at i=2 gives 0.14 / 0.01396 ≈ 10.03. With iterate false, i is ignored and
        /// the multiple is derived from the primary current. The result is null when any of the
        /// four inputs is zero.
        /// </summary>
        private double? CalculateTime(double i, bool iterate)
        {
            double? x = null;
            double aConstant;
            double bConstant;
            double pConstant;

            GenConstants(out aConstant, out bConstant, out pConstant);

            if (iterate)
            {
                x = _SelectedDial * ((aConstant / (CalculateVI(pConstant, i) - 1)) + bConstant);
            }
            else if (_BarType != 0 && _SelecteCT != 0 && _SelectedTap != 0 && _PrimaryCurrent != 0)
            {
                // This writes the secondary current and the multiple as side effects without
                // raising notifications. CalculateTripTime raises SecundaryCurrent afterwards. For
                // example, primary 600, CT 100, tap 5 and bar type 1 give secondary 6 and multiple
                // 1.2. On Very Inverse with dial 0.5 that yields 0.5 × 13.5 / 0.2 = 33.75.
                _SecundaryCurrent = _PrimaryCurrent / _SelecteCT;
                _TripV = (_SecundaryCurrent / (_SelectedTap)) / _BarType;
                x = _SelectedDial * ((aConstant / (CalculateVI(pConstant, _TripV) - 1)) + bConstant);
            }

            return x;
        }

        /// <summary>
        /// A positive time is shown with three decimals, such as "33.750", and plotted as a single
        /// point at the computed multiple. A null, zero or negative time clears TripTime and
        /// empties the trip points. Every branch raises SecundaryCurrent so the bound field shows
        /// the value CalculateTime just wrote.
        /// </summary>
        private void CalculateTripTime()
        {
            double? rspta = CalculateTime(0,false);
            if (rspta.HasValue)
            {
                if ((double)rspta > (double)0)
                {
                    TripTime = ((double)rspta).ToString("N3");
                    _TripPoints = new ObservableCollection<KeyValuePair<double, double>>();
                    _TripPoints.Add(new KeyValuePair<double, double>(_TripV, (double)rspta));
                    RaisePropertyChanged("TripPoints");     
                    /** For autoupdate secundary current **/
                    RaisePropertyChanged("SecundaryCurrent");
                }
                else
                {
                    TripTime = string.Empty;
                    _TripPoints = new ObservableCollection<KeyValuePair<double, double>>();
                    /** For autoupdate secundary current **/
                    RaisePropertyChanged("SecundaryCurrent");
                    RaisePropertyChanged("TripPoints");
                }
            }
            else
            {
                TripTime = string.Empty;
                _TripPoints = new ObservableCollection<KeyValuePair<double, double>>();
                /** For autoupdate secundary current **/
                RaisePropertyChanged("SecundaryCurrent");
                RaisePropertyChanged("TripPoints");
            }
        }
        #endregion        

        #region Public Methods
        /// <summary>
        /// This method update all setting that matches with name parameter.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="response"></param>
        /// <param name="fileSettingModel"></param>
        public void UpdateSettingItemsRead(string name, CommandResponse response, FileSettingModel fileSettingModel)
        {
            // Only the first item whose ItemName matches is updated. When a file model is given,
            // the file item whose SettigItemId equals the item's Guid is passed along. If no file
            // item matches, null is passed.
            var selectedSettingItemModel = this._SettingItems.Where(x => x.ItemName == name).FirstOrDefault();
            if (selectedSettingItemModel != null)
            {
                if (fileSettingModel == null)
                {
                    selectedSettingItemModel.UpdateRead(response, null);
                }
                else
                {
                    selectedSettingItemModel.UpdateRead(response, fileSettingModel.Items.Where(x => x.SettigItemId == selectedSettingItemModel.SelectedSettingItem.Guid).FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// This method update all setting that matches with name parameter.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="response"></param>
        public bool? UpdateSettingItemsWrite(string name, string action, CommandResponse response)
        {
            // Null means the name matched no item or the action was neither "W" nor "C". Otherwise
            // the result of the item's UpdateWrite is returned.
            bool? succes = null;
            var model = _SettingItems.Where(x => x.ItemName == name).FirstOrDefault();
            if (model != null)
            {
                switch (action)
                {
                    // Both "W" and "C" take the same path through UpdateWrite.
                    case "W":
                        succes = model.UpdateWrite(response);
                        break;
                    case "C":
                        succes = model.UpdateWrite(response);
                        break;
                    default:
                        break;
                }
            }
            
            return succes;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Event triggered when model finish loading.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Model_LoadedItem(object sender, EventArgs e)
        {
            // Each item raises LoadedItem on its own. This handler does work only when no item is
            // still unloaded, and it repeats that work on any later call made in that state.
            var item = this._SettingItems.Where(x => x.IsLoaded == false).FirstOrDefault();
            if (item == null)
            {
                /** load curves **/
                foreach (CurveHelpSettingItemAViewModel model in this._SettingItems)
                {
                    // Reads each curve parameter from the item tagged with the matching
                    // CurveToken. Items whose token is not listed are ignored. The curve value
                    // comes from the selected enum item's CurveItemToken.
                    switch (model.SelectedSettingItem.CurveToken)
                    {
                        case (int)CurveRefLogicEnum.Curve:
                            _SelectedCurve = model.SelectedSettingEnumItem.CurveItemToken.Value;
                            break;
                        case (int)CurveRefLogicEnum.TimeDial:
                            _SelectedDial = model.DataFloat;
                            break;
                        case (int)CurveRefLogicEnum.Tap:
                            _SelectedTap = model.DataFloat;
                            break;
                        case (int)CurveRefLogicEnum.CTPrimary:
                            this._SelecteCT = (float)model.DataInt; 
                            break;
                        case (int)CurveRefLogicEnum.CTSecundary:
                            this._SelecteCT = (float)model.DataInt;
                            break;
                        case (int)CurveRefLogicEnum.CurentSetting:
                            this._SelecteCT = model.DataFloat;
                            break;
                        case (int)CurveRefLogicEnum.CurentStPk:
                            this._SelecteCT = model.DataFloat;
                            break;
                    }
                }
                // The busy indicator is hidden and the settings are shown before the curve is
                // drawn. Then LoadedSetting is forwarded with the original event args.
                this.IsSpin = false;
                this.VisibilitySetting = Visibility.Visible;
                LoadCurve();

                /** Spread loaded setting evente**/
                EventHandler evt = this.LoadedSetting;
                if (evt != null)
                {
                    evt(this, e);
                }
            }
        }

        /// <summary>
        /// Evento triggered when setting are available to write all.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Model_UserUpdateSetting(object sender, SettingCurveEventArgs e)
        {
            // The edit is forwarded first, with fresh EventArgs and this view model as the sender.
            // Then the single changed parameter is applied.
            EventHandler eh = this.UserUpdateSetting;
            if (eh != null)
            {
                eh(this, new EventArgs());
            }

            // The event carries only the parameter that changed. The other fields keep their last
            // values from loading or from earlier edits.
            switch (e.CurveToken)
            {
                case (int)CurveRefLogicEnum.Curve:
                    _SelectedCurve = (int)e.CurveItemToken;
                    break;
                case (int)CurveRefLogicEnum.TimeDial:
                    _SelectedDial = (float)e.CurveItemValueFloat;
                    break;
                case (int)CurveRefLogicEnum.Tap:
                    _SelectedTap = (float)e.CurveItemValueFloat;
                    break;
                case (int)CurveRefLogicEnum.CTPrimary:
                    this._SelecteCT = (float)e.CurveItemValueInt;
                    break;
                case (int)CurveRefLogicEnum.CTSecundary:
                    this._SelecteCT = (float)e.CurveItemValueInt;
                    break;
                case (int)CurveRefLogicEnum.CurentSetting:
                    this._SelecteCT = (float)e.CurveItemValueFloat;
                    break;
                case (int)CurveRefLogicEnum.CurentStPk:
                    this._SelecteCT = (float)e.CurveItemValueFloat;
                    break;
            }

            // The curve is redrawn, then the trip time is recomputed, because both depend on the
            // parameter just changed.
            LoadCurve();
            CalculateTripTime();            
        }

        /// <summary>
        /// Event triggered when setting changes status update.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Model_PermissionUpdateSetting(object sender, SettingEventArgs e)
        {
            // The target item is chosen by the Id in the event args, not by the sender. An item
            // can therefore change the permission of another item.
            var item = this._SettingItems.Where(x => x.Id == e.Id).FirstOrDefault();
            if (item != null)
            {
                item.UpdatePermission(e.Enabled);
            }
        }

        /// <summary>
        /// Setting in range event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Model_SettingInRange(object sender, EventArgs e)
        {
            // Re-raises the item's event with this view model as the sender, so listeners see the
            // setting rather than the individual item.
            EventHandler eh = this.SettingInRange;
            if (eh != null)
            {
                eh(this, e);
            }
        }


        /// <summary>
        /// Error setting out of range event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Model_ErrorSettingOutRange(object sender, EventArgs e)
        {
            // Forwards out-of-range errors the same way, passing the item's event args through
            // unchanged.
            EventHandler eh = this.ErrorSettingOutRange;
            if (eh != null)
            {
                eh(this, e);
            }
        }
        #endregion
    }
}
