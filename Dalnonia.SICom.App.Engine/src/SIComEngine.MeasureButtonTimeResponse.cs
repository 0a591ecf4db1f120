/*
 * Turns the result of a finished agent exchange (CompletedAgentEventArgs) into entries in the
 * engine's shared _Reponses collection. There is one handler for each kind of reply: C101, C102
 * and C104 configuration, analog measures, grouped measures, button panels and maneuvers. Every
 * handler reads the request being answered from _SelectedRequestPackage.SelectedRequest and the
 * package name from _SelectedRequestPackage, so that field must already point at the request the
 * agent just completed. Each handler sets the shared _Error flag to true on a failed reply; the
 * configuration, button and maneuver handlers also clear it on success. Most handlers branch on
 * whether the request's Modbus function byte matches the configured read function: reads store
 * returned values, and other functions store only an OK entry on success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Timers;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Hardware;
using Dalnonia.SICom.Infrastructure.Resources;
using Timer = System.Timers.Timer;

namespace Dalnonia.SICom.App.Engine
{
    public partial class SIComEngine : Component
    {
        #region Para Escritura C101.

        /// <summary>
        /// Método que devuelve la estructura de las respuestas enviadas por los controles para el caso de escritura en un control C101.
        /// </summary>
        /// <param name="e">Argumentos que devuelve el agente</param>
        private void GenResponseForConfigurationMeasureA(CompletedAgentEventArgs e)
        {
            // Handles a reply to a C101 configuration request. Copying e.Error first means a
            // successful reply clears _Error and a failed one sets it, whatever branch runs next.
            // On error, the message depends on the request: a read gets the read-configuration
            // error, and a write gets the write or confirm error according to IsConfirm. On
            // success, a read is split into one typed entry per read stream, and any other
            // function yields a plain OK entry.
            this._Error = e.Error;
            //Observamos si existe error en la respuesta del control
            if (e.Error)
            {
                //Como existe error generamos una respuesta con el mismo
                if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // This branch runs when the map's function byte equals element 0 of the bytes
                    // of General.ModbusReadFunction parsed as an int. On a little-endian machine
                    // that is the low-order byte, so a parsed value of 258 (0x0102) would compare
                    // as 2. int.Parse throws FormatException if that resource is not an integer
                    // string, and this comparison is evaluated before any entry is added.
                    this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group,
                        this._SelectedRequestPackage.Name,
                        this._SelectedRequestPackage.SelectedRequest.Name,
                        Properties.Resources.ErrorReadStateConfiguration, true,
                        e.ResponseDateTime);
                }
                else
                {
                    // Every function other than the read function lands here. IsConfirm then
                    // chooses between the write and confirm error messages, so the stored entry
                    // tells which of the two kinds of request failed.
                    if (!this._SelectedRequestPackage.SelectedRequest.IsConfirm)
                    {
                        // Uses the same group, package and request names as the read error, so
                        // only the message resource tells the two error entries apart.
                        this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group,
                            this._SelectedRequestPackage.Name,
                            this._SelectedRequestPackage.SelectedRequest.Name,
                            Properties.Resources.ErrorWriteStateConfiguration, true, e.ResponseDateTime);
                    }
                    else
                    {
                        // Taken when the failing request is marked IsConfirm.
                        this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group,
                            this._SelectedRequestPackage.Name,
                            this._SelectedRequestPackage.SelectedRequest.Name,
                            Properties.Resources.ErrorConfirmStateConfiguration, true, e.ResponseDateTime);
                    }
                }
            }
            else
            {
                //No existe error en la respuesta del control, generamos una respuesta positiva del mismo
                if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    //Preparamos la respuesta para el caso de una configuración simple pero indicando que el nombre de cada elemento de la respuesta viene dada por el identificativo del request más su posición
                    //El acceso a las operaciones que se hacen al devolver las respuestas se hace por la posición dentro del mapa que se devuelve en la respuesta
                    //por eso debemos pasar la lista de respuestas ordenadas según el mapa
                    List<ModbusMapCommandReadStream> list =
                        _SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapCommandReadStreams.OrderBy(
                            x => x.FirstBytePosition).ToList();

                    // Pairs the i-th value of e.ResponseList with the i-th read stream after
                    // sorting by FirstBytePosition, so the reply values must already be in byte
                    // order. ResponseList must hold at least as many items as there are streams.
                    // Example: streams with FirstBytePosition 4, 0 and 2 sort to 0, 2, 4, so
                    // ResponseList[0] is typed by the stream at byte 0 and ResponseList[2] by the
                    // stream at byte 4.
                    for (int i = 0; i < list.Count(); i++)
                    {
                        // Builds a unique name for each entry from the request name,
                        // General.SeparatorForName and the sorted index, not FirstBytePosition. A
                        // request named Req with three streams gives Req, separator, 0, then 1,
                        // then 2.
                        var name = this._SelectedRequestPackage.SelectedRequest.Name +
                                   Infrastructure.Resources.General.SeparatorForName + i.ToString();
                        // Builds a fresh single-item list for each stream, because every typed
                        // storage call below takes a list of values and here it must carry only
                        // this stream's value.
                        var listResponse = new List<Object>();
                        listResponse.Clear();
                        // The value is placed in the list untouched; turning it into the stream's
                        // type is left to the storage call chosen by the switch.
                        listResponse.Add(e.ResponseList[i]);
                        // Casts the stream's ModbusMapOperation.Operation number to the Operation
                        // enum to pick the storage call. An operation with no case here, such as
                        // Byte, adds no entry for that stream, while the loop index still
                        // advances, so later names keep their original index.
                        switch ((Infrastructure.Domain.Enums.Operation)list[i].ModbusMapOperation.Operation)
                        {
                            // Each typed call gets the request's Group, Position and Id along with
                            // the package name. Entries from one reply therefore share those
                            // values and differ only in name and value.
                            case Infrastructure.Domain.Enums.Operation.UInt16:
                                this._Reponses.AddResponseDataUInt16Id(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                // Each case ends with break, so exactly one storage call runs for
                                // each stream that has a matching case.
                                break;

                            case Infrastructure.Domain.Enums.Operation.UInt32:
                                this._Reponses.AddResponseDataUInt32Id(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            case Infrastructure.Domain.Enums.Operation.Int32:
                                this._Reponses.AddResponseDataUInt32Id(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            // Ip streams are stored through AddResponseDataIP with the same
                            // arguments as the numeric cases; only the method that reads the value
                            // differs.
                            case Infrastructure.Domain.Enums.Operation.Ip:
                                this._Reponses.AddResponseDataIP(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            // Float streams go through AddResponseDataFloatId with the raw reply
                            // value.
                            case Infrastructure.Domain.Enums.Operation.Float:
                                this._Reponses.AddResponseDataFloatId(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            case Infrastructure.Domain.Enums.Operation.Int16:
                                this._Reponses.AddResponseDataInt32Id(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            // Undefined operations are still recorded, as a text entry, rather
                            // than being skipped.
                            case Infrastructure.Domain.Enums.Operation.Undefined:

                                this._Reponses.AddResponseDataText(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;
                        }
                    }
                }
                else
                {
                    // A successful non-read function, whether a write or a confirm, stores only an
                    // OK entry with the request names and the reply time, and no values.
                    this._Reponses.AddResponseOk(this._SelectedRequestPackage.SelectedRequest.Group,
                        this._SelectedRequestPackage.Name,
                        this._SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }
        }
        #endregion

        #region Medidas

        /// <summary>
        /// Métdoo que devuelve la estructura de las respuestas habiéndo obtenido respuesta de tipo analógica
        /// </summary>
        /// <param name="e">Argumentos que devuelve el agente</param>
        private Boolean GenResponseForMeasure(CompletedAgentEventArgs e)
        {
            // Returns whatever AddResponseDataMeasure reports; the initial false is overwritten on
            // every path. Unlike the configuration handlers, this one only ever sets _Error to
            // true and never clears it, so a successful reply leaves the flag as an earlier reply
            // left it.
            Boolean response = false;


            // Whether e.ResponseList is null, empty or filled, each branch below passes the same
            // arguments, e.ResponseList included. AddResponseDataMeasure therefore receives a null
            // or empty list unchanged when the agent reports an error.
            if (e.Error)
            {
                // Raised before the storage call, so the flag is set even if that call reports
                // false.
                _Error = true;
                if (e.ResponseList != null)
                {
                    if (e.ResponseList.Count > 0)
                    {
                        // The measure entry carries the request's Decimals and Unit together with
                        // the agent's error flag, description and type. A failed measure is thus
                        // stored through the same call as a good one, with its error details
                        // attached, instead of as a separate error entry.
                        response = this._Reponses.AddResponseDataMeasure(this._SelectedRequestPackage.SelectedRequest.Group,
                                this._SelectedRequestPackage.Name,
                                this._SelectedRequestPackage.SelectedRequest.Name,
                                this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList,
                                e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Decimals,
                                this._SelectedRequestPackage.SelectedRequest.Unit,
                                e.Error, e.ErrorDescription,
                                e.ErrorType);
                    }
                    else
                    {
                        // Same call as the filled-list branch; only the list's Count differs.
                        response = this._Reponses.AddResponseDataMeasure(this._SelectedRequestPackage.SelectedRequest.Group,
                                 this._SelectedRequestPackage.Name,
                                 this._SelectedRequestPackage.SelectedRequest.Name,
                                 this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList,
                                 e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Decimals,
                                 this._SelectedRequestPackage.SelectedRequest.Unit,
                                 e.Error, e.ErrorDescription,
                                 e.ErrorType);
                    }

                }
                else
                {
                    // Same call again, this time with e.ResponseList null.
                    response = this._Reponses.AddResponseDataMeasure(this._SelectedRequestPackage.SelectedRequest.Group,
                         this._SelectedRequestPackage.Name,
                         this._SelectedRequestPackage.SelectedRequest.Name,
                         this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList,
                         e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Decimals,
                         this._SelectedRequestPackage.SelectedRequest.Unit,
                         e.Error, e.ErrorDescription,
                         e.ErrorType);
                }


            }
            else
            {
                // The success path makes the identical call with e.Error false. No read or write
                // function check is made here, so every successful measure reply stores its
                // values.
                response = this._Reponses.AddResponseDataMeasure(this._SelectedRequestPackage.SelectedRequest.Group,
                       this._SelectedRequestPackage.Name,
                       this._SelectedRequestPackage.SelectedRequest.Name,
                       this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime,
                       this._SelectedRequestPackage.SelectedRequest.Decimals,
                       this._SelectedRequestPackage.SelectedRequest.Unit,
                       e.Error, e.ErrorDescription,
                       e.ErrorType);
            }

            // Gives the caller the storage call's result. A false value comes from
            // AddResponseDataMeasure, not from an error in the reply.
            return response;
        }


        /// <summary>
        /// Métdoo que devuelve la estructura de las respuestas habiéndo obtenido respuesta de tipo analógica
        /// </summary>
        /// <param name="e">Argumentos que devuelve el agente</param>
        private Boolean GenResponseForMeasureB(CompletedAgentEventArgs e)
        {
            // Stores the reply as a grouped measure. Instead of Decimals and Unit, it passes the
            // request's Id.Value and EquipmentData to AddResponseDataMeasureGroup along with the
            // agent's error details. As in GenResponseForMeasure, _Error is only ever set to true
            // here, and the return value is whatever the storage call reports.
            Boolean response = false;


            // Both branches make the same call; the branch only decides whether _Error is raised.
            if (e.Error)
            {
                _Error = true;
                // Id is read through .Value here, while the configuration handlers pass Id itself,
                // so this path needs the request to carry an Id.
                response = this._Reponses.AddResponseDataMeasureGroup(this._SelectedRequestPackage.SelectedRequest.Group,
                                                                 this._SelectedRequestPackage.Name,
                                                                 this._SelectedRequestPackage.SelectedRequest.Name,
                                                                 this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList,
                                                                 e.ResponseDateTime,  this._SelectedRequestPackage.SelectedRequest.Id.Value,
                                                                 this._SelectedRequestPackage.SelectedRequest.EquipmentData,
                                                                 e.Error, e.ErrorDescription,
                                                                 e.ErrorType);

            }
            else
            {
                // On success the same grouped call runs with e.Error false; no function check is
                // made, so every good reply stores its values.
                response = this._Reponses.AddResponseDataMeasureGroup(this._SelectedRequestPackage.SelectedRequest.Group,
                                                                this._SelectedRequestPackage.Name,
                                                                this._SelectedRequestPackage.SelectedRequest.Name,
                                                                this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList,
                                                                e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id.Value,
                                                                this._SelectedRequestPackage.SelectedRequest.EquipmentData,
                                                                e.Error, e.ErrorDescription,
                                                                e.ErrorType);
            }

            // Returns the result of AddResponseDataMeasureGroup unchanged.
            return response;
        }
        #endregion

        #region Botonera
        /// <summary>
        /// Método que devuelve la estructura de las respuestas para el caso de comunicación con una equipo del tipo botonera
        /// </summary>
        /// <param name="e">Argumentos que devuelve el agente</param>
        private void GenResponseForButton(CompletedAgentEventArgs e)
        {
            // Handles a button-panel reply. _Error first mirrors e.Error. On error, a data entry
            // with the agent's error details is stored whether ResponseList is null, empty or
            // filled. On success, a read stores the returned values and any other function stores
            // an OK entry.
            this._Error = e.Error;
            //Observamos si existe error en la respuesta del control
            if (e.Error)
            {
                _Error = true;
                // The null and empty checks lead to identical calls, so AddResponseDataButton
                // receives e.ResponseList as it came, null included.
                if (e.ResponseList != null)
                {
                    if (e.ResponseList.Count > 0)
                    {
                        // A failed button reply is stored as a data entry carrying Decimals, Unit
                        // and the agent's error flag, description and type, not as an error
                        // message entry.
                        this._Reponses.AddResponseDataButton(this._SelectedRequestPackage.SelectedRequest.Group,
                            this._SelectedRequestPackage.Name,
                            this._SelectedRequestPackage.SelectedRequest.Name,
                            this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime,
                            this._SelectedRequestPackage.SelectedRequest.Decimals,
                            this._SelectedRequestPackage.SelectedRequest.Unit,
                            e.Error, e.ErrorDescription,
                            e.ErrorType);
                    }
                    else
                    {
                        this._Reponses.AddResponseDataButton(this._SelectedRequestPackage.SelectedRequest.Group,
                           this._SelectedRequestPackage.Name,
                           this._SelectedRequestPackage.SelectedRequest.Name,
                           this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime,
                           this._SelectedRequestPackage.SelectedRequest.Decimals,
                           this._SelectedRequestPackage.SelectedRequest.Unit,
                           e.Error, e.ErrorDescription,
                           e.ErrorType);
                    }

                }
                else
                {
                    // Reached when the agent returned no list at all; the null is passed on.
                    this._Reponses.AddResponseDataButton(this._SelectedRequestPackage.SelectedRequest.Group,
                        this._SelectedRequestPackage.Name,
                        this._SelectedRequestPackage.SelectedRequest.Name,
                        this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime,
                        this._SelectedRequestPackage.SelectedRequest.Decimals,
                        this._SelectedRequestPackage.SelectedRequest.Unit,
                        e.Error, e.ErrorDescription,
                        e.ErrorType);
                }

            }
            else
            {
                // Uses the same read test as the configuration handlers: the map's function byte
                // against element 0 of the bytes of the parsed General.ModbusReadFunction.
                if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // A successful read reuses the error path's storage call, now with e.Error
                    // false, so button values and failures share one kind of entry.
                    this._Reponses.AddResponseDataButton(this._SelectedRequestPackage.SelectedRequest.Group,
                        this._SelectedRequestPackage.Name,
                        this._SelectedRequestPackage.SelectedRequest.Name,
                        this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime,
                        this._SelectedRequestPackage.SelectedRequest.Decimals,
                        this._SelectedRequestPackage.SelectedRequest.Unit,
                        e.Error, e.ErrorDescription,
                        e.ErrorType);
                }
                //No existe error en la respuesta del control, generamos una respuesta positiva del mismo
                else
                {
                    // A successful non-read function stores only an OK entry, without the reply
                    // values.
                    this._Reponses.AddResponseOk(this._SelectedRequestPackage.SelectedRequest.Group,
                        this._SelectedRequestPackage.Name,
                        this._SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }
        }

        #endregion

        #region Maniobras

        /// <summary>
        /// Método que devuelve la estructura de las respuestas para el caso de comunicación con una equipo del tipo maniobra
        /// </summary>
        /// <param name="e">Argumentos que devuelve el agente</param>
        private void GenResponseForTime(CompletedAgentEventArgs e)
        {
            // Handles a maneuver reply and follows GenResponseForButton step for step, storing
            // through AddResponseDataManeuver instead. A failed reply is still recorded as a data
            // entry holding the error details, while a successful non-read function produces an OK
            // entry.
            this._Error = e.Error;
            //Observamos si existe error en la respuesta del control
            if (e.Error)
            {
                _Error = true;
                // As in the button handler, the null, empty and filled cases below make the same
                // call with e.ResponseList passed through unchanged.
                if (e.ResponseList != null)
                {
                    if (e.ResponseList.Count > 0)
                    {
                        // The request's Decimals and Unit are sent even on error, so the stored
                        // entry keeps its formatting data next to the error type and description.
                        this._Reponses.AddResponseDataManeuver(this._SelectedRequestPackage.SelectedRequest.Group,
                            this._SelectedRequestPackage.Name,
                            this._SelectedRequestPackage.SelectedRequest.Name,
                            this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime,
                            this._SelectedRequestPackage.SelectedRequest.Decimals,
                            this._SelectedRequestPackage.SelectedRequest.Unit,
                            e.Error, e.ErrorDescription,
                            e.ErrorType);
                    }
                    else
                    {
                        this._Reponses.AddResponseDataManeuver(this._SelectedRequestPackage.SelectedRequest.Group,
                            this._SelectedRequestPackage.Name,
                            this._SelectedRequestPackage.SelectedRequest.Name,
                            this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime,
                            this._SelectedRequestPackage.SelectedRequest.Decimals,
                            this._SelectedRequestPackage.SelectedRequest.Unit,
                            e.Error, e.ErrorDescription,
                            e.ErrorType);
                    }

                }
                else
                {
                    // Reached when e.ResponseList is null.
                    this._Reponses.AddResponseDataManeuver(this._SelectedRequestPackage.SelectedRequest.Group,
                        this._SelectedRequestPackage.Name,
                        this._SelectedRequestPackage.SelectedRequest.Name,
                        this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime,
                        this._SelectedRequestPackage.SelectedRequest.Decimals,
                        this._SelectedRequestPackage.SelectedRequest.Unit,
                        e.Error, e.ErrorDescription,
                        e.ErrorType);
                }
            }
            else
            {
                // A successful reply is told apart by function: only a read carries values worth
                // storing.
                if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // Stores the returned maneuver values with e.Error false.
                    this._Reponses.AddResponseDataManeuver(this._SelectedRequestPackage.SelectedRequest.Group,
                                 this._SelectedRequestPackage.Name,
                                 this._SelectedRequestPackage.SelectedRequest.Name,
                                 this._SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime,
                                 this._SelectedRequestPackage.SelectedRequest.Decimals,
                                 this._SelectedRequestPackage.SelectedRequest.Unit,
                                 e.Error, e.ErrorDescription,
                                 e.ErrorType);
                }
                //No existe error en la respuesta del control, generamos una respuesta positiva del mismo
                else
                {
                    // A successful write-type function yields only an OK entry.
                    this._Reponses.AddResponseOk(this._SelectedRequestPackage.SelectedRequest.Group,
                        this._SelectedRequestPackage.Name,
                        this._SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }
        }

        #endregion

        #region Para escritura C102.
        /// <summary>
        /// Método que devuelve la estructura de las respuestas enviadas por los controles para el caso de escritura en un control C102.
        /// </summary>
        /// <param name="e">Argumentos que devuelve el agente</param>
        private void GenResponseForConfigurationInputA(CompletedAgentEventArgs e)
        {
            // Handles a C102 configuration reply with the same flow as the C101 handler. Error
            // messages depend on read versus write and IsConfirm, read replies are split per read
            // stream, and other functions get an OK entry. _Error is cleared or set from e.Error
            // before anything else.
            this._Error = e.Error;
            //Observamos si existe error en la respuesta del control
            if (e.Error)
            {
                //Como existe error generamos una respuesta con el mismo
                if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // Read failure: the message resource alone marks this as a failed
                    // configuration read.
                    this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group,
                        this._SelectedRequestPackage.Name,
                        this._SelectedRequestPackage.SelectedRequest.Name,
                        Properties.Resources.ErrorReadStateConfiguration, true,
                        e.ResponseDateTime);
                }
                else
                {
                    // A write that fails stores the write error; a request marked IsConfirm stores
                    // the confirm error instead.
                    if (!this._SelectedRequestPackage.SelectedRequest.IsConfirm)
                    {
                        this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group,
                            this._SelectedRequestPackage.Name,
                            this._SelectedRequestPackage.SelectedRequest.Name,
                            Properties.Resources.ErrorWriteStateConfiguration, true, e.ResponseDateTime);
                    }
                    else
                    {
                        this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group,
                            this._SelectedRequestPackage.Name,
                            this._SelectedRequestPackage.SelectedRequest.Name,
                            Properties.Resources.ErrorConfirmStateConfiguration, true, e.ResponseDateTime);
                    }
                }
            }
            else
            {
                //No existe error en la respuesta del control, generamos una respuesta positiva del mismo
                if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    //Preparamos la respuesta para el caso de una configuración simple pero indicando que el nombre de cada elemento de la respuesta viene dada por el identificativo del request más su posición
                    //El acceso a las operaciones que se hacen al devolver las respuestas se hace por la posición dentro del mapa que se devuelve en la respuesta
                    //por eso debemos pasar la lista de respuestas ordenadas según el mapa
                    List<ModbusMapCommandReadStream> list =
                        _SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapCommandReadStreams.OrderBy(
                            x => x.FirstBytePosition).ToList();

                    // Index i walks the streams in ascending FirstBytePosition and reads
                    // e.ResponseList[i], so the reply must list its values in that same order.
                    for (int i = 0; i < list.Count(); i++)
                    {
                        // Entry names here join the request name and index with a literal colon
                        // rather than General.SeparatorForName, so a request named Req with two
                        // streams gives Req:0 and Req:1.
                        var name = this._SelectedRequestPackage.SelectedRequest.Name + ":" + i.ToString();
                        // A new one-item list for each stream keeps each entry's values apart from
                        // the others.
                        var listResponse = new List<Object>();
                        listResponse.Clear();
                        // ResponseList must hold at least as many items as there are read streams.
                        listResponse.Add(e.ResponseList[i]);
                        // Stream operations with no case below, such as Byte, add no entry, while
                        // the index keeps counting for the next name.
                        switch ((Infrastructure.Domain.Enums.Operation)list[i].ModbusMapOperation.Operation)
                        {
                            // UInt16 streams are stored with the request's Position and Id, like
                            // every typed case in this switch.
                            case Infrastructure.Domain.Enums.Operation.UInt16:
                                this._Reponses.AddResponseDataUInt16Id(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            case Infrastructure.Domain.Enums.Operation.UInt32:
                                this._Reponses.AddResponseDataUInt32Id(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            case Infrastructure.Domain.Enums.Operation.Int32:
                                this._Reponses.AddResponseDataUInt32Id(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            // Ip values go to AddResponseDataIP unchanged from the reply.
                            case Infrastructure.Domain.Enums.Operation.Ip:
                                this._Reponses.AddResponseDataIP(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            // Float values go to AddResponseDataFloatId unchanged from the reply.
                            case Infrastructure.Domain.Enums.Operation.Float:
                                this._Reponses.AddResponseDataFloatId(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            case Infrastructure.Domain.Enums.Operation.Int16:
                                this._Reponses.AddResponseDataInt32Id(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            // Undefined operations are kept as text entries.
                            case Infrastructure.Domain.Enums.Operation.Undefined:

                                this._Reponses.AddResponseDataText(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;
                        }
                    }
                }
                else
                {
                    // A successful write or confirm adds an OK entry with no values.
                    this._Reponses.AddResponseOk(this._SelectedRequestPackage.SelectedRequest.Group,
                        this._SelectedRequestPackage.Name,
                        this._SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }
        }

        #endregion

        #region Para escritura C104.
        /// <summary>
        /// Método que devuelve la estructura de las respuestas enviadas por los controles para el caso de escritura en un control C104.
        /// </summary>
        /// <param name="e">Argumentos que devuelve el agente</param>
        private void GenResponseForConfiguration104A(CompletedAgentEventArgs e)
        {
            // Handles a C104 configuration reply with the same error and OK rules as the C101 and
            // C102 handlers. It differs in the read path, where Byte streams have their own case
            // and are stored through AddResponseDataByteId.
            this._Error = e.Error;
            //Observamos si existe error en la respuesta del control
            if (e.Error)
            {
                //Como existe error generamos una respuesta con el mismo
                if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // The read failure message is the same resource used by the C101 and C102
                    // handlers, so these three handlers' error entries differ only in the request
                    // they name.
                    this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group,
                        this._SelectedRequestPackage.Name,
                        this._SelectedRequestPackage.SelectedRequest.Name,
                        Properties.Resources.ErrorReadStateConfiguration, true,
                        e.ResponseDateTime);
                }
                else
                {
                    // IsConfirm again picks the confirm message over the write message for a
                    // failed non-read function.
                    if (!this._SelectedRequestPackage.SelectedRequest.IsConfirm)
                    {
                        this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group,
                            this._SelectedRequestPackage.Name,
                            this._SelectedRequestPackage.SelectedRequest.Name,
                            Properties.Resources.ErrorWriteStateConfiguration, true, e.ResponseDateTime);
                    }
                    else
                    {
                        this._Reponses.AddResponseError(this._SelectedRequestPackage.SelectedRequest.Group,
                            this._SelectedRequestPackage.Name,
                            this._SelectedRequestPackage.SelectedRequest.Name,
                            Properties.Resources.ErrorConfirmStateConfiguration, true, e.ResponseDateTime);
                    }
                }
            }
            else
            {
                //No existe error en la respuesta del control, generamos una respuesta positiva del mismo
                if (this._SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // Sorting by FirstBytePosition lines index i of this list up with index i of
                    // e.ResponseList. Streams at bytes 8, 0 and 1 would be read as 0, 1, 8, each
                    // taking the next reply value in turn.
                    List<ModbusMapCommandReadStream> list =
                        _SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapCommandReadStreams.OrderBy(
                            x => x.FirstBytePosition).ToList();

                    // ResponseList needs at least as many items as this list has streams.
                    for (int i = 0; i < list.Count(); i++)
                    {
                        // Names use a literal colon like the C102 handler, so Req gives Req:0,
                        // Req:1 and so on, following sorted order.
                        var name = this._SelectedRequestPackage.SelectedRequest.Name + ":" + i.ToString();
                        var listResponse = new List<Object>();
                        listResponse.Clear();
                        // Each value is wrapped alone in its list so the typed call sees only this
                        // stream's value.
                        listResponse.Add(e.ResponseList[i]);
                        // The cast to Operation picks the storage call; a value with no case below
                        // adds nothing for that stream.
                        switch ((Infrastructure.Domain.Enums.Operation)list[i].ModbusMapOperation.Operation)
                        {
                            // Byte streams are accepted only by this handler; the C101 and C102
                            // handlers have no Byte case, so such streams produce no entry there.
                            case Infrastructure.Domain.Enums.Operation.Byte:
                                this._Reponses.AddResponseDataByteId(this._SelectedRequestPackage.SelectedRequest.Group,
                                                                     this._SelectedRequestPackage.Name, name,
                                                                     this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                                                     e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            case Infrastructure.Domain.Enums.Operation.UInt16:
                                this._Reponses.AddResponseDataUInt16Id(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            case Infrastructure.Domain.Enums.Operation.UInt32:
                                this._Reponses.AddResponseDataUInt32Id(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            case Infrastructure.Domain.Enums.Operation.Int32:
                                this._Reponses.AddResponseDataUInt32Id(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            case Infrastructure.Domain.Enums.Operation.Ip:
                                this._Reponses.AddResponseDataIP(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            case Infrastructure.Domain.Enums.Operation.Float:
                                this._Reponses.AddResponseDataFloatId(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            case Infrastructure.Domain.Enums.Operation.Int16:
                                this._Reponses.AddResponseDataInt32Id(this._SelectedRequestPackage.SelectedRequest.Group,
                                    this._SelectedRequestPackage.Name, name,
                                    this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                    e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;

                            // Undefined operations are stored as text, matching the other
                            // configuration handlers.
                            case Infrastructure.Domain.Enums.Operation.Undefined:
                                this._Reponses.AddResponseDataText(this._SelectedRequestPackage.SelectedRequest.Group,
                                                                 this._SelectedRequestPackage.Name, name,
                                                                 this._SelectedRequestPackage.SelectedRequest.Position, listResponse,
                                                                 e.ResponseDateTime, this._SelectedRequestPackage.SelectedRequest.Id);
                                break;
                        }
                    }
                }
                else
                {
                    // A successful non-read function stores a single OK entry for the request.
                    this._Reponses.AddResponseOk(this._SelectedRequestPackage.SelectedRequest.Group,
                        this._SelectedRequestPackage.Name,
                        this._SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }
        }
        #endregion
    }
}
