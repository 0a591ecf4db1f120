/*
 * Turns decoded device replies into typed entries and appends them to this list of CommandResponse
 * objects. Each reply arrives as a List<Object> of boxed values at fixed positions, and the
 * entries cover fault events, oscillography reports, channel features, sample rows and demand
 * records. Each Add method builds one result object and reads values by index with unboxing casts.
 * On success the entry is marked correct; on any exception thrown while reading, it is appended
 * with IsCorrect false and the exception message. The G variants walk a flat list of many
 * fixed-size records, calling a detail method that returns the next start index or -1 to stop. The
 * two classes after CommandResponses hold configuration data and the outcome of a configuration
 * write.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalnonia.SICom.App.Engine.Dto
{
    public partial class CommandResponses : List<CommandResponse>
    {
        #region Faults

        /// <summary>
        /// Reads a fault event from a fixed layout: four ushort values at indexes 0 to 3, a float
        /// at 4, then the year as a ushort at 5, month to second as bytes at 6 to 10, and
        /// milliseconds from the ushort at index 12. Unboxing needs the exact boxed type, so a byte
        /// where a ushort is expected throws InvalidCastException; that, a short list or an invalid
        /// date is caught and stored as an error entry. A null position throws from position.Value
        /// in both paths, so that exception reaches the caller and nothing is added.
        /// </summary>
        internal void AddResponseDataFaultEventJ(DefinitionGroup group, string packageName,
                                                 string name, int? position,
                                                 List<Object> dataResponse, DateTime dateTime)
        {
            // Created before the try so the catch can still attach the partly filled object with
            // its error text.
            var xdata = new CommandResponseEvent();
            try
            {
                xdata.Antique = (ushort) dataResponse[0];
                xdata.Criterion = (ushort) dataResponse[1];
                xdata.EventId = (ushort) dataResponse[2];
                xdata.EventValue = (ushort) dataResponse[3];
                xdata.DataFloat = (float) dataResponse[4];
                // The DateTime constructor throws ArgumentOutOfRangeException for values such as
                // month 0 or millisecond 1000, which lands in the catch below.
                xdata.EventDateTime = new DateTime((ushort) dataResponse[5], (byte) dataResponse[6],
                                                   (byte) dataResponse[7], (byte) dataResponse[8],
                                                   (byte) dataResponse[9], (byte) dataResponse[10],
                                                   (ushort) dataResponse[12]);
                // Builds the displayed text from the current culture's short date plus separators
                // taken from the shared resources. PadLeft gives fixed widths, so hour 7, minute
                // 5, second 3 and millisecond 42 become 07, 05, 03 and 042.
                xdata.EventDataTimeCulture = xdata.EventDateTime.ToShortDateString()
                                             + Dalnonia.SICom.Infrastructure.Resources.General.SeparatorDateTime

                                             + xdata.EventDateTime.Hour.ToString().PadLeft(2, '0')
                                             + Dalnonia.SICom.Infrastructure.Resources.General.SeparatorItemTime

                                             + xdata.EventDateTime.Minute.ToString().PadLeft(2, '0')
                                             + Dalnonia.SICom.Infrastructure.Resources.General.SeparatorItemTime

                                             + xdata.EventDateTime.Second.ToString().PadLeft(2, '0') + "."

                                             + xdata.EventDateTime.Millisecond.ToString().PadLeft(3, '0');
                xdata.IsCorrect = true;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
            catch (Exception ex)
            {
                // Fields read before the failure keep their values; only IsCorrect and
                // ErrorDescription tell the consumer the entry is incomplete.
                xdata.IsCorrect = false;
                xdata.ErrorDescription = ex.Message;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
        }

        #endregion

        #region Oscillo

        /// <summary>
        /// Reads an oscillography report header in one of two layouts, chosen by the boxed type at
        /// index 6. Indexes 0 to 5 are bytes in both. If index 6 is a byte, Fault and Frecuency sit
        /// at 6 and 7 and the date starts at 8. Otherwise Fault is a short at 6, there is no
        /// Frecuency, and every later field moves one index down.
        /// </summary>
        internal void AddResponseDataOscillo(DefinitionGroup group, string packageName,
                                             string name, int? position,
                                             List<Object> dataResponse, DateTime dateTime)
        {
            var xdata = new CommandResponseOscilloReport();
            try
            {
                xdata.AnalogChannels = (byte) dataResponse[0];
                xdata.DigialChannels = (byte) dataResponse[1];
                xdata.FaultCycles = (byte) dataResponse[2];
                xdata.TotalCycles = (byte) dataResponse[3];
                xdata.SamplesCycles = (byte) dataResponse[4];
                xdata.FaultRow = (byte) dataResponse[5];
                // The is test checks the runtime type of the boxed value, not its number, so a
                // byte 0 still selects this branch while a boxed short of any value selects the
                // other.
                if ((dataResponse[6] is Byte))
                {
                    xdata.Fault = (byte) dataResponse[6];
                    xdata.Frecuency = (byte) dataResponse[7];
                    // Year at 8, month to second at 9 to 13, milliseconds from the ushort at 15.
                    xdata.OscilloDateTime = new DateTime((ushort) dataResponse[8], (byte) dataResponse[9],
                                                         (byte) dataResponse[10], (byte) dataResponse[11],
                                                         (byte) dataResponse[12], (byte) dataResponse[13],
                                                         (ushort) dataResponse[15]);
                    // Display form with a fixed " - " between date and time and colons inside the
                    // time, unlike the resource separators used for fault events.
                    xdata.OscilloDateTimeCulture = xdata.OscilloDateTime.ToShortDateString() + " - "
                                                   + xdata.OscilloDateTime.Hour.ToString().PadLeft(2, '0') + ":"
                                                   + xdata.OscilloDateTime.Minute.ToString().PadLeft(2, '0') + ":"
                                                   + xdata.OscilloDateTime.Second.ToString().PadLeft(2, '0') + "."
                                                   + xdata.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');
                    // Builds a compact sortable stamp for file names: the year, then two-digit
                    // month, day, hour, minute and second, then a three-digit millisecond. Month 3
                    // and millisecond 7 appear as 03 and 007, giving 17 characters for a
                    // four-digit year.
                    xdata.FileNameDateTime = xdata.OscilloDateTime.Year.ToString()
                                             + xdata.OscilloDateTime.Month.ToString().PadLeft(2, '0')
                                             + xdata.OscilloDateTime.Day.ToString().PadLeft(2, '0')
                                             + xdata.OscilloDateTime.Hour.ToString().PadLeft(2, '0')
                                             + xdata.OscilloDateTime.Minute.ToString().PadLeft(2, '0')
                                             + xdata.OscilloDateTime.Second.ToString().PadLeft(2, '0')
                                             + xdata.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');
                    // ToString accepts any boxed type, so only a missing index or a null element
                    // can fail these two reads.
                    xdata.Reserved = dataResponse[16].ToString();
                    xdata.EquipmentIdentifier = dataResponse[17].ToString();
                    // Skew must be a boxed int and FrecuencyBis a boxed ushort, or the cast throws
                    // and the whole entry is stored as an error.
                    xdata.Skew = (int) dataResponse[18];
                    xdata.FrecuencyBis = (ushort) dataResponse[19];
                }
                else
                {
                    // A boxed short unboxes directly. If index 6 holds another non-byte type, such
                    // as a ushort, this cast throws and the entry becomes an error.
                    xdata.Fault = (short) dataResponse[6];
                    // In this layout the ushort at index 14 holds seconds and milliseconds
                    // together, so second times 1000 is subtracted: second 12 with value 12345
                    // gives millisecond 345. A result outside 0 to 999 makes the constructor
                    // throw.
                    xdata.OscilloDateTime = new DateTime((ushort) dataResponse[7], (byte) dataResponse[8],
                                                         (byte) dataResponse[9], (byte) dataResponse[10],
                                                         (byte) dataResponse[11], (byte) dataResponse[12],
                                                         ((ushort) dataResponse[14]) - ((byte) dataResponse[12])*1000);
                    xdata.OscilloDateTimeCulture = xdata.OscilloDateTime.ToShortDateString() + " - " +
                                                   xdata.OscilloDateTime.Hour.ToString().PadLeft(2, '0') + ":" +
                                                   xdata.OscilloDateTime.Minute.ToString().PadLeft(2, '0') + ":" +
                                                   xdata.OscilloDateTime.Second.ToString().PadLeft(2, '0') + "." +
                                                   xdata.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');
                    xdata.FileNameDateTime = xdata.OscilloDateTime.Year.ToString() +
                                             xdata.OscilloDateTime.Month.ToString().PadLeft(2, '0') +
                                             xdata.OscilloDateTime.Day.ToString().PadLeft(2, '0') +
                                             xdata.OscilloDateTime.Hour.ToString().PadLeft(2, '0') +
                                             xdata.OscilloDateTime.Minute.ToString().PadLeft(2, '0') +
                                             xdata.OscilloDateTime.Second.ToString().PadLeft(2, '0') +
                                             xdata.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');


                    // Same trailing fields as the byte layout, each one index earlier.
                    xdata.Reserved = dataResponse[15].ToString();
                    xdata.EquipmentIdentifier = dataResponse[16].ToString();
                    xdata.Skew = (int) dataResponse[17];
                    xdata.FrecuencyBis = (ushort) dataResponse[18];
                }
                xdata.IsCorrect = true;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
            catch (Exception ex)
            {
                xdata.IsCorrect = false;
                xdata.ErrorDescription = ex.Message;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
        }

        /// <summary>
        /// Reads the report header when every count and the fault code arrive as ushort values.
        /// Date indexes match the byte branch of AddResponseDataOscillo, with Frecuency at 7 and
        /// the equipment identifier at 16.
        /// </summary>
        internal void AddResponseDataOscilloF(DefinitionGroup group, string packageName,
                                              string name, int? position,
                                              List<Object> dataResponse, DateTime dateTime)
        {
            var xdata = new CommandResponseOscilloReport();
            try
            {
                xdata.AnalogChannels = (ushort) dataResponse[0];
                xdata.DigialChannels = (ushort) dataResponse[1];
                xdata.FaultCycles = (ushort) dataResponse[2];
                xdata.TotalCycles = (ushort) dataResponse[3];
                xdata.SamplesCycles = (ushort) dataResponse[4];
                xdata.FaultRow = (ushort) dataResponse[5];
                // Unboxes as ushort first, because a boxed ushort cannot be unboxed straight to
                // short, then converts; in the default unchecked context 65535 becomes -1.
                xdata.Fault = (short) ((ushort) dataResponse[6]);
                xdata.Frecuency = (ushort) dataResponse[7];
                xdata.OscilloDateTime = new DateTime((ushort) dataResponse[8], (byte) dataResponse[9],
                                                     (byte) dataResponse[10], (byte) dataResponse[11],
                                                     (byte) dataResponse[12], (byte) dataResponse[13],
                                                     (ushort) dataResponse[15]);
                xdata.OscilloDateTimeCulture = xdata.OscilloDateTime.ToShortDateString() + " - " +
                                               xdata.OscilloDateTime.Hour.ToString().PadLeft(2, '0') + ":" +
                                               xdata.OscilloDateTime.Minute.ToString().PadLeft(2, '0') + ":" +
                                               xdata.OscilloDateTime.Second.ToString().PadLeft(2, '0') + "." +
                                               xdata.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');
                xdata.FileNameDateTime = xdata.OscilloDateTime.Year.ToString() +
                                         xdata.OscilloDateTime.Month.ToString().PadLeft(2, '0') +
                                         xdata.OscilloDateTime.Day.ToString().PadLeft(2, '0') +
                                         xdata.OscilloDateTime.Hour.ToString().PadLeft(2, '0') +
                                         xdata.OscilloDateTime.Minute.ToString().PadLeft(2, '0') +
                                         xdata.OscilloDateTime.Second.ToString().PadLeft(2, '0') +
                                         xdata.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');
                // Unlike AddResponseDataOscillo, this layout reads no Reserved, Skew or
                // FrecuencyBis fields.
                xdata.EquipmentIdentifier = dataResponse[16].ToString();
                xdata.IsCorrect = true;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
            catch (Exception ex)
            {
                xdata.IsCorrect = false;
                xdata.ErrorDescription = ex.Message;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
        }

        /// <summary>
        /// Reads the same index layout and types as AddResponseDataOscilloF, so equal input gives
        /// equal report objects.
        /// </summary>
        internal void AddResponseDataOscilloG(DefinitionGroup group, string packageName,
                                              string name, int? position,
                                              List<Object> dataResponse, DateTime dateTime)
        {
            var xdata = new CommandResponseOscilloReport();
            try
            {
                xdata.AnalogChannels = (ushort) dataResponse[0];
                xdata.DigialChannels = (ushort) dataResponse[1];
                xdata.FaultCycles = (ushort) dataResponse[2];
                xdata.TotalCycles = (ushort) dataResponse[3];
                xdata.SamplesCycles = (ushort) dataResponse[4];
                xdata.FaultRow = (ushort) dataResponse[5];
                xdata.Fault = (short) ((ushort) dataResponse[6]);
                xdata.Frecuency = (ushort) dataResponse[7];
                xdata.OscilloDateTime = new DateTime((ushort) dataResponse[8], (byte) dataResponse[9],
                                                     (byte) dataResponse[10], (byte) dataResponse[11],
                                                     (byte) dataResponse[12], (byte) dataResponse[13],
                                                     (ushort) dataResponse[15]);
                xdata.OscilloDateTimeCulture = xdata.OscilloDateTime.ToShortDateString() + " - " +
                                               xdata.OscilloDateTime.Hour.ToString().PadLeft(2, '0') + ":" +
                                               xdata.OscilloDateTime.Minute.ToString().PadLeft(2, '0') + ":" +
                                               xdata.OscilloDateTime.Second.ToString().PadLeft(2, '0') + "." +
                                               xdata.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');
                xdata.FileNameDateTime = xdata.OscilloDateTime.Year.ToString() +
                                         xdata.OscilloDateTime.Month.ToString().PadLeft(2, '0') +
                                         xdata.OscilloDateTime.Day.ToString().PadLeft(2, '0') +
                                         xdata.OscilloDateTime.Hour.ToString().PadLeft(2, '0') +
                                         xdata.OscilloDateTime.Minute.ToString().PadLeft(2, '0') +
                                         xdata.OscilloDateTime.Second.ToString().PadLeft(2, '0') +
                                         xdata.OscilloDateTime.Millisecond.ToString().PadLeft(3, '0');

                xdata.EquipmentIdentifier = dataResponse[16].ToString();
                xdata.IsCorrect = true;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
            catch (Exception ex)
            {
                xdata.IsCorrect = false;
                xdata.ErrorDescription = ex.Message;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
        }

        /// <summary>
        /// Reads one channel description: a short feature number at 0, three strings from the
        /// ToString of indexes 1 to 3, and a float scale at 4. A boxed double at 4 would fail the
        /// float cast and produce an error entry.
        /// </summary>
        internal void AddResponseDataOscilloFeature(DefinitionGroup group, string packageName,
                                                    string name, int? position,
                                                    List<Object> dataResponse, DateTime dateTime)
        {
            var xdata = new CommandResponseOscilloFeature();
            try
            {
                xdata.Feature = (short) dataResponse[0];
                xdata.ChannelType = dataResponse[1].ToString();
                xdata.Channel = dataResponse[2].ToString();
                xdata.ChannelUnity = dataResponse[3].ToString();
                xdata.Scale = (float) dataResponse[4];
                xdata.IsCorrect = true;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
            catch (Exception ex)
            {
                xdata.IsCorrect = false;
                xdata.ErrorDescription = ex.Message;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
        }

        /// <summary>
        /// Each Row method reads one sample row: a short row number at 0, then analog samples as
        /// shorts and digital words as ushorts, in the order they are added. This layout holds 4
        /// analog values at 1 to 4 and 5 digital words at 5 to 9, ten items in all.
        /// </summary>
        internal void AddResponseDataOscilloDataRowA(DefinitionGroup group, string packageName,
                                                     string name, int? position,
                                                     List<Object> dataResponse, DateTime dateTime)
        {
            var xdata = new CommandResponseOscilloDataRow();
            try
            {
                xdata.Row = (short) dataResponse[0];
                // AddAnalogData and AddDigitalData are called in index order, and that order is
                // the order the samples are handed to the row object.
                xdata.AddAnalogData((short) dataResponse[1]);
                xdata.AddAnalogData((short) dataResponse[2]);
                xdata.AddAnalogData((short) dataResponse[3]);
                xdata.AddAnalogData((short) dataResponse[4]);
                xdata.AddDigitalData((ushort) dataResponse[5]);
                xdata.AddDigitalData((ushort) dataResponse[6]);
                xdata.AddDigitalData((ushort) dataResponse[7]);
                xdata.AddDigitalData((ushort) dataResponse[8]);
                xdata.AddDigitalData((ushort) dataResponse[9]);
                xdata.IsCorrect = true;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
            catch (Exception ex)
            {
                xdata.IsCorrect = false;
                xdata.ErrorDescription = ex.Message;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
        }

        /// <summary>
        /// Layout with 8 analog samples at indexes 1 to 8 and 8 digital words at 9 to 16, seventeen
        /// items in all.
        /// </summary>
        internal void AddResponseDataOscilloDataRowB(DefinitionGroup group, string packageName,
                                                     string name, int? position,
                                                     List<Object> dataResponse, DateTime dateTime)
        {
            var xdata = new CommandResponseOscilloDataRow();
            try
            {
                xdata.Row = (short) dataResponse[0];
                xdata.AddAnalogData((short) dataResponse[1]);
                xdata.AddAnalogData((short) dataResponse[2]);
                xdata.AddAnalogData((short) dataResponse[3]);
                xdata.AddAnalogData((short) dataResponse[4]);
                xdata.AddAnalogData((short) dataResponse[5]);
                xdata.AddAnalogData((short) dataResponse[6]);
                xdata.AddAnalogData((short) dataResponse[7]);
                xdata.AddAnalogData((short) dataResponse[8]);
                xdata.AddDigitalData((ushort) dataResponse[9]);
                xdata.AddDigitalData((ushort) dataResponse[10]);
                xdata.AddDigitalData((ushort) dataResponse[11]);
                xdata.AddDigitalData((ushort) dataResponse[12]);
                xdata.AddDigitalData((ushort) dataResponse[13]);
                xdata.AddDigitalData((ushort) dataResponse[14]);
                xdata.AddDigitalData((ushort) dataResponse[15]);
                xdata.AddDigitalData((ushort) dataResponse[16]);
                // Like the other layouts, this success path sets IsCorrect before adding the entry.
                xdata.IsCorrect = true;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
            catch (Exception ex)
            {
                xdata.IsCorrect = false;
                xdata.ErrorDescription = ex.Message;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
        }

        /// <summary>
        /// Layout with 4 analog samples at 1 to 4 and 2 digital words at 5 and 6, seven items in
        /// all.
        /// </summary>
        internal void AddResponseDataOscilloDataRowC(DefinitionGroup group, string packageName,
                                                     string name, int? position,
                                                     List<Object> dataResponse, DateTime dateTime)
        {
            var xdata = new CommandResponseOscilloDataRow();
            try
            {
                xdata.Row = (short) dataResponse[0];
                xdata.AddAnalogData((short) dataResponse[1]);
                xdata.AddAnalogData((short) dataResponse[2]);
                xdata.AddAnalogData((short) dataResponse[3]);
                xdata.AddAnalogData((short) dataResponse[4]);
                xdata.AddDigitalData((ushort) dataResponse[5]);
                xdata.AddDigitalData((ushort) dataResponse[6]);
                xdata.IsCorrect = true;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
            catch (Exception ex)
            {
                xdata.IsCorrect = false;
                xdata.ErrorDescription = ex.Message;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
        }

        /// <summary>
        /// Layout with 4 analog samples at 1 to 4 and 3 digital words at 5 to 7, eight items in
        /// all.
        /// </summary>
        internal void AddResponseDataOscilloDataRowD(DefinitionGroup group, string packageName,
                                                     string name, int? position,
                                                     List<Object> dataResponse, DateTime dateTime)
        {
            var xdata = new CommandResponseOscilloDataRow();
            try
            {
                xdata.Row = (short) dataResponse[0];
                xdata.AddAnalogData((short) dataResponse[1]);
                xdata.AddAnalogData((short) dataResponse[2]);
                xdata.AddAnalogData((short) dataResponse[3]);
                xdata.AddAnalogData((short) dataResponse[4]);
                xdata.AddDigitalData((ushort) dataResponse[5]);
                xdata.AddDigitalData((ushort) dataResponse[6]);
                xdata.AddDigitalData((ushort) dataResponse[7]);
                xdata.IsCorrect = true;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
            catch (Exception ex)
            {
                xdata.IsCorrect = false;
                xdata.ErrorDescription = ex.Message;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
        }

        /// <summary>
        /// Layout with 4 analog samples at 1 to 4 and 4 digital words at 5 to 8, nine items in all.
        /// </summary>
        internal void AddResponseDataOscilloDataRowE(DefinitionGroup group, string packageName,
                                                     string name, int? position,
                                                     List<Object> dataResponse, DateTime dateTime)
        {
            var xdata = new CommandResponseOscilloDataRow();
            try
            {
                xdata.Row = (short) dataResponse[0];
                xdata.AddAnalogData((short) dataResponse[1]);
                xdata.AddAnalogData((short) dataResponse[2]);
                xdata.AddAnalogData((short) dataResponse[3]);
                xdata.AddAnalogData((short) dataResponse[4]);
                xdata.AddDigitalData((ushort) dataResponse[5]);
                xdata.AddDigitalData((ushort) dataResponse[6]);
                xdata.AddDigitalData((ushort) dataResponse[7]);
                xdata.AddDigitalData((ushort) dataResponse[8]);
                xdata.IsCorrect = true;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
            catch (Exception ex)
            {
                xdata.IsCorrect = false;
                xdata.ErrorDescription = ex.Message;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
        }

        /// <summary>
        /// Wider row stored in CommandResponseOscilloDataRowF: a ushort row number at 0, 10 short
        /// analog samples at 1 to 10 and 3 uint digital words at 11 to 13. That makes fourteen
        /// items, the same record the G methods repeat.
        /// </summary>
        internal void AddResponseDataOscilloDataRowF(DefinitionGroup group, string packageName,
                                                     string name, int? position,
                                                     List<Object> dataResponse, DateTime dateTime)
        {
            var xdata = new CommandResponseOscilloDataRowF();
            try
            {
                // Row is unboxed as ushort here, unlike the short row number of the smaller
                // layouts, so a boxed short at index 0 fails.
                xdata.Row = (ushort) dataResponse[0];
                xdata.AddAnalogData((short) dataResponse[1]);
                xdata.AddAnalogData((short) dataResponse[2]);
                xdata.AddAnalogData((short) dataResponse[3]);
                xdata.AddAnalogData((short) dataResponse[4]);
                xdata.AddAnalogData((short) dataResponse[5]);
                xdata.AddAnalogData((short) dataResponse[6]);
                xdata.AddAnalogData((short) dataResponse[7]);
                xdata.AddAnalogData((short) dataResponse[8]);
                xdata.AddAnalogData((short) dataResponse[9]);
                xdata.AddAnalogData((short) dataResponse[10]);
                // Digital words are unboxed as uint, so each must arrive as a boxed 32-bit
                // unsigned value.
                xdata.AddDigitalData((uint) dataResponse[11]);
                xdata.AddDigitalData((uint) dataResponse[12]);
                xdata.AddDigitalData((uint) dataResponse[13]);
                xdata.IsCorrect = true;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
            catch (Exception ex)
            {
                xdata.IsCorrect = false;
                xdata.ErrorDescription = ex.Message;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
        }

        /// <summary>
        /// Splits a list of consecutive 14-item rows into one entry per row. The detail call
        /// returns the start of the next row, or -1 once the list is exhausted or a row number is
        /// 0, which ends the loop. An empty list adds nothing.
        /// </summary>
        internal void AddResponseDataOscilloDataRowG(DefinitionGroup group, string packageName,
                                                     string name, int? position,
                                                     List<Object> dataResponse, DateTime dateTime)
        {
            var index = 0;
            while (index >= 0)
            {
                index = AddResponseDataOscilloDataRowDetailG(group, packageName, name, position,
                                                           dataResponse,
                                                           dateTime, index);
            }
        }

        /// <summary>
        /// Handles the row starting at index and returns where the next one begins. It returns -1
        /// when index is at or past the end or the row number there is 0, so a zero row number ends
        /// the sequence. For a 30-item list with nonzero row numbers at 0, 14 and 28, rows 0 and 14
        /// are added normally. The read at 28 runs past the end and is added as an error entry, and
        /// the result 42 makes the next call return -1.
        /// </summary>
        internal int AddResponseDataOscilloDataRowDetailG(DefinitionGroup group, string packageName,
                                                          string name, int? position,
                                                          List<Object> dataResponse, DateTime dateTime,
                                                          int index)
        {
            var result = index;
            // The unboxing test stands outside the try, so an element at index that is not a boxed
            // ushort throws InvalidCastException out of this method and the calling loop rather
            // than becoming an error entry.
            if (dataResponse.Count() > index && (ushort) dataResponse[index] != 0)
            {
                var xdata = new CommandResponseOscilloDataRowF();
                try
                {
                    // Read again inside the try; the value tested by the guard is not kept.
                    xdata.Row = (ushort) dataResponse[index];
                    xdata.AddAnalogData((short) dataResponse[index + 1]);
                    xdata.AddAnalogData((short) dataResponse[index + 2]);
                    xdata.AddAnalogData((short) dataResponse[index + 3]);
                    xdata.AddAnalogData((short) dataResponse[index + 4]);
                    xdata.AddAnalogData((short) dataResponse[index + 5]);
                    xdata.AddAnalogData((short) dataResponse[index + 6]);
                    xdata.AddAnalogData((short) dataResponse[index + 7]);
                    xdata.AddAnalogData((short) dataResponse[index + 8]);
                    xdata.AddAnalogData((short) dataResponse[index + 9]);
                    xdata.AddAnalogData((short) dataResponse[index + 10]);
                    xdata.AddDigitalData((uint) dataResponse[index + 11]);
                    xdata.AddDigitalData((uint) dataResponse[index + 12]);
                    xdata.AddDigitalData((uint) dataResponse[index + 13]);
                    xdata.IsCorrect = true;
                    this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
                    // Set only after the entry is added. The catch path also moves past the row.
                    result = index + 14;
                }
                catch (Exception ex)
                {
                    xdata.IsCorrect = false;
                    xdata.ErrorDescription = ex.Message;
                    this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
                    // Advancing by the full record width even after a failure keeps the following
                    // rows aligned. It also stops the loop from retrying the same index forever.
                    result = index + 14;
                }
            }
            else
            {
                // Negative is the stop signal the calling loop tests with index >= 0.
                result = -1;
            }
            return result;
        }

        #endregion

        #region Demand

        /// <summary>
        /// Reads one demand record: a ushort at 0, a date from the year at 1 and month, day, hour
        /// and minute bytes at 2 to 5, then six floats at 6 to 11. Seconds and milliseconds are
        /// fixed at zero and the kind is Local. A record whose date equals the fixed comparison
        /// value below is still added, but marked not correct with the text "Null".
        /// </summary>
        internal void AddResponseDataDemand(DefinitionGroup group, string packageName,
                                            string name, int? position,
                                            List<Object> dataResponse, DateTime dateTime)
        {
            var xdata = new CommandResponseDemand();
            try
            {
                xdata.Antique = (ushort) dataResponse[0];
                // Minute precision only; this layout carries no seconds.
                xdata.DemandDateTime = new DateTime((ushort) dataResponse[1], (byte) dataResponse[2],
                                                    (byte) dataResponse[3], (byte) dataResponse[4],
                                                    (byte) dataResponse[5], 0, 0, DateTimeKind.Local);
                // Shows the date and hour:minute only, matching the minute precision of the stored
                // value.
                xdata.DemandDataTimeCulture = xdata.DemandDateTime.ToShortDateString() + " - "
                                              + xdata.DemandDateTime.Hour.ToString().PadLeft(2, '0') + ":"
                                              + xdata.DemandDateTime.Minute.ToString().PadLeft(2, '0');
                xdata.MeasureAsociated1 = (float) dataResponse[6];
                xdata.MeasureAsociated2 = (float) dataResponse[7];
                xdata.MeasureAsociated3 = (float) dataResponse[8];
                xdata.MeasureAsociated4 = (float) dataResponse[9];
                xdata.MeasureAsociated5 = (float) dataResponse[10];
                xdata.MeasureAsociated6 = (float) dataResponse[11];
                // DateTime equality compares ticks and ignores Kind, so the Local value built
                // above matches this unspecified one whenever the fields agree.
                if (xdata.DemandDateTime == new DateTime(2000, 1, 1, 0, 0, 0))
                {
                    xdata.IsCorrect = false;
                    // The entry still carries the parsed measures; only the flag and the text
                    // differ from a correct one.
                    xdata.ErrorDescription = "Null";
                }
                else
                {
                    xdata.IsCorrect = true;
                }
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
            catch (Exception ex)
            {
                xdata.IsCorrect = false;
                xdata.ErrorDescription = ex.Message;
                this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
            }
        }

        /// <summary>
        /// Splits a list of consecutive 12-item demand records into one entry each, looping until
        /// the detail call returns -1. An empty list adds nothing.
        /// </summary>
        internal void AddResponseDataDemandG(DefinitionGroup group, string packageName,
                                             string name, int? position,
                                             List<Object> dataResponse, DateTime dateTime)
        {
            var index = 0;
            while (index >= 0)
            {
                index = AddResponseDataDemandDetailG(group, packageName, name, position, dataResponse,
                                                   dateTime, index);
            }
        }

        /// <summary>
        /// Same stepping rules as AddResponseDataOscilloDataRowDetailG with a record width of 12: a
        /// ushort 0 at index, or an index at or past the end, returns -1. With 24 items and nonzero
        /// values at 0 and 12, the calls return 12, 24 and then -1, adding two entries.
        /// </summary>
        internal int AddResponseDataDemandDetailG(DefinitionGroup group, string packageName,
                                                  string name, int? position,
                                                  List<Object> dataResponse, DateTime dateTime,
                                                  int index)
        {
            var result = index;
            // The guard value is the same ushort later stored as Antique, so a record whose first
            // value is 0 ends the sequence instead of being added.
            if (dataResponse.Count() > index && (ushort) dataResponse[index] != 0)
            {
                var xdata = new CommandResponseDemand();
                try
                {
                    xdata.Antique = (ushort) dataResponse[index];
                    xdata.DemandDateTime = new DateTime((ushort) dataResponse[index + 1],
                                                        (byte) dataResponse[index + 2],
                                                        (byte) dataResponse[index + 3],
                                                        (byte) dataResponse[index + 4],
                                                        (byte) dataResponse[index + 5], 0, 0,
                                                        DateTimeKind.Local);
                    xdata.DemandDataTimeCulture = xdata.DemandDateTime.ToShortDateString() + " - "
                                                  + xdata.DemandDateTime.Hour.ToString().PadLeft(2, '0') + ":"
                                                  + xdata.DemandDateTime.Minute.ToString().PadLeft(2, '0');
                    xdata.MeasureAsociated1 = (float) dataResponse[index + 6];
                    xdata.MeasureAsociated2 = (float) dataResponse[index + 7];
                    xdata.MeasureAsociated3 = (float) dataResponse[index + 8];
                    xdata.MeasureAsociated4 = (float) dataResponse[index + 9];
                    xdata.MeasureAsociated5 = (float) dataResponse[index + 10];
                    xdata.MeasureAsociated6 = (float) dataResponse[index + 11];
                    // As in the single-record version, the comparison date marks the entry
                    // incorrect but still adds it, and the step to the next record is the same
                    // either way.
                    if (xdata.DemandDateTime == new DateTime(2000, 1, 1, 0, 0, 0))
                    {
                        xdata.IsCorrect = false;
                        xdata.ErrorDescription = "Null";
                    }
                    else
                    {
                        xdata.IsCorrect = true;
                    }
                    this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
                    result = index + 12;
                }
                catch (Exception ex)
                {
                    xdata.IsCorrect = false;
                    xdata.ErrorDescription = ex.Message;
                    this.Add(new CommandResponse(group, packageName, name, position.Value, xdata, dateTime));
                    // Moving on by 12 after a failure keeps later records aligned with their start
                    // index.
                    result = index + 12;
                }
            }
            else
            {
                result = -1;
            }
            return result;
        }

        #endregion
    }

    /// <summary>
    /// Pairs an unsigned address with a byte array. Neither is validated, so Data may be null or
    /// empty.
    /// </summary>
    public class CommandResponseConfiguration
    {
        public uint Address { get; set; }

        public byte[] Data { get; set; }
    }

    /// <summary>
    /// Carries the outcome of a configuration write. The constructor sets IsCorrect,
    /// ErrorDescription, ErrorType and MessageSend, while TimeLocated, Table, IdSetting and Id keep
    /// their defaults until set elsewhere.
    /// </summary>
    public class CommandResponseWriteConfiguration
    {
        /// <summary>
        /// With error false the write is correct, and errorDescription and errorType are ignored.
        /// With error true and a non-null errorDescription, that text and errorType are kept. With
        /// error true and a null description, a list of at least two items supplies the text from
        /// dataResponse[1] and sets the type to AgentModbusWriteConfigurationError, and a third
        /// item supplies MessageSend. With fewer than two items, ErrorDescription stays null and
        /// ErrorType keeps its default.
        /// </summary>
        public CommandResponseWriteConfiguration(List<object> dataResponse, bool error,
                                                 string errorDescription,
                                                 Dalnonia.SICom.Infrastructure.Hardware.
                                                     AgentModbusErrorType errorType)
        {
            // Checked first, so even a successful write needs a list, which may be empty.
            if (dataResponse == null) throw new ArgumentNullException("dataResponse");
            if (error)
            {
                this.IsCorrect = false;
                if (errorDescription != null)
                {
                    this.ErrorDescription = errorDescription;
                    this.ErrorType = errorType;
                }
                else
                {
                    if (dataResponse.Count > 1)
                    {
                        // Index 0 is not read here; only the second and third items carry text for
                        // this case.
                        this.ErrorDescription = dataResponse[1].ToString();
                        this.ErrorType = Dalnonia.SICom.Infrastructure.Hardware.AgentModbusErrorType.
                            AgentModbusWriteConfigurationError;
                        if (dataResponse.Count > 2) this.MessageSend = dataResponse[2].ToString();
                    }
                }
            }
            else
            {
                this.IsCorrect = true;
            }
        }

        public bool IsCorrect { get; set; }

        public string ErrorDescription { get; set; }

        public Dalnonia.SICom.Infrastructure.Hardware.AgentModbusErrorType ErrorType { get; set; }

        public string TimeLocated { get; set; }

        /// <summary>
        /// Private setter: only the constructor fills it, from the third list item in the fallback
        /// error case.
        /// </summary>
        public string MessageSend { get; private set; }

        public int Table { get; set; }

        public Guid IdSetting { get; set; }

        public int Id { get; set; }
    }
}
