using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Text;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Hardware;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.App.Engine.Properties;

namespace Dalnonia.SICom.App.Engine
{
    /// <summary>
    /// Motor de comunicaciones que establece los diferentes tipos de comunicación (Peticiones al equipo y obtención de interpretación de respuestas) 
    /// </summary>
    public partial class SIComEngine : Component
    {
        #region Delegados

        /// <summary>
        /// Delegado de evento para efectuar lanzamiento de comunicaciones con agentes por TCP/IP (asincronas)
        /// </summary>
        /// <param name="ip">Dirección IP del equipo remoto</param>
        /// <param name="tcpPort">Puerto TCP del equipo remoto</param>
        /// <param name="address">Dirección física del generador registrado en la BBDD</param>
        /// <param name="interval">Tiempo (milisegundos) para establecer por timeout del evento ReceivedEvent del Canal y TIMER</param>
        /// <param name="asyncOp">Objeto para liberar el Thread, invocado</param>
        private delegate void WorkerTCPEventHandler(string ip, int tcpPort, string address, int interval, AsyncOperation asyncOp);

        /// <summary>
        /// Delegado de evento para efectuar lanzamiento de comunicaciones con agentes por puerto serie (asincronas)
        /// </summary>
        /// <param name="baudrate">Velocidad</param>
        /// <param name="configPort">Configuracion puerto</param>
        /// <param name="address">Dirección fisica del generador registrado en la BBDD</param>
        /// <param name="asyncOp">Objeto para liberar el Thread, invocado</param>
        private delegate void WorkerRTUEventHandler(string baudrate, string configPort, string address, AsyncOperation asyncOp);

        #endregion Delegados

        #region Metodos privados

