/*
 * Drives a window that identifies a piece of equipment by reading its dog tags through the DogTags
 * engine, over either a serial RTU link or TCP. Each constructor resets the state, builds an
 * engine from the App's ModelConfiguration, subscribes to the engine's three events, reads a
 * timeout from the user settings and starts an asynchronous read tagged with a new GUID. Progress
 * events add rows to Results. Completion copies the identification data into the read-only
 * properties, and completion, error and cancel each stop the spinner and dispose the engine.
 */
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// DogTagsWindow ViewModel
    /// </summary>
    public class DogTagsWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="password">Equipment password</param>
        /// <param name="port">Serial port</param>
        /// <param name="speed">Serial port speed</param>
        /// <param name="address"> Equipment address</param>
        /// <param name="userSettingHelper">User settings</param>
        public DogTagsWindowViewModel(string password, string port, string speed, string address, UserSettingHelper userSettingHelper)
        {
            // Stays null unless a completed read reports an equipment version id; IsSpin keeps the
            // busy indicator running until an event or a cancel clears it.
            this.ProductionEquipmentVersionId = null;
            this.IsFinishSuccessful = false;
            this.IsSpin = true;
            // The same GUID string is passed to DogTagsAsync and later to CancelAsync, so a cancel
            // targets only this read.
            _TaskId = System.Guid.NewGuid().ToString();
            _Results = new ObservableCollection<DogTagResultModel>();

            // The cast to App means this view model only works when Application.Current is this
            // application's App instance.
            _DogTags = new DogTags(((App)Application.Current).ModelConfiguration.Flavour, password, Dalnonia.SICom.Presentation.Properties.Settings.Default.DefaultLanguage, ((App)Application.Current).ModelConfiguration.EnabledLog, ((App)Application.Current).ModelConfiguration.PathLog);
            // The handlers are attached before DogTagsAsync is called, so every event raised by
            // the read reaches this view model.
            _DogTags.IdentifyCompleted += DogTags_IdentifyCompleted;
            _DogTags.IdentifyError += new DogTagsErrorEventHandler(DogTags_IdentifyError);
            _DogTags.ProgressChanged += new Dalnonia.SICom.App.Engine.ProgressChangedEventHandler(DogTags_ProgressChanged);

            // If the DefaultTimeoutGlobalRTU key is missing or its value is not an integer, this
            // line throws and no read is started.
            int time = int.Parse(userSettingHelper.UserSettings.Where(y => y.Key == "DefaultTimeoutGlobalRTU").FirstOrDefault().Value);
            // The RTU port configuration from the user settings is appended directly to the port
            // name; speed and address are passed through unchanged.
            _DogTags.DogTagsAsync(port + userSettingHelper.PortConfigRTU, speed, address, time, _TaskId);
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="password">Equipment password</param>
        public DogTagsWindowViewModel(string password, string ip, int tcpPort, string address, UserSettingHelper userSettingHelper)
        {
            // Initialize the model in novel
            this.ProductionEquipmentVersionId = null;
            this.IsFinishSuccessful = false;
            this.IsSpin = true;
            _TaskId = System.Guid.NewGuid().ToString();
            _Results = new ObservableCollection<DogTagResultModel>();

            // Create the instance of management of dogtags
            _DogTags = new DogTags(((App)Application.Current).ModelConfiguration.Flavour, password, Dalnonia.SICom.Presentation.Properties.Settings.Default.DefaultLanguage, ((App)Application.Current).ModelConfiguration.EnabledLog, ((App)Application.Current).ModelConfiguration.PathLog);
            _DogTags.IdentifyCompleted += DogTags_IdentifyCompleted;
            _DogTags.IdentifyError += new DogTagsErrorEventHandler(DogTags_IdentifyError);
            _DogTags.ProgressChanged += new Dalnonia.SICom.App.Engine.ProgressChangedEventHandler(DogTags_ProgressChanged);

            // Over TCP the timeout comes from the DefaultTimeoutGlobalTCP key, with the same
            // throwing behaviour when that key is absent or not numeric.
            int time = int.Parse(userSettingHelper.UserSettings.Where(y => y.Key == "DefaultTimeoutGlobalTCP").FirstOrDefault().Value);
            _DogTags.DogTagsAsync(ip, tcpPort, address, time, _TaskId);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="password">Equipment password</param>
        public DogTagsWindowViewModel(string password, string ip, int tcpPort, string address, UserSettingHelper userSettingHelper, bool isTcp)
        {
            // Initialize the model in novel
            this.ProductionEquipmentVersionId = null;
            this.IsFinishSuccessful = false;
            this.IsSpin = true;
            _TaskId = System.Guid.NewGuid().ToString();
            _Results = new ObservableCollection<DogTagResultModel>();

            // Create the instance of management of dogtags
            _DogTags = new DogTags(((App)Application.Current).ModelConfiguration.Flavour, password, Dalnonia.SICom.Presentation.Properties.Settings.Default.DefaultLanguage, ((App)Application.Current).ModelConfiguration.EnabledLog, ((App)Application.Current).ModelConfiguration.PathLog, isTcp);
            _DogTags.IdentifyCompleted += DogTags_IdentifyCompleted;
            _DogTags.IdentifyError += new DogTagsErrorEventHandler(DogTags_IdentifyError);
            _DogTags.ProgressChanged += new Dalnonia.SICom.App.Engine.ProgressChangedEventHandler(DogTags_ProgressChanged);

            // The TCP timeout key is read whatever the value of isTcp.
            int time = int.Parse(userSettingHelper.UserSettings.Where(y => y.Key == "DefaultTimeoutGlobalTCP").FirstOrDefault().Value);
            _DogTags.DogTagsAsync(ip, tcpPort, address, time, _TaskId);
        }

        #region Properties

        /// <summary>
        /// Cancel Command-Button
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                // The command is built on the first get, and every later get returns that same
                // instance.
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param => this.CancelDogTag());
                }

                return _CancelCommand;
            }
        }

        /// <summary>
        /// Boolean is spin
        /// </summary>
        public bool IsSpin
        {
            get
            {
                return _IsSpin;
            }
            set
            {
                _IsSpin = value;
                // This raises the notification so that a bound spinner stops or starts when the
                // value changes.
                this.RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Dog tag results
        /// </summary>
        public ObservableCollection<DogTagResultModel> Results
        {
            get
            {
                return _Results;
            }
            set
            {
                // Replacing the whole collection needs this notification; adding items is already
                // announced by the ObservableCollection.
                _Results = value;
                this.RaisePropertyChanged("Results");
            }
        }

        /// <summary>
        /// Production Equipment VersionId
        /// </summary>
        public int? ProductionEquipmentVersionId { private set; get; }

        /// <summary>
        /// Equipment Model
        /// </summary>
        public string Model { private set; get; }

        /// <summary>
        /// Equipment type
        /// </summary>
        public string EquipmentName { private set; get; }

        /// <summary>
        /// Equipment version description
        /// </summary>
        public string EquipmentVersionDescription { private set; get; }

        /// <summary>
        /// Equipment version description
        /// </summary>
        public string EquipmentMainVersionDescription { private set; get; }

        /// <summary>
        /// Boolean is finish successful
        /// </summary>
        public bool IsFinishSuccessful { private set; get; }

        /// <summary>
        /// Equipment Baudrate
        /// </summary>
        public string Baudrate { private set; get; }

        /// <summary>
        /// Visibility the Ok button
        /// </summary>
        public Visibility VisibilityOk
        {
            get
            {
                return _VisibilityOk;
            }
            set
            {
                _VisibilityOk = value;
                this.RaisePropertyChanged("VisibilityOk");
            }
        }

        /// <summary>
        /// Visibility the Cancel button
        /// </summary>
        public Visibility VisibilityCancel
        {
            get
            {
                return _VisibilityCancel;
            }
            set
            {
                _VisibilityCancel = value;
                this.RaisePropertyChanged("VisibilityCancel");
            }
        }
        /// <summary>
        /// Wifi Type
        /// </summary>
        public bool WifiTypeDirty
        {
            get
            {
                return _WifiTypeDirty;
            }
            // Unlike IsSpin, this setter raises no change notification, so bindings only see the
            // value copied at completion if they read it again.
            set
            {
                _WifiTypeDirty = value;
            }
        }

        public int IdentificationType
        {
            get { return _IdentificationType; }
            // This is also set without notification, from the engine at the end of
            // DogTags_IdentifyCompleted.
            set { _IdentificationType = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method to cancel the dog tags
        /// </summary>
        private void CancelDogTag()
        {
            // The Ok button is shown but the Cancel button's visibility is left unchanged.
            this.IsSpin = false;
            this.VisibilityOk = Visibility.Visible;

            // The cancel request is sent before Dispose, while the engine instance is still
            // usable.
            _DogTags.CancelAsync(_TaskId);
            _DogTags.Dispose();
        }

        /// <summary>
        /// Method to end the reading of dog tags
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DogTags_IdentifyCompleted(object sender, DogTagsCompletedEventArgs e)
        {

            // The spinner stops on both the success branch and the failure branch.
            this.IsSpin = false;

            if (e.IsFinishSuccessful)
            {
                // A read can finish successfully without a version id. In that case only Baudrate
                // is filled in and IsFinishSuccessful stays false. For example, with
                // IsFinishSuccessful true and EquipmentVersionId null,
                // ProductionEquipmentVersionId keeps its constructor value of null.
                if (e.EquipmentVersionId != null)
                {
                    this.Model = e.Model;
                    this.ProductionEquipmentVersionId = e.EquipmentVersionId;
                    this.EquipmentName = e.Equipment;
                    // Both descriptions are taken from the engine's properties rather than from
                    // the event args, so they are read before Dispose on the next lines.
                    this.EquipmentMainVersionDescription = _DogTags.EquipmentMainVersionDescription;
                    this.EquipmentVersionDescription = _DogTags.EquipmentVersionDescription;
                    this.IsFinishSuccessful = true;
                }
                this.Baudrate = e.Baudrate;
                _DogTags.Dispose();
                // On success only Cancel is hidden, and VisibilityOk keeps whatever value it
                // already had.
                this.VisibilityCancel = Visibility.Collapsed;
            }
            else
            {
                // On failure Ok is shown and Cancel hidden, so the user can only close the window.
                _DogTags.Dispose();
                this.VisibilityOk = Visibility.Visible;
                this.VisibilityCancel = Visibility.Collapsed;
            }

            // These two values are copied after either branch, so they are set whether or not the
            // read succeeded.
            this.WifiTypeDirty = _DogTags.WifiTypeDirty;
            this.IdentificationType = _DogTags.IdentificationType;
        }

        /// <summary>
        /// Method to manage the error in reading of dog tags
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DogTags_IdentifyError(object sender, DogTagsErrorEventArgs e)
        {
            // Unlike a failed completion, an error leaves the Cancel button's visibility
            // unchanged.
            this.IsSpin = false;
            this.VisibilityOk = Visibility.Visible;
            _DogTags.Dispose();
        }

        /// <summary>
        /// Method that manages the progress bar
        /// </summary>
        /// <param name="e"></param>
        private void DogTags_ProgressChanged(ProgressChangedEventArgs e)
        {

            // The handler expects the DogTags subtype. With any other args, the cast gives null
            // and the next line throws a NullReferenceException.
            DogTagsProgressChangedEventArgs eventArgs = e as DogTagsProgressChangedEventArgs;

            // Each progress event becomes one result row holding its error flag and message, in
            // the order the events arrive.
            DogTagResultModel resultModel = new DogTagResultModel(eventArgs.Error, eventArgs.Message);
            _Results.Add(resultModel);
            // The collection already announces the added item, so this raises an extra
            // notification for the Results property as a whole.
            this.RaisePropertyChanged("Results");
        }
        #endregion

        #region Variables
        private RelayCommand _CancelCommand;
        private DogTags _DogTags;
        private bool _IsSpin = false;
        /// <summary>
        /// Ok starts hidden and is only shown by a cancel, an error or a failed completion.
        /// </summary>
        private Visibility _VisibilityOk = Visibility.Collapsed;
        /// <summary>
        /// This is left at the enum default, which is Visibility.Visible, so Cancel is shown while
        /// a read runs.
        /// </summary>
        private Visibility _VisibilityCancel;
        private ObservableCollection<DogTagResultModel> _Results;
        private string _TaskId;
        private bool _WifiTypeDirty;
        private int _IdentificationType;
        #endregion
    }
}
