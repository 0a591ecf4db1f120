/*
 * Manages the main window's dialogs and workspace tabs for three jobs: changing equipment access
 * or model, showing the help-curve workspace for the connected equipment, and wizards that create
 * new settings or configuration files. Each "Show" method clears or sets the shared IsSelected and
 * Visibility flags, builds or reuses a workspace view model, subscribes MainWindowViewModel's
 * SelectedWorkspace and ChangedRibbonStatus handlers, adds it to Areas and activates it through
 * SetActiveWorkspace. Each "Close" method undoes this with Free, Dispose and removal from Areas,
 * and restores the monitoring view once Areas is empty. The file wizards lock the ribbon into file
 * mode first and must restore it on every path that opens no workspace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.View;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// ViewModel principal de Área de Trabajo
    /// </summary>
    internal partial class MainWindowViewModel : ViewModelBase, IDisposable
    {
        #region [ Org Methods ]
        /// <summary>
        /// Opens the password dialog that matches _MonitorEquipment.ChangeAccessBusiness; the
        /// dialog view model gets the same equipment, engine and request objects this window uses.
        /// </summary>
        private void ChangeAccess()
        {
            try
            {
                // Value 2 opens ChangePasswordsWindow, 3 opens ChangePasswordsBusinessFWindow, and
                // 1 or any other value opens nothing.
                switch (_MonitorEquipment.ChangeAccessBusiness)
                {
                    case 2:
                        ChangePasswordsWindowViewModel changePasswordsWindowViewModel = new ChangePasswordsWindowViewModel(_MonitorEquipment, _SiComEngine, _Requests);
                        _DialogService.ShowDialog<ChangePasswordsWindow>(this, changePasswordsWindowViewModel);
                        // ShowDialog is modal, so the view model is disposed only after the user
                        // has closed the window.
                        changePasswordsWindowViewModel.Dispose();
                        break;
                    case 3:
                        ChangePasswordsNewWindowViewModel changePasswordsNewWindowViewModel = new ChangePasswordsNewWindowViewModel(_MonitorEquipment, _SiComEngine, _Requests);
                        _DialogService.ShowDialog<ChangePasswordsBusinessFWindow>(this, changePasswordsNewWindowViewModel);
                        changePasswordsNewWindowViewModel.Dispose();
                        break;
                    // Value 1 is listed only to end the switch with no dialog.
                    case 1:
                        break;
                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, so the caller still gets the original
                // exception and stack trace.
                throw;
            }
        }
        /// <summary>
        /// Shows the model-change dialog modally with the shared equipment, engine and request
        /// objects, then releases its view model.
        /// </summary>
        private void ChangeModel()
        {
            ChangeModelWindowViewModel changeModelWindowViewModel = new ChangeModelWindowViewModel(_MonitorEquipment, _SiComEngine, _Requests);
            _DialogService.ShowDialog<ChangeModelWindow>(this, changeModelWindowViewModel);
            // Free is called before Dispose, the same order the close methods below use for
            // workspaces.
            changeModelWindowViewModel.Free();
            changeModelWindowViewModel.Dispose();
        }
        /// <summary>
        /// LLama a la carga de la curva que carga el equipamiento conectado
        /// y que se muestra en áreas de trabajo.
        /// </summary>
        private void ShowCurverHelp()
        {
            // Curve picks the help-curve workspace: for example Curve = 2 calls ShowCurveHelpB,
            // and a value outside 1 to 3 leaves the current view unchanged.
            switch (_MonitorEquipment.Curve)
            {
                case 1:
                    ShowCurveHelpA();
                    break;
                case 2:
                    ShowCurveHelpB();
                    break;
                case 3:
                    ShowCurveHelpC();
                    break;
            }
        }
        /// <summary>
        /// Area de Trabajo de Curva de Ayuda para modelo tipo A.
        /// </summary>
        private void ShowCurveHelpA()
        {
            // Only the help-curve context stays selected; each other context flag is cleared so
            // that one ribbon tab is active.
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = true;
            IsSelectedStatesConfigurationContext = false;

            // The same exclusivity holds for the context panels, where only the help-curve panel
            // is visible.
            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Visible;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // One instance per help-curve type is kept in Areas, so a second request reactivates
            // the open tab instead of adding another one; the application's IsLoaded flag is reset
            // only when a new instance is built.
            var workspace = Areas.FirstOrDefault(vm => vm is CurveHelpBusinessAViewModel) as CurveHelpBusinessAViewModel;

            // si la propiedad es null significa que no está abierta por lo que se abre.
            if (workspace == null)
            {
                ((App)Application.Current).NotMvwmHelperServiceDemand.IsLoaded = false;
                // Passing this lets the workspace call back into the main window view model, and
                // the handlers are attached before the workspace is added to Areas.
                workspace = new CurveHelpBusinessAViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);
                // subscribir para eventos de area de trabajo
                workspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                // subscribir para eventos de estado de ribbon
                workspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                // Unlike the file wizards below, this path does not set VisibilityAreas, so the
                // areas panel keeps whatever visibility it already has.
                Areas.Add(workspace);
            }

            // se activa el área de trabajo.
            SetActiveWorkspace(workspace);
        }
        /// <summary>
        /// Area de Trabajo de Curva de Ayuda para modelo tipo B.
        /// </summary>
        private void ShowCurveHelpB()
        {
            // Same steps as ShowCurveHelpA, with only the workspace type changed.
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = true;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Visible;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Looked up by type, so this finds the B workspace even when A or C workspaces are
            // also open.
            var workspace = Areas.FirstOrDefault(vm => vm is CurveHelpBusinessBViewModel) as CurveHelpBusinessBViewModel;

            // si la propiedad es null significa que no está abierta por lo que se abre.
            if (workspace == null)
            {
                ((App)Application.Current).NotMvwmHelperServiceDemand.IsLoaded = false;
                workspace = new CurveHelpBusinessBViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);
                // subscribir para eventos de area de trabajo
                workspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                // subscribir para eventos de estado de ribbon
                workspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add(workspace);
            }

            // se activa el área de trabajo.
            SetActiveWorkspace(workspace);
        }
        /// <summary>
        /// Area de Trabajo de Curva de Ayuda para modelo tipo C.
        /// </summary>
        private void ShowCurveHelpC()
        {
            // Same steps as ShowCurveHelpA, with only the workspace type changed.
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = true;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Collapsed;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Visible;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Looked up by type, so an open C workspace is reused.
            var workspace = Areas.FirstOrDefault(vm => vm is CurveHelpBusinessCViewModel) as CurveHelpBusinessCViewModel;

            // si la propiedad es null significa que no está abierta por lo que se abre.
            if (workspace == null)
            {
                ((App)Application.Current).NotMvwmHelperServiceDemand.IsLoaded = false;
                workspace = new CurveHelpBusinessCViewModel(_RibbonStatus, _MonitorEquipment, _SiComEngine, _Requests, this);
                // subscribir para eventos de area de trabajo
                workspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                // subscribir para eventos de estado de ribbon
                workspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add(workspace);
            }

            // se activa el área de trabajo.
            SetActiveWorkspace(workspace);
        }
        /// <summary>
        /// Closes a help-curve A tab; the argument has to be a CurveHelpBusinessAViewModel,
        /// otherwise the cast below throws InvalidCastException.
        /// </summary>
        private void CloseCurveHelpBusinessA(WorkspaceViewModel workspace)
        {
            // Of the three help-curve close methods, only this one collapses the help-curve panel.
            VisibilityHelpCurveContext = Visibility.Collapsed;

            // Selection returns to the monitoring tab and every other context flag is cleared.
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            ((CurveHelpBusinessAViewModel)workspace).Free();
            // libera recursos
            workspace.Dispose();
            // remover area de trabajo de la lista
            Areas.Remove(workspace);

            // Si no hay más áreas de trabajo, se oculta el panel.
            if (Areas.Count == 0)
                VisibilityAreas = Visibility.Collapsed;
        }
        /// <summary>
        /// Same steps as CloseCurveHelpBusinessA except that VisibilityHelpCurveContext is left as
        /// it is; the argument has to be a CurveHelpBusinessBViewModel.
        /// </summary>
        private void CloseCurveHelpBusinessB(WorkspaceViewModel workspace)
        {
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            ((CurveHelpBusinessBViewModel)workspace).Free();
            // libera recursos
            workspace.Dispose();
            // remover area de trabajo de la lista
            Areas.Remove(workspace);

            // Si no hay más áreas de trabajo, se oculta el panel.
            if (Areas.Count == 0)
                VisibilityAreas = Visibility.Collapsed;
        }
        /// <summary>
        /// Same steps as CloseCurveHelpBusinessB; the argument has to be a
        /// CurveHelpBusinessCViewModel.
        /// </summary>
        private void CloseCurveHelpBusinessC(WorkspaceViewModel workspace)
        {
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            ((CurveHelpBusinessCViewModel)workspace).Free();
            // libera recursos
            workspace.Dispose();
            // remover area de trabajo de la lista
            Areas.Remove(workspace);

            // Si no hay más áreas de trabajo, se oculta el panel.
            if (Areas.Count == 0)
                VisibilityAreas = Visibility.Collapsed;
        }
        /// <summary>
        /// Forwards the send command to the active workspace, which acts only when it is a
        /// help-curve A or B view model; with any other active workspace, C included, nothing is
        /// sent.
        /// </summary>
        private void SendCurveHelpSettingsToEquipment()
        {
            // The is test is done first, so the as cast that follows cannot return null.
            if (_CurrentWorkspace is CurveHelpBusinessAViewModel)
            {
                var workspace = _CurrentWorkspace as CurveHelpBusinessAViewModel;

                workspace.SendSettingToEquipment();
            }
            // The two checks are independent, but an object matches at most one of the two types,
            // so at most one send runs.
            if (_CurrentWorkspace is CurveHelpBusinessBViewModel)
            {
                var workspace = _CurrentWorkspace as CurveHelpBusinessBViewModel;

                workspace.SendSettingToEquipment();
            }
        }
        /// <summary>
        /// Same dispatch as SendCurveHelpSettingsToEquipment, used to reload settings in an active
        /// help-curve A or B workspace.
        /// </summary>
        private void RefreshCurveHelpSettings()
        {
            if (_CurrentWorkspace is CurveHelpBusinessAViewModel)
            {
                var workspace = _CurrentWorkspace as CurveHelpBusinessAViewModel;

                workspace.RefreshSettings();
            }
            if (_CurrentWorkspace is CurveHelpBusinessBViewModel)
            {
                var workspace = _CurrentWorkspace as CurveHelpBusinessBViewModel;

                workspace.RefreshSettings();
            }
        }
        #region [ Wizards ]
        /// <summary>
        /// Runs a two-step wizard, equipment then model, and opens a settings-file workspace of the
        /// chosen type; the ribbon stays in disabled-COM file mode while the dialogs are open.
        /// </summary>
        private void CreateNewSettingsFile()
        {
            // Set before the first dialog so communication commands cannot run while the wizard is
            // open; each cancel path below switches it back.
            CheckRibbonStatus(StatusSelector.DisabledComForFileMode);
            var equipmentSelectorViewModel = new EquipmentSelectorWindowViewModel();
            var r = _DialogService.ShowDialog<EquipmentSelectorWindow>(this, equipmentSelectorViewModel);

            // A null or false dialog result counts as cancel.
            if (r != null && (bool)r)
            {
                // The model dialog depends on the equipment and firmware version picked in the
                // first dialog, which is why it is built only after that dialog returns true.
                var modelSelectorViewModel = new ModelSelectorWindowViewModel(equipmentSelectorViewModel.SelectedEquipment, equipmentSelectorViewModel.SelectedVersion);
                var r2 = _DialogService.ShowDialog<ModelSelectorWindow>(this, modelSelectorViewModel);
                if (r2 != null && (bool)r2)
                {
                    // The view switches to file operations before the type is checked, so the
                    // switch below has to undo this when no workspace is opened.
                    VisibilityMonitoring = Visibility.Collapsed;
                    VisibilityFileOperations = Visibility.Visible;
                    IsSelectedMonitoring = false;
                    IsSelectedFileOperations = true;
                    switch (modelSelectorViewModel.SettingsType)
                    {
                        // SettingsType 0 opens nothing; when no tabs exist the monitoring view and
                        // enabled ribbon come back, but with tabs open the file view stays as it
                        // is.
                        case 0:
                            if (Areas.Count == 0)
                            {
                                VisibilityMonitoring = Visibility.Visible;
                                VisibilityFileOperations = Visibility.Collapsed;
                                IsSelectedMonitoring = true;
                                IsSelectedFileOperations = false;
                                CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
                            }
                            break;
                        // Settings type A gets the A template, while types F and G share the F
                        // template, for example a G model opens
                        // SettingsTemplateBusinessFViewModel.
                        case ModelEquipment.SettingBusiness.A:
                            ShowFileSettingsBusinessA(equipmentSelectorViewModel.SelectedEquipment.Name, modelSelectorViewModel.Model, modelSelectorViewModel.ProductionEquipmentVersionId, equipmentSelectorViewModel.SelectedVersion.Name, null);
                            break;
                        // Both values fall through to the same call.
                        case ModelEquipment.SettingBusiness.F:
                        case ModelEquipment.SettingBusiness.G:
                            ShowFileSettingsBusinessF(equipmentSelectorViewModel.SelectedEquipment.Name, modelSelectorViewModel.Model, modelSelectorViewModel.ProductionEquipmentVersionId, equipmentSelectorViewModel.SelectedVersion.Name, null);
                            break;
                    }
                }
                else
                {
                    // Cancelling the model dialog restores the ribbon; the views have not been
                    // switched yet, so they need no change.
                    CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
                }
                // Each dialog view model is disposed only after its values have been read, so the
                // arguments passed to the workspaces are taken before it is released.
                modelSelectorViewModel.Dispose();
            }
            else
            {
                CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
            }
            equipmentSelectorViewModel.Dispose();
        }
        /// <summary>
        /// Builds a new settings-file A workspace for the chosen equipment, model and firmware; the
        /// wizard passes null as fileName. No existing tab is checked, so each call adds a new tab.
        /// </summary>
        private void ShowFileSettingsBusinessA(string equipment, string model, int? productionEquipmentVersionId, string firmwareVersion, string fileName)
        {
            SettingsTemplateBusinessAViewModel workspace = new SettingsTemplateBusinessAViewModel(_RibbonStatus, equipment, model, productionEquipmentVersionId, firmwareVersion, fileName, this);

            // subscribir para eventos de area de trabajo
            workspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
            // subscribir para eventos de estado de ribbon
            workspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

            // Handlers are attached before InitData, so any SelectedWorkspace or
            // ChangedRibbonStatus event raised while loading reaches this view model.
            workspace.InitData();

            // se activa el área de trabajo.
            VisibilityAreas = Visibility.Visible;
            // The tab is added after InitData has run, and only then made active.
            Areas.Add(workspace);
            SetActiveWorkspace(workspace);
        }
        /// <summary>
        /// Same steps as ShowFileSettingsBusinessA with the F template, which the wizard uses for
        /// both settings types F and G.
        /// </summary>
        private void ShowFileSettingsBusinessF(string equipment, string model, int? productionEquipmentVersionId, string firmwareVersion, string fileName)
        {
            SettingsTemplateBusinessFViewModel workspace = new SettingsTemplateBusinessFViewModel(_RibbonStatus, equipment, model, productionEquipmentVersionId, firmwareVersion, fileName, this);

            // subscribir para eventos de area de trabajo
            workspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
            // subscribir para eventos de estado de ribbon
            workspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

            workspace.InitData();

            // se activa el área de trabajo.
            VisibilityAreas = Visibility.Visible;
            Areas.Add(workspace);
            SetActiveWorkspace(workspace);
        }
        /// <summary>
        /// Closes a settings-file A tab after Free and Dispose; the argument has to be a
        /// SettingsTemplateBusinessAViewModel for the cast to succeed.
        /// </summary>
        private void CloseSettingsFileA(WorkspaceViewModel workspace)
        {
            ((SettingsTemplateBusinessAViewModel)workspace).Free();
            // libera recursos
            workspace.Dispose();
            // remover area de trabajo de la lista
            Areas.Remove(workspace);

            // si ya no hay mas ajustes entonces muestro interfaz de monitoreo.
            if (Areas.Count == 0)
            {
                // Only when the last tab closes does the window return from file mode to
                // monitoring, because other file tabs may still need the file view.
                VisibilityMonitoring = Visibility.Visible;
                VisibilityFileOperations = Visibility.Collapsed;
                IsSelectedMonitoring = true;
                IsSelectedFileOperations = false;
                // Si no hay más áreas de trabajo, se oculta el panel.
                VisibilityAreas = Visibility.Collapsed;
                // This restores the ribbon state that CreateNewSettingsFile or
                // CreateNewConfigurationFile disabled when their wizard started.
                CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
            }
        }
        /// <summary>
        /// Same steps as CloseSettingsFileA for SettingsTemplateBusinessFViewModel tabs.
        /// </summary>
        private void CloseSettingsFileF(WorkspaceViewModel workspace)
        {
            ((SettingsTemplateBusinessFViewModel)workspace).Free();
            // libera recursos
            workspace.Dispose();
            // remover area de trabajo de la lista
            Areas.Remove(workspace);

            // si ya no hay mas ajustes entonces muestro interfaz de monitoreo.
            if (Areas.Count == 0)
            {
                VisibilityMonitoring = Visibility.Visible;
                VisibilityFileOperations = Visibility.Collapsed;
                IsSelectedMonitoring = true;
                IsSelectedFileOperations = false;
                // Si no hay más áreas de trabajo, se oculta el panel.
                VisibilityAreas = Visibility.Collapsed;
                CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
            }
        }
        /// <summary>
        /// Runs the same equipment-then-model wizard as CreateNewSettingsFile but dispatches on
        /// ConfigurationType and opens one of the configuration-file templates.
        /// </summary>
        private void CreateNewConfigurationFile()
        {
            CheckRibbonStatus(StatusSelector.DisabledComForFileMode);
            var equipmentSelectorViewModel = new EquipmentSelectorWindowViewModel();
            var r = _DialogService.ShowDialog<EquipmentSelectorWindow>(this, equipmentSelectorViewModel);

            if (r != null && (bool)r)
            {
                var modelSelectorViewModel = new ModelSelectorWindowViewModel(equipmentSelectorViewModel.SelectedEquipment, equipmentSelectorViewModel.SelectedVersion);
                var r2 = _DialogService.ShowDialog<ModelSelectorWindow>(this, modelSelectorViewModel);
                if (r2 != null && (bool)r2)
                {
                    // A ConfigurationType of 0 means the chosen model has no configuration
                    // support, so the info message is shown and no view is switched.
                    if (modelSelectorViewModel.ConfigurationType != 0)
                    {
                        VisibilityMonitoring = Visibility.Collapsed;
                        VisibilityFileOperations = Visibility.Visible;
                        IsSelectedMonitoring = false;
                        IsSelectedFileOperations = true;
                        switch (modelSelectorViewModel.ConfigurationType)
                        {
                            case 0:
                                InfoWindowViewModel infoWindowViewModel = new InfoWindowViewModel(Properties.Resources.XamlConfigurationTitle, Properties.Resources.MessageConfigurationNotSupported);
                                _DialogService.ShowDialog<InfoWindow>(this, infoWindowViewModel);
                                infoWindowViewModel.Dispose();
                                break;
                            case ConfigurationBusiness.A:
                                ShowFileConfigurationsBusinessA(equipmentSelectorViewModel.SelectedEquipment.Name, modelSelectorViewModel.Model, modelSelectorViewModel.ProductionEquipmentVersionId, equipmentSelectorViewModel.SelectedVersion.Name, null);
                                break;
                            case ConfigurationBusiness.D:
                                ShowFileConfigurationsBusinessD(equipmentSelectorViewModel.SelectedEquipment.Name, modelSelectorViewModel.Model, modelSelectorViewModel.ProductionEquipmentVersionId, equipmentSelectorViewModel.SelectedVersion.Name, null);
                                break;
                            case ConfigurationBusiness.B:
                                ShowFileConfigurationsBusinessB(equipmentSelectorViewModel.SelectedEquipment.Name, modelSelectorViewModel.Model, modelSelectorViewModel.ProductionEquipmentVersionId, equipmentSelectorViewModel.SelectedVersion.Name, null);
                                break;
                            case ConfigurationBusiness.C:
                                ShowFileConfigurationsBusinessC(equipmentSelectorViewModel.SelectedEquipment.Name, modelSelectorViewModel.Model, modelSelectorViewModel.ProductionEquipmentVersionId, equipmentSelectorViewModel.SelectedVersion.Name, null);
                                break;
                            case ConfigurationBusiness.E:
                                ShowFileConfigurationsBusinessE(equipmentSelectorViewModel.SelectedEquipment.Name, modelSelectorViewModel.Model, modelSelectorViewModel.ProductionEquipmentVersionId, equipmentSelectorViewModel.SelectedVersion.Name, null);
                                break;
                            case ConfigurationBusiness.F:
                                ShowFileConfigurationsBusinessF(equipmentSelectorViewModel.SelectedEquipment.Name, modelSelectorViewModel.Model, modelSelectorViewModel.ProductionEquipmentVersionId, equipmentSelectorViewModel.SelectedVersion.Name, null);
                                break;
                            case ConfigurationBusiness.G:
                                ShowFileConfigurationsBusinessG(equipmentSelectorViewModel.SelectedEquipment.Name, modelSelectorViewModel.Model, modelSelectorViewModel.ProductionEquipmentVersionId, equipmentSelectorViewModel.SelectedVersion.Name, null);
                                break;
                            // Value 8 is matched as a literal and opens the H template.
                            case 8:
                                ShowFileConfigurationsBusinessH(equipmentSelectorViewModel.SelectedEquipment.Name, modelSelectorViewModel.Model, modelSelectorViewModel.ProductionEquipmentVersionId, equipmentSelectorViewModel.SelectedVersion.Name, null);
                                break;
                        }
                    }
                    else
                    {
                        // After the message, the ribbon goes back to enabled because no file
                        // workspace was opened.
                        InfoWindowViewModel infoWindowViewModel = new InfoWindowViewModel(Properties.Resources.XamlConfigurationTitle, Properties.Resources.MessageConfigurationNotSupported);
                        _DialogService.ShowDialog<InfoWindow>(this, infoWindowViewModel);
                        infoWindowViewModel.Dispose();
                        CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
                    }
                }
                else
                {
                    CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
                }
                modelSelectorViewModel.Dispose();
            }
            else
            {
                CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
            }
            // The equipment dialog view model is released last because its SelectedEquipment and
            // SelectedVersion are read up to the final workspace call.
            equipmentSelectorViewModel.Dispose();
        }
        /// <summary>
        /// Builds a new configuration-file A workspace and makes it active; like templates B to E
        /// it always creates a new tab, even when one of the same type is already open.
        /// </summary>
        private void ShowFileConfigurationsBusinessA(string equipment, string model, int? productionEquipmentVersionId, string firmwareVersion, string fileName)
        {
            ConfigurationsTemplateBusinessAViewModel workspace = new ConfigurationsTemplateBusinessAViewModel(_RibbonStatus, equipment, model, productionEquipmentVersionId, firmwareVersion, fileName, this);

            // subscribir para eventos de area de trabajo
            workspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
            // subscribir para eventos de estado de ribbon
            workspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

            workspace.InitData();

            // se activa el área de trabajo.
            VisibilityAreas = Visibility.Visible;
            Areas.Add(workspace);
            SetActiveWorkspace(workspace);
        }
        /// <summary>
        /// Same steps as ShowFileConfigurationsBusinessA with the B template.
        /// </summary>
        private void ShowFileConfigurationsBusinessB(string equipment, string model, int? productionEquipmentVersionId, string firmwareVersion, string fileName)
        {
            ConfigurationsTemplateBusinessBViewModel workspace = new ConfigurationsTemplateBusinessBViewModel(_RibbonStatus, equipment, model, productionEquipmentVersionId, firmwareVersion, fileName, this);

            // subscribir para eventos de area de trabajo
            workspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
            // subscribir para eventos de estado de ribbon
            workspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

            workspace.InitData();

            // se activa el área de trabajo.
            VisibilityAreas = Visibility.Visible;
            Areas.Add(workspace);
            SetActiveWorkspace(workspace);
        }
        /// <summary>
        /// Same steps as ShowFileConfigurationsBusinessA with the C template.
        /// </summary>
        private void ShowFileConfigurationsBusinessC(string equipment, string model, int? productionEquipmentVersionId, string firmwareVersion, string fileName)
        {
            ConfigurationsTemplateBusinessCViewModel workspace = new ConfigurationsTemplateBusinessCViewModel(_RibbonStatus, equipment, model, productionEquipmentVersionId, firmwareVersion, fileName, this);

            // subscribir para eventos de area de trabajo
            workspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
            // subscribir para eventos de estado de ribbon
            workspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

            workspace.InitData();

            // se activa el área de trabajo.
            VisibilityAreas = Visibility.Visible;
            Areas.Add(workspace);
            SetActiveWorkspace(workspace);
        }
        /// <summary>
        /// Same steps as ShowFileConfigurationsBusinessA with the D template.
        /// </summary>
        private void ShowFileConfigurationsBusinessD(string equipment, string model, int? productionEquipmentVersionId, string firmwareVersion, string fileName)
        {
            ConfigurationsTemplateBusinessDViewModel workspace = new ConfigurationsTemplateBusinessDViewModel(_RibbonStatus, equipment, model, productionEquipmentVersionId, firmwareVersion, fileName, this);

            // subscribir para eventos de area de trabajo
            workspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
            // subscribir para eventos de estado de ribbon
            workspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

            workspace.InitData();

            // se activa el área de trabajo.
            VisibilityAreas = Visibility.Visible;
            Areas.Add(workspace);
            SetActiveWorkspace(workspace);
        }
        /// <summary>
        /// Same steps as ShowFileConfigurationsBusinessA with the E template.
        /// </summary>
        private void ShowFileConfigurationsBusinessE(string equipment, string model, int? productionEquipmentVersionId, string firmwareVersion, string fileName)
        {
            ConfigurationsTemplateBusinessEViewModel workspace = new ConfigurationsTemplateBusinessEViewModel(_RibbonStatus, equipment, model, productionEquipmentVersionId, firmwareVersion, fileName, this);

            // subscribir para eventos de area de trabajo
            workspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
            // subscribir para eventos de estado de ribbon
            workspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

            workspace.InitData();

            // se activa el área de trabajo.
            VisibilityAreas = Visibility.Visible;
            Areas.Add(workspace);
            SetActiveWorkspace(workspace);
        }
        /// <summary>
        /// Unlike templates A to E, only one F configuration tab can exist; when it is already
        /// open, the passed equipment, model, version and file name are ignored and that tab is
        /// activated.
        /// </summary>
        private void ShowFileConfigurationsBusinessF(string equipment, string model, int? productionEquipmentVersionId, string firmwareVersion, string fileName)
        {
            var workspace = Areas.FirstOrDefault(vm => vm is ConfigurationsTemplateBusinessFViewModel) as ConfigurationsTemplateBusinessFViewModel;

            // si la propiedad es null significa que no está abierta por lo que se abre.
            if (workspace == null)
            {
                // Templates F and G also receive _UserSettingHelper in addition to the arguments
                // the other templates get.
                workspace = new ConfigurationsTemplateBusinessFViewModel(_RibbonStatus, equipment, model, productionEquipmentVersionId, firmwareVersion, fileName, this, _UserSettingHelper);

                // subscribir para eventos de area de trabajo
                workspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                // subscribir para eventos de estado de ribbon
                workspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

                // InitData runs only for a newly built instance; a reused tab keeps its loaded
                // data.
                workspace.InitData();

                VisibilityAreas = Visibility.Visible;
                Areas.Add(workspace);
            }
            // se activa el área de trabajo.
            SetActiveWorkspace(workspace);
        }
        /// <summary>
        /// Same single-instance steps as ShowFileConfigurationsBusinessF for the G template.
        /// </summary>
        private void ShowFileConfigurationsBusinessG(string equipment, string model, int? productionEquipmentVersionId, string firmwareVersion, string fileName)
        {
            var workspace = Areas.FirstOrDefault(vm => vm is ConfigurationsTemplateBusinessGViewModel) as ConfigurationsTemplateBusinessGViewModel;

            // si la propiedad es null significa que no está abierta por lo que se abre.
            if (workspace == null)
            {
                workspace = new ConfigurationsTemplateBusinessGViewModel(_RibbonStatus, equipment, model, productionEquipmentVersionId, firmwareVersion, fileName, this, _UserSettingHelper);

                // subscribir para eventos de area de trabajo
                workspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                // subscribir para eventos de estado de ribbon
                workspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;

                // Handlers are attached before loading, and the tab is added and the panel shown
                // only for a new instance.
                workspace.InitData();

                VisibilityAreas = Visibility.Visible;
                Areas.Add(workspace);
            }

            // se activa el área de trabajo.
            SetActiveWorkspace(workspace);
        }
        #endregion
        #endregion
    }
}
