using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.View;
using Dalnonia.SICom.Presentation.ViewModelNode;
using System.Windows;
using System.Windows.Threading;
using Application = System.Windows.Application;


namespace Dalnonia.SICom.Presentation.ViewModel
{
  /// <summary>
  /// Workspace for one device's oscillographic recordings. It drives every read and delete through
  /// the shared CommandRequests, always under a lock on it, and advances its own counters as the
  /// engine reports each response. The workspaces of the groups OscilloB and OscilloD derive from
  /// it and give their group, responses and recording view model.
  /// </summary>
  public abstract class OscillosBusinessBaseViewModel : WorkspaceViewModel
  {
    // Atributos
    private const int AmountIndex = 2;
    private const int RequestMultiplier = 2;
    private readonly IDialogService _DialogService;
    private bool _IsSpin = true;
    private RibbonStatus _RibbonStatus;
    private string _NameArea;
    private EquipmentData _EquipmentData;
    private SIComEngine _SiComEngine;
    private CommandRequests _Requests;
    private bool _IsError = false;
    private object _Parent;
    private ObservableCollection<INode> _Nodes;
    private ObservableCollection<OscilloBusinessBaseViewModel> _Oscillos;
    private OscilloBusinessBaseViewModel _SelectedOscillo;
    private int _TotalOscillosRequests;
    private int _OscillosRequests;
    private int _TotalOscilloFeatures;
    private int _OscilloFeaturesRequets;
    private int _TotalOscilloDataRows;
    private int _OscilloDataRowsRequets;
    private string _ProgressMessage;
    private string _ProgressLoad;
    private string _ErrorMessage;
    private System.Windows.Visibility _VisibilityError = System.Windows.Visibility.Collapsed;
    private System.Windows.Visibility _VisibilityOscillo = System.Windows.Visibility.Collapsed;
    private System.Windows.Visibility _VisibilityOscillos = System.Windows.Visibility.Collapsed;
    private string _TotalOscillosLoaded;


    // Eventos
    public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;
    public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;


    // Constructor
    protected OscillosBusinessBaseViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent)
    {
      // Inicializamos el servicio de dialogo
      _DialogService = ServiceLocator.Resolve<IDialogService>();

      // Validamos los datos recibidos
      if (ribbon == null)
        throw new ArgumentNullException("ribbon");
      if (equipmentData == null)
        throw new ArgumentNullException("equipmentData");
      if (engine == null)
        throw new ArgumentNullException("engine");
      if (requests == null)
        throw new ArgumentNullException("requests");

      // Cargamos los atributos
      NameArea = Resources.WorkspaceNameOscillos;
      _RibbonStatus = ribbon;
      _EquipmentData = equipmentData;
      _Requests = requests;
      _SiComEngine = engine;
      _Parent = parent;

      // Nos subscribirmos al evento de si el engine reporta progreso
      _SiComEngine.ProgressChanged += SiComEngine_ProgressChanged;
    }


