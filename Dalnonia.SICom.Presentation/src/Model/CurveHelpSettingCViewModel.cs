/*
 * Backs one curve-based setting group in the UI. It gathers setting items from the selected
 * setting and from same-named non-main settings, wraps each in an item view model and listens to
 * its events. Once every item reports loaded, it reads the curve number, dial, tap and bar type
 * from the items into private fields, shows the group and builds a chart of trip time against
 * current multiple. User edits then update one of those fields and rebuild both the curve and the
 * single trip point, while setting PrimaryCurrent recomputes only the trip point. Read and write
 * responses are routed to items by item name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;

namespace Dalnonia.SICom.Presentation.Model
{
    public class CurveHelpSettingCViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts hidden and is made Visible only in Model_LoadedItem, once every item has loaded.
        /// </summary>
        private Visibility _VisibilitySetting = Visibility.Collapsed;
        private ObservableCollection<CurveHelpSettingItemCViewModel> _SettingItems;
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Starts true and is cleared at the same moment VisibilitySetting becomes Visible.
        /// </summary>
        private bool _IsSpin = true;
        /// <summary>
        /// Chart samples: each key is a current multiple and each value is the trip time
        /// CalculateTime returns for it.
        /// </summary>
        private ObservableCollection<KeyValuePair<double, double>> _Points;
        /// <summary>
        /// Holds at most one point, the operating point derived from PrimaryCurrent, and is emptied
        /// whenever no positive trip time can be computed.
        /// </summary>
        private ObservableCollection<KeyValuePair<double, double>> _TripPoints;
        /// <summary>
        /// Tap, dial, bar type and curve number are the inputs CalculateTime reads. They are set
        /// only from item loads and user edits, so they stay 0 until then.
        /// </summary>
        private float _SelectedTap;
        private float _SelectedDial;
        private float _SelecteCT;
        private float _PrimaryCurrent;
        private float _SecundaryCurrent;
        private float _BarType;
        /// <summary>
        /// A curve number from 1 to 7 selects a constant set in GenConstants. Any other value,
        /// including the initial 0, yields all-zero constants.
        /// </summary>
        private int _SelectedCurve;
        /// <summary>
        /// Current multiple from the last non-iterating CalculateTime call. CalculateTripTime reads
        /// it afterwards as the trip point's x value, so it must run after that call.
        /// </summary>
        private float _TripV;
        private string _TripTime;
        private bool _IsExpanded = true;

        #region Constructors

        /// <summary>
        /// Items are loaded here, so both arguments must be non-null. The charts stay empty until
        /// every created item has raised LoadedItem.
        /// </summary>
        public CurveHelpSettingCViewModel(Setting setting, EquipmentData equipmentData)
        {
            _EquipmentData = equipmentData;

            Name = setting.Name;

            SelectedSetting = setting;

            _SettingItems = new ObservableCollection<CurveHelpSettingItemCViewModel>();

            LoadSettingItems();
        }

        #endregion

        #region Bind Properties
        public Visibility VisibilitySetting
        {
            get
            {
                return _VisibilitySetting;
            }
            set
            {
                _VisibilitySetting = value;
                RaisePropertyChanged("VisibilitySetting");
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _IsExpanded;
            }
            set
            {
                _IsExpanded = value;

                RaisePropertyChanged("IsExpanded");
            }
        }

        public string Name { get; private set; }

        public ObservableCollection<CurveHelpSettingItemCViewModel> SettingItems
        {
            get
            {
                return _SettingItems;
            }
            set
            {
                _SettingItems = value;

                RaisePropertyChanged("SettingItems");
            }
        }

        public bool IsSpin
        {
            get
            {
                return _IsSpin;
            }
            set
            {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        public Setting SelectedSetting { get; private set; }

        /// <summary>
        /// Recomputed on every read by counting items flagged UserUpdate. No change notification is
        /// raised for it.
        /// </summary>
        public int SettingsItemsToUpdate
        {
            get
            {
                return SettingItems.Where(x => x.UserUpdate).Count();
            }
        }

        public ObservableCollection<KeyValuePair<double, double>> Points
        {
            get
            {
                return _Points;
            }

            set
            {
                _Points = value;
                RaisePropertyChanged("Points");
            }
        }

        public ObservableCollection<KeyValuePair<double, double>> TripPoints
        {
            get { return _TripPoints; }
            set
            {
                _TripPoints = value;
                RaisePropertyChanged("TripPoints");
            }
        }

        public float BarType
        {
            get { return _BarType; }
            set
            {
                _BarType = value;
                RaisePropertyChanged("BarType");
            }
        }

        public float PrimaryCurrent
        {
            get { return _PrimaryCurrent; }
            set
            {
                _PrimaryCurrent = value;

                // The trip time and trip point are refreshed before the PrimaryCurrent
                // notification, so their notifications reach bindings first.
                CalculateTripTime();

                RaisePropertyChanged("PrimaryCurrent");
            }
        }

        public float SecundaryCurrent
        {
            get { return _SecundaryCurrent; }
            set
            {
                _SecundaryCurrent = value;
                RaisePropertyChanged("SecundaryCurrent");
            }
        }

        public string TripTime
        {
            get { return _TripTime; }
            set
            {
                _TripTime = value;
                RaisePropertyChanged("TripTime");
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised from Model_UserUpdateSetting before the changed value is applied to the curve
        /// fields.
        /// </summary>
        public event EventHandler UserUpdateSetting;

        public event EventHandler LoadedSetting;

        public event EventHandler SettingInRange;

        public event EventHandler ErrorSettingOutRange;
        #endregion

        #region Methods
        /// <summary>
        /// Merges the selected setting's items with the items of every non-main setting in the
        /// equipment data that has the same name. It then creates one item view model per distinct
        /// Id, in Position order.
        /// </summary>
        private void LoadSettingItems()
        {
            var settingItems = new List<SettingItem>();

            // Items are prepended, but the later OrderBy on Position decides the final order.
            // Insertion order only matters between items with equal Position, because OrderBy is
            // stable.
            settingItems.InsertRange(0, SelectedSetting.SettingItems);

            foreach (var setting in _EquipmentData.Settings.Where(x => x.Name == SelectedSetting.Name).Where(x => !x.Main).ToList())
            {
                Setting setting1 = _EquipmentData.Settings.Where(x => x.Id == setting.Id).FirstOrDefault();

                // When the setting is not found by Id in the equipment data, it is fetched through
                // the setting service resolved for this equipment's name.
                if (setting1 == null)
                    setting1 = IoCFactory.Resolve<ISettingService>(_EquipmentData.EquipmentName).FindSettingById(setting.Id);


                settingItems.InsertRange(0, setting1.SettingItems);
            }

            foreach (var settingItem in settingItems.OrderBy(x => x.Position))
            {
                // Only the first item with a given Id gets a view model, so duplicates coming from
                // several settings are skipped.
                var settingItemModel = _SettingItems.Where(x => x.Id == settingItem.Id).FirstOrDefault();

                if (settingItemModel == null)
                {
                    var settingItemfileModel = new FileSettingItemModel();
                    settingItemfileModel.SettigItemId = settingItem.Guid.Value;

                    settingItemModel = new CurveHelpSettingItemCViewModel(settingItem);

                    // Each item's events are forwarded or handled here. Loaded and edit events
                    // drive the curve, and range events are re-raised with this view model as
                    // sender.
                    settingItemModel.UserUpdateSetting += Model_UserUpdateSetting;

                    settingItemModel.LoadedItem += Model_LoadedItem;

                    settingItemModel.PermissionUpdateSetting += Model_PermissionUpdateSetting;

                    settingItemModel.SettingInRange += Model_SettingInRange;

                    settingItemModel.ErrorSettingOutRange += Model_ErrorSettingOutRange;

                    _SettingItems.Add(settingItemModel);

                    RaisePropertyChanged("SettingItems");
                }
            }
        }

        private void LoadCurve()
        {
            // A new collection instance replaces the old one rather than being cleared, so the
            // explicit Points notification at the end is what makes the chart pick it up.
            _Points = new ObservableCollection<KeyValuePair<double, double>>();

            // Multiples start above 1 because at exactly 1 the denominator Math.Pow(1, p) - 1 is
            // zero. For example, curve 5 with dial 1 gives 13.5 / (1.1 - 1) = 135 at 1.1.
            _Points.Add(new KeyValuePair<double, double>(1.1, (double)CalculateTime(1.1, true)));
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
        /// Maps _SelectedCurve to the A, B and p constants of the trip-time formula in
        /// CalculateTime. Cases 4 to 7 set B to 0, so their time is A / (M^p - 1) scaled by the
        /// dial.
        /// </summary>
        private void GenConstants(out double aConstant, out double bConstant,out double pConstant)
        {
            switch (_SelectedCurve)
            {
                case 1:
                    {
                        aConstant = 0.0515;
                        bConstant = 0.114;
                        pConstant = 0.02;
                    } break;
                case 2:
                    {
                        aConstant = 19.61;
                        bConstant = 0.491;
                        pConstant = 2.0f;
                    } break;
                case 3:
                    {
                        aConstant = 28.2;
                        bConstant = 0.1217;
                        pConstant = 2.0f;

                    } break;
                case 4:
                    {
                        aConstant = 0.14;
                        bConstant = 0.0f;
                        pConstant = 0.02;
                    } break;
                case 5:
                    {
                        aConstant = 13.5;
                        bConstant = 0.0f;
                        pConstant = 1f;
                    } break;
                case 6:
                    {
                        aConstant = 80f;
                        bConstant = 0.0f;
                        pConstant = 2f;
                    } break;
                case 7:
                    {
                        aConstant = 120;
                        bConstant = 0.0f;
                        pConstant = 1f;
                    } break;

                default:
                    aConstant = 0;
                    bConstant = 0;
                     pConstant = 0;

                    break;
            }
        }

        /// <summary>
        /// Raises the current multiple i to the curve exponent p. With p = 0.02 and i = 2, this
        /// gives about 1.0140, so the denominator in CalculateTime is about 0.0140.
        /// </summary>
        private double CalculateVI(double pConstant, double i)
        {
            return Math.Pow(i, pConstant);
        }

        /// <summary>
        /// Computes dial * (A / (M^p - 1) + B). With iterate set, M is the passed multiple i.
        /// Otherwise M is derived from PrimaryCurrent, tap and bar type, and null is returned when
        /// any of those three is 0.
        /// </summary>
        private double? CalculateTime(double i, bool iterate)
        {
            double? tripTime = null;

            double aConstant;
            double bConstant;
            double pConstant;

            GenConstants(out aConstant, out bConstant, out pConstant);

            if (iterate)
            {
                // Worked case: curve 2 (A 19.61, B 0.491, p 2) with dial 0.5 at i = 2 gives 0.5 *
                // (19.61 / 3 + 0.491), about 3.514.
                tripTime = _SelectedDial * ((aConstant / (CalculateVI(pConstant, i) - 1)) + bConstant);
            }
            
            else
                if (_BarType!=0 && _SelectedTap!=0 && _PrimaryCurrent!=0)
                {
                  
                        // The multiple is primary current over tap times bar type. For example,
                        // 600 / (5 * 100) = 1.2, and curve 5 with dial 0.5 then gives 0.5 * 13.5 /
                        // 0.2 = 33.75.
                        _TripV = _PrimaryCurrent / (_SelectedTap * _BarType);
                        tripTime = _SelectedDial * ((aConstant / (CalculateVI(pConstant, _TripV) - 1)) + bConstant);
                   
                }

            return tripTime;
        }

        /// <summary>
        /// Turns the operating-point time into the TripTime text and TripPoints. Any null or
        /// non-positive result clears both, so a stale point never stays on the chart.
        /// </summary>
        private void CalculateTripTime()
        {
            var value = CalculateTime(0f, false);

            if (value != null)
            {
                if (value > 0)
                {
                    // Formatted with three decimals in the current culture, so 33.75 shows as
                    // 33.750 with that culture's separators.
                    TripTime = ((double)value).ToString("N3");
                    
                    _TripPoints = new ObservableCollection<KeyValuePair<double, double>>();
                    // The point pairs the multiple stored in _TripV by CalculateTime with the
                    // computed time.
                    _TripPoints.Add(new KeyValuePair<double, double>((double)_TripV, (double)value));

                    RaisePropertyChanged("TripPoints");


                    // SecundaryCurrent is re-announced without being changed, so bindings re-read
                    // it after each trip calculation.
                    RaisePropertyChanged("SecundaryCurrent");
                }
                else
                {
                    // Reached when the multiple is below 1 with a positive exponent. For example,
                    // M = 0.8 on curve 5 gives 13.5 / (0.8 - 1) = -67.5, which is not shown.
                    TripTime = string.Empty;

                    _TripPoints = new ObservableCollection<KeyValuePair<double, double>>(); //Para limpiar el punto de consigna

                    RaisePropertyChanged("SecundaryCurrent");
                    RaisePropertyChanged("TripPoints");
                }
            }
            else
            {
                // Null comes from a zero bar type, tap or primary current, for instance after a
                // bar type of none sets BarType to 0.
                TripTime = string.Empty;

                _TripPoints = new ObservableCollection<KeyValuePair<double, double>>(); //Para limpiar el punto de consigna

                RaisePropertyChanged("SecundaryCurrent");
                RaisePropertyChanged("TripPoints");
            }

            
        }

        /// <summary>
        /// Finds the first item whose ItemName matches and passes it the response. When a file
        /// model is given, the file entry whose SettigItemId equals the item's Guid is passed as
        /// well, or null if none matches. An unknown name does nothing.
        /// </summary>
        public void UpdateSettingItemsRead(string name, CommandResponse response, FileSettingModel fileSettingModel)
        {
            var settingItemModel = _SettingItems.Where(x => x.ItemName == name).FirstOrDefault();

            if (settingItemModel != null)
                if (fileSettingModel == null)
                    settingItemModel.UpdateRead(response, null);
                else
                    settingItemModel.UpdateRead(response,
                        fileSettingModel.Items.Where(x => x.SettigItemId == settingItemModel.SelectedSettingItem.Guid).FirstOrDefault());
        }

        /// <summary>
        /// Returns the item's UpdateWrite result for actions "W" and "C" alike. Any other action,
        /// or a name with no item, returns null.
        /// </summary>
        public bool? UpdateSettingItemsWrite(string name, string action, CommandResponse response)
        {
            bool? write = null;

            var settingItemModel = _SettingItems.Where(x => x.ItemName == name).FirstOrDefault();

            if (settingItemModel != null)
                switch (action)
                {
                    case "W":
                        {
                            write = settingItemModel.UpdateWrite(response);
                        } break;
                    case "C":
                        {
                            write = settingItemModel.UpdateWrite(response);
                        } break;
                }
            return write;
        }
        #endregion

        #region Event Methods

        /// <summary>
        /// Runs on every item's load, but does its work only when no item is left with IsLoaded
        /// false. Every call after that point repeats the whole refresh.
        /// </summary>
        private void Model_LoadedItem(object sender, EventArgs e)
        {
            if (_SettingItems.Where(x => x.IsLoaded == false).FirstOrDefault() == null)
            {
                #region Recalcula los datos de la protección e inicializa la curva

                foreach (var item in _SettingItems)
                {

                    // Each item's CurveToken says which curve input it carries. Items with any
                    // other token are ignored.
                    switch (item.SelectedSettingItem.CurveToken)
                    {
                        case (int)CurveRefLogicEnum.Curve://Selecciona el tipo de curva
                            {
                                // CurveItemToken must have a value here, because reading Value on
                                // an empty nullable throws InvalidOperationException.
                                _SelectedCurve = item.SelectedSettingEnumItem.CurveItemToken.Value;
                            } break;

                        case (int)CurveRefLogicEnum.TimeDial: //Selecciona el dial
                            {
                                _SelectedDial = item.DataFloat;
                            } break;
                        case (int)CurveRefLogicEnum.Tap://Selecciona el tap
                            {
                                _SelectedTap = item.DataFloat;
                            } break;
                        case (int)CurveRefLogicEnum.CTPrimary://Selecciona el current CT
                            {
                                _SelecteCT = item.DataInt;
                            } break;
                        case (int)CurveRefLogicEnum.CTSecundary://Selecciona el current CT
                            {
                                _SelecteCT = item.DataInt;
                            } break;
                        case (int)CurveRefLogicEnum.CurentSetting:
                            {
                                _SelecteCT = item.DataFloat;
                            } break;
                        case (int)CurveRefLogicEnum.CurentStPk:
                            {
                                _SelecteCT = item.DataFloat;
                            } break;
                        // Tokens 8 and 9 both feed BarType. When no enum item is selected, BarType
                        // keeps its previous value instead of being reset to 0 as in the edit
                        // handler.
                        case 8: //Selecciona el tipo de barra
                            {
                                if (item.SelectedSettingEnumItem != null)
                                {
                                    BarType = (float)item.SelectedSettingEnumItem.ItemValue.Value;
                                }
                            } break;

                        case 9: //Selecciona el tipo de barra
                            {
                                if (item.SelectedSettingEnumItem != null)
                                {
                                    BarType = (float)item.SelectedSettingEnumItem.ItemValue.Value;
                                }
                            } break;

                    }
                }
                #endregion



                // The trip time is not recalculated here. It waits for a PrimaryCurrent assignment
                // or a user edit.
                IsSpin = false;
                VisibilitySetting = Visibility.Visible;
                LoadCurve();

                // The handler is copied to a local first, so an unsubscribe between the null check
                // and the call cannot leave a null delegate to invoke.
                var temp = LoadedSetting;
                if (temp != null)
                    temp(this, e);
                
            }
        }

        /// <summary>
        /// Forwards the edit notice, copies the edited value into the matching curve field, then
        /// rebuilds both the curve and the trip point from the updated fields.
        /// </summary>
        private void Model_UserUpdateSetting(object sender, SettingCurveEventArgs e)
        {
            var temp = UserUpdateSetting;
            if (temp != null)
                temp(this, new EventArgs());

            // The event args must carry a value of the type each token reads: the token for the
            // curve case, a float for dial, tap and current settings, and an int for CT values.
            // Otherwise Value throws.
            switch (e.CurveToken)
            {
                case (int)CurveRefLogicEnum.Curve://Selecciona la curva
                    {
                        _SelectedCurve = e.CurveItemToken.Value;
                    } break;

                case (int)CurveRefLogicEnum.TimeDial: //Selecciona el dial
                    {
                        _SelectedDial = e.CurveItemValueFloat.Value;
                    } break;
                case (int)CurveRefLogicEnum.Tap://Selecciona el tap
                    {
                        _SelectedTap = e.CurveItemValueFloat.Value;
                    } break;
                case (int)CurveRefLogicEnum.CTPrimary://Selecciona el current CT
                    {
                        _SelecteCT = e.CurveItemValueInt.Value;
                    } break;
                case (int)CurveRefLogicEnum.CTSecundary://Selecciona el current CT
                    {
                        _SelecteCT = e.CurveItemValueInt.Value;
                    } break;
                case (int)CurveRefLogicEnum.CurentSetting:
                    {
                        _SelecteCT = e.CurveItemValueFloat.Value;
                    } break;
                case (int)CurveRefLogicEnum.CurentStPk:
                    {
                        _SelecteCT = e.CurveItemValueFloat.Value;
                    } break;
                case 8://Selecciona el tipo de barra
                    {
                        if (e.CurveItemValue != null) //Si es valor es null quiere decir que el tipo de barra es ninguna
                        {
                            BarType = (float)e.CurveItemValue;
                        }
                        else
                        {
                            BarType = 0; //Se pone a 0 para no permitir calcular tiempos de disparo si no hay barra disponible
                        }
                    } break;

                case 9:
                    {
                        if (e.CurveItemValue != null) //Si es valor es null quiere decir que el tipo de barra es ninguna
                        {
                            BarType = (float)e.CurveItemValue;
                        }
                        else
                        {
                            BarType = 0; //Se pone a 0 para no permitir calcular tiempos de disparo si no hay barra disponible
                        }
                    } break;


            }


                // Both run for every edit, whichever field changed, so the curve and the trip
                // point always reflect the same inputs.
                LoadCurve();
                CalculateTripTime();
        }

        /// <summary>
        /// Routes the permission change to the item whose Id matches the event, which need not be
        /// the sender.
        /// </summary>
        private void Model_PermissionUpdateSetting(object sender, SettingEventArgs e)
        {
            var settingItemModel = _SettingItems.Where(x => x.Id == e.Id).FirstOrDefault();

            if (settingItemModel != null)
                settingItemModel.UpdatePermission(e.Enabled);
        }

        /// <summary>
        /// Re-raises the item's range notice with this view model as sender and the original args.
        /// </summary>
        private void Model_SettingInRange(object sender, EventArgs e)
        {
            var temp = SettingInRange;
            if (temp != null)
                temp(this, e);
        }

        /// <summary>
        /// Same forwarding as Model_SettingInRange, for the out-of-range notice.
        /// </summary>
        private void Model_ErrorSettingOutRange(object sender, EventArgs e)
        {
            var temp = ErrorSettingOutRange;
            if (temp != null)
                temp(this, e);
        }
        #endregion
    }
}
