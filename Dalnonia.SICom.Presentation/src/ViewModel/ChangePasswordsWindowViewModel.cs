/*
 * Lets a user view and change four local and four remote access passwords and levels held in a
 * device configuration, by reading the configuration, editing it and writing it back. InitData
 * queues a read on the CommandRequests shared with the engine, and the engine's ProgressChanged
 * events come back through LoadConfiguration, which hands init, read and write responses to their
 * own handlers. When every queued read has answered, LoadPasswords fills the editable properties
 * from the first Modbus entries of the ConfigurationFileModel. ChangeAccess copies the edits back
 * into that model, runs its checksum calls and queues the write, whose responses are counted until
 * a result is shown. The Visibility properties and IsSpin move the window between loading, editing
 * and result states.
 */
namespace Dalnonia.SICom.Presentation.ViewModel
{
    #region Namespace using
    
    using System;
    using System.Linq;
    using System.ComponentModel;
    using System.Windows;
    using System.Collections.ObjectModel;

    using Dalnonia.SICom.App.Engine;
    using Dalnonia.SICom.App.Engine.Dto;
    using Dalnonia.SICom.Infrastructure.Resources;
    using Dalnonia.SICom.Presentation.Core;
    using Dalnonia.SICom.Presentation.Model;

    using Dalnonia.SICom.Presentation.Properties;
    #endregion

    /// <summary>
    /// View model for the password window. Through IDataErrorInfo the indexer gives a message for
    /// each of the eight password properties, while Error is always null.
    /// </summary>
    public class ChangePasswordsWindowViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Private Fields
        /// <summary>
        /// Gives the configuration business type, which selects the group to read, and the
        /// configuration start and size when they are already known.
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        /// Engine whose ProgressChanged and EngineError events drive this view model once the
        /// constructor has attached them.
        /// </summary>
        private SIComEngine _SiComEngine;

        /// <summary>
        /// Request queue shared with the engine. Every field change and every Add in this class
        /// happens inside lock (_Requests), so the start, size, read or write mode and stream are
        /// set together with the Add that queues them.
        /// </summary>
        private CommandRequests _Requests;
        private bool _IsSpin;

        private System.Windows.Visibility _VisibilityOk = System.Windows.Visibility.Collapsed;

        private System.Windows.Visibility _VisibilityCancel = System.Windows.Visibility.Collapsed;

        private System.Windows.Visibility _VisibilityExit = System.Windows.Visibility.Collapsed;

        private System.Windows.Visibility _VisibilityOptions = System.Windows.Visibility.Collapsed;

        /// <summary>
        /// Left at default(Visibility), which is Visible, so the progress area shows from
        /// construction while the first read runs.
        /// </summary>
        private System.Windows.Visibility _VisibiliytProgress;

        private System.Windows.Visibility _VisibilityResult = System.Windows.Visibility.Collapsed;

        private System.Windows.Visibility _VisibilityAccess = System.Windows.Visibility.Collapsed;

        /// <summary>
        /// Also starts as Visible by default; only the EngineError handler changes it.
        /// </summary>
        private System.Windows.Visibility _VisibilityError;

        private string _Message;

        /// <summary>
        /// The configuration read from the device. It is null until its size is known, and is
        /// created either in InitData or on the description response in CheckResponseInit.
        /// </summary>
        private ConfigurationFileModel _ConfigurationFileModel;

        /// <summary>
        /// Count returned by the Add that queued the full read; the read is complete when
        /// _ReadRequets reaches it.
        /// </summary>
        private int _TotalReadRequets;
        /// <summary>
        /// Counts read responses. Reset to 0 when a read is queued and again when the read
        /// completes.
        /// </summary>
        private int _ReadRequets;

        /// <summary>
        /// Count returned by the Add that queued the write in ChangeAccess; the result shows once
        /// _WriteRequets equals it.
        /// </summary>
        private int _TotalWriteRequets;
        /// <summary>
        /// Null until ChangeAccess sets it to 0, which gates the counting in CheckResponseWrite.
        /// </summary>
        private int? _WriteRequets = null;

        /// <summary>
        /// Set by any write response flagged as an error and cleared only by the next ChangeAccess,
        /// so one failure turns the whole upload result into an error.
        /// </summary>
        private bool _WriteError;

        private bool _ReadError;

        private string _Password1;

        private string _Password2;

        private string _Password3;

        private string _Password4;

        private string _PasswordRemote1;

        private string _PasswordRemote2;

        private string _PasswordRemote3;

        private string _PasswordRemote4;

        /// <summary>
        /// The eight level lists stay null until LoadLocalLevels or LoadRemoteLevels builds them.
        /// </summary>
        private ObservableCollection<AccessLevelModel> _Levels1;

        private ObservableCollection<AccessLevelModel> _Levels2;

        private ObservableCollection<AccessLevelModel> _Levels3;

        private ObservableCollection<AccessLevelModel> _Levels4;

        private ObservableCollection<AccessLevelModel> _LevelsRemote1;

        private ObservableCollection<AccessLevelModel> _LevelsRemote2;

        private ObservableCollection<AccessLevelModel> _LevelsRemote3;

        private ObservableCollection<AccessLevelModel> _LevelsRemote4;

        private AccessLevelModel _SelectedLevel1;

        private AccessLevelModel _SelectedLevel2;

        private AccessLevelModel _SelectedLevel3;

        private AccessLevelModel _SelectedLevel4;

        private AccessLevelModel _SelectedLevelRemote1;

        private AccessLevelModel _SelectedLevelRemote2;

        private AccessLevelModel _SelectedLevelRemote3;

        private AccessLevelModel _SelectedLevelRemote4;

        /// <summary>
        /// Group derived from ConfigurationBusiness in InitData. It is the group queued for
        /// reading, and it picks which response list CheckResponseRead searches.
        /// </summary>
        private DefinitionGroup _Group;

