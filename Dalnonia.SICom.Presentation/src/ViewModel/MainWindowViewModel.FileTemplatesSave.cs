/*
 * Part of the main window view model that manages template-editing tabs kept in Areas and reacts
 * to engine and equipment events. Opening a tab reuses an existing tab of the same type or builds
 * one, wires its events, loads its data and activates it. Each close method frees the tab's data,
 * disposes it and removes it, and resets the window to the monitoring panel once no tab is left.
 * Save, save-as and helper actions are passed to whichever known type _CurrentWorkspace turns out
 * to be. An engine error disposes the engine, then on the UI thread warns the user, closes one
 * monitor tab and resets the ribbon.
 */
namespace Dalnonia.SICom.Presentation.ViewModel
{
    using Dalnonia.SICom.Presentation.Core;
    using System;
    using System.Linq;
    using System.Windows;
    using Dalnonia.SICom.App.Engine;
    using Dalnonia.SICom.Presentation.Helpers;
    using Dalnonia.SICom.App.Engine.Dto;
    using System.Windows.Interop;
    using Dalnonia.SICom.Presentation.Properties;
    using System.Windows.Threading;
        
    /// <summary>

    /// View model for the main window.

    /// </summary>

    partial class MainWindowViewModel : ViewModelBase, IDisposable
    {   
        /// <summary>

        /// Shows the file configuration settings template business H.

        /// </summary>

        private void ShowFileConfigurationsBusinessH(string equipment, string model, int? productionEquipmentVersionId, string firmwareVersion, string fileName)
        {
            // Looks for a tab of this exact type already in Areas. When one is found, the
            // equipment, model, version id, firmware and file name arguments are ignored, and that
            // tab keeps the data it was built with.
            var workspace = this.Areas.FirstOrDefault(vm => vm is ConfigurationsTemplateBusinessHViewModel) as ConfigurationsTemplateBusinessHViewModel;

            if (workspace == null)
            {
                // A new tab gets the shared ribbon status, the user setting helper and this view
                // model as its owner, along with the file details passed in.
                workspace = new ConfigurationsTemplateBusinessHViewModel(_RibbonStatus, equipment, model, productionEquipmentVersionId, firmwareVersion, fileName, this, _UserSettingHelper);
                // Both handlers are attached before InitData runs, so any SelectedWorkspace or
                // ChangedRibbonStatus event raised while the data loads already reaches this view
                // model.
                workspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                workspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                workspace.InitData();
                // The area panel is made visible before the tab is added, so the panel is shown
                // when the first tab appears.
                this.VisibilityAreas = Visibility.Visible;
                this.Areas.Add(workspace);
            }

            // Runs for both the reused and the new tab, so asking again for a file that is already
            // open brings its tab to the front.
            this.SetActiveWorkspace(workspace);
        }

        /// <summary>

        /// Closes the configuration settings template business A.

        /// </summary>

        /// <param name="workspace">The workspace.</param>

        private void CloseConfigurationTemplateBusinessA(WorkspaceViewModel workspace)
        {
            ((ConfigurationsTemplateBusinessAViewModel)workspace).Free();
            ((ViewModelBase)workspace).Dispose();
            // Free and Dispose run before the removal, so the tab's resources are released while
            // it is still in Areas. The cast above throws InvalidCastException if the workspace
            // passed in is not a business A configuration tab.
            this.Areas.Remove(workspace);
            // Areas holds tabs of every kind, so the reset below runs only when the last open tab
            // of any kind closes, not just the last one of this type.
            if (this.Areas.Count == 0)
            {
                // The monitoring panel becomes visible and selected, the file-operations panel is
                // hidden and deselected, and the empty area panel collapses.
                this.VisibilityMonitoring = Visibility.Visible;
                this.VisibilityFileOperations = Visibility.Collapsed;
                this.IsSelectedMonitoring = true;
                this.IsSelectedFileOperations = false;
                this.VisibilityAreas = Visibility.Collapsed;
                // With no file open, the ribbon is put back into the EnabledComForFileMode state.
                this.CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
            }
        }

        /// <summary>

        /// Closes the configuration settings template business B.

        /// </summary>

        /// <param name="workspace">The workspace.</param>

