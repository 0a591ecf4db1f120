using System;
using System.Collections.ObjectModel;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.File;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using System.Windows;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// View model for one DNP3 analog atom item. It builds one sub item per analog point, each
    /// mapped to an equipment measure, from a saved file or a device read. It also rolls up the
    /// user edits and drop-down state of those sub items.
    /// </summary>
    public class ConfigurationAtomItemDNP3AnalogBusinessGViewModel : ViewModelBase
    {
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Stays null until one of the load methods runs. Both load methods append to this
        /// collection and never replace it, so loading twice leaves both sets of points in the
        /// list.
        /// </summary>
        private ObservableCollection<ConfigurationAtomSubItemDNP3AnalogBusinessGViewModel> _ConfigurationAtomSubItemDNP3Analog;

        private string _MessageProgress;
        /// <summary>
        /// Public field behind MessageError. Writing it directly raises no change notification, so
        /// the screen only updates when the property is used.
        /// </summary>
        public string _MessageError;

        private int _AmountErrors;
        /// <summary>
        /// This is a recount of the sub items flagged as user updated, not a running total, so
        /// editing the same point twice still counts once.
        /// </summary>
        private int _AmountUserUpdates;

        /// <summary>
        /// Passed unchanged to every sub item this class creates.
        /// </summary>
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
        /// Representa la visibilidad del estado del dato DNP3Analog
        /// <value>Visiblity.Hidden indica que las opciones serán ocultas</value>>
        /// <value>Visiblity.Visible indica que las opciones serán visibles</value>>
        /// <value>Visiblity.Collapsed indica que las opciones serán ocultas y no ocuparan espacio</value>>
        /// </summary>s
        private System.Windows.Visibility _VisibilityStatus = Visibility.Hidden;
        /// <summary>
        /// Starts Hidden. ChangeStatus is the only place that sets it, to Visible, after a user
        /// edit, and nothing here hides it again.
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
        /// Representa el cargando del dato atomico DNP3Analog
        /// </summary>
        private System.Boolean _IsSpin = true;
        /// <summary>
        /// Starts true, so the spinner shows from construction until a read, write, error or
        /// default template turns it off.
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
        /// Representa la visibilidad del error de datos de configuracion del dato DNP3Analog
        /// <value>Visiblity.Hidden indica que las opciones serán ocultas</value>>
        /// <value>Visiblity.Visible indica que las opciones serán visibles</value>>
        /// <value>Visiblity.Collapsed indica que las opciones serán ocultas y no ocuparan espacio</value>>
        /// </summary>
        private Visibility _VisibilityConfigurationItem = Visibility.Collapsed;
        /// <summary>
        /// Starts Collapsed. It becomes Visible after a successful read, a write of the matching
        /// type, or the default template, and LoadProgress and read errors collapse it again.
        /// </summary>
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
        /// Representa la visibilidad del error de datos de configuracion del dato DNP3Analog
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
        /// Set to false while a sub item's drop-down is open and back to true when one closes.
        /// There is no count, so two opens followed by one close already give true.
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
        /// Lista Configuracion de datos DNP3Analog
        /// </summary>
        public ObservableCollection<ConfigurationAtomSubItemDNP3AnalogBusinessGViewModel> ConfigurationAtomSubItemListDNP3AnalogBusinessG
        {
            get { return _ConfigurationAtomSubItemDNP3Analog; }
            set
            {
                _ConfigurationAtomSubItemDNP3Analog = value;
                RaisePropertyChanged("ConfigurationAtomSubItemListDNP3AnalogBusinessG");
            }
        }

        /// <summary>
        /// Mensaje del progreso que se esta experimentando en la configuracion del dato DNP3 Analog
        /// </summary>
        public string MessageProgress
        {
            get { return _MessageProgress; }
            set { _MessageProgress = value; RaisePropertyChanged("MessageProgress"); }
        }
        /// <summary>
        /// Mensaje del progreso de error que se esta experimentando en la configuracion del dato DNP3 Analog
        /// </summary>
        public string MessageError
        {
            get { return _MessageError; }
            set { _MessageError = value; RaisePropertyChanged("MessageError"); }
        }

        /// <summary>
        /// Posicion del dato tipo DNP3 Analog
        /// </summary>
        public int Position { get; private set; }

        /// <summary>
        /// Cantidad de errores que existe entre los campos de datos DNP3Analog y el Equipo
        /// </summary>
        public int AmountErrors
        {
            get { return _AmountErrors; }
        }
        /// <summary>
        /// Cantidad de cambios introducidos por el usuario en los datos DNP3Analog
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
        /// Comando para cerrar la expansion del dato atomico tipo Analogo/Acumulador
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
        /// Constructor de la clase ConfigurationAtomItemDNP3AnalogBusinessGViewModel
        /// </summary>
        /// <param name="equpimentData">Contiene las referencias a las configuraciones de nombres de medidas y estados incluido el propio equipo</param>
        /// <param name="configurationAtomItem">Dato atomico DNP3Analog en configuracion</param>
        public ConfigurationAtomItemDNP3AnalogBusinessGViewModel(EquipmentData equpimentData, ConfigurationAtomItem configurationAtomItem, bool offline)
        {
            // The constructor builds no list, so ConfigurationAtomSubItemListDNP3AnalogBusinessG
            // is null until a load method runs.
            _Offline = offline;
            _EquipmentData = equpimentData;
            Position = configurationAtomItem.Position;
            MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            SelectedConfigurationAtomItem = configurationAtomItem;
        }

        /// <summary>
        /// Carga de los elementos DNP3Analog en el modelo para presentarlos por pantalla
        /// </summary>
        /// <param name="configurationAtomItemFileModel">Elementos DNP3Analog del archivo en disco</param>
        public void LoadConfigurationSubItemDNP3AnalogViewModels(ConfigurationAtomItemFileModel configurationAtomItemFileModel)
        {
            if (_ConfigurationAtomSubItemDNP3Analog == null)
                _ConfigurationAtomSubItemDNP3Analog = new ObservableCollection<ConfigurationAtomSubItemDNP3AnalogBusinessGViewModel>();

            // A single option list is shared by all sub items created in this call. The first
            // entry is N/A with a null id and index 0, so a point can stay unmapped. For example,
            // 3 measures give 4 options.
            var items = new ObservableCollection<ConfigurationMeasureBusinessGViewModel>();
            items.Add(new ConfigurationMeasureBusinessGViewModel(Resources.IdentifierNA, null, _EquipmentData, 0));
            foreach (Measure measure in _EquipmentData.Measures)
                items.Add(new ConfigurationMeasureBusinessGViewModel(measure.NameTranslated, measure.Id, _EquipmentData, (ushort)measure.Index.Value));

            for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3Analog.Count(); i++)
            {
                var configurationAtomSubItemDNP3Analog = new ConfigurationAtomSubItemDNP3AnalogBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline, items);
                // The handlers are attached before LoadMeasureDNP3Analog is called, so any event
                // that call raises reaches this class.
                configurationAtomSubItemDNP3Analog.ConfigurationAtomSubItemItemUserUpdated +=
                    new EventHandler(ConfigurationSubItemList_UserUpdated);
                configurationAtomSubItemDNP3Analog.ConfigurationAtomSubItemDropDownClose +=
                    new EventHandler(ConfigurationSubItemList_DropDownClose);
                configurationAtomSubItemDNP3Analog.ConfigurationAtomSubItemDropDownOpen +=
                    new EventHandler(ConfigurationSubItemList_DropDownOpen);
                // The position is taken as stored in the file and is not renumbered.
                configurationAtomSubItemDNP3Analog.PositionDNP3Analog = configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3Analog[i].PositionDNP3Analog;
                configurationAtomSubItemDNP3Analog.LoadMeasureDNP3Analog(configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3Analog[i].Index);
                _ConfigurationAtomSubItemDNP3Analog.Add(configurationAtomSubItemDNP3Analog);
            }
        }

        /// <summary>
        /// Carga las lecturas de los datos DNP3Analog del equipo
        /// </summary>
        /// <param name="response">Respuesta de la lectura</param>
        public void LoadRead(CommandResponse response)
        {
            // On error the existing list is left as it is, and only the error panel and message
            // change.
            if (response.Error)
            {
                VisibilityConfigurationItemError = Visibility.Visible;
                VisibilityConfigurationItem = Visibility.Collapsed;
                MessageError = response.DataConfigurationItem.ErrorDescription;
                // This also turns off the spinner.
                LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
            }
            else
            {
                if (_ConfigurationAtomSubItemDNP3Analog == null)
                    _ConfigurationAtomSubItemDNP3Analog = new ObservableCollection<ConfigurationAtomSubItemDNP3AnalogBusinessGViewModel>();

                var items = new ObservableCollection<ConfigurationMeasureBusinessGViewModel>();
                items.Add(new ConfigurationMeasureBusinessGViewModel(Resources.IdentifierNA, null, _EquipmentData, 0));
                foreach (Measure measure in _EquipmentData.Measures)
                    items.Add(new ConfigurationMeasureBusinessGViewModel(measure.NameTranslated, measure.Id, _EquipmentData, (ushort)measure.Index.Value));

                for (int i = 0; i < response.DataConfigurationItem._DataDNP3Analog.Count(); i++)
                {
                    var configurationAtomSubItemDNP3Analog = new ConfigurationAtomSubItemDNP3AnalogBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline, items);
                    // The flag is true while the measure is loaded and the item is added, and it
                    // is cleared afterwards. Any later change therefore happens with the flag
                    // false.
                    configurationAtomSubItemDNP3Analog.IsReadingFromEquipment = true;
                    // Unlike the file load, the mapping is loaded before the handlers are
                    // attached, so events raised during this call do not reach this class.
                    configurationAtomSubItemDNP3Analog.LoadMeasureDNP3Analog(response.DataConfigurationItem._DataDNP3Analog[i].Index);
                    // Positions are 1-based in read order, so the first point read gets 1. They
                    // restart at 1 even when appending to a list that already has items.
                    configurationAtomSubItemDNP3Analog.PositionDNP3Analog = (ushort)(i + 1);
                    configurationAtomSubItemDNP3Analog.ConfigurationAtomSubItemItemUserUpdated +=
                        new EventHandler(ConfigurationSubItemList_UserUpdated);
                    configurationAtomSubItemDNP3Analog.ConfigurationAtomSubItemDropDownClose +=
                        new EventHandler(ConfigurationSubItemList_DropDownClose);
                    configurationAtomSubItemDNP3Analog.ConfigurationAtomSubItemDropDownOpen +=
                        new EventHandler(ConfigurationSubItemList_DropDownOpen);
                    _ConfigurationAtomSubItemDNP3Analog.Add(configurationAtomSubItemDNP3Analog);
                    configurationAtomSubItemDNP3Analog.IsReadingFromEquipment = false;
                }
                VisibilityConfigurationItem = Visibility.Visible;
                //Optimizacion
                RaisePropertyChanged("ConfigurationAtomSubItemListDNP3AnalogBusinessG");
            }

            // Reached on both branches, so the spinner always stops after a read.
            IsSpin = false;
        }

        /// <summary>
        /// Carga la escritura de los datos DNP3Analog en el equipo
        /// </summary>
        /// <param name="response">Respuesta de la escritura</param>
        public void LoadWrite(CommandResponse response)
        {
            // Acts only when the atom type's text matches the analog identifier. Otherwise nothing
            // changes and the spinner keeps its state.
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3Analog)
            {
                IsSpin = false;
                VisibilityConfigurationItem = Visibility.Visible;
                VisibilityConfigurationItemError = Visibility.Collapsed;
                MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            }
        }
        /// <summary>
        /// Quita el spinner y carga la plantilla por defecto para un dato de tipo DNP3Analog
        /// </summary>
        public void NotLoadDefaultConfiguration()
        {
            // Shows the list panel without loading anything, so the list can still be null here.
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
            // Does not change panel visibility. Callers set VisibilityConfigurationItemError
            // themselves.
            IsSpin = false;
            MessageError = error;
        }

        /// <summary>
        /// Carga cuando la aplicación esta procesando una ejecucion de comando
        /// </summary>
        public void LoadProgress()
        {
            // Hides both panels. One of the load methods or NotLoadDefaultConfiguration has to
            // follow to show content again.
            IsSpin = true;
            MessageProgress = Resources.XamlWindowConfigurationsProgress2;
            VisibilityConfigurationItem = Visibility.Collapsed;
            VisibilityConfigurationItemError = Visibility.Collapsed;
        }
        private void CloseConfiguration()
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate.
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
            // The count and the warning icon depend on the type check, but the event below is
            // forwarded to listeners in every case.
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3Analog)
            {
                // For example, with 5 points of which 2 are flagged as UserUpdate, the result is
                // 2.
                _AmountUserUpdates = _ConfigurationAtomSubItemDNP3Analog.Where(x => x.UserUpdate).Count();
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
