using System;
using System.Collections.ObjectModel;
using System.Linq;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.File;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.App.Engine.Dto;
using System.Windows;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Representa la vista de un elemento de configuración
    /// </summary>
    public class ConfigurationAtomItemDNP3BusinessFViewModel : ViewModelBase
    {
        #region Campos

        #region De clase

        /// <summary>
        /// Información sobre el equipo
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        /// Lista de elemento
        /// </summary>
        private ObservableCollection<ConfigurationAtomSubItemDNP3BusinessFViewModel> _ConfigurationAtomSubItemDNP3;

        /// <summary>
        /// Mensaje del progress
        /// </summary>
        private string _MessageProgress;

        /// <summary>
        /// Mensaje de error
        /// </summary>
        public string _MessageError;

        /// <summary>
        /// Visibilidad del status
        /// </summary>
        private Visibility _VisibilityStatus = Visibility.Hidden;

        /// <summary>
        /// Cantidad de errores
        /// </summary>
        private int _AmountErrors;

        /// <summary>
        /// Activar progress
        /// </summary>
        private bool _IsSpin = true;

        /// <summary>
        /// Mostrar la configuración de item
        /// </summary>
        private Visibility _VisibilityConfigurationItem = Visibility.Collapsed;

        /// <summary>
        /// Mostrar error
        /// </summary>
        private Visibility _VisibilityConfigurationItemError = Visibility.Collapsed;

        /// <summary>
        /// Cantidad de actualizaciones del usuario
        /// </summary>
        private int _AmountUserUpdates;

        /// <summary>
        /// Indica si esta expandido
        /// </summary>
        private bool _IsExpanded = true;

        /// <summary>
        /// Indica si la configuración está fuera de línea
        /// </summary>
        private bool _Offline;

        /// <summary>
        /// Indica si la lista de items, mantiene fijo el ancho de los items
        /// </summary>
        private bool _Fix = true;

        /// <summary>
        /// Almacena la imagen del status
        /// </summary>
        private string _ImageStatus;

        /// <summary>
        /// Almacena la información de la imgen del estatus
        /// </summary>
        private string _ImageToolTip;

        /// <summary>
        /// Comando que es lanzado cuando es cerrrada la ventana
        /// </summary>
        RelayCommand _CloseConfigurationCommand;
        #endregion

        #region De eventos
        /// <summary>
        /// Evento que indica que la lista de items fue actualizada por el usuario
        /// </summary>
        public event EventHandler ConfigurationAtomItemListUserUpdated;

        /// <summary>
        /// Evento que indica que la lista se despliega
        /// </summary>
        public event EventHandler ConfigurationAtomItemListDropDownOpen;

        /// <summary>
        /// Evento que indica que la lista se cierra
        /// </summary>
        public event EventHandler ConfigurationAtomItemListDropDownClose;

        #endregion

        #region De eventos de ruteo

        /// <summary>
        /// Evento que indica que se debe cerrar la configuración
        /// </summary>
        public event EventHandler<ConfigurationAtomItemEventArgs> ConfigurationAtomItemListClose;
        #endregion

        #endregion

        #region Propiedades

        #region De clase

        /// <summary>
        /// Representa si el progress esta activo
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
                RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Muestra la configuración del elemento completo
        /// </summary>
        public Visibility VisibilityConfigurationItem
        {
            get
            {
                return _VisibilityConfigurationItem;
            }
            set
            {
                _VisibilityConfigurationItem = value;
                RaisePropertyChanged("VisibilityConfigurationItem");
            }
        }

        /// <summary>
        /// Muestra la configuración del elemento con error
        /// </summary>
        public Visibility VisibilityConfigurationItemError
        {
            get
            {
                return _VisibilityConfigurationItemError;
            }
            set
            {
                _VisibilityConfigurationItemError = value;
                RaisePropertyChanged("VisibilityConfigurationItemError");
            }
        }

        /// <summary>
        /// Muestra el status
        /// </summary>
        public Visibility VisibilityStatus
        {
            get
            {
                return _VisibilityStatus;
            }
            set
            {
                _VisibilityStatus = value;
                RaisePropertyChanged("VisibilityStatus");
            }
        }

        /// <summary>
        /// Indica si la vista esta expandida
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return _IsExpanded;
            }
            set
            {
                _IsExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        public bool Fix 
        {
            get 
            {
                return _Fix;
            }
            set 
            {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }

        /// <summary>
        /// Devuelve el elemento original
        /// </summary>
        public ConfigurationAtomItem SelectedConfigurationAtomItem
        {
            get;
            private set;
        }

        /// <summary>
        /// Determina si el objeto fue completamente cargado el objeto
        /// </summary>
        public bool IsLoaded
        {
            get;
            set;
        }

        /// <summary>
        /// Determina si el usuario actualizado
        /// </summary>
        public bool UserUpdated
        {
            get;
            set;
        }

        /// <summary>
        /// Datos DNP3
        /// </summary>
        public object DataDNP3
        {
            get 
            {
                // A new 8-byte array is returned on every read.
                return new byte[8];
            }
        }
        #endregion

        #region De objeto

        /// <summary>
        /// Lista de elemento
        /// </summary>
        public ObservableCollection<ConfigurationAtomSubItemDNP3BusinessFViewModel> ConfigurationAtomSubItemListDNP3BusinessF
        {
            get
            {
                return _ConfigurationAtomSubItemDNP3;
            }
            set
            {
                _ConfigurationAtomSubItemDNP3 = value;
                // Assigning a new list raises a notice. Filling the existing list through the load
                // methods goes through the collection's own notices instead.
                RaisePropertyChanged("ConfigurationAtomSubItemListDNP3BusinessF");
            }
        }

        /// <summary>
        /// Mensaje del progress
        /// </summary>
        public string MessageProgress
        {
            get
            {
                return _MessageProgress;
            }
            set
            {
                _MessageProgress = value;
                RaisePropertyChanged("MessageProgress");
            }
        }

        /// <summary>
        /// Mensaje de error
        /// </summary>
        public string MessageError
        {
            get
            {
                return _MessageError;
            }
            set
            {
                _MessageError = value;
                RaisePropertyChanged("MessageError");
            }
        }

        /// <summary>
        /// Almacena la posición en la que se encuentra el elemento
        /// </summary>
        public int Position
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Cantidad de errore en el elemento
        /// </summary>
        public int AmountErrors
        {
            get 
            {
                return _AmountErrors;
            }
        }

        /// <summary>
        /// Cantidad de actualizaciones de usuario
        /// </summary>
        public int AmountUserUpdates
        {
            get
            {
                return _AmountUserUpdates;
            }
        }

        /// <summary>
        /// Imagen del status
        /// </summary>
        public string ImageStatus
        {
            get
            {
                return _ImageStatus;
            }
            set
            {
                _ImageStatus = value;
                RaisePropertyChanged("ImageStatus");
            }
        }

        /// <summary>
        /// Información de la imagen del status
        /// </summary>
        public string ToolTipImageStatus
        {
            get
            {
                return _ImageToolTip;
            }
            set
            {
                _ImageToolTip = value;
                RaisePropertyChanged("ToolTipImageStatus");
            }
        }
        #endregion

        #region Comandos

        /// <summary>
        /// Comando Que se dispara al momento de cerrar la configuración
        /// </summary>
        public RelayCommand CloseConfigurationCommand
        {
            get
            {
                if (_CloseConfigurationCommand == null)
                {
                    // The command is built on first access, and every later access returns that
                    // same instance.
                    _CloseConfigurationCommand = new RelayCommand(x =>
                    {
                        CloseConfiguration();
                    });
                }

                return _CloseConfigurationCommand;
            }
        }
        #endregion

        #endregion

        #region Construcores
        /// <summary>
        /// Contructor a partir de un objeto del dominio
        /// </summary>
        /// <param name="equpimentData">información sobre el equipo</param>
        /// <param name="configurationAtomItem">elemento a partir del cual se construye el modelo vista</param>
        /// <param name="offline">indica si la configuración está fuera de línea</param>
        public ConfigurationAtomItemDNP3BusinessFViewModel(EquipmentData equpimentData, ConfigurationAtomItem configurationAtomItem, bool offline)
        {
            // configurationAtomItem is dereferenced for its Position, so it must not be null.
            _Offline = offline;

            _EquipmentData = equpimentData;

            Position = configurationAtomItem.Position;

            // A fresh item starts with the first progress text while the spinner is already on by
            // default.
            MessageProgress = Properties.Resources.XamlWindowConfigurationsProgress1;

            SelectedConfigurationAtomItem = configurationAtomItem;
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Carga los elementos DNP3 a partir del modelo de datos del fichero
        /// </summary>
        /// <param name="configurationAtomItemFileModel">Modelo de datos del fichero</param>
        public void LoadConfigurationSubItemDNP3ViewModels(ConfigurationAtomItemFileModel configurationAtomItemFileModel)
        {
            // The list is created only once. Later calls to either load method append to the
            // existing entries and never replace them.
            if (_ConfigurationAtomSubItemDNP3 == null)
            {
                _ConfigurationAtomSubItemDNP3 = new ObservableCollection<ConfigurationAtomSubItemDNP3BusinessFViewModel>();
            }

            // Count() runs again on every pass. An empty file section adds nothing and leaves the
            // list as it was.
            for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3.Count(); i++)
            {
                ConfigurationAtomSubItemDNP3BusinessFViewModel conConfigurationAtomSubItemDNP3KBus = new ConfigurationAtomSubItemDNP3BusinessFViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                conConfigurationAtomSubItemDNP3KBus.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                conConfigurationAtomSubItemDNP3KBus.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                conConfigurationAtomSubItemDNP3KBus.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;

                conConfigurationAtomSubItemDNP3KBus.IsReadingFromEquipment = false;

                // In the file path the position comes from the file as stored. It is not derived
                // from the index as in the read path.
                conConfigurationAtomSubItemDNP3KBus.PositionDNP3 = configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3[i].PositionDNP3;

                // The read flag is already false when the file values are loaded into the entry.
                conConfigurationAtomSubItemDNP3KBus.LoadCriterionDNP3(configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3[i].Address, configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3[i].Criterion, configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3[i].BitCriterion);

                _ConfigurationAtomSubItemDNP3.Add(conConfigurationAtomSubItemDNP3KBus);

            }
        }


        /// <summary>
        /// Cambiar a modo lectura
        /// </summary>
        /// <param name="response">Valores leídos por el dispositivo</param>
        /// <param name="elements">Cantidad de elementos leídos</param>
        public void LoadRead(CommandResponse response, ushort elements)
        {
            // On a device error the list is left untouched. The error panel replaces the item
            // panel, and MessageError is assigned again by LoadConfigurationItemError.
            if (response.Error == true)
            {
                VisibilityConfigurationItemError = Visibility.Visible;
                VisibilityConfigurationItem = Visibility.Collapsed;
                MessageError = response.DataConfigurationItem.ErrorDescription;

                LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
            }
            else
            {

                // As in the file path, a second successful read appends after the entries already
                // present.
                if (_ConfigurationAtomSubItemDNP3 == null)
                {
                    ConfigurationAtomSubItemListDNP3BusinessF = new ObservableCollection<ConfigurationAtomSubItemDNP3BusinessFViewModel>();
                }

                for (int i = 0; i < response.DataConfigurationItem._DataDNP3.Count(); i++)
                {
                    ConfigurationAtomSubItemDNP3BusinessFViewModel conConfigurationAtomSubItemDNP3KBus = new ConfigurationAtomSubItemDNP3BusinessFViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);

                    conConfigurationAtomSubItemDNP3KBus.IsReadingFromEquipment = true;

                    conConfigurationAtomSubItemDNP3KBus.Address = response.DataConfigurationItem._DataDNP3[i].Address;

                    conConfigurationAtomSubItemDNP3KBus.LoadCriterionDNP3(response.DataConfigurationItem._DataDNP3[i].Address, response.DataConfigurationItem._DataDNP3[i].Criterion, response.DataConfigurationItem._DataDNP3[i].BitCriterion);

                    // Read positions run on from the count already loaded. For example, with
                    // elements = 10 the entries get positions 11, 12, 13 and so on. The ushort
                    // cast wraps past 65535, so (65535 + 1) becomes 0.
                    conConfigurationAtomSubItemDNP3KBus.PositionDNP3 = (ushort)((i + 1) + elements);

                    // Here the handlers are attached after the device values are loaded into the
                    // entry. In the file path they are attached before.
                    conConfigurationAtomSubItemDNP3KBus.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                    conConfigurationAtomSubItemDNP3KBus.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                    conConfigurationAtomSubItemDNP3KBus.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;

                    _ConfigurationAtomSubItemDNP3.Add(conConfigurationAtomSubItemDNP3KBus);

                    // The read flag is true only while the device values are set and the entry is
                    // added. It is reset afterwards, so the entry carries false for every later
                    // change.
                    conConfigurationAtomSubItemDNP3KBus.IsReadingFromEquipment = false;
                }

                VisibilityConfigurationItem = Visibility.Visible;

                // For lists of 256 or more entries, a change notice for the whole list property is
                // raised on top of the per-item Add notices. Below 256, only the Add notices and the
                // notice for a newly created list reach the view.
                if (_ConfigurationAtomSubItemDNP3.Count() >= 256)
                {

                    RaisePropertyChanged("ConfigurationAtomSubItemListDNP3BusinessF");

                }
            }


            // The spinner stops on both the error path and the success path.
            IsSpin = false;
        }

        /// <summary>
        /// Cambiar a modo escritura
        /// </summary>
        /// <param name="response">Respuesta del dispositivo</param>
        public void LoadWrite(CommandResponse response)
        {
            // Only DNP3 items leave the progress state here. For any other type the spinner and
            // the panels stay as they were.
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3)
            {
                IsSpin = false;
                VisibilityConfigurationItem = Visibility.Visible;
                VisibilityConfigurationItemError = Visibility.Collapsed;
                // This puts back the same progress text the constructor sets, ready for the next
                // operation.
                MessageProgress = Properties.Resources.XamlWindowConfigurationsProgress1;
            }
        }

        /// <summary>
        /// Mostrar el panel de configuración sin cargar la configuración por defecto
        /// </summary>
        public void NotLoadDefaultConfiguration()
        {
            // This shows the item panel with whatever entries are present, even none, and does the
            // same panel changes as LoadWrite without the type check.
            IsSpin = false;
            VisibilityConfigurationItem = Visibility.Visible;
            VisibilityConfigurationItemError = Visibility.Collapsed;
            MessageProgress = Properties.Resources.XamlWindowConfigurationsProgress1;
        }

        /// <summary>
        /// Cargar el error del elemento de configuración
        /// </summary>
        /// <param name="error">mensaje del error</param>
        public void LoadConfigurationItemError(string error)
        {
            // Only the spinner and the message change here. The panel visibility is left to the
            // caller.
            IsSpin = false;
            MessageError = error;
        }

        /// <summary>
        /// Cargar el progress
        /// </summary>
        public void LoadProgress()
        {
            // The spinner is restarted with the second progress text, and both the item panel and
            // the error panel are hidden until a read or write result arrives.
            IsSpin = true;
            MessageProgress = Properties.Resources.XamlWindowConfigurationsProgress2;
            VisibilityConfigurationItem = Visibility.Collapsed;
            VisibilityConfigurationItemError = Visibility.Collapsed;
        }
        #endregion

        #region Metodos privados

        /// <summary>
        /// Cierra la configuración
        /// </summary>
        private void CloseConfiguration()
        {
            // The close request carries the Id of the wrapped domain item. Nothing is raised when
            // no parent has subscribed.
            if (ConfigurationAtomItemListClose != null)
            {
                ConfigurationAtomItemListClose(this, new ConfigurationAtomItemEventArgs(SelectedConfigurationAtomItem.Id, false));
            }
        }

        /// <summary>
        /// Change status
        /// </summary>
        private void ChangeStatus()
        {
            VisibilityStatus = Visibility.Visible;
            ToolTipImageStatus = Properties.Resources.XamlWindowConfigurationsInfo8;
            // Pack URI of a 16x16 image resource in the SICom assembly.
            ImageStatus = "/SICom;component/" + "Images/16x16/" + "Warning" + ".png";
        }
        #endregion


        #region Eventos

        /// <summary>
        /// El usuario actualiaza un campo
        /// </summary>
        /// <param name="sender">quien dispara el evento</param>
        /// <param name="e">parámetros del evento</param>
        void ConfigurationSubItemList_UserUpdated(object sender, EventArgs e)
        {
            // The flag is set for every item type, not only DNP3. The event is still passed on to
            // the parent even when no DNP3 count is taken.
            UserUpdated = true;

            if(SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3)
            {
                // The count is rebuilt from every entry's UserUpdate flag rather than incremented,
                // so repeated edits to one entry count once. The list cannot be null here, because
                // this handler is only attached to entries already in the list.
                _AmountUserUpdates = (_ConfigurationAtomSubItemDNP3.Where(x => x.UserUpdate == true)).Count();
                // Any user edit on a DNP3 item shows the warning marker. Nothing in this class
                // hides it again.
                ChangeStatus();
            }

            // The parent is only notified when it has subscribed. The original EventArgs are
            // forwarded with this view model as the sender.
            if (ConfigurationAtomItemListUserUpdated != null)
            {
                ConfigurationAtomItemListUserUpdated(this, e);
            }
        }

        /// <summary>
        /// Se abre la lista desplegable
        /// </summary>
        /// <param name="sender">quien dispara el evento</param>
        /// <param name="e">parámetros del evento</param>
        void ConfigurationSubItemList_DropDownOpen(object sender, EventArgs e)
        {
            // While a child drop-down is open the fixed item width is released. The close handler
            // restores it.
            Fix = false;

            if (ConfigurationAtomItemListDropDownOpen != null)
            {
                ConfigurationAtomItemListDropDownOpen(this, e);
            }
        }

        /// <summary>
        /// Se cierra la lista despegable
        /// </summary>
        /// <param name="sender">quien dispara el evento</param>
        /// <param name="e">parámetros del evento</param>
        void ConfigurationSubItemList_DropDownClose(object sender, EventArgs e)
        {
            // This restores the fixed width released when the drop-down opened.
            Fix = true;

            if (ConfigurationAtomItemListDropDownClose != null)
            {
                ConfigurationAtomItemListDropDownClose(this, e);
            }
        }
        #endregion
    }
}
