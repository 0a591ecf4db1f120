using System;
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.File;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using System.Linq;
using System.Windows;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// View model for one DNP3 digital atom item. It builds one sub item per digital point, each
    /// mapped to an equipment state with its criterion and bit criterion, from a saved file or a
    /// device read. It also rolls up the user edits and drop-down state of those sub items.
    /// </summary>
    public class ConfigurationAtomItemDNP3BusinessGViewModel : ViewModelBase
    {
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Stays null until a load method runs. Both load methods append to this collection and
        /// never replace it.
        /// </summary>
        private ObservableCollection<ConfigurationAtomSubItemDNP3BusinessGViewModel> _ConfigurationAtomSubItemDNP3;

        private string _MessageProgress;
        /// <summary>
        /// Public field behind MessageError. Writing it directly raises no change notification.
        /// </summary>
        public string _MessageError;

        private int _AmountErrors;
        /// <summary>
        /// This is a recount of the sub items flagged as user updated, so repeated edits of one
        /// point count once.
        /// </summary>
        private int _AmountUserUpdates;

        private bool _Offline;

        private string _ImageStatus;
        private string _ImageToolTip;
        private RelayCommand _CloseConfigurationCommand;
        public event EventHandler ConfigurationAtomItemListUserUpdated;
        public event EventHandler ConfigurationAtomItemListDropDownOpen;
        public event EventHandler ConfigurationAtomItemListDropDownClose;
        public event EventHandler<ConfigurationAtomItemEventArgs> ConfigurationAtomItemListClose;

        #region Propiedades
        /// <summary>
        /// Representa la visibilidad del estado del dato DNP3
        /// <value>Visiblity.Hidden indica que las opciones serán ocultas</value>>
        /// <value>Visiblity.Visible indica que las opciones serán visibles</value>>
        /// <value>Visiblity.Collapsed indica que las opciones serán ocultas y no ocuparan espacio</value>>
        /// </summary>s
        private System.Windows.Visibility _VisibilityStatus = Visibility.Hidden;
        /// <summary>
        /// Starts Hidden and becomes Visible only through ChangeStatus, and it is never hidden
        /// again here.
        /// </summary>
        public Visibility VisibilityStatus
        {
            get { return _VisibilityStatus; }
            set
            {
                _VisibilityStatus = value;
                RaisePropertyChanged("VisibilityStatus");
            }
        }
        /// <summary>
        /// Representa el cargando del dato atomico DNP3
        /// </summary>
        private System.Boolean _IsSpin = true;
        /// <summary>
        /// Starts true. A successful LoadRead in this class does not change it, while errors,
        /// writes of the matching type and the default template set it to false.
        /// </summary>
        public System.Boolean IsSpin
        {
            get { return _IsSpin; }
            set
            {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }
        /// <summary>
        /// Representa la visibilidad del error de datos de configuracion del dato DNP3
        /// <value>Visiblity.Hidden indica que las opciones serán ocultas</value>>
        /// <value>Visiblity.Visible indica que las opciones serán visibles</value>>
        /// <value>Visiblity.Collapsed indica que las opciones serán ocultas y no ocuparan espacio</value>>
        /// </summary>
        private Visibility _VisibilityConfigurationItem = Visibility.Collapsed;
        public Visibility VisibilityConfigurationItem
        {
            get { return _VisibilityConfigurationItem; }
            set
            {
                _VisibilityConfigurationItem = value;
                RaisePropertyChanged("VisibilityConfigurationItem");
            }
        }

        /// <summary>
        /// Representa la visibilidad del error de datos de configuracion del dato DNP3
        /// <value>Visiblity.Hidden indica que las opciones serán ocultas</value>>
        /// <value>Visiblity.Visible indica que las opciones serán visibles</value>>
        /// <value>Visiblity.Collapsed indica que las opciones serán ocultas y no ocuparan espacio</value>>
        /// </summary>        
        private Visibility _VisibilityConfigurationItemError = Visibility.Collapsed;
        public Visibility VisibilityConfigurationItemError
        {
            get { return _VisibilityConfigurationItemError; }
            set
            {
                _VisibilityConfigurationItemError = value;
                RaisePropertyChanged("VisibilityConfigurationItemError");
            }
        }
        /// <summary>
        /// Representa si el dato DNP3 esta expandido
        /// </summary>
        private bool _IsExpanded = true;
        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                _IsExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }
        /// <summary>
        /// Representa si el dato DNP3 puede expandir los combobox
        /// </summary>
        bool _Fix = true;
        /// <summary>
        /// Set to false on any drop-down open and back to true on any close. There is no count, so
        /// overlapping drop-downs can make it true early.
        /// </summary>
        public bool Fix
        {
            get { return _Fix; }
            set
            {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }

        /// <summary>
        /// Representa el tipo de dato seleccionado
        /// </summary>
        public ConfigurationAtomItem SelectedConfigurationAtomItem { get; private set; }
        /// <summary>
        /// Configuración DNP3 ya fue cargada
        /// </summary>
        public bool IsLoaded { get; set; }
        /// <summary>
        /// Configuración DNP3 ya fue actualizada por el usuario
        /// </summary>
        public bool UserUpdated { get; set; }

        /// <summary>
        /// Lista Configuracion de datos DNP3
        /// </summary>
        public object DataDNP3
        {
            get { return new byte[8]; }
        }

        /// <summary>
        /// Lista Configuracion de datos DNP3
        /// </summary>
        public ObservableCollection<ConfigurationAtomSubItemDNP3BusinessGViewModel> ConfigurationAtomSubItemListDNP3BusinessG
        {
            get { return _ConfigurationAtomSubItemDNP3; }
            set
            {
                _ConfigurationAtomSubItemDNP3 = value;
                RaisePropertyChanged("ConfigurationAtomSubItemListDNP3BusinessG");
            }
        }

        /// <summary>
        /// Mensaje del progreso que se esta experimentando en la configuracion del dato DNP3
        /// </summary>
        public string MessageProgress
        {
            get { return _MessageProgress; }
            set { _MessageProgress = value; RaisePropertyChanged("MessageProgress"); }
        }
        /// <summary>
        /// Mensaje del progreso de error que se esta experimentando en la configuracion del dato DNP3
        /// </summary>
        public string MessageError
        {
            get { return _MessageError; }
            set { _MessageError = value; RaisePropertyChanged("MessageError"); }
        }

        /// <summary>
        /// Posicion del dato DNP3
        /// </summary>
        public int Position { get; private set; }

        /// <summary>
        /// Cantidad de errores que existe entre los campos de datos DNP3 y el Equipo
        /// </summary>
        public int AmountErrors
        {
            get { return _AmountErrors; }
        }
        /// <summary>
        /// Cantidad de cambios introducidos por el usuario en los datos DNP3
        /// </summary>
        public int AmountUserUpdates
        {
            get { return _AmountUserUpdates; }
        }

        /// <summary>
        /// Ruta de la imagen de estado de lectura/escritura del dato atomico
        /// </summary>
        public string ImageStatus
        {
            get { return _ImageStatus; }
            set
            {
                _ImageStatus = value;
                RaisePropertyChanged("ImageStatus");
            }
        }
        /// <summary>
        /// Texto informativo del icono de estado de lectura/escritura del dato atomico
        /// </summary>
        public string ToolTipImageStatus
        {
            get { return _ImageToolTip; }
            set
            {
                _ImageToolTip = value;
                RaisePropertyChanged("ToolTipImageStatus");
            }
        }
        #endregion
        #region Comandos
        /// <summary>
        /// Comando para cerrar la expansion del dato atomico tipo Digital/Estado
        /// </summary>
        public RelayCommand CloseConfigurationCommand
        {
            get
            {
                // Created on first access and then reused, so every binding gets the same command
                // instance.
                if (_CloseConfigurationCommand == null)
                    _CloseConfigurationCommand = new RelayCommand(x => CloseConfiguration());

                return _CloseConfigurationCommand;
            }
        }
        #endregion
        /// <summary>
        /// Constructor de la clase ConfigurationAtomItemDNP3BusinessGViewModel
        /// </summary>
        /// <param name="equpimentData">Contiene las referencias a las configuraciones de nombres de medidas y estados incluido el propio equipo</param>
        /// <param name="configurationAtomItem">Dato atomico DNP3 en configuracion</param>
        public ConfigurationAtomItemDNP3BusinessGViewModel(EquipmentData equpimentData, ConfigurationAtomItem configurationAtomItem, bool offline)
        {
            // No list is built here, so the list stays null until a load method runs.
            _Offline = offline;
            _EquipmentData = equpimentData;
            Position = configurationAtomItem.Position;
            MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            SelectedConfigurationAtomItem = configurationAtomItem;
        }

        /// <summary>
        /// Carga de los elementos DNP3 en el modelo para presentarlos por pantalla
        /// </summary>
        /// <param name="configurationAtomItemFileModel">Elementos DNP3 del archivo en disco</param>
        public void LoadConfigurationSubItemDNP3ViewModels(ConfigurationAtomItemFileModel configurationAtomItemFileModel)
        {
            if (_ConfigurationAtomSubItemDNP3 == null)
                _ConfigurationAtomSubItemDNP3 = new ObservableCollection<ConfigurationAtomSubItemDNP3BusinessGViewModel>();

            // A single option list is shared by all sub items from this call. The first entry is
            // N/A with a null id, criterion 0 and no state items. Every other entry gets its own
            // copy of the state's items.
            var items = new ObservableCollection<ConfigurationStateBusinessGViewModel>();
            items.Add(new ConfigurationStateBusinessGViewModel(Resources.IdentifierNA, null, _EquipmentData, 0, new ObservableCollection<StateItem>()));
            foreach (State state in _EquipmentData.States)
                items.Add(new ConfigurationStateBusinessGViewModel(state.NameTranlated, state.Id, _EquipmentData, (uint)state.Criterion, new ObservableCollection<StateItem>(state.StateItems)));

            for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3.Count(); i++)
            {
                // Address, criterion and bit criterion come from the file and are given to the
                // constructor, so the sub item starts from the saved mapping.
                var configurationAtomSubItemDNP3 =
                    new ConfigurationAtomSubItemDNP3BusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline,
                    configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3[i].Address,
                    configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3[i].Criterion,
                    configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3[i].BitCriterion, items);
                configurationAtomSubItemDNP3.ConfigurationAtomSubItemItemUserUpdated +=
                    new EventHandler(ConfigurationSubItemList_UserUpdated);
                configurationAtomSubItemDNP3.ConfigurationAtomSubItemDropDownClose +=
                    new EventHandler(ConfigurationSubItemList_DropDownClose);
                configurationAtomSubItemDNP3.ConfigurationAtomSubItemDropDownOpen +=
                    new EventHandler(ConfigurationSubItemList_DropDownOpen);
                // Items from a file are treated as not read from the device.
                configurationAtomSubItemDNP3.IsReadingFromEquipment = false;
                // IsEnabled is only ever set to true here. When the selected state name is "-",
                // the sub item keeps whatever value it already had.
                if (configurationAtomSubItemDNP3.SelectedState.Name != "-")
                    configurationAtomSubItemDNP3.IsEnabled = true;
                // The position is taken as stored in the file and is not renumbered.
                configurationAtomSubItemDNP3.PositionDNP3 = configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3[i].PositionDNP3;
                _ConfigurationAtomSubItemDNP3.Add(configurationAtomSubItemDNP3);
            }
        }

        /// <summary>
        /// Carga las lecturas de los datos DNP3 del equipo
        /// </summary>
        /// <param name="response">Respuesta de la lectura</param>
        public void LoadRead(CommandResponse response, ushort elements)
        {
            // elements offsets the positions of the points read. For example, with elements = 10
            // the first point read gets position 11. The ushort cast wraps above 65535.
            if (response.Error)
            {
                // On error the existing list is left untouched.
                VisibilityConfigurationItemError = Visibility.Visible;
                VisibilityConfigurationItem = Visibility.Collapsed;
                MessageError = response.DataConfigurationItem.ErrorDescription;
                // This also stops the spinner, which the success branch does not do.
                LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
            }
            else
            {
                if (_ConfigurationAtomSubItemDNP3 == null)
                    ConfigurationAtomSubItemListDNP3BusinessG = new ObservableCollection<ConfigurationAtomSubItemDNP3BusinessGViewModel>();

                var items = new ObservableCollection<ConfigurationStateBusinessGViewModel>();
                items.Add(new ConfigurationStateBusinessGViewModel(Resources.IdentifierNA, null, _EquipmentData, 0, new ObservableCollection<StateItem>()));
                foreach (State state in _EquipmentData.States)
                    items.Add(new ConfigurationStateBusinessGViewModel(state.NameTranlated, state.Id, _EquipmentData, (uint)state.Criterion, new ObservableCollection<StateItem>(state.StateItems)));

                for (int i = 0; i < response.DataConfigurationItem._DataDNP3.Count(); i++)
                {
                    var configurationAtomSubItemDNP3 = new ConfigurationAtomSubItemDNP3BusinessGViewModel
                        (
                        _EquipmentData,
                        SelectedConfigurationAtomItem,
                        _Offline,
                        response.DataConfigurationItem._DataDNP3[i].Address,
                        response.DataConfigurationItem._DataDNP3[i].Criterion,
                        (int)response.DataConfigurationItem._DataDNP3[i].BitCriterion,
                        items
                        );
                    // The flag is true while the address is reassigned and the item is added, and
                    // it is cleared after the Add.
                    configurationAtomSubItemDNP3.IsReadingFromEquipment = true;
                    // Sets the same address the constructor already received, but this time with
                    // the reading flag set.
                    configurationAtomSubItemDNP3.Address = response.DataConfigurationItem._DataDNP3[i].Address;
                    configurationAtomSubItemDNP3.PositionDNP3 = (ushort)(i + 1 + elements);
                    // The handlers are attached after construction, so events raised while the
                    // constructor loads the mapping do not reach this class.
                    configurationAtomSubItemDNP3.ConfigurationAtomSubItemItemUserUpdated +=
                        new EventHandler(ConfigurationSubItemList_UserUpdated);
                    configurationAtomSubItemDNP3.ConfigurationAtomSubItemDropDownClose +=
                        new EventHandler(ConfigurationSubItemList_DropDownClose);
                    configurationAtomSubItemDNP3.ConfigurationAtomSubItemDropDownOpen +=
                        new EventHandler(ConfigurationSubItemList_DropDownOpen);
                    _ConfigurationAtomSubItemDNP3.Add(configurationAtomSubItemDNP3);
                    configurationAtomSubItemDNP3.IsReadingFromEquipment = false;
                    // Checked after the reading flag is cleared, with the same "-" rule as the
                    // file load.
                    if (configurationAtomSubItemDNP3.SelectedState.Name != "-")
                        configurationAtomSubItemDNP3.IsEnabled = true;
                }
                VisibilityConfigurationItem = Visibility.Visible;
                #region Optimizacion
                // The count includes items appended earlier. Below 256 items only the per-item
                // collection notifications are raised, and at 256 or more a list-level
                // notification follows as well.
                if (ConfigurationAtomSubItemListDNP3BusinessG.Count() >= 256)
                {
                    RaisePropertyChanged("ConfigurationAtomSubItemListDNP3BusinessG");
                }
                #endregion
            }
        }

        /// <summary>
        /// Carga la escritura de los datos DNP3 en el equipo
        /// </summary>
        /// <param name="response">Respuesta de la escritura</param>
        public void LoadWrite(CommandResponse response)
        {
            // Acts only when the atom type's text matches the DNP3 identifier. Otherwise the
            // spinner and the panels are left unchanged.
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3)
            {
                IsSpin = false;
                VisibilityConfigurationItem = Visibility.Visible;
                VisibilityConfigurationItemError = Visibility.Collapsed;
                MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            }
        }
        /// <summary>
        /// Quita el spinner y carga la plantilla por defecto para un dato de tipo DNP3
        /// </summary>
        public void NotLoadDefaultConfiguration()
        {
            // Shows the list panel without loading anything, so the list may still be null.
            IsSpin = false;
            VisibilityConfigurationItem = Visibility.Visible;
            VisibilityConfigurationItemError = Visibility.Collapsed;
            MessageProgress = Resources.XamlWindowConfigurationsProgress1;
        }
        /// <summary>
        /// Carga el error obtenido en la configuracion del dato atomico analogico 
        /// </summary>
        public void LoadConfigurationItemError(string error)
        {
            // Does not change panel visibility. Callers set the error panel themselves.
            IsSpin = false;
            MessageError = error;
        }

        /// <summary>
        /// Carga cuando la aplicación esta procesando una ejecucion de comando
        /// </summary>
        public void LoadProgress()
        {
            // Hides both panels. A load method or NotLoadDefaultConfiguration has to follow to
            // show content again.
            IsSpin = true;
            MessageProgress = Resources.XamlWindowConfigurationsProgress2;
            VisibilityConfigurationItem = Visibility.Collapsed;
            VisibilityConfigurationItemError = Visibility.Collapsed;
        }
        private void CloseConfiguration()
        {
            // The handler is copied to a local so an unsubscribe between the check and the call
            // cannot leave a null delegate.
            EventHandler<ConfigurationAtomItemEventArgs> handler = ConfigurationAtomItemListClose;
            if (handler != null)
                handler(this, new ConfigurationAtomItemEventArgs(SelectedConfigurationAtomItem.Id, false));
        }
        private void ChangeStatus()
        {
            VisibilityStatus = Visibility.Visible;
            ToolTipImageStatus = Resources.XamlWindowConfigurationsInfo8;
            // Pack URI into the SICom assembly. The image must exist at this path as a resource.
            ImageStatus = "/SICom;component/Images/16x16/Warning.png";
        }
        private void ConfigurationSubItemList_UserUpdated(object sender, EventArgs e)
        {
            // Once set, this is never cleared by this class.
            UserUpdated = true;
            // The count and the icon depend on the type check, but the event is forwarded to
            // listeners in every case.
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3)
            {
                // For example, with 8 points of which 3 are flagged as UserUpdate, the result is
                // 3.
                _AmountUserUpdates = _ConfigurationAtomSubItemDNP3.Where(x => x.UserUpdate).Count();
                ChangeStatus();
            }
            EventHandler handler = ConfigurationAtomItemListUserUpdated;
            if (handler != null)
                handler(this, e);
        }
        private void ConfigurationSubItemList_DropDownOpen(object sender, EventArgs e)
        {
            Fix = false;
            EventHandler handler = ConfigurationAtomItemListDropDownOpen;
            if (handler != null)
                handler(this, e);
        }
        private void ConfigurationSubItemList_DropDownClose(object sender, EventArgs e)
        {
            Fix = true;
            EventHandler handler = ConfigurationAtomItemListDropDownClose;
            if (handler != null)
                handler(this, e);
        }
    }
}
