/*
 * Builds the lists of device command requests that read fault reports, fault events, oscillo
 * reports, oscillo features and oscillo data rows, or delete stored faults, for one piece of
 * equipment. Each builder sets the package name, the once flag and a repeat counter of 1. It then
 * creates CommandRequest objects for a definition group and command, keeps only those whose
 * MapCommandFound is true, numbers them from the shared _Key counter and appends them in order.
 * Multi-step packages add an oscillo index request first, then an event, feature or data-row index
 * set to 1, then the read sized by amount; report packages add index and report pairs instead. The
 * request at _PositionRequest is selected and the package enabled only when the whole list holds
 * exactly the expected number of requests. Requests that were found stay in the list even when
 * that check fails, and each builder reports the outcome either as a bool or as Count.
 */
using System;
using System.Collections.Generic;
using Dalnonia.SICom.Infrastructure.Resources;

namespace Dalnonia.SICom.App.Engine.Dto
{
    /// <summary>
    /// Contains the requests for a complete command.
    /// </summary>
    public partial class CommandRequestPackageCollection: List<CommandRequest>
    {
        #region [ Public Methods ]


        /// <summary>
        /// Agrega paquete con index, request, report extend para fautreports
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <param name="faultReports"></param>
        /// <returns></returns>
        public int AddPackageFaultReportsG(string packageName, EquipmentData equipmentData, Boolean once, int faultReports)
        {
            // Name, the once flag and the repeat counter are package-wide settings, so each build
            // call overwrites whatever an earlier call on this collection left there.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // Indexes run from 1 to faultReports inclusive, so faultReports = 3 builds pairs for
            // 1, 2 and 3. Zero or a negative value skips the loop entirely and leaves the package
            // disabled.
            for (var index = 1; index < faultReports + 1; index++)
            {
                // The index request carries the 1-based index as a boxed value. Its name joins
                // RequestOscilloIndex, the response-name separator and the index, so each index
                // request in this package gets its own name.
                var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.FaultReportG,
                                                 General.RequestOscilloIndex + General.SeparatorResponseName + index,
                                                 General.CommandOscilloIndex, equipmentData.MapModbusVersionId, true, (object)index,
                                                 equipmentData);
                // A request whose command has no map entry for this equipment's map version is
                // dropped. Because the report request is built only inside this branch, a missing
                // index mapping also skips its report, which keeps every report directly after its
                // own index request.
                if (request.MapCommandFound)
                {
                    // Count is read before Add, so the value passed is the zero-based position
                    // this request will take. On an empty list with all mappings found, index 1
                    // gets 0 and its report 1, and index 2 gets 2 and its report 3.
                    request.InitReadOscilloReportRequest(Count);
                    // Keys come from the shared _Key counter and rise by one per added request.
                    // Nothing in these builders resets _Key, so numbering continues across
                    // successive builder calls on the same collection.
                    request.Key = _Key;
                    _Key++;
                    Add(request);

                    // The report request takes no index value. Its name pairs RequestOscilloReport
                    // with the for-name separator and the same index, and it uses the extended FL
                    // report command rather than the plain report command.
                    request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.FaultReportG,
                                                 General.RequestOscilloReport + General.SeparatorForName + index,
                                                 General.CommandOscilloReportExtendFL, equipmentData.MapModbusVersionId,
                                                 true, equipmentData);
                    // If only the report mapping is missing, the index request stays in the list
                    // alone. Count then falls short of twice faultReports and the package is not
                    // enabled.
                    if (request.MapCommandFound)
                    {
                        request.InitReadOscilloReportRequest(Count);
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }
                }
            }
            // The package is enabled only when every index and report pair was added, so
            // faultReports = 3 needs Count = 6. Count covers the whole list, so items left from an
            // earlier call also affect the comparison. The faultReports > 0 guard stops an empty
            // list from matching 0 * 2.
            if (faultReports > 0 && Count == (faultReports * 2))
            {
                // The request at _PositionRequest becomes the selected one. List indexing throws
                // ArgumentOutOfRangeException if that position is not below Count.
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            // Returns the list size rather than a flag, so the caller must compare it with twice
            // faultReports itself. With 3 reports and one report mapping missing, the result would
            // be 5.
            return Count;

        }
        /// <summary>
        /// Agrega paquete con index, request, report extend para fautreports
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <param name="faultReports"></param>
        /// <returns></returns>
        public int AddPackageFaultReportsJ(string packageName, EquipmentData equipmentData, Boolean once, int faultReports)
        {
            // Same two-step index and report build as AddPackageFaultReportsG. The only difference
            // is the FaultReportJ definition group used for every lookup.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // The 1-based loop matches the G builder, so the index values sent to the device are
            // the same for both groups.
            for (var index = 1; index < faultReports + 1; index++)
            {
                // The per-index name is built as in the G builder, so the responses for each index
                // request stay separately named.
                var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.FaultReportJ,
                                                 General.RequestOscilloIndex + General.SeparatorResponseName + index,
                                                 General.CommandOscilloIndex, equipmentData.MapModbusVersionId, true, (object)index,
                                                 equipmentData);
                if (request.MapCommandFound)
                {
                    request.InitReadOscilloReportRequest(Count);
                    request.Key = _Key;
                    _Key++;
                    Add(request);

                    // The report request again uses the FL extended report command and a name that
                    // ends in the index.
                    request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.FaultReportJ,
                                                 General.RequestOscilloReport + General.SeparatorForName + index,
                                                 General.CommandOscilloReportExtendFL, equipmentData.MapModbusVersionId,
                                                 true, equipmentData);
                    if (request.MapCommandFound)
                    {
                        request.InitReadOscilloReportRequest(Count);
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }
                }
            }
            // With faultReports = 4, enabling needs eight requests. Anything less leaves IsEnabled
            // and the selected request as they were before this call, since neither is cleared
            // here.
            if (faultReports > 0 && Count == (faultReports * 2))
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            // Returns Count, so a partly built package shows up to the caller as a number below
            // twice faultReports.
            return Count;

        }
        /// <summary>
        /// Agrega paquete con index, request, report extend para fautreports
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <param name="faultReports"></param>
        /// <returns></returns>
        public bool AddPackageFaultReportsH(string packageName, EquipmentData equipmentData, Boolean once, int faultReports)
        {
            // Uses the FaultReportH group with fixed request names and the
            // CommandOscilloReportExtend command, and answers with a bool instead of Count.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            for (var index = 1; index < faultReports + 1; index++)
            {
                // Unlike the G and J builders, every index request here gets the same
                // RequestOscilloIndex name. Only the boxed index value tells the pairs apart.
                var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.FaultReportH,
                                                 General.RequestOscilloIndex, General.CommandOscilloIndex,
                                                 equipmentData.MapModbusVersionId, true, (object)index, equipmentData);

                if (request.MapCommandFound)
                {
                    // The position passed is taken before Add, as in the other report builders, so
                    // it equals the slot this request will occupy.
                    request.InitReadOscilloReportRequest(Count);
                    request.Key = _Key;
                    _Key++;
                    Add(request);

                    // Report request for the index just added, using the extended report command
                    // without the FL suffix and a fixed name.
                    request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.FaultReportH,
                                                 General.RequestOscilloReport, General.CommandOscilloReportExtend,
                                                 equipmentData.MapModbusVersionId, true, equipmentData);
                    if (request.MapCommandFound)
                    {
                        request.InitReadOscilloReportRequest(Count);
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }
                }
            }
            // True only when faultReports is positive and the list holds exactly two requests per
            // report, so 5 reports need 10.
            if (faultReports > 0 && Count == (faultReports * 2))
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
                return true;
            }
            // False covers zero or negative counts, any missing mapping, and a total that differs
            // from twice faultReports for any other reason, such as items already in the list.
            return false;

        }



        /// <summary>
        /// Agrega paquete Para fault report Nmber size 1
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <returns></returns>
        public bool AddPackageNumberFaultReportsF(string packageName, EquipmentData equipmentData, Boolean once)
        {
            // Builds a one-request package that issues CommandNumberDFR for the NumberFaultReportF
            // group and reports with a bool whether it was added and enabled.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // No extra value is passed, so this uses the overload without a boxed argument.
            var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.NumberFaultReportF,
                                             General.RequestNumberDFR, General.CommandNumberDFR,
                                             equipmentData.MapModbusVersionId, true, equipmentData);
            if (request.MapCommandFound)
            {
                // Count before Add is the position the request takes: 0 on an empty list.
                request.InitReadOscilloReportRequest(Count);
                request.Key = _Key;
                _Key++;
                Add(request);
            }
            // Enabled only if this is the sole request in the list. A missing mapping leaves Count
            // at 0, and earlier items push it above 1; both give false.
            if (Count == 1)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Agrega paquete Para fault umber size 1
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <returns></returns>
        public int AddPackageNumberFaultReportsG(string packageName, EquipmentData equipmentData, Boolean once)
        {
            // Same single-request build as AddPackageNumberFaultReportsF, but for the
            // NumberFaultReportG group. It returns Count, so 1 means ready and 0 means the command
            // was not found in the map.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.NumberFaultReportG,
                                             General.RequestNumberDFR, General.CommandNumberDFR,
                                             equipmentData.MapModbusVersionId, true, equipmentData);
            if (request.MapCommandFound)
            {
                request.InitReadOscilloReportRequest(Count);
                request.Key = _Key;
                _Key++;
                Add(request);
            }
            // Selection and enabling happen only at Count 1. Any other result is returned
            // unchanged for the caller to judge.
            if (Count == 1)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            return Count;
        }

        /// <summary>
        /// Agrega un paquete para un comando de fauktevent
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <param name="amount"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public bool AddPackageFaultEvents(string packageName, EquipmentData equipmentData, Boolean once, int amount, int fault,
                                         DefinitionGroup group)
        {
            // Builds a three-step package. It selects the fault's oscillo, sets the event index to
            // 1, then reads amount events in the caller's group. The F and H variants delegate
            // here.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // Step one passes fault as the boxed index value instead of a loop index. None of the
            // three requests here is initialised with InitReadOscilloReportRequest, unlike the
            // report builders.
            var request = new CommandRequest(equipmentData.EquipmentName, group,
                                             General.RequestOscilloIndex, General.CommandOscilloIndex,
                                             equipmentData.MapModbusVersionId, true, (object)fault, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }
            // Step two always passes the constant 1 as the event index value, whatever amount or
            // fault are.
            request = new CommandRequest(equipmentData.EquipmentName, group,
                                             General.RequestOscilloEventIndex, General.CommandOscilloEventIndex,
                                             equipmentData.MapModbusVersionId, true, (object)1, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // Step three uses the overload that takes amount as an int before the flag instead of
            // a boxed value. amount is not validated here, so zero or negative values reach the
            // request as given.
            request = new CommandRequest(equipmentData.EquipmentName, group,
                                             General.RequestFaultEvent, General.CommandFaultEvent,
                                             equipmentData.MapModbusVersionId, amount, true, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // Each step is added independently, so a missing mapping in one step only leaves that
            // request out. The package is enabled only when all three are present and nothing else
            // is in the list.
            if (Count == 3)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Agrega un paquete para un comando de fauktevent
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <param name="amount"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public bool AddPackageFaultEventsF(string packageName, EquipmentData equipmentData, Boolean once, int amount, int fault,
                                         DefinitionGroup group)
        {
            // Delegates unchanged to AddPackageFaultEvents, so the result is true only when all
            // three requests were added.
            return AddPackageFaultEvents(packageName, equipmentData, once, amount, fault, group);
        }

        /// <summary>
        /// Agrega un paquete para un comando de fauktevent
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <param name="amount"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public int AddPackageFaultEventsG(string packageName, EquipmentData equipmentData, Boolean once, int amount, int fault,
                                         DefinitionGroup group)
        {
            // Same three requests as AddPackageFaultEvents for the passed group, but returns
            // Count. A result of 3 means complete, and a smaller value shows how many mappings
            // were found.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // The oscillo is chosen by the fault argument, boxed as the request value.
            var request = new CommandRequest(equipmentData.EquipmentName, group,
                                             General.RequestOscilloIndex, General.CommandOscilloIndex,
                                             equipmentData.MapModbusVersionId, true, (object)fault, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }
            // The event index starts at the constant 1, as in the bool variant.
            request = new CommandRequest(equipmentData.EquipmentName, group,
                                             General.RequestOscilloEventIndex, General.CommandOscilloEventIndex,
                                             equipmentData.MapModbusVersionId, true, (object)1, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }
            // amount sizes the event read through the int overload.
            request = new CommandRequest(equipmentData.EquipmentName, group,
                                             General.RequestFaultEvent, General.CommandFaultEvent,
                                             equipmentData.MapModbusVersionId, amount, true, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // Selecting and enabling need exactly three items in the list; otherwise only the
            // count is reported.
            if (Count == 3)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            // The caller receives the raw count and decides whether 3 was reached.
            return Count;
        }

        /// <summary>
        /// Agrega un paquete para un comando de fauktevent
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <param name="amount"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public int AddPackageFaultEventsJ(string packageName, EquipmentData equipmentData, Boolean once, int amount, int fault,
                                         DefinitionGroup group)
        {
            // Identical build to AddPackageFaultEventsG. The J in the name does not fix a group;
            // the group still comes from the argument.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            var request = new CommandRequest(equipmentData.EquipmentName, group,
                                             General.RequestOscilloIndex, General.CommandOscilloIndex,
                                             equipmentData.MapModbusVersionId, true, (object)fault, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }
            request = new CommandRequest(equipmentData.EquipmentName, group,
                                             General.RequestOscilloEventIndex, General.CommandOscilloEventIndex,
                                             equipmentData.MapModbusVersionId, true, (object)1, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }
            request = new CommandRequest(equipmentData.EquipmentName, group,
                                             General.RequestFaultEvent, General.CommandFaultEvent,
                                             equipmentData.MapModbusVersionId, amount, true, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // Enabled only at exactly three requests, as in the G variant.
            if (Count == 3)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            // Returns Count so the caller can tell a complete package (3) from a partial one.
            return Count;
        }

        /// <summary>
        /// Agrega un paquete para un comando de fauktevent
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <param name="amount"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public bool AddPackageFaultEventsH(string packageName, EquipmentData equipmentData, Boolean once, int amount, int fault,
                                         DefinitionGroup group)
        {
            // Delegates to AddPackageFaultEvents exactly like AddPackageFaultEventsF, so both
            // return the same result for the same arguments.
            return AddPackageFaultEvents(packageName, equipmentData, once, amount, fault, group);
        }

        /// <summary>
        /// Agrega el comando para borrar las faults size 1
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <returns></returns>
        public bool AddPackageDeleteFaults(string packageName, EquipmentData equipmentData, Boolean once)
        {
            // Builds a one-request package that issues CommandDeleteFaults for the FaultReportA
            // group with the boxed value 0.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // The boxed 0 is the only value passed. No report-read initialisation is done for
            // delete requests.
            var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.FaultReportA,
                                             General.RequestDeleteFaults, General.CommandDeleteFaults,
                                             equipmentData.MapModbusVersionId, true, (object)0, equipmentData);
            if (request.MapCommandFound)
            {
                // Key takes the current _Key value, and this builder does not advance the counter.
                request.Key = _Key;
                Add(request);
            }

            // Enabled only if the delete request is the sole item. A missing mapping returns false
            // with nothing added.
            if (Count == 1)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Agrega el comando para borrar las faults size 1
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <returns></returns>
        public bool AddPackageDeleteFaultsF(string packageName, EquipmentData equipmentData, Boolean once)
        {
            // Same delete request as AddPackageDeleteFaults, but looked up in the FaultReportF
            // group.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.FaultReportF,
                                             General.RequestDeleteFaults, General.CommandDeleteFaults,
                                             equipmentData.MapModbusVersionId, true, (object)0, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                Add(request);
            }

            // True only when the list holds just this request.
            if (Count == 1)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Agrega el comando para borrar las faults size 1
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <returns></returns>
        public int AddPackageDeleteFaultsG(string packageName, EquipmentData equipmentData, Boolean once)
        {
            // Uses the FaultReportDeleteG group rather than FaultReportG, and reports Count
            // instead of a flag.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.FaultReportDeleteG,
                                             General.RequestDeleteFaults, General.CommandDeleteFaults,
                                             equipmentData.MapModbusVersionId, true, (object)0, equipmentData);
            if (request.MapCommandFound)
            {
                // The key is read without advancing _Key, as in the other delete builders.
                request.Key = _Key;
                Add(request);
            }

            // A return of 1 means the request was found and the package enabled; 0 means the
            // command was not mapped.
            if (Count == 1)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            return Count;
        }



        /// <summary>
        /// Agrega el comando para borrar las faults size 1
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <returns></returns>
        public int AddPackageDeleteFaultsJ(string packageName, EquipmentData equipmentData, Boolean once)
        {
            // Like AddPackageDeleteFaultsG, but with the FaultReportDeleteJ group. A return of 1
            // means the package is ready.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.FaultReportDeleteJ,
                                             General.RequestDeleteFaults, General.CommandDeleteFaults,
                                             equipmentData.MapModbusVersionId, true, (object)0, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                Add(request);
            }

            // Selection happens only when the delete request is alone in the list.
            if (Count == 1)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }
            return Count;
        }

        /// <summary>
        /// Agrega el comando para borrar las faults size 1
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <returns></returns>
        public bool AddPackageDeleteFaultsH(string packageName, EquipmentData equipmentData, Boolean once)
        {
            // The H delete request is looked up in FaultReportH, the same group the H report
            // builder uses, not in a separate delete group.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.FaultReportH,
                                             General.RequestDeleteFaults, General.CommandDeleteFaults,
                                             equipmentData.MapModbusVersionId, true, (object)0, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                Add(request);
            }

            // Returns true only for a single-item list, as the other bool delete builders do.
            if (Count == 1)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
                return true;
            }
            return false;
        }




        /// <summary>
        /// Adds to a collection the package with commands for a complete reading of a oscillo.
        /// </summary>
        /// <param name="packageName">Name of the package.</param>
        /// <param name="equipmentData">The equipment data.</param>
        /// <param name="once">if set to <c>true</c> [once]. Not recurrent request.</param>
        /// <param name="oscillos">The amount of oscillos.</param>
        /// <param name="group">The command definition group.</param>
        /// <returns>Boolean indicating the package has more that one request, therefore can be executed.</returns>
        public bool AddPackageOscillos(string packageName, EquipmentData equipmentData, Boolean once, int oscillos,
                                       DefinitionGroup group)
        {
            // Fails fast with the parameter name. Builders without this guard would hit a
            // NullReferenceException at the first equipmentData access instead.
            if (equipmentData == null)
                throw new ArgumentNullException("equipmentData");

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;


            // Builds one index and report pair per oscillo, from 1 to oscillos inclusive, in the
            // caller's group. For example, oscillos = 2 yields index 1, report, index 2, report.
            for (var index = 1; index < oscillos + 1; index++)
            {
                // Every index request shares the fixed RequestOscilloIndex name. The boxed loop
                // index is what differs between pairs.
                var request = new CommandRequest(equipmentData.EquipmentName, group,
                                                 General.RequestOscilloIndex, General.CommandOscilloIndex,
                                                 equipmentData.MapModbusVersionId, true, (object)index, equipmentData);
                if (request.MapCommandFound)
                {
                    // Position is taken before Add, so on an empty list the pairs get 0 and 1,
                    // then 2 and 3.
                    request.InitReadOscilloReportRequest(Count);
                    request.Key = _Key;
                    _Key++;
                    Add(request);

                    // Uses the plain CommandOscilloReport with a fixed name. It is built only when
                    // the index request before it was found, so a report never appears without its
                    // index.
                    request = new CommandRequest(equipmentData.EquipmentName, group,
                                                 General.RequestOscilloReport, General.CommandOscilloReport,
                                                 equipmentData.MapModbusVersionId, true, equipmentData);
                    if (request.MapCommandFound)
                    {
                        request.InitReadOscilloReportRequest(Count);
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }
                }
            }
            // True only for a positive count and exactly two requests per oscillo, so 4 oscillos
            // need 8.
            if (oscillos > 0 && Count == (oscillos * 2))
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
                return true;
            }
            return false;
        }


        /// <summary>
        /// Adds to a collection the package with commands for a complete reading of a oscillo features.
        /// </summary>
        /// <param name="packageName">Name of the package.</param>
        /// <param name="equipmentData">The equipment data.</param>
        /// <param name="once">if set to <c>true</c> [once]. Not recurrent request.</param>
        /// <param name="amount">The amount of rows to read.</param>
        /// <param name="oscillo">The oscillo.</param>
        /// <param name="group">The group.</param>
        /// <returns></returns>
        public bool AddPackageOscilloFeatures(string packageName, EquipmentData equipmentData, Boolean once, int amount, int oscillo,
                                              DefinitionGroup group)
        {
            // The null guard comes before any shared state is touched, so a rejected call leaves
            // Name and the flags unchanged.
            if (equipmentData == null)
                throw new ArgumentNullException("equipmentData");

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // Step one of three selects the oscillo, passing its number as the boxed value.
            var request = new CommandRequest(equipmentData.EquipmentName, group,
                                             General.RequestOscilloIndex, General.CommandOscilloIndex,
                                             equipmentData.MapModbusVersionId, true, (object)oscillo, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // Step two sets the feature index to the constant 1, independent of amount and
            // oscillo.
            request = new CommandRequest(equipmentData.EquipmentName, group,
                                             General.RequestOscilloFeatureIndex, General.CommandOscilloFeatureIndex,
                                             equipmentData.MapModbusVersionId, true, (object)1, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // Step three reads amount feature rows through the int overload. amount is passed as
            // given.
            request = new CommandRequest(equipmentData.EquipmentName, group,
                                             General.RequestOscilloFeature, General.CommandOscilloFeature,
                                             equipmentData.MapModbusVersionId, amount, true, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // All three steps must map for the package to be enabled. Requests that were found
            // stay in the list even when false is returned.
            if (Count == 3)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Adds to a collection a package with requests to get oscillo data rows.
        /// </summary>
        /// <param name="packageName">Name of the package.</param>
        /// <param name="equipmentData">The equipment data.</param>
        /// <param name="once">if set to <c>true</c> [once].</param>
        /// <param name="amount">The amount of rows to read.</param>
        /// <param name="oscillo">The oscillo to read.</param>
        /// <returns>Boolean indicating the package has more that one request, therefore can be executed.</returns>
        public bool AddPackageOscilloDataRowsA(string packageName, EquipmentData equipmentData, Boolean once, int amount, int oscillo)
        {
            // The null guard runs first, so nothing is added and no setting changes for a null
            // equipment.
            if (equipmentData == null)
                throw new ArgumentNullException("equipmentData");

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // Selects the oscillo in the OscilloA group. This builder and the B to F builders
            // differ only in the fixed group and the final data-row command.
            var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloA,
                                             General.RequestOscilloIndex, General.CommandOscilloIndex,
                                             equipmentData.MapModbusVersionId, true, (object)oscillo, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // The data-row index is set to 1 as a boxed value, independent of amount.
            request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloA,
                                         General.RequestOscilloDataRowIndex, General.CommandOscilloDataRowIndex,
                                         equipmentData.MapModbusVersionId, true, (object)1, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // Reads amount rows with CommandOscilloDataRowA. Here amount goes through the overload
            // that takes it as an int, not as a boxed value.
            request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloA,
                                         General.RequestOscilloDataRow, General.CommandOscilloDataRowA,
                                         equipmentData.MapModbusVersionId, amount, true, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // One missing command returns false, though the requests that were found remain in the
            // list for the caller to deal with.
            if (Count == 3)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds to a collection a package with requests to get oscillo data rows.
        /// </summary>
        /// <param name="packageName">Name of the package.</param>
        /// <param name="equipmentData">The equipment data.</param>
        /// <param name="once">if set to <c>true</c> [once].</param>
        /// <param name="amount">The amount of rows to read.</param>
        /// <param name="oscillo">The oscillo to read.</param>
        /// <returns>Boolean indicating the package has more that one request, therefore can be executed.</returns>
        public bool AddPackageOscilloDataRowsB(string packageName, EquipmentData equipmentData, Boolean once, int amount, int oscillo)
        {
            if (equipmentData == null)
                throw new ArgumentNullException("equipmentData");

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // Same three-step build in the OscilloB group, starting with the oscillo selection.
            var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloB,
                                             General.RequestOscilloIndex, General.CommandOscilloIndex,
                                             equipmentData.MapModbusVersionId, true, (object)oscillo, equipmentData);
            
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }
            // Row index fixed at 1, as in the A builder.
            request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloB,
                                         General.RequestOscilloDataRowIndex, General.CommandOscilloDataRowIndex,
                                         equipmentData.MapModbusVersionId, true, (object)1, equipmentData);
            
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // Only the final command, CommandOscilloDataRowB, sets this builder apart from the
            // other data-row builders.
            request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloB,
                                         General.RequestOscilloDataRow, General.CommandOscilloDataRowB,
                                         equipmentData.MapModbusVersionId, amount, true, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // Enabled only at exactly three requests in the whole list.
            if (Count == 3)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds to a collection a package with requests to get oscillo data rows.
        /// </summary>
        /// <param name="packageName">Name of the package.</param>
        /// <param name="equipmentData">The equipment data.</param>
        /// <param name="once">if set to <c>true</c> [once].</param>
        /// <param name="amount">The amount of rows to read.</param>
        /// <param name="oscillo">The oscillo to read.</param>
        /// <returns>Boolean indicating the package has more that one request, therefore can be executed.</returns>
        public bool AddPackageOscilloDataRowsC(string packageName, EquipmentData equipmentData, Boolean once, int amount, int oscillo)
        {
            if (equipmentData == null)
                throw new ArgumentNullException("equipmentData");

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // OscilloC variant, with the oscillo chosen by the boxed oscillo argument.
            var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloC,
                                             General.RequestOscilloIndex, General.CommandOscilloIndex,
                                             equipmentData.MapModbusVersionId, true, (object)oscillo, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // The row index request passes the constant 1.
            request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloC,
                                         General.RequestOscilloDataRowIndex, General.CommandOscilloDataRowIndex,
                                         equipmentData.MapModbusVersionId, true, (object)1, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // amount rows are read with CommandOscilloDataRowC.
            request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloC,
                                         General.RequestOscilloDataRow, General.CommandOscilloDataRowC,
                                         equipmentData.MapModbusVersionId, amount, true, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // Returns true only when all three mappings exist and the list held nothing else.
            if (Count == 3)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds to a collection a package with requests to get oscillo data rows.
        /// </summary>
        /// <param name="packageName">Name of the package.</param>
        /// <param name="equipmentData">The equipment data.</param>
        /// <param name="once">if set to <c>true</c> [once].</param>
        /// <param name="amount">The amount of rows to read.</param>
        /// <param name="oscillo">The oscillo to read.</param>
        /// <returns>Boolean indicating the package has more that one request, therefore can be executed.</returns>
        public bool AddPackageOscilloDataRowsD(string packageName, EquipmentData equipmentData, Boolean once, int amount, int oscillo)
        {
            if (equipmentData == null)
                throw new ArgumentNullException("equipmentData");

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // OscilloD variant of the same select, index and read sequence.
            var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloD,
                                             General.RequestOscilloIndex, General.CommandOscilloIndex,
                                             equipmentData.MapModbusVersionId, true, (object)oscillo, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // Row index value 1 is passed regardless of the requested amount.
            request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloD,
                                         General.RequestOscilloDataRowIndex, General.CommandOscilloDataRowIndex,
                                         equipmentData.MapModbusVersionId, true, (object)1, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // amount is passed unchanged to the CommandOscilloDataRowD read.
            request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloD,
                                         General.RequestOscilloDataRow, General.CommandOscilloDataRowD,
                                         equipmentData.MapModbusVersionId, amount, true, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // Any gap in the three steps leaves the package disabled and returns false.
            if (Count == 3)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds to a collection a package with requests to get oscillo data rows.
        /// </summary>
        /// <param name="packageName">Name of the package.</param>
        /// <param name="equipmentData">The equipment data.</param>
        /// <param name="once">if set to <c>true</c> [once].</param>
        /// <param name="amount">The amount of rows to read.</param>
        /// <param name="oscillo">The oscillo to read.</param>
        /// <returns>Boolean indicating the package has more that one request, therefore can be executed.</returns>
        public bool AddPackageOscilloDataRowsE(string packageName, EquipmentData equipmentData, Boolean once, int amount, int oscillo)
        {
            if (equipmentData == null)
                throw new ArgumentNullException("equipmentData");

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // OscilloE variant; the first request selects the oscillo to read.
            var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloE,
                                             General.RequestOscilloIndex, General.CommandOscilloIndex,
                                             equipmentData.MapModbusVersionId, true, (object)oscillo, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // The data-row index request again passes the fixed value 1.
            request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloE,
                                         General.RequestOscilloDataRowIndex, General.CommandOscilloDataRowIndex,
                                         equipmentData.MapModbusVersionId, true, (object)1, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // Reads amount rows with CommandOscilloDataRowE through the int overload.
            request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloE,
                                         General.RequestOscilloDataRow, General.CommandOscilloDataRowE,
                                         equipmentData.MapModbusVersionId, amount, true, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // A count of three enables the package and selects the request at _PositionRequest.
            if (Count == 3)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds to a collection a package with requests to get oscillo data rows.
        /// </summary>
        /// <param name="packageName">Name of the package.</param>
        /// <param name="equipmentData">The equipment data.</param>
        /// <param name="once">if set to <c>true</c> [once].</param>
        /// <param name="amount">The amount of rows to read.</param>
        /// <param name="oscillo">The oscillo to read.</param>
        /// <returns>Boolean indicating the package has more that one request, therefore can be executed.</returns>
        public bool AddPackageOscilloDataRowsF(string packageName, EquipmentData equipmentData, Boolean once, int amount, int oscillo)
        {
            if (equipmentData == null)
                throw new ArgumentNullException("equipmentData");

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // OscilloF variant, selecting the oscillo by its boxed number.
            var request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloF,
                                             General.RequestOscilloIndex, General.CommandOscilloIndex,
                                             equipmentData.MapModbusVersionId, true, (object)oscillo, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // The row index request passes 1, matching every other data-row builder.
            request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloF,
                                         General.RequestOscilloDataRowIndex, General.CommandOscilloDataRowIndex,
                                         equipmentData.MapModbusVersionId, true, (object)1, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // CommandOscilloDataRowF reads amount rows, and amount is not checked here.
            request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.OscilloF,
                                         General.RequestOscilloDataRow, General.CommandOscilloDataRowF,
                                         equipmentData.MapModbusVersionId, amount, true, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // Exactly three requests enable the package; otherwise false is returned and the found
            // requests stay in the list.
            if (Count == 3)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
                return true;
            }
            return false;
        }

        #endregion [ Public Methods ]
    }
}
