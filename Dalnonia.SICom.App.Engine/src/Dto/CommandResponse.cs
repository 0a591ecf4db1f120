/*
 * Carries one device answer as shared metadata (group, package name, name, position, timestamp,
 * error flag and message) plus many nullable typed payload properties, of which each constructor
 * fills at most one. Every constructor is internal, and the overloads differ mainly in the payload
 * parameter's type, so the compile-time type of that argument decides which Data* property is set.
 * After construction Id, Group, PackageName, Position, ResponseDateTime and SubGroup are fixed,
 * while the names, the error fields and every payload stay writable. No constructor checks its
 * inputs: nulls, empty strings and empty lists are stored as passed.
 */
namespace Dalnonia.SICom.App.Engine.Dto
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Holds one answer read back from a device: each constructor fills exactly one Data* payload
    /// and leaves every other payload at null, so callers find the value by checking which payload
    /// is set. Error and MessageError travel alongside; a set Error does not clear the payload.
    /// </summary>
    public class CommandResponse
    {
        // Constructors
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, float? dataFloat, DateTime dateTime, int? id)
        {
            // Id is assigned only by the seven scalar and text constructors; every list, record
            // and error constructor leaves it null.
            this.Id = id;
            // Group, Name and PackageName are copied with no null check. Every constructor assigns
            // them, so one of them is null only when the caller passed null.
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            // A null dataFloat is accepted and leaves every payload null. With Error false, such
            // an answer looks empty rather than failed, and the same holds for each scalar, text
            // and list overload.
            this.DataFloat = dataFloat;
            // ResponseDateTime is a non-nullable DateTime taken from the caller. The class never
            // reads the clock, so the stamp is whatever the builder passed.
            this.ResponseDateTime = dateTime;
            // Scalar answers are always built as successes; a failed scalar read must use the
            // error-only constructor instead.
            this.Error = false;
        }

        /// <summary>
        /// Overloads of this seven-parameter shape differ only in the payload type, so the
        /// argument's static type picks the overload. A ushort variable goes to the ushort?
        /// overload rather than int? or uint?, because that conversion is the better match. A bare
        /// null literal is ambiguous and must be cast, e.g. (int?)null.
        /// </summary>
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, int? dataInt32, DateTime dateTime, int? id)
        {
            this.Id = id;
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataInt32 = dataInt32;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        /// <summary>
        /// DataUInt32 keeps the full unsigned range, e.g. 4294967295, which DataInt32 cannot hold.
        /// DataBitArray32 reads only DataInt32, so a UInt32 answer has no bit view.
        /// </summary>
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, uint? dataUInt32, DateTime dateTime, int? id)
        {
            this.Id = id;
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataUInt32 = dataUInt32;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        /// <summary>
        /// A ushort answer stays in DataUInt16 even though int? could hold its value, so a reader
        /// that checks only DataInt32 will miss it.
        /// </summary>
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, ushort? dataUInt16, DateTime dateTime, int? id)
        {
            this.Id = id;
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataUInt16 = dataUInt16;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }
        
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, byte? databyte, DateTime dateTime, int? id)
        {
            this.Id = id;
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataByte = databyte;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }
        
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, string dataText, DateTime dateTime, int? id)
        {
            this.Id = id;
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            // Text is stored as given; an empty string stays empty and is not treated as missing.
            this.DataText = dataText;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        /// <summary>
        /// The IP flag only separates this overload from the DataText one with the same leading
        /// parameters; its value is never read, so passing null, true or false all store the text
        /// in DataIp.
        /// </summary>
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, string dataIp, DateTime dateTime, int? id, bool? IP)
        {
            // To reach this overload the eighth argument must be supplied. If it is left out, the
            // same string goes to the DataText overload instead and DataIp stays null.
            this.Id = id;
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            // DataIp holds the raw string, with no address parsing or format check.
            this.DataIp = dataIp;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }
     
        /// <summary>
        /// List constructors take no id and keep the caller's list reference as is; an empty list
        /// is stored, not turned into null.
        /// </summary>
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, List<string> dataList, DateTime dateTime)
        {
            // Because the reference is kept, later changes the caller makes to that list show
            // through DataListText.
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataListText = dataList;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, List<ushort> dataList, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataListUint16 = dataList;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        /// <summary>
        /// A List&lt;ushort&gt; does not convert to List&lt;uint&gt;, since generic lists are
        /// invariant. That is why each element type needs its own overload and its own property.
        /// </summary>
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, List<uint> dataList, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataListUint32 = dataList;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        /// <summary>
        /// Six-parameter overloads (lists, configuration, and every event, fault, oscillography and
        /// demand record) also resolve by the payload's static type. A null payload must therefore
        /// be cast to the intended class or the call is ambiguous.
        /// </summary>
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseConfiguration dataConfiguration, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            // Answers from this overload always have Error false. A failed configuration read has
            // to go through the atom-item or write overload, or the error-only one, which take an
            // error flag.
            this.DataConfiguration = dataConfiguration;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        /// <summary>
        /// From here on, several constructors take an explicit error flag and message, so a payload
        /// can be present together with Error set to true.
        /// </summary>
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseConfigurationAtomItem dataConfigurationItem, DateTime dateTime, bool error, string messageError = null)
        {
            // messageError defaults to null here. A call that sets error true but omits the
            // message gives Error true with MessageError null.
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataConfigurationItem = dataConfigurationItem;
            this.ResponseDateTime = dateTime;
            this.Error = error;
            this.MessageError = messageError;
        }

        /// <summary>
        /// Unlike the atom-item overload, messageError has no default here, so callers must pass
        /// it, even if only as null.
        /// </summary>
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseWriteConfiguration dataConfigurationItem, DateTime dateTime, bool error, string messageError)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataWriteOperationConfiguration = dataConfigurationItem;
            this.ResponseDateTime = dateTime;
            this.Error = error;
            this.MessageError = messageError;
        }

        /// <summary>
        /// Error-only answer: no position and no payload, so every Data* property stays null and
        /// Position stays null.
        /// </summary>
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, bool error, string messageError, DateTime dateTime)
        {
            // Its parameter order differs from every other overload: error and messageError come
            // before dateTime, and there is no position argument. Argument lists cannot be copied
            // across from a payload constructor unchanged.
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Error = error;
            this.ResponseDateTime = dateTime;
            this.MessageError = messageError;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseGeneralInfo dataGeneralInfo, DateTime dateTime, bool error, string messageError = null)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataGeneralInfo = dataGeneralInfo;
            this.ResponseDateTime = dateTime;
            // Error is taken straight from the caller and the general-info reference is stored
            // either way, so readers should test Error before using DataGeneralInfo.
            this.Error = error;
            this.MessageError = messageError;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseIdentifier dataIdentifier, DateTime dateTime, bool error, string messageError = null)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataIdentifier = dataIdentifier;
            this.ResponseDateTime = dateTime;
            this.Error = error;
            this.MessageError = messageError;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseSerial dataSerial, DateTime dateTime, bool error, string messageError = null)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataSerial = dataSerial;
            this.ResponseDateTime = dateTime;
            this.Error = error;
            this.MessageError = messageError;
        }

        /// <summary>
        /// When no translated name is given, NameTranslated falls back to Name so display code
        /// always has a label. Only the state, button, maneuver, measure and counter constructors
        /// set it; all others leave it null.
        /// </summary>
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseState dataState, DateTime dateTime, bool error, string messageError, string nameTranslated = null)
        {
            this.Group = definition;
            this.Name = name;
            // Only null triggers the fallback. For example, name "A" with nameTranslated "" gives
            // NameTranslated "", while name "A" with null gives "A".
            this.NameTranslated = nameTranslated ?? name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataState = dataState;
            this.ResponseDateTime = dateTime;
            this.Error = error;
            this.MessageError = messageError;
        }

        /// <summary>
        /// The button, maneuver, measure and counter overloads repeat the state overload step for
        /// step; only the Data* property they fill differs.
        /// </summary>
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseButton dataButton, DateTime dateTime, bool error, string messageError, string nameTranslated = null)
        {
            this.Group = definition;
            this.Name = name;
            this.NameTranslated = nameTranslated ?? name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataButton = dataButton;
            this.ResponseDateTime = dateTime;
            this.Error = error;
            this.MessageError = messageError;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseManeuver dataManeuver, DateTime dateTime, bool error, string messageError, string nameTranslated = null)
        {
            this.Group = definition;
            this.Name = name;
            this.NameTranslated = nameTranslated ?? name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataManeuver = dataManeuver;
            this.ResponseDateTime = dateTime;
            this.Error = error;
            this.MessageError = messageError;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseMeasure dataMeasure, DateTime dateTime, bool error, string messageError, string nameTranslated = null)
        {
            this.Group = definition;
            this.Name = name;
            this.NameTranslated = nameTranslated ?? name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataMeasure = dataMeasure;
            this.ResponseDateTime = dateTime;
            this.Error = error;
            this.MessageError = messageError;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseCounter dataCounter, DateTime dateTime, bool error, string messageError, string nameTranslated = null)
        {
            this.Group = definition;
            this.Name = name;
            this.NameTranslated = nameTranslated ?? name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataCounter = dataCounter;
            this.ResponseDateTime = dateTime;
            this.Error = error;
            this.MessageError = messageError;
        }

        /// <summary>
        /// Event, fault, oscillography and demand answers are always built as successes; any
        /// per-record failure lives in the payload's own IsCorrect and ErrorDescription.
        /// </summary>
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseEventInfo dataEventInfo, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataEventInfo = dataEventInfo;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseEvent dataEvent, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;            
            this.DataEvent = dataEvent;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseFault dataFault, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataFault = dataFault;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        /// <summary>
        /// Each fault variant (base, ExtendF, G, H, J, NumberFaultF, NumberFaultG) has its own
        /// class and property. A reader must check the property that matches the variant requested,
        /// because the others stay null.
        /// </summary>
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseFaultExtendF dataFault, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataFaultExtendF = dataFault;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseFaultExtendG dataFault, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataFaultExtendG = dataFault;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseFaultExtendH dataFault, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataFaultExtendH = dataFault;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseFaultExtendJ dataFault, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataFaultExtendJ = dataFault;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseNumberFaultF dataFault, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataNumberFaultF = dataFault;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseNumberFaultG dataFault, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataNumberFaultG = dataFault;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseOscilloReport dataOscilloReport, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            // Report, feature and the two row types each have their own property, so one answer
            // carries only one kind of oscillography data.
            this.DataOscilloReport = dataOscilloReport;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }
        
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseOscilloFeature dataOscilloFeature, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataOscilloFeature = dataOscilloFeature;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseOscilloDataRow dataOscilloDataRow, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataOscilloDataRow = dataOscilloDataRow;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseOscilloDataRowF dataOscilloDataRowF, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataOscilloDataRowF = dataOscilloDataRowF;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseDemand dataDemand, DateTime dateTime)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataDemand = dataDemand;
            this.ResponseDateTime = dateTime;
            this.Error = false;
        }

        /// <summary>
        /// DataDateTime is the payload, while ResponseDateTime is the stamp every constructor
        /// takes. They come from separate arguments and may differ.
        /// </summary>
        internal CommandResponse(DefinitionGroup definition, string packageName, string name, int? position, CommandResponseDateTime dataDateTime, DateTime dateTime, bool error, string messageError)
        {
            this.Group = definition;
            this.Name = name;
            this.PackageName = packageName;
            this.Position = position;
            this.DataDateTime = dataDateTime;
            this.ResponseDateTime = dateTime;
            this.Error = error;
            this.MessageError = messageError;
        }

        // Propiedades
        public int? Id { get; private set; }

        public DefinitionGroup Group { get; private set; }
        
        public string PackageName { get; private set; }
                
        /// <summary>
        /// Name and NameTranslated stay settable after construction so a caller can rename the
        /// answer; Group, PackageName and Position cannot change.
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// The null fallback runs only in the constructor, so assigning Name later does not update
        /// NameTranslated. NameTranslated stays null for the constructors that don't set it.
        /// </summary>
        public string NameTranslated { get; set; }
        
        /// <summary>
        /// PositionWatch is set by no constructor; it stays null until assigned from outside.
        /// </summary>
        public int? PositionWatch { get; set; }

        /// <summary>
        /// Position is null both for error-only answers and when a caller passes null. Its private
        /// setter means only a constructor can set it.
        /// </summary>
        public int? Position { get; private set; }
        
        /// <summary>
        /// DateTime is a value type, so ResponseDateTime is never null, and its private setter
        /// fixes it at construction.
        /// </summary>
        public DateTime ResponseDateTime { get; private set; }

        /// <summary>
        /// Error and MessageError can be reassigned later. Setting Error back to false does not
        /// clear MessageError.
        /// </summary>
        public bool Error { get; set; }

        public string MessageError { get; set; }

        /// <summary>
        /// SubGroup has a private setter and no constructor assigns it, so it is always null.
        /// </summary>
        public int? SubGroup { get; private set; }

        /// <summary>
        /// Each Data* setter is public, so the one-payload rule holds only at construction;
        /// assigning a second payload later leaves both set.
        /// </summary>
        public float? DataFloat { get; set; }

        public int? DataInt32 { get; set; }

        public uint? DataUInt32 { get; set; }

        public ushort? DataUInt16 { get; set; }

        public byte? DataByte { get; set; }

        public string DataText { get; set; }

        public string DataIp { get; set; }
        
        public List<string> DataListText { get; set; }

        public List<ushort> DataListUint16 { get; set; }

        public List<uint> DataListUint32 { get; set; }

        /// <summary>
        /// DataListFloat, DataMeasureGroup and DataCounterGroup have no constructor; they are only
        /// filled by assignment after construction.
        /// </summary>
        public List<float> DataListFloat { get; set; }

        /// <summary>
        /// Builds a fresh 32-bit view of DataInt32 on each read, bit 0 being the lowest bit; e.g. 5
        /// gives bits 0 and 2 true. It throws InvalidOperationException when DataInt32 is null,
        /// which is the case for every non-Int32 answer.
        /// </summary>
        public BitArray DataBitArray32
        {
            // BitArray(int[]) takes all 32 bits of each value, so negative numbers work too: -1
            // gives all 32 bits true and int.MinValue gives only bit 31. Changing the returned
            // array does not alter DataInt32.
            get { return new BitArray(new[] { this.DataInt32.Value }); }
        }

        public CommandResponseGeneralInfo DataGeneralInfo { get; set; }

        public CommandResponseSerial DataSerial { get; set; }
        
        public CommandResponseIdentifier DataIdentifier { get; set; }
                
        public CommandResponseState DataState { get; set; }
        
        public CommandResponseButton DataButton { get; set; }
                
        public CommandResponseManeuver DataManeuver { get; set; }

        public CommandResponseMeasure DataMeasure { get; set; }

        public CommandResponseMeasureGroup DataMeasureGroup { get; set; }

        public CommandResponseCounter DataCounter { get; set; }

        public CommandResponseCounterGroup DataCounterGroup { get; set; }

        public CommandResponseEventInfo DataEventInfo { get; set; }
        
        public CommandResponseEvent DataEvent { get; set; }
        
        public CommandResponseFault DataFault { get; set; }

        public CommandResponseFaultExtendF DataFaultExtendF { get; set; }

        public CommandResponseFaultExtendG DataFaultExtendG { get; set; }

        public CommandResponseFaultExtendH DataFaultExtendH { get; set; }

        public CommandResponseFaultExtendJ DataFaultExtendJ { get; set; }

        public CommandResponseNumberFaultF DataNumberFaultF { get; set; }

        public CommandResponseNumberFaultG DataNumberFaultG { get; set; }
               
        public CommandResponseDemand DataDemand { get; set; }

        public CommandResponseDateTime DataDateTime { get; set; }

        /// <summary>
        /// DataConfiguration, DataConfigurationItem and DataWriteOperationConfiguration are filled
        /// by three different overloads, and filling one leaves the other two null.
        /// </summary>
        public CommandResponseConfiguration DataConfiguration { get; set; }

        public CommandResponseConfigurationAtomItem DataConfigurationItem { get; set; }
        
        public CommandResponseWriteConfiguration DataWriteOperationConfiguration { get; set; }

        public CommandResponseOscilloReport DataOscilloReport { get; set; }

        public CommandResponseOscilloFeature DataOscilloFeature { get; set; }

        public CommandResponseOscilloDataRow DataOscilloDataRow { get; set; }

        /// <summary>
        /// Like every payload, DataOscilloDataRowF defaults to null and is set only by its own
        /// overload or by later assignment.
        /// </summary>
        public CommandResponseOscilloDataRowF DataOscilloDataRowF { get; set; }
    }
}