        private bool _OptionLocal;

        private bool _OptionRemote;

        private RelayCommand _ChangeAccessCommand;

        private Visibility _VisibilityAccessLocal = Visibility.Collapsed;

        private Visibility _VisibilityAccessRemote = Visibility.Collapsed;

        /// <summary>
        /// Becomes Visible only when LoadPasswords finds a remote Modbus entry. ChangeAccess treats
        /// it as the sign that remote values were loaded and may be written back.
        /// </summary>
        private Visibility _VisibitiyRemoteOption = Visibility.Collapsed;
        #endregion

        #region Constructors
        /// <summary>
        /// All three arguments are checked before anything touches the engine, so a null argument
        /// throws ArgumentNullException without leaving handlers attached.
        /// </summary>
        public ChangePasswordsWindowViewModel(EquipmentData equipmentData, SIComEngine engine, CommandRequests requests)
        {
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

            _EquipmentData = equipmentData;
            _Requests = requests;

            _SiComEngine = engine;
            // Handlers are attached before InitData queues the first read, so they are in place
            // when the engine answers it.
            _SiComEngine.ProgressChanged += new Dalnonia.SICom.App.Engine.ProgressChangedEventHandler(SiComEngine_ProgressChanged);
            _SiComEngine.EngineError += new SIComEngineErrorEventHandler(SiComEngine_EngineError);
            // Setting OptionLocal to true selects local mode but also makes VisibilityAccessLocal
            // Visible. The next two lines hide both panels again, so nothing can be edited until
            // CheckResponseRead finishes the read, while OptionLocal stays true.
            OptionLocal = true;
            VisibilityAccessRemote = System.Windows.Visibility.Collapsed;
            VisibilityAccessLocal = System.Windows.Visibility.Collapsed;
            this.InitData();
        }
        #endregion

        #region Command
        /// <summary>
        /// Created on first get and reused after that. It has no can-execute check, so ChangeAccess
        /// runs whenever the command is invoked.
        /// </summary>
        public RelayCommand ChangeAccessCommand
        {
            get
            {
                if (_ChangeAccessCommand == null)
                {
                    _ChangeAccessCommand = new RelayCommand(x => ChangeAccess());
                }

                return _ChangeAccessCommand;
            }
        }
        #endregion

        #region proprties
        /// <summary>
        /// Status text for the user. Each stage sets it from Resources: load, upload, and then
        /// success or error.
        /// </summary>
        public string Message
        {
            get
            {
                return _Message;
            }

            set
            {
                _Message = value;
                RaisePropertyChanged("Message");
            }
        }

        /// <summary>
        /// The password setters only store the value and notify. Validation runs when a binding
        /// asks the indexer for the property name.
        /// </summary>
        public string Password1
        {
            get
            {
                return _Password1;
            }

            set
            {
                this._Password1 = value;
                RaisePropertyChanged("Password1");
            }
        }

        public string Password2
        {
            get
            {
                return _Password2;
            }

            set
            {
                this._Password2 = value;
                RaisePropertyChanged("Password2");
            }
        }

        public string Password3
        {
            get
            {
                return _Password3;
            }

            set
            {
                this._Password3 = value;
                RaisePropertyChanged("Password3");
            }
        }

        public string Password4
        {
            get
            {
                return _Password4;
            }

            set
            {
                this._Password4 = value;
                RaisePropertyChanged("Password4");
            }
        }

        public string PasswordRemote1
        {
            get
            {
                return _PasswordRemote1;
            }

            set
            {
                this._PasswordRemote1 = value;
                RaisePropertyChanged("PasswordRemote1");
            }
        }

        public string PasswordRemote2
        {
            get
            {
                return _PasswordRemote2;
            }

            set
            {
                this._PasswordRemote2 = value;
                RaisePropertyChanged("PasswordRemote2");
            }
        }

        public string PasswordRemote3
        {
            get
            {
                return _PasswordRemote3;
            }

            set
            {
                this._PasswordRemote3 = value;
                RaisePropertyChanged("PasswordRemote3");
            }
        }

        public string PasswordRemote4
        {
            get
            {
                return _PasswordRemote4;
            }

            set
            {
                this._PasswordRemote4 = value;
                RaisePropertyChanged("PasswordRemote4");
            }
        }

        /// <summary>
        /// Returns the list built by LoadLocalLevels, or null before that has run.
        /// </summary>
        public ObservableCollection<AccessLevelModel> Levels1
        {
            get
            {
                return _Levels1;
            }

            set
            {
                RaisePropertyChanged("Levels1");
            }
        }

        public ObservableCollection<AccessLevelModel> Levels2
        {
            get
            {
                return _Levels2;
            }

            set
            {
                RaisePropertyChanged("Levels2");
            }
        }

        public ObservableCollection<AccessLevelModel> Levels3
        {
            get
            {
                return _Levels3;
            }

            set
            {
                RaisePropertyChanged("Levels3");
            }
        }

        public ObservableCollection<AccessLevelModel> Levels4
        {
            get
            {
                return _Levels4;
            }

            set
            {
                RaisePropertyChanged("Levels4");
            }
        }

        /// <summary>
        /// Returns the list built by LoadRemoteLevels, or null when no remote entry has been
        /// loaded.
        /// </summary>
        public ObservableCollection<AccessLevelModel> LevelsRemote1
        {
            get
            {
                return _LevelsRemote1;
            }

            set
            {
                RaisePropertyChanged("LevelsRemote1");
            }
        }

        public ObservableCollection<AccessLevelModel> LevelsRemote2
        {
            get
            {
                return _LevelsRemote2;
            }

            set
            {
                RaisePropertyChanged("LevelsRemote2");
            }
        }

        public ObservableCollection<AccessLevelModel> LevelsRemote3
        {
            get
            {
                return _LevelsRemote3;
            }

            set
            {
                RaisePropertyChanged("LevelsRemote3");
            }
        }

