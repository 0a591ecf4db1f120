/*
 * Builds the view model for one setting in a settings table. It gathers the setting's items from
 * the equipment data, wraps each item in an item view model tied to a file item model, and relays
 * the items' events upward. Permission changes from an item are routed back down to the sibling
 * item with the matching Id. Update, range and drop-down events are re-raised with this object as
 * sender, and Fix mirrors whether a child drop-down is open.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class SettingsTableSettingTemplateViewModel : ViewModelBase
    {
        private ObservableCollection<SettingsTableSettingItemTemplateViewModel> _SettingItems;
        private Visibility _VisibilitySetting = Visibility.Collapsed;
        private EquipmentData _EquipmentData;
        private bool _IsExpanded = true;
        public event EventHandler UserUpdateSetting;
        public event EventHandler SettingInRange;
        public event EventHandler ErrorSettingOutRange;
        public event System.EventHandler DropDownOpen;
        public event System.EventHandler DropDownClose;

        public SettingsTableSettingTemplateViewModel(Setting setting, EquipmentData equipmentData, FileSettingModel fileSettingModel, bool openFile)
        {
            _EquipmentData = equipmentData;
            Name = setting.Name;
            SelectedSetting = setting;
            _SettingItems = new ObservableCollection<SettingsTableSettingItemTemplateViewModel>();
            // Loading comes first, so CheckRelations below runs over the complete, already wired
            // item list, and any permission event raised then can reach its sibling through
            // ViewModel_SettingItemPermissionUpdateSetting.
            LoadSettingItems(fileSettingModel, openFile);
            foreach (SettingsTableSettingItemTemplateViewModel item in _SettingItems)
            {
                if (item.SelectedSettingItem.SettingItemEnum != null)
                {
                    item.CheckRelations();
                }
            }
        }

        public Visibility VisibilitySetting
        {
            get { return _VisibilitySetting; }
            set { _VisibilitySetting = value; RaisePropertyChanged("VisibilitySetting"); }
        }

        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set { _IsExpanded = value; RaisePropertyChanged("IsExpanded"); }
        }

        public string Name { get; private set; }

        public ObservableCollection<SettingsTableSettingItemTemplateViewModel> SettingItems
        {
            get { return _SettingItems; }
            set { _SettingItems = value; RaisePropertyChanged("SettingItems"); }
        }

        public Dalnonia.SICom.Domain.Equipment.Entities.Setting SelectedSetting { get; private set; }

        public int SettingsItemsToUpdate
        {
            get
            {
                return SettingItems.Where(x => x.UserUpdate).Count();
            }
        }

       

        /// <summary>
        /// Collects the non-curve items of the selected setting, prepends every item of each
        /// non-main setting with the same name, and creates one item view model per distinct Id in
        /// Position order. Throws if the selected Id is missing from the equipment data.
        /// </summary>
        private void LoadSettingItems(FileSettingModel fileSettingModel, bool openFile)
        {
            Setting setting;
            var settingItems = new List<SettingItem>();
            // The service is resolved per equipment name and used only when a sibling setting's Id
            // is not found in the equipment data.
            var settingService = IoCFactory.Resolve<ISettingService>(_EquipmentData.EquipmentName);
            setting = _EquipmentData.Settings.Where(x => x.Id == SelectedSetting.Id).FirstOrDefault();
            settingItems.InsertRange(0, setting.SettingItems.Where(x => !x.CurveUsed).ToList());
            // If the selected setting is itself non-main, it appears here again unfiltered, so its
            // items can be listed twice; the Id check below keeps only one view model per Id.
            foreach (Setting item in _EquipmentData.Settings.Where(x => x.Name == SelectedSetting.Name).Where(x => !x.Main).ToList())
            {
                setting = _EquipmentData.Settings.Where(x => x.Id == item.Id).FirstOrDefault();
                if (setting == null)
                {
                    setting = settingService.FindSettingById(item.Id);
                }
                settingItems.InsertRange(0, setting.SettingItems);
            }

            FileSettingItemModel fileSettingItemModel = null;
            // OrderBy is stable, so equal positions keep list order. For example, selected items A
            // at position 2 and B at position 1, plus a sibling item C at position 1, give the
            // list C, A, B and the order C, B, A.
            foreach (SettingItem item in settingItems.OrderBy(x => x.Position))
            {
                // Skips an item whose Id already has a view model, so for duplicate Ids the first
                // one in this order is kept.
                var ssvm = _SettingItems.Where(x => x.Id == item.Id).FirstOrDefault();
                if (ssvm == null)
                {
                    if (openFile)
                    {
                        // When opening a file without a setting model, no view model is created
                        // and the item is left out; an item with no matching Guid gets a null file
                        // item.
                        if (fileSettingModel != null)
                        {
                            fileSettingItemModel = fileSettingModel.Items.Where(x => x.SettigItemId == item.Guid).FirstOrDefault();
                            ssvm = new SettingsTableSettingItemTemplateViewModel(item, fileSettingItemModel, openFile);
                        }
                    }
                    else
                    {
                        // For a new file, each item gets a fresh file item keyed by its Guid and
                        // appended to fileSettingModel.Items, which must therefore be non-null; a
                        // null Guid throws here.
                        fileSettingItemModel = new FileSettingItemModel();
                        fileSettingItemModel.SettigItemId = item.Guid.Value;
                        ssvm = new SettingsTableSettingItemTemplateViewModel(item, fileSettingItemModel, openFile);
                        fileSettingModel.Items.Add(fileSettingItemModel);
                    }
                    if (ssvm != null)
                    {
                        // All six events are wired before the item is added to the list.
                        ssvm.UserUpdateSetting += ViewModel_SettingItemUserUpdateSetting;
                        ssvm.PermissionUpdateSetting += ViewModel_SettingItemPermissionUpdateSetting;
                        ssvm.SettingInRange += ViewModel_SettingItemInRange;
                        ssvm.ErrorSettingOutRange += ViewModel_SettingItemOutRange;
                        ssvm.DropDownOpen += ViewModel_SettingItemDropDownOpen;
                        ssvm.DropDownClose += ViewModel_SettingItemDropDownClose;
                        _SettingItems.Add(ssvm);
                        RaisePropertyChanged("SettingItems");
                    }
                }
            }

            // The setting becomes visible after loading, even when no items were added.
            VisibilitySetting = Visibility.Visible;
        }

        public void CleanStatus()
        {
            foreach (var item in _SettingItems)
            {
                item.CleanStatus();
            }
        }

        /// <summary>
        /// Any value other than Collapsed, including Hidden, switches to Collapsed.
        /// </summary>
        public void ChangeVisibility()
        {
            if (VisibilitySetting == Visibility.Collapsed)
            {
                VisibilitySetting = Visibility.Visible;
            }
            else
            {
                VisibilitySetting = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Re-raises with this view model as sender and the original arguments; the range relays
        /// below follow the same pattern.
        /// </summary>
        void ViewModel_SettingItemUserUpdateSetting(object sender, EventArgs e)
        {
            var handler = UserUpdateSetting;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Routes the permission change to the item whose Id matches e.Id, ignoring ids not present
        /// in this setting.
        /// </summary>
        void ViewModel_SettingItemPermissionUpdateSetting(object sender, SettingEventArgs e)
        {
            var ssivm = _SettingItems.Where(x => x.Id == e.Id).FirstOrDefault();
            if (ssivm != null)
            {
                ssivm.UpdatePermission(e.Enabled);
            }
        }

        void ViewModel_SettingItemInRange(object sender, EventArgs e)
        {
            var handler = SettingInRange;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        void ViewModel_SettingItemOutRange(object sender, EventArgs e)
        {
            var handler = ErrorSettingOutRange;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Set false when a child drop-down opens and true when one closes; the relayed events
        /// carry fresh EventArgs.
        /// </summary>
        private bool _Fix = true;
        public bool Fix
        {
            get { return _Fix; }
            set
            {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }

        private void ViewModel_SettingItemDropDownOpen(object sender, EventArgs e)
        {
            Fix = false;
            var handler = DropDownOpen;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }


        private void ViewModel_SettingItemDropDownClose(object sender, EventArgs e)
        {
            Fix = true;
            var handler = DropDownClose;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

    }
}
