using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.View;
using Dalnonia.SICom.Presentation.ViewModelNode;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Windows.Threading;
using System.IO;

namespace Dalnonia.SICom.Presentation.ViewModel
{
	/// <summary>
	/// Business faults view model
	/// </summary>
	public class FaultsBusinessHViewModel : WorkspaceViewModel
	{
		/// <summary>
		/// Amount of definitional record
		/// </summary>
		private const int AmountIndex = 2;

		/// <summary>
		/// Request multiplier to change to event faults (long and short)
		/// </summary>
		private const int RequestMultiplier = 2;

		#region Fields

		/// <summary>
		/// Dialog error service
		/// </summary>
		private readonly IDialogService _DialogService;

		/// <summary>
		/// Ribbon status
		/// </summary>
		private RibbonStatus _RibbonStatus;

		/// <summary>
		/// Name of area
		/// </summary>
		private string _NameArea;

		/// <summary>
		/// Equipment data
		/// </summary>
		private EquipmentData _EquipmentData;

		/// <summary>
		/// Engine
		/// </summary>
		private SIComEngine _SiComEngine;

		/// <summary>
		/// Command requests
		/// </summary>
		private CommandRequests _Requests;

		/// <summary>
		/// Error
		/// </summary>
		private bool _IsError;

		/// <summary>
		/// Parent VieModel
		/// </summary>
		private object _Parent;
		#endregion

		#region Binding properties
		/// <summary>
		/// Initial view
		/// </summary>
		private bool _IsSpin = true;

		/// <summary>
		/// Visibility error
		/// </summary>
		private Visibility _VisibilityError = Visibility.Collapsed;

		/// <summary>
		/// Faults view
		/// </summary>
		private Visibility _VisibilityFaults = Visibility.Collapsed;

		/// <summary>
		/// Faults extend description view
		/// </summary>
		private Visibility _VisibilityFaultsExtend = Visibility.Collapsed;

		/// <summary>
		/// Events view
		/// </summary>
		private Visibility _VisibilityEvents = Visibility.Collapsed;

		/// <summary>
		/// Event status description view
		/// </summary>
		private Visibility _VisibilityEventStatus = Visibility.Collapsed;

		/// <summary>
		/// Nodes
		/// </summary>
		private ObservableCollection<INode> _Nodes;

		/// <summary>
		/// Faults
		/// </summary>
		private ObservableCollection<FaultBusinessHViewModel> _FaultReports;

		/// <summary>
		/// Selected fault
		/// </summary>
		private FaultBusinessHViewModel _SelectedFault;

		/// <summary>
		/// Progress message
		/// </summary>
		private string _ProgressMessage;

		/// <summary>
		/// Progress loaded
		/// </summary>
		private string _ProgressLoad;

		/// <summary>
		/// Error message
		/// </summary>
		private string _ErrorMessage;

		/// <summary>
		/// Total faults loaded
		/// </summary>
		private string _TotalFaultsLoaded;

		/// <summary>
		/// Total fault reports requests
		/// </summary>
		private int _TotalFaultReportsRequests;

		/// <summary>
		/// Fault reports requests
		/// </summary>
		private int _FaultReportsRequests;

		/// <summary>
		/// Total fault events requests
		/// </summary>
		private int _TotalFaultEventsRequests;

		/// <summary>
		/// Fault events requests
		/// </summary>
		private int _FaultEventsRequests;
		#endregion

		#region Events
		/// <summary>
		/// Select item
		/// </summary>
		public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

		/// <summary>
		/// Change ribbon status
		/// </summary>
		public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;
		#endregion

		/// <summary>
		/// Creates a new instance of <see cref="FaultsBusinessHViewModel"/>
		/// </summary>
		/// <param name="ribbon">Ribbon status</param>
		/// <param name="equipmentData">Equipment data</param>
		/// <param name="engine">Engine</param>
		/// <param name="requests">Command requests</param>
		/// <param name="parent">Parent view model</param>
		public FaultsBusinessHViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent)
		{
			// Resolve dialog service
			_DialogService = ServiceLocator.Resolve<IDialogService>();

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

			NameArea = Resources.WorkspaceNameFaultReports;
			_RibbonStatus = ribbon;
			_EquipmentData = equipmentData;
			_Requests = requests;
			_SiComEngine = engine;
			_Parent = parent;
			NameArea = Resources.WorkspaceNameFaultReports;

			// Events and commands
			_SiComEngine.ProgressChanged += new ProgressChangedEventHandler(SiComEngine_ProgressChanged);
		}

