using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.File;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// View model for one IEC 60870-5-103 binary configuration item. It builds its sub-item list
    /// from a file or from device reads, tracks user edits and forwards sub-item dropdown and
    /// update events to its owner.
    /// </summary>
    public class ConfigurationAtomItem103BusinessHViewModel : ViewModelBase
    {

        #region Atributos

        private EquipmentData _EquipmentData;
        private ObservableCollection<ConfigurationAtomSubItem103BusinessHViewModel> _ConfigurationAtomSubItem103;
        private string _MessageProgress;
        public string _MessageError;
        private Visibility _VisibilityStatus = Visibility.Hidden;
        private RelayCommand _CloseConfigurationCommand;
        private int _AmountErrors;
        private int _AmountUserUpdates;
        private bool _Offline;
        private bool _IsSpin = true;
        private Visibility _VisibilityConfigurationItem = Visibility.Collapsed;
        private Visibility _VisibilityConfigurationItemError = Visibility.Collapsed;
        private bool _IsExpanded = true;
        private bool _Fix = true;
        private string _ImageStatus;
        private string _ImageToolTip;

        #endregion

        /// <summary>
        /// Starts with the spinner on, the list and error panels collapsed and the first progress
        /// message. The list itself is filled later by LoadRead or
        /// LoadConfigurationSubItem103ViewModels.
        /// </summary>
        public ConfigurationAtomItem103BusinessHViewModel(EquipmentData equpimentData, ConfigurationAtomItem configurationAtomItem, bool offline)
        {
            _Offline = offline;
            _EquipmentData = equpimentData;
            Position = configurationAtomItem.Position;
            MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            SelectedConfigurationAtomItem = configurationAtomItem;
        }

        #region Propiedades

        /// <summary>
        /// Obtiene o establece IsSpin.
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
        /// Obtiene o establece la visibilidad de VisibilityConfigurationItem.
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
        /// Obtiene o establece la visibilidad de VisibilityConfigurationItemError.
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
        /// Obtiene o establece la visibilidad de VisibilityStatus.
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
        /// Obtiene o establece IsExpanded.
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

        /// <summary>
        /// Obtiene o establece Fix.
        /// </summary>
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
        /// Obtener el objeto de configuración.
        /// </summary>
        public ConfigurationAtomItem SelectedConfigurationAtomItem { get; private set; }

        /// <summary>
        /// Determina si la lista de la configuración ya se ha cargado.
        /// </summary>
        public bool IsLoaded { get; set; }

        /// <summary>
        /// Determina si al menos un elemento de la lista ha sido actualizado.
        /// </summary>
        public bool UserUpdated {get; set; }

        /// <summary>
        /// Lista de objetos de tipo ConfigurationAtomSubItem103BusinessHViewModel.
        /// </summary>
        public ObservableCollection<ConfigurationAtomSubItem103BusinessHViewModel> ConfigurationAtomSubItemList103BusinessH
        {
            get
            {
                return _ConfigurationAtomSubItem103;
            }
            set
            {
                _ConfigurationAtomSubItem103 = value;
                RaisePropertyChanged("ConfigurationAtomSubItemList103BusinessH");
            }
        }

        /// <summary>
        /// Obtiene o establece mensaje de progreso de la aplicación.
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
        /// Obtiene o establece mensaje de error de la aplicación.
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
        /// Obtiene la posición del ConfigurationAtomItem en el equipo.
        /// </summary>
        public int Position { get; private set; }

        /// <summary>
        /// Obtiene la cantidad de errores en la configuración.
        /// </summary>
        public int AmountErrors
        {
            get
            {
                return _AmountErrors;
            }
        }

        /// <summary>
        /// Obtiene la cantidad de actualizaciones de usuario en la configuración.
        /// </summary>
        public int AmountUserUpdates
        {
            get
            {
                return _AmountUserUpdates;
            }
        }

        /// <summary>
        /// Obtiene o establece el estado image de la configuración.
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
        /// Obtiene o establece la descripción de ImageStatus.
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
        /// Gets the CloseConfigurationCommand.
        /// </summary>
        public RelayCommand CloseConfigurationCommand
        {
            get
            {
                if (_CloseConfigurationCommand == null)
                {
                    // The command is created once on first access and reused afterwards. Its
                    // parameter is ignored.
                    _CloseConfigurationCommand = new RelayCommand(x => this.CloseConfiguration());
                }

                return _CloseConfigurationCommand;
            }
        }

        #endregion

        #region Métodos Publicos

        /// <summary>
        /// Carga los objetos ConfigurationAtomSubItem103BusinessHViewModel desde un archivo de configuración.
        /// </summary>
        /// <param name="configurationAtomItemFileModel">Objeto con la configuración.</param>
        public void LoadConfigurationSubItem103ViewModels(ConfigurationAtomItemFileModel configurationAtomItemFileModel)
        {
            // The collection is created lazily and never cleared here, so loading twice appends
            // duplicates.
            if (_ConfigurationAtomSubItem103 == null)
            {
                _ConfigurationAtomSubItem103 = new ObservableCollection<ConfigurationAtomSubItem103BusinessHViewModel>();
            }

            // Count() is re-evaluated on every pass. An empty list adds nothing and raises no
            // notification.
            for (int index = 0; index < configurationAtomItemFileModel.ConfigurationAtomSubItem103.Count(); index++)
            {
                ConfigurationAtomSubItem103BusinessHViewModel configurationAtomSubItem = new ConfigurationAtomSubItem103BusinessHViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                // In this path the handlers are attached before any value is loaded.
                // IsReadingFromEquipment is set to false, so loading from the file runs as it
                // would outside a device read.
                configurationAtomSubItem.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                configurationAtomSubItem.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                configurationAtomSubItem.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;
                configurationAtomSubItem.IsReadingFromEquipment = false;
                // The position is taken from the file as stored, not renumbered as in LoadRead.
                configurationAtomSubItem.Position103 = configurationAtomItemFileModel.ConfigurationAtomSubItem103[index].Position103;
                configurationAtomSubItem.LoadCriterion103(configurationAtomItemFileModel.ConfigurationAtomSubItem103[index].Address, configurationAtomItemFileModel.ConfigurationAtomSubItem103[index].Criterion, configurationAtomItemFileModel.ConfigurationAtomSubItem103[index].BitCriterion);
                configurationAtomSubItem.LoadCot(configurationAtomItemFileModel.ConfigurationAtomSubItem103[index].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem103[index].Cot);
                configurationAtomSubItem.Function = configurationAtomItemFileModel.ConfigurationAtomSubItem103[index].Function;
                configurationAtomSubItem.Information = configurationAtomItemFileModel.ConfigurationAtomSubItem103[index].Information;
                configurationAtomSubItem.LoadType(configurationAtomItemFileModel.ConfigurationAtomSubItem103[index].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem103[index].Type);
                configurationAtomSubItem.LoadOnCommand103(configurationAtomItemFileModel.ConfigurationAtomSubItem103[index].OnCommand);
                configurationAtomSubItem.LoadOffCommand103(configurationAtomItemFileModel.ConfigurationAtomSubItem103[index].OffCommand);
                _ConfigurationAtomSubItem103.Add(configurationAtomSubItem);
            }
        }

        /// <summary>
        /// Carga los objetos ConfigurationAtomSubItem103BusinessHViewModel desde el equipo.
        /// </summary>
        /// <param name="response">Objeto con la respuesta del equipo.</param>
        /// <param name="elements">Cantidad de elementos previos a esta lectura.</param>
        public void LoadRead(CommandResponse response, ushort elements)
        {
            // On error, the list is hidden and the device's error description is shown. The
            // collection is left untouched, and the spinner is stopped below in either branch.
            if (response.Error == true)
            {
                VisibilityConfigurationItemError = Visibility.Visible;
                VisibilityConfigurationItem = Visibility.Collapsed;
                MessageError = response.DataConfigurationItem.ErrorDescription;
                LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
            }
            else
            {
                if (_ConfigurationAtomSubItem103 == null)
                {
                    ConfigurationAtomSubItemList103BusinessH = new ObservableCollection<ConfigurationAtomSubItem103BusinessHViewModel>();
                }
                int index;
                // Items are added to the backing field directly, without raising a property change
                // for the whole list. Successive reads therefore append to the same collection
                // rather than replacing it.
                for (index = 0; index < response.DataConfigurationItem._Data103.Count(); index++)
                {
                    ConfigurationAtomSubItem103BusinessHViewModel configurationAtomSubItem = new ConfigurationAtomSubItem103BusinessHViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                    // The flag stays true while the values from the device are loaded, so those
                    // loads are marked as reading from the equipment. It is cleared again only
                    // after the item has been added to the collection.
                    configurationAtomSubItem.IsReadingFromEquipment = true;
                    configurationAtomSubItem.Address = response.DataConfigurationItem._Data103[index].Address;
                    configurationAtomSubItem.LoadCriterion103(response.DataConfigurationItem._Data103[index].Address, response.DataConfigurationItem._Data103[index].Criterion, response.DataConfigurationItem._Data103[index].BitCriterion);
                    configurationAtomSubItem.LoadCot(response.DataConfigurationItem._Data103[index].Address, null, response.DataConfigurationItem._Data103[index].Cot);
                    configurationAtomSubItem.Function = response.DataConfigurationItem._Data103[index].Function;
                    configurationAtomSubItem.Information = response.DataConfigurationItem._Data103[index].Information;
                    configurationAtomSubItem.LoadType(response.DataConfigurationItem._Data103[index].Address, null, response.DataConfigurationItem._Data103[index].Type);
                    configurationAtomSubItem.LoadOnCommand103(response.DataConfigurationItem._Data103[index].OnCommand);
                    configurationAtomSubItem.LoadOffCommand103(response.DataConfigurationItem._Data103[index].OffCommand);
                    // Positions continue the numbering of earlier reads and start at 1. For
                    // example, with elements = 32 and index = 0 this item gets 33. The sum is cast
                    // to ushort, so a value above 65535 wraps around.
                    configurationAtomSubItem.Position103 = (ushort)(index + 1 + elements);
                    // In this path the handlers are attached after the values are loaded, so
                    // loading device data does not raise the parent's user-update handler.
                    configurationAtomSubItem.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItemList_UserUpdated;
                    configurationAtomSubItem.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItemList_DropDownClose;
                    configurationAtomSubItem.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItemList_DropDownOpen;
                    _ConfigurationAtomSubItem103.Add(configurationAtomSubItem);
                    // The flag is cleared only after all loads and the event subscriptions, so
                    // later changes to this item count as user edits.
                    configurationAtomSubItem.IsReadingFromEquipment = false;
                }
                VisibilityConfigurationItem = Visibility.Visible;
                int count = _ConfigurationAtomSubItem103.Count();
                int? numItem = _EquipmentData.ProductionEquipmentVersion.IEC103Binarys;
                // The list-changed notification is raised only once the collection holds at least
                // the number of binaries the equipment version declares, so the view refreshes
                // once after the last partial read rather than on every batch. If IEC103Binarys is
                // null, the lifted comparison is false and no notification is raised here.
                if (count >= numItem)
                {
                    RaisePropertyChanged("ConfigurationAtomSubItemList103BusinessH");
                }
            }
            // Runs for both success and error, so the spinner always stops after a read response.
            IsSpin = false;
        }

        /// <summary>
        /// Carga la información de la configuración escrita en el equipo.
        /// </summary>
        /// <param name="response">Objeto con la información de la respuesta del comando.</param>
        public void LoadWrite(CommandResponse response)
        {
            // This path acts only when the selected item's type string matches the 103 identifier.
            // For other types the view state is left unchanged.
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom103)
            {
                IsSpin = false;
                VisibilityConfigurationItem = Visibility.Visible;
                VisibilityConfigurationItemError = Visibility.Collapsed;
                MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            }
        }

        /// <summary>
        /// Ocultar la barra de progreso y mostrar la lista.
        /// </summary>
        public void NotLoadDefaultConfiguration()
        {
            IsSpin = false;
            VisibilityConfigurationItem = Visibility.Visible;
            VisibilityConfigurationItemError = Visibility.Collapsed;
            MessageProgress = Resources.XamlWindowConfigurationsProgress1;
        }

        /// <summary>
        /// Muestra el mensaje de error de la configuración.
        /// </summary>
        /// <param name="error">Descripción del error.</param>
        public void LoadConfigurationItemError(string error)
        {
            // Only stops the spinner and sets the text. The caller chooses which panel is visible.
            IsSpin = false;
            MessageError = error;
        }

        /// <summary>
        /// Muestra el progreso de carga de la lista.
        /// </summary>
        public void LoadProgress()
        {
            // Hides both the list and the error panel while loading, and switches to the second
            // progress message.
            IsSpin = true;
            MessageProgress = Resources.XamlWindowConfigurationsProgress2;
            VisibilityConfigurationItem = Visibility.Collapsed;
            VisibilityConfigurationItemError = Visibility.Collapsed;
        }

        #endregion

        #region Métodos Privados


        /// <summary>
        /// Lanza el evento de cierre de la configuración.
        /// </summary>
        private void CloseConfiguration()
        {
            if (ConfigurationAtomItemListClose != null)
            {
                // Raised with the item's Id and a false flag. Nothing happens if no handler is
                // attached.
                ConfigurationAtomItemListClose(this, new ConfigurationAtomItemEventArgs(SelectedConfigurationAtomItem.Id, false));
            }
        }

        /// <summary>
        /// Sets the status icon to the warning image with its tooltip and makes it visible. The
        /// image path is a WPF pack-style resource path inside the SICom assembly.
        /// </summary>
        private void ChangeStatus()
        {
            VisibilityStatus = Visibility.Visible;
            ToolTipImageStatus = Resources.XamlWindowConfigurationsInfo8;
            ImageStatus = @"/SICom;component/Images/16x16/Warning.png";
        }

        #endregion

        #region manejo de Eventos

        /// <summary>
        /// Lanza un evento avisando, al InteractionViewModel, que la lista fue actualizada por el usuario.
        /// </summary>
        public event EventHandler ConfigurationAtomItemListUserUpdated;

        /// <summary>
        /// Detecta cuando un ConfigurationAtomSubItem103BusinessHViewModel es actualizado por el usuario y lo comunica mediante el evento ConfigurationAtomItemListUserUpdated.
        /// </summary>
        /// <param name="sender">Objeto que lanza el evento.</param>
        /// <param name="e">Argumentos del evento.</param>
        private void ConfigurationSubItemList_UserUpdated(object sender, EventArgs e)
        {
            // The item is marked as updated even when the type check below fails. In that case no
            // count or warning icon is updated, but the event is still forwarded.
            UserUpdated = true;
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtom103)
            {
                // The count is recomputed from all items, not incremented, so an item edited twice
                // counts once. An item whose UserUpdate flag is cleared drops out of the next
                // recount.
                _AmountUserUpdates = _ConfigurationAtomSubItem103.Where(x => x.UserUpdate == true).Count();
                // Shows the warning icon for unsaved changes. Nothing in this class hides it
                // again.
                ChangeStatus();
            }
            if (ConfigurationAtomItemListUserUpdated != null)
            {
                ConfigurationAtomItemListUserUpdated(this, e);
            }
        }

        /// <summary>
        /// Lanza un evento cuando se abre un desplegable de un ConfigurationAtomSubItem103BusinessHViewModel.
        /// </summary>
        public event EventHandler ConfigurationAtomItemListDropDownOpen;
        private void ConfigurationSubItemList_DropDownOpen(object sender, EventArgs e)
        {
            // Fix is false while a dropdown of any sub-item is open and true again when one
            // closes. With overlapping dropdowns, the last event received decides the value.
            Fix = false;
            if (ConfigurationAtomItemListDropDownOpen != null)
            {
                ConfigurationAtomItemListDropDownOpen(this, e);
            }
        }

        /// <summary>
        /// Lanza un evento cuando se cierra un desplegable de un ConfigurationAtomSubItem103BusinessHViewModel.
        /// </summary>
        public event EventHandler ConfigurationAtomItemListDropDownClose;
        private void ConfigurationSubItemList_DropDownClose(object sender, EventArgs e)
        {
            Fix = true;
            if (ConfigurationAtomItemListDropDownClose != null)
            {
                ConfigurationAtomItemListDropDownClose(this, e);
            }
        }

        /// <summary>
        /// Lanza un evento indicando el cierre de la configuración.
        /// </summary>
        public event EventHandler<ConfigurationAtomItemEventArgs> ConfigurationAtomItemListClose;
        #endregion
    }
}
