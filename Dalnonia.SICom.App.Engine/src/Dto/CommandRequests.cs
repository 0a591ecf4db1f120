/*
 * Builds and holds a queue of command request packages for one piece of equipment, one
 * CommandRequestPackageCollection per entry, each tagged with a DefinitionGroup. A caller sets the
 * selection, flag and count properties, then calls Add with a group. Add sends the call to a
 * private builder, and that builder reads the shared state to choose a read, write, delete,
 * update, re-enable or confirmation path. Most builders first look up an earlier package by name
 * or by group, then remove it, update it in place or re-enable it, so each step usually keeps a
 * single live package. Staged reads of events, faults, oscillography and configuration depend on
 * the caller filling in counts learned from earlier replies before the next Add. Stop, Delete and
 * Clean act on every package of a group, and the public hybrid and configuration methods queue
 * packages directly without going through Add.
 */
namespace Dalnonia.SICom.App.Engine.Dto
{
    #region Using

    using System;
    using System.Linq;
    using System.Collections.Generic;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Resources;

    #endregion

    /// <summary>
    /// Queue of command request packages, one CommandRequestPackageCollection per entry, tagged
    /// with a DefinitionGroup and usually a Name. Callers set the selection and flag properties
    /// first, then call Add(group). The private builders read that state to decide whether to read,
    /// write, delete or update.
    /// </summary>
    public class CommandRequests : List<CommandRequestPackageCollection>
    {
        /// <summary>
        /// Every package is built against this equipment data. It is set once in the constructor
        /// and never replaced.
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Protocol map selection and position handed to the IEC 104 counter builders. Each 104,
        /// 103 and DNP3 pair below is read only by its own builder, so a caller must set the pair
        /// that matches the group it adds.
        /// </summary>
        public ProtocolSetting ProtocolSettingCounter104;
        /// <summary>
        /// Position handed to the 104 counter write and update builders. The counter read path
        /// takes only ProtocolSettingCounter104, so this value has no effect on a read.
        /// </summary>
        public int PositionCounter104;
        /// <summary>
        /// Selection used on all three paths of the 104 maneuver builder: the read, the first write
        /// and later updates.
        /// </summary>
        public ProtocolSetting ProtocolSettingManeuver104;
        /// <summary>
        /// Position used only when a 104 maneuver package is created or updated. The read ignores
        /// it.
        /// </summary>
        public int PositionManeuver104;
        /// <summary>
        /// Selection used on all three paths of the 104 measure builder.
        /// </summary>
        public ProtocolSetting ProtocolSettingMeasure104;
        /// <summary>
        /// Position used only when a 104 measure package is created or updated.
        /// </summary>
        public int PositionMeasure104;
        /// <summary>
        /// Selection used on all three paths of the 104 state builder.
        /// </summary>
        public ProtocolSetting ProtocolSettingState104;
        /// <summary>
        /// Position used only when a 104 state package is created or updated.
        /// </summary>
        public int PositionState104;
        /// <summary>
        /// Selection read by the IEC 103 builder on its read, first write and update paths.
        /// </summary>
        public ProtocolSetting ProtocolSetting103;
        /// <summary>
        /// Position passed only to the 103 write and update calls. The 103 read takes the selection
        /// alone.
        /// </summary>
        public int Position103;
        /// <summary>
        /// Shared by the DNP3 A and DNP3 B measure builders, so one value covers both variants.
        /// </summary>
        public ProtocolSetting ProtocolSettingMeasureDNP3;
        /// <summary>
        /// Position for DNP3 A and B measure writes and updates. Both measure read paths take only
        /// the selection, so this value does not affect a read.
        /// </summary>
        public int PositionMeasureDNP3;
        /// <summary>
        /// Shared by the DNP3 A and DNP3 B state builders.
        /// </summary>
        public ProtocolSetting ProtocolSettingStateDNP3;
        /// <summary>
        /// Position for DNP3 A and B state writes and updates. As with measures, the state reads
        /// ignore it.
        /// </summary>
        public int PositionStateDNP3;

        /// <summary>
        /// Takes the equipment data that every builder and every package constructor in this class
        /// uses. The constructor does no null check, so a null value only fails later, inside a
        /// builder or in the hybrid and general read loops that walk its ConfigurationsAtom.
        /// </summary>
        public CommandRequests(EquipmentData equipmentData)
        {
            // Stored in a private field that no member assigns again, so all packages in one queue
            // refer to the same equipment data.
            _EquipmentData = equipmentData;
            // Starts false so that write builders create or update packages instead of building
            // confirmation packages until a caller asks for one.
            IsConfirm = false;
        }

        #region Properties

        /// <summary>
        /// Selects the read branch in builders that handle both read and write. When it is false
        /// they take the write, update or hybrid-skip path.
        /// </summary>
        public Boolean IsRead { get; set; }

        /// <summary>
        /// Value to write, passed unchanged to the write and update builders and to the
        /// confirmation builder.
        /// </summary>
        public Object Data { get; set; }

        /// <summary>
        /// In the setting and curve builders, when true only an existing write package is
        /// re-enabled and nothing new is built. This check comes before IsRead.
        /// </summary>
        public Boolean IsEnabled { get; set; }

        /// <summary>
        /// Result of the last bool-returning builder. Builders that return a request count leave it
        /// unchanged, so it can still hold a stale value after those groups.
        /// </summary>
        public Boolean IsAdded { get; private set; }

        /// <summary>
        /// Chooses the delete builder over the read builder for event, fault, oscillography and
        /// demand groups.
        /// </summary>
        public Boolean IsDelete { get; set; }

        /// <summary>
        /// Passed to the Update... configuration builders. In AddSettingConfigurationsA it replaces
        /// the whole read/write path with a confirmation package.
        /// </summary>
        public Boolean IsConfirm { get; set; }

        /// <summary>
        /// State passed to the state simulation builder and to the state configuration write and
        /// update builders. The state read path does not use it.
        /// </summary>
        public State SelectedState { get; set; }

        /// <summary>
        /// Logic item passed to the logic configuration A and B writes and updates. Logic reads
        /// ignore it.
        /// </summary>
        public ConfigurationAtomItem SelectedLogic { get; set; }

        /// <summary>
        /// Channel passed only to the channel configuration write and update calls.
        /// </summary>
        public Channel SelectedChannel { get; set; }

        /// <summary>
        /// Input passed only to the input configuration write and update calls.
        /// </summary>
        public Input SelectedInput { get; set; }

        public ProtocolSetting SelectedProtocol { get; set; }

        /// <summary>
        /// Measure used by two builders: the measure simulation builder and the measure
        /// configuration write and update paths.
        /// </summary>
        public Measure SelectedMeasure { get; set; }

        /// <summary>
        /// Button passed only to the button configuration write and update calls.
        /// </summary>
        public HMIButton SelectedButton { get; set; }

        /// <summary>
        /// Maneuver item passed to the ConfigurationManeuverA write and update calls, which
        /// AddConfigurationTimeA makes.
        /// </summary>
        public Maneuver SelectedManeuver { get; set; }

        /// <summary>
        /// Its Name does two jobs on the write path. It is the name given to the new counter write
        /// package, and it is part of the key used to find the earlier write that gets removed.
        /// </summary>
        public Counter SelectedCounter { get; set; }

        /// <summary>
        /// The setting and curve builders build their package names from this setting's Name
        /// (groups A and F and curves) or from its NameTranslated (groups G and H). A read or a
        /// first write builds that name before the package builder runs, so those paths need a
        /// value here.
        /// </summary>
        public Setting SelectedSetting { get; set; }

        /// <summary>
        /// Item handed to setting writes, setting updates and setting configuration writes. Setting
        /// reads and setting configuration reads do not use it.
        /// </summary>
        public SettingItem SelectedSettingItem { get; set; }

        /// <summary>
        /// Table number. It is the first part of setting and curve package names, for example table
        /// 2 gives "2" + separator + write marker + separator + setting name.
        /// </summary>
        public Int32 Table { get; set; }

        /// <summary>
        /// Read only by the setting configuration builder, where it sits between the marker and the
        /// table in every name. For example, group 1 with table 3 gives read marker + separator +
        /// "1" + separator + "3".
        /// </summary>
        public Int32 SettingGroup { get; set; }

        /// <summary>
        /// Must hold a value whenever ConfigurationInit does, and always for configuration writes.
        /// The builders read .Value and cast it to int, so an unset value throws and a value above
        /// Int32.MaxValue wraps to a negative number.
        /// </summary>
        public UInt32? ConfigurationSize { get; set; }

        /// <summary>
        /// Null means the configuration start has not been learned yet, so a read queues the init
        /// package first. Once set, the block read or write uses it.
        /// </summary>
        public UInt32? ConfigurationInit { get; set; }

        /// <summary>
        /// Bytes handed to the configuration A to E write paths, together with ConfigurationSize
        /// and ConfigurationInit. The read and init steps do not use it.
        /// </summary>
        public Byte[] StreamConfiguration { get; set; }

        /// <summary>
        /// Null makes event groups A and G queue the init package. A value queues a read of that
        /// many events. EventB reads .Value directly, so it must be set before EventB is added.
        /// </summary>
        public Int32? EventsToRequest { get; set; }

        /// <summary>
        /// Null makes fault groups F, G, H and J and oscillography groups F and G ask for the fault
        /// report count first. That step must come before report or event reads.
        /// </summary>
        public Int32? NumberFaultReports { get; set; }

        /// <summary>
        /// Count of fault reports passed to the report list builders. It is used only while
        /// FaultReport is null.
        /// </summary>
        public Int32 FaultReports { get; set; }

        /// <summary>
        /// Null means list the reports. A value selects one report whose events are read, and
        /// FaultTotalEvents must be set then too.
        /// </summary>
        public int? FaultReport { get; set; }

        /// <summary>
        /// Number of events to read for the selected report. Every fault events step reads .Value
        /// on it, so it must be set whenever FaultReport is set.
        /// </summary>
        public int? FaultTotalEvents { get; set; }

        /// <summary>
        /// Count of oscillography records passed to the list builders. It is used only while
        /// Oscillo is null.
        /// </summary>
        public Int32 Oscillos { get; set; }

        /// <summary>
        /// Once Oscillo is set, a non-null value here with OscilloTotalDataRows null selects the
        /// features step. Any other combination falls to the data rows step, which reads
        /// OscilloTotalDataRows.Value.
        /// </summary>
        public Int32? OscilloTotalFeatures { get; set; }

        /// <summary>
        /// Null selects the record list step. A value is the record number passed to the features
        /// and data rows steps of every oscillography group.
        /// </summary>
        public int? Oscillo { get; set; }

        /// <summary>
        /// Row count for the data rows step. Any non-null value here also stops the features step
        /// from being chosen, even when OscilloTotalFeatures is set.
        /// </summary>
        public int? OscilloTotalDataRows { get; set; }

        /// <summary>
        /// Demand groups A and F read .Value without checking, so it must be set. Group G simply
        /// queues nothing while it is null.
        /// </summary>
        public Int32? DemandsToRequest { get; set; }

        /// <summary>
        /// Maneuver number passed straight to the maneuver package builder.
        /// </summary>
        public Int32 Maneuver { get; set; }

        /// <summary>
        /// Passed to the date and time write builder. It may be null.
        /// </summary>
        public DateTime? CustomDateTime { get; set; }

