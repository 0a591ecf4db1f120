/*
 * Tree node for a group of configuration outputs. AddChildNode creates
 * ConfigurationOutputNodeViewModel children and subscribes to their SelectedItem, so a child's
 * selection is raised again from this node. When this node itself becomes selected, it raises
 * SelectedItem with NodeSelector.ConfigurationOutputs and its Id text. IsExpanded and IsSelected
 * notify only when the value actually changes.
 */
using System;
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.App.Engine.Services;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;

namespace Dalnonia.SICom.Presentation.ViewModelNode
{
  /// <summary>
  /// Representa un nodo del árbol
  /// </summary>
  public class ConfigurationOutputsNodeViewModel : WorkspaceViewModel, INode
  {
    private bool _IsExpanded;
    private bool _IsSelected;
    private ObservableCollection<INode> _Children;
    private int _Id;

    public event EventHandler<NodeSelectorEventArgs> SelectedItem;

    #region Constructor

    public ConfigurationOutputsNodeViewModel(int filterId, string name, int position)
    {
      this._Id = filterId;
      // Id is the decimal text of filterId (7 becomes "7"), and it is the value the selection
      // event carries.
      Id = (filterId).ToString();
      this._Children = new ObservableCollection<INode>();
      this.NameNode = name;
      this.Position = position;
    }

    #endregion Constructor

    #region Override


    #endregion Override

    #region Properties

    #region Id
    public string Id
    {
      get;
      set;
    }
    #endregion Id

    #region NameNode
    /// <summary>
    /// Nombre del este nodo
    /// </summary>
    public string NameNode
    {
      get;
      set;
    }
    #endregion NameNode

    #region ImageNode
    /// <summary>
    /// Imagen del nodo
    /// </summary>
    public string ImageNode
    {
      get { return "/SICom;component/Images/16x16/ConfigurationOutputs.png"; }
    }
    #endregion ImageNode

    #region Position

    public int Position
    {
      get;
      set;
    }
    #endregion Position

    #region IsExpanded
    /// <summary>
    /// Indica si está expandido el nodo
    /// </summary>
    public bool IsExpanded
    {
      get
      {
        return _IsExpanded;
      }
      set
      {
        // Skipping equal values avoids change notifications that would say nothing new.
        if (value != _IsExpanded)
        {
          _IsExpanded = value;
          this.RaisePropertyChanged("IsExpanded");
        }
      }
    }
    #endregion IsExpanded

    #region IsSelected
    /// <summary>
    /// Indica si está seleccionado el nodo
    /// </summary>
    public bool IsSelected
    {
      get
      {
        return _IsSelected;
      }
      set
      {
        // This guard also keeps SelectedItem from firing again when an already selected node is
        // set to selected.
        if (value != _IsSelected)
        {
          _IsSelected = value;
          this.RaisePropertyChanged("IsSelected");

          // Only a change from false to true raises SelectedItem; deselecting only sends the
          // property notification.
          if (this._IsSelected)
          {
            // With no subscriber the event is null, so selection then only updates the bound
            // property.
            if (SelectedItem != null)
            {
              // The second argument is null and the node's Id string goes third, unlike the leaf
              // nodes, which pass an entity.
              SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.ConfigurationOutputs, null, this.Id));
            }
          }
        }
      }
    }
    #endregion IsSelected

    #region Children
    /// <summary>
    /// Representan los nodos hijos
    /// </summary>
    public ObservableCollection<INode> Children
    {
      get
      {
        return _Children;
      }
      set
      {
        // The setter swaps the whole collection, and AddChildNode then adds to whichever
        // collection is current.
        _Children = value;
        this.RaisePropertyChanged("Children");
      }
    }
    #endregion Children

    #region Methods

    public void AddChildNode(ConfigurationItem configurationItem, string name, int postion)
    {
      INode node = new ConfigurationOutputNodeViewModel(configurationItem, name, postion);
      ((ConfigurationOutputNodeViewModel)node).SelectedItem += ConfigurationNodeViewModel_SelectedItem;
      _Children.Add(node);

    }
    #endregion Methods


    private void ConfigurationNodeViewModel_SelectedItem(object sender, NodeSelectorEventArgs e)
    {
      if (SelectedItem != null)
      {
        // The child's arguments pass through unchanged, so listeners still get the child's
        // selector and data, but with this node as sender.
        SelectedItem(this, e);

      }
    }

    #endregion Properties

  }
}
