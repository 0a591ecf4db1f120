namespace Dalnonia.SICom.Presentation.Worker
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.Remoting.Messaging;
    using System.Windows;

    using Dalnonia.SICom.App.Engine.Dto;
    using Dalnonia.SICom.Presentation.FileModel;
    using Dalnonia.SICom.Presentation.Helpers;
    using Dalnonia.SICom.Presentation.ViewModel;

    /// <summary>
    /// Loads the equipment data and the settings of a settings file in the background.
    /// </summary>
    public class SettingsFileWorker
    {
        /// <summary>
        /// Defines a Load all settings block
        /// </summary>
        private delegate void LoadAllSettingsDelegate(ObservableCollection<SettingsTableTemplateViewModel> tables, FileSettingsModel fileSettings, bool openFile);

        #region Properties

        /// <summary>
        /// Set when the EquipmentData constructor returns.
        /// </summary>
        public EquipmentData DataEquipment { get; private set; }

        /// <summary>
        /// The exception of the most recent failed operation.
        /// </summary>
        public Exception Error { get; private set; }

        #endregion

        #region Events

        public event EventHandler<GuidEventArgs> LoadEquipmentDataCompleted;

        public event EventHandler<GuidEventArgs> LoadAllSettingsCompleted;

        #endregion

        #region Methods

        /// <summary>
        /// Runs LoadEquipmentData on a thread-pool thread; LoadEquipmentDataCompleted fires with the returned guid.
        /// </summary>
        internal string LoadEquipmentDataAsync(int productionEquipmentVersionId, string equipmentName, string model)
        {
            string guid = Guid.NewGuid().ToString();
            LoadEquipmentDataDelegate workerDelegate = new LoadEquipmentDataDelegate(this.LoadEquipmentData);
            workerDelegate.BeginInvoke(productionEquipmentVersionId, equipmentName, model, new AsyncCallback(this.LoadEquipmentDataDelegateCompleted), guid);
            return guid;
        }

        /// <summary>
        /// Runs LoadAllSettings on a thread-pool thread; LoadAllSettingsCompleted fires with the returned guid.
        /// </summary>
        internal string LoadAllSettingsAsync(ObservableCollection<SettingsTableTemplateViewModel> tables, FileSettingsModel fileSettings, bool openFile)
        {
            string guid = Guid.NewGuid().ToString();
            LoadAllSettingsDelegate workerDelegate = new LoadAllSettingsDelegate(this.LoadAllSettings);
            workerDelegate.BeginInvoke(tables, fileSettings, openFile, new AsyncCallback(this.LoadAllSettingsDelegateCompleted), guid);
            return guid;
        }

        private void LoadEquipmentData(int productionEquipmentVersionId, string equipmentName, string model)
        {
            try
            {
                this.Error = null;
                this.DataEquipment = new EquipmentData(productionEquipmentVersionId, equipmentName, model);
            }
            catch (Exception ex)
            {
                this.Error = ex;
            }
        }

        /// <summary>
        /// Loads every setting of the equipment into the tables: the general settings into the
        /// general table (0), the others into each of the other tables. With openFile the values
        /// come from the file's table of the same id; otherwise each table gets new file entries.
        /// </summary>
        private void LoadAllSettings(ObservableCollection<SettingsTableTemplateViewModel> tables, FileSettingsModel fileSettings, bool openFile)
        {
            try
            {
                this.Error = null;
                var settings = this.DataEquipment.SettingsOffLine.OrderBy(x => x.Position).ToList();
                foreach (SettingsTableTemplateViewModel table in tables)
                {
                    FileSettingTableModel fileSettingTable = fileSettings.Tables.Where(x => x.TableId == table.Id).FirstOrDefault();
                    foreach (var setting in settings.Where(x => x.General == table.IsGeneral))
                    {
                        // The table's collections are bound to the view, so they change on the UI thread.
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                            table.LoadSettingsTableTemplateViewModel(setting.NameTranslated, setting, fileSettingTable, openFile)));
                    }
                }
            }
            catch (Exception ex)
            {
                this.Error = ex;
            }
        }

        private void LoadEquipmentDataDelegateCompleted(IAsyncResult result)
        {
            AsyncResult asyncResult = (AsyncResult)result;

            EventHandler<GuidEventArgs> handler = this.LoadEquipmentDataCompleted;
            if (handler != null)
            {
                handler(this, new GuidEventArgs(asyncResult.AsyncState.ToString()));
            }
        }

        private void LoadAllSettingsDelegateCompleted(IAsyncResult result)
        {
            AsyncResult asyncResult = (AsyncResult)result;

            EventHandler<GuidEventArgs> handler = this.LoadAllSettingsCompleted;
            if (handler != null)
            {
                handler(this, new GuidEventArgs(asyncResult.AsyncState.ToString()));
            }
        }

        #endregion
    }
}