		#region Binding properties
		/// <summary>
		/// Gets or sets the visibility error
		/// </summary>
		public Visibility VisibilityError
		{
			get { return _VisibilityError; }
			set
			{
				_VisibilityError = value;
				RaisePropertyChanged("VisibilityError");
			}
		}

		/// <summary>
		/// Gets or sets the visibility faults view
		/// </summary>
		public Visibility VisibilityFaults
		{
			get { return _VisibilityFaults; }
			set
			{
				_VisibilityFaults = value;
				RaisePropertyChanged("VisibilityFaults");
			}
		}

		/// <summary>
		/// Gets or sets the visibility events view
		/// </summary>
		public Visibility VisibilityEvents
		{
			get { return _VisibilityEvents; }
			set
			{
				_VisibilityEvents = value;
				RaisePropertyChanged("VisibilityEvents");
			}
		}

		/// <summary>
		/// Gets or sets the visibility faults extend description view
		/// </summary>
		public Visibility VisibilityFaultsExtend
		{
			get { return _VisibilityFaultsExtend; }
			set
			{
				_VisibilityFaultsExtend = value;
				RaisePropertyChanged("VisibilityFaultsExtend");
			}
		}

		/// <summary>
		/// Gets or sets the visibility event status view
		/// </summary>
		public Visibility VisibilityEventStatus
		{
			get { return _VisibilityEventStatus; }
			set
			{
				_VisibilityEventStatus = value;
				RaisePropertyChanged("VisibilityEventStatus");
			}
		}

		/// <summary>
		/// Gets or sets the ribbon status
		/// </summary>
		public RibbonStatus StatusRibbon
		{
			get { return _RibbonStatus; }
			set
			{
				_RibbonStatus = value;
				RaisePropertyChanged("StatusRibbon");
			}
		}

		/// <summary>
		/// Gets or sets the selected tab
		/// </summary>
		public WorkspaceViewModel SelectedTab
		{
			get
			{
				// Reading this property refreshes the ribbon flags and raises SelectedWorkspace,
				// so each binding read has these side effects.
				CheckRibbonStatusAsync();
				if (SelectedWorkspace != null)
				{
					SelectedWorkspace(this, new WorkspaceEventArgs(this, _RibbonStatus));
				}

				return this;
			}
			// The setter only raises the notification; the value always stays this instance.
			set { RaisePropertyChanged("SelectedTab"); }
		}

		/// <summary>
		/// Gets or sets the node header name
		/// </summary>
		public string NameArea
		{
			get { return _NameArea; }
			set
			{
				// The stored value is the given text wrapped between the title start and end
				// resources, so reading and writing back wraps it twice.
				_NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity;
				RaisePropertyChanged("NameArea");
			}
		}

		/// <summary>
		/// Gets the path image
		/// </summary>
		public string WorkspaceImage
		{
			get { return "/SICom;component/Images/16x16/FaultReport.png"; }
		}

		/// <summary>
		/// Gets the path image for tool tip of spin
		/// </summary>
		public string ToolTipImage
		{
			get { return Resources.ImageToolTipEvents; }
		}

		/// <summary>
		/// Gets or sets the initial spin
		/// </summary>
		public bool IsSpin
		{
			get { return _IsSpin; }
			set
			{
				_IsSpin = value;
				RaisePropertyChanged("IsSpin");
			}
		}

		/// <summary>
		/// Gets or sets the tree view nodes
		/// </summary>
		public ObservableCollection<INode> Nodes
		{
			get { return _Nodes; }
			set
			{
				_Nodes = value;
				RaisePropertyChanged("Nodes");
			}
		}

