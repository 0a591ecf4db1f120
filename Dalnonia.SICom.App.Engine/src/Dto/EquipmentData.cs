#region Imports

using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.App.Engine.Services;
using Dalnonia.SICom.Infrastructure.Resources;
#endregion
namespace Dalnonia.SICom.App.Engine.Dto
{
    /// <summary>
    /// One instance holds one equipment version's data. Each private list field works as a cache
    /// where null means not loaded yet or last load failed, and a getter that sees null calls the
    /// matching Load method before returning the field.
    /// </summary>
    public class EquipmentData
    {
        #region Members

        private EquipmentDataLoadMode _Mode;
        /// <summary>
        /// Definition set versions found for this version id, model and equipment name. All three
        /// constructors set it before any loader runs, because most loaders walk this list and
        /// merge what each entry returns.
        /// </summary>
        private List<DefinitionSetVersion> _DefinitionSetVersions;
        private List<Feature> _Features;
        private List<TableInformation> _TableInformations;
        private List<CurveInformation> _CurveInformations;
        private List<Measure> _Measures;
        private List<MeasureGroup> _MeasuresGroup;
        private List<MeasureConfigurationGroup> _MeasuresConfigurationGroups;
        private List<State> _States;
        private List<State> _StatesWithItems;
        private List<StateGroup> _StatesGroup;
        private List<StateConfigurationGroup> _StatesConfigurationGroups;
        /// <summary>
        /// Every state of the definition set versions sorted by Position, with no visibility
        /// filter. LoadStates fills it alongside _States, and GetStateForEvents searches it.
        /// </summary>
        private List<State> _AllStates;
        private List<Counter> _Counters;
        private List<CounterGroup> _CountersGroup;
        private List<Setting> _Settings;
        private List<SettingGuidCorresp> _SettingGuidCorresps;
        private List<SettingItem> _SettingItems;
        private List<SettingItemGuidCorresp> _SettingItemGuidCorresps;
        private List<SettingEnum> _SettingEnums;
        private List<SettingItemEnumRule1> _SettingItemEnumRule1;
        private List<Setting> _SettingsFilled = new List<Setting>();
        private List<SettingGroup> _SettingsGroups;
        private List<Configuration> _Configurations;
        private List<ConfigurationAtom> _ConfigurationsAtom;
        /// <summary>
        /// Items of Type 3 collected from all configuration atoms by LoadConfigurationsAtom,
        /// rebuilt as a new list on each such call.
        /// </summary>
        private List<ConfigurationAtomItem> _ConfigurationsAtomItems;
        private List<ConfigurationAtomSubItem> _ConfigurationAtomSubItems;
        private List<LogicGate> _LogicGates;
        private List<LogicGateMistached> _LogicGateMistacheds;
        /// <summary>
        /// Logic gates with SubOperation set, split off from the same merged query that fills
        /// _LogicGates.
        /// </summary>
        private List<LogicGate> _SubLogicGates;
        private List<Maneuver> _Maneuvers;
        private List<Input> _Inputs;
        private List<ProtocolSetting> _ProtocolSettings;
        private List<ProtocolSettingEnum> _ProtocolSettingEnums;
        private List<Channel> _Channels;
        private List<DemandChannel> _DemandChannels;
        private List<ConfigurationItemVisibility> _ConfigurationItemVisibilities;
        /// <summary>
        /// Cache of Modbus map commands looked up by name. It starts as an empty list, so
        /// GetModbusMapCommand can add to it after any constructor, and the culture constructor
        /// preloads it with the whole map version.
        /// </summary>
        private List<ModbusMapCommand> _ModbusMapCommands = new List<ModbusMapCommand>();
        private List<HMIButton> _HMIButtons;
        private List<HMIButtonGroup> _HMIButtonsGroups;
        /// <summary>
        /// Holds the result of LoadTotalSettings; null until the first call computes it.
        /// </summary>
        private int? _TotalSettings;

        private IStateService _StateService;
        /// <summary>
        /// Resolved by the first two constructors and used by GetModbusMapCommand when a name is
        /// not yet in the cache.
        /// </summary>
        private IMapCommandService _MapCommandService;

        #endregion

        #region Constructor
        /// <summary>
        /// Eager constructor: after the version record and definition set versions it loads
        /// settings with their items and enums, table and curve information, states, counters and
        /// measures by their type codes, maneuvers, the identifier item and one of the two
        /// configuration models.
        /// </summary>
        public EquipmentData(int productionEquipmentVersionId, string equipmentName, string model)
        {

          
            HasStates = false;
            HasManeuvers = false;
            EquipmentName = equipmentName;
            Model = model;
            // Name and model are joined with no separator, so equipment "AB" with model "12" gives
            // "AB12".
            EquipmentFullName = equipmentName + model;  
            ProductionEquipmentVersionId = productionEquipmentVersionId;
            var productionEquipmentVersionService = IoCFactory.Resolve<IProductionEquipmentVersionService>(EquipmentName);
            // Must be set before the branches below, since its type codes decide which loaders
            // run, and most Business and Has properties read it.
            ProductionEquipmentVersion = productionEquipmentVersionService.FindProductionEquipmentVersionById(productionEquipmentVersionId);

            var _EquipmentService = IoCFactory.Resolve<IEquipmentService>(EquipmentName);
            _StateService = IoCFactory.Resolve<IStateService>(EquipmentName);

            // Has to come before the Load calls, since most of them iterate _DefinitionSetVersions
            // inside their try block and would end with a null field if it were missing.
            _DefinitionSetVersions = _EquipmentService.FindDefinitionSetVersions(productionEquipmentVersionId, model, equipmentName);
            // Order matters: LoadSettingItems attaches items to the _Settings list that
            // LoadSettings just built, and LoadSettingItemEnums reads the _SettingItems list that
            // LoadSettingItems filled, so each step needs the one before it.
            LoadSettings();
            LoadSettingGuidCorresps();
            LoadSettingItems();
            LoadSettingItemGuidCorresps();
            LoadSettingItemEnums();

            _MapCommandService = IoCFactory.Resolve<IMapCommandService>(equipmentName);
            // MapModbusVersionId and FeatureSetVersionId are set only by the first two
            // constructors; GetModbusMapCommand(string) and LoadFeatures depend on them.
            MapModbusVersionId = _EquipmentService.FindModbusMapVersion(productionEquipmentVersionId, model, equipmentName).Id;
            FeatureSetVersionId = _EquipmentService.FindFeatureSetVersion(productionEquipmentVersionId, equipmentName).Id;
            LoadTableInformations();
            LoadCurveInformations();

            // StateSelectedGroup loads the unfiltered groups, any code at or above
            // StateGializaGroup loads the version-filtered groups, and anything else loads the
            // flat list. Both group loaders call LoadStates as well, so _States and _AllStates are
            // filled on each branch that succeeds.
            if (ProductionEquipmentVersion.StatesType == (int)StateType.StateSelectedGroup)
                LoadStatesGroup();
            else if (ProductionEquipmentVersion.StatesType >= (int)StateType.StateGializaGroup)
                 LoadStatesGroupFilter();
            else
                LoadStates();
            // Counters follow the same pattern, except that the filtered group loader is picked by
            // two exact codes, CounterGializaGroup and CounterVGPlataformaGroup, rather than by a
            // range.
            if (ProductionEquipmentVersion.CounterType == (int)CounterType.CounterSelectedGroup)
                LoadCountersGroup();
            else if (ProductionEquipmentVersion.CounterType == (int)CounterType.CounterGializaGroup || ProductionEquipmentVersion.CounterType == (int)CounterType.CounterVGPlataformaGroup)
                LoadCountersGroupFilter();
            else
                LoadCounters();
            // Measures have no fallback branch: for other codes nothing is loaded here, and the
            // Measures or MeasuresGroup getter loads on first access.
            if (ProductionEquipmentVersion.MeasuresType == (int)MeasureType.MeasureSelectedGroup)
                LoadMeasuresGroup();
            else if (ProductionEquipmentVersion.MeasuresType == (int)MeasureType.MeasureGializaGroup)
                LoadMeasuresGroupFilter();
            // LoadManeuvers sets HasManeuvers when any maneuver exists. LoadIdentifier has no try
            // block, so a failure in its lookup ends the constructor.
            LoadManeuvers();
            LoadIdentifier();
            // ConfigurationType values from ConfigTable up to, but not including, ConfigNewHMI take
            // the atom path, as in the culture constructor.
            if ((ProductionEquipmentVersion.ConfigurationType >= (int)ConfigurationType.ConfigTable) &&
                (ProductionEquipmentVersion.ConfigurationType < (int)ConfigurationType.ConfigNewHMI))
            {
                LoadConfigurationsAtom();
                LoadConfigurationAtomSubItems();
            }
            else
            {
                LoadConfigurations();
                LoadConfigurationInfo();
            }
            // These run after the main loads and only for the VG codes. Both loaders rethrow, so a
            // service failure here propagates out of the constructor.
            if ( ProductionEquipmentVersion.StatesType == (int)StateType.StateVGGroup)
                LoadStateConfigurationGroups();
            if (ProductionEquipmentVersion.MeasuresType == (int)MeasureType.MeasureVGGroup)
                LoadMeasureConfigurationGroups();
          
        }

