/*
 * Opens and closes the events workspace that matches the monitored equipment. ShowEvents picks one
 * of three Show methods from _MonitorEquipment.EventsBusiness. Each Show method selects the events
 * ribbon tab, collapses the other context groups, reuses an open events workspace of its type from
 * Areas or creates, wires, adds and initialises a new one, and then makes it active. The close
 * methods move the ribbon back to monitoring, free and dispose the workspace, remove it from
 * Areas, and hide the area host when none remain.
 */
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.View;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Dalnonia.SICom.Presentation.Helpers;
using System.Windows.Controls;
using Dalnonia.SICom.Presentation.Properties;
namespace Dalnonia.SICom.Presentation.ViewModel
{
    internal partial class MainWindowViewModel : ViewModelBase,IDisposable
    {

        #region Events
        /// <summary>
        /// Shows the events.
        /// </summary>
        private void ShowEvents()
        {
            // The values 1, 2 and 3 select the A, B and G events workspaces; any other value opens
            // nothing and changes no ribbon state.
            switch (_MonitorEquipment.EventsBusiness)
            {
                case 1:
                    ShowEventsBusinessA();
                    break;
                case 2:
                    ShowEventsBusinessB();
                    break;
                case 3:
                    ShowEventsBusinessG();
                    break;
            }

        }

        /// <summary>
        /// Shows the events business A.
        /// </summary>
        private void ShowEventsBusinessA()
        {
            // The events tab becomes the only selected tab, and the events group the only visible
            // context group.
            VisibilityEventsContext = Visibility.Visible;
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = true;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Visible;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Looking in Areas first keeps this method from opening a second A events workspace; a
            // repeated call just makes the existing one active again.
            EventsBusinessAViewModel eventsWorkspace =
                (EventsBusinessAViewModel)Areas.FirstOrDefault(vm => vm is EventsBusinessAViewModel);
            if (eventsWorkspace == null)
            {
                eventsWorkspace = new EventsBusinessAViewModel(_RibbonStatus,
                _MonitorEquipment, _SiComEngine, _Requests, this);
                // The handlers are attached before the workspace joins Areas and loads data, so
                // selection and ribbon-status changes raised during InitData already reach this
                // view model.
                eventsWorkspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                eventsWorkspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add(eventsWorkspace);
                // InitData runs only for a newly created workspace. When it returns false,
                // NotInitEvents is called, but the workspace stays in Areas and is still made
                // active below.
                Boolean resultInitData = eventsWorkspace.InitData();
                if (resultInitData == false)
                {
                    NotInitEvents();
                } 
            }

            // Runs for both a reused and a new workspace, so calling ShowEvents always brings the
            // matching workspace to the front.
            SetActiveWorkspace(eventsWorkspace);


        }
        /// <summary>
        /// Shows the events business B.
        /// </summary>
        private void ShowEventsBusinessB()
        {
            VisibilityEventsContext = Visibility.Visible;
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = true;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Visible;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Same lookup for the B events workspace, so at most one is opened through this path.
            EventsBusinessBViewModel eventsWorkspace =
                (EventsBusinessBViewModel)Areas.FirstOrDefault(vm => vm is EventsBusinessBViewModel);
            if (eventsWorkspace == null)
            {
                eventsWorkspace = new EventsBusinessBViewModel(_RibbonStatus,
                _MonitorEquipment, _SiComEngine, _Requests, this);
                eventsWorkspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                eventsWorkspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add(eventsWorkspace);
                // As for A, a false result calls NotInitEvents without removing the workspace.
                Boolean resultInitData = eventsWorkspace.InitData();
                if (resultInitData == false)
                {
                    NotInitEvents();
                } 
            }

            SetActiveWorkspace(eventsWorkspace);


        }
        /// <summary>
        /// Shows the events business G.
        /// </summary>
        private void ShowEventsBusinessG()
        {
            VisibilityEventsContext = Visibility.Visible;
            IsSelectedMonitoring = false;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = true;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            VisibilitySettingsContext = Visibility.Collapsed;
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilityEventsContext = Visibility.Visible;
            VisibilityFaultsContext = Visibility.Collapsed;
            VisibilityOscillosContext = Visibility.Collapsed;
            VisibilityDemandsContext = Visibility.Collapsed;
            VisibilityHelpCurveContext = Visibility.Collapsed;
            VisibilityStatesConfigurationContext = Visibility.Collapsed;

            // Same lookup for the G events workspace, chosen when EventsBusiness is 3.
            EventsBusinessGViewModel eventsWorkspace =
                (EventsBusinessGViewModel)Areas.FirstOrDefault(vm => vm is EventsBusinessGViewModel);
            if (eventsWorkspace == null)
            {
                eventsWorkspace = new EventsBusinessGViewModel(_RibbonStatus,
                _MonitorEquipment, _SiComEngine, _Requests, this);
                eventsWorkspace.SelectedWorkspace += OnWorkspace_SelectedWorkspace;
                eventsWorkspace.ChangedRibbonStatus += OnWorkspace_ChangedRibbonStatus;
                Areas.Add(eventsWorkspace);
                // As for A and B, a failed InitData calls NotInitEvents and the workspace is still
                // activated.
                Boolean resultInitData = eventsWorkspace.InitData();
                if (resultInitData == false)
                {
                    NotInitEvents();
                } 
            }

            SetActiveWorkspace(eventsWorkspace);


        }
        /// <summary>
        /// Closes the events business A.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        private void CloseEventsBusinessA(WorkspaceViewModel workspace)
        {
            // Closes an A events workspace. The ribbon returns to monitoring first, then the
            // workspace is freed, disposed and removed from Areas. The cast requires an A events
            // workspace and throws for any other type.
            VisibilityEventsContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            ((EventsBusinessAViewModel)workspace).Free();
            workspace.Dispose();
            Areas.Remove(workspace);
            // The area host is hidden only once no workspace of any kind remains in Areas.
            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }

        }
        /// <summary>
        /// Closes the events business B.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        private void CloseEventsBusinessB(WorkspaceViewModel workspace)
        {
            // Closes a B events workspace with the same steps as A; there is no G close method
            // here.
            VisibilityEventsContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            ((EventsBusinessBViewModel)workspace).Free();
            // Dispose follows Free, and removal from Areas follows Dispose, in the same order as
            // the other close methods.
            workspace.Dispose();
            Areas.Remove(workspace);
            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }

        }

        #endregion
    }
}
