using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.Infrastructure;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Fluent;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media;
using static System.Array;
using Brushes = System.Windows.Media.Brushes;
using static System.Net.Mime.MediaTypeNames;
using Application = System.Windows.Application;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    internal partial class MainWindowViewModel : ViewModelBase, IDisposable
    {
        #region Constructor

        /// <summary>
        /// Constructor MainWindowViewModel
        /// </summary>
        public MainWindowViewModel()
        {
            // SicomData takes the local clock's year as text once, at construction, and is not
            // refreshed while the window stays open.
            SicomData = DateTime.Now.Year.ToString();
            // The dialog service is resolved before Init runs so that anything Init does can
            // already show dialogs.
            _DialogService = ServiceLocator.Resolve<IDialogService>();
            // The cast expects the "AppName" resource to be a string; any other resource type
            // makes this line throw, and a missing key leaves Title null.
            Title = (string)Application.Current.Resources["AppName"];

            // Init comes last so it sees the dialog service and Title already set. This
            // constructor never assigns _UserSettingHelper, so it stays null here.
            Init();
        }


        /// <summary>
        /// Constructor MainWindowViewModel
        /// </summary>
        public MainWindowViewModel(UserSettingHelper userSettingHelper)
        {
            // This repeats the parameterless constructor's setup. Keep the two in step when either
            // one changes.
            SicomData = DateTime.Now.Year.ToString();
            _DialogService = ServiceLocator.Resolve<IDialogService>();
            Title = (string)Application.Current.Resources["AppName"];
            // The helper is stored before Init so Init can use it. This is the only constructor
            // that sets it, and the argument is not checked for null.
            _UserSettingHelper = userSettingHelper;

            // Init runs after every field above is assigned. Moving it earlier would let it see a
            // null helper.
            Init();
        }

        #endregion

        #region Commands

        /// <summary>
        /// Backing field for the lazily created command. It stays null until the property is first
        /// read.
        /// </summary>
        private RelayCommand _OpenCommand;

        /// <summary>
        /// Open a configuration File
        /// </summary>
        public RelayCommand OpenCommand
        {
            get
            {
                // The command is built on first read and the same instance is returned after that,
                // so bindings that read the property more than once share one object. The check is
                // not locked; it relies on being read from the UI thread.
                if (_OpenCommand == null)
                {
                    // The command parameter is ignored; Open takes no input from the binding.
                    _OpenCommand = new RelayCommand((x) => { Open(); });
                }

                return _OpenCommand;
            }
        }

        private RelayCommand _ExitCommand;

        /// <summary>
        /// Exit the program.
        /// </summary>
        public RelayCommand ExitCommand
        {
            get
            {
                if (_ExitCommand == null)
                {
                    // Shutdown ends the whole application, not just this window. Shutdown does not
                    // call Dispose on this view model.
                    _ExitCommand = new RelayCommand((x) => { Application.Current.Shutdown(); });
                }

                return _ExitCommand;
            }
        }

        private RelayCommand _NewConfigurationFileCommand;

        /// <summary>
        /// Create a new configuration File
        /// </summary>
        public RelayCommand NewConfigurationFileCommand
        {
            get
            {
                if (_NewConfigurationFileCommand == null)
                {
                    // The command parameter is ignored; the new file comes from
                    // CreateNewConfigurationFile alone.
                    _NewConfigurationFileCommand = new RelayCommand((x) => { CreateNewConfigurationFile(); });
                }

                return _NewConfigurationFileCommand;
            }
        }

        private RelayCommand _NewSettingFileCommand;

        /// <summary>
        /// Create a new setting File
        /// </summary>
        public RelayCommand NewSettingFileCommand
        {
            get
            {
                if (_NewSettingFileCommand == null)
                {
                    // The command parameter is ignored, as with the other lazily built commands.
                    _NewSettingFileCommand = new RelayCommand((x) => { CreateNewSettingsFile(); });
                }

                return _NewSettingFileCommand;
            }
        }


        private RelayCommand _FolderDialogCommand;

        /// <summary>
        /// Open folder dialog to open a configuration file. 
        /// </summary>
        public RelayCommand FolderDialogCommand
        {
            get
            {
                if (_FolderDialogCommand == null)
                {
                    // Runs OpenFolder. FolderConfigurationDialogCommand has the same summary but
                    // runs OpenFolderConfiguration, so the two are separate commands.
                    _FolderDialogCommand = new RelayCommand((x) => { OpenFolder(); });
                }

                return _FolderDialogCommand;
            }
        }
        private RelayCommand _FolderSettingDialogCommand;

        /// <summary>
        /// Open folder dialog to open a setting file. 
        /// </summary>
        public RelayCommand FolderSettingDialogCommand
        {
            get
            {
                if (_FolderSettingDialogCommand == null)
                {
                    // Runs OpenFolderSetting, the settings counterpart of the configuration folder
                    // command.
                    _FolderSettingDialogCommand = new RelayCommand((x) => { OpenFolderSetting(); });
                }

                return _FolderSettingDialogCommand;
            }
        }

        private RelayCommand _FolderConfigurationDialogCommand;

        /// <summary>
        /// Open folder dialog to open a configuration file. 
        /// </summary>
        public RelayCommand FolderConfigurationDialogCommand
        {
            get
            {
                if (_FolderConfigurationDialogCommand == null)
                {
                    // Runs OpenFolderConfiguration, which is a different method from OpenFolder
                    // even though both summaries name configuration files.
                    _FolderConfigurationDialogCommand = new RelayCommand((x) => { OpenFolderConfiguration(); });
                }

                return _FolderConfigurationDialogCommand;
            }
        }

        private RelayCommand _FolderOscillosDialogCommand;

        /// <summary>
        /// Open folder dialog to save oscillogram file. 
        /// </summary>
        public RelayCommand FolderOscillosDialogCommand
        {
            get
            {
                if (_FolderOscillosDialogCommand == null)
                {
                    // Runs OpenFolderOscillos, which the summary describes as choosing where
                    // oscillogram files are saved.
                    _FolderOscillosDialogCommand = new RelayCommand((x) => { OpenFolderOscillos(); });
                }

                return _FolderOscillosDialogCommand;
            }
        }

        private RelayCommand _CheckEquipmentsUpdateCommand;
        /// <summary>
        /// Check equipments update command. It is built lazily like the others and runs
        /// CheckEquipmentsUpdate.
        /// </summary>
        public RelayCommand CheckEquipmentsUpdateCommand
        {
            get
            {
                if (_CheckEquipmentsUpdateCommand == null)
                {
                    _CheckEquipmentsUpdateCommand = new RelayCommand((x) => { CheckEquipmentsUpdate(); });
                }

                return _CheckEquipmentsUpdateCommand;
            }
        }

        private RelayCommand _StartComCommand;

        /// <summary>
        /// Start engine
        /// </summary>
        public RelayCommand StartComCommand
        {
            get
            {
                if (_StartComCommand == null)
                {
                    // The start command runs DogTags rather than a method named after starting.
                    // Bindings should use StartComCommand, not the method name.
                    _StartComCommand = new RelayCommand((x) => { DogTags(); });
                }

                return _StartComCommand;
            }
        }

        private RelayCommand _StopComCommand;

        /// <summary>
        /// Stop Engine
        /// </summary>
        public RelayCommand StopComCommand
        {
            get
            {
                if (_StopComCommand == null)
                {
                    // Stop is a separate command instance from start. Nothing here keeps the two
                    // from both being enabled at once.
                    _StopComCommand = new RelayCommand((x) => { StopEngine(); });
                }

                return _StopComCommand;
            }
        }

        private RelayCommand _StatesViewCommand;

        /// <summary>
        /// Show States View.
        /// </summary>
        public RelayCommand StatesViewCommand
        {
            get
            {
                if (_StatesViewCommand == null)
                {
                    // Each view command builds its command once and only forwards to the matching
                    // Show method.
                    _StatesViewCommand = new RelayCommand((x) => { ShowStates(); });
                }

                return _StatesViewCommand;
            }
        }

        private RelayCommand _EventsViewCommand;

        /// <summary>
        /// Show Events view.
        /// </summary>
        public RelayCommand EventsViewCommand
        {
            get
            {
                if (_EventsViewCommand == null)
                {
                    _EventsViewCommand = new RelayCommand((x) => { ShowEvents(); });
                }

                return _EventsViewCommand;
            }
        }

        private RelayCommand _FaultsViewCommand;

        /// <summary>
        /// Show Faults view.
        /// </summary>
        public RelayCommand FaultsViewCommand
        {
            get
            {
                if (_FaultsViewCommand == null)
                {
                    _FaultsViewCommand = new RelayCommand((x) => { ShowFaults(); });
                }

                return _FaultsViewCommand;
            }
        }

        private RelayCommand _DemandsViewCommand;

        /// <summary>
        /// Show Demands view.
        /// </summary>
        public RelayCommand DemandsViewCommand
        {
            get
            {
                if (_DemandsViewCommand == null)
                {
                    _DemandsViewCommand = new RelayCommand((x) => { ShowDemands(); });
                }

                return _DemandsViewCommand;
            }
        }
        private RelayCommand _OscillosViewCommand;

        /// <summary>
        /// Show Oscillos view.
        /// </summary>
        public RelayCommand OscillosViewCommand
        {
            get
            {
                if (_OscillosViewCommand == null)
                {
                    _OscillosViewCommand = new RelayCommand((x) => { ShowOscillos(); });
                }

                return _OscillosViewCommand;
            }
        }
        private RelayCommand _SettingsViewCommand;

        /// <summary>
        /// Show Settings view.
        /// </summary>
        public RelayCommand SettingsViewCommand
        {
            get
            {
                if (_SettingsViewCommand == null)
                {
                    _SettingsViewCommand = new RelayCommand((x) => { ShowSettings(); });
                }

                return _SettingsViewCommand;
            }
        }

        private RelayCommand _ConfigurationViewCommand;

        /// <summary>
        /// Show Configuration view.
        /// </summary>
        public RelayCommand ConfigurationViewCommand
        {
            get
            {
                if (_ConfigurationViewCommand == null)
                {
                    _ConfigurationViewCommand = new RelayCommand((x) => { ShowConfigurations(); });
                }

                return _ConfigurationViewCommand;
            }
        }

        private RelayCommand _HmiSetupViewCommand;

        /// <summary>
        /// Show Hmi Setup view.
        /// </summary>
        public RelayCommand HmiSetupViewCommand
        {
            get
            {
                if (_HmiSetupViewCommand == null)
                {
                    // Unlike the other view commands, this one runs ChangeHmiSetups rather than a
                    // Show method.
                    _HmiSetupViewCommand = new RelayCommand((x) => { ChangeHmiSetups(); });
                }

                return _HmiSetupViewCommand;
            }
        }

        private RelayCommand _CurveHelpViewCommand;

        /// <summary>
        /// Show Curver Help view.
        /// </summary>
        public RelayCommand CurveHelpViewCommand
        {
            get
            {
                if (_CurveHelpViewCommand == null)
                {
                    // The command name says CurveHelp while the method it runs is ShowCurverHelp.
                    _CurveHelpViewCommand = new RelayCommand((x) => { ShowCurverHelp(); });
                }

                return _CurveHelpViewCommand;
            }
        }


        private RelayCommand _SaveFileCommand;

        /// <summary>
        /// Save file
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                if (_SaveFileCommand == null)
                {
                    // The property is named SaveCommand while its backing field is
                    // _SaveFileCommand. Bindings must use the property name.
                    _SaveFileCommand = new RelayCommand((x) => { SaveFile(); });
                }

                return _SaveFileCommand;
            }
        }

        private RelayCommand _SaveFileAsCommand;

        /// <summary>
        /// Save as file
        /// </summary>
        public RelayCommand SaveAsCommand
        {
            get
            {
                if (_SaveFileAsCommand == null)
                {
                    // The property is named SaveAsCommand while its backing field is
                    // _SaveFileAsCommand.
                    _SaveFileAsCommand = new RelayCommand((x) => { SaveFileAs(); });
                }

                return _SaveFileAsCommand;
            }
        }

        private RelayCommand _HelperSettingsCommand;

        /// <summary>
        /// Show the curve helper of the current settings file
        /// </summary>
        public RelayCommand HelperSettingsCommand
        {
            get
            {
                if (_HelperSettingsCommand == null)
                {
                    _HelperSettingsCommand = new RelayCommand((x) => { HelperSettings(); });
                }

                return _HelperSettingsCommand;
            }
        }

        /// <summary>
        /// Backing fields for the equipment and file commands below. A field listed here without a
        /// matching property in this file stays null until code elsewhere in the class creates its
        /// command.
        /// </summary>
        private RelayCommand _SendSettingsCommand;
        private RelayCommand _RefreshSettingsCommand;
        private RelayCommand _ExportSettingsCommand;
        private RelayCommand _ImportSettingsCommand;
        private RelayCommand _SendConfigurationCommand;
        private RelayCommand _SendConfigurationStateCommand;
        private RelayCommand _RefreshConfigurationCommand;
        private RelayCommand _RefreshConfigurationStateCommand;
        private RelayCommand _ExportConfigurationCommand;
        private RelayCommand _ImportConfigurationCommand;
        private RelayCommand _ImportConfigurationDefaultCommand;
        private RelayCommand _ImportConfigurationStateDefaultCommand;
        private RelayCommand _ExportConfigurationBaseCommand;
        private RelayCommand _ExportConfigurationStateCommand;
        private RelayCommand _ImportConfigurationBaseCommand;
        private RelayCommand _ImportConfigurationStateCommand;
        private RelayCommand _DeleteEventsCommand;
        private RelayCommand _RefreshEventsCommand;
        private RelayCommand _ExportEventsCommand;
        private RelayCommand _DeleteFaultsCommand;
        private RelayCommand _RefreshFaultsCommand;
        private RelayCommand _ExportFaultsCommand;
        private RelayCommand _DetailFaultsCommand;
        private RelayCommand _DeleteOscillosCommand;
        private RelayCommand _RefreshOscillosCommand;
        private RelayCommand _ExportOscillosCommand;
        private RelayCommand _DeleteDemandsCommand;
        private RelayCommand _RefreshDemandsCommand;
        private RelayCommand _ExportDemandsCommand;
        /// <summary>
        /// These fields have no property in this file, so they are only set if other parts of the
        /// class assign them.
        /// </summary>
        private RelayCommand _SetDateTimeCommand;
        private RelayCommand _SetCountersCommand;
        private RelayCommand _ExecuteManeuverCommand;
        private RelayCommand _ChangeAccessCommand;
        private RelayCommand _ChangeModelCommand;

        /// <summary>
        /// Send setting command
        /// </summary>
        public RelayCommand SendSettingsCommand
        {
            get
            {
                if (_SendSettingsCommand == null)
                {
                    // The command parameter is ignored; what is sent comes from
                    // SendSettingsToEquipment.
                    _SendSettingsCommand = new RelayCommand((x) => { SendSettingsToEquipment(); });
                }

                return _SendSettingsCommand;
            }
        }

        /// <summary>
        /// Refresh Settings command.
        /// </summary>
        public RelayCommand RefreshSettingsCommand
        {
            get
            {
                if (_RefreshSettingsCommand == null)
                {
                    _RefreshSettingsCommand = new RelayCommand((x) => { RefreshSettings(); });
                }

                return _RefreshSettingsCommand;
            }
        }

        /// <summary>
        /// Export Settings command.
        /// </summary>
        public RelayCommand ExportSettingsCommand
        {
            get
            {
                if (_ExportSettingsCommand == null)
                {
                    // Export and import run the ...ToEquipment methods; the names alone do not
                    // show which way the data moves.
                    _ExportSettingsCommand = new RelayCommand((x) => { ExportSettingsToEquipment(); });
                }

                return _ExportSettingsCommand;
            }
        }

        /// <summary>
        /// Import Settings command.
        /// </summary>
        public RelayCommand ImportSettingsCommand
        {
            get
            {
                if (_ImportSettingsCommand == null)
                {
                    _ImportSettingsCommand = new RelayCommand((x) => { ImportSettingsToEquipment(); });
                }

                return _ImportSettingsCommand;
            }
        }

        /// <summary>
        /// Send Configuration command.
        /// </summary>
        public RelayCommand SendConfigurationCommand
        {
            get
            {
                if (_SendConfigurationCommand == null)
                {
                    _SendConfigurationCommand = new RelayCommand((x) => { SendConfigurationToEquipment(); });
                }

                return _SendConfigurationCommand;
            }
        }

        /// <summary>
        /// Send ConfigurationState command.
        /// </summary>
        public RelayCommand SendConfigurationStateCommand
        {
            get
            {
                if (_SendConfigurationStateCommand == null)
                {
                    // The configuration state commands are separate instances from the plain
                    // configuration commands and run different methods.
                    _SendConfigurationStateCommand = new RelayCommand((x) => { SendConfigurationStateToEquipment(); });
                }

                return _SendConfigurationStateCommand;
            }
        }

        /// <summary>
        /// Refresh Configuration command.
        /// </summary>
        public RelayCommand RefreshConfigurationCommand
        {
            get
            {
                if (_RefreshConfigurationCommand == null)
                {
                    _RefreshConfigurationCommand = new RelayCommand((x) => { RefreshConfiguration(); });
                }

                return _RefreshConfigurationCommand;
            }
        }

        /// <summary>
        /// Refresh ConfigurationState command.
        /// </summary>
        public RelayCommand RefreshConfigurationStateCommand
        {
            get
            {
                if (_RefreshConfigurationStateCommand == null)
                {
                    _RefreshConfigurationStateCommand = new RelayCommand((x) => { RefreshConfigurationState(); });
                }

                return _RefreshConfigurationStateCommand;
            }
        }

        /// <summary>
        /// Export Configuration command.
        /// </summary>
        public RelayCommand ExportConfigurationCommand
        {
            get
            {
                if (_ExportConfigurationCommand == null)
                {
                    _ExportConfigurationCommand = new RelayCommand((x) => { ExportConfigurationToEquipment(); });
                }

                return _ExportConfigurationCommand;
            }
        }

        /// <summary>
        /// Import Configuration command.
        /// </summary>
        public RelayCommand ImportConfigurationCommand
        {
            get
            {
                if (_ImportConfigurationCommand == null)
                {
                    _ImportConfigurationCommand = new RelayCommand((x) => { ImportConfigurationToEquipment(); });
                }

                return _ImportConfigurationCommand;
            }
        }

        /// <summary>
        /// Import Configuration default command.
        /// </summary>
        public RelayCommand ImportConfigurationDefaultCommand
        {
            get
            {
                if (_ImportConfigurationDefaultCommand == null)
                {
                    // The default imports run their own methods, separate from the file-based
                    // import commands.
                    _ImportConfigurationDefaultCommand = new RelayCommand((x) => { ImportConfigurationDefaultToEquipment(); });
                }

                return _ImportConfigurationDefaultCommand;
            }
        }

        /// <summary>
        /// Import ConfigurationState default command.
        /// </summary>
        public RelayCommand ImportConfigurationStateDefaultCommand
        {
            get
            {
                if (_ImportConfigurationStateDefaultCommand == null)
                {
                    _ImportConfigurationStateDefaultCommand = new RelayCommand((x) => { ImportConfigurationStateDefaultToEquipment(); });
                }

                return _ImportConfigurationStateDefaultCommand;
            }
        }

        /// <summary>
        /// Export ConfigurationBase command.
        /// </summary>
        public RelayCommand ExportConfigurationBaseCommand
        {
            get
            {
                if (_ExportConfigurationBaseCommand == null)
                {
                    // Base and state export are two commands, each with its own backing field and
                    // target method.
                    _ExportConfigurationBaseCommand = new RelayCommand((x) => { ExportConfigurationBaseToEquipment(); });
                }

                return _ExportConfigurationBaseCommand;
            }
        }

        /// <summary>
        /// Export ConfigurationState command.
        /// </summary>
        public RelayCommand ExportConfigurationStateCommand
        {
            get
            {
                if (_ExportConfigurationStateCommand == null)
                {
                    _ExportConfigurationStateCommand = new RelayCommand((x) => { ExportConfigurationStateToEquipment(); });
                }

                return _ExportConfigurationStateCommand;
            }
        }

        /// <summary>
        /// Import ConfigurationBase command.
        /// </summary>
        public RelayCommand ImportConfigurationBaseCommand
        {
            get
            {
                if (_ImportConfigurationBaseCommand == null)
                {
                    _ImportConfigurationBaseCommand = new RelayCommand((x) => { ImportConfigurationBaseToEquipment(); });
                }

                return _ImportConfigurationBaseCommand;
            }
        }

        /// <summary>
        /// Import ConfigurationState command.
        /// </summary>
        public RelayCommand ImportConfigurationStateCommand
        {
            get
            {
                if (_ImportConfigurationStateCommand == null)
                {
                    _ImportConfigurationStateCommand = new RelayCommand((x) => { ImportConfigurationStateToEquipment(); });
                }

                return _ImportConfigurationStateCommand;
            }
        }

        /// <summary>
        /// Delete Events command.
        /// </summary>
        public RelayCommand DeleteEventsCommand
        {
            get
            {
                if (_DeleteEventsCommand == null)
                {
                    // The delete commands only forward to their methods. Any confirmation before
                    // deleting has to come from those methods.
                    _DeleteEventsCommand = new RelayCommand((x) => { DeleteEvents(); });
                }

                return _DeleteEventsCommand;
            }
        }

        /// <summary>
        /// Refresh Events command.
        /// </summary>
        public RelayCommand RefreshEventsCommand
        {
            get
            {
                if (_RefreshEventsCommand == null)
                {
                    _RefreshEventsCommand = new RelayCommand((x) => { RefreshEvents(); });
                }

                return _RefreshEventsCommand;
            }
        }

        /// <summary>
        /// Export Events command.
        /// </summary>
        public RelayCommand ExportEventsCommand
        {
            get
            {
                if (_ExportEventsCommand == null)
                {
                    _ExportEventsCommand = new RelayCommand((x) => { ExportEvents(); });
                }

                return _ExportEventsCommand;
            }
        }

        /// <summary>
        /// Delete Faults command.
        /// </summary>
        public RelayCommand DeleteFaultsCommand
        {
            get
            {
                if (_DeleteFaultsCommand == null)
                {
                    _DeleteFaultsCommand = new RelayCommand((x) => { DeleteFaults(); });
                }

                return _DeleteFaultsCommand;
            }
        }

        /// <summary>
        /// Refresh Faults command.
        /// </summary>
        public RelayCommand RefreshFaultsCommand
        {
            get
            {
                if (_RefreshFaultsCommand == null)
                {
                    _RefreshFaultsCommand = new RelayCommand((x) => { RefreshFaults(); });
                }

                return _RefreshFaultsCommand;
            }
        }

        /// <summary>
        /// Export Faults command.
        /// </summary>
        public RelayCommand ExportFaultsCommand
        {
            get
            {
                if (_ExportFaultsCommand == null)
                {
                    _ExportFaultsCommand = new RelayCommand((x) => { ExportFaults(); });
                }

                return _ExportFaultsCommand;
            }
        }

        /// <summary>
        /// Detail Faults command.
        /// </summary>
        public RelayCommand DetailFaultsCommand
        {
            get
            {
                if (_DetailFaultsCommand == null)
                {
                    // The detail command forwards to DetailFaults with no parameter, so it works
                    // from whatever fault the view model already holds.
                    _DetailFaultsCommand = new RelayCommand((x) => { DetailFaults(); });
                }

                return _DetailFaultsCommand;
            }
        }

        

        /// <summary>
        /// Delete Oscillos command.
        /// </summary>
        public RelayCommand DeleteOscillosCommand
        {
            get
            {
                if (_DeleteOscillosCommand == null)
                {
                    _DeleteOscillosCommand = new RelayCommand((x) => { DeleteOscillos(); });
                }

                return _DeleteOscillosCommand;
            }
        }

        /// <summary>
        /// Refresh Oscillos command.
        /// </summary>
        public RelayCommand RefreshOscillosCommand
        {
            get
            {
                if (_RefreshOscillosCommand == null)
                {
                    _RefreshOscillosCommand = new RelayCommand((x) => { RefreshOscillos(); });
                }

                return _RefreshOscillosCommand;
            }
        }

        /// <summary>
        /// Export Oscillos command.
        /// </summary>
        public RelayCommand ExportOscillosCommand
        {
            get
            {
                if (_ExportOscillosCommand == null)
                {
                    _ExportOscillosCommand = new RelayCommand((x) => { ExportOscillos(); });
                }

                return _ExportOscillosCommand;
            }
        }

        /// <summary>
        /// Delete Demands command.
        /// </summary>
        public RelayCommand DeleteDemandsCommand
        {
            get
            {
                if (_DeleteDemandsCommand == null)
                {
                    _DeleteDemandsCommand = new RelayCommand((x) => { DeleteDemands(); });
                }

                return _DeleteDemandsCommand;
            }
        }

        /// <summary>
        /// Refresh Demands command.
        /// </summary>
        public RelayCommand RefreshDemandsCommand
        {
            get
            {
                if (_RefreshDemandsCommand == null)
                {
                    _RefreshDemandsCommand = new RelayCommand((x) => { RefreshDemands(); });
                }

                return _RefreshDemandsCommand;
            }
        }
        /// <summary>
        /// Backing fields for the curve help send and refresh commands. No property in this file
        /// assigns them.
        /// </summary>
        private RelayCommand _SendCurveHelpSettingsCommand;
        private RelayCommand _RefreshCurveHelpSettingsCommand;

        #endregion

        #region Fields

        /// <summary>
        /// Property window service
        /// </summary>
        private readonly IDialogService _DialogService;

        /// <summary>
        /// Property menu option 
        /// </summary>
        private RibbonStatus _RibbonStatus;

        /// <summary>
        /// Property status button Open
        /// </summary>
        private bool _IsOpen;

        /// <summary>
        /// Property area for ViewModel CollectionView
        /// </summary>
        private ObservableCollection<WorkspaceViewModel> _Areas;

        /// <summary>
        /// Property work space for ViewModel CollectionView
        /// </summary>
        private WorkspaceViewModel _CurrentWorkspace;

        /// <summary>
        /// Property engine for communication
        /// </summary>
        private SIComEngine _SiComEngine;

        /// <summary>
        /// Property management enabled
        /// </summary>
        private bool _ManagementEnabled;


        #endregion

        #region Visibity

        /// <summary>
        /// Visibility monitoring options
        /// </summary>
        private Visibility _VisibilityMonitoring;

        /// <summary>
        /// Visibility new options
        /// </summary>
        private Visibility _VisibilityNew;

        /// <summary>
        /// Visibility open options
        /// </summary>
        private Visibility _VisibilityOpen;

        /// <summary>
        /// Visibility options
        /// </summary>
        private Visibility _VisibilityManagement = Visibility.Collapsed;

        /// <summary>
        /// Visibility option tree
        /// </summary>
        private Visibility _VisibilityAreas = Visibility.Collapsed;

        /// <summary>
        /// Visibility content configuration software
        /// </summary>
        private Visibility _VisibilityFileOperations = Visibility.Collapsed;

        /// <summary>
        /// Visibility options manage States File
        /// </summary>
        private Visibility _VisibilityStatesConfigurationContext = Visibility.Collapsed;

        /// <summary>
        /// Visibility options manage Settings File
        /// </summary>
        private Visibility _VisibilitySettingsContext = Visibility.Collapsed;

        /// <summary>
        /// Visibility options manage Configuration File
        /// </summary>
        private Visibility _VisibilityConfigurationContext = Visibility.Collapsed;

        /// <summary>
        /// Visibility button set initial values configuration
        /// </summary>
        private Visibility _VisibilitySetInitialValuesConfiguration = Visibility.Collapsed;

        /// <summary>
        /// Visibility options manage Events
        /// </summary>
        private Visibility _VisibilityEventsContext = Visibility.Collapsed;

        /// <summary>
        /// Visibility options manage Faults
        /// </summary>
        private Visibility _VisibilityFaultsContext = Visibility.Collapsed;

        /// <summary>
        /// Visibility options manage Oscillos
        /// </summary>
        private Visibility _VisibilityOscillosContext = Visibility.Collapsed;

        /// <summary>
        /// Visibility options manage Demands
        /// </summary>
        private Visibility _VisibilityDemandsContext = Visibility.Collapsed;

        /// <summary>
        /// Visibility options manage Curve Help
        /// </summary>
        private Visibility _VisibilityHelpCurveContext = Visibility.Collapsed;

        /// <summary>
        /// Visibility options manage to versions equipments
        /// </summary>
        private Visibility _VisibilityEquipmentVersions = Visibility.Collapsed;

        /// <summary>
        /// Visibility Spin in equipment versions
        /// </summary>
        private bool _IsSpinEquipmentVersions;

        /// <summary>
        /// Visibility Spin in equipment versions
        /// </summary>
        private Visibility _VisibilitySpinEquipmentVersions = Visibility.Collapsed;

        /// <summary>
        /// Visibility logs options
        /// </summary>
        private Visibility _VisibilityLogsOptions = Visibility.Collapsed;


        /// <summary>
        /// Visibility change model options
        /// </summary>
        private Visibility _VisibilityChangeModel = Visibility.Collapsed;

        /// <summary>
        /// Visibility export base configuration options
        /// </summary>
        private Visibility _VisibilityExportBaseConfiguration = Visibility.Collapsed;

        /// <summary>
        /// Visibility import base configuration options
        /// </summary>
        private Visibility _VisibilityImportBaseConfiguration = Visibility.Collapsed;

        /// <summary>
        /// Visibility options warning languaje
        /// </summary>
        private Visibility _VisibilityWarningLanguage = Visibility.Collapsed;

        #endregion

        #region Options

        /// <summary>
        /// Property for open operations
        /// </summary>
        private bool _IsSelectedFileOperations;

        /// <summary>
        /// Property for setting options
        /// </summary>
        private bool _IsSelectedSettingContext;

        /// <summary>
        /// Property for configuration options
        /// </summary>
        private bool _IsSelectedConfigurationContext;

        /// <summary>
        /// Property for events options
        /// </summary>
        private bool _IsSelectedEventsContext;

        /// <summary>
        /// Property for faults options
        /// </summary>
        private bool _IsSelectedFaultsContext;

        /// <summary>
        /// Property for oscillos options
        /// </summary>
        private bool _IsSelectedOscillosContext;

        /// <summary>
        /// Property for demands options
        /// </summary>
        private bool _IsSelectedDemandsContext;

        /// <summary>
        /// Property for curve help options
        /// </summary>
        private bool _IsSelectedCurveHelpContext;

        /// <summary>
        /// Property for state configuration options
        /// </summary>
        private bool _IsSelectedStatesConfigurationContext;

        /// <summary>
        /// Property menu options
        /// </summary>
        private bool _IsSelectedOptions;

        /// <summary>
        /// Property for monitoring options
        /// </summary>
        private bool _IsSelectedMonitoring = true;

        /// <summary>
        /// Property for new options
        /// </summary>
        private bool _IsSelectedNew = true;

        #endregion

        #region Equipements

        /// <summary>
        /// Property to save Equipment name
        /// </summary>
        private string _EquipmentName;

        /// <summary>
        /// Property to save model Equipment
        /// </summary>
        private string _Model;

        /// <summary>
        /// Property to save title window
        /// </summary>
        private string _Title;

        /// <summary>
        /// Command request singleton
        /// </summary>
        private CommandRequests _Requests;

        /// <summary>
        /// Data monitor equipment singleton
        /// </summary>
        private EquipmentData _MonitorEquipment;

        /// <summary>
        /// Property to save CancellationToken Engine
        /// </summary>
        private string _TaskId;



        #endregion

        #region Language

        /// <summary>
        /// Property language translation
        /// </summary>
        private ObservableCollection<SiComTranslation> _Translations;

        /// <summary>
        /// Property list languages
        /// </summary>
        private List<SiComLanguage> _Languages;

        /// <summary>
        /// Property select language
        /// </summary>
        private SiComTranslation _SelectedLanguage;
        #endregion

        #region Equipments

        /// <summary>
        /// Property list equipments
        /// </summary>
        private ObservableCollection<SiComProductionEquipment> _Equipments;

        /// <summary>
        /// property equipment selected
        /// </summary>
        private SiComProductionEquipment _SelectedEquipment;

        #endregion

        #region Flavour

        /// <summary>
        /// property list flavours
        /// </summary>
        private List<SiComFlavourCompany> _Flavours;

        /// <summary>
        /// property flavour selected
        /// </summary>
        private SiComFlavourCompany _SelectedFlavour;

        #endregion

        #region Firmware

        /// <summary>
        /// Equipment firmware version
        /// </summary>
        private ObservableCollection<FirmwareVector> _Versions;

        #endregion

        #region Modbus Address

        /// <summary>
        /// Property Collections Dictionary for Modbus Adresses
        /// </summary>
        private ObservableCollection<ModbusAdress> _Adresses;

        /// <summary>
        /// Property set selected modbus adress
        /// </summary>
        private ModbusAdress _SelectedModbusAdress;

        #endregion

        #region Ports

        /// <summary>
        /// Port name
        /// </summary>
        private string _PortCom;

        /// <summary>
        /// Port enable
        /// </summary>
        private bool _IsPortEnabled = true;

        #endregion

        #region Data

        /// <summary>
        /// Property for company data
        /// </summary>
        private string _SicomData;

        /// <summary>
        /// Property for SiCom program version
        /// </summary>
        private string _Version;

        /// <summary>
        /// Property for user manage files
        /// </summary>
        private UserSettingHelper _UserSettingHelper;

        /// <summary>
        /// Property for database version
        /// </summary>
        private string _DataBaseVersion;

        /// <summary>
        /// Property for App Configuration
        /// </summary>
        private AppConfigurationService _ConfigurationService;

        #endregion

    }
   
}
