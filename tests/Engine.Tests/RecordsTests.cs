/*
 * Reads and deletes stored records through the engine, one test per record family and its
 * variants, against the relay's register image. Session extends RelaySession with helpers that
 * share its Requests, Reports, Errors and Image. The group Send fills request fields and queues
 * one group. The general Send clears old reports, queues under the lock and polls until enough
 * matching reports arrive. Delete sends a delete and reads the delete register back. Request
 * fields stay on Requests between sends, so each test clears the ones a read set before the next
 * send. Expected values come from the register image, timed from When.
 */
using System;
using System.Linq;
using System.Threading;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Resources;
using Xunit;

namespace Engine.Tests
{
    /// <summary>
    /// Events, fault reports, oscillography and demands read and deleted through the engine as
    /// the Events/Faults/Oscillos/DemandsBusiness view models drive it, against the relay
    /// stand-in. Each variant's version (SIAF.sql) is loaded by its Id.
    /// The stand-in serves the record that the index last written selects, so records read in turn
    /// come back distinct, as the image holds them.
    /// </summary>
    public class RecordsTests
    {
        // 2024-06-15 12:30:45 in the register image, with the milliseconds of each record.
        private static readonly DateTime When = new DateTime(2024, 6, 15, 12, 30, 45);

        /// <summary>
        /// Each test builds its own session and disposes it. Because the constructor's changes make
        /// each delete register start at 0xFFFF, reading 0 after Delete shows that the relay wrote
        /// it, which the initial image alone could not show.
        /// </summary>
        internal class Session : RelaySession
        {
            /// <summary>
            /// Identifies the relay, then loads the given production version, as DogTags() does
            /// with the identified one. Each written delete register starts at 0xFFFF.
            /// </summary>
            public Session(int versionId = 1)
                : base(versionId, null, new[] { "0x01F0", "0x0210", "0x0320", "0x0360" }.Select(x => Tuple.Create(x + ": 0*16", x + ": 0xFFFF 0*15")).ToArray())
            {
            }

            /// <summary>
            /// Queues one request as the view models do (flags set, Add, flags cleared, all under the
            /// lock) and waits for count reports of the request named last; returns the responses.
            /// </summary>
            public CommandResponses Send(DefinitionGroup group, Action<CommandRequests> set, string last, int count = 1)
            {
                // set fills the request fields, Add must queue something for the group, and
                // matching is by the response name given as last.
                return Send(r =>
                {
                    set(r);
                    r.Add(group);
                    Assert.True(r.IsAdded);
                }, x => x.ResponseName == last, count);
            }

            /// <summary>
            /// Queues under the lock with IsDelete cleared, as the view models do, and waits for count
            /// reports that match; returns the responses of the last one.
            /// </summary>
            public CommandResponses Send(Action<CommandRequests> queue, Func<SIComEngineProgressChangedEventArgs, bool> match, int count = 1)
            {
                // Reports of earlier requests are dropped first, so none of them can satisfy this
                // wait.
                lock (Reports) Reports.Clear();
                lock (Requests)
                {
                    // IsDelete is reset before queue runs, so a stale flag cannot turn a read into
                    // a delete. It is reset again after, so a delete set inside queue does not
                    // carry into later Adds.
                    Requests.IsDelete = false;
                    queue(Requests);
                    Requests.IsDelete = false;
                }
                // Polls up to 300 times at 100 ms, 30 s in all. Any matching report with an error
                // fails at once, and an engine error fails between polls. With a count of 2, the
                // wait returns once two matching reports are held and gives the last one's
                // responses.
                for (int i = 0; i < 300; i++)
                {
                    lock (Reports)
                    {
                        var reports = Reports.Where(match).ToList();
                        Assert.DoesNotContain(reports, x => x.Error);
                        if (reports.Count >= count)
                            return reports.Last().Responses;
                    }
                    Assert.Empty(Errors);
                    Thread.Sleep(100);
                }
                // The timeout message lists every report's group and response name, showing what
                // did arrive.
                throw new TimeoutException("no report: " + string.Join(" | ", Reports.Select(x => x.Group + "/" + x.ResponseName)));
            }

            /// <summary>
            /// Deletes as the view models do and checks that the relay's delete register was written.
            /// </summary>
            public void Delete(DefinitionGroup group, string requestName, int address)
            {
                // IsDelete is set inside the queue action and cleared again by Send afterwards;
                // the wait ends on the named delete response.
                Send(group, x => x.IsDelete = true, requestName);
                ushort[] value;
                // Reads one register of the served image back; 0 replaces the 0xFFFF that the
                // constructor put there.
                Assert.True(Image.TryRead(address, 1, out value));
                Assert.Equal(0, value[0]);
            }
        }

