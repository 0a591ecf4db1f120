/*
 * Opens the main database through Entity Framework's ObjectContext and serves nine entity sets,
 * each created on first read and cached in its field. Every constructor runs Initialize, which
 * hooks materialization so that each loaded self-tracking entity starts Unchanged. Callers attach
 * entities or hand back changed self-tracking graphs with SetChanges, which finds the matching set
 * property by reflection. They then persist with Commit, which retries once on a concurrency
 * conflict when asked to. RollbackChanges instead reloads modified entities from the store.
 */
#pragma warning disable 1591

namespace Dalnonia.SICom.Infrastructure.Data.MainModule.Context
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    using System.Linq;
    using System.Reflection;
    using Dalnonia.SICom.Domain.Core;
    using Dalnonia.SICom.Domain.Core.Entities;
    using Dalnonia.SICom.Domain.MainModule.Entities;
    using Dalnonia.SICom.Infrastructure.Data.Core;
    using Unity;

    /// <summary>
    /// Context of the main database: languages, translations, flavours, production equipments,
    /// their aliases and the Modbus map commands that identify a relay.
    /// </summary>
    public class MainModuleContext : ObjectContext, IMainModuleContext
    {
        /// <summary>
        /// The "name=" form tells Entity Framework to look this key up in the configuration file's
        /// connection strings.
        /// </summary>
        public const string ConnectionString = "name=MainModuleContext";
        /// <summary>
        /// This must equal the entity container name in the model.
        /// </summary>
        public const string ContainerName = "MainModuleContext";

        /// <summary>
        /// Each field is null until its property is first read, then holds the ObjectSet that
        /// property returns from then on; SetChanges relies on that instance when it casts the
        /// property value to ObjectSet.
        /// </summary>
        private ObjectSet<SiComModbusMapCommandReadStream> _siComModbusMapCommandReadStreams;
        private ObjectSet<SiComModbusMapCommand> _siComModbusMapCommands;
        private ObjectSet<SiComModbusMapFunction> _siComModbusMapFunctions;
        private ObjectSet<SiComModbusMapOperation> _siComModbusMapOperations;
        private ObjectSet<SiComProductionEquipment> _siComProductionEquipments;
        private ObjectSet<SiComTranslation> _siComTranslations;
        private ObjectSet<SiComLanguage> _siComLanguages;
        private ObjectSet<SiComProductionEquipmentAlias> _siComProductionEquipmentAliases;
        private ObjectSet<SiComFlavourCompany> _siComFlavourCompanies;

        #region Constructors

        /// <summary>
        /// Initializes a new MainModuleContext object using the connection string found in the 'MainModuleContext' section of the application configuration file.
        /// </summary>
        public MainModuleContext()
            : base(ConnectionString, ContainerName)
        {
            // Every constructor ends with Initialize, so its settings and the materialization
            // handler are in place before the first query; a new constructor must call it too.
            this.Initialize();
        }

        /// <summary>
        /// Initialize a new MainModuleContext object.
        /// </summary>
        [InjectionConstructor]
        public MainModuleContext(string connectionString)
            : base(connectionString, ContainerName)
        {
            // Unity builds the context through this constructor because of the
            // InjectionConstructor attribute, so the container must be able to supply the
            // connection string.
            this.Initialize();
        }

        /// <summary>
        /// Initialize a new MainModuleContext object.
        /// </summary>
        public MainModuleContext(EntityConnection connection)
            : base(connection, ContainerName)
        {
            this.Initialize();
        }

        #endregion

        private void Initialize()
        {
            // Materialized objects are the plain entity types; navigations fill by Include or
            // fix-up.
            ContextOptions.ProxyCreationEnabled = false;
            // ObjectMaterialized fires for each entity Entity Framework creates from query
            // results, so every loaded entity passes through HandleObjectMaterialized.
            this.ObjectMaterialized += HandleObjectMaterialized;
        }

        private void HandleObjectMaterialized(object sender, ObjectMaterializedEventArgs e)
        {
            var trackable = e.Entity as IObjectWithChangeTracker;
            if (trackable == null)
            {
                return;
            }

            // A loaded entity mirrors the store, so it starts as Unchanged; the caller's tracking
            // flag is kept.
            var currentTrackingState = trackable.ChangeTracker.ChangeTrackingEnabled;
            // The finally puts back the flag read above, whatever MarkAsUnchanged leaves it at,
            // even when that call throws.
            try
            {
                trackable.MarkAsUnchanged();
            }
            finally
            {
                trackable.ChangeTracker.ChangeTrackingEnabled = currentTrackingState;
            }
            this.StoreReferenceKeyValues(trackable);
        }

        public void Attach<TEntity>(TEntity item)
            where TEntity : class, IObjectWithChangeTracker, new()
        {
            // The base prefix picks ObjectContext's CreateObjectSet, whose ObjectSet exposes
            // EntitySet; unqualified, the call would bind to the IObjectSet-returning method
            // below. AttachTo needs the entity set name, not the type.
            var entityName = base.CreateObjectSet<TEntity>().EntitySet.Name;
            this.AttachTo(entityName, item);
        }

        public IObjectSet<TEntity> CreateObjectSet<TEntity>()
           where TEntity : class, IObjectWithChangeTracker, new()
        {
            // Without base this would call itself forever; this generic method hides
            // ObjectContext's one but hands back the same set typed as IObjectSet.
            return base.CreateObjectSet<TEntity>();
        }

        public void SetChanges<TEntity>(TEntity item)
            where TEntity : class, IObjectWithChangeTracker, new()
        {
            // The set is the public property declared as IObjectSet<TEntity>.
            Type itemSetType = typeof(IObjectSet<>).MakeGenericType(typeof(TEntity));
            // Example: for a SiComLanguage item the wanted type is IObjectSet<SiComLanguage>,
            // which matches SiComLanguages; the first match is used and the loop returns. An
            // entity type with no such property reaches the throw.
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                if (pi.PropertyType == itemSetType)
                {
                    ((ObjectSet<TEntity>)pi.GetValue(this, null)).ApplyChanges(item);
                    return;
                }
            }
            throw new InvalidOperationException("Cannot apply changes. Not exist ObjectSet for item type");
        }

        public void Commit(CommitOption commitOption)
        {
            try
            {
                this.SaveChanges();
            }
            catch (OptimisticConcurrencyException e)
            {
                // Only ClientWins retries, writing the client values over the store's.
                if (commitOption == CommitOption.ClientWins)
                {
                    // Refresh with ClientWins keeps the in-memory values but takes the store's
                    // current version for the conflicting entities, so the second SaveChanges
                    // overwrites the store; any exception from it, a new conflict included,
                    // reaches the caller.
                    this.Refresh(RefreshMode.ClientWins, e.StateEntries.Select(se => se.Entity));
                    this.SaveChanges();
                }
                else
                {
                    // Any other option rethrows the original exception with its stack; exceptions
                    // other than OptimisticConcurrencyException are never caught here.
                    throw;
                }
            }
        }

        public void RollbackChanges()
        {
            // Only Modified entries are taken, so added and deleted entities stay as they are;
            // relationship entries and entries without an entity object are skipped because
            // Refresh takes entity objects.
            var stateEntries = from ose in ObjectStateManager.GetObjectStateEntries(EntityState.Modified)
                               where ose.IsRelationship == false && ose.Entity != null
                               select ose.Entity;
            // StoreWins overwrites these entities' property values with the store's and leaves
            // them Unchanged.
            this.Refresh(RefreshMode.StoreWins, stateEntries);
        }

        #region ObjectSet Properties

        public IObjectSet<SiComModbusMapCommandReadStream> SiComModbusMapCommandReadStreams
        {
            // The string must equal the entity set name in the model; this overload is
            // ObjectContext's, since the class declares no string overload.
            get { return _siComModbusMapCommandReadStreams ?? (_siComModbusMapCommandReadStreams = CreateObjectSet<SiComModbusMapCommandReadStream>("SiComModbusMapCommandReadStreams")); }
        }

        public IObjectSet<SiComModbusMapCommand> SiComModbusMapCommands
        {
            get { return _siComModbusMapCommands ?? (_siComModbusMapCommands = CreateObjectSet<SiComModbusMapCommand>("SiComModbusMapCommands")); }
        }

        public IObjectSet<SiComModbusMapFunction> SiComModbusMapFunctions
        {
            get { return _siComModbusMapFunctions ?? (_siComModbusMapFunctions = CreateObjectSet<SiComModbusMapFunction>("SiComModbusMapFunctions")); }
        }

        public IObjectSet<SiComModbusMapOperation> SiComModbusMapOperations
        {
            get { return _siComModbusMapOperations ?? (_siComModbusMapOperations = CreateObjectSet<SiComModbusMapOperation>("SiComModbusMapOperations")); }
        }

        public IObjectSet<SiComProductionEquipment> SiComProductionEquipments
        {
            get { return _siComProductionEquipments ?? (_siComProductionEquipments = CreateObjectSet<SiComProductionEquipment>("SiComProductionEquipments")); }
        }

        public IObjectSet<SiComTranslation> SiComTranslations
        {
            get { return _siComTranslations ?? (_siComTranslations = CreateObjectSet<SiComTranslation>("SiComTranslations")); }
        }

        public IObjectSet<SiComLanguage> SiComLanguages
        {
            get { return _siComLanguages ?? (_siComLanguages = CreateObjectSet<SiComLanguage>("SiComLanguages")); }
        }

        public IObjectSet<SiComProductionEquipmentAlias> SiComProductionEquipmentAliases
        {
            get { return _siComProductionEquipmentAliases ?? (_siComProductionEquipmentAliases = CreateObjectSet<SiComProductionEquipmentAlias>("SiComProductionEquipmentAliases")); }
        }

        public IObjectSet<SiComFlavourCompany> SiComFlavourCompanies
        {
            get { return _siComFlavourCompanies ?? (_siComFlavourCompanies = CreateObjectSet<SiComFlavourCompany>("SiComFlavourCompanies")); }
        }

        #endregion
    }
}

#pragma warning restore 1591
