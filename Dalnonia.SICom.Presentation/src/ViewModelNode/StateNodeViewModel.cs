using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;

namespace Dalnonia.SICom.Presentation.ViewModelNode
{
    /// <summary>
    /// Node of one equipment state in the states tree. It is named by the translated name of the
    /// state reply and shows the last value read; a failed read shows the error image and the
    /// device message.
    /// </summary>
    public class StateNodeViewModel : ViewModelBase, INode
    {
        #region Fields

        private const string NodeImage = "/SICom;component/Images/16x16/None.png";
        private const string NodeImageError = "/SICom;component/Images/16x16/Error.png";

        private bool _IsExpanded;
        private bool _IsSelected;
        private string _ImageNode = NodeImage;
        private string _ToolTipImage;
        private string _Value;
        private ObservableCollection<INode> _Children;
        private EquipmentData _EquipmentData;

        #endregion

        #region Events

        public event EventHandler<NodeSelectorEventArgs> SelectedItem;

        #endregion

        #region Constructor

        public StateNodeViewModel(CommandResponse response, EquipmentData equipmentData)
        {
            _EquipmentData = equipmentData;
            _Children = new ObservableCollection<INode>();
            Id = response.Id.HasValue ? response.Id.Value.ToString() : Guid.NewGuid().ToString();
            NameNode = response.NameTranslated;
            LoadResponse(response);
        }

        #endregion

        #region INode Members

        public string Id { get; set; }

        public string NameNode { get; set; }

        public string ImageNode
        {
            get { return _ImageNode; }
            set
            {
                _ImageNode = value;
                RaisePropertyChanged("ImageNode");
            }
        }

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
        /// A state node only shows a value; selecting it raises no selection for the workspace.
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
        /// The state value as text: the signed value when present, else the unsigned one.
        /// </summary>
        public string Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                RaisePropertyChanged("Value");
            }
        }

        /// <summary>
        /// Takes the reply of this state from the new replies; replies of other states are left
        /// to their own nodes.
        /// </summary>
        public void UpdateNode(ObservableCollection<CommandResponse> responses)
        {
            CommandResponse response = responses.Where(x => x.NameTranslated == NameNode).FirstOrDefault();
            if (response != null)
            {
                LoadResponse(response);
            }
        }

        #endregion

        #region Private Methods

        private void LoadResponse(CommandResponse response)
        {
            if (response.Error || response.DataState == null)
            {
                ImageNode = NodeImageError;
                ToolTipNodeImage = response.MessageError;
                return;
            }

            ImageNode = NodeImage;
            ToolTipNodeImage = null;
            if (response.DataState.State.HasValue)
            {
                Value = response.DataState.State.Value.ToString();
            }
            else if (response.DataState.uState.HasValue)
            {
                Value = response.DataState.uState.Value.ToString();
            }
        }

        #endregion
    }
}