    // Propiedades
    public Visibility VisibilityError
    {
      get { return _VisibilityError; }
      set
      {
        _VisibilityError = value;
        RaisePropertyChanged("VisibilityError");
      }
    }
    public Visibility VisibilityOscillo
    {
      get { return _VisibilityOscillo; }
      set
      {
        _VisibilityOscillo = value;
        RaisePropertyChanged("VisibilityOscillo");
      }
    }
    public Visibility VisibilityOscillos
    {
      get { return _VisibilityOscillos; }
      set
      {
        _VisibilityOscillos = value;
        RaisePropertyChanged("VisibilityOscillos");
      }
    }
    public RibbonStatus StatusRibbon
    {
      get { return _RibbonStatus; }
      set
      {
        _RibbonStatus = value;
        RaisePropertyChanged("StatusRibbon");
      }
    }
    public WorkspaceViewModel SelectedTab
    {
      get
      {
        if (SelectedWorkspace != null) SelectedWorkspace(this, new WorkspaceEventArgs(this, _RibbonStatus));
        return this;
      }

      set
      {
        RaisePropertyChanged("SelectedTab");
      }
    }
    public string NameArea
    {
      get
      {
        return _NameArea;
      }

      set
      {
        _NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity;
        RaisePropertyChanged("NameArea");
      }
    }
    public string WorkspaceImage
    {
      get { return "/SICom;component/Images/16x16/Oscillo.png"; }
    }
    public string ToolTipImage
    {
      get { return Resources.ImageToolTipOscillos; }
    }
    public bool IsSpin
    {
      get
      {
        return _IsSpin;
      }

      set
      {
        _IsSpin = value;
        RaisePropertyChanged("IsSpin");
      }
    }
    public ObservableCollection<INode> Nodes
    {
      get { return _Nodes; }
      set
      {
        _Nodes = value;
        RaisePropertyChanged("Nodes");
      }
    }
    public OscilloBusinessBaseViewModel SelectedOscillo
    {
      get { return _SelectedOscillo; }
      set
      {
        _SelectedOscillo = value;
        RaisePropertyChanged("SelectedOscillo");
      }
    }
    public string ProgressMessage
    {
      get { return _ProgressMessage; }
      set
      {
        _ProgressMessage = value;
        RaisePropertyChanged("ProgressMessage");
      }
    }
    public string ProgressLoad
    {
      get { return _ProgressLoad; }
      set
      {
        _ProgressLoad = value;
        RaisePropertyChanged("ProgressLoad");
      }
    }
    public string ErrorMessage
    {
      get { return _ErrorMessage; }
      set
      {
        _ErrorMessage = value;
        RaisePropertyChanged("ErrorMessage");
      }
    }
    public string TotalOscillosLoaded
    {
      get { return _TotalOscillosLoaded; }
      set
      {
        _TotalOscillosLoaded = value;
        RaisePropertyChanged("TotalOscillosLoaded");
      }
    }


    // Grupo de oscillos que lee y borra este espacio de trabajo
    protected abstract DefinitionGroup OscillosGroup { get; }

    // Respuestas del grupo de oscillos
    protected abstract ObservableCollection<CommandResponse> OscillosOf(CommandResponses responses);

    // Crea el view model de un oscillo del grupo
    protected abstract OscilloBusinessBaseViewModel CreateOscillo(EquipmentData equipmentData, CommandResponse selectedResponseOscillo);


    // Método utilizado para inicializar los datos
    public bool InitData()
    {
      // Definición de variables
      var supported = false;

      // Limpiamos mensajes
      ProgressMessage = Resources.MessageOscillosReadOscillos;

      // Deshabilitamos las opciones de la ribbon
      CheckRibbonStatus(StatusSelector.None);

      // Nos aseguramos de que el motor de peticiones este libre
      lock (_Requests)
      {
        // Agregamos la petición
        _Requests.IsDelete = false;
        _Requests.Oscillos = _EquipmentData.ProductionEquipmentVersion.Oscillos;
        // Each recording costs two responses, so the expected total is twice the count. For
        // example, 5 recordings on the device means 10 responses before the tree is filled.
        _TotalOscillosRequests = _EquipmentData.ProductionEquipmentVersion.Oscillos * RequestMultiplier;
        _Requests.Add(OscillosGroup);
        // IsAdded is read inside the same lock as Add, so it reflects this request and not one
        // queued by another caller.
        supported = _Requests.IsAdded;
      }

      // Cargamos los nodos
      LoadNode();

      // Si no se puedo agregar la petición, terminamos la espera
      if (!supported) IsSpin = false;

      // Retornamos el resultado del soporte por parte del equipo
      return supported;
    }

    // Método utilizado para liberar los recursos del viewmodel
    public void Free()
    {
      // Nos aseguramos de cancelar cualquier operación que se este realizando
      if (IsSpin) lock (_Requests) _Requests.Stop(OscillosGroup);

      // Dejamos de suscribirnos a los eventos controlados
      _SiComEngine.ProgressChanged -= SiComEngine_ProgressChanged;
      ((App)Application.Current).NotMvwmHelperServiceOscillo.InverseMark -= NotMvwmHelperServiceOscillo_InverseMark;

      // Eliminamos cualquier información cargada
      _SiComEngine = null;
      _Requests = null;
      _EquipmentData = null;
    }

