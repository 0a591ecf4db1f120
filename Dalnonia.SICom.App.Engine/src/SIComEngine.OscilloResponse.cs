using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Infrastructure.Hardware;

namespace Dalnonia.SICom.App.Engine
{
    public partial class SIComEngine
    {
        #region Oscilos

        /// <summary>
        /// Handles one device reply for recording group A and returns the position it stored. When
        /// the reply is an index request at position 0, every stored entry of group A is removed
        /// first, so a new download starts empty; index requests at other positions keep what is
        /// already stored.
        /// </summary>
        private int? GenResponseForOscilloA(CompletedAgentEventArgs e)
        {
            // Stays null unless a report, feature or data row is stored. Reports are stored at
            // (Position + 1) / 2 with integer division: request positions 1 and 2 both give 1, 3
            // and 4 give 2, and 0 gives 0. Features and data rows use the package's ActualPosition
            // instead of the request position.
            int? returnValue = null;

            // A failed reply stores nothing from e.ResponseList. It only flags the whole reply
            // queue and records an error entry for the current request.
            if (e.Error)
            {
                // marcamos la cola de respuestas como errónea
                _Error = true;

                // The error entry carries the same group, package and request names a successful
                // reply would have used, so it sits where the missing result was expected.
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, Properties.Resources.ErrorOscillo, true, e.ResponseDateTime);
            }
            else
            {
                // comando enviado para obtener los oscilos
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscillos)
                {
                    // solicitud del índice de los oscilos
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex && _SelectedRequestPackage.SelectedRequest.Position == 0)
                    {
                        // eliminamos los oscilos que tenemos hasta el momento
                        _Reponses.RemoveAll(x => x.Group == DefinitionGroup.OscilloA);
                    }

                    // informe de oscilo obtenido
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloReport)
                    {
                        // sacamos el valor de la posición de la posición actual leida
                        _Reponses.AddResponseDataOscillo(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2, e.ResponseList, e.ResponseDateTime);

                        // guardamos la posición de la posición actual leida
                        returnValue = (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2;
                    }
                }

