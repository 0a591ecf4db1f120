namespace Dalnonia.SICom.Presentation.Worker
{
    /// <summary>
    /// Defines a Load equipment block
    /// </summary>
    /// <param name="productionEquipmentVersionId">Production identifier</param>
    /// <param name="equipmentName">Equipment name</param>
    /// <param name="model">Equipment model</param>
    internal delegate void LoadEquipmentDataDelegate(int productionEquipmentVersionId, string equipmentName, string model);
}
