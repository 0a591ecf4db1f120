/*
 * Declares repository contracts for the configuration, counter, curve and database entities of the
 * equipment domain. Each contract extends the core IRepository of its entity type and adds typed
 * queries. Most queries come in pairs: one takes a specification object and the other takes a bare
 * int id for the same owner. Every Find method in these contracts returns an IEnumerable,
 * including those named for a single id, so callers must handle zero or several results.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Adds three queries to the generic members, keyed by definition set version or by id.
    /// </summary>
    public interface IConfigurationInformationRepository : IRepository<Equipment.Entities.ConfigurationInformation>
    {
        /// <summary>
        /// The int overload below takes a definition set version id directly, without building a
        /// specification.
        /// </summary>
        IEnumerable<ConfigurationInformation> FindConfigurationInformationsInDefinitionSetVersion(ConfigurationInformationByDefinitionSetVersionIdSpecification specification);
        /// <summary>
        /// Although named for one id, this returns a sequence and not a single entity.
        /// </summary>
        IEnumerable<ConfigurationInformation> FindConfigurationInformationById(ConfigurationInformationByIdSpecification specification);
        IEnumerable<ConfigurationInformation> FindConfigurationInformationsByDefinitionSetVersionId(int definitionSetVersionId);
    }
}
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Queries outputs either by their configuration item or by their own id.
    /// </summary>
    public interface IConfigurationItemOutputRepository : IRepository<Equipment.Entities.ConfigurationItemOutput>
    {
        IEnumerable<ConfigurationItemOutput> FindConfigurationItemOutputsInConfigurationItemId(ConfigurationItemOutputByConfigurationItemIdSpecification specification);
        /// <summary>
        /// The parameter is a plain int configuration item id, even though it is named
        /// specification.
        /// </summary>
        IEnumerable<ConfigurationItemOutput> FindConfigurationItemOutputsByConfigurationItemId(int specification);
        IEnumerable<ConfigurationItemOutput> FindConfigurationItemOutputsById(ConfigurationItemOutputByIdSpecification specification);

    }
}
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Scopes configuration items to a configuration, by specification or by int id, or looks them
    /// up by id.
    /// </summary>
    public interface IConfigurationItemRepository : IRepository<Equipment.Entities.ConfigurationItem>
    {
        IEnumerable<ConfigurationItem> FindConfigurationItemsInConfiguration(ConfigurationItemByConfigurationIdSpecification specification);
        IEnumerable<ConfigurationItem> FindConfigurationItemById(ConfigurationItemByIdSpecification specification);
        IEnumerable<ConfigurationItem> FindConfigurationItemsByConfigurationId(int configurationId);

    }
}
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Offers two owner keys, definition set version and configuration item, each in a
    /// specification form and an int form, plus a lookup by id.
    /// </summary>
    public interface IConfigurationItemVisibilityRepository : IRepository<Equipment.Entities.ConfigurationItemVisibility>
    {
        IEnumerable<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesInDefinitionSetVersion(ConfigurationItemVisibilityByDefinitionSetVersionIdSpecification specification);
        IEnumerable<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesByDefinitionSetVersion(int specification);
        IEnumerable<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesInConfigurationItemId(ConfigurationItemVisibilityByConfigurationItemIdSpecification specification);
        IEnumerable<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesByConfigurationItemId(int specification);
        IEnumerable<ConfigurationItemVisibility> FindConfigurationItemVisibilitiesById(ConfigurationItemVisibilityByIdSpecification specification);

    }
}
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Adds queries by definition set version, by id, and by a criterion.
    /// </summary>
    public interface IConfigurationRepository : IRepository<Equipment.Entities.Configuration>
    {
        IEnumerable<Configuration> FindConfigurationsInDefinitionSetVersion(ConfigurationByDefinitionSetVersionIdSpecification specification);
        IEnumerable<Configuration> FindConfigurationById(ConfigurationByIdSpecification specification);
        IEnumerable<Configuration> FindConfigurationsByDefinitionSetVersionId(int definitionSetVersionId);
        /// <summary>
        /// The fields that form the criterion belong to ConfigurationByCriterionSpecification and
        /// are not fixed by this contract.
        /// </summary>
        IEnumerable<Configuration> FindConfigurationByCriterion(ConfigurationByCriterionSpecification specification);
    }
}
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Unlike the specification-and-id pattern, this contract filters by a production equipment
    /// version and by a command name.
    /// </summary>
    public interface ICounterGroupRepository : IRepository<Equipment.Entities.CounterGroup>
    {
        /// <summary>
        /// Takes no filter argument.
        /// </summary>
        IEnumerable<CounterGroup> FindCounterGroup();
        IEnumerable<CounterGroup> FindCounterGroupById(CounterGroupByIdSpecification spec);
        /// <summary>
        /// Takes the production equipment version as a bare int.
        /// </summary>
        IEnumerable<CounterGroup> FindCounterGroupFilter(int productionEquipmentVersion);
        IEnumerable<CounterGroup> FindCounterGroupsByCommandName(string commandName);
    }
}
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Besides the queries, this contract declares two members that take an id and return an entity
    /// of another type.
    /// </summary>
    public interface ICounterRepository : IRepository<Equipment.Entities.Counter>
    {
        IEnumerable<Counter> FindCounterInDefinitionSetVersion(CounterByDefinitionSetVersionIdSpecification specification);
        IEnumerable<Counter> FindCounterById(CounterByIdSpecification specification);
        IEnumerable<Counter> FindCountersByDefinitionSetVersionId(int definitionSetVersionId);
        /// <summary>
        /// Read and write command names are queried separately, so one counter can be found under
        /// either command.
        /// </summary>
        IEnumerable<Counter> FindCountersByReadCommandName(string commandName);
        IEnumerable<Counter> FindCountersByWriteCommandName(string commandName);
        /// <summary>
        /// Takes a counter group id and returns a CounterGroup; the contract does not define what
        /// adding it to the repository involves.
        /// </summary>
        CounterGroup AddCounterGroupToRepository(int counterGroupId);
        DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId);
    }
}
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Counter units are scoped to a counter, by specification or by int counter id.
    /// </summary>
    public interface ICounterUnitRepository : IRepository<Equipment.Entities.CounterUnit>
    {
        IEnumerable<CounterUnit> FindCounterUnitInCounter(CounterUnitByCounterIdSpecification specification);
        IEnumerable<CounterUnit> FindCounterUnitById(CounterUnitByIdSpecification specification);
        IEnumerable<CounterUnit> FindCounterUnitsByCounterId(int counterId);
    }
}
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Queries curve information by definition set version, by specification or int, or by id.
    /// </summary>
    public interface ICurveInformationRepository : IRepository<Equipment.Entities.CurveInformation>
    {
        IEnumerable<CurveInformation> FindCurveInformationInDefinitionSetVersion(CurveInformationByDefinitionSetVersionIdSpecification specification);
        IEnumerable<CurveInformation> FindCurveInformationsByDefinitionSetVersionId(int definitionSetVersionId);
        IEnumerable<CurveInformation> FindCurveInformationById(CurveInformationByIdSpecification specification);
    }
}
namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    /// Databases are looked up by id specification or by a name string, and neither lookup returns
    /// a single item.
    /// </summary>
    public interface IDataBaseRepository : IRepository<Equipment.Entities.DataBase>
    {
        IEnumerable<DataBase> FindDataBase(DataBaseByIdSpecification specification);
        IEnumerable<DataBase> FindDataBaseByName(string name);
    }
}