        /// <summary>
        /// Same loading sequence as the first constructor, but it also records Culture and preloads
        /// the Modbus command cache before the remaining loads.
        /// </summary>
        public EquipmentData(int productionEquipmentVersionId,string equipmentName, 
                             string model, string culture)
        {

           
            HasStates = false;
            HasManeuvers = false;
            EquipmentName = equipmentName;
            Model = model;
            Culture = culture;
            EquipmentFullName = equipmentName + model;
            ProductionEquipmentVersionId = productionEquipmentVersionId;
            var productionEquipmentVersionService = IoCFactory.Resolve<IProductionEquipmentVersionService>(EquipmentName);
            ProductionEquipmentVersion = productionEquipmentVersionService.FindProductionEquipmentVersionById(productionEquipmentVersionId);

            var _EquipmentService = IoCFactory.Resolve<IEquipmentService>(EquipmentName);
            _StateService = IoCFactory.Resolve<IStateService>(EquipmentName);
            _DefinitionSetVersions = _EquipmentService.FindDefinitionSetVersions(productionEquipmentVersionId, model, equipmentName);
            LoadSettings();
            LoadSettingGuidCorresps();
            LoadSettingItems();
            LoadSettingItemGuidCorresps();
            LoadSettingItemEnums();

            _MapCommandService = IoCFactory.Resolve<IMapCommandService>(equipmentName);
            MapModbusVersionId = _EquipmentService.FindModbusMapVersion(productionEquipmentVersionId, model, equipmentName).Id;
            IMapCommandService _MapCommandService2 = IoCFactory.Resolve<IMapCommandService>(EquipmentName);
            // Fills the cache with every command of the resolved map version, so
            // GetModbusMapCommand can answer most names without another service call.
            _ModbusMapCommands = _MapCommandService.FindModbusMapCommandByModbusMapVersionId(MapModbusVersionId);
            // The two named commands are searched separately and appended only when found; a
            // missing one leaves the cache unchanged.
            ModbusMapCommand CommandLevelAccess = _MapCommandService2.FindMapCommandInModbusMapVersionByName(MapModbusVersionId, General.CommandLevelAccess);
            if (CommandLevelAccess != null)
                _ModbusMapCommands.Add(CommandLevelAccess);
            ModbusMapCommand CommandPermissions = _MapCommandService2.FindMapCommandInModbusMapVersionByName(MapModbusVersionId, General.CommandPermissions);
            if (CommandPermissions != null)
                _ModbusMapCommands.Add(CommandPermissions);

            FeatureSetVersionId = _EquipmentService.FindFeatureSetVersion(productionEquipmentVersionId, equipmentName).Id;
            LoadTableInformations();
            LoadCurveInformations();
            if (ProductionEquipmentVersion.StatesType == (int)StateType.StateSelectedGroup)
                LoadStatesGroup();
            else if (ProductionEquipmentVersion.StatesType >= (int)StateType.StateGializaGroup)
                 LoadStatesGroupFilter();
            else
                LoadStates();
            if (ProductionEquipmentVersion.CounterType == (int)CounterType.CounterSelectedGroup)
                LoadCountersGroup();
            else if (ProductionEquipmentVersion.CounterType == (int)CounterType.CounterGializaGroup || ProductionEquipmentVersion.CounterType == (int)CounterType.CounterVGPlataformaGroup)
                LoadCountersGroupFilter();
            else
                LoadCounters();
            if (ProductionEquipmentVersion.MeasuresType == (int)MeasureType.MeasureSelectedGroup)
                LoadMeasuresGroup();
            else if (ProductionEquipmentVersion.MeasuresType == (int)MeasureType.MeasureGializaGroup)
                LoadMeasuresGroupFilter();
            LoadManeuvers();
            LoadIdentifier();
            // As in the first constructor, ConfigurationType values at or above ConfigNewHMI fall
            // back to the plain configurations path.
            if ((ProductionEquipmentVersion.ConfigurationType >= (int)ConfigurationType.ConfigTable) && 
                (ProductionEquipmentVersion.ConfigurationType < (int)ConfigurationType.ConfigNewHMI))
            {
                LoadConfigurationsAtom();
                LoadConfigurationAtomSubItems();
            }
            else
            {
                LoadConfigurations();
                LoadConfigurationInfo();
            }
            if (ProductionEquipmentVersion.StatesType == (int)StateType.StateVGGroup)
                LoadStateConfigurationGroups();
            if (ProductionEquipmentVersion.MeasuresType == (int)MeasureType.MeasureVGGroup)
                LoadMeasureConfigurationGroups();


        }
        /// <summary>
        /// Light constructor: it fetches only the version record, the state service and the
        /// definition set versions, and leaves every collection to lazy loading.
        /// FeatureSetVersionId and MapModbusVersionId stay zero, Curve reports 0 because curve
        /// information is never loaded, and HasStates and HasManeuvers stay false until a getter
        /// runs LoadStates or LoadManeuvers.
        /// </summary>
        public EquipmentData(EquipmentDataLoadMode mode,int productionEquipmentVersionId, string equipmentName, string model)
        {
            _Mode = mode;
            EquipmentName = equipmentName;
            Model = model;
            EquipmentFullName = equipmentName + model;
            ProductionEquipmentVersionId = productionEquipmentVersionId;
            var productionEquipmentVersionService = IoCFactory.Resolve<IProductionEquipmentVersionService>(EquipmentName);
            ProductionEquipmentVersion = productionEquipmentVersionService.FindProductionEquipmentVersionById(productionEquipmentVersionId);

            var _EquipmentService = IoCFactory.Resolve<IEquipmentService>(EquipmentName);
            _StateService = IoCFactory.Resolve<IStateService>(EquipmentName);
            _DefinitionSetVersions = _EquipmentService.FindDefinitionSetVersions(productionEquipmentVersionId, model, equipmentName);
        }
        #endregion

        #region Properties
        public int ProductionEquipmentVersionId { get; private set; }
        public int FeatureSetVersionId { get; private set; }
        public int MapModbusVersionId { get; private set; }
        public string Culture { get; private set; }
        public string EquipmentName { get; private set; }
        /// <summary>
        /// The alias, description and serial values are plain settable properties that nothing in
        /// this class fills.
        /// </summary>
        public string EquipmentNameAlias { get; set; }
        public string Model { get; private set; }
        public string EquipmentFullName { get; private set; }
        public string EquipmentFullNameAlias { get; set; }
        public string EquipmentVersionDescription { get; set; }
        public string EquipmentMainVersionDescription { get; set; }
        public string Serial { get; set; }
        /// <summary>
        /// Version record read once in the constructor; its type-code fields drive the load
        /// branches and most Business and Has properties.
        /// </summary>
        public ProductionEquipmentVersion ProductionEquipmentVersion { get; private set; }
        #endregion

        #region Collection Properties
        /// <summary>
        /// Merged from all definition set versions and sorted by Position. The group loaders also
        /// refill it before they deduplicate.
        /// </summary>
        public List<Measure> Measures
        {
            get { if (_Measures == null)
                    LoadMeasures();
                return _Measures; }
        }
        /// <summary>
        /// MeasureSelectedGroup uses the unfiltered group query, while MeasureGializaGroup and
        /// MeasureVGGroup use the query filtered by the version id. Any other code leaves the field
        /// null, so this getter returns null and checks again on the next access.
        /// </summary>
        public List<MeasureGroup> MeasuresGroup
        {
            get
            {
                if (_MeasuresGroup == null)
                {
                    if (ProductionEquipmentVersion.MeasuresType == (int)MeasureType.MeasureSelectedGroup)
                        LoadMeasuresGroup();
                    else if (ProductionEquipmentVersion.MeasuresType == (int)MeasureType.MeasureGializaGroup
                          || ProductionEquipmentVersion.MeasuresType == (int)MeasureType.MeasureVGGroup)
                        LoadMeasuresGroupFilter();
                }
                    return _MeasuresGroup;
            }
        }
        /// <summary>
        /// Loaded on first access by version id. The loader rethrows, so a service failure reaches
        /// the caller instead of yielding null.
        /// </summary>
        public List<MeasureConfigurationGroup> MeasureConfigurationsGroups
        {
            get
            {
                if (_MeasuresConfigurationGroups == null)
                    LoadMeasureConfigurationGroups();
                return _MeasuresConfigurationGroups;
            }
        }
        /// <summary>
        /// Visible states only, sorted by Position, with their state items attached by LoadStates.
        /// </summary>
        public List<State> States
        {
            get { if (_States == null)
                    LoadStates();
                return _States; }
        }
        /// <summary>
        /// Until a list is assigned through the setter, the first read stores and returns a new
        /// empty list.
        /// </summary>
        public List<State> StatesWithItems
        {
            get { if (_StatesWithItems == null)
                    LoadStatesWithItems();
                return _StatesWithItems; }
            set { _StatesWithItems = value; }
        }
        /// <summary>
        /// Follows the state branches of the constructors without the flat fallback:
        /// StateSelectedGroup, or any code at or above StateGializaGroup, loads groups; otherwise
        /// the result stays null.
        /// </summary>
        public List<StateGroup> StatesGroup
        {
            get
            {
                if (_StatesGroup == null)
                {
                    if (ProductionEquipmentVersion.StatesType == (int)StateType.StateSelectedGroup)
                        LoadStatesGroup();
                    else if (ProductionEquipmentVersion.StatesType >= (int)StateType.StateGializaGroup)
                        LoadStatesGroupFilter();
                }
                    return _StatesGroup;
            }
        }
        /// <summary>
        /// State configuration groups for the version id, loaded on first access; load errors are
        /// rethrown to the caller.
        /// </summary>
        public List<StateConfigurationGroup> StateConfigurationsGroups
        {
            get
            {
                if (_StatesConfigurationGroups == null)
                    LoadStateConfigurationGroups();

                return _StatesConfigurationGroups;
            }
        }
        /// <summary>
        /// When empty it calls LoadStates, which fills both _AllStates and _States in one pass.
        /// </summary>
        public List<State> AllStates
        {
            get { if (_AllStates == null)
                    LoadStates();
                return _AllStates; }
        }
        public List<Counter> Counters
        {
            get { if (_Counters == null)
                    LoadCounters();
                return _Counters; }
        }
        /// <summary>
        /// Only CounterSelectedGroup and CounterGializaGroup trigger a load here; other codes
        /// return null.
        /// </summary>
        public List<CounterGroup> CountersGroup
        {
            get
            {
                if (_CountersGroup == null)
                {
                    if  (ProductionEquipmentVersion.CounterType == (int)CounterType.CounterSelectedGroup)
                        LoadCountersGroup();
                    else if (ProductionEquipmentVersion.CounterType == (int)CounterType.CounterGializaGroup)
                        LoadCountersGroupFilter();
                }
                    return _CountersGroup;
            }
        }
        /// <summary>
        /// Looked up by FeatureSetVersionId, which only the first two constructors set.
        /// </summary>
        public List<Feature> Features
        {
            get { if (_Features == null)
                    LoadFeatures();
                return _Features; }
        }
        /// <summary>
        /// Todos os settings
        /// </summary>
        public List<Setting> Settings
        {
            get
            {
                // A lazy load from here gives settings sorted by Position but does not attach
                // setting items or enums.
                if (_Settings == null)
                    LoadSettings();
                return _Settings;
            }
        }
        /// <summary>
        /// Todos os setting 
        /// </summary>
        public List<Setting> SettingsOffLine
        {
            get
            {
                // When settings are not loaded, this reloads them together with their items and
                // enum links, in the order the constructors use, so the returned settings carry
                // their SettingItems.
                if (_Settings == null)
                {
                    LoadSettings();
                    LoadSettingItems();
                    LoadSettingItemEnums();
                }
                return _Settings;
            }
        }

        /// <summary>
        /// No lazy load here: only the first two constructors set this, so after the mode
        /// constructor it returns null.
        /// </summary>
        public List<SettingGuidCorresp> SettingGuidCorresps
        {
            get { return _SettingGuidCorresps; }
        }
        public List<SettingItem> SettingItems
        {
            get
            {
                if (_SettingItems == null)
                    LoadSettingItems();
                return _SettingItems;
            }
        }
        /// <summary>
        /// Like SettingGuidCorresps, it is filled only by the first two constructors and ordered by
        /// Id.
        /// </summary>
        public List<SettingItemGuidCorresp> SettingItemGuidCorresps
        {
            get { return _SettingItemGuidCorresps; }
        }