        /// <summary>
        /// Command name used only by the setting configuration confirmation package.
        /// </summary>
        public String CommandName { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Dispatches one group to its builder and returns the request count for builders that give
        /// one. Groups whose builder returns bool return 0; those callers should check IsAdded
        /// instead. A group with no case does nothing and returns 0.
        /// </summary>
        public Int32 Add(DefinitionGroup group)
        {
            // Only builders that return a count assign this. So a 0 from Add for a bool-returning
            // or void group says nothing about whether a package was queued.
            Int32 requests = 0;
            // The switch is keyed on the group value alone. The flag properties are read inside
            // each builder, except IsDelete, which is tested right here for event, fault,
            // oscillography and demand groups.
            switch (group)
            {
                // General info, alias and serial requests each queue a new package on every call
                // and report the result through IsAdded.
                case DefinitionGroup.GeneralInfo:
                    AddGeneralInfo();
                    break;
                case DefinitionGroup.GeneralInfoAlias:
                    AddGeneralInfoAlias();
                    break;
                case DefinitionGroup.Serial:
                    AddSerial();
                    break;
                case DefinitionGroup.Identifier:
                    AddIdentifier();
                    break;
                // Measure and State reads queue a new package on every call, because these
                // builders never remove an earlier one.
                case DefinitionGroup.Measure:
                    AddMeasures();
                    break;
                case DefinitionGroup.MeasureB:
                    AddMeasuresB();
                    break;
                case DefinitionGroup.State:
                    AddStatesA();
                    break;
                case DefinitionGroup.StateB:
                    AddStatesB();
                    break;
                // For counter groups only IsRead chooses the path. IsDelete and IsEnabled are not
                // read, so a delete flag left set by an earlier call has no effect here.
                case DefinitionGroup.CounterB:
                    AddCountersB();
                    break;
                case DefinitionGroup.CounterC:
                    AddCountersC();
                    break;
                case DefinitionGroup.CounterF:
                    AddCountersF();
                    break;
                // IsDelete is a plain property that keeps its value between calls. If it is left
                // true after a delete, the next Add for any of these groups queues another delete
                // instead of a read.
                case DefinitionGroup.EventA:
                    if (IsDelete)
                        AddDeleteEventsA();
                    else
                        AddReadEventsA();
                    break;
                case DefinitionGroup.EventB:
                    if (IsDelete)
                        AddDeleteEventsB();
                    else
                        AddReadEventsB();
                    break;
                // Unlike EventA, the read side of EventG uses its own G builders for both the init
                // step and the events step.
                case DefinitionGroup.EventG:
                    // EventG delete goes through AddDeleteEventsF, which tags the package as
                    // EventG.
                    if (IsDelete)
                        AddDeleteEventsF();
                    else
                        AddReadEventsG();
                    break;
                // FaultReportA, F and H report their result through IsAdded. G and J give request
                // counts instead, which this switch returns.
                case DefinitionGroup.FaultReportA:
                    if (IsDelete)
                        AddDeleteFaultsA();
                    else
                        AddReadFaultReportA();
                    break;
                case DefinitionGroup.FaultReportF:
                    if (IsDelete)
                        AddDeleteFaultsF();
                    else
                        AddReadFaultReportF();
                    break;
                // Both the G delete and the staged G read return counts. The delete is tagged with
                // a separate FaultReportDeleteG group, not FaultReportG.
                case DefinitionGroup.FaultReportG:
                    if (IsDelete)
                        requests = AddDeleteFaultsG();
                    else
                        requests = AddReadFaultReportG();
                    break;

                case DefinitionGroup.FaultReportH:
                    if (IsDelete)
                        AddDeleteFaultsH();
                    else
                        AddReadFaultReportH();
                    break;

                // J follows G: its delete is tagged FaultReportDeleteJ and its read returns the
                // count of whichever step ran.
                case DefinitionGroup.FaultReportJ:
                    if (IsDelete)
                        requests = AddDeleteFaultsJ();
                    else
                        requests = AddReadFaultReportJ();
                    break;

                // Oscillography groups A to E start at the record list step. F and G first require
                // NumberFaultReports to be set.
                case DefinitionGroup.OscilloA:
                    if (IsDelete)
                        AddDeleteOscilloA();
                    else
                        AddReadOscilloA();
                    break;
                case DefinitionGroup.OscilloB:
                    if (IsDelete)
                        AddDeleteOscilloB();
                    else
                        AddReadOscilloB();
                    break;
                case DefinitionGroup.OscilloC:
                    if (IsDelete)
                        AddDeleteOscilloC();
                    else
                        AddReadOscilloC();
                    break;
                case DefinitionGroup.OscilloD:
                    if (IsDelete)
                        AddDeleteOscilloD();
                    else
                        AddReadOscilloD();
                    break;
                case DefinitionGroup.OscilloE:
                    if (IsDelete)
                        AddDeleteOscilloE();
                    else
                        AddReadOscilloE();
                    break;
                case DefinitionGroup.OscilloF:
                    if (IsDelete)
                        AddDeleteOscilloF();
                    else
                        AddReadOscilloF();
                    break;
                case DefinitionGroup.OscilloG:
                    if (IsDelete)
                        AddDeleteOscilloG();
                    else
                        AddReadOscilloG();
                    break;
                // All three demand groups share the same read and delete package names, so an Add
                // for one can replace a package queued by another.
                case DefinitionGroup.DemandA:
                    if (IsDelete)
                        AddDeleteDemandA();
                    else
                        AddReadDemandA();
                    break;
                case DefinitionGroup.DemandF:
                    if (IsDelete)
                        AddDeleteDemandF();
                    else
                        AddReadDemandF();
                    break;
                case DefinitionGroup.DemandG:
                    if (IsDelete)
                        AddDeleteDemandG();
                    else
                        AddReadDemandG();
                    break;
                // The setting builders return a count from their read path, but these four cases
                // drop it. So SettingA, F, G and H always make Add return 0.
                case DefinitionGroup.SettingA:
                    AddSetting();
                    break;
                case DefinitionGroup.SettingF:
                    AddSettingF();
                    break;
                case DefinitionGroup.SettingG:
                    AddSettingG();
                    break;
                case DefinitionGroup.SettingH:
                    AddSettingH();
                    break;
                // Configuration A to E return the count of the step they queued: init (with or
                // without a memory read), block read or block write.
                case DefinitionGroup.ConfigurationA:
                    requests = AddConfigurationA();
                    break;
                case DefinitionGroup.ConfigurationB:
                    requests = AddConfigurationB();
                    break;
                case DefinitionGroup.ConfigurationC:
                    requests = AddConfigurationC();
                    break;
                case DefinitionGroup.ConfigurationD:
                    requests = AddConfigurationD();
                    break;
                case DefinitionGroup.ConfigurationE:
                    requests = AddConfigurationE();
                    break;
                // Both group values run the general read loop. On a write they queue nothing and
                // return 0.
                case DefinitionGroup.ConfigurationF:
                case DefinitionGroup.ReadConfigurationGeneralF:
                    requests = AddConfigurationF();
                    break;

                // Both hybrid groups go to the same builder. It only queues packages on a read, so
                // a write returns 0.
                case DefinitionGroup.ConfigurationF_Access:
                    // AddPackageHybrid is public, so the same loop can also be run without going
                    // through Add.
                    requests = AddPackageHybrid();
                    break;
                case DefinitionGroup.ConfigurationFHMISetup:
                    requests = AddPackageHybrid();
                    break;
                // Date and time report through IsAdded. IsRead picks the read or write package.
                case DefinitionGroup.DateTime:
                    AddDateTime();
                    break;
                // The maneuver package is queued even when its count is 0, so this return value is
                // not a queued-or-not signal.
                case DefinitionGroup.Maneuver:
                    requests = AddManeuver();
                    break;
                // Reset reports through IsAdded and keeps a single reset package queued.
                case DefinitionGroup.ResetA:
                    AddResetA();
                    break;
                // Both curve groups share one builder, and that builder always tags and searches
                // its packages as CurveHelpASetting, whichever group came in.
                case DefinitionGroup.CurveHelpASetting:
                    // The curve builder's read count is dropped here, as for the setting cases, so
                    // curve groups make Add return 0.
                    AddCurveHelpSetting();
                    break;
                case DefinitionGroup.CurveHelpBSetting:
                    AddCurveHelpSetting();
                    break;
                // The configuration-item builders from here on return the count from whichever
                // read, write or update call they made.
                case DefinitionGroup.ConfigurationStateA:
                    requests = AddStateConfigurationsA();
                    break;
                case DefinitionGroup.ConfigurationChannelA:
                    requests = AddChannelConfigurationsA();
                    break;
                case DefinitionGroup.ConfigurationMeasureA:
                    requests = AddMeasureConfigurationsA();
                    break;
                case DefinitionGroup.ConfigurationInputA:
                    requests = AddInputConfigurationsA();
                    break;
                // Each protocol case reads only its own selection and position field pair. Values
                // set for another protocol or kind are ignored.
                case DefinitionGroup.ConfigurationProtocol104ACounter:
                    requests = AddConfigurationProtocol104ACounter();
                    break;
                case DefinitionGroup.ConfigurationProtocol104AManeuver:
                    requests = AddConfigurationProtocol104AManeuver();
                    break;
                case DefinitionGroup.ConfigurationProtocol104AMeasure:
                    requests = AddConfigurationProtocol104AMeasure();
                    break;
                case DefinitionGroup.ConfigurationProtocol104AState:
                    requests = AddConfigurationProtocol104AState();
                    break;
                case DefinitionGroup.ConfigurationProtocol103A:
                    requests = AddConfigurationProtocol103A();
                    break;
                case DefinitionGroup.ConfigurationProtocolDNP3AMeasure:
                    requests = AddConfigurationProtocolDNP3AMeasure();
                    break;
                case DefinitionGroup.ConfigurationProtocolDNP3AState:
                    requests = AddConfigurationProtocolDNP3AState();
                    break;
                case DefinitionGroup.ConfigurationProtocolDNP3BMeasure:
                    requests = AddConfigurationProtocolDNP3BMeasure();
                    break;
                case DefinitionGroup.ConfigurationProtocolDNP3BState:
                    requests = AddConfigurationProtocolDNP3BState();
                    break;
                case DefinitionGroup.ConfigurationButtonA:
                    requests = AddConfigurationButtonA();
                    break;
                // The ConfigurationManeuverA group is built by AddConfigurationTimeA.
                case DefinitionGroup.ConfigurationManeuverA:
                    requests = AddConfigurationTimeA();
                    break;
                case DefinitionGroup.ConfigurationLogicA:
                    requests = AddLogicsConfigurationsA();
                    break;
                case DefinitionGroup.ConfigurationLogicB:
                    requests = AddLogicsConfigurationsB();
                    break;
                // Simulation builders keep one package per group and update it after the first
                // call, so repeated calls never pile up packages.
                case DefinitionGroup.SimulationStateA:
                    requests = AddSimulationStateA();
                    break;
                case DefinitionGroup.SimulationMeasureA:
                    requests = AddSimulationMeasureA();
                    break;
                // The stop request drops any earlier stop package and queues a fresh one.
                case DefinitionGroup.SimulationStop:
                    requests = AddSimulationStop();
                    break;
                // Returns 0 both when nothing was queued and when the confirmation or write
                // builder produced no requests.
                case DefinitionGroup.ConfigurationSettingA:
                    requests = AddSettingConfigurationsA();
                    break;

            }
            return requests;
        }

        /// <summary>
        /// Marks every package of the group as stopped and disabled but keeps it queued. Use Delete
        /// or Clean to drop packages.
        /// </summary>
        public void Stop(DefinitionGroup group)
        {
            // Where is lazily evaluated, but the loop body only sets two flags on each package and
            // does not add or remove list entries. So enumerating the list while this runs is
            // allowed.
            foreach (var package in this.Where(x => x.Group == group))
            {
                package.Stop = true;
                package.IsEnabled = false;
            }
        }

        /// <summary>
        /// Removes all packages of the group. The matches are copied with ToList first because
        /// removing while enumerating the list itself would throw. An empty match is a no-op.
        /// </summary>
        public void Delete(DefinitionGroup group)
        {
            // Delete and Clean match on Group alone, so packages of every step of a staged read
            // that share the group go together.
            var list = this.Where(x => x.Group == group).ToList();
            // The count check only skips an empty loop. With no matches the list is left unchanged
            // either way.
            if (list.Count > 0)
                foreach (var package in list)
                    Remove(package);
        }

        /// <summary>
        /// Same behaviour as Delete.
        /// </summary>
        public void Clean(DefinitionGroup group)
        {
            // Copied to a list for the same reason as in Delete: removing while the Where
            // enumerator walks the list would throw.
            var list = this.Where(x => x.Group == group).ToList();
            if (list.Count > 0)
                foreach (var package in list)
                    Remove(package);
        }

        /// <summary>
        /// Requests general info. The package is queued only when the builder accepts it. Repeated
        /// calls queue another package each time, because nothing is removed first.
        /// </summary>
        private void AddGeneralInfo()
        {
            // The group given to the constructor is what Stop, Delete and Clean later match on. It
            // is separate from the name the builder gives the package.
            var p = new CommandRequestPackageCollection(DefinitionGroup.GeneralInfo);
            // The identifier and the equipment data are passed in. The trailing flag is true here,
            // as for alias and serial, while identifier, measures and states pass false.
            if (p.AddPackageGeneralInfo(General.IdentifierPackageGeneralInfo, _EquipmentData, true))
            {
                // Because the argument is a package, this resolves to the inherited List.Add, not
                // to the Add(DefinitionGroup) dispatcher above.
                this.Add(p);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// Same queue-on-success shape as AddGeneralInfo: nothing earlier is removed, and IsAdded
        /// is set on both outcomes.
        /// </summary>
        private void AddGeneralInfoAlias()
        {
            var p = new CommandRequestPackageCollection(DefinitionGroup.GeneralInfoAlias);
            // Alias requests use their own identifier and group, separate from general info.
            if (p.AddPackageGeneralInfoAlias(General.IdentifierPackageGeneralInfoAlias, _EquipmentData, true))
            {
                this.Add(p);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// Serial number request with the same queue-on-success shape. Each call adds one more
        /// package when the builder accepts it.
        /// </summary>
        private void AddSerial()
        {
            var p = new CommandRequestPackageCollection(DefinitionGroup.Serial);
            if (p.AddPackageSerial(General.IdentifierPackageSerial, _EquipmentData, true))
            {
                this.Add(p);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// Any exception from building is swallowed and reported as IsAdded false, so the
        /// identifier request fails quietly.
        /// </summary>
        private void AddIdentifier()
        {
            // Among the info and status builders, this is the only one wrapped in a try. The
            // others let a builder exception escape from Add.
            try
            {
                var p = new CommandRequestPackageCollection(DefinitionGroup.Identifier);
                // The flag passed is false here, unlike the general info, alias and serial
                // requests, which pass true.
                if (p.AddPackageIdentifier(General.IdentifierPackageIdentifier, _EquipmentData, false))
                {
                    this.Add(p);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            catch (Exception)
            {
                // Catching Exception covers any failure inside the package constructor or the
                // builder. The caller sees the same false as a rejected package.
                IsAdded = false;
            }
        }

        /// <summary>
        /// Every call queues another measures package when the builder accepts it. No earlier
        /// package is looked up or removed.
        /// </summary>
        private void AddMeasures()
        {
            var p = new CommandRequestPackageCollection(DefinitionGroup.Measure);
            if (p.AddPackageMeasures(General.IdentifierPackageMeasures, _EquipmentData, false))
            {
                this.Add(p);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        private void AddMeasuresB()
        {
            var p = new CommandRequestPackageCollection(DefinitionGroup.MeasureB);
            // Uses the same package identifier as group Measure. The two measure variants can only
            // be told apart by their group.
            if (p.AddPackageMeasuresB(General.IdentifierPackageMeasures, _EquipmentData, false))
            {
                this.Add(p);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// State reads follow the measures pattern: a new package on each accepted call, with
        /// IsAdded reporting the outcome.
        /// </summary>
        private void AddStatesA()
        {
            var p = new CommandRequestPackageCollection(DefinitionGroup.State);
            if (p.AddPackageStates(General.IdentifierPackageStates, _EquipmentData, false))
            {
                this.Add(p);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// Identifier sharing with group State is noted inside. Otherwise this mirrors AddStatesA
        /// with the B builder.
        /// </summary>
        private void AddStatesB()
        {
            var p = new CommandRequestPackageCollection(DefinitionGroup.StateB);
            // Uses the same package identifier as group State. The two state variants can only be
            // told apart by their group.
            if (p.AddPackageStatesB(General.IdentifierPackageStates, _EquipmentData, false))
            {
                this.Add(p);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        #region Equipment Simulation

        /// <summary>
        /// Agregar el comando al package para iniciar la simulacion de medidas.
        /// </summary>
        private Int32 AddSimulationMeasureA()
        {
            // Keeps at most one measure simulation package. The first call creates it and later
            // calls update it in place, so repeated simulations merge into the same package.
            Int32 requests = 0;
            // The lookup is by group, not by name, so any package tagged SimulationMeasureA is
            // reused for the update.
            var package = this.Where(x => x.Group == DefinitionGroup.SimulationMeasureA).FirstOrDefault();
            if (package == null)
            {
                package = new CommandRequestPackageCollection(DefinitionGroup.SimulationMeasureA);

                // Queued whatever count comes back, even 0.
                requests = package.AddPackageWriteMeasureSimulationA(Dalnonia.SICom.Infrastructure.Resources.General.IdentifierPackageMeasureSimulation, _EquipmentData, SelectedMeasure, true, Data);
                // The package joins the queue right after the first build, so the next call finds
                // it and goes to the update branch.
                this.Add(package);
            }
            else
                requests = package.UpdatePackageWriteMeasureSimulationA(_EquipmentData, SelectedMeasure, true, Data);
            // Returns the count from whichever of the create or update calls ran. The caller
            // cannot tell from this value which one it was.
            return requests;
        }

        /// <summary>
        /// Agregar el comando al package para iniciar la simulacion de estados.
        /// </summary>
        private Int32 AddSimulationStateA()
        {
            // Keeps at most one state simulation package. Later calls update the existing one.
            Int32 requests = 0;

            // Group-only lookup, so the single SimulationStateA package is found whatever name its
            // builder gave it.
            var package = this.Where(x => x.Group == DefinitionGroup.SimulationStateA).FirstOrDefault();
            if (package == null)
            {
                package = new CommandRequestPackageCollection(DefinitionGroup.SimulationStateA);

                // The same true flag and shared Data property are passed as in the measure
                // simulation. Data keeps whatever value the caller last set.
                requests = package.AddPackageWriteStateSimulationA(Dalnonia.SICom.Infrastructure.Resources.General.IdentifierPackageStateSimulation, _EquipmentData, SelectedState, true, Data);
                this.Add(package);
            }
            else
                requests = package.UpdatePackageWriteStateSimulationA(_EquipmentData, SelectedState, true, Data);
            return requests;
        }

        /// <summary>
        /// Agregar el comando al package para detener la simulacion.
        /// </summary>
        private Int32 AddSimulationStop()
        {
            // Any earlier stop package is dropped first, so only the newest stop request stays
            // queued.
            var existpackage = this.Where(x => x.Group == DefinitionGroup.SimulationStop).FirstOrDefault();
            // Stop packages are added only by this method, and each call removes the previous one
            // first, so at most one can be found here.
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.SimulationStop);
            // Data is also passed to the stop builder, so the value left from an earlier
            // simulation call goes with the stop unless the caller changes it.
            var requests = package.AddPackageWriteStopSimulation(Dalnonia.SICom.Infrastructure.Resources.General.IdentifierPackageStopSimulation, _EquipmentData, true, Data);

            // Queued regardless of the request count returned by the builder.
            this.Add(package);
            return requests;
        }

        #endregion Equipment Simulation

        #region Configurations Equipment

        /// <summary>
        /// A read always queues a fresh package, even when one of this group is already queued. A
        /// write reuses the first package of the group, so several edits gather in one package.
        /// IsConfirm is passed on only when updating an existing package.
        /// </summary>
        private Int32 AddStateConfigurationsA()
        {
            // Every branch assigns this, so the 0 start only matters if a builder call throws
            // before returning.
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationStateA);
                requests = package.AddPackageReadStateConfigurationsA(General.IdentifierPackageEventsSetup, _EquipmentData, true);
                // The read package is queued whatever count the read builder returns, including 0.
                this.Add(package);
            }
            else
            {
                // The lookup is by group alone, and read packages carry the same group. So if a
                // read of this group is queued first, a write finds that read package and calls
                // the update on it.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationStateA).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationStateA);

                    // The first write is built from SelectedState and Data. Later edits reach the
                    // update call, which also takes IsConfirm.
                    requests = package.AddPackageWriteStateConfigurationsA(General.IdentifierPackageEventsSetup, _EquipmentData, SelectedState, true, Data);
                    this.Add(package);
                }
                else
                    requests = package.UpdatePackageWriteStateConfigurationsA(_EquipmentData, SelectedState, true, Data, IsConfirm);

            }
            return requests;
        }

        /// <summary>
        /// Same rule as the state configuration builder: a fresh package on read, one shared
        /// package on write.
        /// </summary>
        private Int32 AddChannelConfigurationsA()
        {
            // Same return rule: the count from the read, first write or update call that ran.
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationChannelA);
                // Channel reads use the channels setup identifier, which the protocol map builders
                // also use.
                requests = package.AddPackageReadChannelConfigurationsA(General.IdentifierPackageChannelsSetup, _EquipmentData, true);
                this.Add(package);
            }
            else
            {
                // Group-only lookup, so a queued channel read package is also picked for an
                // update.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationChannelA).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationChannelA);
                    // A first channel write queues the package whatever count it returns.
                    requests = package.AddPackageWriteChannelConfigurationsA(General.IdentifierPackageChannelsSetup, _EquipmentData, SelectedChannel, true, Data);
                    this.Add(package);
                }
                else
                    requests = package.UpdatePackageWriteChannelConfigurationsA(_EquipmentData, SelectedChannel, true, Data, IsConfirm);
            }
            return requests;
        }

        /// <summary>
        /// Same read/write rule as the state configuration builder.
        /// </summary>
        private Int32 AddMeasureConfigurationsA()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationMeasureA);
                // Measure configuration reads use the measures setup identifier, which button and
                // maneuver configuration also use.
                requests = package.AddPackageReadMeasureConfigurationsA(General.IdentifierPackageMeasuresSetup, _EquipmentData, true);
                this.Add(package);
            }
            else
            {
                // Group-only lookup. A queued ConfigurationMeasureA read is found here as well as
                // a write.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationMeasureA).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationMeasureA);
                    // SelectedMeasure is the same property the measure simulation reads, so it
                    // must hold the measure being configured when this group is added.
                    requests = package.AddPackageWriteMeasureConfigurationsA(General.IdentifierPackageMeasuresSetup, _EquipmentData, SelectedMeasure, true, Data);
                    this.Add(package);
                }
                else
                    requests = package.UpdatePackageWriteMeasureConfigurationsA(_EquipmentData, SelectedMeasure, true, Data, IsConfirm);
            }
            return requests;
        }

        /// <summary>
        /// Same read/write rule as the state configuration builder.
        /// </summary>
        private Int32 AddInputConfigurationsA()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationInputA);
                // Input configuration reads use their own inputs setup identifier.
                requests = package.AddPackageReadInputConfigurationsA(General.IdentifierPackageInputsSetup, _EquipmentData, true);
                this.Add(package);
            }
            else
            {
                // Group-only lookup, as in the other configuration-item builders.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationInputA).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationInputA);
                    requests = package.AddPackageWriteInputConfigurationsA(General.IdentifierPackageInputsSetup, _EquipmentData, SelectedInput, true, Data);
                    this.Add(package);
                }
                else
                    requests = package.UpdatePackageWriteInputConfigurationsA(_EquipmentData, SelectedInput, true, Data, IsConfirm);

            }
            return requests;
        }

        /// <summary>
        /// Button configuration uses the measures setup identifier, so its name matches the measure
        /// configuration packages. Queued packages of the two are told apart only by their group.
        /// </summary>
        private Int32 AddConfigurationButtonA()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationButtonA);
                // The read is queued whatever its count, as in the other configuration reads.
                requests = package.AddPackageReadButtonConfigurationsA(General.IdentifierPackageMeasuresSetup, _EquipmentData, true);
                this.Add(package);
            }
            else
            {
                // Group-only lookup keeps button packages apart from measure packages despite the
                // shared identifier.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationButtonA).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationButtonA);
                    requests = package.AddPackageWriteButtonConfigurationsA(General.IdentifierPackageMeasuresSetup, _EquipmentData, SelectedButton, true, Data);
                    this.Add(package);
                }
                else
                    requests = package.UpdatePackageWriteButtonConfigurationsA(_EquipmentData, SelectedButton, true, Data, IsConfirm);
            }
            return requests;
        }

        /// <summary>
        /// Maneuver configuration: a fresh package on read, one shared write package that later
        /// edits update.
        /// </summary>
        private Int32 AddConfigurationTimeA()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                // Tagged ConfigurationManeuverA, matching the Add case that calls this builder, so
                // Stop or Delete for that group reaches these packages.
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationManeuverA);
                // Maneuver configuration also uses the measures setup identifier, shared with the
                // button and measure configuration builders.
                requests = package.AddPackageReadManeuverConfigurationsA(General.IdentifierPackageMeasuresSetup, _EquipmentData, true);
                this.Add(package);
            }
            else
            {
                // Group-only lookup, so a queued maneuver configuration read is reused for the
                // update if it was queued first.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationManeuverA).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationManeuverA);
                    requests = package.AddPackageWriteManeuverConfigurationsA(General.IdentifierPackageMeasuresSetup, _EquipmentData, SelectedManeuver, true, Data);
                    this.Add(package);
                }
                else
                    requests = package.UpdatePackageWriteManeuverConfigurationsA(_EquipmentData, SelectedManeuver, true, Data, IsConfirm);
            }
            return requests;
        }

        /// <summary>
        /// IEC 104 counter map. The group is passed inside too, because the same 104 builders serve
        /// counters, maneuvers, measures and states. Writes and updates use PositionCounter104.
        /// </summary>
        private Int32 AddConfigurationProtocol104ACounter()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocol104ACounter);
                // The group is given both to the package constructor and to the builder. The read
                // takes the counter selection last and no position.
                requests = package.AddPackageRead104ConfigurationsA(General.IdentifierPackageChannelsSetup, DefinitionGroup.ConfigurationProtocol104ACounter, _EquipmentData, true, ProtocolSettingCounter104);
                this.Add(package);
            }
            else
            {
                // Group-only lookup, so the first ConfigurationProtocol104ACounter package of any
                // kind, read or write, receives the update.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocol104ACounter).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocol104ACounter);
                    // In the write call the selection comes right after the equipment data, and
                    // the position comes last, after Data.
                    requests = package.AddPackageWrite104ConfigurationsA(General.IdentifierPackageChannelsSetup, DefinitionGroup.ConfigurationProtocol104ACounter, _EquipmentData, ProtocolSettingCounter104, true, Data, PositionCounter104);
                    this.Add(package);
                }
                else
                    requests = package.UpdatePackageWrite104ConfigurationsA(_EquipmentData, DefinitionGroup.ConfigurationProtocol104ACounter, ProtocolSettingCounter104, true, Data, IsConfirm, PositionCounter104);
            }
            return requests;
        }

        /// <summary>
        /// Same as the 104 counter builder, but with the maneuver selection and position.
        /// </summary>
        private Int32 AddConfigurationProtocol104AManeuver()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocol104AManeuver);
                // Same 104 read builder as the counter case, told apart by the group argument and
                // the maneuver selection.
                requests = package.AddPackageRead104ConfigurationsA(General.IdentifierPackageChannelsSetup, DefinitionGroup.ConfigurationProtocol104AManeuver, _EquipmentData, true, ProtocolSettingManeuver104);
                this.Add(package);
            }
            else
            {
                // Group-only lookup for the maneuver map, as for counters.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocol104AManeuver).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocol104AManeuver);
                    requests = package.AddPackageWrite104ConfigurationsA(General.IdentifierPackageChannelsSetup, DefinitionGroup.ConfigurationProtocol104AManeuver, _EquipmentData, ProtocolSettingManeuver104, true, Data, PositionManeuver104);
                    this.Add(package);
                }
                else
                    requests = package.UpdatePackageWrite104ConfigurationsA(_EquipmentData, DefinitionGroup.ConfigurationProtocol104AManeuver, ProtocolSettingManeuver104, true, Data, IsConfirm, PositionManeuver104);
            }
            return requests;
        }

        /// <summary>
        /// Same as the 104 counter builder, but with the measure selection and position.
        /// </summary>
        private Int32 AddConfigurationProtocol104AMeasure()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocol104AMeasure);
                // Same 104 read builder, with the measure group and selection.
                requests = package.AddPackageRead104ConfigurationsA(General.IdentifierPackageChannelsSetup, DefinitionGroup.ConfigurationProtocol104AMeasure, _EquipmentData, true, ProtocolSettingMeasure104);
                this.Add(package);
            }
            else
            {
                // Group-only lookup for the 104 measure map.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocol104AMeasure).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocol104AMeasure);
                    requests = package.AddPackageWrite104ConfigurationsA(General.IdentifierPackageChannelsSetup, DefinitionGroup.ConfigurationProtocol104AMeasure, _EquipmentData, ProtocolSettingMeasure104, true, Data, PositionMeasure104);
                    this.Add(package);
                }
                else
                    requests = package.UpdatePackageWrite104ConfigurationsA(_EquipmentData, DefinitionGroup.ConfigurationProtocol104AMeasure, ProtocolSettingMeasure104, true, Data, IsConfirm, PositionMeasure104);
            }
            return requests;
        }

        /// <summary>
        /// Same as the 104 counter builder, but with the state selection and position.
        /// </summary>
        private Int32 AddConfigurationProtocol104AState()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocol104AState);
                // Same 104 read builder, with the state group and selection.
                requests = package.AddPackageRead104ConfigurationsA(General.IdentifierPackageChannelsSetup, DefinitionGroup.ConfigurationProtocol104AState, _EquipmentData, true, ProtocolSettingState104);
                this.Add(package);
            }
            else
            {
                // Group-only lookup for the 104 state map.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocol104AState).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocol104AState);
                    requests = package.AddPackageWrite104ConfigurationsA(General.IdentifierPackageChannelsSetup, DefinitionGroup.ConfigurationProtocol104AState, _EquipmentData, ProtocolSettingState104, true, Data, PositionState104);
                    this.Add(package);
                }
                else
                    requests = package.UpdatePackageWrite104ConfigurationsA(_EquipmentData, DefinitionGroup.ConfigurationProtocol104AState, ProtocolSettingState104, true, Data, IsConfirm, PositionState104);
            }
            return requests;
        }

        /// <summary>
        /// IEC 103 map: a fresh package on read, one shared write package updated at Position103.
        /// </summary>
        private Int32 AddConfigurationProtocol103A()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocol103A);
                // 103 reads use the channels setup identifier, the same as the 104 maps.
                requests = package.AddPackageRead103ConfigurationsA(General.IdentifierPackageChannelsSetup, DefinitionGroup.ConfigurationProtocol103A, _EquipmentData, true, ProtocolSetting103);
                this.Add(package);
            }
            else
            {
                // Group-only lookup, so a queued 103 read is also picked for an update.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocol103A).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocol103A);
                    requests = package.AddPackageWrite103ConfigurationsA(General.IdentifierPackageChannelsSetup, DefinitionGroup.ConfigurationProtocol103A, _EquipmentData, ProtocolSetting103, true, Data, Position103);
                    this.Add(package);
                }
                else
                    requests = package.UpdatePackageWrite103ConfigurationsA(_EquipmentData, DefinitionGroup.ConfigurationProtocol103A, ProtocolSetting103, true, Data, IsConfirm, Position103);
            }
            return requests;
        }

        /// <summary>
        /// DNP3 A measures. The selection and position are shared with the DNP3 B measure builder.
        /// </summary>
        private Int32 AddConfigurationProtocolDNP3AMeasure()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocolDNP3AMeasure);
                // DNP3 builders use the DNP3 setup identifier, while the 104 and 103 maps use the
                // channels setup identifier.
                requests = package.AddPackageReadDNP3ConfigurationsA(General.IdentifierPackageDNP3Setup, DefinitionGroup.ConfigurationProtocolDNP3AMeasure, _EquipmentData, true, ProtocolSettingMeasureDNP3);
                this.Add(package);
            }
            else
            {
                // Group-only lookup for DNP3 A measures.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocolDNP3AMeasure).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocolDNP3AMeasure);
                    requests = package.AddPackageWriteDNP3ConfigurationsA(General.IdentifierPackageDNP3Setup, DefinitionGroup.ConfigurationProtocolDNP3AMeasure, _EquipmentData, ProtocolSettingMeasureDNP3, true, Data, PositionMeasureDNP3);
                    this.Add(package);
                }
                else
                    requests = package.UpdatePackageWriteDNP3ConfigurationsA(_EquipmentData, DefinitionGroup.ConfigurationProtocolDNP3AMeasure, ProtocolSettingMeasureDNP3, true, Data, IsConfirm, PositionMeasureDNP3);
            }
            return requests;
        }

        /// <summary>
        /// DNP3 A states. The selection and position are shared with the DNP3 B state builder.
        /// </summary>
        private Int32 AddConfigurationProtocolDNP3AState()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocolDNP3AState);
                // A states use the same DNP3 A read builder as A measures, told apart by the group
                // argument and the selection.
                requests = package.AddPackageReadDNP3ConfigurationsA(General.IdentifierPackageDNP3Setup, DefinitionGroup.ConfigurationProtocolDNP3AState, _EquipmentData, true, ProtocolSettingStateDNP3);
                this.Add(package);
            }
            else
            {
                // Group-only lookup for DNP3 A states.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocolDNP3AState).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocolDNP3AState);
                    requests = package.AddPackageWriteDNP3ConfigurationsA(General.IdentifierPackageDNP3Setup, DefinitionGroup.ConfigurationProtocolDNP3AState, _EquipmentData, ProtocolSettingStateDNP3, true, Data, PositionStateDNP3);
                    this.Add(package);
                }
                else
                    requests = package.UpdatePackageWriteDNP3ConfigurationsA(_EquipmentData, DefinitionGroup.ConfigurationProtocolDNP3AState, ProtocolSettingStateDNP3, true, Data, IsConfirm, PositionStateDNP3);
            }
            return requests;
        }

        /// <summary>
        /// DNP3 B measures use their own B builders but the same setting and position as DNP3 A.
        /// </summary>
        private Int32 AddConfigurationProtocolDNP3BMeasure()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocolDNP3BMeasure);
                // B has a dedicated read builder per kind, while A shares one read builder for
                // measures and states.
                requests = package.AddPackageReadDNP3ConfigurationsBMeasure(General.IdentifierPackageDNP3Setup, DefinitionGroup.ConfigurationProtocolDNP3BMeasure, _EquipmentData, true, ProtocolSettingMeasureDNP3);
                this.Add(package);
            }
            else
            {
                // Group-only lookup for DNP3 B measures.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocolDNP3BMeasure).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocolDNP3BMeasure);
                    requests = package.AddPackageWriteDNP3ConfigurationsBMeasure(General.IdentifierPackageDNP3Setup, DefinitionGroup.ConfigurationProtocolDNP3BMeasure, _EquipmentData, ProtocolSettingMeasureDNP3, true, Data, PositionMeasureDNP3);
                    this.Add(package);
                }
                else
                    requests = package.UpdatePackageWriteDNP3ConfigurationsBMeasure(_EquipmentData, DefinitionGroup.ConfigurationProtocolDNP3BMeasure, ProtocolSettingMeasureDNP3, true, Data, IsConfirm, PositionMeasureDNP3);
            }
            return requests;
        }

        /// <summary>
        /// DNP3 B states use their own B builders but the same setting and position as DNP3 A.
        /// </summary>
        private Int32 AddConfigurationProtocolDNP3BState()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocolDNP3BState);
                // Dedicated B state read builder, with the state selection shared with A.
                requests = package.AddPackageReadDNP3ConfigurationsBState(General.IdentifierPackageDNP3Setup, DefinitionGroup.ConfigurationProtocolDNP3BState, _EquipmentData, true, ProtocolSettingStateDNP3);
                this.Add(package);
            }
            else
            {
                // Group-only lookup for DNP3 B states.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocolDNP3BState).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationProtocolDNP3BState);
                    requests = package.AddPackageWriteDNP3ConfigurationsBState(General.IdentifierPackageDNP3Setup, DefinitionGroup.ConfigurationProtocolDNP3BState, _EquipmentData, ProtocolSettingStateDNP3, true, Data, PositionStateDNP3);
                    this.Add(package);
                }
                else
                    requests = package.UpdatePackageWriteDNP3ConfigurationsBState(_EquipmentData, DefinitionGroup.ConfigurationProtocolDNP3BState, ProtocolSettingStateDNP3, true, Data, IsConfirm, PositionStateDNP3);
            }
            return requests;
        }

        /// <summary>
        /// Logic configuration. Unlike the other configuration writes, a first write package is
        /// queued only when it produced requests. An empty package is dropped, so the next call
        /// tries to create it again.
        /// </summary>
        private Int32 AddLogicsConfigurationsA()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationLogicA);
                // Reads are queued even with 0 requests, unlike first writes of this group.
                requests = package.AddPackageReadLogicConfigurationsA(General.IdentifierPackageLogicsConfiguration, _EquipmentData, true);
                this.Add(package);
            }
            else
            {
                // Because an empty first write is not queued, this lookup can come back null again
                // on the next call. If a read package of the group is queued, the lookup finds
                // that one instead.
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationLogicA).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationLogicA);
                    requests = package.AddPackageWriteLogicConfigurationsA(General.IdentifierPackageLogicsConfiguration, _EquipmentData, SelectedLogic, true, Data);

                    // A package with zero requests is not queued. The returned 0 tells the caller
                    // nothing was sent.
                    if (requests > 0)
                        this.Add(package);
                }
                else
                    requests = package.UpdatePackageWriteLogicConfigurationsA(_EquipmentData, SelectedLogic, true, Data, IsConfirm);
            }
            return requests;
        }

        /// <summary>
        /// Same as logic configuration A: a first write package is queued only when it has
        /// requests.
        /// </summary>
        private Int32 AddLogicsConfigurationsB()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationLogicB);
                // Logic B reads are queued whatever their count, as for A.
                requests = package.AddPackageReadLogicConfigurationsB(General.IdentifierPackageLogicsConfiguration, _EquipmentData, true);
                this.Add(package);
            }
            else
            {
                var package = this.Where(x => x.Group == DefinitionGroup.ConfigurationLogicB).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationLogicB);
                    // Built from SelectedLogic and Data. The package joins the queue only if the
                    // count below is positive.
                    requests = package.AddPackageWriteLogicConfigurationsB(General.IdentifierPackageLogicsConfiguration, _EquipmentData, SelectedLogic, true, Data);

                    if (requests > 0)
                        this.Add(package);
                }
                else
                    requests = package.UpdatePackageWriteLogicConfigurationsB(_EquipmentData, SelectedLogic, true, Data, IsConfirm);
            }
            return requests;
        }

        #endregion Configurations Equipment

        #region Counters

        /// <summary>
        /// A counter read always queues a new package. A counter write replaces the earlier write
        /// of the same counter. SelectedCounter must be set for writes; a null value throws when
        /// its Name is read.
        /// </summary>
        private void AddCountersB()
        {
            // IsRead alone chooses between the read and the write here. Neither IsDelete nor
            // IsEnabled is read.
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.CounterB);
                // The counters read passes false, while the counter write passes true.
                if (package.AddPackageReadCountersB(General.IdentifierPackageCounters, _EquipmentData, false))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                // Looks the earlier write up by its write-marker name. The new package is built
                // with the bare counter name, so this lookup only matches when the builder adds
                // that prefix itself.
                var existpackage = this.Where(x => x.Name == General.IdentifierWrite + General.SeparatorForName + SelectedCounter.Name).FirstOrDefault();
                // At most the first match is removed. Two queued packages with that name would
                // leave one behind.
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.CounterB);
                // The counter's Name is used as the package name. SelectedCounter is also passed
                // so the builder has the whole counter, and Data carries the value.
                if (package.AddPackageWriteCounterB(SelectedCounter.Name, _EquipmentData, true, SelectedCounter, Data))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        /// <summary>
        /// Same as counter B, with the C builders.
        /// </summary>
        private void AddCountersC()
        {
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.CounterC);
                // C read with the shared counters identifier and the false flag.
                if (package.AddPackageReadCountersC(General.IdentifierPackageCounters, _EquipmentData, false))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                // Same write-marker lookup as group B, so a C write can also remove a matching
                // package queued by B or F.
                var existpackage = this.Where(x => x.Name == General.IdentifierWrite + General.SeparatorForName + SelectedCounter.Name).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.CounterC);
                // The C write builder takes the same arguments as the B one.
                if (package.AddPackageWriteCounterC(SelectedCounter.Name, _EquipmentData, true, SelectedCounter, Data))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        /// <summary>
        /// Same as counter B, with the F builders.
        /// </summary>
        private void AddCountersF()
        {
            if (IsRead)
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.CounterF);
                // F read with the shared counters identifier.
                if (package.AddPackageReadCountersF(General.IdentifierPackageCounters, _EquipmentData, false))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                // Name-only lookup, shared with B and C, so any counter write package with this
                // name is replaced.
                var existpackage = this.Where(x => x.Name == General.IdentifierWrite + General.SeparatorForName + SelectedCounter.Name).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.CounterF);
                // The F write builder takes the same arguments as B and C.
                if (package.AddPackageWriteCounterF(SelectedCounter.Name, _EquipmentData, true, SelectedCounter, Data))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        #endregion Counters

        #region Events

        /// <summary>
        /// Two-step event read. The first call, with no count, queues the init package. Once the
        /// caller sets EventsToRequest, the next call queues the read of that many events. Each
        /// step replaces its own earlier package.
        /// </summary>
        private void AddReadEventsA()
        {
            // A null test on the nullable int, the same check as !HasValue in the G version.
            if (EventsToRequest == null)
            {
                // Init and events packages have different names, so this step removes only an
                // earlier init package. A queued events read is left in place.
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageInitEvents).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                // The init step is tagged EventA, so Delete(EventA) removes it along with the
                // reads.
                var package = new CommandRequestPackageCollection(DefinitionGroup.EventA);
                if (package.AddPackageInitEvents(General.IdentifierPackageInitEvents, _EquipmentData, true))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                // Lookup by name only. The events package name is shared with groups B and G, so
                // an events read queued by either of them is replaced too.
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageEvents).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.EventA);
                // The group is passed again to the builder, and B passes EventB to this same
                // builder.
                if (package.AddPackageEvents(General.IdentifierPackageEvents, _EquipmentData, true, EventsToRequest.Value, DefinitionGroup.EventA))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        /// <summary>
        /// No init step here. EventsToRequest must already hold a value, or .Value throws.
        /// </summary>
        private void AddReadEventsB()
        {
            // Removal happens before EventsToRequest.Value is read below, so a null count throws
            // after the earlier events package is already gone.
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageEvents).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.EventB);
            // Same events builder as group A, with EventB as both the package group and the
            // builder argument.
            if (package.AddPackageEvents(General.IdentifierPackageEvents, _EquipmentData, true, EventsToRequest.Value, DefinitionGroup.EventB))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// Same two-step flow as event group A, with the G builders.
        /// </summary>
        private void AddReadEventsG()
        {
            // The count comes from the caller after the init reply is handled. Until then every G
            // read queues the init package again.
            if (!EventsToRequest.HasValue)
            {
                // The init name is shared with group A, so starting a G init replaces a pending A
                // init and the reverse.
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageInitEvents).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.EventG);
                // G has its own init builder, unlike A, which uses the plain one.
                if (package.AddPackageInitEventsG(General.IdentifierPackageInitEvents, _EquipmentData, true))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageEvents).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.EventG);
                // G also has its own events builder, but the package name matches A and B.
                if (package.AddPackageEventsG(General.IdentifierPackageEvents, _EquipmentData, true, EventsToRequest.Value, DefinitionGroup.EventG))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        /// <summary>
        /// Replaces any earlier delete-events package, whatever its group, because the lookup is by
        /// name only.
        /// </summary>
        private void AddDeleteEventsA()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteEvents).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            // The delete package is tagged EventA. Event reads of the same group stay queued,
            // because only the delete name is looked up.
            var package = new CommandRequestPackageCollection(DefinitionGroup.EventA);
            if (package.AddPackageDeleteEvents(General.IdentifierPackageDeleteEvents, _EquipmentData, true, DefinitionGroup.EventA))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// Same as the A delete, tagged EventB, and it also replaces an earlier delete from A or G.
        /// </summary>
        private void AddDeleteEventsB()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteEvents).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.EventB);
            if (package.AddPackageDeleteEvents(General.IdentifierPackageDeleteEvents, _EquipmentData, true, DefinitionGroup.EventB))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// Builds the EventG delete, despite the F in its name.
        /// </summary>
        private void AddDeleteEventsF()
        {
            // The delete-events name is shared by A, B and G, so this also replaces their pending
            // deletes.
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteEvents).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.EventG);
            // The group is passed to the shared delete builder as EventG.
            if (package.AddPackageDeleteEvents(General.IdentifierPackageDeleteEvents, _EquipmentData, true, DefinitionGroup.EventG))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        #endregion Events

        #region Faults

        /// <summary>
        /// Without a selected report, lists FaultReports reports. With one selected, reads
        /// FaultTotalEvents events of that report. FaultTotalEvents must then hold a value.
        /// </summary>
        private void AddReadFaultReportA()
        {
            // FaultReport null means no report is chosen yet, so the list step runs.
            if (FaultReport == null)
            {
                // The report list and report events steps use different names, so each step
                // replaces only its own earlier package.
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageFaultReports).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.FaultReportA);
                // FaultReports is a plain int, so it is 0 when the caller never set it.
                if (package.AddPackageFaultReports(General.IdentifierPackageFaultReports, _EquipmentData, true, FaultReports))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageFaultEvents).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.FaultReportA);
                // Arguments are the total events, then the report number. FaultTotalEvents.Value
                // is read first, so a null count throws before FaultReport is touched.
                if (package.AddPackageFaultEvents(General.IdentifierPackageFaultEvents, _EquipmentData, true, FaultTotalEvents.Value, FaultReport.Value, DefinitionGroup.FaultReportA))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        /// <summary>
        /// The delete-faults name is shared by every fault group, so this replaces a pending delete
        /// from F, G, H or J too.
        /// </summary>
        private void AddDeleteFaultsA()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteFaults).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            // The A delete has no group argument in the builder call, unlike the event and
            // oscillography deletes.
            var package = new CommandRequestPackageCollection(DefinitionGroup.FaultReportA);
            if (package.AddPackageDeleteFaults(General.IdentifierPackageDeleteFaults, _EquipmentData, true))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// Three-step fault read. First the report count, then the report list once
        /// NumberFaultReports is set, then one report's events once FaultReport is set. Each step
        /// replaces the earlier package of the same name.
        /// </summary>
        private void AddReadFaultReportF()
        {
            // The three checks run in order, so a set FaultReport is ignored until
            // NumberFaultReports also holds a value.
            if (NumberFaultReports == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageNumberFaultReports).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                // The count step is tagged NumberFaultReportF, not FaultReportF, so Stop, Delete
                // or Clean for FaultReportF leave it queued.
                var package = new CommandRequestPackageCollection(DefinitionGroup.NumberFaultReportF);
                if (package.AddPackageNumberFaultReportsF(General.IdentifierPackageNumberFaultReports, _EquipmentData, true))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else if (FaultReport == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageFaultReports).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                // The value of NumberFaultReports is only a gate. The list step passes
                // FaultReports, which the caller sets separately.
                var package = new CommandRequestPackageCollection(DefinitionGroup.FaultReportF);
                if (package.AddPackageFaultReportsF(General.IdentifierPackageFaultReports, _EquipmentData, true, FaultReports))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageFaultEvents).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.FaultReportF);
                // The F events builder receives FaultReportF as its inner group.
                if (package.AddPackageFaultEventsF(General.IdentifierPackageFaultEvents, _EquipmentData, true, FaultTotalEvents.Value, FaultReport.Value, DefinitionGroup.FaultReportF))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        /// <summary>
        /// Queues only the report count request, replacing any earlier one.
        /// </summary>
        private void AddReadNumberFaultReportF()
        {
            // Performs the first branch of AddReadFaultReportF without checking
            // NumberFaultReports.
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageNumberFaultReports).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.NumberFaultReportF);
            if (package.AddPackageNumberFaultReportsF(General.IdentifierPackageNumberFaultReports, _EquipmentData, true))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// The F delete uses its own builder, but the shared delete-faults name and the
        /// FaultReportF group.
        /// </summary>
        private void AddDeleteFaultsF()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteFaults).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.FaultReportF);
            if (package.AddPackageDeleteFaultsF(General.IdentifierPackageDeleteFaults, _EquipmentData, true))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// Same three steps as group F, but the G builders return request counts. Packages are
        /// queued even when the count is 0.
        /// </summary>
        private Int32 AddReadFaultReportG()
        {
            // Each branch below assigns this from its builder, and the first branch runs whenever
            // NumberFaultReports is null.
            Int32 requests = 0;

            if (NumberFaultReports == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageNumberFaultReports).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                // The count step is tagged NumberFaultReportG, which the J read also uses.
                var package = new CommandRequestPackageCollection(DefinitionGroup.NumberFaultReportG);

                requests = package.AddPackageNumberFaultReportsG(General.IdentifierPackageNumberFaultReports, _EquipmentData, true);
                this.Add(package);
            }
            else if (FaultReport == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageFaultReports).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                // The list step is tagged FaultReportG, and FaultReports supplies the count.
                var package = new CommandRequestPackageCollection(DefinitionGroup.FaultReportG);

                requests = package.AddPackageFaultReportsG(General.IdentifierPackageFaultReports, _EquipmentData, true, FaultReports);

                this.Add(package);
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageFaultEvents).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.FaultReportG);
                // The events step is tagged FaultReportEventG inside the package, while the
                // package itself belongs to FaultReportG.
                requests = package.AddPackageFaultEventsG(General.IdentifierPackageFaultEvents, _EquipmentData, true, FaultTotalEvents.Value, FaultReport.Value, DefinitionGroup.FaultReportEventG);
                // Queued even when the events builder returns 0.
                this.Add(package);
            }
            return requests;
        }

        /// <summary>
        /// Like group G. The count step reuses the G builder and the NumberFaultReportG group; the
        /// later steps use the J builders.
        /// </summary>
        private Int32 AddReadFaultReportJ()
        {
            Int32 requests = 0;

            if (NumberFaultReports == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageNumberFaultReports).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                // The count step is tagged NumberFaultReportG, so Delete(FaultReportJ) does not
                // remove it.
                var package = new CommandRequestPackageCollection(DefinitionGroup.NumberFaultReportG);

                requests = package.AddPackageNumberFaultReportsG(General.IdentifierPackageNumberFaultReports, _EquipmentData, true);
                this.Add(package);
            }
            else if (FaultReport == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageFaultReports).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                // The J list and events steps are both tagged FaultReportJ.
                var package = new CommandRequestPackageCollection(DefinitionGroup.FaultReportJ);

                requests = package.AddPackageFaultReportsJ(General.IdentifierPackageFaultReports, _EquipmentData, true, FaultReports);

                this.Add(package);
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageFaultEvents).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.FaultReportJ);
                // Inner group FaultReportEventJ, matching how G tags its events step.
                requests = package.AddPackageFaultEventsJ(General.IdentifierPackageFaultEvents, _EquipmentData, true, FaultTotalEvents.Value, FaultReport.Value, DefinitionGroup.FaultReportEventJ);
                this.Add(package);
            }
            return requests;
        }

        /// <summary>
        /// Replaces an earlier delete-faults package of any group and queues the new one even when
        /// it has 0 requests.
        /// </summary>
        private Int32 AddDeleteFaultsG()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteFaults).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);
            // Tagged FaultReportDeleteG, a group of its own, so Delete(FaultReportG) does not drop
            // a pending delete.
            var package = new CommandRequestPackageCollection(DefinitionGroup.FaultReportDeleteG);

            // The count is returned as it is, and the package is queued on the next line whatever
            // that count is.
            Int32 requests = package.AddPackageDeleteFaultsG(General.IdentifierPackageDeleteFaults, _EquipmentData, true);
            this.Add(package);
            return requests;
        }

        /// <summary>
        /// Same as the G delete, with the J builder and group.
        /// </summary>
        private Int32 AddDeleteFaultsJ()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteFaults).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);
            // Tagged FaultReportDeleteJ, apart from FaultReportJ.
            var package = new CommandRequestPackageCollection(DefinitionGroup.FaultReportDeleteJ);

            Int32 requests = package.AddPackageDeleteFaultsJ(General.IdentifierPackageDeleteFaults, _EquipmentData, true);
            this.Add(package);
            return requests;
        }

        /// <summary>
        /// Same three steps as group F. The count step uses the F builder and group.
        /// </summary>
        private void AddReadFaultReportH()
        {
            if (NumberFaultReports == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageNumberFaultReports).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                // Even for H, the count step is tagged NumberFaultReportF and built by the F
                // builder.
                var package = new CommandRequestPackageCollection(DefinitionGroup.NumberFaultReportF);
                if (package.AddPackageNumberFaultReportsF(General.IdentifierPackageNumberFaultReports, _EquipmentData, true))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else if (FaultReport == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageFaultReports).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.FaultReportH);
                // The H list builder gets FaultReports, as in the other groups.
                if (package.AddPackageFaultReportsH(General.IdentifierPackageFaultReports, _EquipmentData, true, FaultReports))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageFaultEvents).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.FaultReportH);
                // The inner group here is FaultReportH itself, not a separate events group as in G
                // and J.
                if (package.AddPackageFaultEventsH(General.IdentifierPackageFaultEvents, _EquipmentData, true, FaultTotalEvents.Value, FaultReport.Value, DefinitionGroup.FaultReportH))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        /// <summary>
        /// Same effect as AddReadNumberFaultReportF: it replaces the count package and tags it
        /// NumberFaultReportF.
        /// </summary>
        private void AddReadNumberFaultReportH()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageNumberFaultReports).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.NumberFaultReportF);
            if (package.AddPackageNumberFaultReportsF(General.IdentifierPackageNumberFaultReports, _EquipmentData, true))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// The H delete, tagged FaultReportH, replaces a pending delete from any fault group.
        /// </summary>
        private void AddDeleteFaultsH()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteFaults).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.FaultReportH);
            if (package.AddPackageDeleteFaultsH(General.IdentifierPackageDeleteFaults, _EquipmentData, true))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }


        #endregion Faults

        #region Oscilloes

        /// <summary>
        /// Staged oscillography read. With no record chosen it lists Oscillos records. With a
        /// record and a feature total but no row total it reads features. Otherwise it reads data
        /// rows, and OscilloTotalDataRows must then hold a value.
        /// </summary>
        private void AddReadOscilloA()
        {
            if (Oscillo == null)
            {
                // The record list, features and data rows steps use three distinct names, so each
                // step replaces only its own earlier package.
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscillos).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloA);
                // Oscillos is a plain int and is 0 when never set. The group is passed into the
                // builder as well as the constructor.
                if (package.AddPackageOscillos(General.IdentifierPackageOscillos, _EquipmentData, true, Oscillos, DefinitionGroup.OscilloA))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else if (OscilloTotalFeatures != null && OscilloTotalDataRows == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscilloFeatures).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloA);
                // For example, Oscillo 3, OscilloTotalFeatures 12 and OscilloTotalDataRows null
                // queue this package with 12 and 3. Setting OscilloTotalDataRows to 500 then sends
                // the next call to the data rows step.
                if (package.AddPackageOscilloFeatures(General.IdentifierPackageOscilloFeatures, _EquipmentData, true, OscilloTotalFeatures.Value, Oscillo.Value, DefinitionGroup.OscilloA))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscilloDataRows).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloA);
                // Group A differs from B to E only in which data rows builder this step calls.
                if (package.AddPackageOscilloDataRowsA(General.IdentifierPackageOscilloDataRows, _EquipmentData, true, OscilloTotalDataRows.Value, Oscillo.Value))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        /// <summary>
        /// Same stages as oscillography A, with the B data rows builder.
        /// </summary>
        private void AddReadOscilloB()
        {
            if (Oscillo == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscillos).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloB);
                // Record list for group B, with the same shared name as the other groups.
                if (package.AddPackageOscillos(General.IdentifierPackageOscillos, _EquipmentData, true, Oscillos, DefinitionGroup.OscilloB))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else if (OscilloTotalFeatures != null && OscilloTotalDataRows == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscilloFeatures).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloB);
                // Features step for B, using the shared features builder.
                if (package.AddPackageOscilloFeatures(General.IdentifierPackageOscilloFeatures, _EquipmentData, true, OscilloTotalFeatures.Value, Oscillo.Value, DefinitionGroup.OscilloB))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscilloDataRows).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloB);
                // Data rows step using the B builder.
                if (package.AddPackageOscilloDataRowsB(General.IdentifierPackageOscilloDataRows, _EquipmentData, true, OscilloTotalDataRows.Value, Oscillo.Value))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        /// <summary>
        /// Same stages as oscillography A, with the C data rows builder.
        /// </summary>
        private void AddReadOscilloC()
        {
            if (Oscillo == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscillos).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloC);
                // Record list for group C.
                if (package.AddPackageOscillos(General.IdentifierPackageOscillos, _EquipmentData, true, Oscillos, DefinitionGroup.OscilloC))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else if (OscilloTotalFeatures != null && OscilloTotalDataRows == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscilloFeatures).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);


                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloC);
                // Features step for C.
                if (package.AddPackageOscilloFeatures(General.IdentifierPackageOscilloFeatures, _EquipmentData, true, OscilloTotalFeatures.Value, Oscillo.Value, DefinitionGroup.OscilloC))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscilloDataRows).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);


                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloC);
                // Data rows step using the C builder.
                if (package.AddPackageOscilloDataRowsC(General.IdentifierPackageOscilloDataRows, _EquipmentData, true, OscilloTotalDataRows.Value, Oscillo.Value))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        /// <summary>
        /// Same stages as oscillography A, with the D data rows builder.
        /// </summary>
        private void AddReadOscilloD()
        {
            if (Oscillo == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscillos).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloD);
                // Record list for group D.
                if (package.AddPackageOscillos(General.IdentifierPackageOscillos, _EquipmentData, true, Oscillos, DefinitionGroup.OscilloD))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else if (OscilloTotalFeatures != null && OscilloTotalDataRows == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscilloFeatures).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloD);
                // Features step for D.
                if (package.AddPackageOscilloFeatures(General.IdentifierPackageOscilloFeatures, _EquipmentData, true, OscilloTotalFeatures.Value, Oscillo.Value, DefinitionGroup.OscilloD))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscilloDataRows).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloD);
                // Data rows step using the D builder.
                if (package.AddPackageOscilloDataRowsD(General.IdentifierPackageOscilloDataRows, _EquipmentData, true, OscilloTotalDataRows.Value, Oscillo.Value))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        /// <summary>
        /// Same stages as oscillography A, with the E data rows builder.
        /// </summary>
        private void AddReadOscilloE()
        {
            if (Oscillo == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscillos).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloE);
                // Record list for group E.
                if (package.AddPackageOscillos(General.IdentifierPackageOscillos, _EquipmentData, true, Oscillos, DefinitionGroup.OscilloE))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else if (OscilloTotalFeatures != null && OscilloTotalDataRows == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscilloFeatures).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloE);
                // Features step for E.
                if (package.AddPackageOscilloFeatures(General.IdentifierPackageOscilloFeatures, _EquipmentData, true, OscilloTotalFeatures.Value, Oscillo.Value, DefinitionGroup.OscilloE))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscilloDataRows).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloE);
                // Data rows step using the E builder.
                if (package.AddPackageOscilloDataRowsE(General.IdentifierPackageOscilloDataRows, _EquipmentData, true, OscilloTotalDataRows.Value, Oscillo.Value))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        /// <summary>
        /// Adds a first step before the oscillography stages. The fault report count is requested
        /// first, under NumberFaultReportF, until NumberFaultReports is set.
        /// </summary>
        private void AddReadOscilloF()
        {
            // NumberFaultReports only gates this step. Its value is not passed to any
            // oscillography builder below.
            if (NumberFaultReports == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageNumberFaultReports).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                // The count package is found by the shared name, so a pending fault count request
                // from a fault group is replaced here too.
                var package = new CommandRequestPackageCollection(DefinitionGroup.NumberFaultReportF);
                if (package.AddPackageNumberFaultReportsF(General.IdentifierPackageNumberFaultReports, _EquipmentData, true))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else if (Oscillo == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscillos).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloF);
                // Once the count is known, the usual record list step runs, tagged OscilloF.
                if (package.AddPackageOscillos(General.IdentifierPackageOscillos, _EquipmentData, true, Oscillos, DefinitionGroup.OscilloF))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else if (OscilloTotalFeatures != null && OscilloTotalDataRows == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscilloFeatures).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloF);
                // Features step for F.
                if (package.AddPackageOscilloFeatures(General.IdentifierPackageOscilloFeatures, _EquipmentData, true, OscilloTotalFeatures.Value, Oscillo.Value, DefinitionGroup.OscilloF))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscilloDataRows).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloF);
                // Data rows step using the F builder.
                if (package.AddPackageOscilloDataRowsF(General.IdentifierPackageOscilloDataRows, _EquipmentData, true, OscilloTotalDataRows.Value, Oscillo.Value))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        /// <summary>
        /// Same as oscillography F: the fault report count comes first, then the G oscillography
        /// stages.
        /// </summary>
        private void AddReadOscilloG()
        {
            // Same gate as group F, also requested under NumberFaultReportF.
            if (NumberFaultReports == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageNumberFaultReports).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                // Tagged NumberFaultReportF even for G, so Delete(OscilloG) leaves it queued.
                var package = new CommandRequestPackageCollection(DefinitionGroup.NumberFaultReportF);
                if (package.AddPackageNumberFaultReportsF(General.IdentifierPackageNumberFaultReports, _EquipmentData, true))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else if (Oscillo == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscillos).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloG);
                // Record list for G.
                if (package.AddPackageOscillos(General.IdentifierPackageOscillos, _EquipmentData, true, Oscillos, DefinitionGroup.OscilloG))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else if (OscilloTotalFeatures != null && OscilloTotalDataRows == null)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscilloFeatures).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloG);
                // Features step for G.
                if (package.AddPackageOscilloFeatures(General.IdentifierPackageOscilloFeatures, _EquipmentData, true, OscilloTotalFeatures.Value, Oscillo.Value, DefinitionGroup.OscilloG))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageOscilloDataRows).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloG);
                // Data rows step using the G builder.
                if (package.AddPackageOscilloDataRowsG(General.IdentifierPackageOscilloDataRows, _EquipmentData, true, OscilloTotalDataRows.Value, Oscillo.Value))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        /// <summary>
        /// The delete-oscillography lookup is by name only, so it replaces an earlier delete of any
        /// oscillography group.
        /// </summary>
        private void AddDeleteOscilloA()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteOscillos).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloA);
            // The shared delete builder receives the group, as the event deletes do.
            if (package.AddPackageDeleteOscillos(General.IdentifierPackageDeleteOscillos, _EquipmentData, true, DefinitionGroup.OscilloA))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// B delete, which also replaces a pending delete from another oscillography group.
        /// </summary>
        private void AddDeleteOscilloB()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteOscillos).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloB);
            if (package.AddPackageDeleteOscillos(General.IdentifierPackageDeleteOscillos, _EquipmentData, true, DefinitionGroup.OscilloB))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// C delete with the same name-only replacement.
        /// </summary>
        private void AddDeleteOscilloC()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteOscillos).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloC);
            if (package.AddPackageDeleteOscillos(General.IdentifierPackageDeleteOscillos, _EquipmentData, true, DefinitionGroup.OscilloC))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// D delete with the same name-only replacement.
        /// </summary>
        private void AddDeleteOscilloD()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteOscillos).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloD);
            if (package.AddPackageDeleteOscillos(General.IdentifierPackageDeleteOscillos, _EquipmentData, true, DefinitionGroup.OscilloD))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// E delete with the same name-only replacement.
        /// </summary>
        private void AddDeleteOscilloE()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteOscillos).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloE);
            if (package.AddPackageDeleteOscillos(General.IdentifierPackageDeleteOscillos, _EquipmentData, true, DefinitionGroup.OscilloE))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// F delete. It needs no fault count first, unlike the F read.
        /// </summary>
        private void AddDeleteOscilloF()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteOscillos).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloF);
            if (package.AddPackageDeleteOscillos(General.IdentifierPackageDeleteOscillos, _EquipmentData, true, DefinitionGroup.OscilloF))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// G delete, with the same name-only replacement.
        /// </summary>
        private void AddDeleteOscilloG()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteOscillos).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.OscilloG);
            if (package.AddPackageDeleteOscillos(General.IdentifierPackageDeleteOscillos, _EquipmentData, true, DefinitionGroup.OscilloG))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }


        #endregion Oscilloes

        #region Demands

        /// <summary>
        /// Replaces the earlier demand read. DemandsToRequest must hold a value.
        /// </summary>
        private void AddReadDemandA()
        {
            // Demand reads of A, F and G share one name, so each replaces the others.
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDemands).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.DemandA);
            // DemandsToRequest.Value is read after the earlier package is removed, so a null count
            // throws with the old read already dropped.
            if (package.AddPackageDemands(General.IdentifierPackageDemands, _EquipmentData, true, DemandsToRequest.Value))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;

        }

        /// <summary>
        /// The delete-demands name is shared by A, F and G.
        /// </summary>
        private void AddDeleteDemandA()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteDemands).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.DemandA);
            if (package.AddPackageDeleteDemands(General.IdentifierPackageDeleteDemands, _EquipmentData, true))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;

        }

        /// <summary>
        /// Group F reads demands with the same builder and name as group A.
        /// </summary>
        private void AddReadDemandF()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDemands).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.DemandF);
            // Same demands builder as group A. Only the group tag differs.
            if (package.AddPackageDemands(General.IdentifierPackageDemands, _EquipmentData, true, DemandsToRequest.Value))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        /// <summary>
        /// F delete, replacing a pending demand delete from any group.
        /// </summary>
        private void AddDeleteDemandF()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteDemands).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.DemandF);
            if (package.AddPackageDeleteDemands(General.IdentifierPackageDeleteDemands, _EquipmentData, true))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;

        }

        /// <summary>
        /// Nothing is queued and IsAdded is left unchanged while DemandsToRequest is null.
        /// </summary>
        private void AddReadDemandG()
        {
            // The value is checked before anything is removed, so a null count leaves an earlier
            // demand read queued.
            if (DemandsToRequest.HasValue)
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageDemands).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.DemandG);
                // Group G has its own demands builder.
                if (package.AddPackageDemandsG(General.IdentifierPackageDemands, _EquipmentData, true, DemandsToRequest.Value))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        /// <summary>
        /// G delete, using the same delete builder as A and F.
        /// </summary>
        private void AddDeleteDemandG()
        {
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageDeleteDemands).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.DemandG);
            if (package.AddPackageDeleteDemands(General.IdentifierPackageDeleteDemands, _EquipmentData, true))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;

        }

        #endregion Demands

        #region Reset

        /// <summary>
        /// Only one reset package stays queued; a new call replaces the earlier one.
        /// </summary>
        private void AddResetA()
        {
            // Lookup by the reset name alone. Reset packages are only created here.
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageReset).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.ResetA);
            // The flag passed is true, and no other state is read.
            if (package.AddPackageResetA(General.IdentifierPackageReset, _EquipmentData, true))
            {
                this.Add(package);
                IsAdded = true;
            }
            else
                IsAdded = false;
        }

        #endregion Reset

        #region Hybrid

        /// <summary>
        /// Queues a hybrid read for each configuration atom that has a communication, Wi-Fi or HMI
        /// read item. The returned count is only from the last atom that queued, not a total.
        /// </summary>
        public Int32 AddPackageHybrid()
        {
            // Each AddPackageReadHybrid call writes this through its out parameter, including
            // calls that fail, so a failed last atom can leave 0 or the builder's out value.
            int requests = 0;
            // Reassigned on every pass, so it holds only the current atom's item.
            ConfigurationAtomItem selectedConfigurationAtomItem = null;
            if (IsRead)
            {
                // The visible atoms are walked from the first, as AddConfigurationF does.
                for (int i = 0; i < _EquipmentData.ConfigurationsAtom.Where(x => !x.IsHidden).Count(); i++)
                {
                    // Takes only the first item of each visible atom whose read command is one of
                    // the three communication commands. Other matching items of that atom are not
                    // queued.
                    selectedConfigurationAtomItem = _EquipmentData.ConfigurationsAtom.Where(x => !x.IsHidden).ToList()[i].ConfigurationAtomItems.Where(x => x.CommandNameRead == General.CommandConfigurationReadCommunication || x.CommandNameRead == General.CommandConfigurationReadCommunicationWifi || x.CommandNameRead == General.CommandConfigurationReadCommunicationHMI).FirstOrDefault();
                    // ReferenceEquals checks for null without using any overloaded equality on the
                    // item type. The bool result of the call is not used.
                    if (!ReferenceEquals(selectedConfigurationAtomItem, null))
                        AddPackageReadHybrid(selectedConfigurationAtomItem, out requests);
                }
            }
            return requests;
        }

        /// <summary>
        /// Queues a hybrid read for the item, or re-enables a matching queued one. Any exception
        /// gives false with zero requests. With a null item the name falls back to the generic
        /// hybrid identifier.
        /// </summary>
        public Boolean AddPackageReadHybrid(ConfigurationAtomItem selectedConfigurationAtomItem, out Int32 requests, Boolean isHidden = false)
        {
            try
            {
                // Always replaced by one of the two branches below before use.
                String name = String.Empty;
                if (selectedConfigurationAtomItem != null)
                    name = selectedConfigurationAtomItem.Id.ToString();
                else
                    name = General.IdentifierPackageReadHybrids;

                //Verificar duplicidad
                var existpackage = this.Where(x => x.Name == General.IdentifierRead + General.SeparatorForName + name).FirstOrDefault();
                // The name looked up is read marker + separator + the item's Id, for example an Id
                // of 7 gives read marker + separator + "7". A null item uses the generic hybrid
                // identifier in its place.
                if (existpackage == null)
                {
                    // This constructor overload takes the equipment data, so the builder call
                    // below does not pass it again.
                    var package = new CommandRequestPackageCollection(DefinitionGroup.ReadHybrid, _EquipmentData);
                    // isHidden defaults to false and is passed straight to the builder.
                    // AddPackageHybrid never sets it.
                    if (package.AddPackageReadHybrids(General.IdentifierRead + General.SeparatorForName + name, true, selectedConfigurationAtomItem, out requests, isHidden))
                    {
                        this.Add(package);
                        return true;
                    }
                    else
                        return false;
                }
                else
                {
                    // Re-enabling, rather than queuing again, keeps one read package per item
                    // name.
                    existpackage.IsEnabled = true;
                    // Reports the number of commands already in the reused package.
                    requests = existpackage.Count();
                    return true;
                }
            }
            catch (Exception)
            {
                // An out parameter must be assigned on every return path, so the catch sets it
                // before returning false.
                requests = 0;
                return false;
            }
        }

        /// <summary>
        /// Each call queues a new write package with no duplicate check. Exceptions give false.
        /// </summary>
        public Boolean AddPackageWriteHybrid(ConfigurationAtomItem selectedConfigurationAtomItem, SettingItem selectedSettingItem, object value)
        {
            try
            {
                // Write packages are tagged WriteHybrid and built with the equipment data in the
                // constructor.
                var package = new CommandRequestPackageCollection(DefinitionGroup.WriteHybrid, _EquipmentData);
                // The name is the fixed write hybrids identifier, so several queued write packages
                // can share it.
                if (package.AddPackageWriteHybrids(General.IdentifierPackageWriteHybrids, true, selectedConfigurationAtomItem, selectedSettingItem, value))
                {
                    this.Add(package);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Queues a send package for the hybrid writes. Exceptions give false.
        /// </summary>
        public Boolean AddPackageSendHybrids()
        {
            try
            {
                // Tagged WriteHybrid with the same identifier as the writes, so
                // Delete(WriteHybrid) removes the writes and the send package together.
                var package = new CommandRequestPackageCollection(DefinitionGroup.WriteHybrid, _EquipmentData);
                // The equipment data is passed to both the constructor and the builder.
                if (package.AddPackageSendHybrid(General.IdentifierPackageWriteHybrids, true, _EquipmentData))
                {
                    this.Add(package);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion Hybrid

        #region Configuration

        /// <summary>
        /// Read path: the init package first while ConfigurationInit is null, then the block read
        /// once the start is known. A write replaces the earlier write and needs ConfigurationSize
        /// and ConfigurationInit set.
        /// </summary>
        private Int32 AddConfigurationA()
        {
            // Every path assigns this from the builder call it makes.
            Int32 requests = 0;
            if (IsRead)
            {
                // For example, a first read with ConfigurationInit null queues the init package.
                // After the caller stores a start, say 4096, and a size, say 2048, the next read
                // queues a block read with size 2048 and start 4096.
                if (ConfigurationInit == null)
                {
                    // The init package has a bare name, while block reads carry the read marker,
                    // so the init and read steps never remove each other.
                    var existpackage = this.Where(x => x.Name == General.IdentifierPackageInitConfiguration).FirstOrDefault();
                    if (existpackage != null)
                        Remove(existpackage);

                    var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationA);
                    // The init package is queued whatever count comes back.
                    requests = package.AddPackageInitConfiguration(General.IdentifierPackageInitConfiguration, _EquipmentData, true, DefinitionGroup.ConfigurationA);
                    this.Add(package);
                }
                else
                {
                    var existpackage = this.Where(x => x.Name == General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfiguration).FirstOrDefault();
                    if (existpackage != null)
                        Remove(existpackage);

                    var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationA);
                    // Both values are cast unchecked from UInt32 to int, so a value above
                    // Int32.MaxValue becomes negative.
                    requests = package.AddPackageReadConfiguration(General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfiguration, _EquipmentData, true, (int)ConfigurationSize.Value, (int)ConfigurationInit.Value, DefinitionGroup.ConfigurationA);

                    // Queued after the earlier block read with the same name was removed.
                    this.Add(package);

                }
            }
            else
            {
                //Verificar duplicidad
                var existpackage = this.Where(x => x.Name == General.IdentifierWrite + General.SeparatorForName + General.IdentifierPackageConfiguration).FirstOrDefault();
                // Only a write package with this name is removed. A queued read of the
                // configuration stays.
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationA);
                // ConfigurationSize.Value is read before ConfigurationInit.Value, so an unset size
                // throws first.
                requests = package.AddPackageWriteConfiguration(General.IdentifierWrite + General.SeparatorForName + General.IdentifierPackageConfiguration, _EquipmentData, true, StreamConfiguration, (int)ConfigurationSize.Value, (int)ConfigurationInit.Value, DefinitionGroup.ConfigurationA);
                this.Add(package);
            }
            return requests;
        }

        /// <summary>
        /// Like configuration A, but the init step also queues a memory read in the same package,
        /// before the init request.
        /// </summary>
        private Int32 AddConfigurationB()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                if (ConfigurationInit == null)
                {
                    var existpackage = this.Where(x => x.Name == General.IdentifierPackageInitConfiguration).FirstOrDefault();
                    if (existpackage != null)
                        Remove(existpackage);

                    var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationB);
                    // The memory read is named with the read marker plus the init identifier,
                    // while the init request below uses the bare init name.
                    requests = package.AddPackageReadConfigurationMemory(General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageInitConfiguration, _EquipmentData, true, DefinitionGroup.ConfigurationB);
                    // Overwrites the memory read count, so only the init request count is
                    // returned.
                    requests = package.AddPackageInitConfiguration(General.IdentifierPackageInitConfiguration, _EquipmentData, true, DefinitionGroup.ConfigurationB);
                    this.Add(package);
                }
                else
                {
                    var existpackage = this.Where(x => x.Name == General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfiguration).FirstOrDefault();
                    if (existpackage != null)
                        Remove(existpackage);

                    var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationB);
                    // Adding to a 0 start gives the same result as the plain assignment in
                    // configuration A.
                    requests += package.AddPackageReadConfiguration(General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfiguration, _EquipmentData, true, (int)ConfigurationSize.Value, (int)ConfigurationInit.Value, DefinitionGroup.ConfigurationB);
                    this.Add(package);

                }
            }
            else
            {
                // Write path identical to A apart from the group.
                var existpackage = this.Where(x => x.Name == General.IdentifierWrite + General.SeparatorForName + General.IdentifierPackageConfiguration).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationB);
                requests = package.AddPackageWriteConfiguration(General.IdentifierWrite + General.SeparatorForName + General.IdentifierPackageConfiguration, _EquipmentData, true, StreamConfiguration, (int)ConfigurationSize.Value, (int)ConfigurationInit.Value, DefinitionGroup.ConfigurationB);
                this.Add(package);
            }
            return requests;
        }

        /// <summary>
        /// Same flow as configuration A, with no memory read step.
        /// </summary>
        private Int32 AddConfigurationC()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                if (ConfigurationInit == null)
                {
                    var existpackage = this.Where(x => x.Name == General.IdentifierPackageInitConfiguration).FirstOrDefault();
                    if (existpackage != null)
                        Remove(existpackage);

                    var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationC);
                    // C has no memory read, so its init step matches A's.
                    requests = package.AddPackageInitConfiguration(General.IdentifierPackageInitConfiguration, _EquipmentData, true, DefinitionGroup.ConfigurationC);
                    this.Add(package);
                }
                else
                {
                    var existpackage = this.Where(x => x.Name == General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfiguration).FirstOrDefault();
                    if (existpackage != null)
                        Remove(existpackage);

                    var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationC);
                    // Block read for C, with the same casts and .Value reads as A.
                    requests = package.AddPackageReadConfiguration(General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfiguration, _EquipmentData, true, (int)ConfigurationSize.Value, (int)ConfigurationInit.Value, DefinitionGroup.ConfigurationC);
                    this.Add(package);

                }
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierWrite + General.SeparatorForName + General.IdentifierPackageConfiguration).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationC);
                // Block write for C, with the same argument order as A.
                requests = package.AddPackageWriteConfiguration(General.IdentifierWrite + General.SeparatorForName + General.IdentifierPackageConfiguration, _EquipmentData, true, StreamConfiguration, (int)ConfigurationSize.Value, (int)ConfigurationInit.Value, DefinitionGroup.ConfigurationC);
                this.Add(package);
            }
            return requests;
        }

        /// <summary>
        /// Same flow as configuration B, including the memory read before init.
        /// </summary>
        private Int32 AddConfigurationD()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                if (ConfigurationInit == null)
                {
                    var existpackage = this.Where(x => x.Name == General.IdentifierPackageInitConfiguration).FirstOrDefault();
                    if (existpackage != null)
                        Remove(existpackage);

                    var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationD);
                    // D queues the memory read and then the init request in one package, as B
                    // does.
                    requests = package.AddPackageReadConfigurationMemory(General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageInitConfiguration, _EquipmentData, true, DefinitionGroup.ConfigurationD);
                    requests = package.AddPackageInitConfiguration(General.IdentifierPackageInitConfiguration, _EquipmentData, true, DefinitionGroup.ConfigurationD);
                    this.Add(package);
                }
                else
                {
                    var existpackage = this.Where(x => x.Name == General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfiguration).FirstOrDefault();
                    if (existpackage != null)
                        Remove(existpackage);

                    var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationD);
                    // The block read count is added to 0, as in B.
                    requests += package.AddPackageReadConfiguration(General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfiguration, _EquipmentData, true, (int)ConfigurationSize.Value, (int)ConfigurationInit.Value, DefinitionGroup.ConfigurationD);
                    this.Add(package);

                }
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierWrite + General.SeparatorForName + General.IdentifierPackageConfiguration).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationD);
                // Block write for D.
                requests = package.AddPackageWriteConfiguration(General.IdentifierWrite + General.SeparatorForName + General.IdentifierPackageConfiguration, _EquipmentData, true, StreamConfiguration, (int)ConfigurationSize.Value, (int)ConfigurationInit.Value, DefinitionGroup.ConfigurationD);
                this.Add(package);
            }
            return requests;
        }

        /// <summary>
        /// Same flow as configuration B, including the memory read before init.
        /// </summary>
        private Int32 AddConfigurationE()
        {
            Int32 requests = 0;
            if (IsRead)
            {
                if (ConfigurationInit == null)
                {
                    var existpackage = this.Where(x => x.Name == General.IdentifierPackageInitConfiguration).FirstOrDefault();
                    if (existpackage != null)
                        Remove(existpackage);

                    var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationE);
                    // E has the same memory read then init sequence as B and D.
                    requests = package.AddPackageReadConfigurationMemory(General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageInitConfiguration, _EquipmentData, true, DefinitionGroup.ConfigurationE);
                    requests = package.AddPackageInitConfiguration(General.IdentifierPackageInitConfiguration, _EquipmentData, true, DefinitionGroup.ConfigurationE);

                    this.Add(package);
                }
                else
                {
                    var existpackage = this.Where(x => x.Name == General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfiguration).FirstOrDefault();
                    if (existpackage != null)
                        Remove(existpackage);

                    var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationE);
                    // The block read count is added to 0.
                    requests += package.AddPackageReadConfiguration(General.IdentifierRead + General.SeparatorForName + General.IdentifierPackageConfiguration, _EquipmentData, true, (int)ConfigurationSize.Value, (int)ConfigurationInit.Value, DefinitionGroup.ConfigurationE);
                    this.Add(package);

                }
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierWrite + General.SeparatorForName + General.IdentifierPackageConfiguration).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationE);
                // Block write for E.
                requests = package.AddPackageWriteConfiguration(General.IdentifierWrite + General.SeparatorForName + General.IdentifierPackageConfiguration, _EquipmentData, true, StreamConfiguration, (int)ConfigurationSize.Value, (int)ConfigurationInit.Value, DefinitionGroup.ConfigurationE);
                this.Add(package);
            }
            return requests;
        }

        /// <summary>
        /// Queues a general read for each visible configuration atom that has a general read item.
        /// The returned count is only from the last atom that queued.
        /// </summary>
        private Int32 AddConfigurationF()
        {
            // Each general read call overwrites this through the out parameter.
            Int32 requests = 0;
            ConfigurationAtomItem selectedConfigurationAtomItem = null;
            // On a write nothing is queued and 0 is returned.
            if (IsRead)
            {
                for (int i = 0; i < _EquipmentData.ConfigurationsAtom.Where(x => !x.IsHidden).Count(); i++)
                {

                    // The filtered list is built again on every pass. The index matches the loop
                    // bound because both count visible atoms only.
                    selectedConfigurationAtomItem = _EquipmentData.ConfigurationsAtom.Where(x => !x.IsHidden).ToList()[i].ConfigurationAtomItems.Where(x => x.CommandNameRead == General.CommandConfigurationReadGeneral).FirstOrDefault();
                    // The bool result is ignored. Only the out count is kept.
                    if (!ReferenceEquals(selectedConfigurationAtomItem, null))
                        AddPackageReadConfigurationsGeneral(selectedConfigurationAtomItem, out requests);
                }
            }
            return requests;
        }

        /// <summary>
        /// The duplicate check looks for the identifier plus the item name, but the new package is
        /// named with the bare identifier. So the check finds it only when the builder adds the
        /// name itself. A null item throws, and the exception is caught as false.
        /// </summary>
        public Boolean AddPackageReadConfigurationsGeneral(ConfigurationAtomItem selectedConfigurationAtomItem, out Int32 requests)
        {
            try
            {
                // The item's Name is read inside the lambda, so a null item throws here only when
                // the queue has at least one package. With an empty queue, the null item reaches
                // the builder instead.
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageReadConfigurationsGeneral + selectedConfigurationAtomItem.Name).FirstOrDefault();

                if (existpackage == null)
                {

                    // Tagged ReadConfigurationGeneralF, the same group that Add routes to
                    // AddConfigurationF.
                    var package = new CommandRequestPackageCollection(DefinitionGroup.ReadConfigurationGeneralF, _EquipmentData);
                    if (package.AddPackageReadConfigurations(General.IdentifierPackageReadConfigurationsGeneral, true, selectedConfigurationAtomItem, _EquipmentData, out requests))
                    {
                        this.Add(package);
                        return true;
                    }
                    else
                        return false;
                }
                else
                {
                    existpackage.IsEnabled = true;
                    // Reports the command count of the reused package, not a newly built one.
                    requests = existpackage.Count();
                    return true;
                }
            }
            catch (Exception)
            {
                requests = 0;
                return false;
            }
        }

        /// <summary>
        /// Same duplicate rule as the general read, under the ReadConfigurationF group.
        /// </summary>
        public Boolean AddPackageReadConfigurations(ConfigurationAtomItem selectedConfigurationAtomItem, out Int32 requests)
        {
            try
            {
                // The same null-item behaviour as the general read applies to this lookup.
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageReadConfigurations + selectedConfigurationAtomItem.Name).FirstOrDefault();

                if (existpackage == null)
                {

                    // Tagged ReadConfigurationF. Add has no case for this group.
                    var package = new CommandRequestPackageCollection(DefinitionGroup.ReadConfigurationF, _EquipmentData);
                    // Uses the same package builder as the general read, with the plain read
                    // configurations identifier.
                    if (package.AddPackageReadConfigurations(General.IdentifierPackageReadConfigurations, true, selectedConfigurationAtomItem, _EquipmentData, out requests))
                    {
                        this.Add(package);
                        return true;
                    }
                    else
                        return false;
                }
                else
                {
                    existpackage.IsEnabled = true;
                    // Reports the command count already held by the reused package.
                    requests = existpackage.Count();
                    return true;
                }
            }
            catch (Exception)
            {
                requests = 0;
                return false;
            }
        }

        /// <summary>
        /// Each call queues a new general write package with no duplicate check.
        /// </summary>
        public Boolean AddPackageWriteConfigurationsGeneral(ConfigurationAtomItem selectedConfigurationAtomItem, object configurationItemValue)
        {
            try
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.WriteConfigurationGeneralF, _EquipmentData);
                // This overload takes the item and value, unlike the block write used by
                // configuration A to E.
                if (package.AddPackageWriteConfiguration(General.IdentifierPackageWriteConfigurationsGeneral, true, selectedConfigurationAtomItem, configurationItemValue, _EquipmentData))
                {
                    this.Add(package);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Each call queues a new write package with no duplicate check.
        /// </summary>
        public Boolean AddPackageWriteConfigurations(ConfigurationAtomItem selectedConfigurationAtomItem, object configurationItemValue)
        {
            try
            {
                var package = new CommandRequestPackageCollection(DefinitionGroup.WriteConfigurationF, _EquipmentData);
                // Same builder as the general write, with the plain write configurations
                // identifier.
                if (package.AddPackageWriteConfiguration(General.IdentifierPackageWriteConfigurations, true, selectedConfigurationAtomItem, configurationItemValue, _EquipmentData))
                {
                    this.Add(package);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Queues the send package under the same identifier as the configuration writes.
        /// </summary>
        public Boolean AddPackageSendConfigurations()
        {
            try
            {
                // Shares WriteConfigurationF and the write identifier with the write packages, so
                // a name lookup cannot tell them apart.
                var package = new CommandRequestPackageCollection(DefinitionGroup.WriteConfigurationF, _EquipmentData);
                if (package.AddPackageSendConfiguration(General.IdentifierPackageWriteConfigurations, true, _EquipmentData))
                {
                    this.Add(package);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Settings

        /// <summary>
        /// Setting A. IsEnabled only re-enables an existing write. A read queues once and
        /// re-enables on repeat. A write creates the package once and later edits update it. Names
        /// are built as table, then read or write marker, then setting name.
        /// </summary>
        private Int32 AddSetting()
        {
            // Only the read branch assigns this. The enable and write paths leave 0, and Add drops
            // the value for setting groups anyway.
            Int32 requests = 0;
            // IsEnabled is checked first, so while it is true both reads and writes are blocked
            // and only re-enabling happens.
            if (IsEnabled)
            {
                // The extra group filter means a package with the same name but another setting
                // group or the curve group is not re-enabled here.
                var settingA = this.Where(x => x.Name == Table.ToString() + General.SeparatorForName
                                                              + General.IdentifierWrite + General.SeparatorForName + SelectedSetting.Name).Where(x => x.Group == DefinitionGroup.SettingA).FirstOrDefault();
                // With no matching write queued, nothing happens.
                if (settingA != null)
                    settingA.IsEnabled = true;
            }
            else if (IsRead)
            {
                // The read key uses the read marker, so a queued write with the same table and
                // setting does not block a new read.
                var existareapackage = this.Where(x => x.Name == Table.ToString() + General.SeparatorForName
                                                              + General.IdentifierRead + General.SeparatorForName + SelectedSetting.Name).Where(x => x.Group == DefinitionGroup.SettingA).FirstOrDefault();
                if (existareapackage == null)
                {
                    var package = new CommandRequestPackageCollection(DefinitionGroup.SettingA);
                    requests = package.AddPackageReadSetting(Table.ToString() + General.SeparatorForName
                                                            + General.IdentifierRead + General.SeparatorForName + SelectedSetting.Name, _EquipmentData, true, SelectedSetting, Table, DefinitionGroup.SettingA);
                    // The read package is queued whatever count the builder returns.
                    this.Add(package);
                }
                else
                {
                    // Re-enabling keeps one read package per table and setting in this group.
                    existareapackage.IsEnabled = true;
                }
            }
            else
            {
                var existareapackage = this.Where(x => x.Name == Table.ToString() + General.SeparatorForName
                                                              + General.IdentifierWrite + General.SeparatorForName + SelectedSetting.Name).Where(x => x.Group == DefinitionGroup.SettingA).FirstOrDefault();
                if (existareapackage == null)
                {
                    // The write builder's result is not kept, so the package is queued even if the
                    // builder added nothing, and this path returns 0.
                    var package = new CommandRequestPackageCollection(DefinitionGroup.SettingA);
                    package.AddPackageWriteSettingA(Table.ToString() + General.SeparatorForName
                                                            + General.IdentifierWrite + General.SeparatorForName + SelectedSetting.Name, _EquipmentData, true, SelectedSetting, Table, SelectedSettingItem, Data, DefinitionGroup.SettingA);
                    // Later writes with the same table and setting go to the update branch, so
                    // edits gather in this package.
                    this.Add(package);
                }
                else
                    existareapackage.UpdatePackageWriteSettingA(_EquipmentData, Table, SelectedSettingItem, Data, DefinitionGroup.SettingA);
            }
            return requests;
        }

        /// <summary>
        /// Same flow as setting A, with the F builders and group.
        /// </summary>
        private Int32 AddSettingF()
        {
            Int32 requests = 0;
            if (IsEnabled)
            {
                // Group F filter, so packages of A, G or H with the same name are ignored.
                var settingF = this.Where(x => x.Name == Table.ToString() + General.SeparatorForName
                                                              + General.IdentifierWrite + General.SeparatorForName + SelectedSetting.Name).Where(x => x.Group == DefinitionGroup.SettingF).FirstOrDefault();
                if (settingF != null)
                    settingF.IsEnabled = true;
            }
            else if (IsRead)
            {
                var existareapackage = this.Where(x => x.Name == Table.ToString() + General.SeparatorForName
                                                              + General.IdentifierRead + General.SeparatorForName + SelectedSetting.Name).Where(x => x.Group == DefinitionGroup.SettingF).FirstOrDefault();
                if (existareapackage == null)
                {
                    var package = new CommandRequestPackageCollection(DefinitionGroup.SettingF);
                    // F reads use the same generic read builder as A.
                    requests = package.AddPackageReadSetting(Table.ToString() + General.SeparatorForName
                                                            + General.IdentifierRead + General.SeparatorForName + SelectedSetting.Name, _EquipmentData, true, SelectedSetting, Table, DefinitionGroup.SettingF);
                    this.Add(package);
                }
                else
                {
                    existareapackage.IsEnabled = true;
                }
            }
            else
            {
                var existareapackage = this.Where(x => x.Name == Table.ToString() + General.SeparatorForName
                                                              + General.IdentifierWrite + General.SeparatorForName + SelectedSetting.Name).Where(x => x.Group == DefinitionGroup.SettingF).FirstOrDefault();
                if (existareapackage == null)
                {
                    // The F write builder's result is not kept, and the package is queued
                    // regardless.
                    var package = new CommandRequestPackageCollection(DefinitionGroup.SettingF);
                    package.AddPackageWriteSettingF(Table.ToString() + General.SeparatorForName
                                                            + General.IdentifierWrite + General.SeparatorForName + SelectedSetting.Name, _EquipmentData, true, SelectedSetting, Table, SelectedSettingItem, Data, DefinitionGroup.SettingF);
                    this.Add(package);
                }
                else
                    existareapackage.UpdatePackageWriteSettingF(_EquipmentData, Table, SelectedSettingItem, Data, DefinitionGroup.SettingF);
            }
            return requests;
        }

        /// <summary>
        /// Same flow as setting A, but package names use NameTranslated instead of Name.
        /// </summary>
        private Int32 AddSettingG()
        {
            Int32 requests = 0;
            if (IsEnabled)
            {
                // Keyed on NameTranslated, so a setting whose Name and NameTranslated differ gets
                // different package names in groups A and G.
                var settingG = this.Where(x => x.Name == Table.ToString() + General.SeparatorForName
                                                              + General.IdentifierWrite + General.SeparatorForName + SelectedSetting.NameTranslated).Where(x => x.Group == DefinitionGroup.SettingG).FirstOrDefault();
                if (settingG != null)
                    settingG.IsEnabled = true;
            }
            else if (IsRead)
            {
                var existareapackage = this.Where(x => x.Name == Table.ToString() + General.SeparatorForName
                                                              + General.IdentifierRead + General.SeparatorForName + SelectedSetting.NameTranslated).Where(x => x.Group == DefinitionGroup.SettingG).FirstOrDefault();
                if (existareapackage == null)
                {
                    var package = new CommandRequestPackageCollection(DefinitionGroup.SettingG);
                    // G has its own read builder.
                    requests = package.AddPackageReadSettingG(Table.ToString() + General.SeparatorForName
                                                            + General.IdentifierRead + General.SeparatorForName + SelectedSetting.NameTranslated, _EquipmentData, true, SelectedSetting, Table, DefinitionGroup.SettingG);
                    this.Add(package);
                }
                else
                {
                    existareapackage.IsEnabled = true;
                }
            }
            else
            {
                var existareapackage = this.Where(x => x.Name == Table.ToString() + General.SeparatorForName
                                                              + General.IdentifierWrite + General.SeparatorForName + SelectedSetting.NameTranslated).Where(x => x.Group == DefinitionGroup.SettingG).FirstOrDefault();
                if (existareapackage == null)
                {
                    // The G write package is queued whatever its builder does.
                    var package = new CommandRequestPackageCollection(DefinitionGroup.SettingG);
                    package.AddPackageWriteSettingG(Table.ToString() + General.SeparatorForName
                                                            + General.IdentifierWrite + General.SeparatorForName + SelectedSetting.NameTranslated, _EquipmentData, true, SelectedSetting, Table, SelectedSettingItem, Data, DefinitionGroup.SettingG);
                    this.Add(package);
                }
                else
                    existareapackage.UpdatePackageWriteSettingG(_EquipmentData, Table, SelectedSettingItem, Data, DefinitionGroup.SettingG);
            }
            return requests;
        }

        /// <summary>
        /// Same flow as setting G, with the H builders, also keyed on NameTranslated.
        /// </summary>
        private Int32 AddSettingH()
        {
            Int32 requests = 0;
            if (IsEnabled)
            {
                // H also keys on NameTranslated with its own group filter.
                var settingH = this.Where(x => x.Name == Table.ToString() + General.SeparatorForName
                                                              + General.IdentifierWrite + General.SeparatorForName + SelectedSetting.NameTranslated).Where(x => x.Group == DefinitionGroup.SettingH).FirstOrDefault();
                if (settingH != null)
                    settingH.IsEnabled = true;
            }
            else if (IsRead)
            {
                var existareapackage = this.Where(x => x.Name == Table.ToString() + General.SeparatorForName
                                                              + General.IdentifierRead + General.SeparatorForName + SelectedSetting.NameTranslated).Where(x => x.Group == DefinitionGroup.SettingH).FirstOrDefault();
                if (existareapackage == null)
                {
                    var package = new CommandRequestPackageCollection(DefinitionGroup.SettingH);
                    // H has its own read builder.
                    requests = package.AddPackageReadSettingH(Table.ToString() + General.SeparatorForName
                                                            + General.IdentifierRead + General.SeparatorForName + SelectedSetting.NameTranslated, _EquipmentData, true, SelectedSetting, Table, DefinitionGroup.SettingH);
                    this.Add(package);
                }
                else
                {
                    existareapackage.IsEnabled = true;
                }
            }
            else
            {
                var existareapackage = this.Where(x => x.Name == Table.ToString() + General.SeparatorForName
                                                              + General.IdentifierWrite + General.SeparatorForName + SelectedSetting.NameTranslated).Where(x => x.Group == DefinitionGroup.SettingH).FirstOrDefault();
                if (existareapackage == null)
                {
                    // The H write package is queued whatever its builder does.
                    var package = new CommandRequestPackageCollection(DefinitionGroup.SettingH);
                    package.AddPackageWriteSettingH(Table.ToString() + General.SeparatorForName
                                                            + General.IdentifierWrite + General.SeparatorForName + SelectedSetting.NameTranslated, _EquipmentData, true, SelectedSetting, Table, SelectedSettingItem, Data, DefinitionGroup.SettingH);
                    this.Add(package);
                }
                else
                    existareapackage.UpdatePackageWriteSettingH(_EquipmentData, Table, SelectedSettingItem, Data, DefinitionGroup.SettingH);
            }
            return requests;
        }

        /// <summary>
        /// Setting configuration keyed by setting group and table. Packages are queued only when
        /// they produce requests. A queued write is updated only while IsEnabled is false; when it
        /// is true the write is just re-enabled.
        /// </summary>
        private Int32 AddSettingConfigurationsA()
        {
            Int32 requests = 0;
            // IsConfirm starts false from the constructor. While it is true, IsRead and IsEnabled
            // are not read at all.
            if (!IsConfirm)
            {
                if (IsRead)
                {
                    var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationSettingA);
                    // For example, SettingGroup 1 and Table 3 name the read as read marker +
                    // separator + "1" + separator + "3". No lookup is made, so each read builds a
                    // new package.
                    requests = package.AddPackageReadSettingConfiguration(General.IdentifierRead + General.SeparatorForName + SettingGroup.ToString() + General.SeparatorForName + Table.ToString(), _EquipmentData, true, SettingGroup, Table, DefinitionGroup.ConfigurationSettingA);
                    // An empty read is dropped, so Add returns 0 and nothing is queued.
                    if (requests > 0)
                        this.Add(package);
                }
                else
                {
                    // The write lookup adds a group filter, so only ConfigurationSettingA packages
                    // with that name match.
                    var existpackage = this.Where(x => x.Name == General.IdentifierWrite + General.SeparatorForName + SettingGroup.ToString() + General.SeparatorForName + Table.ToString()).Where(x => x.Group == DefinitionGroup.ConfigurationSettingA).FirstOrDefault();
                    if (existpackage == null)
                    {
                        var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationSettingA);
                        // A first write joins the queue only when its count is positive, so the
                        // next call retries the create.
                        requests = package.AddPackageWriteSettingConfiguration(General.IdentifierWrite + General.SeparatorForName + SettingGroup.ToString() + General.SeparatorForName + Table.ToString(), _EquipmentData, true, SettingGroup, Table, SelectedSettingItem, Data, DefinitionGroup.ConfigurationSettingA);
                        if (requests > 0)
                            this.Add(package);
                    }
                    else if (!IsEnabled)
                        requests = existpackage.UpdatePackageWriteSettingConfiguration(_EquipmentData, Table, SelectedSettingItem, Data, DefinitionGroup.ConfigurationSettingA);
                    else
                        existpackage.IsEnabled = true;
                }
            }
            else
            {
                // Response name built from group and confirm markers with zero fields, passed to
                // the confirmation builder as the name to match.
                var name = General.IdentifierWrite + General.SeparatorResponseName + SettingGroup.ToString() + General.SeparatorResponseName + General.CharZero + General.SeparatorForName + General.IdentifierConfirm + General.SeparatorResponseName + General.CharZero;
                // Each confirmation builds a new package. No earlier confirmation is looked up or
                // removed.
                var package = new CommandRequestPackageCollection(DefinitionGroup.ConfigurationSettingA);
                // The queued name is write marker + separator + group, without the table, while
                // the name argument carries the response form used for matching.
                requests = package.AddPackageConfirmConfiguration(General.IdentifierWrite + General.SeparatorForName + SettingGroup.ToString(), _EquipmentData, name, CommandName, Data, DefinitionGroup.ConfigurationSettingA);
                if (requests > 0)
                    this.Add(package);
            }
            return requests;
        }

        #endregion Settings

        #region Curves

        /// <summary>
        /// Curve help setting. Packages are always tagged and looked up as CurveHelpASetting, and
        /// the write side reuses the setting A builders.
        /// </summary>
        private Int32 AddCurveHelpSetting()
        {
            Int32 requests = 0;
            if (IsEnabled)
            {
                // The curve write lookup filters on CurveHelpASetting, whichever curve group came
                // in.
                var setting = this.Where(x => x.Name == Table.ToString() + General.SeparatorForName
                                                              + General.IdentifierWrite + General.SeparatorForName + SelectedSetting.Name).Where(x => x.Group == DefinitionGroup.CurveHelpASetting).FirstOrDefault();
                if (setting != null)
                    setting.IsEnabled = true;
            }
            else if (IsRead)
            {
                var package = this.Where(x => x.Name == Table.ToString() + General.SeparatorForName
                                                              + General.IdentifierRead + General.SeparatorForName + SelectedSetting.Name).Where(x => x.Group == DefinitionGroup.CurveHelpASetting).FirstOrDefault();
                if (package == null)
                {
                    package = new CommandRequestPackageCollection(DefinitionGroup.CurveHelpASetting);
                    // The read uses the generic setting read builder, shared with setting A and F.
                    requests = package.AddPackageReadSetting(Table.ToString() + General.SeparatorForName
                                                            + General.IdentifierRead + General.SeparatorForName + SelectedSetting.Name, _EquipmentData, true, SelectedSetting, Table, DefinitionGroup.CurveHelpASetting);
                    // The curve read package is queued whatever count the builder returns.
                    this.Add(package);
                }
                else
                {
                    package.IsEnabled = true;
                }
            }
            else
            {
                var setting = this.Where(x => x.Name == Table.ToString() + General.SeparatorForName
                                                              + General.IdentifierWrite + General.SeparatorForName + SelectedSetting.Name).Where(x => x.Group == DefinitionGroup.CurveHelpASetting).FirstOrDefault();
                if (setting == null)
                {
                    setting = new CommandRequestPackageCollection(DefinitionGroup.CurveHelpASetting);
                    // The setting A write builder's count is discarded here too, so the curve
                    // write path returns 0.
                    setting.AddPackageWriteSettingA(Table.ToString() + General.SeparatorForName
                                                            + General.IdentifierWrite + General.SeparatorForName + SelectedSetting.Name, _EquipmentData, true, SelectedSetting, Table, SelectedSettingItem, Data, DefinitionGroup.CurveHelpASetting);
                    this.Add(setting);
                }
                else
                    setting.UpdatePackageWriteSettingA(_EquipmentData, Table, SelectedSettingItem, Data, DefinitionGroup.CurveHelpASetting);
            }
            return requests;
        }

        #endregion Curves

        #region Date

        /// <summary>
        /// Date and time read or write. Each replaces its own earlier package. A write sends
        /// CustomDateTime, which may be null.
        /// </summary>
        private void AddDateTime()
        {
            if (IsRead)
            {
                // Read and write packages have separate names, so a read does not drop a pending
                // write.
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageReadDateTime).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.DateTime);
                // The read passes false, while the write below passes true.
                if (package.AddPackageReadDateTime(General.IdentifierPackageReadDateTime, _EquipmentData, false))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
            else
            {
                var existpackage = this.Where(x => x.Name == General.IdentifierPackageWriteDateTime).FirstOrDefault();
                if (existpackage != null)
                    Remove(existpackage);

                var package = new CommandRequestPackageCollection(DefinitionGroup.DateTime);
                // CustomDateTime goes through as a nullable value. What a null means is up to the
                // builder.
                if (package.AddPackageWriteDateTime(General.IdentifierPackageWriteDateTime, _EquipmentData, true, CustomDateTime))
                {
                    this.Add(package);
                    IsAdded = true;
                }
                else
                    IsAdded = false;
            }
        }

        #endregion Date

        #region Maneuver

        /// <summary>
        /// Only one maneuver package stays queued. It is queued even when it has 0 requests.
        /// </summary>
        private Int32 AddManeuver()
        {
            // Lookup by the maneuver name alone, so only one maneuver package stays queued
            // whatever number it carried.
            var existpackage = this.Where(x => x.Name == General.IdentifierPackageManeuver).FirstOrDefault();
            if (existpackage != null)
                Remove(existpackage);

            var package = new CommandRequestPackageCollection(DefinitionGroup.Maneuver);
            // Maneuver is a plain int, so it is 0 when the caller never set it.
            Int32 requests = package.AddPackageManeuver(General.IdentifierPackageManeuver, _EquipmentData, true, Maneuver);
            // Queued before the count is returned, even when that count is 0.
            this.Add(package);
            return requests;
        }

        #endregion Maneuver

        #endregion
    }
}
