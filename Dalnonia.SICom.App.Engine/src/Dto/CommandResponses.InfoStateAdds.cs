/*
 * Collects command replies into this list of CommandResponse entries, with one add method per kind
 * of payload. Most methods look for an existing entry and either append a new CommandResponse or
 * update the found one in place, setting or clearing its error flag and message. The text, IP,
 * byte, error, ok and read-configuration adders match by group and name. The state, setting,
 * general-info, identifier and serial adders match by group and position, and return the IsChange
 * flag of their data object so callers learn whether a value moved. The ushort, uint, text-list
 * and write-configuration adders always append, and AddResponseDataStateGroup spreads one group
 * reply over AddResponseDataState, one state at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using System.Collections.ObjectModel;
using Dalnonia.SICom.Infrastructure.Hardware;

namespace Dalnonia.SICom.App.Engine.Dto
{
    /// <summary>
    /// Lista de respuestas de comandos.
    /// </summary>
    public partial class CommandResponses : List<CommandResponse>
    {
        /// <summary>
        /// Agrega una respuesta de tipo bytes en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="name"></param>
        /// <param name="position">Posición para peticiones de lectura de múltiples registros</param>
        /// <param name="dataResponse"></param>
        /// <param name="dateTime"></param>
        internal void AddResponseDataByteId(DefinitionGroup group, string packageName, string name, int? position, List<Object> dataResponse, DateTime dateTime, int? id)
        {
            // dataByte starts at 0 and created_Ok at false, so an empty reply, or a first item
            // whose text is not a whole number from 0 to 255, ends as a null byte; for example
            // "300" or "12.5" fails TryParse.
            byte dataByte = 0;
            bool created_Ok = false;
            if (dataResponse.Count > 0)
                created_Ok = byte.TryParse(dataResponse[0].ToString(), out dataByte);

            // Entries are matched by group and name only, so position and id are stored when the
            // entry is first created and are not changed by later replies with the same name.
            var resp = this.Where(x => x.Group == group).Where(x => x.Name == name).FirstOrDefault();

            if (resp == null)
            {
                // The null is cast to byte? so the nullable-byte constructor overload is chosen
                // for a reply that did not parse.
                if (created_Ok)
                    Add(new CommandResponse(group, packageName, name, position, dataByte, dateTime, id));
                else
                    Add(new CommandResponse(group, packageName, name, position, (byte?)null, dateTime, id));
            }
            else
            {
                // A good parse stores the byte and clears any earlier error. A failed parse nulls
                // the byte but leaves Error and MessageError as they were, so an error set earlier
                // by AddResponseError stays on the entry.
                if (created_Ok)
                {
                    resp.DataByte = dataByte;
                    resp.Error = false;
                    resp.MessageError = null;
                }
                else
                    resp.DataByte = null;

            }
        }

        /// <summary>
        /// Agrega una respuesta de tipo ushort[] en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="name"></param>
        /// <param name="position"></param>
        /// <param name="dataResponse"></param>
        /// <param name="dateTime"></param>
        internal void AddResponseDataListUInt16(DefinitionGroup group,string packageName, string name, int? position, List<Object> dataResponse, DateTime dateTime)
        {
            //Lo guardamos como List<ushort>
            List<ushort> dataResponseLst = new List<ushort>();

            // Items whose text does not parse as a ushort (0 to 65535) are dropped, not kept as
            // zero, so the stored list can be shorter than the reply and later items move down:
            // ["5","-1","7"] becomes [5, 7]. A null item makes ToString throw.
            foreach (object data in dataResponse)
            {
                ushort item = 0;
                if (ushort.TryParse(data.ToString(), out item))
                    dataResponseLst.Add(item);
            }

            // No lookup is done, so each call appends a new entry even when one with the same
            // group and name exists; the position argument is not used and null is stored.
            Add(new CommandResponse(group, packageName, name, null, dataResponseLst, dateTime));
        }

        /// <summary>
        /// Agrega una respuesta de tipo uint[] en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="name"></param>
        /// <param name="position"></param>
        /// <param name="dataResponse"></param>
        /// <param name="dateTime"></param>
        internal void AddResponseDataListUInt32(DefinitionGroup group, string packageName, string name, int? position, List<Object> dataResponse, DateTime dateTime)
        {
            //Lo guardamos como List<uint>
            List<uint> dataResponseLst = new List<uint>();

            // Same filtering as the ushort version but over the uint range, so negative texts such
            // as "-3" and texts above 4294967295 are dropped.
            foreach (object data in dataResponse)
            {
                uint item = 0;
                if (uint.TryParse(data.ToString(), out item))
                    dataResponseLst.Add(item);
            }

            // Appends without replacing anything, with a null position, like the ushort version.
            Add(new CommandResponse(group, packageName, name, null, dataResponseLst, dateTime));
        }

        /// <summary>
        /// Agrega una respuesta de tipo lista de textos en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="name"></param>
        /// <param name="position"></param>
        /// <param name="dataResponse"></param>
        /// <param name="dateTime"></param>
        internal void AddResponseDataListText(DefinitionGroup group, string packageName, string name, int? position, List<Object> dataResponse, DateTime dateTime)
        {
            //Lo guardamos como List<string>
            List<string> dataResponseLst = new List<string>();

            // Every item is kept so indexes match the reply; only an item whose text is exactly
            // "0.00" becomes null. "0" or "0.000" stay as text because == on strings compares them
            // character by character.
            foreach (object data in dataResponse)
            {                
                string item =null;
                if (data.ToString() =="0.00") 
                    dataResponseLst.Add(item);
                else 
                    dataResponseLst.Add(data.ToString());
                
            }

            // Appends a new entry on each call with a null position; nothing earlier is replaced.
            Add(new CommandResponse(group, packageName, name, null, dataResponseLst, dateTime));
        }


        /// <summary>
        /// Agrega una respuesta de tipo texto en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="name"></param>
        /// <param name="dataResponse"></param>
        internal void AddResponseDataText(DefinitionGroup group, string packageName, string name, int? position, List<Object> dataResponse, DateTime dateTime, int? id)
        {
            // An empty reply is ignored: nothing is added and an existing entry keeps its text and
            // error state.
            if (dataResponse.Count > 0)
            {
                // Matched by group and name; only the first reply item is used and the rest are
                // ignored. Position is not stored (null is passed) even when given.
                var resp = this.Where(x => x.Group == group).Where(x => x.Name == name).FirstOrDefault();

                if (resp == null)
                {
                    Add(new CommandResponse(group, packageName, name, null, dataResponse[0].ToString(), dateTime, id));
                }
                else
                {
                    // Updating the text also clears the error, so a later good reply hides an
                    // earlier failure on the same entry.
                    resp.DataText = dataResponse[0].ToString();
                    resp.Error = false;
                    resp.MessageError = null;
                }
            }
        }

        /// <summary>
        /// Agrega una respuesta de tipo IP en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="name"></param>
        /// <param name="dataResponse"></param>
        internal void AddResponseDataIP(DefinitionGroup group, string packageName, string name, int? position, List<Object> dataResponse, DateTime dateTime, int? id)
        {
            // Same flow as AddResponseDataText, but the value goes to DataIp and creation uses the
            // constructor overload that takes a trailing true.
            if (dataResponse.Count > 0)
            {
                var resp = this.Where(x => x.Group == group).Where(x => x.Name == name).FirstOrDefault();

                if (resp == null)
                {
                    Add(new CommandResponse(group, packageName, name, null, dataResponse[0].ToString(), dateTime, id, true));
                }
                else
                {
                    resp.DataIp = dataResponse[0].ToString();
                    resp.Error = false;
                    resp.MessageError = null;
                }
            }
        }

        /// <summary>
        /// Agrega una respuesta de tipo configuración en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="name"></param>
        /// <param name="position"></param>
        /// <param name="dataResponse"></param>
        /// <param name="dateTime"></param>
        internal void AddResponseDataConfiguration(DefinitionGroup group, string packageName, string name, int? position, List<Object> dataResponse, DateTime dateTime)
        {
            //Lo guardamos como CommandResponseConfiguration
            CommandResponseConfiguration dataResponseLst = new CommandResponseConfiguration();

            // The first item must be a boxed uint and the second a byte[]; an unboxing cast throws
            // InvalidCastException for any other type, such as a boxed int, and a reply with fewer
            // than two items throws ArgumentOutOfRangeException.
            dataResponseLst.Address = (UInt32)dataResponse[0];
            dataResponseLst.Data = (byte[])dataResponse[1];

            // A new read of a block replaces the one kept at its position, so a reader that picks
            // the block by position gets the latest read.
            RemoveAll(x => x.Group == group && x.Name == name && x.Position == position);
            // position must have a value, since .Value throws on null; the removed entry is
            // matched on group, name and position together, so blocks at other positions stay in
            // the list.
            Add(new CommandResponse(group, packageName, name, position.Value, dataResponseLst, dateTime));
        }

        /// <summary>
        /// Agrega una respuesta de tipo Error en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="name"></param>
        /// <param name="message"></param>
        internal void AddResponseError(DefinitionGroup group, string packageName, string name, string message, bool error, DateTime dateTime)
        {
            // Matched by group and name; an existing entry only gets its error flag and message
            // set to the passed values, so data stored by the other adders stays in it.
            var resp = this.Where(x => x.Group == group).Where(x => x.Name == name).FirstOrDefault();

            if (resp == null)
                Add(new CommandResponse(group, packageName, name, error, message, dateTime));
            else
            {
                resp.Error = error;
                resp.MessageError = message;
            }
        }

        /// <summary>
        /// Agrega una respuesta Ok en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="name"></param>
        internal void AddResponseOk(DefinitionGroup group, string packageName, string name, DateTime dateTime)
        {
            // Same lookup as AddResponseError; a new entry is created with error false and no
            // message, and an existing one just has its error cleared, keeping its data.
            var resp = this.Where(x => x.Group == group).Where(x => x.Name == name).FirstOrDefault();

            if (resp == null)
                Add(new CommandResponse(group, packageName, name, false, null, dateTime));
            else
            {
                resp.Error = false;
                resp.MessageError = null;
            }
        }

        /// <summary>
        /// Agrega una respuesta de tipo estado para un ajuste de criterio en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="name"></param>
        /// <param name="position"></param>
        /// <param name="dataResponse"></param>
        internal bool AddResponseDataSettingCriterio(DefinitionGroup group, string packageName, string name, int? position, List<Object> dataResponse, DateTime dateTime, int id, bool error, string errorDescription, AgentModbusErrorType errorType)
        {
            // Unlike the name-based adders, this one matches by group and position, so name only
            // labels a new entry; two settings with the same position in one group share one
            // entry.
            var resp = this.Where(x => x.Group == group).Where(x => x.Position == position).FirstOrDefault();

            if (error)
            {
                // When no entry exists the reply list must be non-null, since Count is read; with
                // more than one item the second is cast to string and used as the error message,
                // so it must be a string or null.
                if (resp == null)
                {
                    CommandResponseState response = new CommandResponseState(dataResponse, error, id, errorDescription, errorType);

                    if (dataResponse.Count > 1)
                        resp = new CommandResponse(group, packageName, name, position, response, dateTime, error, (string)dataResponse[1], null);
                    else
                        resp = new CommandResponse(group, packageName, name, position, response, dateTime, error, null, null);
                    Add(resp);
                }
                else
                {
                    // For an existing entry the error path keeps the entry but marks it failed,
                    // copies the error details into DataState and calls Update with null instead
                    // of the reply; the success path below clears those details and passes the
                    // reply to Update.
                    resp.Error = true;

                    if (dataResponse != null)
                    {
                        if (dataResponse.Count > 1)
                            resp.MessageError = (string)dataResponse[1];
                        else
                            resp.MessageError = null;
                    }
                    else
                        resp.MessageError = null;

                    resp.DataState.ErrorDescription = errorDescription;
                    resp.DataState.ErrorType = errorType;
                    resp.DataState.Update(null);
                }
            }
            else
            {
                if (resp == null)
                {
                    CommandResponseState response = new CommandResponseState(dataResponse, error, id, errorDescription, errorType);
                    resp = new CommandResponse(group, packageName, name, position, response, dateTime, error, null, null);
                    Add(resp);
                }
                else
                {
                    resp.Error = false;
                    resp.MessageError = null;
                    resp.DataState.ErrorDescription = null;
                    resp.DataState.ErrorType = AgentModbusErrorType.NONE;
                    resp.DataState.Update(dataResponse);
                }
            }

            // The result is DataState.IsChange of the new or updated entry; for a new entry it is
            // whatever the CommandResponseState constructor left in it.
            return resp.DataState.IsChange;
        }

        /// <summary>
        /// ObservableCollection de las respuestas del grupo de lecturas híbridas.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesReadHybrids
        {
            get
            {
                try
                {
                    // Each get builds a new ObservableCollection from a filtered, Position-ordered
                    // copy, so changes to the returned collection do not alter this list and the
                    // property must be read again to see new replies. Any exception while building
                    // it is caught and null is returned, so callers must handle null.
                    return (new ObservableCollection<CommandResponse>(
                        (from r in this
                        where r.Group == DefinitionGroup.ReadHybrid
                        orderby r.Position select r).ToList()));
                }
                catch (Exception)
                {
                    return null;
                }                
            }
        }

        /// <summary>
        /// ObservableCollection de las respuestas del grupo de escrituras híbridas.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesWriteHybrids
        {
            get
            {
                try
                {
                    // Same snapshot as ResponsesReadHybrids but for the write hybrid group;
                    // callers must also handle a null result here.
                    return (new ObservableCollection<CommandResponse>(
                        (from r in this
                        where r.Group == DefinitionGroup.WriteHybrid
                        orderby r.Position select r).ToList()));
                }
                catch (Exception)
                {
                    return null;
                }                
            }
        }

        /// <summary>
        /// Agrega una respuesta de lectura de configuración en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="requestName"></param>
        /// <param name="position"></param>
        /// <param name="dataResponse"></param>
        /// <returns></returns>
        internal bool AddResponseDataReadConfiguration(DefinitionGroup group, string packageName, string requestName, int? position, List<Object> dataResponse, DateTime dateTime, int id, ConfigurationAtomItems configurationItemType, bool error, string errorDescription, AgentModbusErrorType errorType)
        {
            // Matched by group and request name; the configuration item is created once and then
            // reloaded in place by later replies.
            var resp = this.Where(x => x.Group == group).Where(x => x.Name == requestName).FirstOrDefault();

            if (resp == null)
            {
                CommandResponseConfigurationAtomItem response = new CommandResponseConfigurationAtomItem(dataResponse, error, errorDescription, errorType, configurationItemType, id);
                // TimeLocated comes from GeneralHeper.LastTimeStamp of the reply time on both
                // creation and update, so both paths stamp the item the same way.
                response.TimeLocated = GeneralHeper.LastTimeStamp(dateTime);
                // The id must belong to an item of some atom configuration in _EquipmentData, or
                // FirstOrDefault returns null and .Id throws.
                response.IdConfiguration = _EquipmentData.ConfigurationsAtom.Where(x => x.ConfigurationAtomItems.Where(y => y.Id == id).FirstOrDefault() != null).FirstOrDefault().Id;
                // IdConfiguration is set only when the entry is created; later reloads change the
                // item data but keep this link to the atom configuration.
                Add(new CommandResponse(group, packageName, requestName, position, response, dateTime, error));
            }
            else
            {
                // LoadConfigurationItemData gets the same arguments the constructor takes on
                // creation: reply, error flag, description, error type, item type and id.
                resp.DataConfigurationItem.LoadConfigurationItemData(dataResponse, error, errorDescription, errorType, configurationItemType, id);
                resp.DataConfigurationItem.TimeLocated = GeneralHeper.LastTimeStamp(dateTime);
            }

            // Always returns true, whether the entry was new or updated and whether the reply was
            // an error.
            return true;
        }

        /// <summary>
        /// Agrega una respuesta de escritura de configuración en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="requestName"></param>
        /// <param name="position"></param>
        /// <param name="dataResponse"></param>
        /// <returns></returns>
        internal bool AddResponseDataWriteConfiguration(DefinitionGroup group, string packageName, string requestName, int? position, List<Object> dataResponse, DateTime dateTime, int id, bool error, string errorDescription, AgentModbusErrorType errorType)
        {
            // No lookup is done: every write reply is appended as a new entry, so repeated writes
            // with the same name accumulate in the list instead of replacing each other.
            CommandResponseWriteConfiguration response = new CommandResponseWriteConfiguration(dataResponse, error, errorDescription, errorType);
            response.TimeLocated = GeneralHeper.LastTimeStamp(dateTime);
            response.Id = id;
            // errorDescription is passed to the entry as its message and id is stored on the write
            // object; the method always returns true.
            Add(new CommandResponse(group, packageName, requestName, position, response, dateTime, error, errorDescription));

            return true;
        }

        /// <summary>
        /// Agrega una respuesta de tipo información general en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="name"></param>
        /// <param name="position"></param>
        /// <param name="dataResponse"></param>
        /// <returns></returns>
        internal bool AddResponseDataGeneralInfo(DefinitionGroup group, string packageName, string name, int? position, List<Object> dataResponse, DateTime dateTime, bool error)
        {
            // Matched by group and position, like the state adders, so the name argument only
            // labels a new entry.
            var resp = this.Where(x => x.Group == group).Where(x => x.Position == position).FirstOrDefault();

            if (error)
            {
                if (resp == null)
                {
                    CommandResponseGeneralInfo response = new CommandResponseGeneralInfo(dataResponse, error);
                    // A new error entry takes the second reply item, cast to string, as its
                    // message when there is one; reading Count needs a non-null reply here, while
                    // the update branch below accepts null.
                    if (dataResponse.Count > 1)
                        resp = new CommandResponse(group, packageName, name, position, response, dateTime, error, (string)dataResponse[1]);
                    else
                        resp = new CommandResponse(group, packageName, name, position, response, dateTime, error);
                    Add(resp);
                }
                else
                {
                    // An existing entry on error keeps its general info object, is marked failed
                    // with the second item as message, and has Update called with null instead of
                    // the reply.
                    resp.Error = true;
                    if (dataResponse != null)
                    {
                        if (dataResponse.Count > 1) resp.MessageError = (string)dataResponse[1];
                        else resp.MessageError = null;
                    }
                    else
                        resp.MessageError = null;

                    resp.DataGeneralInfo.Update(null);
                }
            }
            else
            {
                if (resp == null)
                {
                    CommandResponseGeneralInfo response = new CommandResponseGeneralInfo(dataResponse, error);
                    resp = new CommandResponse(group, packageName, name, position, response, dateTime, error);
                    Add(resp);
                }
                else
                {
                    // A good reply clears the error and message, then passes the full reply to
                    // DataGeneralInfo.Update.
                    resp.Error = false;
                    resp.MessageError = null;

                    resp.DataGeneralInfo.Update(dataResponse);
                }
            }

            // Returns DataGeneralInfo.IsChange from the new or updated entry; an entry already at
            // this group and position must hold a DataGeneralInfo, since it is used without a
            // check.
            return resp.DataGeneralInfo.IsChange;
        }
        /// <summary>
        /// Agrega una respuesta de tipo información general (alias) en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="name"></param>
        /// <param name="position"></param>
        /// <param name="dataResponse"></param>
        /// <returns></returns>
        internal bool AddResponseDataGeneralInfoAlias(DefinitionGroup group, string packageName, string name, int? position, List<Object> dataResponse, DateTime dateTime, bool error)
        {
            // Follows the same steps as AddResponseDataGeneralInfo, matching by group and position
            // and keeping the reply in a CommandResponseGeneralInfo, so both methods reach the
            // same entry when called with the same group and position.
            var resp = this.Where(x => x.Group == group).Where(x => x.Position == position).FirstOrDefault();

            if (error)
            {
                if (resp == null)
                {
                    CommandResponseGeneralInfo response = new CommandResponseGeneralInfo(dataResponse, error);

                    if (dataResponse.Count > 1)
                        resp = new CommandResponse(group, packageName, name, position, response, dateTime, error, (string)dataResponse[1]);
                    else
                        resp = new CommandResponse(group, packageName, name, position, response, dateTime, error);

                    Add(resp);
                }
                else
                {
                    resp.Error = true;

                    if (dataResponse != null)
                    {
                        if (dataResponse.Count > 1) resp.MessageError = (string)dataResponse[1];
                        else resp.MessageError = null;
                    }
                    else
                        resp.MessageError = null;

                    resp.DataGeneralInfo.Update(null);
                }
            }
            else
            {
                if (resp == null)
                {
                    CommandResponseGeneralInfo response = new CommandResponseGeneralInfo(dataResponse, error);
                    resp = new CommandResponse(group, packageName, name, position, response, dateTime, error);
                    Add(resp);
                }
                else
                {
                    resp.Error = false;
                    resp.MessageError = null;

                    resp.DataGeneralInfo.Update(dataResponse);
                }
            }

            return resp.DataGeneralInfo.IsChange;
        }

        /// <summary>
        /// Agrega una respuesta de tipo identifier en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="name"></param>
        /// <param name="position"></param>
        /// <param name="dataResponse"></param>
        /// <returns></returns>
        internal bool AddResponseDataIdentifier(DefinitionGroup group, string packageName, string name, int? position, List<Object> dataResponse, DateTime dateTime, bool error)
        {
            // Same create-or-update pattern as the general info adder, keeping the reply in a
            // CommandResponseIdentifier and returning its IsChange.
            var resp = this.Where(x => x.Group == group).Where(x => x.Position == position).FirstOrDefault();

            if (error)
            {
                if (resp == null)
                {
                    CommandResponseIdentifier response = new CommandResponseIdentifier(dataResponse, error);

                    // The second reply item, when present, is cast to string for the message, so a
                    // non-string item there throws InvalidCastException.
                    if (dataResponse.Count > 1)
                        resp = new CommandResponse(group, packageName, name, position, response, dateTime, error, (string)dataResponse[1]);
                    else
                        resp = new CommandResponse(group, packageName, name, position, response, dateTime, error);
                    Add(resp);
                }
                else
                {
                    resp.Error = true;
                    if (dataResponse != null)
                    {
                        if (dataResponse.Count > 1) resp.MessageError = (string)dataResponse[1];
                        else resp.MessageError = null;
                    }
                    else
                        resp.MessageError = null;

                    resp.DataIdentifier.Update(null);
                }
            }
            else
            {
                if (resp == null)
                {
                    CommandResponseIdentifier response = new CommandResponseIdentifier(dataResponse, error);
                    resp = new CommandResponse(group, packageName, name, position, response, dateTime, error);
                    Add(resp);
                }
                else
                {
                    resp.Error = false;
                    resp.MessageError = null;

                    resp.DataIdentifier.Update(dataResponse);
                }
            }

            return resp.DataIdentifier.IsChange;
        }

        /// <summary>
        /// Agrega una respuesta de tipo serie en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="name"></param>
        /// <param name="position"></param>
        /// <param name="dataResponse"></param>
        /// <returns></returns>
        internal bool AddResponseDataSerial(DefinitionGroup group, string packageName, string name, int? position, List<Object> dataResponse, DateTime dateTime, bool error)
        {
            // Same pattern again with a CommandResponseSerial; an entry already at this group and
            // position must hold a DataSerial, since it is updated without a check.
            var resp = this.Where(x => x.Group == group).Where(x => x.Position == position).FirstOrDefault();

            if (error)
            {
                if (resp == null)
                {
                    CommandResponseSerial response = new CommandResponseSerial(dataResponse, error);

                    if (dataResponse.Count > 1)
                        resp = new CommandResponse(group, packageName, name, position, response, dateTime, error, (string)dataResponse[1]);
                    else
                        resp = new CommandResponse(group, packageName, name, position, response, dateTime, error);
                    Add(resp);
                }
                else
                {
                    resp.Error = true;
                    if (dataResponse != null)
                    {
                        if (dataResponse.Count > 1) resp.MessageError = (string)dataResponse[1];
                        else resp.MessageError = null;
                    }
                    else
                        resp.MessageError = null;

                    resp.DataSerial.Update(null);
                }
            }
            else
            {
                if (resp == null)
                {
                    CommandResponseSerial response = new CommandResponseSerial(dataResponse, error);
                    resp = new CommandResponse(group, packageName, name, position, response, dateTime, error);
                    Add(resp);
                }
                else
                {
                    resp.Error = false;
                    resp.MessageError = null;

                    resp.DataSerial.Update(dataResponse);
                }
            }

            return resp.DataSerial.IsChange;
        }

        /// <summary>
        /// Agrega una respuesta de tipo estado en un grupo.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="name"></param>
        /// <param name="position"></param>
        /// <param name="dataResponse"></param>
        internal bool AddResponseDataState(DefinitionGroup group, string packageName, string name, int? position, List<Object> dataResponse, DateTime dateTime, int id, bool error, string errorDescription, AgentModbusErrorType errorType, string nameTranslated = null)
        {
            // Matched by group and position; AddResponseDataStateGroup passes each state's own
            // Position, so each state keeps its own entry.
            var resp = this.Where(x => x.Group == group).Where(x => x.Position == position).FirstOrDefault();

            if (error)
            {
                if (resp == null)
                {
                    CommandResponseState response = new CommandResponseState(dataResponse, error, id, errorDescription, errorType);

                    // nameTranslated is stored only on a new error entry that has a message item,
                    // or on a new good entry; a new error entry without a message gets null for
                    // both message and translated name.
                    if (dataResponse.Count > 1)
                        resp = new CommandResponse(group, packageName, name, position, response, dateTime, error, (string)dataResponse[1], nameTranslated);
                    else
                        resp = new CommandResponse(group, packageName, name, position, response, dateTime, error, null, null);
                    Add(resp);
                }
                else
                {
                    // On error an existing entry is marked failed, its message comes from the
                    // second item when there is one, and its DataState takes the error description
                    // and type before Update is called with null.
                    resp.Error = true;

                    if (dataResponse != null)
                    {
                        if (dataResponse.Count > 1) 
                            resp.MessageError = (string)dataResponse[1];
                        else 
                            resp.MessageError = null;
                    }
                    else
                        resp.MessageError = null;

                    resp.DataState.ErrorDescription = errorDescription;
                    resp.DataState.ErrorType = errorType;
                    resp.DataState.Update(null);
                }
            }
            else
            {
                if (resp == null)
                {
                    CommandResponseState response = new CommandResponseState(dataResponse, error, id, errorDescription, errorType);
                    resp = new CommandResponse(group, packageName, name, position, response, dateTime, error, null, nameTranslated);
                    Add(resp);
                }
                else
                {
                    // A good reply clears the entry's error and message and the DataState error
                    // details, resetting the type to NONE, before Update receives the reply, so a
                    // recovered state loses its earlier failure.
                    resp.Error = false;
                    resp.MessageError = null;
                    resp.DataState.ErrorDescription = null;
                    resp.DataState.ErrorType = AgentModbusErrorType.NONE;
                    resp.DataState.Update(dataResponse);
                }
            }

            // Returns DataState.IsChange, which AddResponseDataStateGroup combines over the states
            // of a group.
            return resp.DataState.IsChange;
        }

        /// <summary>
        /// Agrega las respuestas de tipo estado de un grupo de estados.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="packageName"></param>
        /// <param name="name"></param>
        /// <param name="position"></param>
        /// <param name="dataResponse"></param>
        internal bool AddResponseDataStateGroup(DefinitionGroup group, string packageName, string name, int? position, List<Object> dataResponse, DateTime dateTime, int id, EquipmentData equipmentData, bool error, string errorDescription, AgentModbusErrorType errorType)
        {
            bool update_Ok = false;
            // The state group with this id must exist in equipmentData; FirstOrDefault returns
            // null otherwise and reading States throws.
            StateGroup stateGroup = equipmentData.StatesGroup.Where(x => x.Id == id).FirstOrDefault();

            // lst holds the states used in the group sorted by ModbusAdress, and reply items are
            // matched to it by index: used states at addresses 40, 10 and 25 take items 0, 1 and 2
            // in the order 10, 25, 40.
            List<State> lst = stateGroup.States.Where(x => x.UseInGroup).OrderBy(x => x.ModbusAdress).ToList();

            if (!error)
            {
                int j = 0;
                // The loop bound recounts the used states on each pass and equals lst.Count; the
                // reply must have at least that many items or dataResponse[j] throws.
                for (int i = 0; i < stateGroup.States.Where(x => x.UseInGroup).ToList().Count; i++)
                {
                    short adress = lst[i].ModbusAdress;
                    // The state is looked up again in equipmentData.States by both address and id;
                    // when none is found it is skipped, but j still advances so later items stay
                    // aligned with lst.
                    State state = equipmentData.States.Where(x => x.ModbusAdress == adress).Where(x => x.Id == lst[i].Id).FirstOrDefault();
                    if (state != null)
                    {
                        List<object> data = new List<object>();
                        data.Add(dataResponse[j]);
                        // Each state gets a one-item reply and is matched by its own Position;
                        // update_Ok becomes true if any single state reports a change.
                        if (AddResponseDataState(group, packageName, state.Name, state.Position, data, dateTime, state.Id, error, errorDescription, errorType,state.NameTranlated))
                            update_Ok = true;
                    }
                    j++;
                }
            }
            else
            {
                // On error, the states are filled only when the reply is longer than the list of
                // states used in the group. The last item is then passed to each state as its error message.
                if (dataResponse.Count > lst.Count)
                {
                    int j = 0;
                    for (int i = 0; i < lst.Count; i++)
                    {
                        short adress = lst[i].ModbusAdress;
                        State state = equipmentData.States.Where(x => x.ModbusAdress == adress).Where(x => x.Id == lst[i].Id).FirstOrDefault();
                        if (state != null)
                        {
                            List<object> data = new List<object>();
                            data.Add(dataResponse[j]);
                            // The second item is the last reply item, which AddResponseDataState
                            // casts to string as the message; with three states and four items,
                            // each state gets its own item plus item 3.
                            data.Add(dataResponse[dataResponse.Count() - 1]);
                            // The return value is ignored here, so the error path returns false;
                            // an error reply not longer than lst also returns false and leaves
                            // every state untouched.
                            AddResponseDataState(group, packageName, state.Name, state.Position, data, dateTime, state.Id, error, errorDescription, errorType,state.NameTranlated);
                        }
                        j++;
                    }
                }
            }

            return update_Ok;
        }
    }
}
