using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;


namespace Dalnonia.SICom.Presentation.ViewModelNode
{
    /// <summary>
    /// Nodo de las estructuras de configuracion
    /// </summary>
    public class ConfigurationAtomNodeViewModel : Dalnonia.SICom.Presentation.Core.ViewModelBase, INode
    {
        #region Atributos de Configuration

        // Estado de expansion del nodo 
        private bool _IsExpanded;

        // Estado de selección del nodo
        private bool _IsSelected;

        private Domain.Equipment.Entities.ConfigurationAtom _ConfigurationAtom;

        private ObservableCollection<INode> _Children;

        private EquipmentData _EquipmentData;
        private string _ToolTipImage;
        #endregion

        // Declaracion del delegado-Observador 
        public event EventHandler<NodeSelectorEventArgs> SelectedItem;

        #region Constructores

        public ConfigurationAtomNodeViewModel(Domain.Equipment.Entities.ConfigurationAtom configurationAtom, EquipmentData equipmentData)
        {
            _ConfigurationAtom = configurationAtom;
            _EquipmentData = equipmentData;
            _Children = new ObservableCollection<INode>();

            Id = configurationAtom.Id.ToString();
            NameNode = configurationAtom.ConfigurationAtomTranslated(equipmentData.Culture);
            ToolTipNodeImage = null;

            RaisePropertyChanged("ImageNode");

            // Se detiene la comprobacion de la validez configuración. En este pry pueden haber configuraciones sin item
            if (configurationAtom.ConfigurationAtomItems.Count >= 1)
                LoadChilds();

        }
        #endregion


        #region Propiedades

        public string Id { get; set; }

        public string NameNode{ get; set; }

        /// <summary>
        /// Path del icono del nodo 
        /// </summary>
        public string ImageNode
        {
            get { return "/SICom;component/Images/16x16/Configuration.png"; }
        }

        public int Position
        {
            get
            {
                if (_ConfigurationAtom != null)
                    return _ConfigurationAtom.Position;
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
                        var selector = new NodeSelectorEventArgs(_ConfigurationAtom, NodeSelector.ConfigurationAtom);
                        if (SelectedItem != null)
                            SelectedItem(this, selector);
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

        string INode.Id { get { return Id; } set { Id = value; } }

        #endregion

        #region Metodos
        private void LoadChilds()
        {
            //Se agrego la validacion del item para visualizarlos en en el menu de configuracion
            var items =
                from i in _ConfigurationAtom.ConfigurationAtomItems
                where
                i.Type.ToString() == General.IdentifierConfigurationAtomDemand ||
                i.Type.ToString() == General.IdentifierConfigurationAtomOutputs ||
                i.Type.ToString() == General.IdentifierConfigurationAtomMaskEvents ||
                i.Type.ToString() == General.IdentifierConfigurationAtomChannels ||
                i.Type.ToString() == General.IdentifierConfigurationAtomNameValue ||
                i.Type.ToString() == General.IdentifierConfigurationAtomRelayModel ||
                i.Type.ToString() == General.IdentifierConfigurationAtomDNP3 ||
                i.Type.ToString() == General.IdentifierConfigurationAtomDNP3Analog ||
                i.Type.ToString() == General.IdentifierConfigurationAtomDNP3AnalogExtend ||
                i.Type.ToString() == General.IdentifierConfigurationAtom103 ||
                i.Type.ToString() == General.IdentifierConfigurationAtom104Binary ||
                i.Type.ToString() == General.IdentifierConfigurationAtom104Mesaurement ||
                i.Type.ToString() == General.IdentifierConfigurationAtom104Counter ||
                i.Type.ToString() == General.IdentifierConfigurationAtom104Maneuver ||
                i.Type.ToString() == General.IdentifierConfigurationAtomMeasure ||
                i.Type.ToString() == General.IdentifierConfigurationAtomDNP3AnalogMultiplier
                orderby i.Position
                select i;

            foreach (var item in items)
            {
                if (!item.IsHidden)
                {
                    var node = new ConfigurationAtomItemNodeViewModel(item, _EquipmentData);
                    node.SelectedItem += new EventHandler<NodeSelectorEventArgs>(NodeViewModel_SelectedItem);
                    _Children.Add(node);
                }
            }
        }

        void NodeViewModel_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            if (SelectedItem != null)
                SelectedItem(this, e);
        }
        #endregion
    }

}
