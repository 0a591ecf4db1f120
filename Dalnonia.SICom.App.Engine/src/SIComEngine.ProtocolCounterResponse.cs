/*
 * Turns a completed agent exchange, carried in CompletedAgentEventArgs, into entries in the shared
 * _Reponses collection for the request currently selected in _SelectedRequestPackage. There are
 * three configuration handlers, three counter handlers and one event handler. Each one starts from
 * e.Error. Most then split on whether the selected request's map function equals the Modbus read
 * function code, because reads carry values to record while writes and confirmations are only
 * acknowledged. Every handler updates the shared _Error field on its error path. The counter and
 * event handlers also return a value that tells their caller what was recorded.
 */
namespace Dalnonia.SICom.App.Engine
{
    using Dalnonia.SICom.App.Engine.Dto;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Infrastructure.Hardware;
    using Dalnonia.SICom.Infrastructure.Resources;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    public partial class SIComEngine:Component
    {
        /// <summary>
        /// Records the outcome of a configuration request, including the Modbus map function,
        /// IsConfirm flag and read streams of the selected request. Failures become one of three
        /// error messages, picked by the kind of request. A successful read adds one typed entry
        /// per read stream, each taken from the matching position in e.ResponseList. A successful
        /// write or confirm adds a single OK entry. Of the three configuration handlers, only this
        /// one has a case for F32R.
        /// </summary>
        private void GenResponseForConfigurationDNP3A(CompletedAgentEventArgs e)
        {
            // Assigned straight from e.Error rather than only set to true, so a successful
            // exchange clears an error flag left by an earlier request.
            this._Error = e.Error;
            if (e.Error)
            {
                // The configured read function is parsed as an int, and only the first byte of its
                // BitConverter bytes is compared. That is the low byte on little-endian machines,
                // so a setting of "300" (0x12C) would compare as 0x2C, or 44. int.Parse throws if
                // the setting is not numeric.
                if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // A failed read is reported with the read-state configuration message. The
                    // true argument is passed in the error-flag position of AddResponseError.
                    this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, global::Dalnonia.SICom.App.Engine.Properties.Resources.ErrorReadStateConfiguration, true, e.ResponseDateTime);
                }
                else if (!this._SelectedRequestPackage.SelectedRequest.IsConfirm)
                {
                    // Any request that is not a read and not flagged IsConfirm is treated as a
                    // write, so its failure gets the write-state message.
                    this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, global::Dalnonia.SICom.App.Engine.Properties.Resources.ErrorWriteStateConfiguration, true, e.ResponseDateTime);
                }
                else
                {
                    // Only a confirmation request reaches this branch, and it gets the
                    // confirm-state message.
                    this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, global::Dalnonia.SICom.App.Engine.Properties.Resources.ErrorConfirmStateConfiguration, true, e.ResponseDateTime);
                }
            }
            else if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
            {
                // The streams are ordered by FirstBytePosition so that stream i lines up with
                // e.ResponseList[i]. For example, streams starting at bytes 4, 0 and 2 become the
                // order 0, 2, 4, matched to response entries 0, 1 and 2.
                List<ModbusMapCommandReadStream> listCommandResponse = this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapCommandReadStreams.OrderBy(x => x.FirstBytePosition).ToList();
                // The loop count comes from the stream list, not from the response list.
                // e.ResponseList must therefore hold at least as many entries as there are
                // streams.
                for (int i = 0; i < listCommandResponse.Count(); i++)
                {
                    // Each value gets its own name made from the request name and the stream
                    // index. For a request named "Setup", the entries become "Setup:0", "Setup:1"
                    // and so on, in byte-position order.
                    var iName = this._SelectedRequestPackage.SelectedRequest.Name + ":" + i.ToString();
                    List<object> objList = new List<object>();
                    objList.Clear();
                    // Each value is wrapped in a one-element list because the AddResponseData
                    // methods take a list of objects.
                    objList.Add(e.ResponseList[i]);
                    // The switch is on the stream's operation code. Codes that are not listed have
                    // no default branch, so they add nothing.
                    switch (listCommandResponse[i].ModbusMapOperation.Operation)
                    {
                        // Binary values are stored through the text recorder rather than a numeric
                        // one.
                        case (int)FormatDataID.BI://0
                            _Reponses.AddResponseDataText(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        // CR, CT, CP24L16 and CP56L32 streams are consumed but add no entry. Their
                        // index still advances, so a gap appears in the ":i" name suffixes of the
                        // recorded entries.
                        case (int)FormatDataID.CR://3
                            break;
                        case (int)FormatDataID.UI8://5
                            _Reponses.AddResponseDataByteId(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.UI16://10
                            _Reponses.AddResponseDataUInt16Id(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.CT://6
                            break;
                        // UI24 and UI32 values both go through the 32-bit unsigned recorder.
                        case (int)FormatDataID.UI24://16
                            _Reponses.AddResponseDataUInt32Id(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.UI32://8
                            _Reponses.AddResponseDataUInt32Id(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.IP://18
                            _Reponses.AddResponseDataIP(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.CP24L16://7
                            break;
                        case (int)FormatDataID.CP56L32://9
                            break;
                        case (int)FormatDataID.F32://2
                            _Reponses.AddResponseDataFloatId(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        // Reversed floats have their own recorder. This case exists only in this
                        // handler, so the other configuration handlers add nothing for F32R
                        // streams.
                        case (int)FormatDataID.F32R:
                            _Reponses.AddResponseDataFloatReverseId(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                               , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;

                        // Signed 32-bit values use their own recorder.
                        case (int)FormatDataID.I32:

                            _Reponses.AddResponseDataInt32Id(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                    }
                }
            }
            else
            {
                // A successful write or confirm carries no values to decode, so only an OK entry
                // under the request name is added.
                this._Reponses.AddResponseOk(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
            }
        }

        /// <summary>
        /// Follows the same steps as the DNP3A handler: three error messages on failure, one typed
        /// entry per byte-ordered stream on a successful read, and an OK entry otherwise. It has no
        /// F32R case, so reversed-float streams fall through the switch and add nothing.
        /// </summary>
        private void GenResponseForConfigurationDNP3B(CompletedAgentEventArgs e)
        {
            // As in the other configuration handlers, a successful response resets _Error to
            // false.
            this._Error = e.Error;
            if (e.Error)
            {
                // The read check uses the same first-byte comparison against the parsed read
                // function setting.
                if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, global::Dalnonia.SICom.App.Engine.Properties.Resources.ErrorReadStateConfiguration, true, e.ResponseDateTime);
                }
                else if (!this._SelectedRequestPackage.SelectedRequest.IsConfirm)
                {
                    this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, global::Dalnonia.SICom.App.Engine.Properties.Resources.ErrorWriteStateConfiguration, true, e.ResponseDateTime);
                }
                else
                {
                    this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, global::Dalnonia.SICom.App.Engine.Properties.Resources.ErrorConfirmStateConfiguration, true, e.ResponseDateTime);
                }
            }
            else if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
            {
                // The streams are ordered by byte position, and that order is what links each
                // stream to its index in e.ResponseList.
                List<ModbusMapCommandReadStream> listCommandResponse = this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapCommandReadStreams.OrderBy(x => x.FirstBytePosition).ToList();
                for (int i = 0; i < listCommandResponse.Count(); i++)
                {
                    // Entry names follow the "RequestName:index" pattern, so the first value of a
                    // request named "Cfg" is "Cfg:0".
                    var iName = this._SelectedRequestPackage.SelectedRequest.Name + ":" + i.ToString();
                    List<object> objList = new List<object>();
                    objList.Clear();
                    objList.Add(e.ResponseList[i]);
                    // Operation codes that are not listed, F32R among them, add nothing for that
                    // index.
                    switch (listCommandResponse[i].ModbusMapOperation.Operation)
                    {
                        case (int)FormatDataID.BI://0
                            _Reponses.AddResponseDataText(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        // CR, CT and the CP variants are skipped without an entry.
                        case (int)FormatDataID.CR://3
                            break;
                        case (int)FormatDataID.UI8://5
                            _Reponses.AddResponseDataByteId(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.UI16://10
                            _Reponses.AddResponseDataUInt16Id(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.CT://6
                            break;
                        // UI24 shares the 32-bit unsigned recorder with UI32.
                        case (int)FormatDataID.UI24://16
                            _Reponses.AddResponseDataUInt32Id(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.UI32://8
                            _Reponses.AddResponseDataUInt32Id(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.IP://18
                            _Reponses.AddResponseDataIP(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.CP24L16://7
                            break;
                        case (int)FormatDataID.CP56L32://9
                            break;
                        // Forward-order floats use the float recorder.
                        case (int)FormatDataID.F32://2
                            _Reponses.AddResponseDataFloatId(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.I32:

                            _Reponses.AddResponseDataInt32Id(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                    }
                }
            }
            else
            {
                // A successful write or confirm only adds an OK entry for the request.
                this._Reponses.AddResponseOk(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
            }
        }

        /// <summary>
        /// Uses the same flow as the DNP3B handler, including the absence of an F32R case. Errors
        /// produce read, write or confirm messages. A successful read adds one typed entry per
        /// stream, ordered by FirstBytePosition. Other successes add an OK entry.
        /// </summary>
        private void GenResponseForConfiguration103A(CompletedAgentEventArgs e)
        {
            // _Error mirrors e.Error, so a success clears any earlier failure flag.
            this._Error = e.Error;
            if (e.Error)
            {
                // The request is classed as a read when its function byte equals the first byte of
                // the parsed read function setting.
                if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, global::Dalnonia.SICom.App.Engine.Properties.Resources.ErrorReadStateConfiguration, true, e.ResponseDateTime);
                }
                else if (!this._SelectedRequestPackage.SelectedRequest.IsConfirm)
                {
                    // A failed write that is not a confirmation gets the write-state message.
                    this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, global::Dalnonia.SICom.App.Engine.Properties.Resources.ErrorWriteStateConfiguration, true, e.ResponseDateTime);
                }
                else
                {
                    this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, global::Dalnonia.SICom.App.Engine.Properties.Resources.ErrorConfirmStateConfiguration, true, e.ResponseDateTime);
                }
            }
            else if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
            {

                // Sorting by FirstBytePosition matches each stream with the response value at the
                // same index.
                List<ModbusMapCommandReadStream> listCommandResponse = this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapCommandReadStreams.OrderBy(x => x.FirstBytePosition).ToList();

                for (int i = 0; i < listCommandResponse.Count(); i++)
                {
                    // The index suffix is the position in the sorted stream list, not the stream's
                    // byte position.
                    var iName = this._SelectedRequestPackage.SelectedRequest.Name + ":" + i.ToString();
                    List<object> objList = new List<object>();
                    objList.Clear();
                    // e.ResponseList is indexed by i, so it must be at least as long as the stream
                    // list.
                    objList.Add(e.ResponseList[i]);
                    // Unlisted operations and the break-only cases add nothing for that index.
                    switch (listCommandResponse[i].ModbusMapOperation.Operation)
                    {
                        case (int)FormatDataID.BI://0
                            _Reponses.AddResponseDataText(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.CR://3
                            break;
                        case (int)FormatDataID.UI8://5
                            _Reponses.AddResponseDataByteId(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.UI16://10
                            _Reponses.AddResponseDataUInt16Id(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.CT://6
                            break;
                        // 24-bit unsigned values are stored as 32-bit unsigned ones.
                        case (int)FormatDataID.UI24://16
                            _Reponses.AddResponseDataUInt32Id(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.UI32://8
                            _Reponses.AddResponseDataUInt32Id(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.IP://18
                            _Reponses.AddResponseDataIP(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        case (int)FormatDataID.CP24L16://7
                            break;
                        case (int)FormatDataID.CP56L32://9
                            break;
                        case (int)FormatDataID.F32://2
                            _Reponses.AddResponseDataFloatId(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                        // Signed 32-bit values use the Int32 recorder.
                        case (int)FormatDataID.I32:

                            _Reponses.AddResponseDataInt32Id(this._SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, iName
                                , _SelectedRequestPackage.SelectedRequest.Position, objList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                            break;
                    }
                }
            }
            else
            {
                // A non-read success is acknowledged with an OK entry only.
                this._Reponses.AddResponseOk(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
            }
        }

        /// <summary>
        /// Records a counter response and returns whether something usable was stored. The result
        /// is false for the counter index request, the result of AddResponseDataCounter for reads
        /// and for every error, and true for acknowledged writes.
        /// </summary>
        private bool GenResponseForCounterB(CompletedAgentEventArgs e)
        {
            // Stays false unless a branch below assigns it, which is what the counter index
            // request returns.
            bool ret = false;

            if (e.Error)
            {
                // This handler only ever sets _Error to true. The success path leaves it
                // unchanged, unlike the configuration handlers.
                this._Error = true;

                // All three error branches (null list, empty list, non-empty list) make the same
                // AddResponseDataCounter call. The list is passed on unchanged together with
                // e.Error, ErrorDescription and ErrorType, so the recorder receives the failure
                // details in every case.
                if (e.ResponseList != null)
                {
                    if (e.ResponseList.Count > 0)
                    {
                        // Besides the error details, the request's Decimals and Unit are passed on
                        // so the counter entry can be formatted. The last argument is null.
                        ret = this._Reponses.AddResponseDataCounter(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name
                                                                                  , this._SelectedRequestPackage.SelectedRequest.Name
                                                                                  , this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList
                                                                                  , e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Decimals
                                                                                  , this._SelectedRequestPackage.SelectedRequest.Unit, e.Error
                                                                                  , e.ErrorDescription, e.ErrorType, null);
                    }
                    else
                    {
                        ret = this._Reponses.AddResponseDataCounter(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name
                                                                    , this._SelectedRequestPackage.SelectedRequest.Name
                                                                    , this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList
                                                                    , e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Decimals, this._SelectedRequestPackage.SelectedRequest.Unit
                                                                    , e.Error, e.ErrorDescription, e.ErrorType, null);
                    }
                }
                else
                {
                    // With a null ResponseList, the recorder still gets the call and receives the
                    // null list.
                    ret = this._Reponses.AddResponseDataCounter(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name
                                                        , this._SelectedRequestPackage.SelectedRequest.Name
                                                        , this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList
                                                        , e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Decimals, this._SelectedRequestPackage.SelectedRequest.Unit,
                                                        e.Error, e.ErrorDescription, e.ErrorType, null);
                }
            }
            else
            {
                // The counter index request is treated as a step that records nothing, and it
                // returns false.
                if (this._SelectedRequestPackage.SelectedRequest.Name == General.RequestCounterIndex)
                {
                    ret = false;
                }
                else
                {
                    // A successful read stores the counter values, and the recorder's result
                    // becomes the return value.
                    if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                    {
                        ret = this._Reponses.AddResponseDataCounter(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name
                                                                        , this._SelectedRequestPackage.SelectedRequest.Name
                                                                        , this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList
                                                                        , e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Decimals, this._SelectedRequestPackage.SelectedRequest.Unit
                                                                        , e.Error, e.ErrorDescription, e.ErrorType, null);
                    }
                    else
                    {
                        // A successful write has no values to store, so it is acknowledged with an
                        // OK entry.
                        this._Reponses.AddResponseOk(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                        // An acknowledged write always counts as success.
                        ret = true;
                    }
                }
            }

            // Returns whichever outcome the branch above set.
            return ret;
        }

        /// <summary>
        /// Uses the same success path as the CounterB handler but a different error path. A failed
        /// exchange that still returned data is reported as a generic write-counter error. A
        /// failure with an empty or null list is passed to the counter recorder along with its
        /// error details.
        /// </summary>
        private bool GenResponseForCounterC(CompletedAgentEventArgs e)
        {
            // Stays false unless a branch below assigns it, which covers the counter index
            // request.
            bool ret = false;
            if (e.Error)
            {
                // On failure _Error becomes true. Successful responses do not reset it here.
                this._Error = true;
                if (e.ResponseList != null)
                {
                    // The error handling splits on whether data came back, not on the request's
                    // function code.
                    if (e.ResponseList.Count > 0)
                    {
                        // When data came back with the error, the data is dropped and only the
                        // ErrorWriteCounter message is recorded. The handler then returns true.
                        this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, global::Dalnonia.SICom.App.Engine.Properties.Resources.ErrorWriteCounter, true, e.ResponseDateTime);
                        ret = true;
                    }
                    else
                    {
                        // An empty list goes to the counter recorder, which receives e.Error and
                        // the error description, and its result is returned.
                        ret = this._Reponses.AddResponseDataCounter(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name
                                                                    , this._SelectedRequestPackage.SelectedRequest.Name
                                                                    , this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList
                                                                    , e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Decimals
                                                                    , this._SelectedRequestPackage.SelectedRequest.Unit, e.Error
                                                                    , e.ErrorDescription, e.ErrorType, null);
                    }

                }
                else
                {
                    // A null list takes the same recorder call as an empty one.
                    ret = this._Reponses.AddResponseDataCounter(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name
                                                                       , this._SelectedRequestPackage.SelectedRequest.Name
                                                                       , this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList
                                                                       , e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Decimals
                                                                       , this._SelectedRequestPackage.SelectedRequest.Unit, e.Error
                                                                       , e.ErrorDescription, e.ErrorType, null);
                }
                
            }
            else
            {
                // The counter index request again records nothing and returns false.
                if (this._SelectedRequestPackage.SelectedRequest.Name == General.RequestCounterIndex)
                {
                    ret = false;
                }
                else
                {
                    // Reads are told apart from writes by comparing the first byte of the parsed
                    // read function setting.
                    if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                    {
                        // Read values are stored with the request's Decimals and Unit, and the
                        // recorder's result is returned.
                        ret = this._Reponses.AddResponseDataCounter(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name
                                                                                      , this._SelectedRequestPackage.SelectedRequest.Name
                                                                                      , this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList
                                                                                      , e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Decimals
                                                                                      , this._SelectedRequestPackage.SelectedRequest.Unit
                                                                                      , e.Error, e.ErrorDescription, e.ErrorType, null);
                    }
                    else
                    {
                        // A write success gets an OK entry and the handler returns true.
                        this._Reponses.AddResponseOk(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                        ret = true;
                    }
                }
            }
            // The result follows the branch taken above.
            return ret;
        }

        /// <summary>
        /// Handles a counter group. Reads are recorded through AddResponseDataCounterGroup using
        /// the request's Id and EquipmentData instead of Decimals and Unit. Unlike the other
        /// counter handlers, the error path splits on the function code. Failed writes become an
        /// ErrorWriteCounter entry, while failed reads still go to the group recorder with their
        /// error details.
        /// </summary>
        private bool GenResponseForCounterF(CompletedAgentEventArgs e)
        {
            // Stays false unless a branch below assigns it, which covers the counter index
            // request.
            bool ret = false;
            if (e.Error)
            {
                // Set only on failure. Success leaves the flag as it was.
                this._Error = true;
                // This handler checks for a function that is not the read function, so every
                // non-read failure is treated as a write failure.
                if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function != BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // A failed write is recorded as a generic write-counter error and the handler
                    // returns true.
                    this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, global::Dalnonia.SICom.App.Engine.Properties.Resources.ErrorWriteCounter, true, e.ResponseDateTime);
                    ret = true;
                }
                else
                {
                    // A failed read is still passed to the group recorder together with e.Error.
                    // SelectedRequest.Id must have a value, because Id.Value throws
                    // InvalidOperationException when it is null.
                    ret = this._Reponses.AddResponseDataCounterGroup(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name
                                                                                         , this._SelectedRequestPackage.SelectedRequest.Name
                                                                                         , this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList
                                                                                         , e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id.Value
                                                                                         , this._SelectedRequestPackage.SelectedRequest.EquipmentData, e.Error
                                                                                         , e.ErrorDescription, e.ErrorType);
                }
            }
            else
            {
                // The counter index request adds no entry and returns false.
                if (this._SelectedRequestPackage.SelectedRequest.Name == General.RequestCounterIndex)
                {
                    ret = false;
                }
                else
                {
                    if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                    {
                        // A successful read of the group is recorded under the request's Id and
                        // EquipmentData. The same Id.Value precondition applies.
                        ret = this._Reponses.AddResponseDataCounterGroup(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name
                                                                                             , this._SelectedRequestPackage.SelectedRequest.Name
                                                                                             , this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList
                                                                                             , e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id.Value
                                                                                             , this._SelectedRequestPackage.SelectedRequest.EquipmentData, e.Error
                                                                                             , e.ErrorDescription, e.ErrorType);
                    }
                    else
                    {
                        // A successful write is acknowledged with an OK entry and the handler
                        // returns true.
                        this._Reponses.AddResponseOk(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                        ret = true;
                    }
                }
            }
            // The result follows the branch taken above.
            return ret;
        }

        /// <summary>
        /// Records an event-related response and returns the package's ActualPosition only when one
        /// event record was stored. It returns null on error and for every other request. The
        /// request is identified by comparing its name with the General request-name settings.
        /// </summary>
        private int? GenResponseForEventA(CompletedAgentEventArgs e)
        {
            // Null means no event record was stored by this call.
            int? ret = null;

            if (e.Error)
            {
                // A failure sets _Error and records ErrorEvent under the request, whatever kind of
                // event request it was. The return value stays null.
                this._Error = true;
                this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, global::Dalnonia.SICom.App.Engine.Properties.Resources.ErrorEvent, true, e.ResponseDateTime);
            }
            else
            {
                // These are separate if statements rather than else-if, so each branch runs
                // whenever the request name equals its own General setting.
                if (this._SelectedRequestPackage.SelectedRequest.Name == General.RequestTotalEvents)
                {
                    // Before the new total is recorded, every existing response in the
                    // DefinitionGroup.EventA group is removed, so events stored earlier do not
                    // remain alongside the new total. The removal is keyed on
                    // DefinitionGroup.EventA, not on the selected request's Group.
                    this._Reponses.RemoveAll(x => x.Group == DefinitionGroup.EventA);
                    // The total-events info is always stored at position 0.
                    this._Reponses.AddResponseDataEventInfo(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name
                        , this._SelectedRequestPackage.SelectedRequest.Name, 0, e.ResponseList, e.ResponseDateTime);
                }

                if (this._SelectedRequestPackage.SelectedRequest.Name == General.RequestEventIndex)
                {
                    // The event index request returns no data to keep, so it is acknowledged with
                    // an OK entry.
                    this._Reponses.AddResponseOk(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }

                if (this._SelectedRequestPackage.SelectedRequest.Name == General.RequestEvent)
                {

                    // The event is stored at the package's ActualPosition rather than the
                    // request's configured Position, so successive event reads can land at
                    // different positions.
                    this._Reponses.AddResponseDataEvent(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name
                        , this._SelectedRequestPackage.SelectedRequest.Name
                        , this._SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);
                    // Returns the position just written, which is the only non-null result this
                    // handler produces.
                    ret = this._SelectedRequestPackage.ActualPosition;

                }

                if (this._SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteEvents)
                {
                    // Deleting events is acknowledged with an OK entry. Existing EventA responses
                    // are not removed here.
                    this._Reponses.AddResponseOk(this._SelectedRequestPackage.SelectedRequest.Group, this._SelectedRequestPackage.Name, this._SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }
            // Stays null unless an event record was stored above.
            return ret;
        }

    }
}
