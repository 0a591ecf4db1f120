using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using RelaySlave;
using Xunit;

namespace Engine.Tests
{
    /// <summary>
    /// The engine started as MainWindowViewModel.DogTags() starts it: the relay stand-in serves
    /// the sample image (with each given text change), DogTags identifies it, the definitions of
    /// the given production version (or of the identified one) load, and the engine talks to the
    /// stand-in (or to port). Each test class adds the queueing its view models do.
    /// </summary>
    internal class RelaySession : IDisposable
    {
        // The engine asks again up to twice: every command waits 1 s for its reply, and on a
        // loaded machine one reply can come later than that (the program gives 0).
        private const int Retries = 2;

        public RegisterImage Image;
        public ModbusSlave Relay;
        public EquipmentData Equipment;
        public CommandRequests Requests;
        public SIComEngine Engine;
        public string TaskId = Guid.NewGuid().ToString();
        public List<SIComEngineProgressChangedEventArgs> Reports = new List<SIComEngineProgressChangedEventArgs>();
        public List<SIComEngineErrorEventArgs> Errors = new List<SIComEngineErrorEventArgs>();
        // How many tenths of a second WaitFor waits.
        public int WaitTries = 300;

        public RelaySession(int? versionId = null, int? port = null, params Tuple<string, string>[] changes)
        {
            Image = DogTagsTests.LoadImage(changes);
            Relay = DogTagsTests.StartRelay(Image);
            var identification = DogTagsTests.Identify(Relay.Port);
            Assert.True(identification.Completed.IsFinishSuccessful, string.Join(" | ", identification.Messages.Select(x => x.Message)));

            Equipment = new EquipmentData(versionId ?? identification.Completed.EquipmentVersionId.Value, identification.Completed.Equipment, identification.Completed.Model, DogTagsTests.Culture);
            Requests = new CommandRequests(Equipment);
            Engine = new SIComEngine("1234", Requests, DogTagsTests.Culture, Equipment.TimeRequest, Retries, false, null, Equipment);
            Engine.EngineError += (s, e) => { lock (Errors) Errors.Add(e); };
            Engine.ProgressChanged += e => { lock (Reports) Reports.Add((SIComEngineProgressChangedEventArgs)e); };
            Engine.IdentificationType = identification.DogTags.IdentificationType;
            Engine.StartCommunicationAsync("127.0.0.1", port ?? Relay.Port, "1", 1000, TaskId);
            Engine.WifiTypeDirty = identification.DogTags.WifiTypeDirty;
        }

        /// <summary>
        /// The first report of the group that matches; an engine error fails at once.
        /// </summary>
        public SIComEngineProgressChangedEventArgs WaitFor(DefinitionGroup group, Func<SIComEngineProgressChangedEventArgs, bool> match)
        {
            for (int i = 0; i < WaitTries; i++)
            {
                lock (Reports)
                {
                    var report = Reports.FirstOrDefault(x => x.Group == group && match(x));
                    if (report != null)
                        return report;
                }
                Assert.Empty(Errors);
                Thread.Sleep(100);
            }
            lock (Reports)
                throw new TimeoutException("no report for " + group + ": " + string.Join("; ", Reports.Select(x => x.Group + " " + x.ResponsePackageName + " " + x.ResponseName + " " + x.Error)));
        }

        public void Dispose()
        {
            Engine.CancelAsync(TaskId);
            Engine.Dispose();
            Relay.Dispose();
        }
    }
}
