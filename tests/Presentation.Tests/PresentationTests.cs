/*
 * Exercises rules of the presentation assembly that run without WPF: the signed configuration
 * image and in-place item edits, the cause-of-transmission selector, binary file round trips
 * through the assembly's private binders, oscillography timing, XML exports and configuration view
 * models. Image, Sign and Load form one path: build a raw 128-byte image, sign it as before a
 * write, then feed it back in 64-byte blocks as from the relay. Non-public members are reached by
 * reflection, and GetUninitializedObject builds objects without running their constructors. Tests
 * that change the thread culture or write temporary files restore the culture and delete the
 * files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using Dalnonia.SICom.Infrastructure;
using Dalnonia.SICom.Infrastructure.Data.File;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Worker;
using Xunit;

namespace Dalnonia.SICom.Presentation.Tests
{
    /// <summary>
    /// The rules of SICom.exe that run without WPF under Mono: the configuration image and its
    /// checksum, the .set and .sec files, the XML exports.
    /// </summary>
    public class PresentationTests
    {
        /// <summary>
        /// Two 64-byte blocks; the last four bytes hold the checksum word.
        /// </summary>
        private const int Size = 128;

        [Fact]
        public void FlavourStylesAndIconThatStartLoadsAreInTheBuiltResources()
        {
            // App.xaml merges the default flavour's styles, OnStartup those of the configured
            // flavour and the splash its icon; WPF finds each by its lower-case path in SICom.g.resources.
            var names = new List<string>();
            // The keys of the compiled resource bundle in the assembly that holds
            // FileSettingsModel are the resource paths.
            using (var reader = new ResourceReader(typeof(FileSettingsModel).Assembly.GetManifestResourceStream("SICom.g.resources")))
                foreach (DictionaryEntry entry in reader) names.Add((string)entry.Key);
            // The flavour configured for the test assembly; if it is the default one, the first
            // two names checked are the same.
            Guid flavour = new AppConfigurationService(typeof(PresentationTests).Assembly.Location, new ConfigurationModel()).ModelConfiguration.Flavour;
            foreach (string name in new[] { "Styles/Flavour_AEF24998-A975-41DF-B58F-C70004E9CB6B.baml", "Styles/Flavour_" + flavour + ".baml", "Images/SICom_" + flavour + ".ico" })
                Assert.Contains(name.ToLowerInvariant(), names);
        }

        // An image of two 64-byte blocks with no criteria, so that Parse needs no definitions.
        private static byte[] Image()
        {
            var data = new byte[Size];
            // Bytes 16 to 123 get i * 7 cut to a byte (i = 40 gives 280, stored as 24); bytes 0 to
            // 15 and the checksum word stay zero.
            for (int i = 16; i < Size - 4; i++) data[i] = (byte)(i * 7);
            // The four letters go to offsets 4 to 7.
            Array.Copy(new byte[] { (byte)'C', (byte)'O', (byte)'N', (byte)'F' }, data, 4);
            return data;
        }

        // What ChangePasswordsWindowViewModel does before writing the image back.
        private static byte[] Sign(byte[] data)
        {
            var model = new ConfigurationFileModel(Size, null) { StreamConfiguration = data };
            // The checksum is generated and then stored into the image, in this order, before
            // StreamConfiguration is returned.
            model.GenerateCheckSum();
            model.UpdataCheckSum();
            return model.StreamConfiguration;
        }

        // What the view models do as the relay's blocks arrive.
        private static ConfigurationFileModel Load(byte[] data)
        {
            // ConfigurationBlock is set to the block count, 128 / 64 = 2.
            var model = new ConfigurationFileModel(Size, null) { ConfigurationBlock = Size / 64 };
            for (int block = 0; block < Size / 64; block++)
            {
                var piece = new byte[64];
                Array.Copy(data, block * 64, piece, 0, 64);
                // Each 64-byte piece is passed with its block index, block 0 then block 1, and the
                // checksum results are read only after the last one.
                model.LoadDataConfigurationStream(piece, block);
            }
            return model;
        }

        [Fact]
        public void ConfigurationImageChecksumIsTwosComplementOfTwoPlusBytesAndIsCheckedOnLoad()
        {
            byte[] data = Sign(Image());
            // The sum starts at 2 and adds bytes 0 to 123, leaving out the checksum word itself.
            uint sum = 2;
            for (int i = 0; i < Size - 4; i++) sum += data[i];
            // Adding the stored word, read by BitConverter in the machine's byte order, must wrap
            // to zero. For a byte total of 1000 the running sum is 1002 and the word is
            // 4294966294. unchecked keeps the wrap from raising OverflowException.
            Assert.Equal(0u, unchecked(sum + BitConverter.ToUInt32(data, Size - 4)));

            ConfigurationFileModel good = Load(data);
            Assert.True(good.IsCheckSumOK);
            // With no criteria in the image, the verified item list is empty rather than null.
            Assert.Empty(good.ConfigurationItems);

            // One bit flipped in the second block breaks the checksum.
            data[70] ^= 0x01;
            ConfigurationFileModel bad = Load(data);
            Assert.False(bad.IsCheckSumOK);
            // A failed checksum leaves ConfigurationItems null, unlike the empty list of a good
            // image.
            Assert.Null(bad.ConfigurationItems);
        }

        private static void Set(object target, string name, object value)
        {
            // GetProperty returns null for a name that does not match, so such a call fails here
            // with NullReferenceException.
            target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        private static object Get(object target, string name)
        {
            return target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        [Fact]
        public void PasswordsAndLevelsAreWrittenInPlaceAndTheSignedImageLoads()
        {
            // ChangeAccess edits the Modbus item inside the image, then signs it again.
            byte[] data = Sign(Image());
            // The Modbus item starts at offset 40 of the image.
            const int item = 40;
            var modbus = new ConfigurationFileItemModbusModel(data, item);
            string[] passwords = { "1234", "abcd", "9z9z", "\u00e9AB0" };
            string[] names = { "First", "Second", "Third", "Fourth" };
            // Each of the four slots is six bytes apart: the password is at item + 6 + slot * 6
            // for four bytes and the level at item + 11 + slot * 6. Slot 2 has its password at 58
            // to 61 and its level, 4, at 63.
            for (int slot = 0; slot < 4; slot++)
            {
                Set(modbus, names[slot] + "Password", passwords[slot]);
                Set(modbus, names[slot] + "Level", (byte)(slot + 2));
            }
            for (int slot = 0; slot < 4; slot++)
            {
                // Each character is stored as one byte, so é (0xE9) fits; the setters wrote
                // straight into data.
                for (int c = 0; c < 4; c++) Assert.Equal((byte)passwords[slot][c], data[item + 6 + slot * 6 + c]);
                Assert.Equal((byte)(slot + 2), data[item + 11 + slot * 6]);
                Assert.Equal(passwords[slot], Get(modbus, names[slot] + "Password"));
            }
            // The edits left the old checksum in place, so the image fails to load until it is
            // signed again.
            Assert.False(Load(data).IsCheckSumOK);
            Assert.True(Load(Sign(data)).IsCheckSumOK);

            // Zero bytes are left out when a password is read back.
            data[item + 7] = 0;
            Assert.Equal("134", Get(modbus, "FirstPassword"));
        }

        [Fact]
        public void ChangedModelNameIsWrittenWholeAndReadBack()
        {
            // ChangeModel writes the new model name over the general item of the image.
            byte[] data = new byte[Size];
            // The general item sits at offset 16 of an all-zero image.
            var general = new ConfigurationFileItemGeneralModel(data, 16);
            Set(general, "Pattern", "SIAF**");
            Set(general, "Name", "SIAFA1");
            // A shorter name written over a longer one must not keep the old tail: SIAFB, not
            // SIAFB1.
            Set(general, "Name", "SIAFB");
            Assert.Equal("SIAFB", Get(general, "Name"));
            // A seven-character name, longer than the six-character pattern, is also kept whole,
            // and the pattern stays as set.
            Set(general, "Name", "SIAFB12");
            Assert.Equal("SIAFB12", Get(general, "Name"));
            Assert.Equal("SIAF**", Get(general, "Pattern"));
        }

        [Fact]
        public void CauseSelectorOfARowWithNoCauseOpensWithNoneSelected()
        {
            // A null cause of transmission loads as 0; a stored 6 selects SPONT and BACK.
            var none = new Dalnonia.SICom.Presentation.ViewModel.COTSelectorViewModel(1, null);
            Assert.Equal(0, none.COTTotalValue);
            Assert.Equal(6, new Dalnonia.SICom.Presentation.ViewModel.COTSelectorViewModel(1, 6).COTTotalValue);
        }

        [Fact]
        public void CauseSelectorKeepsItsTotalWhenACauseIsSetToItsCurrentState()
        {
            // A stored 6 selects SPONT and BACK; clearing the unselected PERCYC or selecting SPONT
            // again leaves the total as it is.
            var cot = new Dalnonia.SICom.Presentation.ViewModel.COTSelectorViewModel(1, 6);
            // PERCYC is not selected and SPONT already is, so neither setter may change the total.
            cot.IsSelectedPERCYC = false;
            cot.IsSelectedSPONT = true;
            Assert.Equal(6, cot.COTTotalValue);
        }

        [Fact]
        public void CauseSelectorOfARelayCauseAbove4095OpensWithItsTwelveCauses()
        {
            // The relay's 16-bit cause register holds 4102 (bit 12, SPONT and BACK): the dialog
            // opens, without hanging, on SPONT and BACK.
            var open = System.Threading.Tasks.Task.Run(() => new Dalnonia.SICom.Presentation.ViewModel.COTSelectorViewModel(1, 4102));
            Assert.True(open.Wait(10000));
            // 4102 = 4096 + 6: the bit above the twelve causes is dropped and the total becomes 6.
            Assert.Equal(6, open.Result.COTTotalValue);
        }

        [Fact]
        public void RelayModelOfAStandaloneFileWithoutANameLoads()
        {
            // The relay model section of a new configuration file has no name yet.
            var item = new Dalnonia.SICom.Domain.Equipment.Entities.ConfigurationItem { Configuration = new Dalnonia.SICom.Domain.Equipment.Entities.Configuration() };
            // The view model gets a signed image with no criteria and a new template, and InitData
            // must finish loading even though no equipment name exists.
            var relayModel = new ConfigurationItemRelayModelBusinessEViewModel(item, null, Load(Sign(Image())), new ConfigurationFileItemTemplateRelayModel(), true);
            relayModel.InitData();
            Assert.True(relayModel.IsLoaded);
            Assert.Null(relayModel.EquipmentName);
        }

        private static object RoundTrip(object file, SerializationBinder binder)
        {
            using (var stream = new MemoryStream())
            {
                // Serialized without a binder and read back with one, so the binder alone decides
                // which types may come back.
                new BinaryFormatter().Serialize(stream, file);
                stream.Position = 0;
                return new BinaryFormatter { Binder = binder }.Deserialize(stream);
            }
        }

        private static SerializationBinder SettingsBinder()
        {
            // The binder is a private nested type, loaded by name with throwOnError set;
            // CreateInstance is asked to allow a non-public constructor.
            Type binder = typeof(FileSettingsModel).Assembly.GetType("Dalnonia.SICom.Presentation.ViewModel.SettingsBusinessGViewModel+FileSettingsBinder", true);
            return (SerializationBinder)Activator.CreateInstance(binder, true);
        }

        [Fact]
        public void SettingsFileOpensAgainThroughItsBinderWhichRefusesOtherFiles()
        {
            var settings = new FileSettingsModel
            {
                Equipment = "EQ", Model = "M1", Version = "3",
                Tables = new List<FileSettingTableModel> { new FileSettingTableModel { TableId = 1, Settings = new List<FileSettingModel> {
                    new FileSettingModel { SettigId = Guid.NewGuid(), SettingsName = "I>", Items = new List<FileSettingItemModel> {
                        new FileSettingItemModel { SettigItemId = Guid.NewGuid(), DataFloat = 1.5f, DataInt = 7, DataText = "t" } } } } } }
            };
            // The whole tree, one table with one setting and one item, must come back with its
            // identifiers and values.
            var read = (FileSettingsModel)RoundTrip(settings, SettingsBinder());
            Assert.Equal("EQ|M1|3", read.Equipment + "|" + read.Model + "|" + read.Version);
            FileSettingItemModel item = read.Tables[0].Settings[0].Items[0];
            Assert.Equal(settings.Tables[0].Settings[0].Items[0].SettigItemId, item.SettigItemId);
            Assert.Equal(1.5f, item.DataFloat);
            Assert.Equal(7, item.DataInt);

            // A configuration file opened as a settings file is refused.
            Assert.Throws<SerializationException>(() => RoundTrip(new DeviceSetupFileModel { Equipment = "EQ" }, SettingsBinder()));
        }

        [Fact]
        public void ALoadOfTheConfigurationWorkerClearsTheErrorOfAnEarlierOne()
        {
            // The template's worker loads the definitions of the chosen model.
            var worker = new ConfigurationsFileWorker();
            // LoadEquipmentData is private and found by its (int, string, string) signature. It
            // reports failure through Error, which the test reads after each call.
            MethodInfo load = typeof(ConfigurationsFileWorker).GetMethod("LoadEquipmentData", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(int), typeof(string), typeof(string) }, null);
            load.Invoke(worker, new object[] { 1, "XYZW", "A1" });
            Assert.NotNull(worker.Error);

            // A known model loaded after an unknown one must clear the earlier Error and fill
            // DataEquipment.
            load.Invoke(worker, new object[] { 1, "SIAF", "A1" });
            Assert.Null(worker.Error);
            Assert.NotNull(worker.DataEquipment);
        }

        private static SerializationBinder ConfigurationBinder()
        {
            Type binder = typeof(FileSettingsModel).Assembly.GetType("Dalnonia.SICom.Presentation.ViewModel.MainWindowViewModel+ConfigurationFileBinder", true);
            return (SerializationBinder)Activator.CreateInstance(binder, true);
        }

        [Fact]
        public void ConfigurationFilesOpenAgainThroughTheirBinderAndAreToldApartByTypeName()
        {
            // OpenConfigurationFile reads both kinds of configuration file through this binder and
            // takes the business F to H branch by this type name.
            var setup = new DeviceSetupFileModel { Equipment = "EQ", VersionId = 4, IsConfigurations = true, LastUpdate = new DateTime(2020, 1, 2),
                ConfigurationItems = new List<ConfigurationAtomItemFileModel> { new ConfigurationAtomItemFileModel { ConfigurationItemId = 3,
                    ConfigurationAtomSubItemDNP3 = new System.Collections.ObjectModel.ObservableCollection<ConfigurationAtomSubItemDNP3FileModel> {
                        new ConfigurationAtomSubItemDNP3FileModel { Address = 7, PositionDNP3 = 2 } } } } };
            object read = RoundTrip(setup, ConfigurationBinder());
            Assert.Equal("Dalnonia.SICom.Infrastructure.Data.File.DeviceSetupFileModel", read.GetType().ToString());
            var readSetup = (DeviceSetupFileModel)read;
            Assert.Equal(4, readSetup.VersionId);
            Assert.Single(readSetup.ConfigurationItems);
            // The nested DNP3 collection inside the item survives the round trip.
            Assert.Equal(7u, readSetup.ConfigurationItems[0].ConfigurationAtomSubItemDNP3[0].Address);

            var template = new FileConfigurationModel { Equipment = "EQ", Version = "3",
                ConfigurationItemOutputs = new List<ConfigurationFileItemTemplateOutput> { new ConfigurationFileItemTemplateOutput { TimePulse = 5, StateSixteenItem = Guid.NewGuid() } },
                ConfigurationItemDemand = new ConfigurationFileItemTemplateDemand { Level = 2, Time = 15 } };
            // A template file of another type goes through the same binder, and its Guid and
            // demand time must survive.
            var readTemplate = (FileConfigurationModel)RoundTrip(template, ConfigurationBinder());
            Assert.Equal(template.ConfigurationItemOutputs[0].StateSixteenItem, readTemplate.ConfigurationItemOutputs[0].StateSixteenItem);
            Assert.Equal(15, readTemplate.ConfigurationItemDemand.Time);

            // A file holding a type from outside the program's file models is refused.
            Assert.Throws<SerializationException>(() => RoundTrip(new List<Version> { new Version(1, 2) }, ConfigurationBinder()));
        }

        // A recording report as the engine gives it to the oscillo view models.
        private static Dalnonia.SICom.App.Engine.Dto.CommandResponse OscilloReport(DateTime trigger, ushort frequency, ushort faultCycles)
        {
            // GetUninitializedObject skips the constructor, so every field stays at its default
            // and only the oscillo report is set.
            var response = (Dalnonia.SICom.App.Engine.Dto.CommandResponse)FormatterServices.GetUninitializedObject(typeof(Dalnonia.SICom.App.Engine.Dto.CommandResponse));
            response.DataOscilloReport = new Dalnonia.SICom.App.Engine.Dto.CommandResponseOscilloReport { OscilloDateTime = trigger, Frecuency = frequency, FaultCycles = faultCycles };
            return response;
        }

        [Fact]
        public void OscilloStartsThePreFaultCyclesBeforeTheTriggerAt60Hz()
        {
            // The chart and COMTRADE files start five 60 Hz cycles (83.33 ms) before the trigger.
            var trigger = new DateTime(2020, 1, 2, 12, 0, 0, 500);
            // Built without its constructor, whose channel lists need WPF's PresentationCore.
            var oscillo = (Dalnonia.SICom.Presentation.ViewModel.OscilloBusinessFViewModel)FormatterServices.GetUninitializedObject(typeof(Dalnonia.SICom.Presentation.ViewModel.OscilloBusinessFViewModel));
            // The report goes into the private field of the view model's own type, from which
            // StarDateTime is derived.
            oscillo.GetType().GetField("_SelectedResponseOscillo", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oscillo, OscilloReport(trigger, 60, 5));
            Assert.Equal(trigger.AddTicks(-5 * TimeSpan.TicksPerSecond / 60), oscillo.StarDateTime);
        }

        [Fact]
        public void OscilloDataFileTimesTheSamplesAtTheRateOfItsConfigurationFile()
        {
            // 60 Hz with 32 samples per cycle is 1920 samples a second, 520.83 µs apart.
            foreach (var type in new[] { typeof(Dalnonia.SICom.Presentation.ViewModel.OscilloBusinessAViewModel), typeof(Dalnonia.SICom.Presentation.ViewModel.OscilloBusinessBViewModel),
                typeof(Dalnonia.SICom.Presentation.ViewModel.OscilloBusinessFViewModel), typeof(Dalnonia.SICom.Presentation.ViewModel.OscilloBusinessGViewModel) })
            {
                var oscillo = FormatterServices.GetUninitializedObject(type);
                // Private fields declared on a base class are not found through the derived type.
                // Types that derive straight from OscilloBusinessBaseViewModel are therefore
                // searched on that base.
                var declaring = type.BaseType == typeof(Dalnonia.SICom.Presentation.ViewModel.OscilloBusinessBaseViewModel) ? type.BaseType : type;
                var report = OscilloReport(DateTime.Now, 60, 5);
                report.DataOscilloReport.SamplesCycles = 32;
                var channel = new ChannelAnalogDataModel(0, 1, 0, DateTime.Now);
                // Two samples give the .dat file at least two rows; the second row's second column
                // is that sample's time in microseconds.
                channel.AddData(0);
                channel.AddData(100);
                declaring.GetField("_SelectedResponseOscillo", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oscillo, report);
                declaring.GetField("_ChannelsAnalogsDataRows", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oscillo, new List<ChannelAnalogDataModel> { channel });
                declaring.GetField("_ChannelsDigitalDataRows", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oscillo, new List<ChannelDigitalDataModel>());
                string file = Path.GetTempFileName();
                // GenerateComtradeDatFile is public and returns true on success; the file is read
                // and deleted before the assert.
                Assert.True((bool)type.GetMethod("GenerateComtradeDatFile").Invoke(oscillo, new object[] { file }));
                string[] rows = File.ReadAllLines(file);
                File.Delete(file);
                // 32 samples a cycle at 60 Hz are 1920 a second, so the second sample stands at
                // 1,000,000 / 1920 = 520.833333 µs, checked to six decimals.
                Assert.Equal(1000000d / 1920, double.Parse(rows[1].Split(',')[1]), 6);
            }
        }

        private static T XmlRoundTrip<T>(T file)
        {
            var serializer = new XmlSerializer(typeof(T));
            var writer = new StringWriter();
            serializer.Serialize(writer, file);
            // Serialized to text and read back with the same serializer, so only what
            // XmlSerializer writes survives.
            return (T)serializer.Deserialize(new StringReader(writer.ToString()));
        }

        [Fact]
        public void EventsAndDemandsExportToXml()
        {
            var events = new EventsFileModel { EquipmentName = "EQ", Serial = "S1",
                Events = new List<EventFileModel> { new EventFileModel { Id = 1, EventTime = "01/02/2020", EventState = "On", EventDescription = "Trip", Measure = "10 A" } } };
            EventsFileModel readEvents = XmlRoundTrip(events);
            Assert.Equal("S1", readEvents.Serial);
            Assert.Equal("Trip", readEvents.Events[0].EventDescription);

            var demands = new DemandsFileModelA { EquipmentName = "EQ",
                Demands = new List<DemandFileModelF> { new DemandFileModelF { Id = 2, DemandTime = "d", Measure1 = "5", Measure2 = "6", Measure6 = "1" } } };
            DemandsFileModelA readDemands = XmlRoundTrip(demands);
            Assert.Equal("6", readDemands.Demands[0].Measure2);
            // Measure6 is set while measures 3 to 5 are not, and it must still come back.
            Assert.Equal("1", readDemands.Demands[0].Measure6);
        }

        [Fact]
        public void ConfigurationOptionOfAnIdMissingFromTheLoadedListsIsFoundThroughTheServiceOrLeftOut()
        {
            // A DNP3 option (business F) whose measure or state is not among the loaded ones
            // asks the service; a state option (business G) of an unknown state adds no entry to
            // the shared StatesWithItems.
            var equipment = new Dalnonia.SICom.App.Engine.Dto.EquipmentData(1, "SIAF", "A1", "en-US");
            // The first measure is taken out of the loaded list, so the option cannot find its id
            // there.
            var measure = equipment.Measures[0];
            equipment.Measures.Remove(measure);
            var measureOption = new Dalnonia.SICom.Presentation.ViewModel.ConfigurationMeasureBusinessFViewModel("Measure:", measure.Id, equipment, 0);
            Assert.Equal(measure.Id, measureOption.SelectedMeasure.Id);
            var state = equipment.States[0];
            equipment.States.Remove(state);
            var stateOption = new Dalnonia.SICom.Presentation.ViewModel.ConfigurationStateBusinessFViewModel("State", state.Id, equipment, 0);
            Assert.Equal(state.Id, stateOption.SelectedState.Id);

            new Dalnonia.SICom.Presentation.ViewModel.ConfigurationStateBusinessGViewModel("State", -1, equipment, 0,
                new System.Collections.ObjectModel.ObservableCollection<Dalnonia.SICom.Domain.Equipment.Entities.StateItem>());
            // An id of -1 matches no state; StatesWithItems is shared through equipment, so a
            // failed lookup must not leave null in it.
            Assert.DoesNotContain(null, equipment.StatesWithItems);
        }

        [Fact]
        public void OutputStatesReadFromTheFileAreFoundUnderTheirTranslatedNames()
        {
            // A business D output whose stored words (all 0) name the equipment state at RAM
            // address 0, loaded in Spanish: the offered state is named "Protecci\u00f3n".
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Thread culture is shared with other code on this thread, so it is put back in
            // finally.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-ES");
            try
            {
                // The equipment is built with en-US while the thread runs es-ES.
                var equipment = new Dalnonia.SICom.App.Engine.Dto.EquipmentData(1, "SIAF", "A1", "en-US");
                // A new template and the relay's image rather than an independent file, so the
                // stored entry decides the states.
                var output = OutputDOfAnImageWithOneEntry(equipment, new ConfigurationFileItemTemplateOutput(), false);
                output.InitData();
                Assert.Equal(equipment.States[0].Guid, output.SelectedFirstState.StateGuid);
                Assert.Equal(equipment.States[0].Guid, output.SelectedFourthState.StateGuid);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// A business D output of criterion 9 over an image whose one output entry, at address 40,
        /// is that criterion's.
        /// </summary>
        private static ConfigurationItemOutputBusinessDViewModel OutputDOfAnImageWithOneEntry(Dalnonia.SICom.App.Engine.Dto.EquipmentData equipment, ConfigurationFileItemTemplateOutput template, bool independentFile)
        {
            var data = new byte[Size];
            // The criterion 9 that the configuration item below also uses is written at byte 16.
            data[16] = 9;
            // Built without its constructor; only the image and the one output entry at offset 40
            // are put into its private fields.
            var fileItem = (ConfigurationFileItemModel)FormatterServices.GetUninitializedObject(typeof(ConfigurationFileItemModel));
            typeof(ConfigurationFileItemModel).GetField("_DataConfiguration", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(fileItem, data);
            typeof(ConfigurationFileItemModel).GetField("_ConfigurationFileItemOutputBusinessDModels", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(fileItem, new List<ConfigurationFileItemOutputBusinessDModel> { new ConfigurationFileItemOutputBusinessDModel(data, 40) });
            var file = new ConfigurationFileModel(Size, null);
            // The file model gets this item as its only one.
            typeof(ConfigurationFileModel).GetField("_ConfiguarationItems", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(file, new List<ConfigurationFileItemModel> { fileItem });
            var item = new Dalnonia.SICom.Domain.Equipment.Entities.ConfigurationItem { Configuration = new Dalnonia.SICom.Domain.Equipment.Entities.Configuration { Criterion = 9 } };
            return new ConfigurationItemOutputBusinessDViewModel(item, equipment, file, template, independentFile);
        }

        [Fact]
        public void OutputOfAnIndependentFileEnablesThePulseTimeOfItsStoredGate()
        {
            // A business D output opened from a .sec file whose gate uses a pulse time.
            var equipment = new Dalnonia.SICom.App.Engine.Dto.EquipmentData(1, "SIAF", "A1", "en-US");
            // The first gate is marked as using a pulse time, and the template names it as the
            // stored gate.
            equipment.LogicGates[0].Time = true;
            var output = OutputDOfAnImageWithOneEntry(equipment, new ConfigurationFileItemTemplateOutput { LogicGate = equipment.LogicGates[0].Guid }, true);
            output.InitData();
            Assert.Equal(equipment.LogicGates[0].Guid, output.SelectedLogicDoor.LogicDoorGuid);
            Assert.True(output.IsEnabledTimePulse);
        }

        [Fact]
        public void OutputWithNoEntryInTheRelaysImageTakesAGateAndPulseTime()
        {
            // A business D output whose criterion has no entry in the image read from the relay.
            var equipment = new Dalnonia.SICom.App.Engine.Dto.EquipmentData(1, "SIAF", "A1", "en-US");
            var file = new ConfigurationFileModel(Size, null);
            // An empty item list, so no entry in the image matches criterion 9.
            typeof(ConfigurationFileModel).GetField("_ConfiguarationItems", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(file, new List<ConfigurationFileItemModel>());
            var item = new Dalnonia.SICom.Domain.Equipment.Entities.ConfigurationItem { Configuration = new Dalnonia.SICom.Domain.Equipment.Entities.Configuration { Criterion = 9 } };
            var template = new ConfigurationFileItemTemplateOutput();
            var output = new ConfigurationItemOutputBusinessDViewModel(item, equipment, file, template, false);
            output.InitData();
            // LogicDoors[1] maps to LogicGates[0], so the offered list holds one entry ahead of
            // the gates. The choice and the pulse time are written through to the template.
            output.SelectedLogicDoor = output.LogicDoors[1];
            output.TimePulse = 5;
            Assert.Equal(equipment.LogicGates[0].Guid, template.LogicGate);
            Assert.Equal(5, template.TimePulse);
        }

        [Fact]
        public void InputItemWhoseSavedPositionMatchesNoInputLoadsWithNoSelection()
        {
            // The template's input editor and the device's (for a standalone file) keep the saved
            // position when no input of the equipment has it.
            var equipment = new Dalnonia.SICom.App.Engine.Dto.EquipmentData(1, "SIAF", "A1", "en-US");
            var item = new Dalnonia.SICom.Domain.Equipment.Entities.ConfigurationItem { Configuration = new Dalnonia.SICom.Domain.Equipment.Entities.Configuration { Criterion = 9 } };
            // No input of the equipment has position 999.
            var template = new ConfigurationFileItemTemplateInput { PhysicalInputPosition = 999 };
            var templateInput = new ConfigurationTemplateItemInputBusinessCViewModel(item, equipment, template);
            templateInput.InitData();
            Assert.True(templateInput.IsLoaded);
            Assert.Null(templateInput.SelectedInput);

            var file = new ConfigurationFileModel(Size, null);
            typeof(ConfigurationFileModel).GetField("_ConfiguarationItems", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(file, new List<ConfigurationFileItemModel>());
            // An empty file image and the last argument set to true.
            var input = new ConfigurationItemInputBusinessCViewModel(item, equipment, file, template, true);
            input.InitData();
            Assert.Null(input.SelectedInput);
            // Loading with no match must leave the saved position in the template unchanged.
            Assert.Equal(999, template.PhysicalInputPosition);
        }
    }
}
