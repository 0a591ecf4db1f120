using System;
using System.Linq;
using System.Threading;
using Dalnonia.SICom.App.Engine.Dto;
using Xunit;

namespace Engine.Tests
{
    /// <summary>
    /// The main monitor C and D variants (the groups MainMonitorBusinessC/DViewModel queue; C on
    /// version 1.0.0's counters, as no version declares CounterType 2; D on version 71 of SIAF.sql)
    /// and the settings F write (SettingsBusinessFViewModel, version 61 of SIAF.sql) against the
    /// relay stand-in, each asserted against the register image.
    /// </summary>
    public class VariantsTests
    {
        private class Session : RelaySession
        {
            // The settings confirm register (0x03B0) starts at 0xFFFF, so a confirm shows.
            public Session(int? versionId = null)
                : base(versionId, null, Tuple.Create("0x03B0: 0*16", "0x03B0: 0xFFFF 0*15"))
            {
                WaitTries = 150;
            }

            /// <summary>
            /// Queues the monitor's reads as MainMonitorBusinessCViewModel does (Connect), with
            /// its measure, state and counter groups (D queues MeasureB, StateB, CounterF).
            /// </summary>
            public void QueueMonitor(DefinitionGroup measure, DefinitionGroup state, DefinitionGroup counter)
            {
                lock (Requests)
                {
                    Requests.Add(DefinitionGroup.GeneralInfo);
                    Assert.True(Requests.IsAdded);
                    // The alias is read only when the map holds the view model's alias command.
                    if (Equipment.GetModbusMapCommand("Identificacion - Alias") != null)
                    {
                        Requests.Add(DefinitionGroup.GeneralInfoAlias);
                        Assert.True(Requests.IsAdded);
                    }
                    Requests.Add(DefinitionGroup.Serial);
                    Assert.True(Requests.IsAdded);
                    if (Equipment.IdentifierSettingItem != null)
                    {
                        Requests.Add(DefinitionGroup.Identifier);
                        Assert.True(Requests.IsAdded);
                    }
                    Requests.Add(measure);
                    Assert.True(Requests.IsAdded);
                    Requests.Add(state);
                    Assert.True(Requests.IsAdded);
                    Requests.IsRead = true;
                    Requests.Add(counter);
                    Assert.True(Requests.IsAdded);
                    Requests.IsRead = false;
                    Requests.IsRead = true;
                    Requests.Add(DefinitionGroup.DateTime);
                    Requests.IsRead = false;
                }
            }
        }

        [Fact]
        public void MainMonitorCReadsCountersOneByOne()
        {
            using (var session = new Session())
            {
                session.QueueMonitor(DefinitionGroup.Measure, DefinitionGroup.State, DefinitionGroup.CounterC);

                // CommandCounterRead at each counter's address (0x0180, 0x0182): 42 trips, 7.
                var counters = session.WaitFor(DefinitionGroup.CounterC, x => x.Responses.ResponseCountersC.Count(y => !y.Error && y.DataCounter != null && y.DataCounter.Counter != null) == 2).Responses.ResponseCountersC;
                Assert.Equal(42u, counters.Single(x => x.Name == "Trips").DataCounter.Counter);
                Assert.Equal(7u, counters.Single(x => x.Name == "Accumulated I2").DataCounter.Counter);
            }
        }

        /// <summary>
        /// Monitor D (version 71 of SIAF.sql): one read per measure, state and counter
        /// group at the group's address, split among its members in address order.
        /// </summary>
        [Fact]
        public void MainMonitorDReadsGroupedMeasuresStatesAndCounters()
        {
            using (var session = new Session(71))
            {
                session.QueueMonitor(DefinitionGroup.MeasureB, DefinitionGroup.StateB, DefinitionGroup.CounterF);

                // CommandMeasureGroup at 0x2300: 230, 231.
                var measures = session.WaitFor(DefinitionGroup.MeasureB, x => x.Responses.ResponseMeasuresB.Count(y => !y.Error && y.DataMeasure.Measure != null) == 2).Responses.ResponseMeasuresB;
                Assert.Equal(230f, measures.Single(x => x.Name == "Phase voltage A").DataMeasure.Measure);
                Assert.Equal(231f, measures.Single(x => x.Name == "Phase voltage B").DataMeasure.Measure);

                // CommandStateGroup at 0x2310: 0x0003, 0x0010.
                var states = session.WaitFor(DefinitionGroup.StateB, x => x.Responses.ResponseStatesB.Count(y => !y.Error && y.DataState.State != null) == 2).Responses.ResponseStatesB;
                Assert.Equal(3, states.Single(x => x.Name == "Inputs 1").DataState.State);
                Assert.Equal(0x10, states.Single(x => x.Name == "Inputs 2").DataState.State);

                // CommandCounterGroup at 0x2320: 12 openings, 11 closings.
                var counters = session.WaitFor(DefinitionGroup.CounterF, x => x.Responses.ResponseCountersF.Count(y => !y.Error && y.DataCounter != null && y.DataCounter.Counter != null) == 2).Responses.ResponseCountersF;
                Assert.Equal(12u, counters.Single(x => x.Name == "Openings").DataCounter.Counter);
                Assert.Equal(11u, counters.Single(x => x.Name == "Closings").DataCounter.Counter);
            }
        }

        /// <summary>
        /// As SettingsBusinessFViewModel sends a changed item: the table index and the write go
        /// out, with no per-item confirm (settings A confirms each item at 0x03B0).
        /// </summary>
        [Fact]
        public void SettingsFWritesAnItemWithoutItsConfirm()
        {
            using (var session = new Session(61))
            {
                var setting = session.Equipment.Settings.First(x => x.SettingItems.Any(y => y.Name == "Pickup"));
                lock (session.Requests)
                {
                    session.Requests.IsEnabled = false;
                    session.Requests.IsRead = false;
                    session.Requests.Table = setting.General ? 0 : 1;
                    session.Requests.SelectedSetting = setting;
                    session.Requests.SelectedSettingItem = setting.SettingItems.First(x => x.Name == "Pickup");
                    session.Requests.Data = 1.25f;
                    session.Requests.Add(DefinitionGroup.SettingF);
                    session.Requests.IsEnabled = true;
                    session.Requests.Add(DefinitionGroup.SettingF);
                }
                session.WaitFor(DefinitionGroup.SettingF, x => x.ResponseName.Contains(Dalnonia.SICom.Infrastructure.Resources.General.IdentifierWrite) && !x.Error);
                Thread.Sleep(1000);
                ushort[] held;
                Assert.True(session.Image.TryRead(914, 2, out held));
                Assert.Equal(new ushort[] { 0x3FA0, 0 }, held);
                Assert.True(session.Image.TryRead(944, 1, out held));
                Assert.Equal(0xFFFF, held[0]);
            }
        }
    }
}
