/*
 * Routes the ribbon's event, fault and oscillo commands of the main window view model to
 * per-variant workspace view models. The show methods select the variant from an integer on
 * _MonitorEquipment, set the ribbon tab flags and context visibilities, then find or create the
 * matching workspace in Areas and make it active through SetActiveWorkspace. Delete, refresh,
 * export and detail commands act on whichever workspace is currently active, found by testing the
 * runtime type of _CurrentWorkspace. The close methods reverse a show: they collapse the context,
 * reset selection to monitoring, free and dispose the workspace, and drop it from Areas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.View;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    partial class MainWindowViewModel : ViewModelBase, IDisposable
    {
        #region Event
        /// <summary>
        /// Closes the G events workspace: hides its ribbon context, returns the selection to the
        /// monitoring tab, releases the view model and removes it from Areas. The cast throws
        /// InvalidCastException if another workspace type is passed in.
        /// </summary>
        private void CloseEventsBusinessG(WorkspaceViewModel workspace)
        {
            // The events context is collapsed before the flags change, so the ribbon does not keep
            // showing the events tab while the monitoring tab is reselected.
            VisibilityEventsContext = Visibility.Collapsed;

            // All tab flags are written, not just the events one, so the ribbon ends with only
            // monitoring selected whatever tab was active before.
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Free runs before Dispose, and both run before the workspace leaves Areas, so the
            // view model is released while it is still in the collection.
            var workspaceModel = (EventsBusinessGViewModel)workspace;
            workspaceModel.Free();
            workspaceModel.Dispose();

            // Areas holds every open workspace; the shared area host is hidden only when the last
            // one is closed. For example, closing this workspace while a fault workspace is open
            // leaves Count at 1 and the host visible.
            Areas.Remove(workspace);
            if (Areas.Count == 0) VisibilityAreas = Visibility.Collapsed;
        }

        /// <summary>
        /// Forwards delete to the active workspace if it is one of the A, B or G events view
        /// models. Any other active workspace, or none, makes this a no-op. Each type is tested in
        /// its own if, so no else chain orders them.
        /// </summary>
        private void DeleteEvents()
        {
            if (_CurrentWorkspace is EventsBusinessAViewModel)
                ((EventsBusinessAViewModel)_CurrentWorkspace).DeleteEvents();
            if (_CurrentWorkspace is EventsBusinessBViewModel)
                ((EventsBusinessBViewModel)_CurrentWorkspace).DeleteEvents();
            if (_CurrentWorkspace is EventsBusinessGViewModel)
                ((EventsBusinessGViewModel)_CurrentWorkspace).DeleteEvents();
        }

        /// <summary>
        /// Refreshes the active events workspace through the same type dispatch as DeleteEvents. It
        /// does nothing when the active workspace is not an events view model.
        /// </summary>
        private void RefreshEvents()
        {
            if (_CurrentWorkspace is EventsBusinessAViewModel)
                ((EventsBusinessAViewModel)_CurrentWorkspace).RefreshEvents();
            if (_CurrentWorkspace is EventsBusinessBViewModel)
                ((EventsBusinessBViewModel)_CurrentWorkspace).RefreshEvents();
            if (_CurrentWorkspace is EventsBusinessGViewModel)
                ((EventsBusinessGViewModel)_CurrentWorkspace).RefreshEvents();
        }

        /// <summary>
        /// Exports from the active events workspace, using the same A, B, G type tests. Nothing
        /// happens for other workspace types.
        /// </summary>
        private void ExportEvents()
        {
            if (_CurrentWorkspace is EventsBusinessAViewModel)
                ((EventsBusinessAViewModel)_CurrentWorkspace).ExportEvents();
            if (_CurrentWorkspace is EventsBusinessBViewModel)
                ((EventsBusinessBViewModel)_CurrentWorkspace).ExportEvents();
            if (_CurrentWorkspace is EventsBusinessGViewModel)
                ((EventsBusinessGViewModel)_CurrentWorkspace).ExportEvents();
        }

        /// <summary>
        /// Tells the user that the events operation is not supported, in a dialog owned by this
        /// view model. It uses the events title and the shared not-supported message from the
        /// resources.
        /// </summary>
        private void NotInitEvents()
        {
            var infoWindowViewModel = new InfoWindowViewModel(Resources.XamlEventTitle, Resources.MessageOperationNotSupported);
            _DialogService.ShowDialog<InfoWindow>(this, infoWindowViewModel);
            // The info view model is disposed right after ShowDialog returns, so it lives only for
            // the time the dialog is shown.
            infoWindowViewModel.Dispose();
        }
        #endregion

        #region Fault
        /// <summary>
        /// Chooses the fault report workspace from _MonitorEquipment.FaultReportBusiness: 1 opens
        /// A, 2 opens F and 3 opens H. Any other value matches no case, so no workspace opens and
        /// the ribbon state is left as it was.
        /// </summary>
        private void ShowFaults()
        {
            switch (_MonitorEquipment.FaultReportBusiness)
            {
                case 1:
                    ShowFaultsBusinessA();
                    break;
                case 2:
                    ShowFaultsBusinessF();
                    break;
                case 3:
                    ShowFaultsBusinessH();
                    break;
            }
        }

        /// <summary>
        /// Shows the A fault report workspace. It reuses an open one, or creates and registers one
        /// if none exists, and then makes it the active workspace.
        /// </summary>
        private void ShowFaultsBusinessA()
        {
            // The flags and visibilities are set before the workspace lookup, so the ribbon
            // already shows the faults context when SetActiveWorkspace runs, whether the workspace
            // is new or reused.
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = true;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Only the faults context is made visible; every other context is collapsed, so at
            // most one ribbon context shows at a time.
            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Visible;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // At most one workspace of each type is kept: FirstOrDefault returns the first A fault
            // view model in Areas, or null. When it finds one, the setup below is skipped and that
            // same instance is reactivated with its current data.
            var exist = Areas.FirstOrDefault(vm => vm is FaultsBusinessAViewModel) as FaultsBusinessAViewModel;

            if (exist == null)
            {
                // The new workspace shares the ribbon status, monitored equipment, engine and
                // request objects with this view model, and gets this instance as its parent.
                var workspaceModel = new FaultsBusinessAViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);
                exist = workspaceModel;
                // Handlers are attached before the workspace joins Areas, so it can already report
                // selection and ribbon status changes while it is being added and initialised.
                workspaceModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                workspaceModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add(workspaceModel);

                // InitData runs after the workspace is in Areas. When it returns false the user
                // sees the not-supported dialog, but the workspace stays in Areas and is still
                // made active below.
                if (!workspaceModel.InitData())
                {
                    NotInitFaults();
                }
            }

            // Runs on both paths. exist holds the reused instance or the one just created, never
            // null at this point.
            SetActiveWorkspace(exist);
        }

        /// <summary>
        /// Closes the A fault report workspace. It follows the same order as the G events close:
        /// collapse the faults context, reset the tab flags to monitoring, then Free and Dispose,
        /// then remove from Areas.
        /// </summary>
        private void CloseFaultReportsBusinessA(WorkspaceViewModel workspace)
        {
            VisibilityFaultsContext = Visibility.Collapsed;

            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Throws InvalidCastException if the workspace is not a FaultsBusinessAViewModel,
            // before anything is released or removed. The flag and visibility changes above have
            // already been applied by then.
            var workspaceModel = (FaultsBusinessAViewModel)workspace;
            workspaceModel.Free();
            workspaceModel.Dispose();

            // The area host is hidden only when no workspace of any kind remains open.
            Areas.Remove(workspace);
            if (Areas.Count == 0) VisibilityAreas = Visibility.Collapsed;
        }

        /// <summary>
        /// Shows the F fault report workspace, following the same find-or-create steps as
        /// ShowFaultsBusinessA, with the faults context visible and the faults tab selected.
        /// </summary>
        private void ShowFaultsBusinessF()
        {
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = true;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Visible;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Lookup by exact view model type. An open A or H fault workspace does not count, so
            // several fault variants can be open in Areas side by side.
            var exist = Areas.FirstOrDefault(vm => vm is FaultsBusinessFViewModel) as FaultsBusinessFViewModel;

            if (exist == null)
            {
                // Built with the same shared services as the A variant. Only the concrete type
                // differs, which decides which commands below apply to it.
                var workspaceModel = new FaultsBusinessFViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);
                exist = workspaceModel;
                workspaceModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                workspaceModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add(workspaceModel);

                // A false result from InitData only shows the dialog; the F workspace is still
                // kept and activated.
                if (!workspaceModel.InitData())
                {
                    NotInitFaults();
                }
            }

            SetActiveWorkspace(exist);
        }

        /// <summary>
        /// Closes the F fault report workspace with the same collapse, reset, Free, Dispose and
        /// remove order as the A variant.
        /// </summary>
        private void CloseFaultReportsBusinessF(WorkspaceViewModel workspace)
        {
            VisibilityFaultsContext = Visibility.Collapsed;

            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // The cast must match the type opened by ShowFaultsBusinessF, otherwise it throws
            // after the ribbon state has already been reset.
            var workspaceModel = (FaultsBusinessFViewModel)workspace;
            workspaceModel.Free();
            workspaceModel.Dispose();

            Areas.Remove(workspace);
            if (Areas.Count == 0) VisibilityAreas = Visibility.Collapsed;
        }

        /// <summary>
        /// Shows the H fault report workspace with the same find-or-create and activation steps as
        /// the A and F variants.
        /// </summary>
        private void ShowFaultsBusinessH()
        {
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = true;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Visible;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Reuses an open H workspace if there is one, otherwise falls through to create it.
            var exist = Areas.FirstOrDefault(vm => vm is FaultsBusinessHViewModel) as FaultsBusinessHViewModel;

            if (exist == null)
            {
                var workspaceModel = new FaultsBusinessHViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);
                exist = workspaceModel;
                workspaceModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                workspaceModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add(workspaceModel);

                // As in the other variants, a failed InitData leaves the workspace open and
                // active, with only the info dialog shown.
                if (!workspaceModel.InitData())
                {
                    NotInitFaults();
                }
            }

            SetActiveWorkspace(exist);
        }

        /// <summary>
        /// Closes the H fault report workspace, keeping the shared close order so Free and Dispose
        /// run before removal from Areas.
        /// </summary>
        private void CloseFaultReportsBusinessH(WorkspaceViewModel workspace)
        {
            VisibilityFaultsContext = Visibility.Collapsed;

            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Throws InvalidCastException for any other workspace type.
            var workspaceModel = (FaultsBusinessHViewModel)workspace;
            workspaceModel.Free();
            workspaceModel.Dispose();

            Areas.Remove(workspace);
            if (Areas.Count == 0) VisibilityAreas = Visibility.Collapsed;
        }

        /// <summary>
        /// Forwards delete to the active fault workspace when it is an A, F or H view model, and
        /// does nothing otherwise.
        /// </summary>
        private void DeleteFaults()
        {
            if (_CurrentWorkspace is FaultsBusinessAViewModel)
                ((FaultsBusinessAViewModel)_CurrentWorkspace).DeleteFaults();
            if (_CurrentWorkspace is FaultsBusinessFViewModel)
                ((FaultsBusinessFViewModel)_CurrentWorkspace).DeleteFaults();
            if (_CurrentWorkspace is FaultsBusinessHViewModel)
                ((FaultsBusinessHViewModel)_CurrentWorkspace).DeleteFaults();
        }

        /// <summary>
        /// Refreshes the active fault workspace through the same three type tests.
        /// </summary>
        private void RefreshFaults()
        {
            if (_CurrentWorkspace is FaultsBusinessAViewModel)
                ((FaultsBusinessAViewModel)_CurrentWorkspace).RefreshFaults();
            if (_CurrentWorkspace is FaultsBusinessFViewModel)
                ((FaultsBusinessFViewModel)_CurrentWorkspace).RefreshFaults();
            if (_CurrentWorkspace is FaultsBusinessHViewModel)
                ((FaultsBusinessHViewModel)_CurrentWorkspace).RefreshFaults();
        }

        /// <summary>
        /// Export is forwarded to ExportFaultEvents on each fault view model type; the method name
        /// differs from the events variant.
        /// </summary>
        private void ExportFaults()
        {
            if (_CurrentWorkspace is FaultsBusinessAViewModel)
                ((FaultsBusinessAViewModel)_CurrentWorkspace).ExportFaultEvents();
            if (_CurrentWorkspace is FaultsBusinessFViewModel)
                ((FaultsBusinessFViewModel)_CurrentWorkspace).ExportFaultEvents();
            if (_CurrentWorkspace is FaultsBusinessHViewModel)
                ((FaultsBusinessHViewModel)_CurrentWorkspace).ExportFaultEvents();
        }

        /// <summary>
        /// Detail is forwarded only for F and H. With an A fault workspace active, or any other
        /// workspace, nothing happens.
        /// </summary>
        private void DetailFaults()
        {
            if (_CurrentWorkspace is FaultsBusinessFViewModel)
                ((FaultsBusinessFViewModel)_CurrentWorkspace).DetailFaultView();
            if (_CurrentWorkspace is FaultsBusinessHViewModel)
                ((FaultsBusinessHViewModel)_CurrentWorkspace).DetailFaultView();
        }

        /// <summary>
        /// Tells the user that the fault operation is not supported, using the fault title and the
        /// shared not-supported message. It is called when a new fault workspace fails InitData.
        /// </summary>
        private void NotInitFaults()
        {
            var infoWindowViewModel = new InfoWindowViewModel(Resources.XamlFaultTitle, Resources.MessageOperationNotSupported);
            _DialogService.ShowDialog<InfoWindow>(this, infoWindowViewModel);
            infoWindowViewModel.Dispose();
        }

        #endregion

        #region Oscillo
        /// <summary>
        /// Chooses the oscillo workspace from _MonitorEquipment.OscilloBusiness, with values 1 to 7
        /// mapped in order to variants A to G. Any other value leaves the ribbon and workspaces
        /// unchanged.
        /// </summary>
        private void ShowOscillos()
        {
            switch (_MonitorEquipment.OscilloBusiness)
            {
                case 1:
                    ShowOscilloA();
                    break;
                case 2:
                    ShowOscilloB();
                    break;
                case 3:
                    ShowOscilloC();
                    break;
                case 4:
                    ShowOscilloD();
                    break;
                case 5:
                    ShowOscilloE();
                    break;
                case 6:
                    ShowOscilloF();
                    break;
                case 7:
                    ShowOscilloG();
                    break;
            }
        }

        /// <summary>
        /// Shows the A oscillo workspace: selects the oscillo tab, shows only the oscillo context,
        /// and then finds or creates the workspace and activates it.
        /// </summary>
        private void ShowOscilloA()
        {
            VisibilityOscillosContext = Visibility.Visible;

            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = true;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Visible;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Finds the first A oscillo view model already in Areas; a match skips creation and
            // keeps its loaded data.
            var exist = Areas.FirstOrDefault(vm => vm is OscillosBusinessAViewModel) as OscillosBusinessAViewModel;

            // Only on the creation path, the app-wide oscillo helper's IsLoaded flag is cleared
            // before the new view model is constructed. A reused workspace leaves the flag as it
            // is.
            if (exist == null)
            {
                ((App)Application.Current).NotMvwmHelperServiceOscillo.IsLoaded = false;

                // Created with the same shared services as the fault workspaces and attached to
                // Areas before InitData runs.
                var workspaceModel = new OscillosBusinessAViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);
                exist = workspaceModel;
                workspaceModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                workspaceModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add(workspaceModel);

                // On a false InitData the oscillo not-supported dialog is shown, but the workspace
                // stays open and becomes active.
                if (!workspaceModel.InitData())
                {
                    NotInitOscillos();
                }
            }

            SetActiveWorkspace(exist);
        }

        /// <summary>
        /// Shows the B oscillo workspace with the same steps as ShowOscilloA, including clearing
        /// the helper's IsLoaded flag when a new workspace is created.
        /// </summary>
        private void ShowOscilloB()
        {
            VisibilityOscillosContext = Visibility.Visible;

            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = true;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Visible;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            var exist = Areas.FirstOrDefault(vm => vm is OscillosBusinessBViewModel) as OscillosBusinessBViewModel;

            // The IsLoaded reset happens only here on the creation path, so switching back to an
            // open B workspace does not touch the helper.
            if (exist == null)
            {
                ((App)Application.Current).NotMvwmHelperServiceOscillo.IsLoaded = false;

                var workspaceModel = new OscillosBusinessBViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);
                exist = workspaceModel;
                workspaceModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                workspaceModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add(workspaceModel);

                if (!workspaceModel.InitData())
                {
                    NotInitOscillos();
                }
            }

            SetActiveWorkspace(exist);
        }

        /// <summary>
        /// Shows the C oscillo workspace, following the same find-or-create and activation sequence
        /// as the other oscillo variants.
        /// </summary>
        private void ShowOscilloC()
        {
            VisibilityOscillosContext = Visibility.Visible;

            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = true;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Visible;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Each oscillo variant is its own type, so an open A or B workspace does not stop a C
            // workspace from being created alongside it.
            var exist = Areas.FirstOrDefault(vm => vm is OscillosBusinessCViewModel) as OscillosBusinessCViewModel;

            if (exist == null)
            {
                ((App)Application.Current).NotMvwmHelperServiceOscillo.IsLoaded = false;

                var workspaceModel = new OscillosBusinessCViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);
                exist = workspaceModel;
                workspaceModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                workspaceModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add(workspaceModel);

                if (!workspaceModel.InitData())
                {
                    NotInitOscillos();
                }
            }

            SetActiveWorkspace(exist);
        }

        /// <summary>
        /// Shows the D oscillo workspace with the shared oscillo sequence: tab flags, visibilities,
        /// lookup, optional creation and InitData, then activation.
        /// </summary>
        private void ShowOscilloD()
        {
            VisibilityOscillosContext = Visibility.Visible;

            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = true;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Visible;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            var exist = Areas.FirstOrDefault(vm => vm is OscillosBusinessDViewModel) as OscillosBusinessDViewModel;

            if (exist == null)
            {
                ((App)Application.Current).NotMvwmHelperServiceOscillo.IsLoaded = false;

                var workspaceModel = new OscillosBusinessDViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);
                exist = workspaceModel;
                workspaceModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                workspaceModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add(workspaceModel);

                if (!workspaceModel.InitData())
                {
                    NotInitOscillos();
                }
            }

            SetActiveWorkspace(exist);
        }

        /// <summary>
        /// Shows the E oscillo workspace; it differs from the other oscillo variants only in the
        /// view model type it looks up and creates.
        /// </summary>
        private void ShowOscilloE()
        {
            VisibilityOscillosContext = Visibility.Visible;

            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = true;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Visible;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            var exist = Areas.FirstOrDefault(vm => vm is OscillosBusinessEViewModel) as OscillosBusinessEViewModel;

            if (exist == null)
            {
                ((App)Application.Current).NotMvwmHelperServiceOscillo.IsLoaded = false;

                var workspaceModel = new OscillosBusinessEViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);
                exist = workspaceModel;
                workspaceModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                workspaceModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add(workspaceModel);

                if (!workspaceModel.InitData())
                {
                    NotInitOscillos();
                }
            }

            SetActiveWorkspace(exist);
        }

        /// <summary>
        /// Shows the F oscillo workspace, the last variant handled in this part of the class, using
        /// the same sequence as A to E.
        /// </summary>
        private void ShowOscilloF()
        {
            VisibilityOscillosContext = Visibility.Visible;

            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = true;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Visible;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            var exist = Areas.FirstOrDefault(vm => vm is OscillosBusinessFViewModel) as OscillosBusinessFViewModel;

            // No existing F oscillo workspace: reset the helper flag, then build, subscribe and
            // add the new one before initialising it.
            if (exist == null)
            {
                ((App)Application.Current).NotMvwmHelperServiceOscillo.IsLoaded = false;

                var workspaceModel = new OscillosBusinessFViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);
                exist = workspaceModel;
                workspaceModel.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                workspaceModel.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add(workspaceModel);

                // A failed InitData shows the dialog but keeps the F workspace open.
                if (!workspaceModel.InitData())
                {
                    NotInitOscillos();
                }
            }

            // Activates either the reused or the new F oscillo workspace, so both paths end with
            // it as the current workspace.
            SetActiveWorkspace(exist);
        }
        #endregion
    }
}
