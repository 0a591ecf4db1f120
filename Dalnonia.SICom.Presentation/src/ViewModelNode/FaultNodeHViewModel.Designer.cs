using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;


namespace Dalnonia.SICom.Presentation.ViewModelNode
{
    public class FaultNodeHViewModel : WorkspaceViewModel, INode
    {
        #region Atributos
        // Estado de expansion del nodo 
        private bool _IsExpanded;

        // Estado de selección del nodo
        private bool _IsSelected;

        // Respuesta seleccionada
        private CommandResponse _Response;

        // Collection de los nodos hijos del nodo actual
        private ObservableCollection<INode> _Children;

        private EquipmentData _EquipmentData;
        private bool _IsInvalid;

        #endregion

        #region Declaración de Delegados - Eventos.
        // Declaracion del delegado Observador

        public event EventHandler<NodeSelectorEventArgs> SelectedItem;

        #endregion

        #region Constructor
        public FaultNodeHViewModel(CommandResponse response, EquipmentData equipmentData)
        {
            if (response == null) throw new ArgumentNullException("response");

            Id = Guid.NewGuid().ToString();
            _EquipmentData = equipmentData;
            _Response = response;
            _Children = new ObservableCollection<INode>();

            CheckFault();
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
            get { return "/SICom;component/Images/16x16/FaultReport.png"; }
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
                        //logica para cuando el nodo es seleccionado
                        //Comprobamos que el evento no sea null

                        if (SelectedItem != null)
                            SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.Fault, _Response, _IsInvalid));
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
        /// <summary>
        /// Informacion de la respuesta
        /// </summary>
        public CommandResponse Response
        {
            get { return _Response; }
            private set { _Response = value; }
        }

        /// <summary>
        /// Indica si el registro es invalido
        /// </summary>
        public bool IsInValid { get { return _IsInvalid; } }

        /// <summary>
        /// Takes the reply of this record from the new replies and checks it again.
        /// </summary>
        public void UpdateNode(ObservableCollection<CommandResponse> responses)
        {
            CommandResponse response = responses.Where(x => x != null && x.Name == NameNode).FirstOrDefault();
            if (response != null)
            {
                _Response = response;
                CheckFault();
            }
        }

        private void CheckFault()
        {


            if (_Response.DataFaultExtendH.IsCorrect)
            {
                if (_EquipmentData.ProductionEquipmentVersion.AnalogChannels == _Response.DataFaultExtendH.AnalogChannels &&
                   _EquipmentData.ProductionEquipmentVersion.DigitalChannels == _Response.DataFaultExtendH.DigialChannels &&
                   _EquipmentData.ProductionEquipmentVersion.SamplesCycles == _Response.DataFaultExtendH.SamplesCycles)
                {
                    NameNode = _Response.DataFaultExtendH.OscilloDateTimeCulture + " #:" + _Response.DataFaultExtendH.Fault.ToString();
                    _IsInvalid = false;
                }
                else
                {
                    NameNode = "-";
                    _IsInvalid = true;
                }
                
            }
            else
            {
                NameNode = "-" ;
                _IsInvalid = true;
            }
        }
        #endregion
    }

}
