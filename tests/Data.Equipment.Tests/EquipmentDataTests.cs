/*
 * Tests for the SIAF definitions database, run through IoCFactory and the program's configuration.
 * The static constructor runs once, before any test in the class, and copies every *.db file from
 * the test base directory into a new temporary folder. It then points the DataDirectory value at
 * that folder. Each test resolves services with Service<T> and asserts row counts, names and
 * links. Sql goes around the services, either to insert a row or to read back what an update
 * stored. All tests share that one copy, so the row added by the visibility test stays for the
 * rest of the run, and so do the firmware and gate changes.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Infrastructure.Resources;
using Xunit;

namespace Data.Equipment.Tests
{
    /// <summary>
    /// The definitions database of SIAF (SIAF.db) through IoCFactory and the program's
    /// configuration, with the service calls that the engine's EquipmentData, CommandRequests and
    /// DefinitionService make. The tests work on a copy of the databases, so that the update does
    /// not change the shipped files.
    /// </summary>
    public class EquipmentDataTests
    {
        /// <summary>
        /// The model name is passed to IoCFactory.Resolve, and it also names the database file that
        /// Sql opens (SIAF.db).
        /// </summary>
        private const string Model = "SIAF";

        /// <summary>
        /// A GUID in the folder name gives each run its own empty folder, so File.Copy never meets
        /// an existing file, and the inserts and updates below change only this copy.
        /// </summary>
        static EquipmentDataTests()
        {
            string copy = Path.Combine(Path.GetTempPath(), "Data.Equipment.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(copy);
            // Only the *.db files at the top level of the base directory are copied; subfolders
            // are not searched.
            foreach (string db in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.db"))
            {
                File.Copy(db, Path.Combine(copy, Path.GetFileName(db)));
            }
            // Sql reads this same AppDomain value back to locate the copy, so it must be set
            // before any test runs.
            AppDomain.CurrentDomain.SetData("DataDirectory", copy);
        }

        /// <summary>
        /// Each call makes its own Resolve with the model name, so a later Service&lt;T&gt;() call
        /// reads back through a second resolution rather than through the instance that did the
        /// write.
        /// </summary>
        private static T Service<T>() => IoCFactory.Resolve<T>(Model);

        /// <summary> Runs a statement on the copy of the model's database, past the services. </summary>
        private static object Sql(string text)
        {
            // GetFactory throws when the System.Data.SQLite provider is not registered in the
            // configuration.
            using (var connection = DbProviderFactories.GetFactory("System.Data.SQLite").CreateConnection())
            {
                // For example, this gives <temp>/Data.Equipment.Tests.<guid>/SIAF.db.
                connection.ConnectionString = "data source=" + Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), Model + ".db");
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = text;
                // ExecuteScalar returns the first column of the first row. An INSERT yields no
                // row, so that call is made only for its effect.
                return command.ExecuteScalar();
            }
        }

        [Fact]
        public void EquipmentDataLoadsEveryDefinitionOfTheModel()
        {
            // Sets the test thread's culture before any service call; the translated names
            // asserted below are the Spanish ones.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-ES");

            // Constructor: the production version with its structure, features and business codes (A).
            ProductionEquipmentVersion version = Service<IProductionEquipmentVersionService>().FindProductionEquipmentVersionById(1);
            Assert.Equal("SIAF", version.ProductionEquipment.Name);
            Structure structure = Assert.Single(version.Structures);
            Assert.Equal(1, structure.DefinitionSetVersion.Id);
            Assert.Equal(2, structure.FeatureValueInStructures.Count);
            // Assert.Single fails unless the structure has exactly one map version; its Id is kept
            // for the Modbus map check at the end of the test.
            int mapVersionId = Assert.Single(structure.ModbusMapVersions).Id;
            Assert.All(version.FeatureSetVersion.Features, x => Assert.Equal(2, x.FeatureValues.Count));
            // Each of these ten type columns of the version must hold 1.
            Assert.All(new[] { version.MeasuresType, version.StatesType, version.CounterType, version.SettingsType, version.EventsType,
                               version.ConfigurationType, version.FaultReportType, version.OscilloType, version.DemandType, version.CurveHelpType },
                       x => Assert.Equal(1, x));
            // The definition set version id is the filter for every per-version lookup that
            // follows.
            int dsv = structure.DefinitionSetVersion.Id;

            // LoadSettings, LoadSettingItems (one of each kind), LoadSettingItemEnums.
            Assert.Equal(new[] { "Sobreintensidad", "General" },
                         Service<ISettingService>().FindSettingsByDefintionVersionSetId(dsv).Select(x => x.NameTranslated));
            var items = Service<ISettingItemService>().FindSettingItemsByDefintionVersionSetId(dsv);
            Assert.Equal(6, items.Count);
            Assert.Single(items, x => x.SettingItemRangeInt != null);
            Assert.Single(items, x => x.SettingItemRangeDecimal?.Step == 0.01m);
            Assert.Single(items, x => x.SettingItemText?.Max == 16);
            Assert.Single(items, x => x.SettingItemRangeIp != null);
            // The six items are one int range, one decimal range with step 0.01, one text of max
            // 16, one IP range and two enum items.
            Assert.Equal(2, items.Count(x => x.SettingItemEnum != null));
            Assert.Equal(2, Service<ISettingEnumService>().FindSettingEnums().Count);
            Assert.Equal(4, Service<ISettingEnumItemService>().FindSettingEnumItems().Count);
            Assert.Equal(2, Service<ISettingItemEnumRule1Service>().FindSettingItemEnumRule1ByDefinitionSetVersionId(dsv).Count);

            // Measures, states (with items and events), counters, with units and translations.
            Assert.All(Service<IMeasureService>().FindMeasuresByDefintionVersionSetId(dsv), x => Assert.Equal("A", x.MeasureUnit.UnitTranslated));
            State state = Assert.Single(Service<IStateService>().FindStatesByDefintionVersionSetId(dsv));
            Assert.Equal("Protección", state.NameTranlated);
            Assert.Equal(2, state.EquipmentEvents.Count);
            Assert.Equal("Disparo", state.EquipmentEvents.Single(x => x.EventId == 1).EquipmentEventUnit.EquipmentEvent.NameTranlated);
            // Ordering by Bit fixes the order of the names, so the item on the lower bit must be
            // Disparo.
            Assert.Equal(new[] { "Disparo", "Arranque" }, Service<IStateItemService>().FindStatesItemsByStateId(state.Id).OrderBy(x => x.Bit).Select(x => x.NameTranslated));
            Assert.Equal(new[] { "-", "kA2" }, Service<ICounterService>().FindCountersByDefintionVersionSetId(dsv).OrderBy(x => x.Position).Select(x => x.CounterUnit.Unit));

            // Configuration tables with items, sub-items, their enumerations and units.
            ConfigurationAtom atom = Service<IConfigurationAtomService>().FindConfigurationsAtomByDefintionVersionSetId_Include(dsv).Single(x => x.Name == "Outputs");
            Assert.Equal(3, Assert.Single(atom.ConfigurationAtomItems).ConfigurationAtomSubItems.Count);
            var subItems = Service<IConfigurationAtomService>().FindConfigurationAtomById(atom.Id).ConfigurationAtomItems.Single().ConfigurationAtomSubItems;
            Assert.Equal(2, subItems.Single(x => x.SettingEnum != null).SettingEnum.SettingEnumItems.Count);
            Assert.All(subItems, x => Assert.NotNull(x.ConfigurationAtomSubItemUnit));
            Assert.Equal(6, Service<IConfigurationAtomSubItemService>().FindConfigurationAtomSubItemsByDefintionVersionSetId(dsv).Count);
            Assert.Equal(2, Service<IConfigurationService>().FindConfigurationById(Service<IConfigurationService>().FindConfigurationsByDefintionVersionSetId(dsv).Single(x => x.Name == "Outputs").Id).ConfigurationItems.Count);
            Assert.NotNull(Service<IConfigurationInformationService>().FindConfigurationInformationsByDefintionVersionSetId(dsv).Single().InitPosition);

            // The rest of what EquipmentData loads: one or more rows each.
            Assert.Equal(2, Service<IProtocolSettingService>().FindProtocolSettingsByDefinitionSetVersionId(dsv).Single().ProtocolSettingItems.Count);
            Assert.Equal(2, Service<IProtocolSettingEnumService>().FindProtocolSettingEnumsWithItems().Single().ProtocolSettingEnumItems.Count);
            Assert.Equal(2, Service<IHMIButtonService>().FindHMIButtonsByDefinitionVersionSetId(dsv).Count);
            Assert.Single(Service<IHMIButtonGroupService>().FindButtonGroupByProductionEquipmentVersion(version.Id));
            Assert.Equal(2, Service<IManeuverService>().FindManeuversByDefintionVersionSetId(dsv).Count);
            Assert.Equal(3, Service<ILogicGateService>().FindLogicGatesByDefintionVersionSetId(dsv).Count);
            // Gate 2 is incompatible with sub-operation 3. The last test changes this row and then
            // sets it back to 3, and xUnit runs the tests of one class one after another, so this
            // holds whatever their order.
            Assert.Equal(3, Service<ILogicGateMistachedService>().FindLogicGateMistachedsByLogicGateId(2).Single().SubOperation.Id);
            Assert.Single(Service<IInputService>().FindInputsByDefintionVersionSetId(dsv));
            Assert.Equal(2, Service<IChannelService>().FindChannelsByDefintionVersionSetId(dsv).Count);
            Assert.Equal(6, Service<IDemandChannelService>().FindDemandChannelsByDefintionVersionSetId(dsv).Count);
            Assert.Equal(2, Service<ITableInformationService>().FindTableInformationsByDefintionVersionSetId(dsv).Single().Tables);
            Assert.Single(Service<ICurveInformationService>().FindCurveInformationsByDefintionVersionSetId(dsv));
            Assert.Equal(2, Service<IFeatureService>().FindFeaturesByFeatureVersionSetId(version.FeatureSetVersion.Id).Count);

            // The version's Modbus map: every command with its function, operation and read streams.
            var commands = Service<IMapCommandService>().FindModbusMapCommandByModbusMapVersionId(mapVersionId);
            // The Identify command of this map version must read five streams.
            Assert.Equal(5, commands.Single(x => x.Name == General.CommandIdentify).ModbusMapCommandReadStreams.Count);
        }

        [Fact]
        public void MeasuresAndCountersThatShareAUnitEachGetIt()
        {
            // Version 71: two grouped measures share one unit row, as do two grouped counters.
            var equipment = new Dalnonia.SICom.App.Engine.Dto.EquipmentData(71, Model, "A1", "en-US");
            // Version 71 is loaded with en-US. SelectMany flattens every measure group, so both
            // measures that share one unit row must report V.
            Assert.Equal(new[] { "V", "V" }, equipment.MeasuresGroup.SelectMany(x => x.Measures).Select(x => x.MeasureUnit.Unit));
            Assert.Equal(new[] { "-", "-" }, equipment.CountersGroup.Single(x => x.Name == "Maneuvers").Counters.Select(x => x.CounterUnit.Unit));
        }

        [Fact]
        public void EveryCommandTheEngineNamesIsInTheMap()
        {
            // CommandRequests look each General.Command* up by name in the version's map.
            var service = Service<IMapCommandService>();
            // Reflection collects every static string property whose name starts with Command,
            // public or not, so a command added to General is checked here without editing the
            // test.
            var names = typeof(General).GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                                       .Where(x => x.Name.StartsWith("Command") && x.PropertyType == typeof(string))
                                       .Select(x => (string)x.GetValue(null)).ToList();
            // Without this check, an empty list would let Assert.All pass without checking
            // anything.
            Assert.NotEmpty(names);
            Assert.All(names, name =>
            {
                ModbusMapCommand command = service.FindMapCommandInModbusMapVersionByName(1, name);
                // The command name is the failure message, so a missing command is named in the
                // test output.
                Assert.True(command != null, name);
                // The Modbus function must be 3 (read holding registers) or 16 (write multiple
                // registers).
                Assert.Contains(command.ModbusMapFunction.Function, new[] { 3, 16 });
                Assert.NotNull(command.ModbusMapOperation);
            });
            // A map version that does not exist gives null, not an exception.
            Assert.Null(service.FindMapCommandInModbusMapVersionByName(99, General.CommandIdentify));
        }

        [Fact]
        public void LookupsByIdAndGuidReturnTheRowWithItsChildren()
        {
            Assert.Equal(4, Service<ISettingService>().FindSettingById(1).SettingItems.Count);
            Assert.Equal("Curve", Service<ISettingItemService>().FindSettingItemByGuid(new Guid("5f1a0000-0000-4000-8000-00000000005d")).Name);
            Assert.Equal("Accumulated I2", Service<ICounterService>().FindCounterById(2).Name);
            // Of the sub-items of atom item 1, exactly two have a Type above 1.
            Assert.Equal(2, Service<IConfigurationAtomItemService>().FindConfigurationAtomItemById(1).ConfigurationAtomSubItems.Count(x => x.Type > 1));
            Assert.Equal("Close breaker", Service<IManeuverService>().FindManeuverById(2).Name);
            Assert.All(Service<IStructureService>().FindStructures(), x => Assert.True(x.IsBase));
            Assert.Equal(1, Service<IFirmwareSetVersionService>().FindFirmwareSetVersionByFirmwareCombinationId(1).Id);
            // A counter id that does not exist gives null.
            Assert.Null(Service<ICounterService>().FindCounterById(99));
        }

        [Fact]
        public void VisibilityLookupsFilterOnTheirOwnKey()
        {
            // A visibility of item 2 in version 1, so that the item id and the version id differ.
            Sql("INSERT INTO ConfigurationItemVisibility (Id, Name, DefinitionSetVersion_Id, ConfigurationItem_Id) VALUES (2, 'Led 1', 1, 2)");
            IConfigurationItemVisibilityService service = Service<IConfigurationItemVisibilityService>();
            Assert.Equal(2, Assert.Single(service.FindConfigurationItemVisibilitiesInConfigurationItemId(2)).Id);
            Assert.Equal(2, Assert.Single(service.FindConfigurationItemVisibilitiesByConfigurationItemId(2)).Id);
            Assert.Equal(new[] { 1, 2 }, service.FindConfigurationItemVisibilitiesByDefintionSetVersionId(1).Select(x => x.Id).OrderBy(x => x));
            Assert.Equal(new[] { 1, 2 }, service.FindConfigurationItemVisibilitiesByDefintionVersionSetId(1).Select(x => x.Id).OrderBy(x => x));
        }

        [Fact]
        public void AddedFirmwareIsCommittedThroughTheService()
        {
            // As DefinitionService.AddFirmwareToDefinition: new firmwares and a combination on the
            // set version, stored by ChangeFirmwareSetVersion.
            IFirmwareSetVersionService service = Service<IFirmwareSetVersionService>();
            FirmwareSetVersion firmware = service.FindFirmwareSetVersionById(1);
            // The set version starts with two firmwares; this count holds only on the first run
            // against a fresh copy, because the firmware added below stays in it.
            Assert.Equal(2, firmware.Firmwares.Count);
            firmware.Firmwares.Add(new Firmware { Name = "U1", Description = "-", Position = 1, InternalVersion = "2.00", IsVector = true });
            // A fixed Id of 300 is set on the combination, and the read-back matches it by name.
            firmware.FirmareCombinations.Add(new FirmwareCombination { Name = "2.00 - 1.00", Id = 300 });
            service.ChangeFirmwareSetVersion(firmware);

            // The stored state is read again through a new Resolve call, not from the object that
            // was changed.
            FirmwareSetVersion stored = Service<IFirmwareSetVersionService>().FindFirmwareSetVersionById(1);
            Assert.Contains(stored.Firmwares, x => x.InternalVersion == "2.00" && x.Position == 1);
            Assert.Contains(stored.FirmareCombinations, x => x.Name == "2.00 - 1.00");
        }

        [Fact]
        public void UpdatedLogicGateMistachedIsCommittedThroughTheService()
        {
            // Gate 2 is stored as not combinable with gate 3; the update names gate 1 instead, and
            // a second update puts gate 3 back for the other tests.
            ILogicGateMistachedService service = Service<ILogicGateMistachedService>();
            // Single requires gate 2 to have exactly one incompatibility row; its Id and LogicGate
            // are reused so that each update hits that same row.
            LogicGateMistached stored = service.FindLogicGateMistachedsByLogicGateId(2).Single();
            // The updates run with 1 first and then 3, so the row ends holding 3 again, which the
            // first test expects.
            foreach (int subOperation in new[] { 1, 3 })
            {
                // The test expects the update to return null when it succeeds.
                Assert.Null(service.UpdateLogicGateMistached(new LogicGateMistached { Id = stored.Id, LogicGate = stored.LogicGate, SubOperation = Service<ILogicGateService>().FindLogicGateById(subOperation) }));
                // ExecuteScalar returns a boxed integer whose type depends on the provider;
                // Convert.ToInt32 lets it be compared with an int whatever that type is.
                Assert.Equal(subOperation, Convert.ToInt32(Sql("SELECT SubOperation_Id FROM LogicGateMistached WHERE LogicGate_Id = 2")));
            }
        }
    }
}
