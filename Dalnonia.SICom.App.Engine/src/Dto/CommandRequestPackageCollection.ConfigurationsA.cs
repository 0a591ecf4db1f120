/*
 * Builds command packages of configuration-A requests for one piece of equipment: channels,
 * measures, HMI buttons, maneuvers, inputs, and the 104 and 103 protocol settings. Each method
 * constructs CommandRequest objects and keeps only those whose MapCommandFound is true. It stamps
 * each kept request with the running _Key counter and appends it to this list in send order. Add
 * methods also reset Name, _IsOnce and RequestCurrentRepeat, while Update methods append to the
 * package already present and leave those untouched; no method here clears the list first. Every
 * method ends by selecting the request at _PositionRequest and setting IsEnabled when the list is
 * non-empty, then returns the element count.
 */
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Dalnonia.SICom.App.Engine.Dto
{
    public partial class CommandRequestPackageCollection : List<CommandRequest>
    {
        /// <summary>
        /// Add Package Write A Channel Configuration
        /// </summary>
        /// <param name="equipmentData"></param>
        /// <param name="channel"></param>
        /// <param name="once"></param>
        /// <param name="data"></param>
        /// <param name="isConfirm"></param>
        public Int32 UpdatePackageWriteChannelConfigurationsA(EquipmentData equipmentData, Channel channel, Boolean once, Object data, Boolean isConfirm)
        {
            // Without confirmation, the package gets an index write that names channel.Index,
            // followed by the data write, in that order. With confirmation, only one request
            // carrying isConfirm is built. Unlike the Add builders, this method does not touch
            // Name, _IsOnce or RequestCurrentRepeat.
            if (!isConfirm)
            {
                // Both the write command name and the configuration address must be set. If either
                // is null, nothing is added and the method still returns the current Count, which
                // may be non-zero from earlier calls.
                if (channel.CommandWriteConfigName != null)
                {
                    if (channel.ModbusAddressConfig != null)
                    {
                        // The identifier is the literal "W:Index" with the channel index appended;
                        // for example, Index 3 gives "W:Index3". The boxed channel.Index is the
                        // value sent.
                        CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                            , DefinitionGroup.ConfigurationChannelA
                            , "W:Index" + channel.Index
                            , channel.CommandIndexName, equipmentData.MapModbusVersionId
                            , once, (object)channel.Index, equipmentData);
                        // A request whose command is not found in the map for MapModbusVersionId
                        // is dropped before it gets a key. So keys stay consecutive among added
                        // requests only, and a missing index command still lets the data write
                        // below be added on its own.
                        if (request.MapCommandFound)
                        {
                            // _Key is shared by every builder in this class and is not reset here,
                            // so keys keep rising across calls on the same collection. For
                            // example, if two requests are added starting from 5, they get 5 and 6
                            // and the next one gets 7.
                            request.Key = _Key;
                            _Key++;
                            Add(request);
                        }

                        // The channel overload is used, with false in the slot the confirmation
                        // branch fills with isConfirm.
                        request = new CommandRequest(equipmentData.EquipmentName
                            , DefinitionGroup.ConfigurationChannelA
                            , channel, equipmentData.MapModbusVersionId, once, data, equipmentData, false);
                        if (request.MapCommandFound)
                        {
                            request.Key = _Key;
                            _Key++;
                            Add(request);
                        }
                    }
                }
            }
            else
            {
                // The confirmation path is still gated on CommandWriteConfigName, not a separate
                // confirm name, and it also needs non-null data. With null data it adds nothing.
                if (channel.CommandWriteConfigName != null )
                {
                    if (channel.ModbusAddressConfig != null && data != null)
                    {
                        // Only one request is built, with isConfirm (true on this branch) passed
                        // through; no index write precedes it.
                        CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                            , DefinitionGroup.ConfigurationChannelA
                            , channel
                            , equipmentData.MapModbusVersionId, once, data, equipmentData, isConfirm);
                        if (request.MapCommandFound)
                        {
                            request.Key = _Key;
                            _Key++;
                            Add(request);
                        }
                    }
                }
            }

            // Selection looks at the whole list, not just the requests added by this call, so
            // _PositionRequest must be a valid index into it; 0 picks the first request of the
            // package. When the list is empty, the selection and IsEnabled keep their previous
            // values.
            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                // An unconfirmed update leaves the package disabled; a confirmed one enables it.
                if (!isConfirm) { IsEnabled = false; }
                else { IsEnabled = true; }
            }
            // Enumerable.Count() on a List gives the same number as the Count property.
            return this.Count();
        }
        /// <summary>
        /// Add Package Read Measure Configuration A
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <returns></returns>
        public Int32 AddPackageReadMeasureConfigurationsA(String packageName, EquipmentData equipmentData, Boolean once)
        {
            // Only equipmentData is checked. Measures must also be non-null, because
            // FirstOrDefault and OrderBy enumerate it below.
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }

            // Name, the once flag and the repeat counter are reset, but existing requests and _Key
            // are kept. Calling this on a non-empty collection therefore appends after what is
            // already there.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // The leading index request uses the command name of the first measure as listed, and
            // selects index 1. With no measures the package stays empty.
            Measure one = equipmentData.Measures.FirstOrDefault();
            if (one == null) { return this.Count(); }

            // The identifier is built from the General read, separator and index constants. The
            // boxed value 1 is the index sent.
            CommandRequest request = new CommandRequest(equipmentData.EquipmentName,
                DefinitionGroup.ConfigurationMeasureA, General.IdentifierRead + General.SeparatorResponseName + General.IdentifierIndex
                , one.CommandIndexName
                , equipmentData.MapModbusVersionId, once, (object)1, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }

            // Measures are emitted in ascending Index order regardless of their list order,
            // whereas the index request above took the first measure in list order. For example,
            // measures listed with Index 4 then 2 yield the index request built from the Index 4
            // measure, then reads for 2 and then 4.
            foreach (Measure item in equipmentData.Measures.OrderBy(x => x.Index))
            {
                // Measures that lack a read command name or a configuration address are skipped
                // without error.
                if (item.CommandReadConfigName != null)
                {
                    if (item.ModbusAddressConfig != null)
                    {
                        // This is the read overload, which takes no data argument, unlike the
                        // write overloads used below.
                        CommandRequest req = new CommandRequest(equipmentData.EquipmentName
                            , DefinitionGroup.ConfigurationMeasureA
                            , item, equipmentData.MapModbusVersionId, once, equipmentData);
                        if (req.MapCommandFound)
                        {
                            req.Key = _Key;
                            _Key++;
                            Add(req);
                        }
                    }
                }
            }

            // Read packages are enabled as soon as they hold at least one request.
            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }

            return this.Count();
        }
        /// <summary>
        /// Add Package Write Measure Configuration A
        /// </summary>
        /// <param name="equipmentData"></param>
        /// <param name="measure"></param>
        /// <param name="once"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public Int32 AddPackageWriteMeasureConfigurationsA(String packageName, EquipmentData equipmentData, Measure measure, Boolean once, Object data)
        {
            // This is the same reset as in the read builders. Here measure and equipmentData are
            // dereferenced without a null check.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;
            if (measure.CommandWriteConfigName != null)
            {
                if (measure.ModbusAddressConfig != null)
                {
                    // The identifier joins the General write, separator and index constants with
                    // "-" and measure.Id, yet the value sent is measure.Index. The identifier
                    // therefore varies by Id while the device receives the index.
                    CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                        , DefinitionGroup.ConfigurationMeasureA
                        , General.IdentifierWrite + General.SeparatorResponseName + General.IdentifierIndex + "-" + measure.Id
                        , measure.CommandIndexName
                        , equipmentData.MapModbusVersionId
                        , once, (object)measure.Index, equipmentData);
                    if (request.MapCommandFound)
                    {
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }

                    // The data write comes after the index write and reuses the request variable;
                    // the first request is already in the list, so reassigning the variable does
                    // not drop it.
                    request = new CommandRequest(equipmentData.EquipmentName
                        , DefinitionGroup.ConfigurationMeasureA
                        , measure, equipmentData.MapModbusVersionId, once, data, equipmentData, false);
                    if (request.MapCommandFound)
                    {
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }
                }
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                // Write packages are built disabled. In this file, only the confirmation branch of
                // an Update method sets IsEnabled to true on a write package.
                IsEnabled = false;
            }
            return this.Count();
        }
        /// <summary>
        /// UpdatePackageWriteMeasureConfigurationsA
        /// </summary>
        /// <param name="equipmentData"></param>
        /// <param name="measure"></param>
        /// <param name="once"></param>
        /// <param name="data"></param>
        /// <param name="isConfirm"></param>
        /// <returns></returns>
        public Int32 UpdatePackageWriteMeasureConfigurationsA(EquipmentData equipmentData, Measure measure, Boolean once, Object data, Boolean isConfirm)
        {
            // This mirrors the channel update: an unconfirmed call gives an index write plus a
            // data write, and a confirmed call gives a single request flagged with isConfirm. It
            // leaves Name, _IsOnce and RequestCurrentRepeat as they are.
            if (!isConfirm)
            {
                if (measure.CommandWriteConfigName != null)
                {
                    if (measure.ModbusAddressConfig != null)
                    {
                        // The identifier is the same as in AddPackageWriteMeasureConfigurationsA,
                        // so both builders produce identical index requests for a given measure.
                        CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                            , DefinitionGroup.ConfigurationMeasureA
                            , General.IdentifierWrite + General.SeparatorResponseName + General.IdentifierIndex + "-" + measure.Id
                            , measure.CommandIndexName, equipmentData.MapModbusVersionId
                            , once, (object)measure.Index, equipmentData);
                        if (request.MapCommandFound)
                        {
                            request.Key = _Key;
                            _Key++;
                            Add(request);
                        }

                        request = new CommandRequest(equipmentData.EquipmentName
                            , DefinitionGroup.ConfigurationMeasureA
                            , measure, equipmentData.MapModbusVersionId, once, data, equipmentData, false);
                        // The data write is only added after the index write, so the index always
                        // precedes it in send order when both are found.
                        if (request.MapCommandFound)
                        {
                            request.Key = _Key;
                            _Key++;
                            Add(request);
                        }
                    }
                }
            }
            else
            {
                if (measure.CommandWriteConfigName != null)
                {
                    // A confirmation request needs non-null data in addition to the name and
                    // address.
                    if (measure.ModbusAddressConfig != null && data != null)
                    {
                        CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                            , DefinitionGroup.ConfigurationMeasureA
                            , measure
                            , equipmentData.MapModbusVersionId, once, data, equipmentData, isConfirm);
                        if (request.MapCommandFound)
                        {
                            request.Key = _Key;
                            _Key++;
                            Add(request);
                        }
                    }
                }
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                if (!isConfirm) { IsEnabled = false; }
                else { IsEnabled = true; }
            }
            return this.Count();
        }
        /// <summary>
        /// AddPackageReadButtonConfigurationsA
        /// </summary>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <returns></returns>
        public Int32 AddPackageReadButtonConfigurationsA(String packageName, EquipmentData equipmentData, Boolean once)
        {
            // Only equipmentData is checked; HMIButtons must also be non-null.
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // Only the first button in list order is read. The rest of HMIButtons is not
            // enumerated here, and no index request is added. An empty list adds nothing.
            HMIButton one = equipmentData.HMIButtons.FirstOrDefault();
            if (one != null && one.CommandReadConfigName != null)
            {
                if (one.ModbusAddressConfig != null)
                {
                    // This is the read overload that takes the button itself.
                    CommandRequest request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationButtonA
                        , one, equipmentData.MapModbusVersionId, once, equipmentData);
                    if (request.MapCommandFound)
                    {
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }
                }
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                // The package is enabled once non-empty, as in the other read builders.
                IsEnabled = true;
            }

            return this.Count();
        }
        /// <summary>
        /// AddPackageWriteButtonConfigurationsA
        /// </summary>
        /// <param name="equipmentData"></param>
        /// <param name="button"></param>
        /// <param name="once"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public Int32 AddPackageWriteButtonConfigurationsA(String packageName, EquipmentData equipmentData, HMIButton button, Boolean once, Object data)
        {
            // This resets the package like the other Add builders. button and equipmentData are
            // dereferenced without a null check.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // Unlike the measure write builder, this adds only the data write, with no preceding
            // index request.
            if (button.CommandWriteConfigName != null)
            {
                if (button.ModbusAddressConfig != null)
                {
                    CommandRequest request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationButtonA, button
                        , equipmentData.MapModbusVersionId, once, data, equipmentData, false);
                    if (request.MapCommandFound)
                    {
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }
                }
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = false;
            }
            return this.Count();
        }
        /// <summary>
        /// UpdatePackageWriteButtonConfigurationsA
        /// </summary>
        /// <param name="equipmentData"></param>
        /// <param name="button"></param>
        /// <param name="once"></param>
        /// <param name="data"></param>
        /// <param name="isConfirm"></param>
        /// <returns></returns>
        public Int32 UpdatePackageWriteButtonConfigurationsA(EquipmentData equipmentData, HMIButton button, Boolean once, Object data, Boolean isConfirm)
        {
            // Unconfirmed: an index request, then the data write. The index comes from
            // button.Position rather than an Index property.
            if (!isConfirm)
            {
                if (button.CommandWriteConfigName != null)
                {
                    if (button.ModbusAddressConfig != null)
                    {
                        // The identifier is the literal "W$Index" plus the position, so Position 2
                        // gives "W$Index2", while the channel builder uses "W:Index". The boxed
                        // Position is the value sent.
                        CommandRequest request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationButtonA
                            , "W$Index" + button.Position
                            , button.CommandIndexName
                            , equipmentData.MapModbusVersionId
                            , once, (object)button.Position, equipmentData);
                        if (request.MapCommandFound)
                        {
                            request.Key = _Key;
                            _Key++;
                            Add(request);
                        }

                        request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationButtonA, button
                            , equipmentData.MapModbusVersionId, once, data, equipmentData, false);
                        if (request.MapCommandFound)
                        {
                            request.Key = _Key;
                            _Key++;
                            Add(request);
                        }
                    }
                }
            }
            else
            {
                // The confirmation branch is gated on CommandConfirmConfigName, whereas the
                // unconfirmed branch above is gated on CommandWriteConfigName. A button with only
                // one of these names set produces requests on only one of the two paths.
                if (button.CommandConfirmConfigName != null)
                {
                    if (button.ModbusAddressConfig != null && data != null)
                    {
                        // This is the same overload as the unconfirmed data write, but with
                        // isConfirm (true here) in the final slot instead of false.
                        CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                            , DefinitionGroup.ConfigurationButtonA
                            , button
                            , equipmentData.MapModbusVersionId, once, data, equipmentData, isConfirm);
                        if (request.MapCommandFound)
                        {
                            request.Key = _Key;
                            _Key++;
                            Add(request);
                        }
                    }
                }
            }
            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                if (!isConfirm) { IsEnabled = false; }
                else { IsEnabled = true; }
            }
            return this.Count();
        }
        /// <summary>
        /// AddPackageReadManeuverConfigurationsA
        /// </summary>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <returns></returns>
        public Int32 AddPackageReadManeuverConfigurationsA(String packageName, EquipmentData equipmentData, Boolean once)
        {
            // Only equipmentData is checked; Maneuvers must also be non-null.
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // As with buttons, only the first maneuver in list order is read, and no index request
            // precedes it.
            Maneuver one = equipmentData.Maneuvers.FirstOrDefault();
            if (one != null && one.CommandReadConfigName != null)
            {
                if (one.ModbusAddressConfig != null)
                {
                    CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                        , DefinitionGroup.ConfigurationManeuverA
                        , one, equipmentData.MapModbusVersionId, once, equipmentData);
                    if (request.MapCommandFound)
                    {
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }
                }
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }

            return this.Count();
        }
        /// <summary>
        /// AddPackageWriteManeuverConfigurationsA
        /// </summary>
        /// <param name="equipmentData"></param>
        /// <param name="maneuver"></param>
        /// <param name="once"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public Int32 AddPackageWriteManeuverConfigurationsA(String packageName, EquipmentData equipmentData, Maneuver maneuver, Boolean once, Object data)
        {
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // This is a single data write with no index request. maneuver is dereferenced without
            // a null check.
            if (maneuver.CommandWriteConfigName != null)
            {
                if (maneuver.ModbusAddressConfig != null)
                {
                    CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                        , DefinitionGroup.ConfigurationManeuverA
                        , maneuver
                        , equipmentData.MapModbusVersionId, once, data, equipmentData, false);
                    if (request.MapCommandFound)
                    {
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }
                }
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = false;
            }
            return this.Count();
        }
        /// <summary>
        /// UpdatePackageWriteManeuverConfigurationsA
        /// </summary>
        /// <param name="equipmentData"></param>
        /// <param name="maneuver"></param>
        /// <param name="once"></param>
        /// <param name="data"></param>
        /// <param name="isConfirm"></param>
        /// <returns></returns>
        public Int32 UpdatePackageWriteManeuverConfigurationsA(EquipmentData equipmentData, Maneuver maneuver, Boolean once, Object data, Boolean isConfirm)
        {
            // isConfirm does not choose the branch here. Both values build the same single
            // request, gated on CommandConfirmConfigName and non-null data, with isConfirm passed
            // to the constructor. ModbusAddressConfig is not checked in this method. An
            // unconfirmed update therefore adds no index request, and adds nothing when the
            // confirm name is null.
            if (maneuver.CommandConfirmConfigName != null)
            {
                if (data != null)
                {
                    CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                        , DefinitionGroup.ConfigurationManeuverA
                        , maneuver
                        , equipmentData.MapModbusVersionId, once, data, equipmentData, isConfirm);
                    if (request.MapCommandFound)
                    {
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }
                }
            }
            // The selection and IsEnabled follow the same rule as the other Update methods:
            // disabled unless confirmed.
            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                if (!isConfirm) { IsEnabled = false; }
                else { IsEnabled = true; }
            }
            return this.Count();
        }
        /// <summary>
        /// AddPackageReadInputConfigurationsA
        /// </summary>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <returns></returns>
        public Int32 AddPackageReadInputConfigurationsA(String packageName, EquipmentData equipmentData, Boolean once)
        {
            // Only equipmentData is checked; Inputs must also be non-null.
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // Every input passing the checks is read, in ascending Position order; no index
            // request precedes them.
            foreach (Input item in equipmentData.Inputs.OrderBy(x => x.Position))
            {
                if (item.CommandReadConfigName != null)
                {
                    if (item.ModbusAddressConfig != null)
                    {
                        CommandRequest request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationInputA
                            , item, equipmentData.MapModbusVersionId, once, equipmentData);
                        if (request.MapCommandFound)
                        {
                            request.Key = _Key;
                            _Key++;
                            Add(request);
                        }
                    }
                }
            }

            // The package is enabled once non-empty.
            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }

            return this.Count();
        }
        /// <summary>
        /// AddPackageWriteInputConfigurationsA
        /// </summary>
        /// <param name="equipmentData"></param>
        /// <param name="input"></param>
        /// <param name="once"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public Int32 AddPackageWriteInputConfigurationsA(String packageName, EquipmentData equipmentData, Input input, Boolean once, Object data)
        {
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            // This is a single data write with no index request, like the maneuver write builder.
            if (input.CommandWriteConfigName != null)
            {
                if (input.ModbusAddressConfig != null)
                {
                    CommandRequest request = new CommandRequest(equipmentData.EquipmentName, DefinitionGroup.ConfigurationInputA, input
                        , equipmentData.MapModbusVersionId, once, data, equipmentData, false);
                    if (request.MapCommandFound)
                    {
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }
                }
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = false;
            }
            return this.Count();
        }
        /// <summary>
        /// UpdatePackageWriteInputConfigurationsA
        /// </summary>
        /// <param name="equipmentData"></param>
        /// <param name="input"></param>
        /// <param name="once"></param>
        /// <param name="data"></param>
        /// <param name="isConfirm"></param>
        /// <returns></returns>
        public Int32 UpdatePackageWriteInputConfigurationsA(EquipmentData equipmentData, Input input, Boolean once, Object data, Boolean isConfirm)
        {
            // As with maneuvers, isConfirm only flows into the request and the final IsEnabled
            // value. For both values, the gate is CommandWriteConfigName, ModbusAddressConfig and
            // non-null data, and only one request is built.
            if (input.CommandWriteConfigName != null)
            {
                if (input.ModbusAddressConfig != null && data != null)
                {
                    CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                        , DefinitionGroup.ConfigurationInputA
                        , input
                        , equipmentData.MapModbusVersionId, once, data, equipmentData, isConfirm);
                    if (request.MapCommandFound)
                    {
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }
                }
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                if (!isConfirm) { IsEnabled = false; }
                else { IsEnabled = true; }
            }
            return this.Count();
        }

        #region 104
        /// <summary>
        /// AddPackageRead104ConfigurationsA
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="group"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <param name="protocolSetting"></param>
        /// <returns></returns>
        public Int32 AddPackageRead104ConfigurationsA(String packageName, DefinitionGroup group, EquipmentData equipmentData, Boolean once, ProtocolSetting protocolSetting)
        {
            // equipmentData is checked, but protocolSetting is dereferenced without a check.
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            #region Index
            // The index request uses the literal "R:Index" with value 1. It is added before, and
            // independently of, the CommandNameRead and ModbusAdress checks in the loop, so it can
            // end up as the only request in the package.
            CommandRequest request = new CommandRequest(equipmentData.EquipmentName, group,
                "R:Index"
                , protocolSetting.CommandIndexName, equipmentData.MapModbusVersionId
                , once, (object)1, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }
            #endregion Index

            // One request is built per block of rows, and the quotient of Rows by RowsPerRequest
            // sets the block count; for example, Rows 12 and RowsPerRequest 4 give blocks 1, 2 and
            // 3. The name and address checks are repeated on each pass, but they do not depend on
            // i, so either all blocks are tried or none are.
            for (Int32 i = 0; i < (protocolSetting.Rows / protocolSetting.RowsPerRequest); i++)
            {
                if (protocolSetting.CommandNameRead != null)
                {
                    if (protocolSetting.ModbusAdress != null)
                    {
                        // Block numbers passed to the constructor are 1-based (i + 1), and each
                        // request is given RowsPerRequest.Value as its row count.
                        CommandRequest req = new CommandRequest(equipmentData.EquipmentName
                            , group, protocolSetting, i + 1, equipmentData.MapModbusVersionId, once, equipmentData
                            , protocolSetting.RowsPerRequest.Value, false);
                        if (req.MapCommandFound)
                        {
                            req.Key = _Key; _Key++; Add(req);
                        }
                    }
                }
            }

            // The package is enabled once non-empty, even if only the index request was added.
            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }

            return this.Count();
        }
        /// <summary>
        /// AddPackageWrite104ConfigurationsA
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="group"></param>
        /// <param name="equipmentData"></param>
        /// <param name="protocolSetting"></param>
        /// <param name="once"></param>
        /// <param name="data"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public Int32 AddPackageWrite104ConfigurationsA(String packageName, DefinitionGroup group, EquipmentData equipmentData
            , ProtocolSetting protocolSetting, Boolean once, Object data, Int32 position)
        {
            // protocolSetting and equipmentData are dereferenced without a null check.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            if (protocolSetting.CommandNameWrite != null)
            {
                if (protocolSetting.ModbusAdress != null)
                {
                    // position is appended to "W:Index" (position 7 gives "W:Index7") and also
                    // sent as the index value. It is then passed again to the data write below.
                    CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                        , group
                        , "W:Index" + position
                        , protocolSetting.CommandIndexName, equipmentData.MapModbusVersionId
                        , once, (object)position, equipmentData);
                    if (request.MapCommandFound)
                    {
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }

                    request = new CommandRequest(equipmentData.EquipmentName
                        , group
                        , protocolSetting, position, equipmentData.MapModbusVersionId, once, data, equipmentData, false);
                    if (request.MapCommandFound)
                    {
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }
                }
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                // The package is built disabled, like the other write builders.
                IsEnabled = false;
            }
            return this.Count();
        }
        /// <summary>
        /// UpdatePackageWrite104ConfigurationsA
        /// </summary>
        /// <param name="equipmentData"></param>
        /// <param name="group"></param>
        /// <param name="protocolSetting"></param>
        /// <param name="once"></param>
        /// <param name="data"></param>
        /// <param name="isConfirm"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public Int32 UpdatePackageWrite104ConfigurationsA(EquipmentData equipmentData, DefinitionGroup group
            , ProtocolSetting protocolSetting, Boolean once, Object data, Boolean isConfirm, Int32 position)
        {
            // Unlike the Add builder, the unconfirmed branch builds both requests without checking
            // CommandNameWrite or ModbusAdress. Only MapCommandFound filters them.
            if (!isConfirm)
            {
                CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                    , group
                    , "W:Index" + position
                    , protocolSetting.CommandIndexName, equipmentData.MapModbusVersionId
                    , once, (object)position, equipmentData);
                if (request.MapCommandFound)
                {
                    request.Key = _Key;
                    _Key++;
                    Add(request);
                }

                request = new CommandRequest(equipmentData.EquipmentName
                    , group
                    , protocolSetting, position, equipmentData.MapModbusVersionId, once, data, equipmentData, false);
                if (request.MapCommandFound)
                {
                    request.Key = _Key;
                    _Key++;
                    Add(request);
                }
            }
            else
            {
                // The confirmation branch is gated on CommandConfirmConfigName, on ModbusAdress,
                // and on non-null data.
                if (protocolSetting.CommandConfirmConfigName != null)
                {
                    if (protocolSetting.ModbusAdress != null && data != null)
                    {
                        // The confirmation request is built with 0 in the position slot rather
                        // than position. The position argument therefore only affects the
                        // unconfirmed branch of this method.
                        CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                            , group
                            , protocolSetting
                            , 0, equipmentData.MapModbusVersionId
                            , once, data, equipmentData, isConfirm);
                        if (request.MapCommandFound)
                        {
                            request.Key = _Key;
                            _Key++;
                            Add(request);
                        }
                    }
                }
            }

            // The selection and IsEnabled follow the same rule as the other Update methods.
            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                if (!isConfirm) { IsEnabled = false; }
                else { IsEnabled = true; }
            }
            return this.Count();
        }

        #endregion 104

        #region 103
        /// <summary>
        /// AddPackageRead103ConfigurationsA
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="group"></param>
        /// <param name="equipmentData"></param>
        /// <param name="once"></param>
        /// <param name="protocolSetting"></param>
        /// <returns></returns>
        public Int32 AddPackageRead103ConfigurationsA(String packageName, DefinitionGroup group
            , EquipmentData equipmentData, Boolean once, ProtocolSetting protocolSetting)
        {
            // equipmentData is checked; protocolSetting is dereferenced without a check.
            if (equipmentData == null) { throw new ArgumentNullException("equipmentData"); }

            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            #region Index
            // This has the same layout as the 104 read, but the index identifier is built from the
            // General read, separator and index constants instead of the literal "R:Index".
            CommandRequest request = new CommandRequest(equipmentData.EquipmentName, group,
                General.IdentifierRead + General.SeparatorResponseName + General.IdentifierIndex
                , protocolSetting.CommandIndexName, equipmentData.MapModbusVersionId
                , once, (object)1, equipmentData);
            if (request.MapCommandFound)
            {
                request.Key = _Key;
                _Key++;
                Add(request);
            }
            #endregion Index


            // Here the loop runs once per row, not once per block: Rows 5 gives requests numbered
            // 1 to 5, each still given RowsPerRequest.Value. RowsPerRequest must hold a value
            // whenever both checks pass, since .Value is read on every pass.
            for (Int32 i = 0; i < (protocolSetting.Rows); i++)
            {
                if (protocolSetting.CommandNameRead != null)
                {
                    if (protocolSetting.ModbusAdress != null)
                    {
                        CommandRequest req = new CommandRequest(equipmentData.EquipmentName
                            , group
                            , protocolSetting, i + 1, equipmentData.MapModbusVersionId, once, equipmentData, protocolSetting.RowsPerRequest.Value, false);
                        if (req.MapCommandFound)
                        {
                            req.Key = _Key;
                            _Key++;
                            Add(req);
                        }
                    }
                }
            }

            // The package is enabled once non-empty, as in the 104 read.
            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                IsEnabled = true;
            }

            return this.Count();
        }
        /// <summary>
        /// AddPackageWrite103ConfigurationsA
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="group"></param>
        /// <param name="equipmentData"></param>
        /// <param name="protocolSetting"></param>
        /// <param name="once"></param>
        /// <param name="data"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public Int32 AddPackageWrite103ConfigurationsA(String packageName, DefinitionGroup group
            , EquipmentData equipmentData, ProtocolSetting protocolSetting, Boolean once, Object data, Int32 position)
        {
            // protocolSetting and equipmentData are dereferenced without a null check.
            Name = packageName;
            _IsOnce = once;
            RequestCurrentRepeat = 1;

            if (protocolSetting.CommandNameWrite != null)
            {
                if (protocolSetting.ModbusAdress != null)
                {
                    // The identifier joins the General write, separator and index constants with
                    // "-" and position. For example, position 4 ends the identifier with "-4", and
                    // 4 is also the value sent.
                    CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                        , group
                        , General.IdentifierWrite + General.SeparatorResponseName + General.IdentifierIndex + "-" + position
                        , protocolSetting.CommandIndexName, equipmentData.MapModbusVersionId
                        , once, (object)position, equipmentData);
                    if (request.MapCommandFound)
                    {
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }

                    // This 103 data write uses the overload with an extra trailing false after the
                    // confirm flag, unlike the 104 write.
                    request = new CommandRequest(equipmentData.EquipmentName
                        , group
                        , protocolSetting, position, equipmentData.MapModbusVersionId, once, data, equipmentData, false, false);
                    if (request.MapCommandFound)
                    {
                        request.Key = _Key;
                        _Key++;
                        Add(request);
                    }
                }
            }

            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                // The package is built disabled, like the other write builders.
                IsEnabled = false;
            }
            return this.Count();
        }
        /// <summary>
        /// UpdatePackageWrite103ConfigurationsA
        /// </summary>
        /// <param name="equipmentData"></param>
        /// <param name="group"></param>
        /// <param name="protocolSetting"></param>
        /// <param name="once"></param>
        /// <param name="data"></param>
        /// <param name="isConfirm"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public Int32 UpdatePackageWrite103ConfigurationsA(EquipmentData equipmentData, DefinitionGroup group
            , ProtocolSetting protocolSetting, Boolean once, Object data, Boolean isConfirm, Int32 position)
        {
            // As in the 104 update, the unconfirmed branch builds both requests with no name or
            // address checks.
            if (!isConfirm)
            {
                CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                    , group
                    , General.IdentifierWrite + General.SeparatorResponseName + General.IdentifierIndex + "-" + position
                    , protocolSetting.CommandIndexName, equipmentData.MapModbusVersionId
                    , once, (object)position, equipmentData);
                if (request.MapCommandFound)
                {
                    request.Key = _Key;
                    _Key++;
                    Add(request);
                }

                // The same overload with the extra trailing false is used as in
                // AddPackageWrite103ConfigurationsA, so both builders produce matching data
                // writes.
                request = new CommandRequest(equipmentData.EquipmentName
                    , group
                    , protocolSetting, position, equipmentData.MapModbusVersionId, once, data, equipmentData, false, false);
                if (request.MapCommandFound)
                {
                    request.Key = _Key;
                    _Key++;
                    Add(request);
                }
            }
            else
            {
                if (protocolSetting.CommandConfirmConfigName != null)
                {
                    if (protocolSetting.ModbusAdress != null && data != null)
                    {
                        // Unlike the 104 update, the confirmation request keeps the caller's
                        // position, and it uses the overload with the extra trailing false.
                        CommandRequest request = new CommandRequest(equipmentData.EquipmentName
                            , group
                            , protocolSetting
                            , position, equipmentData.MapModbusVersionId
                            , once, data, equipmentData, isConfirm, false);
                        if (request.MapCommandFound)
                        {
                            request.Key = _Key;
                            _Key++;
                            Add(request);
                        }
                    }
                }
            }

            // The selection and IsEnabled follow the same rule as the other Update methods:
            // disabled unless confirmed.
            if (Count > 0)
            {
                _SelectedCommandRequest = this[_PositionRequest];
                if (!isConfirm) { IsEnabled = false; }
                else { IsEnabled = true; }
            }
            return this.Count();
        }
        #endregion 103
    }
}
