/*
 * Builds the tree node for one equipment configuration and its child nodes. The constructor
 * fetches the configuration through a service resolved for the equipment name, and the
 * configuration's own type decides which loader fills the children. Loaders either group items
 * under intermediate group nodes or add one leaf per item. Output loaders skip any item that has
 * an entry in the equipment's visibility list. Selecting this node raises SelectedItem with a
 * selector chosen from the type passed to the constructor. Selections in child nodes are re-raised
 * through this node, with this node's configuration attached.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Infrastructure.Resources;

namespace Dalnonia.SICom.Presentation.ViewModelNode
{
    public partial class ConfigurationNodeViewModel : WorkspaceViewModel, INode
    {
        private bool _IsExpanded;
        private bool _IsSelected;
        /// <summary>
        /// Set only by the physical, LED and logical output loaders. While it keeps its default
        /// value, forwarded child selections keep the child's own selector.
        /// </summary>
        private NodeSelector _NodeSelector;
        private Configuration _Configuration;
        private ObservableCollection<INode> _Children;
        private int _Id;
        /// <summary>
        /// Type passed to the constructor, used only to pick the selector in IsSelected; it can
        /// differ from _Configuration.Type, which is what chooses the loader.
        /// </summary>
        private int _Type;
        /// <summary>
        /// Supplies the equipment name used as the service key and the visibility list that hides
        /// items.
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        /// Raised both when this node is selected and when a child selection is forwarded by
        /// ConfigurationNodeViewModel_SelectedItem.
        /// </summary>
        public event EventHandler<NodeSelectorEventArgs> SelectedItem;

        /// <summary>
        /// Field order matters: _Id, _EquipmentData and _Children must be set before
        /// LoadConfiguration reads and fills them.
        /// </summary>
        public ConfigurationNodeViewModel(int configurationId, string name, EquipmentData equipmentData, int? type)
        {
            // Starts true; only LoadChildsLogicalOutputs clears it, when it adds no child.
            LoadFatherNode = true;
            _Id = configurationId;
            _EquipmentData = equipmentData;
            Id = configurationId.ToString();
            _Children = new ObservableCollection<INode>();
            NameNode = name;
            // A null type is stored as 0, which selects an event in IsSelected only if it equals
            // one of the compared identifiers.
            if (!type.HasValue)
            {
                _Type = 0;
            }
            else
            {
                _Type = type.Value;    
            }
            LoadConfiguration();
        }

                       
        #region INode Members

        public string Id { get; set; }

        public string NameNode { get; set; }

        public string ImageNode
        {
            get
            {
                return @"/SICom;component/Images/16x16/Configuration.png";
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _IsExpanded;
            }
            set
            {
                // Assigning the current value raises no notification.
                if (value != _IsExpanded)
                {
                    _IsExpanded = value;
                    RaisePropertyChanged("IsExpanded");
                }
            }
        }

        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                if (value != _IsSelected)
                {
                    _IsSelected = value;
                    RaisePropertyChanged("IsSelected");

                    // Only a change to selected raises the event; deselecting, or setting true
                    // again, raises nothing.
                    if (_IsSelected)
                    {
                        if (SelectedItem != null)
                        {
                            // _Type is compared as text against each identifier in independent
                            // checks, so a type matching none of them raises nothing. The filter
                            // argument is always null here, because the whole configuration is
                            // selected.
                            if (_Type.ToString() == General.IdentifierConfigurationOutput)
                            {
                                SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.ConfigurationOutputs, _Configuration, null));
                            }
                            if (_Type.ToString() == General.IdentifierConfigurationInput)
                            {
                                SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.ConfigurationInputs, _Configuration, null));
                            }
                            if (_Type.ToString() == General.IdentifierConfigurationDemand)
                            {
                                SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.ConfigurationDemand, _Configuration, null));
                            }
                            if (_Type.ToString() == General.IdentifierConfigurationModel)
                            {
                                SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.ConfigurationModel, _Configuration, null));
                            }
                            if (_Type.ToString() == General.IdentifierConfigurationPhisicalOutput)
                            {
                                SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.ConfigurationPhisicalOutputs, _Configuration,null));
                            }
                            if (_Type.ToString() == General.IdentifierConfigurationLed)
                            {
                                SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.ConfigurationLedOutputs, _Configuration, null));
                            }
                            if (_Type.ToString() == General.IdentifierConfigurationLogical)
                            {
                                SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.ConfigurationLogicalOutputs, _Configuration, null));
                            }
                        }
                    }
                }
            }
        }

        #endregion

        public ObservableCollection<INode> Children
        {
            get
            {
                // Returns a new sorted copy on every read, so adding to the returned collection
                // does not change _Children. The sort key is Position on whichever of the three
                // node types the child is; any other INode type fails the final cast. Example:
                // groups created in the order physical (2), LED (1), logical (3) are returned as
                // LED, physical, logical.
                return new ObservableCollection<INode>(_Children.OrderBy(x => x is ConfigurationOutputsNodeViewModel ? ((ConfigurationOutputsNodeViewModel)x).Position : x is ConfigurationInputsNodeViewModel ? ((ConfigurationInputsNodeViewModel)x).Position : ((ConfigurationOutputNodeViewModel)x).Position).ToList());
            }
            set
            {
                // Replaces the backing collection; the getter still returns a sorted copy of it.
                _Children = value;
                RaisePropertyChanged("Children");
            }
        }

        /// <summary>
        /// Stays true unless the logical-output loader finds no visible logical outputs.
        /// </summary>
        public bool LoadFatherNode { get; private set; }

        public Configuration SelectedConfiguration
        {
            get { return _Configuration; }
        }

        private void LoadConfiguration()
        {
            // The service implementation is resolved by equipment name, so each equipment can
            // supply its own.
            IConfigurationService serv = IoCFactory.Resolve<IConfigurationService>(_EquipmentData.EquipmentName);
            _Configuration = serv.FindConfigurationById(_Id);

            // The type checks are independent. A demand or model configuration matches none of
            // these loaders and gets no children.
            if (_Configuration.Type.ToString() == General.IdentifierConfigurationOutput)
            {
                LoadChildsOutputs();
            }

            if (_Configuration.Type.ToString() == General.IdentifierConfigurationInput)
            {
                LoadChildsInputs();
            }

            if (_Configuration.Type.ToString() == General.IdentifierConfigurationPhisicalOutput)
            {
                LoadChildsPhisicalOutputs();
            }

            if (_Configuration.Type.ToString() == General.IdentifierConfigurationLed)
            {
                LoadChildsLedsOutputs();
            }

            if (_Configuration.Type.ToString() == General.IdentifierConfigurationLogical)
            {
                LoadChildsLogicalOutputs();
            }
        }

        /// <summary>
        /// Groups visible output items under one group node per output type. Items are visited in
        /// Position order. An existing group is found by comparing a child's Id with the output
        /// type text. When none is found, a group is created only for LED (position 1), physical
        /// (2) or logical (3) types, and any other output type is dropped. Example: two LED items
        /// produce one LED group; the first item creates the group, and the second is added to it.
        /// </summary>
        private void LoadChildsOutputs()
        {
            foreach (ConfigurationItem item in _Configuration.ConfigurationItems.OrderBy(x => x.Position))
            {
                ConfigurationItemVisibility configItemVisibility;

                if (_EquipmentData.ConfigurationVisibilities != null)
                {
                    // An item that has any visibility entry is hidden; with no visibility list at
                    // all, every item is shown.
                    configItemVisibility = _EquipmentData.ConfigurationVisibilities.Where(x => x.ConfigurationItem.Id == item.Id).FirstOrDefault();
                }
                else
                {
                    configItemVisibility = null;
                }

                if (configItemVisibility == null)
                {
                    // Items without output data are skipped.
                    if (item.ConfigurationItemOutput != null)
                    {
                        INode nodeLogical = _Children.Where(x => x.Id == item.ConfigurationItemOutput.OutputType.ToString()).FirstOrDefault();
                        if (nodeLogical == null)
                        {
                            if (item.ConfigurationItemOutput.OutputType.ToString() == General.IdentifierLed)
                            {
                                nodeLogical = new ConfigurationOutputsNodeViewModel(item.ConfigurationItemOutput.OutputType, Resources.TitleNodeLed, 1);
                                ((ConfigurationOutputsNodeViewModel)nodeLogical).SelectedItem += new EventHandler<NodeSelectorEventArgs>(ConfigurationNodeViewModel_SelectedItem);
                                ((ConfigurationOutputsNodeViewModel)nodeLogical).AddChildNode(item, item.NameTranlated, item.Position);
                                _Children.Add(nodeLogical);
                            }
                            if (item.ConfigurationItemOutput.OutputType.ToString() == General.IdentifierPhiscialOutput)
                            {
                                nodeLogical = new ConfigurationOutputsNodeViewModel(item.ConfigurationItemOutput.OutputType, Resources.TitleNodePhisicalOutput, 2);
                                ((ConfigurationOutputsNodeViewModel)nodeLogical).SelectedItem += new EventHandler<NodeSelectorEventArgs>(ConfigurationNodeViewModel_SelectedItem);
                                ((ConfigurationOutputsNodeViewModel)nodeLogical).AddChildNode(item, item.NameTranlated, item.Position);
                                _Children.Add(nodeLogical);
                            }
                            if (item.ConfigurationItemOutput.OutputType.ToString() == General.IdentifierLogicalOutput)
                            {
                                nodeLogical = new ConfigurationOutputsNodeViewModel(item.ConfigurationItemOutput.OutputType, Resources.TitleNodeLogicalOutput, 3);
                                ((ConfigurationOutputsNodeViewModel)nodeLogical).SelectedItem += new EventHandler<NodeSelectorEventArgs>(ConfigurationNodeViewModel_SelectedItem);
                                ((ConfigurationOutputsNodeViewModel)nodeLogical).AddChildNode(item, item.NameTranlated, item.Position);
                                _Children.Add(nodeLogical);
                            }
                        }
                        else
                        {
                            ((ConfigurationOutputsNodeViewModel)nodeLogical).AddChildNode(item, item.NameTranlated, item.Position);
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Unlike the output loaders, this loader applies no visibility filter and no Position
        /// ordering while iterating. Only logical-input items are kept, all in a single group at
        /// position 1. AddChildNode receives each item's Position.
        /// </summary>
        private void LoadChildsInputs()
        {
            foreach (ConfigurationItem item in _Configuration.ConfigurationItems)
            {
                if (item.ItemType.ToString() == General.IdentifierLogicalInput)
                {
                    // The group is found by comparing child Ids with the logical-input identifier
                    // itself.
                    INode nodeLogical = _Children.Where(x => x.Id == General.IdentifierLogicalInput).FirstOrDefault();
                    if (nodeLogical == null)
                    {
                        nodeLogical = new ConfigurationInputsNodeViewModel(item.ItemType, Resources.TitleNodeLogicalInputs, 1);
                        ((ConfigurationInputsNodeViewModel)nodeLogical).SelectedItem += new EventHandler<NodeSelectorEventArgs>(ConfigurationNodeViewModel_SelectedItem);
                        ((ConfigurationInputsNodeViewModel)nodeLogical).AddChildNode(item, item.NameTranlated, item.Position);
                        _Children.Add(nodeLogical);
                    }
                    else
                    {
                        ((ConfigurationInputsNodeViewModel)nodeLogical).AddChildNode(item, item.NameTranlated, item.Position);
                    }
                }

            }

        }

        /// <summary>
        /// Adds one leaf per visible physical output, with no grouping. Leaves take item.Name,
        /// whereas grouped items use NameTranlated.
        /// </summary>
        private void LoadChildsPhisicalOutputs()
        {
            // Set before the loop, so forwarded leaf selections report ConfigurationPhisicalOutput
            // rather than the leaf's ConfigurationOutput.
            _NodeSelector = NodeSelector.ConfigurationPhisicalOutput;
            foreach (ConfigurationItem item in _Configuration.ConfigurationItems.OrderBy(x => x.Position))
            {
                ConfigurationItemVisibility configItemVisibility;

                if (_EquipmentData.ConfigurationVisibilities != null)
                {
                    configItemVisibility = _EquipmentData.ConfigurationVisibilities.Where(x => x.ConfigurationItem.Id == item.Id).FirstOrDefault();
                }
                else
                {
                    configItemVisibility = null;
                }

                if (configItemVisibility == null)
                {
                    if (item.ConfigurationItemOutput != null)
                    {
                        if (item.ConfigurationItemOutput.OutputType.ToString() == General.IdentifierPhiscialOutput)
                        {
                            INode nodeConfigLogical = new ConfigurationOutputNodeViewModel(item, item.Name, item.Position);
                            ((ConfigurationOutputNodeViewModel)nodeConfigLogical).SelectedItem += new EventHandler<NodeSelectorEventArgs>(ConfigurationNodeViewModel_SelectedItem);
                            _Children.Add(nodeConfigLogical);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Same as the physical loader, but for LED outputs.
        /// </summary>
        private void LoadChildsLedsOutputs()
        {
            foreach (ConfigurationItem item in _Configuration.ConfigurationItems.OrderBy(x => x.Position))
            {
                // Assigned inside the loop, so a configuration with no items leaves _NodeSelector
                // at its default, and forwarding falls back to the child's selector.
                _NodeSelector = NodeSelector.ConfigurationLedOutput;

                ConfigurationItemVisibility configItemVisibility;

                if (_EquipmentData.ConfigurationVisibilities != null)
                {
                    configItemVisibility = _EquipmentData.ConfigurationVisibilities.Where(x => x.ConfigurationItem.Id == item.Id).FirstOrDefault();
                }
                else
                {
                    configItemVisibility = null;
                }

                if (configItemVisibility == null)
                {
                    if (item.ConfigurationItemOutput != null)
                    {
                        if (item.ConfigurationItemOutput.OutputType.ToString() == General.IdentifierLed)
                        {
                            INode nodeConfigLogical = new ConfigurationOutputNodeViewModel(item, item.Name, item.Position);
                            ((ConfigurationOutputNodeViewModel)nodeConfigLogical).SelectedItem += new EventHandler<NodeSelectorEventArgs>(ConfigurationNodeViewModel_SelectedItem);
                            _Children.Add(nodeConfigLogical);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Same pattern for logical outputs. It is the only loader that can clear LoadFatherNode.
        /// </summary>
        private void LoadChildsLogicalOutputs()
        {
            _NodeSelector = NodeSelector.ConfigurationLogicalOutput;
            foreach (ConfigurationItem item in _Configuration.ConfigurationItems.OrderBy(x => x.Position))
            {
                ConfigurationItemVisibility configItemVisibility;

                if (_EquipmentData.ConfigurationVisibilities != null)
                {
                    configItemVisibility = _EquipmentData.ConfigurationVisibilities.Where(x => x.ConfigurationItem.Id == item.Id).FirstOrDefault();
                }
                else
                {
                    configItemVisibility = null;
                }

                if (configItemVisibility == null)
                {
                    if (item.ConfigurationItemOutput != null)
                    {
                        if (item.ConfigurationItemOutput.OutputType.ToString() == General.IdentifierLogicalOutput)
                        {
                            INode nodeConfigLogical = new ConfigurationOutputNodeViewModel(item, item.Name, item.Position);
                            ((ConfigurationOutputNodeViewModel)nodeConfigLogical).SelectedItem += new EventHandler<NodeSelectorEventArgs>(ConfigurationNodeViewModel_SelectedItem);
                            _Children.Add(nodeConfigLogical);
                        }
                    }
                }
            }
            // No visible logical output was added, so the parent node is flagged as not to be
            // loaded.
            if (_Children.Count == 0)
            {
                this.LoadFatherNode = false;
            }
        }

        /// <summary>
        /// Re-raises a child's selection as coming from this node, replacing the child's
        /// configuration with this one and keeping its filter. Example: a physical-output leaf
        /// raises ConfigurationOutput with its item Id as the filter. This node forwards it as
        /// ConfigurationPhisicalOutput with _Configuration and the same Id. Under an outputs
        /// configuration, _NodeSelector stays default, so the group's selector passes through
        /// unchanged.
        /// </summary>
        private void ConfigurationNodeViewModel_SelectedItem(object sender, NodeSelectorEventArgs e)
        {
            if (SelectedItem != null)
            {
                if (_NodeSelector == default(NodeSelector))
                {
                    SelectedItem(this, new NodeSelectorEventArgs(e.NodeTypeSelector, _Configuration, e.Filter));
                }
                else
                {
                    SelectedItem(this, new NodeSelectorEventArgs(_NodeSelector, _Configuration, e.Filter));
                }
            }
        }
    }
}