    // Método utilizado para borrar los oscillos
    public void DeleteOscillos()
    {
      // Definición de variables
      var supported = false;

      // Iniciamos el popup de confirmación
      var confirmWindow = new ConfirmWindowViewModel(Resources.XamlOscilloTitle, Resources.ConfirmDeleteOscillos);
      if (_DialogService.ShowDialog<ConfirmWindow>(this, confirmWindow) == true)
      {
        // Deshabilitamos las opciones de la ribbon
        CheckRibbonStatus(StatusSelector.DisabledFaultsOptions);

        // Nos aseguramos de que el motor de peticiones este libre
        lock (_Requests)
        {
          // Agregamos la petición
          _Requests.IsDelete = true;
          _Requests.Add(OscillosGroup);
          // IsDelete is cleared right after Add inside the lock, so only this one request is
          // queued as a delete and later reads are not.
          _Requests.IsDelete = false;
          supported = _Requests.IsAdded;
        }

        // Indicamos si no is soportada la operación
        OperationNotSupported(supported, true, General.IdentifierPackageDeleteOscillos);

        // Si no se puedo agregar la petición, terminamos la espera
        if (supported)
        {
          // Expandimos nodo de equipo, limpiamos el arrbol y limipamos mensajes
          VisibilityOscillo = System.Windows.Visibility.Collapsed;
          VisibilityOscillos = System.Windows.Visibility.Collapsed;
          // Rebuilding the tree drops the old recording nodes while the delete runs.
          LoadNode();
          ProgressMessage = Resources.MessageOscillosDeleteOscillos;
          ProgressLoad = string.Empty;
          IsSpin = true;
        }
      }

      // Dispose de la ventana provocando que el evento de closing de la confirmación no se ejecute
      confirmWindow.Dispose();
    }

    // Método utilizado para volver a leer los oscillos
    public void RefreshOscillos()
    {
      // Definición de variables
      var supported = false;

      // Limpiamos oscillo y mensajes
      VisibilityOscillo = System.Windows.Visibility.Collapsed;
      VisibilityOscillos = System.Windows.Visibility.Collapsed;
      LoadNode();
      ProgressLoad = string.Empty;
      ProgressMessage = Resources.MessageOscillosReadOscillos;

      // Deshabilitamos opciones en la ribbon
      CheckRibbonStatus(StatusSelector.DisabledOscillosOptions);

      // Iniciamos el spin
      IsSpin = true;
      // The counters restart at zero so that the equality check in LoadPackageOscillos matches the
      // new total and not a sum carried over from the previous read.
      _TotalOscillosRequests = 0;
      _OscillosRequests = 0;
      _SelectedOscillo = null;
      _Oscillos?.Clear();
      // A new collection is assigned after Clear. This drops every cached recording, so each one
      // is requested from the device again when selected.
      _Oscillos = new ObservableCollection<OscilloBusinessBaseViewModel>();
      _IsError = false;
      ErrorMessage = string.Empty;
      CheckError();

      // Nos aseguramos de que el motor de peticiones este libre
      lock (_Requests)
      {
        // Agregamos la petición
        _Requests.IsDelete = false;
        _Requests.Oscillos = _EquipmentData.ProductionEquipmentVersion.Oscillos;
        _TotalOscillosRequests = _EquipmentData.ProductionEquipmentVersion.Oscillos * RequestMultiplier;
        _Requests.Add(OscillosGroup);
        supported = _Requests.IsAdded;
      }

      // Indicamos que no es soporta la operación
      OperationNotSupported(supported, true, General.IdentifierPackageOscillos);

      // Si no se a realizado la petición terminamos la espera
      if (!supported)
      {
        IsSpin = false;
        CheckRibbonStatus(StatusSelector.DisabledOscillosOptions);
      }
    }

    // Método utilizado para exportar los oscillos
    public void ExportOscillos()
    {
      // Iniciamos exportación
      try
      {
        var saveFileDialogService = ServiceLocator.Resolve<ISaveFileDialog>();
        saveFileDialogService.InitialDirectory = Settings.Default.DefaultOscillosFolder;
        saveFileDialogService.CheckFileExists = false;
        saveFileDialogService.Filter = Resources.FilterFileComtradeHeader;
        saveFileDialogService.FileName = (_EquipmentData.Identifier + Resources.FileSeparator + _SelectedOscillo.OscilloFileName + Resources.ExtensionHdr);
        if (_DialogService.ShowSaveFileDialog(this, saveFileDialogService) == DialogResult.OK)
        {
          // The last four characters of the chosen name are removed and each extension is
          // appended. For example, "X_1.hdr" gives "X_1.hdr", "X_1.cfg" and "X_1.dat" side by
          // side.
          _SelectedOscillo.GenerateComtradeHdrFile(saveFileDialogService.FileName.Substring(0, saveFileDialogService.FileName.Length - 4) + Resources.ExtensionHdr);
          _SelectedOscillo.GenerateComtradeCfgFile(saveFileDialogService.FileName.Substring(0, saveFileDialogService.FileName.Length - 4) + Resources.ExtensionCfg);
          _SelectedOscillo.GenerateComtradeDatFile(saveFileDialogService.FileName.Substring(0, saveFileDialogService.FileName.Length - 4) + Resources.ExtensionDat);
          var infoWindow = new InfoWindowViewModel(Resources.XamlOscilloTitle, Resources.MessageOscilloSaveSuccessfully);
          _DialogService.ShowDialog<InfoWindow>(this, infoWindow);
        }
      }
      catch (Exception)
      {
        var warningWindow = new WarningWindowViewModel(Resources.XamlOscilloTitle, Resources.MessageOscillosSaveError);
        _DialogService.ShowDialog<WarningWindow>(this, warningWindow);
        warningWindow.Dispose();
      }
    }


