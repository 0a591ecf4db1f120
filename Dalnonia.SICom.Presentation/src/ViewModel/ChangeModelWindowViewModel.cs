/*
 * Drives a dialog that reads a device's configuration, lets the user build a new model name from
 * feature choices, and writes the changed configuration back through the shared engine. The
 * constructor subscribes to the engine's progress and error events and queues the first read
 * requests on the shared CommandRequests object, which every method here changes only under a lock
 * on that object. Engine progress events come in through SiComEngine_ProgressChanged and are
 * routed by package name to handlers that count responses against stored totals and switch the
 * visibility flags when a phase completes. When the read finishes, the current name, pattern and
 * feature list are filled in; ChangeModelCommand then queues the write, and the write handlers
 * report success or failure. The older families use a block-based configuration file model, while
 * families F and G use a general-item data model with separate write and send packages.
 */
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.Infrastructure.Resources;
using System.Data;
using System.Timers;
using System.Text.RegularExpressions;
using ProgressChangedEventHandler = Dalnonia.SICom.App.Engine.ProgressChangedEventHandler;

namespace Dalnonia.SICom.Presentation.ViewModel
{
  /// <summary>
  /// Works in three phases: reading, then editing, then writing. Free must be called when the
  /// dialog closes, because the constructor attaches handlers to the engine and nothing else here
  /// detaches them.
  /// </summary>
  public class ChangeModelWindowViewModel : ViewModelBase
  {
    #region Variables

    /// <summary>
    /// Describes the device. Its ConfigurationBusiness picks both the request group and the read
    /// and write path, and its Features seed the feature list.
    /// </summary>
    private EquipmentData _EquipmentData;
    private SIComEngine _SiComEngine;

    /// <summary>
    /// Request queue shared with the engine. Every change made here happens inside lock
    /// (_Requests).
    /// </summary>
    private CommandRequests _Requests;

    /// <summary>
    /// Bound to the busy indicator. It is set true while reading or writing and false once a phase
    /// ends.
    /// </summary>
    private bool _IsSpin;
    /// <summary>
    /// No initializer, so it starts as Visible, the enum's zero value, and the progress view shows
    /// from the start.
    /// </summary>
    private Visibility _VisibiliytProgress;
    private Visibility _VisibilityOk = Visibility.Collapsed;
    private Visibility _VisibilityCancel = Visibility.Collapsed;
    private Visibility _VisibilityExit = Visibility.Collapsed;
    private Visibility _VisibilityOptions = Visibility.Collapsed;
    /// <summary>
    /// Also has no initializer, so it starts as Visible; SiComEngine_EngineError is the only place
    /// in this class that changes it.
    /// </summary>
    private Visibility _VisibilityError;
    private Visibility _VisibilityResult = Visibility.Collapsed;
    private Visibility _VisibilityFeatures = Visibility.Collapsed;
    private String _Message;
    private ObservableCollection<FeatureViewModel> _Features;
    private ConfigurationFileModel _ConfigurationFileModel;
    private ConfigurationDataModel _ConfigurationDataModel;
    /// <summary>
    /// Number of read responses that ends the read phase. It is the value returned by
    /// _Requests.Add, or a fixed 1 for the general-item read of families F and G.
    /// </summary>
    private int _TotalReadRequets;
    /// <summary>
    /// Counts read responses as they arrive. Reading is complete when it equals _TotalReadRequets.
    /// </summary>
    private int _ReadRequets;
    /// <summary>
    /// Number of write responses that ends the write phase. For the older families it is the return
    /// value of _Requests.Add; for F and G it is the number of accepted packages.
    /// </summary>
    private int _TotalWriteRequets;
    /// <summary>
    /// Nullable on purpose. It stays null until a write starts, so ++ on it (a lifted operator)
    /// still gives null, and the completion checks skip any write-named responses that arrive
    /// before ChangeModel runs.
    /// </summary>
    private int? _WriteRequets;
    /// <summary>
    /// Sticky flag. Any failed write response sets it, and only the next write start clears it, so
    /// one failure makes the whole write end in the error message.
    /// </summary>
    private bool _WriteError;
    /// <summary>
    /// Checked before handling read responses. No shown code sets it to true.
    /// </summary>
    private bool _ReadError;
    private String _CurrentName;
    private String _NewName;
    private String _Pattern;
    /// <summary>
    /// Holds only the last FeatureViewModel built. Each one is also added to _Features, and all of
    /// them share the same SelectedItem handler.
    /// </summary>
    private FeatureViewModel _FeatureViewModel;
    /// <summary>
    /// Chosen once in InitData from ConfigurationBusiness. It names the request group for both
    /// reading and writing on the older path, and it picks which response list CheckResponseRead
    /// searches.
    /// </summary>
    private DefinitionGroup _Group;

