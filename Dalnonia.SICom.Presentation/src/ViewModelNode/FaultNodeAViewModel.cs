/*
 * Tree leaf for one fault record reply. The constructor needs a non-null response, gives the node
 * a fresh GUID as its Id, and runs CheckFault. CheckFault compares the reply's analog channels,
 * digital channels and samples per cycle with the equipment's production version. It stores the
 * result in the reply's DataFault.IsCorrect, names the node, and sets the invalid flag. UpdateNode
 * picks a new reply whose Name matches NameNode and runs CheckFault again. Selection raises
 * NodeSelector.Fault with the reply and the invalid flag.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;

namespace Dalnonia.SICom.Presentation.ViewModelNode
{
  /// <summary>
  /// Representa un nodo del árbol
  /// </summary>
  public class FaultNodeAViewModel : WorkspaceViewModel, INode
  {
    private bool _IsExpanded;
    private bool _IsSelected;
    private CommandResponse _Response;
    private ObservableCollection<INode> _Children;
    private EquipmentData _EquipmentData;
    /// <summary>
    /// _IsInvalid is true when any of the three compared counts differs; it goes out with the
    /// selection event and through IsInValid.
    /// </summary>
    private bool _IsInvalid;

    public event EventHandler<NodeSelectorEventArgs> SelectedItem;

    #region Constructor

    public FaultNodeAViewModel(CommandResponse response, EquipmentData equipmentData)
    {
      if (response == null)
      {
        throw new ArgumentNullException("response");
      }
      // A new GUID is made per construction, so two nodes built from the same response still have
      // different Ids.
      Id = Guid.NewGuid().ToString();
      // equipmentData must carry a ProductionEquipmentVersion, because CheckFault, called next,
      // reads it.
      _EquipmentData = equipmentData;
      _Response = response;
      this._Children = new ObservableCollection<INode>();
      // CheckFault has to run here: it is what sets NameNode and _IsInvalid before the node is
      // shown.
      CheckFault();
      RaisePropertyChanged("ImageNode");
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
      get { return "/SICom;component/Images/16x16/FaultReport.png"; }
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

          // Solo se avisa que se selecciono, 
          // no se necesita lo contrario
          if (this._IsSelected)
          {
            if (SelectedItem != null)
            {
              // The third argument lets the receiver tell apart replies that did not match the
              // equipment version.
              SelectedItem(
                this,
                new NodeSelectorEventArgs(NodeSelector.Fault, this._Response, this._IsInvalid));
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

    #region Response
    public CommandResponse Response { get { return _Response; } private set { _Response = value; } }
    public bool IsInValid { get { return _IsInvalid; } }
    #endregion Response

    #region UpdateNode
    /// <summary>
    /// Takes the reply of this record from the new replies and checks it again.
    /// </summary>
    public void UpdateNode(ObservableCollection<CommandResponse> responses)
    {
      // The first non-null reply whose Name equals the current NameNode wins. If none matches, the
      // node keeps its old reply and state.
      CommandResponse response = responses.Where(x => x != null && x.Name == NameNode).FirstOrDefault();
      if (response != null)
      {
        _Response = response;
        // Checking again recomputes the name, the invalid flag and the new reply's IsCorrect.
        CheckFault();
      }
    }
    #endregion UpdateNode

    #region CheckFault
    private void CheckFault()
    {
      // The single = is an assignment: the comparison result is written to DataFault.IsCorrect,
      // and that same value decides the branch. For example, version counts 8/16/32 against reply
      // counts 8/16/32 give true, while any one difference gives false.
      if (_Response.DataFault.IsCorrect = (_EquipmentData.ProductionEquipmentVersion.AnalogChannels == _Response.DataFault.AnalogChannels &&
          _EquipmentData.ProductionEquipmentVersion.DigitalChannels == _Response.DataFault.DigialChannels &&
          _EquipmentData.ProductionEquipmentVersion.SamplesCycles == _Response.DataFault.SamplesCycles))
      {
        // The name is the culture-formatted oscillo date text, then " #:", then the fault number,
        // for example "<date> #:3".
        NameNode = _Response.DataFault.OscilloDateTimeCulture + " #:" + _Response.DataFault.Fault.ToString();
        _IsInvalid = false;
      }
      else
      {
        // An invalid reply is shown as "-" and carries no date or number.
        NameNode = "-";
        _IsInvalid = true;
      }
    }
    #endregion CheckFault

    #endregion Properties

  }
}