        /// <summary>
        /// Checks one decoded event: it is valid, has the expected id, and falls at When plus the
        /// given milliseconds. For example, 15000 gives 15 seconds after When.
        /// </summary>
        private static void AssertEvent(CommandResponseEvent data, ushort eventId, int millisecond)
        {
            Assert.True(data.IsCorrect, data.ErrorDescription);
            Assert.Equal(eventId, data.EventId);
            Assert.Equal(When.AddMilliseconds(millisecond), data.EventDateTime);
        }

        [Fact]
        public void EventsAReadsTheCountThenTheEventsAndDeletes()
        {
            using (var session = new Session())
            {
                // A null EventsToRequest reads only the total. The next Send passes that total, so
                // 2 events give 2 RequestEvent reports.
                var info = session.Send(DefinitionGroup.EventA, x => x.EventsToRequest = null, General.RequestTotalEvents)
                    .ResponseEventsA.Single(x => x.Name == General.RequestTotalEvents).DataEventInfo;
                Assert.Equal(2, info.TotalEvents);

                var events = session.Send(DefinitionGroup.EventA, x => x.EventsToRequest = info.TotalEvents, General.RequestEvent, 2)
                    .ResponseEventsA.Where(x => x.Name == General.RequestEvent).ToList();
                // Event positions start at 0, while the fault report positions below start at 1.
                Assert.Equal(new int?[] { 0, 1 }, events.Select(x => x.Position));
                AssertEvent(events[0].DataEvent, 1, 123);
                Assert.Equal((short)250, events[0].DataEvent.DataShort);
                AssertEvent(events[1].DataEvent, 2, 15000);

                session.Delete(DefinitionGroup.EventA, General.RequestDeleteEvents, 0x01F0);
            }
        }

        [Fact]
        public void EventsBReadsTheVersionsCapacityAndEventsGReadsListsOfEvents()
        {
            // Version 51 reads events without a count request: it reads as many as the version's
            // capacity, one report each.
            using (var session = new Session(51))
            {
                Assert.Equal(2, session.Equipment.EventsBusiness);
                int capacity = session.Equipment.ProductionEquipmentVersion.Events;
                var events = session.Send(DefinitionGroup.EventB, x => x.EventsToRequest = capacity, General.RequestEvent, capacity)
                    .ResponseEventsB.Where(x => x.Name == General.RequestEvent).ToList();
                Assert.Equal(capacity, events.Count);
                // Four ids fix the capacity at four, and the last event lies 135000 ms (2 min 15
                // s) after When.
                Assert.Equal(new ushort[] { 1, 2, 1, 2 }, events.Select(x => x.DataEvent.EventId));
                AssertEvent(events.Last().DataEvent, 2, 135000);
            }
            using (var session = new Session(52))
            {
                Assert.Equal(3, session.Equipment.EventsBusiness);
                // The total is read first, as in variant A, and the wait then takes one reply per
                // counted entry.
                var info = session.Send(DefinitionGroup.EventG, x => x.EventsToRequest = null, General.RequestTotalEvents)
                    .ResponseEventsG.Single(x => x.Name == General.RequestTotalEvents).DataEventInfo;
                var events = session.Send(DefinitionGroup.EventG, x => x.EventsToRequest = info.TotalEvents, General.RequestEvent, info.TotalEvents)
                    .ResponseEventsG.Where(x => x.Name == General.RequestEvent).ToList();
                // Each reply holds two events (0x1000).
                Assert.Equal(2 * info.TotalEvents, events.Count);
                AssertEvent(events[0].DataEvent, 1, 123);
                AssertEvent(events[1].DataEvent, 2, 15000);
                // The second and fourth events carry different DataShort values, so each reply's
                // pair is decoded on its own.
                Assert.Equal((short)100, events[1].DataEvent.DataShort);
                Assert.Equal((short)400, events[3].DataEvent.DataShort);
            }
        }