    #endregion

    #region Commands

    private RelayCommand _ChangeModelCommand;
    /// <summary>
    /// Created lazily on first access and then reused. It has no can-execute condition, so it
    /// relies on the view showing the OK button only after reading has finished.
    /// </summary>
    public RelayCommand ChangeModelCommand
    {
      get
      {
        if (_ChangeModelCommand == null)
        {
          _ChangeModelCommand = new RelayCommand(x => ChangeModel());
        }
        return _ChangeModelCommand;
      }
    }

    #endregion

    #region Properties

    public String Message
    {
      get { return _Message; }
      set
      {
        _Message = value;
        RaisePropertyChanged("Message");
      }
    }
    public ObservableCollection<FeatureViewModel> Features
    {
      get { return _Features; }
      set { RaisePropertyChanged("Features"); }
    }
    public String CurrentName
    {
      get { return _CurrentName; }
      set
      {
        _CurrentName = value;
        RaisePropertyChanged("CurrentName");
      }
    }
    /// <summary>
    /// Set by the load methods to the current name and rebuilt by FeatureViewModel_SelectedItem.
    /// ChangeModel writes this value into the configuration.
    /// </summary>
    public String NewName
    {
      get { return _NewName; }
      set
      {
        _NewName = value;
        RaisePropertyChanged("NewName");
      }
    }
    public String Pattern
    {
      get { return _Pattern; }
      set
      {
        _Pattern = value;
        RaisePropertyChanged("Pattern");
      }
    }

    public Visibility VisibilityError
    {
      get { return _VisibilityError; }
      set
      {
        _VisibilityError = value;
        RaisePropertyChanged("VisibilityError");
      }
    }
    public Visibility VisibilityOk
    {
      get { return _VisibilityOk; }
      set
      {
        _VisibilityOk = value;
        RaisePropertyChanged("VisibilityOk");
      }
    }
    public Visibility VisibilityCancel
    {
      get { return _VisibilityCancel; }
      set
      {
        _VisibilityCancel = value;
        RaisePropertyChanged("VisibilityCancel");
      }
    }
    public Visibility VisibilityExit
    {
      get { return _VisibilityExit; }
      set
      {
        _VisibilityExit = value;
        RaisePropertyChanged("VisibilityExit");
      }
    }
    public Visibility VisibilityOptions
    {
      get { return _VisibilityOptions; }
      set
      {
        _VisibilityOptions = value;
        RaisePropertyChanged("VisibilityOptions");
      }
    }
    public Visibility VisibiliytProgress
    {
      get { return _VisibiliytProgress; }
      set
      {
        _VisibiliytProgress = value;
        RaisePropertyChanged("VisibiliytProgress");
      }
    }
    public Visibility VisibilityResult
    {
      get { return _VisibilityResult; }
      set
      {
        _VisibilityResult = value;
        RaisePropertyChanged("VisibilityResult");
      }
    }
    public Visibility VisibilityFeatures
    {
      get { return _VisibilityFeatures; }
      set
      {
        _VisibilityFeatures = value;
        RaisePropertyChanged("VisibilityFeatures");
      }
    }

