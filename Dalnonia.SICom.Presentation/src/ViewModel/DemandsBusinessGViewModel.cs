using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.View;
using Dalnonia.SICom.Presentation.ViewModelNode;
using System.Windows;
using System.Xml.Serialization;
using System.IO;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Workspace to DemandsBusiness
    /// </summary>
    public class DemandsBusinessGViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Index to Amount in Demand.
        /// </summary>
        private const int AmountIndex = 1;

        /// <summary>
        /// Service Window.
        /// </summary>
        private readonly IDialogService _DialogService;

        /// <summary>
        /// Ribbon Status.
        /// </summary>
        private RibbonStatus _RibbonStatus;

        /// <summary>
        /// Name Of Selection.
        /// </summary>
        private String _NameArea;

        /// <summary>
        /// The _EquipmentData
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        /// The instance _SiComEngine.
        /// </summary>
        private SIComEngine _SiComEngine;

        /// <summary>
        /// The instance _Requests.
        /// </summary>
        private CommandRequests _Requests;

        /// <summary>
        /// Indicate if one or more errors have occurred.
        /// </summary>
        private Boolean _IsError;

        /// <summary>
        /// Instance _Parent.
        /// </summary>
        private Object _Parent;

        /// <summary>
        /// Collection Node.
        /// </summary>
        private ObservableCollection<INode> _Nodes;

        /// <summary>
        /// DemandG selected.
        /// </summary>
        private DemandBusinessGViewModel _SelectedDemand;

        /// <summary>
        /// Total Demands Request.
        /// </summary>
        private Int32 _TotalDemandsRequests;

        /// <summary>
        /// Total Demands Request to view.
        /// </summary>
        private Int32 _TotalDemandsRequestsView;

        /// <summary>
        /// Read requests.
        /// </summary>
        private Int32 _ReadRequests;

        /// <summary>
        /// Progres message.
        /// </summary>
        private String _ProgressMessage;

        /// <summary>
        /// Progress load.
        /// </summary>
        private String _ProgressLoad;

        /// <summary>
        /// The _ErrorMessage.
        /// </summary>
        private String _ErrorMessage;

        /// <summary>
        /// Load.
        /// </summary>
        private Boolean _IsSpin = true;

        /// <summary>
        /// The _VisibilityError.
        /// </summary>
        private Visibility _VisibilityError = Visibility.Collapsed;

        /// <summary>
        /// The _VisibilityDemands.
        /// </summary>
        private Visibility _VisibilityDemands = Visibility.Collapsed;

        /// <summary>
        /// The _VisibilityDemandStatus.
        /// </summary>
        private Visibility _VisibilityDemandStatus = Visibility.Collapsed;

        #region Events

        /// <summary>
        /// Occurs once the selected tab has changed.
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        /// <summary>
        /// Occurs once the ribbon status has changed.
        /// </summary>
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DemandsBusinessGViewModel" /> class.
        /// </summary>
        /// <param name="ribbon">The ribbon.</param>
        /// <param name="equipmentData">The equipment data.</param>
        /// <param name="engine">The engine.</param>
        /// <param name="requests">The requests.</param>
        /// <param name="parent">The parent.</param>
        /// <exception cref="System.ArgumentNullException">
        /// ribbon
        /// or
        /// equipmentData
        /// or
        /// engine
        /// or
        /// requests
        /// </exception>
        public DemandsBusinessGViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, Object parent)
        {
            this._DialogService = ServiceLocator.Resolve<IDialogService>();
            if (ribbon == null)
            {
                throw new ArgumentNullException("ribbon");
            }
            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }
            if (engine == null)
            {
                throw new ArgumentNullException("engine");
            }
            if (requests == null)
            {
                throw new ArgumentNullException("requests");
            }

            // The setter wraps the value in the title start and end markers, so pass the bare
            // workspace name here.
            this.NameArea = Properties.Resources.WorkspaceNameDemands;
            this._RibbonStatus = ribbon;
            this._EquipmentData = equipmentData;
            this._Requests = requests;
            this._SiComEngine = engine;
            this._Parent = parent;

            // The engine raises progress for every group, so the handler filters for Demands. Free
            // must remove this subscription, or the engine keeps this instance alive and keeps
            // calling it.
            this._SiComEngine.ProgressChanged += new Dalnonia.SICom.App.Engine.ProgressChangedEventHandler(this.SiComEngine_ProgressChanged);
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the visibility error.
        /// </summary>
        /// <value>The visibility error.</value>
        public Visibility VisibilityError
        {
            get
            {
                return this._VisibilityError;
            }

            set
            {
                this._VisibilityError = value;
                this.RaisePropertyChanged("VisibilityError");
            }
        }

        /// <summary>
        /// Gets or sets the visibility demands.
        /// </summary>
        /// <value>The visibility demand.</value>
        public Visibility VisibilityDemands
        {
            get
            {
                return this._VisibilityDemands;
            }

            set
            {
                this._VisibilityDemands = value;
                this.RaisePropertyChanged("VisibilityDemands");
            }
        }

        /// <summary>
        /// Gets or sets the visibility demand status.
        /// </summary>
        /// <value>The visibility demand status.</value>
        public Visibility VisibilityDemandStatus
        {
            get
            {
                return this._VisibilityDemandStatus;
            }

            set
            {
                this._VisibilityDemandStatus = value;
                this.RaisePropertyChanged("VisibilityDemandStatus");
            }
        }

        /// <summary>
        /// Gets or sets the ribbon status.
        /// </summary>
        /// <value>The ribbon status.</value>
        public RibbonStatus StatusRibbon
        {
            get
            {
                return this._RibbonStatus;
            }
            set
            {
                this._RibbonStatus = value;
                this.RaisePropertyChanged("StatusRibbon");
            }
        }

        /// <summary>
        /// Gets or sets the selected tab.
        /// </summary>
        /// <value>The selected tab.</value>
        public WorkspaceViewModel SelectedTab
        {
            get
            {
                // Reading this property has side effects. It refreshes the settings flags on the
                // ribbon and raises SelectedWorkspace on every read, so bindings that read it
                // often will raise the event often.
                this.CheckRibbonStatusAsync();

                // Notificar a los observadores que ha cambiado una pestaña
                if (this.SelectedWorkspace != null)
                {
                    this.SelectedWorkspace(this, new WorkspaceEventArgs(this, this._RibbonStatus));
                }

                return this;
            }

            set
            {
                this.RaisePropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// Gets or sets the name area.
        /// </summary>
        /// <value>The name area.</value>
        public String NameArea
        {
            get
            {
                return this._NameArea;
            }
            set
            {
                // The stored value is always TitleStartEntity + value + TitleEndEntity, so reading
                // NameArea and assigning it back wraps the name twice.
                this._NameArea = Properties.Resources.TitleStartEntity + value + Properties.Resources.TitleEndEntity;
                this.RaisePropertyChanged("NameArea");
            }
        }

        /// <summary>
        /// Gets the workspace image.
        /// </summary>
        /// <value>The workspace image.</value>
        public String WorkspaceImage
        {
            get
            {
                return @"/SICom;component/Images/16x16/Demand.png";
            }
        }

        /// <summary>
        /// Gets the tool tip image.
        /// </summary>
        /// <value>The tool tip image.</value>
        public String ToolTipImage
        {
            get
            {
                return Resources.ImageToolTipEvents;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is spin.
        /// </summary>
        /// <value><c>true</c> if this instance is spin; otherwise, <c>false</c>.</value>
        public Boolean IsSpin
        {
            get
            {
                return this._IsSpin;
            }
            set
            {
                this._IsSpin = value;
                this.RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Gets or sets the nodes.
        /// </summary>
        /// <value>The nodes.</value>
        public ObservableCollection<INode> Nodes
        {
            get
            {
                return this._Nodes;
            }
            set
            {
                this._Nodes = value;
                this.RaisePropertyChanged("Nodes");
            }
        }

        /// <summary>
        /// Gets the selected demand.
        /// </summary>
        /// <value>
        /// The selected demand.
        /// </value>
        public DemandBusinessGViewModel SelectedDemand
        {
            get
            {
                return this._SelectedDemand;
            }

            set
            {
                this._SelectedDemand = value;
                this.RaisePropertyChanged("SelectedDemand");
            }
        }

        /// <summary>
        /// Gets or sets the progress message.
        /// </summary>
        /// <value>The progress message.</value>
        public String ProgressMessage
        {
            get
            {
                return this._ProgressMessage;
            }
            set
            {
                this._ProgressMessage = value;
                this.RaisePropertyChanged("ProgressMessage");
            }
        }

        /// <summary>
        /// Gets or sets the progress load.
        /// </summary>
        /// <value>The progress load.</value>
        public String ProgressLoad
        {
            get
            {
                return this._ProgressLoad;
            }
            set
            {
                this._ProgressLoad = value;
                this.RaisePropertyChanged("ProgressLoad");
            }
        }

        /// <summary>
        /// The _ErrorMessage.
        /// </summary>
        public String ErrorMessage
        {
            get
            {
                return this._ErrorMessage;
            }

            set
            {
                this._ErrorMessage = value;
                this.RaisePropertyChanged("ErrorMessage");
            }
        }
        #endregion

        #region Methods and Functions

        /// <summary>
        /// Init Data
        /// </summary>
        /// <returns>Result Operation</returns>
        public Boolean InitData()
        {
            // Result Operation
            Boolean result = false;

            // The ribbon flags are left as they are, but observers are still told that the ribbon
            // status changed.
            this.ProgressMessage = Resources.MessageDemandsReadDemands;
            this.ProgressLoad = String.Empty;
            this.CheckRibbonStatus(StatusSelector.None);

            // The delete flag, the request count and Add are set under one lock on the shared
            // request object. This keeps a delete started at the same time from mixing its
            // IsDelete value with this read.
            lock (this._Requests)
            {
                // Fill Requests
                this._Requests.IsDelete = false;

                // Initialize
                this._TotalDemandsRequestsView = this._TotalDemandsRequests;

                // Verify Remainder between Demands and Demands in Group.
                if (this._EquipmentData.ProductionEquipmentVersion.Demands % (this._EquipmentData.ProductionEquipmentVersion.DemandsInGroup ??
                    6) == 0)
                {
                    // Not exist Remainder. 

                    // Set Demands to Request.
                    this._Requests.DemandsToRequest = this._EquipmentData.ProductionEquipmentVersion.Demands / (this._EquipmentData.ProductionEquipmentVersion.DemandsInGroup ??
                        6);

                    // Set Total Of Requests.
                    this._TotalDemandsRequests = (this._EquipmentData.ProductionEquipmentVersion.Demands / (this._EquipmentData.ProductionEquipmentVersion.DemandsInGroup ??
                        6)) + 1;
                }
                else
                {
                    // Exist Remainder.

                    // Set Demands to Request.
                    this._Requests.DemandsToRequest = (this._EquipmentData.ProductionEquipmentVersion.Demands / (this._EquipmentData.ProductionEquipmentVersion.DemandsInGroup ??
                        6)) + 1;

                    // Set Total Of Requests.
                    this._TotalDemandsRequests = (this._EquipmentData.ProductionEquipmentVersion.Demands / (this._EquipmentData.ProductionEquipmentVersion.DemandsInGroup ??
                        6)) + 1 + 1;
                }

                // Add Requests In Queue
                this._Requests.Add(DefinitionGroup.DemandG);

                // get value
                result = this._Requests.IsAdded;
            }

            // Init SelectedDemand
            this._SelectedDemand = new DemandBusinessGViewModel(this._EquipmentData);

            // Load Node
            this.LoadNode();

            if (!result)
            {
                this.IsSpin = false;
            }
            else
            {
                // The counter shows total - 1 because the leading request is not counted as a
                // demand group. For 5 requests it starts as 0 of 4.
                this.ProgressLoad = Infrastructure.Resources.General.CharStartCounter + "0" + Infrastructure.Resources.General.CharSeparatorCounter + (this._TotalDemandsRequests - 1) + Infrastructure.Resources.General.CharEndCounter;
            }

            return result;
        }

        /// <summary>
        /// Delete Demands
        /// </summary>
        public void DeleteDemands()
        {
            // Result Operation
            Boolean result = false;

            // Show Message Confirm The Process of Delete Demands
            var confirDelete = new ConfirmWindowViewModel(Resources.XamlDemandTitle, Resources.ConfirmDeleteDemands);
            // Only an explicit true from the dialog starts the delete. Both false and null (closed
            // without choosing) leave result false, and no notice follows.
            Boolean? resultDialog = this._DialogService.ShowDialog<ConfirmWindow>(this, confirDelete);
            if (resultDialog == true)
            {
                this.CheckRibbonStatus(StatusSelector.DisabledDemandsOptions);
                // IsDelete is true only for the duration of this Add, then reset at once. A later
                // read Add through the same request object must not pick up a stale delete flag.
                lock (this._Requests)
                {
                    // Fill Requests
                    this._Requests.IsDelete = true;

                    // Add Request In Queue
                    this._Requests.Add(DefinitionGroup.DemandG);

                    // Reset Delete Indicator
                    this._Requests.IsDelete = false;

                    // get value
                    result = this._Requests.IsAdded;
                }

                // Validar Operación.
                this.OperationNotSupported(result, true, Infrastructure.Resources.General.IdentifierPackageDeleteDemands);
            }

            if (result)
            {
                // Hidden Demands
                this.VisibilityDemands = Visibility.Collapsed;
                this.VisibilityDemandStatus = Visibility.Collapsed;

                // Reset Nodes.
                this.LoadNode();

                // Delete Process
                this.ProgressMessage = Resources.MessageDemandsDelete;
                this.ProgressLoad = String.Empty;

                // Spin
                this.IsSpin = true;
            }

            confirDelete.Dispose();
        }

        /// <summary>
        /// Retrieve Demands
        /// </summary>
        public void RefreshDemands()
        {
            // Result Operation
            Boolean result = false;

            // Hidden Demands
            this.VisibilityDemands = Visibility.Collapsed;
            this.VisibilityDemandStatus = Visibility.Collapsed;

            // Fill Nodes.
            this.LoadNode();

            // Disabled Option Ribbon
            this.CheckRibbonStatus(StatusSelector.DisabledDemandsOptions);

            // Initialize Status.
            this.ProgressLoad = String.Empty;
            this.ProgressMessage = Resources.MessageDemandsReadDemands;
            this.IsSpin = true;
            // The response counter must restart at 0. LoadPackageDemands compares it with the
            // total to detect the last response.
            this._ReadRequests = 0;

            // Reset _SelectedDemand.
            this._SelectedDemand = new DemandBusinessGViewModel(this._EquipmentData);

            // Reset Error Indicator.
            this._IsError = false;
            this.ErrorMessage = String.Empty;

            // Check Error.
            this.CheckError();

            // Load Demands.
            ((App)Application.Current).NotMvwmHelperServiceDemand.IsEnabled = false;
            ((App)Application.Current).NotMvwmHelperServiceDemand.InverseMark -= this.NotMvwmHelperServiceDemand_InverseMark;
            lock (this._Requests)
            {
                // Fill Request
                this._Requests.IsDelete = false;

                // Initialize
                this._TotalDemandsRequestsView = this._TotalDemandsRequests;

                // Verify Remainder between Demands and Demands in Group.
                if (this._EquipmentData.ProductionEquipmentVersion.Demands % (this._EquipmentData.ProductionEquipmentVersion.DemandsInGroup ??
                    6) == 0)
                {
                    // Not exist Remainder. 
                    // Set Demands to Request.
                    this._Requests.DemandsToRequest = this._EquipmentData.ProductionEquipmentVersion.Demands / (this._EquipmentData.ProductionEquipmentVersion.DemandsInGroup ??
                        6);

                    // Set Total Of Requests.
                    this._TotalDemandsRequests = (this._EquipmentData.ProductionEquipmentVersion.Demands / (this._EquipmentData.ProductionEquipmentVersion.DemandsInGroup ??
                        6)) + 1;
                }
                else
                {
                    // Exist Remainder.

                    // Set Demands to Request.
                    this._Requests.DemandsToRequest = (this._EquipmentData.ProductionEquipmentVersion.Demands / (this._EquipmentData.ProductionEquipmentVersion.DemandsInGroup ??
                        6)) + 1;

                    // Set Total Of Requests.
                    this._TotalDemandsRequests = (this._EquipmentData.ProductionEquipmentVersion.Demands / (this._EquipmentData.ProductionEquipmentVersion.DemandsInGroup ??
                        6)) + 1 + 1;
                }

                // Add Request In Queue
                this._Requests.Add(DefinitionGroup.DemandG);

                // get value
                result = this._Requests.IsAdded;
            }

            // Validar Operación.
            this.OperationNotSupported(result, true, Infrastructure.Resources.General.IdentifierPackageDemands);

            if (!result)
            {
                this.IsSpin = false;
                // When the request is refused, the ribbon stays fully disabled here, even though
                // OperationNotSupported may have just set it from the current visibility.
                this.CheckRibbonStatus(StatusSelector.DisabledDemandsOptions);
            }
            else
            {
                this.ProgressLoad = Infrastructure.Resources.General.CharStartCounter + "0" + Infrastructure.Resources.General.CharSeparatorCounter + (this._TotalDemandsRequests - 1) + Infrastructure.Resources.General.CharEndCounter;
            }
        }

        /// <summary>
        /// Export Demands
        /// </summary>        
        public void ExportDemands()
        {
            try
            {
                // Show Save File
                var saveFileDialog = ServiceLocator.Resolve<ISaveFileDialog>();
                saveFileDialog.CheckFileExists = false;
                saveFileDialog.Filter = Resources.FileFilterXml;
                // The suggested file name is the equipment identifier plus the XML extension. The
                // user can change it in the dialog.
                saveFileDialog.FileName = this._EquipmentData.Identifier + Resources.ExtensionXml;

                if (this._DialogService.ShowSaveFileDialog(this, saveFileDialog) == System.Windows.Forms.DialogResult.OK)
                {
                    // Prepare Demands to Export
                    this._SelectedDemand.LoadDemansToExport();

                    // Fill Export Demands.
                    var serializer = new XmlSerializer(typeof(DemandsFileModelF));
                    // The stream is opened with append set to false, so an existing file of that
                    // name is overwritten with UTF-8 text.
                    var demandWriter = new StreamWriter(saveFileDialog.FileName, false, Encoding.UTF8);
                    serializer.Serialize(demandWriter, this._SelectedDemand.File);
                    demandWriter.Close();

                    var infoWindow = new InfoWindowViewModel(Resources.XamlDemandTitle, Resources.MessageDemandsSaveSuccessfully);
                    this._DialogService.ShowDialog<InfoWindow>(this, infoWindow);
                    infoWindow.Dispose();
                }
            }
            catch
            {
                var warningWindow = new WarningWindowViewModel(Resources.XamlDemandTitle, Resources.MessageDemandsSaveError);
                this._DialogService.ShowDialog<WarningWindow>(this, warningWindow);
                warningWindow.Dispose();
            }
        }

        /// <summary>
        /// Free.
        /// </summary>
        public void Free()
        {
            // IsSpin stays true while a read or delete is in progress. Only then is there a
            // pending Demands request to stop.
            if (this.IsSpin == true)
            {
                lock (this._Requests)
                {
                    // Detener Petición.
                    this._Requests.Stop(DefinitionGroup.DemandG);
                }
            }

            // Removing a newly created delegate works because delegate equality compares the
            // target and the method. The fields are nulled afterwards, so nothing on this instance
            // may run after Free.
            this._SiComEngine.ProgressChanged -= new Dalnonia.SICom.App.Engine.ProgressChangedEventHandler(this.SiComEngine_ProgressChanged);
            ((App)Application.Current).NotMvwmHelperServiceDemand.InverseMark -= this.NotMvwmHelperServiceDemand_InverseMark;
            this._SiComEngine = null;
            this._Requests = null;
            this._EquipmentData = null;
        }
        /// <summary>
        /// Check Ribbon Status
        /// </summary>
        /// <param name="statusSelector">Demands Status</param>
        private void CheckRibbonStatus(StatusSelector statusSelector)
        {
            switch (statusSelector)
            {
                case StatusSelector.DisabledDemandsOptions:
                    this._RibbonStatus.CanRefreshDemands = false;
                    this._RibbonStatus.CanDeleteDemands = false;
                    this._RibbonStatus.CanExportDemands = false;
                    break;
                // This state is used after a failed delete. Refresh and delete stay available, but
                // export is blocked because the shown records may not match the device.
                case StatusSelector.EnablePartialDemandsOptions:
                    this._RibbonStatus.CanDeleteDemands = true;
                    this._RibbonStatus.CanRefreshDemands = true;
                    this._RibbonStatus.CanExportDemands = false;
                    break;
                case StatusSelector.EnableDemandsOptions:
                    this._RibbonStatus.CanRefreshDemands = true;
                    this._RibbonStatus.CanDeleteDemands = true;
                    this._RibbonStatus.CanExportDemands = true;
                    break;
            }

            // Notificar a los observadores que ha cambiado el estado de la pestaña
            if (this.ChangedRibbonStatus != null)
            {
                this.ChangedRibbonStatus(this, new RibbonStatusEventArgs(this._RibbonStatus));
            }
        }

        /// <summary>
        /// Check Ribbon Status async.
        /// </summary>
        private void CheckRibbonStatusAsync()
        {
            // Validar la Configuración.
            if (this._EquipmentData != null)
            {
                // The guard is needed because Free sets _EquipmentData to null, and the tab may
                // still be read after that.
                this._RibbonStatus.CanViewSettings = this._EquipmentData.HasSettings;
                this._RibbonStatus.CanChangeModel = this._EquipmentData.HasChangeName;
                this._RibbonStatus.CanChangeAccess = this._EquipmentData.HasChangeAccess;
            }
        }
        
        /// <summary>
        /// Load Demands.
        /// </summary>
        /// <param name="responsePackageName">Response Package Name.</param>
        /// <param name="responseName">Response Name.</param>
        /// <param name="position">Item Load.</param>
        /// <param name="responses">Vector Responses.</param>
        /// <param name="error">True if error otherwise, false.</param>
        private void LoadDemands(String responsePackageName, String responseName, Int32? position, CommandResponses responses, Boolean error)
        {
            // Only the two demand packages are handled. Responses with any other package name are
            // ignored without notice.
            if (responsePackageName == Infrastructure.Resources.General.IdentifierPackageDemands)
            {
                this.LoadPackageDemands(responseName, position, responses, error);
            }

            if (responsePackageName == Infrastructure.Resources.General.IdentifierPackageDeleteDemands)
            {
                this.LoadPackageDeleteDemands(responseName, position, responses, error);
            }
        }

        /// <summary>
        /// Load Package Demands
        /// </summary>
        /// <param name="responseName">Response Name.</param>
        /// <param name="position">Item Load.</param>
        /// <param name="responses">Vector Responses.</param>
        /// <param name="error">True if error otherwise, false.</param>
        private void LoadPackageDemands(String responseName, Int32? position, CommandResponses responses, Boolean error)
        {
            // Read Request.
            ++this._ReadRequests;
            // The first response belongs to the leading request, so the counter still shows 0.
            // Response n shows n - 1 of the groups, for example 3 of 4 on the fourth response.
            this.ProgressLoad = Infrastructure.Resources.General.CharStartCounter + (this._ReadRequests == 1 ? 0 : this._ReadRequests - 1) + Infrastructure.Resources.General.CharSeparatorCounter + (this._TotalDemandsRequests - 1) + Infrastructure.Resources.General.CharEndCounter;
            if (error)
            {
                // A failure on the first response is reported as an index write error, not as a
                // group read error.
                if (this._ReadRequests == 1)
                {
                    // Class Index
                    this.ErrorMessage = Resources.MessageDemandsErrorWriteIndex;
                }
                else
                {
                    if (String.IsNullOrEmpty(this.ErrorMessage))
                    {
                        // The group number shown is the response count minus the leading request.
                        // Later errors are appended with the tooltip separator, so every failed
                        // group stays listed.
                        this.ErrorMessage = Resources.MessageDemandsErrorReadDemand + Infrastructure.Resources.General.CharStartCounter + (this._ReadRequests - 1) + Infrastructure.Resources.General.CharEndCounter;
                    }
                    else
                    {
                        this.ErrorMessage = this.ErrorMessage + Infrastructure.Resources.General.SeparatorToolTipErrors + Resources.MessageDemandsErrorReadDemand + Infrastructure.Resources.General.CharStartCounter + (this._ReadRequests - 1) + Infrastructure.Resources.General.CharEndCounter;
                    }
                }

                this._IsError = true;
            }

            // The view is built only once the number of responses reaches the total. The responses
            // object from this last event must therefore hold the data of every group. If fewer
            // responses arrive, the spinner never stops.
            if (this._ReadRequests == this._TotalDemandsRequests)
            {
                this._SelectedDemand = new DemandBusinessGViewModel(this._EquipmentData);
                this._SelectedDemand.LoadChannels();
                this._SelectedDemand.LoadGroupDataRows(responses);
                this._SelectedDemand.FirstLoad = true;

                this.IsSpin = false;
                this.VisibilityDemands = Visibility.Visible;

                ((EquipmentNodeViewModel)this._Nodes[0]).UpdateNode(this._SelectedDemand.Period);
                this._Nodes[0].IsExpanded = true;

                // Both notifications are raised by hand because the fields were assigned directly,
                // bypassing the property setters.
                this.RaisePropertyChanged("Nodes");
                this.RaisePropertyChanged("SelectedDemand");

                ((App)Application.Current).NotMvwmHelperServiceDemand.IsEnabled = true;
                ((App)Application.Current).NotMvwmHelperServiceDemand.InverseMark += this.NotMvwmHelperServiceDemand_InverseMark;
                ((App)Application.Current).NotMvwmHelperServiceDemand.Lauch(this._SelectedDemand);

                // Export is enabled even when some groups failed. The error indicator is shown
                // next to it instead.
                this.CheckRibbonStatus(StatusSelector.EnableDemandsOptions);
                this.CheckError();
            } 
        }

        /// <summary>
        /// Load Package Delete Demands
        /// </summary>
        /// <param name="responseName">Response Name.</param>
        /// <param name="position">Item Load.</param>
        /// <param name="responses">Vector Responses.</param>
        /// <param name="error">True if error otherwise, false.</param>
        private void LoadPackageDeleteDemands(String responseName, Int32? position, CommandResponses responses, Boolean error)
        {
            // Nodes
            this.LoadNode();
            // The spinner stops whether the delete succeeded or failed.
            this.IsSpin = false;

            if (error)
            {
                // Obtienen el Identificador de Error
                var messageError = responses.ResponseDemandsG.Where(x => x.Name == Infrastructure.Resources.General.RequestDeleteDemands).Select(x => x.MessageError).FirstOrDefault();
                this._IsError = true;
                this.ErrorMessage = Resources.MessageDemandsErrorDeleteDemands;

                // Progress may arrive off the UI thread, so the dialog is marshalled to the
                // dispatcher. Invoke is synchronous, so this method waits until the user closes
                // the dialog.
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, 
                    new Action(() => {
                        var errorWindow = new ErrorWindowViewModel(Resources.XamlEventTitle, this.ErrorMessage);
                        this._DialogService.ShowDialog<ErrorWindow>(this._Parent, errorWindow);
                        errorWindow.Dispose();
                    }));

                this.CheckError();
                // After a failed delete, the ribbon allows refresh and another delete, but not
                // export.
                this.CheckRibbonStatus(StatusSelector.EnablePartialDemandsOptions);
            }
            else
            {
                // Hidden Demands
                this.VisibilityDemands = Visibility.Collapsed;
                this.VisibilityDemandStatus = Visibility.Collapsed;

                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new Action(() => {
                        var infoWindow = new InfoWindowViewModel(Resources.XamlDemandTitle, Resources.MessageDemandsDeleteSuccessfully);
                        this._DialogService.ShowDialog<InfoWindow>(this._Parent, infoWindow);
                        infoWindow.Dispose();
                    }));

                // A successful delete is followed at once by a full reread, so the screen shows
                // what the device now holds.
                this.RefreshDemands();
            }
        }

        /// <summary>
        /// Operation Not Supported.
        /// </summary>
        /// <param name="supported">Supported operation.</param>
        /// <param name="controlVisibility">True control visiblity otherwise, false.</param>
        /// <param name="package">Package.</param>
        private void OperationNotSupported(Boolean supported, Boolean controlVisibility, String package)
        {
            // Comprobar que es Soportado la Operación.
            if (!supported)
            {
                // Stops the spinner that the caller started, because no response will come for a
                // refused request.
                this.IsSpin = false;
               
                // Info       
                String message = Resources.MessageOperationNotSupported;

                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new Action(() => {
                        var infoWindow = new InfoWindowViewModel(Resources.XamlDemandTitle, message);
                        this._DialogService.ShowDialog<InfoWindow>(this._Parent, infoWindow);
                        infoWindow.Dispose();
                    }));

                // Review Visibility Control
                if (controlVisibility)
                {
                    // The ribbon is restored to match the screen. Demands that are already shown
                    // can still be exported; with no demands shown, every option stays off.
                    if (this.VisibilityDemands == Visibility.Visible)
                    {
                        this.CheckRibbonStatus(StatusSelector.EnableDemandsOptions);
                    }
                    else
                    {
                        this.CheckRibbonStatus(StatusSelector.DisabledDemandsOptions);
                    }
                }
            }
        }

        /// <summary>
        /// Load Nodes
        /// </summary>
        private void LoadNode()
        {
            // The old collection is emptied before it is replaced, so anything still bound to it
            // shows no stale node. The new instance is then announced by hand.
            if (this._Nodes != null)
            {
                this._Nodes.Clear();
            }

            this._Nodes = new ObservableCollection<INode>();

            var equipmentView = new EquipmentNodeViewModel(DefinitionGroup.DemandG, this._EquipmentData);
            equipmentView.SelectedItem += this.Node_SelectedItem;
            this._Nodes.Add(equipmentView);

            this.RaisePropertyChanged("Nodes");
        }

        /// <summary>
        /// Check Error.
        /// </summary>
        private void CheckError()
        {
            if (this._IsError)
            {
                this.VisibilityError = Visibility.Visible;
            }
            else
            {
                this.VisibilityError = Visibility.Collapsed;
            }
        }
        #endregion

        #region Responses

        /// <summary>
        /// Identifies the tree node has been selected.  
        /// </summary>
        /// <param name="sender">Objeto de origen.</param>
        /// <param name="e">Argumento del evento.</param>
        private void Node_SelectedItem(Object sender, NodeSelectorEventArgs e)
        {
        }

        /// <summary>
        /// Handles the progress changed of the engine.
        /// </summary>
        /// <param name="e">The e.</param>
        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            // Args.
            var args = (SIComEngineProgressChangedEventArgs)e;

            // Group Received.
            DefinitionGroup group = args.Group;

            if (group == DefinitionGroup.DemandG)
            {
                this.LoadDemands(args.ResponsePackageName, args.ResponseName, args.Position, args.Responses, args.Error);
            }
        }

        /// <summary>
        /// Reloads the selected demand when the helper service marks it.
        /// </summary>
        /// <param name="sender">Instance Sends.</param>
        /// <param name="e">Event arguments.</param>
        private void NotMvwmHelperServiceDemand_InverseMark(Object sender, EventArgs e)
        {
            // Clearing both flags makes the selected demand load again when the helper is
            // relaunched below.
            this._SelectedDemand.FirstLoad = false;
            this._SelectedDemand.IsLoaded = false;
            this.RaisePropertyChanged("SelectedDemand");
            ((App)Application.Current).NotMvwmHelperServiceDemand.IsEnabled = true;
            ((App)Application.Current).NotMvwmHelperServiceDemand.Lauch(this._SelectedDemand); 
        }
        #endregion
    }
}
