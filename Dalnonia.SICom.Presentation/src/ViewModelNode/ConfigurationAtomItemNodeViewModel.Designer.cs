using System;
using System.Collections.ObjectModel;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Infrastructure.Resources;


namespace Dalnonia.SICom.Presentation.ViewModelNode
{
    /// <summary>
    /// Nodo del item de configuracion
    /// </summary>
    public class ConfigurationAtomItemNodeViewModel : Dalnonia.SICom.Presentation.Core.ViewModelBase, INode
    {
        #region Atributos de Configuration

        // Estado de expansion del nodo 
        private bool _IsExpanded;

        // Estado de selección del nodo
        private bool _IsSelected;

        private ConfigurationAtomItem _ConfigurationAtomItem;

        private ObservableCollection<INode> _Children;

        private string _ToolTipImage;

        private string _ImageNode;
        private string _NameNode;

        // Eqipo seleccionado
        private EquipmentData _EquipmentData;
        #endregion

        public event EventHandler<NodeSelectorEventArgs> SelectedItem;

        private bool _MarkTreeItems = true;

        #region Constructores
        private const string NodeImage = "/SICom;component/Images/16x16/ConfigurationItem.png";
        private const string NodeImageOff = "/SICom;component/Images/16x16/ConfigurationItemOff.png";

        public ConfigurationAtomItemNodeViewModel(ConfigurationAtomItem configurationAtomItem, EquipmentData equipmentData)
        {

            _ConfigurationAtomItem = configurationAtomItem;
            _EquipmentData = equipmentData;
            Id = _ConfigurationAtomItem.Id.ToString();

            _Children = new ObservableCollection<INode>();
            NameNode = configurationAtomItem.ConfigurationItemTranslated(equipmentData.Culture);
            ToolTipNodeImage = null;

            ImageNode = NodeImageOff;

            IsLoaded = false;
        }
        #endregion

        #region Propiedades
        public string Id { get; set; }

        public string NameNode
        {
            get { return _NameNode; }
            set
            {
                _NameNode = value;
                RaisePropertyChanged("NameNode");
            }
        }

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

                    if (_IsSelected)//When the item is selected
                    {
                        try
                        {
                            if (SelectedItem != null)
                                SelectedItem(this, new NodeSelectorEventArgs(_ConfigurationAtomItem, NodeSelector.ConfigurationAtomItem));
                        }
                        catch (Exception)
                        {

                            throw;
                        }

                    }
                }
            }
        }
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
        /// Estado del nodo
        /// </summary>
        public bool IsLoaded { get; set; }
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
                    ToolTipNodeImage = Dalnonia.SICom.Presentation.Properties.Resources.XamlLastUpdate + response.DataConfigurationItem.TimeLocated;
                    if (MarkTreeItems)
                        ImageNode = NodeImage;
                    else
                        ImageNode = NodeImageOff;
                    MarkTreeItems = true;
                    IsLoaded = true;
                }
            }
            else
            {
                NameNode = _ConfigurationAtomItem.ConfigurationItemTranslated(_EquipmentData.Culture);
                ToolTipNodeImage = null;
                if (MarkTreeItems)
                    ImageNode = NodeImageOff;
                else
                    ImageNode = NodeImage;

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
        /// Actualiza el nombre del nodo
        /// </summary>
        public void UpdateName(string name)
        {
            if(string.IsNullOrEmpty(name))
                NameNode = _ConfigurationAtomItem.ConfigurationItemTranslated(_EquipmentData.Culture);
            else
                NameNode = name;
        }

        /// <summary>
        /// Indicates if the item will be painted
        /// as the informed items in some responses
        /// </summary>
        public bool MarkTreeItems
        {
            get { return _MarkTreeItems; }
            set { _MarkTreeItems = value; }
        }

        #endregion
    }

}