        /// <summary>
        /// Apenas os settings que tiveram o atributo Main com valor verdadeiro.
        /// </summary>
        public List<Setting> SettingsMain
        {
            get
            {
                // Loads settings if needed and then returns a new list of those with Main set.
                // Adding or removing entries in the returned list does not affect _Settings.
                if (_Settings == null)
                    LoadSettings();
                return (_Settings.Where(x => x.Main)).ToList();
            }
        }
        /// <summary>
        /// Apenas os settings que tiveram uma classificação de helper.
        /// </summary>
        public List<Setting> SettingsCurveHelper
        {
            get
            {
                // Reads _Settings without loading it, so settings must already be loaded. It keeps
                // the settings whose Helper differs from SettingsHelper.None.
                return (_Settings.Where(x => x.Helper != ((int)Infrastructure.Resources.SettingsHelper.None))).ToList();
            }
        }
        /// <summary>
        /// Setting groups for the version id, loaded on first access; errors are rethrown.
        /// </summary>
        public List<SettingGroup> SettingsGroups
        {
            get
            {
                if (_SettingsGroups == null)
                    LoadSettingsGroups();
                return _SettingsGroups;
            }
        }
        /// <summary>
        /// Ordenados pela coluna Position;
        /// </summary>
        public List<Configuration> Configurations
        {
            get
            {
                // A lazy load here also loads the configuration item visibilities, because
                // LoadConfigurations calls that loader.
                if (_Configurations == null)
                    LoadConfigurations();
                return _Configurations;
            }
        }
        /// <summary>
        /// Ordenados pela coluna Position;
        /// </summary>
        public List<ConfigurationAtom> ConfigurationsAtom
        {
            get
            {
                // A lazy load here does not attach sub-items; only the constructors follow
                // LoadConfigurationsAtom with LoadConfigurationAtomSubItems.
                if (_ConfigurationsAtom == null)
                {
                    LoadConfigurationsAtom();
                }
                return _ConfigurationsAtom;
            }
        }
        public List<ConfigurationAtomItem> ConfigurationsAtomItemType3
        {
            get
            {
                // No lazy load here: it holds whatever the last LoadConfigurationsAtom collected,
                // or null if that never ran.
                return _ConfigurationsAtomItems;
            }
        }

        /// <summary>
        /// Usually already filled by LoadConfigurations; it loads on its own only when that has not
        /// happened.
        /// </summary>
        public List<ConfigurationItemVisibility> ConfigurationVisibilities
        {
            get
            {
                if (_ConfigurationItemVisibilities == null)
                    LoadConfigurationItemVisibilities();
                return _ConfigurationItemVisibilities;
            }
        }
        /// <summary>
        /// Top-level gates only, sorted by Position. Loading them also loads their mismatch records
        /// and the sub-gates.
        /// </summary>
        public List<LogicGate> LogicGates
        {
            get
            {
                if (_LogicGates == null)
                    LoadLogicGates();
                return _LogicGates;
            }
        }
        public List<LogicGateMistached> LogicGateMistacheds
        {
            get
            {
                // LoadLogicGateMistacheds walks _LogicGates, so read LogicGates first. If the
                // gates are not loaded, its loop fails, its catch leaves the field null and this
                // getter returns null.
                if (_LogicGateMistacheds == null)
                    LoadLogicGateMistacheds();
                return _LogicGateMistacheds;
            }
        }
        public List<LogicGate> SubLogicGates
        {
            get
            {
                // When empty it runs LoadLogicGates, which also replaces _LogicGates and the
                // mismatch list.
                if (_SubLogicGates == null)
                    LoadLogicGates();
                return _SubLogicGates;
            }
        }
        public List<Maneuver> Maneuvers
        {
            get
            {
                // The first two constructors have already loaded maneuvers; a lazy load here also
                // sets HasManeuvers when any exist.
                if (_Maneuvers == null)
                    LoadManeuvers();
                return _Maneuvers;
            }
        }
        /// <summary>
        /// Inputs, channels and demand channels follow the same pattern: merged over all definition
        /// set versions, sorted by Position, and retried on the next access after a failure.
        /// </summary>
        public List<Input> Inputs
        {
            get
            {
                if (_Inputs == null)
                    LoadInputs();
                return _Inputs;
            }
        }
        /// <summary>
        /// Coluna unica SettinItem a ser usada como identificador do equipamento
        /// </summary>

        public SettingItem IdentifierSettingItem { get; private set; }
        /// <summary>
        /// First configuration information found by LoadConfigurationInfo, which runs only on the
        /// plain configurations path. It is null on the atom path, after the mode constructor, or
        /// when none exists.
        /// </summary>
        public ConfigurationInformation ConfigurationInformation { get; private set; }
        /// <summary>
        /// Sorted by Position and loaded on first access; the SetupProtocol properties also load it
        /// on demand.
        /// </summary>
        public List<ProtocolSetting> ProtocolSettings
        {
            get
            {
                if (_ProtocolSettings == null)
                   LoadProtocolSettings();
                return _ProtocolSettings;
            }
        }
        public List<ProtocolSettingEnum> ProtocolSettingEnums
        {
            get
            {
                // Not tied to definition set versions: the service returns all protocol setting
                // enums with their items, and a failure here is not caught.
                if (_ProtocolSettingEnums == null)
                    LoadProtocolsSettingEnums();
                return _ProtocolSettingEnums;
            }
        }

        public List<Channel> Channels
        {
            get
            {
                if (_Channels == null)
                    LoadChannels();
                return _Channels;
            }
        }
        public List<DemandChannel> DemandChannels
        {
            get
            {
                if (_DemandChannels == null)
                    LoadDemandChannels();
                return _DemandChannels;
            }
        }
        public List<HMIButton> HMIButtons
        {
            get
            {
                // Buttons from all definition set versions, sorted by Position.
                if (_HMIButtons == null)
                    LoadButtons();
                return _HMIButtons;
            }
        }
        public List<HMIButtonGroup> HMIButtonsGroups
        {
            get
            {
                // Button groups are queried once by version id rather than once per definition set
                // version, then sorted by Position.
                if (_HMIButtonsGroups == null)
                    LoadButtonsGroups();
                return _HMIButtonsGroups;
            }
        }
        #endregion

        #region Common Properties
        /// <summary>
        /// Settable identifier text; nothing in this class derives it from IdentifierSettingItem.
        /// </summary>
        public string Identifier { get; set; }
        public int TimeRequest
        {
            get { return ProductionEquipmentVersion.TimeRequest; }
        }
        /// <summary>
        /// Type of Events Business
        /// </summary>
        public int EventsBusiness
        {
            get { return ProductionEquipmentVersion.EventsType; }
        }
        /// <summary>
        /// Type of States Business, None if there is no State
        /// </summary>
        public int StatesBusiness
        {
            // Checks the flat _States before _StatesGroup. A loaded but empty list gives
            // StateType.None, and so does the case where neither list is loaded. For example, with
            // StatesType set to a group code and three flat states loaded, the group code is
            // returned.
            get
            {
                if (_States != null)
                {
                    if (_States.Count == 0)
                        return (int)StateType.None;
                    return ProductionEquipmentVersion.StatesType;
                }
                else if (_StatesGroup != null)
                {
                    if (_StatesGroup.Count == 0)
                        return (int)StateType.None;
                    return ProductionEquipmentVersion.StatesType;
                }
                else
                    return (int)StateType.None;                
            }
        }

        /// <summary>
        /// Type of Setting Business, None if there is no Setting
        /// </summary>
        public int SettingsBusiness
        {
            // Does not load settings itself: it returns SettingType.None while _Settings is null
            // or empty, and the version's SettingsType otherwise.
            get
            {
                if (_Settings != null)
                {
                    if (_Settings.Count == 0)
                        return (int)SettingType.None;
                    return ProductionEquipmentVersion.SettingsType;                    
                }
                return (int)SettingType.None;
            }
        }
        /// <summary>
        /// Type of Counters Business, None if there is no Counter
        /// </summary>
        public int CountersBusiness
        {
            // Same rule as StatesBusiness, applied to _Counters and then _CountersGroup.
            get
            {
                if (_Counters != null)
                {
                    if (_Counters.Count == 0)
                        return (int)CounterType.None;
                    else
                        return ProductionEquipmentVersion.CounterType;
                }
                else if (_CountersGroup != null)
                {
                    if (_CountersGroup.Count == 0)
                        return (int)CounterType.None;
                    else
                        return ProductionEquipmentVersion.CounterType;
                }
                else
                    return (int)CounterType.None;
            }
        }
        /// <summary>
        /// Type of Measures Business, None if there is no Measure
        /// </summary>
        public int MeasuresBusiness
        {
            // Checks flat measures before groups; a loaded but empty list gives MeasureType.None,
            // otherwise the version's MeasuresType is returned.
            get
            {
                if (_Measures != null)
                {
                    if (_Measures.Count == 0)
                        return (int)MeasureType.None;
                    return ProductionEquipmentVersion.MeasuresType;
                }
                else if (_MeasuresGroup != null)
                {
                    if (_MeasuresGroup.Count == 0)
                        return (int)MeasureType.None;
                    return ProductionEquipmentVersion.MeasuresType;
                }
                return 1;
            }

        }

        /// <summary>
        /// Type of Configuration Business, None if there is no Configuration
        /// </summary>
        public int ConfigurationBusiness
        {
            get
            {
                return ProductionEquipmentVersion.ConfigurationType;
            }
        }

        /// <summary>
        /// Type of HMISetup Business, None if there no HMI Setup
        /// </summary>
        public int HMISetupBusiness
        {
            get
            {
                // A null HMISetupType maps to HMISetupType.None, so callers always get an int.
                return (ProductionEquipmentVersion.HMISetupType == null) ?
                        (int)HMISetupType.None : ProductionEquipmentVersion.HMISetupType.Value;
            }
        }
        /// <summary>
        /// Type of ChangeName, None if there no has ChangeName field
        /// </summary>
        public int ChangeNameBusiness
        {
            get
            {
                return ProductionEquipmentVersion.ChangeNameType;
            }
        }
        public int ChangeAccessBusiness
        {
            get
            {
                return ProductionEquipmentVersion.ChangeAccessType;
            }
        }
        /// <summary>
        /// Type Report of Faults, None if there is no FaultReports
        /// </summary>
        public int FaultReportBusiness
        {
            get { return ProductionEquipmentVersion.FaultReportType; }
        }
        /// <summary>
        /// Type of Oscillos,None if there is no Oscillos
        /// </summary>
        public int OscilloBusiness
        {
            get { return ProductionEquipmentVersion.OscilloType; }
        }
        /// <summary>
        /// Type Report of Demands,None if there is no Demands
        /// </summary>
        public int DemandBusiness
        {
            get { return ProductionEquipmentVersion.DemandType; }
        }

