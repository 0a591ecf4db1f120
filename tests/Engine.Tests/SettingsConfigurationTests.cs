using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Xunit;

namespace Engine.Tests
{
    /// <summary>
    /// Settings, configuration and configuration states, HMI setup, access, model and curve help
    /// through the engine as their view models drive it, against the relay stand-in.
    /// </summary>
    public class SettingsConfigurationTests
    {
        private class Session : RelaySession
        {
            /// <summary>
            /// Identifies the stand-in, then loads the definitions of the given production
            /// version (the business variant under test) and starts the engine on it.
            /// </summary>
            public Session(int? versionId = null, params Tuple<string, string>[] changes)
                : base(versionId, null, changes)
            {
                WaitTries = 100;
            }

            public void Queue(Action<CommandRequests> queue)
            {
                lock (Requests) queue(Requests);
            }

            /// <summary>
            /// Waits until the stand-in's registers from the address hold the values.
            /// </summary>
            public void WaitForRegisters(int address, params ushort[] values)
            {
                ushort[] held = null;
                for (int i = 0; i < 100; i++)
                {
                    if (Image.TryRead(address, values.Length, out held) && held.SequenceEqual(values))
                        return;
                    Thread.Sleep(100);
                }
                Assert.Equal(values, held);
            }
        }

        /// <summary>
        /// As the settings view models read each setting of both tables (RefreshSettings).
        /// </summary>
        private static void QueueRead(CommandRequests r, IEnumerable<Setting> settings, DefinitionGroup group)
        {
            foreach (var setting in settings)
            {
                r.IsEnabled = false;
                r.SelectedSetting = setting;
                r.IsRead = true;
                r.Table = setting.General ? 0 : 1;
                r.Add(group);
            }
        }

        /// <summary>
        /// As SendSettingToEquipment sends the items the user changed, setting by setting.
        /// </summary>
        private static void QueueSend(CommandRequests r, IEnumerable<Setting> settings, DefinitionGroup group, IDictionary<string, object> values)
        {
            r.Clean(group);
            foreach (var setting in settings)
            {
                r.IsEnabled = false;
                foreach (var changed in setting.SettingItems.Where(x => values.ContainsKey(x.Name)))
                {
                    r.IsRead = false;
                    r.Table = setting.General ? 0 : 1;
                    r.SelectedSetting = setting;
                    r.SelectedSettingItem = changed;
                    r.Data = values[changed.Name];
                    r.Add(group);
                }
                r.IsEnabled = true;
                r.Add(group);
            }
        }

        /// <summary>
        /// As SettingsBusinessAViewModel reads a table (Node_SelectedItem) and sends the items the user
        /// changed (SendSettingToEquipment): each item kind decoded, written and read back as written.
        /// </summary>
        [Fact]
        public void SettingsAReadAndWriteEachItemKind()
        {
            using (var session = new Session())
            {
                var settings = session.Equipment.Settings;
                var items = settings.SelectMany(x => x.SettingItems).ToDictionary(x => x.Name);
                Func<Func<CommandResponse, bool>, IEnumerable<CommandResponse>> read = match =>
                {
                    session.Queue(r => QueueRead(r, settings, DefinitionGroup.SettingA));
                    return session.WaitFor(DefinitionGroup.SettingA, x => x.Responses.ResponseSettingsA.Any(y => y.Id == items["IP address"].Id && !y.Error && match(y))).Responses.ResponseSettingsA;
                };
                var responses = read(x => true);
                Func<string, CommandResponse> item = name => responses.Single(x => x.Id == items[name].Id && x.Name.Contains(name));
                Assert.Equal(1u, item("Function").DataUInt32);
                Assert.Equal(2.5, item("Pickup").DataFloat.Value, 3);
                Assert.Equal(1u, item("Curve").DataUInt32);
                Assert.Equal(40, item("Time delay").DataInt32);
                Assert.Equal("SIAF-1", item("Relay name").DataText);
                Assert.Equal("3232235876", item("IP address").DataIp);

                var values = new Dictionary<string, object>
                {
                    { "Function", 0 }, { "Pickup", 1.25f }, { "Time delay", 75 }, { "Relay name", "RELAY" },
                    { "IP address", System.Net.IPAddress.Parse("10.0.0.7").GetAddressBytes() }
                };
                session.Queue(r => QueueSend(r, settings, DefinitionGroup.SettingA, values));
                // The table index written before the general table's items (table 0 goes out as 1).
                session.WaitForRegisters(880, 1);
                session.WaitFor(DefinitionGroup.SettingA, x => x.ResponseName == "0:" + General.IdentifierConfirm + ":General:IP address" && !x.Error);
                // SettingItemViewModel reads the IP back with IPAddress.Parse.
                responses = read(x => System.Net.IPAddress.Parse(x.DataIp).ToString() == "10.0.0.7");
                Assert.Equal(0u, item("Function").DataUInt32);
                Assert.Equal(1.25, item("Pickup").DataFloat.Value, 3);
                Assert.Equal(75, item("Time delay").DataInt32);
                Assert.Equal("RELAY", item("Relay name").DataText);
            }
        }

