/*
 * Holds the main window's bindable surface: the commands, the ribbon visibility and selection
 * flags, and the lists and selections that the view binds to. Choosing a language, Modbus address
 * or flavour, or toggling logging, writes to the running App's ModelConfiguration and saves it at
 * once through _ConfigurationService.SaveConfig. Each workspace added to Areas has its
 * RequestClose wired by OnWorkspaces_Changed, and OnWorkspace_RequestClose then hands it to a
 * close method chosen by its type. OnWorkspace_SelectedWorkspace and SetActiveWorkspace both write
 * the shared _CurrentWorkspace field, and the first also updates StatusRibbon and the flags passed
 * to CheckRibbonMonitor. Most setters store the value and raise PropertyChanged with no equality
 * check, so assigning the same value again still notifies.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using Fluent;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Forms;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    internal partial class MainWindowViewModel : ViewModelBase, IDisposable
    {
        #region COMMANDS

        /// <summary>
        /// Each command getter builds its RelayCommand on the first read and caches it in a backing
        /// field, so every binding that reads the property gets the same instance. The lambda
        /// ignores its parameter x and calls ExportDemands with no arguments, so a CommandParameter
        /// set in the view has no effect.
        /// </summary>
        public RelayCommand ExportDemandsCommand
        {
            get
            {
                if (_ExportDemandsCommand == null)
                    _ExportDemandsCommand = new RelayCommand(x => ExportDemands());

                return _ExportDemandsCommand;
            }
        }

        /// <summary>
        /// Same create-on-first-read pattern. Executing this command runs SetDateTime, and no
        /// instance exists until something reads the property.
        /// </summary>
        public RelayCommand SetDateTimeCommand
        {
            get
            {
                if (_SetDateTimeCommand == null)
                    _SetDateTimeCommand = new RelayCommand(x => SetDateTime());

                return _SetDateTimeCommand;
            }
        }

        /// <summary>
        /// Cached like the other commands. Executing it calls SetCounters and discards the command
        /// parameter.
        /// </summary>
        public RelayCommand SetCountersCommand
        {
            get
            {
                if (_SetCountersCommand == null)
                    _SetCountersCommand = new RelayCommand(x => SetCounters());

                return _SetCountersCommand;
            }
        }

        /// <summary>
        /// Cached like the other commands. Executing it calls ExecuteManeuver with no arguments.
        /// </summary>
        public RelayCommand ExecuteManeuverCommand
        {
            get
            {
                if (_ExecuteManeuverCommand == null)
                    _ExecuteManeuverCommand = new RelayCommand(x => ExecuteManeuver());

                return _ExecuteManeuverCommand;
            }
        }

        /// <summary>
        /// Cached like the other commands. Executing it calls ChangeAccess and ignores the command
        /// parameter.
        /// </summary>
        public RelayCommand ChangeAccessCommand
        {
            get
            {
                if (_ChangeAccessCommand == null)
                    _ChangeAccessCommand = new RelayCommand(x => ChangeAccess());

                return _ChangeAccessCommand;
            }
        }

        /// <summary>
        /// Cached like the other commands. Executing it calls ChangeModel with no arguments.
        /// </summary>
        public RelayCommand ChangeModelCommand
        {
            get
            {
                if (_ChangeModelCommand == null)
                    _ChangeModelCommand = new RelayCommand(x => ChangeModel());

                return _ChangeModelCommand;
            }
        }

        /// <summary>
        /// The method called here is SendCurveHelpSettingsToEquipment, whose name differs from the
        /// command's. Search for that name when tracing what this command does.
        /// </summary>
        public RelayCommand SendCurveHelpSettingsCommand
        {
            get
            {
                if (_SendCurveHelpSettingsCommand == null)
                    _SendCurveHelpSettingsCommand = new RelayCommand(x => SendCurveHelpSettingsToEquipment());

                return _SendCurveHelpSettingsCommand;
            }
        }

        /// <summary>
        /// Cached like the other commands. Executing it calls RefreshCurveHelpSettings and ignores
        /// the parameter.
        /// </summary>
        public RelayCommand RefreshCurveHelpSettingsCommand
        {
            get
            {
                if (_RefreshCurveHelpSettingsCommand == null)
                    _RefreshCurveHelpSettingsCommand = new RelayCommand(x => RefreshCurveHelpSettings());

                return _RefreshCurveHelpSettingsCommand;
            }
        }

        #endregion COMMANDS

        #region PROPERTIES

        /// <summary>
        /// StatusRibbon is written in two places: directly by OnWorkspace_ChangedRibbonStatus, and
        /// by OnWorkspace_SelectedWorkspace when the selection changes. Assigning the same status
        /// object again still raises PropertyChanged.
        /// </summary>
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
        /// Areas creates its collection on the first read and attaches OnWorkspaces_Changed before
        /// returning it. Every workspace added afterwards therefore gets its RequestClose handler.
        /// Because the subscription sits inside the null check, it is made once per collection
        /// instance. SetActiveWorkspace reads this property, not the field, so the collection
        /// exists before its default view is fetched.
        /// </summary>
        public ObservableCollection<WorkspaceViewModel> Areas
        {
            get
            {
                if (_Areas == null)
                {
                    _Areas = new ObservableCollection<WorkspaceViewModel>();
                    _Areas.CollectionChanged += OnWorkspaces_Changed;
                }
                return _Areas;
            }
        }

        public bool IsOpen
        {
            get { return _IsOpen; }
            set
            {
                _IsOpen = value;
                RaisePropertyChanged("IsOpen");
            }
        }

        /// <summary>
        /// The SelectedEquipment setter switches this to Visible when _ManagementEnabled is true.
        /// Nothing here sets it back, so it stays visible until some other assignment changes it.
        /// </summary>
        public Visibility VisibilityManagement
        {
            get { return _VisibilityManagement; }
            set
            {
                _VisibilityManagement = value;
                RaisePropertyChanged("VisibilityManagement");
            }
        }

        /// <summary>
        /// Like every Visibility and bool flag below, this setter stores and notifies using a
        /// string literal. The literal must match the property name exactly, or bound controls will
        /// not refresh. Renaming the property without updating the string breaks the binding
        /// silently.
        /// </summary>
        public Visibility VisibilityAreas
        {
            get { return _VisibilityAreas; }
            set
            {
                _VisibilityAreas = value;
                RaisePropertyChanged("VisibilityAreas");
            }
        }

        public Visibility VisibilityMonitoring
        {
            get { return _VisibilityMonitoring; }
            set
            {
                _VisibilityMonitoring = value;
                RaisePropertyChanged("VisibilityMonitoring");
            }
        }

        public Visibility VisibilityFileOperations
        {
            get { return _VisibilityFileOperations; }
            set
            {
                _VisibilityFileOperations = value;
                RaisePropertyChanged("VisibilityFileOperations");
            }
        }

        public Visibility VisibilitySettingsContext
        {
            get { return _VisibilitySettingsContext; }
            set
            {
                _VisibilitySettingsContext = value;
                RaisePropertyChanged("VisibilitySettingsContext");
            }
        }

        public Visibility VisibilityStatesConfigurationContext
        {
            get { return _VisibilityStatesConfigurationContext; }
            set
            {
                _VisibilityStatesConfigurationContext = value;
                RaisePropertyChanged("VisibilityStatesConfigurationContext");
            }
        }

        public Visibility VisibilityConfigurationContext
        {
            get { return _VisibilityConfigurationContext; }
            set
            {
                _VisibilityConfigurationContext = value;
                RaisePropertyChanged("VisibilityConfigurationContext");
            }
        }

        public Visibility VisibilitySetInitialValuesConfiguration
        {
            get { return _VisibilitySetInitialValuesConfiguration; }
            set
            {
                _VisibilitySetInitialValuesConfiguration = value;
                RaisePropertyChanged("VisibilitySetInitialValuesConfiguration");
            }
        }

        public Visibility VisibilityEventsContext
        {
            get { return _VisibilityEventsContext; }
            set
            {
                _VisibilityEventsContext = value;
                RaisePropertyChanged("VisibilityEventsContext");
            }
        }

        public Visibility VisibilityFaultsContext
        {
            get { return _VisibilityFaultsContext; }
            set
            {
                _VisibilityFaultsContext = value;
                RaisePropertyChanged("VisibilityFaultsContext");
            }
        }

        public Visibility VisibilityOscillosContext
        {
            get { return _VisibilityOscillosContext; }
            set
            {
                _VisibilityOscillosContext = value;
                RaisePropertyChanged("VisibilityOscillosContext");
            }
        }

        public Visibility VisibilityDemandsContext
        {
            get { return _VisibilityDemandsContext; }
            set
            {
                _VisibilityDemandsContext = value;
                RaisePropertyChanged("VisibilityDemandsContext");
            }
        }

        /// <summary>
        /// The spelling here is "HelpCurve", while the matching selection flag is
        /// IsSelectedCurveHelpContext. Bindings must use each exact name.
        /// </summary>
        public Visibility VisibilityHelpCurveContext
        {
            get { return _VisibilityHelpCurveContext; }
            set
            {
                _VisibilityHelpCurveContext = value;
                RaisePropertyChanged("VisibilityHelpCurveContext");
            }
        }

        public Visibility VisibilityEquipmentVersions
        {
            get { return _VisibilityEquipmentVersions; }
            set
            {
                _VisibilityEquipmentVersions = value;
                RaisePropertyChanged("VisibilityEquipmentVersions");
            }
        }

        /// <summary>
        /// This value and the bool IsSpinEquipmentVersions are stored separately. Neither setter
        /// changes the other, so code that needs them in step must set both.
        /// </summary>
        public Visibility VisibilitySpinEquipmentVersions
        {
            get { return _VisibilitySpinEquipmentVersions; }
            set
            {
                _VisibilitySpinEquipmentVersions = value;
                RaisePropertyChanged("VisibilitySpinEquipmentVersions");
            }
        }

        public Visibility VisibilityLogsOptions
        {
            get { return _VisibilityLogsOptions; }
            set
            {
                _VisibilityLogsOptions = value;
                RaisePropertyChanged("VisibilityLogsOptions");
            }
        }

        public Visibility VisibilityChangeModel
        {
            get { return _VisibilityChangeModel; }
            set
            {
                _VisibilityChangeModel = value;
                RaisePropertyChanged("VisibilityChangeModel");
            }
        }


        /// <summary>
        /// The export and import visibilities are independent fields. Showing one does not show or
        /// hide the other.
        /// </summary>
        public Visibility VisibilityExportBaseConfiguration
        {
            get { return _VisibilityExportBaseConfiguration; }
            set
            {
                _VisibilityExportBaseConfiguration = value;
                RaisePropertyChanged("VisibilityExportBaseConfiguration");
            }
        }
        public Visibility VisibilityImportBaseConfiguration
        {
            get { return _VisibilityImportBaseConfiguration; }
            set
            {
                _VisibilityImportBaseConfiguration = value;
                RaisePropertyChanged("VisibilityImportBaseConfiguration");
            }
        }
        /// <summary>
        /// The SelectedLanguage setter sets this to Visible on every assignment. Nothing here
        /// collapses it again.
        /// </summary>
        public Visibility VisibilityWarningLanguage
        {
            get { return _VisibilityWarningLanguage; }
            set
            {
                _VisibilityWarningLanguage = value;
                RaisePropertyChanged("VisibilityWarningLanguage");
            }
        }

        /// <summary>
        /// VisibilityOpen and VisibilityNew are plain stored values with no link to the NewSelected
        /// flag below.
        /// </summary>
        public Visibility VisibilityOpen
        {
            get { return _VisibilityOpen; }
            set
            {
                _VisibilityOpen = value;
                RaisePropertyChanged("VisibilityOpen");
            }
        }

        public Visibility VisibilityNew
        {
            get { return _VisibilityNew; }
            set
            {
                _VisibilityNew = value;
                RaisePropertyChanged("VisibilityNew");
            }
        }
        /// <summary>
        /// This is a plain bool with its own backing field. Setting it does not change
        /// VisibilitySpinEquipmentVersions.
        /// </summary>
        public bool IsSpinEquipmentVersions
        {
            get { return _IsSpinEquipmentVersions; }
            set
            {
                _IsSpinEquipmentVersions = value;
                RaisePropertyChanged("IsSpinEquipmentVersions");
            }
        }

        /// <summary>
        /// Each IsSelected flag has its own backing field. Setting one to true does not clear the
        /// others, so making them mutually exclusive is up to the caller.
        /// </summary>
        public bool IsSelectedMonitoring
        {
            get { return _IsSelectedMonitoring; }
            set
            {
                _IsSelectedMonitoring = value;
                RaisePropertyChanged("IsSelectedMonitoring");
            }
        }

        public bool IsSelectedFileOperations
        {
            get { return _IsSelectedFileOperations; }
            set
            {
                _IsSelectedFileOperations = value;
                RaisePropertyChanged("IsSelectedFileOperations");
            }
        }

        public bool IsSelectedSettingContext
        {
            get { return _IsSelectedSettingContext; }
            set
            {
                _IsSelectedSettingContext = value;
                RaisePropertyChanged("IsSelectedSettingContext");
            }
        }

        public bool IsSelectedConfigurationContext
        {
            get { return _IsSelectedConfigurationContext; }
            set
            {
                _IsSelectedConfigurationContext = value;
                RaisePropertyChanged("IsSelectedConfigurationContext");
            }
        }

        public bool IsSelectedEventsContext
        {
            get { return _IsSelectedEventsContext; }
            set
            {
                _IsSelectedEventsContext = value;
                RaisePropertyChanged("IsSelectedEventsContext");
            }
        }

        public bool IsSelectedFaultsContext
        {
            get { return _IsSelectedFaultsContext; }
            set
            {
                _IsSelectedFaultsContext = value;
                RaisePropertyChanged("IsSelectedFaultsContext");
            }
        }


        /// <summary>
        /// Plain stored flag. Changing it does not change VisibilityOscillosContext.
        /// </summary>
        public bool IsSelectedOscillosContext
        {
            get { return _IsSelectedOscillosContext; }
            set
            {
                _IsSelectedOscillosContext = value;
                RaisePropertyChanged("IsSelectedOscillosContext");
            }
        }

        public bool IsSelectedDemandsContext
        {
            get { return _IsSelectedDemandsContext; }
            set
            {
                _IsSelectedDemandsContext = value;
                RaisePropertyChanged("IsSelectedDemandsContext");
            }
        }

        /// <summary>
        /// The name uses "CurveHelp", while the visibility property uses "HelpCurve". Keep the
        /// exact spellings when binding.
        /// </summary>
        public bool IsSelectedCurveHelpContext
        {
            get { return _IsSelectedCurveHelpContext; }
            set
            {
                _IsSelectedCurveHelpContext = value;
                RaisePropertyChanged("IsSelectedCurveHelpContext");
            }
        }

        public bool IsSelectedStatesConfigurationContext
        {
            get { return _IsSelectedStatesConfigurationContext; }
            set
            {
                _IsSelectedStatesConfigurationContext = value;
                RaisePropertyChanged("IsSelectedStatesConfigurationContext");
            }
        }

        /// <summary>
        /// Plain stored flag. It has no link to PortCom, so changing the port text does not enable
        /// or disable anything here.
        /// </summary>
        public bool IsPortEnabled
        {
            get { return _IsPortEnabled; }
            set
            {
                _IsPortEnabled = value;
                RaisePropertyChanged("IsPortEnabled");
            }
        }

        /// <summary>
        /// This property is backed by _IsSelectedNew, and OptionsSelected by _IsSelectedOptions.
        /// The notification carries the property name, not the field name, because that is what
        /// bindings listen for.
        /// </summary>
        public bool NewSelected
        {
            get { return _IsSelectedNew; }
            set
            {
                _IsSelectedNew = value;
                RaisePropertyChanged("NewSelected");
            }
        }

        public bool OptionsSelected
        {
            get { return _IsSelectedOptions; }
            set
            {
                _IsSelectedOptions = value;
                RaisePropertyChanged("OptionsSelected");
            }
        }

        /// <summary>
        /// The window title is stored and raised on every assignment, even when the same text is
        /// assigned again.
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                RaisePropertyChanged("Title");
            }
        }

        /// <summary>
        /// Languages exposes the _Translations field, but SelectedLanguage looks for matches in a
        /// different field, _Languages. Replacing this collection changes what the view lists, not
        /// what a selection can match against.
        /// </summary>
        public ObservableCollection<SiComTranslation> Languages
        {
            get { return _Translations; }
            set
            {
                _Translations = value;
                RaisePropertyChanged("Languages");
            }
        }

        /// <summary>
        /// The warning visibility is raised before the new value is stored, on every assignment.
        /// This includes null and re-selecting the current language, so either still shows the
        /// warning. On a match, the matched entry's Culture, not the SiComTranslation itself,
        /// becomes ModelConfiguration.DefaultLanguage.
        /// </summary>
        public SiComTranslation SelectedLanguage
        {
            get { return _SelectedLanguage; }
            set
            {
                VisibilityWarningLanguage = Visibility.Visible;

                _SelectedLanguage = value;
                RaisePropertyChanged("SelectedLanguage");
                // The match is by Name against value.Original, not by reference. A null value
                // matches no language. If no language matches, the selection still changes but the
                // preference is not saved.
                var language = value == null ? null : _Languages.Where(x => x.Name == value.Original).FirstOrDefault();
                if (language != null)
                {
                    ((App)System.Windows.Application.Current).ModelConfiguration.DefaultLanguage = language.Culture;
                    // Each matched assignment writes the configuration once, immediately, with no
                    // batching.
                    _ConfigurationService.SaveConfig();
                }
            }
        }

        /// <summary>
        /// Replacing the collection notifies a change of reference only. SelectedEquipment is left
        /// as it was, even if it is not in the new list.
        /// </summary>
        public ObservableCollection<SiComProductionEquipment> Equipments
        {
            get { return _Equipments; }
            set
            {
                _Equipments = value;
                RaisePropertyChanged("Equipments");
            }
        }

        /// <summary>
        /// A null value is ignored completely: the previous equipment stays selected and no
        /// notification is raised. A list control clearing its selection therefore leaves this
        /// property unchanged. A non-null value is stored and announced before LoadVersions runs,
        /// so LoadVersions sees the new equipment. LoadVersions also runs when the same equipment
        /// is assigned again.
        /// </summary>
        public SiComProductionEquipment SelectedEquipment
        {
            get { return _SelectedEquipment; }
            set
            {
                if (value != null)
                {
                    if (_ManagementEnabled)
                    {
                        VisibilityManagement = Visibility.Visible;
                    }

                    _SelectedEquipment = value;
                    RaisePropertyChanged("SelectedEquipment");
                    LoadVersions();
                }
            }
        }

        /// <summary>
        /// Versions is replaced as a whole collection. Bindings are told only that the reference
        /// changed.
        /// </summary>
        public ObservableCollection<FirmwareVector> Versions
        {
            get { return _Versions; }
            set
            {
                _Versions = value;
                RaisePropertyChanged("Versions");
            }
        }

        /// <summary>
        /// Adresses is spelled as the property name stands. Bindings must use this exact spelling.
        /// </summary>
        public ObservableCollection<ModbusAdress> Adresses
        {
            get { return _Adresses; }
            set
            {
                _Adresses = value;
                RaisePropertyChanged("Adresses");
            }
        }

        /// <summary>
        /// A null address is stored and notified but not saved, so the configuration keeps its
        /// previous DefaultAddress. A non-null address saves its Name and then calls SaveConfig on
        /// every such assignment.
        /// </summary>
        public ModbusAdress SelectedModbusAdress
        {
            get { return _SelectedModbusAdress; }
            set
            {
                _SelectedModbusAdress = value;
                RaisePropertyChanged("SelectedModbusAdress");
                if (value != null)
                {
                    ((App)System.Windows.Application.Current).ModelConfiguration.DefaultAddress = value.Name;
                    _ConfigurationService.SaveConfig();
                }
            }
        }

        public List<SiComFlavourCompany> Flavours
        {
            get { return _Flavours; }
            set
            {
                _Flavours = value;
                RaisePropertyChanged("Flavours");
            }
        }

        /// <summary>
        /// The value is stored and notified before the lookup. The saved setting comes from the
        /// entry in _Flavours whose Id equals value.Id, and it stores that entry's Flavour.
        /// value.Id is read without a null test, so the setter expects a non-null flavour. When no
        /// entry has that Id, the selection still changes but nothing is saved.
        /// </summary>
        public SiComFlavourCompany SelectedFlavour
        {
            get { return _SelectedFlavour; }
            set
            {
                _SelectedFlavour = value;
                RaisePropertyChanged("SelectedFlavour");
                var flavour = _Flavours.Where(x => x.Id == value.Id).FirstOrDefault();
                if (flavour != null)
                {
                    ((App)System.Windows.Application.Current).ModelConfiguration.Flavour = flavour.Flavour;
                    _ConfigurationService.SaveConfig();
                }
            }
        }

        /// <summary>
        /// The path getters read live from ModelConfiguration or Settings.Default on every access.
        /// The setters throw away the assigned value and only raise PropertyChanged. Assigning
        /// anything, even null, is therefore how code asks bindings to re-read a path after the
        /// underlying setting has changed.
        /// </summary>
        public string LogPath
        {
            get { return ((App)System.Windows.Application.Current).ModelConfiguration.PathLog; }
            set { RaisePropertyChanged("LogPath"); }
        }

        /// <summary>
        /// To change this path, update Settings.Default.DefaultSettingFolder and then assign any
        /// value here to refresh the view.
        /// </summary>
        public string SettingPath
        {
            get { return Settings.Default.DefaultSettingFolder; }
            set { RaisePropertyChanged("SettingPath"); }
        }

        public string ConfigurationPath
        {
            get { return Settings.Default.DefaultConfigurationFolder; }
            set { RaisePropertyChanged("ConfigurationPath"); }
        }

        /// <summary>
        /// Same read-through pattern, backed by Settings.Default.DefaultEventsFolder. Assigning a
        /// value does not change the folder.
        /// </summary>
        public string EventsPath
        {
            get { return Settings.Default.DefaultEventsFolder; }
            set { RaisePropertyChanged("EventsPath"); }
        }

        public string FaultsPath
        {
            get { return Settings.Default.DefaultFaultsFolder; }
            set { RaisePropertyChanged("FaultsPath"); }
        }

        public string DemandsPath
        {
            get { return Settings.Default.DefaultDemandsFolder; }
            set { RaisePropertyChanged("DemandsPath"); }
        }

        public string OscillosPath
        {
            get { return Settings.Default.DefaultOscillosFolder; }
            set { RaisePropertyChanged("OscillosPath"); }
        }

        /// <summary>
        /// Logging on or off is written straight into ModelConfiguration.EnabledLog and saved
        /// before the notification fires. Assigning the current value again still triggers a save.
        /// </summary>
        public bool EnabledLogs
        {
            get { return ((App)System.Windows.Application.Current).ModelConfiguration.EnabledLog; }
            set
            {
                ((App)System.Windows.Application.Current).ModelConfiguration.EnabledLog = value;
                _ConfigurationService.SaveConfig();
                RaisePropertyChanged("EnabledLogs");
            }
        }

        /// <summary>
        /// The port name is kept only in _PortCom. Nothing here saves it to the configuration,
        /// unlike the Modbus address.
        /// </summary>
        public string PortCom
        {
            get { return _PortCom; }
            set
            {
                _PortCom = value;
                RaisePropertyChanged("PortCom");
            }
        }

        /// <summary>
        /// Version and DataBaseVersion are independent display strings. Each is stored and notified
        /// on every assignment.
        /// </summary>
        public string Version
        {
            get { return _Version; }
            set
            {
                _Version = value;
                RaisePropertyChanged("Version");
            }
        }

        /// <summary>
        /// Year is computed from the local clock on each read. Assigning it only raises
        /// PropertyChanged, which makes the view read the current year again.
        /// </summary>
        public string Year
        {
            get { return DateTime.Now.Year.ToString(); }
            set
            {
                RaisePropertyChanged("Year");
            }
        }

        public string DataBaseVersion
        {
            get { return _DataBaseVersion; }
            set
            {
                _DataBaseVersion = value;
                RaisePropertyChanged("DataBaseVersion");
            }
        }

        /// <summary>
        /// This notification uses nameof, so renaming the property keeps the notification in step,
        /// unlike the string literals above.
        /// </summary>
        public string SicomData
        {
            get { return _SicomData; }
            set
            {
                _SicomData = value;
                RaisePropertyChanged(nameof(SicomData));
            }
        }

        #endregion PROPERTIES


        #region EVENTS

        /// <summary>
        /// Keeps each workspace's RequestClose handler in step with membership of Areas. Added
        /// items are subscribed and removed items are unsubscribed. A Replace event carries both
        /// lists, so the new item gains the handler and the old one loses it. A Move lists the same
        /// item in both, so it is subscribed and then unsubscribed in that order, leaving it with
        /// no RequestClose handler. ObservableCollection.Clear raises Reset with OldItems null, so
        /// workspaces removed that way keep their handler.
        /// </summary>
        private void OnWorkspaces_Changed(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The null and Count checks let events that carry only one side, such as Add or
            // Remove, skip the loop they do not need.
            if (e.NewItems != null && e.NewItems.Count != 0)
                foreach (WorkspaceViewModel workspace in e.NewItems)
                    workspace.RequestClose += OnWorkspace_RequestClose;

            if (e.OldItems != null && e.OldItems.Count != 0)
                foreach (WorkspaceViewModel workspace in e.OldItems)
                    workspace.RequestClose -= OnWorkspace_RequestClose;
        }

        /// <summary>
        /// Routes a workspace's close request to a close method chosen by its runtime type. Every
        /// check is a separate if, not an else-if, so an instance matching several of these types
        /// is passed to each matching method in the order written.
        /// </summary>
        private void OnWorkspace_RequestClose(object sender, EventArgs e)
        {
            // The as cast yields null when the sender is not a WorkspaceViewModel. Every is test
            // below is then false and nothing is closed.
            WorkspaceViewModel workspace = sender as WorkspaceViewModel;

            // All four main monitor types go through the same CloseMainMonitor method.
            if (workspace is MainMonitorBusinessAViewModel)
                CloseMainMonitor(workspace);

            if (workspace is MainMonitorBusinessBViewModel)
                CloseMainMonitor(workspace);

            if (workspace is MainMonitorBusinessCViewModel)
                CloseMainMonitor(workspace);

            if (workspace is MainMonitorBusinessDViewModel)
                CloseMainMonitor(workspace);

            // StatesViewModel and StatesBusinessCViewModel close through different methods.
            if (workspace is StatesViewModel)
                CloseStates(workspace);

            if (workspace is StatesBusinessCViewModel)
                CloseStatesBusinessC(workspace);

            if (workspace is SettingsBusinessAViewModel)
                CloseSettingsBusinessA(workspace);

            if (workspace is SettingsBusinessFViewModel)
                CloseSettingsBusinessF(workspace);

            if (workspace is SettingsBusinessGViewModel)
                CloseSettingsBusinessG(workspace);

            if (workspace is ConfigurationsBusinessAViewModel)
                CloseConfigurationBusinessA(workspace);

            if (workspace is ConfigurationsBusinessBViewModel)
                CloseConfigurationBusinessB(workspace);

            if (workspace is ConfigurationsBusinessCViewModel)
                CloseConfigurationBusinessC(workspace);

            if (workspace is ConfigurationsBusinessDViewModel)
                CloseConfigurationBusinessD(workspace);

            if (workspace is ConfigurationsBusinessEViewModel)
                CloseConfigurationBusinessE(workspace);

            if (workspace is ConfigurationsBusinessFViewModel)
                CloseConfigurationBusinessF(workspace);

            if (workspace is ConfigurationsBusinessGViewModel)
                CloseConfigurationBusinessG(workspace);

            if (workspace is ConfigurationsBusinessHViewModel)
                CloseConfigurationBusinessH(workspace);

            // Events, faults, oscillos, demands and curve help each have one close method per
            // type. Adding a new workspace type needs a new branch here, or its close request is
            // ignored.
            if (workspace is EventsBusinessAViewModel)
                CloseEventsBusinessA(workspace);

            if (workspace is EventsBusinessBViewModel)
                CloseEventsBusinessB(workspace);

            if (workspace is EventsBusinessGViewModel)
                CloseEventsBusinessG(workspace);

            if (workspace is FaultsBusinessAViewModel)
                CloseFaultReportsBusinessA(workspace);

            if (workspace is FaultsBusinessFViewModel)
                CloseFaultReportsBusinessF(workspace);

            if (workspace is FaultsBusinessHViewModel)
                CloseFaultReportsBusinessH(workspace);

            if (workspace is OscillosBusinessAViewModel)
                CloseOscillosBusinessA(workspace);

            if (workspace is OscillosBusinessBViewModel)
                CloseOscillosBusinessB(workspace);

            if (workspace is OscillosBusinessCViewModel)
                CloseOscillosBusinessC(workspace);

            if (workspace is OscillosBusinessDViewModel)
                CloseOscillosBusinessD(workspace);

            if (workspace is OscillosBusinessEViewModel)
                CloseOscillosBusinessE(workspace);

            if (workspace is OscillosBusinessFViewModel)
                CloseOscillosBusinessF(workspace);

            if (workspace is OscillosBusinessGViewModel)
                CloseOscillosBusinessG(workspace);

            if (workspace is DemandsBusinessAViewModel)
                CloseDemandsBusinessA(workspace);

            if (workspace is DemandsBusinessFViewModel)
                CloseDemandsBusinessF(workspace);

            if (workspace is DemandsBusinessGViewModel)
                CloseDemandsBusinessG(workspace);

            if (workspace is DemandsBusinessHViewModel)
                CloseDemandsBusinessH(workspace);

            if (workspace is CurveHelpBusinessAViewModel)
                CloseCurveHelpBusinessA(workspace);

            if (workspace is CurveHelpBusinessBViewModel)
                CloseCurveHelpBusinessB(workspace);

            if (workspace is CurveHelpBusinessCViewModel)
                CloseCurveHelpBusinessC(workspace);

            // Template workspaces use their own close methods, separate from the matching
            // non-template types.
            if (workspace is SettingsTemplateBusinessAViewModel)
                CloseSettingsFileA(workspace);

            if (workspace is SettingsTemplateBusinessFViewModel)
                CloseSettingsFileF(workspace);

            if (workspace is ConfigurationsTemplateBusinessAViewModel)
                CloseConfigurationTemplateBusinessA(workspace);

            if (workspace is ConfigurationsTemplateBusinessBViewModel)
                CloseConfigurationTemplateBusinessB(workspace);

            if (workspace is ConfigurationsTemplateBusinessCViewModel)
                CloseConfigurationTemplateBusinessC(workspace);

            if (workspace is ConfigurationsTemplateBusinessDViewModel)
                CloseConfigurationTemplateBusinessD(workspace);

            if (workspace is ConfigurationsTemplateBusinessEViewModel)
                CloseConfigurationTemplateBusinessE(workspace);

            if (workspace is ConfigurationsTemplateBusinessFViewModel)
                CloseConfigurationTemplateBusinessF(workspace);

            if (workspace is ConfigurationsTemplateBusinessGViewModel)
                CloseConfigurationTemplateBusinessG(workspace);

            if (workspace is ConfigurationsTemplateBusinessHViewModel)
                CloseConfigurationTemplateBusinessH(workspace);
        }

        /// <summary>
        /// Reacts to a change of selected workspace by recording it, taking the ribbon status from
        /// the event, and passing nine flags to CheckRibbonMonitor according to the workspace
        /// family.
        /// </summary>
        private void OnWorkspace_SelectedWorkspace(object sender, WorkspaceEventArgs e)
        {
            // Selecting the workspace that is already current does nothing, not even a ribbon
            // status update. SetActiveWorkspace writes _CurrentWorkspace directly, so a later
            // selection event for that same workspace is treated as unchanged here.
            if (_CurrentWorkspace != e.Selected)
            {
                _CurrentWorkspace = e.Selected;
                // StatusRibbon is set before the flags are chosen, so it follows the event even in
                // the fallback branch.
                StatusRibbon = e.RibbonStatus;

                // Families are tested in order, and each selects one true position among the nine
                // flags. For example, an OscillosBusinessCViewModel fails the settings,
                // configuration, events and faults tests, matches the oscillos test, and passes
                // true only in the seventh position.
                if (_CurrentWorkspace is SettingsBusinessAViewModel || _CurrentWorkspace is SettingsBusinessFViewModel || _CurrentWorkspace is SettingsBusinessGViewModel)
                    CheckRibbonMonitor(false, false, true, false, false, false, false, false, false);

                else if (_CurrentWorkspace is ConfigurationsBusinessAViewModel || _CurrentWorkspace is ConfigurationsBusinessBViewModel || _CurrentWorkspace is ConfigurationsBusinessCViewModel ||
                         _CurrentWorkspace is ConfigurationsBusinessDViewModel || _CurrentWorkspace is ConfigurationsBusinessEViewModel || _CurrentWorkspace is ConfigurationsBusinessFViewModel ||
                         _CurrentWorkspace is ConfigurationsBusinessGViewModel || _CurrentWorkspace is ConfigurationsBusinessHViewModel)
                    CheckRibbonMonitor(false, false, false, true, false, false, false, false, false);

                else if (_CurrentWorkspace is EventsBusinessAViewModel || _CurrentWorkspace is EventsBusinessBViewModel || _CurrentWorkspace is EventsBusinessGViewModel)
                    CheckRibbonMonitor(false, false, false, false, true, false, false, false, false);

                else if (_CurrentWorkspace is FaultsBusinessAViewModel || _CurrentWorkspace is FaultsBusinessFViewModel || _CurrentWorkspace is FaultsBusinessHViewModel)
                    CheckRibbonMonitor(false, false, false, false, false, true, false, false, false);

                else if (_CurrentWorkspace is OscillosBusinessAViewModel || _CurrentWorkspace is OscillosBusinessBViewModel || _CurrentWorkspace is OscillosBusinessCViewModel ||
                        _CurrentWorkspace is OscillosBusinessDViewModel || _CurrentWorkspace is OscillosBusinessEViewModel || _CurrentWorkspace is OscillosBusinessFViewModel ||
                        _CurrentWorkspace is OscillosBusinessGViewModel)
                    CheckRibbonMonitor(false, false, false, false, false, false, true, false, false);

                else if (_CurrentWorkspace is DemandsBusinessAViewModel || _CurrentWorkspace is DemandsBusinessFViewModel || _CurrentWorkspace is DemandsBusinessGViewModel ||
                         _CurrentWorkspace is DemandsBusinessHViewModel)
                    CheckRibbonMonitor(false, false, false, false, false, false, false, true, false);

                else if (_CurrentWorkspace is CurveHelpBusinessAViewModel || _CurrentWorkspace is CurveHelpBusinessBViewModel || _CurrentWorkspace is CurveHelpBusinessCViewModel)
                    CheckRibbonMonitor(false, false, false, false, false, false, false, false, true);

                else if (_CurrentWorkspace is SettingsTemplateBusinessAViewModel || _CurrentWorkspace is SettingsTemplateBusinessFViewModel ||
                        _CurrentWorkspace is ConfigurationsTemplateBusinessAViewModel || _CurrentWorkspace is ConfigurationsTemplateBusinessBViewModel ||
                        _CurrentWorkspace is ConfigurationsTemplateBusinessCViewModel || _CurrentWorkspace is ConfigurationsTemplateBusinessDViewModel ||
                        _CurrentWorkspace is ConfigurationsTemplateBusinessEViewModel || _CurrentWorkspace is ConfigurationsTemplateBusinessFViewModel ||
                        _CurrentWorkspace is ConfigurationsTemplateBusinessGViewModel || _CurrentWorkspace is ConfigurationsTemplateBusinessHViewModel)
                {
                    // Template workspaces are the only family that passes all nine flags as false.
                    CheckRibbonMonitor(false, false, false, false, false, false, false, false, false);
                }
                else if (_CurrentWorkspace is StatesBusinessCViewModel)
                {
                    // StatesBusinessCViewModel gets the second flag. StatesViewModel is not listed
                    // in any branch and falls to the final else.
                    CheckRibbonMonitor(false, true, false, false, false, false, false, false, false);
                }
                else
                {
                    // The fallback covers the four main monitor types, StatesViewModel and any
                    // unlisted type. It also covers a null e.Selected: when the current workspace
                    // was non-null, it becomes null, no is test matches, and only the first flag
                    // is true.
                    CheckRibbonMonitor(true, false, false, false, false, false, false, false, false);
                }
            }
        }

        /// <summary>
        /// Copies the new status without checking which workspace sent it, so a workspace that is
        /// not current can still change the ribbon status.
        /// </summary>
        private void OnWorkspace_ChangedRibbonStatus(object sender, RibbonStatusEventArgs e)
        {
            StatusRibbon = e.Status;
        }

        #endregion EVENTS

        #region PRIVATE METODS

        /// <summary>
        /// Makes a workspace current both in _CurrentWorkspace and in the default collection view
        /// of Areas. The field is written first, so the guard in OnWorkspace_SelectedWorkspace will
        /// treat a selection event for the same workspace as no change.
        /// </summary>
        private void SetActiveWorkspace(WorkspaceViewModel workspace)
        {
            _CurrentWorkspace = workspace;
            // Fetching the view through Areas ensures the collection exists. The null check covers
            // GetDefaultView returning no view.
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(Areas);
            if (collectionView != null)
                collectionView.MoveCurrentTo(workspace);
        }

        #endregion PRIVATE METODS
    }
}
