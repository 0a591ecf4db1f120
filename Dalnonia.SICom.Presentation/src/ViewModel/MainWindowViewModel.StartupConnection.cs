/*
 * Startup and connection logic for the main window view model. Init loads the version,
 * configuration, languages, flavours, equipment list and Modbus addresses, then puts the ribbon in
 * its idle state. After that, files passed at activation or picked in the open dialog switch the
 * window into file mode. DogTags runs the key dialog and the identification dialog in turn, builds
 * the equipment data, request set and engine, and starts communication; StopEngine closes the
 * monitor area and returns the ribbon to idle. Every ribbon change goes through CheckRibbonStatus,
 * which updates the shared _RibbonStatus and raises "StatusRibbon".
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Input;
using System.Deployment.Application;
using System.Net;

using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.View;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.Helpers;

using Dalnonia.SICom.Infrastructure;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;

using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.Domain.MainModule.Services;
using Dalnonia.SICom.Domain.Equipment.Services;

using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.App.Engine.Services;

using Core = Dalnonia.SICom;
using Presentation = Dalnonia.SICom.Presentation;
using Domain = Dalnonia.SICom.Domain;
using Infrastructure = Dalnonia.SICom.Infrastructure;
using Language = Dalnonia.SICom.Infrastructure.Resources;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    internal partial class MainWindowViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Call order matters: LoadConfiguration creates _ConfigurationService before anything can
        /// save, and LoadEquipments reads the flavour from the application's ModelConfiguration.
        /// _RibbonStatus must exist before CheckRibbonStatus dereferences it, so it is created just
        /// before the first ribbon update.
        /// </summary>
        private void Init()
        {
            this.LoadVersion();
            this.LoadConfiguration();
            this.LoadLanguages();
            this.LoadFlavours();
            this.LoadEquipments(((App)Application.Current).ModelConfiguration.Flavour);
            this.LoadModbusAdress();
            this._RibbonStatus = new RibbonStatus();
            this.CheckRibbonStatus(StatusSelector.EnabledCom);
        }

        /// <summary>
        /// Opens files handed to the application through its activation data, one entry at a time.
        /// Each entry is matched by extension against the settings and configuration resources; any
        /// other extension is skipped.
        /// </summary>
        public void CheckFileLaunch()
        {
            // Both the activation arguments and their data can be null when the application was
            // not started with activation data, so each level is checked before the entries are
            // read.
            if (AppDomain.CurrentDomain.SetupInformation.ActivationArguments != null)
            {
                if (AppDomain.CurrentDomain.SetupInformation.ActivationArguments.ActivationData != null)
                {
                    int cont = AppDomain.CurrentDomain.SetupInformation.ActivationArguments.ActivationData.Count();
                    for (int i = 0; i < cont; i++)
                    {
                        // Drops the first eight characters of the entry and turns each "%20" into
                        // a space, so a value such as "xxxxxxxxC:/My%20File" becomes "C:/My File".
                        string fullFileName = AppDomain.CurrentDomain.SetupInformation.ActivationArguments.ActivationData[i].Substring(8).Replace("%20", " ");
                        // Only the last four characters of the name are compared, so the extension
                        // resources must be four characters long, including the dot, to match.
                        if (fullFileName.Substring(fullFileName.Length - 4, 4) == Presentation.Properties.Resources.ExtensionSet)
                        {
                            // File mode turns off both Start and Stop communication and switches
                            // from the monitoring tab to the file operations tab before the file
                            // is loaded.
                            this.CheckRibbonStatus(StatusSelector.DisabledComForFileMode);

                            VisibilityMonitoring = Visibility.Collapsed;
                            VisibilityFileOperations = Visibility.Visible;
                            IsSelectedMonitoring = false;
                            IsSelectedFileOperations = true;

                            this.OpenSettingsFile(fullFileName);
                        }

                        // This is a separate check rather than an else branch; because the two
                        // extensions differ, one entry opens at most one file.
                        if (fullFileName.Substring(fullFileName.Length - 4, 4) == Presentation.Properties.Resources.ExtensionSec)
                        {
                            this.CheckRibbonStatus(StatusSelector.DisabledComForFileMode);

                            VisibilityMonitoring = Visibility.Collapsed;
                            VisibilityFileOperations = Visibility.Visible;
                            IsSelectedMonitoring = false;
                            IsSelectedFileOperations = true;

                            this.OpenConfigurationFile(fullFileName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the equipment data file in the application's deployment data directory with a
        /// fresh download. Every exception is swallowed, including the one
        /// ApplicationDeployment.CurrentDeployment raises when the application is not network
        /// deployed, so a failed update leaves the existing file in place and gives the user no
        /// message.
        /// </summary>
        private void CheckEquipmentsUpdate()
        {
            try
            {
                WebClient webClient = new WebClient();
                webClient.DownloadFile("https://equipment-data.example/sicomdata/Siaf.zip", ApplicationDeployment.CurrentDeployment.DataDirectory + @"\Siaf.sdf");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lets the user pick a settings or configuration file and opens it in file mode. The same
        /// extension test and tab switch are used as for files passed at activation.
        /// </summary>
        private void Open()
        {
            // open file dialog service
            IOpenFileDialog openFileDialog = ServiceLocator.Resolve<IOpenFileDialog>();
            // The filter combines both file types into one list, so the dialog shows settings and
            // configuration files together.
            openFileDialog.Filter = Presentation.Properties.Resources.FileFilterSetting + "|" + Presentation.Properties.Resources.FileFilterConfiguration;

            if (_DialogService.ShowOpenFileDialog(this, openFileDialog) == System.Windows.Forms.DialogResult.OK)
            {
                if (openFileDialog.FileName.Substring(openFileDialog.FileName.Length - 4, 4) == Presentation.Properties.Resources.ExtensionSet)
                {
                    this.CheckRibbonStatus(StatusSelector.DisabledComForFileMode);

                    VisibilityMonitoring = Visibility.Collapsed;
                    VisibilityFileOperations = Visibility.Visible;
                    IsSelectedMonitoring = false;
                    IsSelectedFileOperations = true;

                    this.OpenSettingsFile(openFileDialog.FileName);
                }

                if (openFileDialog.FileName.Substring(openFileDialog.FileName.Length - 4, 4) == Presentation.Properties.Resources.ExtensionSec)
                {
                    this.CheckRibbonStatus(StatusSelector.DisabledComForFileMode);

                    VisibilityMonitoring = Visibility.Collapsed;
                    VisibilityFileOperations = Visibility.Visible;
                    IsSelectedMonitoring = false;
                    IsSelectedFileOperations = true;

                    this.OpenConfigurationFile(openFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Asks for a log folder. Unlike the three folder pickers below, it stores the choice in
        /// the application's ModelConfiguration and saves it through _ConfigurationService instead
        /// of the user settings.
        /// </summary>
        private void OpenFolder()
        {
            IFolderBrowserDialog folderBrowserDialog = ServiceLocator.Resolve<IFolderBrowserDialog>();
            folderBrowserDialog.Description = Presentation.Properties.Resources.MessageInfoLogPath;
            folderBrowserDialog.ShowNewFolderButton = true;

            if (_DialogService.ShowFolderBrowserDialog(this, folderBrowserDialog) == System.Windows.Forms.DialogResult.OK)
            {
                ((App)Application.Current).ModelConfiguration.PathLog = folderBrowserDialog.SelectedPath;
                this._ConfigurationService.SaveConfig();
                // Notifies the "LogPath" binding only after the choice is saved, so the displayed
                // path matches what is stored; cancelling the dialog changes nothing.
                this.RaisePropertyChanged("LogPath");
            }
        }

        /// <summary>
        /// Stores the chosen folder as the default settings folder in user settings and saves them
        /// straight away, so the choice is kept between sessions.
        /// </summary>
        private void OpenFolderSetting()
        {
            IFolderBrowserDialog folderBrowserDialog = ServiceLocator.Resolve<IFolderBrowserDialog>();
            folderBrowserDialog.Description = Presentation.Properties.Resources.MessageInfoLogPath;
            folderBrowserDialog.ShowNewFolderButton = true;

            if (_DialogService.ShowFolderBrowserDialog(this, folderBrowserDialog) == System.Windows.Forms.DialogResult.OK)
            {
                Presentation.Properties.Settings.Default.DefaultSettingFolder = folderBrowserDialog.SelectedPath;
                Presentation.Properties.Settings.Default.Save();
                this.RaisePropertyChanged("SettingPath");
            }
        }

        /// <summary>
        /// Works like OpenFolderSetting, but stores the default folder for configuration files and
        /// refreshes "ConfigurationPath".
        /// </summary>
        private void OpenFolderConfiguration()
        {
            IFolderBrowserDialog folderBrowserDialog = ServiceLocator.Resolve<IFolderBrowserDialog>();
            folderBrowserDialog.Description = Presentation.Properties.Resources.MessageInfoLogPath;
            folderBrowserDialog.ShowNewFolderButton = true;

            if (_DialogService.ShowFolderBrowserDialog(this, folderBrowserDialog) == System.Windows.Forms.DialogResult.OK)
            {
                Presentation.Properties.Settings.Default.DefaultConfigurationFolder = folderBrowserDialog.SelectedPath;
                Presentation.Properties.Settings.Default.Save();
                this.RaisePropertyChanged("ConfigurationPath");
            }
        }

        /// <summary>
        /// Works like OpenFolderSetting, but stores the default folder for oscillos and refreshes
        /// "OscillosPath".
        /// </summary>
        private void OpenFolderOscillos()
        {
            IFolderBrowserDialog folderBrowserDialog = ServiceLocator.Resolve<IFolderBrowserDialog>();
            folderBrowserDialog.Description = Presentation.Properties.Resources.MessageInfoLogPath;
            folderBrowserDialog.ShowNewFolderButton = true;

            if (_DialogService.ShowFolderBrowserDialog(this, folderBrowserDialog) == System.Windows.Forms.DialogResult.OK)
            {
                Presentation.Properties.Settings.Default.DefaultOscillosFolder = folderBrowserDialog.SelectedPath;
                Presentation.Properties.Settings.Default.Save();
                this.RaisePropertyChanged("OscillosPath");
            }
        }

        /// <summary>
        /// Maps a ribbon state onto the flags of _RibbonStatus and raises "StatusRibbon" once at
        /// the end, whichever case ran, so bindings refresh after the whole set is updated.
        /// </summary>
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            switch (statusSelector)
            {
                // Idle state: only Start is allowed, every view and action is off, and the port
                // selector is enabled again.
                case StatusSelector.EnabledCom:
                    this._RibbonStatus.CanStartCom = true;
                    this._RibbonStatus.CanStopCom = false;
                    this._RibbonStatus.CanViewStates = false;
                    this._RibbonStatus.CanViewSettings = false;
                    this._RibbonStatus.CanViewConfiguration = false;
                    this._RibbonStatus.CanViewHMISetup = false;
                    this._RibbonStatus.CanViewEvents = false;
                    this._RibbonStatus.CanViewFaults = false;
                    this._RibbonStatus.CanViewDemands = false;
                    this._RibbonStatus.CanViewOscillos = false;
                    this._RibbonStatus.CanSetDateTime = false;
                    this._RibbonStatus.CanSetCounters = false;
                    this._RibbonStatus.CanExecuteManeuver = false;
                    this._RibbonStatus.CanChangeModel = false;
                    this._RibbonStatus.CanChangeAccess = false;
                    this._RibbonStatus.CanViewCurveHelp = false;
                    this.IsPortEnabled = true;
                    break;
                // Connected state: Stop is allowed and each view or action is enabled only when
                // the connected equipment reports that capability. _MonitorEquipment must already
                // be set, as DogTags does before it calls this case.
                case StatusSelector.DisabledCom:
                    this._RibbonStatus.CanStartCom = false;
                    this._RibbonStatus.CanStopCom = true;
                    // States and counters each count as present when either the single or the
                    // grouped variant exists.
                    this._RibbonStatus.CanViewStates = this._MonitorEquipment.HasStates || this._MonitorEquipment.HasStatesGroup;
                    this._RibbonStatus.CanViewSettings = this._MonitorEquipment.HasSettings;
                    this._RibbonStatus.CanViewConfiguration = this._MonitorEquipment.HasConfigurations;
                    this._RibbonStatus.CanViewHMISetup = this._MonitorEquipment.HasHMISetups;
                    this._RibbonStatus.CanViewEvents = this._MonitorEquipment.HasEvents;
                    this._RibbonStatus.CanViewFaults = this._MonitorEquipment.HasFaultReports;
                    this._RibbonStatus.CanViewDemands = this._MonitorEquipment.HasDemands;
                    this._RibbonStatus.CanViewOscillos = this._MonitorEquipment.HasOscillos;
                    this._RibbonStatus.CanSetDateTime = true;
                    this._RibbonStatus.CanSetCounters = this._MonitorEquipment.HasCounters || this._MonitorEquipment.HasCountersGroup;
                    this._RibbonStatus.CanExecuteManeuver = this._MonitorEquipment.HasManeuvers;
                    this._RibbonStatus.CanChangeModel = this._MonitorEquipment.HasChangeName;
                    this._RibbonStatus.CanChangeAccess = this._MonitorEquipment.HasChangeAccess;
                    this._RibbonStatus.CanViewCurveHelp = this._MonitorEquipment.HasCurveHelp;
                    this.IsPortEnabled = false;
                    break;
                // The two file-mode cases change only Start and Stop and leave every view flag as
                // it was.
                case StatusSelector.EnabledComForFileMode:
                    this._RibbonStatus.CanStartCom = true;
                    this._RibbonStatus.CanStopCom = false;
                    break;
                case StatusSelector.DisabledComForFileMode:
                    this._RibbonStatus.CanStartCom = false;
                    this._RibbonStatus.CanStopCom = false;
                    break;
                // Any other selector changes no ribbon flag and only hides the initial-values
                // configuration area.
                default:
                    this.VisibilitySetInitialValuesConfiguration = Visibility.Hidden;
                    break;
            }

            this.RaisePropertyChanged("StatusRibbon");
        }

        /// <summary>
        /// Refreshes only the settings, access and model flags from _MonitorEquipment, so
        /// capabilities that finish loading later can become available without resetting the rest
        /// of the ribbon.
        /// </summary>
        private void CheckRibbonStatusAsynLoadPending()
        {
            this._RibbonStatus.CanViewSettings = this._MonitorEquipment.HasSettings;
            this._RibbonStatus.CanChangeAccess = this._MonitorEquipment.HasChangeAccess;
            this._RibbonStatus.CanChangeModel = this._MonitorEquipment.HasChangeName;
            this.RaisePropertyChanged("StatusRibbon");
        }

        /// <summary>
        /// Runs the connection flow. The key dialog collects the port or address and the password,
        /// the identification dialog identifies the equipment, and on success the engine is built
        /// and started. Cancelling either dialog leaves the ribbon and engine untouched.
        /// </summary>
        private void DogTags()
        {
            KeyWindowViewModel keyWindowViewModel = null;
            DogTagsWindowViewModel dogTagsWindowViewModel = null;
            int timeOut = 0;

            try
            {
                keyWindowViewModel = new KeyWindowViewModel(this._UserSettingHelper, this._ConfigurationService, this.SelectedFlavour);

                // When InitWindow fails, the view model's own InitError is thrown so that the
                // catch block below shows the ports error dialog.
                if (keyWindowViewModel.InitWindow(this.SelectedFlavour))
                {
                    // Pre-fills the Modbus address with the configured default before the dialog
                    // is shown.
                    keyWindowViewModel.SelectedModbusAddress.Name = ((App)Application.Current).ModelConfiguration.DefaultAddress;
                    bool? result = this._DialogService.ShowDialog<KeyWindow>(this, keyWindowViewModel);

                    if (result == true)
                    {
                        // Three connection kinds are supported: serial, the IsTcp variant using
                        // AddressIP and PortTCP, and a second TCP variant using AddressTcpIP and
                        // TcpIpPort. Each builds the identification view model with its own
                        // parameters and sets the matching PortCom label.
                        if (keyWindowViewModel.IsSerial)
                        {
                            dogTagsWindowViewModel = new DogTagsWindowViewModel(keyWindowViewModel.PasswordFormatted, keyWindowViewModel.SelectedPortItem.Name, keyWindowViewModel.SelectedPortSpeed.Name, keyWindowViewModel.SelectedModbusAddress.Name, this._UserSettingHelper);
                            // For serial the label is the message resource, then the separator,
                            // then the port name; the TCP labels append address, IP separator and
                            // port instead.
                            this.PortCom = Presentation.Properties.Resources.XamlMainWindowMessages9 + Language.General.Separator + keyWindowViewModel.SelectedPortItem.Name;
                        }
                        else
                        {
                            if (keyWindowViewModel.IsTcp)
                            {
                                // int.Parse throws on a port text that is not a number; the
                                // exception reaches the catch block and shows the ports error
                                // dialog.
                                dogTagsWindowViewModel = new DogTagsWindowViewModel(keyWindowViewModel.PasswordFormatted, keyWindowViewModel.AddressIP, int.Parse(keyWindowViewModel.PortTCP), keyWindowViewModel.SelectedModbusAddress.Name, this._UserSettingHelper, true);
                                this.PortCom = Presentation.Properties.Resources.XamlMainWindowMessages9 + Language.General.Separator + keyWindowViewModel.AddressIP + Language.General.SeparatorIp + keyWindowViewModel.PortTCP;
                            }
                            else
                            {
                                dogTagsWindowViewModel = new DogTagsWindowViewModel(keyWindowViewModel.PasswordFormatted, keyWindowViewModel.AddressTcpIP, int.Parse(keyWindowViewModel.TcpIpPort), keyWindowViewModel.SelectedModbusAddress.Name, this._UserSettingHelper);
                                this.PortCom = Presentation.Properties.Resources.XamlMainWindowMessages9 + Language.General.Separator + keyWindowViewModel.AddressTcpIP + Language.General.SeparatorIp + keyWindowViewModel.TcpIpPort;
                            }
                        }

                        result = this._DialogService.ShowDialog<DogTagsWindow>(this, dogTagsWindowViewModel);

                        if (result == true)
                        {
                            if (dogTagsWindowViewModel.IsFinishSuccessful)
                            {
                                // The wait cursor covers building the equipment data and the
                                // engine and is reset once the engine has been wired up.
                                Mouse.OverrideCursor = Cursors.Wait;

                                _EquipmentName = dogTagsWindowViewModel.EquipmentName;
                                // _Model joins the equipment name and model with no separator, and
                                // the window title is built from it.
                                _Model = dogTagsWindowViewModel.EquipmentName + dogTagsWindowViewModel.Model;

                                this.Title = this._Model + Language.General.Space + Language.General.SeparatorVersion + Language.General.Space + Presentation.Properties.Resources.XamlTitleApp;

                                // The order matters: EquipmentData must exist before
                                // CommandRequests and the engine, which both take it, and a new
                                // task id is made for each connection so this run can be told
                                // apart.
                                _MonitorEquipment = new EquipmentData(dogTagsWindowViewModel.ProductionEquipmentVersionId.Value, dogTagsWindowViewModel.EquipmentName, dogTagsWindowViewModel.Model, ((App)Application.Current).ModelConfiguration.DefaultLanguage);
                                _MonitorEquipment.EquipmentMainVersionDescription = dogTagsWindowViewModel.EquipmentMainVersionDescription;
                                _Requests = new CommandRequests(_MonitorEquipment);
                                _TaskId = Guid.NewGuid().ToString();
                                this._SiComEngine = new SIComEngine(keyWindowViewModel.Password, this._Requests, ((App)Application.Current).ModelConfiguration.DefaultLanguage, this._MonitorEquipment.TimeRequest, 0, ((App)Application.Current).ModelConfiguration.EnabledLog, ((App)Application.Current).ModelConfiguration.PathLog, this._MonitorEquipment);

                                // The error handler is attached before communication starts, so
                                // errors raised while connecting are also reported.
                                this._SiComEngine.EngineError += new SIComEngineErrorEventHandler(SiComEngine_EngineError);
                                this._SiComEngine.IdentificationType = dogTagsWindowViewModel.IdentificationType;

                                Mouse.OverrideCursor = Cursors.Arrow;

                                if (keyWindowViewModel.IsSerial)
                                {
                                    // The global timeout is read from user settings under
                                    // "DefaultTimeoutGlobalRTU" for serial and
                                    // "DefaultTimeoutGlobalTCP" for both TCP kinds. FirstOrDefault
                                    // returns null when the key is missing, and reading .Value
                                    // then throws into the catch block.
                                    timeOut = int.Parse(this._UserSettingHelper.UserSettings.Where(y => y.Key == "DefaultTimeoutGlobalRTU").FirstOrDefault().Value);

                                    // The serial port name has the configured port settings
                                    // appended before it is passed to the engine, along with the
                                    // baud rate reported by the identification dialog.
                                    this._SiComEngine.StartCommunicationAsync(dogTagsWindowViewModel.Baudrate, keyWindowViewModel.SelectedPortItem.Name + ((App)Application.Current).ModelConfiguration.PortConfig, keyWindowViewModel.SelectedModbusAddress.Name, _TaskId);
                                }
                                else
                                {
                                    if (keyWindowViewModel.IsTcp)
                                    {
                                        timeOut = int.Parse(this._UserSettingHelper.UserSettings.Where(y => y.Key == "DefaultTimeoutGlobalTCP").FirstOrDefault().Value);

                                        this._SiComEngine.StartCommunicationAsync(keyWindowViewModel.AddressIP, int.Parse(keyWindowViewModel.PortTCP), keyWindowViewModel.SelectedModbusAddress.Name, timeOut, _TaskId);
                                    }
                                    else
                                    {
                                        timeOut = int.Parse(this._UserSettingHelper.UserSettings.Where(y => y.Key == "DefaultTimeoutGlobalTCP").FirstOrDefault().Value);

                                        this._SiComEngine.StartCommunicationAsync(keyWindowViewModel.AddressTcpIP, int.Parse(keyWindowViewModel.TcpIpPort), keyWindowViewModel.SelectedModbusAddress.Name, timeOut, _TaskId);
                                    }

                                    // WifiTypeDirty is copied to the engine only for the two TCP
                                    // kinds.
                                    this._SiComEngine.WifiTypeDirty = dogTagsWindowViewModel.WifiTypeDirty;
                                }

                                // The ribbon switches to the connected state while communication
                                // is still starting, because StartCommunicationAsync does not wait
                                // for the link to come up.
                                this.CheckRibbonStatus(StatusSelector.DisabledCom);

                                this.ShowMainMonitor();
                            }
                        }
                    }
                }
                else
                {
                    // The thrown error leads to the ports error dialog, because keyWindowViewModel
                    // is already set at this point.
                    throw keyWindowViewModel.InitError;
                }

                keyWindowViewModel.FreeData();
                keyWindowViewModel.Dispose();
                if (dogTagsWindowViewModel != null)
                {
                    dogTagsWindowViewModel.Dispose();
                }
            }
            catch (Exception)
            {
                // The error dialog appears only when the key view model was created; if its
                // constructor failed, the cursor is reset with no message. Dispatcher.Invoke runs
                // the dialog on the UI thread.
                if (keyWindowViewModel != null)
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                        {
                            ErrorWindowViewModel errorWindowViewModel = new ErrorWindowViewModel(Presentation.Properties.Resources.XamlPortsErrorTitle, Presentation.Properties.Resources.MessagePortsScanError);
                            this._DialogService.ShowDialog<ErrorWindow>(this, errorWindowViewModel);
                        }
                   ));
                }

                // Resets the cursor in case the exception was thrown while the wait cursor was
                // shown.
                Mouse.OverrideCursor = Cursors.Arrow;
            }
            finally
            {
                if (keyWindowViewModel != null)
                {
                    keyWindowViewModel.FreeData();
                    keyWindowViewModel.Dispose();
                }

                if (dogTagsWindowViewModel != null)
                {
                    dogTagsWindowViewModel.Dispose();
                }
            }
        }

        /// <summary>
        /// Closes the first monitor area found, checking variants A, B, C and D in that order; only
        /// one is closed even if several are open. The ribbon returns to the idle state even when
        /// no monitor is found.
        /// </summary>
        private void StopEngine()
        {
            MainMonitorBusinessAViewModel mainMonitorBusinessAViewModel = this.Areas.FirstOrDefault(vm => vm is MainMonitorBusinessAViewModel) as MainMonitorBusinessAViewModel;

            if (mainMonitorBusinessAViewModel != null)
            {
                this.CloseMainMonitor(mainMonitorBusinessAViewModel);
            }
            else
            {
                MainMonitorBusinessBViewModel mainMonitorBusinessBViewModel = this.Areas.FirstOrDefault(vm => vm is MainMonitorBusinessBViewModel) as MainMonitorBusinessBViewModel;

                if (mainMonitorBusinessBViewModel != null)
                {
                    this.CloseMainMonitor(mainMonitorBusinessBViewModel);
                }
                else
                {
                    MainMonitorBusinessCViewModel mainMonitorBusinessCViewModel = this.Areas.FirstOrDefault(vm => vm is MainMonitorBusinessCViewModel) as MainMonitorBusinessCViewModel;

                    if (mainMonitorBusinessCViewModel != null)
                    {
                        this.CloseMainMonitor(mainMonitorBusinessCViewModel);
                    }
                    else
                    {
                        MainMonitorBusinessDViewModel mainMonitorBusinessDViewModel = this.Areas.FirstOrDefault(vm => vm is MainMonitorBusinessDViewModel) as MainMonitorBusinessDViewModel;

                        if (mainMonitorBusinessDViewModel != null)
                        {
                            this.CloseMainMonitor(mainMonitorBusinessDViewModel);
                        }
                    }
                }
            }

            this.CheckRibbonStatus(StatusSelector.EnabledCom);
        }

        /// <summary>
        /// ApplicationDeployment.CurrentDeployment throws when the application is not network
        /// deployed; in that case the assembly version is shown instead. The two cases get
        /// different suffixes so the version text shows which one applies.
        /// </summary>
        private void LoadVersion()
        {
            try
            {
                this.Version = ApplicationDeployment.CurrentDeployment.CurrentVersion + " - OM";
            }
            catch (Exception)
            {
                this.Version = Assembly.GetExecutingAssembly().GetName().Version + " - PM";
            }
        }

        /// <summary>
        /// Uses the path of the running assembly as the configuration location, and passes the
        /// application's ModelConfiguration so that later saves write back the values the rest of
        /// the code changes.
        /// </summary>
        private void LoadConfiguration()
        {
            string exeConfigPath = Assembly.GetExecutingAssembly().Location;
            _ConfigurationService = new AppConfigurationService(exeConfigPath, ((App)Application.Current).ModelConfiguration);
        }

        /// <summary>
        /// Builds the language list the user sees. Each available language gets the first
        /// translation of its name whose language culture matches the configured default language;
        /// languages without such a translation are left out.
        /// </summary>
        private void LoadLanguages()
        {
            ISiComLanguageService siComLanguageService = IoCFactory.Resolve<ISiComLanguageService>();
            this._Languages = siComLanguageService.FindLanguages();

            this._Translations = new ObservableCollection<SiComTranslation>();
            ISiComTranslationService siComTranslationService = IoCFactory.Resolve<ISiComTranslationService>();

            foreach (SiComLanguage item in this._Languages)
            {
                SiComTranslation siComTranslation = siComTranslationService.FindTranslationsByName(item.Name).Where(x => x.SiComLanguague.Culture == ((App)Application.Current).ModelConfiguration.DefaultLanguage).FirstOrDefault();

                if (siComTranslation != null)
                {
                    this._Translations.Add(siComTranslation);
                }
            }

            // The list is rebuilt in alphabetical order of the translated text, so the order shown
            // follows the configured language rather than the stored order.
            this._Translations = new ObservableCollection<SiComTranslation>(this._Translations.OrderBy(x => x.Translated));

            this.RaisePropertyChanged("Languages");

            // The selected entry is found through the stored language name. For example, if the
            // configured culture belongs to the language named X, the selection is the translation
            // whose Original is X. If no language matches, SelectedLanguage is left unchanged.
            SiComLanguage matchingLanguage = this._Languages.Where(x => x.Culture == ((App)Application.Current).ModelConfiguration.DefaultLanguage).FirstOrDefault();

            if (matchingLanguage != null)
            {
                this.SelectedLanguage = this._Translations.Where(x => x.Original == matchingLanguage.Name).FirstOrDefault();
            }

            // Hides the language warning, since the selection now comes from the stored
            // configuration.
            this.VisibilityWarningLanguage = Visibility.Collapsed;
        }

        /// <summary>
        /// Loads the flavours and selects the one stored in the configuration; FirstOrDefault gives
        /// null when no flavour matches. If loading throws, the first flavour already held in
        /// _Flavours is selected instead.
        /// </summary>
        private void LoadFlavours()
        {
            try
            {
                ISiComFlavourCompanyService siComFlavourCompanyService = IoCFactory.Resolve<ISiComFlavourCompanyService>();
                this._Flavours = siComFlavourCompanyService.FindFlavours();

                this.RaisePropertyChanged("Flavours");

                this.SelectedFlavour = this._Flavours.Where(x => x.Flavour == ((App)Application.Current).ModelConfiguration.Flavour).FirstOrDefault();
            }
            catch (Exception)
            {
                this.SelectedFlavour = this._Flavours.FirstOrDefault();
            }
        }

        /// <summary>
        /// Lists every production equipment, sorted by name, with no flavour or enabled filter.
        /// </summary>
        private void LoadEquipments()
        {
            ISiComProductionEquipmentService siComProductionEquipmentService = IoCFactory.Resolve<ISiComProductionEquipmentService>();
            this.Equipments = new ObservableCollection<SiComProductionEquipment>(siComProductionEquipmentService.FindProductionEquipments().OrderBy(x => x.Name));
        }

        /// <summary>
        /// Lists only the enabled production equipment of the given flavour, sorted by name. Init
        /// uses this overload with the configured flavour.
        /// </summary>
        private void LoadEquipments(Guid flavour)
        {
            ISiComProductionEquipmentService siComProductionEquipmentService = IoCFactory.Resolve<ISiComProductionEquipmentService>();
            this.Equipments = new ObservableCollection<SiComProductionEquipment>(siComProductionEquipmentService.FindProductionEquipments().Where(x => x.Flavour == flavour && x.Enabled).OrderBy(x => x.Name));
        }

        /// <summary>
        /// Loads the runtime database version and the firmware vectors of the selected equipment.
        /// Both services are resolved by the equipment name, so _SelectedEquipment must be set
        /// first.
        /// </summary>
        private void LoadVersions()
        {

            IDataBaseService dataBaseService = IoCFactory.Resolve<IDataBaseService>(this._SelectedEquipment.Name);

            this.DataBaseVersion = dataBaseService.FindDataBase((int)DataBaseType.Runtime).Version;
            // Shows the spinner and hides the version list while the firmware vectors load. The
            // load runs on the same call, so the spinner only appears if the bindings refresh
            // during it.
            VisibilityEquipmentVersions = Visibility.Collapsed;
            VisibilitySpinEquipmentVersions = Visibility.Visible;
            IsSpinEquipmentVersions = true;

            IEquipmentService equipmentService = IoCFactory.Resolve<IEquipmentService>(this._SelectedEquipment.Name);

            this.Versions = new ObservableCollection<FirmwareVector>(equipmentService.FindFirmwareVectors(this._SelectedEquipment.Name));

            // Hides the spinner and shows the version list again once the collection has been
            // replaced.
            VisibilitySpinEquipmentVersions = Visibility.Collapsed;
            IsSpinEquipmentVersions = false;
            VisibilityEquipmentVersions = Visibility.Visible;
        }
    }
}