        [Fact]
        public void FaultReportsAReadsReportsTheirEventsAndDeletes()
        {
            using (var session = new Session())
            {
                var version = session.Equipment.ProductionEquipmentVersion;
                // One RequestOscilloReport arrives per fault report that the version holds.
                var reports = session.Send(DefinitionGroup.FaultReportA, x => x.FaultReports = version.FaultReports, General.RequestOscilloReport, version.FaultReports)
                    .ResponseFaultsA.Where(x => x.Name == General.RequestOscilloReport).ToList();
                Assert.Equal(new int?[] { 1, 2 }, reports.Select(x => x.Position));
                var fault = reports[0].DataFault;
                Assert.True(fault.IsCorrect, fault.ErrorDescription);
                // The first report's sample count and time (When plus 500 ms) come from the image.
                Assert.Equal(4, fault.SamplesCycles);
                Assert.Equal(When.AddMilliseconds(500), fault.OscilloDateTime);
                Assert.Equal("SIAF", fault.EquipmentIdentifier);
                // The second report's time is compared in full, milliseconds included.
                Assert.Equal(new DateTime(2024, 6, 15, 12, 35, 10, 250), reports[1].DataFault.OscilloDateTime);

                // FaultsBusinessA on selecting a report: its events.
                var events = session.Send(DefinitionGroup.FaultReportA, x => { x.FaultReport = reports[0].Position; x.FaultTotalEvents = version.FaultEvents; },
                    General.RequestFaultEvent, version.FaultEvents).ResponseFaultEventsA.Where(x => x.Name == General.RequestFaultEvent).ToList();
                Assert.Equal(version.FaultEvents, events.Count);
                AssertEvent(events[0].DataEvent, 1, 500);
                Assert.Equal(2.5f, events[0].DataEvent.DataFloat);
                // FaultReport and FaultTotalEvents stay set after the event read; clearing them
                // keeps them out of the delete queued next.
                lock (session.Requests) { session.Requests.FaultReport = null; session.Requests.FaultTotalEvents = null; }

                session.Delete(DefinitionGroup.FaultReportA, General.RequestDeleteFaults, 0x0210);
            }
        }

        [Fact]
        public void FaultReportsFAndHReadTheCountThenTheExtendedReports()
        {
            using (var session = new Session(51))
            {
                Assert.Equal(2, session.Equipment.FaultReportBusiness);
                // A null NumberFaultReports reads only the count. NumberDFR then sets both the
                // number and the reports to read.
                var number = session.Send(DefinitionGroup.FaultReportF, x => x.NumberFaultReports = null, General.RequestNumberDFR)
                    .ResponseNumberFaultsF.Single().DataNumberFaultF;
                Assert.Equal(2, number.NumberDFR);
                var report = session.Send(DefinitionGroup.FaultReportF, x => { x.NumberFaultReports = number.NumberDFR; x.FaultReports = number.NumberDFR; }, General.RequestOscilloReport, number.NumberDFR)
                    .ResponseFaultsF.First(x => x.Name == General.RequestOscilloReport).DataFaultExtendF;
                Assert.True(report.IsCorrect, report.ErrorDescription);
                Assert.Equal(40u, report.TripTime);
                Assert.Equal(2.5f, report.Measure2);
            }
            using (var session = new Session(52))
            {
                Assert.Equal(3, session.Equipment.FaultReportBusiness);
                // Variant H is read with both counts set to 2 at once, without a count request.
                var report = session.Send(DefinitionGroup.FaultReportH, x => { x.NumberFaultReports = 2; x.FaultReports = 2; }, General.RequestOscilloReport, 2)
                    .ResponseFaultsH.First(x => x.Name == General.RequestOscilloReport).DataFaultExtendH;
                Assert.True(report.IsCorrect, report.ErrorDescription);
                Assert.Equal(60u, report.ClearingTime);
                Assert.Equal((ushort)2, report.MeasureIndex2);
                Assert.Equal(2.5f, report.Measure2);
            }
        }

        /// <summary>
        /// A relay that holds no fault reports (a count of 0): the report list queues nothing.
        /// </summary>
        [Fact]
        public void FaultReportsOfACountOfZeroQueueNothing()
        {
            using (var session = new Session())
            {
                // With both counts at 0, Add queues nothing for either variant and IsAdded is
                // false; nothing is sent, so no wait follows.
                foreach (var group in new[] { DefinitionGroup.FaultReportA, DefinitionGroup.FaultReportF })
                {
                    lock (session.Requests)
                    {
                        session.Requests.NumberFaultReports = 0;
                        session.Requests.FaultReports = 0;
                        session.Requests.Add(group);
                        Assert.False(session.Requests.IsAdded);
                    }
                }
            }
        }

