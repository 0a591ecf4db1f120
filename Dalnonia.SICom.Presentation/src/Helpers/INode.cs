namespace Dalnonia.SICom.Presentation.Helpers
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// A node of the trees that the workspaces show (equipment, settings, configurations, records).
    /// </summary>
    public interface INode
    {
        /// <summary>
        /// Raised when this node, or a node below it, is selected.
        /// </summary>
        event EventHandler<NodeSelectorEventArgs> SelectedItem;

        string Id { get; set; }

        string NameNode { get; }

        /// <summary>
        /// Pack URI of the node's icon.
        /// </summary>
        string ImageNode { get; }

        bool IsExpanded { get; set; }

        bool IsSelected { get; set; }

        ObservableCollection<INode> Children { get; }
    }
}