    // Método que controla el estado de la Ribbon
    private void CheckRibbonStatus(StatusSelector statusSelector)
    {
      // Comprobamos que estado de la ribbo
      switch (statusSelector)
      {
        // Delete is enabled while the list is shown and no oscillo is fully loaded. Values not
        // listed change no flag, but the event is still raised.
        case StatusSelector.DisabledOscillosOptions:
          _RibbonStatus.CanDeleteOscillos = false;
          _RibbonStatus.CanRefreshOscillos = false;
          _RibbonStatus.CanExportOscillos = false;
          break;
        case StatusSelector.EnablePartialOscillosOptions:
          _RibbonStatus.CanDeleteOscillos = true;
          _RibbonStatus.CanRefreshOscillos = true;
          _RibbonStatus.CanExportOscillos = false;

          break;
        case StatusSelector.EnableOscillosOptions:
          _RibbonStatus.CanDeleteOscillos = false;
          _RibbonStatus.CanRefreshOscillos = true;
          _RibbonStatus.CanExportOscillos = true;
          break;
      }

      // Lanzamos el evento ChangedRibbonStatus para comuicar con el viewmodel principal
      if (ChangedRibbonStatus != null)
        ChangedRibbonStatus(this, new RibbonStatusEventArgs(_RibbonStatus));
    }


    // Método utilizado para cargar los oscillos a medida que se les envía la respuesta
    private void LoadOscillos(string responsePackageName, string responseName, int? position, CommandResponses responses, bool error)
    {
      // Cargamos oscillos
      if (responsePackageName == General.IdentifierPackageOscillos) LoadPackageOscillos(responseName, responses, error);

      // Cargamos patrones de oscillos
      if (responsePackageName == General.IdentifierPackageOscilloFeatures) LoadPackageOscilloChannel(responseName, responses, error);

      // Cargamos datos de oscillo
      if (responsePackageName == General.IdentifierPackageOscilloDataRows) LoadPackageOscilloDataRow(responseName, position, responses, error);

      // Cargamos borrado de oscillo
      if (responsePackageName == General.IdentifierPackageDeleteOscillos) LoadPackageDeleteOscillos(responseName, responses, error);
    }

    /// <summary>
    /// Handles one response of the recording-list read. Responses come in pairs, so the progress
    /// shown is the counter halved. For example, with 7 of 10 responses received and integer
    /// division, the display reads 3 of 5.
    /// </summary>
    private void LoadPackageOscillos(string responseName, CommandResponses responses, bool error)
    {
      // Incrementamos peticiones
      _OscillosRequests += 1;

      // Mostramos información
      ProgressLoad = General.CharStartCounter + (_OscillosRequests / RequestMultiplier).ToString() + General.CharSeparatorCounter + (_TotalOscillosRequests / RequestMultiplier) + General.CharEndCounter;

      // Comprobamos la respuesta
      if (error)
      {
        // The parity of the counter picks the message: an even count reports the index write, an
        // odd count reports the recording read.
        if (_OscillosRequests % 2 == 0) ErrorMessage = Resources.MessageOscillosErrorWriteIndex;
        else ErrorMessage = Resources.MessageOscillosErrorReadOscillo;
        _IsError = true;
        // No early return: the failed response still counts, so a failed last response still
        // completes the list below.
      }

      // Si ya se cargaron todos los oscillos
      if (_TotalOscillosRequests == _OscillosRequests)
      {
        // Leemos oscillos
        _Oscillos = new ObservableCollection<OscilloBusinessBaseViewModel>();

        // Actualizamos el nodo de itemslist
        ((EquipmentNodeViewModel)_Nodes[0]).UpdateNode(new ObservableCollection<CommandResponse>(OscillosOf(responses).Where(x => x.Name == General.RequestOscilloReport).OrderBy(x => x.Position).ToList()));

        // Expandimos nodo de equipo
        _Nodes[0].IsExpanded = true;

        // Ocultamos spin
        IsSpin = false;
        CheckRibbonStatus(StatusSelector.EnablePartialOscillosOptions);
        VisibilityOscillos = System.Windows.Visibility.Visible;
        // This shows the nodes actually loaded against the device's recording capacity. For
        // example, 3 loaded out of 8 reads as 3 of 8.
        TotalOscillosLoaded = General.CharStartCounter + ((EquipmentNodeViewModel)_Nodes[0]).ChildLoaded.ToString() + General.CharSeparatorCounter + _EquipmentData.ProductionEquipmentVersion.Oscillos + General.CharEndCounter;
        CheckError();
      }
    }

