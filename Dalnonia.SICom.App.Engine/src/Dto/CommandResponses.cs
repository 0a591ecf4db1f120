/*
 * Keeps the command responses read from a device in one flat list and gives out sorted views of
 * it, one for each response group. Each entry carries a DefinitionGroup and a Position. Each
 * Response getter picks the entries of one group, sorts them by Position and copies them into a
 * new ObservableCollection, so callers get a sorted snapshot they can bind to or change without
 * touching this list. The matching Clear methods remove one group in place, so that group can be
 * emptied and refilled while the other groups stay as they are. Most getters turn any exception
 * into null; one turns it into an empty collection, and the settings getter lets exceptions reach
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Collections.ObjectModel;

namespace Dalnonia.SICom.App.Engine.Dto
{
    public partial class CommandResponses : List<CommandResponse>
    {
        /// <summary>
        /// Set only by the one-argument constructor; the parameterless constructor leaves it null.
        /// Measure-group, counter-group and read-configuration handling read it, so the engine
        /// builds its responses with the one-argument constructor.
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// The list starts empty and _EquipmentData stays null.
        /// </summary>
        public CommandResponses() : base() { }

        /// <summary>
        /// The base List constructor without arguments runs implicitly, so the list also starts
        /// empty here; the equipment reference is stored as given and is not checked for null.
        /// </summary>
        public CommandResponses(EquipmentData equipmentData)
        {
            this._EquipmentData = equipmentData;
        }

        /// <summary>
        /// Returns the entries of group GeneralInfo in ascending Position order. OrderBy is stable,
        /// so entries with equal Position keep the order in which they were added: Positions 3, 1a,
        /// 1b come back as 1a, 1b, 3.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseGeneralInfo
        {
            get
            {
                try
                {
                    // The lock on this instance only holds off other code that locks the same
                    // object. The Clear methods and the getters without a lock block do not take
                    // it.
                    lock (this)
                    {
                        // ToList builds the filtered, sorted entries first, and then the
                        // ObservableCollection constructor copies them. The returned collection is
                        // therefore a separate container: adding to it or removing from it leaves
                        // this list unchanged.
                        return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.GeneralInfo).OrderBy(x => x.Position).ToList());
                    }

                }
                catch (Exception ex)
                {
                    // Any failure while filtering or sorting ends here, for example a null entry
                    // whose Group cannot be read, or the list being changed during enumeration.
                    // The caller then gets null, not an empty collection, and has to check for it.
                    return null;
                }
            }
        }

        /// <summary>
        /// Uses the same filter, sort and copy steps as ResponseGeneralInfo, but for group
        /// GeneralInfoAlias and without taking the lock.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseGeneralInfoAlias
        {
            get
            {
                try
                {
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.GeneralInfoAlias).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns only the entries of group Serial. An empty list, or one with no Serial entries,
        /// gives an empty collection, not null.
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseSerial
        {
            get
            {
                try
                {
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.Serial).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public ObservableCollection<CommandResponse> ResponseIdentifier
        {

            get
            {
                try
                {

                    // Entries of group Identifier come back sorted by Position. Null is returned
                    // only when the query throws.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.Identifier).OrderBy(x => x.Position).ToList());

                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Buscar lista de las mediciones
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseMeasures
        {
            get
            {
                try
                {
                    // Takes only group Measure. MeasureB entries are kept apart and come from
                    // ResponseMeasuresB.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.Measure).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Buscar lista de las mediciones
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseMeasuresB
        {
            get
            {
                try
                {
                    // Returns the entries of group MeasureB, sorted the same way as
                    // ResponseMeasures.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.MeasureB).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Buscar lista de los estados
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseStates
        {
            get
            {
                try
                {
                    // Takes only group State. StateB entries come from ResponseStatesB.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.State).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Buscar lista de los estados
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseStatesB
        {
            get
            {
                try
                {
                    // Returns the entries of group StateB in Position order.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.StateB).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Configuración de estados
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesStateConfigurationsA
        {
            get
            {
                try
                {
                    // Returns the entries of group ConfigurationStateA, sorted by Position.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationStateA).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Removes every ConfigurationStateA entry from this list itself and leaves the other
        /// groups and their order as they were. Collections already returned by
        /// ResponsesStateConfigurationsA keep their entries because they are copies. Nothing
        /// happens when no entry matches.
        /// </summary>
        public void ClearResponsesStateConfigurationsA()
        {
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationStateA);
        }

        /// <summary>
        /// Buscar lista de las configuraciones - ajustes
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesSettingConfigurationsA
        {
            get
            {
                try
                {
                    // Returns the entries of group ConfigurationSettingA, sorted by Position.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationSettingA).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    // Unlike the other group getters, a failure here gives a new empty collection
                    // instead of null. Callers of this property always receive a non-null
                    // collection, so an empty result can mean either no entries or a failed query.
                    return new ObservableCollection<CommandResponse>();
                }
            }
        }

        public void ClearResponsesSettingConfigurationsA()
        {
            // Removes only the ConfigurationSettingA entries. It does not take the instance lock.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationSettingA);
        }

        public ObservableCollection<CommandResponse> ResponsesChannelConfigurationsA
        {
            get
            {
                try
                {
                    // Returns the entries of group ConfigurationChannelA, sorted by Position.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationChannelA).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesChannelConfigurationsA()
        {
            // Removes every ConfigurationChannelA entry in place. The next read of
            // ResponsesChannelConfigurationsA gives an empty collection until new entries of that
            // group are added.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationChannelA);
        }

        public ObservableCollection<CommandResponse> ResponsesInputConfigurationsA
        {
            get
            {
                try
                {
                    // Returns the entries of group ConfigurationInputA, sorted by Position.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationInputA).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesInputConfigurationsA()
        {
            // Removes all ConfigurationInputA entries and keeps the relative order of the
            // remaining entries.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationInputA);
        }

        /// <summary>
        /// Buscar lista de las configuraciones - mediciones
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesMeasureConfigurationsA
        {
            get
            {
                try
                {
                    // Returns the entries of group ConfigurationMeasureA. Measure and MeasureB
                    // entries are separate groups and are not included.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationMeasureA).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesMeasureConfigurationsA()
        {
            // Removes only the ConfigurationMeasureA entries. The Measure groups stay.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationMeasureA);
        }

        /// <summary>
        /// Buscar lista de las configuraciones - contadores del protocolo 104
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesProtocol104CounterConfigurationsA
        {
            get
            {
                try
                {
                    // Like ResponseGeneralInfo, this reader takes the instance lock before it
                    // enumerates.
                    lock (this)
                    {
                        return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocol104ACounter).OrderBy(x => x.Position).ToList());
                    }

                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesProtocol104CounterConfigurationsA()
        {
            // Removes every ConfigurationProtocol104ACounter entry without taking the lock that
            // ResponsesProtocol104CounterConfigurationsA uses.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationProtocol104ACounter);
        }

        public ObservableCollection<CommandResponse> ResponsesProtocol104ManeuverConfigurationsA
        {
            get
            {
                try
                {
                    // Returns the entries of group ConfigurationProtocol104AManeuver, sorted by
                    // Position.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocol104AManeuver).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesProtocol104ManeuverConfigurationsA()
        {
            // Removes all ConfigurationProtocol104AManeuver entries from this list.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationProtocol104AManeuver);
        }

        public ObservableCollection<CommandResponse> ResponsesProtocol104MeasureConfigurationsA
        {
            get
            {
                try
                {
                    // Returns the entries of group ConfigurationProtocol104AMeasure. The counter,
                    // maneuver and state entries of that protocol are separate groups.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocol104AMeasure).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesProtocol104MeasureConfigurationsA()
        {
            // Removes only the ConfigurationProtocol104AMeasure entries. The other groups of that
            // protocol stay.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationProtocol104AMeasure);
        }

        /// <summary>
        /// Buscar lista de las configuraciones - protocolo 103
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesProtocol103ConfigurationsA
        {
            get
            {
                try
                {
                    // Returns the entries of group ConfigurationProtocol103A, sorted by Position.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocol103A).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesProtocol103ConfigurationsA()
        {
            // Removes every ConfigurationProtocol103A entry in place.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationProtocol103A);
        }

        /// <summary>
        /// Estados del protocolo 104
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesProtocol104StateConfigurationsA
        {
            get
            {
                try
                {
                    lock (this)
                    {
                        // This getter takes the instance lock as well; the result is a sorted copy
                        // of the ConfigurationProtocol104AState entries.
                        return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocol104AState).OrderBy(x => x.Position).ToList());
                    }
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesProtocol104StateConfigurationsA()
        {
            // Removes all ConfigurationProtocol104AState entries without taking the lock.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationProtocol104AState);
        }

        /// <summary>
        /// Buscar lista de las configuraciones - mediciones del protocolo DNP3
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesProtocolDNP3MeasureConfigurationsA
        {
            get
            {
                try
                {
                    // Returns the entries of group ConfigurationProtocolDNP3AMeasure. The B
                    // variant of that group has its own getter.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocolDNP3AMeasure).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesProtocolDNP3MeasureConfigurationsA()
        {
            // Removes the ConfigurationProtocolDNP3AMeasure entries only. The B entries stay.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationProtocolDNP3AMeasure);
        }

        /// <summary>
        /// Buscar lista de las configuraciones - mediciones del protocolo DNP3
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesProtocolDNP3MeasureConfigurationsB
        {
            get
            {
                try
                {
                    // Selects group ConfigurationProtocolDNP3BMeasure, not the A group named in
                    // the summary above.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocolDNP3BMeasure).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesProtocolDNP3MeasureConfigurationsB()
        {
            // Removes the ConfigurationProtocolDNP3BMeasure entries only. The A entries stay.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationProtocolDNP3BMeasure);
        }

        /// <summary>
        /// Estados configuración del protocolo DNP3
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesProtocolDNP3StateConfigurationsA
        {
            get
            {
                try
                {
                    // Returns the entries of group ConfigurationProtocolDNP3AState, sorted by
                    // Position.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocolDNP3AState).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesProtocolDNP3StateConfigurationsA()
        {
            // Removes every ConfigurationProtocolDNP3AState entry in place.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationProtocolDNP3AState);
        }

        public ObservableCollection<CommandResponse> ResponsesProtocolDNP3StateConfigurationsB
        {
            get
            {
                try
                {
                    // Returns the entries of group ConfigurationProtocolDNP3BState, sorted by
                    // Position.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationProtocolDNP3BState).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesProtocolDNP3StateConfigurationsB()
        {
            // Removes all ConfigurationProtocolDNP3BState entries. The A state entries stay.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationProtocolDNP3BState);
        }

        public ObservableCollection<CommandResponse> ResponsesButtonConfigurationsA
        {

            get
            {
                try
                {
                    // Returns the entries of group ConfigurationButtonA, sorted by Position.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationButtonA).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesButtonConfigurationsA()
        {
            // Removes every ConfigurationButtonA entry from this list.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationButtonA);
        }

        public ObservableCollection<CommandResponse> ResponsesTimeConfigurationsA
        {
            get
            {
                try
                {
                    // Whatever the property name says, this selects group ConfigurationManeuverA.
                    // That is the same group ClearResponsesTimeConfigurationsA removes.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationManeuverA).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesTimeConfigurationsA()
        {
            // Removes the ConfigurationManeuverA entries, which are the ones
            // ResponsesTimeConfigurationsA returns.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationManeuverA);
        }

        /// <summary>
        /// Buscar lista de las configuraciones - lógica
        /// </summary>
        public ObservableCollection<CommandResponse> ResponsesLogicConfigurationsA
        {
            get
            {
                try
                {
                    // The logic getters take the instance lock before they enumerate.
                    lock (this)
                    {
                        return
                       new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationLogicA).OrderBy(x => x.Position).ToList());
                    }

                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesLogicConfigurationsA()
        {
            // Removes all ConfigurationLogicA entries without taking the lock the getter uses.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationLogicA);
        }

        public ObservableCollection<CommandResponse> ResponsesLogicConfigurationsB
        {
            get
            {
                try
                {
                    // Same as ResponsesLogicConfigurationsA, but for group ConfigurationLogicB.
                    lock (this)
                    {
                        return
                       new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.ConfigurationLogicB).OrderBy(x => x.Position).ToList());
                    }

                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        public void ClearResponsesLogicConfigurationsB()
        {
            // Removes only the ConfigurationLogicB entries. The A logic entries stay.
            this.RemoveAll(x => x.Group == DefinitionGroup.ConfigurationLogicB);
        }

        /// <summary>
        /// Buscar lista de los contadores-B
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseCountersB
        {
            get
            {
                try
                {
                    // Returns the entries of group CounterB, sorted by Position.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.CounterB).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Buscar lista de los contadores-C
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseCountersC
        {
            get
            {
                try
                {
                    // Returns the entries of group CounterC, sorted by Position.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.CounterC).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Buscar lista de los contadores-F
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseCountersF
        {
            get
            {
                try
                {
                    // Returns the entries of group CounterF. CounterB and CounterC entries are
                    // left out.
                    return new ObservableCollection<CommandResponse>(this.Where(x => x.Group == DefinitionGroup.CounterF).OrderBy(x => x.Position).ToList());
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Buscar lista de los ajustes
        /// </summary>
        public ObservableCollection<CommandResponse> ResponseSettingsA
        {
            get
            {
                // Unlike the other getters, this one first copies the whole list with ToList and
                // then filters and sorts that copy. It has no try/catch, so an exception, such as
                // one from a null entry, reaches the caller instead of becoming null.
                return new ObservableCollection<CommandResponse>(this.ToList().Where(x => x.Group == DefinitionGroup.SettingA).OrderBy(x => x.Position).ToList());
            }
        }
    }
}