        public ObservableCollection<AccessLevelModel> LevelsRemote4
        {
            get
            {
                return _LevelsRemote4;
            }

            set
            {
                RaisePropertyChanged("LevelsRemote4");
            }
        }

        /// <summary>
        /// Set by LoadPasswords to the list item whose Level matches the stored value, or to null
        /// when none matches.
        /// </summary>
        public AccessLevelModel SelectedLevel1
        {
            get
            {
                return _SelectedLevel1;
            }

            set
            {
                this._SelectedLevel1 = value;
                RaisePropertyChanged("SelectedLevel1");
            }
        }

        public AccessLevelModel SelectedLevel2
        {
            get
            {
                return _SelectedLevel2;
            }

            set
            {
                this._SelectedLevel2 = value;
                RaisePropertyChanged("SelectedLevel2");
            }
        }

        public AccessLevelModel SelectedLevel3
        {
            get
            {
                return _SelectedLevel3;
            }

            set
            {
                this._SelectedLevel3 = value;
                RaisePropertyChanged("SelectedLevel3");
            }
        }

        public AccessLevelModel SelectedLevel4
        {
            get
            {
                return _SelectedLevel4;
            }

            set
            {
                this._SelectedLevel4 = value;
                RaisePropertyChanged("SelectedLevel4");
            }
        }

        public AccessLevelModel SelectedLevelRemote1
        {
            get
            {
                return _SelectedLevelRemote1;
            }

            set
            {
                this._SelectedLevelRemote1 = value;
                RaisePropertyChanged("SelectedLevelRemote1");
            }
        }

        public AccessLevelModel SelectedLevelRemote2
        {
            get
            {
                return _SelectedLevelRemote2;
            }

            set
            {
                this._SelectedLevelRemote2 = value;
                RaisePropertyChanged("SelectedLevelRemote2");
            }
        }

        public AccessLevelModel SelectedLevelRemote3
        {
            get
            {
                return _SelectedLevelRemote3;
            }

            set
            {
                this._SelectedLevelRemote3 = value;
                RaisePropertyChanged("SelectedLevelRemote3");
            }
        }

        public AccessLevelModel SelectedLevelRemote4
        {
            get
            {
                return _SelectedLevelRemote4;
            }

            set
            {
                this._SelectedLevelRemote4 = value;
                RaisePropertyChanged("SelectedLevelRemote4");
            }
        }

        /// <summary>
        /// Only a true value switches the panels: the local panel is shown and the remote one
        /// hidden. Setting false changes only the flag, so the panels switch back only when
        /// OptionRemote is set true.
        /// </summary>
        public bool OptionLocal
        {
            get
            {
                return _OptionLocal;
            }

            set
            {
                _OptionLocal = value;

                if (value)
                {
                    this.VisibilityAccessLocal = System.Windows.Visibility.Visible;
                    this.VisibilityAccessRemote = System.Windows.Visibility.Collapsed;
                }

                RaisePropertyChanged("OptionLocal");
            }
        }

        /// <summary>
        /// Mirror of OptionLocal: true shows the remote panel and hides the local one, and false
        /// only stores the flag. The two flags are not kept opposite to each other here.
        /// </summary>
        public bool OptionRemote
        {
            get
            {
                return _OptionRemote;
            }

            set
            {
                _OptionRemote = value;

                if (value)
                {
                    this.VisibilityAccessLocal = System.Windows.Visibility.Collapsed;
                    this.VisibilityAccessRemote = System.Windows.Visibility.Visible;
                }

                RaisePropertyChanged("OptionRemote");
            }
        }

        /// <summary>
        /// Obtiene o establece <see cref="P:VisibilityError"/>.
        /// </summary>
        /// <value>El valor de la propiedad VisibilityError.</value>
        public System.Windows.Visibility VisibilityError
        {
            get
            {
                return _VisibilityError;
            }
            set
            {
                _VisibilityError = value;
                RaisePropertyChanged("VisibilityError");
            }
        }

        /// <summary>
        /// Obtiene o establece <see cref="P:VisibilityOk"/>.
        /// </summary>
        /// <value>El valor de la propiedad VisibilityOk.</value>
        public System.Windows.Visibility VisibilityOk
        {
            get
            {
                return _VisibilityOk;
            }
            set
            {
                _VisibilityOk = value;
                RaisePropertyChanged("VisibilityOk");
            }
        }

        /// <summary>
        /// Obtiene o establece <see cref="P:VisibilityCancel"/>.
        /// </summary>
        /// <value>El valor de la propiedad VisibilityCancel.</value>
        public System.Windows.Visibility VisibilityCancel
        {
            get
            {
                return _VisibilityCancel;
            }
            set
            {
                _VisibilityCancel = value;
                RaisePropertyChanged("VisibilityCancel");
            }
        }

        /// <summary>
        /// Obtiene o establece <see cref="P:VisibilityExit"/>.
        /// </summary>
        /// <value>El valor de la propiedad VisibilityExit.</value>
        public System.Windows.Visibility VisibilityExit
        {
            get
            {
                return _VisibilityExit;
            }
            set
            {
                _VisibilityExit = value;
                RaisePropertyChanged("VisibilityExit");
            }
        }

        /// <summary>
        /// Obtiene o establece <see cref="P:VisibilityOptions"/>.
        /// </summary>
        /// <value>El valor de la propiedad VisibilityOptions.</value>
        public System.Windows.Visibility VisibilityOptions
        {
            get
            {
                return _VisibilityOptions;
            }
            set
            {
                _VisibilityOptions = value;
                RaisePropertyChanged("VisibilityOptions");
            }
        }

