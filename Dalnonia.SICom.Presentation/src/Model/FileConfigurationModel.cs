namespace Dalnonia.SICom.Presentation.Model
{
    using System;
    using System.Collections.Generic;
    using Dalnonia.SICom.Domain.Equipment.Entities;

    /// <summary>
    /// A configuration file (.sec) of business A to E: the equipment and version it was made for and
    /// the template of each configuration item.
    /// </summary>
    [Serializable]
    public class FileConfigurationModel
    {
        public string Equipment { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// Only used while the file is built; cleared before it is written.
        /// </summary>
        public List<Configuration> Configurations { get; set; }

        public List<ConfigurationFileItemTemplateOutput> ConfigurationItemOutputs { get; set; }

        public List<ConfigurationFileItemTemplateInput> ConfigurationItemInputs { get; set; }

        public ConfigurationFileItemTemplateDemand ConfigurationItemDemand { get; set; }

        public ConfigurationFileItemTemplateRelayModel ConfigurationItemRelayModel { get; set; }
    }

    /// <summary>
    /// An output item of a configuration file: its logic gates, pulse time and up to sixteen states
    /// with their state items.
    /// </summary>
    [Serializable]
    public class ConfigurationFileItemTemplateOutput
    {
        public Guid ConfigurationItemId { get; set; }
        public Guid? LogicGate { get; set; }
        public Guid? SubLogicGate { get; set; }
        public ushort TimePulse { get; set; }
        public Guid? StateOne { get; set; }
        public Guid? StateOneItem { get; set; }
        public Guid? StateTwo { get; set; }
        public Guid? StateTwoItem { get; set; }
        public Guid? StateThree { get; set; }
        public Guid? StateThreeItem { get; set; }
        public Guid? StateFour { get; set; }
        public Guid? StateFourItem { get; set; }
        public Guid? StateFive { get; set; }
        public Guid? StateFiveItem { get; set; }
        public Guid? StateSix { get; set; }
        public Guid? StateSixItem { get; set; }
        public Guid? StateSeven { get; set; }
        public Guid? StateSevenItem { get; set; }
        public Guid? StateEight { get; set; }
        public Guid? StateEightItem { get; set; }
        public Guid? StateNine { get; set; }
        public Guid? StateNineItem { get; set; }
        public Guid? StateTen { get; set; }
        public Guid? StateTenItem { get; set; }
        public Guid? StateEleven { get; set; }
        public Guid? StateElevenItem { get; set; }
        public Guid? StateTwelve { get; set; }
        public Guid? StateTwelveItem { get; set; }
        public Guid? StateThirteen { get; set; }
        public Guid? StateThirteenItem { get; set; }
        public Guid? StateFourteen { get; set; }
        public Guid? StateFourteenItem { get; set; }
        public Guid? StateFifteen { get; set; }
        public Guid? StateFifteenItem { get; set; }
        public Guid? StateSixteen { get; set; }
        public Guid? StateSixteenItem { get; set; }
    }

    /// <summary>
    /// An input item of a configuration file: the physical input it is assigned to.
    /// </summary>
    [Serializable]
    public class ConfigurationFileItemTemplateInput
    {
        public Guid ConfigurationItemId { get; set; }

        public int? PhysicalInputPosition { get; set; }
    }

    /// <summary>
    /// The demand item of a configuration file.
    /// </summary>
    [Serializable]
    public class ConfigurationFileItemTemplateDemand
    {
        public ushort Level { get; set; }

        public ushort Time { get; set; }
    }

    /// <summary>
    /// The relay model item of a configuration file.
    /// </summary>
    [Serializable]
    public class ConfigurationFileItemTemplateRelayModel
    {
        public string EquipmentName { get; set; }
    }
}
