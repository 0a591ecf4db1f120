namespace Dalnonia.SICom.Presentation.Worker
{
    using Dalnonia.SICom.App.Engine.Dto;

    /// <summary>
    /// Defines a Load equipment block
    /// </summary>
    /// <param name="productionEquipmentVersionId">Production identifier</param>
    /// <param name="equipmentName">Equipment name</param>
    /// <param name="model">Equipment model</param>
    /// <param name="culture">Specifies language configuration</param>
    internal delegate void LoadEquipmentDataBusinessFDelegate(int productionEquipmentVersionId, string equipmentName, string model, string culture);
}