        public int ResetBusiness
        {
            get { return ProductionEquipmentVersion.ResetType; }
        }
        public int CurveHelpBusiness
        {
            get { return ProductionEquipmentVersion.CurveHelpType; }
        }
        public int Tables
        {
            get
            {
                 // Loads table information on demand and reads the count from the first entry,
                 // returning 1 when loading failed or found nothing. Because each version's
                 // results are prepended, the first entry belongs to the last definition set
                 // version that returned any.
                 if (_TableInformations == null)
                    LoadTableInformations();
                if (_TableInformations != null)
                {
                    var tableInformation = _TableInformations.FirstOrDefault();
                    if (tableInformation != null)
                        return tableInformation.Tables;
                    else
                        return 1;
                }
                return 1;      
            }
        }
        public int Curve
        {
            get
            {
                // Unlike Tables this never loads anything: it reads the first curve entry if a
                // constructor loaded curve information, and returns 0 otherwise.
                if (_CurveInformations != null)
                {
                    var curveInformation = _CurveInformations.FirstOrDefault();
                    if (curveInformation != null)
                        return curveInformation.CurveType;
                    else
                        return 0;
                }
                return 0;
            }
        }
        public int Events
        {
            get { return ProductionEquipmentVersion.Events; }
        }
        public int MaxLevelAccess_Implemented
        {
            // A null value on the version record is reported as 0; MaxPaswordIndex does the same
            // for PasswordIndex.
            get { return ProductionEquipmentVersion.MaxLevelAccessImplemented ?? 0; }
        }
        public int MaxPaswordIndex
        {
            get { return ProductionEquipmentVersion.PasswordIndex ?? 0; }
        }
        /// <summary>
        /// LevelAccess, PaswordIndex and PermissionSettings are values held for callers, with no
        /// logic in this class.
        /// </summary>
        public int LevelAccess { get; set; }
        public int PaswordIndex { get; set; }
        public bool PermissionSettings { get; set; }

        public int? SetupEventsBusinnes
        {
            get { return ProductionEquipmentVersion.SetupEventsType; }
        }
        public int? SetupInputBusinnes
        {
            get { return ProductionEquipmentVersion.SetupInputsType; }
        }
        public int? SetupLogicsBusinnes
        {
            get { return ProductionEquipmentVersion.SetupLogicsType; }
        }
        public int? SetupChannelDRFBusinnes
        {
            get { return ProductionEquipmentVersion.SetupChannelsDFRType; }
        }
        public int? SetupButtonsBusinnes
        {
            get
            {
                    return ProductionEquipmentVersion.SetupButtonsType;
            }
        }
        public int? SetupManeuversTimeBusinnes
        {
            get { return ProductionEquipmentVersion.SetupManeuversTimeType; }
        }
        public int? SetupDeadBandsBusinnes
        {
            get { return ProductionEquipmentVersion.SetupProtocolDeadbandsType; }
        }
        public int? SetupProtocolDNP3SerialBusinnes
        {
            get
            {
                if (_ProtocolSettings == null)
                    LoadProtocolSettings();
                // Loads protocol settings if needed. It returns the version's DNP3 type only when
                // some protocol setting has Protocol "DNP3" and SubType "S", and null otherwise.
                if (_ProtocolSettings.Where(x => x.Protocol == "DNP3" && x.SubType == "S").FirstOrDefault() != null)
                    return ProductionEquipmentVersion.SetupProtocolDNP3Type;
                return null;
            }
        }
        public int? SetupProtocolDNP3TCPBusinnes
        {
            get
            {
                if (_ProtocolSettings == null)
                    LoadProtocolSettings();
                // Same as the property above but matches SubType "T"; both return the same
                // SetupProtocolDNP3Type field.
                if (_ProtocolSettings.Where(x => x.Protocol == "DNP3" && x.SubType == "T").FirstOrDefault() != null)
                    return ProductionEquipmentVersion.SetupProtocolDNP3Type;
                return null;
            }
        }

        public int? SetupProtocol104Businnes
        {
            get
            {
                if (_ProtocolSettings == null)
                    LoadProtocolSettings();
                // Any protocol setting with Protocol "104" enables the version's 104 setup type,
                // whatever its SubType.
                if (_ProtocolSettings.Where(x => x.Protocol == "104").FirstOrDefault() != null)
                    return ProductionEquipmentVersion.SetupProtocol104Type;
                return null;
            }
        }
        public int? SetupProtocol103Businnes
        {
            get { return ProductionEquipmentVersion.SetupProtocol103Type; }
        }
        public int? SimulationStatesBusinnes
        {
            get { return ProductionEquipmentVersion.SimulationStateType; }
        }

        public int? SimulationMeasuresBusiness
        {
            get { return ProductionEquipmentVersion.SimulationMeasureType; }
        }
        #endregion