        private void CloseConfigurationTemplateBusinessB(WorkspaceViewModel workspace)
        {
            ((ConfigurationsTemplateBusinessBViewModel)workspace).Free();
            ((ViewModelBase)workspace).Dispose();
            // Same teardown as the business A close: free, dispose, remove. The panels and ribbon
            // are reset only when Areas is left empty.
            this.Areas.Remove(workspace);
            if (this.Areas.Count == 0)
            {
                this.VisibilityMonitoring = Visibility.Visible;
                this.VisibilityFileOperations = Visibility.Collapsed;
                this.IsSelectedMonitoring = true;
                this.IsSelectedFileOperations = false;
                this.VisibilityAreas = Visibility.Collapsed;
                this.CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
            }
        }

        /// <summary>

        /// Closes the configuration settings template business C.

        /// </summary>

        /// <param name="workspace">The workspace.</param>

        private void CloseConfigurationTemplateBusinessC(WorkspaceViewModel workspace)
        {
            ((ConfigurationsTemplateBusinessCViewModel)workspace).Free();
            ((ViewModelBase)workspace).Dispose();
            // Same teardown as the business A close. The cast throws if the workspace is not a
            // business C configuration tab.
            this.Areas.Remove(workspace);
            if (this.Areas.Count == 0)
            {
                this.VisibilityMonitoring = Visibility.Visible;
                this.VisibilityFileOperations = Visibility.Collapsed;
                this.IsSelectedMonitoring = true;
                this.IsSelectedFileOperations = false;
                this.VisibilityAreas = Visibility.Collapsed;
                this.CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
            }
        }

        /// <summary>

        /// Closes the configuration settings template business D.

        /// </summary>

        /// <param name="workspace">The workspace.</param>

        private void CloseConfigurationTemplateBusinessD(WorkspaceViewModel workspace)
        {
            ((ConfigurationsTemplateBusinessDViewModel)workspace).Free();
            ((ViewModelBase)workspace).Dispose();
            // Same teardown as the business A close, applied to a business D configuration tab.
            this.Areas.Remove(workspace);
            if (this.Areas.Count == 0)
            {
                this.VisibilityMonitoring = Visibility.Visible;
                this.VisibilityFileOperations = Visibility.Collapsed;
                this.IsSelectedMonitoring = true;
                this.IsSelectedFileOperations = false;
                this.VisibilityAreas = Visibility.Collapsed;
                this.CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
            }
        }

        /// <summary>

        /// Closes the configuration settings template business E.

        /// </summary>

        /// <param name="workspace">The workspace.</param>

        private void CloseConfigurationTemplateBusinessE(WorkspaceViewModel workspace)
        {
            ((ConfigurationsTemplateBusinessEViewModel)workspace).Free();
            ((ViewModelBase)workspace).Dispose();
            // Same teardown as the business A close, applied to a business E configuration tab.
            this.Areas.Remove(workspace);
            if (this.Areas.Count == 0)
            {
                this.VisibilityMonitoring = Visibility.Visible;
                this.VisibilityFileOperations = Visibility.Collapsed;
                this.IsSelectedMonitoring = true;
                this.IsSelectedFileOperations = false;
                this.VisibilityAreas = Visibility.Collapsed;
                this.CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
            }
        }

        /// <summary>

        /// Closes the configuration settings template business F.

        /// </summary>

        /// <param name="workspace">The workspace.</param>

        private void CloseConfigurationTemplateBusinessF(WorkspaceViewModel workspace)
        {
            ((ConfigurationsTemplateBusinessFViewModel)workspace).FreeData();
            ((ViewModelBase)workspace).Dispose();
            // Unlike the A to E closes, this one calls FreeData rather than Free before Dispose.
            // It then removes the tab and resets the panels when none remain.
            this.Areas.Remove(workspace);
            if (this.Areas.Count == 0)
            {
                this.VisibilityMonitoring = Visibility.Visible;
                this.VisibilityFileOperations = Visibility.Collapsed;
                this.IsSelectedMonitoring = true;
                this.IsSelectedFileOperations = false;
                this.VisibilityAreas = Visibility.Collapsed;
                this.CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
            }
        }

        /// <summary>

        /// Closes the configuration settings template business G.

        /// </summary>

        /// <param name="workspace">The workspace.</param>

