/*
 * Converts lists of values already decoded from a device reply into typed fault, fault-count and
 * event records. Each record is wrapped in a CommandResponse carrying the caller's group, package
 * name, name, position and timestamp, then appended to this list. Every method reads fixed slots
 * by position and unboxes each one to an exact type, so a slot holding another boxed type, a
 * missing slot or an impossible date field raises an exception. Inside each method's try block
 * such exceptions become a record with IsCorrect false and the exception message, and that record
 * is appended too, so a parse failure still leaves one entry behind. AddResponseDataFaultG and
 * AddResponseDataNumberFaultG also demand an exact list length and report a mismatch through
 * General.Error_NDRA with the actual count, while AddResponseDataEventDetailJ alone reads at a
 * caller-given offset and returns where the next 13-slot record starts, or -1.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Dalnonia.SICom.Infrastructure.Resources;

namespace Dalnonia.SICom.App.Engine.Dto
{
    public partial class CommandResponses : List<CommandResponse>
    {
        /// <summary>
        /// Reads one event record of 13 slots starting at index and returns index + 13, or -1 when
        /// there is nothing to read at index. The position argument must hold a value, because both
        /// the success and the error path read position.Value. index must also be zero or more: a
        /// negative index passes the length test and then fails in the list indexer before the try
        /// block starts, so the exception leaves the method.
        /// </summary>
        internal int AddResponseDataEventDetailJ(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime, int index)
        {
            // Number of slots one record occupies, from index + 0 through index + 12. It is also
            // the stride by which the returned offset advances, so changing the record layout
            // means changing this value together with the offsets read below.
            const int Size = 13;
            int posIndex;
            // A record exists only when index is inside the list and its first slot, read as
            // Antique, is non-zero; a zero there ends the sequence without adding anything. This
            // cast runs before the try block, so if the slot at index is not a boxed ushort the
            // exception leaves the method and no entry is appended. Count() on a List<T> resolves
            // to its Count property, so the test is a plain length check.
            if (dataResponse.Count() > index && (ushort)dataResponse[index] != 0)
            {
                // Created before the try so the catch block can still mark and append this same
                // instance, keeping whatever properties were set before a failure.
                var commandResponseEvent = new CommandResponseEvent();
                try
                {
                    // Every slot below is read relative to index, so with index 26 the criterion
                    // comes from slot 27, the event id from slot 28 and the event value from slot
                    // 29.
                    commandResponseEvent.Antique = (ushort)dataResponse[index + 0];
                    commandResponseEvent.Criterion = (ushort)dataResponse[index + 1];
                    commandResponseEvent.EventId = (ushort)dataResponse[index + 2];
                    commandResponseEvent.EventValue = (ushort)dataResponse[index + 3];
                    // The data slot may be a boxed float or a boxed short; only the matching
                    // property is set and the other keeps its default. A boxed ushort or int here
                    // fails the short unboxing with InvalidCastException, which the catch turns
                    // into an entry with IsCorrect false.
                    if (dataResponse[index + 4] is float)
                        commandResponseEvent.DataFloat = (float)dataResponse[index + 4];
                    else
                        commandResponseEvent.DataShort = (short)dataResponse[index + 4];

                    // Year comes from a ushort, month through second from bytes and milliseconds
                    // from a ushort at offset 12; offset 11 is not read. The DateTime constructor
                    // throws ArgumentOutOfRangeException for any field outside its range, such as
                    // month 0, hour 24 or milliseconds 1000, and that exception also lands in the
                    // catch.
                    commandResponseEvent.EventDateTime = new DateTime((ushort)dataResponse[index + 5],
                                                                      (byte)dataResponse[index + 6],
                                                                      (byte)dataResponse[index + 7],
                                                                      (byte)dataResponse[index + 8],
                                                                      (byte)dataResponse[index + 9],
                                                                      (byte)dataResponse[index + 10],
                                                                      (ushort)dataResponse[index + 12]);

                    // Builds the display text from the current culture's short date followed by
                    // General's separators, with hour, minute and second padded to two digits and
                    // milliseconds to three. For 9:05:04 and 7 ms the time part reads 09, 05 and
                    // 04 joined by General.SeparatorItemTime, then ".007".
                    commandResponseEvent.EventDataTimeCulture = commandResponseEvent.EventDateTime.ToShortDateString() +
                                                       General.SeparatorDateTime +
                                                       commandResponseEvent.EventDateTime.Hour.ToString().PadLeft(2, '0') +
                                                       General.SeparatorItemTime +
                                                       commandResponseEvent.EventDateTime.Minute.ToString().PadLeft(2, '0') +
                                                       General.SeparatorItemTime +
                                                       commandResponseEvent.EventDateTime.Second.ToString().PadLeft(2, '0') +
                                                       "." +
                                                       commandResponseEvent.EventDateTime.Millisecond.ToString().PadLeft(3, '0');

                    // IsCorrect is set only after every slot has been read and converted, so a
                    // true value means no cast, index or date error occurred for this record.
                    commandResponseEvent.IsCorrect = true;
                    // dateTime is the caller's timestamp for the response as a whole and stays
                    // separate from the EventDateTime parsed out of the slots.
                    Add(new CommandResponse(group, packageName, name, position.Value, commandResponseEvent, dateTime));
                    // With index 0 the record covers slots 0 to 12 and the method returns 13; the
                    // next call at 13 covers slots 13 to 25 and returns 26.
                    posIndex = index + Size;

                }
                catch (Exception e)
                {
                    // Properties assigned before the failing slot keep their parsed values, so an
                    // error entry can still carry Antique and EventId while EventDateTime stays at
                    // its default.
                    commandResponseEvent.IsCorrect = false;
                    commandResponseEvent.ErrorDescription = e.Message;
                    Add(new CommandResponse(group, packageName, name, position.Value, commandResponseEvent, dateTime));
                    // The offset still advances by Size after a failure, so one malformed record
                    // does not block the records after it. If the list ends partway through a
                    // record, the error entry is added here and a call at the returned offset
                    // finds it past the end and returns -1.
                    posIndex = index + Size;
                }

            }
            else posIndex = -1;
            // Either the start of the next record or -1; a result of -1 means this call added no
            // entry.
            return posIndex;
        }

        /// <summary>
        /// Reads a fault record whose layout depends on the boxed type in slot 6: a byte there
        /// selects a layout with a frequency slot, anything else a layout without one, which shifts
        /// every later slot down by one. No length check is made; a short list surfaces as an
        /// ArgumentOutOfRangeException caught below. The byte layout reads through slot 19 and the
        /// other through slot 18.
        /// </summary>
        internal void AddResponseDataFault(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime)
        {
            // Created outside the try so the error path can fill in and append the same object
            // instead of a blank one.
            var commandResponseFault = new CommandResponseFault();
            try
            {
                // In this method the six channel and cycle counters must be boxed bytes. The F, G,
                // H and J methods read the same positions as ushort, so a value of the wrong width
                // fails the unboxing and produces an error entry.
                commandResponseFault.AnalogChannels = (byte)dataResponse[0];
                commandResponseFault.DigialChannels = (byte)dataResponse[1];
                commandResponseFault.FaultCycles = (byte)dataResponse[2];
                commandResponseFault.TotalCycles = (byte)dataResponse[3];
                commandResponseFault.SamplesCycles = (byte)dataResponse[4];
                commandResponseFault.FaultRow = (byte)dataResponse[5];

                // The is test checks the exact boxed type, so a boxed short, ushort or int in slot
                // 6 all take the else branch, where slot 6 must then unbox as short; a null slot
                // also goes there and then fails.
                if (dataResponse[6] is byte)
                {

                    commandResponseFault.Fault = (byte)dataResponse[6];
                    commandResponseFault.Frecuency = (byte)dataResponse[7];

                    // The timestamp uses slots 8 to 13 and takes milliseconds from slot 15; slot
                    // 14 is not read in this layout.
                    commandResponseFault.OscilloDateTime = new DateTime((ushort)dataResponse[8],
                                                                        (byte)dataResponse[9],
                                                                        (byte)dataResponse[10],
                                                                        (byte)dataResponse[11],
                                                                        (byte)dataResponse[12],
                                                                        (byte)dataResponse[13],
                                                                        (ushort)dataResponse[15]);

                    // Unlike the event methods, which take their separators from General, this
                    // text uses literal " - ", ":" and "." around the culture-dependent short
                    // date.
                    commandResponseFault.OscilloDateTimeCulture = commandResponseFault.OscilloDateTime.ToShortDateString() + " - " +
                                                                  commandResponseFault.OscilloDateTime.Hour.ToString().PadLeft(2, '0') + ":" +
                                                                 commandResponseFault.OscilloDateTime.Minute.ToString().PadLeft(2, '0') + ":" +
                                                                 commandResponseFault.OscilloDateTime.Second.ToString().PadLeft(2, '0') + "." +
                                                                 commandResponseFault.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');

                    // Year is an int but the next operand is a string, so + concatenates rather
                    // than adds. Month, day, hour, minute and second are padded to two digits and
                    // milliseconds to three; for 9:05:04 and 7 ms the time part is "090504007".
                    // The year is not padded, so the string has 17 characters only for four-digit
                    // years.
                    commandResponseFault.FileNameDateTime = commandResponseFault.OscilloDateTime.Year +
                                                commandResponseFault.OscilloDateTime.Month.ToString().PadLeft(2, '0') +
                                                commandResponseFault.OscilloDateTime.Day.ToString().PadLeft(2, '0') +
                                                commandResponseFault.OscilloDateTime.Hour.ToString().PadLeft(2, '0') +
                                                commandResponseFault.OscilloDateTime.Minute.ToString().PadLeft(2, '0') +
                                                commandResponseFault.OscilloDateTime.Second.ToString().PadLeft(2, '0') +
                                                commandResponseFault.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');

                    // ToString() turns whatever is boxed in slots 16 and 17 into text, so these
                    // two slots accept any type; a null slot throws NullReferenceException and
                    // produces an error entry.
                    commandResponseFault.Reserved = dataResponse[16].ToString();
                    commandResponseFault.EquipmentIdentifier = dataResponse[17].ToString();
                    // Skew needs a boxed int and the second frequency a boxed ushort; these are
                    // the last slots read in the byte layout, so the list needs at least 20
                    // values.
                    commandResponseFault.Skew = (int)dataResponse[18];
                    commandResponseFault.FrecuencyBis = (ushort)dataResponse[19];
                }
                else
                {
                    // In this layout Fault is a boxed short and there is no frequency slot, so
                    // Frecuency keeps its default and the date begins at slot 7.
                    commandResponseFault.Fault = (short)dataResponse[6];
                    // The millisecond argument is slot 14 minus slot 12, the seconds, times 1000;
                    // slot 13 is not read. With seconds 42 and slot 14 at 42517 the result is 517.
                    // The arithmetic is done in int, so a slot 14 below seconds × 1000 gives a
                    // negative value, which the DateTime constructor rejects, ending in an error
                    // entry.
                    commandResponseFault.OscilloDateTime = new DateTime((ushort)dataResponse[7],
                                                                        (byte)dataResponse[8],
                                                                        (byte)dataResponse[9],
                                                                        (byte)dataResponse[10],
                                                                        (byte)dataResponse[11],
                                                                        (byte)dataResponse[12],
                                                                         (ushort)dataResponse[14] - ((byte)dataResponse[12] * 1000));

                    // Same display format as the byte branch, built from the date parsed from the
                    // shifted slots.
                    commandResponseFault.OscilloDateTimeCulture = commandResponseFault.OscilloDateTime.ToShortDateString() + " - " +
                                                                  commandResponseFault.OscilloDateTime.Hour.ToString().PadLeft(2, '0') + ":" +
                                                                 commandResponseFault.OscilloDateTime.Minute.ToString().PadLeft(2, '0') + ":" +
                                                                 commandResponseFault.OscilloDateTime.Second.ToString().PadLeft(2, '0') + "." +
                                                                 commandResponseFault.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');

                    commandResponseFault.FileNameDateTime = commandResponseFault.OscilloDateTime.Year +
                                                commandResponseFault.OscilloDateTime.Month.ToString().PadLeft(2, '0') +
                                                commandResponseFault.OscilloDateTime.Day.ToString().PadLeft(2, '0') +
                                                commandResponseFault.OscilloDateTime.Hour.ToString().PadLeft(2, '0') +
                                                commandResponseFault.OscilloDateTime.Minute.ToString().PadLeft(2, '0') +
                                                commandResponseFault.OscilloDateTime.Second.ToString().PadLeft(2, '0') +
                                                commandResponseFault.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');

                    // The trailing fields sit one slot lower than in the byte layout, so this
                    // branch reads through slot 18 and needs at least 19 values.
                    commandResponseFault.Reserved = dataResponse[15].ToString();
                    commandResponseFault.EquipmentIdentifier = dataResponse[16].ToString();
                    commandResponseFault.Skew = (int)dataResponse[17];
                    commandResponseFault.FrecuencyBis = (ushort)dataResponse[18];
                }

                // Reached only when the branch taken has converted every slot it reads; any slots
                // beyond the last one read are ignored.
                commandResponseFault.IsCorrect = true;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseFault, dateTime));


            }
            catch (Exception e)
            {
                // The error entry carries only the exception message; which slot failed is not
                // recorded, though properties assigned before the failure keep their values.
                commandResponseFault.IsCorrect = false;
                commandResponseFault.ErrorDescription = e.Message;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseFault, dateTime));
            }

        }

        /// <summary>
        /// Reads the F fault layout: 21 header slots, then ten plain measures. No length check is
        /// made, so the list must hold at least 31 values and any after slot 30 are ignored.
        /// </summary>
        internal void AddResponseDataFaultF(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime)
        {
            // Instantiated ahead of the try so that both the success and the error path append
            // this one object.
            var commandResponseFaultExtendF = new CommandResponseFaultExtendF();
            try
            {
                // From here on the counters are boxed ushort values rather than the bytes
                // AddResponseDataFault expects.
                commandResponseFaultExtendF.AnalogChannels = (ushort)dataResponse[0];
                commandResponseFaultExtendF.DigialChannels = (ushort)dataResponse[1];
                commandResponseFaultExtendF.FaultCycles = (ushort)dataResponse[2];
                commandResponseFaultExtendF.TotalCycles = (ushort)dataResponse[3];
                commandResponseFaultExtendF.SamplesCycles = (ushort)dataResponse[4];
                commandResponseFaultExtendF.FaultRow = (ushort)dataResponse[5];
                // Slot 6 is unboxed as ushort and then converted to short, so the bit pattern is
                // reinterpreted: in the default unchecked context 65535 becomes -1 and 32768
                // becomes -32768, while values up to 32767 pass unchanged.
                commandResponseFaultExtendF.Fault = (short)(ushort)dataResponse[6];
                commandResponseFaultExtendF.Frecuency = (ushort)dataResponse[7];

                // Same date layout as the byte branch of AddResponseDataFault: slots 8 to 13,
                // milliseconds from slot 15, slot 14 unread.
                commandResponseFaultExtendF.OscilloDateTime = new DateTime((ushort)dataResponse[8],
                                                                           (byte)dataResponse[9],
                                                                           (byte)dataResponse[10],
                                                                           (byte)dataResponse[11],
                                                                           (byte)dataResponse[12],
                                                                           (byte)dataResponse[13],
                                                                           (ushort)dataResponse[15]);

                commandResponseFaultExtendF.OscilloDateTimeCulture = commandResponseFaultExtendF.OscilloDateTime.ToShortDateString() + " - " +
                                                                        commandResponseFaultExtendF.OscilloDateTime.Hour.ToString().PadLeft(2, '0') + ":" +
                                                                        commandResponseFaultExtendF.OscilloDateTime.Minute.ToString().PadLeft(2, '0') + ":" +
                                                                        commandResponseFaultExtendF.OscilloDateTime.Second.ToString().PadLeft(2, '0') + "." +
                                                                        commandResponseFaultExtendF.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');

                // Compact timestamp built the same way as in AddResponseDataFault: unpadded year,
                // then two-digit fields and three-digit milliseconds.
                commandResponseFaultExtendF.FileNameDateTime = commandResponseFaultExtendF.OscilloDateTime.Year +
                                                commandResponseFaultExtendF.OscilloDateTime.Month.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendF.OscilloDateTime.Day.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendF.OscilloDateTime.Hour.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendF.OscilloDateTime.Minute.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendF.OscilloDateTime.Second.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendF.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');

                // Slots 16 and 18 accept any non-null boxed type through ToString(), while the
                // setting group must be a boxed ushort.
                commandResponseFaultExtendF.EquipmentIdentifier = dataResponse[16].ToString();
                commandResponseFaultExtendF.ActiveSettingGroup = (ushort)dataResponse[17];
                commandResponseFaultExtendF.FaultType = dataResponse[18].ToString();
                // Trip and clearing times must be boxed uint; a boxed int or ushort here fails
                // unboxing even when the number would fit.
                commandResponseFaultExtendF.TripTime = (uint)dataResponse[19];
                commandResponseFaultExtendF.ClearingTime = (uint)dataResponse[20];
                // Ten measures in consecutive slots 21 to 30, each a boxed float; a boxed double
                // in any of them throws InvalidCastException.
                commandResponseFaultExtendF.Measure1 = (float)dataResponse[21];
                commandResponseFaultExtendF.Measure2 = (float)dataResponse[22];
                commandResponseFaultExtendF.Measure3 = (float)dataResponse[23];
                commandResponseFaultExtendF.Measure4 = (float)dataResponse[24];
                commandResponseFaultExtendF.Measure5 = (float)dataResponse[25];
                commandResponseFaultExtendF.Measure6 = (float)dataResponse[26];
                commandResponseFaultExtendF.Measure7 = (float)dataResponse[27];
                commandResponseFaultExtendF.Measure8 = (float)dataResponse[28];
                commandResponseFaultExtendF.Measure9 = (float)dataResponse[29];
                commandResponseFaultExtendF.Measure10 = (float)dataResponse[30];

                commandResponseFaultExtendF.IsCorrect = true;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseFaultExtendF, dateTime));
            }
            catch (Exception e)
            {
                // Any failure among the 31 reads lands here; the entry is still appended so the
                // caller gets one response for this call.
                commandResponseFaultExtendF.IsCorrect = false;
                commandResponseFaultExtendF.ErrorDescription = e.Message;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseFaultExtendF, dateTime));
            }

        }

        /// <summary>
        /// Reads the G fault layout, which adds fault distance, impedance and code to the F header
        /// and replaces plain measures with 16 index and measure pairs. Unlike F, H and J it checks
        /// the list length first and reports a wrong length as an error entry without reading any
        /// slot.
        /// </summary>
        internal void AddResponseDataFaultG(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime)
        {
            var commandResponseFaultExtendG = new CommandResponseFaultExtendG();
            try
            {
                // 56 = 21 header slots (0 to 20) + 3 fault slots (21 to 23) + 16 pairs × 2 slots
                // (24 to 55). A longer list is rejected just like a shorter one.
                if (dataResponse.Count == 56)
                {
                    commandResponseFaultExtendG.AnalogChannels = (ushort)dataResponse[0];
                    commandResponseFaultExtendG.DigialChannels = (ushort)dataResponse[1];
                    commandResponseFaultExtendG.FaultCycles = (ushort)dataResponse[2];
                    commandResponseFaultExtendG.TotalCycles = (ushort)dataResponse[3];
                    commandResponseFaultExtendG.SamplesCycles = (ushort)dataResponse[4];
                    commandResponseFaultExtendG.FaultRow = (ushort)dataResponse[5];
                    commandResponseFaultExtendG.Fault = (short)(ushort)dataResponse[6];
                    commandResponseFaultExtendG.Frecuency = (ushort)dataResponse[7];

                    // The date fields share positions with the F and H layouts; slot 14 is not
                    // read.
                    commandResponseFaultExtendG.OscilloDateTime = new DateTime((ushort)dataResponse[8],
                                                                               (byte)dataResponse[9],
                                                                               (byte)dataResponse[10],
                                                                               (byte)dataResponse[11],
                                                                               (byte)dataResponse[12],
                                                                               (byte)dataResponse[13],
                                                                               (ushort)dataResponse[15]);

                    commandResponseFaultExtendG.OscilloDateTimeCulture = commandResponseFaultExtendG.OscilloDateTime.ToShortDateString() + " - " +
                                                                            commandResponseFaultExtendG.OscilloDateTime.Hour.ToString().PadLeft(2, '0') + ":" +
                                                                            commandResponseFaultExtendG.OscilloDateTime.Minute.ToString().PadLeft(2, '0') + ":" +
                                                                            commandResponseFaultExtendG.OscilloDateTime.Second.ToString().PadLeft(2, '0') + "." +
                                                                            commandResponseFaultExtendG.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');

                    commandResponseFaultExtendG.FileNameDateTime = commandResponseFaultExtendG.OscilloDateTime.Year +
                                                commandResponseFaultExtendG.OscilloDateTime.Month.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendG.OscilloDateTime.Day.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendG.OscilloDateTime.Hour.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendG.OscilloDateTime.Minute.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendG.OscilloDateTime.Second.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendG.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');

                    commandResponseFaultExtendG.EquipmentIdentifier = dataResponse[16].ToString();
                    commandResponseFaultExtendG.ActiveSettingGroup = (ushort)dataResponse[17];
                    commandResponseFaultExtendG.FaultType = dataResponse[18].ToString();
                    commandResponseFaultExtendG.TripTime = (uint)dataResponse[19];
                    commandResponseFaultExtendG.ClearingTime = (uint)dataResponse[20];
                    // Distance and impedance must be boxed floats.
                    commandResponseFaultExtendG.FaultDistance = (float)dataResponse[21];
                    commandResponseFaultExtendG.FaultImpedance = (float)dataResponse[22];
                    // The fault code is cast rather than converted, so it must be a string or
                    // null; null is accepted and stored as is, unlike the ToString() slots.
                    commandResponseFaultExtendG.FaultCode = (string)dataResponse[23];
                    // Pair n keeps its index in slot 22 + 2n and its measure in slot 23 + 2n, so
                    // pair 1 uses slots 24 and 25 and pair 16 uses slots 54 and 55.
                    commandResponseFaultExtendG.IndexMeasure1 = (ushort)dataResponse[24];
                    commandResponseFaultExtendG.Measure1 = (float)dataResponse[25];
                    commandResponseFaultExtendG.IndexMeasure2 = (ushort)dataResponse[26];
                    commandResponseFaultExtendG.Measure2 = (float)dataResponse[27];
                    commandResponseFaultExtendG.IndexMeasure3 = (ushort)dataResponse[28];
                    commandResponseFaultExtendG.Measure3 = (float)dataResponse[29];
                    commandResponseFaultExtendG.IndexMeasure4 = (ushort)dataResponse[30];
                    commandResponseFaultExtendG.Measure4 = (float)dataResponse[31];
                    commandResponseFaultExtendG.IndexMeasure5 = (ushort)dataResponse[32];
                    commandResponseFaultExtendG.Measure5 = (float)dataResponse[33];
                    commandResponseFaultExtendG.IndexMeasure6 = (ushort)dataResponse[34];
                    commandResponseFaultExtendG.Measure6 = (float)dataResponse[35];
                    commandResponseFaultExtendG.IndexMeasure7 = (ushort)dataResponse[36];
                    commandResponseFaultExtendG.Measure7 = (float)dataResponse[37];
                    commandResponseFaultExtendG.IndexMeasure8 = (ushort)dataResponse[38];
                    commandResponseFaultExtendG.Measure8 = (float)dataResponse[39];
                    commandResponseFaultExtendG.IndexMeasure9 = (ushort)dataResponse[40];
                    commandResponseFaultExtendG.Measure9 = (float)dataResponse[41];
                    commandResponseFaultExtendG.IndexMeasure10 = (ushort)dataResponse[42];
                    commandResponseFaultExtendG.Measure10 = (float)dataResponse[43];
                    commandResponseFaultExtendG.IndexMeasure11 = (ushort)dataResponse[44];
                    commandResponseFaultExtendG.Measure11 = (float)dataResponse[45];
                    commandResponseFaultExtendG.IndexMeasure12 = (ushort)dataResponse[46];
                    commandResponseFaultExtendG.Measure12 = (float)dataResponse[47];
                    commandResponseFaultExtendG.IndexMeasure13 = (ushort)dataResponse[48];
                    commandResponseFaultExtendG.Measure13 = (float)dataResponse[49];
                    commandResponseFaultExtendG.IndexMeasure14 = (ushort)dataResponse[50];
                    commandResponseFaultExtendG.Measure14 = (float)dataResponse[51];
                    commandResponseFaultExtendG.IndexMeasure15 = (ushort)dataResponse[52];
                    commandResponseFaultExtendG.Measure15 = (float)dataResponse[53];
                    commandResponseFaultExtendG.IndexMeasure16 = (ushort)dataResponse[54];
                    commandResponseFaultExtendG.Measure16 = (float)dataResponse[55];

                   

                    // IsCorrect becomes true only on the exact-length path, after all 56 slots
                    // have converted.
                    commandResponseFaultExtendG.IsCorrect = true;
                }
                else
                {
                    // The description joins the resource text, a separator and the actual count,
                    // so a 40-value list yields General.Error_NDRA, General.CharSeparatorCounter
                    // and "40". All data properties stay at their defaults.
                    commandResponseFaultExtendG.ErrorDescription = General.Error_NDRA + General.CharSeparatorCounter + dataResponse.Count().ToString();
                    commandResponseFaultExtendG.IsCorrect = false;
                }
                // Added on both the length-match and length-mismatch paths, so the caller sees one
                // response per call either way.
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseFaultExtendG, dateTime));
            }
            catch (Exception e)
            {
                // Reached when a slot within the 56 has the wrong boxed type or the date is
                // invalid; the length check has already passed by then.
                commandResponseFaultExtendG.IsCorrect = false;
                commandResponseFaultExtendG.ErrorDescription = e.Message;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseFaultExtendG, dateTime));
            }

        }

        /// <summary>
        /// Reads the H fault layout: the F header in slots 0 to 20 followed by ten index and
        /// measure pairs. No length check is made, so the list needs at least 41 values and later
        /// ones are ignored.
        /// </summary>
        internal void AddResponseDataFaultH(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime)
        {
            var commandResponseFaultExtendH = new CommandResponseFaultExtendH();
            try
            {

                commandResponseFaultExtendH.AnalogChannels = (ushort)dataResponse[0];
                commandResponseFaultExtendH.DigialChannels = (ushort)dataResponse[1];
                commandResponseFaultExtendH.FaultCycles = (ushort)dataResponse[2];
                commandResponseFaultExtendH.TotalCycles = (ushort)dataResponse[3];
                commandResponseFaultExtendH.SamplesCycles = (ushort)dataResponse[4];
                commandResponseFaultExtendH.FaultRow = (ushort)dataResponse[5];
                // Same ushort-to-short reinterpretation as in the F layout, so 65535 is stored as
                // -1.
                commandResponseFaultExtendH.Fault = (short)(ushort)dataResponse[6];
                commandResponseFaultExtendH.Frecuency = (ushort)dataResponse[7];

                commandResponseFaultExtendH.OscilloDateTime = new DateTime((ushort)dataResponse[8],
                                                                           (byte)dataResponse[9],
                                                                           (byte)dataResponse[10],
                                                                           (byte)dataResponse[11],
                                                                           (byte)dataResponse[12],
                                                                           (byte)dataResponse[13],
                                                                           (ushort)dataResponse[15]);

                commandResponseFaultExtendH.OscilloDateTimeCulture = commandResponseFaultExtendH.OscilloDateTime.ToShortDateString() + " - " +
                                                                        commandResponseFaultExtendH.OscilloDateTime.Hour.ToString().PadLeft(2, '0') + ":" +
                                                                        commandResponseFaultExtendH.OscilloDateTime.Minute.ToString().PadLeft(2, '0') + ":" +
                                                                        commandResponseFaultExtendH.OscilloDateTime.Second.ToString().PadLeft(2, '0') + "." +
                                                                        commandResponseFaultExtendH.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');

                commandResponseFaultExtendH.FileNameDateTime = commandResponseFaultExtendH.OscilloDateTime.Year +
                                                commandResponseFaultExtendH.OscilloDateTime.Month.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendH.OscilloDateTime.Day.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendH.OscilloDateTime.Hour.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendH.OscilloDateTime.Minute.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendH.OscilloDateTime.Second.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendH.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');

                // Equipment identifier and fault type are converted with ToString(), so they
                // accept any boxed type but not null.
                commandResponseFaultExtendH.EquipmentIdentifier = dataResponse[16].ToString();
                commandResponseFaultExtendH.ActiveSettingGroup = (ushort)dataResponse[17];
                commandResponseFaultExtendH.FaultType = dataResponse[18].ToString();
                // Trip and clearing times must be boxed uint, as in the F layout.
                commandResponseFaultExtendH.TripTime = (uint)dataResponse[19];
                commandResponseFaultExtendH.ClearingTime = (uint)dataResponse[20];
                // Pair n keeps its index in slot 19 + 2n and its measure in slot 20 + 2n: pair 1
                // is slots 21 and 22, pair 10 is slots 39 and 40. Index slots must be boxed ushort
                // and measure slots boxed float.
                commandResponseFaultExtendH.MeasureIndex1 = (ushort)dataResponse[21];
                commandResponseFaultExtendH.Measure1 = (float)dataResponse[22];
                commandResponseFaultExtendH.MeasureIndex2 = (ushort)dataResponse[23];
                commandResponseFaultExtendH.Measure2 = (float)dataResponse[24];
                commandResponseFaultExtendH.MeasureIndex3 = (ushort)dataResponse[25];
                commandResponseFaultExtendH.Measure3 = (float)dataResponse[26];
                commandResponseFaultExtendH.MeasureIndex4 = (ushort)dataResponse[27];
                commandResponseFaultExtendH.Measure4 = (float)dataResponse[28];
                commandResponseFaultExtendH.MeasureIndex5 = (ushort)dataResponse[29];
                commandResponseFaultExtendH.Measure5 = (float)dataResponse[30];
                commandResponseFaultExtendH.MeasureIndex6 = (ushort)dataResponse[31];
                commandResponseFaultExtendH.Measure6 = (float)dataResponse[32];
                commandResponseFaultExtendH.MeasureIndex7 = (ushort)dataResponse[33];
                commandResponseFaultExtendH.Measure7 = (float)dataResponse[34];
                commandResponseFaultExtendH.MeasureIndex8 = (ushort)dataResponse[35];
                commandResponseFaultExtendH.Measure8 = (float)dataResponse[36];
                commandResponseFaultExtendH.MeasureIndex9 = (ushort)dataResponse[37];
                commandResponseFaultExtendH.Measure9 = (float)dataResponse[38];
                commandResponseFaultExtendH.MeasureIndex10 = (ushort)dataResponse[39];
                commandResponseFaultExtendH.Measure10 = (float)dataResponse[40]; 

                // Set only after the tenth pair has converted.
                commandResponseFaultExtendH.IsCorrect = true;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseFaultExtendH, dateTime));
            }
            catch (Exception e)
            {
                // A missing pair at the end of a short list surfaces here as an
                // ArgumentOutOfRangeException message, with the earlier pairs already filled in.
                commandResponseFaultExtendH.IsCorrect = false;
                commandResponseFaultExtendH.ErrorDescription = e.Message;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseFaultExtendH, dateTime));
            }

        }
        /// <summary>
        /// Reads the J fault layout: the shared header through slot 18 without trip or clearing
        /// times, then eight index and measure pairs starting at slot 19. No length check is made,
        /// so extra values after slot 34 are ignored.
        /// </summary>
        internal void AddResponseDataFaultJ(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime)
        {
            var commandResponseFaultExtendJ = new CommandResponseFaultExtendJ();
            try
            {

                commandResponseFaultExtendJ.AnalogChannels = (ushort)dataResponse[0];
                commandResponseFaultExtendJ.DigitalChannels = (ushort)dataResponse[1];
                commandResponseFaultExtendJ.FaultCycles = (ushort)dataResponse[2];
                commandResponseFaultExtendJ.TotalCycles = (ushort)dataResponse[3];
                commandResponseFaultExtendJ.SamplesCycles = (ushort)dataResponse[4];
                commandResponseFaultExtendJ.FaultRow = (ushort)dataResponse[5];
                // Same ushort-to-short reinterpretation as the other extended layouts.
                commandResponseFaultExtendJ.Fault = (short)(ushort)dataResponse[6];
                commandResponseFaultExtendJ.Frecuency = (ushort)dataResponse[7];

                // The date fields occupy the same slots as in F, G and H, with slot 14 unread.
                commandResponseFaultExtendJ.OscilloDateTime = new DateTime((ushort)dataResponse[8],
                                                                           (byte)dataResponse[9],
                                                                           (byte)dataResponse[10],
                                                                           (byte)dataResponse[11],
                                                                           (byte)dataResponse[12],
                                                                           (byte)dataResponse[13],
                                                                           (ushort)dataResponse[15]);

                commandResponseFaultExtendJ.OscilloDateTimeCulture = commandResponseFaultExtendJ.OscilloDateTime.ToShortDateString() + " - " +
                                                                        commandResponseFaultExtendJ.OscilloDateTime.Hour.ToString().PadLeft(2, '0') + ":" +
                                                                        commandResponseFaultExtendJ.OscilloDateTime.Minute.ToString().PadLeft(2, '0') + ":" +
                                                                        commandResponseFaultExtendJ.OscilloDateTime.Second.ToString().PadLeft(2, '0') + "." +
                                                                        commandResponseFaultExtendJ.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');

                commandResponseFaultExtendJ.FileNameDateTime = commandResponseFaultExtendJ.OscilloDateTime.Year +
                                                commandResponseFaultExtendJ.OscilloDateTime.Month.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendJ.OscilloDateTime.Day.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendJ.OscilloDateTime.Hour.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendJ.OscilloDateTime.Minute.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendJ.OscilloDateTime.Second.ToString().PadLeft(2, '0') +
                                                commandResponseFaultExtendJ.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');

                commandResponseFaultExtendJ.EquipmentIdentifier = dataResponse[16].ToString();
                commandResponseFaultExtendJ.ActiveSettingGroup = (ushort)dataResponse[17];
                // The fault type is the last header slot here; where F, G and H read trip and
                // clearing times from slots 19 and 20, this layout starts its pairs instead.
                commandResponseFaultExtendJ.FaultType = dataResponse[18].ToString();
                // For pair n, the index is at slot 17 + 2n and the measure at 18 + 2n. Reading
                // stops at slot 34, so the list needs at least 35 values.
                commandResponseFaultExtendJ.MeasureIndex1 = (ushort)dataResponse[19];
                commandResponseFaultExtendJ.Measure1 = (float)dataResponse[20];
                commandResponseFaultExtendJ.MeasureIndex2 = (ushort)dataResponse[21];
                commandResponseFaultExtendJ.Measure2 = (float)dataResponse[22];
                commandResponseFaultExtendJ.MeasureIndex3 = (ushort)dataResponse[23];
                commandResponseFaultExtendJ.Measure3 = (float)dataResponse[24];
                commandResponseFaultExtendJ.MeasureIndex4 = (ushort)dataResponse[25];
                commandResponseFaultExtendJ.Measure4 = (float)dataResponse[26];
                commandResponseFaultExtendJ.MeasureIndex5 = (ushort)dataResponse[27];
                commandResponseFaultExtendJ.Measure5 = (float)dataResponse[28];
                commandResponseFaultExtendJ.MeasureIndex6 = (ushort)dataResponse[29];
                commandResponseFaultExtendJ.Measure6 = (float)dataResponse[30];
                commandResponseFaultExtendJ.MeasureIndex7 = (ushort)dataResponse[31];
                commandResponseFaultExtendJ.Measure7 = (float)dataResponse[32];
                commandResponseFaultExtendJ.MeasureIndex8 = (ushort)dataResponse[33];
                commandResponseFaultExtendJ.Measure8 = (float)dataResponse[34];

                // Set only once all eight pairs have converted.
                commandResponseFaultExtendJ.IsCorrect = true;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseFaultExtendJ, dateTime));
            }
            catch (Exception e)
            {
                // Same error handling as the other fault layouts: message kept, earlier properties
                // kept, entry appended.
                commandResponseFaultExtendJ.IsCorrect = false;
                commandResponseFaultExtendJ.ErrorDescription = e.Message;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseFaultExtendJ, dateTime));
            }

        }

        /// <summary>
        /// Reads a two-value count record. There is no length check, so longer lists are accepted
        /// with the extras ignored, and shorter ones throw ArgumentOutOfRangeException, which is
        /// caught.
        /// </summary>
        internal void AddResponseDataNumberFaultF(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime)
        {
            var commandResponseNumberFaultF = new CommandResponseNumberFaultF();
            try
            {
                // Both counts must be boxed ushort; a boxed int fails the unboxing even for small
                // numbers.
                commandResponseNumberFaultF.NumberDFR = (ushort)dataResponse[0];
                commandResponseNumberFaultF.TotalDFR = (ushort)dataResponse[1];
                commandResponseNumberFaultF.IsCorrect = true;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseNumberFaultF, dateTime));
            }
            catch (Exception e)
            {
                commandResponseNumberFaultF.IsCorrect = false;
                commandResponseNumberFaultF.ErrorDescription = e.Message;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseNumberFaultF, dateTime));
            }

        }
        /// <summary>
        /// Same two-value count record as the F method, but the list must hold exactly two values.
        /// </summary>
        internal void AddResponseDataNumberFaultG(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime)
        {
            var commandResponseNumberFaultG = new CommandResponseNumberFaultG();
            try
            {
                // With three values the method adds an error entry whose description ends in "3"
                // instead of reading the first two.
                if (dataResponse.Count == 2)
                {
                    commandResponseNumberFaultG.NumberDFR = (ushort)dataResponse[0];
                    commandResponseNumberFaultG.TotalDFR = (ushort)dataResponse[1];
                    commandResponseNumberFaultG.IsCorrect = true;
                }
                else
                {
                    commandResponseNumberFaultG.IsCorrect = false;
                    commandResponseNumberFaultG.ErrorDescription = General.Error_NDRA + General.CharSeparatorCounter + dataResponse.Count().ToString();
                }
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseNumberFaultG, dateTime));
            }
            catch (Exception e)
            {
                // Reached only on the exact-length path, when a slot is not a boxed ushort.
                commandResponseNumberFaultG.IsCorrect = false;
                commandResponseNumberFaultG.ErrorDescription = e.Message;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseNumberFaultG, dateTime));
            }

        }

        /// <summary>
        /// Reads one event record from slot 0 onward. Unlike the F, G and H event methods it
        /// accepts a short as well as a float in slot 4 and handles a zero first slot without
        /// reading the date slots.
        /// </summary>
        internal void AddResponseDataFaultEvent(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime)
        {
            var commandResponseEvent = new CommandResponseEvent();
            try
            {
                commandResponseEvent.Antique = (ushort)dataResponse[0];
                commandResponseEvent.Criterion = (ushort)dataResponse[1];
                commandResponseEvent.EventId = (ushort)dataResponse[2];

                commandResponseEvent.EventValue = (ushort)dataResponse[3];

                // Only one of DataFloat and DataShort is set; the else branch needs a boxed short,
                // so a boxed ushort fails and produces an error entry.
                if (dataResponse[4] is float)
                    commandResponseEvent.DataFloat = (float)dataResponse[4];
                else
                    commandResponseEvent.DataShort = (short)dataResponse[4];

                // When Antique is zero the event date comes from the constructor's constant
                // arguments instead of slots 5 to 12, so those slots are not read and five values
                // are enough. Otherwise the list needs 13 values, and slot 11 is skipped.
                if (commandResponseEvent.Antique == 0)
                    commandResponseEvent.EventDateTime = new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified);
                else
                    commandResponseEvent.EventDateTime = new DateTime((ushort)dataResponse[5],
                                                                      (byte)dataResponse[6],
                                                                      (byte)dataResponse[7],
                                                                      (byte)dataResponse[8],
                                                                      (byte)dataResponse[9],
                                                                      (byte)dataResponse[10],
                                                                      (ushort)dataResponse[12]);

                // The display text is built on both branches, so a zero Antique still yields a
                // formatted date string.
                commandResponseEvent.EventDataTimeCulture = commandResponseEvent.EventDateTime.ToShortDateString() +
                                                   General.SeparatorDateTime +
                                                   commandResponseEvent.EventDateTime.Hour.ToString().PadLeft(2, '0') +
                                                   General.SeparatorItemTime +
                                                   commandResponseEvent.EventDateTime.Minute.ToString().PadLeft(2, '0') +
                                                   General.SeparatorItemTime +
                                                   commandResponseEvent.EventDateTime.Second.ToString().PadLeft(2, '0') +
                                                   "." +
                                                   commandResponseEvent.EventDateTime.Millisecond.ToString().PadLeft(3, '0');

                commandResponseEvent.IsCorrect = true;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseEvent, dateTime));
            }
            catch (Exception e)
            {
                // Catches cast, index and date errors alike; the message is the only trace of
                // which one occurred.
                commandResponseEvent.IsCorrect = false;
                commandResponseEvent.ErrorDescription = e.Message;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseEvent, dateTime));
            }

        }

        /// <summary>
        /// Reads one event record from slot 0. Slot 4 must be a boxed float, with no short
        /// fallback, and the list needs at least 13 values.
        /// </summary>
        internal void AddResponseDataFaultEventF(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime)
        {
            var commandResponseEvent = new CommandResponseEvent();
            try
            {
                commandResponseEvent.Antique = (ushort)dataResponse[0];
                commandResponseEvent.Criterion = (ushort)dataResponse[1];
                commandResponseEvent.EventId = (ushort)dataResponse[2];

                commandResponseEvent.EventValue = (ushort)dataResponse[3];

                // A boxed short here fails unboxing; this method never sets DataShort.
                commandResponseEvent.DataFloat = (float)dataResponse[4];

                // There is no zero-Antique case here: a record whose date slots are zero throws,
                // because year 0 and month 0 are outside the DateTime range, and the catch adds an
                // error entry.
                commandResponseEvent.EventDateTime = new DateTime((ushort)dataResponse[5],
                                                                  (byte)dataResponse[6],
                                                                  (byte)dataResponse[7],
                                                                  (byte)dataResponse[8],
                                                                  (byte)dataResponse[9],
                                                                  (byte)dataResponse[10],
                                                                  (ushort)dataResponse[12]);

                // Uses General's separators, so the output matches that of
                // AddResponseDataFaultEvent for the same date.
                commandResponseEvent.EventDataTimeCulture = commandResponseEvent.EventDateTime.ToShortDateString() +
                                                   General.SeparatorDateTime +
                                                   commandResponseEvent.EventDateTime.Hour.ToString().PadLeft(2, '0') +
                                                   General.SeparatorItemTime +
                                                   commandResponseEvent.EventDateTime.Minute.ToString().PadLeft(2, '0') +
                                                   General.SeparatorItemTime +
                                                   commandResponseEvent.EventDateTime.Second.ToString().PadLeft(2, '0') +
                                                   "." +
                                                   commandResponseEvent.EventDateTime.Millisecond.ToString().PadLeft(3, '0');

                commandResponseEvent.IsCorrect = true;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseEvent, dateTime));
            }
            catch (Exception e)
            {
                commandResponseEvent.IsCorrect = false;
                commandResponseEvent.ErrorDescription = e.Message;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseEvent, dateTime));
            }

        }

        /// <summary>
        /// Reads the same 13-slot layout as AddResponseDataFaultEventF with the same type
        /// requirements: float in slot 4, date from slots 5 to 10 and 12.
        /// </summary>
        internal void AddResponseDataFaultEventG(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime)
        {
            var commandResponseEvent = new CommandResponseEvent();
            try
            {
                commandResponseEvent.Antique = (ushort)dataResponse[0];
                commandResponseEvent.Criterion = (ushort)dataResponse[1];
                commandResponseEvent.EventId = (ushort)dataResponse[2];

                commandResponseEvent.EventValue = (ushort)dataResponse[3];

                // Must be a boxed float; a boxed short or double throws InvalidCastException.
                commandResponseEvent.DataFloat = (float)dataResponse[4];

                // Zero or out-of-range date fields throw here and are caught below.
                commandResponseEvent.EventDateTime = new DateTime((ushort)dataResponse[5],
                                                                  (byte)dataResponse[6],
                                                                  (byte)dataResponse[7],
                                                                  (byte)dataResponse[8],
                                                                  (byte)dataResponse[9],
                                                                  (byte)dataResponse[10],
                                                                  (ushort)dataResponse[12]);

                commandResponseEvent.EventDataTimeCulture = commandResponseEvent.EventDateTime.ToShortDateString() +
                                                   General.SeparatorDateTime +
                                                   commandResponseEvent.EventDateTime.Hour.ToString().PadLeft(2, '0') +
                                                   General.SeparatorItemTime +
                                                   commandResponseEvent.EventDateTime.Minute.ToString().PadLeft(2, '0') +
                                                   General.SeparatorItemTime +
                                                   commandResponseEvent.EventDateTime.Second.ToString().PadLeft(2, '0') +
                                                   "." +
                                                   commandResponseEvent.EventDateTime.Millisecond.ToString().PadLeft(3, '0');

                commandResponseEvent.IsCorrect = true;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseEvent, dateTime));
            }
            catch (Exception e)
            {
                commandResponseEvent.IsCorrect = false;
                commandResponseEvent.ErrorDescription = e.Message;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseEvent, dateTime));
            }

        }

        /// <summary>
        /// Same layout and checks as AddResponseDataFaultEventF and AddResponseDataFaultEventG: a
        /// float data slot, no zero-Antique case and at least 13 values.
        /// </summary>
        internal void AddResponseDataFaultEventH(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime)
        {
            var commandResponseEvent = new CommandResponseEvent();
            try
            {
                commandResponseEvent.Antique = (ushort)dataResponse[0];
                commandResponseEvent.Criterion = (ushort)dataResponse[1];
                commandResponseEvent.EventId = (ushort)dataResponse[2];

                commandResponseEvent.EventValue = (ushort)dataResponse[3];

                // Must be a boxed float; DataShort keeps its default.
                commandResponseEvent.DataFloat = (float)dataResponse[4];

                // Slot 11 is not read; milliseconds come from slot 12 and must be below 1000.
                commandResponseEvent.EventDateTime = new DateTime((ushort)dataResponse[5],
                                                                  (byte)dataResponse[6],
                                                                  (byte)dataResponse[7],
                                                                  (byte)dataResponse[8],
                                                                  (byte)dataResponse[9],
                                                                  (byte)dataResponse[10],
                                                                  (ushort)dataResponse[12]);

                commandResponseEvent.EventDataTimeCulture = commandResponseEvent.EventDateTime.ToShortDateString() +
                                                   General.SeparatorDateTime +
                                                   commandResponseEvent.EventDateTime.Hour.ToString().PadLeft(2, '0') +
                                                   General.SeparatorItemTime +
                                                   commandResponseEvent.EventDateTime.Minute.ToString().PadLeft(2, '0') +
                                                   General.SeparatorItemTime +
                                                   commandResponseEvent.EventDateTime.Second.ToString().PadLeft(2, '0') +
                                                   "." +
                                                   commandResponseEvent.EventDateTime.Millisecond.ToString().PadLeft(3, '0');

                commandResponseEvent.IsCorrect = true;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseEvent, dateTime));
            }
            catch (Exception e)
            {
                // Any read failure still appends an entry, marked with IsCorrect false and
                // carrying the exception message.
                commandResponseEvent.IsCorrect = false;
                commandResponseEvent.ErrorDescription = e.Message;
                Add(new CommandResponse(group, packageName, name, position.Value, commandResponseEvent, dateTime));
            }

        }
    }
}
