/*
 * A WPF view model for one configuration item that owns a list of 104 measurement sub-item view
 * models, filled either from a saved file model (offline) or from successive equipment responses
 * (online). Property setters raise change notifications so bound views follow the spinner, the
 * content and error panels, the progress and error texts and the status image. LoadProgress puts
 * the item into a busy state before a request, and LoadRead, LoadWrite,
 * NotLoadDefaultConfiguration or LoadConfigurationItemError later stop the spinner. Every sub-item
 * created here has its user-update and dropdown events wired to private handlers, which update
 * local state and re-raise the item's own events to the owner. Closing is not done here: the close
 * command raises ConfigurationAtomItemListClose with the item id.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.File;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ConfigurationAtomItem104MeasurementsBusinessGViewModel : ViewModelBase
    {
        #region Declare and Initialise Variables
        /// <summary>
        /// Never used directly by this class; it is passed unchanged to every sub-item view model
        /// created here.
        /// </summary>
        private object _Parent;
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Stays hidden until a sub-item reports a user update; nothing in this class hides it
        /// again.
        /// </summary>
        private Visibility _VisibilityStatus = Visibility.Hidden;
        /// <summary>
        /// True from construction, so the spinner shows until one of the completing methods sets it
        /// to false.
        /// </summary>
        private bool _IsSpin = true;
        private Visibility _VisibilityConfigurationItem = Visibility.Collapsed;
        private Visibility _VisibilityConfigurationItemError = Visibility.Collapsed;
        private ObservableCollection<ConfigurationAtomSubItem104MeasurementsBusinessGViewModel> _ConfigurationAtomSubItem104;

        private bool _IsExpanded = true;
        /// <summary>
        /// Set to false while any sub-item dropdown is open and back to true when it closes.
        /// </summary>
        private bool _Fix = true;
        private Boolean _Offline;

        private string _MessageProgress;
        /// <summary>
        /// Backing field of MessageError; assigning the field directly skips the change
        /// notification.
        /// </summary>
        public string _MessageError;

        private int _AmountErrors;
        /// <summary>
        /// Recomputed only when a sub-item reports a user update; it is not reset when sub-items
        /// are reloaded.
        /// </summary>
        private int _AmountUserUpdates;

        private string _ImageStatus;
        private string _ImageToolTip;

        /// <summary>
        /// Counts responses that LoadRead has handled without error. It selects a 16-slot block for
        /// Position104 and limits sub-item creation to the first four responses.
        /// </summary>
        private Int32 _PositionIterator;
        #endregion

        # region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurationAtomItem104MeasurementsBusinessGViewModel(EquipmentData equpimentData, ConfigurationAtomItem configurationAtomItem, Boolean offline, object parent)
        {
            _Parent = parent;
            _Offline = offline;
            _EquipmentData = equpimentData;
            // Copied once from the configuration item and never changed afterwards.
            Position = configurationAtomItem.Position;
            // Starts with the same progress text that LoadWrite and NotLoadDefaultConfiguration
            // restore.
            MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            SelectedConfigurationAtomItem = configurationAtomItem;
        }
        #endregion

        #region Properties                        
        public bool IsSpin {
            get { return _IsSpin; }
            set {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        public Visibility VisibilityConfigurationItem {
            get { return _VisibilityConfigurationItem; }
            set {
                _VisibilityConfigurationItem = value;
                RaisePropertyChanged("VisibilityConfigurationItem");
            }
        }

        public Visibility VisibilityConfigurationItemError {
            get { return _VisibilityConfigurationItemError; }
            set {
                _VisibilityConfigurationItemError = value;
                RaisePropertyChanged("VisibilityConfigurationItemError");
            }
        }

        public Visibility VisibilityStatus {
            get { return _VisibilityStatus; }
            set {
                _VisibilityStatus = value;
                RaisePropertyChanged("VisibilityStatus");
            }
        }

        public Boolean IsExpanded {
            get { return _IsExpanded; }
            set {
                _IsExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        public Boolean Fix {
            get {return _Fix; }
            set {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }
        /// <summary>
        /// Set only by the constructor. It supplies the parent item for new sub-items, the type
        /// check in LoadWrite and the user-update handler, and the id sent on close.
        /// </summary>
        public ConfigurationAtomItem SelectedConfigurationAtomItem { get; private set; }

        public Boolean IsLoaded { get; set; }

        /// <summary>
        /// Set to true by the sub-item user-update handler; nothing in this class sets it back to
        /// false.
        /// </summary>
        public Boolean UserUpdated { get; set; }

        /// <summary>
        /// LoadRead creates the list through this setter, so bindings receive the new collection.
        /// The offline loader assigns the field directly and raises no notification.
        /// </summary>
        public ObservableCollection<ConfigurationAtomSubItem104MeasurementsBusinessGViewModel> ConfigurationAtomSubItemList104MeasurementsBusinessG {
            get { return _ConfigurationAtomSubItem104; }
            set
            {
                _ConfigurationAtomSubItem104 = value;
                RaisePropertyChanged("ConfigurationAtomSubItemList104MeasurementsBusinessG");
            }
        }

        public string MessageProgress {
            get { return _MessageProgress; }
            set {
                _MessageProgress = value;
                RaisePropertyChanged("MessageProgress");
            }
        }

        public string MessageError {
            get { return _MessageError; }
            set {
                _MessageError = value;
                RaisePropertyChanged("MessageError");
            }
        }

        public Int32 Position { get; private set; }

        public Int32 AmountErrors {
            get { return _AmountErrors; }
        }

        /// <summary>
        /// Read-only and raises no change notification, so bound views only see a new count when
        /// another notification makes them read it again.
        /// </summary>
        public Int32 AmountUserUpdates {
            get { return _AmountUserUpdates; }
        }
        
        /// <summary>
        /// Imagens do Estado
        /// </summary>
        public string ImageStatus
        {
            get {  return _ImageStatus;  }
            set {
                _ImageStatus = value;
                RaisePropertyChanged("ImageStatus");
            }
        }

        /// <summary>
        /// Descrição do Estado
        /// </summary>
        public string ToolTipImageStatus {
            get {  return _ImageToolTip; }
            set {
                _ImageToolTip = value;
                RaisePropertyChanged("ToolTipImageStatus");
            }
        }

        /// <summary>
        /// Close Configuration     -     Command
        /// </summary>
        private RelayCommand _CloseConfigurationCommand;
        /// <summary>
        /// The command is created on the first get and cached. Its parameter is ignored.
        /// </summary>
        public RelayCommand CloseConfigurationCommand {
            get {
                return _CloseConfigurationCommand ??
                       (_CloseConfigurationCommand = new RelayCommand(
                           x => {
                               CloseConfiguration();
                           }));
            }
        }
        #endregion        

        #region Events
        /// <summary>
        /// These four events are how the owner learns about sub-item edits, dropdown state and
        /// close requests.
        /// </summary>
        public event EventHandler ConfigurationAtomItemListUserUpdated;
        public event EventHandler ConfigurationAtomItemListDropDownOpen;
        public event EventHandler ConfigurationAtomItemListDropDownClose;
        public event EventHandler<ConfigurationAtomItemEventArgs> ConfigurationAtomItemListClose;
        #endregion

        //
        // _________________ Dados de Cada ConfigurationAtomSubItem104Measurements (Modo Offline) só é chamado na criação da ConfigurationAtomItemMeasurementsBusinessGViewModel. ________________________ 
        //
        # region Load ConfigurationSubItem Objects (only offline)
        /// <summary>
        /// Atribui cada um dos "ConfigurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement[..].Position104" ao grupo ViewModel de subItems e de seguida, a cada um, atribui o valor respetivo
        /// </summary>
        /// <param name="configurationAtomItemFileModel"></param>
        public void LoadConfigurationSubItem104ViewModels(ConfigurationAtomItemFileModel configurationAtomItemFileModel)
        {
            // An existing list is appended to, not replaced, so calling this method again adds
            // another full set of sub-items.
            if (_ConfigurationAtomSubItem104 == null)
                _ConfigurationAtomSubItem104 = new ObservableCollection<ConfigurationAtomSubItem104MeasurementsBusinessGViewModel>();

            for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement.Count(); i++) {
                // Each sub-item receives the same equipment data, parent configuration item,
                // offline flag and parent object as this view model.
                ConfigurationAtomSubItem104MeasurementsBusinessGViewModel item = new ConfigurationAtomSubItem104MeasurementsBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline, _Parent);

                // Unlike in LoadRead, the handlers are attached here before the sub-item's values
                // are loaded.
                item.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                item.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                item.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;
                
                // The reading flag stays false during the offline load, whereas LoadRead keeps it
                // true while it loads values.
                item.IsReadingFromEquipment = false;

                // Offline positions come from the file as stored, not from the block arithmetic
                // used in LoadRead.
                item.Position104 = configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement[i].Position104;
                item.LoadMeasure(configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement[i].Address, configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement[i].Index);
                // The second argument of LoadType and LoadCot is passed as null in both the
                // offline and online paths.
                item.LoadType(configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement[i].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement[i].Type);
                item.LoadCot(configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement[i].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement[i].Cot);
                _ConfigurationAtomSubItem104.Add(item);
            }
        }
        #endregion

        #region Load SubItems Objects (Read) Online Mode, Sincronizar com o equipamento
        /// <summary>
        /// Cria um novo subItemViewModel para cada medida 104 recebida na resposta do equipamento e acrescenta-o à lista principal.
        /// Cada resposta contém um bloco de até 16 medidas; apenas os 4 primeiros blocos são tratados.
        /// </summary>
        public void LoadRead(CommandResponse response, UInt16 elements)
        {
            // Exceptions are caught only to be rethrown unchanged, so callers see the original
            // failure.
            try {
                //
                // Erro na comunicação com o equipamento
                // 
                if(response.Error) {
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;
                    // Also stops the spinner and sets MessageError a second time to the same text.
                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);

                    return;
                }

                //
                // Tratamento do response
                //
                if (_ConfigurationAtomSubItem104 == null)
                    ConfigurationAtomSubItemList104MeasurementsBusinessG = new ObservableCollection<ConfigurationAtomSubItem104MeasurementsBusinessGViewModel>();
                
                // Only the first four handled responses create sub-items. Later responses only
                // advance the counter, so at most 64 positions are produced.
                if(_PositionIterator < 4) {
                    for (int i = 0; i < response.DataConfigurationItem._Data104Measurements.Count(); i++) {
                        // Null entries are skipped but i still advances, so the remaining entries
                        // keep their slot numbers and Position104 has gaps.
                        if(response.DataConfigurationItem._Data104Measurements[i] == null)
                            continue;

                        ConfigurationAtomSubItem104MeasurementsBusinessGViewModel item = new ConfigurationAtomSubItem104MeasurementsBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline, _Parent);

                        // The flag is true while values are loaded and is reset to false after the
                        // sub-item is added.
                        item.IsReadingFromEquipment = true;
                        item.Address = response.DataConfigurationItem._Data104Measurements[i].Address;
                        item.LoadMeasure(response.DataConfigurationItem._Data104Measurements[i].Address, response.DataConfigurationItem._Data104Measurements[i].Index);
                        item.LoadType(response.DataConfigurationItem._Data104Measurements[i].Address, null, response.DataConfigurationItem._Data104Measurements[i].Type);
                        item.LoadCot(response.DataConfigurationItem._Data104Measurements[i].Address, null, response.DataConfigurationItem._Data104Measurements[i].Cot);
                        item.LoadIOA(response.DataConfigurationItem._Data104Measurements[i].IOA);
                        // One-based position within the block. For example, in the third response
                        // (_PositionIterator 2) with i = 5, Position104 = 5 + 2 * 16 + 1 = 38.
                        item.Position104 = (UInt16)((i + (_PositionIterator * 16)) + 1);
                        
                        // Handlers are attached only after all values are loaded.
                        item.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                        item.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                        item.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;

                        _ConfigurationAtomSubItem104.Add(item);

                        item.IsReadingFromEquipment = false;
                    }
                    _PositionIterator++;
                }
                else {
                    // Responses past the fourth still advance the counter, clear the spinner and
                    // show the content, but add nothing.
                    _PositionIterator++;
                }

                VisibilityConfigurationItem = Visibility.Visible;
                // Adding items already notifies through the ObservableCollection. This extra
                // notification for the whole list is raised only once the list holds at least four
                // sub-items.
                if(_ConfigurationAtomSubItem104.Count() >= 4) {
                    RaisePropertyChanged("ConfigurationAtomSubItemList104MeasurementsBusinessG");
                }
                //
                // Fim do carregamento dos elementos lidos do equipamento
                //
                IsSpin = false;
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region Load SubItems Objects (Write) Online Mode
        /// <summary>
        /// Atualiza o estado visual após a escrita no equipamento
        /// </summary>
        /// <param name="response"></param>
        public void LoadWrite(CommandResponse response)
        {
            // The state changes only when the item's type text equals the 104 measurement
            // identifier. For any other type the spinner keeps running. The response itself is not
            // inspected.
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom104Mesaurement) {
                IsSpin = false;
                VisibilityConfigurationItem = Visibility.Visible;
                VisibilityConfigurationItemError = Visibility.Collapsed;
                MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            }
        }
        #endregion

        #region Auxiliar
        /// <summary>
        /// Não existe configuração por defeito para este tipo de configuração. {Manter este comentário}
        /// </summary>
        public void NotLoadDefaultConfiguration()
        {
            // Leaves the item in the same finished state as a successful write, because this type
            // has no default to load.
            IsSpin = false;
            VisibilityConfigurationItem = Visibility.Visible;
            VisibilityConfigurationItemError = Visibility.Collapsed;
            MessageProgress = Resources.XamlWindowConfigurationsProgress1;
        }

        /// <summary>
        /// Razões para aparecer a mensagem de erro {Manter este comentário}
        /// => Erro do response.Error == true
        /// </summary>
        public void LoadConfigurationItemError(String error)
        {
            // Panel visibility is left unchanged here. LoadRead switches to the error panel before
            // calling this method.
            IsSpin = false;
            MessageError = error;
        }
  
        public void LoadProgress()
        {
            // Busy state shown before a request: both panels are hidden and the second progress
            // text is shown until a completing method runs.
            IsSpin = true;
            MessageProgress = Resources.XamlWindowConfigurationsProgress2;
            VisibilityConfigurationItem = Visibility.Collapsed;
            VisibilityConfigurationItemError = Visibility.Collapsed;
        }
        #endregion

        #region Close Configurations
        /// <summary>
        /// Close - Passa o evento ao parent para ser ele quem fecha a configuração
        /// </summary>
        private void CloseConfiguration()
        {
            // The delegate is copied to a local variable so the null check and the call use the
            // same handler list.
            var handler = ConfigurationAtomItemListClose;
            if (handler != null)
                handler(this, new ConfigurationAtomItemEventArgs(SelectedConfigurationAtomItem.Id, false));
        }
        #endregion

        #region Change Status
        #region Checked                
        /// <summary>
        /// A respetiva ConfigurationAtomItem foi alterada / modificada => Exige envio para o equipamento (Se onlineMode)
        /// <para>Alterar o estado para "USER_UPDATED" </para>
        /// </summary>
        private void ChangeStatus()
        {
            // Shows a warning image and tooltip. This class has no path that removes them.
            VisibilityStatus = Visibility.Visible;
            ToolTipImageStatus = Resources.XamlWindowConfigurationsInfo8;
            ImageStatus = "/SICom;component/Images/16x16/Warning.png";
        }        
        #endregion
        #endregion

        #region ConfigurationSubItemList_UserUpdated
        /// <summary>
        /// A alteração de um "ItemView" resulta em :
        /// 
        /// 1- Alteração de "visibilidade" da imagem "USER_UPDATED" do "item"
        /// 2- Notificação do "pai" através do evento ConfigurationAtomItemListUserUpdated
        /// </summary>
        private void ConfigurationSubItemList_UserUpdated(object sender, EventArgs e)
        {
            // This runs for any sub-item change, but the count and the status image are updated
            // only for the 104 measurement type. The owner's event is raised in every case.
            UserUpdated = true;
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom104Mesaurement)
            {
                // Counts every sub-item whose UserUpdate flag is set, not just the sender. For
                // example, 3 edited sub-items out of 40 gives 3.
                _AmountUserUpdates = _ConfigurationAtomSubItem104.Where(x => x.UserUpdate).Count();
                ChangeStatus();
            }

            var handler = ConfigurationAtomItemListUserUpdated;
            // The original event args are passed on, but the sender becomes this item instead of
            // the sub-item.
            if (handler != null)
                handler(this, e);
        }

        private void ConfigurationSubItemList_DropDownOpen(object sender, EventArgs e)
        {
            // Fix is changed before the owner is notified, so handlers of the event already see
            // the new value.
            Fix = false;

            var handler = ConfigurationAtomItemListDropDownOpen;
            if (handler != null)
                handler(this, e);
        }

        private void ConfigurationSubItemList_DropDownClose(object sender, EventArgs e)
        {
            // Restores Fix before forwarding the close event, mirroring the open handler.
            Fix = true;

            var handler = ConfigurationAtomItemListDropDownClose;
            if (handler != null)
                handler(this, e);
        }
       #endregion
    }
}
