using System;
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;


namespace Dalnonia.SICom.Presentation.ViewModelNode
{
    public class DemandNodeViewModel : WorkspaceViewModel, INode
    {
        #region Atributos

        //Estado de expasion del nodo 
        private bool _IsExpanded;

        //Estado de seleccio del nodo
        private bool _IsSelected;

        private CommandResponse _Response;

        private ObservableCollection<INode> _Children; 

        #endregion

        //Declaracion del delegado Observador
        public event EventHandler<NodeSelectorEventArgs> SelectedItem;

     
        #region Constructor
        public DemandNodeViewModel(string name)
        {
            Id = name;
            NameNode = name;
            _Children = new ObservableCollection<INode>();
            RaisePropertyChanged("ImageNode");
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
            get { return "/SICom;component/Images/16x16/Demand.png"; }
        }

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

                    if (_IsSelected)
                    {
                        if (SelectedItem != null)
                            SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.Demand, null));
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

        public CommandResponse Response
        {
            get { return _Response; }
            private set { _Response = value; }
        }
        #endregion
    }

}
