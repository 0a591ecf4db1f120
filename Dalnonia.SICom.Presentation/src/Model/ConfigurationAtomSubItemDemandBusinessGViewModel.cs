/*
 * Edits two numeric demand settings, a level and a time, for one selected configuration atom item,
 * and shows an error icon beside whichever value falls outside its allowed range. Each setter,
 * unless IsReadingFromEquipment is true, marks UserUpdate, runs ChangeStatus and so ValidateData,
 * and raises ConfigurationAtomSubItemItemUserUpdated. ValidateData reads the bounds from the
 * item's sub items by position, first filling that list from IConfigurationAtomService when it is
 * empty. LoadDefault assigns the defaults through the same setters, so it triggers the same
 * validation and event.
 */
using System;
using System.Linq;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Domain.Equipment.Services;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationAtomSubItemDemandBusinessGViewModel : ViewModelBase
    {
        #region Campos

        /// <summary>
        /// Its EquipmentName is the key passed to IoCFactory.Resolve when ValidateData has to look
        /// up the atom.
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Shared with ValidateData, which may append sub items to this object's list, so the
        /// caller's item is changed in place.
        /// </summary>
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;

        private UInt32 _LevelDemand;
        private UInt32 _TimeDemand;

        /// <summary>
        /// Starts true, but the constructor sets it to false, so the setters validate from
        /// construction onward until a caller sets IsReadingFromEquipment back to true.
        /// </summary>
        private bool _IsReadingFromEquipment = true;
        private System.Windows.Visibility _VisibilityStatus = System.Windows.Visibility.Hidden;
        private System.Windows.Visibility _VisibilityImageStatusLevelDemand = System.Windows.Visibility.Hidden;
        private System.Windows.Visibility _VisibilityImageStatusTimeDemand = System.Windows.Visibility.Hidden;
        private String _ImageStatusLevelDemand;
        private String _ImageStatusTimeDemand;
        private string _ImageToolTip;

        private bool _Offline;
        #endregion

        #region Propiedades

        /// <summary>
        /// Made visible by the first validated change to either value; nothing in this class hides
        /// it again.
        /// </summary>
        public System.Windows.Visibility VisibilityStatus
        {
            get
            {
                return _VisibilityStatus;
            }
            set
            {
                _VisibilityStatus = value;
                RaisePropertyChanged("VisibilityStatus");
            }
        }

        //Level
        public System.Windows.Visibility VisibilityImageStatusLevelDemand
        {
            get
            {
                return _VisibilityImageStatusLevelDemand;
            }
            set
            {

                _VisibilityImageStatusLevelDemand = value;
                RaisePropertyChanged("VisibilityImageStatusLevelDemand");
            }
        }

        //Time
        public System.Windows.Visibility VisibilityImageStatusTimeDemand
        {
            get
            {
                return _VisibilityImageStatusTimeDemand;
            }
            set
            {

                _VisibilityImageStatusTimeDemand = value;
                RaisePropertyChanged("VisibilityImageStatusTimeDemand");
            }
        }

        #endregion

        #region Constructor


        /// <summary>
        /// IsReadingFromEquipment is cleared here, so any setter call after construction, including
        /// from LoadDefault, counts as a user change.
        /// </summary>
        public ConfigurationAtomSubItemDemandBusinessGViewModel(ConfigurationAtomItem selectedConfigurationAtomItem, EquipmentData equipmentData, bool offline)
        {
            _Offline = offline;
            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
            _EquipmentData = equipmentData;
            _IsReadingFromEquipment = false;
        }
        #endregion

        #region Eventos

        /// <summary>
        /// Raised by ChangeStatus after every validated change, whether the value passed or failed.
        /// </summary>
        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;

        #endregion

        #region Implementación de IChildViewModel

        public Boolean IsLoaded { get; set; }

        /// <summary>
        /// While true, the LevelDemand and TimeDemand setters only store and notify, skipping
        /// UserUpdate, ChangeStatus and the event.
        /// </summary>
        public Boolean IsReadingFromEquipment
        {

            get
            {
                return _IsReadingFromEquipment;
            }
            set
            {
                _IsReadingFromEquipment = value;
            }
        }

        /// <summary>
        /// Set to true by any validated change; nothing in this class resets it.
        /// </summary>
        public Boolean UserUpdate { get; private set; }
        public String ImageStatusLevelDemand
        {
            get
            {
                return _ImageStatusLevelDemand;
            }
            set
            {
                _ImageStatusLevelDemand = value;
                RaisePropertyChanged("ImageStatusLevelDemand");
            }
        }
        public String ImageStatusTimeDemand
        {
            get
            {
                return _ImageStatusTimeDemand;
            }
            set
            {
                _ImageStatusTimeDemand = value;
                RaisePropertyChanged("ImageStatusTimeDemand");
            }
        }
        /// <summary>
        /// Shared by the level and time icons, so it holds the message from the most recent failed
        /// check of either value.
        /// </summary>
        public String ToolTipImageStatus
        {
            get
            {
                return _ImageToolTip;
            }
            set
            {
                _ImageToolTip = value;
                RaisePropertyChanged("ToolTipImageStatus");
            }
        }

        public UInt32 LevelDemand
        {
            get
            {
                return _LevelDemand;
            }
            // ChangeStatus runs, and raises the update event, before the field is stored, so a
            // handler reading LevelDemand still sees the previous value.
            set
            {
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus(value, null);
                }

                _LevelDemand = value;
                RaisePropertyChanged("LevelDemand");
            }
        }

        public UInt32 TimeDemand
        {
            get
            {
                return _TimeDemand;
            }
            set
            {
                // Same order as LevelDemand: validation and the event come before the new value is
                // stored.
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus(null, value);
                }

                _TimeDemand = value;
                RaisePropertyChanged("TimeDemand");
            }
        }
        /// <summary>
        /// Checks one value against its sub item's Min and Max, both inclusive; the level is
        /// checked when levelvalue is set, otherwise the time, and false is returned when both are
        /// null. Example: with level bounds 10 to 500, a level of 500 passes and 501 fails.
        /// </summary>
        public Boolean ValidateData(UInt32? levelvalue, UInt32? intervalvalue)
        {
            ConfigurationAtom _ConfigurationAtom = null;
            Int32 countsubItem = 0;

            #region Validando valores mínimos y máximos

            // The sub item list is filled only while it is empty, so later calls reuse what the
            // first call appended.
            if (_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Count() == 0)
            {
                // Loads the atom from the service resolved for this equipment; its items are then
                // matched to the selected item by Id, skipping a hidden atom and hidden items.
                _ConfigurationAtom = IoCFactory.Resolve<IConfigurationAtomService>(_EquipmentData.EquipmentName).FindConfigurationAtomById(_SelectedConfigurationAtomItem.ConfigurationAtom.Id);

                if ((_ConfigurationAtom.ConfigurationAtomItems != null) && (!_ConfigurationAtom.IsHidden))
                {
                    for (Int32 countAtomItem = 0; countAtomItem < _ConfigurationAtom.ConfigurationAtomItems.Count(); countAtomItem++)
                    {
                        if ((_ConfigurationAtom.ConfigurationAtomItems[countAtomItem].ConfigurationAtomSubItems != null) && (!_ConfigurationAtom.ConfigurationAtomItems[countAtomItem].IsHidden) && (_ConfigurationAtom.ConfigurationAtomItems[countAtomItem].Id == _SelectedConfigurationAtomItem.Id))
                        {
                            countsubItem = _ConfigurationAtom.ConfigurationAtomItems[countAtomItem].ConfigurationAtomSubItems.Count();
                            for (Int32 countsubatomitem = 0; countsubatomitem < countsubItem; countsubatomitem++)
                            {
                                // Only the selected item's own sub items are appended in order,
                                // so positions 0 and 1 are its level and time.
                                _SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Add(_ConfigurationAtom.ConfigurationAtomItems[countAtomItem].ConfigurationAtomSubItems[countsubatomitem]);
                            }
                        }
                    }
                }


            }
            #endregion

            // A non-null level returns here, so when both arguments are set the time is never
            // checked.
            if (levelvalue != null)
            {
                Decimal? LevelDemand = (Decimal?)levelvalue;
                if (LevelDemand >= _SelectedConfigurationAtomItem.ConfigurationAtomSubItems[0].Min && LevelDemand <= _SelectedConfigurationAtomItem.ConfigurationAtomSubItems[0].Max)
                {
                    return true;
                }

                return false;
            }

            if (intervalvalue != null)
            {
                Decimal? Time = (Decimal?)intervalvalue;

                if (Time >= _SelectedConfigurationAtomItem.ConfigurationAtomSubItems[1].Min && Time <= _SelectedConfigurationAtomItem.ConfigurationAtomSubItems[1].Max)
                {
                    return true;
                }

                return false;
            }

            return false;

        }


        /// <summary>
        /// Uses the Default of the sub items whose Name matches the level and time identifiers,
        /// found by name rather than by position, cast to UInt32. Assigning through the setters
        /// validates each value and raises the update event twice unless IsReadingFromEquipment is
        /// true.
        /// </summary>
        public void LoadDefault()
        {

            LevelDemand = (UInt32)_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Name == Infrastructure.Resources.General.IdentifierLDPLevel).FirstOrDefault().Default;
            TimeDemand = (UInt32)_SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Name == Infrastructure.Resources.General.IdentifierLDPTime).FirstOrDefault().Default;
        }

        /// <summary>
        /// Only one argument is non-null per call, since each setter passes its own value and null
        /// for the other.
        /// </summary>
        private void ChangeStatus(UInt32? levelvalue, UInt32? intervalue)
        {

            VisibilityStatus = Visibility.Visible;


            if (levelvalue != null)
            {
                // A passing level hides its icon and sets its source to the warning image, which
                // stays hidden until a later failure shows the icon again.
                if (ValidateData(levelvalue, intervalue))
                {
                    VisibilityImageStatusLevelDemand = System.Windows.Visibility.Hidden;
                    ImageStatusLevelDemand = "/SICom;component/Images/16x16/Warning.png";//warning

                }
                else
                {

                    // The out-of-range message goes to the shared tooltip, then the level icon is
                    // shown with the error image.
                    ToolTipImageStatus = Properties.Resources.MessageErrorSettingOutRange;
                    VisibilityImageStatusLevelDemand = System.Windows.Visibility.Visible;
                    ImageStatusLevelDemand = "/SICom;component/Images/16x16/Error.png";

                }


            }
            else if (intervalue != null)
            {
                if (ValidateData(levelvalue, intervalue))
                {
                    VisibilityImageStatusTimeDemand = System.Windows.Visibility.Hidden;
                    ImageStatusTimeDemand = "/SICom;component/Images/16x16/Warning.png";//warning

                }
                else
                {
                    ToolTipImageStatus = Properties.Resources.MessageErrorSettingOutRange;
                    VisibilityImageStatusTimeDemand = System.Windows.Visibility.Visible;
                    ImageStatusTimeDemand = "/SICom;component/Images/16x16/Error.png";

                }

            }
            // Fired whether validation passed or failed, so listeners learn only that a change
            // happened, not whether it is valid.
            if (ConfigurationAtomSubItemItemUserUpdated != null)
            {
                ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
            }

        }



        #endregion

        #region Implementación de IDataErrorInfo

        /// <summary>
        /// Returns null for every column name, so no per-column error text comes from this indexer;
        /// errors appear only through the icon properties.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;
                result = null;
              
                return result;
            }
        }
        #endregion
    }
}
