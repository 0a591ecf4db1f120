/*
 * Keeps a list of command responses and gives read-only views of it by group, plus methods to fill
 * it from raw device replies. Each view property filters the list by DefinitionGroup, and
 * sometimes by package name. It orders the matches by Position and copies them into a new
 * ObservableCollection on every read, so later changes to the list do not show up in a collection
 * already returned. The Clear methods remove every entry of one group. The AddResponse methods
 * parse the first element of a reply into one typed value. They then add a new entry or update the
 * first entry that matches on group plus position, or on group plus name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Dalnonia.SICom.Infrastructure.Resources;


namespace Dalnonia.SICom.App.Engine.Dto
{
    public partial class CommandResponses : List<CommandResponse>
    {
        /// <summary>
        /// Returns the feature entries of group OscilloE, which must also carry the features
        /// package name. Entries of the same group with another package are left out. An empty
        /// result is an empty collection, not null, and any exception raised while building it
        /// reaches the caller.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseFeaturesOscilloE
        {
            get
            {
                return new ObservableCollection<CommandResponse>(
                        (from x in this
                         where x.Group == DefinitionGroup.OscilloE
                         where x.PackageName == General.IdentifierPackageOscilloFeatures
                         orderby x.Position
                         select x
                         ).
                         ToList());
            }
        }

        /// <summary>
        /// Same feature view as ResponseFeaturesOscilloE, but for group OscilloF: both the group
        /// and the features package name must match before ordering by Position.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseFeaturesOscilloF
        {
            get
            {
                return new ObservableCollection<CommandResponse>(
                        (from x in this
                         where x.Group == DefinitionGroup.OscilloF
                         where x.PackageName == General.IdentifierPackageOscilloFeatures
                         orderby x.Position
                         select x
                         ).
                         ToList());
            }
        }

        /// <summary>
        /// Same feature view for group OscilloG. It has no try/catch, unlike the data-row views
        /// below, so a failure while querying is thrown to the caller.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseFeaturesOscilloG
        {
            get
            {
                return new ObservableCollection<CommandResponse>(
                        (from x in this
                         where x.Group == DefinitionGroup.OscilloG
                         where x.PackageName == General.IdentifierPackageOscilloFeatures
                         orderby x.Position
                         select x
                         ).
                         ToList());
            }
        }

        /// <summary>
        /// Returns the data-row entries of group OscilloA that carry the data-rows package name,
        /// ordered by Position. Callers must handle two empty outcomes: an empty collection when
        /// nothing matches, and null when building the collection throws.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseDataRowsOscilloA
        {
            get
            {
                // Any exception from the query is swallowed and turned into a null result rather
                // than passed on.
                try
                {
                    return new ObservableCollection<CommandResponse>(
                        (from x in this
                         where x.Group == DefinitionGroup.OscilloA
                         where x.PackageName == General.IdentifierPackageOscilloDataRows
                         orderby x.Position
                         select x
                         ).
                         ToList());
                }
                catch (Exception){
                    return null;
                }
            }
        }

        /// <summary>
        /// Data-row view for group OscilloB. It applies the same group and package filter, Position
        /// ordering and null-on-exception rule as ResponseDataRowsOscilloA.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseDataRowsOscilloB
        {
            get
            {
                try
                {
                    return new ObservableCollection<CommandResponse>(
                        (from x in this
                         where x.Group == DefinitionGroup.OscilloB
                         where x.PackageName == General.IdentifierPackageOscilloDataRows
                         orderby x.Position
                         select x
                         ).
                         ToList());
                }
                catch (Exception){
                    return null;
                }
            }
        }

        /// <summary>
        /// Data-row view for group OscilloC, built the same way as the other data-row views and
        /// returning null instead of throwing.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseDataRowsOscilloC
        {
            get
            {
                try
                {
                    return new ObservableCollection<CommandResponse>(
                        (from x in this
                         where x.Group == DefinitionGroup.OscilloC
                         where x.PackageName == General.IdentifierPackageOscilloDataRows
                         orderby x.Position
                         select x
                         ).
                         ToList());
                }
                catch (Exception){
                    return null;
                }
            }
        }

        /// <summary>
        /// Data-row view for group OscilloD. Only entries whose package name equals the data-rows
        /// identifier are included.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseDataRowsOscilloD
        {
            get
            {
                try
                {
                    return new ObservableCollection<CommandResponse>(
                        (from x in this
                         where x.Group == DefinitionGroup.OscilloD
                         where x.PackageName == General.IdentifierPackageOscilloDataRows
                         orderby x.Position
                         select x
                         ).
                         ToList());
                }
                catch (Exception){
                    return null;
                }
            }
        }

        /// <summary>
        /// Data-row view for group OscilloE. It is separate from ResponseFeaturesOscilloE because
        /// the two differ in package name, so one group's entries are split between the two
        /// properties.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseDataRowsOscilloE
        {
            get
            {
                try
                {
                    return new ObservableCollection<CommandResponse>(
                        (from x in this
                         where x.Group == DefinitionGroup.OscilloE
                         where x.PackageName == General.IdentifierPackageOscilloDataRows
                         orderby x.Position
                         select x
                         ).
                         ToList());
                }
                catch (Exception){
                    return null;
                }
            }
        }

        /// <summary>
        /// Data-row view for group OscilloF, the data-rows counterpart of ResponseFeaturesOscilloF.
        /// A query failure yields null.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseDataRowsOscilloF
        {
            get
            {
                try
                {
                    return new ObservableCollection<CommandResponse>(
                        (from x in this
                         where x.Group == DefinitionGroup.OscilloF
                         where x.PackageName == General.IdentifierPackageOscilloDataRows
                         orderby x.Position
                         select x
                         ).
                         ToList());
                }
                catch (Exception){
                    return null;
                }
            }
        }

        /// <summary>
        /// Data-row view for group OscilloG, the data-rows counterpart of ResponseFeaturesOscilloG.
        /// A query failure yields null.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseDataRowsOscilloG
        {
            get
            {
                try
                {
                    return new ObservableCollection<CommandResponse>(
                        (from x in this
                         where x.Group == DefinitionGroup.OscilloG
                         where x.PackageName == General.IdentifierPackageOscilloDataRows
                         orderby x.Position
                         select x
                         ).
                         ToList());
                }
                catch (Exception){
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns every entry of group DemandA ordered by Position, whatever its package name,
        /// since only the group is filtered.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseDemandsA
        {
            get
            {
                return new ObservableCollection<CommandResponse>(
                       (from x in this
                        where x.Group == DefinitionGroup.DemandA
                        orderby x.Position
                        select x
                        ).
                        ToList());
            }
        }

        /// <summary>
        /// Demand view for group DemandF. It filters on group alone and lets exceptions propagate.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseDemandsF
        {
            get
            {
                return new ObservableCollection<CommandResponse>(
                       (from x in this
                        where x.Group == DefinitionGroup.DemandF
                        orderby x.Position
                        select x
                        ).
                        ToList());
            }
        }

        /// <summary>
        /// Demand view for group DemandG, filtered on group alone and ordered by Position.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseDemandsG
        {
            get
            {
                return new ObservableCollection<CommandResponse>(
                       (from x in this
                        where x.Group == DefinitionGroup.DemandG
                        orderby x.Position
                        select x
                        ).
                        ToList());
            }
        }

        /// <summary>
        /// Returns the entries of group ResetA ordered by Position. An empty list gives an empty
        /// collection.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseResetA
        {
            get
            {
                return new ObservableCollection<CommandResponse>(
                       (from x in this
                        where x.Group == DefinitionGroup.ResetA
                        orderby x.Position
                        select x
                        ).
                        ToList());
            }
        }

        /// <summary>
        /// Returns the entries of group DateTime ordered by Position, regardless of package name.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseDateTime
        {
            get
            {
                return new ObservableCollection<CommandResponse>(
                       (from x in this
                        where x.Group == DefinitionGroup.DateTime
                        orderby x.Position
                        select x
                        ).
                        ToList());
            }
        }

        /// <summary>
        /// Returns the entries of group CurveHelpASetting ordered by Position.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseCurveHelpSettingsA
        {
            get
            {
                return new ObservableCollection<CommandResponse>(
                       (from x in this.ToList()
                        where x.Group == DefinitionGroup.CurveHelpASetting
                        orderby x.Position
                        select x
                        ).
                        ToList());
            }
        }

        /// <summary>
        /// Returns the entries of group SimulationStateA ordered by Position. Like the property
        /// above, it queries a copy of the list first.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseSimulationStateA
        {
            get
            {
                return new ObservableCollection<CommandResponse>(
                       (from x in this.ToList()
                        where x.Group == DefinitionGroup.SimulationStateA
                        orderby x.Position
                        select x
                        ).
                        ToList());
            }
        }

        /// <summary>
        /// Returns the entries of group SimulationMeasureA ordered by Position. It returns null,
        /// not an exception, if building the collection fails.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseSimulationMeasureA
        {
            get
            {
                try
                {
                    return new ObservableCollection<CommandResponse>(
                        (from x in this
                         where x.Group == DefinitionGroup.SimulationMeasureA
                         orderby x.Position
                         select x
                         ).
                         ToList());
                }
                catch (Exception){
                    return null;
                }
            }
        }

        /// <summary>
        /// Removes every entry of group SimulationStateA, whatever its package or position, and
        /// discards the count RemoveAll returns. Collections handed out earlier by
        /// ResponseSimulationStateA keep their items because they are separate copies.
        /// </summary>
        public void ClearResponsesSimulationStateA()
        {
            RemoveAll(x => x.Group == DefinitionGroup.SimulationStateA);
        }

        /// <summary>
        /// Removes every entry of group SimulationMeasureA from the list. An empty list or no
        /// matches leaves it unchanged.
        /// </summary>
        public void ClearResponsesSimulationMeasureA()
        {
            RemoveAll(x => x.Group == DefinitionGroup.SimulationMeasureA);
        }

        /// <summary>
        /// Removes every entry of group SimulationStop from the list.
        /// </summary>
        public void ClearResponsesSimulationStop()
        {
            RemoveAll(x => x.Group == DefinitionGroup.SimulationStop);
        }

        /// <summary>
        /// Returns the entries of group ReadConfigurationF ordered by Position, or null if the
        /// query throws.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesReadConfigurationItems
        {
            get
            {
                try
                {
                    return new ObservableCollection<CommandResponse>(
                        (from x in this
                         where x.Group == DefinitionGroup.ReadConfigurationF
                         orderby x.Position
                         select x
                         ).
                         ToList());
                }
                catch (Exception){
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the entries of group WriteConfigurationF ordered by Position, or null if the
        /// query throws.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesWriteConfigurationItems
        {
            get
            {
                try
                {
                    return new ObservableCollection<CommandResponse>(
                        (from x in this
                         where x.Group == DefinitionGroup.WriteConfigurationF
                         orderby x.Position
                         select x
                         ).
                         ToList());
                }
                catch (Exception){
                    return null;
                }
            }
        }


        /// <summary>
        /// Returns the entries of group ReadConfigurationGeneralF ordered by Position, or null on
        /// failure.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesReadGeneralConfigurationItems
        {
            get
            {
                try
                {
                    return new ObservableCollection<CommandResponse>(
                        (from x in this
                         where x.Group == DefinitionGroup.ReadConfigurationGeneralF
                         orderby x.Position
                         select x
                         ).
                         ToList());
                }
                catch (Exception){
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the entries of group WriteConfigurationGeneralF ordered by Position, or null on
        /// failure.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesWriteGeneralConfigurationItems
        {
            get
            {
                try
                {
                    return new ObservableCollection<CommandResponse>(
                        (from x in this
                         where x.Group == DefinitionGroup.WriteConfigurationGeneralF
                         orderby x.Position
                         select x
                         ).
                         ToList());
                }
                catch (Exception){
                    return null;
                }
            }
        }

        /// <summary>
        /// Stores the first value of a reply as a float under the entry found by group and
        /// position. Only dataResponse[0] is read, through ToString, so dataResponse and that
        /// element must not be null. For example, ["12.5"] with no matching entry adds a new entry
        /// with DataFloat 12.5 and a null id. An empty list adds the entry with DataFloat null.
        /// </summary>
        internal void AddResponseDataFloat(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime)
        {
            // Starts at zero with the parse flag false, so an empty reply counts as a failed parse
            // and is stored as null, not as 0.
            float floatFromResponse = 0;
            bool resultParse = false;

            if (dataResponse.Count > 0)
                resultParse = float.TryParse(dataResponse[0].ToString(), out floatFromResponse);

            // Only the first entry with this group and position is taken. Any later duplicates are
            // never updated by this method.
            var convertSource = (from x in this
                                 where x.Group == @group
                                 where (x.Position == position)
                                 select x).FirstOrDefault();

            if (convertSource == null)
            {
                if (resultParse)
                    Add(new CommandResponse(group, packageName, name, position, floatFromResponse, dateTime, null));
                else
                    Add(new CommandResponse(group, packageName, name, position, (float?)null, dateTime, null));
            }
            else
            {
                // For an existing entry only DataFloat changes. The name, package name, timestamp
                // and Error state passed in or already stored are left as they were.
                if (!resultParse){
                    convertSource.DataFloat = null;
                }
                else{
                    convertSource.DataFloat = floatFromResponse;
                }
            }
        }

        /// <summary>
        /// Stores the first reply value as a float, but finds the existing entry by group and name
        /// instead of by position. Name is compared with ==, so the match is case-sensitive and
        /// exact. New entries receive the given id, and the position is stored but not used for
        /// matching.
        /// </summary>
        internal void AddResponseDataFloatId(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime, int? id)
        {
            float floatFromResponse = 0;
            bool resultParse = false;

            if (dataResponse.Count > 0)
                resultParse = float.TryParse(dataResponse[0].ToString(), out floatFromResponse);

            // Takes the first entry whose group and name both match. Two entries with the same
            // name in one group would leave the second one never updated.
            var convertSource = (from x in this
                                 where x.Group == @group
                                 where x.Name == name
                                 select x).FirstOrDefault();

            if (convertSource == null)
            {
                if (resultParse)
                    Add(new CommandResponse(group, packageName, name, position, floatFromResponse, dateTime, id));
                else
                    Add(new CommandResponse(group, packageName, name, position, (float?)null, dateTime, id));
            }
            else
            {
                // A failed parse nulls the value but keeps any earlier Error and MessageError, so
                // a stale error remains visible alongside a missing value.
                if (!resultParse)
                {
                    convertSource.DataFloat = null;
                }
                else
                {
                    // A successful parse clears the error flag and message along with storing the
                    // value. This differs from AddResponseDataFloat, which never touches the error
                    // state.
                    convertSource.DataFloat = floatFromResponse;
                    convertSource.Error = false;
                    convertSource.MessageError = null;
                }
            }
        }

        /// <summary>
        /// Carries out the same steps as AddResponseDataFloatId. It parses dataResponse[0] as a
        /// float, matches on group and name, and on success clears Error and MessageError. No value
        /// is reordered or transformed here.
        /// </summary>
        internal void AddResponseDataFloatReverseId(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime, int? id)
        {
            float floatFromResponse = 0;
            bool resultParse = false;

            if (dataResponse.Count > 0)
                resultParse = float.TryParse(dataResponse[0].ToString(), out floatFromResponse);

            // The match uses the name, like the Id variant, so the position argument only ends up
            // on newly added entries.
            var convertSource = (from x in this
                                 where x.Group == @group
                                 where x.Name == name
                                 select x).FirstOrDefault();

            if (convertSource == null)
            {
                if (resultParse)
                    Add(new CommandResponse(group, packageName, name, position, floatFromResponse, dateTime, id));
                else
                    Add(new CommandResponse(group, packageName, name, position, (float?)null, dateTime, id));
            }
            else
            {
                // As in the Id variant, parse failure sets DataFloat to null and leaves the error
                // fields untouched.
                if (!resultParse)
                {
                    convertSource.DataFloat = null;
                }
                else
                {
                    convertSource.DataFloat = floatFromResponse;
                    convertSource.Error = false;
                    convertSource.MessageError = null;
                }
            }
        }

        /// <summary>
        /// Stores the first reply value as an int under the entry found by group and position. It
        /// returns a flag that is true on every path. A null dataResponse is tolerated here and
        /// treated as a failed parse, unlike the float methods.
        /// </summary>
        internal bool AddResponseDataInt32(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime, int? id)
        {
            var result = true;
            int intFromResponse = 0;
            bool resultParse = false;

            // Both checks guard dataResponse[0]: a null list or an empty list leaves resultParse
            // false and intFromResponse 0.
            if (dataResponse != null)
                if (dataResponse.Count > 0)
                    resultParse = int.TryParse(dataResponse[0].ToString(), out intFromResponse);

            var convertSource = (from x in this
                                 where x.Group == @group
                                 where x.Position == position
                                 select x).FirstOrDefault();

            if (convertSource == null)
            {
                if (resultParse)
                    Add(new CommandResponse(group, packageName, name, position, intFromResponse, dateTime, id));
                else
                    Add(new CommandResponse(group, packageName, name, position, (int?)null, dateTime, id));
            }
            else
            {
                // When the entry exists, its DataInt32 is set to null on parse failure, and the
                // error fields are never changed by this method.
                if (!resultParse)
                {
                    convertSource.DataInt32 = null;
                }
                else
                {
                    // The setter runs only when the stored value differs. If it already holds 7
                    // and the reply is "7", the property is not assigned.
                    if (convertSource.DataInt32 != intFromResponse)
                    {
                        convertSource.DataInt32 = intFromResponse;
                    }
                }
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Stores the first reply value as an int, matched by group and name, and assigns the given
        /// id to new entries. dataResponse must be non-null here, since only its count is checked.
        /// </summary>
        internal void AddResponseDataInt32Id(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime, int? id)
        {
            int intFromResponse = 0;
            bool resultParse = false;

            if (dataResponse.Count > 0)
                resultParse = int.TryParse(dataResponse[0].ToString(), out intFromResponse);

            // The first entry with matching group and exact name is the one updated. The position
            // argument does not affect the match.
            var convertSource = (from x in this
                                 where x.Group == @group
                                 where x.Name == name
                                 select x).FirstOrDefault();

            if (convertSource == null)
            {
                if (resultParse)
                    Add(new CommandResponse(group, packageName, name, position, intFromResponse, dateTime, id));
                else
                    Add(new CommandResponse(group, packageName, name, position, (int?)null, dateTime, id));
            }
            else
            {
                // Parse failure nulls DataInt32 but leaves Error and MessageError from earlier
                // replies in place.
                if (!resultParse)
                {
                    convertSource.DataInt32 = null;
                }
                else
                {
                    // Unlike AddResponseDataInt32, this assigns the value even when unchanged, and
                    // it also clears the error flag and message.
                    convertSource.DataInt32 = intFromResponse;
                    convertSource.Error = false;
                    convertSource.MessageError = null;
                }
            }
        }

        /// <summary>
        /// Stores the first reply value as an unsigned 32-bit integer, matched by group and name.
        /// Text such as "-1" or anything above 4294967295 fails to parse and is stored as null.
        /// </summary>
        internal void AddResponseDataUInt32Id(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime, int? id)
        {
            uint uintFromResponse = 0;
            bool resultParse = false;

            if (dataResponse.Count > 0)
                resultParse = uint.TryParse(dataResponse[0].ToString(), out uintFromResponse);

            // The match is by name within the group, so entries that differ only in position
            // cannot be told apart here.
            var convertSource = (from x in this
                                 where x.Group == @group
                                 where x.Name == name
                                 select x).FirstOrDefault();

            if (convertSource == null)
            {
                if (resultParse)
                    Add(new CommandResponse(group, packageName, name, position, uintFromResponse, dateTime, id));
                else
                    Add(new CommandResponse(group, packageName, name, position, (uint?)null, dateTime, id));
            }
            else
            {
                // A failed parse nulls DataUInt32 and keeps the existing error state.
                if (!resultParse)
                {
                    convertSource.DataUInt32 = null;
                }
                else
                {
                    // A successful parse stores the value and resets Error to false and
                    // MessageError to null.
                    convertSource.DataUInt32 = uintFromResponse;
                    convertSource.Error = false;
                    convertSource.MessageError = null;
                }
            }
        }


        /// <summary>
        /// Stores the first reply value as a UInt16, matched by group and name. Only 0 to 65535
        /// parses, so "70000" or "-3" leads to DataUInt16 null, on a new entry or an existing one.
        /// </summary>
        internal void AddResponseDataUInt16Id(DefinitionGroup group, string packageName, string name, int? position, List<object> dataResponse, DateTime dateTime, int? id)
        {
            UInt16 ushortFromResponse = 0;
            bool resultParse = false;

            if (dataResponse.Count > 0)
                resultParse = UInt16.TryParse(dataResponse[0].ToString(), out ushortFromResponse);

            // The first entry with this group and name is chosen, and the id and position
            // arguments are used only when a new entry is added.
            var convertSource = (from x in this
                                 where x.Group == @group
                                 where x.Name == name
                                 select x).FirstOrDefault();

            if (convertSource == null)
            {
                if (resultParse)
                    Add(new CommandResponse(group, packageName, name, position, ushortFromResponse, dateTime, id));
                else
                    Add(new CommandResponse(group, packageName, name, position, (UInt16?)null, dateTime, id));
            }
            else
            {
                // A failed parse nulls DataUInt16 and leaves Error and MessageError unchanged.
                if (!resultParse)
                {
                    convertSource.DataUInt16 = null;
                }
                else
                {
                    // A successful parse stores the value and clears the error flag and message,
                    // as the other Id variants do.
                    convertSource.DataUInt16 = ushortFromResponse;
                    convertSource.Error = false;
                    convertSource.MessageError = null;
                }
            }
        }

    }
}