        /// <summary>
        /// Obtiene o establece <see cref="P:VisibiliytProgress"/>.
        /// </summary>
        /// <value>El valor de la propiedad VisibiliytProgress.</value>
        public System.Windows.Visibility VisibiliytProgress
        {
            get
            {
                return _VisibiliytProgress;
            }
            set
            {
                _VisibiliytProgress = value;
                RaisePropertyChanged("VisibiliytProgress");
            }
        }

        /// <summary>
        /// Obtiene o establece <see cref="P:VisibilityResult"/>.
        /// </summary>
        /// <value>El valor de la propiedad VisibilityResult.</value>
        public System.Windows.Visibility VisibilityResult
        {
            get
            {
                return _VisibilityResult;
            }
            set
            {
                _VisibilityResult = value;
                RaisePropertyChanged("VisibilityResult");
            }
        }

        /// <summary>
        /// Outer access area. Shown when a read completes and hidden again when the upload starts.
        /// </summary>
        public Visibility VisibilityAccess
        {
            get
            {
                return _VisibilityAccess;
            }
            set
            {
                _VisibilityAccess = value;
                RaisePropertyChanged("VisibilityAccess");
            }
        }

        public Visibility VisibilityAccessLocal
        {
            get
            {
                return _VisibilityAccessLocal;
            }
            set
            {
                _VisibilityAccessLocal = value;
                RaisePropertyChanged("VisibilityAccessLocal");
            }
        }

        public Visibility VisibilityAccessRemote
        {
            get
            {
                return _VisibilityAccessRemote;
            }
            set
            {
                _VisibilityAccessRemote = value;
                RaisePropertyChanged("VisibilityAccessRemote");
            }
        }

        public Visibility VisibitiyRemoteOption
        {
            get
            {
                return _VisibitiyRemoteOption;
            }
            set
            {
                _VisibitiyRemoteOption = value;
                RaisePropertyChanged("VisibitiyRemoteOption");
            }
        }

        /// <summary>
        /// Obtiene o establece <see cref="P:IsSpin"/>.
        /// </summary>
        /// <value>El valor de la propiedad IsSpin.</value>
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

        #endregion

        #region Methods
        /// <summary>
        /// Starts the load by showing the spinner and message, mapping the business type to a group
        /// and queuing a read. With no configuration information, or with a missing start or size,
        /// the read is queued with start and size cleared. When both are known they are passed on
        /// and the model is built at once.
        /// </summary>
        private void InitData()
        {
            IsSpin = true;
            Message = Resources.MessageInitLoadConfig;
            // A, B, C, D and E map to the group with the same letter. Any other value falls back
            // to ConfigurationA.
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
                default:
                    _Group = DefinitionGroup.ConfigurationA;
                    break;
            }