    /// <summary>
    /// Handles one response of the channel read for the selected recording. The first AmountIndex
    /// (2) responses come before any channel, so progress stays at 0 until the counter passes 2.
    /// </summary>
    private void LoadPackageOscilloChannel(string responseName, CommandResponses responses, bool error)
    {
      // Incrementamos peticiones
      _OscilloFeaturesRequets += 1;

      // Mostramos información
      ProgressLoad = General.CharStartCounter + (_OscilloFeaturesRequets <= AmountIndex ? 0 : _OscilloFeaturesRequets - AmountIndex).ToString() + General.CharSeparatorCounter + _SelectedOscillo.TotalChannels + General.CharEndCounter;

      if (error)
      {
        if (_OscilloFeaturesRequets <= AmountIndex) { ErrorMessage = Resources.MessageOscillosErrorWriteIndex; }
        else
        {
          ErrorMessage = (string.IsNullOrEmpty(ErrorMessage) ? string.Empty : ErrorMessage + General.SeparatorToolTipErrors) + Resources.MessageOscillosErrorReadChannel + General.CharStartCounter + (_OscilloFeaturesRequets - AmountIndex) + General.CharEndCounter;
          _SelectedOscillo.ErrorCountChannels += 1;
        }
        _IsError = true;
      }

      // Comprobamos si se cargaron todos las peticiones
      if (_OscilloFeaturesRequets - AmountIndex == _SelectedOscillo.TotalChannels)
      {
        // Comprobamos si solo root envio respuesta
        if (_SelectedOscillo.ErrorCountChannels == _OscilloFeaturesRequets - AmountIndex)
        {
          // Establecemos el error en verdadero
          _SelectedOscillo.IsError = true;

          // Limpiamos mensajes
          ProgressLoad = string.Empty;

          // Ocultamos spin
          IsSpin = false;

          // Limpiamos peticiones
          _OscilloFeaturesRequets = 0;

          // Cargamos opciones de la ribbon
          CheckRibbonStatus(StatusSelector.EnablePartialOscillosOptions);

          // Nos vamos
          return;
        }

        // Creamos variable para capturar si se soporta la operación
        var supported = false;

        // Cargamos canales
        _SelectedOscillo.LoadChannels(responses);

        // Limpiamos mensajes
        ProgressLoad = string.Empty;
        ProgressMessage = Resources.MessageOscillosReadDataRows;

        // Limpiamos peticiones
        _OscilloFeaturesRequets = 0;

        // Nos aseguramos de que el motor de peticiones este libre
        lock (_Requests)
        {
          // Agregamos la petición
          _Requests.Oscillo = _SelectedOscillo.Position;
          _Requests.OscilloTotalDataRows = _SelectedOscillo.TotalDataRows;
          // The sample read also has AmountIndex leading responses. For example, 100 rows means
          // 102 responses are expected.
          _TotalOscilloDataRows = _SelectedOscillo.TotalDataRows + AmountIndex;
          _Requests.Add(OscillosGroup);
          supported = _Requests.IsAdded;
          // Oscillo and OscilloTotalDataRows are reset to null inside the lock, so a later
          // unrelated request does not carry this recording's parameters.
          _Requests.OscilloTotalDataRows = null;
          _Requests.Oscillo = null;
        }

        // Indicamos que no es soporta la operación
        OperationNotSupported(supported, false, General.IdentifierPackageOscilloDataRows);

        // Si no se puedo agregar la petición
        if (supported)
        {
          // Mostramos información
          ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter + (_TotalOscilloDataRows - AmountIndex) + General.CharEndCounter;
          ProgressMessage = Resources.MessageOscillosReadDataRows;
        }
      }
    }

