/*
 * Builds query specifications for the equipment domain. Each class takes one key in its
 * constructor, keeps it in a private field and overrides SatisfiedBy to return an expression tree
 * comparing a single entity property with that key. Because an Expression rather than a delegate
 * is returned, a LINQ provider can translate the predicate into a query, or a caller can Compile
 * it and run it in memory. Keys are ids, definition, feature or map version ids, criteria, names
 * or a Guid, and every predicate is a single equality test with no ranges or partial matches.
 * Repository contracts accept some of these as arguments, such as the channel lookup by definition
 * set version.
 */
using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    ///     Grupo de estados por su identificador único
    /// </summary>
    public class StateGroupByIdSpecification : Specification<StateGroup>
    {
        /// <summary>
        /// The value is fixed at construction, so one instance always selects the same group.
        /// </summary>
        private int _StateGroupId;
        /// <summary>
        /// No validation is done, so zero or negative ids are accepted and match only groups that
        /// carry that exact id.
        /// </summary>
        public StateGroupByIdSpecification(int stateGroupId)
        {
            _StateGroupId = stateGroupId;
        }

        public override Expression<Func<StateGroup, bool>> SatisfiedBy()
        {
            // The lambda reads the field through the instance, so the tree references this object
            // rather than a copied number. For example, new StateGroupByIdSpecification(4) matches
            // a group with Id 4 and rejects one with Id 5.
            return stateGroup => stateGroup.Id == _StateGroupId;
        }
    }

    /// <summary>
    /// Selects counters of one definition set version by comparing the Id of each counter's
    /// DefinitionSetVersion navigation, not a scalar column on the counter.
    /// </summary>
    public class CounterByDefinitionSetVersionIdSpecification : Specification<Counter>
    {
        private int _DefinitionSetVersionId;
        public CounterByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        public override Expression<Func<Counter, bool>> SatisfiedBy()
        {
            // When this predicate is compiled and run in memory, a counter whose
            // DefinitionSetVersion is null throws NullReferenceException instead of being skipped.
            // The same holds for every version-based specification in this file.
            return c => c.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }
    }
    
    /// <summary>
    /// Same shape as the counter specification, applied to demand channels.
    /// </summary>
    public class DemandChannelByDefinitionSetVersionIdSpecification : Specification<DemandChannel>
    {
        private int _DefinitionSetVersionId;
        public DemandChannelByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        public override Expression<Func<DemandChannel, bool>> SatisfiedBy()
        {
            // For example, a key of 3 matches a demand channel whose DefinitionSetVersion.Id is 3
            // and rejects one at version 2.
            return c => c.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }
    }

    /// <summary>
    ///     ConfigurationInformation por Id de versión de definición
    /// </summary>
    public class ConfigurationInformationByDefinitionSetVersionIdSpecification : Specification<ConfigurationInformation>
    {
        /// <summary>
        /// Every ConfigurationInformation attached to the given definition set version passes, so
        /// the result may hold many rows.
        /// </summary>
        private int _DefinitionSetVersionId;
        public ConfigurationInformationByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        public override Expression<Func<ConfigurationInformation, bool>> SatisfiedBy()
        {
            // Navigates DefinitionSetVersion and compares its Id, so the entity must expose that
            // navigation for a provider to translate it.
            return configurationInformation => configurationInformation.DefinitionSetVersion.Id ==
                                               _DefinitionSetVersionId;
        }
    }

    /// <summary>
    ///     Información de configuración por su identificador único
    /// </summary>
    public class ConfigurationInformationByIdSpecification : Specification<ConfigurationInformation>
    {
        /// <summary>
        /// Keyed on the entity's own Id, so at most one row matches when ids are unique.
        /// </summary>
        private int _ConfigurationInformationId;
        public ConfigurationInformationByIdSpecification(int configurationInformationId)
        {
            _ConfigurationInformationId = configurationInformationId;
        }

        public override Expression<Func<ConfigurationInformation, bool>> SatisfiedBy()
        {
            return configuationInformation => configuationInformation.Id == _ConfigurationInformationId;
        }
    }

    /// <summary>
    ///     ItemVisibility por definition set version Id
    /// </summary>
    public class ConfigurationItemVisibilityByDefinitionSetVersionIdSpecification : Specification<ConfigurationItemVisibility>
    {
        /// <summary>
        /// Filters visibility rows by their definition set version, so all visibility entries of
        /// that version are returned together.
        /// </summary>
        private int _DefinitionSetVersionId;
        public ConfigurationItemVisibilityByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        public override Expression<Func<ConfigurationItemVisibility, bool>> SatisfiedBy()
        {
            return configurationItemVisibility => configurationItemVisibility.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }
    }

    /// <summary>
    ///     Configuración por el identificador del criterio
    /// </summary>
    public class ConfigurationByCriterionSpecification : Specification<Configuration>
    {
        /// <summary>
        /// The criterion is an int compared as is, and the specification gives the number no
        /// meaning of its own.
        /// </summary>
        private int _Criterion;
        public ConfigurationByCriterionSpecification(int criterion)
        {
            _Criterion = criterion;
        }

        public override Expression<Func<Configuration, bool>> SatisfiedBy()
        {
            // For example, a criterion of 2 matches configurations with Criterion 2 only, and 0 is
            // treated like any other value.
            return configuration => configuration.Criterion == _Criterion;
        }
    }

    /// <summary>
    ///     Configuración por el identificador de la version de definición
    /// </summary>
    public class ConfigurationByDefinitionSetVersionIdSpecification : Specification<Configuration>
    {
        /// <summary>
        /// The version-based counterpart of the id and criterion specifications for Configuration.
        /// </summary>
        private int _DefinitionSetVersionId;
        public ConfigurationByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        public override Expression<Func<Configuration, bool>> SatisfiedBy()
        {
            return configuration => configuration.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }
    }
    
    /// <summary>
    ///     configuración por su identificador único
    /// </summary>
    public class ConfigurationByIdSpecification : Specification<Configuration>
    {
        /// <summary>
        /// Matches on Configuration.Id alone, without regard to which version the configuration
        /// belongs to.
        /// </summary>
        private int _ConfigurationId;
        public ConfigurationByIdSpecification(int configurationId)
        {
            _ConfigurationId = configurationId;
        }

        public override Expression<Func<Configuration, bool>> SatisfiedBy()
        {
            return configuation => configuation.Id == _ConfigurationId;
        }
    }

    /// <summary>
    ///     Canales por el identificador de la version de definición
    /// </summary>
    public class ChannelByDefinitionSetVersionIdSpecification : Specification<Channel>
    {
        /// <summary>
        /// IChannelRepository.FindChannelsInDefinitionSetVersion takes this type as its argument.
        /// </summary>
        private int _DefinitionSetVersionId;
        public ChannelByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        public override Expression<Func<Channel, bool>> SatisfiedBy()
        {
            return c => c.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }
    }

    /// <summary>
    /// DataBase por su identificador único
    /// </summary>
    public class DataBaseByIdSpecification : Specification<DataBase>
    {
        /// <summary>
        /// Selects DataBase entities by their own Id.
        /// </summary>
        private int _DataBaseId;
        public DataBaseByIdSpecification(int dataBaseId)
        {
            _DataBaseId = dataBaseId;
        }

        public override Expression<Func<DataBase, bool>> SatisfiedBy()
        {
            return c => c.Id == _DataBaseId;
        }
    }

    /// <summary>
    ///     Características por el identificador de la versión del conjunto de características
    /// </summary>
    public class FeatureByFeatureSetVersionIdSpecification : Specification<Feature>
    {
        /// <summary>
        /// Keyed on FeatureSetVersion rather than DefinitionSetVersion, unlike most specifications
        /// here.
        /// </summary>
        private int _FeatureSetVersionId;
        public FeatureByFeatureSetVersionIdSpecification(int featureSetVersionId)
        {
            _FeatureSetVersionId = featureSetVersionId;
        }

        public override Expression<Func<Feature, bool>> SatisfiedBy()
        {
            // In-memory evaluation throws NullReferenceException when FeatureSetVersion is null.
            return c => c.FeatureSetVersion.Id == _FeatureSetVersionId;
        }
    }

    /// <summary>
    /// Input por el identificador de la version de definición
    /// </summary>
    public class InputByDefinitionSetVersionIdSpecification : Specification<Input>
    {
        /// <summary>
        /// Selects inputs of one definition set version.
        /// </summary>
        private int _DefinitionSetVersionId;
        public InputByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        public override Expression<Func<Input, bool>> SatisfiedBy()
        {
            return c => c.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }
    }
    
    /// <summary>
    /// LogicGate por el identificador de la version de definición
    /// </summary>
    public class LogicGateByDefinitionSetVersionIdSpecification : Specification<LogicGate>
    {
        /// <summary>
        /// Selects logic gates of one definition set version.
        /// </summary>
        private int _DefinitionSetVersionId;
        public LogicGateByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        public override Expression<Func<LogicGate, bool>> SatisfiedBy()
        {
            return logicGate => logicGate.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }
    }

    /// <summary>
    ///     Maniobra por el identificador de la versión de la definición
    /// </summary>
    public class ManeuverByDefinitionSetVersionIdSpecification : Specification<Maneuver>
    {
        /// <summary>
        /// Selects maneuvers of one definition set version.
        /// </summary>
        private int _DefinitionSetVersionId;
        public ManeuverByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        public override Expression<Func<Maneuver, bool>> SatisfiedBy()
        {
            return c => c.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }
    }

    /// <summary>
    ///     Medidas por el identificador de la versión de la definición
    /// </summary>
    public class MeasureByDefinitionSetVersionIdSpecification : Specification<Measure>
    {
        /// <summary>
        /// Selects every measure of a definition set version, whereas the next class selects a
        /// single measure by id.
        /// </summary>
        private int _DefinitionSetVersionId;
        public MeasureByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        public override Expression<Func<Measure, bool>> SatisfiedBy()
        {
            return c => c.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }
    }

    /// <summary>
    /// Medida por su identificador único
    /// </summary>
    public class MeasureByIdSpecification : Specification<Measure>
    {
        /// <summary>
        /// Complements the version-based measure specification by matching one measure by its own
        /// Id.
        /// </summary>
        private int _MeasureId;
        public MeasureByIdSpecification(int measureId)
        {
            _MeasureId = measureId;
        }

        public override Expression<Func<Measure, bool>> SatisfiedBy()
        {
            return measure => measure.Id == _MeasureId;
        }
    }

    /// <summary>
    ///     Elemento de comandos del mapa modbus por el identificador de la versión del mapa modbus
    /// </summary>
    public class ModbusMapCommandByModbusMapVersionIdSpecification : Specification<ModbusMapCommand>
    {
        /// <summary>
        /// Keyed on ModbusMapVersion, so it groups commands by map version and is independent of
        /// definition set versions.
        /// </summary>
        private int _ModbusMapVersionId;
        public ModbusMapCommandByModbusMapVersionIdSpecification(int modbusMapVersionId)
        {
            _ModbusMapVersionId = modbusMapVersionId;
        }

        public override Expression<Func<ModbusMapCommand, bool>> SatisfiedBy()
        {
            return c => c.ModbusMapVersion.Id == _ModbusMapVersionId;
        }
    }

    /// <summary>
    ///     Elemento de comandos del mapa modbus por su nombre
    /// </summary>
    public class ModbusMapCommandByNameSpecification : Specification<ModbusMapCommand>
    {
        /// <summary>
        /// Holds a string key, so null is accepted.
        /// </summary>
        private string _MapCommandName;
        public ModbusMapCommandByNameSpecification(string mapCommandName)
        {
            _MapCommandName = mapCommandName;
        }

        public override Expression<Func<ModbusMapCommand, bool>> SatisfiedBy()
        {
            // Compiled, == on strings is an ordinal, case-sensitive comparison, so "Read" and
            // "read" differ. A null key then matches only commands whose Name is null. A LINQ
            // provider that translates the tree may compare differently.
            return c => c.Name == _MapCommandName;
        }
    }

    /// <summary>
    ///     Mapa modbus por su nombre
    /// </summary>
    public class ModbusMapByNameSpecification : Specification<ModbusMap>
    {
        /// <summary>
        /// Name-based lookup of a whole map, using the same string comparison as the command-name
        /// specification.
        /// </summary>
        private string _MapName;
        public ModbusMapByNameSpecification(string mapName)
        {
            _MapName = mapName;
        }

        public override Expression<Func<ModbusMap, bool>> SatisfiedBy()
        {
            return c => c.Name == _MapName;
        }
    }

    /// <summary>
    ///     Versiones de equipamiento por su identificador
    /// </summary>
    public class ProductionEquipmentVersionByIdSpecification : Specification<ProductionEquipmentVersion>
    {
        /// <summary>
        /// Selects a ProductionEquipmentVersion by its own Id.
        /// </summary>
        private int _ProducitonEquipmentVersionId;
        public ProductionEquipmentVersionByIdSpecification(int productionEquipmentVersionId)
        {
            _ProducitonEquipmentVersionId = productionEquipmentVersionId;
        }

        public override Expression<Func<ProductionEquipmentVersion, bool>> SatisfiedBy()
        {
            return c => c.Id == _ProducitonEquipmentVersionId;
        }
    }
    
    /// <summary>
    ///     Productos de equipamiento por su nombre
    /// </summary>
    public class ProductionEquipmentByNameSpecification : Specification<ProductionEquipment>
    {
        /// <summary>
        /// String key, so the null and case rules of the other name specifications apply.
        /// </summary>
        private string _ProducitonEquipmentName;
        public ProductionEquipmentByNameSpecification(string productionEquipmentName)
        {
            _ProducitonEquipmentName = productionEquipmentName;
        }

        public override Expression<Func<ProductionEquipment, bool>> SatisfiedBy()
        {
            return c => c.Name == _ProducitonEquipmentName;
        }
    }

    /// <summary>
    ///     SettingItem por su identificador único
    /// </summary>
    public class SettingItemByGuidSpecification : Specification<SettingItem>
    {
        /// <summary>
        /// Guid equality compares the whole value, so two distinct Guids never match even if their
        /// text forms look alike.
        /// </summary>
        private Guid _SettingGuid;
        public SettingItemByGuidSpecification(Guid settingGuid)
        {
            _SettingGuid = settingGuid;
        }

        public override Expression<Func<SettingItem, bool>> SatisfiedBy()
        {
            // Matches on the Guid property rather than an int Id.
            return settingItem => settingItem.Guid == _SettingGuid;
        }
    }

    /// <summary>
    ///     Setting por el identificador de la versión de la definición
    /// </summary>
    public class SettingByDefinitionSetVersionIdSpecification : Specification<Setting>
    {
        /// <summary>
        /// Selects every setting of a definition set version.
        /// </summary>
        private int _DefinitionSetVersionId;
        public SettingByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        public override Expression<Func<Setting, bool>> SatisfiedBy()
        {
            return setting => setting.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }
    }
    
    /// <summary>
    ///     Setting por su identificador único
    /// </summary>
    public class SettingByIdSpecification : Specification<Setting>
    {
        /// <summary>
        /// Selects one setting by its own Id.
        /// </summary>
        private int _SettingId;
        public SettingByIdSpecification(int settingId)
        {
            _SettingId = settingId;
        }

        public override Expression<Func<Setting, bool>> SatisfiedBy()
        {
            return setting => setting.Id == _SettingId;
        }
    }

    /// <summary>
    ///     Estados por el criterio
    /// </summary>
    public class StateByCriterionSpecification : Specification<State>
    {
        /// <summary>
        /// Same criterion matching as for Configuration, applied to State.
        /// </summary>
        private int _Criterion;
        public StateByCriterionSpecification(int criterion)
        {
            _Criterion = criterion;
        }

        public override Expression<Func<State, bool>> SatisfiedBy()
        {
            return state => state.Criterion == _Criterion;
        }
    }

    /// <summary>
    ///     Estados por el identificador de la versión de definición
    /// </summary>
    public class StateByDefinitionSetVersionIdSpecification : Specification<State>
    {
        /// <summary>
        /// Selects every state of a definition set version.
        /// </summary>
        private int _DefinitionSetVersionId;
        public StateByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        public override Expression<Func<State, bool>> SatisfiedBy()
        {
            return state => state.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }
    }

    /// <summary>
    ///     Estado por su identificador único
    /// </summary>
    public class StateByIdSpecification : Specification<State>
    {
        /// <summary>
        /// Selects one state by its own Id.
        /// </summary>
        private int _StateId;
        public StateByIdSpecification(int stateId)
        {
            _StateId = stateId;
        }

        public override Expression<Func<State, bool>> SatisfiedBy()
        {
            return state => state.Id == _StateId;
        }
    }

    /// <summary>
    ///     CurveInformation por el identificador de la versión de la definición
    /// </summary>
    public class CurveInformationByDefinitionSetVersionIdSpecification : Specification<CurveInformation>
    {
        /// <summary>
        /// Selects every CurveInformation of a definition set version.
        /// </summary>
        private int _DefinitionSetVersionId;
        public CurveInformationByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        public override Expression<Func<CurveInformation, bool>> SatisfiedBy()
        {
            // Inside the lambda, CurveInformation is the parameter name, not the type. It shadows
            // the type name only within this expression.
            return CurveInformation => CurveInformation.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }
    }

    /// <summary>
    /// TableInformation por su identificador único
    /// </summary>
    public class TableInformationByIdSpecification : Specification<TableInformation>
    {
        /// <summary>
        /// Selects one TableInformation by its own Id.
        /// </summary>
        private int _TableInformationId;
        public TableInformationByIdSpecification(int tableInformationId)
        {
            _TableInformationId = tableInformationId;
        }

        public override Expression<Func<TableInformation, bool>> SatisfiedBy()
        {
            return tableInformation => tableInformation.Id == _TableInformationId;
        }
    }

    /// <summary>
    ///     TableInformation por el identificador de la versión de la definición
    /// </summary>
    public class TableInformationByDefinitionSetVersionIdSpecification : Specification<TableInformation>
    {
        /// <summary>
        /// Selects every TableInformation of a definition set version, unlike the id-based
        /// specification above.
        /// </summary>
        private int _DefinitionSetVersionId;
        public TableInformationByDefinitionSetVersionIdSpecification(int definitionSetVersionId)
        {
            _DefinitionSetVersionId = definitionSetVersionId;
        }

        public override Expression<Func<TableInformation, bool>> SatisfiedBy()
        {
            return tableInformation => tableInformation.DefinitionSetVersion.Id == _DefinitionSetVersionId;
        }
    }

    /// <summary>
    ///      Traducción por su texto original
    /// </summary>
    public class TranslationByNameSpecification : Specification<Translation>
    {
        /// <summary>
        /// Although named as a name, the key is compared against the Original property of each
        /// translation.
        /// </summary>
        private string _TranslationName;

        public TranslationByNameSpecification(string translationName)
        {
            _TranslationName = translationName;
        }

        public override Expression<Func<Translation, bool>> SatisfiedBy()
        {
            // For example, a key of "Open" matches a translation whose Original is exactly "Open".
            // Compiled in memory, it does not match "open".
            return c => c.Original == _TranslationName;
        }
    }
}