        private void CloseConfigurationTemplateBusinessG(WorkspaceViewModel workspace)
        {
            ((ConfigurationsTemplateBusinessGViewModel)workspace).FreeData();
            ((ViewModelBase)workspace).Dispose();
            // Same FreeData, dispose and remove sequence as the business F close, with the same
            // reset when Areas becomes empty.
            this.Areas.Remove(workspace);
            if (this.Areas.Count == 0)
            {
                this.VisibilityMonitoring = Visibility.Visible;
                this.VisibilityFileOperations = Visibility.Collapsed;
                this.IsSelectedMonitoring = true;
                this.IsSelectedFileOperations = false;
                this.VisibilityAreas = Visibility.Collapsed;
                this.CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
            }
        }

        /// <summary>

        /// Closes the configuration settings template business H.

        /// </summary>

        /// <param name="workspace">The workspace.</param>

        private void CloseConfigurationTemplateBusinessH(WorkspaceViewModel workspace)
        {
            ((ConfigurationsTemplateBusinessHViewModel)workspace).FreeData();
            ((ViewModelBase)workspace).Dispose();
            // Same FreeData, dispose and remove sequence as the business F close. The panels and
            // ribbon reset only when no tab of any kind remains.
            this.Areas.Remove(workspace);
            if (this.Areas.Count == 0)
            {
                this.VisibilityMonitoring = Visibility.Visible;
                this.VisibilityFileOperations = Visibility.Collapsed;
                this.IsSelectedMonitoring = true;
                this.IsSelectedFileOperations = false;
                this.VisibilityAreas = Visibility.Collapsed;
                this.CheckRibbonStatus(StatusSelector.EnabledComForFileMode);
            }
        }

        /// <summary>

        /// Saves the file.

        /// </summary>

        private void SaveFile()
        {
            // Each type is tested in its own if, not an else-if chain. A null _CurrentWorkspace
            // fails every is test, as does a tab of any other type such as a monitor, so nothing
            // is saved and no error is raised.
            if (_CurrentWorkspace is SettingsTemplateBusinessAViewModel)
            {
                ((SettingsTemplateBusinessAViewModel)_CurrentWorkspace).Save();
            }

            if (_CurrentWorkspace is SettingsTemplateBusinessFViewModel)
            {
                ((SettingsTemplateBusinessFViewModel)_CurrentWorkspace).Save();
            }

            // The configuration tabs for H, G and F expose SaveFile, while the settings tabs and
            // configuration tabs A to E expose Save, so each branch must call the method its type
            // defines.
            if (_CurrentWorkspace is ConfigurationsTemplateBusinessHViewModel)
            {
                ((ConfigurationsTemplateBusinessHViewModel)_CurrentWorkspace).SaveFile();
            }

            if (_CurrentWorkspace is ConfigurationsTemplateBusinessGViewModel)
            {
                ((ConfigurationsTemplateBusinessGViewModel)_CurrentWorkspace).SaveFile();
            }

            if (_CurrentWorkspace is ConfigurationsTemplateBusinessFViewModel)
            {
                ((ConfigurationsTemplateBusinessFViewModel)_CurrentWorkspace).SaveFile();
            }

            // Configuration E, D, C, B and A tabs go back to the Save method name.
            if (_CurrentWorkspace is ConfigurationsTemplateBusinessEViewModel)
            {
                ((ConfigurationsTemplateBusinessEViewModel)_CurrentWorkspace).Save();
            }

            if (_CurrentWorkspace is ConfigurationsTemplateBusinessDViewModel)
            {
                ((ConfigurationsTemplateBusinessDViewModel)_CurrentWorkspace).Save();
            }

            if (_CurrentWorkspace is ConfigurationsTemplateBusinessCViewModel)
            {
                ((ConfigurationsTemplateBusinessCViewModel)_CurrentWorkspace).Save();
            }

            if (_CurrentWorkspace is ConfigurationsTemplateBusinessBViewModel)
            {
                ((ConfigurationsTemplateBusinessBViewModel)_CurrentWorkspace).Save();
            }

            if (_CurrentWorkspace is ConfigurationsTemplateBusinessAViewModel)
            {
                ((ConfigurationsTemplateBusinessAViewModel)_CurrentWorkspace).Save();
            }
        }
        
        /// <summary>

        /// Saves the file as.

        /// </summary>

