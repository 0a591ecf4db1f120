/*
 * Models one numbered settings table: settings are added or removed by name, kept sorted by
 * position, and updated from engine read and write replies. The table subscribes to each setting
 * it adds. It passes on that setting's edit, range, close and drop-down events with the table as
 * sender, and recounts loaded settings each time one loads. The load count compares the settings
 * no longer spinning with the expected total given at construction, which sets AllSettingsLoad and
 * raises AllLoad. The header stays collapsed while the table has no settings, and Fix is cleared
 * while a setting's drop-down is open.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// One numbered settings table of the connected equipment; table 0 is the general table,
    /// starting hidden and unchecked, while other tables start checked. It holds settings by name,
    /// counts load completions and forwards their edit, range, close and drop-down events.
    /// </summary>
    public class TableViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Left at the enum default, Visible, for every table except table 0, which the constructor
        /// collapses.
        /// </summary>
        private Visibility _VisibilityTable;
        /// <summary>
        /// Collapsed until the first setting is added, and collapsed again once the last one is
        /// removed.
        /// </summary>
        private Visibility _VisibilityHeadTable = Visibility.Collapsed;
        private bool _IsChecked;
        /// <summary>
        /// True except between a setting's drop-down opening and closing.
        /// </summary>
        private bool _Fix = true;
        private ObservableCollection<SettingViewModel> _Settings;
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Expected setting count, compared with the settings no longer spinning in
        /// SelectedSettingModel_LoadedSetting.
        /// </summary>
        private int _Total;

        #endregion

        #region Events

        /// <summary>
        /// Each of these is raised with this table as sender, not the setting that raised the
        /// original event.
        /// </summary>
        public event EventHandler UserUpdateSetting;
        public event EventHandler AllLoad;
        public event EventHandler SettingInRange;
        public event EventHandler ErrorSettingOutRange;
        public event EventHandler<SettingEventArgs> TableClose;
        public event EventHandler TableDropDownOpen;
        public event EventHandler TableDropDownClose;

        #endregion

        #region Constructor

        /// <summary>
        /// total is the number of settings this table holds once every setting node has been
        /// read; AllLoad is raised when that many settings have loaded.
        /// </summary>
        public TableViewModel(int tableNumber, EquipmentData equipmentData, int total)
        {
            _Total = total;
            this.AllSettingsLoad = false;
            this.Id = tableNumber;
            _EquipmentData = equipmentData;
            this.Name = Resources.MessageInfoTable + " " + tableNumber.ToString();
            // Example: table 0 is collapsed, flagged general and left unchecked; table 3 stays
            // visible, is not general and is checked below.
            if (tableNumber == 0)
            {
                VisibilityTable = Visibility.Collapsed;
                this.IsGeneral = true;
            }
            else
            {
                this.IsGeneral = false;
            }

            _Settings = new ObservableCollection<SettingViewModel>();

            if (tableNumber != 0)
            {
                this.IsChecked = true;
            }
        }

        #endregion

        #region Properties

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

        public bool Fix
        {
            get { return _Fix; }
            set { _Fix = value; RaisePropertyChanged("Fix"); }
        }

        public ObservableCollection<SettingViewModel> Settings
        {
            get { return _Settings; }
            set { _Settings = value; RaisePropertyChanged("Settings"); }
        }

        public int SettingsItemsToUpdate
        {
            get
            {
                // Zero for an empty table.
                return _Settings.Sum(x => x.SettingsItemsToUpdate);
            }
        }

        public bool AllSettingsLoad { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the named setting if not yet loaded; if already loaded it is shown as loading
        /// again until the new read arrives.
        /// </summary>
        public void LoadSettingModel(string name, Setting selectedSetting)
        {
            // Matches on the view model's Name, not on SelectedSetting.Name as UpdateSettingModel
            // does.
            SettingViewModel setting = _Settings.Where(x => x.Name == name).FirstOrDefault();
            if (setting == null)
            {
                setting = new SettingViewModel(name, selectedSetting, _EquipmentData);
                // These handlers drive the load count and pass the setting's events on to the
                // table's own listeners.
                setting.LoadedSetting += SelectedSettingModel_LoadedSetting;
                setting.UserUpdateSetting += SelectedSettingModel_UserUpdateSetting;
                setting.ErrorSettingOutRange += SelectedSettingModel_ErrorSettingOutRange;
                setting.SettingInRange += SelectedSettingModel_SettingInRange;
                setting.SettingClose += SelectedSettingModel_SettingClose;
                setting.DropDownOpen += SelectedSettingModel_DropDownOpen;
                setting.DropDownClose += SelectedSettingModel_DropDownClose;

                // Added unsorted; the next step rebuilds the collection in Position order, and
                // since OrderBy is stable, settings with equal Position keep the order they were
                // added in.
                _Settings.Add(setting);

                // Replacing the collection keeps settings sorted by Position; the view only
                // updates through the following notification.
                _Settings = new ObservableCollection<SettingViewModel>(_Settings.OrderBy(x => x.SelectedSetting.Position).ToList());
                RaisePropertyChanged("Settings");
                VisibilityHeadTable = Visibility.Visible;
            }
            else
            {
                // A spinning setting drops out of the loaded count, so the next recount sees one
                // fewer until this setting reports loaded again; AllSettingsLoad itself is not
                // changed here.
                setting.IsSpin = true;
                setting.VisibilitySetting = Visibility.Collapsed;
            }
        }

        public void UnLoadSettingModel(string name)
        {
            // Unknown names are ignored.
            SettingViewModel setting = _Settings.Where(x => x.Name == name).FirstOrDefault();
            if (setting != null)
            {
                _Settings.Remove(setting);
                RaisePropertyChanged("Settings");
                if (_Settings.Count == 0)
                {
                    VisibilityHeadTable = Visibility.Collapsed;
                }
                // Cleared even when other settings remain; a removal raises no AllLoad, only the
                // next setting load can.
                this.AllSettingsLoad = false;
            }
        }

        /// <summary>
        /// The name comes from the engine's response name, which carries the setting's name (A, F)
        /// or its translated name (G), so both are matched. Returns null for a read or for an
        /// unknown name; for anything else it returns the result of the write.
        /// </summary>
        public bool? UpdateSettingModel(string action, string name, string subname, CommandResponse response, FileSettingTableModel fileSettingTableModel)
        {
            bool? temp = null;
            // If several settings share a name or translated name, the first match wins.
            SettingViewModel selectedSettingModel = _Settings.Where(x => x.SelectedSetting.Name == name || x.SelectedSetting.NameTranslated == name).FirstOrDefault();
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
                        // When the file model has no setting with this Guid, FirstOrDefault passes
                        // null, the same as a read without a file.
                        selectedSettingModel.UpdateSettingItemsRead(subname, response, fileSettingTableModel.Settings.Where(x => x.SettigId == selectedSettingModel.SelectedSetting.Guid).FirstOrDefault());
                    }
                }
                else
                {
                    // Any action other than a read is treated as a write, and its result becomes
                    // the return value.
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
        /// The table counts as loaded once as many of its settings as it expects are shown.
        /// </summary>
        void SelectedSettingModel_LoadedSetting(object sender, EventArgs e)
        {
            // Example: with a total of 5 and four settings loaded, the count is 4 and the table is
            // not loaded; when the fifth loads, 5 >= 5 sets the flag and raises AllLoad. Because
            // the test is >=, a total of 0 lets any load complete the table, and AllLoad is raised
            // again on each later load while the count still holds.
            if (_Settings.Where(x => !x.IsSpin).Count() >= _Total)
            {
                this.AllSettingsLoad = true;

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

        void SelectedSettingModel_ErrorSettingOutRange(object sender, EventArgs e)
        {
            if (this.ErrorSettingOutRange != null)
            {
                this.ErrorSettingOutRange(this, e);
            }
        }

        void SelectedSettingModel_SettingInRange(object sender, EventArgs e)
        {
            if (this.SettingInRange != null)
            {
                this.SettingInRange(this, e);
            }
        }

        void SelectedSettingModel_SettingClose(object sender, SettingEventArgs e)
        {
            if (this.TableClose != null)
            {
                this.TableClose(this, e);
            }
        }

        void SelectedSettingModel_DropDownOpen(object sender, EventArgs e)
        {
            // Cleared before the event is passed on, so TableDropDownOpen handlers already see Fix
            // as false.
            Fix = false;
            if (this.TableDropDownOpen != null)
            {
                // A new EventArgs is sent, so the setting's own arguments are not passed on.
                this.TableDropDownOpen(this, new EventArgs());
            }
        }

        void SelectedSettingModel_DropDownClose(object sender, EventArgs e)
        {
            // Restored before the event is passed on, in the same order as the open handler.
            Fix = true;
            if (this.TableDropDownClose != null)
            {
                this.TableDropDownClose(this, new EventArgs());
            }
        }

        #endregion
    }
}