        [Fact]
        public void OscillographyAReadsReportsChannelsAndRowsAndDeletes()
        {
            using (var session = new Session())
            {
                int oscillos = session.Equipment.ProductionEquipmentVersion.Oscillos;
                // One report per stored oscillography, ordered by Position so that reports[0] is
                // the first.
                var reports = session.Send(DefinitionGroup.OscilloA, x => x.Oscillos = oscillos, General.RequestOscilloReport, oscillos)
                    .ResponseOscilloA.Where(x => x.Name == General.RequestOscilloReport).OrderBy(x => x.Position).ToList();
                var report = reports[0];
                var data = report.DataOscilloReport;
                Assert.True(data.IsCorrect, data.ErrorDescription);
                Assert.Equal("20240615123045500", data.FileNameDateTime);
                Assert.Equal(50, data.FrecuencyBis);
                Assert.Equal("20240615123510250", reports[1].DataOscilloReport.FileNameDateTime);
                Assert.Equal(60, reports[1].DataOscilloReport.FrecuencyBis);

                // OscilloBusinessAViewModel.TotalChannels and TotalDataRows.
                var features = session.Send(DefinitionGroup.OscilloA, x => { x.Oscillo = report.Position; x.OscilloTotalFeatures = data.AnalogChannels + data.DigialChannels; },
                    General.RequestOscilloFeature, 2).ResponseFeaturesOscilloA.Where(x => x.Name == General.RequestOscilloFeature).ToList();
                // The feature read was queued with that report's position and its analog plus
                // digital channel count, and it waited for two feature reports; the first is
                // channel Ia with scale 0.5.
                Assert.Equal("Ia", features[0].DataOscilloFeature.Channel);
                Assert.Equal(0.5f, features[0].DataOscilloFeature.Scale);
                // Cleared so the row read that follows queues no feature read.
                lock (session.Requests) session.Requests.OscilloTotalFeatures = null;

                // One row per sample, so cycles times samples per cycle; for example, 2 cycles of
                // 4 samples give 8 row reports to wait for.
                int rows = data.TotalCycles * data.SamplesCycles;
                var row = session.Send(DefinitionGroup.OscilloA, x => { x.Oscillo = report.Position; x.OscilloTotalDataRows = rows; }, General.RequestOscilloDataRow, rows)
                    .ResponseDataRowsOscilloA.Last(x => x.Name == General.RequestOscilloDataRow).DataOscilloDataRow;
                Assert.True(row.IsCorrect, row.ErrorDescription);
                // Row values decode as integers: analog channel 3 gives 103 and digital channel 0
                // gives 1.
                Assert.Equal(103, row.GetAnalogData(3));
                Assert.Equal(1, row.GetDigitalData(0));
                // Both row fields are reset before the delete, as the feature count was.
                lock (session.Requests) { session.Requests.Oscillo = null; session.Requests.OscilloTotalDataRows = null; }

                session.Delete(DefinitionGroup.OscilloA, General.RequestDeleteOscillos, 0x0320);
            }
        }

        [Fact]
        public void OscillographyBToEReadTheirRowLayoutsAndDelete()
        {
            using (var session = new Session(51))
            {
                // Each case holds the group, the first analog value of its row and the digital
                // group count that its layout decodes.
                var cases = new[]
                {
                    Tuple.Create(DefinitionGroup.OscilloB, 200, 8),
                    Tuple.Create(DefinitionGroup.OscilloC, 300, 2),
                    Tuple.Create(DefinitionGroup.OscilloD, 400, 3),
                    Tuple.Create(DefinitionGroup.OscilloE, 500, 4),
                };
                foreach (var item in cases)
                {
                    // Reads one row of report 1 for each group; Single then needs exactly one row
                    // response of that group.
                    var responses = session.Send(item.Item1, x => { x.Oscillo = 1; x.OscilloTotalDataRows = 1; }, General.RequestOscilloDataRow);
                    var row = responses.Single(x => x.Group == item.Item1 && x.Name == General.RequestOscilloDataRow).DataOscilloDataRow;
                    Assert.True(row.IsCorrect, row.ErrorDescription);
                    Assert.Equal(item.Item2, row.GetAnalogData(0));
                    Assert.Equal(item.Item3, row.DigitalGroups);
                    lock (session.Requests) { session.Requests.Oscillo = null; session.Requests.OscilloTotalDataRows = null; }
                    // The delete handlers of B to E record their own OK (Send fails on none).
                    session.Delete(item.Item1, General.RequestDeleteOscillos, 0x0320);
                }
            }
        }