        /// <summary>
        /// A write the relay rejects (exception reply: the IP item's registers are outside the
        /// image) is reported as an error of that write.
        /// </summary>
        [Fact]
        public void SettingsARejectedWriteIsReported()
        {
            using (var session = new Session(null, Tuple.Create("0x2010: \"SIAF-1\" 0*5 0xC0A8 0x0164 0*6", "")))
            {
                var setting = session.Equipment.Settings.Single(x => x.General);
                session.Queue(r =>
                {
                    r.IsEnabled = false;
                    r.IsRead = false;
                    r.Table = 0;
                    r.SelectedSetting = setting;
                    r.SelectedSettingItem = setting.SettingItems.Single(x => x.Name == "IP address");
                    r.Data = new byte[] { 7, 0, 0, 10 };
                    r.Add(DefinitionGroup.SettingA);
                    r.IsEnabled = true;
                    r.Add(DefinitionGroup.SettingA);
                });
                var report = session.WaitFor(DefinitionGroup.SettingA, x => x.Responses.ResponseSettingsA.Any(y => y.Error));
                var error = report.Responses.ResponseSettingsA.Single(y => y.Error);
                Assert.Contains(General.IdentifierWrite, error.Name);
                Assert.False(string.IsNullOrEmpty(error.MessageError));
            }
        }

        /// <summary>
        /// As ConfigurationsBusinessBaseViewModel reads the configuration image (description, then
        /// its blocks) and sends it back with a fresh checksum (SendConfigurationToEquipment): a
        /// refresh then reads what was sent. ChangePasswordsWindowViewModel and
        /// ChangeModelWindowViewModel (A-E) take the same path for the passwords, levels and model
        /// the image holds.
        /// </summary>
        [Fact]
        public void ConfigurationImageReadAndSend()
        {
            using (var session = new Session())
            {
                session.Queue(r =>
                {
                    r.ConfigurationInit = null;
                    r.ConfigurationSize = null;
                    r.IsRead = true;
                    r.Add(DefinitionGroup.ConfigurationA);
                });
                var description = session.WaitFor(DefinitionGroup.ConfigurationA, x => x.ResponseName == General.RequestConfigurationDescription && !x.Error)
                    .Responses.ResponseConfigurationA.Single(x => x.Name == General.RequestConfigurationDescription).DataListUint32;
                Assert.Equal(new uint[] { 0x2400, 128 }, description);

                Func<byte[]> read = () =>
                {
                    lock (session.Reports) session.Reports.Clear();
                    session.Queue(r =>
                    {
                        r.IsRead = true;
                        r.ConfigurationInit = description[0];
                        r.ConfigurationSize = description[1];
                        r.Add(DefinitionGroup.ConfigurationA);
                    });
                    var blocks = session.WaitFor(DefinitionGroup.ConfigurationA, x => x.Position == 1 && !x.Error).Responses.ResponseConfigurationA;
                    Assert.Equal(0x2440u, blocks.Last(x => x.Position == 1).DataConfiguration.Address);
                    return blocks.Last(x => x.Position == 0).DataConfiguration.Data.Concat(blocks.Last(x => x.Position == 1).DataConfiguration.Data).ToArray();
                };
                byte[] image = read();
                Assert.Equal("SIAFCONFIG", System.Text.Encoding.ASCII.GetString(image, 0, 10));
                Assert.Equal(CheckSum(image), BitConverter.ToUInt32(image, 124));

                image[67] = 3;
                BitConverter.GetBytes(CheckSum(image)).CopyTo(image, 124);
                session.Queue(r =>
                {
                    r.StreamConfiguration = image;
                    r.IsRead = false;
                    Assert.Equal(3, r.Add(DefinitionGroup.ConfigurationA));
                });
                session.WaitFor(DefinitionGroup.ConfigurationA, x => x.ResponseName == General.IdentifierWrite + General.SeparatorForName + General.RequestConfigurationWriteConfirm && !x.Error);
                session.WaitForRegisters(0x2180, 0, 0x2400, 0, 128, (ushort)(image[124] << 8 | image[125]), (ushort)(image[126] << 8));
                Assert.Equal(image, read());
            }
        }