        /// <summary>
        /// Genera las respuestas de un grupo de Ajustes G completado
        /// </summary>
        /// <param name="e">Informacion de comunicaciones</param>
        private void GenResponseForSettingG(CompletedAgentEventArgs e)
        {
            // Setting errors only add error entries. _Error is left as it was, unlike the demand,
            // reset, date and time, and simulation handlers.
            if (e.Error)
            {
                // The read path is chosen by comparing against the first byte BitConverter gives
                // for the configured read function code. On the little-endian machines .NET
                // Framework runs on, that is the low byte, so "3" gives bytes {3,0,0,0} and
                // compares as 3. Any other function code is treated as a write.
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    //Ordenamos el listado de settings items por ModbusAdress
                    List<SettingItem> listOrderedSettingItems =
                        _MonitorEquipment.Settings.Where(
                            x => x.Id == _SelectedRequestPackage.SelectedRequest.Id).First().SettingItems.OrderBy(
                                x => x.ModbusAdress).ToList();
                    for (int i = 0; i < listOrderedSettingItems.Count; i++)
                    {
                        // Error entries use Name, while successful reads use NameTranslated, so
                        // failed and successful rows for the same item can show different labels.
                        string responseName = _SelectedRequestPackage.Name + ":" + listOrderedSettingItems[i].Name;
                        // One read error is recorded per setting item, so a failed group read
                        // marks every item of the group as unread.
                        _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, responseName, Resources.ErrorReadSetting, true, e.ResponseDateTime);
                    }
                }
                else
                {
                    // A failed write yields a single entry under the request name, not one per
                    // item.
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, Resources.ErrorWriteSetting, true, e.ResponseDateTime);
                }
            }
            else
            {
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    // Shared buffer for one value at a time. See its use inside the loop.
                    List<object> response = new List<object>();

                    //Ordenamos el listado de settings items por ModbusAdress
                    List<SettingItem> listOrderedSettingItems =
                        _MonitorEquipment.Settings.Where(
                            x => x.Id == _SelectedRequestPackage.SelectedRequest.Id).First().SettingItems.OrderBy(
                                x => x.ModbusAdress).ToList();

                    //Ordenamos el listado de modbusmapcommadreadstreams por FirstBytePosition
                    List<ModbusMapCommandReadStream> listOrderedModbusMapCommandReadStreams =
                        _SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapCommandReadStreams.OrderBy(
                            x => x.FirstBytePosition).ToList();

                    for (int i = 0; i < listOrderedSettingItems.Count; i++)
                    {
                        // The same list is reused for every item. It is cleared first so that each
                        // Add call receives exactly one value, the one for the current item.
                        response.Clear();
                        // Item i, read stream i and e.ResponseList[i] are paired by position
                        // alone. The items are sorted by ModbusAdress and the streams by
                        // FirstBytePosition, so both orders must match the order of values in the
                        // reply. A reply shorter than the item list, or fewer streams than items,
                        // throws ArgumentOutOfRangeException.
                        response.Add(e.ResponseList[i]);
                        string settingItemResult = _SelectedRequestPackage.Name + ":" + listOrderedSettingItems[i].NameTranslated;
                        // There is no default branch. An operation code outside these five records
                        // nothing for that item, and the loop moves on without an error entry.
                        switch (listOrderedModbusMapCommandReadStreams[i].ModbusMapOperation.Operation)
                        {
                            case (byte)ModbusOperation.UInt32:
                                _Reponses.AddResponseDataUInt32Id(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, settingItemResult, _SelectedRequestPackage.SelectedRequest.Position, response, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                                break;
                            case (byte)ModbusOperation.IP:
                                _Reponses.AddResponseDataIP(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, settingItemResult, _SelectedRequestPackage.SelectedRequest.Position, response, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                                break;
                            case (byte)ModbusOperation.Float:
                                _Reponses.AddResponseDataFloatId(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, settingItemResult, _SelectedRequestPackage.SelectedRequest.Position, response, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                                break;
                            case (byte)ModbusOperation.Int32:
                                _Reponses.AddResponseDataInt32Id(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, settingItemResult, _SelectedRequestPackage.SelectedRequest.Position, response, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                                break;
                            case (byte)ModbusOperation.Cadena:
                                _Reponses.AddResponseDataText(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, settingItemResult, _SelectedRequestPackage.SelectedRequest.Position, response, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                                break;
                        }
                    }
                }
                else
                {
                    // A successful write records only an OK for the request. No values are read
                    // back here.
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }
        }

        /// <summary>
        /// Genera las respuestas de un grupo de Ajustes H completado
        /// </summary>
        /// <param name="e">Informacion de comunicaciones</param>
        private void GenResponseForSettingH(CompletedAgentEventArgs e)
        {
            if (e.Error)
            {
                // Same error handling as the G settings group. Each item is reported by
                // untranslated name on a failed read, and a failed write yields one entry.
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    //Ordenamos el listado de settings items por ModbusAdress
                    List<SettingItem> listOrderedSettingItems =
                        _MonitorEquipment.Settings.Where(
                            x => x.Id == _SelectedRequestPackage.SelectedRequest.Id).First().SettingItems.OrderBy(
                                x => x.ModbusAdress).ToList();
                    for (int i = 0; i < listOrderedSettingItems.Count; i++)
                    {
                        string responseName = _SelectedRequestPackage.Name + ":" + listOrderedSettingItems[i].Name;
                        _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, responseName, Resources.ErrorReadSetting, true, e.ResponseDateTime);
                    }
                }
                else
                {
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, Resources.ErrorWriteSetting, true, e.ResponseDateTime);
                }
            }
            else
            {
                // The read and write split follows the same function byte comparison as above.
                if (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapFunction.Function == BitConverter.GetBytes(int.Parse(General.ModbusReadFunction))[0])
                {
                    //El commando settingRead esta formado por dos datelline  en HOST tenemos uno solo por commando
                    //Genero un dataLine por cada settingItem toimandolo de la respuesta del commando y posición utiiizada en el host
                    if (!_SelectedRequestPackage.SelectedRequest.IsAlone)
                    {
                        //Ordenamos el listado de modbusmapcommadreadstreams por FirstBytePosition
                        List<ModbusMapCommandReadStream> listOrderedModbusMapCommandReadStreams = _SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapCommandReadStreams.OrderBy(x => x.FirstBytePosition).ToList();

                        // Reused per item, like in the G settings group.
                        List<object> response = new List<object>();

                        //Ordenamos el listado de settingsitems, todos los que pueden leerse de uno en uno por Adress
                        List<SettingItem> listOrderedSettingItems =
                            _MonitorEquipment.Settings.Where(
                                x => x.Id == _SelectedRequestPackage.SelectedRequest.Id).First().SettingItems.Where(
                                    x => !x.IsReadAlone.HasValue).OrderBy(x => x.ModbusAdress).ToList();
                        for (int i = 0; i < listOrderedSettingItems.Count; i++)
                        {
                            response.Clear();
                            response.Add(e.ResponseList[i]);
                            string settingItemResult = _SelectedRequestPackage.Name + ":" + listOrderedSettingItems[i].NameTranslated;
                            switch (listOrderedModbusMapCommandReadStreams[i].ModbusMapOperation.Operation)
                            {
                                case (byte)ModbusOperation.UInt32:
                                    _Reponses.AddResponseDataUInt32Id(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, settingItemResult, _SelectedRequestPackage.SelectedRequest.Position, response, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                case (byte)ModbusOperation.IP:
                                    _Reponses.AddResponseDataIP(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, settingItemResult, _SelectedRequestPackage.SelectedRequest.Position, response, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                case (byte)ModbusOperation.Float:
                                    _Reponses.AddResponseDataFloatId(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, settingItemResult, _SelectedRequestPackage.SelectedRequest.Position, response, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                case (byte)ModbusOperation.Int32:
                                    _Reponses.AddResponseDataInt32Id(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, settingItemResult, _SelectedRequestPackage.SelectedRequest.Position, response, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                                case (byte)ModbusOperation.Cadena:
                                    _Reponses.AddResponseDataText(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, settingItemResult, _SelectedRequestPackage.SelectedRequest.Position, response, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // A request read alone carries one value. Its type comes from the first
                        // read stream only, and the whole ResponseList is passed under the request
                        // name instead of a per-item name.
                        switch (_SelectedRequestPackage.SelectedRequest.MapCommad.ModbusMapCommandReadStreams[0].ModbusMapOperation.Operation)
                        {
                            case (byte)ModbusOperation.UInt32:
                                _Reponses.AddResponseDataUInt32Id(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                                break;
                            case (byte)ModbusOperation.IP:
                                _Reponses.AddResponseDataIP(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                                break;
                            case (byte)ModbusOperation.Float:
                                _Reponses.AddResponseDataFloatId(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                                break;
                            case (byte)ModbusOperation.Int32:
                                _Reponses.AddResponseDataInt32Id(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                                break;
                            case (byte)ModbusOperation.Cadena:
                                _Reponses.AddResponseDataText(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, _SelectedRequestPackage.SelectedRequest.Id);
                                break;
                        }
                    }
                }
                else
                {
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }
        }

        /// <summary>
        /// Genera las respuestas de un grupo de Demandas A completado
        /// </summary>
        /// <param name="e">Informacion de comunicaciones</param>
        private int? GenResponseForDemandA(CompletedAgentEventArgs e)
        {
            // The result stays null unless a demand record is stored.
            int? result = null;
            if (e.Error)
            {
                // The error flag is set for a failed demand request of any kind: index, data or
                // delete.
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, Resources.ErrorDemand, true, e.ResponseDateTime);
            }
            else
            {
                //Por agregar en el Grupo DemandaA sin leer todavia la respuesta en NFX
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDemandIndex)
                {
                    // An index reply starts a new pass for this group. Every earlier DemandA
                    // entry, including demand data from a previous pass, is dropped before the OK
                    // is added, so records do not accumulate across passes.
                    _Reponses.RemoveAll(x => x.Group == Dalnonia.SICom.App.Engine.Dto.DefinitionGroup.DemandA);
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
                // These three checks are independent ifs. A request name matching none of them
                // leaves no record and returns null.
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDemand)
                {
                    //En __dataDemand se guarda la respuesta con la informacion de la demanda en si, para ser despues trabajado por el widget analizador
                    _Reponses.AddResponseDataDemand(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);
                    // The package position of the demand just stored is returned so the caller
                    // knows which record was read. Every other outcome, errors included, returns
                    // null.
                    result = _SelectedRequestPackage.ActualPosition;
                }
                //Por agregar en el Grupo DemandaA sin leer todavia la respuesta en NFX
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteDemands)
                {
                    // Deleting demands only records an OK. The stored demand entries are left
                    // untouched here.
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }
            return result;
        }

        /// <summary>
        /// Genera las respuestas de un grupo de Demandas F completado
        /// </summary>
        /// <param name="e">Informacion de comunicaciones</param>
        private int? GenResponseForDemandF(CompletedAgentEventArgs e)
        {
            // Same flow as DemandA, applied to the DemandF group.
            int? result = null;
            if (e.Error)
            {
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, Resources.ErrorDemand, true, e.ResponseDateTime);
            }
            else
            {
                //Por agregar en el Grupo DemandaF sin leer todavia la respuesta en NFX
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDemandIndex)
                {
                    // Same reset of the group as for DemandA, limited here to DemandF entries.
                    _Reponses.RemoveAll(x => x.Group == Dalnonia.SICom.App.Engine.Dto.DefinitionGroup.DemandF);
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDemand)
                {
                    _Reponses.AddResponseDataDemand(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);
                    result = _SelectedRequestPackage.ActualPosition;
                }
                //Por agregar en el Grupo DemandaF sin leer todavia la respuesta en NFX
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteDemands)
                {
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }
            return result;
        }

        /// <summary>
        /// Genera las respuestas de un grupo de Demandas G completado
        /// </summary>
        /// <param name="e">Informacion de comunicaciones</param>
        private int? GenResponseForDemandG(CompletedAgentEventArgs e)
        {
            // Same flow as DemandA, applied to the DemandG group.
            int? result = null;
            if (e.Error)
            {
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, Resources.ErrorDemand, true, e.ResponseDateTime);
            }
            else
            {
                //Por agregar en el Grupo DemandaG sin leer todavia la respuesta en NFX
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDemandIndex)
                {
                    // Same reset of the group, limited to DemandG entries. DemandG data below is
                    // stored through its own AddResponseDataDemandG method, not the shared demand
                    // one.
                    _Reponses.RemoveAll(x => x.Group == Dalnonia.SICom.App.Engine.Dto.DefinitionGroup.DemandG);
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDemand)
                {
                    _Reponses.AddResponseDataDemandG(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.ActualPosition, e.ResponseList, e.ResponseDateTime);
                    result = _SelectedRequestPackage.ActualPosition;
                }
                //Por agregar en el Grupo DemandaG sin leer todavia la respuesta en NFX
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestDeleteDemands)
                {
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                }
            }
            return result;
        }

        /// <summary>
        /// Genera respuestas para petición de resets
        /// </summary>
        /// <param name="e">Informacion de comunicaciones</param>
        private int? GenResponseForReset(CompletedAgentEventArgs e)
        {
            if (e.Error)
            {
                _Error = true;
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                    _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, Resources.ErrorReset, true, e.ResponseDateTime);
            }
            else
            {
                //Quito todas las respuestas de ResetA (colgaban del loadpackage inicial en primera iteración)
                if (_SelectedRequestPackage.SelectedRequest.Name == General.RequestReset)
                {
                    // Removing every ResetA entry before adding the OK leaves exactly one reset
                    // result for the group.
                    _Reponses.RemoveAll(x => x.Group == DefinitionGroup.ResetA);
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    //Indicamos a DictionaryEquipmentMonitor que debe reiniciar las comunicaciones
                    _RebootCom = true;
                    // This blocks the current thread for 3000 ms after the OK record and the
                    // reboot flag are set. Anything waiting on this thread is delayed by the full
                    // pause.
                    System.Threading.Thread.Sleep(3000);
                    //"El equipo requiere un tiempo minimo de 3 segundos para ejecutar el reinicio interno en comunicaciones, hasta que el RTC no dispone de valores correctos, el equipo no da respuesta de ningun tipo"
                }
            }
            // Resets never report a demand position.
            return null;
        }

        /// <summary>
        /// Genera las respuestas de un grupo de fecha y hora completado
        /// </summary>
        /// <param name="e">Informacion de comunicaciones</param>
        private bool GenResponseForDateTime(CompletedAgentEventArgs e)
        {
            // The result is true when the date and time step can be considered finished. It is
            // false when the read has to be repeated.
            bool result = false;
            if (e.Error)
            {
                _Error = true;
                // A failed read still goes through AddResponseDataDateTime with the error flag,
                // description and type. The returned value, not a fixed false, decides what the
                // caller sees.
                if (_SelectedRequestPackage.Name == General.IdentifierPackageReadDateTime)
                {
                    //En el caso de peticion leer mantiene el error en la respuesta como DIFERENCIA Y lo reintenta
                    result = _Reponses.AddResponseDataDateTime(_SelectedRequestPackage.SelectedRequest.Group,
                    _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error, e.ErrorDescription, e.ErrorType);
                }
                else
                {
                    //En el caso de escribir da error lo cambia a invalido FECHA INCORRECTA y lo cuenta como respondido OK
                    _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group,
                    _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, Resources.ErrorWriteDataTime, true, e.ResponseDateTime);
                    // A failed write is recorded as an error but returns true, so the caller
                    // treats the date and time step as finished instead of repeating the write.
                    result = true;
                }
            }
            else
            {
                // On a successful read the returned value says whether the device's date and time
                // were accepted. The pending write entries are cleared only when it is true.
                if (_SelectedRequestPackage.Name == General.IdentifierPackageReadDateTime)
                {
                    //Si todo OK, devuelve true cuando se cumplen condiciones fecha y hora estan encuadradas
                    result = _Reponses.AddResponseDataDateTime(_SelectedRequestPackage.SelectedRequest.Group,
                    _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, _SelectedRequestPackage.SelectedRequest.Position, e.ResponseList, e.ResponseDateTime, e.Error, e.ErrorDescription, e.ErrorType);
                    //Detiene todas las peticiones en respuesta de escritura de fecha y hora
                    if (result)
                    {
                        //En __request de respuestas tenemos que eliminar todas las peticiones de escritura comunicadas, ya que hemos terminado de iterar
                        //para paquetes de respuesta PackageDateTimeW1, hasta que se obtienen respuestas OK correctas de hora y fecha
                        _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageWriteDateTime);
                    }
                }
                else
                {
                    //Detiene todas las peticiones en respuesta de escritura de fecha y hora
                    _Reponses.RemoveAll(x => x.PackageName == General.IdentifierPackageWriteDateTime);
                    //En __RESPUESTASx escribimos un registro general, INFORMÁTIVO OK sobre fecha y hora
                    _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
                    // A successful write always ends the step. Earlier write entries were removed
                    // just above, so only this OK remains for the write package.
                    result = true;
                }
            }
            // The caller uses this value to decide between a retry and moving on.
            return result;
        }

        /// <summary>
        /// Genera las respuestas de un grupo de simulaciones completado
        /// </summary>
        /// <param name="e">Informacion de comunicaciones</param>
        private void GenResponseForSimulation(CompletedAgentEventArgs e)
        {
            // This is assigned, not OR-ed. A successful simulation clears an error flag left by an
            // earlier reply.
            _Error = e.Error;
            if (e.Error)
            {
                // The device's own error description is stored, unlike the other groups, which use
                // fixed resource texts.
                _Reponses.AddResponseError(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ErrorDescription, true, e.ResponseDateTime);
            }
            else
            {
                _Reponses.AddResponseOk(_SelectedRequestPackage.SelectedRequest.Group, _SelectedRequestPackage.Name, _SelectedRequestPackage.SelectedRequest.Name, e.ResponseDateTime);
            }
        }

        #endregion Metodos privados
    }
}