        private void SaveFileAs()
        {
            // Mirrors SaveFile with the same type tests in the same order, calling SaveAs or
            // SaveFileAs instead. A null or unmatched current tab does nothing.
            if (_CurrentWorkspace is SettingsTemplateBusinessAViewModel)
            {
                ((SettingsTemplateBusinessAViewModel)_CurrentWorkspace).SaveAs();
            }

            if (_CurrentWorkspace is SettingsTemplateBusinessFViewModel)
            {
                ((SettingsTemplateBusinessFViewModel)_CurrentWorkspace).SaveAs();
            }

            // H, G and F configuration tabs name this action SaveFileAs; the others name it
            // SaveAs.
            if (_CurrentWorkspace is ConfigurationsTemplateBusinessHViewModel)
            {
                ((ConfigurationsTemplateBusinessHViewModel)_CurrentWorkspace).SaveFileAs();
            }

            if (_CurrentWorkspace is ConfigurationsTemplateBusinessGViewModel)
            {
                ((ConfigurationsTemplateBusinessGViewModel)_CurrentWorkspace).SaveFileAs();
            }

            if (_CurrentWorkspace is ConfigurationsTemplateBusinessFViewModel)
            {
                ((ConfigurationsTemplateBusinessFViewModel)_CurrentWorkspace).SaveFileAs();
            }

            if (_CurrentWorkspace is ConfigurationsTemplateBusinessEViewModel)
            {
                ((ConfigurationsTemplateBusinessEViewModel)_CurrentWorkspace).SaveAs();
            }

            if (_CurrentWorkspace is ConfigurationsTemplateBusinessDViewModel)
            {
                ((ConfigurationsTemplateBusinessDViewModel)_CurrentWorkspace).SaveAs();
            }

            if (_CurrentWorkspace is ConfigurationsTemplateBusinessCViewModel)
            {
                ((ConfigurationsTemplateBusinessCViewModel)_CurrentWorkspace).SaveAs();
            }

            if (_CurrentWorkspace is ConfigurationsTemplateBusinessBViewModel)
            {
                ((ConfigurationsTemplateBusinessBViewModel)_CurrentWorkspace).SaveAs();
            }

            if (_CurrentWorkspace is ConfigurationsTemplateBusinessAViewModel)
            {
                ((ConfigurationsTemplateBusinessAViewModel)_CurrentWorkspace).SaveAs();
            }
        }

        /// <summary>
        /// Opens the curve helper window of the current settings file; any other tab is left
        /// alone.
        /// </summary>
        private void HelperSettings()
        {
            // Only the two settings template types are checked. Configuration and monitor tabs get
            // no helper action.
            if (_CurrentWorkspace is SettingsTemplateBusinessAViewModel)
            {
                ((SettingsTemplateBusinessAViewModel)_CurrentWorkspace).HelperSettings();
            }

            if (_CurrentWorkspace is SettingsTemplateBusinessFViewModel)
            {
                ((SettingsTemplateBusinessFViewModel)_CurrentWorkspace).HelperSettings();
            }
        }

