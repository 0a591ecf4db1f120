/*
 * Edits the level and time values of one demand configuration item. Each value a user enters is
 * checked against the bounds of the item's sub items, and the view gets status icons, a tooltip
 * and visibility flags. Both value setters route through ChangeStatus, which calls ValidateData
 * and then raises ConfigurationAtomSubItemItemUserUpdated so a parent can react. ValidateData
 * first fills in the item's sub items from the configuration atom service when the item has none.
 * It then checks the level against sub item 0 and the time against sub item 1. While
 * IsReadingFromEquipment is true, values are stored without validation and without marking a user
 * update.
 */
using System;
using System.Windows;
using System.Linq;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Infrastructure.Resources;

namespace Dalnonia.SICom.Presentation.Model
{
	public class ConfigurationAtomSubItemDemandBusinessFViewModel : ViewModelBase
	{
		#region Definition

		#region Atributo_s

		/// <summary>
		/// The equipment name selects the IConfigurationAtomService implementation that
		/// ValidateData resolves.
		/// </summary>
		private EquipmentData _EquipmentData;
		/// <summary>
		/// Shared with the caller; ValidateData appends sub items to this instance, so the caller's
		/// item sees them too.
		/// </summary>
		private ConfigurationAtomItem _SelectedConfigurationAtomItem;

		/// <summary>
		/// Starts true but the constructor sets it false, so after construction every assignment to
		/// LevelDemand or TimeDemand counts as a user edit until IsReadingFromEquipment is set back
		/// to true.
		/// </summary>
		private bool _IsReadingFromEquipment = true;

		private uint _LevelDemand;
		private uint _TimeDemand;

		/// <summary>
		/// All status indicators start hidden; VisibilityStatus turns visible on the first user
		/// edit, and this class never hides it again.
		/// </summary>
		private Visibility _VisibilityStatus = System.Windows.Visibility.Hidden;
		private Visibility _VisibilityImageStatusLevelDemand = System.Windows.Visibility.Hidden;
		private Visibility _VisibilityImageStatusTimeDemand = System.Windows.Visibility.Hidden;

		private string _ImageStatusLevelDemand;
		private string _ImageStatusTimeDemand;
		private string _ImageToolTip;
		
		private bool _Offline;
        #endregion

		#region Event_s

		/// <summary>
		/// Raised after every user edit of LevelDemand or TimeDemand, once the status icons have
		/// been updated.
		/// </summary>
		public event EventHandler ConfigurationAtomSubItemItemUserUpdated;

        #endregion

		#endregion

		#region Propertie_s

		public bool IsLoaded { get; set; }

        /// <summary>
        /// While true, the value setters only store and notify, skipping validation, status changes
        /// and UserUpdate.
        /// </summary>
        public bool IsReadingFromEquipment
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
		/// Becomes true on the first user edit and is not reset by this class.
		/// </summary>
		public bool UserUpdate { get; private set; }

        public string ImageStatusLevelDemand 
		{
			get
            {
                return (_ImageStatusLevelDemand);
            }
            set
            {
                _ImageStatusLevelDemand = value;
                this.RaisePropertyChanged("ImageStatusLevelDemand");
            }
		}

		public string ImageStatusTimeDemand
		{
			get
			{
				return (_ImageStatusTimeDemand);
			}
			set
			{
                _ImageStatusTimeDemand = value;
                this.RaisePropertyChanged("ImageStatusTimeDemand");
			}
		}

        public string ToolTipImageStatus 
        {
            get
            {
                return (_ImageToolTip);
            }

            set
            {
                _ImageToolTip = value;
                this.RaisePropertyChanged("ToolTipImageStatus");
            }
        }

        public Visibility VisibilityStatus 
        { 
            get
            {
                return (_VisibilityStatus);
            }
            set
            {
                _VisibilityStatus = value;
                this.RaisePropertyChanged("VisibilityStatus");
            }
        }

