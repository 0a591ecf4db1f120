/*
 * Holds one numbered settings table: a collection of setting view models, kept sorted by Position,
 * that are added by name, removed by name or toggled in visibility by setting Id. Table number 0
 * is the general table, which starts collapsed and unchecked, while other tables start checked.
 * Each added setting gets a file setting model, either looked up in an opened file or created and
 * appended to the table's file model. Its update, range and drop-down events are re-raised with
 * this table as sender, and the header is shown while settings are present or visible.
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
    public class SettingsTableTemplateViewModel : ViewModelBase
    {
        private Visibility _VisibilityTable;
        private Visibility _VisibilityHeadTable = Visibility.Collapsed;
        private bool _IsChecked;
        private ObservableCollection<SettingsTableSettingTemplateViewModel> _Settings;
        private EquipmentData _EquipmentData;
        private int _Total;
        public event EventHandler UserUpdateSetting;
        public event EventHandler SettingInRange;
        public event EventHandler ErrorSettingOutRange;
        public event System.EventHandler DropDownOpen;
        public event System.EventHandler DropDownClose;

        public SettingsTableTemplateViewModel(int tableNumber, EquipmentData equipmentData, int total)
        {
            _Total = total;
            AllSettingsLoad = false;
            Id = tableNumber;
            _EquipmentData = equipmentData;
            Name = Resources.MessageInfoTable + " " + tableNumber;
            // Table 0 is the general table: it is collapsed and left unchecked, while every other
            // number sets IsChecked to true below.
            if (tableNumber == 0)
            {
                VisibilityTable = Visibility.Collapsed;
                IsGeneral = true;
            }
            else
            {
                IsGeneral = false;
            }
            _Settings = new ObservableCollection<SettingsTableSettingTemplateViewModel>();
            if (tableNumber != 0)
            {
                IsChecked = true;
            }
        }

        public int Id { get; private set; }

        public string Name { get; set; }

        public bool IsGeneral { get; set; }

        public Visibility VisibilityTable
        {
            get { return _VisibilityTable; }
            set { _VisibilityTable = value; RaisePropertyChanged("VisibilityTable"); }
        }

        public Visibility VisibilityHeadTable
        {
            get { return _VisibilityHeadTable; }
            set { _VisibilityHeadTable = value; RaisePropertyChanged("VisibilityHeadTable"); }
        }

        public bool IsChecked
        {
            get { return _IsChecked; }
            set { _IsChecked = value; RaisePropertyChanged("IsChecked"); }
        }

        public ObservableCollection<SettingsTableSettingTemplateViewModel> Settings
        {
            get { return _Settings; }
            set { _Settings = value; RaisePropertyChanged("Settings"); }
        }

       /// <summary>
       /// Total of changed items across all settings in this table.
       /// </summary>
       public int SettingsItemsToUpdate
        {
            get
            {
                return Settings.Sum(x => x.SettingsItemsToUpdate);
            }
        }

       /// <summary>
       /// Reset to false on construction and whenever a setting is unloaded.
       /// </summary>
       public bool AllSettingsLoad
       {
           get;
           private set;
       }

        /// <summary>
        /// Adds a setting view model under the given name if none exists; if one already exists, it
        /// is collapsed rather than toggled.
        /// </summary>
        public void LoadSettingsTableTemplateViewModel(string name, Setting selectedSetting, FileSettingTableModel fileSettingTableModel, bool openFile)
        {
            var stvm = _Settings.Where(x => x.Name == name).FirstOrDefault();
            if (stvm == null)
            {
                FileSettingModel fileSettingModel = null;
                if (openFile)
                {
                    // May yield null when the opened file has no entry for this Guid, in which
                    // case the setting view model creates no items.
                    fileSettingModel = fileSettingTableModel.Settings.Where(x => x.SettigId == selectedSetting.Guid).FirstOrDefault();
                }
                else
                {
                    // A new file gets an empty setting model, added to the table model so that the
                    // item file models created by the setting view model are stored with it; a
                    // null Guid throws.
                    fileSettingModel = new FileSettingModel();
                    fileSettingModel.SettigId = selectedSetting.Guid.Value;
                    fileSettingModel.Items = new List<FileSettingItemModel>();
                    fileSettingTableModel.Settings.Add(fileSettingModel);
                }
                stvm = new SettingsTableSettingTemplateViewModel(selectedSetting, _EquipmentData, fileSettingModel, openFile);
                stvm.UserUpdateSetting += ViewModel_SettingUserUpdateSetting;
                stvm.ErrorSettingOutRange += ViewModel_SettingOutRange;
                stvm.SettingInRange += ViewModel_SettingInRange;
                stvm.DropDownOpen += ViewModel_SettingItemDropDownOpen;
                stvm.DropDownClose += ViewModel_SettingItemDropDownClose;
                _Settings.Add(stvm);
                // Replaces the collection with a new instance sorted by Position, so positions 3
                // and 1 plus a newly added 2 become 1, 2, 3. The field is assigned directly, so
                // the explicit notification below is what makes bindings pick up the new instance.
                _Settings = new ObservableCollection<SettingsTableSettingTemplateViewModel>(_Settings.OrderBy(x => x.SelectedSetting.Position).ToList());
                RaisePropertyChanged("Settings");
                VisibilityHeadTable = Visibility.Visible;
            }
            else
            {
                stvm.VisibilitySetting = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Removes the first setting with that name and hides the header once the table is empty;
        /// unknown names change nothing.
        /// </summary>
        public void UnLoadSettingModel(string name)
        {
            var stvm = _Settings.Where(x => x.Name == name).FirstOrDefault();
            if (stvm != null)
            {
                _Settings.Remove(stvm);
                RaisePropertyChanged("Settings");
                if (_Settings.Count == 0)
                {
                    VisibilityHeadTable = Visibility.Collapsed;
                }
                AllSettingsLoad = false;
            }
        }

        public void CleanStatus()
        {
            foreach (var item in _Settings)
            {
                item.CleanStatus();
            }
        }

        /// <summary>
        /// Toggles the setting with the same Id, then shows the header only if at least one setting
        /// is Visible; for example, toggling the last visible one hides the header.
        /// </summary>
        public void ChangeVisibility(Setting selectedSetting)
        {
            var stvm = _Settings.Where(x => x.SelectedSetting.Id == selectedSetting.Id).FirstOrDefault();
            if (stvm != null)
            {
                stvm.ChangeVisibility();
            }
            stvm = Settings.Where(x => x.VisibilitySetting == Visibility.Visible).FirstOrDefault();
            if (stvm == null)
            {
                VisibilityHeadTable = Visibility.Collapsed;
            }
            else
            {
                VisibilityHeadTable = Visibility.Visible;
            }
        }

        /// <summary>
        /// The relays keep the child's arguments but make this table the sender, so listeners see
        /// which table raised the event.
        /// </summary>
        void ViewModel_SettingUserUpdateSetting(object sender, EventArgs e)
        {
            var handler = UserUpdateSetting;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        void ViewModel_SettingOutRange(object sender, EventArgs e)
        {
            var handler = ErrorSettingOutRange;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        void ViewModel_SettingInRange(object sender, EventArgs e)
        {
            var handler = SettingInRange;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Set false when a child setting reports a drop-down opening and true when one closes; the
        /// relayed events carry fresh EventArgs.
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
