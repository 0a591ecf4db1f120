/*
 * Turns the completion of a Modbus configuration request into entries in the shared _Reponses
 * collection, with one handler each for state, logic (two variants), setting and channel
 * configuration. Every handler follows the same path: it copies e.Error into _Error, then decides
 * whether the request used the read function by comparing its function byte with the first byte of
 * the parsed General.ModbusReadFunction. A failed request becomes one error entry whose text
 * depends on read, write or confirm. A successful write becomes one OK entry, and a successful
 * read is split into typed data entries, at most one per read stream. All handlers take the
 * package, request and stream layout from _SelectedRequestPackage, so that field must describe the
 * request whose result e carries when a handler runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO.Ports;
using Dalnonia.SICom.Infrastructure.Hardware;
using Dalnonia.SICom.Infrastructure.Resources;
using Resources = Dalnonia.SICom.App.Engine.Properties.Resources;

namespace Dalnonia.SICom.App.Engine
{   
    /// <summary>
    /// Engine de comunicaciones
    /// </summary>
    public partial class SIComEngine : Component
    {
        /// <summary>
        /// Genera la respuesta de la Configuración de Estados atendiendo a los valores de
        /// error y a la función modbus usada
        /// </summary>
        /// <param name="e">Contiene la estructura que lleva el paquete de respuesta recibido de la comunicación</param>
        void GenResponseForConfigurationStateA(CompletedAgentEventArgs e)
        {
            // _Error is overwritten on every call, before any branching, so it always reflects the
            // most recent completion handled here, whether failed or not. Code that checks it
            // afterwards sees this request's outcome, not an earlier one.
            _Error = e.Error;
            // On failure nothing from e.ResponseList is read. Only one error entry is added, named
            // with the bare request name and carrying no position or id.
            if (e.Error)
            {
                // The read function is configured as text. int.Parse turns it into an int and
                // throws on non-numeric text. BitConverter.GetBytes(...)[0] keeps the first byte,
                // which on a little-endian machine is the lowest one. A setting of "3" gives
                // {3,0,0,0} and so byte 3; "259" gives {3,1,0,0} and also byte 3. As a result,
                // only values from 0 to 255 compare as written.
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function ==
                    BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // A failed read gets the state read-error text. The write and confirm cases
                    // below use the same call shape with other resource texts, and the true flag
                    // and response time are passed unchanged in all three.
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                        _SelectedRequestPackage.Name,
                        _SelectedRequestPackage.SelectedRequest.Name,
                        Resources.ErrorReadStateConfiguration,
                        true,
                        e.ResponseDateTime);
                }
                else
                {
                    // Any function other than the read one counts as a write here. IsConfirm
                    // separates a plain write from its confirmation so the two failures get
                    // different texts. IsConfirm is consulted only on failure, because a
                    // successful write and a successful confirm both end in the same OK entry.
                    if (!_SelectedRequestPackage.SelectedRequest.IsConfirm)
                    {
                        // A plain write that failed, with IsConfirm false, is reported with the
                        // state write-error text.
                        _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                        _SelectedRequestPackage.Name,
                        _SelectedRequestPackage.SelectedRequest.Name,
                        Resources.ErrorWriteStateConfiguration,
                        true,
                        e.ResponseDateTime);
                    }
                    else
                    {
                        // A failed confirmation step, with IsConfirm true, gets its own text so it
                        // can be told apart from a failed initial write.
                        _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                        _SelectedRequestPackage.Name,
                        _SelectedRequestPackage.SelectedRequest.Name,
                        Resources.ErrorConfirmStateConfiguration,
                        true,
                        e.ResponseDateTime);
                    }
                }
            }
            else
            {
                // The success branch repeats the same function test as the error branch, so a
                // request is classed as read or write the same way in both outcomes.
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function ==
                    BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {                                        
                    // The streams are sorted by FirstBytePosition and turned into a list, so
                    // streamIndex is each stream's rank by byte position, not its order in the
                    // map. OrderBy is stable, so two streams starting at the same byte keep their
                    // map order. The loop assumes e.ResponseList already holds one value per
                    // stream in this same rank order.
                    var readStreams =
                        _SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapCommandReadStreams
                            .OrderBy(x => x.FirstBytePosition).ToList();
                    // Each pass handles one stream. With no read streams the loop does nothing, so
                    // a successful read adds no entry at all, not even an OK one.
                    for (int streamIndex = 0; streamIndex < readStreams.Count(); streamIndex++)
                    {
                        // Each stream gets its own name by appending its rank. A request named
                        // "Cfg" with three streams yields "Cfg:0", "Cfg:1" and "Cfg:2". This
                        // handler joins with a literal colon, while the logic and setting handlers
                        // use General.SeparatorResponseName.
                        string responseName = _SelectedRequestPackage.SelectedRequest.Name + ":" + streamIndex.ToString();
                        // The list is rebuilt on every pass, so each entry receives exactly one
                        // element: the value at the same index of e.ResponseList. ResponseList
                        // therefore needs at least as many items as there are read streams.
                        List<Object> bytesGroup = new List<Object>();
                        // The value is added as an object, and the typed Add call chosen below
                        // decides how it is interpreted.
                        bytesGroup.Add(e.ResponseList[streamIndex]);
                        // The stream's Operation code picks the typed Add method. An Operation
                        // that matches no case adds nothing for that stream, but its index is
                        // still consumed, so later streams keep their own suffix and ResponseList
                        // slot. This handler has no UI8 or UI16 case, so such streams are skipped
                        // here.
                        switch (readStreams[streamIndex].ModbusMapOperation.Operation)
                        {
                            // UI24 and UI32 both go to AddResponseDataUInt32Id, so a 24-bit value
                            // is stored through the same 32-bit path as a full 32-bit one.
                            case (int)FormatDataID.UI24:
                                {
                                    // Data entries, unlike error and OK entries, carry the
                                    // request's Position and Id along with the suffixed name, the
                                    // one-element group and the response time.
                                    _Reponses.AddResponseDataUInt32Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            // UI32 uses the same call as UI24 just above; the two cases differ
                            // only in the Operation code they match.
                            case (int)FormatDataID.UI32:
                                {
                                    _Reponses.AddResponseDataUInt32Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            // IP streams are passed to AddResponseDataIP with the same arguments
                            // as the numeric cases; only the method differs.
                            case (int)FormatDataID.IP:
                                {
                                    _Reponses.AddResponseDataIP(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                           _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id); 
                                    break;
                                }
                            // F32 streams are stored through the floating-point method
                            // AddResponseDataFloatId.
                            case (int)FormatDataID.F32:
                                {
                                    _Reponses.AddResponseDataFloatId(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id); 
                                    break;
                                }
                            // I32 streams go to the signed method AddResponseDataInt32Id, unlike
                            // UI24 and UI32, which use the unsigned one.
                            case (int)FormatDataID.I32:
                                {
                                    _Reponses.AddResponseDataInt32Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id); 
                                    break;
                                }
                            // BI streams are stored through AddResponseDataText rather than a
                            // numeric method, so their value is recorded as text.
                            case (int)FormatDataID.BI:
                                {
                                    _Reponses.AddResponseDataText(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                } 
                        }
                    }
                }
                else
                {
                    // A successful write or confirmation adds one OK entry under the bare request
                    // name. The payload in e.ResponseList is not used.
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                    _SelectedRequestPackage.Name,
                    _SelectedRequestPackage.SelectedRequest.Name,
                    e.ResponseDateTime);
                }
            }
        }

        /// <summary>
        /// Genera la respuesta de la Configuración de Lógica atendiendo a los valores de
        /// error y a la función modbus usada
        /// </summary>
        /// <param name="e">Contiene la estructura que lleva el paquete de respuesta recibido de la comunicación</param>
        void GenResponseForConfigurationLogicA(CompletedAgentEventArgs e)
        {
            // Same sequence as the state handler: record e.Error first, then branch on failure and
            // on read versus write. It differs in its error texts, its name separator and its
            // wider set of formats.
            _Error = e.Error;
            if (e.Error)
            {
                // A read is recognised exactly as in the state handler, by comparing with the
                // first byte of the parsed General.ModbusReadFunction.
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function ==
                    BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // The logic-configuration read-error text replaces the state one; the rest of
                    // the error structure matches the state handler.
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                        _SelectedRequestPackage.Name,
                        _SelectedRequestPackage.SelectedRequest.Name,
                        Resources.ErrorReadLogicConfiguration,
                        true,
                        e.ResponseDateTime);
                }
                else
                {
                    // As before, IsConfirm only chooses between the write and confirm error texts.
                    // It has no effect on the success path.
                    if (!_SelectedRequestPackage.SelectedRequest.IsConfirm)
                    {
                        // A failed plain write is reported with the logic write-error text.
                        _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                        _SelectedRequestPackage.Name,
                        _SelectedRequestPackage.SelectedRequest.Name,
                        Resources.ErrorWriteLogicConfiguration,
                        true,
                        e.ResponseDateTime);
                    }
                    else
                    {
                        // A failed confirmation is reported with the logic confirm-error text.
                        _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                        _SelectedRequestPackage.Name,
                        _SelectedRequestPackage.SelectedRequest.Name,
                        Resources.ErrorConfirmLogicConfiguration,
                        true,
                        e.ResponseDateTime);
                    }
                }
            }
            else
            {
                // The same read test is repeated on success, so read and write are classified
                // identically for both outcomes.
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function ==
                    BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // Streams are ranked by FirstBytePosition, and that rank is also the index
                    // into e.ResponseList. If a stream is added to the map with a lower start
                    // byte, every later stream shifts to the next index and the next name suffix.
                    var readStreams =
                        _SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapCommandReadStreams
                            .OrderBy(x => x.FirstBytePosition).ToList();
                    // At most one data entry per stream; an empty stream list leaves a successful
                    // read without any entry.
                    for (int streamIndex = 0; streamIndex < readStreams.Count(); streamIndex++)
                    {
                        // Here the suffix is joined with General.SeparatorResponseName instead of
                        // a literal colon, so entry names follow that setting. With a separator of
                        // "_", request "Cfg" and stream rank 1 become "Cfg_1".
                        string responseName = _SelectedRequestPackage.SelectedRequest.Name + General.SeparatorResponseName + streamIndex.ToString();
                        // A fresh one-element group per stream keeps each entry tied to exactly
                        // one ResponseList value.
                        List<Object> bytesGroup = new List<Object>();
                        bytesGroup.Add(e.ResponseList[streamIndex]);
                        // This switch adds UI8 and UI16 to the state handler's cases, giving eight
                        // formats. Any other Operation code still adds nothing, while its index
                        // stays reserved.
                        switch (readStreams[streamIndex].ModbusMapOperation.Operation)
                        {
                            // UI8 streams go to AddResponseDataByteId, the single-byte method.
                            case (int)FormatDataID.UI8:
                                {
                                    _Reponses.AddResponseDataByteId(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            // UI16 streams go to AddResponseDataUInt16Id.
                            case (int)FormatDataID.UI16:
                                {
                                    _Reponses.AddResponseDataUInt16Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            // UI24 shares the 32-bit unsigned method with UI32, as in the other
                            // handlers.
                            case (int)FormatDataID.UI24:
                                {
                                    _Reponses.AddResponseDataUInt32Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            case (int)FormatDataID.UI32:
                                {
                                    _Reponses.AddResponseDataUInt32Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            // IP values take the same arguments as the numeric formats.
                            case (int)FormatDataID.IP:
                                {
                                    _Reponses.AddResponseDataIP(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                           _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            // F32 values are stored through the float method.
                            case (int)FormatDataID.F32:
                                {
                                    _Reponses.AddResponseDataFloatId(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            // I32 values are stored through the signed 32-bit method.
                            case (int)FormatDataID.I32:
                                {
                                    _Reponses.AddResponseDataInt32Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            // BI values are recorded as text through AddResponseDataText.
                            case (int)FormatDataID.BI:
                                {
                                    _Reponses.AddResponseDataText(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    // A successful write or confirm produces a single OK entry, without position
                    // or id.
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                    _SelectedRequestPackage.Name,
                    _SelectedRequestPackage.SelectedRequest.Name,
                    e.ResponseDateTime);
                }
            }
        }

        /// <summary>
        /// Genera la respuesta de la Configuración de Lógica atendiendo a los valores de
        /// error y a la función modbus usada
        /// </summary>
        /// <param name="e">Contiene la estructura que lleva el paquete de respuesta recibido de la comunicación</param>
        void GenResponseForConfigurationLogicB(CompletedAgentEventArgs e)
        { 
            // This body matches GenResponseForConfigurationLogicA statement for statement,
            // including the logic error texts, the SeparatorResponseName suffix and the eight
            // formats. Editing one without the other makes the two handlers produce different
            // entries for the same input.
            _Error = e.Error;
            if (e.Error)
            {
                // A read is detected by the same first-byte comparison with the parsed
                // General.ModbusReadFunction.
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function ==
                    BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // A failed read uses the logic read-error text, as in the other logic handler.
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                        _SelectedRequestPackage.Name,
                        _SelectedRequestPackage.SelectedRequest.Name,
                        Resources.ErrorReadLogicConfiguration,
                        true,
                        e.ResponseDateTime);
                }
                else
                {
                    // IsConfirm selects between the logic write and confirm error texts. It is
                    // only checked when the request failed.
                    if (!_SelectedRequestPackage.SelectedRequest.IsConfirm)
                    {
                        _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                        _SelectedRequestPackage.Name,
                        _SelectedRequestPackage.SelectedRequest.Name,
                        Resources.ErrorWriteLogicConfiguration,
                        true,
                        e.ResponseDateTime);
                    }
                    else
                    {
                        _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                        _SelectedRequestPackage.Name,
                        _SelectedRequestPackage.SelectedRequest.Name,
                        Resources.ErrorConfirmLogicConfiguration,
                        true,
                        e.ResponseDateTime);
                    }
                }
            }
            else
            {
                // On success the read test is repeated to choose between typed data entries and a
                // single OK entry.
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function ==
                    BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // The FirstBytePosition ordering defines both the name suffix and the
                    // ResponseList index for each stream.
                    var readStreams =
                        _SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapCommandReadStreams
                            .OrderBy(x => x.FirstBytePosition).ToList();
                    // A successful read with no streams adds nothing, since the loop body never
                    // runs.
                    for (int streamIndex = 0; streamIndex < readStreams.Count(); streamIndex++)
                    {
                        // The suffix uses General.SeparatorResponseName, so entry names match
                        // those of the first logic handler for the same request.
                        string responseName = _SelectedRequestPackage.SelectedRequest.Name + General.SeparatorResponseName + streamIndex.ToString();
                        List<Object> bytesGroup = new List<Object>();
                        // Only the value at the stream's own rank is taken from e.ResponseList, so
                        // ResponseList must be at least as long as the stream list.
                        bytesGroup.Add(e.ResponseList[streamIndex]);
                        // The eight handled formats are the same as in the first logic handler;
                        // any other Operation adds no entry for that stream.
                        switch (readStreams[streamIndex].ModbusMapOperation.Operation)
                        {
                            // UI8 streams are recorded through the byte method.
                            case (int)FormatDataID.UI8:
                                {
                                    _Reponses.AddResponseDataByteId(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break; 
                                }
                            // UI16 streams are recorded through the 16-bit unsigned method.
                            case (int)FormatDataID.UI16:
                                {
                                    _Reponses.AddResponseDataUInt16Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);  
                                    break;
                                }
                            // UI24 shares AddResponseDataUInt32Id with UI32.
                            case (int)FormatDataID.UI24:
                                {
                                    _Reponses.AddResponseDataUInt32Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);  
                                    break;
                                }
                            case (int)FormatDataID.UI32:
                                {
                                    _Reponses.AddResponseDataUInt32Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);  
                                    break;
                                }
                            // IP values go to AddResponseDataIP.
                            case (int)FormatDataID.IP:
                                {
                                    _Reponses.AddResponseDataIP(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                           _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id); 
                                    break;
                                }
                            case (int)FormatDataID.F32:
                                {
                                    _Reponses.AddResponseDataFloatId(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            case (int)FormatDataID.I32:
                                {
                                    _Reponses.AddResponseDataInt32Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);  
                                    break;
                                }
                            // BI values are recorded as text.
                            case (int)FormatDataID.BI:
                                {
                                    _Reponses.AddResponseDataText(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);  
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    // Success for a non-read function adds one OK entry under the unsuffixed
                    // request name.
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                    _SelectedRequestPackage.Name,
                    _SelectedRequestPackage.SelectedRequest.Name,
                    e.ResponseDateTime);
                }
            } 
        }

        /// <summary>
        /// Genera la respuesta de la Configuración de Setting atendiendo a los valores de
        /// error y a la función modbus usada
        /// </summary>
        /// <param name="e">Contiene la estructura que lleva el paquete de respuesta recibido de la comunicación</param>
        void GenResponseForConfigurationSettingA(CompletedAgentEventArgs e)
        {
            // The setting handler follows the logic handlers' structure but reports with
            // setting-configuration error texts.
            _Error = e.Error;
            if (e.Error)
            {
                // Read detection uses the first byte of the parsed General.ModbusReadFunction, as
                // everywhere in this class.
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function ==
                    BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // A failed read gets the setting read-error text.
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                        _SelectedRequestPackage.Name,
                        _SelectedRequestPackage.SelectedRequest.Name,
                        Resources.ErrorReadSettingConfiguration,
                        true,
                        e.ResponseDateTime);
                }
                else
                {
                    // IsConfirm separates a failed plain write from a failed confirmation; it is
                    // not consulted when the request succeeds.
                    if (!_SelectedRequestPackage.SelectedRequest.IsConfirm)
                    {
                        // A failed plain write gets the setting write-error text.
                        _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                        _SelectedRequestPackage.Name,
                        _SelectedRequestPackage.SelectedRequest.Name,
                        Resources.ErrorWriteSettingConfiguration,
                        true,
                        e.ResponseDateTime);
                    }
                    else
                    {
                        // A failed confirmation gets the setting confirm-error text.
                        _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                        _SelectedRequestPackage.Name,
                        _SelectedRequestPackage.SelectedRequest.Name,
                        Resources.ErrorConfirmSettingConfiguration,
                        true,
                        e.ResponseDateTime);
                    }
                }
            }
            else
            {
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function ==
                    BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // Streams sorted by FirstBytePosition give the index shared by the name suffix
                    // and e.ResponseList.
                    var readStreams =
                        _SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapCommandReadStreams
                            .OrderBy(x => x.FirstBytePosition).ToList();
                    for (int streamIndex = 0; streamIndex < readStreams.Count(); streamIndex++)
                    {
                        // Names are joined with General.SeparatorResponseName, as in the logic
                        // handlers, so request "Cfg" with two streams gives "Cfg" plus the
                        // separator plus 0, then the same with 1.
                        string responseName = _SelectedRequestPackage.SelectedRequest.Name + General.SeparatorResponseName + streamIndex.ToString();
                        List<Object> bytesGroup = new List<Object>();
                        // Each entry's group holds exactly the one ResponseList value at the
                        // stream's rank.
                        bytesGroup.Add(e.ResponseList[streamIndex]);
                        // The same eight formats as the logic handlers are handled here; unmatched
                        // Operation codes are skipped without an entry.
                        switch (readStreams[streamIndex].ModbusMapOperation.Operation)
                        {
                            // UI8 values go to the byte method.
                            case (int)FormatDataID.UI8:
                                {
                                    _Reponses.AddResponseDataByteId(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);  
                                    break;
                                }
                            // UI16 values go to the 16-bit unsigned method.
                            case (int)FormatDataID.UI16:
                                {
                                    _Reponses.AddResponseDataUInt16Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            // UI24 and UI32 both use the 32-bit unsigned method.
                            case (int)FormatDataID.UI24:
                                {
                                    _Reponses.AddResponseDataUInt32Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id); 
                                    break;
                                }
                            case (int)FormatDataID.UI32:
                                {
                                    _Reponses.AddResponseDataUInt32Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            case (int)FormatDataID.IP:
                                {
                                    _Reponses.AddResponseDataIP(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                           _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            case (int)FormatDataID.F32:
                                {
                                    _Reponses.AddResponseDataFloatId(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id); 
                                    break;
                                }
                            case (int)FormatDataID.I32:
                                {
                                    _Reponses.AddResponseDataInt32Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            // BI values are stored as text.
                            case (int)FormatDataID.BI:
                                {
                                    _Reponses.AddResponseDataText(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);  
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    // A successful write or confirm adds a single OK entry.
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                    _SelectedRequestPackage.Name,
                    _SelectedRequestPackage.SelectedRequest.Name,
                    e.ResponseDateTime);
                }
            }
        }

        


        /// <summary>
        /// Genera la respuesta de la Configuración de Canal atendiendo a los valores de
        /// error y a la función modbus usada
        /// </summary>
        /// <param name="e">Contiene la estructura que lleva el paquete de respuesta recibido de la comunicación</param>
        void GenResponseForConfigurationChannelA(CompletedAgentEventArgs e)
        { 
            // The channel handler follows the same pattern as the others. Its error entries use
            // the same three state-configuration texts as the state handler, and its data names
            // use a literal colon.
            _Error = e.Error;
            if (e.Error)
            {
                // A read is identified by comparing the function byte with the first byte of the
                // parsed General.ModbusReadFunction.
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function ==
                    BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // A failed channel read is reported with ErrorReadStateConfiguration, the text
                    // the state handler uses for its reads.
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                        _SelectedRequestPackage.Name,
                        _SelectedRequestPackage.SelectedRequest.Name,
                        Resources.ErrorReadStateConfiguration,
                        true,
                        e.ResponseDateTime);
                }
                else
                {
                    // IsConfirm chooses between the write and confirm texts only on failure.
                    if (!_SelectedRequestPackage.SelectedRequest.IsConfirm)
                    {
                        // A failed plain write gets ErrorWriteStateConfiguration.
                        _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                        _SelectedRequestPackage.Name,
                        _SelectedRequestPackage.SelectedRequest.Name,
                        Resources.ErrorWriteStateConfiguration,
                        true,
                        e.ResponseDateTime);
                    }
                    else
                    {
                        // A failed confirmation gets ErrorConfirmStateConfiguration.
                        _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                        _SelectedRequestPackage.Name,
                        _SelectedRequestPackage.SelectedRequest.Name,
                        Resources.ErrorConfirmStateConfiguration,
                        true,
                        e.ResponseDateTime);
                    }
                }
            }
            else
            {
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function ==
                    BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // Sorting by FirstBytePosition fixes each stream's rank, which is both its
                    // ResponseList index and its name suffix.
                    var readStreams =
                        _SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapCommandReadStreams
                            .OrderBy(x => x.FirstBytePosition).ToList();
                    for (int streamIndex = 0; streamIndex < readStreams.Count(); streamIndex++)
                    {
                        // Like the state handler, this joins with a literal colon rather than
                        // General.SeparatorResponseName, so request "Cfg" with two streams gives
                        // "Cfg:0" and "Cfg:1".
                        string responseName = _SelectedRequestPackage.SelectedRequest.Name + ":" + streamIndex.ToString();
                        List<Object> bytesGroup = new List<Object>();
                        // One ResponseList value per entry, taken at the stream's rank.
                        bytesGroup.Add(e.ResponseList[streamIndex]);
                        // Handles UI16 through BI but has no UI8 case, so UI8 streams and any
                        // other unmatched codes add nothing while keeping their index.
                        switch (readStreams[streamIndex].ModbusMapOperation.Operation)
                        {
                            // UI16 values go to the 16-bit unsigned method.
                            case (int)FormatDataID.UI16:
                                {
                                    _Reponses.AddResponseDataUInt16Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            // UI24 shares the 32-bit unsigned method with UI32.
                            case (int)FormatDataID.UI24:
                                {
                                    _Reponses.AddResponseDataUInt32Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            case (int)FormatDataID.UI32:
                                {
                                    _Reponses.AddResponseDataUInt32Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id); 
                                    break;
                                }
                            // IP values go to AddResponseDataIP.
                            case (int)FormatDataID.IP:
                                {
                                    _Reponses.AddResponseDataIP(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                           _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id); 
                                    break;
                                }
                            case (int)FormatDataID.F32:
                                {
                                    _Reponses.AddResponseDataFloatId(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id); 
                                    break;
                                }
                            case (int)FormatDataID.I32:
                                {
                                    _Reponses.AddResponseDataInt32Id(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                }
                            // BI values are recorded as text.
                            case (int)FormatDataID.BI:
                                {
                                    _Reponses.AddResponseDataText(_SelectedRequestPackage.SelectedRequest.Group,
                                            _SelectedRequestPackage.Name,
                                            responseName,
                                            _SelectedRequestPackage.SelectedRequest.Position,
                                            bytesGroup,
                                            e.ResponseDateTime,
                                            _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                } 
                        }
                    }
                }
                else
                {
                    // A successful channel write or confirmation adds one OK entry under the bare
                    // request name.
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                    _SelectedRequestPackage.Name,
                    _SelectedRequestPackage.SelectedRequest.Name,
                    e.ResponseDateTime);
                }
            } 
        }
    }
}
