/*
 * Keeps one ConfigurationStateBusinessCViewModel row per configurable state and moves each row's
 * up and down event masks to and from the equipment through the shared CommandRequests queue,
 * group ConfigurationStateA. Reads and writes are queued under a lock on that queue. The engine's
 * replies come back through SiComEngine_ProgressChanged, which hands them to LoadRead or LoadWrite
 * according to the _Sending flag. IsSpin marks a read or write in progress; while it is set, the
 * ribbon stays disabled and user edits do not re-enable it. Free releases the queue, engine and
 * equipment data, so no other method may be called after it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Xml.Serialization;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.View;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// States configuration workspace (states type E): the event masks of every state that has a
    /// configuration command are read from the equipment (group ConfigurationStateA), edited,
    /// sent back, exported to and imported from an XML file, or reset to the defaults of the
    /// definitions.
    /// </summary>
    public class StatesBusinessCViewModel : WorkspaceViewModel
    {
        #region Fields

        /// <summary>
        /// Shows every confirm, info, warning, error and file dialog of this workspace.
        /// </summary>
        private readonly IDialogService _DialogService;
        private RibbonStatus _RibbonStatus;
        private string _NameArea;
        private EquipmentData _EquipmentData;
        private SIComEngine _SiComEngine;
        private CommandRequests _Requests;
        private object _Parent;
        private ObservableCollection<ConfigurationStateBusinessCViewModel> _States;
        /// <summary>
        /// True from construction until the first read finishes, so edits made while the masks load
        /// leave the ribbon disabled.
        /// </summary>
        private bool _IsSpin = true;
        /// <summary>
        /// Set by a write and cleared by a read or by the end of a write; it decides whether
        /// ConfigurationStateA replies go to LoadWrite or LoadRead.
        /// </summary>
        private bool _Sending;
        /// <summary>
        /// Number of replies LoadWrite waits for: the value returned by the last Add of a write,
        /// the one that queues the confirm request.
        /// </summary>
        private int _TotalWriteRequests;
        /// <summary>
        /// Both counters are reset at the start of each write; a single error among the replies
        /// keeps the edits from being marked as written.
        /// </summary>
        private int _CurrentWriteRequests;
        private int _AmountWriteErrors;

        #endregion

        #region Events

        /// <summary>
        /// Raised from the SelectedTab getter, not from its setter.
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        /// <summary>
        /// Raised after every CheckRibbonStatus call, even when no flag changed.
        /// </summary>
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        #endregion

        #region Constructor

        /// <summary>
        /// Every argument except parent is checked; parent is only passed on as the owner of
        /// dialogs.
        /// </summary>
        public StatesBusinessCViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent)
        {
            _DialogService = ServiceLocator.Resolve<IDialogService>();
            if (ribbon == null)
                throw new ArgumentNullException("ribbon");
            if (equipmentData == null)
                throw new ArgumentNullException("equipmentData");
            if (engine == null)
                throw new ArgumentNullException("engine");
            if (requests == null)
                throw new ArgumentNullException("requests");

            // Assigned through the property, which wraps the text between the title start and end
            // resources.
            NameArea = Resources.WorkspaceNameStates;
            _RibbonStatus = ribbon;
            _EquipmentData = equipmentData;
            _Requests = requests;
            _Parent = parent;

            _SiComEngine = engine;
            // Subscribed before InitData queues the first read, so the replies to that read reach
            // this workspace; Free removes the handler.
            _SiComEngine.ProgressChanged += SiComEngine_ProgressChanged;

            InitData();
        }

        #endregion

        #region Properties

        public RibbonStatus StatusRibbon
        {
            get { return _RibbonStatus; }
            set
            {
                _RibbonStatus = value;
                RaisePropertyChanged("StatusRibbon");
            }
        }

        /// <summary>
        /// Reading SelectedTab raises SelectedWorkspace every time, so a binding that reads it
        /// announces this workspace and its ribbon state.
        /// </summary>
        public WorkspaceViewModel SelectedTab
        {
            get
            {
                var handler = SelectedWorkspace;
                if (handler != null)
                {
                    handler(this, new WorkspaceEventArgs(this, _RibbonStatus));
                }
                return this;
            }
            set
            {
                // The assigned value is ignored; raising PropertyChanged makes bindings read the
                // getter again, which announces the workspace.
                RaisePropertyChanged("SelectedTab");
            }
        }

        public string NameArea
        {
            get { return _NameArea; }
            set
            {
                _NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity;
                RaisePropertyChanged("NameArea");
            }
        }

        public string WorkspaceImage
        {
            get { return "/SICom;component/Images/16x16/Configuration.png"; }
        }

        public string ToolTipImage
        {
            get { return Resources.ImageToolTipStates; }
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

        public ObservableCollection<ConfigurationStateBusinessCViewModel> States
        {
            get { return _States; }
            set
            {
                _States = value;
                RaisePropertyChanged("States");
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sends the edited masks. The user is asked first unless the user setting says the
        /// configurations are sent without confirmation.
        /// </summary>
        public void ConfigurationStatesSend(UserSettingHelper userSettingHelper)
        {
            // A null value or AskConfirmation shows the confirm dialog; any other value sends at
            // once.
            var selected = userSettingHelper.UserSettings.Where(x => x.Key == "DefaultAskConfirmationConfigurations").FirstOrDefault().Value;

            // Starts true so that skipping the dialog sends; only a true result sends, and a false
            // or null result from the dialog leaves the edits unsent.
            bool? confirm = true;
            if (selected == null || selected == General.AskConfirmation)
            {
                ConfirmWindowViewModel confirmWindowViewModel = new ConfirmWindowViewModel(Resources.XamlStateTitle, Resources.MessageUploadConfiguration);
                confirm = _DialogService.ShowDialog<ConfirmWindow>(_Parent, confirmWindowViewModel);
                confirmWindowViewModel.Dispose();
            }

            if (confirm == true)
            {
                RequestWriteStatesToEngine();
            }
        }

        public void ConfigurationStateRefresh()
        {
            RequestReadStatesToEngine();
        }

        public void ConfigurationStateSetInitialValues()
        {
            // Nothing is queued or sent here; the reset masks reach the equipment only through a
            // later send.
            foreach (ConfigurationStateBusinessCViewModel state in _States)
            {
                state.LoadDefault();
            }
        }

        /// <summary>
        /// Writes the masks shown to an XML file named after the equipment and model.
        /// </summary>
        public void SaveConfigurationStateToFile()
        {
            try
            {
                // Equipment name and model are joined with no separator: equipment "Pump" and
                // model "A2" give "PumpA2.xml".
                ISaveFileDialog saveFileDialog = ServiceLocator.Resolve<ISaveFileDialog>();
                saveFileDialog.InitialDirectory = Properties.Settings.Default.DefaultConfigurationFolder;
                saveFileDialog.CheckFileExists = false;
                saveFileDialog.Filter = Resources.FileFilterXml;
                saveFileDialog.FileName = _EquipmentData.EquipmentName + _EquipmentData.Model + ".xml";
                if (_DialogService.ShowSaveFileDialog(this, saveFileDialog) == System.Windows.Forms.DialogResult.OK)
                {
                    ConfigurationStatesFileModel fileModel = new ConfigurationStatesFileModel();
                    fileModel.Equipment = _EquipmentData.EquipmentName;
                    fileModel.Model = _EquipmentData.Model;
                    // Stored as text so that the import can compare it with the same ToString of
                    // ProductionEquipmentVersionId.
                    fileModel.Version = _EquipmentData.ProductionEquipmentVersionId.ToString();
                    fileModel.States = new List<ConfigurationStateFileModel>();
                    // Rows are written in the order shown, each keyed by the id of its state,
                    // which is how the import finds them again.
                    foreach (ConfigurationStateBusinessCViewModel state in _States)
                    {
                        fileModel.States.Add(new ConfigurationStateFileModel()
                        {
                            Id = state.SelectedState.Id,
                            Name = state.Name,
                            MaskEventsUp = state.MaskEventsUp,
                            MaskEventsDown = state.MaskEventsDown
                        });
                    }

                    XmlSerializer serializer = new XmlSerializer(typeof(ConfigurationStatesFileModel));
                    // Passing false for append overwrites an existing file; the text is written as
                    // UTF-8.
                    using (StreamWriter stream = new StreamWriter(saveFileDialog.FileName, false, System.Text.Encoding.UTF8))
                    {
                        serializer.Serialize(stream, fileModel);
                    }

                    var infoWindowViewModel = new InfoWindowViewModel(Resources.XamlStateTitle, Resources.MessageConfigurationSaveSuccessfully);
                    _DialogService.ShowDialog<InfoWindow>(_Parent, infoWindowViewModel);
                    infoWindowViewModel.Dispose();
                }
            }
            catch (Exception)
            {
                // Any exception from the dialog, the serializer or the file write ends here; the
                // user sees the error dialog and nothing is rethrown.
                var errorWindowViewModel = new ErrorWindowViewModel(Resources.XamlStateTitle, Resources.MessageConfigurationOpenError);
                _DialogService.ShowDialog<ErrorWindow>(_Parent, errorWindowViewModel);
                errorWindowViewModel.Dispose();
            }
        }

        /// <summary>
        /// Reads the masks of an XML file written by SaveConfigurationStateToFile. The file applies
        /// only to the same equipment, model and version; its masks count as edits to send.
        /// </summary>
        public void OpenConfigurationStateFromFile()
        {
            try
            {
                IOpenFileDialog openFileDialog = ServiceLocator.Resolve<IOpenFileDialog>();
                openFileDialog.InitialDirectory = Properties.Settings.Default.DefaultConfigurationFolder;
                openFileDialog.Filter = Resources.FileFilterXml;
                if (_DialogService.ShowOpenFileDialog(this, openFileDialog) == System.Windows.Forms.DialogResult.OK)
                {
                    ConfigurationStatesFileModel fileModel;
                    XmlSerializer serializer = new XmlSerializer(typeof(ConfigurationStatesFileModel));
                    using (StreamReader stream = new StreamReader(openFileDialog.FileName))
                    {
                        // Deserialize throws on a file that is not in this XML format, and the
                        // catch below turns that into the error dialog.
                        fileModel = (ConfigurationStatesFileModel)serializer.Deserialize(stream);
                    }

                    // All three values must match as strings; otherwise no mask is loaded and only
                    // the warning is shown.
                    if (fileModel.Equipment == _EquipmentData.EquipmentName && fileModel.Model == _EquipmentData.Model && fileModel.Version == _EquipmentData.ProductionEquipmentVersionId.ToString())
                    {
                        foreach (ConfigurationStateFileModel fileState in fileModel.States)
                        {
                            // File entries are matched to rows by state id. Entries with no row
                            // are skipped, and rows with no entry keep their current masks.
                            ConfigurationStateBusinessCViewModel state = _States.Where(x => x.SelectedState.Id == fileState.Id).FirstOrDefault();
                            if (state != null)
                            {
                                state.LoadImport(fileState.MaskEventsUp, fileState.MaskEventsDown);
                            }
                        }

                        var infoWindowViewModel = new InfoWindowViewModel(Resources.XamlStateTitle, Resources.MessageConfigurationLoadSuccessfully);
                        _DialogService.ShowDialog<InfoWindow>(_Parent, infoWindowViewModel);
                        infoWindowViewModel.Dispose();
                    }
                    else
                    {
                        var warningWindowViewModel = new WarningWindowViewModel(Resources.XamlStateTitle, Resources.MessageSettingsOpenErrorModel);
                        _DialogService.ShowDialog<WarningWindow>(_Parent, warningWindowViewModel);
                        warningWindowViewModel.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                var errorWindowViewModel = new ErrorWindowViewModel(Resources.XamlStateTitle, Resources.MessageConfigurationOpenError);
                _DialogService.ShowDialog<ErrorWindow>(_Parent, errorWindowViewModel);
                errorWindowViewModel.Dispose();
            }
        }

        /// <summary>
        /// Drops the queued state configuration packages and stops listening to the engine.
        /// </summary>
        public void Free()
        {
            // Taken on the same object as every other queue change in this class.
            lock (_Requests)
            {
                _Requests.Delete(DefinitionGroup.ConfigurationStateA);
            }
            _SiComEngine.ProgressChanged -= SiComEngine_ProgressChanged;
            _SiComEngine = null;
            _Requests = null;
            _EquipmentData = null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// One row per state that has both a configuration read command and address, the states
        /// the engine reads in this group.
        /// </summary>
        private void InitData()
        {
            // The ribbon actions stay disabled until LoadRead ends the first read.
            CheckRibbonStatus(StatusSelector.DisableStateOptions);

            _States = new ObservableCollection<ConfigurationStateBusinessCViewModel>();
            // Only states with both a read command name and a configuration address get a row, in
            // Position order; an equipment with no such state gives an empty list.
            foreach (State state in _EquipmentData.States.Where(x => x.CommandReadConfigName != null && x.ModbusAdressConfig != null).OrderBy(x => x.Position))
            {
                ConfigurationStateBusinessCViewModel stateViewModel = new ConfigurationStateBusinessCViewModel(state, _EquipmentData);
                // An edit of a row reaches State_ConfigurationStateUserUpdated, which enables the
                // ribbon once loading is over.
                stateViewModel.ConfigurationStateUserUpdated += State_ConfigurationStateUserUpdated;
                _States.Add(stateViewModel);
            }
            // _States was assigned through the field, so PropertyChanged is raised here by hand.
            RaisePropertyChanged("States");

            RequestReadStatesToEngine();
        }

        private void RequestReadStatesToEngine()
        {
            // The wait cursor covers only the queueing, not the wait for replies; IsSpin covers
            // that wait.
            Mouse.OverrideCursor = Cursors.Wait;
            IsSpin = true;
            // Cleared so that replies to this request go to LoadRead, even if a write was still
            // counting its replies.
            _Sending = false;
            CheckRibbonStatus(StatusSelector.DisableStateOptions);
            lock (_Requests)
            {
                // Earlier packages are dropped first: a write would otherwise reuse the first
                // package of the group.
                _Requests.Delete(DefinitionGroup.ConfigurationStateA);
                // IsRead is true only for this Add and is reset right after, so the next Add on
                // the shared queue is a write unless the flag is set again.
                _Requests.IsRead = true;
                _Requests.Add(DefinitionGroup.ConfigurationStateA);
                _Requests.IsRead = false;
            }
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Each edited state is queued as a write holding its two masks (up, down); a last confirm
        /// request enables the package.
        /// </summary>
        private void RequestWriteStatesToEngine()
        {
            // Only rows the user changed are sent; with none, nothing is queued and the spinner
            // and ribbon are left as they are.
            List<ConfigurationStateBusinessCViewModel> states = _States.Where(x => x.UserUpdate).ToList();
            if (states.Count == 0) return;

            _CurrentWriteRequests = 0;
            _AmountWriteErrors = 0;
            // From here on, ConfigurationStateA replies are counted by LoadWrite.
            _Sending = true;
            IsSpin = true;
            CheckRibbonStatus(StatusSelector.DisableStateOptions);
            lock (_Requests)
            {
                _Requests.Delete(DefinitionGroup.ConfigurationStateA);
                _Requests.IsRead = false;
                // IsConfirm stays false for the per-state packages and is set only around the
                // final Add.
                _Requests.IsConfirm = false;
                foreach (ConfigurationStateBusinessCViewModel state in states)
                {
                    _Requests.SelectedState = state.SelectedState;
                    // Data holds the up mask first and the down mask second.
                    _Requests.Data = new List<object>() { state.MaskEventsUp, state.MaskEventsDown };
                    // Each Add overwrites _TotalWriteRequests, so only the value from the confirm
                    // Add below is kept.
                    _TotalWriteRequests = _Requests.Add(DefinitionGroup.ConfigurationStateA);
                }
                _Requests.IsConfirm = true;
                _TotalWriteRequests = _Requests.Add(DefinitionGroup.ConfigurationStateA);
                _Requests.IsConfirm = false;
                // SelectedState and Data are cleared so that no later Add on the shared queue
                // reuses this state or its masks.
                _Requests.SelectedState = null;
                _Requests.Data = null;
            }
        }

        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            switch (statusSelector)
            {
                case StatusSelector.EnableStateOptions:
                    _RibbonStatus.CanSendConfiguration = true;
                    _RibbonStatus.CanRefreshConfiguration = true;
                    _RibbonStatus.CanExportConfiguration = true;
                    _RibbonStatus.CanImportConfiguration = true;
                    _RibbonStatus.CanConfigurationSetInitialValues = true;
                    break;
                case StatusSelector.EnablePartialSateOptions:
                    // Nothing edited: there is nothing to send.
                    _RibbonStatus.CanSendConfiguration = false;
                    _RibbonStatus.CanRefreshConfiguration = true;
                    _RibbonStatus.CanExportConfiguration = true;
                    _RibbonStatus.CanImportConfiguration = true;
                    _RibbonStatus.CanConfigurationSetInitialValues = true;
                    break;
                case StatusSelector.DisableStateOptions:
                    _RibbonStatus.CanSendConfiguration = false;
                    _RibbonStatus.CanRefreshConfiguration = false;
                    _RibbonStatus.CanExportConfiguration = false;
                    _RibbonStatus.CanImportConfiguration = false;
                    _RibbonStatus.CanConfigurationSetInitialValues = false;
                    break;
            }

            var handler = ChangedRibbonStatus;
            if (handler != null)
            {
                handler(this, new RibbonStatusEventArgs(_RibbonStatus));
            }
        }

        /// <summary>
        /// Each field reply is named after its request with ":0" for the up mask and ":1" for the
        /// down mask, and carries the id of its state.
        /// </summary>
        private void LoadRead(ObservableCollection<CommandResponse> responses)
        {
            foreach (ConfigurationStateBusinessCViewModel state in _States)
            {
                // Replies are filtered by state id, so a row takes only the replies that carry its
                // own state.
                List<CommandResponse> stateResponses = responses.Where(x => x.Id == state.SelectedState.Id).ToList();
                CommandResponse up = stateResponses.Where(x => x.Name.EndsWith(":0")).FirstOrDefault();
                CommandResponse down = stateResponses.Where(x => x.Name.EndsWith(":1")).FirstOrDefault();
                // A row is filled only when both masks came with a UInt32 value; otherwise it
                // stays unloaded until a later event or an error.
                if (up != null && down != null && up.DataUInt32.HasValue && down.DataUInt32.HasValue)
                {
                    state.LoadRead(up.DataUInt32.Value, down.DataUInt32.Value);
                }
            }

            // Only the first error reply is used: its message goes to every row not yet loaded,
            // and rows already loaded keep their values.
            CommandResponse error = responses.Where(x => x.Error).FirstOrDefault();
            if (error != null)
            {
                foreach (ConfigurationStateBusinessCViewModel state in _States.Where(x => !x.IsLoaded))
                {
                    state.LoadError(error.MessageError);
                }
            }

            // With 3 rows and an event carrying replies for only 2, the spinner stays on until a
            // later event fills the third or an error arrives. An empty row list counts as all
            // loaded, so the first event ends loading.
            if (_States.All(x => x.IsLoaded) || error != null)
            {
                IsSpin = false;
                // Send is enabled only if some row already holds user edits.
                CheckRibbonStatus(_States.Any(x => x.UserUpdate) ? StatusSelector.EnableStateOptions : StatusSelector.EnablePartialSateOptions);
            }
        }

        /// <summary>
        /// Every write or confirm reply is counted; once all have come, the edits count as sent.
        /// </summary>
        private void LoadWrite(bool error)
        {
            // Each progress event of the group counts as one reply, whether or not it carries an
            // error.
            _CurrentWriteRequests++;
            if (error) _AmountWriteErrors++;
            // With _TotalWriteRequests at 3, the first and second replies return here and the
            // third runs the rest.
            if (_CurrentWriteRequests < _TotalWriteRequests) return;

            _Sending = false;
            IsSpin = false;
            // After any error no row is marked as written, so all edits stay and the send remains
            // available.
            if (_AmountWriteErrors == 0)
            {
                foreach (ConfigurationStateBusinessCViewModel state in _States.Where(x => x.UserUpdate))
                {
                    state.LoadWrite();
                }
            }
            // After a clean write, send is enabled only if some row still reports edits.
            CheckRibbonStatus(_States.Any(x => x.UserUpdate) ? StatusSelector.EnableStateOptions : StatusSelector.EnablePartialSateOptions);

            // Invoke runs the result dialog on the UI thread and blocks the calling thread until
            // the dialog closes.
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                // One message covers the whole send; it reports success only when no reply had an
                // error.
                var infoWindowViewModel = new InfoWindowViewModel(Resources.XamlStateTitle, _AmountWriteErrors == 0 ? Resources.MessageUploadConfigurationSuccessfully : Resources.MessageUploadConfigurationError);
                _DialogService.ShowDialog<InfoWindow>(_Parent, infoWindowViewModel);
                infoWindowViewModel.Dispose();
            }));
        }

        #endregion

        #region Event Handlers

        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            SIComEngineProgressChangedEventArgs args = (SIComEngineProgressChangedEventArgs)e;

            // Only ConfigurationStateA events are handled; events of any other group are ignored
            // here.
            switch (args.Group)
            {
                case DefinitionGroup.ConfigurationStateA:
                    // Read and write replies arrive under the same group, so the flag is what
                    // tells them apart.
                    if (_Sending)
                    {
                        LoadWrite(args.Error);
                    }
                    else
                    {
                        LoadRead(args.Responses.ResponsesStateConfigurationsA);
                    }
                    break;
            }
        }

        private void State_ConfigurationStateUserUpdated(object sender, EventArgs e)
        {
            // While a read or write is in progress the ribbon stays disabled; after that, any edit
            // enables every action, send included.
            if (!_IsSpin)
            {
                CheckRibbonStatus(StatusSelector.EnableStateOptions);
            }
        }

        #endregion
    }
}
