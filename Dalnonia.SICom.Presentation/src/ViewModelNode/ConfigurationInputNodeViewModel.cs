/*
 * Represents one configuration item as a tree node. The constructor copies the item's Id, as text,
 * into the node's Id, so a selection listener receives that value as its filter. IsSelected raises
 * SelectedItem only when the node changes to selected, and IsExpanded and IsSelected raise change
 * notifications only when their value actually changes.
 */
using System;
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModelNode
{
    public partial class ConfigurationInputNodeViewModel : WorkspaceViewModel, INode
    {
        private bool _IsExpanded;
        private bool _IsSelected;
        private ObservableCollection<INode> _Children;
        private int _Id;
        private ConfigurationItem _ConfigurationItem;

        public event EventHandler<NodeSelectorEventArgs> SelectedItem;

        public ConfigurationInputNodeViewModel(ConfigurationItem item, string name, int position)
        {
            _ConfigurationItem = item;
            // The item must not be null, because reading item.Id would throw. An item Id of 42
            // becomes the Id "42" and is later sent as the filter.
            _Id = item.Id;
            Id = _Id.ToString();
            // Children starts empty, never null, so a tree that binds to it has a collection to
            // show.
            _Children = new ObservableCollection<INode>();
            NameNode = name;
            Position = position;
        }
                       
        #region INode Members

        public string Id { get; set; }

        public string NameNode { get; set; }
        
        public string ImageNode
        {
            get
            {
                return @"/SICom;component/Images/16x16/ConfigurationInput.png";
            }
        }

        public int Position { get; set; }

        public bool IsExpanded
        {
            get
            {
                return _IsExpanded;
            }
            set
            {
                // The equality check stops a repeated set to the same value from raising another
                // change notification.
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

                    // Only the change to selected raises SelectedItem. The payload is a null
                    // configuration and the item Id as the filter.
                    if (_IsSelected)
                    {
                        // With no subscribers, the selection state and its notification still
                        // change, but no event is raised.
                        if (SelectedItem != null)
                        {
                            SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.ConfigurationInput, null, Id));
                        }
                    }
                }
            }
        }
        
        public ObservableCollection<INode> Children
        {
            get
            {
                return _Children;
            }
            set
            {
                // No equality check here: every assignment, even of the same collection, raises
                // Children.
                _Children = value;
                RaisePropertyChanged("Children");
            }
        }

        #endregion
    }
}
