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

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// One setting of a settings table read from the connected equipment: builds an item view
    /// model per setting item and forwards their edit, load, range and drop-down events upward
    /// with itself as sender.
    /// </summary>
    public class SettingViewModel : ViewModelBase
    {
        #region Fields
        private ObservableCollection<SettingItemViewModel> _SettingItems;
        private Visibility _VisibilitySetting = Visibility.Collapsed;
        private bool _IsSpin = true;
        private bool _IsExpanded = true;
        private bool _Fix = true;
        private EquipmentData _EquipmentData;
        private RelayCommand _CloseSettingCommand;
        #endregion

        #region Events
        public event EventHandler UserUpdateSetting;
        public event EventHandler LoadedSetting;
        public event EventHandler SettingInRange;
        public event EventHandler ErrorSettingOutRange;
        public event EventHandler DropDownOpen;
        public event EventHandler DropDownClose;
        public event EventHandler<SettingEventArgs> SettingClose;
        #endregion

        #region Constructor
        /// <summary>
        /// The name is the key the table looks the setting up by; it may differ from the setting's
        /// own name (general settings are shown under their translated name).
        /// </summary>
        public SettingViewModel(string name, Setting setting, EquipmentData equipmentData)
        {
            _EquipmentData = equipmentData;
            this.Name = name;
            this.SelectedSetting = setting;
            _SettingItems = new ObservableCollection<SettingItemViewModel>();
            LoadSettingItems();
        }
        #endregion

        #region Properties
        public Visibility VisibilitySetting
        {
            get { return _VisibilitySetting; }
            set
            {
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

        public bool IsSpin
        {
            get { return _IsSpin; }
            set
            {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Cleared while any item's drop-down is open and set again on close.
        /// </summary>
        public bool Fix
        {
            get { return _Fix; }
            set
            {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }

        public string Name { get; private set; }

        public string NameTranslated
        {
            get { return SelectedSetting.NameTranslated; }
        }

        public Setting SelectedSetting { get; private set; }

        public ObservableCollection<SettingItemViewModel> SettingItems
        {
            get { return _SettingItems; }
            set
            {
                _SettingItems = value;
                RaisePropertyChanged("SettingItems");
            }
        }

        /// <summary>
        /// Counts items flagged as edited by the user; the send operation uses it.
        /// </summary>
        public int SettingsItemsToUpdate
        {
            get { return SettingItems.Where(x => x.UserUpdate == true).Count(); }
        }

        /// <summary>
        /// Closing a setting only asks the owner to deselect its node; the owner removes it.
        /// </summary>
        public RelayCommand CloseSettingCommand
        {
            get
            {
                if (_CloseSettingCommand == null) _CloseSettingCommand = new RelayCommand(x => CloseSetting());
                return _CloseSettingCommand;
            }
        }
        #endregion

        #region Load
        /// <summary>
        /// Merges the main setting's items with every non-main setting of the same name, then
        /// creates one item view model per item id in Position order.
        /// </summary>
        private void LoadSettingItems()
        {
            Setting setting;
            List<SettingItem> settingItems = new List<SettingItem>();
            settingItems.InsertRange(0, this.SelectedSetting.SettingItems);
            foreach (Setting item in _EquipmentData.Settings.Where(x => x.Name == this.SelectedSetting.Name).Where(x => x.Main == false).ToList())
            {
                // A setting not present in the equipment data falls back to the setting service
                // resolved for this equipment name.
                setting = this._EquipmentData.Settings.Where(x => x.Id == item.Id).FirstOrDefault();

                if (setting == null)
                {
                    setting = IoCFactory.Resolve<ISettingService>(_EquipmentData.EquipmentName).FindSettingById(item.Id);
                }

                settingItems.InsertRange(0, setting.SettingItems);
            }

            foreach (SettingItem item in settingItems.OrderBy(x => x.Position))
            {
                // Items are matched by Id, so an item appearing in more than one setting gets only
                // one view model and one set of event subscriptions.
                SettingItemViewModel sivm = this._SettingItems.Where(x => x.Id == item.Id).FirstOrDefault();

                if (sivm == null)
                {
                    sivm = new SettingItemViewModel(item);
                    sivm.UserUpdateSetting += Model_UserUpdateSetting;
                    sivm.LoadedItem += Model_LoadedItem;
                    sivm.PermissionUpdateSetting += Model_PermissionUpdateSetting;
                    sivm.SettingInRange += Model_SettingInRange;
                    sivm.ErrorSettingOutRange += Model_ErrorSettingOutRange;
                    sivm.DropDownOpen += Model_DropDownOpen;
                    sivm.DropDownClose += Model_DropDownClose;
                    this._SettingItems.Add(sivm);
                    RaisePropertyChanged("SettingItems");
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Updates the item whose name matches with the value read from the equipment; with a file
        /// model the file value is imported after the read.
        /// </summary>
        public void UpdateSettingItemsRead(string name, CommandResponse response, FileSettingModel fileSettingModel)
        {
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
        /// Write and confirm replies ("W", "C") update the matching item; any other action, or a
        /// name with no matching item, returns null.
        /// </summary>
        public bool? UpdateSettingItemsWrite(string name, string action, CommandResponse response)
        {
            bool? succes = null;
            var model = _SettingItems.Where(x => x.ItemName == name).FirstOrDefault();
            if (model != null)
            {
                switch (action)
                {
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
        private void CloseSetting()
        {
            EventHandler<SettingEventArgs> handler = this.SettingClose;
            if (handler != null)
            {
                handler(this, new SettingEventArgs(SelectedSetting.Id, false));
            }
        }

        /// <summary>
        /// The setting is shown once every item has been read.
        /// </summary>
        void Model_LoadedItem(object sender, EventArgs e)
        {
            var item = this._SettingItems.Where(x => x.IsLoaded == false).FirstOrDefault();
            if (item == null)
            {
                this.IsSpin = false;
                this.VisibilitySetting = Visibility.Visible;

                EventHandler evt = this.LoadedSetting;
                if (evt != null)
                {
                    evt(this, e);
                }
            }
        }

        void Model_UserUpdateSetting(object sender, EventArgs e)
        {
            EventHandler eh = this.UserUpdateSetting;
            if (eh != null)
            {
                eh(this, e);
            }
        }

        /// <summary>
        /// The item is looked up by the Id in the event args rather than by sender, so the
        /// permission change applies to the item the rule names.
        /// </summary>
        void Model_PermissionUpdateSetting(object sender, SettingEventArgs e)
        {
            var item = this._SettingItems.Where(x => x.Id == e.Id).FirstOrDefault();
            if (item != null)
            {
                item.UpdatePermission(e.Enabled);
            }
        }

        void Model_SettingInRange(object sender, EventArgs e)
        {
            EventHandler eh = this.SettingInRange;
            if (eh != null)
            {
                eh(this, e);
            }
        }

        void Model_ErrorSettingOutRange(object sender, EventArgs e)
        {
            EventHandler eh = this.ErrorSettingOutRange;
            if (eh != null)
            {
                eh(this, e);
            }
        }

        void Model_DropDownOpen(object sender, EventArgs e)
        {
            Fix = false;
            EventHandler eh = this.DropDownOpen;
            if (eh != null)
            {
                eh(this, new EventArgs());
            }
        }

        void Model_DropDownClose(object sender, EventArgs e)
        {
            Fix = true;
            EventHandler eh = this.DropDownClose;
            if (eh != null)
            {
                eh(this, new EventArgs());
            }
        }
        #endregion
    }
}
