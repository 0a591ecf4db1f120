namespace Dalnonia.SICom.Presentation.Helpers
{
    using System;

    using Dalnonia.SICom.Domain.Equipment.Entities;

    /// <summary>
    /// The kind of a tree node.
    /// </summary>
    public enum NodeSelector
    {
        Equipment,
        Setting,
        Event,
        Fault,
        Oscillo,
        Demand,
        Hybrid,
        ConfigurationModel,
        ConfigurationAtom,
        ConfigurationAtomItem,
        ConfigurationInput,
        ConfigurationInputs,
        ConfigurationOutput,
        ConfigurationOutputs,
        ConfigurationPhisicalOutput,
        ConfigurationPhisicalOutputs,
        ConfigurationLedOutput,
        ConfigurationLedOutputs,
        ConfigurationLogicalOutput,
        ConfigurationLogicalOutputs,
        ConfigurationDemand
    }

    /// <summary>
    /// Carries the node that was selected: its kind and the item it stands for.
    /// </summary>
    public class NodeSelectorEventArgs : EventArgs
    {
        #region Constructors

        public NodeSelectorEventArgs(NodeSelector nodeTypeSelector, object item)
        {
            this.NodeTypeSelector = nodeTypeSelector;
            this.Item = item;
        }

        /// <summary>
        /// invalid: the record does not match the equipment version.
        /// </summary>
        public NodeSelectorEventArgs(NodeSelector nodeTypeSelector, object item, bool invalid)
            : this(nodeTypeSelector, item)
        {
            this.Invalid = invalid;
        }

        /// <summary>
        /// filter: what narrows the selection within item (an output or input id, a setting).
        /// </summary>
        public NodeSelectorEventArgs(NodeSelector nodeTypeSelector, object item, object filter)
            : this(nodeTypeSelector, item)
        {
            this._Filter = filter;
        }

        public NodeSelectorEventArgs(ConfigurationAtom selectedConfigurationAtom, NodeSelector nodeTypeSelector)
            : this(nodeTypeSelector, selectedConfigurationAtom)
        {
            this.SelectedConfigurationAtom = selectedConfigurationAtom;
        }

        public NodeSelectorEventArgs(ConfigurationAtomItem selectedConfigurationAtomItem, NodeSelector nodeTypeSelector)
            : this(nodeTypeSelector, selectedConfigurationAtomItem)
        {
            this.SelectedConfigurationAtomItem = selectedConfigurationAtomItem;
        }

        #endregion

        #region Fields

        private readonly object _Filter;

        #endregion

        #region Properties

        public NodeSelector NodeTypeSelector { get; private set; }

        public object Item { get; private set; }

        public bool Invalid { get; private set; }

        /// <summary>
        /// The id or name that narrows the selection.
        /// </summary>
        public string Filter
        {
            get { return this._Filter as string; }
        }

        /// <summary>
        /// The setting of a setting node (its item), or the setting an HMI node carries.
        /// </summary>
        public Setting SelectedSetting
        {
            get { return (this.Item as Setting) ?? (this._Filter as Setting); }
        }

        public ConfigurationAtom SelectedConfigurationAtom { get; private set; }

        public ConfigurationAtomItem SelectedConfigurationAtomItem { get; private set; }

        #endregion
    }
}