            if (_EquipmentData.ConfigurationInformation != null)
            {
                // When the configuration start or size is unknown, the read is queued
                // without them; the description response then supplies both in CheckResponseInit,
                // which creates the configuration model there. In that path
                // _ConfigurationFileModel stays null until that response arrives.
                if (_EquipmentData.ConfigurationInformation.InitPosition == null || _EquipmentData.ConfigurationInformation.Size == null)
                {

                    lock (_Requests)
                    {

                        _Requests.ConfigurationInit = null;
                        _Requests.ConfigurationSize = null;
                        _Requests.IsRead = true;
                        // The count returned here is not stored. _TotalReadRequets is set only
                        // once CheckResponseInit queues the read with the start and size from the
                        // description response.
                        this._Requests.Add(_Group);
                    }

                }
                else
                {

                    lock (_Requests)
                    {
                        // IsRead true marks the queued group as a read; ChangeAccess sets it to
                        // false for the write.
                        _Requests.IsRead = true;
                        _Requests.ConfigurationInit = (uint?)_EquipmentData.ConfigurationInformation.InitPosition;
                        _Requests.ConfigurationSize = (uint?)_EquipmentData.ConfigurationInformation.Size;
                        // The model is sized from the known Size before the read is queued, so it
                        // already exists when the first block response arrives.
                        _ConfigurationFileModel = new ConfigurationFileModel((uint)_EquipmentData.ConfigurationInformation.Size, this._EquipmentData);

                        // The total is recorded first and the counter reset after it, so every
                        // response to this read is counted against this total.
                        _TotalReadRequets = this._Requests.Add(_Group);
                        _ReadRequets = 0;

                        // Same rounding as the init response path: the number of 64-byte blocks is
                        // the size divided by 64, plus one when a remainder is left. A size of 64
                        // gives 1, a size of 65 gives 2. The .Value throws if Size is null, which
                        // this branch only reaches when both InitPosition and Size are set.
                        _ConfigurationFileModel.ConfigurationBlock = (((_EquipmentData.ConfigurationInformation.Size - ((_EquipmentData.ConfigurationInformation.Size / 64) * 64)) > 0) ? 1 : 0) + (_EquipmentData.ConfigurationInformation.Size / 64).Value;
                    }
                }
            }
            else
            {

                // Same as the path with a missing start or size: with no configuration information
                // at all, start and size come from the description response.
                lock (_Requests)
                {

                    _Requests.ConfigurationInit = null;
                    _Requests.ConfigurationSize = null;
                    _Requests.IsRead = true;
                    this._Requests.Add(_Group);
                }
            }
        }

        /// <summary>
        /// Needs _ConfigurationFileModel, which is dereferenced at once, so it must run after a
        /// read has built the model. The access area and OK button are only made visible once the
        /// read completes.
        /// </summary>
        private void ChangeAccess()
        {
            // Only the first item flagged IsModbus, and its first Modbus model, is edited. If
            // either is missing, no local values reach the model but the upload still runs.
            var item = this._ConfigurationFileModel.ConfigurationItems.Where(x => x.IsModbus).FirstOrDefault();

            if (item != null)
            {
                ConfigurationFileItemModbusModel modbusModel = item.ConfigurationFileItemModbusModels.FirstOrDefault();

                if (modbusModel != null)
                {
                    // A null selection among SelectedLevel1 to SelectedLevel4 keeps the stored
                    // level; they are set by LoadPasswords only when a local item was found, and
                    // to null when the stored level is not among those offered.
                    modbusModel.FirstLevel = SelectedLevel1 != null ? SelectedLevel1.Level : modbusModel.FirstLevel;
                    modbusModel.SecondLevel = SelectedLevel2 != null ? SelectedLevel2.Level : modbusModel.SecondLevel;
                    modbusModel.ThirdLevel = SelectedLevel3 != null ? SelectedLevel3.Level : modbusModel.ThirdLevel;
                    modbusModel.FourthLevel = SelectedLevel4 != null ? SelectedLevel4.Level : modbusModel.FourthLevel;
                    // Passwords are copied as they stand. The indexer's validation only reports
                    // messages to bindings and does not block this copy.
                    modbusModel.FirstPassword = this._Password1;
                    modbusModel.SecondPassword = this._Password2;
                    modbusModel.ThirdPassword = this._Password3;
                    modbusModel.FourthPassword = this._Password4;
                }
            }

            // Remote values go back only when LoadPasswords found a remote entry and showed the
            // remote option.
            if (VisibitiyRemoteOption == Visibility.Visible)
            {
                var itemModbusRemote = this._ConfigurationFileModel.ConfigurationItems.Where(x => x.IsModbusRemote).FirstOrDefault();

                if (itemModbusRemote != null)
                {
                    // Same first-item, first-model rule as the local side, read from
                    // ConfigurationFileItemModbusRemoteModels into the shared
                    // ConfigurationFileItemModbusModel type.
                    ConfigurationFileItemModbusModel modbusRemoteModel = itemModbusRemote.ConfigurationFileItemModbusRemoteModels.FirstOrDefault();

                    if (modbusRemoteModel != null)
                    {
                        modbusRemoteModel.FirstLevel = SelectedLevelRemote1 != null ? SelectedLevelRemote1.Level : modbusRemoteModel.FirstLevel;
                        modbusRemoteModel.SecondLevel = SelectedLevelRemote2 != null ? SelectedLevelRemote2.Level : modbusRemoteModel.SecondLevel;
                        modbusRemoteModel.ThirdLevel = SelectedLevelRemote3 != null ? SelectedLevelRemote3.Level : modbusRemoteModel.ThirdLevel;
                        modbusRemoteModel.FourthLevel = SelectedLevelRemote4 != null ? SelectedLevelRemote4.Level : modbusRemoteModel.FourthLevel;
                        modbusRemoteModel.FirstPassword = this._PasswordRemote1;
                        modbusRemoteModel.SecondPassword = this._PasswordRemote2;
                        modbusRemoteModel.ThirdPassword = this._PasswordRemote3;
                        modbusRemoteModel.FourthPassword = this._PasswordRemote4;
                    }
                }
            }

            // Puts the window into its upload state: the access panels, OK, Cancel and options are
            // hidden, and progress and the spinner are shown.
            Message = Resources.MessageUploadConfiguration;
            VisibilityAccess = System.Windows.Visibility.Collapsed;
            VisibilityAccessLocal = System.Windows.Visibility.Collapsed;
            VisibilityAccessRemote = System.Windows.Visibility.Collapsed;
            VisibilityOk = System.Windows.Visibility.Collapsed;
            VisibilityCancel = System.Windows.Visibility.Collapsed;
            VisibiliytProgress = System.Windows.Visibility.Visible;
            VisibilityOptions = System.Windows.Visibility.Collapsed;
            IsSpin = true;
            // Both checksum calls run in this order after the edits above and before
            // StreamConfiguration is taken below.
            _ConfigurationFileModel.GenerateCheckSum();
            _ConfigurationFileModel.UpdataCheckSum();

            lock (_Requests)
            {
                // The stream and write mode are set under one lock together with the Add. The
                // write counter and error flag are reset before Add, so responses to this write
                // count from zero.
                _Requests.StreamConfiguration = _ConfigurationFileModel.StreamConfiguration;
                _Requests.IsRead = false;
                _WriteRequets = 0;
                _WriteError = false;
                // The write is queued under ConfigurationA whatever _Group was used for the read.
                // Its progress events come back through the ConfigurationA case of
                // SiComEngine_ProgressChanged.
                _TotalWriteRequets = this._Requests.Add(DefinitionGroup.ConfigurationA);
            }		

        }

        /// <summary>
        /// Rebuilds the four local lists, each with its own AccessLevelModel objects for levels 2,
        /// 3, 4 and 5. It then raises the notifications itself, because the backing fields were
        /// replaced directly rather than through the setters.
        /// </summary>
        private void LoadLocalLevels()
        {
            _Levels1 = new ObservableCollection<AccessLevelModel>();
            _Levels2 = new ObservableCollection<AccessLevelModel>();
            _Levels3 = new ObservableCollection<AccessLevelModel>();
            _Levels4 = new ObservableCollection<AccessLevelModel>();

            // i runs from 2 to 5, giving four entries per list. A stored level outside that range
            // finds no match in LoadPasswords.
            for (int i = 2; i < 6; i++)
            {
                _Levels1.Add(new AccessLevelModel((byte)i));
                _Levels2.Add(new AccessLevelModel((byte)i));
                _Levels3.Add(new AccessLevelModel((byte)i));
                _Levels4.Add(new AccessLevelModel((byte)i));
            }

            RaisePropertyChanged("Levels1");
            RaisePropertyChanged("Levels2");
            RaisePropertyChanged("Levels3");
            RaisePropertyChanged("Levels4");
        }

        /// <summary>
        /// Same as LoadLocalLevels, but for the four remote lists.
        /// </summary>
        private void LoadRemoteLevels()
        {
            _LevelsRemote1 = new ObservableCollection<AccessLevelModel>();
            _LevelsRemote2 = new ObservableCollection<AccessLevelModel>();
            _LevelsRemote3 = new ObservableCollection<AccessLevelModel>();
            _LevelsRemote4 = new ObservableCollection<AccessLevelModel>();

            for (int i = 2; i < 6; i++)
            {
                _LevelsRemote1.Add(new AccessLevelModel((byte)i));
                _LevelsRemote2.Add(new AccessLevelModel((byte)i));
                _LevelsRemote3.Add(new AccessLevelModel((byte)i));
                _LevelsRemote4.Add(new AccessLevelModel((byte)i));
            }

            RaisePropertyChanged("LevelsRemote1");
            RaisePropertyChanged("LevelsRemote2");
            RaisePropertyChanged("LevelsRemote3");
            RaisePropertyChanged("LevelsRemote4");
        }

        /// <summary>
        /// Fills the editable properties from the read model. The local and remote entries are
        /// looked up separately. A side with no entry keeps its earlier property values, and its
        /// level lists stay null.
        /// </summary>
        private void LoadPasswords()
        {
            var item = this._ConfigurationFileModel.ConfigurationItems.Where(x => x.IsModbus).FirstOrDefault();

            if (item != null)
            {
                var matchLocalModbus = item.ConfigurationFileItemModbusModels.FirstOrDefault();

                if (matchLocalModbus != null)
                {
                    Password1 = matchLocalModbus.FirstPassword;
                    Password2 = matchLocalModbus.SecondPassword;
                    Password3 = matchLocalModbus.ThirdPassword;
                    Password4 = matchLocalModbus.FourthPassword;

                    // Whenever a local entry is found, the remote passwords get a fixed
                    // four-character default, which passes validation. A remote entry found below
                    // overwrites them.
                    PasswordRemote1 = "0000";
                    PasswordRemote2 = "0000";
                    PasswordRemote3 = "0000";
                    PasswordRemote4 = "0000";

                    // The lists must exist before the selections below, which search them.
                    this.LoadLocalLevels();

                    // The match is on Level. With lists holding 2 to 5, a stored level of 7 gives
                    // a null selection.
                    SelectedLevel1 = this._Levels1.Where(x => x.Level == matchLocalModbus.FirstLevel).FirstOrDefault();
                    SelectedLevel2 = this._Levels2.Where(x => x.Level == matchLocalModbus.SecondLevel).FirstOrDefault();
                    SelectedLevel3 = this._Levels3.Where(x => x.Level == matchLocalModbus.ThirdLevel).FirstOrDefault();
                    SelectedLevel4 = this._Levels4.Where(x => x.Level == matchLocalModbus.FourthLevel).FirstOrDefault();
                }
            }

            var itemRemote = this._ConfigurationFileModel.ConfigurationItems.Where(x => x.IsModbusRemote).FirstOrDefault();

            if (itemRemote != null)
            {
                var matchRemoteModbus = itemRemote.ConfigurationFileItemModbusRemoteModels.FirstOrDefault();

                if (matchRemoteModbus != null)
                {
                    PasswordRemote1 = matchRemoteModbus.FirstPassword;
                    PasswordRemote2 = matchRemoteModbus.SecondPassword;
                    PasswordRemote3 = matchRemoteModbus.ThirdPassword;
                    PasswordRemote4 = matchRemoteModbus.FourthPassword;

                    LoadRemoteLevels();

                    SelectedLevelRemote1 = this._LevelsRemote1.Where(x => x.Level == matchRemoteModbus.FirstLevel).FirstOrDefault();
                    SelectedLevelRemote2 = this._LevelsRemote2.Where(x => x.Level == matchRemoteModbus.SecondLevel).FirstOrDefault();
                    SelectedLevelRemote3 = this._LevelsRemote3.Where(x => x.Level == matchRemoteModbus.ThirdLevel).FirstOrDefault();
                    SelectedLevelRemote4 = this._LevelsRemote4.Where(x => x.Level == matchRemoteModbus.FourthLevel).FirstOrDefault();
                    // This is the only place the remote option becomes visible, and ChangeAccess
                    // writes remote values only after that has happened.
                    VisibitiyRemoteOption = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Routes a progress event by package name. The init package goes to CheckResponseInit, a
        /// configuration read to CheckResponseRead and a configuration write to CheckResponseWrite.
        /// Other names are ignored, and each name is built from General identifiers joined by
        /// SeparatorForName.
        /// </summary>
        private void LoadConfiguration(string responseName, string responsePackageName, int? position, CommandResponses responses, bool error)
        {
            if (responsePackageName == General.IdentifierPackageInitConfiguration)
            {
                CheckResponseInit(responseName, responses, error);
            }

            if (responsePackageName == General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfiguration)
            {
                CheckResponseRead(responseName, position, responses, error);
            }

            if (responsePackageName == General.IdentifierWrite + General.SeparatorForName + General.IdentifierPackageConfiguration)
            {
                CheckResponseWrite(responseName, error);
            }
        }

        /// <summary>
        /// Handles the answer to a read queued without start or size. An error ends the load with
        /// the download error message and the exit button. On the description response it takes
        /// start and size, builds the model and queues the full read.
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
            }
            else
            {
                if (!_ReadError)
                {
                    if (responseName == General.RequestConfigurationDescription)
                    {
                        // The response is looked up by name. If it is absent, nothing is queued
                        // and the window keeps waiting with the spinner on.
                        var response = responses.Where(x => x.Name == responseName).FirstOrDefault();

                        if (response != null)
                        {
                            lock (_Requests)
                            {
                                _Requests.IsRead = true;
                                // Index 0 is used as the start and index 1 as the size, so the
                                // list needs at least two values.
                                _Requests.ConfigurationInit = response.DataListUint32[0];
                                _Requests.ConfigurationSize = response.DataListUint32[1];
                                _ConfigurationFileModel = new ConfigurationFileModel(response.DataListUint32[1], this._EquipmentData);                        
                                // As in InitData, the count returned by this Add becomes the
                                // target that CheckResponseRead waits for, and the counter is
                                // reset to match.
                                _TotalReadRequets = this._Requests.Add(_Group);
                                _ReadRequets = 0;
                                // Same rounding as in InitData, in uint arithmetic. For a size of
                                // 130, 130 / 64 is 2 with 2 left over, giving 3 blocks; a size of
                                // 128 gives 2.
                                _ConfigurationFileModel.ConfigurationBlock = (((response.DataListUint32[1] - ((response.DataListUint32[1] / 64) * 64)) > 0) ? 1 : 0) + (int)(response.DataListUint32[1] / 64);
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Counts read responses and loads each configuration block into the model. An error ends
        /// the load with the download error message and does not advance the counter.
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
            }
            else
            {
                if (!_ReadError)
                {
                    // Both RequestConfigurationInit responses and configuration read responses
                    // count toward the total returned by Add.
                    if (responseName == General.RequestConfigurationInit)
                    {
                        this._ReadRequets++;
                    }

                    if (responseName == General.IdentifierRead + General.SeparatorForName + General.RequestConfiguration)
                    {
                        this._ReadRequets++;
                        CommandResponse response = null;

                        // The list searched depends on _Group, so a block is found only in the
                        // list for the group that was read. A read response with no block at that
                        // position still counts but loads nothing.
                        switch (_Group)
                        {
                            case DefinitionGroup.ConfigurationA:
                                response = responses.ResponseConfigurationA.Where(x => x.Position == position).FirstOrDefault();
                                break;
                            case DefinitionGroup.ConfigurationB:
                                response = responses.ResponseConfigurationB.Where(x => x.Position == position).FirstOrDefault();
                                break;
                            case DefinitionGroup.ConfigurationC:
                                response = responses.ResponseConfigurationC.Where(x => x.Position == position).FirstOrDefault();
                                break;
                            case DefinitionGroup.ConfigurationD:
                                response = responses.ResponseConfigurationD.Where(x => x.Position == position).FirstOrDefault();
                                break;
                            case DefinitionGroup.ConfigurationE:
                                response = responses.ResponseConfigurationE.Where(x => x.Position == position).FirstOrDefault();
                                break;
                        }

                        if (response != null)
                        {
                            // The block's data is placed in the model at the position the response
                            // carries.
                            this._ConfigurationFileModel.LoadDataConfigurationStream(response.DataConfiguration.Data, (int)position);
                        }
                    }

                    // When the counter reaches the total, the edit state is shown: options, the
                    // access area, the local panel, OK and Cancel, with progress and the spinner
                    // turned off. The counter goes back to 0 after the match.
                    if (this._TotalReadRequets == this._ReadRequets)
                    {
                        this.VisibilityOptions = Visibility.Visible;
                        // Passwords and levels are loaded before the access area is made visible,
                        // so the bound fields already hold the read values when they appear.
                        this.LoadPasswords();
                        this.VisibiliytProgress = Visibility.Collapsed;
                        this.IsSpin = false;
                        this.VisibilityAccess = Visibility.Visible;
                        this.VisibilityAccessLocal = Visibility.Visible;
                        this._ReadRequets = 0;
                        this.VisibilityCancel = System.Windows.Visibility.Visible;
                        this.VisibilityOk = System.Windows.Visibility.Visible;
                    }
                }

            }
        }

        /// <summary>
        /// Counts write and write-confirm responses toward the total from ChangeAccess. A response
        /// flagged as an error still counts when its name matches, and it marks the whole upload as
        /// failed. At the total, the spinner stops and the success or error message is shown with
        /// the exit button.
        /// </summary>
        private void CheckResponseWrite(string responseName, bool error)
        {
            if (error)
            {
                this._WriteError = true;
            }

            if (responseName == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWrite)
            {
                // Before ChangeAccess, null + 1 stays null, so nothing is counted. After
                // ChangeAccess sets 0, the first matching response makes it 1.
                this._WriteRequets = this._WriteRequets + 1;
            }

            if (responseName == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWriteConfirm)
            {
                this._WriteRequets = this._WriteRequets + 1;
            }

            if (this._WriteRequets != null)
            {
                // If Add returned 4, the result shows on the fourth counted response, whatever mix
                // of write and confirm responses made it up.
                if (this._TotalWriteRequets == this._WriteRequets)
                {
                    if (this._WriteError)
                    {
                        IsSpin = false;
                        VisibiliytProgress = System.Windows.Visibility.Collapsed;
                        Message = Resources.MessageUploadConfigurationError;
                        VisibilityResult = Visibility.Visible;
                        VisibilityExit = Visibility.Visible;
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
        /// The args are cast to SIComEngineProgressChangedEventArgs, so any other
        /// ProgressChangedEventArgs would throw InvalidCastException. Events for groups A to E are
        /// all forwarded without a check against _Group, and other groups are ignored.
        /// </summary>
        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            SIComEngineProgressChangedEventArgs arg = (SIComEngineProgressChangedEventArgs)e;
            switch (arg.Group)
            {
                case DefinitionGroup.ConfigurationA:
                    LoadConfiguration(arg.ResponseName, arg.ResponsePackageName, arg.Position, arg.Responses, arg.Error);
                    break;
                case DefinitionGroup.ConfigurationB:
                    LoadConfiguration(arg.ResponseName, arg.ResponsePackageName, arg.Position, arg.Responses, arg.Error);
                    break;
                case DefinitionGroup.ConfigurationC:
                    LoadConfiguration(arg.ResponseName, arg.ResponsePackageName, arg.Position, arg.Responses, arg.Error);
                    break;
                case DefinitionGroup.ConfigurationD:
                    LoadConfiguration(arg.ResponseName, arg.ResponsePackageName, arg.Position, arg.Responses, arg.Error);
                    break;
                case DefinitionGroup.ConfigurationE:
                    LoadConfiguration(arg.ResponseName, arg.ResponsePackageName, arg.Position, arg.Responses, arg.Error);
                    break;
            }
        }

        /// <summary>
        /// Only hides the error area; the spinner, message and buttons stay as they are.
        /// </summary>
        private void SiComEngine_EngineError(object sender, SIComEngineErrorEventArgs e)
        {
            this.VisibilityError = Visibility.Collapsed;
        }
        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// There is no object-level error; messages come only per property through the indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Maps each of the eight password property names to its validator. Any other name returns
        /// null, which bindings take as no error.
        /// </summary>
        public string this[string columnName]
        {
            get 
            {
                string result = null;

                switch (columnName)
                {
                    case "Password1":
                        result = this.ValidatePassword1();
                        break;
                    case "Password2":
                        result = this.ValidatePassword2();
                        break;
                    case "Password3":
                        result = this.ValidatePassword3();
                        break;
                    case "Password4":
                        result = this.ValidatePassword4();
                        break;
                    case "PasswordRemote1":
                        result = this.ValidateRemotePassword1();
                        break;
                    case "PasswordRemote2":
                        result = this.ValidateRemotePassword2();
                        break;
                    case "PasswordRemote3":
                        result = this.ValidateRemotePassword3();
                        break;
                    case "PasswordRemote4":
                        result = this.ValidateRemotePassword4();
                        break;
                    default:
                        result = null;
                        break;
                }

                return result;
            }
        }
        #endregion

        /// <summary>
        /// Rule shared by all eight validators: null, empty or whitespace-only gives
        /// ValidateNotPasswordTip, any other length than exactly 4 gives ValidateLengthPasswordTip,
        /// and otherwise null. "12" and "12345" get the length message, four spaces get the
        /// not-password message, and "1234" passes.
        /// </summary>
        private string ValidatePassword1()
        {
            string result = null;

            if (string.IsNullOrWhiteSpace(this._Password1))
            {
                result = Resources.ValidateNotPasswordTip;
            }
            else if (this._Password1.Length > 4 || this._Password1.Length < 4)
            {
                result = Resources.ValidateLengthPasswordTip;
            }

            return result;
        }

        /// <summary>
        /// Same rule as ValidatePassword1, applied to _Password2.
        /// </summary>
        private string ValidatePassword2()
        {

            string result = null;

            if (string.IsNullOrWhiteSpace(this._Password2))
            {
                result = Resources.ValidateNotPasswordTip;
            }
            else if (this._Password2.Length > 4 || this._Password2.Length < 4)
            {
                result = Resources.ValidateLengthPasswordTip;
            }

            return result;
        }

        /// <summary>
        /// Same rule as ValidatePassword1, applied to _Password3.
        /// </summary>
        private string ValidatePassword3()
        {

            string result = null;

            if (string.IsNullOrWhiteSpace(this._Password3))
            {
                result = Resources.ValidateNotPasswordTip;
            }
            else if (this._Password3.Length > 4 || this._Password3.Length < 4)
            {
                result = Resources.ValidateLengthPasswordTip;
            }

            return result;
        }

        /// <summary>
        /// Same rule as ValidatePassword1, applied to _Password4.
        /// </summary>
        private string ValidatePassword4()
        {
            string result = null;

            if (string.IsNullOrWhiteSpace(this._Password4))
            {
                result = Resources.ValidateNotPasswordTip;
            }
            else if (this._Password4.Length > 4 || this._Password4.Length < 4)
            {
                result = Resources.ValidateLengthPasswordTip;
            }

            return result;
        }

        /// <summary>
        /// Same rule, applied to _PasswordRemote1. It also checks the fixed default that
        /// LoadPasswords sets, which is four characters long and so passes.
        /// </summary>
        private string ValidateRemotePassword1()
        {
            string result = null;

            if (string.IsNullOrWhiteSpace(this._PasswordRemote1))
            {
                result = Resources.ValidateNotPasswordTip;
            }
            else if (this._PasswordRemote1.Length > 4 || this._PasswordRemote1.Length < 4)
            {
                result = Resources.ValidateLengthPasswordTip;
            }

            return result;
        }

        /// <summary>
        /// Same rule, applied to _PasswordRemote2.
        /// </summary>
        private string ValidateRemotePassword2()
        {
            string result = null;

            if (string.IsNullOrWhiteSpace(this._PasswordRemote2))
            {
                result = Resources.ValidateNotPasswordTip;
            }
            else if (this._PasswordRemote2.Length > 4 || this._PasswordRemote2.Length < 4)
            {
                result = Resources.ValidateLengthPasswordTip;
            }

            return result;
        }

        /// <summary>
        /// Same rule, applied to _PasswordRemote3.
        /// </summary>
        private string ValidateRemotePassword3()
        {

            string result = null;

            if (string.IsNullOrWhiteSpace(this._PasswordRemote3))
            {
                result = Resources.ValidateNotPasswordTip;
            }
            else if (this._PasswordRemote3.Length > 4 || this._PasswordRemote3.Length < 4)
            {
                result = Resources.ValidateLengthPasswordTip;
            }

            return result;
        }

        /// <summary>
        /// Same rule, applied to _PasswordRemote4.
        /// </summary>
        private string ValidateRemotePassword4()
        {
            string result = null;

            if (string.IsNullOrWhiteSpace(this._PasswordRemote4))
            {
                result = Resources.ValidateNotPasswordTip;
            }
            else if (this._PasswordRemote4.Length > 4 || this._PasswordRemote4.Length < 4)
            {
                result = Resources.ValidateLengthPasswordTip;
            }

            return result;
        }
    }
}
