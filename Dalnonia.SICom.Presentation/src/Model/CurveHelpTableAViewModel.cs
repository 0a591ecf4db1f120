/*
 * Keeps the curve help settings loaded into one numbered table and exposes the most recently
 * loaded one for display. LoadSettingModel creates a CurveHelpSettingAViewModel for each distinct
 * name, subscribes to its events and keeps _Settings ordered by the setting's Position.
 * UpdateSettingModel routes read or write responses to the setting with the given name. When a
 * setting reports it has loaded, SettingsInTable is rebuilt and AllLoad is raised; in-range,
 * out-of-range and user-update events from settings are re-raised with the table as sender.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Infrastructure.Resources;

namespace Dalnonia.SICom.Presentation.Model
{
    public class CurveHelpTableAViewModel : ViewModelBase
    {
        #region Attribute_s

        private bool _IsChecked;
        /// <summary>
        /// Every setting created for this table; names are unique because LoadSettingModel only
        /// adds a name that is not already present.
        /// </summary>
        private ObservableCollection<CurveHelpSettingAViewModel> _Settings;
        /// <summary>
        /// What the view binds to; it is replaced only when a setting finishes loading, so it can
        /// lag behind _Settings.
        /// </summary>
        private ObservableCollection<CurveHelpSettingAViewModel> _SettingsView;
        private EquipmentData _EquipmentData;

        /// <summary>
        /// With _Total fixed at 1 in the constructor, each LoadedSetting moves _AmountLoaded from 0
        /// to 1, which matches _Total and resets it to 0, so every load completes the table.
        /// </summary>
        private int _Total;
        private int _AmountLoaded;
        
        #endregion

        #region Event_s

        public event EventHandler UserUpdateSetting;
        public event EventHandler AllLoad;

        public event EventHandler SettingInRange;
        public event EventHandler ErrorSettingOutRange;

        public event EventHandler TableSelected;
        
        #endregion

        #region Constructor
        public CurveHelpTableAViewModel(int tableNumber, EquipmentData equipmentData, int total)
        {
            _Total = 1;
            this.AllSettingsLoad = false;
            this.Id = tableNumber;
            _EquipmentData = equipmentData;
            // For table 3 the name is the MessageInfoTable resource text followed by a space and
            // 3.
            this.Name = Resources.MessageInfoTable + " " + tableNumber.ToString();
            this.IsGeneral = false;

            _Settings = new ObservableCollection<CurveHelpSettingAViewModel>();
            _SettingsView = new ObservableCollection<CurveHelpSettingAViewModel>();

            // Table 0 stays unchecked. For other numbers, setting IsChecked raises TableSelected,
            // but no handler can be attached yet inside the constructor, so only the field and the
            // property change notification result.
            if (tableNumber != 0)
            {
                this.IsChecked = true;
            }
        }
        
        #endregion

        #region Propertie_s
        public int Id { get; private set; }
        public string Name { get; set; }
        public bool IsGeneral { get; set; }

        /// <summary>
        /// Checking, but not unchecking, raises TableSelected after the property change
        /// notification.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _IsChecked;
            }
            set
            {
                _IsChecked = value;
                this.RaisePropertyChanged("IsChecked");
                if (value)
                {
                    if (this.TableSelected != null)
                    {
                        this.TableSelected(this, new EventArgs());
                    }
                }
            }
        }

        public ObservableCollection<CurveHelpSettingAViewModel> SettingsInTable
        {
            get 
            {
                return _SettingsView;
            }

            set 
            { 
                _SettingsView = value;
                this.RaisePropertyChanged("SettingsInTable");
            }
        }
        /// <summary>
        /// Sums only over the displayed settings in SettingsInTable, not over every setting in
        /// _Settings.
        /// </summary>
        public int SettingsItemsToUpdate
        { 
            get
            {
                return (from x in this.SettingsInTable
                        select x.SettingsItemsToUpdate).Sum();
            }
        }    
        
        public bool AllSettingsLoad { get; private set; }
        #endregion

        #region Method_s

        /// <summary>
        /// A name already present is not recreated; that setting is set spinning and collapsed
        /// instead.
        /// </summary>
        public void LoadSettingModel(string name, Setting selectedSetting)
        {
            CurveHelpSettingAViewModel setting = _Settings.Where(x => x.Name == name).FirstOrDefault();
            if (setting == null)
            {
                FileSettingModel fileSettingModel = new FileSettingModel();
                fileSettingModel.SettigId = selectedSetting.Guid.Value;
                fileSettingModel.Items = new System.Collections.Generic.List<FileSettingItemModel>();

                setting = new CurveHelpSettingAViewModel(selectedSetting, _EquipmentData);
                setting.LoadedSetting += new EventHandler(this.SelectedSettingModel_LoadedSetting);
                setting.UserUpdateSetting += new EventHandler(this.SelectedSettingModel_UserUpdateSetting);
                setting.ErrorSettingOutRange += new EventHandler(this.SelectedSettingModel_ErrorSettingOutRange);
                setting.SettingInRange += new EventHandler(this.SelectedSettingModel_SettingInRange);

                _Settings.Add(setting);

                // Re-sorts after each addition by building a new collection ordered by
                // SelectedSetting.Position.
                _Settings = new ObservableCollection<CurveHelpSettingAViewModel>(_Settings.OrderBy(x => x.SelectedSetting.Position).ToList());
                
                this.RaisePropertyChanged("Settings");
            }
            else
            {
                setting.IsSpin = true;
                setting.VisibilitySetting = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Removes by name and clears AllSettingsLoad; SettingsInTable keeps its contents until the
        /// next LoadedSetting rebuilds it.
        /// </summary>
        public void UnLoadSettingModel(string name)
        {
            CurveHelpSettingAViewModel setting = _Settings.Where(x => x.Name == name).FirstOrDefault();
            if (setting != null)
            {
                _Settings.Remove(setting);
                this.RaisePropertyChanged("Settings");
                this.AllSettingsLoad = false;
            }
        }
        
        /// <summary>
        /// Returns null for reads and for a name with no loaded setting; only a write returns the
        /// setting's own result. A read passes along the file setting whose SettigId equals the
        /// setting's Guid, or null when there is no file table or no match.
        /// </summary>
        public bool? UpdateSettingModel(string action, string name, string subname, CommandResponse response, FileSettingTableModel fileSettingTableModel)
        {
            bool? temp = null;
            CurveHelpSettingAViewModel selectedSettingModel = _Settings.Where(x => x.Name == name).FirstOrDefault();
            if (selectedSettingModel != null)
            {
                if (action == General.IdentifierRead)
                {
                    if (fileSettingTableModel == null)
                    {
                        selectedSettingModel.UpdateSettingItemsRead(subname, response, null);
                    }
                    else
                    {
                        selectedSettingModel.UpdateSettingItemsRead(subname, response, fileSettingTableModel.Settings.Where(x => x.SettigId == selectedSettingModel.SelectedSetting.Guid).FirstOrDefault());
                    }
                }
                else
                {
                    temp = selectedSettingModel.UpdateSettingItemsWrite(subname, action, response);
                }
            }

            return temp;
        }
        #endregion

        #region Internal Events
        void SelectedSettingModel_UserUpdateSetting(object sender, EventArgs e)
        {
            if (this.UserUpdateSetting != null)
            {
                this.UserUpdateSetting(this, e);
            }
        }

        /// <summary>
        /// LoadSettingModel keeps names unique, so filtering _Settings by the sender's name yields
        /// only the sender. SettingsInTable therefore shows just the setting that finished loading,
        /// and AllSettingsLoad becomes true.
        /// </summary>
        void SelectedSettingModel_LoadedSetting(object sender, EventArgs e)
        {
            _AmountLoaded++;
            if (_Total == _AmountLoaded)
            {
                _AmountLoaded = 0;
                this.AllSettingsLoad = true;

                this.SettingsInTable = new ObservableCollection<CurveHelpSettingAViewModel>((from x in this._Settings where x.Name == ((CurveHelpSettingAViewModel)sender).Name select x).ToList());

                if (this.AllLoad != null)
                {
                    this.AllLoad(this, e);
                }
            }
            else
            {
                this.AllSettingsLoad = false;

            }
        }

        private void SelectedSettingModel_ErrorSettingOutRange(object sender, EventArgs e)
        {
            if (this.ErrorSettingOutRange != null)
            {
                this.ErrorSettingOutRange(this, e);
            }
        }

        private void SelectedSettingModel_SettingInRange(object sender, EventArgs e)
        {
            if (this.SettingInRange != null)
            {
                this.SettingInRange(this, e);
            }
        }
        #endregion
    }
}
