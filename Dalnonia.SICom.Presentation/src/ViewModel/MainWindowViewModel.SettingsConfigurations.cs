/*
 * Adds the main window view model's handlers for equipment settings and configuration workspaces.
 * The settings handlers pass send, refresh, save and open requests to the current workspace when
 * it is one of three settings view models. OpenSettingsFile reads a binary settings file and
 * checks it with VerifySettingsFile, which may fill in a missing version so the file can be
 * rewritten. It then opens the file in a settings view chosen by the monitored equipment. The
 * configuration handlers choose a view model type from the equipment's configuration kind, reuse
 * any instance of that type already in Areas, switch the ribbon to its configuration context and
 * activate it, and the close handlers return the ribbon to monitoring.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using System.Windows.Threading;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;

using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;

using TechNewLogic.GraphIT;

using System.IO;
using Dalnonia.SICom.Presentation.FileModel;
using System.Runtime.Serialization.Formatters.Binary;

#endregion // Using Directives

namespace Dalnonia.SICom.Presentation.ViewModel
{
    internal partial class MainWindowViewModel : ViewModelBase, IDisposable
    {
        #region Widgets Settings

        /// <summary>
        /// Forwards a send request to the active settings workspace. The type checks are exclusive,
        /// so at most one call runs, and nothing happens when _CurrentWorkspace is null or is any
        /// other kind of workspace.
        /// </summary>
        private void SendSettingsToEquipment()
        {
            if ( _CurrentWorkspace is SettingsBusinessAViewModel ) {
                ( _CurrentWorkspace as SettingsBusinessAViewModel ).SendSettingToEquipment();
            }
            if ( _CurrentWorkspace is SettingsBusinessFViewModel ) {
                ( _CurrentWorkspace as SettingsBusinessFViewModel ).SendSettingToEquipment();
            }
            if ( _CurrentWorkspace is SettingsBusinessGViewModel ) {
                ( _CurrentWorkspace as SettingsBusinessGViewModel ).SendSettingToEquipment();
            }
        }
        /// <summary>
        /// Asks the active settings workspace of type A, F or G to reload its settings, using the
        /// same type dispatch as SendSettingsToEquipment. For any other workspace, or none, the
        /// request is ignored.
        /// </summary>
        private void RefreshSettings()
        {
            if ( _CurrentWorkspace is SettingsBusinessAViewModel ) {
                ( _CurrentWorkspace as SettingsBusinessAViewModel ).RefreshSettings();
            }
            if ( _CurrentWorkspace is SettingsBusinessFViewModel ) {
                ( _CurrentWorkspace as SettingsBusinessFViewModel ).RefreshSettings();
            }
            if ( _CurrentWorkspace is SettingsBusinessGViewModel ) {
                ( _CurrentWorkspace as SettingsBusinessGViewModel ).RefreshSettings();
            }
        }
        /// <summary>
        /// Calls SaveSettingsToFile on the current workspace if it is one of the three settings
        /// view models. Otherwise the call does nothing and reports nothing to the user.
        /// </summary>
        private void ExportSettingsToEquipment()
        {
            if ( _CurrentWorkspace is SettingsBusinessAViewModel ) {
                ( _CurrentWorkspace as SettingsBusinessAViewModel ).SaveSettingsToFile();
            }
            if ( _CurrentWorkspace is SettingsBusinessFViewModel ) {
                ( _CurrentWorkspace as SettingsBusinessFViewModel ).SaveSettingsToFile();
            }
            if ( _CurrentWorkspace is SettingsBusinessGViewModel ) {
                ( _CurrentWorkspace as SettingsBusinessGViewModel ).SaveSettingsToFile();
            }
        }
        /// <summary>
        /// Calls OpenSettingFromFile on the current workspace if it is one of the three settings
        /// view models. Any other workspace, or none, leaves it a no-op.
        /// </summary>
        private void ImportSettingsToEquipment()
        {
            if ( _CurrentWorkspace is SettingsBusinessAViewModel ) {
                ( _CurrentWorkspace as SettingsBusinessAViewModel ).OpenSettingFromFile();
            }
            if ( _CurrentWorkspace is SettingsBusinessFViewModel ) {
                ( _CurrentWorkspace as SettingsBusinessFViewModel ).OpenSettingFromFile();
            }
            if ( _CurrentWorkspace is SettingsBusinessGViewModel ) {
                ( _CurrentWorkspace as SettingsBusinessGViewModel ).OpenSettingFromFile();
            }
        }
        /// <summary>
        /// Loads a settings file, checks it and may complete it, then opens it in the matching
        /// settings view. If the file fails the check, or any step throws, the ribbon and tabs
        /// return to monitoring; a throw also shows an error dialog.
        /// </summary>
        private void OpenSettingsFile( string fileName )
        {
            try {
                // A null file name, for example from a cancelled file picker, ends the method with
                // no change to the UI.
                if ( fileName != null ) {
                    bool updateFile = false;
                    FileStream sf = new FileStream( fileName, FileMode.Open );
                    BinaryFormatter sbf = new BinaryFormatter();
                    // The binder from SettingsBusinessGViewModel controls how type names in the
                    // stream are resolved while FileSettingsModel is rebuilt. A stream that is not
                    // a FileSettingsModel makes the cast throw, which goes to the catch block
                    // below.
                    sbf.Binder = new SettingsBusinessGViewModel.FileSettingsBinder();
                    FileSettingsModel fileSettings = (FileSettingsModel) sbf.Deserialize( sf );
                    // VerifySettingsFile may change fileSettings in memory (table ids and
                    // version). It sets updateFile only when those changes should be written back.
                    if ( VerifySettingsFile( fileSettings, out updateFile ) ) {
                        // The read stream is closed before the same path is opened again with
                        // FileMode.Create. Reopening for writing while it is still open would fail
                        // because of the sharing conflict.
                        sf.Close();
                        sf.Dispose();
                        // FileMode.Create truncates the existing file, so the whole file is
                        // replaced by the re-serialized model, which now holds the version chosen
                        // in the dialog.
                        if ( updateFile ) {
                            BinaryFormatter bf = new BinaryFormatter();
                            using ( FileStream fs = new FileStream( fileName, FileMode.Create ) )
                                bf.Serialize( fs, fileSettings );
                        }
                        // With monitored equipment, its SettingsBusiness value picks the view.
                        // Only A and F open a view here; any other value opens nothing.
                        if ( _MonitorEquipment != null ) {
                            switch ( _MonitorEquipment.SettingsBusiness ) {
                                case ModelEquipment.SettingBusiness.A:
                                    ShowFileSettingsBusinessA( null , null , null , null , fileName )
                                    ;
                                    break;
                                case ModelEquipment.SettingBusiness.F:
                                    ShowFileSettingsBusinessF( null , null , null , null , fileName )
                                    ;
                                    break;
                            }
                        } else {
                            // With no monitored equipment, the file always opens in the business A
                            // settings view.
                            ShowFileSettingsBusinessA( null , null , null , null , fileName );
                        }
                    } else {
                        // The file failed the check, for example because the user cancelled the
                        // equipment dialog. The stream is released and the UI goes back to
                        // monitoring without opening a view.
                        sf.Dispose();
                        // These five assignments are repeated in the catch block. Together they
                        // re-enable the communication ribbon state and show the monitoring tab
                        // instead of file operations.
                        CheckRibbonStatus( StatusSelector.EnabledCom );
                        VisibilityMonitoring = Visibility.Visible;
                        VisibilityFileOperations = Visibility.Collapsed;
                        IsSelectedFileOperations = false;
                        IsSelectedMonitoring = true;
                    }
                    fileSettings = null;
                }
            } catch ( Exception ) {
                // The error dialog is shown through the application dispatcher, so it is created
                // on the UI thread even if this method ran elsewhere. Invoke waits for the dialog
                // call to return before the UI is reset below.
                System.Windows.Application.Current.Dispatcher.Invoke(
            DispatcherPriority.Normal,
            new Action( () => 
                {
                    ErrorWindowViewModel vm = new ErrorWindowViewModel( Resources.XamlSettingTitle , Resources.MessageSettingsOpenError );
                    _DialogService.ShowDialog<Dalnonia.SICom.Presentation.View.ErrorWindow>( this , vm );
                } ) );
                // The reset runs after the error dialog on every failure, including a failed
                // deserialization or a failed rewrite of the file.
                CheckRibbonStatus( StatusSelector.EnabledCom );
                VisibilityMonitoring = Visibility.Visible;
                VisibilityFileOperations = Visibility.Collapsed;
                IsSelectedFileOperations = false;
                IsSelectedMonitoring = true;
                
            }
        }
        /// <summary>
        /// Returns whether a settings file can be opened. A file that has a Version passes
        /// unchanged with updateFile false. A file without one is given table ids and a version
        /// picked by the user in a dialog, and both the result and updateFile are true only if
        /// Equipment, Model and Version are then all set.
        /// </summary>
        private bool VerifySettingsFile( FileSettingsModel fileSettings , out bool updateFile )
        {
            // Both results start false, so cancelling the dialog makes the method return false and
            // leaves the file untouched.
            updateFile = false;
            bool output = false;
            // A null Version is what starts the completion path. Any non-null value, even an empty
            // string, is accepted as it is.
            if ( fileSettings.Version == null ) {
                int id = 0;
                // Tables are numbered in enumeration order starting at zero. For example, three
                // tables get TableId 0, 1 and 2, and any ids they had before are overwritten.
                foreach ( FileSettingTableModel item in fileSettings.Tables ) {
                    item.TableId = id;
                    id ++;
                }
                // The selection dialog runs synchronously on the UI thread, and the lambda's
                // writes to output and fileSettings are visible when Invoke returns.
                System.Windows.Application.Current.Dispatcher.Invoke(
            DispatcherPriority.Normal,
            new Action( () => 
                {
                    Nullable<bool> result;
                    EquipmentSelectorWindowViewModel esvm = new EquipmentSelectorWindowViewModel( fileSettings.Equipment );
                    result = _DialogService.ShowDialog<Dalnonia.SICom.Presentation.View.EquipmentSelectorWindow>( this , esvm );
                    // The dialog must be accepted (true, not false or null) and must have a
                    // selected version. Otherwise output stays false.
                    if ( result.HasValue && result.Value && esvm.SelectedVersion != null ) {
                        ModelSelectorWindowViewModel msvm = new ModelSelectorWindowViewModel( esvm.SelectedEquipment , esvm.SelectedVersion );
                        // Version is stored as the string form of the id exposed by the model
                        // selector view model. It is built from the chosen equipment and version
                        // and disposed right after.
                        fileSettings.Version = msvm.ProductionEquipmentVersionId.ToString();
                        msvm.Dispose();
                        // Version was just assigned, so this mainly checks that Equipment and
                        // Model are present in the file. If either is missing, Version is still
                        // changed in memory but the method fails and nothing is written.
                        if (fileSettings.Equipment != null && fileSettings.Model != null && fileSettings.Version != null ) {
                            output = true;
                        } else {
                            output = false;
                        }
                    }
                    esvm.Dispose();
            } ) );
                // updateFile follows output, so a completed file is rewritten only when it passes
                // the check.
                if ( output ) {
                    updateFile = true;
                }
            } else {
                // A file that already has a version passes without any dialog and with updateFile
                // left false.
                output = true;
            }
            return output;
        }

        #endregion // Widgets Settings

        #region Widgets Configurations

        /// <summary>
        /// Opens the HMI setup dialog chosen by _MonitorEquipment.HMISetupBusiness: 1 and 2 each
        /// choose a view model and view pair. Any other value, including zero, does nothing, and
        /// _MonitorEquipment must not be null.
        /// </summary>
        private void ChangeHmiSetups()
        {
            switch ( _MonitorEquipment.HMISetupBusiness ) {
                case 1:
                    // Value 1 pairs HybridBusinessFWindowViewModel with the
                    // ChangeHMISetupBusinessAWindow view, under the ConfigurationFHMISetup
                    // definition group.
                    HybridBusinessFWindowViewModel hybridBusiness = new HybridBusinessFWindowViewModel( _RibbonStatus , _MonitorEquipment , _SiComEngine , _Requests , this , _UserSettingHelper , DefinitionGroup.ConfigurationFHMISetup );
                    _DialogService.ShowDialog<Dalnonia.SICom.Presentation.View.ChangeHMISetupBusinessAWindow>(
                        this,
                        hybridBusiness
                    );
                    // The view model is created for this dialog only. After the dialog call
                    // returns it is freed and disposed, so each call builds a fresh one.
                    hybridBusiness.FreeData();
                    hybridBusiness.Dispose();
                    break;
                // Value 2 uses the revision C view model with the ChangeHMISetupBusinessFWindow
                // view and is then released in the same way.
                case 2:
                    HybridBusinessFRevisionCWindowViewModel hybridBusinessF = new HybridBusinessFRevisionCWindowViewModel( _RibbonStatus , _MonitorEquipment , _SiComEngine , _Requests , this , _UserSettingHelper , DefinitionGroup.ConfigurationFHMISetup );
                    _DialogService.ShowDialog<Dalnonia.SICom.Presentation.View.ChangeHMISetupBusinessFWindow>(
                        this,
                        hybridBusinessF
                    );
                    hybridBusinessF.FreeData();
                    hybridBusinessF.Dispose();
                    break;
            }
        }
        /// <summary>
        /// Picks the configuration workspace from _MonitorEquipment.ConfigurationBusiness, which
        /// must not be null. A value with no case below opens nothing.
        /// </summary>
        private void ShowConfigurations()
        {
            switch ( _MonitorEquipment.ConfigurationBusiness ) {
                case ConfigurationBusiness.A:
                    ShowConfigurationsBusinessA();
                    break;
                case ConfigurationBusiness.D:
                    ShowConfigurationsBusinessD();
                    break;
                case ConfigurationBusiness.B:
                    ShowConfigurationsBusinessB();
                    break;
                case ConfigurationBusiness.C:
                    ShowConfigurationsBusinessC();
                    break;
                case ConfigurationBusiness.E:
                    ShowConfigurationsBusinessE();
                    break;
                case ConfigurationBusiness.F:
                    ShowConfigurationsBusinessF();
                    break;
                case ConfigurationBusiness.G:
                    ShowConfigurationsBusinessG();
                    break;
                // The value 8 selects the business H configuration workspace.
                case 8:
                    ShowConfigurationsBusinessH();
                    break;
            }
        }
        /// <summary>
        /// Shows the business A configuration workspace: the ribbon switches to the configuration
        /// context, other contexts are cleared and hidden, and the workspace is found or created
        /// and then activated.
        /// </summary>
        private void ShowConfigurationsBusinessA()
        {
            // VisibilityConfigurationContext is also set again further down; the tab flags that
            // follow make configuration the only selected context.
            VisibilityConfigurationContext = Visibility.Visible;
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = true;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;
            // Every other context group is collapsed so that only the configuration ribbon group
            // stays visible.
            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Visible;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Areas is searched by type, so the first ConfigurationsBusinessAViewModel already
            // open is reused and no second instance is created.
            ConfigurationsBusinessAViewModel viewModel = 
                Areas.FirstOrDefault(
                    vm => vm is ConfigurationsBusinessAViewModel
                    ) as ConfigurationsBusinessAViewModel;

            // Only a new instance gets the event subscriptions and InitData. A reused one keeps
            // its earlier handlers and data, so handlers are not attached twice.
            if ( viewModel == null ) {
                viewModel = new ConfigurationsBusinessAViewModel( _RibbonStatus , _MonitorEquipment , _SiComEngine , _Requests , this );
                viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add( viewModel );
                viewModel.InitData();
            }
            // Activation runs whether the workspace is new or reused, so repeated calls just bring
            // it back to the front.
            SetActiveWorkspace( viewModel );
        }
        /// <summary>
        /// Same flow as ShowConfigurationsBusinessA, applied to ConfigurationsBusinessDViewModel.
        /// </summary>
        private void ShowConfigurationsBusinessD()
        {
            VisibilityConfigurationContext = Visibility.Visible;
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = true;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;
            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Visible;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            ConfigurationsBusinessDViewModel viewModel = 
                Areas.FirstOrDefault(
                    vm => vm is ConfigurationsBusinessDViewModel
                    ) as ConfigurationsBusinessDViewModel;

            if ( viewModel == null ) {
                viewModel = new ConfigurationsBusinessDViewModel( _RibbonStatus , _MonitorEquipment , _SiComEngine , _Requests , this );
                viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add( viewModel );
                viewModel.InitData();
            }
            SetActiveWorkspace( viewModel );
        }
        /// <summary>
        /// Same flow as ShowConfigurationsBusinessA, applied to ConfigurationsBusinessBViewModel.
        /// </summary>
        private void ShowConfigurationsBusinessB()
        {
            VisibilityConfigurationContext = Visibility.Visible;
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = true;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;
            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Visible;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            ConfigurationsBusinessBViewModel viewModel = 
                Areas.FirstOrDefault(
                    vm => vm is ConfigurationsBusinessBViewModel
                    ) as ConfigurationsBusinessBViewModel;

            if ( viewModel == null ) {
                viewModel = new ConfigurationsBusinessBViewModel( _RibbonStatus , _MonitorEquipment , _SiComEngine , _Requests , this );
                viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add( viewModel );
                viewModel.InitData();
            }
            SetActiveWorkspace( viewModel );
        }
        /// <summary>
        /// Same flow as ShowConfigurationsBusinessA, applied to ConfigurationsBusinessCViewModel.
        /// </summary>
        private void ShowConfigurationsBusinessC()
        {
            VisibilityConfigurationContext = Visibility.Visible;
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = true;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;
            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Visible;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            ConfigurationsBusinessCViewModel viewModel = 
                Areas.FirstOrDefault(
                    vm => vm is ConfigurationsBusinessCViewModel
                    ) as ConfigurationsBusinessCViewModel;

            if ( viewModel == null ) {
                viewModel = new ConfigurationsBusinessCViewModel( _RibbonStatus , _MonitorEquipment , _SiComEngine , _Requests , this );
                viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add( viewModel );
                viewModel.InitData();
            }
            SetActiveWorkspace( viewModel );
        }
        /// <summary>
        /// Same flow as ShowConfigurationsBusinessA, applied to ConfigurationsBusinessEViewModel.
        /// </summary>
        private void ShowConfigurationsBusinessE()
        {
            VisibilityConfigurationContext = Visibility.Visible;
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = true;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;
            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Visible;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            ConfigurationsBusinessEViewModel viewModel = 
                Areas.FirstOrDefault(
                    vm => vm is ConfigurationsBusinessEViewModel
                    ) as ConfigurationsBusinessEViewModel;

            if ( viewModel == null )
            {
                viewModel = new ConfigurationsBusinessEViewModel( _RibbonStatus , _MonitorEquipment , _SiComEngine , _Requests , this );
                viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add( viewModel );
                viewModel.InitData();
            }
            SetActiveWorkspace( viewModel );
        }
        /// <summary>
        /// Like ShowConfigurationsBusinessA, but it also shows the set-initial-values command and
        /// hides base configuration export and import. The view model also receives
        /// _UserSettingHelper.
        /// </summary>
        private void ShowConfigurationsBusinessF()
        {
            VisibilityConfigurationContext = Visibility.Visible;
            VisibilitySetInitialValuesConfiguration = Visibility.Visible;
            VisibilityExportBaseConfiguration       = Visibility.Collapsed;
            VisibilityImportBaseConfiguration       = Visibility.Collapsed;
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = true;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;
            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Visible;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            ConfigurationsBusinessFViewModel viewModel = 
                Areas.FirstOrDefault(
                    vm => vm is ConfigurationsBusinessFViewModel
                    ) as ConfigurationsBusinessFViewModel;

            if ( viewModel == null ) {
                viewModel = new ConfigurationsBusinessFViewModel( _RibbonStatus , _MonitorEquipment , _SiComEngine , _Requests , this , _UserSettingHelper );
                viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                // Here InitData runs before the view model is added to Areas, the reverse of the A
                // to E handlers.
                viewModel.InitData();
                Areas.Add( viewModel );
            }
            SetActiveWorkspace( viewModel );
        }
        /// <summary>
        /// Same flow as ShowConfigurationsBusinessF, applied to ConfigurationsBusinessGViewModel,
        /// with the same ribbon command visibility and InitData before Areas.Add.
        /// </summary>
        private void ShowConfigurationsBusinessG()
        {
            VisibilityConfigurationContext = Visibility.Visible;
            VisibilitySetInitialValuesConfiguration = Visibility.Visible;
            VisibilityExportBaseConfiguration       = Visibility.Collapsed;
            VisibilityImportBaseConfiguration       = Visibility.Collapsed;
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = true;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;
            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Visible;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            ConfigurationsBusinessGViewModel viewModel =
                Areas.FirstOrDefault(
                    vm => vm is ConfigurationsBusinessGViewModel
                    ) as ConfigurationsBusinessGViewModel;

            if ( viewModel == null )
            {
                viewModel = new ConfigurationsBusinessGViewModel( _RibbonStatus , _MonitorEquipment , _SiComEngine , _Requests , this , _UserSettingHelper );
                viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                viewModel.InitData();
                Areas.Add( viewModel );
            }
            SetActiveWorkspace( viewModel );
        }
        /// <summary>
        /// Same flow as ShowConfigurationsBusinessF, applied to ConfigurationsBusinessHViewModel,
        /// which is reached through the value 8 in ShowConfigurations.
        /// </summary>
        private void ShowConfigurationsBusinessH()
        {
            VisibilityConfigurationContext = Visibility.Visible;
            VisibilitySetInitialValuesConfiguration = Visibility.Visible;
            VisibilityExportBaseConfiguration = Visibility.Collapsed;
            VisibilityImportBaseConfiguration = Visibility.Collapsed;
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = true;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;
            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Visible;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            ConfigurationsBusinessHViewModel viewModel =
                Areas.FirstOrDefault(
                    vm => vm is ConfigurationsBusinessHViewModel
                    ) as ConfigurationsBusinessHViewModel;

            if ( viewModel == null )
            {
                viewModel = new ConfigurationsBusinessHViewModel( _RibbonStatus , _MonitorEquipment , _SiComEngine , _Requests , this , _UserSettingHelper );
                viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                viewModel.InitData();
                Areas.Add( viewModel );
            }
            SetActiveWorkspace( viewModel );
        }

        /// <summary>
        /// Closes a business A configuration workspace and returns the ribbon to monitoring. The
        /// argument must be a ConfigurationsBusinessAViewModel, because the as-cast yields null for
        /// other types and the Free call would then throw. Free runs before Dispose, and the
        /// workspace is removed from Areas last.
        /// </summary>
        private void CloseConfigurationBusinessA( WorkspaceViewModel workspace )
        {
            VisibilityConfigurationContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;
            ( workspace as ConfigurationsBusinessAViewModel ).Free();
            // Other settings-related tab visibilities are left as they were; only the
            // configuration context is collapsed and the selection moves to monitoring.
            workspace.Dispose();
            Areas.Remove( workspace );
            // When this was the last open workspace, the areas panel is collapsed as well.
            if ( Areas.Count == 0 ) {
                VisibilityAreas = Visibility.Collapsed;
            }
           
        }
        /// <summary>
        /// Same steps as CloseConfigurationBusinessA, for a ConfigurationsBusinessBViewModel, which
        /// the argument must be.
        /// </summary>
        private void CloseConfigurationBusinessB( WorkspaceViewModel workspace )
        {
            VisibilityConfigurationContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;
            ( workspace as ConfigurationsBusinessBViewModel ).Free();
            workspace.Dispose();
            Areas.Remove( workspace );
            if ( Areas.Count == 0 )
            {
                VisibilityAreas = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Same steps as CloseConfigurationBusinessA, for a ConfigurationsBusinessCViewModel, which
        /// the argument must be.
        /// </summary>
        private void CloseConfigurationBusinessC( WorkspaceViewModel workspace )
        {
            VisibilityConfigurationContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;
            ( workspace as ConfigurationsBusinessCViewModel ).Free();
            workspace.Dispose();
            Areas.Remove( workspace );
            if ( Areas.Count == 0 )
            {
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        #endregion // Widget Configurations
    }
}
