/*
 * Drives the polling cycle and turns device replies into stored responses and progress reports.
 * GetNextRequest rotates through the packages in _Requests: it asks the selected package for its
 * next request and moves to the next package, wrapping to the first, once that package reports
 * completion or is disabled or stopped. GenResponse switches on the selected request's group and
 * hands the reply to a per-group handler, which records entries in _Reponses and sets the shared
 * _Error flag when the reply failed. Handlers that return bool decide whether a report is posted,
 * and those that return int? supply an equipment type code for it. The report is posted through
 * _AsyncOp with the whole _Reponses collection and the package and request names, and _Error is
 * then cleared.
 */
#region Librerias
using System;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Hardware;
#endregion

namespace Dalnonia.SICom.App.Engine
{
    public partial class SIComEngine : Component
    {
        #region Metodos

        /// <summary>
        /// Obtiene el siguiente comando a realizar
        /// </summary>       
        private void GetNextRequest()
        {
            // Any exception inside, such as an index past the end after _Requests has shrunk,
            // lands in the catch below, which restarts the rotation from the first package.
            try
            {
                // The list and both selection fields are read and changed under this lock. The
                // one-second pause in the null branch also happens inside it, so any other code
                // that locks _Requests waits for that pause.
                lock (_Requests)
                {
                    if (_SelectedRequestPackage != null)
                    {
                        // Only an enabled, non-stopped package is asked for a request. Otherwise
                        // it is passed over without being asked.
                        if (_SelectedRequestPackage.IsEnabled && !_SelectedRequestPackage.Stop)
                        {
                            // The package advances its own SelectedRequest. IsCompleted then tells
                            // whether it has run through its requests, and only then does the
                            // rotation move on.
                            _SelectedRequestPackage.GetNextRequest();
                            if (_SelectedRequestPackage.IsCompleted)
                            {
                                // The engine clears the completion flag itself before leaving the
                                // package, so when the rotation comes back here, the check above
                                // sees true again only after the package sets it anew.
                                _SelectedRequestPackage.IsCompleted = false;
                                _PositionRequestPackage++;
                                // Wrap-around example: with 3 packages and position 2, the
                                // increment gives 3, 3 >= 3 holds, and the position returns to 0.
                                if (_PositionRequestPackage >= _Requests.Count())
                                {
                                    _PositionRequestPackage = 0;
                                }
                                // The next package becomes selected but is not asked for a request
                                // until the following call.
                                _SelectedRequestPackage = _Requests[_PositionRequestPackage];
                            }
                        }
                        else
                        {
                            // A disabled or stopped package is skipped one step per call. If every
                            // package is disabled or stopped, each call only moves the position
                            // one step around the ring and no request is produced.
                            _PositionRequestPackage++;
                            if (_PositionRequestPackage >= _Requests.Count())
                            {
                                _PositionRequestPackage = 0;
                            }
                            _SelectedRequestPackage = _Requests[_PositionRequestPackage];
                        }
                    }
                    else
                    {
                        // No package is selected, either on the first run or after the catch
                        // below. The method pauses a second and restarts at the first package.
                        Thread.Sleep(1000);
                        _PositionRequestPackage = 0;
                        // With an empty _Requests the selection stays null, so every call pauses a
                        // second until a package is added.
                        if (_Requests.Count > 0)
                        {
                            _SelectedRequestPackage = _Requests[_PositionRequestPackage];
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The lock has already been released here. Nulling the selection sends the next
                // call down the null branch, which pauses and reselects package 0.
                Thread.Sleep(1000);
                _PositionRequestPackage = 0;
                _SelectedRequestPackage = null;
            }
        }

        /// <summary>
        /// Genera la respuesta de una consulta
        /// </summary>
        /// <param name="e"></param>
        private void GenResponse(CompletedAgentEventArgs e)
        {
            try
            {
                // _Error is shared with the handlers, which set it to true on a failed reply. It
                // is cleared first, so the report reflects only this reply.
                _Error = false;
                // This stays null unless the matched case assigns a handler's int? result to it.
                // Void handlers and bool handlers leave it null in the report.
                int? equipmentTypeCode = null;
                // The default is true, so a report is posted whenever the chosen handler's result
                // is not assigned here. That covers void handlers, Serial's ignored bool, and any
                // group with no case, since the switch has no default branch.
                bool sendProgressReportChanged = true;
                // With no selected package nothing is dispatched and no report is sent.
                if (_SelectedRequestPackage != null)
                {
                    #region Select response

                    // Dispatch depends only on SelectedRequest.Group. A null SelectedRequest
                    // throws here, and the exception reaches the caller through the rethrow below.
                    switch (_SelectedRequestPackage.SelectedRequest.Group)
                    {
                        #region GeneralInfo

                        case Dto.DefinitionGroup.GeneralInfo:
                            // The value this handler returns decides whether a report is posted
                            // for this reply.
                            sendProgressReportChanged = GenResponseForGeneralInfo(e);
                            break;


                        #endregion

                        #region GeneralInfoAlias

                        case Dto.DefinitionGroup.GeneralInfoAlias:
                            sendProgressReportChanged = GenResponseForGeneralInfoAlias(e);
                            break;


                        #endregion

                        #region Serial

                        case Dto.DefinitionGroup.Serial:
                            // GenResponseForSerial returns a bool, but it is discarded here, so a
                            // serial reply always gets a report.
                            GenResponseForSerial(e);
                            break;

                        #endregion

                        #region Identifier

                        case Dto.DefinitionGroup.Identifier:
                            sendProgressReportChanged = GenResponseForIdentifier(e);
                            break;

                        #endregion

                        #region Medida

                        case Dto.DefinitionGroup.Measure:
                            sendProgressReportChanged = GenResponseForMeasure(e);
                            break;

                        #endregion

                        #region MedidaB

                        case Dto.DefinitionGroup.MeasureB:
                            sendProgressReportChanged = GenResponseForMeasureB(e);
                            break;

                        #endregion

                        #region Estado

                        case Dto.DefinitionGroup.State:
                            sendProgressReportChanged = GenResponseForStateA(e);
                            // A pending ForceRefresh overrides a false result, so a report goes
                            // out anyway. The flag is then cleared, so it applies to only one
                            // reply: the first State, StateB or counter reply handled after it was
                            // set.
                            if (ForceRefresh)
                            {
                                ForceRefresh = false;
                                sendProgressReportChanged = true;
                            }
                            break;

                        #endregion

                        #region EstadoB

                        case Dto.DefinitionGroup.StateB:
                            // The group variant of state follows the same ForceRefresh rule as the
                            // single state case above.
                            sendProgressReportChanged = GenResponseForStateB(e);
                            if (ForceRefresh)
                            {
                                ForceRefresh = false;
                                sendProgressReportChanged = true;
                            }
                            break;

                        #endregion

                        #region Fecha Hora

                        case Dto.DefinitionGroup.DateTime:
                            sendProgressReportChanged = GenResponseForDateTime(e);
                            break;

                        #endregion

                        #region ContadorB

                        case Dto.DefinitionGroup.CounterB:
                            // Counters B, C and F each apply the same one-shot ForceRefresh
                            // override after their handler.
                            sendProgressReportChanged = GenResponseForCounterB(e);
                            if (ForceRefresh)
                            {
                                ForceRefresh = false;
                                sendProgressReportChanged = true;
                            }
                            break;

                        #endregion

                        #region ContadorC

                        case Dto.DefinitionGroup.CounterC:
                            sendProgressReportChanged = GenResponseForCounterC(e);
                            if (ForceRefresh)
                            {
                                ForceRefresh = false;
                                sendProgressReportChanged = true;
                            }
                            break;

                        #endregion

                        #region ContadorF

                        case Dto.DefinitionGroup.CounterF:
                            sendProgressReportChanged = GenResponseForCounterF(e);
                            if (ForceRefresh)
                            {
                                ForceRefresh = false;
                                sendProgressReportChanged = true;
                            }
                            break;

                        #endregion

                        #region Lectura Ajuste

                        case Dto.DefinitionGroup.SettingA:
                            // Setting handlers return nothing, so these replies are always
                            // reported with no equipment type code. Settings A and F, and both
                            // curve help groups further down, share GenResponseForSetting.
                            GenResponseForSetting(e);
                            break;


                        case Dto.DefinitionGroup.SettingF:
                            GenResponseForSetting(e);
                            break;

                        case Dto.DefinitionGroup.SettingG:
                            GenResponseForSettingG(e);
                            break;

                        case Dto.DefinitionGroup.SettingH:
                            GenResponseForSettingH(e);
                            break;

                        #endregion

                        #region Lectura Configuracion

                        case Dto.DefinitionGroup.ConfigurationA:
                            // Configuration handlers return an equipment type code that goes into
                            // the report. The flag stays true, so a report is always posted for
                            // them.
                            equipmentTypeCode = GenResponseForConfigurationA(e);
                            break;

                        case Dto.DefinitionGroup.ConfigurationB:
                            equipmentTypeCode = GenResponseForConfigurationB(e);
                            break;

                        case Dto.DefinitionGroup.ConfigurationC:
                            equipmentTypeCode = GenResponseForConfigurationC(e);
                            break;

                        case Dto.DefinitionGroup.ConfigurationD:
                            equipmentTypeCode = GenResponseForConfigurationD(e);
                            break;

                        case Dto.DefinitionGroup.ConfigurationE:
                            equipmentTypeCode = GenResponseForConfigurationE(e);
                            break;

                        #endregion

                        #region Lectura Configuracion F

                        case Dto.DefinitionGroup.ReadConfigurationF:
                            // Read configuration F and read general configuration F share one
                            // handler. Its result decides whether a report is posted.
                            sendProgressReportChanged = GenResponseForReadConfiguration(e);
                            break;

                        #endregion

                        #region Escritura Configuracion F

                        case Dto.DefinitionGroup.WriteConfigurationF:
                            // Both write variants, F and general F, go through
                            // GenResponseForWriteConfiguration.
                            sendProgressReportChanged = GenResponseForWriteConfiguration(e);
                            break;

                        #endregion

                        #region Lectura Configuracion General F

                        case Dto.DefinitionGroup.ReadConfigurationGeneralF:
                            sendProgressReportChanged = GenResponseForReadConfiguration(e);
                            break;

                        #endregion

                        #region Escritura Configuracion General F

                        case Dto.DefinitionGroup.WriteConfigurationGeneralF:
                            sendProgressReportChanged = GenResponseForWriteConfiguration(e);
                            break;

                        #endregion

                        #region Lectura Hibrida

                        case Dto.DefinitionGroup.ReadHybrid:
                            sendProgressReportChanged = GenResponseForReadHybrid(e);
                            break;

                        #endregion

                        #region Escritura Hibrida

                        case Dto.DefinitionGroup.WriteHybrid:
                            sendProgressReportChanged = GenResponseForWriteHybrid(e);
                            break;

                        #endregion

                        #region Lectura Eventos

                        case Dto.DefinitionGroup.EventA:
                            // Event handlers, like the configuration ones, supply an equipment
                            // type code and always lead to a report.
                            equipmentTypeCode = GenResponseForEventA(e);
                            break;

                        case Dto.DefinitionGroup.EventB:
                            equipmentTypeCode = GenResponseForEventB(e);
                            break;

                        case Dto.DefinitionGroup.EventG:
                            equipmentTypeCode = GenResponseForEventG(e);
                            break;

                        #endregion

                        #region Lectura Reporte de Fallas

                        case Dto.DefinitionGroup.FaultReportA:
                            // Fault report handlers A, F and H return an equipment type code for
                            // the report.
                            equipmentTypeCode = GenResponseForFaultA(e);
                            break;

                        case Dto.DefinitionGroup.FaultReportF:
                            equipmentTypeCode = GenResponseForFaultF(e);
                            break;

                        case Dto.DefinitionGroup.FaultReportH:
                            equipmentTypeCode = GenResponseForFaultH(e);
                            break;

                        // The J events and delete requests carry their own groups and are
                        // answered by the same handler.
                        case Dto.DefinitionGroup.FaultReportJ:
                        case Dto.DefinitionGroup.FaultReportEventJ:
                        case Dto.DefinitionGroup.FaultReportDeleteJ:
                            equipmentTypeCode = GenResponseForFaultJ(e);
                            break;
                        #endregion

                        #region Lectura Reporte de Fallas F

                        case Dto.DefinitionGroup.NumberFaultReportF:
                            // The F fault count handler returns an equipment type code as well.
                            equipmentTypeCode = GenResponseForNumberFaultF(e);
                            break;

                        #endregion

                        #region Lectura Reporte de Fallas G

                        case Dto.DefinitionGroup.NumberFaultReportG:
                            // All four G fault groups have void handlers, so each reply is
                            // reported with a null equipment type code.
                            GenResponseForFaultNumberG(e);
                            break;

                        case Dto.DefinitionGroup.FaultReportG:
                            GenResponseForFaultReportG(e);
                            break;

                        case Dto.DefinitionGroup.FaultReportEventG:
                            GenResponseForFaultReportEventsG(e);
                            break;

                        case Dto.DefinitionGroup.FaultReportDeleteG:
                            GenResponseForFaultReportDeleteG(e);
                            break;

                        #endregion

                        #region Lectura Osciloperturbografia

                        case Dto.DefinitionGroup.OscilloA:
                            // Each oscillography variant from A to G has its own handler, and each
                            // returns an equipment type code.
                            equipmentTypeCode = GenResponseForOscilloA(e);
                            break;

                        case Dto.DefinitionGroup.OscilloB:
                            equipmentTypeCode = GenResponseForOscilloB(e);
                            break;

                        case Dto.DefinitionGroup.OscilloC:
                            equipmentTypeCode = GenResponseForOscilloC(e);
                            break;

                        case Dto.DefinitionGroup.OscilloD:
                            equipmentTypeCode = GenResponseForOscilloD(e);
                            break;

                        case Dto.DefinitionGroup.OscilloE:
                            equipmentTypeCode = GenResponseForOscilloE(e);
                            break;

                        case Dto.DefinitionGroup.OscilloF:
                            equipmentTypeCode = GenResponseForOscilloF(e);
                            break;

                        case Dto.DefinitionGroup.OscilloG:
                            equipmentTypeCode = GenResponseForOscilloG(e);
                            break;

                        #endregion

                        #region Demanda

                        case Dto.DefinitionGroup.DemandA:
                            // The demand handlers A, F and G return an equipment type code for the
                            // report.
                            equipmentTypeCode = GenResponseForDemandA(e);
                            break;

                        case Dto.DefinitionGroup.DemandF:
                            equipmentTypeCode = GenResponseForDemandF(e);
                            break;

                        case Dto.DefinitionGroup.DemandG:
                            equipmentTypeCode = GenResponseForDemandG(e);
                            break;

                        #endregion

                        #region Maniobra

                        case Dto.DefinitionGroup.Maneuver:
                            // The maneuver handler returns nothing, so every maneuver reply,
                            // including a failed one, is reported.
                            GenResponseForManeuver(e);
                            break;

                        #endregion

                        #region Reset

                        case Dto.DefinitionGroup.ResetA:
                            // Reset replies are handled without a return value and are always
                            // reported.
                            GenResponseForReset(e);
                            break;

                        #endregion

                        #region Lectura Ajustes Curvas De Ayuda

                        #region A

                        case Dto.DefinitionGroup.CurveHelpASetting:
                            GenResponseForSetting(e);
                            break;

                        #endregion

                        #region B

                        case Dto.DefinitionGroup.CurveHelpBSetting:
                            GenResponseForSetting(e);
                            break;
                        #endregion

                        #endregion

                        #region Lectura Configuración Estados A

                        case Dto.DefinitionGroup.ConfigurationStateA:
                            // The configuration reads from here down to the logic and setting
                            // groups all use void handlers, so each reply is reported with no
                            // equipment type code.
                            GenResponseForConfigurationStateA(e);
                            break;

                        #endregion

                        #region Lectura Configuración Canales A

                        case Dto.DefinitionGroup.ConfigurationChannelA:
                            GenResponseForConfigurationChannelA(e);
                            break;

                        #endregion

                        #region Lectura Configuración Medidas A

                        case Dto.DefinitionGroup.ConfigurationMeasureA:
                            GenResponseForConfigurationMeasureA(e);
                            break;

                        #endregion

                        #region Lectura Configuración Entradas A

                        case Dto.DefinitionGroup.ConfigurationInputA:
                            GenResponseForConfigurationInputA(e);
                            break;

                        #endregion

                        #region Lectura Configuración del Protocolo IEC 60870-5-104 A

                        // The four IEC 60870-5-104 configuration groups (counter, maneuver,
                        // measure and state) share one handler.
                        case Dto.DefinitionGroup.ConfigurationProtocol104ACounter:
                        case Dto.DefinitionGroup.ConfigurationProtocol104AManeuver:
                        case Dto.DefinitionGroup.ConfigurationProtocol104AMeasure:
                        case Dto.DefinitionGroup.ConfigurationProtocol104AState:
                            GenResponseForConfiguration104A(e);
                            break;

                        #endregion

                        #region Lectura Configuración del Protocolo DNP3 A

                        // DNP3 A groups (state and measure) go to one handler, and the matching B
                        // groups go to another.
                        case Dto.DefinitionGroup.ConfigurationProtocolDNP3AState:
                        case Dto.DefinitionGroup.ConfigurationProtocolDNP3AMeasure:
                            GenResponseForConfigurationDNP3A(e);
                            break;
                        case Dto.DefinitionGroup.ConfigurationProtocolDNP3BState:
                        case Dto.DefinitionGroup.ConfigurationProtocolDNP3BMeasure:
                            GenResponseForConfigurationDNP3B(e);
                            break;
                        #endregion

                        #region Lectura Configuración del Protocolo IEC 60870-5-103 A

                        case Dto.DefinitionGroup.ConfigurationProtocol103A:
                            GenResponseForConfiguration103A(e);
                            break;

                        #endregion

                        #region Lectura Configuración Teclas A

                        case Dto.DefinitionGroup.ConfigurationButtonA:
                            GenResponseForButton(e);
                            break;

                        #endregion

                        #region Lectura Configuración Tiempos Maniobra A

                        case Dto.DefinitionGroup.ConfigurationManeuverA:
                            GenResponseForTime(e);
                            break;

                        #endregion

                        #region Lectura Configuracion Logicas A

                        case Dto.DefinitionGroup.ConfigurationLogicA:
                            GenResponseForConfigurationLogicA(e);
                            break;

                        case Dto.DefinitionGroup.ConfigurationLogicB:
                            GenResponseForConfigurationLogicB(e);
                            break;

                        #endregion

                        #region Lectura Configuración Ajustes A

                        case Dto.DefinitionGroup.ConfigurationSettingA:
                            GenResponseForConfigurationSettingA(e);
                            break;

                        #endregion

                        #region Simulación

                        // Simulated measures, simulated states and the simulation stop request are
                        // all answered by one handler.
                        case Dto.DefinitionGroup.SimulationMeasureA:
                        case Dto.DefinitionGroup.SimulationStateA:
                        case Dto.DefinitionGroup.SimulationStop:
                            GenResponseForSimulation(e);
                            break;

                            #endregion
                    }
                }
                #endregion

                // The selection is checked again because the report takes its group and names from
                // _SelectedRequestPackage.
                if (sendProgressReportChanged && _SelectedRequestPackage != null)
                {
                    ProgressChangedEventArgs pceargs = null;
                    // The report always says 100 percent. It carries the whole _Reponses
                    // collection rather than just this reply, along with _Error as set by the
                    // handler.
                    pceargs = new SIComEngineProgressChangedEventArgs(_Reponses, _SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.Name, equipmentTypeCode, _Error, 100, _AsyncOp.UserSuppliedState);
                    // AsyncOperation.Post queues OnProgressReportDelegate on the synchronization
                    // context that _AsyncOp was created for, so the callback may run after this
                    // method has returned.
                    _AsyncOp.Post(this.OnProgressReportDelegate, pceargs);
                    // The error state has already been copied into the event args, so clearing it
                    // here does not change the report just posted.
                    _Error = false;
                }
            }
            catch (Exception exc)
            {
                // An exception from a handler propagates to the caller, and no report is posted
                // for that reply.
                throw exc;
            }

        }

        /// <summary>
        /// Genera la respuesta de una consulta de Maniobra
        /// </summary>
        /// <param name="e"></param> 
        private void GenResponseForManeuver(CompletedAgentEventArgs e)
        {
            // Maneuver entries are kept for one round only. For example, with a package Count of 3
            // and three maneuver entries already stored, all of them are removed before the fourth
            // reply is recorded.
            if (_Reponses.Where(x => x.Group == DefinitionGroup.Maneuver).ToList().Count == _SelectedRequestPackage.Count)
            {
                _Reponses.RemoveAll(x => x.Group == DefinitionGroup.Maneuver);
            }

            // A failed write leaves one error entry with the ErrorWriteManeuver resource text and
            // sets _Error, which GenResponse puts into the report.
            if (e.Error)
            {
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, Dalnonia.SICom.App.Engine.Properties.Resources.ErrorWriteManeuver, true, e.ResponseDateTime);
                return;
            }

            // A successful maneuver stores a plain OK entry carrying the reply time.
            _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
        }

        /// <summary>
        /// Genera la respuesta de una consulta General Info
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool GenResponseForGeneralInfo(CompletedAgentEventArgs e)
        {
            // Each branch below ends in the same call with the same arguments, so the result comes
            // from AddResponseDataGeneralInfo alone. e.Error only decides whether _Error is set.
            bool sendProgressReportChanged = false;
            if (e.Error)
            {
                // Only the failed path sets the shared error flag. A null or empty ResponseList is
                // passed to the collection unchanged.
                _Error = true;
                if (e.ResponseList != null)
                {
                    if (e.ResponseList.Count > 0)
                    {
                        sendProgressReportChanged = _Reponses.AddResponseDataGeneralInfo(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
                    }
                    else
                    {
                        sendProgressReportChanged = _Reponses.AddResponseDataGeneralInfo(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
                    }
                }
                else
                {
                    sendProgressReportChanged = _Reponses.AddResponseDataGeneralInfo(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
                }
            }
            else
            {
                // A successful reply is stored with e.Error false.
                sendProgressReportChanged = _Reponses.AddResponseDataGeneralInfo(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
            }

            // GenResponse posts a report only when this is true.
            return sendProgressReportChanged;
        }

        /// <summary>
        /// Genera la respuesta de una consulta General Info Alias
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool GenResponseForGeneralInfoAlias(CompletedAgentEventArgs e)
        {
            // Every branch makes the same AddResponseDataGeneralInfoAlias call. The only
            // difference between a failed and a successful reply is that a failure sets _Error.
            bool sendProgressReportChanged = false;
            if (e.Error)
            {
                // The failure is recorded in the shared flag. The response list, which may be null
                // or empty, is still handed to the collection.
                _Error = true;
                if (e.ResponseList != null)
                {
                    if (e.ResponseList.Count > 0)
                    {
                        sendProgressReportChanged = _Reponses.AddResponseDataGeneralInfoAlias(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
                    }
                    else
                    {
                        sendProgressReportChanged = _Reponses.AddResponseDataGeneralInfoAlias(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
                    }
                }
                else
                {
                    sendProgressReportChanged = _Reponses.AddResponseDataGeneralInfoAlias(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
                }
            }
            else
            {
                sendProgressReportChanged = _Reponses.AddResponseDataGeneralInfoAlias(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
            }

            // The value returned here gates the progress report in GenResponse.
            return sendProgressReportChanged;
        }

        /// <summary>
        /// Genera la respuesta de una consulta Identificador
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool GenResponseForIdentifier(CompletedAgentEventArgs e)
        {
            // Like the general info handler, every branch ends in one AddResponseDataIdentifier
            // call. The result of that call is the method's result.
            bool sendProgressReportChanged = false;
            if (e.Error)
            {
                // Only a failed reply sets _Error. Null and empty response lists are forwarded as
                // they are.
                _Error = true;
                if (e.ResponseList != null)
                {
                    if (e.ResponseList.Count > 0)
                    {
                        sendProgressReportChanged = _Reponses.AddResponseDataIdentifier(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
                    }
                    else
                    {
                        sendProgressReportChanged = _Reponses.AddResponseDataIdentifier(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
                    }
                }
                else
                {
                    sendProgressReportChanged = _Reponses.AddResponseDataIdentifier(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
                }
            }
            else
            {
                sendProgressReportChanged = _Reponses.AddResponseDataIdentifier(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
            }

            // A false result suppresses the report for this identifier reply.
            return sendProgressReportChanged;
        }

        /// <summary>
        /// Genera la respuesta de una consulta Serial
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns> 
        private bool GenResponseForSerial(CompletedAgentEventArgs e)
        {
            // Every branch makes the same AddResponseDataSerial call, and the bool it returns is
            // passed back. GenResponse ignores that value.
            bool sendProgressReportChanged = false;
            if (e.Error)
            {
                // Setting _Error here is what marks the serial report as failed, since the report
                // itself is always posted.
                _Error = true;
                if (e.ResponseList != null)
                {
                    if (e.ResponseList.Count > 0)
                    {
                        sendProgressReportChanged = _Reponses.AddResponseDataSerial(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
                    }
                    else
                    {
                        sendProgressReportChanged = _Reponses.AddResponseDataSerial(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
                    }
                }
                else
                {
                    sendProgressReportChanged = _Reponses.AddResponseDataSerial(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
                }
            }
            else
            {
                sendProgressReportChanged = _Reponses.AddResponseDataSerial(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error);
            }

            return sendProgressReportChanged;
        }

        /// <summary>
        /// Genera la respuesta de una consulta Estado
        /// </summary>
        /// <param name="e"></param> 
        private bool GenResponseForStateA(CompletedAgentEventArgs e)
        {
            // State replies are stored together with the request's Id, the error description and
            // the error type, whichever branch runs.
            bool sendProgressReportChanged = false;
            if (e.Error)
            {
                // On failure the shared flag is set. The list, null or not, still goes to
                // AddResponseDataState.
                _Error = true;
                if (e.ResponseList != null)
                {
                    if (e.ResponseList.Count > 0)
                    {
                        // SelectedRequest.Id must hold a value. Reading .Value on an empty
                        // nullable throws InvalidOperationException, which GenResponse rethrows to
                        // its caller.
                        sendProgressReportChanged = _Reponses.AddResponseDataState(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id.Value, e.Error, e.ErrorDescription, e.ErrorType);
                    }
                    else
                    {
                        sendProgressReportChanged = _Reponses.AddResponseDataState(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id.Value, e.Error, e.ErrorDescription, e.ErrorType);
                    }
                }
                else
                {
                    sendProgressReportChanged = _Reponses.AddResponseDataState(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id.Value, e.Error, e.ErrorDescription, e.ErrorType);
                }
            }
            else
            {
                sendProgressReportChanged = _Reponses.AddResponseDataState(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id.Value, e.Error, e.ErrorDescription, e.ErrorType);
            }

            // When this is false, a report can still be posted if ForceRefresh is pending in
            // GenResponse.
            return sendProgressReportChanged;
        }

        /// <summary>
        /// Genera la respuesta de una consulta Estado Grupo
        /// </summary>
        /// <param name="e"></param>
        private bool GenResponseForStateB(CompletedAgentEventArgs e)
        {
            // Group state replies also pass the request's EquipmentData. As in
            // GenResponseForStateA, Id must hold a value.
            bool sendProgressReportChanged = false;
            if (e.Error)
            {
                // Both branches make the same call, so a failure differs only in setting _Error.
                _Error = true;
                sendProgressReportChanged = _Reponses.AddResponseDataStateGroup(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id.Value, _SelectedRequestPackage.SelectedRequest.EquipmentData, e.Error, e.ErrorDescription, e.ErrorType);
            }
            else
            {
                sendProgressReportChanged = _Reponses.AddResponseDataStateGroup(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id.Value, _SelectedRequestPackage.SelectedRequest.EquipmentData, e.Error, e.ErrorDescription, e.ErrorType);
            }

            // GenResponse combines this result with ForceRefresh to decide whether to post a
            // report.
            return sendProgressReportChanged;
        }

        #endregion
    }
}
