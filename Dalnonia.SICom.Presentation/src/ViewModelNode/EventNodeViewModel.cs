/*
 * Tree leaf for one event state. The State entity is not loaded when the node is built: the first
 * time the node becomes selected, it asks an IStateService resolved by equipment name for the
 * state with the stored id and caches it. Each selection then raises SelectedItem with
 * NodeSelector.Event and that State.
 */
using System;
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Dto;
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
  public class EventNodeViewModel : WorkspaceViewModel, INode
  {
    private bool _IsExpanded;
    private bool _IsSelected;
    private ObservableCollection<INode> _Children;
    /// <summary>
    /// _Id is the numeric state id used for the lookup, and Id holds the same number as text.
    /// </summary>
    private int _Id;
    /// <summary>
    /// _EquipmentName is the key passed to IoCFactory to choose the state service.
    /// </summary>
    private string _EquipmentName;
    /// <summary>
    /// _State stays null until the first selection loads it, and is reused after that.
    /// </summary>
    private State _State;
    public event EventHandler<NodeSelectorEventArgs> SelectedItem;

    #region Constructor
    public EventNodeViewModel(int stateId, string name, string equipmentName)
    {
      this._Id = stateId;
      this._EquipmentName = equipmentName;
      Id = stateId.ToString();
      this._Children = new ObservableCollection<INode>();

      this.NameNode = name;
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
    /// Nombre del eento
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
      get { return "/SICom;component/Images/16x16/Event.png"; }
    }
    #endregion ImageNode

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
        if (value != _IsSelected)
        {
          _IsSelected = value;
          this.RaisePropertyChanged("IsSelected");

          // Only a change to selected triggers loading and the event; deselection only notifies.
          if (this._IsSelected)
          {
            // If FindStateById gave null, _State is still null, so the next selection tries the
            // lookup again.
            if (_State == null)
            {
              LoadState();
            }
            if (SelectedItem != null)
            {
              // The event carries whatever _State holds after the lookup, so subscribers may
              // receive null.
              SelectedItem(this, new NodeSelectorEventArgs(NodeSelector.Event, _State));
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
        _Children = value;
        this.RaisePropertyChanged("Children");
      }
    }
    #endregion Children

    #region Methods

    private void LoadState()
    {
      // The service is resolved again on every load, keyed by the equipment name given to the
      // constructor.
      var stateService = IoCFactory.Resolve<IStateService>(_EquipmentName);
      _State = stateService.FindStateById(_Id);
    }
    #endregion Methods

    #endregion Properties

  }
}
