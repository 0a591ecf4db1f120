/*
 * Groups the setting view models of one table. It creates each one on demand, routes equipment
 * read and write responses to them by name, and passes their events upward with the table as
 * sender. _Settings holds every loaded setting, sorted by Position. SettingsInTable is the subset
 * the view shows, and it is replaced when a setting finishes loading. Finished loads are counted
 * in SelectedSettingModel_LoadedSetting, which sets AllSettingsLoad and raises AllLoad.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Dalnonia.SICom.Presentation.Model
{
    public class CurveHelpTableCViewModel : ViewModelBase
    {
        #region Vars

        private bool _IsChecked;
        private ObservableCollection<CurveHelpSettingCViewModel> _Settings;
        private ObservableCollection<CurveHelpSettingCViewModel> _SettingsView;
        private EquipmentData _EquipmentData;
        private int _Total = 1;
        private int _AmountLoaded;

        #endregion

        #region Events

        public event EventHandler UserUpdateSetting;

        public event EventHandler AllLoad;

        public event EventHandler SettingInRange;

        public event EventHandler ErrorSettingOutRange;

        public event EventHandler TableSelected;

        #endregion

        #region Initialization

        public CurveHelpTableCViewModel(int tableNumber, EquipmentData equipmentData, int total)
        {
            AllSettingsLoad = false;
            Id = tableNumber;
            _EquipmentData = equipmentData;
            Name = Resources.MessageInfoTable + " " + tableNumber.ToString();
            IsGeneral = false;

            _Settings = new ObservableCollection<CurveHelpSettingCViewModel>();
            _SettingsView = new ObservableCollection<CurveHelpSettingCViewModel>();

            // Table 0 starts unchecked. Other tables are checked here, but no handler can be
            // attached to TableSelected inside the constructor, so this raises nothing.
            if (tableNumber != 0)
            {
                IsChecked = true;
            }
        }

        #endregion

        #region Properties

        public int Id { get; private set; }

        public string Name { get; set; }

        public bool IsGeneral { get; set; }

        public bool IsChecked
        {
            get
            {
                return _IsChecked;
            }
            set
            {
                _IsChecked = value;
                RaisePropertyChanged("IsChecked");

                // Only checking the table raises TableSelected; unchecking does not.
                if (value)
                {
                    EventHandler handler = TableSelected;
                    if (handler != null)
                    {
                        handler(this, new EventArgs());
                    }
                }
            }
        }

        public ObservableCollection<CurveHelpSettingCViewModel> SettingsInTable
        {
            get
            {
                return _SettingsView;
            }
            set
            {
                _SettingsView = value;
                RaisePropertyChanged("SettingsInTable");
            }
        }

        public int SettingsItemsToUpdate
        {
            get
            {
                // Sums pending item counts over the displayed settings only, not over every loaded
                // setting.
                return SettingsInTable.Sum(x => x.SettingsItemsToUpdate);
            }
        }

        public bool AllSettingsLoad { get; private set; }

        #endregion

        #region Methods

        public void LoadSettingModel(string name, Setting selectedSetting)
        {
            // Settings are matched by Name, so loading a name that already exists does not create
            // a duplicate; it turns on the busy indicator and collapses the existing one instead.
            var SelectedSettingModel = _Settings.Where(x => x.Name == name).FirstOrDefault();

            if (SelectedSettingModel == null)
            {
                FileSettingModel fileSettingModel = new FileSettingModel();
                fileSettingModel.SettigId = selectedSetting.Guid.Value;
                fileSettingModel.Items = new List<FileSettingItemModel>();

                SelectedSettingModel = new CurveHelpSettingCViewModel(selectedSetting, _EquipmentData);
                // All four event relays are attached before the setting is stored. _Settings is
                // then rebuilt as a new collection sorted by the setting's Position.
                SelectedSettingModel.LoadedSetting += new EventHandler(SelectedSettingModel_LoadedSetting);
                SelectedSettingModel.UserUpdateSetting += new EventHandler(SelectedSettingModel_UserUpdateSetting);
                SelectedSettingModel.ErrorSettingOutRange += new EventHandler(SelectedSettingModel_ErrorSettingOutRange);
                SelectedSettingModel.SettingInRange += new EventHandler(SelectedSettingModel_SettingInRange);

                _Settings.Add(SelectedSettingModel);
                _Settings = new ObservableCollection<CurveHelpSettingCViewModel>(_Settings.OrderBy(x => x.SelectedSetting.Position).ToList());
                RaisePropertyChanged("Settings");
            }
            else
            {
                SelectedSettingModel.IsSpin = true;
                SelectedSettingModel.VisibilitySetting = Visibility.Collapsed;
            }
        }

        public void UnLoadSettingModel(string name)
        {
            // Get and remove selected setting
            var selectedSetting = _Settings.Where(x => x.Name == name).FirstOrDefault();
            if (selectedSetting != null)
            {
                _Settings.Remove(selectedSetting);
                RaisePropertyChanged("Settings");

                // Removing a setting clears AllSettingsLoad, so a later completed load has to set
                // it again.
                AllSettingsLoad = false;
            }
        }

        /// <summary>
        /// Call from parent component with response from setting item
        /// </summary>
        public bool? UpdateSettingModel(string action, string name, string subname, CommandResponse response, FileSettingTableModel fileSettingTableModel)
        {
            // Returns null for reads and for unknown names; any other action returns the write
            // result of the matching setting. On a read, the import file's setting whose SettigId
            // equals the setting's Guid is passed along, or null when there is no file or no
            // match.
            bool? result = null;
            var SelectedSettingModel = _Settings.Where(x => x.Name == name).FirstOrDefault();

            if (SelectedSettingModel != null)
            {
                if (action == General.IdentifierRead)
                {
                    if (fileSettingTableModel == null)
                    {
                        SelectedSettingModel.UpdateSettingItemsRead(subname, response, null);
                    }
                    else
                    {
                        SelectedSettingModel.UpdateSettingItemsRead(subname, response, fileSettingTableModel.Settings.Where(x => x.SettigId == SelectedSettingModel.SelectedSetting.Guid).FirstOrDefault());
                    }
                }
                else
                {
                    result = SelectedSettingModel.UpdateSettingItemsWrite(subname, action, response);
                }
            }

            return result;
        }

        #endregion

        #region Private Methods

        private void SelectedSettingModel_UserUpdateSetting(object sender, EventArgs e)
        {
            // This relay and the two range relays below re-raise the child's event with the table
            // as sender and the original arguments unchanged.
            EventHandler handler = UserUpdateSetting;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void SelectedSettingModel_LoadedSetting(object sender, EventArgs e)
        {
            // Counts finished loads against _Total, which starts at 1. The first LoadedSetting
            // reaches the total, resets the counter, marks the table as loaded and shows only the
            // settings with the sender's name, then raises AllLoad.
            _AmountLoaded++;

            if (_Total == _AmountLoaded)
            {
                _AmountLoaded = 0;
                AllSettingsLoad = true;
                SettingsInTable = new ObservableCollection<CurveHelpSettingCViewModel>(_Settings.Where(x => x.Name == ((CurveHelpSettingCViewModel)sender).Name).ToList());

                EventHandler handler = AllLoad;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            else
            {
                AllSettingsLoad = false;
            }
        }

        private void SelectedSettingModel_ErrorSettingOutRange(object sender, EventArgs e)
        {
            EventHandler handler = ErrorSettingOutRange;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void SelectedSettingModel_SettingInRange(object sender, EventArgs e)
        {
            EventHandler handler = SettingInRange;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion
    }
}
