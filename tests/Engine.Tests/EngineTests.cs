/*
 * Runs the engine against the relay through RelaySession and checks what it reports for each
 * request group. Requests are queued on session.Requests under its lock, with IsRead and other
 * fields set before Add and reset after, because the object keeps them between Adds. WaitFor then
 * blocks until a report of the group meets a predicate. The tests cover monitoring and disconnect,
 * writing the date and time, writing counters in three variants, a model without counters, a
 * maneuver, and errors from a relay that never answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Xunit;

namespace Engine.Tests
{
    /// <summary>
    /// The engine started as MainWindowViewModel.DogTags() starts it, against the relay stand-in:
    /// monitor, states, date and time, counter, maneuver, stop.
    /// </summary>
    public class EngineTests
    {
        [Fact]
        public void MonitorsTheRelay()
        {
            using (var session = new RelaySession())
            {
                // The whole batch is queued under one lock. IsRead is true only around the
                // CounterB and DateTime Adds and is reset afterwards, so it does not reach later
                // Adds.
                lock (session.Requests)
                {
                    session.Requests.Add(DefinitionGroup.GeneralInfo);
                    // IsAdded tells whether the last Add queued anything; the test of a model
                    // without counters relies on it being false.
                    Assert.True(session.Requests.IsAdded);
                    session.Requests.Add(DefinitionGroup.Measure);
                    session.Requests.Add(DefinitionGroup.State);
                    session.Requests.IsRead = true;
                    session.Requests.Add(DefinitionGroup.CounterB);
                    session.Requests.Add(DefinitionGroup.DateTime);
                    session.Requests.IsRead = false;
                }

                var info = session.WaitFor(DefinitionGroup.GeneralInfo, x => !x.Error).Responses.ResponseGeneralInfo.First().DataGeneralInfo;
                Assert.Equal("SIAFA1", info.EquipmentName);
                Assert.Equal("1.00", info.FirstVersion);

                var measure = session.WaitFor(DefinitionGroup.Measure, x => !x.Error).Responses.ResponseMeasures.First().DataMeasure;
                Assert.NotNull(measure.Measure);

                // The wait accepts only a DateTime report whose response carries an equipment
                // date, not just any report of the group.
                var time = session.WaitFor(DefinitionGroup.DateTime, x => x.Responses.ResponseDateTime.Any(y => y.DataDateTime != null && y.DataDateTime.EquipmentDateTime != null));
                Assert.NotNull(time);

                // States: the states view, opened after the monitor's first poll, shows the
                // current states at once, though the engine reports only changes.
                session.WaitFor(DefinitionGroup.State, x => !x.Error);
                // Built only after a State report has arrived, so its tree must fill from the
                // states already held. The loop polls up to 50 times at 100 ms, five seconds in
                // all.
                var states = new Dalnonia.SICom.Presentation.ViewModel.StatesViewModel(new Dalnonia.SICom.Presentation.Core.RibbonStatus(), session.Equipment, session.Engine);
                for (int i = 0; i < 50 && states.Nodes[0].Children.Count == 0; i++) Thread.Sleep(100);
                Assert.NotEmpty(states.Nodes[0].Children);

                // Disconnect: the monitor polls the relay until CancelAsync, then asks it
                // nothing more; a request already on its way may still come in the first waits.
                var log = new StringWriter();
                // Synchronized serializes the relay's writes to the log, and length also locks on
                // that writer before it reads.
                var asked = TextWriter.Synchronized(log);
                session.Relay.Log = asked;
                Func<int> length = () => { lock (asked) return log.ToString().Length; };
                // Waits two request periods plus one second; with a TimeRequest of 500 ms this is
                // 2 s, enough for polls to reach the log before the check that something was
                // asked.
                Thread.Sleep(2 * session.Equipment.TimeRequest + 1000);
                Assert.NotEqual(0, length());
                session.Engine.CancelAsync(session.TaskId);
                // Starts at -1 so the loop runs at least once. It waits up to three more periods
                // until the length stops changing between two reads, and the final assertion then
                // requires no further growth, so polling has stopped.
                int requests = -1;
                for (int i = 0; i < 3 && requests != length(); i++)
                {
                    requests = length();
                    Thread.Sleep(2 * session.Equipment.TimeRequest + 1000);
                }
                Assert.Equal(requests, length());
            }
        }

        [Fact]
        public void WritesTheDateTime()
        {
            using (var session = new RelaySession())
            {
                // A whole-second value, so the read-back can be compared by equality.
                var when = new DateTime(2021, 3, 4, 5, 6, 7);
                lock (session.Requests)
                {
                    // With IsRead false, CustomDateTime is queued as a write; the wait keys on the
                    // write-date package name.
                    session.Requests.IsRead = false;
                    session.Requests.CustomDateTime = when;
                    session.Requests.Add(DefinitionGroup.DateTime);
                }
                session.WaitFor(DefinitionGroup.DateTime, x => !x.Error && x.ResponsePackageName == Dalnonia.SICom.Infrastructure.Resources.General.IdentifierPackageWriteDateTime);

                lock (session.Requests)
                {
                    session.Requests.IsRead = true;
                    session.Requests.Add(DefinitionGroup.DateTime);
                    session.Requests.IsRead = false;
                }
                // The read is queued only after the write is confirmed, and the wait accepts only
                // a report whose equipment date equals the written value.
                var read = session.WaitFor(DefinitionGroup.DateTime, x => x.Responses.ResponseDateTime.Any(y => y.DataDateTime != null && y.DataDateTime.EquipmentDateTime == when));
                Assert.NotNull(read);

            }
        }

        /// <summary>
        /// As CountersWindowViewModel writes one counter in the group SetCounters opens for the
        /// model's CountersBusiness (1 B, 2 C, 3 and 4 F), read back through the group that
        /// model's main monitor polls (B, C, D). No SIAF version declares code 2: its group runs
        /// on version 1.0.0's counters.
        /// </summary>
        [Theory]
        [InlineData(null, DefinitionGroup.CounterB)]
        [InlineData(null, DefinitionGroup.CounterC)]
        [InlineData(71, DefinitionGroup.CounterF)]
        public void WritesACounter(int? versionId, DefinitionGroup group)
        {
            using (var session = new RelaySession(versionId))
            {
                // Picks the response list for the group under test (B, C or otherwise F) and keeps
                // only responses that carry counter data.
                Func<SIComEngineProgressChangedEventArgs, IEnumerable<CommandResponse>> counters = x =>
                    (group == DefinitionGroup.CounterB ? x.Responses.ResponseCountersB : group == DefinitionGroup.CounterC ? x.Responses.ResponseCountersC : x.Responses.ResponseCountersF).Where(y => y.DataCounter != null);
                // The window builds its list from the first report: a counter shows its value, not "-".
                string first = null;
                // first is set only once, from the first report of the group, to its first
                // counter's text.
                session.Engine.ProgressChanged += e => { var report = (SIComEngineProgressChangedEventArgs)e; if (report.Group == group && first == null) first = counters(report).Select(y => y.DataCounter.CounterText).FirstOrDefault(); };
                lock (session.Requests)
                {
                    session.Requests.IsRead = true;
                    session.Requests.Add(group);
                    Assert.True(session.Requests.IsAdded);
                    session.Requests.IsRead = false;
                }
                // The window leaves its progress state once it holds as many counters as the model lists.
                var shown = counters(session.WaitFor(group, x => counters(x).Count(y => y.Name != Dalnonia.SICom.Infrastructure.Resources.General.RequestCounterIndex) == session.Equipment.Counters.Count)).First(y => y.DataCounter.Counter != null);
                Assert.NotEqual("-", first);
                var counter = session.Equipment.Counters.First(x => x.Name == shown.Name);
                lock (session.Requests)
                {
                    // With IsRead false and SelectedCounter and Data set, the same group queues a
                    // write of 1234 to that counter.
                    session.Requests.IsRead = false;
                    session.Requests.SelectedCounter = counter;
                    session.Requests.Data = 1234u;
                    session.Requests.Add(group);
                    Assert.True(session.Requests.IsAdded);
                }
                // A later report of the group must show 1234 under that counter's name.
                session.WaitFor(group, x => counters(x).Any(y => y.Name == counter.Name && y.DataCounter.Counter == 1234));
            }
        }

        /// <summary>
        /// A model that lists no counters: the main monitors' counter reads queue nothing.
        /// </summary>
        [Fact]
        public void ReadingCountersOfAModelWithoutCountersQueuesNothing()
        {
            using (var session = new RelaySession(71))
            {
                // Both the counters and their groups are emptied, so Add leaves IsAdded false for
                // every variant.
                session.Equipment.Counters.Clear();
                session.Equipment.CountersGroup.Clear();
                foreach (var group in new[] { DefinitionGroup.CounterB, DefinitionGroup.CounterC, DefinitionGroup.CounterF })
                {
                    lock (session.Requests)
                    {
                        session.Requests.IsRead = true;
                        session.Requests.Add(group);
                        Assert.False(session.Requests.IsAdded);
                        session.Requests.IsRead = false;
                    }
                }
            }
        }

        [Fact]
        public void SendsAManeuver()
        {
            using (var session = new RelaySession())
            {
                // As ManeuverWindowViewModel sends one.
                lock (session.Requests)
                {
                    // Uses the first maneuver's key; Add's result must be 2, and the wait ends on
                    // the confirm response.
                    session.Requests.Maneuver = session.Equipment.Maneuvers.First().Key;
                    Assert.Equal(2, session.Requests.Add(DefinitionGroup.Maneuver));
                }
                var maneuver = session.WaitFor(DefinitionGroup.Maneuver, x => x.ResponseName == Dalnonia.SICom.Infrastructure.Resources.General.RequestConfirmManeuver);
                Assert.False(maneuver.Error);
            }
        }

        [Fact]
        public void ARelayThatStopsAnsweringRaisesEngineError()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // The named port argument leaves the version at its default; the engine connects
                // to a listener that never answers.
                using (var session = new RelaySession(port: ((IPEndPoint)listener.LocalEndpoint).Port))
                {
                    // Polls up to 100 times at 100 ms, ten seconds in all, for the first engine
                    // error.
                    for (int i = 0; i < 100 && session.Errors.Count == 0; i++)
                        Thread.Sleep(100);
                    Assert.NotEmpty(session.Errors);
                }
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
