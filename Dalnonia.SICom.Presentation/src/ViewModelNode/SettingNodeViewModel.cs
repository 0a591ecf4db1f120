/*
 * Tree leaf for one setting, built on ViewModelBase rather than WorkspaceViewModel. The Setting
 * entity is loaded lazily, either on first selection or on the first read of IsGeneral.
 * LoadSetting first searches the equipment's in-memory Settings list by id and only falls back to
 * an ISettingService resolved by equipment name. Selection and ReSelect raise SelectedItem with
 * NodeSelector.Setting and the cached setting.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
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
  public class SettingNodeViewModel : ViewModelBase, INode
  {
    private bool _IsExpanded;
    private bool _IsSelected;
    /// <summary>
    /// _Setting is null until LoadSetting runs; once found, later reads reuse it.
    /// </summary>
    private Setting _Setting;
    private ObservableCollection<INode> _Children;
    private int _Id;
    private EquipmentData _EquipmentData;

    public event EventHandler<NodeSelectorEventArgs> SelectedItem;

    #region Constructor
    /// <summary>
    /// The stateId parameter is the setting's id; it is stored for lookup and as the Id text.
    /// </summary>
    public SettingNodeViewModel(int stateId, string name, EquipmentData equipmentData)
    {
      this._Id = stateId;
      this._EquipmentData = equipmentData;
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
    /// Nombre del nodo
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
      get { return "/SICom;component/Images/16x16/Setting.png"; }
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
         
          // Only the change to selected loads the setting and raises the event.
          if (this._IsSelected)
          {
            // The load is skipped once a setting is cached; a null result is looked up again on
            // the next selection.
            if (_Setting == null)
            {
              LoadSetting();
            }

            if (SelectedItem != null)
            {
              // The event carries the cached setting, which is null if neither source found it.
              SelectedItem(
                this,
                new NodeSelectorEventArgs(NodeSelector.Setting,this._Setting));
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

    #region IsGeneral
    public bool IsGeneral
    {
      get
      {
        // Reading IsGeneral loads the setting as a side effect, so it can be read before any
        // selection.
        if (_Setting == null)
        {
          LoadSetting();
        }
        // This dereference needs LoadSetting to have found a setting for _Id.
        return _Setting.General;

      }
    }

    /// <summary>
    /// Unlike IsGeneral, SelectedSetting never loads; it returns null until a selection or an
    /// IsGeneral read has loaded the setting.
    /// </summary>
    public Setting SelectedSetting
    {
      get
      {
        return _Setting;
      }
    }
    #endregion IsGeneral

    #region Methods

    private void LoadSetting()
    {
      // The in-memory list is tried first; if the same id appears twice, FirstOrDefault takes the
      // first one.
      _Setting = _EquipmentData.Settings.Where(x => x.Id == _Id).FirstOrDefault();
      if (_Setting == null)
      {
        // The service is consulted only when the list has no setting with this id, keyed by the
        // equipment's name.
        var settingService = IoCFactory.Resolve<ISettingService>(_EquipmentData.EquipmentName);
        _Setting = settingService.FindSettingById(_Id);
      }
    }

    /// <summary>
    /// ReSelect raises the event even when the node is already selected, which the IsSelected
    /// setter would ignore. It sends the cached setting without loading it.
    /// </summary>
    public void ReSelect()
    {
      if (SelectedItem != null)
      {
        SelectedItem(this,
          new NodeSelectorEventArgs(NodeSelector.Setting, this._Setting));
      }
    }
    #endregion Methods

    #endregion Properties

  }
}
