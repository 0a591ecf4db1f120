/*
 * Keeps the setting view models of one numbered table, creates them on demand, routes read and
 * write command responses to them by name, and re-raises their events with the table as sender.
 * UpdateSettingModel reaches a setting only after LoadSettingModel has added it under that name.
 * Unknown names are ignored. Each child's LoadedSetting event counts toward _Total. When the count
 * reaches it, SettingsInTable is rebuilt from the full list and AllLoad is raised. The full list
 * (_Settings) and the displayed list (SettingsInTable) are separate collections.
 */
using Dalnonia.SICom.App.Engine.Dto;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Dalnonia.SICom.Presentation.Model
{
    public class CurveHelpTableBViewModel : Core.ViewModelBase
    {
        #region Event

        public event EventHandler UserUpdateSetting;

        public event EventHandler AllLoad;
        public event EventHandler SettingInRange;
        public event EventHandler ErrorSettingOutRange;
        public event EventHandler TableSelected;

        #endregion

        #region Propiedades Genericas

        public int Id { get; private set; }
        /// <summary>
        /// Starts at 1 and is never reassigned in this class, so each LoadedSetting event completes
        /// the count.
        /// </summary>
        private int _Total = 1;

        /// <summary>
        /// Counts LoadedSetting events since the last completion and goes back to 0 when it reaches
        /// _Total.
        /// </summary>
        private int _AmountLoaded = 0;
        public string Name { get; set; }
        public bool IsGeneral { get; set; }

        private bool _IsChecked;

        public bool IsChecked
        {
            get { return _IsChecked; }
            set 
            {
                _IsChecked = value;
                RaisePropertyChanged("IsChecked");

                // Only setting true raises TableSelected. The constructor's assignment raises
                // nothing because no handler can be attached yet.
                if (value && TableSelected != null)
                    TableSelected(this, new EventArgs());
            }
        }


        /// <summary>
        /// Holds every loaded setting, ordered by SelectedSetting.Position. The bound _SettingsView
        /// is filled from it only when loading completes.
        /// </summary>
        private ObservableCollection<CurveHelpSettingBViewModel> _Settings;
        private ObservableCollection<CurveHelpSettingBViewModel> _SettingsView;

        private EquipmentData _EquipmentData;

        public ObservableCollection<CurveHelpSettingBViewModel> SettingsInTable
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
                // Sums over the displayed settings only, not the full list. An empty view gives 0.
                return SettingsInTable.Sum(x => x.SettingsItemsToUpdate);
            }
        }

        public bool AllSettingsLoad
        {
            get;
            private set;
        }

        #endregion

        #region Constructor
        public CurveHelpTableBViewModel(int tableNumber, EquipmentData equipmentData, int total)
        {
            Id = tableNumber;
            _EquipmentData = equipmentData;
            Name = Properties.Resources.MessageInfoTable + " " + tableNumber;
            IsGeneral = false;
            _Settings = new ObservableCollection<CurveHelpSettingBViewModel>();
            _SettingsView = new ObservableCollection<CurveHelpSettingBViewModel>();
            // Table 0 starts unchecked, and any other number starts checked.
            if (tableNumber != 0) { IsChecked = true; }
        }

        #endregion

        #region Metodos Genericos
        public void LoadSettingModel(string name, Domain.Equipment.Entities.Setting selectedSetting)
        {
            // Names act as keys here: the first setting with a matching name is used.
            var settingModel = _Settings.Where(x => x.Name == name).FirstOrDefault();
            if (settingModel == null)
            {
                var fileSettingModel = new FileModel.FileSettingModel(); 
                fileSettingModel.SettigId = selectedSetting.Guid.Value; 
                fileSettingModel.Items = new List<FileModel.FileSettingItemModel>();

                settingModel = new CurveHelpSettingBViewModel(selectedSetting, _EquipmentData);
                settingModel.LoadedSetting += SelectedSettingModel_LoadedSetting;
                settingModel.UserUpdateSetting += SelectedSettingModel_UserUpdateSetting;
                settingModel.ErrorSettingOutRange += SelectedSettingModel_ErrorSettingOutRange;
                settingModel.SettingInRange += SelectedSettingModel_SettingInRange;
                _Settings.Add(settingModel);
                // Rebuilding sorted by Position keeps the order independent of load order, so
                // positions 3 then 1 yield [1, 3]. The field then points to a new instance, and
                // holders of the old collection miss later changes.
                _Settings = new ObservableCollection<CurveHelpSettingBViewModel>(_Settings.OrderBy(x => x.SelectedSetting.Position).ToList());
                RaisePropertyChanged("Settings");
            }
            else
            {
                // A name that is already loaded gets no new model. The existing one is set
                // spinning and hidden.
                settingModel.IsSpin = true;
                settingModel.VisibilitySetting = Visibility.Collapsed;
            }
        }

        public void UnLoadSettingModel(string name)
        {
            var setting = _Settings.Where(x => x.Name == name).FirstOrDefault();
            if (setting != null)
            {
                _Settings.Remove(setting);
                RaisePropertyChanged("Settings");
                // After a removal the loaded set no longer counts as complete.
                this.AllSettingsLoad = false;
            }
        }

        public bool? UpdateSettingModel(string action, string name, string subname, CommandResponse response, FileModel.FileSettingTableModel fileSettingTableModel)
        {
            // Stays null when the name is unknown or the action is a read. Only the write path
            // returns the setting's own result.
            bool? result = null;
            var selectedSettingModel = _Settings.Where(x => x.Name == name).FirstOrDefault();

            if (selectedSettingModel != null)
            {
                if (action == Infrastructure.Resources.General.IdentifierRead)
                {
                    // Without a table file model the read gets null. Otherwise it gets the file
                    // entry whose SettigId equals the setting's Guid, or null if no entry matches.
                    if (fileSettingTableModel == null) selectedSettingModel.UpdateSettingItemsRead(subname, response, null);

                    else selectedSettingModel.UpdateSettingItemsRead(subname, response, fileSettingTableModel.Settings.Where(x => x.SettigId == selectedSettingModel.SelectedSetting.Guid).FirstOrDefault());
                }
                else result = selectedSettingModel.UpdateSettingItemsWrite(subname, action, response);
            }

            return result;
        }
        #endregion

        #region Eventos

        /// <summary>
        /// Re-raises with this table as sender and keeps the original arguments, so listeners can
        /// tell which table the event came from.
        /// </summary>
        void SelectedSettingModel_UserUpdateSetting(object sender, EventArgs e)
        {
            if (UserUpdateSetting != null) 
                UserUpdateSetting(this, e); 
        }

        void SelectedSettingModel_LoadedSetting(object sender, EventArgs e)
        {
            _AmountLoaded++;
            // With _Total at 1, the count goes from 0 to 1, matches, and is reset to 0 before
            // AllLoad is raised.
            if (_Total == _AmountLoaded)
            {
                _AmountLoaded = 0;
                AllSettingsLoad = true;
                // The view is replaced by the settings in _Settings that share the sender's name,
                // not by the whole list.
                SettingsInTable = new ObservableCollection<CurveHelpSettingBViewModel>(_Settings.Where(x => x.Name == ((CurveHelpSettingBViewModel)sender).Name).ToList());
                if (AllLoad != null)
                    AllLoad(this, e);
            }
            else
            {
                AllSettingsLoad = false;
            }
        }

        void SelectedSettingModel_ErrorSettingOutRange(object sender, EventArgs e)
        {
            if (ErrorSettingOutRange != null)
                ErrorSettingOutRange(this, e);
        }

        void SelectedSettingModel_SettingInRange(object sender, EventArgs e)
        {
            if (SettingInRange != null)
                SettingInRange(this, e);
        }
        #endregion
    }
}
