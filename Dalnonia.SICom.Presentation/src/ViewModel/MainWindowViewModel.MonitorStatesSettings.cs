/*
 * Manages the workspaces that show monitoring, states and settings for the connected equipment,
 * and keeps the ribbon's selection and visibility flags in step with them. The Show methods branch
 * on a business enum of _MonitorEquipment, set the ribbon flags, and build a workspace view model
 * around the shared _MonitorEquipment, _SiComEngine and, for most, _Requests or _RibbonStatus.
 * Each new workspace has its SelectedWorkspace and ChangedRibbonStatus events wired back here, is
 * added to Areas and is then activated. Close methods call Free where the type has it, then
 * Dispose, then remove the workspace from Areas, collapsing the area once Areas is empty.
 * CloseMainMonitor tears everything down and sets _MonitorEquipment to null, so a new equipment
 * must be set before any Show method runs again, because each one dereferences it.
 */
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    partial class MainWindowViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Rebuilds the Modbus address list from 1 up to the limit parsed from the
        /// ModbusMaxAdresses resource; for a resource value of "3" the list holds addresses 1, 2
        /// and 3. int.Parse throws if the resource is not an integer, and it runs again on every
        /// loop test.
        /// </summary>
        private void LoadModbusAdress()
        {
            // A new collection replaces the old one, so bindings to the old instance no longer see
            // changes until the notification below is raised.
            _Adresses = new ObservableCollection<ModbusAdress>();
            for (int Address = 1; Address <= int.Parse(Infrastructure.Resources.General.ModbusMaxAdresses); Address++)
            {
                _Adresses.Add(new ModbusAdress(Address));
            }

            // The backing field is assigned directly, so the Adresses change notification must be
            // raised by hand or bound views keep showing the old list.
            RaisePropertyChanged("Adresses");

            // Looks up the configured default address by Name. If no entry matches,
            // SelectedModbusAdress keeps whatever value it already had.
            ModbusAdress matchingModbusAdress = _Adresses.Where(x => x.Name == ((App)Application.Current).ModelConfiguration.DefaultAddress).FirstOrDefault();

            if (matchingModbusAdress != null)
            {
                // Selects the first address whose Name equals the matched one, which is the entry
                // found on the line above.
                SelectedModbusAdress = _Adresses.Where(x => x.Name == matchingModbusAdress.Name).FirstOrDefault();
            }
        }

        /// <summary>
        /// Applies one selection flag per ribbon area. Every contextual area except monitoring also
        /// gets its Visibility from the same flag, Visible when true and Collapsed when false. For
        /// example, (false, false, true, false, false, false, false, false, false) selects and
        /// shows only the settings context and hides all the others.
        /// </summary>
        private void CheckRibbonMonitor(bool selectedMonitor, bool selectedStates, bool selectedSettings, bool selectedConfiguration, bool selectedEvents, bool selectedFaults, bool selectedOscillos, bool selectedDemands, bool selectedCurveHelp)
        {
            this.IsSelectedMonitoring = selectedMonitor;

            // RibbonGroupInformation -> States
            this.IsSelectedStatesConfigurationContext = selectedStates;
            this.VisibilityStatesConfigurationContext = selectedStates ? Visibility.Visible : Visibility.Collapsed;

            // RibbonGroupProtections -> Configuration -> Settings
            this.IsSelectedSettingContext = selectedSettings;
            this.VisibilitySettingsContext = selectedSettings ? Visibility.Visible : Visibility.Collapsed;

            // RibbonGroupProtections -> Configuration -> Configurations
            this.IsSelectedConfigurationContext = selectedConfiguration;
            this.VisibilityConfigurationContext = selectedConfiguration ? Visibility.Visible : Visibility.Collapsed;

            // RibbonGroupProtections -> History
            this.IsSelectedEventsContext = selectedEvents;
            this.VisibilityEventsContext = selectedEvents ? Visibility.Visible : Visibility.Collapsed;

            // RibbonGroupProtections -> History
            this.IsSelectedFaultsContext = selectedFaults;
            this.VisibilityFaultsContext = selectedFaults ? Visibility.Visible : Visibility.Collapsed;

            // RibbonGroupProtections -> History
            this.IsSelectedOscillosContext = selectedOscillos;
            this.VisibilityOscillosContext = selectedOscillos ? Visibility.Visible : Visibility.Collapsed;

            // RibbonGroupProtections -> History
            this.IsSelectedDemandsContext = selectedDemands;
            this.VisibilityDemandsContext = selectedDemands ? Visibility.Visible : Visibility.Collapsed;

            // The curve help flag and its visibility are driven by the last parameter, like the
            // history contexts above.
            this.IsSelectedCurveHelpContext = selectedCurveHelp;
            this.VisibilityHelpCurveContext = selectedCurveHelp ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Opens the main monitor workspace for the equipment's counters business. It first hides
        /// the New and Open entries and moves the selection from New to Options. With an unhandled
        /// CountersBusiness value, these ribbon changes still apply, but no workspace is created.
        /// </summary>
        private void ShowMainMonitor()
        {
            VisibilityOpen = Visibility.Collapsed;
            VisibilityNew = Visibility.Collapsed;
            NewSelected = false;
            OptionsSelected = true;

            switch (_MonitorEquipment.CountersBusiness)
            {
                case ModelEquipment.Business.A:
                    ShowMainMonitorBusinessA();
                    break;
                case ModelEquipment.Business.B:
                    ShowMainMonitorBusinessB();
                    break;
                case ModelEquipment.Business.C:
                    ShowMainMonitorBusinessC();
                    break;
                // Businesses D and E share the D monitor view model. Both first call
                // CheckRibbonStatusAsynLoadPending before that view model is built.
                case ModelEquipment.Business.D:
                case ModelEquipment.Business.E:
                    CheckRibbonStatusAsynLoadPending();
                    ShowMainMonitorBusinessD();
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Selects the monitoring tab and clears every other contextual selection except curve
        /// help. There is no lookup for an existing instance, so each call adds another
        /// MainMonitorBusinessAViewModel to Areas.
        /// </summary>
        private void ShowMainMonitorBusinessA()
        {
            // Update Ribbon interface
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Load information from equipment
            MainMonitorBusinessAViewModel viewModel = new MainMonitorBusinessAViewModel(_MonitorEquipment, _SiComEngine, _Requests);

            // Subscribing here lets the workspace ask to become active and push ribbon status
            // changes back to this view model.
            viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
            viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

            // The workspace is added to Areas before SetActiveWorkspace is called with it.
            Areas.Add(viewModel);

            SetActiveWorkspace(viewModel);

            // Show workspace
            VisibilityAreas = Visibility.Visible;
        }

        /// <summary>
        /// Same sequence as the business A monitor, built on MainMonitorBusinessBViewModel. A new
        /// instance is added on each call.
        /// </summary>
        private void ShowMainMonitorBusinessB()
        {
            // Update Ribbon interface
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Load information from equipment
            MainMonitorBusinessBViewModel viewModel = new MainMonitorBusinessBViewModel(_MonitorEquipment, _SiComEngine, _Requests);

            viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
            viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

            Areas.Add(viewModel);

            SetActiveWorkspace(viewModel);

            // Show workspace
            VisibilityAreas = Visibility.Visible;
        }

        /// <summary>
        /// Same sequence as the business A monitor, except that the C view model also raises
        /// LoadGeneralInfoAliasEvent, which is handled by
        /// MainMonitorBusinessC_LoadGeneralInfoAlias.
        /// </summary>
        private void ShowMainMonitorBusinessC()
        {
            // Update Ribbon interface
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Load information from equipment
            MainMonitorBusinessCViewModel viewModel = new MainMonitorBusinessCViewModel(_MonitorEquipment, _SiComEngine, _Requests);

            viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
            viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
            // Only the C and D monitors expose the general info alias event, each with its own
            // handler.
            viewModel.LoadGeneralInfoAliasEvent += MainMonitorBusinessC_LoadGeneralInfoAlias;

            Areas.Add(viewModel);

            SetActiveWorkspace(viewModel);

            // Show workspace
            VisibilityAreas = Visibility.Visible;
        }

        /// <summary>
        /// Builds the monitor used for both business D and business E. It also hooks
        /// LoadGeneralInfoAliasEvent to the D handler.
        /// </summary>
        private void ShowMainMonitorBusinessD()
        {
            // Update Ribbon interface
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Load information from equipment
            MainMonitorBusinessDViewModel viewModel = new MainMonitorBusinessDViewModel(_MonitorEquipment, _SiComEngine, _Requests);

            viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
            viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
            viewModel.LoadGeneralInfoAliasEvent += MainMonitorBusinessD_LoadGeneralInfoAlias;

            Areas.Add(viewModel);

            SetActiveWorkspace(viewModel);

            // Show workspace
            VisibilityAreas = Visibility.Visible;
        }

        /// <summary>
        /// Shuts down the whole session. It cancels the pending engine task, closes every child
        /// workspace through its type-specific close method, then removes the given main monitor
        /// workspace. Afterwards it restores the ribbon for a new COM connection, disposes the
        /// engine and clears the port, equipment and window title.
        /// </summary>
        private void CloseMainMonitor(WorkspaceViewModel workspace)
        {
            // Cancels the asynchronous operation identified by _TaskId before any workspace that
            // uses the engine is disposed.
            _SiComEngine.CancelAsync(_TaskId);

            #region Close all workspaces

            // Walks Areas from the end, because each close method removes its workspace from
            // Areas. With 3 workspaces, WorkspaceIndex runs 3, 2, 1 and reads items 2, 1, 0, so a
            // removal never shifts an item not yet visited.
            for (int WorkspaceIndex = Areas.Count; WorkspaceIndex > 0; WorkspaceIndex--)
            {
                WorkspaceViewModel workspaceToClose = this.Areas[WorkspaceIndex - 1];

                #region Test type by type

                // These checks are separate ifs, not an else chain, so a workspace that matches
                // none of the listed types stays in Areas. This is the case for the main monitor
                // view models.
                if (workspaceToClose is StatesViewModel)
                {
                    CloseStates(workspaceToClose);
                }
                if (workspaceToClose is StatesBusinessCViewModel)
                {
                    CloseStatesBusinessC(workspaceToClose);
                }
                if (workspaceToClose is EventsBusinessAViewModel)
                {
                    CloseEventsBusinessA(workspaceToClose);
                }
                if (workspaceToClose is EventsBusinessBViewModel)
                {
                    CloseEventsBusinessB(workspaceToClose);
                }
                if (workspaceToClose is EventsBusinessGViewModel)
                {
                    CloseEventsBusinessG(workspaceToClose);
                }
                if (workspaceToClose is SettingsBusinessAViewModel)
                {
                    CloseSettingsBusinessA(workspaceToClose);
                }
                if (workspaceToClose is SettingsBusinessFViewModel)
                {
                    CloseSettingsBusinessF(workspaceToClose);
                }
                if (workspaceToClose is SettingsBusinessGViewModel)
                {
                    CloseSettingsBusinessG(workspaceToClose);
                }
                if (workspaceToClose is ConfigurationsBusinessAViewModel)
                {
                    CloseConfigurationBusinessA(workspaceToClose);
                }
                if (workspaceToClose is ConfigurationsBusinessBViewModel)
                {
                    CloseConfigurationBusinessB(workspaceToClose);
                }
                if (workspaceToClose is ConfigurationsBusinessCViewModel)
                {
                    CloseConfigurationBusinessC(workspaceToClose);
                }
                if (workspaceToClose is ConfigurationsBusinessDViewModel)
                {
                    CloseConfigurationBusinessD(workspaceToClose);
                }
                if (workspaceToClose is ConfigurationsBusinessEViewModel)
                {
                    CloseConfigurationBusinessE(workspaceToClose);
                }
                if (workspaceToClose is ConfigurationsBusinessFViewModel)
                {
                    CloseConfigurationBusinessF(workspaceToClose);
                }
                if (workspaceToClose is ConfigurationsBusinessGViewModel)
                {
                    CloseConfigurationBusinessG(workspaceToClose);
                }
                if (workspaceToClose is ConfigurationsBusinessHViewModel)
                {
                    CloseConfigurationBusinessH(workspaceToClose);
                }
                if (workspaceToClose is FaultsBusinessAViewModel)
                {
                    CloseFaultReportsBusinessA(workspaceToClose);
                }
                if (workspaceToClose is FaultsBusinessFViewModel)
                {
                    CloseFaultReportsBusinessF(workspaceToClose);
                }
                if (workspaceToClose is FaultsBusinessHViewModel)
                {
                    CloseFaultReportsBusinessH(workspaceToClose);
                }
                if (workspaceToClose is OscillosBusinessAViewModel)
                {
                    CloseOscillosBusinessA(workspaceToClose);
                }
                if (workspaceToClose is OscillosBusinessBViewModel)
                {
                    CloseOscillosBusinessB(workspaceToClose);
                }
                if (workspaceToClose is OscillosBusinessCViewModel)
                {
                    CloseOscillosBusinessC(workspaceToClose);
                }
                if (workspaceToClose is OscillosBusinessDViewModel)
                {
                    CloseOscillosBusinessD(workspaceToClose);
                }
                if (workspaceToClose is OscillosBusinessEViewModel)
                {
                    CloseOscillosBusinessE(workspaceToClose);
                }
                if (workspaceToClose is OscillosBusinessFViewModel)
                {
                    CloseOscillosBusinessF(workspaceToClose);
                }
                if (workspaceToClose is OscillosBusinessGViewModel)
                {
                    CloseOscillosBusinessG(workspaceToClose);
                }
                if (workspaceToClose is DemandsBusinessAViewModel)
                {
                    CloseDemandsBusinessA(workspaceToClose);
                }
                if (workspaceToClose is DemandsBusinessFViewModel)
                {
                    CloseDemandsBusinessF(workspaceToClose);
                }
                if (workspaceToClose is DemandsBusinessGViewModel)
                {
                    CloseDemandsBusinessG(workspaceToClose);
                }
                if (workspaceToClose is DemandsBusinessHViewModel)
                {
                    CloseDemandsBusinessH(workspaceToClose);
                }
                if (workspaceToClose is CurveHelpBusinessAViewModel)
                {
                    CloseCurveHelpBusinessA(workspaceToClose);
                }
                if (workspaceToClose is CurveHelpBusinessBViewModel)
                {
                    CloseCurveHelpBusinessB(workspaceToClose);
                }

                #endregion
            }

            #endregion

            #region Close main monitor

            // The main monitor workspace is passed in rather than found in the loop. When it is
            // null, only the child workspaces are closed.
            if (workspace != null)
            {
                workspace.Dispose();
                Areas.Remove(workspace);
            }

            // Once nothing is left open, the empty area is hidden and the New and Open entries
            // return, which reverses what ShowMainMonitor hid.
            if (Areas.Count == 0)
            {
                // Hide workspace
                VisibilityAreas = Visibility.Collapsed;

                VisibilityNew = Visibility.Visible;
                VisibilityOpen = Visibility.Visible;
            }

            #endregion

            // Puts the ribbon back into the state selected by StatusSelector.EnabledCom.
            CheckRibbonStatus(StatusSelector.EnabledCom);

            // The engine is disposed only after every workspace that was built around it has been
            // closed above.
            _SiComEngine.Dispose();

            PortCom = String.Empty;

            // From here on, any Show method would dereference null, so a new equipment must be
            // assigned before the monitor is shown again.
            _MonitorEquipment = null;

            // Restores the window title to the AppName application resource.
            Title = (string)Application.Current.Resources["AppName"];
        }

        /// <summary>
        /// Chooses the states workspace for the equipment's states business. A, C and D all use the
        /// StatesBusinessA path, B uses StatesBusinessB, and E uses the StatesBusinessC view model.
        /// Any other value opens nothing.
        /// </summary>
        private void ShowStates()
        {
            switch (_MonitorEquipment.StatesBusiness)
            {
                case ModelEquipment.StateBusiness.A: // Neither innov nor cond
                    ShowStatesBusinessA();
                    break;
                case ModelEquipment.StateBusiness.B: // Simple innov nor cond
                    ShowStatesBusinessB();
                    break;
                case ModelEquipment.StateBusiness.C: // Duple innov nor cond
                    ShowStatesBusinessA();
                    break;
                case ModelEquipment.StateBusiness.D: // Extended innov nor cond <> CML
                    ShowStatesBusinessA();
                    break;
                case ModelEquipment.StateBusiness.E: // Extended innov nor cond <> C650
                    ShowStatesBusinessC();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Selects the monitoring tab, clears and collapses every contextual tab, and then
        /// activates the single StatesViewModel. Repeated calls reuse the instance already in Areas
        /// instead of adding a second one.
        /// </summary>
        private void ShowStatesBusinessA()
        {
            // Update Ribbon interface
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Load information from equipment
            StatesViewModel viewModel = Areas.FirstOrDefault(vm => vm is StatesViewModel) as StatesViewModel;

            if (viewModel == null)
            {
                viewModel = new StatesViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine);
                viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

                Areas.Add(viewModel);
            }

            SetActiveWorkspace(viewModel);
        }

        /// <summary>
        /// Same body as ShowStatesBusinessA, including the StatesViewModel type. The A and B paths
        /// therefore share and reuse the same instance in Areas.
        /// </summary>
        private void ShowStatesBusinessB()
        {
            // Update Ribbon interface
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Load information from equipment
            StatesViewModel viewModel = Areas.FirstOrDefault(vm => vm is StatesViewModel) as StatesViewModel;

            if (viewModel == null)
            {
                viewModel = new StatesViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine);
                viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

                Areas.Add(viewModel);
            }

            SetActiveWorkspace(viewModel);
        }

        /// <summary>
        /// Unlike the other states paths, this selects and shows the states configuration
        /// contextual tab rather than the monitoring tab. Its view model also receives _Requests
        /// and this main view model.
        /// </summary>
        private void ShowStatesBusinessC()
        {
            // Update Ribbon interface
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = true;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Visible;

            // Load information from equipment
            StatesBusinessCViewModel viewModel = Areas.FirstOrDefault(vm => vm is StatesBusinessCViewModel) as StatesBusinessCViewModel;

            if (viewModel == null)
            {
                viewModel = new StatesBusinessCViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, (MainWindowViewModel)this);
                viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

                Areas.Add(viewModel);
            }

            SetActiveWorkspace(viewModel);
        }

        /// <summary>
        /// Frees and disposes a StatesViewModel and removes it from Areas. The ribbon selection is
        /// left as it is, and the area is hidden only when it was the last workspace. The cast
        /// throws if any other workspace type is passed.
        /// </summary>
        private void CloseStates(WorkspaceViewModel workspace)
        {
            ((StatesViewModel)workspace).Free();
            workspace.Dispose();
            Areas.Remove(workspace);

            if (Areas.Count == 0)
            {
                // Hide workspace
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Closes the business C states workspace. It hides the states configuration tab and clears
        /// every selection, including monitoring, before releasing the view model. The cast throws
        /// for any other type.
        /// </summary>
        private void CloseStatesBusinessC(WorkspaceViewModel workspace)
        {
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Update Ribbon interface
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            ((StatesBusinessCViewModel)workspace).Free();
            workspace.Dispose();
            Areas.Remove(workspace);

            if (Areas.Count == 0)
            {
                // Hide workspace
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Opens the settings workspace for settings businesses A, F or G. Any other value leaves
        /// the ribbon and Areas unchanged.
        /// </summary>
        private void ShowSettings()
        {
            switch (_MonitorEquipment.SettingsBusiness)
            {
                case ModelEquipment.SettingBusiness.A:
                    ShowSettingsBusinessA();
                    break;
                case ModelEquipment.SettingBusiness.F:
                    ShowSettingsBusinessF();
                    break;
                case ModelEquipment.SettingBusiness.G:
                    ShowSettingsBusinessG();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows and selects the settings contextual tab and collapses every other tab. It then
        /// activates the single SettingsBusinessAViewModel in Areas, creating it with the engine,
        /// the requests and this main view model when none exists.
        /// </summary>
        private void ShowSettingsBusinessA()
        {
            VisibilitySettingsContext = Visibility.Visible;
            // Update Ribbon interface
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = true;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Visible;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Load information from equipment
            SettingsBusinessAViewModel viewModel = Areas.FirstOrDefault(vm => vm is SettingsBusinessAViewModel) as SettingsBusinessAViewModel;

            if (viewModel == null)
            {
                viewModel = new SettingsBusinessAViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, (MainWindowViewModel)this);
                viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

                Areas.Add(viewModel);
            }

            SetActiveWorkspace(viewModel);
        }

        /// <summary>
        /// Same flow as ShowSettingsBusinessA, built on SettingsBusinessFViewModel. Only one
        /// instance is kept in Areas.
        /// </summary>
        private void ShowSettingsBusinessF()
        {
            VisibilitySettingsContext = Visibility.Visible;
            // Update Ribbon interface
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = true;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Visible;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Load information from equipment
            SettingsBusinessFViewModel viewModel = Areas.FirstOrDefault(vm => vm is SettingsBusinessFViewModel) as SettingsBusinessFViewModel;

            if (viewModel == null)
            {
                viewModel = new SettingsBusinessFViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, (MainWindowViewModel)this);
                viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

                Areas.Add(viewModel);
            }

            SetActiveWorkspace(viewModel);
        }

        /// <summary>
        /// Same flow as ShowSettingsBusinessA, built on SettingsBusinessGViewModel. Only one
        /// instance is kept in Areas.
        /// </summary>
        private void ShowSettingsBusinessG()
        {
            VisibilitySettingsContext = Visibility.Visible;
            // Update Ribbon interface
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = true;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Visible;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Load information from equipment
            SettingsBusinessGViewModel viewModel = Areas.FirstOrDefault(vm => vm is SettingsBusinessGViewModel) as SettingsBusinessGViewModel;

            if (viewModel == null)
            {
                viewModel = new SettingsBusinessGViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, (MainWindowViewModel)this);
                viewModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                viewModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

                Areas.Add(viewModel);
            }

            SetActiveWorkspace(viewModel);
        }

        /// <summary>
        /// Hides the settings tab and returns the selection to monitoring. It then calls Free and
        /// Dispose on the workspace and removes it from Areas, collapsing the area when it was the
        /// last one. The cast throws if the workspace is not a SettingsBusinessAViewModel.
        /// </summary>
        private void CloseSettingsBusinessA(WorkspaceViewModel workspace)
        {
            VisibilitySettingsContext = Visibility.Collapsed;

            // Update Ribbon interface
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            ((SettingsBusinessAViewModel)workspace).Free();
            workspace.Dispose();
            Areas.Remove(workspace);

            if (Areas.Count == 0)
            {
                // Hide workspace
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same closing sequence as CloseSettingsBusinessA, applied to a
        /// SettingsBusinessFViewModel.
        /// </summary>
        private void CloseSettingsBusinessF(WorkspaceViewModel workspace)
        {
            VisibilitySettingsContext = Visibility.Collapsed;

            // Update Ribbon interface
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            ((SettingsBusinessFViewModel)workspace).Free();
            workspace.Dispose();
            Areas.Remove(workspace);

            if (Areas.Count == 0)
            {
                // Hide workspace
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same closing sequence as CloseSettingsBusinessA, applied to a
        /// SettingsBusinessGViewModel.
        /// </summary>
        private void CloseSettingsBusinessG(WorkspaceViewModel workspace)
        {
            VisibilitySettingsContext = Visibility.Collapsed;

            // Update Ribbon interface
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            ((SettingsBusinessGViewModel)workspace).Free();
            workspace.Dispose();
            Areas.Remove(workspace);

            if (Areas.Count == 0)
            {
                // Hide workspace
                VisibilityAreas = Visibility.Collapsed;
            }
        }
    }
}
