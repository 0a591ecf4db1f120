using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;


namespace Dalnonia.SICom.Presentation.ViewModel
{
  /// <summary>
  /// Workspace for the device's oscillographic recordings of the OscilloB group.
  /// </summary>
  public class OscillosBusinessBViewModel : OscillosBusinessBaseViewModel
  {
    // Constructor
    public OscillosBusinessBViewModel(RibbonStatus ribbon, EquipmentData equipmentData, SIComEngine engine, CommandRequests requests, object parent)
      : base(ribbon, equipmentData, engine, requests, parent)
    {
    }


    // Grupo de oscillos que lee y borra este espacio de trabajo
    protected override DefinitionGroup OscillosGroup { get { return DefinitionGroup.OscilloB; } }

    // Respuestas del grupo de oscillos
    protected override ObservableCollection<CommandResponse> OscillosOf(CommandResponses responses) { return responses.ResponseOscilloB; }

    // Crea el view model de un oscillo del grupo
    protected override OscilloBusinessBaseViewModel CreateOscillo(EquipmentData equipmentData, CommandResponse selectedResponseOscillo)
    {
      return new OscilloBusinessBViewModel(equipmentData, selectedResponseOscillo);
    }
  }
}