        #region Boolean Properties
        /// <summary>
        /// LoadStates sets this to true when the visible state list has entries; nothing in this
        /// class sets it back to false after that.
        /// </summary>
        public bool HasStates { get; private set; }
        public bool HasStatesGroup { get; private set; }
        /// <summary>
        /// True if there is Counters
        /// </summary>
        public bool HasCounters
        {
            // True only when the flat counter list is loaded, has entries and the version's
            // CounterType is not None; reading it does not trigger a load.
            get
            {
                if (_Counters != null)
                {
                    if (_Counters.Count == 0)
                        return false;
                    if (ProductionEquipmentVersion.CounterType == (int)CounterType.None)
                        return false;
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// True if there is CountersGroup
        /// </summary>
        public bool HasCountersGroup
        {
            // Same test as HasCounters, applied to the counter groups.
            get
            {
                if (_CountersGroup != null)
                {
                    if (_CountersGroup.Count == 0)
                        return false;
                    if (ProductionEquipmentVersion.CounterType == (int)CounterType.None)
                        return false;
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// True if there is Settings Odds or Even
        /// </summary>
        public bool HasSettings
        {
            // Depends only on the version's SettingsType, not on whether any setting loaded.
            get
            {
                if (ProductionEquipmentVersion.SettingsType == (int)SettingType.None)
                    return false;
                return true;
            }
        }
        public bool HasConfigurations
        {
            get
            {
                // The table-style codes test the atom list, and every other code except None tests
                // the plain configurations. The result is true when at least one entry has
                // Visibility set.
                switch (ProductionEquipmentVersion.ConfigurationType)
                {
                    case (int)ConfigurationType.None:
                        return false;
                    case (int)ConfigurationType.ConfigTable:
                    case (int)ConfigurationType.ConfigTable_NoHelp:
                    case (int)ConfigurationType.ConfigTable_MoreItems:
                        if (_ConfigurationsAtom.Where(x => x.Visibility == true).ToList().Count > 0)
                            return true;
                        return false;
                    case (int)ConfigurationType.ConfigTable_NewHMI:
                    default:
                        if (_Configurations.Where(x => x.Visibility == true).ToList().Count > 0)
                            return true;
                        return false;

                }

            }
        }
        public bool HasHMISetups
        {
            get
            {
                // Both null and HMISetupType.None count as having no HMI setups.
                if (ProductionEquipmentVersion.HMISetupType != null && ProductionEquipmentVersion.HMISetupType != (int)HMISetupType.None)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// This flag and the fault report, oscillo, demand, change and curve help flags below are
        /// true for any stored value other than the matching None or NonExistent code.
        /// </summary>
        public bool HasEvents
        {
            get
            {
                if (ProductionEquipmentVersion.EventsType == (int)EventType.None)
                    return false;
                return true;
            }
        }
        public bool HasFaultReports
        {
            get
            {
                if (ProductionEquipmentVersion.FaultReports == (int)HasFaultReport.NonExistent)
                    return false;
                return true;
            }
        }
        public bool HasOscillos
        {
            get
            {
                if (ProductionEquipmentVersion.Oscillos == (int)HasOscillo.NonExistent)
                    return false;
                return true;
            }
        }
        public bool HasDemands
        {
            get
            {
                if (ProductionEquipmentVersion.Demands == (int)HasDemand.NonExistent)
                    return false;
                return true;
            }
        }
        public bool HasManeuvers { get; private set; }
        public bool HasChangeAccess
        {
            get
            {
                if (ProductionEquipmentVersion.ChangeAccessType == (int)HasChangeFields.NonExistent)
                    return false;
                return true;
            }
        }
        public bool HasChangeName
        {
            get
            {
                if (ProductionEquipmentVersion.ChangeNameType == (int)HasChangeFields.NonExistent)
                    return false;
                return true;
            }
        }
        public bool HasCurveHelp
        {
            get
            {
                if (ProductionEquipmentVersion.CurveHelpType == (int)HasCurveHelpType.NonExistent)
                    return false;
                return true;
            }
        }
        public bool PermissionConfigurations { get; set; }
        public bool HasSimulations
        {
            get
            {

                // Only SimulationMeasureType is checked; SimulationStateType does not affect this
                // flag.
                if (ProductionEquipmentVersion.SimulationMeasureType == null)
                    return false;
                return true;
            }

        }
        #endregion

        #region Methods
        /// <summary>
        /// Features for FeatureSetVersionId; a failure leaves _Features null, so the Features
        /// getter tries again.
        /// </summary>
        private void LoadFeatures()
        {
            try
            {
                IFeatureService _FeatureService = IoCFactory.Resolve<IFeatureService>(EquipmentName);
                _Features = _FeatureService.FindFeaturesByFeatureVersionSetId(FeatureSetVersionId);
            }
            catch (System.Exception)
            {
                _Features = null;
            }
        }

        private void LoadTableInformations()
        {
            try
            {
                List<TableInformation> _TableInformationsAux = new List<TableInformation>();
                ITableInformationService _TableInformationService = IoCFactory.Resolve<ITableInformationService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    // InsertRange at 0 puts each version's results in front of those already
                    // gathered: versions A then B returning [a1, a2] and [b1] give [b1, a1, a2].
                    // Loaders that then sort by Position use LINQ's stable OrderBy, so items with
                    // equal Position keep this order.
                    _TableInformationsAux.InsertRange(0, _TableInformationService.FindTableInformationsByDefintionVersionSetId(item.Id));
                }
                // Left unsorted, so the Tables property reads whichever entry ended up first.
                _TableInformations = _TableInformationsAux;
            }
            catch (System.Exception)
            {
                _TableInformations = null;
            }
        }
        /// <summary>
        /// Same merge as LoadTableInformations; the Curve property reads the first entry.
        /// </summary>
        private void LoadCurveInformations()
        {
            try
            {
                List<CurveInformation> _CurveInformationsAux = new List<CurveInformation>();
                ICurveInformationService _CurveInformationService = IoCFactory.Resolve<ICurveInformationService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _CurveInformationsAux.InsertRange(0, _CurveInformationService.FindCurveInformationsByDefintionVersionSetId(item.Id));
                }
                _CurveInformations = _CurveInformationsAux;
            }
            catch (System.Exception)
            {
                _CurveInformations = null;
            }
        }
         
        private void LoadButtons()
        {
            try
            {
                List<HMIButton> _ButtonAux = new List<HMIButton>();
                IHMIButtonService _ButtonService = IoCFactory.Resolve<IHMIButtonService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _ButtonAux.InsertRange(0, _ButtonService.FindHMIButtonsByDefinitionVersionSetId(item.Id));
                }
                _HMIButtons = _ButtonAux.OrderBy(x => x.Position).ToList();
            }
            catch (System.Exception)
            {
                _HMIButtons = null;
            }
        }

        /// <summary>
        /// Button groups for the version id, sorted by Position; a failure leaves null, so the
        /// getter tries again.
        /// </summary>
        private void LoadButtonsGroups()
        {
            try
            {
                List<HMIButtonGroup> _ButtonGroupAux = new List<HMIButtonGroup>();
                IHMIButtonGroupService _ButtonGroupService = IoCFactory.Resolve<IHMIButtonGroupService>(EquipmentName);
                _ButtonGroupAux.InsertRange(0, _ButtonGroupService.FindButtonGroupByProductionEquipmentVersion(ProductionEquipmentVersionId));
                _HMIButtonsGroups = _ButtonGroupAux.OrderBy(x => x.Position).ToList();
            }
            catch (System.Exception)
            {
                _HMIButtonsGroups = null;
            }
        }


        /// <summary>
        /// Flat measure list; the group loaders call this to refresh it before deduplicating.
        /// </summary>
        private void LoadMeasures()
        {
            try
            {
                List<Measure> _MeasureAux = new List<Measure>();
                IMeasureService _MeasureService = IoCFactory.Resolve<IMeasureService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _MeasureAux.InsertRange(0, _MeasureService.FindMeasuresByDefintionVersionSetId(item.Id));
                }
                _Measures = _MeasureAux.OrderBy(x => x.Position).ToList();
            }
            catch (System.Exception)
            {
                _Measures = null;
            }
        }
        /// <summary>
        /// Loads all measure groups without a version filter, sorts them by Position and reloads
        /// the flat measures. It then clears UseInGroup on duplicates so that, within each group,
        /// members sharing a Modbus address do not all stay in use.
        /// </summary>
        private void LoadMeasuresGroup()
        {
            try
            {
                List<MeasureGroup> _MeasureGroupAux = new List<MeasureGroup>();
                IMeasureGroupService _MeasureGroupService = IoCFactory.Resolve<IMeasureGroupService>(EquipmentName);
                _MeasureGroupAux.InsertRange(0, _MeasureGroupService.FindMeasureGroup());
                _MeasuresGroup = _MeasureGroupAux.OrderBy(x => x.Position).ToList<MeasureGroup>();
                // Reloaded here because the deduplication below searches the flat list. If that
                // load failed, _Measures is null, the search throws and the catch leaves
                // _MeasuresGroup null.
                LoadMeasures();
                Measure _MatchMeasure = null;
                // Cleared flags are seen by later iterations, so a measure switched off earlier in
                // the same group is skipped when the loop reaches it.
                foreach (MeasureGroup itemGroup in _MeasuresGroup)
                {
                    foreach (Measure itemMeasure in itemGroup.Measures)
                    {
                        if (itemMeasure.UseInGroup)
                        {
                            // The flat list is searched by address to find which definition the
                            // group should keep in use.
                            _MatchMeasure = _Measures
                                            .Where(x => x.ModbusAdress == itemMeasure.ModbusAdress)
                                            .FirstOrDefault();
                            if (_MatchMeasure != null)
                            {
                                // With several group members at that address, each member whose Id
                                // differs from the flat match is cleared. Example: ids 7, 8 and 9
                                // at address 100, where id 8 is the first flat measure at 100,
                                // leaves only 8 in use.
                                List<Measure> _MeasuresInGroup = itemGroup.Measures
                                    .Where(x => x.ModbusAdress == _MatchMeasure.ModbusAdress)
                                    .ToList();
                                if (_MeasuresInGroup.Count > 1)
                                {
                                    for (int i = 0; i < _MeasuresInGroup.Count; i++)
                                    {
                                        if (_MatchMeasure.Id == _MeasuresInGroup[i].Id)
                                            continue;
                                        else
                                            _MeasuresInGroup[i].UseInGroup = false;
                                    }
                                }
                            }
                            else
                            {
                                // No flat measure has this address: the first group member at the
                                // address is left as it is and the rest are cleared, so ids 7, 8
                                // and 9 keep only 7.
                                var _MeasuresInGroups = itemGroup.Measures.Where(x => x.ModbusAdress == itemMeasure.ModbusAdress).ToList();
                                if (_MeasuresInGroups.Count > 1)
                                {
                                    for (int i = 1; i < _MeasuresInGroups.Count; i++)
                                    {
                                        _MeasuresInGroups[i].UseInGroup = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                _MeasuresGroup = null;
            }
        }

        /// <summary>
        /// Loads measure configuration groups by version id; exceptions are rethrown, unlike in
        /// most loaders here.
        /// </summary>
        private void LoadMeasureConfigurationGroups()
        {

            try
            {
                IMeasureConfigurationGroupService _MeasureConfigurationGroupService = IoCFactory.Resolve<IMeasureConfigurationGroupService>(EquipmentName);

                _MeasuresConfigurationGroups = _MeasureConfigurationGroupService.FindMeasureConfigurationGroupByProductionEquipmentVersion(ProductionEquipmentVersionId);
            }
            catch (System.Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Same as LoadMeasuresGroup, except that the groups come from the query filtered by this
        /// version's id.
        /// </summary>
        private void LoadMeasuresGroupFilter()
        {
            try
            {
                List<MeasureGroup> _MeasureGroupAux = new List<MeasureGroup>();
                IMeasureGroupService _MeasureGroupService = IoCFactory.Resolve<IMeasureGroupService>(EquipmentName);
                _MeasureGroupAux.InsertRange(0, _MeasureGroupService.FindMeasuresGroupFilter(ProductionEquipmentVersion.Id));
                _MeasuresGroup = _MeasureGroupAux.OrderBy(x => x.Position).ToList<MeasureGroup>();
                LoadMeasures();

                Measure _MatchMeasure = null;
                foreach (MeasureGroup itemGroup in _MeasuresGroup)
                {

                    foreach (Measure itemMeasure in itemGroup.Measures)
                    {
                        if (itemMeasure.UseInGroup)
                        {
                            _MatchMeasure = _Measures
                                            .Where(x => x.ModbusAdress == itemMeasure.ModbusAdress)
                                            .FirstOrDefault();
                            if (_MatchMeasure != null)
                            {
                                List<Measure> _MeasuresInGroup = itemGroup.Measures
                                    .Where(x => x.ModbusAdress == _MatchMeasure.ModbusAdress)
                                    .ToList();
                                if (_MeasuresInGroup.Count > 1)
                                {
                                    for (int i = 0; i < _MeasuresInGroup.Count; i++)
                                    {
                                        if (_MatchMeasure.Id == _MeasuresInGroup[i].Id)
                                            continue;
                                        else
                                            _MeasuresInGroup[i].UseInGroup = false;
                                    }
                                }
                            }
                            else
                            {
                                var _MeasuresInGroups = itemGroup.Measures.Where(x => x.ModbusAdress == itemMeasure.ModbusAdress).ToList();
                                if (_MeasuresInGroups.Count > 1)
                                {
                                    for (int i = 1; i < _MeasuresInGroups.Count; i++)
                                    {
                                        _MeasuresInGroups[i].UseInGroup = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                _MeasuresGroup = null;
            }
        }

        /// <summary>
        /// Builds two lists per definition set version: a working list that becomes _States and a
        /// full list that becomes _AllStates. State items are attached to each state in the working
        /// list.
        /// </summary>
        private void LoadStates()
        {
            try
            {
                List<State> _StateAux = new List<State>();
                List<State> _AllStateAux = new List<State>();
                List<StateItem> _StateItemAux = new List<StateItem>();
                List<StateItem> _AllStateItemAux = new List<StateItem>();
                IStateService _StateService = IoCFactory.Resolve<IStateService>(EquipmentName);
                IStateItemService _StateItemService = IoCFactory.Resolve<IStateItemService>(EquipmentName);
                // For StateBitWiseVisibility, every state is kept long enough to compute its
                // offset, and the visibility filter comes afterwards.
                if (ProductionEquipmentVersion.StatesType == (int)StateType.StateBitWiseVisibility)
                {
                    foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                    {
                        _StateAux.InsertRange(0, _StateService.FindStatesByDefintionVersionSetId(item.Id));
                        _AllStateAux.InsertRange(0, _StateService.FindStatesByDefintionVersionSetId(item.Id));
                    }

                    foreach (State item in _StateAux)
                    {
                        foreach (StateItem itemStateItem in _StateItemService.FindStatesItemsByStateId(item.Id))
                        {
                            item.StateItems.Add(itemStateItem);
                        }
                    }
                    _States = _StateAux.OrderBy(x => x.OffSet).ToList();
                    // OffSetPosition is laid out in OffSet order: the first state starts at 2, and
                    // each later state starts at the previous position plus the previous Size.
                    // Sizes 4, 2 and 3 give positions 2, 6 and 8.
                    for (int i = 0; i < _States.Count; i++)
                    {
                        if (i == 0)
                            _States[i].OffSetPosition = 2 + i;
                        else
                            _States[i].OffSetPosition = _States[i - 1].OffSetPosition + _States[i - 1].Size;
                    }
                    // Because the filter comes after the layout, hidden states still take up their
                    // Size in the positions of the visible ones.
                    _States = _States
                                .OrderBy(x => x.Position)
                                .Where(x => x.Visible == true).ToList();

                    _AllStates = _AllStateAux.OrderBy(x => x.Position).ToList();
                }
                else
                {
                    foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                    {
                        // An error for one definition set version is rethrown to the outer catch,
                        // which leaves _States null.
                        try
                        {
                            // Outside the bitwise mode only visible states reach the working list,
                            // and no offset positions are computed.
                            _StateAux.InsertRange(0, _StateService.FindStatesByDefintionVersionSetId(item.Id).Where(x => x.Visible == true).ToList());
                            _AllStateAux.InsertRange(0, _StateService.FindStatesByDefintionVersionSetId(item.Id));
                        }
                        catch (System.Exception ex)
                        {
                            throw;
                        }
                    }

                    foreach (State item in _StateAux)
                    {
                        foreach (StateItem itemStateItem in _StateItemService.FindStatesItemsByStateId(item.Id))
                        {
                            item.StateItems.Add(itemStateItem);
                        }
                    }
                    _States = _StateAux.OrderBy(x => x.Position).ToList();
                    _AllStates = _AllStateAux.OrderBy(x => x.Position).ToList();
                }
                // HasStates becomes true only when visible states exist; an empty result leaves it
                // unchanged.
                if (_States.Count > 0)

                    HasStates = true;
            }
            catch (System.Exception ex)
            {
                // Only _States is cleared here; _AllStates and HasStates are not touched by this
                // catch.
                _States = null;
            }
        }
        private void LoadStatesWithItems()
        {
            List<State> _StateAux = new List<State>();
            StatesWithItems = _StateAux;
        }

        /// <summary>
        /// Same grouping and per-address deduplication as LoadMeasuresGroup, applied to all state
        /// groups and the flat _States list.
        /// </summary>
        private void LoadStatesGroup()
        {
            try
            {
                List<StateGroup> _StateGroupAux = new List<StateGroup>();
                IStateGroupService _StateGroupService = IoCFactory.Resolve<IStateGroupService>(EquipmentName);
                _StateGroupAux.InsertRange(0, _StateGroupService.FindStateGroup());
                _StatesGroup = _StateGroupAux.OrderBy(x => x.Position).ToList<StateGroup>();
                LoadStates();
                State _MatchState = null;
                foreach (StateGroup itemGroup in _StatesGroup)
                {
                    foreach (State itemState in itemGroup.States)
                    {
                        if (itemState.UseInGroup)
                        {
                            _MatchState = _States
                                            .Where(x => x.ModbusAdress == itemState.ModbusAdress)
                                            .FirstOrDefault();
                            if (_MatchState != null)
                            {
                                List<State> _StateInGroup = itemGroup.States
                                    .Where(x => x.ModbusAdress == _MatchState.ModbusAdress)
                                    .ToList();
                                if (_StateInGroup.Count > 1)
                                {
                                    for (int i = 0; i < _StateInGroup.Count; i++)
                                    {
                                        if (_MatchState.Id == _StateInGroup[i].Id)
                                            continue;
                                        else
                                            _StateInGroup[i].UseInGroup = false;
                                    }
                                }
                            }
                            else
                            {
                                var _StateInGroups = itemGroup.States.Where(x => x.ModbusAdress == itemState.ModbusAdress).ToList();
                                if (_StateInGroups.Count > 1)
                                {
                                    for (int i = 1; i < _StateInGroups.Count; i++)
                                    {
                                        _StateInGroups[i].UseInGroup = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                _StatesGroup = null;
            }
        }

        private void LoadStateConfigurationGroups()
        {

            try
            {
                IStateConfigurationGroupService _StateConfigurationGroupService = IoCFactory.Resolve<IStateConfigurationGroupService>(EquipmentName);

                _StatesConfigurationGroups = _StateConfigurationGroupService.FindStateConfigurationGroupByProductionEquipmentVersion(ProductionEquipmentVersionId);
            }
            catch (System.Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Like LoadStatesGroup, but the group query is filtered by this version's id.
        /// </summary>
        private void LoadStatesGroupFilter()
        {
            try
            {
                List<StateGroup> _StateGroupAux = new List<StateGroup>();
                IStateGroupService _StateGroupService = IoCFactory.Resolve<IStateGroupService>(EquipmentName);
                _StateGroupAux.InsertRange(0, _StateGroupService.FindStateGroupFilter(ProductionEquipmentVersion.Id));
                _StatesGroup = _StateGroupAux.OrderBy(x => x.Position).ToList<StateGroup>();
                LoadStates();
                State _MatchState = null;
                foreach (StateGroup itemGroup in _StatesGroup)
                {
                    foreach (State itemState in itemGroup.States)
                    {
                        if (itemState.UseInGroup)
                        {
                            _MatchState = _States
                                            .Where(x => x.ModbusAdress == itemState.ModbusAdress)
                                            .FirstOrDefault();
                            if (_MatchState != null)
                            {
                                List<State> _StateInGroup = itemGroup.States
                                    .Where(x => x.ModbusAdress == _MatchState.ModbusAdress)
                                    .ToList();
                                if (_StateInGroup.Count > 1)
                                {
                                    for (int i = 0; i < _StateInGroup.Count; i++)
                                    {
                                        if (_MatchState.Id == _StateInGroup[i].Id)
                                            continue;
                                        else
                                            _StateInGroup[i].UseInGroup = false;
                                    }
                                }
                            }
                            else
                            {
                                var _StateInGroups = itemGroup.States.Where(x => x.ModbusAdress == itemState.ModbusAdress).ToList();
                                if (_StateInGroups.Count > 1)
                                {
                                    for (int i = 1; i < _StateInGroups.Count; i++)
                                    {
                                        _StateInGroups[i].UseInGroup = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                _StatesGroup = null;
            }
        }

        /// <summary>
        /// Flat counters sorted by Position; both counter group loaders reload this before
        /// deduplicating.
        /// </summary>
        private void LoadCounters()
        {
            try
            {
                List<Counter> _CounterAux = new List<Counter>();
                ICounterService _CounterService = IoCFactory.Resolve<ICounterService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _CounterAux.InsertRange(0, _CounterService.FindCountersByDefintionVersionSetId(item.Id));
                }
                _Counters = _CounterAux.OrderBy(x => x.Position).ToList();
            }
            catch (System.Exception)
            {
                _Counters = null;
            }
        }
        /// <summary>
        /// Unfiltered counter groups, with the same per-address deduplication as the measure and
        /// state group loaders.
        /// </summary>
        private void LoadCountersGroup()
        {
            try
            {
                List<CounterGroup> _CounterGroupAux = new List<CounterGroup>();
                ICounterGroupService _CounterGroupService = IoCFactory.Resolve<ICounterGroupService>(EquipmentName);
                _CounterGroupAux.InsertRange(0, _CounterGroupService.FindCountersGroup());
                _CountersGroup = _CounterGroupAux.OrderBy(x => x.Position).ToList<CounterGroup>();
                LoadCounters();
                Counter _MatchCounter = null;
                foreach (CounterGroup itemGroup in _CountersGroup)
                {
                    foreach (Counter itemCounter in itemGroup.Counters)
                    {
                        if (itemCounter.UseInGroup)
                        {
                            _MatchCounter = _Counters
                                            .Where(x => x.ModbusAdress == itemCounter.ModbusAdress)
                                            .FirstOrDefault();
                            if (_MatchCounter != null)
                            {
                                List<Counter> _CountersInGroup = itemGroup.Counters
                                    .Where(x => x.ModbusAdress == _MatchCounter.ModbusAdress)
                                    .ToList();
                                if (_CountersInGroup.Count > 1)
                                {
                                    for (int i = 0; i < _CountersInGroup.Count; i++)
                                    {
                                        if (_MatchCounter.Id == _CountersInGroup[i].Id)
                                            continue;
                                        else
                                            _CountersInGroup[i].UseInGroup = false;
                                    }
                                }
                            }
                            else
                            {
                                var _CountersInGroups = itemGroup.Counters.Where(x => x.ModbusAdress == itemCounter.ModbusAdress).ToList();
                                if (_CountersInGroups.Count > 1)
                                {
                                    for (int i = 1; i < _CountersInGroups.Count; i++)
                                    {
                                        _CountersInGroups[i].UseInGroup = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                _CountersGroup = null;
            }
        }

        /// <summary>
        /// Version-filtered counter groups; otherwise the same as LoadCountersGroup.
        /// </summary>
        private void LoadCountersGroupFilter()
        {
            try
            {
                List<CounterGroup> _CounterGroupAux = new List<CounterGroup>();
                ICounterGroupService _CounterGroupService = IoCFactory.Resolve<ICounterGroupService>(EquipmentName);
                _CounterGroupAux.InsertRange(0, _CounterGroupService.FindCountersGroupFilter(ProductionEquipmentVersion.Id));
                _CountersGroup = _CounterGroupAux.OrderBy(x => x.Position).ToList<CounterGroup>();
                LoadCounters();
                Counter _MatchCounter = null;
                foreach (CounterGroup itemGroup in _CountersGroup)
                {
                    foreach (Counter itemCounter in itemGroup.Counters)
                    {
                        if (itemCounter.UseInGroup)
                        {
                            _MatchCounter = _Counters
                                            .Where(x => x.ModbusAdress == itemCounter.ModbusAdress)
                                            .FirstOrDefault();
                            if (_MatchCounter != null)
                            {
                                List<Counter> _CountersInGroup = itemGroup.Counters
                                    .Where(x => x.ModbusAdress == _MatchCounter.ModbusAdress)
                                    .ToList();
                                if (_CountersInGroup.Count > 1)
                                {
                                    for (int i = 0; i < _CountersInGroup.Count; i++)
                                    {
                                        if (_MatchCounter.Id == _CountersInGroup[i].Id)
                                            continue;
                                        else
                                            _CountersInGroup[i].UseInGroup = false;
                                    }
                                }
                            }
                            else
                            {
                                var _CountersInGroups = itemGroup.Counters.Where(x => x.ModbusAdress == itemCounter.ModbusAdress).ToList();
                                if (_CountersInGroups.Count > 1)
                                {
                                    for (int i = 1; i < _CountersInGroups.Count; i++)
                                    {
                                        _CountersInGroups[i].UseInGroup = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                _CountersGroup = null;
            }
        }

        /// <summary>
        /// Settings of all definition set versions, sorted by Position. Items and enum links are
        /// attached by separate loaders that must run after this one.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                List<Setting> _SettingAux = new List<Setting>();
                ISettingService _SettingService = IoCFactory.Resolve<ISettingService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _SettingAux.InsertRange(0, _SettingService.FindSettingsByDefintionVersionSetId(item.Id));
                }
                _Settings = _SettingAux.OrderBy(x => x.Position).ToList();
            }
            catch (System.Exception)
            {
                _Settings = null;
            }
        }
        /// <summary>
        /// Setting groups for the version id; errors propagate to the caller.
        /// </summary>
        private void LoadSettingsGroups()
        {

            try
            {
                ISettingGroupService _SettingGroupService = IoCFactory.Resolve<ISettingGroupService>(EquipmentName);

                _SettingsGroups = _SettingGroupService.FindSettingGroupByProductionEquipmentVersion(ProductionEquipmentVersionId);
            }
            catch (System.Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads the whole correspondence table, not limited to the definition set versions, and
        /// orders it by Id.
        /// </summary>
        private void LoadSettingGuidCorresps()
        {
            try
            {
                List<SettingGuidCorresp> _SettingGuidCorrespAux = new List<SettingGuidCorresp>();
                ISettingGuidCorrespService _SettingGuidCorrespService = IoCFactory.Resolve<ISettingGuidCorrespService>(EquipmentName);
                    _SettingGuidCorrespAux.InsertRange(0, _SettingGuidCorrespService.FindSettingGuidCorresps());
                _SettingGuidCorresps = _SettingGuidCorrespAux.OrderBy(x => x.Id).ToList();
            }
            catch (System.Exception e)
            {
                _SettingGuidCorresps = null;
            }
        }
        /// <summary>
        /// Keeps every merged item in _SettingItems, then adds to each setting the items whose
        /// Setting.Id matches. It needs _Settings from LoadSettings, and each call appends to the
        /// settings' SettingItems collections.
        /// </summary>
        private void LoadSettingItems()
        {
            try
            {
                List<SettingItem> _SettingItemAux = new List<SettingItem>();
                ISettingItemService _SettingItemService = IoCFactory.Resolve<ISettingItemService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _SettingItemAux.InsertRange(0, _SettingItemService.FindSettingItemsByDefintionVersionSetId(item.Id));
                }
                // _SettingItems keeps the merge order and is not sorted.
                _SettingItems = _SettingItemAux.ToList();
                foreach (Setting item in _Settings)
                {
                    // The whole item list is scanned once per setting, so the work grows with
                    // settings times items.
                    foreach (SettingItem itemSettingItem in _SettingItemAux.Where(x => x.Setting.Id == item.Id).ToList())
                    {
                        item.SettingItems.Add(itemSettingItem);
                    }
                }
            }
            catch (System.Exception e)
            {
                _Settings = null;
            }
        }
        private void LoadSettingItemGuidCorresps()
        {
            try
            {
                List<SettingItemGuidCorresp> _SettingItemGuidCorrespAux = new List<SettingItemGuidCorresp>();
                ISettingItemGuidCorrespService _SettingItemGuidCorrespService = IoCFactory.Resolve<ISettingItemGuidCorrespService>(EquipmentName);
                _SettingItemGuidCorrespAux.InsertRange(0, _SettingItemGuidCorrespService.FindSettingItemGuidCorresps());
                _SettingItemGuidCorresps = _SettingItemGuidCorrespAux.OrderBy(x => x.Id).ToList();
            }
            catch (System.Exception e)
            {
                _SettingItemGuidCorresps = null;
            }
        }

        /// <summary>
        /// Links the enum model in steps: it gathers the per-definition-set-version rules, loads
        /// all setting enums and enum items, gives each enum item its rules and adds it to its
        /// enum, and finally points each enum-typed setting item at its enum and enum item and
        /// fills its rule lists.
        /// </summary>
        private void LoadSettingItemEnums()
        {
            try
            {
                ISettingItemEnumRuleService _SettingItemEnumRuleService = IoCFactory.Resolve<ISettingItemEnumRuleService>(EquipmentName);
                ISettingItemEnumRule1Service _SettingItemEnumRuleService1 = IoCFactory.Resolve<ISettingItemEnumRule1Service>(EquipmentName);
                List<SettingItemEnumRule1> _SettingItemEnumRuleAux1 = new List<SettingItemEnumRule1>();
                // Rules come from every definition set version and are prepended per version, like
                // the other merges.
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _SettingItemEnumRuleAux1.InsertRange(0,
                       _SettingItemEnumRuleService1.FindSettingItemEnumRule1ByDefinitionSetVersionId(item.Id));
                }
                _SettingItemEnumRule1 = _SettingItemEnumRuleAux1.ToList();

                ISettingEnumService _SettingEnumService = IoCFactory.Resolve<ISettingEnumService>(EquipmentName);
                // Enums and enum items are fetched in full, not per definition set version.
                _SettingEnums = _SettingEnumService.FindSettingEnums();
                List<SettingEnumItem> _SettingEnumItems = IoCFactory.Resolve<ISettingEnumItemService>(EquipmentName).FindSettingEnumItems();

                foreach (SettingEnum item in _SettingEnums)
                {
                    foreach (SettingEnumItem itemEnumItem in _SettingEnumItems.Where(x => x.SettingEnum.Id == item.Id).ToList())
                    {
                        // Rules lists are replaced with new lists rather than appended to, so
                        // calling this again does not duplicate rules.
                        itemEnumItem.Rules = new List<SettingItemEnumRule1>();
                        // A rule belongs to an enum item when its SettingEnumItem field equals
                        // that item's Id.
                        foreach (var itemEnumRule in _SettingItemEnumRule1.Where(x => x.SettingEnumItem == itemEnumItem.Id).ToList())
                        {
                            itemEnumItem.Rules.Add(itemEnumRule);
                        }
                        item.SettingEnumItems.Add(itemEnumItem);


                    }
                }
                // Only setting items that have a SettingItemEnum are linked; this needs
                // _SettingItems from LoadSettingItems.
                foreach (var item in _SettingItems.Where(x => x.SettingItemEnum != null).ToList())
                {
                    // Both lookups fall back to null when no enum or enum item has the referenced
                    // id.
                    item.SettingItemEnum.SettingEnum = _SettingEnums.Where(x => x.Id == item.SettingItemEnum.IdSettingEnum).FirstOrDefault();
                    item.SettingItemEnum.SettingEnumItem = _SettingEnumItems.Where(x => x.Id == item.SettingItemEnum.IdSettingEnumItem).FirstOrDefault();

                    // Each enum-typed setting item gets two rule lists: rules keyed by its own Id,
                    // and, on its SettingItemEnum, rules keyed by that enum record's Id.
                    item.Rules = new List<SettingItemEnumRule1>();
                    foreach (var itemEnumRule in _SettingItemEnumRule1.Where(x => x.SettingItem == item.Id).ToList())
                    {
                        item.Rules.Add(itemEnumRule);
                    }

                    item.SettingItemEnum.Rules = new List<SettingItemEnumRule1>();
                    foreach (var itemEnumRule in _SettingItemEnumRule1.Where(x => x.SettingItemEnum == item.SettingItemEnum.Id).ToList())
                    {
                        item.SettingItemEnum.Rules.Add(itemEnumRule);
                    }
                }

            }
            catch (System.Exception e)
            {
                _Settings = null;
            }
        }

        
        /// <summary>
        /// Merges configuration information from all definition set versions and keeps only the
        /// first entry, which comes from the last version that returned any.
        /// </summary>
        private void LoadConfigurationInfo()
        {
            try
            {
                List<ConfigurationInformation> _ConfigurationInformationAux = new List<ConfigurationInformation>();
                IConfigurationInformationService _ConfigurationInformationService = IoCFactory.Resolve<IConfigurationInformationService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _ConfigurationInformationAux.InsertRange(0, _ConfigurationInformationService.FindConfigurationInformationsByDefintionVersionSetId(item.Id));
                }
                ConfigurationInformation = _ConfigurationInformationAux.FirstOrDefault();                
            }
            catch (System.Exception)
            {
                ConfigurationInformation = null;
            }
        }

        /// <summary>
        /// Plain configuration path: configurations sorted by Position, followed by their item
        /// visibilities.
        /// </summary>
        private void LoadConfigurations()
        {
            try
            {
                List<Configuration> _ConfigurationAux = new List<Configuration>();
                IConfigurationService _ConfigurationService = IoCFactory.Resolve<IConfigurationService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _ConfigurationAux.InsertRange(0, _ConfigurationService.FindConfigurationsByDefintionVersionSetId(item.Id));
                }
                _Configurations = _ConfigurationAux.OrderBy(x => x.Position).ToList();
                // Visibilities are loaded even when the configuration list is empty. A failure
                // inside that loader is caught there and does not null _Configurations.
                LoadConfigurationItemVisibilities();
            }
            catch (System.Exception)
            {
                _Configurations = null;
            }
        }
        /// <summary>
        /// Atom configuration path: atoms sorted by Position go into _ConfigurationsAtom, and their
        /// Type 3 items go into a side list.
        /// </summary>
        private void LoadConfigurationsAtom()
        {
            try
            {
                List<ConfigurationAtom> _ConfigurationAux = new List<ConfigurationAtom>();
                // Reset before the loop, so items from an earlier load are replaced rather than
                // added twice.
                _ConfigurationsAtomItems = new List<ConfigurationAtomItem>();
                IConfigurationAtomService _ConfigurationAtomService = IoCFactory.Resolve<IConfigurationAtomService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _ConfigurationAux.InsertRange(0, _ConfigurationAtomService.FindConfigurationsAtomByDefintionVersionSetId(item.Id));
                }
                _ConfigurationsAtom = _ConfigurationAux.OrderBy(x => x.Position).ToList();

                // Walks the unsorted merge and prepends each atom's Type 3 items, so the side list
                // does not follow Position order.
                foreach (var item in _ConfigurationAux)
                {
                    _ConfigurationsAtomItems.InsertRange(0,item.ConfigurationAtomItems.Where(x=>x.Type == 3));
                }
            }
            catch (System.Exception)
            {
                _ConfigurationsAtom = null;
            }
        }
        private void LoadConfigurationsAtom_Include()
        {
            try
            {
                List<ConfigurationAtom> _ConfigurationAux = new List<ConfigurationAtom>();
                IConfigurationAtomService _ConfigurationAtomService = IoCFactory.Resolve<IConfigurationAtomService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _ConfigurationAux.InsertRange(0, _ConfigurationAtomService.FindConfigurationsAtomByDefintionVersionSetId_Include(item.Id));
                }
                _ConfigurationsAtom = _ConfigurationAux.OrderBy(x => x.Position).ToList();
            }
            catch (System.Exception)
            {
                _ConfigurationsAtom = null;
            }
        }

        /// <summary>
        /// Attaches sub-items to the items of each atom by matching ConfigurationAtomItem.Id. It
        /// needs _ConfigurationsAtom loaded first and rethrows any failure, so an error here ends
        /// the constructor.
        /// </summary>
        private void LoadConfigurationAtomSubItems()
        {
            try
            {
                List<ConfigurationAtomSubItem> _ConfigurationAux = new List<ConfigurationAtomSubItem>();
                IConfigurationAtomSubItemService _ConfigurationAtomSubItemService = IoCFactory.Resolve<IConfigurationAtomSubItemService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _ConfigurationAux.InsertRange(0, _ConfigurationAtomSubItemService.FindConfigurationAtomSubItemsByDefintionVersionSetId(item.Id));
                }
                _ConfigurationAtomSubItems = _ConfigurationAux.ToList();

                foreach (var item in _ConfigurationsAtom)
                {
                    if (item.ConfigurationAtomItems.Count > 0)
                    {
                        foreach (var item2 in item.ConfigurationAtomItems)
                        {
                            // Each atom item rescans the full merged sub-item list for entries
                            // that point at it.
                            foreach (var itemSub in _ConfigurationAux.Where(x => x.ConfigurationAtomItem.Id == item2.Id).ToList())
                            {
                                item2.ConfigurationAtomSubItems.Add(itemSub);
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Splits one merged query into top-level gates and SubOperation gates, each sorted by
        /// Position.
        /// </summary>
        private void LoadLogicGates()
        {
            try
            {
                List<LogicGate> _LogicGateAux = new List<LogicGate>();
                ILogicGateService _LogicGateService = IoCFactory.Resolve<ILogicGateService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _LogicGateAux.InsertRange(0, _LogicGateService.FindLogicGatesByDefintionVersionSetId(item.Id));
                }
                _LogicGates = _LogicGateAux.Where(x => x.SubOperation == false).OrderBy(x => x.Position).ToList();
                // Called between the two assignments because it iterates the freshly set
                // _LogicGates. A failure in it is handled there and does not affect the gates.
                LoadLogicGateMistacheds();
                _SubLogicGates = _LogicGateAux.Where(x => x.SubOperation == true).OrderBy(x => x.Position).ToList();
            }
            catch (System.Exception)
            {
                // A failure in the merge clears both gate lists, so both getters try again on
                // their next access.
                _LogicGates = null;
                _SubLogicGates = null;
            }
        }
        /// <summary>
        /// Gathers the mismatch records of each top-level gate by its Id, in prepend order with no
        /// sorting.
        /// </summary>
        private void LoadLogicGateMistacheds()
        {
            try
            {
                List<LogicGateMistached> _LogicGateMistachedAux = new List<LogicGateMistached>();
                ILogicGateMistachedService _LogicGateMistachedService = IoCFactory.Resolve<ILogicGateMistachedService>(EquipmentName);
                _LogicGateMistacheds = new List<LogicGateMistached>();
                foreach (LogicGate item in _LogicGates)
                {
                    _LogicGateMistachedAux.InsertRange(0, _LogicGateMistachedService.FindLogicGateMistachedsByLogicGateId(item.Id));
                }
                _LogicGateMistacheds = _LogicGateMistachedAux.ToList();
            }
            catch (System.Exception)
            {
                _LogicGateMistacheds = null;
            }
        }
        /// <summary>
        /// Maneuvers sorted by Position. A result with entries sets HasManeuvers; an empty or
        /// failed load leaves it as it was.
        /// </summary>
        private void LoadManeuvers()
        {
            try
            {
                List<Maneuver> _ManeuverAux = new List<Maneuver>();
                IManeuverService _ManeuverService = IoCFactory.Resolve<IManeuverService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _ManeuverAux.InsertRange(0, _ManeuverService.FindManeuversByDefintionVersionSetId(item.Id));
                }
                _Maneuvers = _ManeuverAux.OrderBy(x => x.Position).ToList();
                if (_Maneuvers.Count > 0)
                    HasManeuvers = true;
            }
            catch (System.Exception)
            {
                _Maneuvers = null;
            }
        }

        private void LoadInputs()
        {
            try
            {
                List<Input> _InputAux = new List<Input>();
                IInputService _InputService = IoCFactory.Resolve<IInputService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _InputAux.InsertRange(0, _InputService.FindInputsByDefintionVersionSetId(item.Id));
                }
                _Inputs = _InputAux.OrderBy(x => x.Position).ToList();
            }
            catch (System.Exception)
            {
                _Inputs = null;
            }
        }

        /// <summary>
        /// Protocol settings merged over all definition set versions and sorted by Position.
        /// </summary>
        private void LoadProtocolSettings()
        {
            try
            {
                List<ProtocolSetting> _ProtocolSettingAux = new List<ProtocolSetting>();
                IProtocolSettingService _ProtocolSettingService = IoCFactory.Resolve<IProtocolSettingService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _ProtocolSettingAux.InsertRange(0, _ProtocolSettingService.FindProtocolSettingsByDefinitionSetVersionId(item.Id));
                }
                _ProtocolSettings = _ProtocolSettingAux.OrderBy(x => x.Position).ToList();
            }
            catch (System.Exception)
            {
                _ProtocolSettings = null;
            }
        }

        private void LoadChannels()
        {
            try
            {
                List<Channel> _ChannelAux = new List<Channel>();
                IChannelService _ChannelService = IoCFactory.Resolve<IChannelService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _ChannelAux.InsertRange(0, _ChannelService.FindChannelsByDefintionVersionSetId(item.Id));
                }
                _Channels = _ChannelAux.OrderBy(x => x.Position).ToList();
            }
            catch (System.Exception)
            {
                _Channels = null;
            }
        }
        private void LoadDemandChannels()
        {
            try
            {
                List<DemandChannel> _DemandChannelAux = new List<DemandChannel>();
                IDemandChannelService _DemandChannelService = IoCFactory.Resolve<IDemandChannelService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _DemandChannelAux.InsertRange(0, _DemandChannelService.FindDemandChannelsByDefintionVersionSetId(item.Id));
                }
                _DemandChannels = _DemandChannelAux.OrderBy(x => x.Position).ToList();
            }
            catch (System.Exception)
            {
                _DemandChannels = null;
            }
        }

        /// <summary>
        /// Visibilities merged across definition set versions and kept in merge order, without
        /// sorting.
        /// </summary>
        private void LoadConfigurationItemVisibilities()
        {
            try
            {
                List<ConfigurationItemVisibility> _ConfigurationItemVisibilityAux = new List<ConfigurationItemVisibility>();
                IConfigurationItemVisibilityService _ConfigurationItemVisibilityService = IoCFactory.Resolve<IConfigurationItemVisibilityService>(EquipmentName);
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _ConfigurationItemVisibilityAux.InsertRange(0, _ConfigurationItemVisibilityService.FindConfigurationItemVisibilitiesByDefintionVersionSetId(item.Id));
                }
                _ConfigurationItemVisibilities = _ConfigurationItemVisibilityAux;

            }
            catch (System.Exception)
            {
                _ConfigurationItemVisibilities = null;
            }
        }

        /// <summary>
        /// The identifier setting item is looked up only when the version record carries a
        /// SettingGuid; whatever the service returns for that guid is stored.
        /// </summary>
        private void LoadIdentifier()
        {
            if (ProductionEquipmentVersion.SettingGuid.HasValue)
            {
                ISettingItemService _SettingItemService = IoCFactory.Resolve<ISettingItemService>(EquipmentName);
                IdentifierSettingItem = _SettingItemService.FindSettingItemByGuid(ProductionEquipmentVersion.SettingGuid.Value);
            }
            else
                IdentifierSettingItem = null;
        }

        private void LoadProtocolsSettingEnums()
        {
            IProtocolSettingEnumService _ProtocolSettingEnumService = IoCFactory.Resolve<IProtocolSettingEnumService>(EquipmentName);
            _ProtocolSettingEnums = _ProtocolSettingEnumService.FindProtocolSettingEnumsWithItems();
        }
        private void LoadHMIButtons()
        {
            try
            {
                IHMIButtonService _HMIButtonService = IoCFactory.Resolve<IHMIButtonService>(EquipmentName);
                List<HMIButton> _HmiButtonAux = new List<HMIButton>();
                foreach (DefinitionSetVersion item in _DefinitionSetVersions)
                {
                    _HmiButtonAux.InsertRange(0, _HMIButtonService.FindHMIButtonsByDefinitionSetVersionId(item.Id));
                }
                _HMIButtons = _HmiButtonAux.OrderBy(x => x.Position).ToList();
            }
            catch (System.Exception)
            {
                _HMIButtons = null;
            }
        }

        private void LoadHMIGButtonGroups()
        {

            try
            {
                IStateConfigurationGroupService _HMIGButtonGroupService = IoCFactory.Resolve<IStateConfigurationGroupService>(EquipmentName);
                _StatesConfigurationGroups = _HMIGButtonGroupService.FindStateConfigurationGroupByProductionEquipmentVersion(ProductionEquipmentVersionId);
            }
            catch (System.Exception e)
            {
                throw;
            }
        }


        /// <summary>
        /// Counts setting values: each setting is fetched again by Id and adds its item count,
        /// multiplied by Tables unless the setting is General. Two General settings with 3 items
        /// each and one other setting with 4 items, with Tables = 2, give 3 + 3 + 4 × 2 = 14.
        /// </summary>
        public int LoadTotalSettings()
        {
            if (_TotalSettings == null)
            {
                // The total is cached after the first call, so later changes to settings or tables
                // are not reflected.
                _TotalSettings = 0;
                ISettingService _SettingService = IoCFactory.Resolve<ISettingService>(EquipmentName);
                foreach (Setting item in Settings)
                {
                    // General and SettingItems are read from the setting returned by
                    // FindSettingById rather than from the Settings entry.
                    Setting _SettingAux = _SettingService.FindSettingById(item.Id);
                    if (_SettingAux.General)
                    {
                        _TotalSettings += _SettingAux.SettingItems.Count();
                    }
                    else
                    {
                        // Tables may trigger LoadTableInformations on its first evaluation inside
                        // this loop.
                        _TotalSettings += _SettingAux.SettingItems.Count() * this.Tables;
                    }
                }
                return _TotalSettings.Value;
            }
            else
            {
                return _TotalSettings.Value;
            }
        }
        /// <summary>
        /// Returns the first state in _AllStates with the given criterion. It returns null when
        /// none matches and, through the catch, when _AllStates was never loaded.
        /// </summary>
        public State GetStateForEvents(ushort criterion)
        {
            try
            {
                return _AllStates.Where(x => x.Criterion == criterion).FirstOrDefault();

            }
            catch (System.Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Checks the cache by name only, then asks the service for the given map version and
        /// caches a command it finds. A name the service does not find is not cached and is queried
        /// again on each call.
        /// </summary>
        public ModbusMapCommand GetModbusMapCommand(int mapModbusVersionId, string commandName)
        {
            ModbusMapCommand _ModbusMapCommand = _ModbusMapCommands.Where(x => x.Name == commandName).FirstOrDefault();
            if (_ModbusMapCommand == null)
            {
                _ModbusMapCommand = _MapCommandService.FindMapCommandInModbusMapVersionByName(mapModbusVersionId, commandName);
                if (_ModbusMapCommand != null)
                    _ModbusMapCommands.Add(_ModbusMapCommand);
            }
            return _ModbusMapCommand;
        }
        /// <summary>
        /// Same lookup, using this instance's MapModbusVersionId for the service query.
        /// </summary>
        public ModbusMapCommand GetModbusMapCommand(string commandName)
        {
            ModbusMapCommand _ModbusMapCommand = _ModbusMapCommands.Where(x => x.Name == commandName).FirstOrDefault();
            if (_ModbusMapCommand == null)
            {
                _ModbusMapCommand = _MapCommandService.FindMapCommandInModbusMapVersionByName(MapModbusVersionId, commandName);
                if (_ModbusMapCommand != null)
                    _ModbusMapCommands.Add(_ModbusMapCommand);
            }
            return _ModbusMapCommand;
        }
        #endregion
    }
}
