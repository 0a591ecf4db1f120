/*
 * Entity Framework ObjectContext for the equipment model that exposes one cached object set per
 * entity set, plus unit-of-work operations offered through IEquipmentContext. A static constructor
 * registers a command interceptor before the first instance exists. Each of the three constructors
 * then calls Initialize, which turns off proxy creation, turns on lazy loading and hooks
 * ObjectMaterialized so each queried entity that implements IObjectWithChangeTracker starts out
 * unchanged. Callers read or add through the set properties and push detached items back with
 * Attach or SetChanges. They then persist with Commit or drop modified values with
 * RollbackChanges. SetChanges locates its target by reflecting over the set properties, so an
 * entity type can take part only if a property typed IObjectSet of that type exists here.
 */
#pragma warning disable 1591

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Context
{
    using System;
    using System.Data;
    using System.Data.Entity;
    using System.Data.Entity.Core;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.EntityClient;
    using System.Linq;
    using Dalnonia.SICom.Domain.Core;
    using Dalnonia.SICom.Domain.Core.Entities;
    using System.Diagnostics;
    using Unity;
    using System.Reflection;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DebuggerNonUserCode]
    public class EquipmentContext : ObjectContext, IEquipmentContext
    {
        /// <summary>
        /// The "name=" form makes Entity Framework treat the value as the name of an entry in the
        /// configuration file's connection strings rather than as a connection string itself. Only
        /// the parameterless constructor uses it.
        /// </summary>
        public const string ConnectionString = "name=EquipmentContext";
        /// <summary>
        /// Passed to every base constructor as the default container. It must equal the entity
        /// container name in the model metadata, because the set names given to CreateObjectSet in
        /// the properties below are resolved inside that container.
        /// </summary>
        public const string ContainerName = "EquipmentContext";
    
        /// <summary>
        /// Backing fields for the set properties: each stays null until its property is first read,
        /// then holds the ObjectSet created there. They are typed ObjectSet rather than IObjectSet,
        /// and the properties return them as they are, which is what allows SetChanges to cast a
        /// property value back to ObjectSet&lt;TEntity&gt;.
        /// </summary>
        private ObjectSet<ProductionEquipment> _productionEquipments;
        private ObjectSet<ProductionEquipmentVersion> _productionEquipmentVersions;
        private ObjectSet<ModbusMap> _modbusMaps;
        private ObjectSet<ModbusMapVersion> _modbusMapVersions;
        private ObjectSet<Language> _languages;
        private ObjectSet<FeatureSet> _featureSets;
        private ObjectSet<FeatureSetVersion> _featureSetVersions;
        private ObjectSet<Feature> _features;
        private ObjectSet<FeatureValue> _featureValues;
        private ObjectSet<Translation> _translations;
        private ObjectSet<ModbusMapCommand> _modbusMapCommands;
        private ObjectSet<ModbusMapCommandReadStream> _modbusMapCommandReadStreams;
        private ObjectSet<ModbusMapFunction> _modbusMapFunctions;
        private ObjectSet<ModbusMapOperation> _modbusMapOperations;
        private ObjectSet<Structure> _structures;
        private ObjectSet<FeatureValueInStructure> _featureValueInStructures;
        private ObjectSet<ProductionEquipmentGroup> _productionEquipmentGroups;
        private ObjectSet<DefinitionSetVersion> _definitionSetVersions;
        private ObjectSet<DefinitionSet> _definitionSets;
        private ObjectSet<Measure> _measures;
        private ObjectSet<FirmwareSetVersion> _firmwareSetVersions;
        private ObjectSet<FirmwareSet> _firmwareSets;
        private ObjectSet<Firmware> _firmwares;
        private ObjectSet<State> _states;
        private ObjectSet<StateItem> _stateItems;
        private ObjectSet<EquipmentEvent> _equipmentEvents;
        private ObjectSet<EquipmentEventUnit> _equipmentEventUnits;
        private ObjectSet<EquipmentEventAssociation> _equipmentEventAssociations;
        private ObjectSet<Setting> _settings;
        private ObjectSet<SettingItem> _settingItems;
        private ObjectSet<SettingItemRangeInt> _settingItemRangeInts;
        private ObjectSet<SettingItemRangeDecimal> _settingItemRangeDecimals;
        private ObjectSet<SettingItemEnum> _settingItemEnums;
        private ObjectSet<SettingEnum> _settingEnums;
        private ObjectSet<SettingEnumItem> _settingEnumItems;
        private ObjectSet<SettingItemText> _settingItemTexts;
        private ObjectSet<Configuration> _configurations;
        private ObjectSet<ConfigurationItem> _configurationItems;
        private ObjectSet<ConfigurationItemOutput> _configurationItemOutputs;
        private ObjectSet<LogicGate> _logicGates;
        private ObjectSet<MeasureUnit> _measureUnits;
        private ObjectSet<Maneuver> _maneuvers;
        private ObjectSet<ConfigurationItemVisibility> _configurationItemVisibilities;
        private ObjectSet<DataBase> _dataBases;
        private ObjectSet<FirmwareCombination> _firmwareCombinations;
        private ObjectSet<ConfigurationInformation> _configurationInformations;
        private ObjectSet<Input> _inputs;
        private ObjectSet<Channel> _channels;
        private ObjectSet<DemandChannel> _demandChannels;
        private ObjectSet<Counter> _counters;
        private ObjectSet<CounterUnit> _counterUnits;
        private ObjectSet<TableInformation> _tableInformations;
        private ObjectSet<SettingItemEnumRule> _settingItemEnumRules;
        private ObjectSet<CurveInformation> _curveInformations;
        private ObjectSet<MeasureGroup> _measureGroups;
        private ObjectSet<StateGroup> _stateGroups;
        private ObjectSet<CounterGroup> _counterGroups;
        private ObjectSet<SettingItemRangeIp> _settingItemRangeIps;
        private ObjectSet<ConfigurationAtom> _configurationAtoms;
        private ObjectSet<ConfigurationAtomItem> _configurationAtomItems;
        private ObjectSet<ConfigurationAtomSubItem> _configurationAtomSubItems;
        private ObjectSet<ConfigurationAtomSubItemUnit> _configurationAtomSubItemUnits;
        /// <summary>
        /// Unlike its neighbours, this field and its property follow the entity set name
        /// SettingItemEnumRule1, which is not pluralised; the string passed to CreateObjectSet must
        /// keep that exact spelling.
        /// </summary>
        private ObjectSet<SettingItemEnumRule1> _settingItemEnumRule1;
        private ObjectSet<LogicGateMistached> _logicGateMistacheds;
        private ObjectSet<SettingGuidCorresp> _settingGuidCorresps;
        private ObjectSet<SettingItemGuidCorresp> _settingItemGuidCorresps;
        private ObjectSet<ProtocolSetting> _protocolSettings;
        private ObjectSet<ProtocolSettingItem> _protocolSettingItems;
        private ObjectSet<ProtocolSettingEnum> _protocolSettingEnums;
        private ObjectSet<ProtocolSettingEnumItem> _protocolSettingEnumItems;
        private ObjectSet<StateConfigurationGroup> _stateConfigurationGroups;
        private ObjectSet<ProtocolSettingItemDefault> _protocolSettingItemDefaults;
        private ObjectSet<SettingGroup> _settingGroups;
        private ObjectSet<HMIButton> _hMIButtons;
        private ObjectSet<HMIButtonGroup> _hMIButtonGroups;
        private ObjectSet<MeasureConfigurationGroup> _measureConfigurationGroups;

        #region Constructors

        /// <summary>
        /// Runs once per AppDomain, before the first instance is built. DbInterception.Add
        /// registers the interceptor process-wide, so it also sees commands from any other Entity
        /// Framework context in the same AppDomain, not only from this class.
        /// </summary>
        static EquipmentContext()
        {
            // The SQLite provider writes no APPLY: see ApplyToJoinInterceptor.
            System.Data.Entity.Infrastructure.Interception.DbInterception.Add(new ApplyToJoinInterceptor());
        }

        /// <summary>
        /// Initializes a new EquipmentContext object using the connection string found in the 'EquipmentContext' section of the application configuration file.
        /// </summary>
        public EquipmentContext()
            : base(ConnectionString, ContainerName)
        {
            // Initialize is called from every constructor so that the context options and the
            // materialization handler are in place however the context is built.
            this.Initialize();
        }

        /// <summary>
        /// Initialize a new EquipmentContext object.
        /// </summary>
        [InjectionConstructor]
        public EquipmentContext(string connectionString)
            : base(connectionString, ContainerName)
        {
            // [InjectionConstructor] makes Unity choose this overload when it builds the context,
            // so the container has to be able to supply the string. The value may be a full entity
            // connection string or a "name=" reference like ConnectionString.
            this.Initialize();
        }

        /// <summary>
        /// Initialize a new EquipmentContext object.
        /// </summary>
        public EquipmentContext(EntityConnection connection)
            : base(connection, ContainerName)
        {
            // For callers that already hold an EntityConnection; the base context uses that
            // connection instead of building one from a string, and ContainerName still selects
            // the default container.
            this.Initialize();
        }

        #endregion
        
        /// <summary>
        /// Sets the per-instance options and subscribes the materialization handler. It has no
        /// guard against a second call, so calling it again would subscribe the handler twice.
        /// </summary>
        private void Initialize()
        {
            // With proxy creation off, queries return instances of the entity classes themselves
            // rather than generated subclasses. The entity seen by HandleObjectMaterialized is
            // therefore of the plain mapped type.
            ContextOptions.ProxyCreationEnabled = false;
            ContextOptions.LazyLoadingEnabled = true;

            // The handler is attached once per instance and never removed. It fires for entities
            // built from query results, not for objects the caller adds or attaches, so those keep
            // whatever tracking state the caller gave them.
            this.ObjectMaterialized += HandleObjectMaterialized;
        }

        /// <summary>
        /// Brings each self-tracking entity produced by a query to a known baseline: it is marked
        /// unchanged, its tracking switch is put back to the value it had, and its reference key
        /// values are recorded through StoreReferenceKeyValues. Later changes made through the
        /// tracker are then measured against the loaded values.
        /// </summary>
        private void HandleObjectMaterialized(object sender, ObjectMaterializedEventArgs e)
        {
            var trackable = e.Entity as IObjectWithChangeTracker;
            if (trackable == null)
            {
                // ignore the case where not trackable e.g. POCO entities
                return;
            }

            // The switch is read before MarkAsUnchanged so it can be written back afterwards.
            // Whatever MarkAsUnchanged does to it, the entity ends with the value it was
            // materialized with; for example, false stays false.
            var currentTrackingState = trackable.ChangeTracker.ChangeTrackingEnabled;
            try
            {
                trackable.MarkAsUnchanged();
            }
            finally
            {
                // restore change tracking
                trackable.ChangeTracker.ChangeTrackingEnabled = currentTrackingState;
            }
            // Reached only when MarkAsUnchanged returned normally. If it throws, the finally block
            // still restores the switch, but the exception leaves the handler and no key values
            // are stored.
            this.StoreReferenceKeyValues(trackable);
        }

        /// <summary>
        /// Attaches a detached item without the caller naming its entity set. The set is looked up
        /// from TEntity, the compile-time type argument, not from the item's runtime type.
        /// </summary>
        public void Attach<TEntity>(TEntity item)
            where TEntity : class, IObjectWithChangeTracker, new()
        {
            // The base call is used because it returns an ObjectSet carrying its EntitySet
            // metadata, whereas this class's own CreateObjectSet returns IObjectSet, which does
            // not expose it. The base method throws when the model maps no entity set, or more
            // than one, to TEntity.
            var entityName = base.CreateObjectSet<TEntity>().EntitySet.Name;
            // AttachTo enters the item in the Unchanged state under the resolved set name, so
            // later edits are detected against the values the item had when attached.
            this.AttachTo(entityName, item);
        }

        /// <summary>
        /// Declares a method with the same name and parameter list as the inherited one, adds the
        /// IObjectWithChangeTracker constraint and returns the result as IObjectSet. Because
        /// generic constraints are not part of a signature, this hides the base method for callers
        /// using this type. Each call goes straight to the base context and does not touch the
        /// cached fields behind the set properties.
        /// </summary>
        public IObjectSet<TEntity> CreateObjectSet<TEntity>()
           where TEntity : class, IObjectWithChangeTracker, new()
        {
            return base.CreateObjectSet<TEntity>();
        }

        /// <summary>
        /// Applies a self-tracking item's recorded changes to the matching set, found by
        /// reflection. Example: for TEntity = FeatureSet, itemSetType becomes
        /// IObjectSet&lt;FeatureSet&gt;. The loop reaches the FeatureSets property, whose getter
        /// creates or returns the cached set, and ApplyChanges runs on it. Matching uses TEntity
        /// and the exact declared property type, so a property typed ObjectSet&lt;T&gt;, or a call
        /// whose TEntity has no set property of its own, finds nothing.
        /// </summary>
        public void SetChanges<TEntity>(TEntity item)
            where TEntity : class, IObjectWithChangeTracker, new()
        {
            Type itemSetType = typeof(IObjectSet<>).MakeGenericType(typeof(TEntity));
            // GetProperties on the runtime type returns public instance and static properties,
            // including any declared by a subclass, in no guaranteed order. The order is harmless
            // while each entity type has a single set property, as it does here. The reflection
            // scan runs on every call.
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                // When the types match, the getter's value can be cast to ObjectSet<TEntity>
                // because every set property returns the ObjectSet held in its backing field.
                if (pi.PropertyType == itemSetType)
                {
                    ((ObjectSet<TEntity>)pi.GetValue(this, null)).ApplyChanges(item);
                    // Returning at the first match means at most one set receives the item.
                    return;
                }
            }
            // Reached when no public property is typed IObjectSet<TEntity>. Nothing has been
            // applied to any set at that point.
            throw new InvalidOperationException("Cannot apply changes. Not exist ObjectSet for item type");
        }

        /// <summary>
        /// Saves all pending changes, and commitOption decides what happens on a concurrency
        /// conflict. With ClientWins, the conflicting entities are refreshed so that the database
        /// values become their original values while their current values are kept. The save is
        /// then repeated, which writes the client's values over the database. Any other option
        /// passes the exception to the caller.
        /// </summary>
        public void Commit(CommitOption commitOption)
        {
            try
            {
                this.SaveChanges();
            }
            catch (OptimisticConcurrencyException e)
            {
                if (commitOption == CommitOption.ClientWins)
                {
                    // e.StateEntries holds the entries involved in the failed update, so only
                    // those entities are refreshed; other pending changes are left as they were.
                    this.Refresh(RefreshMode.ClientWins, e.StateEntries.Select(se => se.Entity));
                    // This retry sits outside the try, so a second conflict, for example a row
                    // changed again between the refresh and this save, propagates as an exception
                    // with no further retry.
                    this.SaveChanges();
                }
                else
                {
                    // A bare throw keeps the original stack trace. Because the save failed, the
                    // pending changes stay in the state manager for the caller to deal with.
                    throw;
                }
            }
        }

        /// <summary>
        /// Discards local edits by reloading modified entities from the database. Only Modified
        /// entries are selected: added objects stay added and deleted objects stay deleted.
        /// Relationship entries, and entries with no entity object, are filtered out because
        /// Refresh takes entity objects.
        /// </summary>
        public void RollbackChanges()
        {
            var stateEntries = from ose in ObjectStateManager.GetObjectStateEntries(EntityState.Modified)
                               where ose.IsRelationship == false && ose.Entity != null
                               select ose.Entity;
            // The query is deferred and is enumerated by Refresh. StoreWins replaces current and
            // original values with the database values, so the refreshed entities end up
            // unchanged.
            this.Refresh(RefreshMode.StoreWins, stateEntries);
        }

        #region ObjectSet Properties

        /// <summary>
        /// Every set property follows this pattern: the first read creates the ObjectSet for the
        /// named entity set and stores it in its field, and later reads return that same instance.
        /// The string must equal the entity set name in the default container, so renaming a set in
        /// the model requires changing the string here as well.
        /// </summary>
        public IObjectSet<ProductionEquipment> ProductionEquipments
        {
            get
            {
                // CreateObjectSet with a name argument resolves to the base ObjectContext
                // overload, because this class declares only the parameterless one.
                return _productionEquipments ?? (_productionEquipments = CreateObjectSet<ProductionEquipment>("ProductionEquipments"));
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ProductionEquipmentVersion> ProductionEquipmentVersions
        {
            get { return _productionEquipmentVersions ?? (_productionEquipmentVersions = CreateObjectSet<ProductionEquipmentVersion>("ProductionEquipmentVersions")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ModbusMap> ModbusMaps
        {
            get { return _modbusMaps ?? (_modbusMaps = CreateObjectSet<ModbusMap>("ModbusMaps")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ModbusMapVersion> ModbusMapVersions
        {
            get { return _modbusMapVersions ?? (_modbusMapVersions = CreateObjectSet<ModbusMapVersion>("ModbusMapVersions")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<Language> Languages
        {
            get { return _languages ?? (_languages = CreateObjectSet<Language>("Languages")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<FeatureSet> FeatureSets
        {
            get { return _featureSets ?? (_featureSets = CreateObjectSet<FeatureSet>("FeatureSets")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<FeatureSetVersion> FeatureSetVersions
        {
            get { return _featureSetVersions ?? (_featureSetVersions = CreateObjectSet<FeatureSetVersion>("FeatureSetVersions")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<Feature> Features
        {
            get { return _features ?? (_features = CreateObjectSet<Feature>("Features")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<FeatureValue> FeatureValues
        {
            get { return _featureValues ?? (_featureValues = CreateObjectSet<FeatureValue>("FeatureValues")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<Translation> Translations
        {
            get { return _translations ?? (_translations = CreateObjectSet<Translation>("Translations")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ModbusMapCommand> ModbusMapCommands
        {
            get { return _modbusMapCommands ?? (_modbusMapCommands = CreateObjectSet<ModbusMapCommand>("ModbusMapCommands")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ModbusMapCommandReadStream> ModbusMapCommandReadStreams
        {
            get { return _modbusMapCommandReadStreams ?? (_modbusMapCommandReadStreams = CreateObjectSet<ModbusMapCommandReadStream>("ModbusMapCommandReadStreams")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ModbusMapFunction> ModbusMapFunctions
        {
            get { return _modbusMapFunctions ?? (_modbusMapFunctions = CreateObjectSet<ModbusMapFunction>("ModbusMapFunctions")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ModbusMapOperation> ModbusMapOperations
        {
            get { return _modbusMapOperations ?? (_modbusMapOperations = CreateObjectSet<ModbusMapOperation>("ModbusMapOperations")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<Structure> Structures
        {
            get { return _structures ?? (_structures = CreateObjectSet<Structure>("Structures")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<FeatureValueInStructure> FeatureValueInStructures
        {
            get { return _featureValueInStructures ?? (_featureValueInStructures = CreateObjectSet<FeatureValueInStructure>("FeatureValueInStructures")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ProductionEquipmentGroup> ProductionEquipmentGroups
        {
            get { return _productionEquipmentGroups ?? (_productionEquipmentGroups = CreateObjectSet<ProductionEquipmentGroup>("ProductionEquipmentGroups")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<DefinitionSetVersion> DefinitionSetVersions
        {
            get { return _definitionSetVersions ?? (_definitionSetVersions = CreateObjectSet<DefinitionSetVersion>("DefinitionSetVersions")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<DefinitionSet> DefinitionSets
        {
            get { return _definitionSets ?? (_definitionSets = CreateObjectSet<DefinitionSet>("DefinitionSets")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<Measure> Measures
        {
            get { return _measures ?? (_measures = CreateObjectSet<Measure>("Measures")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<FirmwareSetVersion> FirmwareSetVersions
        {
            get { return _firmwareSetVersions ?? (_firmwareSetVersions = CreateObjectSet<FirmwareSetVersion>("FirmwareSetVersions")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<FirmwareSet> FirmwareSets
        {
            get { return _firmwareSets ?? (_firmwareSets = CreateObjectSet<FirmwareSet>("FirmwareSets")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<Firmware> Firmwares
        {
            get { return _firmwares ?? (_firmwares = CreateObjectSet<Firmware>("Firmwares")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<State> States
        {
            // As with the other set properties, reading this only provides a query root; the
            // database is contacted only when the set, or a query built on it, is enumerated.
            get { return _states ?? (_states = CreateObjectSet<State>("States")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<StateItem> StateItems
        {
            get { return _stateItems ?? (_stateItems = CreateObjectSet<StateItem>("StateItems")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<EquipmentEvent> EquipmentEvents
        {
            get { return _equipmentEvents ?? (_equipmentEvents = CreateObjectSet<EquipmentEvent>("EquipmentEvents")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<EquipmentEventUnit> EquipmentEventUnits
        {
            get { return _equipmentEventUnits ?? (_equipmentEventUnits = CreateObjectSet<EquipmentEventUnit>("EquipmentEventUnits")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<EquipmentEventAssociation> EquipmentEventAssociations
        {
            get { return _equipmentEventAssociations ?? (_equipmentEventAssociations = CreateObjectSet<EquipmentEventAssociation>("EquipmentEventAssociations")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<Setting> Settings
        {
            get { return _settings ?? (_settings = CreateObjectSet<Setting>("Settings")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<SettingItem> SettingItems
        {
            get { return _settingItems ?? (_settingItems = CreateObjectSet<SettingItem>("SettingItems")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<SettingItemRangeInt> SettingItemRangeInts
        {
            get { return _settingItemRangeInts ?? (_settingItemRangeInts = CreateObjectSet<SettingItemRangeInt>("SettingItemRangeInts")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<SettingItemRangeDecimal> SettingItemRangeDecimals
        {
            get { return _settingItemRangeDecimals ?? (_settingItemRangeDecimals = CreateObjectSet<SettingItemRangeDecimal>("SettingItemRangeDecimals")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<SettingItemEnum> SettingItemEnums
        {
            get { return _settingItemEnums ?? (_settingItemEnums = CreateObjectSet<SettingItemEnum>("SettingItemEnums")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<SettingEnum> SettingEnums
        {
            get { return _settingEnums ?? (_settingEnums = CreateObjectSet<SettingEnum>("SettingEnums")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<SettingEnumItem> SettingEnumItems
        {
            get { return _settingEnumItems ?? (_settingEnumItems = CreateObjectSet<SettingEnumItem>("SettingEnumItems")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<SettingItemText> SettingItemTexts
        {
            get { return _settingItemTexts ?? (_settingItemTexts = CreateObjectSet<SettingItemText>("SettingItemTexts")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<Configuration> Configurations
        {
            get { return _configurations ?? (_configurations = CreateObjectSet<Configuration>("Configurations")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ConfigurationItem> ConfigurationItems
        {
            get { return _configurationItems ?? (_configurationItems = CreateObjectSet<ConfigurationItem>("ConfigurationItems")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ConfigurationItemOutput> ConfigurationItemOutputs
        {
            get { return _configurationItemOutputs ?? (_configurationItemOutputs = CreateObjectSet<ConfigurationItemOutput>("ConfigurationItemOutputs")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<LogicGate> LogicGates
        {
            get { return _logicGates ?? (_logicGates = CreateObjectSet<LogicGate>("LogicGates")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<MeasureUnit> MeasureUnits
        {
            get { return _measureUnits ?? (_measureUnits = CreateObjectSet<MeasureUnit>("MeasureUnits")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<Maneuver> Maneuvers
        {
            get { return _maneuvers ?? (_maneuvers = CreateObjectSet<Maneuver>("Maneuvers")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ConfigurationItemVisibility> ConfigurationItemVisibilities
        {
            get { return _configurationItemVisibilities ?? (_configurationItemVisibilities = CreateObjectSet<ConfigurationItemVisibility>("ConfigurationItemVisibilities")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<DataBase> DataBases
        {
            get { return _dataBases ?? (_dataBases = CreateObjectSet<DataBase>("DataBases")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<FirmwareCombination> FirmwareCombinations
        {
            get { return _firmwareCombinations ?? (_firmwareCombinations = CreateObjectSet<FirmwareCombination>("FirmwareCombinations")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ConfigurationInformation> ConfigurationInformations
        {
            get { return _configurationInformations ?? (_configurationInformations = CreateObjectSet<ConfigurationInformation>("ConfigurationInformations")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<Input> Inputs
        {
            get { return _inputs ?? (_inputs = CreateObjectSet<Input>("Inputs")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<Channel> Channels
        {
            get { return _channels ?? (_channels = CreateObjectSet<Channel>("Channels")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<DemandChannel> DemandChannels
        {
            get { return _demandChannels ?? (_demandChannels = CreateObjectSet<DemandChannel>("DemandChannels")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<Counter> Counters
        {
            get { return _counters ?? (_counters = CreateObjectSet<Counter>("Counters")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<CounterUnit> CounterUnits
        {
            get { return _counterUnits ?? (_counterUnits = CreateObjectSet<CounterUnit>("CounterUnits")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<TableInformation> TableInformations
        {
            get { return _tableInformations ?? (_tableInformations = CreateObjectSet<TableInformation>("TableInformations")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<SettingItemEnumRule> SettingItemEnumRules
        {
            get { return _settingItemEnumRules ?? (_settingItemEnumRules = CreateObjectSet<SettingItemEnumRule>("SettingItemEnumRules")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<CurveInformation> CurveInformations
        {
            get { return _curveInformations ?? (_curveInformations = CreateObjectSet<CurveInformation>("CurveInformations")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<MeasureGroup> MeasureGroups
        {
            get { return _measureGroups ?? (_measureGroups = CreateObjectSet<MeasureGroup>("MeasureGroups")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<StateGroup> StateGroups
        {
            get { return _stateGroups ?? (_stateGroups = CreateObjectSet<StateGroup>("StateGroups")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<CounterGroup> CounterGroups
        {
            get { return _counterGroups ?? (_counterGroups = CreateObjectSet<CounterGroup>("CounterGroups")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<SettingItemRangeIp> SettingItemRangeIps
        {
            get { return _settingItemRangeIps ?? (_settingItemRangeIps = CreateObjectSet<SettingItemRangeIp>("SettingItemRangeIps")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ConfigurationAtom> ConfigurationAtoms
        {
            get { return _configurationAtoms ?? (_configurationAtoms = CreateObjectSet<ConfigurationAtom>("ConfigurationAtoms")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ConfigurationAtomItem> ConfigurationAtomItems
        {
            get { return _configurationAtomItems ?? (_configurationAtomItems = CreateObjectSet<ConfigurationAtomItem>("ConfigurationAtomItems")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ConfigurationAtomSubItem> ConfigurationAtomSubItems
        {
            get { return _configurationAtomSubItems ?? (_configurationAtomSubItems = CreateObjectSet<ConfigurationAtomSubItem>("ConfigurationAtomSubItems")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ConfigurationAtomSubItemUnit> ConfigurationAtomSubItemUnits
        {
            get { return _configurationAtomSubItemUnits ?? (_configurationAtomSubItemUnits = CreateObjectSet<ConfigurationAtomSubItemUnit>("ConfigurationAtomSubItemUnits")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<SettingItemEnumRule1> SettingItemEnumRule1
        {
            // The property name and set name here are identical to the entity set name in the
            // model, singular form included.
            get { return _settingItemEnumRule1 ?? (_settingItemEnumRule1 = CreateObjectSet<SettingItemEnumRule1>("SettingItemEnumRule1")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<LogicGateMistached> LogicGateMistacheds
        {
            get { return _logicGateMistacheds ?? (_logicGateMistacheds = CreateObjectSet<LogicGateMistached>("LogicGateMistacheds")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<SettingGuidCorresp> SettingGuidCorresps
        {
            get { return _settingGuidCorresps ?? (_settingGuidCorresps = CreateObjectSet<SettingGuidCorresp>("SettingGuidCorresps")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<SettingItemGuidCorresp> SettingItemGuidCorresps
        {
            get { return _settingItemGuidCorresps ?? (_settingItemGuidCorresps = CreateObjectSet<SettingItemGuidCorresp>("SettingItemGuidCorresps")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ProtocolSetting> ProtocolSettings
        {
            get { return _protocolSettings ?? (_protocolSettings = CreateObjectSet<ProtocolSetting>("ProtocolSettings")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ProtocolSettingItem> ProtocolSettingItems
        {
            get { return _protocolSettingItems ?? (_protocolSettingItems = CreateObjectSet<ProtocolSettingItem>("ProtocolSettingItems")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ProtocolSettingEnum> ProtocolSettingEnums
        {
            get { return _protocolSettingEnums ?? (_protocolSettingEnums = CreateObjectSet<ProtocolSettingEnum>("ProtocolSettingEnums")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ProtocolSettingEnumItem> ProtocolSettingEnumItems
        {
            get { return _protocolSettingEnumItems ?? (_protocolSettingEnumItems = CreateObjectSet<ProtocolSettingEnumItem>("ProtocolSettingEnumItems")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<StateConfigurationGroup> StateConfigurationGroups
        {
            get { return _stateConfigurationGroups ?? (_stateConfigurationGroups = CreateObjectSet<StateConfigurationGroup>("StateConfigurationGroups")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<ProtocolSettingItemDefault> ProtocolSettingItemDefaults
        {
            get { return _protocolSettingItemDefaults ?? (_protocolSettingItemDefaults = CreateObjectSet<ProtocolSettingItemDefault>("ProtocolSettingItemDefaults")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<SettingGroup> SettingGroups
        {
            get { return _settingGroups ?? (_settingGroups = CreateObjectSet<SettingGroup>("SettingGroups")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<HMIButton> HMIButtons
        {
            get { return _hMIButtons ?? (_hMIButtons = CreateObjectSet<HMIButton>("HMIButtons")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<HMIButtonGroup> HMIButtonGroups
        {
            get { return _hMIButtonGroups ?? (_hMIButtonGroups = CreateObjectSet<HMIButtonGroup>("HMIButtonGroups")); }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public IObjectSet<MeasureConfigurationGroup> MeasureConfigurationGroups
        {
            // Last of the set properties. SetChanges can reach only entity types that have a
            // property declared like this one, so a new entity type needs a property of this shape
            // and a backing field added here.
            get { return _measureConfigurationGroups ?? (_measureConfigurationGroups = CreateObjectSet<MeasureConfigurationGroup>("MeasureConfigurationGroups")); }
        }

        #endregion
    }
}

#pragma warning restore 1591