        [Fact]
        public void OscillographyFAndGReadTheCountSixteenBitReportsAndRows()
        {
            using (var session = new Session(52))
            {
                Assert.Equal(6, session.Equipment.OscilloBusiness);
                int oscillos = session.Equipment.ProductionEquipmentVersion.Oscillos;
                // Variant F reads its count as the fault reports do, through a null
                // NumberFaultReports and the same count response.
                var number = session.Send(DefinitionGroup.OscilloF, x => x.NumberFaultReports = null, General.RequestNumberDFR)
                    .ResponseNumberFaultsF.Single().DataNumberFaultF;
                Assert.Equal(2, number.NumberDFR);
                // NumberFaultReports and Oscillos both take the version's oscillography capacity.
                var report = session.Send(DefinitionGroup.OscilloF, x => { x.NumberFaultReports = oscillos; x.Oscillos = oscillos; }, General.RequestOscilloReport, oscillos)
                    .ResponseOscilloF.First(x => x.Name == General.RequestOscilloReport).DataOscilloReport;
                Assert.True(report.IsCorrect, report.ErrorDescription);
                Assert.Equal(4, report.SamplesCycles);
                Assert.Equal("SIAF", report.EquipmentIdentifier);

                var row = session.Send(DefinitionGroup.OscilloF, x => { x.Oscillo = 1; x.OscilloTotalDataRows = 1; }, General.RequestOscilloDataRow)
                    .ResponseDataRowsOscilloF.Single(x => x.Name == General.RequestOscilloDataRow).DataOscilloDataRowF;
                Assert.True(row.IsCorrect, row.ErrorDescription);
                Assert.Equal(609, row.GetAnalogData(9));
                Assert.Equal(1u, row.GetDigitalData(0));
                // NumberFaultReports is reset too, since the G read sets it again itself.
                lock (session.Requests) { session.Requests.Oscillo = null; session.Requests.OscilloTotalDataRows = null; session.Requests.NumberFaultReports = null; }

                // OscilloBusinessGViewModel.TotalDataRows: four samples a row.
                var rows = session.Send(DefinitionGroup.OscilloG, x => { x.NumberFaultReports = oscillos; x.Oscillo = 1; x.OscilloTotalDataRows = (report.TotalCycles * report.SamplesCycles + 3) / 4; }, General.RequestOscilloDataRow)
                    .ResponseDataRowsOscilloG.Where(x => x.Name == General.RequestOscilloDataRow).ToList();
                // The G read asked for (cycles × samples + 3) / 4 rows, four samples a row rounded
                // up. For example, 2 cycles of 4 samples give 11 / 4 = 2 rows, numbered 1 and 2.
                Assert.Equal(new[] { 1, 2 }, rows.Select(x => x.DataOscilloDataRowF.Row));
                Assert.Equal(719, rows[1].DataOscilloDataRowF.GetAnalogData(9));
            }
        }

        [Fact]
        public void DemandsAReadsAndDeletesAndDemandsGReadsGroupsOfDemands()
        {
            using (var session = new Session())
            {
                int demands = session.Equipment.ProductionEquipmentVersion.Demands;
                // One RequestDemand report arrives per demand the version holds, each with its own
                // time and first associated measure.
                var list = session.Send(DefinitionGroup.DemandA, x => x.DemandsToRequest = demands, General.RequestDemand, demands)
                    .ResponseDemandsA.Where(x => x.Name == General.RequestDemand).ToList();
                Assert.Equal(demands, list.Count);
                Assert.True(list[0].DataDemand.IsCorrect, list[0].DataDemand.ErrorDescription);
                Assert.Equal(new DateTime(2024, 6, 15, 12, 30, 0), list[0].DataDemand.DemandDateTime);
                Assert.Equal(230f, list[0].DataDemand.MeasureAsociated1);
                Assert.Equal(new DateTime(2024, 6, 15, 12, 45, 0), list[1].DataDemand.DemandDateTime);
                Assert.Equal(50f, list[1].DataDemand.MeasureAsociated1);
                // Cleared before the delete so that it does not queue another demand read.
                lock (session.Requests) session.Requests.DemandsToRequest = null;

                session.Delete(DefinitionGroup.DemandA, General.RequestDeleteDemands, 0x0360);
            }
            using (var session = new Session(52))
            {
                var version = session.Equipment.ProductionEquipmentVersion;
                Assert.Equal(4, session.Equipment.DemandBusiness);
                // Variant G asks for groups, not demands: the version's demands divided by demands
                // per group. For example, 8 divided by 4 gives 2 requests.
                int groups = version.Demands / version.DemandsInGroup.Value;
                var list = session.Send(DefinitionGroup.DemandG, x => x.DemandsToRequest = groups, General.RequestDemand, groups)
                    .ResponseDemandsG.Where(x => x.Name == General.RequestDemand).ToList();
                // Each group reply yields several demands, so the list still holds the version's
                // full demand count.
                Assert.Equal(version.Demands, list.Count);
                Assert.Equal(new DateTime(2024, 6, 15, 12, 45, 0), list[1].DataDemand.DemandDateTime);
                Assert.Equal(50f, list[1].DataDemand.MeasureAsociated1);
            }
        }
    }
}
