using System;
using System.Collections.ObjectModel;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Properties;


namespace Dalnonia.SICom.Presentation.ViewModelNode
{
    /// <summary>
    /// Nodo para las configuraciones hibridas del aplicativo
    /// </summary>
    public class HybridNodeViewModel : Dalnonia.SICom.Presentation.Core.ViewModelBase, INode
    {
        #region Atributos de Configuration
        private const string NodeImage = "/SICom;component/Images/16x16/Hybrid.png";
        private const string NodeImageOff = "/SICom;component/Images/16x16/HybridOff.png";

        // Estado de expansion del nodo 
        private bool _IsExpanded;
        // Estado de selección del nodo
        private bool _IsSelected;
        // Configuracion item seleccionada
        private Domain.Equipment.Entities.ConfigurationAtomItem _ConfigurationAtomItem;
        // setting seleccionada
        private Domain.Equipment.Entities.Setting _Setting;
        // Collection de los nodos hijos del nodo actual
        private ObservableCollection<INode> _Children;
        private string _ToolTipImage;

        private string _ImageNode;
        #endregion

        // Declaracion del delegado-Observador para la seleccion del item
        public event EventHandler<NodeSelectorEventArgs> SelectedItem;
        #region Constructores
        public HybridNodeViewModel(Domain.Equipment.Entities.ConfigurationAtomItem configurationAtomItem, Setting setting, EquipmentData equipmentData)
        {
            _ConfigurationAtomItem = configurationAtomItem;
            _Setting = setting;
            Id = _ConfigurationAtomItem.Id.ToString();

            if (setting != null) AlternativeId = setting.Id;

            _Children = new ObservableCollection<INode>();
            NameNode = configurationAtomItem.ConfigurationItemTranslated(equipmentData.Culture);
            ToolTipNodeImage = null;

            ImageNode = NodeImageOff;

            IsLoaded = false;
        }
        #endregion

        #region Propiedades

        public string Id { get; set; }

        public string NameNode { get; set; }

        /// <summary>
        /// Path del icono del nodo 
        /// </summary>
        public string ImageNode
        {
            get { return _ImageNode; }
            set
            {
                _ImageNode = value;

                RaisePropertyChanged("ImageNode");
            }
        }

        public int Position
        {
            get
            {
                if (_ConfigurationAtomItem != null)
                    return _ConfigurationAtomItem.Position;
                else
                    return 0;
            }
            set
            {

                RaisePropertyChanged("Position");
            }
        }
        /// <summary>
        /// Devuelve o establece el estado de expansion del nodo 
        /// </summary>
        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                if (value != _IsExpanded)
                {
                    _IsExpanded = value;
                    RaisePropertyChanged("IsExpanded");
                }
            }
        }
        /// <summary>
        /// Devuelve o establece el estado de seleccion del nodo 
        /// </summary>

        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                if (value != _IsSelected)
                {
                    _IsSelected = value;
                    RaisePropertyChanged("IsSelected");

                    if (_IsSelected)//Cuando el item es seleccionado
                    {

                        if (_ConfigurationAtomItem.Address == 0)
                        {
                            if (SelectedItem != null)
                                SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.Hybrid, null, _Setting));
                        }
                        else
                        {
                            #region Logica nodo seleccionado
                            if (SelectedItem != null)
                                SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.Hybrid, _ConfigurationAtomItem, _Setting));
                            #endregion
                        }

                    }
                }
            }
        }

        // Establecemos la el id del registro en otro formato int xq es extraño, nos viene informado en un string
        public int? AlternativeId
        { get; private set; }

        public ObservableCollection<INode> Children
        {
            get { return _Children; }
            set
            {
                _Children = value;

                RaisePropertyChanged("Children");
            }
        }

        public FontWeight FontWeightNode
        {
            get { return FontWeights.Normal; }
        }

        public string ToolTipNodeImage
        {
            get { return _ToolTipImage; }
            set
            {
                _ToolTipImage = value;
                RaisePropertyChanged("ToolTipNodeImage");
            }
        }

        /// <summary>
        /// Seleccion del equipamiento
        /// </summary>
        public ConfigurationAtomItem SelectedConfigurationAtomItem
        {
            get { return _ConfigurationAtomItem; }
        }

        /// <summary>
        /// Seleccion del setting
        /// </summary>
        public Setting SelectedSetting
        {
            get { return _Setting; }
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Refresca el estado del nodo
        /// </summary>
        public void UpdateNode(CommandResponse response)
        {
            if (response != null)
            {
                if (response.DataConfigurationItem != null)
                {
                    if (response.DataConfigurationItem != null)
                        ToolTipNodeImage = Dalnonia.SICom.Presentation.Properties.Resources.XamlLastUpdate + response.DataConfigurationItem.TimeLocated;
                    
                    ImageNode = NodeImage;
                    IsLoaded = true;
                }
            }
            else
            {
                ToolTipNodeImage = null;
                
                ImageNode = NodeImageOff;
                IsLoaded = false;
            }
        }

        /// <summary>
        /// Actualiza la informacion del nodo con la seleccion actual
        /// </summary>
        public void UpdateNode()
        {
            ImageNode = NodeImage;
            IsLoaded = true;
        }

        /// <summary>
        /// Estado del nodo
        /// </summary>
        public bool IsLoaded { get; set; }
        #endregion
    }

}