    /// <summary>
    /// Handles one response of the sample read. Progress and completion subtract AmountIndex in the
    /// same way as for channels.
    /// </summary>
    private void LoadPackageOscilloDataRow(string responseName, int? position, CommandResponses responses, bool error)
    {
      // Incrementamos peticiones
      _OscilloDataRowsRequets += 1;

      // Mostramos información
      ProgressLoad = General.CharStartCounter + (_OscilloDataRowsRequets <= AmountIndex ? 0 : _OscilloDataRowsRequets - AmountIndex).ToString() + General.CharSeparatorCounter + _SelectedOscillo.TotalDataRows + General.CharEndCounter;

      // Comprobamos la respuesta
      if (error)
      {
        if (_OscilloDataRowsRequets <= AmountIndex) { ErrorMessage = (string.IsNullOrEmpty(ErrorMessage) ? string.Empty : ErrorMessage + General.SeparatorToolTipErrors) + Resources.MessageOscillosErrorWriteIndex; }
        else
        {
          ErrorMessage = (string.IsNullOrEmpty(ErrorMessage) ? string.Empty : ErrorMessage + General.SeparatorToolTipErrors) + Resources.MessageOscillosErrorReadDataRow + General.CharStartCounter + (_OscilloDataRowsRequets - AmountIndex) + General.CharEndCounter;
          _SelectedOscillo.ErrorCountDataRows += 1;
        }
        _IsError = true;
      }

      // Comprobamos si se cargaron todos las peticiones
      if (_OscilloDataRowsRequets - AmountIndex == _SelectedOscillo.TotalDataRows)
      {
        // Comprobamos si solo root envio respuesta
        if (_SelectedOscillo.ErrorCountDataRows == _OscilloDataRowsRequets - AmountIndex)
        {
          // Mostramos información
          ErrorMessage = Resources.MessageOscillosErrorReadDataRow + General.CharStartCounter + _SelectedOscillo.ErrorCountDataRows + General.CharEndCounter;
          _SelectedOscillo.IsError = true;

          // Limpiamos mensajes
          ProgressLoad = string.Empty;

          // Ocultamos spin
          IsSpin = false;

          // Limpiamos peticiones
          _OscilloDataRowsRequets = 0;

          // Cargamos opciones de la ribbon
          CheckRibbonStatus(StatusSelector.EnablePartialOscillosOptions);
        }
        else
        {
          // Cargamos dataSet de oscillo
          _SelectedOscillo.IsError = false;
          _SelectedOscillo.LoadDataRows(responses);
          // With FirstLoad set and IsLoaded cleared, the grid helper treats this as a fresh
          // recording when Lauch runs.
          _SelectedOscillo.FirstLoad = true;
          _SelectedOscillo.IsLoaded = false;

          // Limpiamos mensajes
          ProgressLoad = string.Empty;

          // Ocultamos spin
          IsSpin = false;

          // Limpiamos peticiones
          _OscilloDataRowsRequets = 0;

          // Cargamos opciones de la ribbon
          CheckRibbonStatus(StatusSelector.EnableOscillosOptions);

          // Generamos el evento para que la vista del oscillo se actualice al cargar
          RaisePropertyChanged("SelectedOscillo");

          // Generamos procesos del helper para el grid
          ((App)Application.Current).NotMvwmHelperServiceOscillo.IsEnabled = true;
          ((App)Application.Current).NotMvwmHelperServiceOscillo.InverseMark -= NotMvwmHelperServiceOscillo_InverseMark;
          ((App)Application.Current).NotMvwmHelperServiceOscillo.InverseMark += NotMvwmHelperServiceOscillo_InverseMark;

          ((App)Application.Current).NotMvwmHelperServiceOscillo.Lauch(_SelectedOscillo);

          // Mostramos el oscillo
          VisibilityOscillo = System.Windows.Visibility.Visible;
        }

        CheckError();
      }
    }

