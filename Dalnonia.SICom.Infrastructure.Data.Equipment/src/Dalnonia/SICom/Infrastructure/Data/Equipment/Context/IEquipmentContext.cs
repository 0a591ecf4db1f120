/*
 * Defines the Entity Framework contract through which the equipment data layer reaches its
 * entities, with one getter-only IObjectSet<T> per entity type. Each set can be queried with LINQ
 * because IObjectSet<T> extends IQueryable<T>, and each offers AddObject, Attach, DeleteObject and
 * Detach for change tracking. The interface also inherits Core.IQueryableContext, so any holder of
 * it gets that contract together with these sets.
 */
namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Context
{
    using System.Data.Entity.Core.Objects;
    using Dalnonia.SICom.Domain.Equipment.Entities;

    /// <summary>
    /// No member has a setter, so consumers can query and change the contents of each set but can
    /// never replace the set itself. Each implementing class decides how its sets are created and
    /// how long they live.
    /// </summary>
    public interface IEquipmentContext : Core.IQueryableContext
    {
        /// <summary>
        /// The order of declaration has no effect on mapping or loading, and the blank-line
        /// grouping below is layout only. Each property exposes a separate entity type.
        /// </summary>
        IObjectSet<DefinitionSet> DefinitionSets { get; }
        IObjectSet<DefinitionSetVersion> DefinitionSetVersions { get; }
        IObjectSet<Feature> Features { get; }
        IObjectSet<FeatureSet> FeatureSets { get; }
        IObjectSet<FeatureSetVersion> FeatureSetVersions { get; }
        /// <summary>
        /// FeatureValueInStructures and FeatureValues hold different entity types. An object added
        /// to one set is therefore never placed in the other.
        /// </summary>
        IObjectSet<FeatureValueInStructure> FeatureValueInStructures { get; }
        IObjectSet<FeatureValue> FeatureValues { get; }
        IObjectSet<Firmware> Firmwares { get; }
        IObjectSet<FirmwareSet> FirmwareSets { get; }
        IObjectSet<FirmwareSetVersion> FirmwareSetVersions { get; }
        IObjectSet<FirmwareCombination> FirmwareCombinations { get; }
        IObjectSet<Language> Languages { get; }
        IObjectSet<Measure> Measures { get; }
        IObjectSet<MeasureUnit> MeasureUnits { get; }
        IObjectSet<ModbusMapCommandReadStream> ModbusMapCommandReadStreams { get; }
        IObjectSet<ModbusMapCommand> ModbusMapCommands { get; }
        IObjectSet<ModbusMapFunction> ModbusMapFunctions { get; }
        IObjectSet<ModbusMapOperation> ModbusMapOperations { get; }
        IObjectSet<ModbusMap> ModbusMaps { get; }
        IObjectSet<ModbusMapVersion> ModbusMapVersions { get; }
        IObjectSet<ProductionEquipmentGroup> ProductionEquipmentGroups { get; }
        IObjectSet<ProductionEquipment> ProductionEquipments { get; }
        IObjectSet<ProductionEquipmentVersion> ProductionEquipmentVersions { get; }
        IObjectSet<Structure> Structures { get; }
        IObjectSet<Translation> Translations { get; }

        IObjectSet<State> States { get; }
        IObjectSet<StateItem> StateItems { get; }
        IObjectSet<EquipmentEvent> EquipmentEvents { get; }
        IObjectSet<EquipmentEventUnit> EquipmentEventUnits { get; }
        IObjectSet<EquipmentEventAssociation> EquipmentEventAssociations { get; }

        IObjectSet<Setting> Settings { get; }
        IObjectSet<SettingItem> SettingItems { get; }
        IObjectSet<SettingItemText> SettingItemTexts { get; }
        IObjectSet<SettingItemRangeInt> SettingItemRangeInts { get; }
        IObjectSet<SettingItemRangeIp> SettingItemRangeIps { get; }
        IObjectSet<SettingItemRangeDecimal> SettingItemRangeDecimals { get; }
        IObjectSet<SettingItemEnum> SettingItemEnums { get; }
        IObjectSet<SettingItemEnumRule> SettingItemEnumRules { get; }
        /// <summary>
        /// SettingItemEnumRule1 breaks the plural naming used elsewhere, because the property name
        /// is the same as its entity type name. Queries must refer to it by exactly this spelling.
        /// </summary>
        IObjectSet<SettingItemEnumRule1> SettingItemEnumRule1 { get; }
        IObjectSet<SettingEnum> SettingEnums { get; }
        IObjectSet<SettingEnumItem> SettingEnumItems { get; }
        IObjectSet<SettingGroup> SettingGroups { get; }

        IObjectSet<Configuration> Configurations { get; }
        IObjectSet<ConfigurationItem> ConfigurationItems { get; }
        IObjectSet<ConfigurationItemOutput> ConfigurationItemOutputs { get; }
        IObjectSet<ConfigurationAtom> ConfigurationAtoms { get; }
        IObjectSet<ConfigurationAtomItem> ConfigurationAtomItems { get; }
        IObjectSet<ConfigurationAtomSubItem> ConfigurationAtomSubItems { get; }
        IObjectSet<ConfigurationAtomSubItemUnit> ConfigurationAtomSubItemUnits { get; }
        IObjectSet<LogicGate> LogicGates { get; }
        /// <summary>
        /// LogicGateMistacheds keeps the spelling of its entity type LogicGateMistached. Renaming
        /// either one means updating every implementation and caller together.
        /// </summary>
        IObjectSet<LogicGateMistached> LogicGateMistacheds { get; }
        IObjectSet<Maneuver> Maneuvers { get; }
        IObjectSet<ConfigurationItemVisibility> ConfigurationItemVisibilities { get; }
        IObjectSet<DataBase> DataBases { get; }
        IObjectSet<ConfigurationInformation> ConfigurationInformations { get; }

        IObjectSet<Input> Inputs { get; }
        IObjectSet<Channel> Channels { get; }
        IObjectSet<DemandChannel> DemandChannels { get; }

        IObjectSet<Counter> Counters { get; }
        IObjectSet<CounterUnit> CounterUnits { get; }

        IObjectSet<TableInformation> TableInformations { get; }
        IObjectSet<CurveInformation> CurveInformations { get; }
        IObjectSet<MeasureGroup> MeasureGroups { get; }
        IObjectSet<CounterGroup> CounterGroups { get; }
        IObjectSet<StateGroup> StateGroups { get; }


        IObjectSet<SettingGuidCorresp> SettingGuidCorresps { get; }
        IObjectSet<SettingItemGuidCorresp> SettingItemGuidCorresps { get; }

        IObjectSet<ProtocolSetting> ProtocolSettings { get; }
        IObjectSet<ProtocolSettingItem> ProtocolSettingItems { get; }
        IObjectSet<ProtocolSettingEnum> ProtocolSettingEnums { get; }
        IObjectSet<ProtocolSettingEnumItem> ProtocolSettingEnumItems { get; }
        IObjectSet<StateConfigurationGroup> StateConfigurationGroups { get; }
        IObjectSet<HMIButton> HMIButtons { get; }
        IObjectSet<HMIButtonGroup> HMIButtonGroups { get; }
        /// <summary>
        /// Adding an entity set means adding a property here and in every implementing class. Each
        /// getter has no default body, so a class that lacks the new member fails to compile.
        /// </summary>
        IObjectSet<MeasureConfigurationGroup> MeasureConfigurationGroups { get; }
    }
}
