/*
 * A RibbonStatus holds one settable flag per ribbon command. A workspace that changes which
 * commands apply passes a RibbonStatus in RibbonStatusEventArgs. A workspace that is selected is
 * paired with its status in WorkspaceEventArgs. Both event args classes only store what their
 * constructors receive and check nothing.
 */
namespace Dalnonia.SICom.Presentation.Core
{
    using System;

    /// <summary>
    /// Which ribbon commands are enabled. The main window binds each command's IsEnabled to one flag.
    /// </summary>
    public class RibbonStatus
    {
        #region Properties

        /// <summary>
        /// Every flag defaults to false, so a new RibbonStatus leaves every command disabled until
        /// a workspace sets the ones it needs.
        /// </summary>
        public bool CanStartCom { get; set; }
        public bool CanStopCom { get; set; }
        public bool CanViewStates { get; set; }
        public bool CanViewSettings { get; set; }
        public bool CanViewConfiguration { get; set; }
        public bool CanViewHMISetup { get; set; }
        public bool CanViewEvents { get; set; }
        public bool CanViewFaults { get; set; }
        public bool CanViewDemands { get; set; }
        public bool CanViewOscillos { get; set; }
        public bool CanViewCurveHelp { get; set; }
        public bool CanSetDateTime { get; set; }
        public bool CanSetCounters { get; set; }
        public bool CanExecuteManeuver { get; set; }
        public bool CanChangeModel { get; set; }
        public bool CanChangeAccess { get; set; }
        /// <summary>
        /// CanSave and CanSaveAs are independent flags, so one can be on while the other is off.
        /// </summary>
        public bool CanSave { get; set; }
        public bool CanSaveAs { get; set; }
        public bool CanSendSettings { get; set; }
        public bool CanRefreshSettings { get; set; }
        public bool CanExportSettings { get; set; }
        public bool CanImportSettings { get; set; }
        public bool CanSendConfiguration { get; set; }
        public bool CanRefreshConfiguration { get; set; }
        public bool CanExportConfiguration { get; set; }
        public bool CanImportConfiguration { get; set; }
        public bool CanConfigurationSetInitialValues { get; set; }
        public bool CanDeleteFaults { get; set; }
        public bool CanRefreshFaults { get; set; }
        public bool CanExportFaults { get; set; }
        public bool CanDetailFaults { get; set; }
        public bool CanDeleteOscillos { get; set; }
        public bool CanRefreshOscillos { get; set; }
        public bool CanExportOscillos { get; set; }
        public bool CanDeleteDemands { get; set; }
        public bool CanRefreshDemands { get; set; }
        public bool CanExportDemands { get; set; }

        #endregion
    }

    /// <summary>
    /// Carries the ribbon status that a workspace has changed.
    /// </summary>
    public class RibbonStatusEventArgs : EventArgs
    {
        public RibbonStatusEventArgs(RibbonStatus status)
        {
            // The status is stored as given, including null; handlers must cope with a missing
            // status.
            this.Status = status;
        }

        /// <summary>
        /// The private setter fixes which RibbonStatus the args carry, but that object's flags stay
        /// settable by any handler that holds it.
        /// </summary>
        public RibbonStatus Status { get; private set; }
    }

    /// <summary>
    /// Carries the workspace that was selected and the ribbon status it needs.
    /// </summary>
    public class WorkspaceEventArgs : EventArgs
    {
        public WorkspaceEventArgs(WorkspaceViewModel selected, RibbonStatus ribbonStatus)
        {
            // Both arguments are kept as given; a null workspace or status reaches the handlers
            // unchanged.
            this.Selected = selected;
            this.RibbonStatus = ribbonStatus;
        }

        public WorkspaceViewModel Selected { get; private set; }

        public RibbonStatus RibbonStatus { get; private set; }
    }
}