        /// <summary>
        /// SICom's ConfigurationFileModel.GenerateCheckSum: the two's complement of 2 plus every byte
        /// but the last four.
        /// </summary>
        private static uint CheckSum(byte[] image)
        {
            uint sum = 2;
            for (int i = 0; i < image.Length - 4; i++)
                sum += image[i];
            return unchecked(~sum + 1);
        }

        /// <summary>
        /// As ChangeModelWindowViewModel (business F) and the ConfigurationsBusinessF..H view models read
        /// a configuration atom item, write it and send the configuration (save).
        /// </summary>
        [Fact]
        public void ConfigurationAtomReadWriteAndSend()
        {
            using (var session = new Session())
            {
                session.Equipment.Serial = "00000001";
                var item = session.Equipment.ConfigurationsAtom.SelectMany(x => x.ConfigurationAtomItems).Single(x => x.Name == "Relay model");
                int requests = 0;
                session.Queue(r => Assert.True(r.AddPackageReadConfigurationsGeneral(item, out requests)));
                var read = session.WaitFor(DefinitionGroup.ReadConfigurationGeneralF, x => x.Responses.ResponsesReadGeneralConfigurationItems.Any())
                    .Responses.ResponsesReadGeneralConfigurationItems.Single().DataConfigurationItem;
                Assert.Null(read.ErrorDescription);
                Assert.Equal("A1", read.DataRelayModel.RelayModel);

                session.Queue(r =>
                {
                    Assert.True(r.AddPackageWriteConfigurationsGeneral(item, "B2"));
                    Assert.True(r.AddPackageSendConfigurations());
                });
                session.WaitForRegisters(0x05D0, 0x4232, 0);
                session.WaitForRegisters(0x0410, 0x3030, 0x3030, 0x3030, 0x3031);
                Assert.False(session.WaitFor(DefinitionGroup.WriteConfigurationGeneralF, x => x.Responses.ResponsesWriteGeneralConfigurationItems.Any()).Error);
            }
        }

        /// <summary>
        /// As the Hybrid*WindowViewModels read the HMI keys (every visible table with a
        /// communication or HMI item), write them and send them: they read back as written.
        /// </summary>
        [Fact]
        public void HmiSetupReadWriteAndSend()
        {
            using (var session = new Session())
            {
                session.Equipment.Serial = "00000001";
                var item = session.Equipment.ConfigurationsAtom.SelectMany(x => x.ConfigurationAtomItems).Single(x => x.Name == "Buttons");
                session.Queue(r =>
                {
                    r.IsRead = true;
                    Assert.Equal(1, r.Add(DefinitionGroup.ConfigurationFHMISetup));
                });
                var read = session.WaitFor(DefinitionGroup.ReadHybrid, x => x.Responses.ResponsesReadHybrids.Any())
                    .Responses.ResponsesReadHybrids.Single().DataConfigurationItem;
                Assert.Null(read.ErrorDescription);
                Assert.Equal(new object[] { (short)1, (short)2 }, read.Data.DataList);

                session.Queue(r =>
                {
                    Assert.True(r.AddPackageWriteHybrid(item, null, new List<object> { 2, 1 }));
                    Assert.True(r.AddPackageSendHybrids());
                });
                session.WaitForRegisters(0x0410, 0x3030, 0x3030, 0x3030, 0x3031);
                session.Queue(r =>
                {
                    r.IsRead = true;
                    Assert.Equal(1, r.Add(DefinitionGroup.ConfigurationFHMISetup));
                });
                session.WaitFor(DefinitionGroup.ReadHybrid, x => x.Responses.ResponsesReadHybrids.Any(y => y.DataConfigurationItem.Data.DataList.SequenceEqual(new object[] { (short)2, (short)1 })));
            }
        }