    /// <summary>
    /// Handles the device's answer to the delete. The tree is rebuilt first, whatever the outcome.
    /// </summary>
    private void LoadPackageDeleteOscillos(string responseName, CommandResponses responses, bool error)
    {
      // Recargamos el arbol provocando que se elimine el nodo del oscillo
      LoadNode();

      // Ocultamos spin
      IsSpin = false;

      // Si no es correcta la operación
      if (error)
      {
        // Obtenemos el mensaje de error de la respuesta
        var messageError = OscillosOf(responses).Where(x => x.Name == General.RequestDeleteOscillos).FirstOrDefault().MessageError;

        // Establecemos en verdadero la variable de error
        _IsError = true;
        ErrorMessage = Resources.MessageFaultsErrorDeleteFaults;
        CheckError();
        CheckRibbonStatus(StatusSelector.EnablePartialFaultsOptions);
      }
      else
      {
        // Retornamos a estado inicial
        VisibilityOscillo = System.Windows.Visibility.Collapsed;

        // Mostramos popup de borrado correcto
        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(()=>
        {
          var infoWindow = new InfoWindowViewModel(Resources.XamlOscilloTitle, Resources.MessageOscillosDeleteSuccessfully);
          _DialogService.ShowDialog<InfoWindow>(_Parent, infoWindow);
          infoWindow.Dispose();
        }));


        // Recargamos oscillos
        RefreshOscillos();
      }
    }

    /// <summary>
    /// Reacts to a request the engine would not queue. It stops the spin, shows a popup, and, when
    /// controlVisibility is set, sets the ribbon according to whether a recording is visible.
    /// </summary>
    private void OperationNotSupported(bool supported, bool controlVisibility, string package)
    {
      // Indicamos si no is soportada la operación
      if (!supported)
      {
        // Ocultamos spin
        IsSpin = false;

        // Mostramos popup de información
        string message = Resources.MessageOperationNotSupported;
        // The message is copied into a local before the lambda, so the dialog shows the text read
        // at this point.
        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
        {
          var infoWindow = new InfoWindowViewModel(Resources.XamlOscilloTitle, message);
          _DialogService.ShowDialog<InfoWindow>(_Parent, infoWindow);
          infoWindow.Dispose();
        }));


        // Cargamos opciones de la ribbon
        if (controlVisibility)
        {
          if (VisibilityOscillo == System.Windows.Visibility.Visible) CheckRibbonStatus(StatusSelector.EnableEventsOptions);
          else CheckRibbonStatus(StatusSelector.DisableEventsOptions);
        }
      }
    }

    // Método para cargar el arbol
    private void LoadNode()
    {
      // Limpiamos la información de los nodos
      if (_Nodes != null) _Nodes.Clear();

      // Inicializamos los nodos del treeList
      _Nodes = new ObservableCollection<INode>();

      // Definición de variables
      var node = new EquipmentNodeViewModel(OscillosGroup, _EquipmentData);

      // Nos subscribimos desde el viemodel principal
      node.SelectedItem += Node_SelectedItem;

      // Agregamos el nodo de información del equipo
      _Nodes.Add(node);

      // The property changed event is raised by hand because the field is replaced directly,
      // bypassing the Nodes setter.
      RaisePropertyChanged("Nodes");
    }

    // Método utilizado para mostrar o ocultar errores
    private void CheckError()
    {
      // Mostramos o no el error
      if (_IsError) VisibilityError = System.Windows.Visibility.Visible;
      else VisibilityError = System.Windows.Visibility.Collapsed;
    }


    // Método que controla el evento cuando se selecciona un item
    private void Node_SelectedItem(object sender, NodeSelectorEventArgs e)
    {
      // si los nodos seleccionados son de oscillo se hace una petición al equipo
      if (e.NodeTypeSelector == NodeSelector.Oscillo && e.Item != null && !IsSpin && !e.Invalid)
      {
        // Limpiamos mensajes
        ProgressMessage = Resources.MessageOscillosReadChannels;
        ProgressLoad = string.Empty;

        // Comprobamos si existe el oscillo en la lista para mostrar
        _SelectedOscillo = _Oscillos.Where(x => x.Oscillo == ((CommandResponse)e.Item).DataOscilloReport.Fault).FirstOrDefault();

        // Comprobamos si es una Carga nueva
        if (_SelectedOscillo == null)
        {
          // Deshabilitamos el error
          _IsError = false;
          CheckError();

          // Creamos variable para capturar si se soporta la operación
          var supported = false;

          // Limpiamos canales y muestras
          VisibilityOscillo = System.Windows.Visibility.Collapsed;

          // Mostramos spin
          IsSpin = true;

          // creamos el nuevo oscillo para cargarlo
          _SelectedOscillo = CreateOscillo(_EquipmentData, (CommandResponse)e.Item);

          // Agregamos el oscillo a la lista
          _Oscillos.Add(_SelectedOscillo);

          // Deshabilitamos las opciones de la ribbon
          CheckRibbonStatus(StatusSelector.DisabledOscillosOptions);

          // Nos aseguramos de que el motor de peticiones este libre
          lock (_Requests)
          {
            // Agregamos la petición
            _Requests.Oscillo = ((CommandResponse)e.Item).Position;
            _Requests.OscilloTotalFeatures = _SelectedOscillo.TotalChannels;
            // Two extra responses are expected on top of the channels. For example, 6 channels
            // means a total of 8.
            _TotalOscilloFeatures = _SelectedOscillo.TotalChannels + AmountIndex;
            _Requests.Add(OscillosGroup);
            supported = _Requests.IsAdded;
            // Cleared inside the lock for the same reason as with the sample read.
            _Requests.OscilloTotalFeatures = null;
            _Requests.Oscillo = null;
          }

          // Indicamos que no es soporta la operación
          OperationNotSupported(supported, false, General.IdentifierPackageOscilloFeatures);

          // Si no se puedo agregar la petición
          if (supported)
          {
            // Mostramos información
            ProgressLoad = General.CharStartCounter + "0" + General.CharSeparatorCounter + (_TotalOscilloFeatures - AmountIndex) + General.CharEndCounter;
            ProgressMessage = Resources.MessageOscillosReadChannels;
          }
        }
        else
        {
          // Comprobamos si no pasa un oscillos con error
          if (!_SelectedOscillo.IsError)
          {
            // Deshabilitamos el error
            _IsError = false;
            CheckError();

            // Limpiamos mensajes
            _SelectedOscillo.FirstLoad = false;
            _SelectedOscillo.IsLoaded = false;

            // Mostramos grid con información basica
            RaisePropertyChanged("SelectedOscillo");

            // Generamos procesos del helper para el grid
            ((App)Application.Current).NotMvwmHelperServiceOscillo.IsEnabled = true;
            ((App)Application.Current).NotMvwmHelperServiceOscillo.Lauch(_SelectedOscillo);

            // Mostramos el oscillo
            VisibilityOscillo = System.Windows.Visibility.Visible;

            // Cargamos opciones de la ribbon
            CheckRibbonStatus(StatusSelector.EnableOscillosOptions);
          }
          else
          {
            // Generamos el evento para que la vista del oscillo se actualice al cargar               
            RaisePropertyChanged("SelectedOScillo");

            // Ocultamos el oscillo
            VisibilityOscillo = System.Windows.Visibility.Collapsed;
          }
        }
      }
    }

    // Controla los envíos de las respuestas que vienen en el evento
    private void SiComEngine_ProgressChanged(System.ComponentModel.ProgressChangedEventArgs e)
    {
      // Definición de variables
      var @event = (SIComEngineProgressChangedEventArgs)e;
      // The engine raises progress for every group. Only this workspace's oscillo group is routed here.
      var group = @event.Group;

      // Si el grupo del evento es de oscillos
      if (group == OscillosGroup) LoadOscillos(@event.ResponsePackageName, @event.ResponseName, @event.Position, @event.Responses, @event.Error);
    }

    private void NotMvwmHelperServiceOscillo_InverseMark(object sender, EventArgs e)
    {
      // The handler can fire after a refresh has cleared the selection. In that case nothing is
      // redrawn.
      if (_SelectedOscillo != null)
      {
        // Limpiamos mensajes
        _SelectedOscillo.FirstLoad = false;
        _SelectedOscillo.IsLoaded = false;

        // Mostramos grid con información basica
        RaisePropertyChanged("SelectedOscillo");

        // Generamos procesos del helper para el grid
        ((App)Application.Current).NotMvwmHelperServiceOscillo.IsEnabled = true;
        ((App)Application.Current).NotMvwmHelperServiceOscillo.Lauch(_SelectedOscillo);
      }
    }
  }
}