		/// <summary>
		/// Gets or sets the selected fault
		/// </summary>
		public FaultBusinessHViewModel SelectedFault
		{
			get { return _SelectedFault; }
			set
			{
				_SelectedFault = value;
				RaisePropertyChanged("SelectedFault");
			}
		}

		/// <summary>
		/// Gets or sets the progress message
		/// </summary>
		public string ProgressMessage
		{
			get { return _ProgressMessage; }
			set
			{
				_ProgressMessage = value;
				RaisePropertyChanged("ProgressMessage");
			}
		}

		/// <summary>
		/// Gets or sets the progress load
		/// </summary>
		public string ProgressLoad
		{
			get { return _ProgressLoad; }
			set
			{
				_ProgressLoad = value;
				RaisePropertyChanged("ProgressLoad");
			}
		}

		/// <summary>
		/// Gets or sets the error message
		/// </summary>
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
			set
			{
				_ErrorMessage = value;
				RaisePropertyChanged("ErrorMessage");
			}
		}

		/// <summary>
		/// Gets or sets the total faults loaded
		/// </summary>
		public string TotalFaultsLoaded
		{
			get { return _TotalFaultsLoaded; }
			set
			{
				_TotalFaultsLoaded = value;
				RaisePropertyChanged("TotalFaultsLoaded");
			}
		}
		#endregion

		/// <summary>
		/// Init data
		/// </summary>
		/// <returns>True if send request</returns>
		public bool InitData()
		{
			bool requestAdded = false;

			ProgressMessage = Resources.MessageFaultsReadFaults;
			ProgressLoad = string.Empty;
			// None matches no case, so the ribbon flags are left as they are but listeners are
			// still notified.
			CheckRibbonStatus(StatusSelector.None);
			lock (_Requests)
			{
				_Requests.IsDelete = false;
				_Requests.NumberFaultReports = null;
				_Requests.Add(DefinitionGroup.FaultReportH);
				// The value is read inside the lock, so it belongs to this Add call.
				requestAdded = _Requests.IsAdded;
			}

			// Load tree view nodes
			LoadNode();

			// Send command request
			if (!requestAdded)
			{
				// No request went out, so no response will arrive to stop the spinner.
				IsSpin = false;
			}

			return requestAdded;
		}

		/// <summary>
		/// Free resources of model data provider model
		/// </summary>
		public void Free()
		{
			// A stop is sent only while a request is in progress, which IsSpin indicates.
			if (IsSpin)
			{
				lock (_Requests)
				{
					_Requests.Stop(DefinitionGroup.FaultReportH);
				}
			}

			// Engine
			_SiComEngine.ProgressChanged -= new ProgressChangedEventHandler(SiComEngine_ProgressChanged);

			// References are dropped, so no member that uses them should be called after Free.
			_SiComEngine = null;
			_Requests = null;
			_EquipmentData = null;
		}

		/// <summary>
		/// Delete faults
		/// </summary>
		public void DeleteFaults()
		{
			bool requestAdded = false;

			ConfirmWindowViewModel confirmtWindow = new ConfirmWindowViewModel(Resources.XamlFaultTitle, Resources.ConfirmDeleteFaults);
			bool? showDialog = _DialogService.ShowDialog<ConfirmWindow>(this, confirmtWindow);
			if (showDialog == true)
			{
				CheckRibbonStatus(StatusSelector.DisabledFaultsOptions);

				// Communicate with addin and read data
				lock (_Requests)
				{
					// The delete flag is raised only for this Add call and lowered straight
					// afterwards, so later requests are plain reads.
					_Requests.IsDelete = true;
					_Requests.Add(DefinitionGroup.FaultReportH);
					_Requests.IsDelete = false;
					requestAdded = _Requests.IsAdded;
				}

				// When the request is refused, this shows the not-supported message and resets the
				// spinner and ribbon.
				OperationNotSupported(requestAdded, true, General.IdentifierPackageDeleteFaults);
				if (requestAdded)
				{
					VisibilityFaults = Visibility.Collapsed;
					VisibilityEvents = Visibility.Collapsed;
					VisibilityEventStatus = Visibility.Collapsed;
					VisibilityFaultsExtend = Visibility.Collapsed;

					// Load tree view nodes
					LoadNode();

					ProgressMessage = Resources.MessageFaultsDeleteFaults;
					ProgressLoad = string.Empty;
					IsSpin = true;
				}
			}

			confirmtWindow.Dispose();
		}

		/// <summary>
		/// Refresh faults
		/// </summary>
		public void RefreshFaults()
		{
			bool requestAdded = false;

			// Hide view
			VisibilityFaults = Visibility.Collapsed;
			VisibilityEvents = Visibility.Collapsed;
			VisibilityEventStatus = Visibility.Collapsed;
			VisibilityFaultsExtend = Visibility.Collapsed;

			// Load tree view nodes
			LoadNode();

			// Root and status
			ProgressLoad = string.Empty;
			ProgressMessage = Resources.MessageFaultsReadFaults;

			CheckRibbonStatus(StatusSelector.DisabledFaultsOptions);
			IsSpin = true;
			_TotalFaultReportsRequests = 0;
			_FaultReportsRequests = 0;
			_SelectedFault = null;
			// The old collection is cleared before it is replaced, so views still bound to it also
			// end up empty.
			_FaultReports?.Clear();
			_FaultReports = new ObservableCollection<FaultBusinessHViewModel>();
			// The error flag and the ErrorMessage text are cleared on refresh.
			_IsError = false;
			ErrorMessage = string.Empty;
			CheckError();

			// Communicate with addin and read data
			lock (_Requests)
			{
				_Requests.IsDelete = false;
				_Requests.NumberFaultReports = null;
				_Requests.Add(DefinitionGroup.FaultReportH);
				requestAdded = _Requests.IsAdded;
			}

			OperationNotSupported(requestAdded, true, General.IdentifierPackageFaultReports);
			if (!requestAdded)
			{
				IsSpin = false;
				// The spinner is stopped here because no response will arrive.
				CheckRibbonStatus(StatusSelector.DisableEventsOptions);
			}
		}

		/// <summary>
		/// Export fault events
		/// </summary>
		public void ExportFaultEvents()
		{
			try
			{
				ISaveFileDialog fileDialog = ServiceLocator.Resolve<ISaveFileDialog>();
				fileDialog.CheckFileExists = false;
				fileDialog.InitialDirectory = Settings.Default.DefaultFaultsFolder;
				fileDialog.Filter = Resources.FileFilterXml;
				// The suggested file name is the equipment identifier, a separator and the fault's
				// file name.
				fileDialog.FileName = _EquipmentData.Identifier + Resources.FileSeparator + _SelectedFault.FaultFileName + Resources.ExtensionXml;

				if (_DialogService.ShowSaveFileDialog(this, fileDialog) == DialogResult.OK)
				{
					// Events are prepared into the fault's File object before it is serialized.
					_SelectedFault.LoadEventsToExport();
					XmlSerializer serializer = new XmlSerializer(typeof(EventsFileModel));
					StreamWriter writer = new StreamWriter(fileDialog.FileName, false, System.Text.Encoding.UTF8);
					serializer.Serialize(writer, _SelectedFault.File);
					writer.Close();
					InfoWindowViewModel infoWindow = new InfoWindowViewModel(Resources.XamlFaultTitle, Resources.MessageFaultEventsSaveSuccessfully);
					_DialogService.ShowDialog<InfoWindow>(this, infoWindow);
					infoWindow.Dispose();
				}
			}
			catch
			{
				WarningWindowViewModel warningWindow = new WarningWindowViewModel(Resources.XamlFaultTitle, Resources.MessageFaultEventsSaveError);
				_DialogService.ShowDialog<WarningWindow>(this, warningWindow);
				warningWindow.Dispose();
			}
		}

		/// <summary>
		/// Detail fault view
		/// </summary>
		public void DetailFaultView()
		{
			VisibilityFaults = Visibility.Collapsed;
			VisibilityEvents = Visibility.Collapsed;
			VisibilityEventStatus = Visibility.Collapsed;
			VisibilityFaultsExtend = Visibility.Visible;
		}

		/// <summary>
		/// Check ribbon status
		/// </summary>
		/// <param name="statusSelector">Status selector</param>
		private void CheckRibbonStatus(StatusSelector statusSelector)
		{
			switch (statusSelector)
			{
				case StatusSelector.DisabledFaultsOptions:
					_RibbonStatus.CanDeleteFaults = false;
					_RibbonStatus.CanRefreshFaults = false;
					_RibbonStatus.CanExportFaults = false;
					_RibbonStatus.CanDetailFaults = false;
					break;
				case StatusSelector.EnablePartialFaultsOptions:
					_RibbonStatus.CanDeleteFaults = true;
					_RibbonStatus.CanRefreshFaults = true;
					_RibbonStatus.CanExportFaults = false;
					_RibbonStatus.CanDetailFaults = false;
					break;
				case StatusSelector.EnableFaultsOptions:
					_RibbonStatus.CanDeleteFaults = true;
					_RibbonStatus.CanRefreshFaults = true;
					_RibbonStatus.CanExportFaults = true;
					_RibbonStatus.CanDetailFaults = false;
					break;
			}

			// Listeners are notified even when no case matched.
			if (ChangedRibbonStatus != null)
			{
				ChangedRibbonStatus(this, new RibbonStatusEventArgs(_RibbonStatus));
			}
		}

		/// <summary>
		/// Check ribbon status async
		/// </summary>
		private void CheckRibbonStatusAsync()
		{
			// _EquipmentData is null after Free, so the flags are left unchanged then.
			if (_EquipmentData != null)
			{
				_RibbonStatus.CanViewSettings = _EquipmentData.HasSettings;
				_RibbonStatus.CanChangeModel = _EquipmentData.HasChangeName;
				_RibbonStatus.CanChangeAccess = _EquipmentData.HasChangeAccess;
			}
		}

		/// <summary>
		/// Load package fault reports
		/// </summary>
		/// <param name="responsePackageName">Response package name</param>
		/// <param name="responseName">Name of response in package</param>
		/// <param name="responses">Responses</param>
		/// <param name="error">Error</param>
		private void LoadFaultReports(string responsePackageName, string responseName, int? position, CommandResponses responses, bool error)
		{
			// Load fault reports
			if (responsePackageName == General.IdentifierPackageFaultReports)
			{
				LoadPackageFaultReports(responseName, position, responses, error);
			}

			// Load fault events
			if (responsePackageName == General.IdentifierPackageFaultEvents)
			{
				LoadPackageFaultEvents(responseName, position, responses, error);
			}

			// Delete faults
			if (responsePackageName == General.IdentifierPackageDeleteFaults)
			{
				LoadPackageDeleteFaults(responseName, responses, error);
			}

			// Number fault reports
			if (responsePackageName == General.IdentifierPackageNumberFaultReports)
			{
				LoadPackageNumberFaultReports(responseName, position, responses, error);
			}
		}

		/// <summary>
		/// Load package fault reports
		/// </summary>
		/// <param name="responseName">Name of response in package</param>
		/// <param name="responses">Responses</param>
		/// <param name="error">Error</param>
		private void LoadPackageFaultReports(string responseName, int? position, CommandResponses responses, bool error)
		{
			_FaultReportsRequests++;
			// Each fault report costs RequestMultiplier (2) responses, so both counters are halved
			// for display; with 5 reports the total is 10, and after 3 responses this shows 1 of
			// 5.
			ProgressLoad = General.CharStartCounter + (_FaultReportsRequests / RequestMultiplier) + General.CharSeparatorCounter + (_TotalFaultReportsRequests / RequestMultiplier) + General.CharEndCounter;
			// A failed response still counts towards the total, so a failed last response still
			// completes the read.
			if (error)
			{
				// An even count marks the second response of a report's pair and gets the
				// write-index message; an odd count appends a read-fault message to any earlier
				// errors.
				if ((_FaultReportsRequests % 2) == 0)
				{
					ErrorMessage = Resources.MessageFaultsErrorWriteIndex;
				}
				else
				{
					ErrorMessage = (string.IsNullOrEmpty(ErrorMessage) ? string.Empty : ErrorMessage + General.SeparatorToolTipErrors) + Resources.MessageFaultsErrorReadFault;
				}

				_IsError = true;
			}

			// The total is only set in LoadPackageNumberFaultReports, so this completion check
			// depends on the number-of-reports response arriving first.
			if (_TotalFaultReportsRequests == _FaultReportsRequests)
			{
				// Reset faults
				_FaultReports = new ObservableCollection<FaultBusinessHViewModel>();

				// Data
				((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(new ObservableCollection<CommandResponse>(responses.ResponseFaultsH.Where(x => x.Name == General.RequestOscilloReport).OrderBy(x => x.Position)));
				_Nodes[0].IsExpanded = true;
				IsSpin = false;
				CheckRibbonStatus(StatusSelector.EnablePartialFaultsOptions);
				VisibilityFaults = Visibility.Visible;
				// Shows how many nodes loaded against the report count the device announced.
				TotalFaultsLoaded = General.CharStartCounter + ((EquipmentNodeViewModel)_Nodes[0]).ChildLoaded.ToString() + General.CharSeparatorCounter + _EquipmentData.ProductionEquipmentVersion.FaultReports + General.CharEndCounter;
				CheckError();
			}
		}

		/// <summary>
		/// Load package fault events
		/// </summary>
		/// <param name="responseName">Name of response in package</param>
		/// <param name="responses">Responses</param>
		/// <param name="error">Error</param>
		private void LoadPackageFaultEvents(string responseName, int? position, CommandResponses responses, bool error)
		{
			_FaultEventsRequests++;
			// The first AmountIndex (2) responses are not events, so they are subtracted from the
			// count; with 50 events the read completes on response 52.
			ProgressLoad = General.CharStartCounter + (_FaultEventsRequests - AmountIndex) + General.CharSeparatorCounter + _EquipmentData.ProductionEquipmentVersion.FaultEvents + General.CharEndCounter;
			if (error)
			{
				_IsError = true;
			}

			// Completion is tested with equality, so the counter must be reset to 0 before each
			// new read, as the node selection and the end of this block both do.
			if ((_FaultEventsRequests - AmountIndex) == _EquipmentData.ProductionEquipmentVersion.FaultEvents)
			{
				// Data
				_SelectedFault.LoadFaultEvents(responses);
				IsSpin = false;
				CheckRibbonStatus(StatusSelector.EnableFaultsOptions);
				RaisePropertyChanged("SelectedFault");
				// Reset so the next fault's event read starts from zero.
				_FaultEventsRequests = 0;
				ProgressLoad = string.Empty;
				VisibilityEvents = Visibility.Visible;
				VisibilityFaultsExtend = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Load package deletet faults
		/// </summary>
		/// <param name="responseName">Name of response in package</param>
		/// <param name="responses">Responses</param>
		/// <param name="error">Error</param>
		private void LoadPackageDeleteFaults(string responseName, CommandResponses responses, bool error)
		{
			// The tree is rebuilt before the result is handled, whether or not the delete failed.
			LoadNode();
			IsSpin = false;
			if (error)
			{
				// This value is read but not used.
				string message = responses.ResponseFaultsH.Where(x => x.Name == General.RequestDeleteFaults).FirstOrDefault().MessageError;
				_IsError = true;
				ErrorMessage = Resources.MessageFaultsErrorDeleteFaults;
				// Dialogs are shown through the application dispatcher with Invoke, so this
				// handler waits until the user closes them.
				System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
					{
						ErrorWindowViewModel errorWindow = new ErrorWindowViewModel(Resources.XamlFaultTitle, ErrorMessage);
						_DialogService.ShowDialog<ErrorWindow>(_Parent, errorWindow);
						errorWindow.Dispose();
					}));
				CheckError();
				CheckRibbonStatus(StatusSelector.EnablePartialFaultsOptions);
				return;
			}

			VisibilityFaults = Visibility.Collapsed;
			VisibilityEvents = Visibility.Collapsed;
			VisibilityEventStatus = Visibility.Collapsed;
			VisibilityFaultsExtend = Visibility.Collapsed;

			// Message of confirm
			System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
				{
					InfoWindowViewModel infoWindow = new InfoWindowViewModel(Resources.XamlFaultTitle, Resources.MessageFaultsDeleteSuccessfully);
					_DialogService.ShowDialog<InfoWindow>(_Parent, infoWindow);
					infoWindow.Dispose();
				}));
			// After a successful delete, the fault list is read again from the device.
			RefreshFaults();
		}

		/// <summary>
		/// Load package number fault reports
		/// </summary>
		/// <param name="responseName">Name of response in package</param>
		/// <param name="responses">Responses</param>
		/// <param name="error">Error</param>
		private void LoadPackageNumberFaultReports(string responseName, int? position, CommandResponses responses, bool error)
		{
			// Error
			if (error)
			{
				ErrorMessage = (string.IsNullOrEmpty(ErrorMessage) ? string.Empty : ErrorMessage + General.SeparatorToolTipErrors) + Resources.MessageFaultsErrorReadFault;
				_IsError = true;
				IsSpin = false;
				CheckRibbonStatus(StatusSelector.EnablePartialFaultsOptions);
				CheckError();
				return;
			}

			// Equipment data
			foreach (CommandResponse fault in responses.ResponseNumberFaultsF.Where(x => x.Name == General.RequestNumberDFR).OrderBy(x => x.Position))
			{
				if (fault.DataNumberFaultF.IsCorrect)
				{
					// Only entries marked correct overwrite the count; when several are correct,
					// the last by position wins.
					_EquipmentData.ProductionEquipmentVersion.FaultReports = (int)fault.DataNumberFaultF.TotalDFR;
				}
			}

			// More requests
			lock (_Requests)
			{
				_Requests.IsDelete = false;
				// InitData and RefreshFaults clear this to null before the first request, and here
				// it is set from the device's count before the follow-up request is added.
				_Requests.NumberFaultReports = _EquipmentData.ProductionEquipmentVersion.FaultReports;
				_Requests.FaultReports = _EquipmentData.ProductionEquipmentVersion.FaultReports;
				// Two responses are expected per report; with 5 reports, 10 responses complete the
				// load.
				_TotalFaultReportsRequests = _EquipmentData.ProductionEquipmentVersion.FaultReports * RequestMultiplier;
				_Requests.Add(DefinitionGroup.FaultReportH);
			}
			CheckError();
		}

		/// <summary>
		/// Check if operation not supported show message
		/// </summary>
		/// <param name="supported">Flag supported</param>
		/// <param name="controlVisibility">If is true check visibility of views</param>
		/// <param name="package">Package</param>
		private void OperationNotSupported(bool supported, bool controlVisibility, string package)
		{
			if (!supported)
			{
				IsSpin = false;
				string message = Resources.MessageOperationNotSupported;
				System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
					{
						InfoWindowViewModel infoWindow = new InfoWindowViewModel(Resources.XamlFaultTitle, message);
						_DialogService.ShowDialog<InfoWindow>(_Parent, infoWindow);
						infoWindow.Dispose();
					}));
				if (controlVisibility)
				{
					// With the events view visible, all faults options are enabled; otherwise
					// only delete and refresh are enabled.
					if (VisibilityEvents == Visibility.Visible)
					{
						CheckRibbonStatus(StatusSelector.EnableFaultsOptions);
					}
					else
					{
						CheckRibbonStatus(StatusSelector.EnablePartialFaultsOptions);
					}
				}
			}
		}

		/// <summary>
		/// Load nodes
		/// </summary>
		private void LoadNode()
		{
			if (_Nodes != null)
			{
				// The old collection is cleared before it is replaced, so views still bound to it
				// also end up empty.
				_Nodes.Clear();
			}

			_Nodes = new ObservableCollection<INode>();
			EquipmentNodeViewModel equipment = new EquipmentNodeViewModel(DefinitionGroup.FaultReportH, _EquipmentData);
			// Each rebuild creates a new equipment node, and selection handling is attached to
			// that node.
			equipment.SelectedItem += new EventHandler<NodeSelectorEventArgs>(Node_SelectedItem);
			_Nodes.Add(equipment);

			RaisePropertyChanged("Nodes");
		}

		/// <summary>
		/// Check error
		/// </summary>
		private void CheckError()
		{
			if (_IsError)
			{
				VisibilityError = Visibility.Visible;
			}
			else
			{
				VisibilityError = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Select node
		/// </summary>
		/// <param name="sender">sender object that provides the event</param>
		/// <param name="e">Event of tree view</param>
		private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
		{
			// Selections are ignored while a read is in progress (IsSpin), so only one event read
			// runs at a time.
			if (e.NodeTypeSelector == NodeSelector.Fault && e.Item != null && !IsSpin && !e.Invalid)
			{
				// Faults whose events were already read are cached in _FaultReports by fault
				// identifier and shown again without a new request.
				_SelectedFault = _FaultReports.Where(x => x.Fault == ((CommandResponse)e.Item).DataFaultExtendH.Fault).FirstOrDefault();
				if (_SelectedFault == null)
				{
					bool requestAdded = false;
					VisibilityEvents = Visibility.Collapsed;
					VisibilityEventStatus = Visibility.Collapsed;
					_FaultEventsRequests = 0;
					ProgressMessage = Resources.MessageFaultsReadEvents;
					ProgressLoad = string.Empty;
					IsSpin = true;
					_SelectedFault = new FaultBusinessHViewModel(_EquipmentData, (CommandResponse)e.Item);
					// Added before the request is sent, so selecting the same fault again finds it
					// in the cache even if its events are still loading.
					_FaultReports.Add(_SelectedFault);
					CheckRibbonStatus(StatusSelector.DisabledFaultsOptions);
					// Communicate with addin and read data
					lock (_Requests)
					{
						// The fault position and event total are set only for this Add call and
						// cleared afterwards, so later FaultH requests don't inherit them.
						_Requests.FaultReport = ((CommandResponse)e.Item).Position;
						_Requests.FaultTotalEvents = _EquipmentData.ProductionEquipmentVersion.FaultEvents;
						// The expected count includes the AmountIndex responses that come before
						// the events.
						_TotalFaultEventsRequests = _EquipmentData.ProductionEquipmentVersion.FaultEvents + AmountIndex;
						_Requests.Add(DefinitionGroup.FaultReportH);
						requestAdded = _Requests.IsAdded;
						_Requests.FaultTotalEvents = null;
						_Requests.FaultReport = null;
					}

					OperationNotSupported(requestAdded, false, General.IdentifierPackageFaultEvents);
					if (requestAdded)
					{
						ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter + (_TotalFaultEventsRequests - AmountIndex) + General.CharEndCounter;
						ProgressMessage = Resources.MessageFaultsReadEvents;
					}
				}
				else
				{
					RaisePropertyChanged("SelectedFault");
					VisibilityEvents = Visibility.Visible;
					VisibilityFaultsExtend = Visibility.Collapsed;
				}
			}
		}

		/// <summary>
		/// Progress changed
		/// </summary>
		/// <param name="e">Provides data for the ProgressChanged event</param>
		private void SiComEngine_ProgressChanged(System.ComponentModel.ProgressChangedEventArgs e)
		{
			// The cast assumes the engine always raises this event with
			// SIComEngineProgressChangedEventArgs.
			SIComEngineProgressChangedEventArgs progressSIComEngine = (SIComEngineProgressChangedEventArgs)e;
			// Definitional request
			switch (progressSIComEngine.Group)
			{
				// Fault and event groups are both sent to the same dispatcher, which picks the
				// handler by package name.
				case DefinitionGroup.FaultReportH:
					LoadFaultReports(progressSIComEngine.ResponsePackageName, progressSIComEngine.ResponseName, progressSIComEngine.Position, progressSIComEngine.Responses, progressSIComEngine.Error);
					break;
				case DefinitionGroup.EventFault:
					LoadFaultReports(progressSIComEngine.ResponsePackageName, progressSIComEngine.ResponseName, progressSIComEngine.Position, progressSIComEngine.Responses, progressSIComEngine.Error);
					break;
			}
		}
	}
}