                // comando enviado para obtener las características del oscilo
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscilloFeatures)
                {
                    // solicitud del índice de las características del oscilo
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        // eliminamos las respuestas que no corresponden al comando actual
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageOscilloFeatures).ToList().Count > 0)
                        {
                            // This matches on package name alone, so feature results are cleared
                            // for every group, not only group A. It must run before the OK below
                            // is added, or that OK would be removed with them.
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageOscilloFeatures);
                        }

                        // This is added after the clear so the new index acknowledgement stays as
                        // the first entry for this package.
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // el escilo en posición intermedia esta siendo consultado
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloFeatureIndex)
                    {
                        // metermos un OK en la respuesta
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // informe de características de oscilo obtenido
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloFeature)
                    {
                        // sacamos el valor en la respuesta y en la posición de la consulta
                        _Reponses.AddResponseDataOscilloFeature(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);

                        // guardamos la posición de la posición actual leida
                        returnValue = _SelectedRequestPackage.ActualPosition;
                    }
                }

                // comando enviado para obtener las datos del oscilo
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscilloDataRows)
                {
                    // solicitud del índice de los datos del oscilo
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        // eliminamos las respuestas que no corresponden al comando actual
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageOscilloDataRows).ToList().Count > 0)
                        {
                            // This follows the same rule as for features: data rows of every group
                            // are dropped by package name, and the clear must come before the OK
                            // that follows.
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageOscilloDataRows);
                        }

                        // This comes after the clear for the same reason as the feature index
                        // acknowledgement.
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // el escilo en posición intermedia esta siendo consultado
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloDataRowIndex)
                    {
                        // metermos un OK en la respuesta
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // informe de datos de oscilo obtenido
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloDataRow)
                    {
                        // sacamos el valor en la respuesta
                        _Reponses.AddResponseDataOscilloDataRowA(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);

                        // guardamos la posición de la posición actual leida
                        returnValue = _SelectedRequestPackage.ActualPosition;
                    }
                }

                // This is checked outside the package blocks, so a delete reply is acknowledged
                // whichever package sent it.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteOscillos)
                {
                    // metermos un OK en la respuesta
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }

            // Null after errors, index replies and acknowledgements. Otherwise it is the halved
            // report position or the package's ActualPosition.
            return returnValue;
        }

        /// <summary>
        /// Same flow as the group A handler, except that an index request at position 0 clears only
        /// OscilloB entries and data rows are stored through AddResponseDataOscilloDataRowB.
        /// Feature and data-row clears still reach every group.
        /// </summary>
        private int? GenResponseForOscilloB(CompletedAgentEventArgs e)
        {
            // Stays null unless a report, feature or data row is stored. Report positions are
            // halved the same way as in group A, so 1 and 2 give 1.
            int? returnValue = null;

            // On failure nothing from the reply is kept, and the queue is flagged as failed for
            // all groups.
            if (e.Error)
            {
                // marcamos la cola de respuestas como errónea
                _Error = true;

                // Recorded under this request's group and names so the failure shows where the
                // result was expected.
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, Properties.Resources.ErrorOscillo, true, e.ResponseDateTime);
            }
            else
            {
                // comando enviado para obtener los oscilos
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscillos)
                {
                    // solicitud del índice de los oscilos
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex && _SelectedRequestPackage.SelectedRequest.Position == 0)
                    {
                        // eliminamos los oscilos que tenemos hasta el momento
                        _Reponses.RemoveAll(x => x.Group == DefinitionGroup.OscilloB);
                    }

                    // informe de oscilo obtenido
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloReport)
                    {
                        // sacamos el valor de la posición de la posición actual leida
                        _Reponses.AddResponseDataOscillo(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2, e.ResponseList, e.ResponseDateTime);

                        // guardamos la posición de la posición actual leida
                        returnValue = (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2;
                    }
                }

                // comando enviado para obtener las características del oscilo
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscilloFeatures)
                {
                    // solicitud del índice de las características del oscilo
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        // eliminamos las respuestas que no corresponden al comando actual
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageOscilloFeatures).ToList().Count > 0)
                        {
                            // Clears feature results of every group by package name. It must come
                            // before the OK below so the OK is kept.
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageOscilloFeatures);
                        }

                        // Added after the clear so it stays stored.
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // el escilo en posición intermedia esta siendo consultado
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloFeatureIndex)
                    {
                        // metermos un OK en la respuesta
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // informe de características de oscilo obtenido
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloFeature)
                    {
                        // sacamos el valor en la respuesta y en la posición de la consulta
                        _Reponses.AddResponseDataOscilloFeature(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);

                        // guardamos la posición de la posición actual leida
                        returnValue = _SelectedRequestPackage.ActualPosition;
                    }
                }

                // comando enviado para obtener las datos del oscilo
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscilloDataRows)
                {
                    // solicitud del índice de los datos del oscilo
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        // eliminamos las respuestas que no corresponden al comando actual
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageOscilloDataRows).ToList().Count > 0)
                        {
                            // Clears data rows of every group by package name, before the OK below
                            // is added.
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageOscilloDataRows);
                        }

                        // Added after the clear so it stays stored.
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // el escilo en posición intermedia esta siendo consultado
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloDataRowIndex)
                    {
                        // metermos un OK en la respuesta
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // informe de datos de oscilo obtenido
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloDataRow)
                    {
                        // sacamos el valor en la respuesta
                        _Reponses.AddResponseDataOscilloDataRowB(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);

                        // guardamos la posición de la posición actual leida
                        returnValue = _SelectedRequestPackage.ActualPosition;
                    }
                }

                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteOscillos)
                {
                    // metermos un OK en la respuesta
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }

            // Null after errors and acknowledgements, otherwise the stored position.
            return returnValue;
        }

        /// <summary>
        /// Same flow as the group A handler, except that an index request at position 0 clears only
        /// OscilloC entries and data rows are stored through AddResponseDataOscilloDataRowC.
        /// Feature and data-row clears still reach every group.
        /// </summary>
        private int? GenResponseForOscilloC(CompletedAgentEventArgs e)
        {
            // Stays null unless a report, feature or data row is stored. Reports use (Position +
            // 1) / 2, so positions 3 and 4 both give 2.
            int? returnValue = null;

            // On failure nothing from the reply is kept, and the queue is flagged as failed for
            // all groups.
            if (e.Error)
            {
                // marcamos la cola de respuestas como errónea
                _Error = true;

                // Recorded under this request's group and names so the failure shows where the
                // result was expected.
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, Properties.Resources.ErrorOscillo, true, e.ResponseDateTime);
            }
            else
            {
                // comando enviado para obtener los oscilos
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscillos)
                {
                    // solicitud del índice de los oscilos
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex && _SelectedRequestPackage.SelectedRequest.Position == 0)
                    {
                        // eliminamos los oscilos que tenemos hasta el momento
                        _Reponses.RemoveAll(x => x.Group == DefinitionGroup.OscilloC);
                    }

                    // informe de oscilo obtenido
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloReport)
                    {
                        // sacamos el valor de la posición de la posición actual leida
                        _Reponses.AddResponseDataOscillo(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2, e.ResponseList, e.ResponseDateTime);

                        // guardamos la posición de la posición actual leida
                        returnValue = (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2;
                    }
                }

                // comando enviado para obtener las características del oscilo
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscilloFeatures)
                {
                    // solicitud del índice de las características del oscilo
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        // eliminamos las respuestas que no corresponden al comando actual
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageOscilloFeatures).ToList().Count > 0)
                        {
                            // Clears feature results of every group by package name. It must come
                            // before the OK below so the OK is kept.
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageOscilloFeatures);
                        }

                        // Added after the clear so it stays stored.
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // el escilo en posición intermedia esta siendo consultado
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloFeatureIndex)
                    {
                        // metermos un OK en la respuesta
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // informe de características de oscilo obtenido
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloFeature)
                    {
                        // sacamos el valor en la respuesta y en la posición de la consulta
                        _Reponses.AddResponseDataOscilloFeature(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);

                        // guardamos la posición de la posición actual leida
                        returnValue = _SelectedRequestPackage.ActualPosition;
                    }
                }

                // comando enviado para obtener las datos del oscilo
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscilloDataRows)
                {
                    // solicitud del índice de los datos del oscilo
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        // eliminamos las respuestas que no corresponden al comando actual
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageOscilloDataRows).ToList().Count > 0)
                        {
                            // Clears data rows of every group by package name, before the OK below
                            // is added.
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageOscilloDataRows);
                        }

                        // Added after the clear so it stays stored.
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // el escilo en posición intermedia esta siendo consultado
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloDataRowIndex)
                    {
                        // metermos un OK en la respuesta
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // informe de datos de oscilo obtenido
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloDataRow)
                    {
                        // sacamos el valor en la respuesta
                        _Reponses.AddResponseDataOscilloDataRowC(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);

                        // guardamos la posición de la posición actual leida
                        returnValue = _SelectedRequestPackage.ActualPosition;
                    }
                }

                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteOscillos)
                {
                    // metermos un OK en la respuesta
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }

            // Null after errors and acknowledgements, otherwise the stored position.
            return returnValue;
        }

        /// <summary>
        /// Same flow as the group A handler, except that an index request at position 0 clears only
        /// OscilloD entries and data rows are stored through AddResponseDataOscilloDataRowD.
        /// Feature and data-row clears still reach every group.
        /// </summary>
        private int? GenResponseForOscilloD(CompletedAgentEventArgs e)
        {
            // Stays null unless a report, feature or data row is stored. Reports use (Position +
            // 1) / 2, so position 0 gives 0.
            int? returnValue = null;

            // On failure nothing from the reply is kept, and the queue is flagged as failed for
            // all groups.
            if (e.Error)
            {
                // marcamos la cola de respuestas como errónea
                _Error = true;

                // Recorded under this request's group and names so the failure shows where the
                // result was expected.
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, Properties.Resources.ErrorOscillo, true, e.ResponseDateTime);
            }
            else
            {
                // comando enviado para obtener los oscilos
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscillos)
                {
                    // solicitud del índice de los oscilos
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex && _SelectedRequestPackage.SelectedRequest.Position == 0)
                    {
                        // eliminamos los oscilos que tenemos hasta el momento
                        _Reponses.RemoveAll(x => x.Group == DefinitionGroup.OscilloD);
                    }

                    // informe de oscilo obtenido
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloReport)
                    {
                        // sacamos el valor de la posición de la posición actual leida
                        _Reponses.AddResponseDataOscillo(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2, e.ResponseList, e.ResponseDateTime);

                        // guardamos la posición de la posición actual leida
                        returnValue = (_SelectedRequestPackage.SelectedRequest.Position + 1) / 2;
                    }
                }

                // comando enviado para obtener las características del oscilo
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscilloFeatures)
                {
                    // solicitud del índice de las características del oscilo
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        // eliminamos las respuestas que no corresponden al comando actual
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageOscilloFeatures).ToList().Count > 0)
                        {
                            // Clears feature results of every group by package name. It must come
                            // before the OK below so the OK is kept.
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageOscilloFeatures);
                        }

                        // Added after the clear so it stays stored.
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // el escilo en posición intermedia esta siendo consultado
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloFeatureIndex)
                    {
                        // metermos un OK en la respuesta
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // informe de características de oscilo obtenido
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloFeature)
                    {
                        // sacamos el valor en la respuesta y en la posición de la consulta
                        _Reponses.AddResponseDataOscilloFeature(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);

                        // guardamos la posición de la posición actual leida
                        returnValue = _SelectedRequestPackage.ActualPosition;
                    }
                }

                // comando enviado para obtener las datos del oscilo
                if (_SelectedRequestPackage.Name == General.IdentifierPackageOscilloDataRows)
                {
                    // solicitud del índice de los datos del oscilo
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloIndex)
                    {
                        // eliminamos las respuestas que no corresponden al comando actual
                        if (_Reponses.Where(x => x.PackageName == General.IdentifierPackageOscilloDataRows).ToList().Count > 0)
                        {
                            // Clears data rows of every group by package name, before the OK below
                            // is added.
                            _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageOscilloDataRows);
                        }

                        // Added after the clear so it stays stored.
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // el escilo en posición intermedia esta siendo consultado
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloDataRowIndex)
                    {
                        // metermos un OK en la respuesta
                        _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    }

                    // informe de datos de oscilo obtenido
                    if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestOscilloDataRow)
                    {
                        // sacamos el valor en la respuesta
                        _Reponses.AddResponseDataOscilloDataRowD(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);

                        // guardamos la posición de la posición actual leida
                        returnValue = _SelectedRequestPackage.ActualPosition;
                    }
                }

                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteOscillos)
                {
                    // metermos un OK en la respuesta
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }

            // Null after errors and acknowledgements, otherwise the stored position.
            return returnValue;
        }

        #endregion
    }
}
