using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Resources;
using RelaySlave;
using Xunit;

namespace Engine.Tests
{
    /// <summary>
    /// Settings (job 5), configuration (6) and configuration states (4), HMI setup (7), access
    /// (15), model (16) and curve help (17) through the engine as their view models drive it,
    /// against the relay stand-in.
    /// </summary>
    public class SettingsConfigurationTests
    {
        private class Session : IDisposable
        {
            public ModbusSlave Relay;
            public RegisterImage Image;
            public EquipmentData Equipment;
            public CommandRequests Requests;
            public SIComEngine Engine;
            public string TaskId = Guid.NewGuid().ToString();
            public List<SIComEngineProgressChangedEventArgs> Reports = new List<SIComEngineProgressChangedEventArgs>();
            public List<string> Errors = new List<string>();

            /// <summary>
            /// Identifies the stand-in, then loads the definitions of the given production
            /// version (the business variant under test) and starts the engine on it.
            /// </summary>
            public Session(int? versionId = null)
            {
                Relay = DogTagsTests.StartRelay();
                var identification = DogTagsTests.Identify(Relay.Port);
                Assert.True(identification.Completed.IsFinishSuccessful);

                Equipment = new EquipmentData(versionId ?? identification.Completed.EquipmentVersionId.Value, identification.Completed.Equipment, identification.Completed.Model, DogTagsTests.Culture);
                Requests = new CommandRequests(Equipment);
                Engine = new SIComEngine("1234", Requests, DogTagsTests.Culture, Equipment.TimeRequest, 0, false, null, Equipment);
                Engine.EngineError += (s, e) => { lock (Errors) Errors.Add(e.Message); };
                Engine.ProgressChanged += e => { lock (Reports) Reports.Add((SIComEngineProgressChangedEventArgs)e); };
                Engine.IdentificationType = identification.DogTags.IdentificationType;
                Engine.StartCommunicationAsync("127.0.0.1", Relay.Port, "1", 1000, TaskId);
                Engine.WifiTypeDirty = identification.DogTags.WifiTypeDirty;
            }

            public void Queue(Action<CommandRequests> queue)
            {
                lock (Requests) queue(Requests);
            }

            public SIComEngineProgressChangedEventArgs WaitFor(DefinitionGroup group, Func<SIComEngineProgressChangedEventArgs, bool> match)
            {
                for (int i = 0; i < 100; i++)
                {
                    lock (Reports)
                    {
                        var report = Reports.FirstOrDefault(x => x.Group == group && match(x));
                        if (report != null)
                            return report;
                    }
                    Thread.Sleep(100);
                }
                lock (Reports)
                    throw new TimeoutException("no report for " + group + ": " + string.Join("; ", Reports.Select(x => x.Group + " " + x.ResponsePackageName + " " + x.ResponseName + " " + x.Error)) + " errors: " + string.Join("; ", Errors));
            }

            public void Dispose()
            {
                Engine.CancelAsync(TaskId);
                Engine.Dispose();
                Relay.Dispose();
            }
        }

        [Fact]
        public void SettingsA()
        {
            using (var session = new Session())
            {
                var setting = session.Equipment.Settings.First(x => x.Id == 1);
                session.Queue(r =>
                {
                    r.IsEnabled = false;
                    r.SelectedSetting = setting;
                    r.IsRead = true;
                    r.Table = 1;
                    r.Add(DefinitionGroup.SettingA);
                });
                var read = session.WaitFor(DefinitionGroup.SettingA, x => x.Responses.ResponseSettingsA.Count() >= 4);
                Assert.True(false, string.Join("\n", read.Responses.ResponseSettingsA.Select(x => x.Name + " " + x.Error + " " + x.MessageError + " " + x.DataInt32 + " " + x.DataUInt32 + " " + x.DataFloat + " " + x.DataText + " " + x.DataIp)));
            }
        }
    }
}
