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
    /// Nodo de las configuraciones
    /// </summary>
    public class ConfigurationInputsNodeViewModel : Dalnonia.SICom.Presentation.Core.WorkspaceViewModel, INode
    {
        #region Atributos
        // Estado de expansion del nodo 
        private bool _IsExpanded;

        // Estado de selección del nodo
        private bool _IsSelected;



        // Collection de los nodos hijos del nodo actual
        private ObservableCollection<INode> _Children;

        private int _Id;

        #endregion

        // Declaracion del delegado-Observador Lo que vayamos a utilizar
        public event EventHandler<NodeSelectorEventArgs> SelectedItem;

        #region Constructores

        public ConfigurationInputsNodeViewModel(int filterId, string name, int  position)
        {
            _Id = filterId;
            Id = filterId.ToString();
            _Children = new ObservableCollection<INode>();
            NameNode = name;
            Position =  position;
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
            get { return "/SICom;component/Images/16x16/ConfigurationInputs.png"; }
        }

        public int Position { get; set; }

        /// <summary>
        /// Devuelve o establece el estado de expansion del nodo 
        /// </summary>
        /// 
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
        /// 
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                if (value != _IsSelected)
                {
                    _IsSelected = value;
                    RaisePropertyChanged("IsSelected");

                    //logica para cuando el nodo es seleccionado
                    //Comprobamos que el evento no sea null

                    if (_IsSelected)
                    {
                        if (SelectedItem != null)
                            SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.ConfigurationInputs, null, Id));
                    }
                }
            }
        }


        #endregion

        #region Methods
        public ObservableCollection<INode> Children
        {
            get { return _Children; }
            set
            {
                _Children = value;

                RaisePropertyChanged("Children");
            }
        }

        public void AddChildNode(ConfigurationItem configurationItem, string name, int postion)
        {
            ConfigurationInputNodeViewModel Child = new ConfigurationInputNodeViewModel(configurationItem, name, postion);
            Child.SelectedItem += new EventHandler<NodeSelectorEventArgs>(ConfigurationNodeViewModel_SelectedItem);
            _Children.Add(Child);
        }

        void ConfigurationNodeViewModel_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            if (SelectedItem != null)//Se chequea que el evento tenga al menos un delegado
                SelectedItem(this, e); //Notifica el evento al delegado

        }
        #endregion
    }

}