        /// <summary>
        /// cuando SiComEngine lanza la excepción es porque hubo un error en el PortCom
        /// </summary>
        /// <param name="sender">SiComEngine</param>
        /// <param name="e">Excepción</param>
        private void SiComEngine_EngineError(object sender, SIComEngineErrorEventArgs e)
        {
            // The engine is disposed on whatever thread raised the error, before the UI work is
            // queued. Dispatcher.Invoke then blocks that thread until the UI-thread delegate below
            // has finished.
            _SiComEngine.Dispose();
            // The warning dialog, the Areas collection and the ribbon belong to the UI thread, so
            // all of the follow-up work is marshalled there at Normal priority.
            Application.Current.Dispatcher.Invoke
                (
                    DispatcherPriority.Normal,
                    new Action
                    (() =>
                        {
                            // The warning uses the application title and the stop-communication
                            // message. The monitor tab is closed only after ShowDialog returns.
                            WarningWindowViewModel viewModel = new WarningWindowViewModel(Resources.XamlTitleApp, Resources.MessageStopCom);
                            this._DialogService.ShowDialog<View.WarningWindow>(this, viewModel);

                            // Monitor tab types are searched in the order A, B, C, D, and only the
                            // first type found is closed. If tabs of two monitor types were open,
                            // the later one in that order would stay open.
                            MainMonitorBusinessAViewModel workspace = this.Areas.FirstOrDefault(vm => vm is MainMonitorBusinessAViewModel) as MainMonitorBusinessAViewModel;

                            if (workspace != null)
                            {
                                CloseMainMonitor(workspace);
                            }
                            else
                            {
                                // Reached only when no business A monitor tab exists.
                                MainMonitorBusinessBViewModel workspaceMainMonitorB = this.Areas.FirstOrDefault(vm => vm is MainMonitorBusinessBViewModel) as MainMonitorBusinessBViewModel;

                                if(workspaceMainMonitorB != null)
                                {
                                    CloseMainMonitor(workspaceMainMonitorB);
                                }
                                else
                                {
                                    MainMonitorBusinessCViewModel workspaceMainMonitorC = this.Areas.FirstOrDefault(vm => vm is MainMonitorBusinessCViewModel) as MainMonitorBusinessCViewModel;

                                    if (workspaceMainMonitorC != null)
                                    {
                                        CloseMainMonitor(workspaceMainMonitorC);
                                    }
                                    else
                                    {
                                        // Last fallback. When no monitor tab of any of the four
                                        // types is open, nothing is closed.
                                        MainMonitorBusinessDViewModel workspaceMainMonitorD = this.Areas.FirstOrDefault(vm => vm is MainMonitorBusinessDViewModel) as MainMonitorBusinessDViewModel;
                                        if (workspaceMainMonitorD != null)
                                        {
                                            CloseMainMonitor(workspaceMainMonitorD);
                                        }
                                    }
                                }
                            }
                            // Runs whether or not a monitor tab was found and closed, putting the
                            // ribbon into the EnabledCom state after every engine error.
                            this.CheckRibbonStatus(StatusSelector.EnabledCom);
                        }
                    )
                );
        }

        /// <summary>
        /// Evento con que carga GeneralInfo del equipo
        /// </summary>
        /// <param name="sender">El objeto.</param>
        /// <param name="e">EventArgs.</param>
        private void MainMonitorBusinessC_LoadGeneralInfoAlias(object sender, EventArgs e)
        {
            // The stored model text depends on whether the alias differs from the real equipment
            // name. Both parts are joined with no separator, so a name "N1" with model "M" gives
            // "N1M".
            if (_MonitorEquipment.EquipmentNameAlias == _MonitorEquipment.EquipmentName)
            {
                this._Model = _MonitorEquipment.EquipmentName + _MonitorEquipment.Model;
            }
            else
            {
                // With alias "AL", name "N1" and model "M", this gives "ALM (N1)", so the real
                // name still shows beside the alias.
                this._Model = _MonitorEquipment.EquipmentNameAlias + _MonitorEquipment.Model + " (" + _MonitorEquipment.EquipmentName + ")";
            }

            // The window title is the model text, a space, the version separator, a space, then
            // the application title, with the separator and space taken from shared resources.
            this.Title = this._Model + Infrastructure.Resources.General.Space + Infrastructure.Resources.General.SeparatorVersion +
                Infrastructure.Resources.General.Space + Resources.XamlTitleApp;

        }

        /// <summary>
        /// Evento con que carga GeneralInfo del equipo
        /// </summary>
        /// <param name="sender">El objeto.</param>
        /// <param name="e">EventArgs.</param>
        private void MainMonitorBusinessD_LoadGeneralInfoAlias(object sender, EventArgs e)
        {
            // Same logic as the business C handler. It reads the shared _MonitorEquipment field
            // rather than the sender, so both handlers give the same title for the same equipment.
            if (_MonitorEquipment.EquipmentNameAlias == _MonitorEquipment.EquipmentName)
            {
                this._Model = _MonitorEquipment.EquipmentName + _MonitorEquipment.Model;
            }
            else
            {
                this._Model = _MonitorEquipment.EquipmentNameAlias + _MonitorEquipment.Model + " (" + _MonitorEquipment.EquipmentName + ")";
            }

            // Builds the title the same way as the business C handler: model text, space,
            // separator, space, application title.
            this.Title = this._Model + Infrastructure.Resources.General.Space + Infrastructure.Resources.General.SeparatorVersion +
                Infrastructure.Resources.General.Space + Resources.XamlTitleApp;

        }
    }
}
