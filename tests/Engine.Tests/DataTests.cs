/*
 * Drives the engine through RecordsTests.Session against the relay's register image, then hands
 * the responses to the presentation models as their view models do. ReadImage and WriteImage make
 * a round trip: the configuration image is read block by block into a ConfigurationFileModel,
 * edited through non-public properties with the reflection helpers Get and Set, re-signed,
 * written, and read again to see the change. The variant F tables use a general-configuration read
 * and write instead. Demands are exported through XmlSerializer and read back. The last test
 * counts firmwares through the definition service with no relay.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.App.Engine.Services;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.FileModel;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.ViewModel;
using Xunit;
using Session = Engine.Tests.RecordsTests.Session;

namespace Engine.Tests
{
    /// <summary>
    /// The features that rest on the sample model's data (SIAF.sql, SIAF.registers) against the
    /// relay stand-in, driven as their view models drive the engine: change access, change model,
    /// demands. The view models' WPF-free models (SICom) take the responses as the view models
    /// give them.
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// A wrong or renamed name makes GetProperty return null and the call throw
        /// NullReferenceException, which fails the test at once.
        /// </summary>
        private static object Get(object target, string name)
        {
            return target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// SetValue needs a value of the property's own type, which is why the level is passed as
        /// (byte)5 and not 5.
        /// </summary>
        private static void Set(object target, string name, object value)
        {
            target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// As ChangePasswordsWindowViewModel and ChangeModelWindowViewModel (A-E) read the image:
        /// at the version's ConfigurationInformation, block by block into a ConfigurationFileModel.
        /// </summary>
        private static ConfigurationFileModel ReadImage(Session session)
        {
            var information = session.Equipment.ConfigurationInformation;
            // Integer division into 64-unit blocks, so a remainder below 64 is not read; for
            // example, a size of 640 gives 10 blocks.
            int blocks = information.Size.Value / 64;
            var responses = session.Send(r =>
            {
                r.IsRead = true;
                r.ConfigurationInit = (uint?)information.InitPosition;
                r.ConfigurationSize = (uint?)information.Size;
                // Add's result must be one more than the block count (11 for 10 blocks), while the
                // wait counts only the RequestConfiguration reads, one per block.
                Assert.Equal(blocks + 1, r.Add(DefinitionGroup.ConfigurationA));
            }, x => x.ResponseName == General.IdentifierRead + General.SeparatorForName + General.RequestConfiguration, blocks);
            // Each block is loaded from the response whose Position equals its index; a missing
            // block makes FirstOrDefault return null and the load throw.
            var model = new ConfigurationFileModel((uint)information.Size, session.Equipment) { ConfigurationBlock = blocks };
            for (int i = 0; i < blocks; i++)
                model.LoadDataConfigurationStream(responses.ResponseConfigurationA.Where(x => x.Position == i).FirstOrDefault().DataConfiguration.Data, i);
            // The checksum must match before any edit. After WriteImage, the same check on the
            // next read shows that the written image was signed over the edited content.
            Assert.True(model.IsCheckSumOK);
            return model;
        }

        /// <summary>
        /// As ChangeAccess and ChangeModel_OldBusiness write the image back: signed again, under
        /// ConfigurationA.
        /// </summary>
        private static void WriteImage(Session session, ConfigurationFileModel model)
        {
            // Both checksum calls run before the queue action reads StreamConfiguration, so the
            // stream that is written carries the refreshed checksum.
            model.GenerateCheckSum();
            model.UpdataCheckSum();
            // The wait ends on the write confirmation, so a ReadImage that follows reads the
            // written image.
            session.Send(r =>
            {
                r.StreamConfiguration = model.StreamConfiguration;
                r.IsRead = false;
                r.Add(DefinitionGroup.ConfigurationA);
            }, x => x.ResponseName == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWriteConfirm);
        }

        [Fact]
        public void ChangeAccessChangesAPasswordAndALevel()
        {
            using (var session = new Session())
            {
                Assert.Equal(2, session.Equipment.ChangeAccessBusiness);
                // ChangePasswordsWindowViewModel: LoadPasswords, then ChangeAccess.
                var model = ReadImage(session);
                // Single is applied twice: the image must hold exactly one Modbus item with
                // exactly one access model, or the call throws.
                var access = model.ConfigurationItems.Single(x => x.IsModbus).ConfigurationFileItemModbusModels.Single();
                Assert.Equal("1234", Get(access, "FirstPassword"));
                // Builds the names FirstLevel to FourthLevel; unboxing to byte needs each of those
                // properties to be a byte.
                Assert.Equal(new byte[] { 2, 3, 4, 5 }, new[] { "First", "Second", "Third", "Fourth" }.Select(x => (byte)Get(access, x + "Level")));
                Set(access, "FirstPassword", "4321");
                Set(access, "FirstLevel", (byte)5);
                WriteImage(session, model);

                // The edited model is dropped and a fresh read from the relay is checked, so the
                // values come from the written registers.
                access = ReadImage(session).ConfigurationItems.Single(x => x.IsModbus).ConfigurationFileItemModbusModels.Single();
                Assert.Equal("4321", Get(access, "FirstPassword"));
                Assert.Equal((byte)5, Get(access, "FirstLevel"));
                Assert.Equal("2222", Get(access, "SecondPassword"));
            }
        }

        [Fact]
        public void ChangeModelWritesTheModelOfTheImageAndOfTheTables()
        {
            // ChangeModel_OldBusiness (configuration A): the general item of the image.
            using (var session = new Session())
            {
                var model = ReadImage(session);
                var general = model.ConfigurationItems.Single(x => x.IsGeneral).ConfigurationFileItemGeneralModels.Single();
                Assert.Equal("SIAF**", Get(general, "Pattern"));
                Assert.Equal("SIAFA1", Get(general, "Name"));
                Set(general, "Name", "SIAFB2");
                WriteImage(session, model);
                general = ReadImage(session).ConfigurationItems.Single(x => x.IsGeneral).ConfigurationFileItemGeneralModels.Single();
                Assert.Equal("SIAFB2", Get(general, "Name"));
            }
            // ChangeModel_BusinessF (configuration types 6 and 7): the general table item, read with
            // the group ChangeModelWindowViewModel queues, written and sent.
            foreach (int version in new[] { 65, 66 })
            {
                using (var session = new Session(version))
                {
                    session.Equipment.Serial = "00000001";
                    // read queues one general read and takes the data list of the last report that
                    // carries general items. The first three entries and the whole list build the
                    // ConfigurationDataModel, and the cast needs DataList to be a List<object>.
                    Func<ConfigurationDataModel> read = () =>
                    {
                        var data = (List<object>)session.Send(r =>
                        {
                            // Requests keeps its fields between queues, so the init and size that
                            // an image read would set are nulled here.
                            r.ConfigurationInit = null;
                            r.ConfigurationSize = null;
                            r.IsRead = true;
                            Assert.Equal(1, r.Add(DefinitionGroup.ReadConfigurationGeneralF));
                        }, x => x.Responses.ResponsesReadGeneralConfigurationItems.Any()).ResponsesReadGeneralConfigurationItems.Last().DataConfigurationItem.Data.DataList;
                        return new ConfigurationDataModel(data[0].ToString(), data[1].ToString(), data[2].ToString(), data);
                    };
                    var dataModel = read();
                    Assert.Equal("SIAFA1", dataModel.Model);
                    Assert.Equal("SIAF**", dataModel.Pattern);
                    dataModel.Model = "SIAFB2";
                    // Finds the single visible atom item whose read command is the general read.
                    // The atom service resolved for the equipment's name then reloads that atom by
                    // Id, and its first item is written with the edited data.
                    var item = session.Equipment.ConfigurationsAtom.Where(x => !x.IsHidden).SelectMany(x => x.ConfigurationAtomItems)
                        .Single(x => x.CommandNameRead == General.CommandConfigurationReadGeneral);
                    var table = IoCFactory.Resolve<IConfigurationAtomService>(session.Equipment.EquipmentName).FindConfigurationAtomById(item.ConfigurationAtom.Id);
                    session.Send(r =>
                    {
                        r.IsRead = false;
                        // Both package calls must return true: the first queues the write of the
                        // data, the second the sending package, and the wait ends on a
                        // WriteConfigurationF report.
                        Assert.True(r.AddPackageWriteConfigurationsGeneral(table.ConfigurationAtomItems.FirstOrDefault(), dataModel.Data));
                        Assert.True(r.AddPackageSendConfigurations());
                    }, x => x.Group == DefinitionGroup.WriteConfigurationF);
                    // A second read returns the new name, so the write reached the relay.
                    Assert.Equal("SIAFB2", read().Model);
                }
            }
        }

        [Fact]
        public void DemandsRefreshSixChannelsAndExport()
        {
            using (var session = new Session())
            {
                Assert.Equal(6, session.Equipment.DemandChannels.Count);
                int demands = session.Equipment.ProductionEquipmentVersion.Demands;
                // One RequestDemand report arrives per demand the version holds; Send waits for
                // that many and returns the last one's responses.
                var responses = session.Send(DefinitionGroup.DemandA, x => x.DemandsToRequest = demands, General.RequestDemand, demands);
                // DemandsBusinessAViewModel: the demand's series, then ExportDemands.
                var demand = new DemandBusinessAViewModel(session.Equipment);
                demand.LoadDataRows(responses);
                Assert.Equal(6, demand.DemandDataRows.Count);
                Assert.All(demand.DemandDataRows, x => Assert.Equal(demands, x.DataScreen.Count));
                // The sixth channel's points in order are 2 and then 1; the export below holds the
                // same values as text in Measure6.
                Assert.Equal(new[] { 2.0, 1.0 }, demand.DemandDataRows[5].DataScreen.Select(x => x.Y));

                demand.LoadDemansToExport();
                // Serializing to a string and deserializing it checks that the export survives
                // XML, with its measures held as strings.
                var serializer = new XmlSerializer(typeof(DemandsFileModelA));
                var text = new StringWriter();
                serializer.Serialize(text, demand.File);
                var file = (DemandsFileModelA)serializer.Deserialize(new StringReader(text.ToString()));
                Assert.Equal(new[] { "230", "50" }, file.Demands.Select(x => x.Measure1));
                Assert.Equal(new[] { "2", "1" }, file.Demands.Select(x => x.Measure6));
            }
        }

        /// <summary>
        /// As ManageEquipmentDefinitionsWindowViewModel counts the firmwares of the definition
        /// version picked, once the equipment selector has listed the model's firmware vectors:
        /// 1.1.0's base structure names no firmware set, which counts 0.
        /// </summary>
        [Fact]
        public void FirmwaresOfEachDefinitionVersionAreCounted()
        {
            Assert.NotEmpty(new EquipmentService().FindFirmwareVectors("SIAF"));
            var service = new DefinitionService();
            // GetFirmwaresAmount returns the count and hands back the firmware set through out,
            // which the lambda drops. The lazy Select runs inside Assert.Equal and gives 2 for the
            // first definition version and 0 for the second.
            var amounts = service.FindDefinitionVectors("SIAF").Select(x => { FirmwareSetVersion firmware; return service.GetFirmwaresAmount("SIAF", x.Version, out firmware); });
            Assert.Equal(new[] { 2, 0 }, amounts);
        }
    }
}