    public bool IsSpin
    {
      get { return _IsSpin; }
      set
      {
        _IsSpin = value;
        RaisePropertyChanged("IsSpin");
      }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Stores the dependencies, then calls InitData, which queues requests at once. The event
    /// handlers are attached first so that no response raised by those requests is missed.
    /// </summary>
    public ChangeModelWindowViewModel(EquipmentData equipmentData, SIComEngine engine, CommandRequests requests)
    {
      #region Contracts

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

      #endregion

      _EquipmentData = equipmentData;
      _Requests = requests;

      _SiComEngine = engine;
      _SiComEngine.ProgressChanged += new ProgressChangedEventHandler(SiComEngine_ProgressChanged);
      _SiComEngine.EngineError += new SIComEngineErrorEventHandler(SiComEngine_EngineError);

      InitData();
    }
    #endregion
    #region Methods

    /// <summary>
    /// Puts the dialog into its busy state and queues the first read. It takes one of two routes.
    /// If the device already reports a start position and size, the file model is created right
    /// away and _TotalReadRequets is known. Otherwise the group is queued without bounds, and
    /// CheckResponseInit later queues the real read once the description response supplies the
    /// bounds.
    /// </summary>
    private void InitData()
    {
      IsSpin = true;
      Message = Resources.MessageInitLoadConfig;

      // The older families each read and write their own group; both newer family kinds share the
      // general read group, and anything unknown falls back to configuration A's group.
      switch (_EquipmentData.ConfigurationBusiness)
      {
        case ConfigurationBusiness.A:
          _Group = DefinitionGroup.ConfigurationA;
          break;
        case ConfigurationBusiness.D:
          _Group = DefinitionGroup.ConfigurationD;
          break;
        case ConfigurationBusiness.B:
          _Group = DefinitionGroup.ConfigurationB;
          break;
        case ConfigurationBusiness.C:
          _Group = DefinitionGroup.ConfigurationC;
          break;
        case ConfigurationBusiness.E:
          _Group = DefinitionGroup.ConfigurationE;
          break;
        case ConfigurationBusiness.F:
        case ConfigurationBusiness.G:
          _Group = DefinitionGroup.ReadConfigurationGeneralF;
          break;
        default:
          _Group = DefinitionGroup.ConfigurationA;
          break;
      }

      if (_EquipmentData.ConfigurationInformation != null)
      {
        if (_EquipmentData.ConfigurationInformation.InitPosition != null &&
          _EquipmentData.ConfigurationInformation.Size != null)
        {
          lock (_Requests)
          {
            _Requests.IsRead = true;
            // When the position and size are both known, the reads are bounded directly and no
            // description request is needed; otherwise both bounds are cleared and the device is
            // asked for them first.
            _Requests.ConfigurationInit =
                               (uint?)_EquipmentData.ConfigurationInformation.InitPosition;
            _Requests.ConfigurationSize =
                               (uint?)_EquipmentData.ConfigurationInformation.Size;

            // This branch is only reached with both the start position and the size set.
            _ConfigurationFileModel = new ConfigurationFileModel((uint)_EquipmentData.ConfigurationInformation.Size,
                                                                 _EquipmentData);
            // Add returns the number of requests queued for the group, and the read handler counts
            // responses up to this number.
            _TotalReadRequets = _Requests.Add(_Group);
            _ReadRequets = 0;

            // Works out how many 64-unit blocks are needed, rounding up. For example, Size 130
            // gives 130 - 128 = 2, which is above zero, so the result is 1 + 2 = 3; Size 128 gives
            // 0 + 2 = 2.
            _ConfigurationFileModel.ConfigurationBlock = 
              ((_EquipmentData.ConfigurationInformation.Size -
              (_EquipmentData.ConfigurationInformation.Size / 64 * 64))
              > 0 ? 1 : 0) + (int)(_EquipmentData.ConfigurationInformation.Size / 64);
          }
        }
        else
        {
          lock (_Requests)
          {            
            _Requests.ConfigurationInit = null;
            _Requests.ConfigurationSize = null;
            _Requests.IsRead = true;
            
            // The return value is discarded here because this pass only fetches the description.
            // CheckResponseInit sets the real total when it queues the read again.
            _Requests.Add(_Group);
          }
        }
      }
      else
      {
        lock (_Requests)
        {          
          _Requests.ConfigurationInit = null;
          _Requests.ConfigurationSize = null;
          _Requests.IsRead = true;         
          
          _Requests.Add(_Group);
        }
      }
    }

    /// <summary>
    /// Detaches both engine handlers. A new delegate with the same target and method removes the
    /// matching subscription, and until this runs the engine keeps calling into this instance.
    /// </summary>
    public void Free()
    {
      _SiComEngine.ProgressChanged -= new ProgressChangedEventHandler(SiComEngine_ProgressChanged);
      _SiComEngine.EngineError -= new SIComEngineErrorEventHandler(SiComEngine_EngineError);
    }

    #region Exec Changes

    /// <summary>
    /// Sends family F and G devices to the general-item write. Every other value, including unknown
    /// ones, takes the block-based write.
    /// </summary>
    private void ChangeModel()
    {
      switch (_EquipmentData.ConfigurationBusiness)
      {
        case ConfigurationBusiness.A:
          ChangeModel_OldBusiness();
          break;
        case ConfigurationBusiness.D:
          ChangeModel_OldBusiness();
          break;
        case ConfigurationBusiness.B:
          ChangeModel_OldBusiness();
          break;
        case ConfigurationBusiness.C:
          ChangeModel_OldBusiness();
          break;
        case ConfigurationBusiness.E:
          ChangeModel_OldBusiness();
          break;
        case ConfigurationBusiness.F:
        case ConfigurationBusiness.G:
          ChangeModel_BusinessF();
          break;
        default:
          ChangeModel_OldBusiness();
          break;
      }
    }

    /// <summary>
    /// Writes NewName into the first general item of the loaded file model, refreshes the checksum,
    /// and queues the whole configuration stream for writing in the same group used for reading. It
    /// relies on _ConfigurationFileModel having been created during the read phase.
    /// </summary>
    private void ChangeModel_OldBusiness()
    {
      // If there is no general item, or it has no entries, the name is left unchanged, but the
      // upload below still runs.
      var generalItem = _ConfigurationFileModel.
                        ConfigurationItems.
                        Where(x => x.IsGeneral == true).
                        FirstOrDefault();

      if (generalItem != null)
      {
        var general = generalItem.
                      ConfigurationFileItemGeneralModels.
                      FirstOrDefault();

        if (general != null)
        {
          general.Name = NewName;
        }
      }

      Message = Resources.MessageUploadConfiguration;
      VisibilityFeatures = Visibility.Collapsed;
      VisibilityOk = Visibility.Collapsed;
      VisibilityCancel = Visibility.Collapsed;
      VisibiliytProgress = System.Windows.Visibility.Visible;
      VisibilityOptions = Visibility.Collapsed;
      IsSpin = true;

      // The checksum is regenerated after the name change and before the stream is handed to the
      // queue, so the uploaded stream includes it.
      _ConfigurationFileModel.GenerateCheckSum();
      _ConfigurationFileModel.UpdataCheckSum();

      // The flags, counters and stream are reset together under the lock. This way, write
      // responses are counted against a fresh total and the error flag does not carry over from an
      // earlier attempt.
      lock (_Requests)
      {
        _Requests.StreamConfiguration = _ConfigurationFileModel.StreamConfiguration;
        _Requests.IsRead = false;
        _WriteRequets = 0;
        _WriteError = false;
        _TotalWriteRequets = _Requests.Add(_Group);
      }
    }

    /// <summary>
    /// For families F and G, writes NewName as the model into the general data read earlier. One
    /// write package is queued for each visible configuration atom that has a general-read item,
    /// followed by one send package if any write was accepted.
    /// </summary>
    private void ChangeModel_BusinessF()
    {
      ConfigurationAtom configurationAtom = null;

      // Changes the data model read earlier. Its Data is what each write package below carries.
      _ConfigurationDataModel.Model = NewName;

      Message = Resources.MessageUploadConfiguration;
      VisibilityFeatures = Visibility.Collapsed;
      VisibilityOk = Visibility.Collapsed;
      VisibilityCancel = Visibility.Collapsed;
      VisibiliytProgress = System.Windows.Visibility.Visible;
      VisibilityOptions = Visibility.Collapsed;
      IsSpin = true;
      // Starts at zero so that only accepted packages are counted. If none are accepted, the send
      // package is not queued and the total stays 0.
      _TotalWriteRequets = 0;

      lock (_Requests)
      {
        ConfigurationAtomItem configurationAtomItem = null;

        // The loop bound recounts the same filter, which gives the same count as this list, so
        // indexing into configurations stays within range.
        List<ConfigurationAtom> configurations = _EquipmentData.ConfigurationsAtom.Where(x => !x.IsHidden).ToList();

        for (int i = 0; i < _EquipmentData.ConfigurationsAtom.Where(x => !x.IsHidden).Count(); i++)
        {
          configurationAtomItem = configurations[i].ConfigurationAtomItems.
                                Where(x => x.CommandNameRead == Infrastructure.Resources.General.CommandConfigurationReadGeneral).
                                FirstOrDefault();
          if (configurationAtomItem != null)
          {
            // Looks up the full atom by id through the service registered for this equipment name.
            // Its first item becomes the target of the write package.
            configurationAtom = IoCFactory.Resolve<IConfigurationAtomService>(_EquipmentData.EquipmentName).
                                FindConfigurationAtomById(configurationAtomItem.ConfigurationAtom.Id);

            _Requests.IsRead = false;
            _WriteRequets = 0;
            _WriteError = false;

            if (_Requests.AddPackageWriteConfigurationsGeneral(
              configurationAtom.ConfigurationAtomItems.FirstOrDefault(),
              _ConfigurationDataModel.Data))
            {
              // Only packages the queue actually accepted are counted, with the send package below,
              // so the completion check in CheckResponseWriteBusinnesF waits for exactly that many
              // responses.
              _TotalWriteRequets++;
            }
          }
        }
        
        // The send package is queued only after at least one write was accepted, and it adds one
        // more expected response. For example, two accepted writes plus the send package give a
        // total of 3.
        if (_TotalWriteRequets > 0 && _Requests.AddPackageSendConfigurations())
        {
          _TotalWriteRequets++;
        }
        
      }
    }
    #endregion

    /// <summary>
    /// Fills the name fields and the feature list from the general item of the block-based model.
    /// It returns false only when the file model has no item list. If the general item or its first
    /// entry is missing, it still returns true, but the names and features stay unset.
    /// </summary>
    private bool LoadFeatures()
    {
      if (_ConfigurationFileModel.ConfigurationItems != null)
      {
        var configutationItem = _ConfigurationFileModel.ConfigurationItems.
                                Where(x => x.IsGeneral == true).FirstOrDefault();

        if (configutationItem != null)
        {
          var configurationGeneral = configutationItem.
                          ConfigurationFileItemGeneralModels.
                          FirstOrDefault();

          if (configurationGeneral != null)
          {
            CurrentName = configurationGeneral.Name;

            Pattern = configurationGeneral.Pattern;

            NewName = configurationGeneral.Name;

            // The list is replaced outright rather than assigned through the Features setter, so
            // the explicit notification after the loop is what refreshes the binding.
            _Features = new ObservableCollection<FeatureViewModel>();
            
            foreach (var feature in _EquipmentData.Features)
            {
              _FeatureViewModel = new FeatureViewModel(feature,
                                                        _EquipmentData.EquipmentFullName,
                                                        configurationGeneral.Pattern);
              _FeatureViewModel.SelectedItem += new EventHandler(FeatureViewModel_SelectedItem);

              _Features.Add(_FeatureViewModel);
            }

            RaisePropertyChanged("Features");
          }
        }

        return true;
      }

      return false;
    }

    /// <summary>
    /// Same result as LoadFeatures, built from the general data model of families F and G. It
    /// always returns true, and it expects _ConfigurationDataModel to have been set by
    /// CheckResponseReadBusinnesF.
    /// </summary>
    private bool LoadFeaturesBusinessF()
    {
      CurrentName = _ConfigurationDataModel.Model;

      Pattern = _ConfigurationDataModel.Pattern;

      NewName = _ConfigurationDataModel.Model;

      _Features = new ObservableCollection<FeatureViewModel>();

      foreach (var feature in _EquipmentData.Features)
      {
        _FeatureViewModel = new FeatureViewModel(feature, _EquipmentData.EquipmentFullName, _ConfigurationDataModel.Pattern);
        _FeatureViewModel.SelectedItem += new EventHandler(FeatureViewModel_SelectedItem);

        _Features.Add(_FeatureViewModel);
      }

      RaisePropertyChanged("Features");

      return true;
    }

    /// <summary>
    /// Routes one engine response by its package name. Each comparison is a separate if, so a name
    /// matching more than one pattern reaches more than one handler, and an unmatched name does
    /// nothing.
    /// </summary>
    private void LoadConfiguration(string responseName, string responsePackageName,
                                  int? position, CommandResponses responses, bool error)
    {
      if (responsePackageName == Infrastructure.Resources.General.IdentifierPackageInitConfiguration)
      {
        CheckResponseInit(responseName, responses, error);
      }

      if (responsePackageName == Infrastructure.Resources.General.IdentifierRead +
                                Infrastructure.Resources.General.SeparatorForName +
                                Infrastructure.Resources.General.IdentifierPackageConfiguration)
      {
        CheckResponseRead(responseName, position, responses, error);
      }

      if (responsePackageName == Infrastructure.Resources.General.IdentifierWrite +
                                 Infrastructure.Resources.General.SeparatorForName +
                                 Infrastructure.Resources.General.IdentifierPackageConfiguration)
      {
        CheckResponseWrite(responseName, error);
      }

      if (responsePackageName == Infrastructure.Resources.General.IdentifierPackageReadConfigurationsGeneral)
      {
        CheckResponseReadBusinnesF(responseName, position, responses, error);
      }

      if (responsePackageName == Infrastructure.Resources.General.IdentifierPackageWriteConfigurationsGeneral ||
          responsePackageName == Infrastructure.Resources.General.IdentifierPackageWriteConfigurations)
      {
        CheckResponseWriteBusinnesF(responseName, error);
      }
    }

    /// <summary>
    /// Handles the description response that comes back when the bounds were unknown. It takes the
    /// start from DataListUint32[0] and the size from DataListUint32[1], then queues the bounded
    /// read the same way InitData does when the bounds are known. An error response ends the dialog
    /// with the download error.
    /// </summary>
    private void CheckResponseInit(string responseName, CommandResponses responses, bool error)
    {
      if (error)
      {
        IsSpin = false;
        VisibiliytProgress = System.Windows.Visibility.Collapsed;
        Message = Resources.MessageDownloadConfigurationError;
        VisibilityResult = Visibility.Visible;
        VisibilityExit = Visibility.Visible;
        return;
      }

      if (!_ReadError)
      {
        if (responseName == Infrastructure.Resources.General.RequestConfigurationDescription)
        {
          var response = responses.
                          Where(x => x.Name == responseName).
                          FirstOrDefault();

          if (response != null)
          {
            lock (_Requests)
            {
              _Requests.IsRead = true;
              // From here on the queue carries the bounds, so the Add below queues actual
              // configuration reads instead of the description.
              _Requests.ConfigurationInit = response.DataListUint32[0];
              _Requests.ConfigurationSize = response.DataListUint32[1];

              _ConfigurationFileModel = new ConfigurationFileModel(response.DataListUint32[1], _EquipmentData);
              _TotalReadRequets = _Requests.Add(_Group);
              _ReadRequets = 0;

              // Same rounding up to 64-unit blocks as in InitData. For example, a size of 64 gives
              // 1, and 65 gives 2.
              _ConfigurationFileModel.ConfigurationBlock =
                                   ((response.DataListUint32[1] - ((response.DataListUint32[1] / 64) * 64)) > 0 ? 1 :
                                                                 0) + (int)((response.DataListUint32[1] / 64));
            }
          }
        }
      }
    }

    /// <summary>
    /// Counts read responses for the older families and loads each data block into the file model
    /// at the response's position. When the count reaches the total returned by Add, it either
    /// shows the feature options or reports a download error. Any error response stops reading at
    /// once.
    /// </summary>
    private void CheckResponseRead(string responseName, int? position, CommandResponses responses, bool error)
    {
      if (error)
      {
        IsSpin = false;
        VisibiliytProgress = System.Windows.Visibility.Collapsed;

        Message = Resources.MessageDownloadConfigurationError;
        VisibilityResult = Visibility.Visible;
        VisibilityExit = Visibility.Visible;
        return;
      }

      if (!_ReadError)
      {
        // The init response has no data to load, but it still counts toward the total, because the
        // total is based on every request Add queued.
        if (responseName == Infrastructure.Resources.General.RequestConfigurationInit)
        {
          _ReadRequets++;
        }

        if (responseName == Infrastructure.Resources.General.IdentifierRead +
                           Infrastructure.Resources.General.SeparatorForName +
                           Infrastructure.Resources.General.RequestConfiguration)
        {
          _ReadRequets++;
          CommandResponse resp = null;

          // The response is matched on both group and position. A group outside these five leaves
          // resp null, so the block is counted but nothing is loaded.
          switch (_Group)
          {
            case DefinitionGroup.ConfigurationA:
              resp = responses.ResponseConfigurationA.
                               Where(x => x.Position == position).
                               FirstOrDefault();
              break;
            case DefinitionGroup.ConfigurationD:
              resp = responses.ResponseConfigurationD.
                               Where(x => x.Position == position).
                               FirstOrDefault();
              break;
            case DefinitionGroup.ConfigurationB:
              resp = responses.ResponseConfigurationB.
                               Where(x => x.Position == position).
                               FirstOrDefault();
              break;
            case DefinitionGroup.ConfigurationC:
              resp = responses.ResponseConfigurationC.
                               Where(x => x.Position == position).
                               FirstOrDefault();
              break;
            case DefinitionGroup.ConfigurationE:
              resp = responses.ResponseConfigurationE.
                               Where(x => x.Position == position).
                               FirstOrDefault();
              break;
          }

          if (resp != null)
          {
            // position.Value throws if the engine sends a configuration response with no position.
            _ConfigurationFileModel.LoadDataConfigurationStream(resp.DataConfiguration.Data, position.Value);
          }
        }

        // Equality, not greater-or-equal, ends the phase. _ReadRequets is set back to 0 only on
        // success, and extra responses after that count toward a total that will not be reached
        // again.
        if (_TotalReadRequets == _ReadRequets)
        {
          VisibilityOptions = Visibility.Visible;
          if (LoadFeatures())
          {
            VisibiliytProgress = System.Windows.Visibility.Collapsed;
            IsSpin = false;
            VisibilityFeatures = Visibility.Visible;
            _ReadRequets = 0;
            VisibilityCancel = Visibility.Visible;
            VisibilityOk = Visibility.Visible;
          }
          else
          {
            IsSpin = false;
            VisibiliytProgress = System.Windows.Visibility.Collapsed;
            Message = Resources.MessageDownloadConfigurationError;
            VisibilityResult = Visibility.Visible;
            VisibilityExit = Visibility.Visible;
            VisibilityOptions = Visibility.Collapsed;
          }

        }
      }
    }

    /// <summary>
    /// Handles the single general-item read for families F and G. The data model is built from the
    /// first three entries of the response's DataList, turned into strings, together with the whole
    /// list. When that response arrives, the options and features are shown.
    /// </summary>
    private void CheckResponseReadBusinnesF(string responseName, int? position, CommandResponses responses, bool error)
    {
      if (error)
      {
        IsSpin = false;
        VisibiliytProgress = System.Windows.Visibility.Collapsed;

        Message = Resources.MessageDownloadConfigurationError;
        VisibilityResult = Visibility.Visible;
        VisibilityExit = Visibility.Visible;
        return;
      }
      // The general read is expected to return exactly one response, so the total is fixed at 1
      // each time this method runs.
      _TotalReadRequets = 1;
      if (!_ReadError)
      {

        var resp = responses.ResponsesReadGeneralConfigurationItems.
                               Where(x => x.Name == responseName).
                               FirstOrDefault();

        if (resp != null)
        {
          // Requires at least three entries in DataList; with fewer, the indexing throws.
          _ConfigurationDataModel = new ConfigurationDataModel(resp.DataConfigurationItem.Data.DataList[0].ToString(), resp.DataConfigurationItem.Data.DataList[1].ToString(),
                                                                resp.DataConfigurationItem.Data.DataList[2].ToString(), resp.DataConfigurationItem.Data.DataList);
          _ReadRequets++;
        }

        // If no response with this name was found, the count stays below 1 and the dialog keeps
        // waiting.
        if (_TotalReadRequets == _ReadRequets)
        {
          VisibilityOptions = Visibility.Visible;
          if (LoadFeaturesBusinessF())
          {
            VisibiliytProgress = System.Windows.Visibility.Collapsed;
            IsSpin = false;
            VisibilityFeatures = Visibility.Visible;
            _ReadRequets = 0;
            VisibilityCancel = Visibility.Visible;
            VisibilityOk = Visibility.Visible;

          }
          else
          {
            IsSpin = false;
            VisibiliytProgress = System.Windows.Visibility.Collapsed;
            Message = Resources.MessageDownloadConfigurationError;
            VisibilityResult = Visibility.Visible;
            VisibilityExit = Visibility.Visible;
            VisibilityOptions = Visibility.Collapsed;
          }
        }
      }
    }

    /// <summary>
    /// Counts write and write-confirm responses for the older families. When the count reaches the
    /// total from ChangeModel_OldBusiness, it shows either the upload error or the success message.
    /// Responses with other names only add to the error flag.
    /// </summary>
    private void CheckResponseWrite(string responseName, bool error)
    {
      if (error)
      {
        _WriteError = true;
      }

      // Write and confirm responses each count once, so a total returned by Add that includes both
      // kinds is matched exactly.
      if (responseName == Infrastructure.Resources.General.IdentifierWrite +
                                 Infrastructure.Resources.General.SeparatorForName +
                                 Infrastructure.Resources.General.RequestConfigurationWrite)
      {
        _WriteRequets++;
      }

      if (responseName == Infrastructure.Resources.General.IdentifierWrite +
                                 Infrastructure.Resources.General.SeparatorForName +
                                 Infrastructure.Resources.General.RequestConfigurationWriteConfirm)
      {
        _WriteRequets++;
      }

      // While no write has started, this is null, and the comparison below is never reached.
      if (_WriteRequets != null)
      {
        if (_TotalWriteRequets == _WriteRequets)
        {
          if (_WriteError)
          {
            IsSpin = false;
            VisibiliytProgress = System.Windows.Visibility.Collapsed;
            Message = Resources.MessageUploadConfigurationError;
            VisibilityResult = Visibility.Visible;
            VisibilityExit = Visibility.Visible;
            return;
          }
          else
          {
            IsSpin = false;
            VisibiliytProgress = System.Windows.Visibility.Collapsed;
            Message = Resources.MessageUploadConfigurationSuccessfully;
            VisibilityResult = Visibility.Visible;
            VisibilityExit = Visibility.Visible;
          }
        }
      }
    }

    /// <summary>
    /// Unlike CheckResponseWrite, this counts every response in the F and G write packages whatever
    /// its name. That matches the one-per-accepted-package total, including the send package.
    /// </summary>
    private void CheckResponseWriteBusinnesF(string responseName, bool error)
    {
      if (error)
      {
        _WriteError = true;
      }

      // Before ChangeModel_BusinessF sets this to 0, it is null and stays null after ++, so early
      // responses are ignored.
      _WriteRequets++;

      if (_WriteRequets != null)
      {
        if (_TotalWriteRequets == _WriteRequets)
        {
          if (_WriteError)
          {
            IsSpin = false;
            VisibiliytProgress = System.Windows.Visibility.Collapsed;
            Message = Resources.MessageUploadConfigurationError;
            VisibilityResult = Visibility.Visible;
            VisibilityExit = Visibility.Visible;
            return;
          }
          else
          {
            IsSpin = false;
            VisibiliytProgress = System.Windows.Visibility.Collapsed;
            Message = Resources.MessageUploadConfigurationSuccessfully;
            VisibilityResult = Visibility.Visible;
            VisibilityExit = Visibility.Visible;
          }
        }
      }
    }

    #region Events

    /// <summary>
    /// Entry point for all engine progress. The event args are cast to the engine's own args type.
    /// Only the read and write configuration groups listed here are handled, all through
    /// LoadConfiguration; events for any other group are ignored.
    /// </summary>
    void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
    {
      // This is a direct cast, so args of any other runtime type throw InvalidCastException.
      SIComEngineProgressChangedEventArgs eventArgs = (SIComEngineProgressChangedEventArgs)e;
      switch (eventArgs.Group)
      {
        case DefinitionGroup.ConfigurationA:
        case DefinitionGroup.ConfigurationD:
        case DefinitionGroup.ConfigurationB:
        case DefinitionGroup.ConfigurationC:
        case DefinitionGroup.ConfigurationE:
          LoadConfiguration(eventArgs.ResponseName,
                            eventArgs.ResponsePackageName,
                            eventArgs.Position,
                            eventArgs.Responses,
                            eventArgs.Error);
          break;
        case DefinitionGroup.ReadConfigurationGeneralF:
          LoadConfiguration(eventArgs.ResponseName,
                      eventArgs.ResponsePackageName,
                      eventArgs.Position,
                      eventArgs.Responses,
                      eventArgs.Error);
          break;
        // The write groups of families F and G are separate from the read group, so they need
        // their own case for write responses to reach CheckResponseWriteBusinnesF.
        case DefinitionGroup.WriteConfigurationGeneralF:
        case DefinitionGroup.WriteConfigurationF:
          LoadConfiguration(eventArgs.ResponseName,
                      eventArgs.ResponsePackageName,
                      eventArgs.Position,
                      eventArgs.Responses,
                      eventArgs.Error);
          break;
      }
    }
    /// <summary>
    /// An engine error only sets VisibilityError to Collapsed. The read and write state and the
    /// other flags are left as they are.
    /// </summary>
    void SiComEngine_EngineError(object sender, SIComEngineErrorEventArgs e)
    {
      VisibilityError = System.Windows.Visibility.Collapsed;
    }

    /// <summary>
    /// Rebuilds NewName from the first four characters of the current name, followed by each
    /// feature's selected value in list order. For example, NewName "AB12XYZ" with selections "7"
    /// and "Q" gives "AB127Q". A NewName shorter than four characters makes Substring throw.
    /// </summary>
    private void FeatureViewModel_SelectedItem(object sender, EventArgs e)
    {
      String name = _NewName.Substring(0, 4);

      foreach (var feature in _Features)
      {
        // Every feature contributes in order, not only the one that raised the event, so the whole
        // suffix is rebuilt each time.
        name += feature.SelectedFeatureValue.Value;
      }

      NewName = name;
    }

    #endregion

    #endregion
  }
}
