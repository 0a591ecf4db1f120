/*
 * Integration tests that resolve main-module services through IoCFactory against the configured
 * main database and check the seed data that the start screen and identification read. They cover
 * the Spanish language names, the default flavour's single enabled equipment and its alias, and
 * the Modbus map commands that identification sends. The tests share no state but that database.
 * The update test changes one translation and restores it in a finally block, so the seed stays as
 * the other tests expect it.
 */
using System;
using System.Linq;
using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.Domain.MainModule.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Infrastructure.Resources;
using Xunit;

namespace Data.MainModule.Tests
{
    /// <summary>
    /// The main database (SiCom.db) through IoCFactory and the program's configuration, as the
    /// start screen (SICom's MainWindowViewModel Init) and the identification (the App.Engine
    /// project's DogTags, the Infrastructure.Hardware project's ModbusProtocol) use it.
    /// </summary>
    public class MainModuleTests
    {
        /// <summary>
        /// The flavour whose equipment is listed; it is the same GUID as DogTagsTests.Flavour
        /// written in upper case, which Guid parsing accepts alike.
        /// </summary>
        private static readonly Guid DefaultFlavour = new Guid("AEF24998-A975-41DF-B58F-C70004E9CB6B");

        [Fact]
        public void StartScreenListsLanguagesFlavoursAndEquipments()
        {
            // LoadLanguages: each language's name as translated into the program's language.
            var translationService = IoCFactory.Resolve<ISiComTranslationService>();
            var languages = IoCFactory.Resolve<ISiComLanguageService>().FindLanguages();
            // Each language name maps to its first translation whose language culture is es-ES. A
            // language without one gives null and the next Select throws, so every language name
            // must have a Spanish translation.
            var names = languages.Select(l => translationService.FindTranslationsByName(l.Name)
                                                                .FirstOrDefault(t => t.SiComLanguague.Culture == "es-ES"))
                                 .Select(t => t.Translated).OrderBy(x => x).ToList();
            Assert.Equal(new[] { "Español", "Inglés", "Turco" }, names);

            // LoadFlavours and LoadEquipments(flavour): enabled models of the flavour, with translations.
            Assert.Equal(DefaultFlavour, IoCFactory.Resolve<ISiComFlavourCompanyService>().FindFlavourByGuid(DefaultFlavour).Flavour);
            // The filter runs in memory over every production equipment. Assert.Single below then
            // needs exactly one enabled equipment of the flavour, so equipments[0] is that one.
            var equipments = IoCFactory.Resolve<ISiComProductionEquipmentService>().FindProductionEquipments()
                                       .Where(x => x.Flavour == DefaultFlavour && x.Enabled).ToList();
            Assert.Equal("SIAF", Assert.Single(equipments).Name);
            Assert.Equal(3, equipments[0].SiComTranslations.Count);
        }

        [Fact]
        public void IdentificationFindsModelAliasAndMapCommands()
        {
            var equipmentService = IoCFactory.Resolve<ISiComProductionEquipmentService>();
            // Comparing with true also covers a nullable flag, where null fails. The same name
            // under Guid.Empty finds nothing, so the lookup matches the flavour as well as the
            // name.
            Assert.True(equipmentService.FindProductionEquipmentByNameAndFlavour("SIAF", DefaultFlavour).CheckAlias == true);
            Assert.Null(equipmentService.FindProductionEquipmentByNameAndFlavour("SIAF", Guid.Empty));
            Assert.Contains(IoCFactory.Resolve<ISiComProductionEquipmentAliasService>().FindProductionEquipmentAliasExceptionByName("SIAF"),
                            x => x.Alias == "SIAF");

            // Every command DogTags sends by name is in the map, with what ModbusProtocol reads.
            var mapCommandService = IoCFactory.Resolve<ISiComMapCommandService>();
            // Each name must resolve to a command with an operation and a low address. An unknown
            // name returns null, as the last assertion shows, so a missing command fails with a
            // NullReferenceException rather than an assertion message.
            foreach (var name in new[] { General.CommandIdentifyWifiProtocol, General.CommandInitSesion, General.CommandInitSesionEncrypt,
                                         General.CommandIdentify, General.CommandEquipmentAlias })
            {
                SiComModbusMapCommand command = mapCommandService.FindMapCommandByName(name);
                Assert.NotNull(command.SiComModbusMapOperation);
                Assert.NotNull(command.AddrLow);
            }
            SiComModbusMapCommand identify = mapCommandService.FindMapCommandByName(General.CommandIdentify);
            // Function 3 is the Modbus read-holding-registers function code.
            Assert.Equal(3, identify.SiComModbusMapFunction.Function);
            Assert.Equal(5, identify.SiComModbusMapCommandReadStreams.Count);
            Assert.All(identify.SiComModbusMapCommandReadStreams, x => Assert.Equal(0, x.SiComModbusMapOperation.Operation));
            Assert.Null(mapCommandService.FindMapCommandByName("NoSuchCommand"));
        }

        [Fact]
        public void UpdateThroughServiceIsCommitted()
        {
            // Translation 5 is read first so the finally block can write its original values back
            // even when an assertion fails.
            var original = IoCFactory.Resolve<ISiComTranslationService>().FindTranslationById(5);
            try
            {
                var changed = new SiComTranslation { Id = 5, Original = original.Original, Translated = "English (test)" };
                // UpdateTranslation returns null on success and a message otherwise, as the
                // unknown Id 999 below shows; the new value is then read back through a separately
                // resolved service.
                Assert.Null(IoCFactory.Resolve<ISiComTranslationService>().UpdateTranslation(changed));
                Assert.Equal("English (test)", IoCFactory.Resolve<ISiComTranslationService>().FindTranslationById(5).Translated);
                Assert.Equal("No Encontrado.", IoCFactory.Resolve<ISiComTranslationService>().UpdateTranslation(new SiComTranslation { Id = 999 }));
            }
            finally
            {
                IoCFactory.Resolve<ISiComTranslationService>().UpdateTranslation(original);
            }
        }
    }
}