        public Visibility VisibilityImageStatusLevelDemand
        {
            get
            {
                return (_VisibilityImageStatusLevelDemand);
            }
            set
            {
                _VisibilityImageStatusLevelDemand = value;
                this.RaisePropertyChanged("VisibilityImageStatusLevelDemand");
            }
        }

        public Visibility VisibilityImageStatusTimeDemand
        {
            get
            {
                return (_VisibilityImageStatusTimeDemand);
            }
            set
            {
                _VisibilityImageStatusTimeDemand = value;
                this.RaisePropertyChanged("VisibilityImageStatusTimeDemand");
            }
        }

		/// <summary>
		/// ChangeStatus runs before the field is stored, so a
		/// ConfigurationAtomSubItemItemUserUpdated handler that reads LevelDemand still sees the
		/// previous value. The event and the property change fire even when the new value equals
		/// the old one.
		/// </summary>
		public uint LevelDemand
		{
			get { return _LevelDemand; }
			set 
			{
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    this.ChangeStatus(value);
                }
                _LevelDemand = value;
                this.RaisePropertyChanged("LevelDemand");
			}
		}

		/// <summary>
		/// Passes null as the level so ChangeStatus takes the time branch and ValidateData checks
		/// against sub item 1.
		/// </summary>
		public uint TimeDemand
		{
			get { return _TimeDemand; }
			set 
			{
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    this.ChangeStatus(null, value);
                }
                _TimeDemand = value;
                this.RaisePropertyChanged("TimeDemand");
			}
		}
		#endregion

		#region Constructor

		/// <summary>
		/// The reading flag is cleared last; nothing is loaded here, so both values stay at zero
		/// until LoadDefault or a caller sets them.
		/// </summary>
		public ConfigurationAtomSubItemDemandBusinessFViewModel(ConfigurationAtomItem selectedConfigurationAtomItem, EquipmentData equipmentData, bool offline)
		{
            _Offline = offline;

			this._SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
            this._EquipmentData = equipmentData;

            _IsReadingFromEquipment = false;
		}

		#endregion

		#region Method_s
        /// <summary>
        /// When levelvalue is given, intervalvalue is ignored; otherwise the interval is tested,
        /// and both null gives false. Bounds are inclusive: with sub item 0 bounds 10 to 50, a
        /// level of 50 passes and 51 fails. The lookup is by index, so the level sub item must be
        /// at position 0 and the time sub item at position 1.
        /// </summary>
        public bool ValidateData(uint? levelvalue, uint? intervalvalue)
        {
            // The injection runs only when the list is empty; afterwards the item keeps those sub
            // items, so later calls skip the service lookup.
            if (this._SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Count() == 0)
            {
                // Si llega a no tener subitems de lField se los inyecto, de contrario no por si los subitems han sido actualizados x lField
                IConfigurationAtomService configurationAtomService = IoCFactory.Resolve<IConfigurationAtomService>(_EquipmentData.EquipmentName);
                ConfigurationAtom currentConfigurationAtom = configurationAtomService.FindConfigurationAtomById(_SelectedConfigurationAtomItem.ConfigurationAtom.Id);
                // Sub items are copied only from the non-hidden item whose Id matches the selected
                // item, inside a non-hidden atom; if nothing matches, the list stays empty.
                if (currentConfigurationAtom.ConfigurationAtomItems != null && !currentConfigurationAtom.IsHidden)
                {
                    for (int i = 0; i < currentConfigurationAtom.ConfigurationAtomItems.Count(); i++)
                    {
                        if (currentConfigurationAtom.ConfigurationAtomItems[i].ConfigurationAtomSubItems != null && !currentConfigurationAtom.ConfigurationAtomItems[i].IsHidden && currentConfigurationAtom.ConfigurationAtomItems[i].Id == _SelectedConfigurationAtomItem.Id)
                        {
                            int count = currentConfigurationAtom.ConfigurationAtomItems[i].ConfigurationAtomSubItems.Count();
                            for (int j = 0; j < count; j++)
                            {
                                this._SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Add(currentConfigurationAtom.ConfigurationAtomItems[i].ConfigurationAtomSubItems[j]);
                            }
                        }
                    }
                }
            }
            if (levelvalue != null)
            {
                if ((decimal?)levelvalue >= this._SelectedConfigurationAtomItem.ConfigurationAtomSubItems[0].Min && (decimal?)levelvalue <= this._SelectedConfigurationAtomItem.ConfigurationAtomSubItems[0].Max)
                {
                    return true;
                }
                return false;
            }
            else
                if (intervalvalue != null)
                {
                    if ((decimal?)intervalvalue >= this._SelectedConfigurationAtomItem.ConfigurationAtomSubItems[1].Min && (decimal?)intervalvalue <= this._SelectedConfigurationAtomItem.ConfigurationAtomSubItems[1].Max)
                    {
                        return true;
                    }
                    return false;
                }
        
            return false;
        }

        /// <summary>
        /// Assigns through the properties, so with IsReadingFromEquipment false each default is
        /// validated, flags UserUpdate and raises the update event, level first and then time. Here
        /// sub items are found by name rather than by index; if no sub item carries the expected
        /// name, FirstOrDefault returns null and reading Default throws NullReferenceException.
        /// </summary>
        public void LoadDefault()
        {
            this.LevelDemand = (uint)this._SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Name == General.IdentifierLDPLevel).FirstOrDefault().Default.Value;
            this.TimeDemand = (uint)this._SelectedConfigurationAtomItem.ConfigurationAtomSubItems.Where(x => x.Name == General.IdentifierLDPTime).FirstOrDefault().Default.Value;
        }

        /// <summary>
        /// Shows the status area, then updates only the icon of whichever value was passed, with
        /// level taking precedence; the update event is raised in every case, even when neither
        /// value is given.
        /// </summary>
        private void ChangeStatus(uint? levelvalue = null, uint? intervalue = null)
        {
            this.VisibilityStatus = System.Windows.Visibility.Visible;
            if (levelvalue != null)
            {
                // A value in range hides the level icon; the image path is still set to the
                // warning image, and the shared tooltip keeps whatever text it last had.
                if (this.ValidateData(levelvalue, intervalue))
                {
                    this.VisibilityImageStatusLevelDemand = System.Windows.Visibility.Hidden;
                    this.ImageStatusLevelDemand = "/SICom;component/Images/16x16/Warning.png";
                }
                else
                {
                    // Out of range: the tooltip, shared by both icons, gets the out-of-range
                    // message and the error icon is shown.
                    this.ToolTipImageStatus = Properties.Resources.MessageErrorSettingOutRange;
                    this.VisibilityImageStatusLevelDemand = System.Windows.Visibility.Visible;
                    this.ImageStatusLevelDemand = "/SICom;component/Images/16x16/Error.png";
                }
            }
            else
                if (intervalue != null)
                {
                    if (this.ValidateData(levelvalue, intervalue))
                    {
                        this.VisibilityImageStatusTimeDemand = System.Windows.Visibility.Hidden;
                        this.ImageStatusTimeDemand = "/SICom;component/Images/16x16/Warning.png";
                    }
                    else
                    {
                        this.ToolTipImageStatus = Properties.Resources.MessageErrorSettingOutRange;
                        this.VisibilityImageStatusTimeDemand = System.Windows.Visibility.Visible;
                        this.ImageStatusTimeDemand = "/SICom;component/Images/16x16/Error.png";
                    }
                }
            
            if (this.ConfigurationAtomSubItemItemUserUpdated != null)
            {
                this.ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
            }
        }
        #endregion

        #region IDataErrorInfo
        /// <summary>
        /// Returns null for every column name, so a binding that reads this indexer sees no error
        /// for any property.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string message = null;
                message = null;

                return message;
            }
        }
        #endregion
    }
}
