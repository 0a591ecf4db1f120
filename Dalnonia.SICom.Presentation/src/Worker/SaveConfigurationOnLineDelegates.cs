namespace Dalnonia.SICom.Presentation.Worker
{
    using System.Collections.Generic;

    using Dalnonia.SICom.App.Engine.Dto;
    using Dalnonia.SICom.Presentation.FileModel;
    using Dalnonia.SICom.Presentation.Model;
    using Dalnonia.SICom.Presentation.ViewModelNode;

    /// <summary>
    /// Defines a Save configuration block (business A)
    /// </summary>
    internal delegate void SaveConfigurationOnLineBusinessADelegate(string fileName, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel, FileConfigurationModel fileConfigruationModel, EquipmentNodeViewModel equipmentNode);

    /// <summary>
    /// Defines a Save configuration block (business B)
    /// </summary>
    internal delegate void SaveConfigurationOnLineBusinessBDelegate(string fileName, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel, FileConfigurationModel fileConfigruationModel, EquipmentNodeViewModel equipmentNode, List<ConfigurationItemMemoryModel> memoryAddresses);

    /// <summary>
    /// Defines a Save configuration block (business C)
    /// </summary>
    internal delegate void SaveConfigurationOnLineBusinessCDelegate(string fileName, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel, FileConfigurationModel fileConfigruationModel, EquipmentNodeViewModel equipmentNode);

    /// <summary>
    /// Defines a Save configuration block (business D)
    /// </summary>
    internal delegate void SaveConfigurationOnLineBusinessDDelegate(string fileName, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel, FileConfigurationModel fileConfigruationModel, EquipmentNodeViewModel equipmentNode, List<ConfigurationItemMemoryModel> memoryAddresses);

    /// <summary>
    /// Defines a Save configuration block (business E); xml selects the XML format instead of the binary one
    /// </summary>
    internal delegate void SaveConfigurationOnLineBusinessEDelegate(string fileName, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel, FileConfigurationModel fileConfigruationModel, EquipmentNodeViewModel equipmentNode, List<ConfigurationItemMemoryModel> memoryAddresses, bool xml);
}
