/*
 * Keeps a list of command responses keyed by group and position. An entry is created the first
 * time a button, maneuver, measure, counter or date-time value arrives, and is updated in place
 * after that. Each single-value method returns the change flag of the entry's typed payload, so
 * callers can tell whether anything new arrived. The group methods resolve a measure or counter
 * group from EquipmentData, cut the response into one value per member and pass each slice to the
 * matching single-value method. Event methods never merge: every call appends entries, and the G
 * variant walks fixed 13-element records until it reaches a terminator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Infrastructure.Hardware;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;

namespace Dalnonia.SICom.App.Engine.Dto
{
    public partial class CommandResponses : List<CommandResponse>
    {
        /// <summary>
        /// Añade un botón a la lista de respuestas
        /// </summary>
        internal bool AddResponseDataButton(
            DefinitionGroup group,
            string packageName,
            string name,
            int? position,
            List<object> dataResponse,
            DateTime dateTime,
            int? decimals,
            string unit,
            bool error,
            string errorDescription,
            AgentModbusErrorType errorType,
            string nameTranslated = null)
        {
            // Matches on group and position together, and position is nullable, so a null position
            // matches an existing null-position entry. These Add methods append only when no match
            // exists, so each of them keeps one entry per pair and FirstOrDefault finds it.
            CommandResponse commandResponse = this.Where(x => x.Group == group).Where(x => x.Position == position).FirstOrDefault();

            // On error the response list carries no usable value; element 1, when present, is read
            // as the error message. The payload is not fed new data.
            if (error)
            {
                if (commandResponse == null)
                {
                    var data = new CommandResponseButton(dataResponse, error, errorDescription, errorType);
                    // A second element becomes MessageError and must be a boxed string, or the
                    // cast throws. Example: [code, "timeout"] gives MessageError "timeout", while
                    // a single-element list leaves it null.
                    if (dataResponse.Count > 1)
                    {
                        commandResponse = new CommandResponse(group, packageName, name, position, data, dateTime, error, (String)dataResponse[1], nameTranslated);
                    }
                    else
                    {
                        commandResponse = new CommandResponse(group, packageName, name, position, data, dateTime, error, null, nameTranslated);
                    }

                    this.Add(commandResponse);
                }
                else
                {
                    commandResponse.Error = error;
                    // Updating an existing entry tolerates a null list and then clears
                    // MessageError. It also clears the message when only one element is present,
                    // so a stale message from an earlier failure is never kept.
                    if (dataResponse != null && dataResponse.Count > 1)
                    {
                        commandResponse.MessageError = (String)dataResponse[1];
                    }
                    else
                    {
                        commandResponse.MessageError = null;
                    }
                    // For buttons only ErrorType is refreshed here; ErrorDescription on the
                    // payload is left as it was. Update receives null rather than the response, so
                    // no new values are passed to the payload.
                    commandResponse.DataButton.ErrorType = errorType;
                    commandResponse.DataButton.Update(null);
                }
            }
            else
            {
                // Success path: a new entry is built from the raw response. An existing entry gets
                // the values through Update after its error state is cleared.
                if (commandResponse == null)
                {
                    var data = new CommandResponseButton(dataResponse, error, errorDescription, errorType);
                    commandResponse = new CommandResponse(group, packageName, name, position, data, dateTime, error, null, nameTranslated);
                    this.Add(commandResponse);
                }
                else
                {
                    commandResponse.Error = error;
                    commandResponse.MessageError = null;
                    // Resetting to General drops the error kind left by any earlier failed read,
                    // so a recovered button no longer reports its old error type.
                    commandResponse.DataButton.ErrorType = AgentModbusErrorType.General;
                    commandResponse.DataButton.Update(dataResponse);
                }
            }


            // Returns the payload's IsChange after this call, so the result reflects either the
            // new entry or the Update just made on it.
            return commandResponse.DataButton.IsChange;
        }

        /// <summary>
        /// Añade una maniobra a la lista de respuestas
        /// </summary>
        internal bool AddResponseDataManeuver(
            DefinitionGroup group,
            string packageName,
            string name,
            int? position,
            List<object> dataResponse,
            DateTime dateTime,
            int? decimals,
            string unit,
            bool error,
            string errorDescription,
            AgentModbusErrorType errorType,
            string nameTranslated = null)
        {
            // Same create-or-update flow as for buttons, keyed by group and position, but the
            // payload is a maneuver.
            CommandResponse commandResponse = this.Where(x => x.Group == group).Where(x => x.Position == position).FirstOrDefault();

            if (error)
            {
                if (commandResponse == null)
                {
                    var data = new CommandResponseManeuver(dataResponse, error, errorDescription, errorType);
                    if (dataResponse.Count > 1)
                    {
                        commandResponse = new CommandResponse(group, packageName, name, position, data, dateTime, error, (String)dataResponse[1], nameTranslated);
                    }
                    else
                    {
                        commandResponse = new CommandResponse(group, packageName, name, position, data, dateTime, error, null, nameTranslated);
                    }

                    this.Add(commandResponse);
                }
                else
                {
                    commandResponse.Error = error;
                    if (dataResponse != null && dataResponse.Count > 1)
                    {
                        commandResponse.MessageError = (String)dataResponse[1];
                    }
                    else
                    {
                        commandResponse.MessageError = null;
                    }
                    commandResponse.DataManeuver.ErrorType = errorType;
                    commandResponse.DataManeuver.Update(null);
                }
            }
            else
            {
                if (commandResponse == null)
                {
                    var data = new CommandResponseManeuver(dataResponse, error, errorDescription, errorType);
                    commandResponse = new CommandResponse(group, packageName, name, position, data, dateTime, error, null, nameTranslated);
                    this.Add(commandResponse);
                }
                else
                {                    
                    commandResponse.Error = error;
                    commandResponse.MessageError = null;
                    commandResponse.DataManeuver.ErrorType = AgentModbusErrorType.General;
                    commandResponse.DataManeuver.Update(dataResponse);
                }
            }

            // The maneuver payload's IsChange is what callers use to tell whether this read
            // altered the stored maneuver.
            return commandResponse.DataManeuver.IsChange;
        }

        /// <summary>
        /// Añade una medida a la lista de respuestas
        /// </summary>
        internal bool AddResponseDataMeasure(
            DefinitionGroup group,
            string packageName,
            string name,
            int? position,
            List<object> dataResponse,
            DateTime dateTime,
            int? decimals,
            string unit,
            bool error,
            string errorDescription,
            AgentModbusErrorType errorType,
            string nameTranslated = null)
        {
            CommandResponse commandResponse = this.Where(x => x.Group == group).Where(x => x.Position == position).FirstOrDefault();

            if (error)
            {
                if (commandResponse == null)
                {
                    var data = new CommandResponseMeasure(dataResponse, error, errorDescription, errorType);
                    // Unit and Decimals are set only when the entry is first created. Later
                    // updates on this entry never change them, even if different values are
                    // passed.
                    data.Unit = unit;
                    data.Decimals = decimals;

                    if (dataResponse.Count > 1)
                    {
                        commandResponse = new CommandResponse(group, packageName, name, position, data, dateTime, error, (String)dataResponse[1], nameTranslated);
                    }
                    else
                    {
                        commandResponse = new CommandResponse(group, packageName, name, position, data, dateTime, error, null, nameTranslated);
                    }

                    this.Add(commandResponse);
                }
                else
                {
                    commandResponse.Error = error;
                    if (dataResponse != null && dataResponse.Count > 1)
                    {
                        commandResponse.MessageError = (String)dataResponse[1];
                    }
                    else
                    {
                        commandResponse.MessageError = null;
                    }
                    // Unlike buttons and maneuvers, the error path for measures also refreshes the
                    // payload's ErrorDescription alongside ErrorType.
                    commandResponse.DataMeasure.ErrorDescription = errorDescription;
                    commandResponse.DataMeasure.ErrorType = errorType;
                    commandResponse.DataMeasure.Update(null);
                }
            }
            else
            {
                if (commandResponse == null)
                {
                    var data = new CommandResponseMeasure(dataResponse, error, errorDescription, errorType);
                    data.Unit = unit;
                    data.Decimals = decimals;

                    commandResponse = new CommandResponse(group, packageName, name, position, data, dateTime, error, null, nameTranslated);
                    this.Add(commandResponse);
                }
                else
                {                    
                    commandResponse.Error = error;
                    commandResponse.MessageError = null;
                    // A successful read clears the error description, error type and message, so
                    // no error text from an earlier failure is shown next to fresh data.
                    commandResponse.DataMeasure.ErrorDescription = null;
                    commandResponse.DataMeasure.ErrorType = AgentModbusErrorType.General;
                    commandResponse.DataMeasure.Update(dataResponse);
                }
            }

            // This result is what the measure group method collects to decide whether any member
            // changed.
            return commandResponse.DataMeasure.IsChange;
        }

        /// <summary>
        /// Añade un grupo de medidas a la lista de respuestas
        /// </summary>
        internal bool AddResponseDataMeasureGroup(
            DefinitionGroup group,
            string packageName,
            string name,
            int? position,
            List<object> dataResponse,
            DateTime dateTime,
            Int32 id,
            EquipmentData equipmentData,
            bool error,
            string errorDescription,
            AgentModbusErrorType errorType)
        {
            bool resultOk = false;

            // Precondition: id must name an existing group in MeasuresGroup, because the next line
            // uses the result without a null check.
            MeasureGroup measureGroup = equipmentData.MeasuresGroup.Where(x => x.Id == id).FirstOrDefault();
            // Members are sorted by Modbus address, and this order matches the order of the values
            // in dataResponse. Example: addresses 14, 10, 12 become 10, 12, 14, which map to
            // dataResponse[0], [1] and [2].
            List<Measure> measures = measureGroup.Measures.Where(x => x.UseInGroup).OrderBy(x => x.ModbusAdress).ToList();

            if (error == false)
            {
                int i = 0;
                // The bound recounts the UseInGroup members on each pass. That count equals
                // measures.Count, so j walks the sorted list while i advances in step and picks
                // the value at the same position.
                for (int j = 0; j < measureGroup.Measures.Where(x => x.UseInGroup).ToList().Count; j++)
                {
                    Int16 adress = measures[j].ModbusAdress;
                    // Matching both address and id tells apart measures that share an address. It
                    // returns the equipment-level Measure, whose name, position, decimals and unit
                    // are used.
                    Measure measure = equipmentData.Measures.Where(x => x.ModbusAdress == adress).Where(x => x.Id == measures[j].Id).FirstOrDefault();
                    if (measure != null)
                    {
                        List<Object> values = new List<Object>();
                        values.Add(dataResponse[i]);
                        // Each member gets a single-value list, so the measure method's success
                        // path stores one reading. The translated name uses the culture of
                        // _EquipmentData, not of the equipmentData argument.
                        if (this.AddResponseDataMeasure(group, packageName, measure.Name, measure.Position, values, dateTime, measure.Decimal, measure.MeasureUnit.Unit, error, errorDescription, errorType, measure.MeasureNameTranslated(_EquipmentData.Culture)))
                        {
                            resultOk = true;
                        }
                    }
                    // The index advances even when no measure matched. This keeps later values
                    // aligned with their addresses instead of shifting them down.
                    i = i + 1;
                }
            }
            else
            {
                // The error branch runs only when the response holds one value per member plus a
                // trailing element. Example: three members with [a, b, c, "msg"] give [a, "msg"],
                // [b, "msg"] and [c, "msg"]. With four members nothing is recorded.
                if (dataResponse.Count > measures.Count)
                {
                    int j = 0;
                    for (int i = 0; i < measures.Count; i++)
                    {
                        Int16 adress = measures[i].ModbusAdress;
                        // Here the lookup is by address alone, so the first measure at that
                        // address is used regardless of id.
                        Measure measure = equipmentData.Measures.Where(x => x.ModbusAdress == adress).FirstOrDefault();
                        if (measure != null)
                        {
                            List<Object> values = new List<Object>();
                            values.Add(dataResponse[j]);
                            // Putting the last element at index 1 makes the measure method store
                            // it as MessageError, so it must be a string.
                            values.Add(dataResponse[dataResponse.Count() - 1]);

                            // The result is ignored and no translated name is passed, so error
                            // entries keep a null translation and this branch always returns
                            // false.
                            AddResponseDataMeasure(group, packageName, measure.Name, measure.Position, values, dateTime, measure.Decimal, measure.MeasureUnit.Unit, error, errorDescription, errorType);
                        }

                        j = j + 1;
                    }
                }
            }

            // True only when at least one member's payload reported a change on the success path.
            return resultOk;
            
        }

        /// <summary>
        /// Añade un contador a la lista de respuestas
        /// </summary>
        internal bool AddResponseDataCounter(
            DefinitionGroup group,
            string packageName,
            string name,
            int? position,
            List<object> dataResponse,
            DateTime dateTime,
            int? decimals,
            string unit,
            bool error,
            string errorDescription,
            AgentModbusErrorType errorType,
            string nameTranslated = null)
        {
            // Counters follow the same create-or-update flow as measures, including setting unit
            // and decimals only at creation and keeping ErrorDescription on the payload.
            CommandResponse commandResponse = this.Where(x => x.Group == group).Where(x => x.Position == position).FirstOrDefault();

            if (error)
            {
                if (commandResponse == null)
                {
                    var data = new CommandResponseCounter(dataResponse, error, errorDescription, errorType);
                    data.Unit = unit;
                    data.Decimals = decimals;

                    if (dataResponse.Count > 1)
                    {
                        commandResponse = new CommandResponse(group, packageName, name, position, data, dateTime, error, (String)dataResponse[1], nameTranslated);
                    }
                    else
                    {
                        commandResponse = new CommandResponse(group, packageName, name, position, data, dateTime, error, null, nameTranslated);
                    }

                    this.Add(commandResponse);
                }
                else
                {
                    commandResponse.Error = error;
                    if (dataResponse != null && dataResponse.Count > 1)
                    {
                        commandResponse.MessageError = (String)dataResponse[1];
                    }
                    else
                    {
                        commandResponse.MessageError = null;
                    }
                    // The error description is kept on the counter payload so the failure text
                    // remains available with the entry.
                    commandResponse.DataCounter.ErrorDescription = errorDescription;
                    commandResponse.DataCounter.ErrorType = errorType;
                    commandResponse.DataCounter.Update(null);
                }
            }
            else
            {
                if (commandResponse == null)
                {
                    var data = new CommandResponseCounter(dataResponse, error, errorDescription, errorType);
                    data.Unit = unit;
                    data.Decimals = decimals;

                    commandResponse = new CommandResponse(group, packageName, name, position, data, dateTime, error, null, nameTranslated);
                    this.Add(commandResponse);
                }
                else
                {                    
                    commandResponse.Error = error;
                    commandResponse.MessageError = null;
                    commandResponse.DataCounter.ErrorDescription = null;
                    commandResponse.DataCounter.ErrorType = AgentModbusErrorType.General;
                    commandResponse.DataCounter.Update(dataResponse);
                }
            }

            // The counter group method collects this flag to report whether any counter in the
            // group changed.
            return commandResponse.DataCounter.IsChange;
        }

        /// <summary>
        /// Añade un grupo de contadores a la lista de respuestas
        /// </summary>
        internal bool AddResponseDataCounterGroup(
            DefinitionGroup group,
            string packageName,
            string name,
            int? position,
            List<object> dataResponse,
            DateTime dateTime,
            Int32 id,
            EquipmentData equipmentData,
            bool error,
            string errorDescription,
            AgentModbusErrorType errorType)
        {
            bool resultOk = false;

            CounterGroup counterGroup = equipmentData.CountersGroup.Where(x => x.Id == id).FirstOrDefault();
            // Counter addresses are nullable. OrderBy places null addresses first, but every
            // UseInGroup counter is expected to have one, because the loops below read
            // ModbusAdress.Value.
            List<Counter> counters = counterGroup.Counters.Where(x => x.UseInGroup).OrderBy(x => x.ModbusAdress).ToList();

            if (error == false)
            {
                int i = 0;
                for (int j = 0; j < counterGroup.Counters.Where(x => x.UseInGroup).ToList().Count; j++)
                {
                    Int16 adress = counters[j].ModbusAdress.Value;
                    // Address and id must both match, the same way the measure group does it. The
                    // value at position i in dataResponse belongs to the j-th sorted counter.
                    Counter counter = equipmentData.Counters.Where(x => x.ModbusAdress == adress).Where(x => x.Id == counters[j].Id).FirstOrDefault();
                    if (counter != null)
                    {
                        List<Object> values = new List<Object>();
                        values.Add(dataResponse[i]);

                        if (this.AddResponseDataCounter(group, packageName, counter.Name, counter.Position, values, dateTime, counter.Decimal, counter.CounterUnit.Unit, error, errorDescription, errorType, counter.CounterNameTranslated(_EquipmentData.Culture)) == true)
                        {
                            resultOk = true;
                        }
                    }
                    i = i + 1;
                }
            }
            else
            {
                // Same rule as for measure groups: the response needs one extra trailing element,
                // which each counter receives as its message at index 1.
                if (dataResponse.Count > counters.Count)
                {
                    int j = 0;
                    for (int i = 0; i < counters.Count; i++)
                    {
                        Int16 adress = counters[i].ModbusAdress.Value;
                        Counter counter = equipmentData.Counters.Where(x => x.ModbusAdress == adress).FirstOrDefault();
                        if (counter != null)
                        {
                            List<Object> values = new List<Object>();
                            values.Add(dataResponse[j]);
                            values.Add(dataResponse[dataResponse.Count() - 1]);

                            // Unlike the measure group, error entries here pass the translated
                            // counter name, so new error entries still get a localized label.
                            AddResponseDataCounter(group, packageName, counter.Name, counter.Position, values, dateTime, counter.Decimal, counter.CounterUnit.Unit, error, errorDescription, errorType, counter.CounterNameTranslated(_EquipmentData.Culture));
                        }

                        j = j + 1;
                    }
                }
            }

            // Stays false on the error path, because the results of AddResponseDataCounter are not
            // checked there.
            return resultOk;
    
        }


        /// <summary>
        /// Añade una fecha y hora a la lista de respuestas
        /// </summary>
        internal bool AddResponseDataDateTime(
            DefinitionGroup group,
            string packageName,
            string name,
            int? position,
            List<object> dataResponse,
            DateTime dateTime,
            bool error,
            string errorDescription,
            AgentModbusErrorType errorType)
        {
            // Date-time values use the same keyed create-or-update flow. The CommandResponse
            // constructor is called without a translated name.
            CommandResponse commandResponse = this.Where(x => x.Group == group).Where(x => x.Position == position).FirstOrDefault();

            if (error)
            {
                if (commandResponse == null)
                {
                    var data = new CommandResponseDateTime(dataResponse, error, errorDescription, errorType);

                    if (dataResponse.Count > 1)
                    {
                        commandResponse = new CommandResponse(group, packageName, name, position, data, dateTime, error, (String)dataResponse[1]);
                    }
                    else
                    {
                        commandResponse = new CommandResponse(group, packageName, name, position, data, dateTime, error, null);
                    }

                    this.Add(commandResponse);
                }
                else
                {
                    commandResponse.Error = error;
                    if (dataResponse != null && dataResponse.Count > 1)
                    {
                        commandResponse.MessageError = (String)dataResponse[1];
                    }
                    else
                    {
                        commandResponse.MessageError = null;
                    }
                    commandResponse.DataDateTime.ErrorDescription = errorDescription;
                    commandResponse.DataDateTime.ErrorType = errorType;
                    commandResponse.DataDateTime.Update(null);
                }
            }
            else
            {
                if (commandResponse == null)
                {
                    var data = new CommandResponseDateTime(dataResponse, error, errorDescription, errorType);

                    commandResponse = new CommandResponse(group, packageName, name, position, data, dateTime, error, null);
                    this.Add(commandResponse);
                }
                else
                {                    
                    commandResponse.Error = error;
                    commandResponse.MessageError = null;
                    commandResponse.DataDateTime.ErrorDescription = null;
                    commandResponse.DataDateTime.ErrorType = AgentModbusErrorType.General;
                    // Clearing the error state before Update means a recovered clock read replaces
                    // both the value and any previous error flags.
                    commandResponse.DataDateTime.Update(dataResponse);
                }
            }

            return commandResponse.DataDateTime.IsChange;
        }

        /// <summary>
        /// Añade una medida de eventos a la lista de respuestas
        /// </summary>
        internal void AddResponseDataEventInfo(
            DefinitionGroup group,
            string packageName,
            string name,
            int? position,
            List<object> dataResponse,
            DateTime dateTime)
        {      
            var data = new CommandResponseEventInfo();
            try
            {
                // Parsing goes through ToString, so any boxed number or numeric string is
                // accepted. TryParse leaves 0 for values outside 0 to 65535 or non-numeric text.
                // Example: boxed int 12 gives 12, while "70000" gives 0.
                UInt16 val = 0;
                UInt16.TryParse(dataResponse[0].ToString(), out val);
                data.TotalReadEvents = val;

                val = 0;
                UInt16.TryParse(dataResponse[1].ToString(), out val);
                data.TotalEvents = val;

                // IsCorrect is set only after both counters are read, so any exception on the way
                // leaves it for the catch block to set.
                data.IsCorrect = true;

                // Always appends a new entry and never looks up an existing one, so repeated calls
                // leave several entries for the same group and position. position must have a
                // value.
                this.Add(new CommandResponse(group, packageName, name, position.Value, data, dateTime));
            }
            catch (Exception ex)
            {
                // A list shorter than two elements or a null element ends up here. The entry is
                // still appended with the exception message, so the caller sees the failure as a
                // response.
                data.IsCorrect = false;
                data.ErrorDescription = ex.Message;

                this.Add(new CommandResponse(group, packageName, name, position.Value, data, dateTime));
            }            
        }

        /// <summary>
        /// Añade una medida de un evento a la lista de respuestas
        /// </summary>
        internal void AddResponseDataEvent(
            DefinitionGroup group,
            string packageName,
            string name,
            int? position,
            List<object> dataResponse,
            DateTime dateTime)
        {
            var data = new CommandResponseEvent();
            try
            {
                // These are unboxing casts and need the exact boxed type. A boxed int in element 0
                // throws InvalidCastException, which the catch block turns into an error entry.
                data.Antique = (UInt16)dataResponse[0];
                data.Criterion = (UInt16)dataResponse[1];
                data.EventId = (UInt16)dataResponse[2];
                data.EventValue = (UInt16)dataResponse[3];
                // Element 4 holds either a float or a boxed Int16. Only one of DataFloat and
                // DataShort is filled for each event.
                if (dataResponse[4] is float)
                {
                    data.DataFloat = (Single)dataResponse[4];
                }
                else
                {
                    data.DataShort = (Int16)dataResponse[4];
                }
                // Layout: element 5 is the year as UInt16, elements 6 to 10 are month, day, hour,
                // minute and second as bytes, and element 12 is milliseconds as UInt16. Element 11
                // is not read. Month 13 or milliseconds of 1000 make the DateTime constructor
                // throw, and that is caught below.
                data.EventDateTime =
                    new DateTime((UInt16)dataResponse[5], (byte)dataResponse[6], (byte)dataResponse[7], (byte)dataResponse[8], (byte)dataResponse[9], (byte)dataResponse[10], (UInt16)dataResponse[12]);
                // Builds the display text from a culture-dependent short date plus zero-padded
                // time parts. Example: hour 9, minute 5, second 7 and millisecond 42 give the
                // date, SeparatorDateTime, "09", "05" and "07" joined by SeparatorItemTime, then
                // ".042".
                data.EventDataTimeCulture =
                    data.EventDateTime.ToShortDateString() + General.SeparatorDateTime +
                        data.EventDateTime.Hour.ToString().PadLeft(2, '0') + General.SeparatorItemTime +
                        data.EventDateTime.Minute.ToString().PadLeft(2, '0') + General.SeparatorItemTime +
                        data.EventDateTime.Second.ToString().PadLeft(2, '0') + "." +
                        data.EventDateTime.Millisecond.ToString().PadLeft(3, '0');

                data.IsCorrect = true;

                // Like the event info method, every call appends a new entry rather than updating
                // an existing one.
                this.Add(new CommandResponse(group, packageName, name, position.Value, data, dateTime));
            }
            catch (Exception ex)
            {
                data.IsCorrect = false;
                data.ErrorDescription = ex.Message;

                this.Add(new CommandResponse(group, packageName, name, position.Value, data, dateTime));
            }
        }

        /// <summary>
        /// Añade una medida de una lista de eventos tipo ge a la lista de respuestas
        /// </summary>
        internal void AddResponseDataEventG(
           DefinitionGroup group,
           string packageName,
           string name,
           int? position,
           List<object> dataResponse,
           DateTime dateTime)
        {
            // Process detail
            int index = 0;
            // Each call handles one record and returns where the next record starts. The loop ends
            // when the detail method returns a negative index, so every record in the list becomes
            // its own entry.
            while (index >= 0)
            {
                index = AddResponseDataEventDetailG(
                        group,
                        packageName,
                        name,
                        position,
                        dataResponse,
                        dateTime,
                        index
                );
            }

        }

        /// <summary>
        /// Añade una medida de una lista de eventos tipo j a la lista de respuestas
        /// </summary>
        internal void AddResponseDataEventJ(
           DefinitionGroup group,
           string packageName,
           string name,
           int? position,
           List<object> dataResponse,
           DateTime dateTime)
        {
            // Process detail
            int index = 0;
            // Same driving loop as the G variant. It keeps calling AddResponseDataEventDetailJ
            // until that method returns a negative index.
            while (index >= 0)
            {
                index = AddResponseDataEventDetailJ(
                        group,
                        packageName,
                        name,
                        position,
                        dataResponse,
                        dateTime,
                        index
                );
            }

        }

        /// <summary>
        /// Añade una medida de un detalle de evento a la lista de respuestas
        /// </summary>
        internal int AddResponseDataEventDetailG(
           DefinitionGroup group,
           string packageName,
           string name,
           int? position,
           List<object> dataResponse,
           DateTime dateTime,
           int index)
        {
            // Every branch below overwrites this starting value: it becomes the next record's
            // index or -1.
            int nextIndex = index; 

            // Stops at the end of the list or at a record whose first element (Antique) is 0, so a
            // zero marks the end of the list. The && skips the read past the end, but this first
            // element must be a boxed UInt16, because the cast sits outside the try.
            if (dataResponse.Count() > index && (UInt16)dataResponse[index] != 0)
            {
                var data = new CommandResponseEvent();
                try
                {
                    // Field offsets match the single-event layout, shifted by index, so the record
                    // at index 13 reads its year from element 18.
                    data.Antique = (UInt16)dataResponse[index];
                    data.Criterion = (UInt16)dataResponse[index + 1];
                    data.EventId = (UInt16)dataResponse[index + 2];
                    data.EventValue = (UInt16)dataResponse[index + 3];
                    if (dataResponse[index + 4] is float)
                    {
                        data.DataFloat = (Single)dataResponse[index + 4];
                    }
                    else
                    {
                        data.DataShort = (Int16)dataResponse[index + 4];
                    }
                    // An impossible date or time in this record throws here. The catch block then
                    // records the record as an error entry without stopping the walk.
                    data.EventDateTime =
                            new DateTime((UInt16)dataResponse[index + 5], (byte)dataResponse[index + 6], (byte)dataResponse[index + 7], (byte)dataResponse[index + 8], (byte)dataResponse[index + 9], (byte)dataResponse[index + 10], (UInt16)dataResponse[index + 12]);
                    data.EventDataTimeCulture =
                        data.EventDateTime.ToShortDateString() + General.SeparatorDateTime +
                            data.EventDateTime.Hour.ToString().PadLeft(2, '0') + General.SeparatorItemTime +
                            data.EventDateTime.Minute.ToString().PadLeft(2, '0') + General.SeparatorItemTime +
                            data.EventDateTime.Second.ToString().PadLeft(2, '0') + "." +
                            data.EventDateTime.Millisecond.ToString().PadLeft(3, '0');

                    data.IsCorrect = true;

                    this.Add(new CommandResponse(group, packageName, name, position.Value, data, dateTime));

                    // Each record spans 13 elements, from index to index + 12.
                    nextIndex = index + 13;
                }
                catch (Exception ex)
                {
                    data.IsCorrect = false;
                    data.ErrorDescription = ex.Message;

                    this.Add(new CommandResponse(group, packageName, name, position.Value, data, dateTime));

                    // Advancing by 13 on failure keeps a bad record from stalling the loop.
                    // Example: 20 elements, with a record at 0 that is good, gives 13. The record
                    // at 13 fails when it reads element 20, is added as an error entry and gives
                    // 26. Since 20 is not greater than 26, the next call returns -1.
                    nextIndex = index + 13;
                }

            }
            else
            {
                // -1 is the only negative value returned, and it tells the driving loop in
                // AddResponseDataEventG to stop.
                nextIndex = -1;
            }

            return nextIndex;
        }
    }
}