        /// <summary>
        /// A negative value of a signed 16-bit stream (the Buttons item's F1) is written as such.
        /// </summary>
        [Fact]
        public void HmiSetupWritesANegativeSigned16BitValue()
        {
            using (var session = new Session())
            {
                var item = session.Equipment.ConfigurationsAtom.SelectMany(x => x.ConfigurationAtomItems).Single(x => x.Name == "Buttons");
                session.Queue(r => Assert.True(r.AddPackageWriteHybrid(item, null, new List<object> { -2, 1 })));
                session.WaitForRegisters(0x04F0, 0xFFFE, 1);
            }
        }

        /// <summary>
        /// As StatesBusinessCViewModel reads the states' event masks and sends them with a confirm.
        /// </summary>
        [Fact]
        public void ConfigurationStatesReadAndSend()
        {
            using (var session = new Session())
            {
                var state = session.Equipment.States.Single();
                session.Queue(r =>
                {
                    r.Delete(DefinitionGroup.ConfigurationStateA);
                    r.IsRead = true;
                    Assert.Equal(1, r.Add(DefinitionGroup.ConfigurationStateA));
                    r.IsRead = false;
                });
                var read = session.WaitFor(DefinitionGroup.ConfigurationStateA, x => x.Responses.ResponsesStateConfigurationsA.Count() == 2).Responses.ResponsesStateConfigurationsA;
                Assert.Equal(3u, read.Single(x => x.Name.EndsWith(":0")).DataUInt32);
                Assert.Equal(1u, read.Single(x => x.Name.EndsWith(":1")).DataUInt32);

                session.Queue(r =>
                {
                    r.Delete(DefinitionGroup.ConfigurationStateA);
                    r.IsRead = false;
                    r.IsConfirm = false;
                    r.SelectedState = state;
                    r.Data = new List<object> { 6u, 4u };
                    r.Add(DefinitionGroup.ConfigurationStateA);
                    r.IsConfirm = true;
                    Assert.Equal(2, r.Add(DefinitionGroup.ConfigurationStateA));
                    r.IsConfirm = false;
                });
                session.WaitForRegisters(0x21C0, 0, 6, 0, 4);
                // The write and the confirm each answer without error.
                session.WaitFor(DefinitionGroup.ConfigurationStateA, x => session.Reports.Count(y => y.ResponseName.StartsWith("W:") && !y.Error) == 2);
            }
        }

        /// <summary>
        /// A model with no measures, buttons, maneuvers or channels reads their configuration as an
        /// empty package.
        /// </summary>
        [Fact]
        public void ConfigurationReadsOfAModelWithoutItemsAreEmpty()
        {
            using (var session = new Session())
            {
                session.Equipment.Measures.Clear();
                session.Equipment.HMIButtons.Clear();
                session.Equipment.Maneuvers.Clear();
                session.Equipment.Channels.Clear();
                foreach (var group in new[] { DefinitionGroup.ConfigurationMeasureA, DefinitionGroup.ConfigurationButtonA, DefinitionGroup.ConfigurationManeuverA, DefinitionGroup.ConfigurationChannelA })
                {
                    session.Queue(r =>
                    {
                        r.IsRead = true;
                        Assert.Equal(0, r.Add(group));
                        r.IsRead = false;
                        r.Delete(group);
                    });
                }
            }
        }

