/*
 * Turns each completed agent response into entries in the shared _Reponses collection, with one
 * handler per event group or fault-report group, each driven by the request currently held in
 * _SelectedRequestPackage. Each handler first checks e.Error. On failure it raises _Error and
 * records an error entry. Otherwise it compares the package name and the selected request's name
 * or Modbus function against General constants to decide whether to clear earlier records of the
 * group, store ResponseList as data, or record a plain OK entry. Clearing happens on an index or
 * total request, so those requests must be answered before the data requests they precede, or old
 * and new records end up mixed. The int? handlers return the position of the record they stored
 * and null otherwise; the void handlers store records without reporting a position.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Linq;
using Dalnonia.SICom.Infrastructure.Hardware;
using Dalnonia.SICom.Infrastructure;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.App.Engine.Properties;

namespace Dalnonia.SICom.App.Engine
{
    public partial class SIComEngine : Component
    {
        #region Methods (11) 

        // Private Methods (11) 

        private int? GenResponseForEventB(CompletedAgentEventArgs e)
        {
            // Handles a response for the EventB group. The request-name checks below are separate
            // ifs, not else-if, so the outcome depends only on which General request name matches,
            // and a name matching none of them adds nothing and leaves result null. An EventIndex
            // response removes every EventB record and then adds an OK entry. An Event response
            // stores e.ResponseList at ActualPosition. A DeleteEvents response adds only an OK
            // entry.
            int? result = null;

            // An error takes this branch before any request name is looked at, so a failed
            // EventIndex request does not clear the earlier EventB records; they stay in place
            // next to the new error entry.
            if (e.Error)
            {
                // _Error is only ever set to true in this handler and never cleared here, so once
                // a response fails the flag stays raised until other code resets it.
                _Error = true;
                // The error entry carries the group and names of the request that failed, the
                // Resources.ErrorEvent text and e.ResponseDateTime, so a reader of _Reponses can
                // see which step of the readout failed and when.
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                                             _SelectedRequestPackage.Name,
                                             _SelectedRequestPackage.SelectedRequest.Name,
                                             Resources.ErrorEvent,
                                             true,
                                             e.ResponseDateTime);

            }
            else
            {
                //Inicializa
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestEventIndex)
                {
                    //Elimina todo de B
                    _Reponses.RemoveAll(x => x.Group == DefinitionGroup.EventB);
                    //Inserta en respuestas
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                     _SelectedRequestPackage.Name,
                                                    _SelectedRequestPackage.SelectedRequest.Name,
                                                     e.ResponseDateTime);



                }
                //Recibe Eventos
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestEvent)
                {
                    //Inserta en respuestas
                    _Reponses.AddResponseDataEvent(_SelectedRequestPackage.SelectedRequest.Group,
                                                    _SelectedRequestPackage.Name,
                                                    _SelectedRequestPackage.SelectedRequest.Name,
                                                   _SelectedRequestPackage.ActualPosition,
                                                    e.ResponseList,
                                                    e.ResponseDateTime);
                    //Marca que ha respondido

                    result = _SelectedRequestPackage.ActualPosition;


                }
                //Delete
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteEvents)
                {
                    //Inserta en respuestas
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                     _SelectedRequestPackage.Name,
                                                     _SelectedRequestPackage.SelectedRequest.Name,
                                                     e.ResponseDateTime);
                }
            }
            // Non-null only after the Event branch stored data, when it equals ActualPosition: an
            // ActualPosition of 4 returns 4, while an EventIndex, DeleteEvents or failed response
            // returns null.
            return result;
        }

        /// <summary>
        /// Follows the same error-then-request-name pattern as GenResponseForEventB, but for the
        /// EventG group. Here TotalEvents is the request that clears all EventG records, and it
        /// stores its ResponseList as an info entry fixed at position 0. EventIndex only adds an OK
        /// entry and clears nothing, so clearing this group depends on TotalEvents being answered
        /// first. Event data is stored through AddResponseDataEventG rather than
        /// AddResponseDataEvent.
        /// </summary>
        private int? GenResponseForEventG(CompletedAgentEventArgs e)
        {
            int? result = null;

            // The request name is not inspected on failure, so a failed TotalEvents response
            // leaves the earlier EventG records in place beside the error entry.
            if (e.Error)
            {
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                                             _SelectedRequestPackage.Name,
                                             _SelectedRequestPackage.SelectedRequest.Name,
                                             Resources.ErrorEvent,
                                             true,
                                             e.ResponseDateTime);

            }
            else
            {
                //Inicializa
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestTotalEvents)
                {
                    //Elimina todo de G
                    _Reponses.RemoveAll(x => x.Group == DefinitionGroup.EventG);
                    //Inserta en respuestas
                    _Reponses.AddResponseDataEventInfo(_SelectedRequestPackage.SelectedRequest.Group,
                                                       _SelectedRequestPackage.Name,
                                                       _SelectedRequestPackage.SelectedRequest.Name,
                                                       0,
                                                       e.ResponseList,
                                                       e.ResponseDateTime);

                }
                //Seleccionar evento
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestEventIndex)
                {
                    //Inserta en respuestas
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                     _SelectedRequestPackage.Name,
                                                    _SelectedRequestPackage.SelectedRequest.Name,
                                                     e.ResponseDateTime);


                }
                //Recibe Eventos
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestEvent)
                {
                    //Inserta en respuestas
                    _Reponses.AddResponseDataEventG(_SelectedRequestPackage.SelectedRequest.Group,
                                                    _SelectedRequestPackage.Name,
                                                    _SelectedRequestPackage.SelectedRequest.Name,
                                                    _SelectedRequestPackage.ActualPosition,
                                                    e.ResponseList,
                                                    e.ResponseDateTime);
                    //Marca que ha respondido

                    result = _SelectedRequestPackage.ActualPosition;
                }
                //Delete
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteEvents)
                {
                    //Inserta en respuestas
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                     _SelectedRequestPackage.Name,
                                                     _SelectedRequestPackage.SelectedRequest.Name,
                                                     e.ResponseDateTime);
                }
            }
            // Only the Event branch sets a value. The TotalEvents info entry is stored at position
            // 0 but still returns null, so a caller cannot tell it from an OK-only response by the
            // return value alone.
            return result;
        }

        /// <summary>
        /// Handles fault-report group A for two packages, chosen by _SelectedRequestPackage.Name.
        /// Reports in the fault-reports package are numbered from SelectedRequest.Position, and
        /// records in the fault-events package are placed at ActualPosition. Errors use the
        /// Resources.ErrorFault text instead of ErrorEvent. GenResponseForFaultF, H and J repeat
        /// this method step for step and differ only in the group they clear and the Add methods
        /// they store through.
        /// </summary>
        private int? GenResponseForFaultA(CompletedAgentEventArgs e)
        {
            int? result = null;

            // A failure skips every package check, so a failed first OscilloIndex request does not
            // clear the FaultReportA records.
            if (e.Error)
            {
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                                             _SelectedRequestPackage.Name,
                                             _SelectedRequestPackage.SelectedRequest.Name,
                                             Resources.ErrorFault,
                                             true,
                                             e.ResponseDateTime);

            }
            else
            {
                // Clearing requires both OscilloIndex and Position 0, so only the first index
                // request removes the FaultReportA records; an OscilloIndex at a later position
                // adds nothing, not even an OK entry. An OscilloReport is stored under (Position +
                // 1) / 2 using integer division: Positions 1 and 2 both give 1, and Positions 3
                // and 4 both give 2, so each pair of consecutive positions maps to one report
                // number.
                if (_SelectedRequestPackage.Name == General.IdentifierPackageFaultReports)
                {
                    //Inicializa
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex &&
                        _SelectedRequestPackage.SelectedRequest.Position == 0)
                    {
                        //Elimina todo de A

                        _Reponses.RemoveAll(x => x.Group == DefinitionGroup.FaultReportA);

                    }
                    //Recibe Eventos
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloReport)
                    {

                        //Inserta en respuestas
                        _Reponses.AddResponseDataFault(_SelectedRequestPackage.SelectedRequest.Group,
                                                        _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                        (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2,
                                                        e.ResponseList,
                                                        e.ResponseDateTime);
                        //Marca que ha respondido
                        result = ((_SelectedRequestPackage.SelectedRequest.Position + 1) / 2);
                    }

                }
                //Eventos
                if (_SelectedRequestPackage.Name == General.IdentifierPackageFaultEvents)
                {
                    //Seleccionar evento
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        //Elimina todo de evento
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageFaultEvents).ToList().Count > 0)
                        {
                            // The removal matches on PackageName, not on Group. Selecting a fault
                            // event therefore clears the fault-events records of every group, not
                            // just A, before the OK entry for this selection is added.
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageFaultEvents);
                        }

                        //Inserta en respuestas
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                         _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                         e.ResponseDateTime);


                    }
                    // OscilloEventIndex only records an OK entry. The data arrives with the later
                    // FaultEvent request, which is stored at ActualPosition rather than at a
                    // number derived from Position.
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloEventIndex)
                    {
                        //Inserta en respuestas
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                         _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                         e.ResponseDateTime);
                    }
                    //Recibe Eventos
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestFaultEvent)
                    {
                        //Inserta en respuestas
                        _Reponses.AddResponseDataFaultEvent(_SelectedRequestPackage.SelectedRequest.Group,
                                                        _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                        _SelectedRequestPackage.ActualPosition,
                                                        e.ResponseList,
                                                        e.ResponseDateTime);

                        //Marca que ha respondido
                        result = _SelectedRequestPackage.ActualPosition;

                    }
                }
                //Delete
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteFaults)
                {
                    //Inserta en respuestas
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                     _SelectedRequestPackage.Name,
                                                     _SelectedRequestPackage.SelectedRequest.Name,
                                                     e.ResponseDateTime);
                }
            }
            // After an OscilloReport this holds (Position + 1) / 2, for example 3 for Position 5
            // or 6; after a FaultEvent it holds ActualPosition. The DeleteFaults check sits
            // outside both package checks, so it adds an OK entry whatever the package name is and
            // returns null.
            return result;
        }
        /// <summary>
        /// Same steps as GenResponseForFaultA, but for group F. The first OscilloIndex of the
        /// fault-reports package clears FaultReportF, reports are stored through
        /// AddResponseDataFaultF, and fault events through AddResponseDataFaultEventF. Responses
        /// under the number-fault-reports package are handled by GenResponseForNumberFaultF
        /// instead.
        /// </summary>
        private int? GenResponseForFaultF(CompletedAgentEventArgs e)
        {
            int? result = null;

            // The error entry is added without regard to package or request name, and no clearing
            // happens on a failed index request.
            if (e.Error)
            {
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                                             _SelectedRequestPackage.Name,
                                             _SelectedRequestPackage.SelectedRequest.Name,
                                             Resources.ErrorFault,
                                             true,
                                             e.ResponseDateTime);

            }
            else
            {
                // OscilloIndex at Position 0 is the only trigger that removes FaultReportF
                // records. By the same integer division, a report at Position 0 would be stored
                // under (0 + 1) / 2 = 0, while Position 1 is stored under 1.
                if (_SelectedRequestPackage.Name == General.IdentifierPackageFaultReports)
                {
                    //Inicializa
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex &&
                        _SelectedRequestPackage.SelectedRequest.Position == 0)
                    {
                        //Elimina todo de F

                        _Reponses.RemoveAll(x => x.Group == DefinitionGroup.FaultReportF);

                    }
                    //Recibe Eventos
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloReport)
                    {

                        //Inserta en respuestas
                        _Reponses.AddResponseDataFaultF(_SelectedRequestPackage.SelectedRequest.Group,
                                                        _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                        (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2,
                                                        e.ResponseList,
                                                        e.ResponseDateTime);
                        //Marca que ha respondido
                        result = ((_SelectedRequestPackage.SelectedRequest.Position + 1) / 2);
                    }

                }
                //Eventos
                if (_SelectedRequestPackage.Name == General.IdentifierPackageFaultEvents)
                {
                    //Seleccionar evento
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        //Elimina todo de evento
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageFaultEvents).ToList().Count > 0)
                        {
                            // As in group A, this clears the fault-events package records of every
                            // group, so records left from a readout of another group are removed
                            // too.
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageFaultEvents);
                        }

                        //Inserta en respuestas
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                         _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                         e.ResponseDateTime);


                    }
                    // Adds only an OK entry and leaves result null; a position is returned only
                    // once the FaultEvent response arrives.
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloEventIndex)
                    {
                        //Inserta en respuestas
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                         _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                         e.ResponseDateTime);
                    }
                    //Recibe Eventos
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestFaultEvent)
                    {
                        //Inserta en respuestas
                        _Reponses.AddResponseDataFaultEventF(_SelectedRequestPackage.SelectedRequest.Group,
                                                        _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                        _SelectedRequestPackage.ActualPosition,
                                                        e.ResponseList,
                                                        e.ResponseDateTime);

                        //Marca que ha respondido
                        result = _SelectedRequestPackage.ActualPosition;

                    }
                }
                //Delete
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteFaults)
                {
                    //Inserta en respuestas
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                     _SelectedRequestPackage.Name,
                                                     _SelectedRequestPackage.SelectedRequest.Name,
                                                     e.ResponseDateTime);
                }
            }
            // Null for every branch except the two that store data, so a null return covers an
            // error, a delete, an index response and a request name matching no branch alike.
            return result;
        }
        /// <summary>
        /// Group H version of GenResponseForFaultA. The clear targets FaultReportH, and data goes
        /// through AddResponseDataFaultH and AddResponseDataFaultEventH, under the same package and
        /// request-name checks.
        /// </summary>
        private int? GenResponseForFaultH(CompletedAgentEventArgs e)
        {
            int? result = null;

            if (e.Error)
            {
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                                             _SelectedRequestPackage.Name,
                                             _SelectedRequestPackage.SelectedRequest.Name,
                                             Resources.ErrorFault,
                                             true,
                                             e.ResponseDateTime);

            }
            else
            {
                // Applies only to the fault-reports package. An OscilloIndex under the
                // fault-events package goes to the branch below instead, which clears by package
                // name and does record an OK entry.
                if (_SelectedRequestPackage.Name == General.IdentifierPackageFaultReports)
                {
                    //Inicializa
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex &&
                        _SelectedRequestPackage.SelectedRequest.Position == 0)
                    {
                        //Elimina todo de H

                        _Reponses.RemoveAll(x => x.Group == DefinitionGroup.FaultReportH);

                    }
                    //Recibe Eventos
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloReport)
                    {

                        //Inserta en respuestas
                        _Reponses.AddResponseDataFaultH(_SelectedRequestPackage.SelectedRequest.Group,
                                                        _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                        (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2,
                                                        e.ResponseList,
                                                        e.ResponseDateTime);
                        //Marca que ha respondido
                        result = ((_SelectedRequestPackage.SelectedRequest.Position + 1) / 2);
                    }

                }
                //Eventos
                if (_SelectedRequestPackage.Name == General.IdentifierPackageFaultEvents)
                {
                    //Seleccionar evento
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        //Elimina todo de evento
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageFaultEvents).ToList().Count > 0)
                        {
                            // Removal by PackageName covers the fault-events records of every
                            // group, not only group H.
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageFaultEvents);
                        }

                        //Inserta en respuestas
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                         _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                         e.ResponseDateTime);


                    }
                    // Records an OK entry only; the event data comes with the following FaultEvent
                    // response.
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloEventIndex)
                    {
                        //Inserta en respuestas
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                         _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                         e.ResponseDateTime);
                    }
                    //Recibe Eventos
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestFaultEvent)
                    {
                        //Inserta en respuestas
                        _Reponses.AddResponseDataFaultEventH(_SelectedRequestPackage.SelectedRequest.Group,
                                                        _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                        _SelectedRequestPackage.ActualPosition,
                                                        e.ResponseList,
                                                        e.ResponseDateTime);

                        //Marca que ha respondido
                        result = _SelectedRequestPackage.ActualPosition;

                    }
                }
                //Delete
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteFaults)
                {
                    //Inserta en respuestas
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                     _SelectedRequestPackage.Name,
                                                     _SelectedRequestPackage.SelectedRequest.Name,
                                                     e.ResponseDateTime);
                }
            }
            // Holds either the report number (Position + 1) / 2 or ActualPosition, depending on
            // which data branch ran, and null otherwise.
            return result;
        }
        /// <summary>
        /// Group J version of GenResponseForFaultA. The first index request clears FaultReportJ,
        /// and data goes through AddResponseDataFaultJ and AddResponseDataFaultEventJ.
        /// </summary>
        private int? GenResponseForFaultJ(CompletedAgentEventArgs e)
        {
            int? result = null;

            if (e.Error)
            {
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                                             _SelectedRequestPackage.Name,
                                             _SelectedRequestPackage.SelectedRequest.Name,
                                             Resources.ErrorFault,
                                             true,
                                             e.ResponseDateTime);

            }
            else
            {
                // Report numbers come from integer division, so Positions 9 and 10 are both stored
                // under 5. Clearing happens only at Position 0 together with OscilloIndex.
                if (_SelectedRequestPackage.Name == General.IdentifierPackageFaultReports)
                {
                    //Inicializa
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex &&
                        _SelectedRequestPackage.SelectedRequest.Position == 0)
                    {
                        //Elimina todo de J

                        _Reponses.RemoveAll(x => x.Group == DefinitionGroup.FaultReportJ);

                    }
                    //Recibe Eventos
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloReport)
                    {

                        //Inserta en respuestas
                        _Reponses.AddResponseDataFaultJ(_SelectedRequestPackage.SelectedRequest.Group,
                                                        _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                        (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2,
                                                        e.ResponseList,
                                                        e.ResponseDateTime);
                        //Marca que ha respondido
                        result = ((_SelectedRequestPackage.SelectedRequest.Position + 1) / 2);
                    }

                }
                //Eventos
                if (_SelectedRequestPackage.Name == General.IdentifierPackageFaultEvents)
                {
                    //Seleccionar evento
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        //Elimina todo de evento
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageFaultEvents).ToList().Count > 0)
                        {
                            // Clears the fault-events records of all groups before the OK entry
                            // for the selected event is added.
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageFaultEvents);
                        }

                        //Inserta en respuestas
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                         _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                         e.ResponseDateTime);


                    }
                    // OK entry only; no data is stored and no position is returned for this
                    // request.
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloEventIndex)
                    {
                        //Inserta en respuestas
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                         _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                         e.ResponseDateTime);
                    }
                    //Recibe Eventos
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestFaultEvent)
                    {
                        //Inserta en respuestas
                        _Reponses.AddResponseDataFaultEventJ(_SelectedRequestPackage.SelectedRequest.Group,
                                                        _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                        _SelectedRequestPackage.ActualPosition,
                                                        e.ResponseList,
                                                        e.ResponseDateTime);

                        //Marca que ha respondido
                        result = _SelectedRequestPackage.ActualPosition;

                    }
                }
                //Delete
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteFaults)
                {
                    //Inserta en respuestas
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                     _SelectedRequestPackage.Name,
                                                     _SelectedRequestPackage.SelectedRequest.Name,
                                                     e.ResponseDateTime);
                }
            }
            // Returns the number of the record stored, or null when no data branch matched or the
            // response failed.
            return result;
        }
        /// <summary>
        /// Stores data only when the package is the number-fault-reports package and the request is
        /// RequestNumberDFR. Any other successful response adds nothing and returns null, so,
        /// unlike the event and fault handlers, this one has no OK-only branch and no clearing
        /// step. On a match the record goes through AddResponseDataNumberFaultF at ActualPosition,
        /// and that position is returned.
        /// </summary>
        private int? GenResponseForNumberFaultF(CompletedAgentEventArgs e)
        {
            int? result = null;

            // Like the other int? handlers, a failure only raises _Error and adds the ErrorFault
            // entry.
            if (e.Error)
            {
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                                             _SelectedRequestPackage.Name,
                                             _SelectedRequestPackage.SelectedRequest.Name,
                                             Resources.ErrorFault,
                                             true,
                                             e.ResponseDateTime);

            }
            else
            {
                //Para FaultReporF
                if (_SelectedRequestPackage.Name == General.IdentifierPackageNumberFaultReports && 
                    _SelectedRequestPackage.SelectedRequest.Name == General.RequestNumberDFR)
                {
                    //Inserta en respuestas
                    _Reponses.AddResponseDataNumberFaultF(_SelectedRequestPackage.SelectedRequest.Group,
                                                    _SelectedRequestPackage.Name,
                                                    _SelectedRequestPackage.SelectedRequest.Name,
                                                    _SelectedRequestPackage.ActualPosition,
                                                    e.ResponseList,
                                                    e.ResponseDateTime);

                    //Marca que ha respondido
                    result = _SelectedRequestPackage.ActualPosition;

                }
            }
            // ActualPosition after a stored match, so an ActualPosition of 2 returns 2; null in
            // every other case.
            return result;
        }
        /// <summary>
        /// The group G handlers differ from the others: they return nothing, and they copy e.Error
        /// into _Error before branching, so a successful response resets the flag to false, whereas
        /// the int? handlers only ever set it to true. This one checks only the package name, not
        /// the request name, so every successful response under the number-fault-reports package is
        /// stored through AddResponseDataNumberFaultG at ActualPosition.
        /// </summary>
        private void GenResponseForFaultNumberG(CompletedAgentEventArgs e)
        {
            // Written before the check so that the flag reflects this response alone; on error the
            // assignment below sets the same true value again.
            _Error = e.Error;
            if (e.Error)
            {
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                                             _SelectedRequestPackage.Name,
                                             _SelectedRequestPackage.SelectedRequest.Name,
                                             Resources.ErrorFault,
                                             true,
                                             e.ResponseDateTime);
            }
            else
            {
                // A response under any other package name adds nothing to _Reponses, although
                // _Error has already been updated above.
                if (_SelectedRequestPackage.Name == General.IdentifierPackageNumberFaultReports)
                {
                    //Inserta en respuestas
                    _Reponses.AddResponseDataNumberFaultG(_SelectedRequestPackage.SelectedRequest.Group,
                                                    _SelectedRequestPackage.Name,
                                                    _SelectedRequestPackage.SelectedRequest.Name,
                                                    _SelectedRequestPackage.ActualPosition,
                                                    e.ResponseList,
                                                    e.ResponseDateTime);
                }
            }
        }
        /// <summary>
        /// Handles a group G fault-report response by looking at the Modbus function code of the
        /// request rather than its name. A read request stores ResponseList, and any other function
        /// records an OK entry. Unlike the A, F, H and J handlers, it clears no earlier
        /// FaultReportG records before storing, and it returns no position.
        /// </summary>
        private void GenResponseForFaultReportG(CompletedAgentEventArgs e)
        {
            // Same reset-on-success rule as GenResponseForFaultNumberG: success sets _Error back
            // to false.
            _Error = e.Error;
            if (e.Error)
            {
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                                             _SelectedRequestPackage.Name,
                                             _SelectedRequestPackage.SelectedRequest.Name,
                                             Resources.ErrorFault,
                                             true,
                                             e.ResponseDateTime);
            }
            else
            {
                // The comparison parses General.ModbusReadFunction as an int and takes byte [0] of
                // BitConverter.GetBytes, which is the low-order byte on little-endian machines;
                // int.Parse throws if the text is not a valid integer. The stored report number is
                // (Position + 1) / 2 with integer division, so Position 7 or 8 gives 4.
                if (_SelectedRequestPackage.Name == General.IdentifierPackageFaultReports)
                {
                    //Recibe Reporte
                    if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function ==
                        System.BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                    {

                        //Inserta en respuestas
                        _Reponses.AddResponseDataFaultG(_SelectedRequestPackage.SelectedRequest.Group,
                                                        _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                        (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2,
                                                        e.ResponseList,
                                                        e.ResponseDateTime);

                    }
                    else
                    {
                        //Inserta en respuestas
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                         _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                         e.ResponseDateTime);
                    }


                }
            }
        }
        /// <summary>
        /// Counterpart of GenResponseForFaultReportG for the fault-events package. A read-function
        /// request stores ResponseList through AddResponseDataFaultEventG at ActualPosition, not at
        /// a number derived from Position, and other functions record an OK entry. It clears no
        /// earlier records and returns nothing.
        /// </summary>
        private void GenResponseForFaultReportEventsG(CompletedAgentEventArgs e)
        {
            // Resets _Error to false on success, as the other group G handlers do.
            _Error = e.Error;
            if (e.Error)
            {
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                                             _SelectedRequestPackage.Name,
                                             _SelectedRequestPackage.SelectedRequest.Name,
                                             Resources.ErrorFault,
                                             true,
                                             e.ResponseDateTime);
            }
            else
            {
                // Responses under any other package add nothing; the read-function byte is derived
                // the same way as in GenResponseForFaultReportG.
                if (_SelectedRequestPackage.Name == General.IdentifierPackageFaultEvents)
                {
                    //Recibe Eventos
                    if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function ==
                        System.BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                    {

                        //Inserta en respuestas
                        _Reponses.AddResponseDataFaultEventG(_SelectedRequestPackage.SelectedRequest.Group,
                                                        _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                        _SelectedRequestPackage.ActualPosition,
                                                        e.ResponseList,
                                                        e.ResponseDateTime);

                    }
                    else
                    {
                        //Inserta en respuestas
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                         _SelectedRequestPackage.Name,
                                                        _SelectedRequestPackage.SelectedRequest.Name,
                                                         e.ResponseDateTime);
                    }
                }
            }
        }
        /// <summary>
        /// Records an OK entry for any successful response without checking the package name,
        /// request name or function, so whatever request is selected when this is called receives
        /// the OK entry. It stores no response data and returns nothing.
        /// </summary>
        private void GenResponseForFaultReportDeleteG(CompletedAgentEventArgs e)
        {
            // A successful delete clears any earlier _Error set by a previous response.
            _Error = e.Error;
            if (e.Error)
            {
                _Error = true;
                // Uses the ErrorFault text, like the other fault handlers, with the group and
                // names of the selected request.
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                                             _SelectedRequestPackage.Name,
                                             _SelectedRequestPackage.SelectedRequest.Name,
                                             Resources.ErrorFault,
                                             true,
                                             e.ResponseDateTime);
            }
            else
            {
                //Inserta en respuestas
                _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group,
                                                 _SelectedRequestPackage.Name,
                                                 _SelectedRequestPackage.SelectedRequest.Name,
                                                 e.ResponseDateTime);
            }
        }

        #endregion Methods 
    }
}
