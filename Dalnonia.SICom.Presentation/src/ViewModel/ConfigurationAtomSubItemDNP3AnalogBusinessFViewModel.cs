/*
 * Holds the choice of one measure for an analog item of a configuration atom, from the equipment's
 * measures plus a leading N/A entry. The constructor builds the measure list and selects its first
 * entry while _IsReadingFromEquipment is still true. It then clears the flag, so only later
 * selections set UserUpdate and raise ConfigurationAtomSubItemItemUserUpdated. LoadMeasure,
 * LoadMeasureDNP3Analog and LoadDefault all select through the SelectedMeasure setter, so the same
 * flag decides whether they count as user edits. Drop-down changes reach listeners through the
 * open and close events.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.ComponentModel;
using System.Windows.Media.Animation;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationAtomSubItemDNP3AnalogBusinessFViewModel : ViewModelBase, IDataErrorInfo
    {
        private EquipmentData _EquipmentData;
        private ConfigurationAtomItem _SelectedConfigurationAtomItem;

        public event EventHandler ConfigurationAtomSubItemItemUserUpdated;
        public event EventHandler ConfigurationAtomSubItemDropDownOpen;
        public event EventHandler ConfigurationAtomSubItemDropDownClose;

        public ConfigurationAtomSubItemDNP3AnalogBusinessFViewModel(EquipmentData equpimentData, ConfigurationAtomItem selectedConfigurationAtomItem, bool offline)
        {
            // Offline use forces the item unlocked before the lock check below, so an offline
            // instance keeps its custom name and measure controls enabled.
            _Offline = offline;

            _SelectedConfigurationAtomItem = selectedConfigurationAtomItem;

            if(_Offline)
            {
                _Locked = false;
            }

            // UpdatePermission(false) runs only if _Locked is true at this point, and it disables
            // the custom name and measure controls.
            if (_Locked)
            {
                UpdatePermission(false);
            }

            // _EquipmentData must be assigned before LoadMeasureViewModels, which reads its
            // Measures list.
            _EquipmentData = equpimentData;
            LoadMeasureViewModels();

            // The flag is cleared only after the initial selection, so that selection is not
            // reported as a user update. From here on every SelectedMeasure assignment counts as
            // one, unless a caller sets IsReadingFromEquipment back to true.
            _IsReadingFromEquipment = false;
        }

        #region report
        /// <summary>
        /// Starts true so assignments made during construction are treated as loaded data rather
        /// than as user edits.
        /// </summary>
        private bool _IsReadingFromEquipment = true;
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
        #endregion

        #region addres
        private UInt32 _Address;
        public UInt32 Address
        {
            get
            {
                return _Address;
            }
            set
            {
                _Address = value;
                this.RaisePropertyChanged("Address");
            }
        }
        #endregion

        #region position
        private UInt16 _Position;
        public UInt16 PositionDNP3Analog
        {
            get
            {
                return _Position;
            }
            set
            {
                _Position = value;
                // Raises "PositionDNP3Analog", so a binding on the property name refreshes from
                // this notification.
                this.RaisePropertyChanged("PositionDNP3Analog");
            }
        }
        #endregion

        #region measure
        private ObservableCollection<ConfigurationMeasureBusinessFViewModel> _MeasureModels;
        public ObservableCollection<ConfigurationMeasureBusinessFViewModel> Measures
        {
            get
            {
                return _MeasureModels;
            }
            set
            {
                this.RaisePropertyChanged("Measures");
            }
        }
        #endregion

        #region measure sel

        private ConfigurationMeasureBusinessFViewModel _SelectedMeasure;

        public ConfigurationMeasureBusinessFViewModel SelectedMeasure
        {
            get { return _SelectedMeasure; }
            set
            {
                // While not reading from equipment, any assignment, even of null or of the measure
                // already selected, sets UserUpdate and fires the user-updated event before the
                // value is stored.
                if (!_IsReadingFromEquipment)
                {
                    UserUpdate = true;
                    ChangeStatus();
                }

               

                // A null value, such as an index lookup with no match, keeps the previous
                // selection but still raises the change notification.
                if (value != null)
                {
                    _SelectedMeasure = value;
                }
                this.RaisePropertyChanged("SelectedMeasure");
            }
        }
        /// <summary>
        /// Only this class sets it, and nothing here sets it back to false once a user update has
        /// happened.
        /// </summary>
        public bool UserUpdate { get; private set; }
        #endregion

        #region locked
        private bool _Locked;
        private bool _Offline;
        #endregion

        #region Updates
        private bool _IsCustomNameEnabled = true;
        public bool IsCustomNameEnabled
        {
            get 
            {
                return _IsCustomNameEnabled;
            }
            set
            {
                _IsCustomNameEnabled = value;
                this.RaisePropertyChanged("IsCustomNameEnabled");
            }
        }

        private bool _IsMeasureEnabled = true;
        public bool IsMeasureEnabled
        {
            get
            {
                return _IsMeasureEnabled;
            }
            set
            {
                _IsMeasureEnabled = value;
                this.RaisePropertyChanged("IsMeasureEnabled");
            }
        }
        #endregion

        #region IsDropDown

        private bool _IsDropDown;
        public bool IsDropDown
        {
            get
            {
                return _IsDropDown;
            }
            set
            {
                _IsDropDown = value;
                this.RaisePropertyChanged("IsDropDown");
                // Raises open or close on every assignment, even when the value has not changed.
                if (value)
                {
                    if (ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        ConfigurationAtomSubItemDropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (ConfigurationAtomSubItemDropDownClose != null)
                    {
                        ConfigurationAtomSubItemDropDownClose(this, new EventArgs());
                    }
                }
            }
        }
        #endregion

        #region IsDropDownItem

        private bool _IsDropDownItem;
        public bool IsDropDownItem
        {
            get
            {
                return _IsDropDownItem;
            }
            set
            {
                _IsDropDownItem = value;
                this.RaisePropertyChanged("IsDropDownItem");
                // Uses the same open and close events as IsDropDown and likewise fires on every
                // assignment.
                if (value)
                {
                    if (ConfigurationAtomSubItemDropDownOpen != null)
                    {
                        ConfigurationAtomSubItemDropDownOpen(this, new EventArgs());
                    }
                }
                else
                {
                    if (ConfigurationAtomSubItemDropDownClose != null)
                    {
                        ConfigurationAtomSubItemDropDownClose(this, new EventArgs());
                    }
                }
            }
        }
        #endregion

        #region Fix
        private Boolean _Fix = true;
        public Boolean Fix
        {
            get
            {
                return _Fix;
            }
            set
            {
                _Fix = value;
                this.RaisePropertyChanged("Fix");
            }
        }
        #endregion

        #region debug info

        private Visibility _VisibilityDebugInfo = Visibility.Collapsed;
        public Visibility VisibilityDebugInfo
        {
            get
            {
                return _VisibilityDebugInfo;
            }
            set
            {
                _VisibilityDebugInfo = value;
                this.RaisePropertyChanged("VisibilityDebugInfo");
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Picks the first measure whose Index equals index. With no match FirstOrDefault gives
        /// null, and the setter then keeps the current selection.
        /// </summary>
        public void LoadMeasure(UInt32 memory, UInt16 index)
        {
            SelectedMeasure = Measures.Where(x => x.Index == index).FirstOrDefault();           
                       
        }
        /// <summary>
        /// Does the same lookup as LoadMeasure, comparing an int index against each measure's
        /// Index.
        /// </summary>
        public void LoadMeasureDNP3Analog(int index)
        {
           SelectedMeasure = Measures.Where(x => x.Index == index).FirstOrDefault();
        }
        public void LoadDefault()
        {
            // Looks for the measure whose Id matches the atom item's DefaultStateOne; the N/A
            // entry was built with a null Id.
            ConfigurationMeasureBusinessFViewModel measure = _MeasureModels.Where(x => x.Id == _SelectedConfigurationAtomItem.DefaultStateOne).FirstOrDefault();

            // Without a match the index falls back to 0. For example, if DefaultStateOne names no
            // measure, this calls LoadMeasure(0, 0), which takes the first entry with Index 0, and
            // the N/A placeholder, created first with 0, is checked before any equipment measure.
            LoadMeasure(0, (UInt16) (measure == null ? 0 : measure.Index));
        }

        void UpdatePermission(Boolean enabled)
        {
            IsCustomNameEnabled = enabled;
            IsMeasureEnabled = enabled;           
        }

        /// <summary>
        /// Rebuilds the list: first the N/A placeholder with no Id, then one entry per equipment
        /// measure in the order of _EquipmentData.Measures.
        /// </summary>
        private void LoadMeasureViewModels()
        {
            _MeasureModels = new ObservableCollection<ConfigurationMeasureBusinessFViewModel>();

            _MeasureModels.Add(new ConfigurationMeasureBusinessFViewModel(Presentation.Properties.Resources.IdentifierNA, null, _EquipmentData, 0));

            foreach (Measure measureItem in _EquipmentData.Measures)
            {
                _MeasureModels.Add(new ConfigurationMeasureBusinessFViewModel(measureItem.Name, measureItem.Id, _EquipmentData, (UInt16) measureItem.Index.Value));
            }

            // The field is replaced directly rather than through the Measures setter, so the
            // notification has to be raised here.
            this.RaisePropertyChanged("Measures");
            // Selects the N/A placeholder, since it is always added first.
            SelectedMeasure = Measures.FirstOrDefault();
        }
        #endregion

        private void ChangeStatus()
        {
            // Fires only when a handler is attached.
            if (ConfigurationAtomSubItemItemUserUpdated != null)
            {
                ConfigurationAtomSubItemItemUserUpdated(this, new EventArgs());
            }
        }

        #region error provider

        public string Error
        {
            get { throw new NotImplementedException(); }
        }

        public string this[string columnName]
        {
            // Returns null for every column, which IDataErrorInfo treats as no validation error.
            get
            {
                String result = null;

                return result;
            }
        }
        #endregion
    }

}