        /// <summary>
        /// As CurveHelpBusinessAViewModel reads the curve settings (the settings with a helper) and
        /// sends the curve the user picked.
        /// </summary>
        [Fact]
        public void CurveHelpReadAndSend()
        {
            using (var session = new Session())
            {
                var setting = session.Equipment.SettingsCurveHelper.Single();
                var curve = setting.SettingItems.Single(x => x.Name == "Curve");
                session.Queue(r =>
                {
                    r.IsEnabled = false;
                    r.IsRead = true;
                    r.Table = 1;
                    r.SelectedSetting = setting;
                    r.Add(DefinitionGroup.CurveHelpASetting);
                });
                var read = session.WaitFor(DefinitionGroup.CurveHelpASetting, x => x.Responses.ResponseCurveHelpSettingsA.Any(y => y.Id == curve.Id))
                    .Responses.ResponseCurveHelpSettingsA;
                Assert.Equal(1u, read.Single(y => y.Id == curve.Id).DataUInt32);

                session.Queue(r =>
                {
                    r.Clean(DefinitionGroup.CurveHelpASetting);
                    r.IsEnabled = false;
                    r.IsRead = false;
                    r.SelectedSettingItem = curve;
                    r.Data = 0;
                    r.Add(DefinitionGroup.CurveHelpASetting);
                    r.IsEnabled = true;
                    r.Add(DefinitionGroup.CurveHelpASetting);
                });
                session.WaitForRegisters(916, 0, 0);
            }
        }

        /// <summary>
        /// Settings G (SettingsBusinessGViewModel): each setting is read whole, its items decoded from
        /// the one reply in address order; the items sent, in both tables, read back as sent.
        /// </summary>
        [Fact]
        public void SettingsGReadWholeSettingsAndReadBackWhatWasSent()
        {
            using (var session = new Session(62))
            {
                Assert.Equal(3, session.Equipment.SettingsBusiness);
                var settings = session.Equipment.Settings;
                IEnumerable<CommandResponse> read = null;
                // The general setting is read last: its relay name tells that this read is complete.
                Action<string> refresh = relayName =>
                {
                    session.Queue(r => { r.Clean(DefinitionGroup.SettingG); QueueRead(r, settings, DefinitionGroup.SettingG); });
                    read = session.WaitFor(DefinitionGroup.SettingG, x => x.Responses.ResponseSettingsG.Any(y => y.Name.EndsWith(":Relay name") && !y.Name.Contains(General.IdentifierWrite) && y.DataText == relayName)).Responses.ResponseSettingsG;
                };
                Func<string, CommandResponse> item = name => read.Last(x => x.Name.EndsWith(":" + name) && !x.Name.Contains(General.IdentifierWrite));
                refresh("SIAF-1");
                Assert.Equal(1u, item("Function").DataUInt32);
                Assert.Equal(2.5, item("Pickup").DataFloat.Value, 3);
                Assert.Equal(40, item("Time delay").DataInt32);
                Assert.Equal("3232235876", item("IP address").DataIp);

                var values = new Dictionary<string, object> { { "Function", 0 }, { "Pickup", 1.25f }, { "Time delay", 75 }, { "Relay name", "RELAY" } };
                session.Queue(r => QueueSend(r, settings, DefinitionGroup.SettingG, values));
                session.WaitFor(DefinitionGroup.SettingG, x => x.ResponseName == "0" + General.SeparatorForName + General.IdentifierWrite + ":General:Relay name");
                refresh("RELAY");
                Assert.Equal(0u, item("Function").DataUInt32);
                Assert.Equal(1.25, item("Pickup").DataFloat.Value, 3);
                Assert.Equal(1u, item("Curve").DataUInt32);
                Assert.Equal(75, item("Time delay").DataInt32);
            }
        }

        /// <summary>
        /// Configuration B (and D): the states' memory addresses are read before the description.
        /// </summary>
        [Fact]
        public void ConfigurationBReadsMemoryAddressesFirst()
        {
            using (var session = new Session(61))
            {
                Assert.Equal(3, session.Equipment.ConfigurationBusiness);
                session.Queue(r =>
                {
                    r.ConfigurationInit = null;
                    r.ConfigurationSize = null;
                    r.IsRead = true;
                    Assert.Equal(2, r.Add(DefinitionGroup.ConfigurationB));
                });
                var responses = session.WaitFor(DefinitionGroup.ConfigurationB, x => x.ResponseName == General.RequestConfigurationDescription && !x.Error).Responses;
                Assert.Equal(0x1234, responses.ResponseConfigurationMemoryB.Single().DataInt32);
                Assert.Equal(new uint[] { 0x2400, 128 }, responses.ResponseConfigurationB.Single(x => x.Name == General.RequestConfigurationDescription).DataListUint32);
            }
        }
    }
}
