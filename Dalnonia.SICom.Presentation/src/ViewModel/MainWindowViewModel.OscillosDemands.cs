/*
 * Routes the main window's oscillography and historical-demand commands to typed workspace view
 * models, and opens the date/time, counters and maneuver dialogs. Each Show method sets the ribbon
 * context flags and looks in Areas for a workspace of the wanted type. It creates, wires, adds and
 * initializes one only when none exists, then activates it through SetActiveWorkspace. Each Close
 * method resets the flags, calls Free and then Dispose on the workspace, removes it from Areas and
 * hides the area panel once Areas is empty. The Delete, Refresh and Export methods forward to
 * whichever typed workspace _CurrentWorkspace holds, and do nothing when it matches none of the
 * tested types.
 */
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.View;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    internal partial class MainWindowViewModel
    {
        #region Métodos privados (Servicio de oscilografías).

        /// <summary>
        /// Shows the oscillography context and activates the single OscillosBusinessGViewModel,
        /// creating it on the first call. Unlike the demand Show methods, this one leaves
        /// IsSelectedMonitoring set to true.
        /// </summary>
        private void ShowOscilloG()
        {
            // Context visibles.
            VisibilityOscillosContext = Visibility.Visible;
            IsSelectedMonitoring = true;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            // Every other context is deselected, so only the oscillography tab is marked selected.
            // Every Show and Close method in this file writes the same eight flags in the same
            // order.
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = true;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Context no visibles.
            VisibilitySettingsContext = Visibility.Collapsed;
            // Collapsing the other contexts leaves the oscillography ribbon context as the only
            // visible one.
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Visible;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Recupero/Creo el VM correspondiente y lo activo.
            var workspaces = Areas.FirstOrDefault(vm => vm is OscillosBusinessGViewModel) as OscillosBusinessGViewModel;
            // FirstOrDefault returns null when Areas holds no workspace of this type, so a new one
            // is built only then. An existing one is reused and activated without running InitData
            // again.
            if (workspaces == null)
            {
                // El objetivo es permitir la cancelación (abortar) la consulta por parte del operador.
                // Si el operador cancela la operación (no ha finalizado la carga de datos), se libera los recursos asociados.
                // Evitamos que el servicio de monitorización detecta el cambio de pestaña
                // y que el VM correspondiente provoque carreras al intentar conectarse al mismo fichero.                
                var app = System.Windows.Application.Current as App;
                // The cast assumes Application.Current is this program's App type; otherwise app
                // is null and this line throws. IsLoaded is cleared before the constructor and
                // InitData run for the new workspace.
                app.NotMvwmHelperServiceOscillo.IsLoaded = false;

                // The workspace receives the shared ribbon status, monitored equipment, engine and
                // request objects, plus this main window view model.
                workspaces = new OscillosBusinessGViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);

                // Both handlers are attached before the workspace enters Areas and before
                // InitData. Any SelectedWorkspace or ChangedRibbonStatus event it raises from then
                // on reaches this view model.
                workspaces.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                workspaces.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

                // The workspace is added to Areas before InitData. If initialization fails, it
                // stays listed, and the next call finds and reuses it instead of building another.
                Areas.Add(workspaces);

                // When InitData returns false, the operator is told the operation is not
                // supported, but the workspace is still activated below.
                if (!workspaces.InitData())
                {
                    NotInitOscillos();
                }
            }
            // Runs on both paths, for a reused workspace and a newly created one.
            SetActiveWorkspace(workspaces);
        }

        /// <summary>
        /// Closes an oscillography workspace of type A. The argument must be an
        /// OscillosBusinessAViewModel; for any other type the as cast yields null and the Free call
        /// throws NullReferenceException before the workspace is disposed or removed.
        /// </summary>
        private void CloseOscillosBusinessA(WorkspaceViewModel workspace)
        {
            // Context visibles.
            VisibilityOscillosContext = Visibility.Collapsed;
            // After a close, the monitoring tab becomes the selected one, and every context flag
            // below is cleared, including the oscillography one.
            IsSelectedMonitoring = true;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Paramos los servicios activos conforme que estamos cerrando el VM.
            (workspace as OscillosBusinessAViewModel).Free();

            // Cerramos VM.
            workspace.Dispose();
            // Free is called before Dispose, and both run before the workspace leaves Areas.
            Areas.Remove(workspace);

            // Removing the last workspace hides the area panel. When other workspaces remain, the
            // panel stays visible and this method activates none of them.
            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same close sequence as type A, for OscillosBusinessBViewModel. Passing a workspace of
        /// another type makes the cast null and Free throw.
        /// </summary>
        private void CloseOscillosBusinessB(WorkspaceViewModel workspace)
        {
            // Context visibles.
            VisibilityOscillosContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Paramos los servicios activos conforme que estamos cerrando el VM.
            (workspace as OscillosBusinessBViewModel).Free();

            // Cerramos VM.
            workspace.Dispose();
            Areas.Remove(workspace);

            // Example: with this workspace and one demand workspace open, Count is 1 after
            // removal, so VisibilityAreas keeps its value.
            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same close sequence, for OscillosBusinessCViewModel. The flags are reset before the
        /// cast, so they change even if Free throws on a wrong type.
        /// </summary>
        private void CloseOscillosBusinessC(WorkspaceViewModel workspace)
        {
            // Context visibles.
            VisibilityOscillosContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Paramos los servicios activos conforme que estamos cerrando el VM.
            (workspace as OscillosBusinessCViewModel).Free();

            // Cerramos VM.
            workspace.Dispose();
            Areas.Remove(workspace);

            // Hides the area panel only when this was the last workspace in Areas.
            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same close sequence, for OscillosBusinessDViewModel. The workspace must be of exactly
        /// this type or a subtype, or the cast yields null.
        /// </summary>
        private void CloseOscillosBusinessD(WorkspaceViewModel workspace)
        {
            // Context visibles.
            VisibilityOscillosContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Paramos los servicios activos conforme que estamos cerrando el VM.
            (workspace as OscillosBusinessDViewModel).Free();

            // Cerramos VM.
            workspace.Dispose();
            Areas.Remove(workspace);

            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same close sequence, for OscillosBusinessEViewModel: reset flags, Free, Dispose, remove,
        /// and hide the panel if Areas is empty.
        /// </summary>
        private void CloseOscillosBusinessE(WorkspaceViewModel workspace)
        {
            // Context visibles.
            VisibilityOscillosContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Paramos los servicios activos conforme que estamos cerrando el VM.
            (workspace as OscillosBusinessEViewModel).Free();

            // Cerramos VM.
            workspace.Dispose();
            Areas.Remove(workspace);

            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same close sequence, for OscillosBusinessFViewModel. The workspace argument is the
        /// instance to free, dispose and remove from Areas.
        /// </summary>
        private void CloseOscillosBusinessF(WorkspaceViewModel workspace)
        {
            // Context visibles.
            VisibilityOscillosContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Paramos los servicios activos conforme que estamos cerrando el VM.
            (workspace as OscillosBusinessFViewModel).Free();

            // Cerramos VM.
            workspace.Dispose();
            Areas.Remove(workspace);

            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Closes the oscillography workspace that ShowOscilloG creates. After removal, a later
        /// ShowOscilloG finds no OscillosBusinessGViewModel in Areas and builds and initializes a
        /// fresh one.
        /// </summary>
        private void CloseOscillosBusinessG(WorkspaceViewModel workspace)
        {
            // Context visibles.
            VisibilityOscillosContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Paramos los servicios activos conforme que estamos cerrando el VM.
            (workspace as OscillosBusinessGViewModel).Free();

            // Cerramos VM.
            workspace.Dispose();
            // Removal comes last, so Areas still lists the workspace while Free and Dispose run.
            Areas.Remove(workspace);

            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Forwards the delete command to the current workspace. Each as test is independent: the
        /// call is made for every one of the seven types the workspace matches, and none is made
        /// when _CurrentWorkspace is null or a workspace of another kind.
        /// </summary>
        private void DeleteOscillos()
        {
            if (_CurrentWorkspace as OscillosBusinessAViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessAViewModel).DeleteOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessBViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessBViewModel).DeleteOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessCViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessCViewModel).DeleteOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessDViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessDViewModel).DeleteOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessEViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessEViewModel).DeleteOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessFViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessFViewModel).DeleteOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessGViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessGViewModel).DeleteOscillos();
            }
        }

        /// <summary>
        /// Uses the same dispatch as DeleteOscillos, calling RefreshOscillos. Example: with an
        /// OscillosBusinessCViewModel active, the third test succeeds and its RefreshOscillos runs.
        /// </summary>
        private void RefreshOscillos()
        {
            if (_CurrentWorkspace as OscillosBusinessAViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessAViewModel).RefreshOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessBViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessBViewModel).RefreshOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessCViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessCViewModel).RefreshOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessDViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessDViewModel).RefreshOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessEViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessEViewModel).RefreshOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessFViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessFViewModel).RefreshOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessGViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessGViewModel).RefreshOscillos();
            }
        }

        /// <summary>
        /// Uses the same dispatch, calling ExportOscillos on the current workspace. With a demand
        /// workspace active, none of these seven tests succeeds and nothing is exported.
        /// </summary>
        private void ExportOscillos()
        {
            if (_CurrentWorkspace as OscillosBusinessAViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessAViewModel).ExportOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessBViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessBViewModel).ExportOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessCViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessCViewModel).ExportOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessDViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessDViewModel).ExportOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessEViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessEViewModel).ExportOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessFViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessFViewModel).ExportOscillos();
            }
            if (_CurrentWorkspace as OscillosBusinessGViewModel != null)
            {
                (_CurrentWorkspace as OscillosBusinessGViewModel).ExportOscillos();
            }
        }

        /// <summary>
        /// Tells the operator that oscillography is not supported, using the oscillography title
        /// and the shared not-supported message. The dialog view model is disposed once ShowDialog
        /// returns.
        /// </summary>
        private void NotInitOscillos()
        {
            var vm = new InfoWindowViewModel(Properties.Resources.XamlOscilloTitle, Properties.Resources.MessageOperationNotSupported);
            _DialogService.ShowDialog<InfoWindow>(this, vm);
            vm.Dispose();
        }
        #endregion

        #region Métodos privados (Demandas histórica)

        /// <summary>
        /// Chooses the demand workspace from the equipment's DemandBusiness code: 1 maps to A, 3 to
        /// F, 4 to G and 5 to H. Any other value, such as 2, matches no case, so no workspace is
        /// shown and no context flag changes.
        /// </summary>
        private void ShowDemands()
        {
            switch (_MonitorEquipment.DemandBusiness)
            {
                case 1:
                    ShowDemandsBusinessA();
                    break;
                case 3:
                    ShowDemandsBusinessF();
                    break;
                case 4:
                    ShowDemandsBusinessG();
                    break;
                case 5:
                    ShowDemandsBusinessH();
                    break;
            }
        }

        /// <summary>
        /// Shows the demands context and activates the single DemandsBusinessAViewModel, creating
        /// it on first use. Unlike ShowOscilloG, this method clears IsSelectedMonitoring.
        /// </summary>
        private void ShowDemandsBusinessA()
        {
            // Context visibles.
            VisibilityDemandsContext = Visibility.Visible;
            IsSelectedMonitoring = false;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            // Only the demands flag stays true; the other seven contexts are deselected.
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = true;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Context no visibles.
            VisibilitySettingsContext = Visibility.Collapsed;
            // Collapses every other context so only the demands ribbon context is visible.
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Visible;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Recupero/Creo el VM correspondiente y lo activo.
            var workspaces = Areas.FirstOrDefault(vm => vm is DemandsBusinessAViewModel) as DemandsBusinessAViewModel;
            // The lookup is by exact workspace type, so an open workspace of another demand type
            // does not satisfy it.
            if (workspaces == null)
            {
                // El objetivo es permitir la cancelación (abortar) la consulta por parte del operador.
                // Si el operador cancela la operación (no ha finalizado la carga de datos), se libera los recursos asociados.
                // Evitamos que el servicio de monitorización detecta el cambio de pestaña
                // y que el VM correspondiente provoque carreras al intentar conectarse al mismo fichero.
                var app = System.Windows.Application.Current as App;
                // All four demand view models use NotMvwmHelperServiceDemand, so creating any of
                // them clears the same IsLoaded flag. The oscillography path uses
                // NotMvwmHelperServiceOscillo instead.
                app.NotMvwmHelperServiceDemand.IsLoaded = false;

                // Receives the same shared objects as the oscillography workspace, plus this main
                // window view model.
                workspaces = new DemandsBusinessAViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);

                // The handlers are attached before InitData, so events raised during
                // initialization are already handled here.
                workspaces.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                workspaces.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

                // The workspace joins Areas before InitData, so a failed initialization still
                // leaves it there to be reused.
                Areas.Add(workspaces);

                // A false result from InitData only shows the not-supported dialog; the workspace
                // is still activated below.
                if (!workspaces.InitData())
                {
                    NotInitDemands();
                }
            }
            // Activates the workspace whether it was found in Areas or just created.
            SetActiveWorkspace(workspaces);
        }

        /// <summary>
        /// Same show sequence for DemandsBusinessFViewModel, chosen by ShowDemands when
        /// DemandBusiness is 3.
        /// </summary>
        private void ShowDemandsBusinessF()
        {
            // Context visibles.
            VisibilityDemandsContext = Visibility.Visible;
            IsSelectedMonitoring = false;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = true;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Context no visibles.
            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Visible;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Recupero/Creo el VM correspondiente y lo activo.
            var workspaces = Areas.FirstOrDefault(vm => vm is DemandsBusinessFViewModel) as DemandsBusinessFViewModel;
            // Builds the workspace only when Areas holds no DemandsBusinessFViewModel; otherwise
            // the existing one is activated as is.
            if (workspaces == null)
            {
                // El objetivo es permitir la cancelación (abortar) la consulta por parte del operador.
                // Si el operador cancela la operación (no ha finalizado la carga de datos), se libera los recursos asociados.
                // Evitamos que el servicio de monitorización detecta el cambio de pestaña
                // y que el VM correspondiente provoque carreras al intentar conectarse al mismo fichero.
                var app = System.Windows.Application.Current as App;
                // Clears the shared demand helper flag before this workspace is constructed and
                // initialized.
                app.NotMvwmHelperServiceDemand.IsLoaded = false;

                workspaces = new DemandsBusinessFViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);

                workspaces.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                workspaces.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

                Areas.Add(workspaces);

                // On a false InitData result the operator sees the demand not-supported dialog,
                // and activation still follows.
                if (!workspaces.InitData())
                {
                    NotInitDemands();
                }
            }
            SetActiveWorkspace(workspaces);
        }

        /// <summary>
        /// Same show sequence for DemandsBusinessGViewModel, chosen when DemandBusiness is 4.
        /// </summary>
        private void ShowDemandsBusinessG()
        {
            // Context visibles.
            VisibilityDemandsContext = Visibility.Visible;
            IsSelectedMonitoring = false;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = true;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Context no visibles.
            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Visible;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Recupero/Creo el VM correspondiente y lo activo.
            var workspaces = Areas.FirstOrDefault(vm => vm is DemandsBusinessGViewModel) as DemandsBusinessGViewModel;
            // Reuses an existing DemandsBusinessGViewModel without calling InitData again.
            if (workspaces == null)
            {
                // El objetivo es permitir la cancelación (abortar) la consulta por parte del operador.
                // Si el operador cancela la operación (no ha finalizado la carga de datos), se libera los recursos asociados.
                // Evitamos que el servicio de monitorización detecta el cambio de pestaña
                // y que el VM correspondiente provoque carreras al intentar conectarse al mismo fichero.
                var app = System.Windows.Application.Current as App;
                app.NotMvwmHelperServiceDemand.IsLoaded = false;

                workspaces = new DemandsBusinessGViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);

                workspaces.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                workspaces.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

                Areas.Add(workspaces);

                // The workspace is already in Areas and subscribed when InitData runs.
                if (!workspaces.InitData())
                {
                    NotInitDemands();
                }
            }
            SetActiveWorkspace(workspaces);
        }

        /// <summary>
        /// Same show sequence for DemandsBusinessHViewModel, chosen when DemandBusiness is 5.
        /// </summary>
        private void ShowDemandsBusinessH()
        {
            // Context visibles.
            VisibilityDemandsContext = Visibility.Visible;
            IsSelectedMonitoring = false;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = true;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Context no visibles.
            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Visible;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Recupero/Creo el VM correspondiente y lo activo.
            var workspaces = Areas.FirstOrDefault(vm => vm is DemandsBusinessHViewModel) as DemandsBusinessHViewModel;
            // Builds a new workspace only if Areas holds no DemandsBusinessHViewModel.
            if (workspaces == null)
            {
                // El objetivo es permitir la cancelación (abortar) la consulta por parte del operador.
                // Si el operador cancela la operación (no ha finalizado la carga de datos), se libera los recursos asociados.
                // Evitamos que el servicio de monitorización detecta el cambio de pestaña
                // y que el VM correspondiente provoque carreras al intentar conectarse al mismo fichero.
                var app = System.Windows.Application.Current as App;
                app.NotMvwmHelperServiceDemand.IsLoaded = false;

                workspaces = new DemandsBusinessHViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);

                workspaces.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                workspaces.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

                Areas.Add(workspaces);

                // A failed InitData shows the demand not-supported dialog but still leaves the
                // workspace listed and activated.
                if (!workspaces.InitData())
                {
                    NotInitDemands();
                }
            }
            SetActiveWorkspace(workspaces);
        }

        /// <summary>
        /// Closes a demand workspace of type A. The argument must be a DemandsBusinessAViewModel,
        /// or the cast yields null and Free throws after the flags are already reset.
        /// </summary>
        private void CloseDemandsBusinessA(WorkspaceViewModel workspace)
        {
            // Context visibles.
            VisibilityDemandsContext = Visibility.Collapsed;
            // Returns the selection to the monitoring tab and clears the demands flag with the
            // other seven.
            IsSelectedMonitoring = true;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Paramos los servicios activos conforme que estamos cerrando el VM.
            (workspace as DemandsBusinessAViewModel).Free();

            // Cerramos VM.
            workspace.Dispose();
            // Free runs before Dispose, and both run before the workspace leaves Areas.
            Areas.Remove(workspace);

            // The area panel is hidden only when no workspace of any kind remains in Areas.
            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same close sequence for DemandsBusinessFViewModel; a workspace of another type makes
        /// Free throw.
        /// </summary>
        private void CloseDemandsBusinessF(WorkspaceViewModel workspace)
        {
            // Context visibles.
            VisibilityDemandsContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Paramos los servicios activos conforme que estamos cerrando el VM.
            (workspace as DemandsBusinessFViewModel).Free();

            // Cerramos VM.
            workspace.Dispose();
            Areas.Remove(workspace);

            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same close sequence for DemandsBusinessGViewModel. After it runs, the next
        /// ShowDemandsBusinessG creates and initializes a new workspace.
        /// </summary>
        private void CloseDemandsBusinessG(WorkspaceViewModel workspace)
        {
            // Context visibles.
            VisibilityDemandsContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Paramos los servicios activos conforme que estamos cerrando el VM.
            (workspace as DemandsBusinessGViewModel).Free();

            // Cerramos VM.
            workspace.Dispose();
            Areas.Remove(workspace);

            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same close sequence for DemandsBusinessHViewModel: reset flags, Free, Dispose, remove,
        /// and hide the panel if Areas is empty.
        /// </summary>
        private void CloseDemandsBusinessH(WorkspaceViewModel workspace)
        {
            // Context visibles.
            VisibilityDemandsContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;

            // Context seleccionados.
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            // Paramos los servicios activos conforme que estamos cerrando el VM.
            (workspace as DemandsBusinessHViewModel).Free();

            // Cerramos VM.
            workspace.Dispose();
            Areas.Remove(workspace);

            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Forwards delete to the current demand workspace. Only types A, F, G and H are tested,
        /// the four that ShowDemands can create; any other current workspace, or null, receives no
        /// call.
        /// </summary>
        private void DeleteDemands()
        {
            if (_CurrentWorkspace as DemandsBusinessAViewModel != null)
            {
                (_CurrentWorkspace as DemandsBusinessAViewModel).DeleteDemands();
            }
            if (_CurrentWorkspace as DemandsBusinessFViewModel != null)
            {
                (_CurrentWorkspace as DemandsBusinessFViewModel).DeleteDemands();
            }
            if (_CurrentWorkspace as DemandsBusinessGViewModel != null)
            {
                (_CurrentWorkspace as DemandsBusinessGViewModel).DeleteDemands();
            }
            if (_CurrentWorkspace as DemandsBusinessHViewModel != null)
            {
                (_CurrentWorkspace as DemandsBusinessHViewModel).DeleteDemands();
            }
        }

        /// <summary>
        /// Same dispatch as DeleteDemands, calling RefreshDemands on whichever demand type the
        /// current workspace matches.
        /// </summary>
        private void RefreshDemands()
        {
            if (_CurrentWorkspace as DemandsBusinessAViewModel != null)
            {
                (_CurrentWorkspace as DemandsBusinessAViewModel).RefreshDemands();
            }
            if (_CurrentWorkspace as DemandsBusinessFViewModel != null)
            {
                (_CurrentWorkspace as DemandsBusinessFViewModel).RefreshDemands();
            }
            if (_CurrentWorkspace as DemandsBusinessGViewModel != null)
            {
                (_CurrentWorkspace as DemandsBusinessGViewModel).RefreshDemands();
            }
            if (_CurrentWorkspace as DemandsBusinessHViewModel != null)
            {
                (_CurrentWorkspace as DemandsBusinessHViewModel).RefreshDemands();
            }
        }

        /// <summary>
        /// Same dispatch, calling ExportDemands. With an oscillography workspace active, none of
        /// the four tests succeeds and nothing is exported.
        /// </summary>
        private void ExportDemands()
        {
            if (_CurrentWorkspace as DemandsBusinessAViewModel != null)
            {
                (_CurrentWorkspace as DemandsBusinessAViewModel).ExportDemands();
            }
            if (_CurrentWorkspace as DemandsBusinessFViewModel != null)
            {
                (_CurrentWorkspace as DemandsBusinessFViewModel).ExportDemands();
            }
            if (_CurrentWorkspace as DemandsBusinessGViewModel != null)
            {
                (_CurrentWorkspace as DemandsBusinessGViewModel).ExportDemands();
            }
            if (_CurrentWorkspace as DemandsBusinessHViewModel != null)
            {
                (_CurrentWorkspace as DemandsBusinessHViewModel).ExportDemands();
            }
        }

        /// <summary>
        /// Tells the operator that demands are not supported, using the demand title and the shared
        /// message. The view model is disposed after ShowDialog returns.
        /// </summary>
        private void NotInitDemands()
        {
            var vm = new InfoWindowViewModel(Properties.Resources.XamlDemandTitle, Properties.Resources.MessageOperationNotSupported);
            _DialogService.ShowDialog<InfoWindow>(this, vm);
            vm.Dispose();
        }

        #endregion

        #region Métodos privados (Comandos aplicación).

        /// <summary>
        /// Opens the date and time dialog with the monitored equipment, engine and request objects.
        /// Its view model is disposed after ShowDialog returns.
        /// </summary>
        private void SetDateTime()
        {
            var dateTimeWindowViewModel = new DateTimeWindowViewModel(_MonitorEquipment, _SiComEngine, _Requests);
            _DialogService.ShowDialog<DateTimeWindow>(this, dateTimeWindowViewModel);
            dateTimeWindowViewModel.Dispose();
        }

        /// <summary>
        /// Picks the counter definition group from CountersBusiness: B uses CounterB, C uses
        /// CounterC, and D and E share CounterF. Any other business value opens no dialog. In each
        /// case the view model gets Free and then Dispose once the dialog returns.
        /// </summary>
        private void SetCounters()
        {
            switch (_MonitorEquipment.CountersBusiness)
            {
                case ModelEquipment.Business.B:
                    var countersWindowViewModel = new CountersWindowViewModel(_MonitorEquipment, _SiComEngine, _Requests, DefinitionGroup.CounterB);
                    _DialogService.ShowDialog<CountersWindow>(this, countersWindowViewModel);
                    countersWindowViewModel.Free();
                    countersWindowViewModel.Dispose();
                    break;
                case ModelEquipment.Business.C:
                    var countersExtendWindowViewModel = new CountersWindowViewModel(_MonitorEquipment, _SiComEngine, _Requests, DefinitionGroup.CounterC);
                    _DialogService.ShowDialog<CountersWindow>(this, countersExtendWindowViewModel);
                    countersExtendWindowViewModel.Free();
                    countersExtendWindowViewModel.Dispose();
                    break;
                // D falls through to E, so both open the same counters dialog with CounterF.
                case ModelEquipment.Business.D:
                case ModelEquipment.Business.E:
                    var extendedCountersWindowViewModel = new CountersWindowViewModel(_MonitorEquipment, _SiComEngine, _Requests, DefinitionGroup.CounterF);
                    _DialogService.ShowDialog<CountersWindow>(this, extendedCountersWindowViewModel);
                    extendedCountersWindowViewModel.Free();
                    extendedCountersWindowViewModel.Dispose();
                    break;
            }
        }

        /// <summary>
        /// Opens the maneuver dialog for the monitored equipment, passing the same engine and
        /// request objects as the other dialogs.
        /// </summary>
        private void ExecuteManeuver()
        {
            var maneuverWindow = new ManeuverWindowViewModel(_MonitorEquipment, _SiComEngine, _Requests);
            _DialogService.ShowDialog<ManeuverWindow>(this, maneuverWindow);
        }

        #endregion
    }
}
