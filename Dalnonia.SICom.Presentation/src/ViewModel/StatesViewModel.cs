using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.ViewModelNode;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// States workspace (states types A to D). The states are already polled by the main monitor,
    /// so this workspace queues no requests of its own: it shows in a tree each state reply the
    /// engine reports, single (State) or grouped (StateB). The engine reports only changes, so on
    /// opening it asks for the current states once (ForceRefresh), as the counters window does.
    /// </summary>
    public class StatesViewModel : WorkspaceViewModel
    {
        #region Fields

        private RibbonStatus _RibbonStatus;
        private string _NameArea;
        private EquipmentData _EquipmentData;
        private SIComEngine _SiComEngine;
        private ObservableCollection<INode> _Nodes;
        private string _ImageStatus = "/SICom;component/Images/16x16/Run.png";
        private string _ToolTipImageStatus = Resources.MessageInfoMonitoring;

        #endregion

        #region Events

        /// <summary>
        /// Event Selected workspace
        /// </summary>
        public event EventHandler<WorkspaceEventArgs> SelectedWorkspace;

        /// <summary>
        /// Event Selected ribbon status
        /// </summary>
        public event EventHandler<RibbonStatusEventArgs> ChangedRibbonStatus;

        #endregion

        #region Constructor

        public StatesViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine)
        {
            if (ribbon == null)
            {
                throw new ArgumentNullException("ribbon");
            }

            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }

            if (engine == null)
            {
                throw new ArgumentNullException("engine");
            }

            this.NameArea = Resources.WorkspaceNameStates;
            this._RibbonStatus = ribbon;
            this._EquipmentData = equipmentData;

            this.InitData();

            // Engine SICom
            this._SiComEngine = engine;
            this._SiComEngine.ProgressChanged += this.SiComEngine_ProgressChanged;
            this._SiComEngine.EngineError += this.SiComEngine_EngineError;
            // Set after subscribing, so the forced report of the current states reaches this view.
            this._SiComEngine.ForceRefresh = true;
        }

        #endregion

        #region Properties

        public RibbonStatus StatusRibbon
        {
            get { return this._RibbonStatus; }
            set
            {
                this._RibbonStatus = value;
                this.RaisePropertyChanged("StatusRibbon");
            }
        }

        public WorkspaceViewModel SelectedTab
        {
            get
            {
                // Reading this property raises SelectedWorkspace with the current ribbon status,
                // so the host can refresh its ribbon when the tab is shown.
                if (this.SelectedWorkspace != null)
                {
                    this.SelectedWorkspace(this, new WorkspaceEventArgs(this, this._RibbonStatus));
                }

                return this;
            }

            set
            {
                this.RaisePropertyChanged("SelectedTab");
            }
        }

        public string NameArea
        {
            get { return this._NameArea; }
            set
            {
                this._NameArea = Resources.TitleStartEntity + value + Resources.TitleEndEntity;
                this.RaisePropertyChanged("NameArea");
            }
        }

        public string WorkspaceImage
        {
            get { return "/SICom;component/Images/16x16/Equipment.png"; }
        }

        public string ToolTipImage
        {
            get { return Resources.ImageToolTipStates; }
        }

        public string ImageStatus
        {
            get { return this._ImageStatus; }
            set
            {
                this._ImageStatus = value;
                this.RaisePropertyChanged("ImageStatus");
            }
        }

        public string ToolTipImageStatus
        {
            get { return this._ToolTipImageStatus; }
            set
            {
                this._ToolTipImageStatus = value;
                this.RaisePropertyChanged("ToolTipImageStatus");
            }
        }

        public ObservableCollection<INode> Nodes
        {
            get { return this._Nodes; }
            set
            {
                this._Nodes = value;
                this.RaisePropertyChanged("Nodes");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unsubscribing keeps the engine from holding this view model alive after it is closed.
        /// </summary>
        public void Free()
        {
            this._SiComEngine.ProgressChanged -= this.SiComEngine_ProgressChanged;
            this._SiComEngine.EngineError -= this.SiComEngine_EngineError;
            this._SiComEngine = null;
            this._EquipmentData = null;
        }

        private void InitData()
        {
            this._Nodes = new ObservableCollection<INode>();
            // The equipment node builds one state node per state reply.
            EquipmentNodeViewModel equipmentNode = new EquipmentNodeViewModel(DefinitionGroup.State, this._EquipmentData);
            this._Nodes.Add(equipmentNode);
            this._Nodes[0].IsExpanded = true;
            this.RaisePropertyChanged("Nodes");
        }

        #endregion

        #region Private Events

        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            SIComEngineProgressChangedEventArgs args = (SIComEngineProgressChangedEventArgs)e;

            switch (args.Group)
            {
                case DefinitionGroup.State:
                    ((EquipmentNodeViewModel)this._Nodes[0]).UpdateNode(args.Responses.ResponseStates);
                    break;

                case DefinitionGroup.StateB:
                    ((EquipmentNodeViewModel)this._Nodes[0]).UpdateNode(args.Responses.ResponseStatesB);
                    break;

                // A counter reply may take the forced refresh set on opening: its report carries
                // the current states too.
                case DefinitionGroup.CounterB:
                case DefinitionGroup.CounterC:
                case DefinitionGroup.CounterF:
                    ((EquipmentNodeViewModel)this._Nodes[0]).UpdateNode(args.Responses.ResponseStates);
                    ((EquipmentNodeViewModel)this._Nodes[0]).UpdateNode(args.Responses.ResponseStatesB);
                    break;
            }
        }

        private void SiComEngine_EngineError(object sender, SIComEngineErrorEventArgs e)
        {
            this.ImageStatus = "/SICom;component/Images/16x16/Error.png";
            this.ToolTipImageStatus = e.Message;
        }

        #endregion
    }
}
