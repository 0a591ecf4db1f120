/*
 * Wraps an IStateRepository to look up State records by id, criterion, command name or
 * definition-set version, and to update or delete a single State. Most lookups build a
 * specification object and pass it to the repository, then turn the result into one item with
 * FirstOrDefault or a list with ToList. Update and delete reload the stored State by Id, change or
 * remove that instance, and commit through the repository's StoreContext, which serves as the unit
 * of work. Those two methods report their outcome as a string instead of throwing: null on
 * success, "No Encontrado." when the Id is not stored, or an exception's message. Dispose disposes
 * that same StoreContext, which the repository also exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class StateService : IStateService, IDisposable
    {

        #region Attributtes

        /// <summary>
        /// The only dependency: every query, change and commit goes through it, including the unit
        /// of work read from its StoreContext.
        /// </summary>
        private IStateRepository _StateRepository;

        #endregion

        #region Constructors

        public StateService(IStateRepository stateRepository)
        {
            // Rejects a null repository at construction, so later methods can use _StateRepository
            // without null checks.
            if (stateRepository == null)                                                      /// Operación correcta:   Se ha definido un límite de responsabilidades muy delimitado
            {                                                                                /// se asegura que la Capa Negocio siempre dispondrá de un objeto inicializado 
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            _StateRepository = stateRepository;
        }

        #endregion

        #region Method Implements

        /// <summary>
        /// Filters by definition-set version through a specification, unlike
        /// FindStatesByDefinitionSetVersionId below, which passes the raw id to a different
        /// repository method.
        /// </summary>
        public List<State> FindStatesByDefintionVersionSetId(Int32 id)
        {
            try
            {
                StateByDefinitionSetVersionIdSpecification spec = new StateByDefinitionSetVersionIdSpecification(id);
                return _StateRepository.FindStateInDefinitionSetVersion(spec).ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// FirstOrDefault returns null when no State matches the id; if several matched, only the
        /// first would be returned.
        /// </summary>
        public State FindStateById(Int32 id)
        {
            State result = null;
            try
            {
                StateByIdSpecification spec = new StateByIdSpecification(id);
                result = _StateRepository.FindStateById(spec).FirstOrDefault();
            }
            catch
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Same lookup as FindStateById but through the repository's WithEvents query; returns null
        /// when nothing matches.
        /// </summary>
        public State FindStateByIdWithEvents(int id)
        {
            State result = null;
            try
            {
                StateByIdSpecification spec = new StateByIdSpecification(id);
                result = _StateRepository.FindStateByIdWithEvents(spec).FirstOrDefault();
            }
            catch
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Returns the first State whose criterion matches, or null; any further States with the
        /// same criterion are not reported.
        /// </summary>
        public State FindStateByCriterion(int criterion)
        {
            State result = null;
            try
            {
                StateByCriterionSpecification spec = new StateByCriterionSpecification(criterion);
                result = _StateRepository.FindStateByCriterion(spec).FirstOrDefault();
            }
            catch
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// ToList runs the repository query now and copies the results into a new list, so the
        /// caller does not hold a deferred query.
        /// </summary>
        public List<State> FindStatesByDefinitionSetVersionId(int definitionSetVersionId)
        {
            return _StateRepository.FindStatesByDefinitionSetVersionId(definitionSetVersionId).ToList();
        }

        /// <summary>
        /// Passes commandName straight to the repository; no null or empty check is made here.
        /// </summary>
        public List<State> FindStatesByCommandName(string commandName)
        {
            return _StateRepository.FindStatesByCommandName(commandName).ToList();
        }

        /// <summary>
        /// Copies the editable fields of the incoming state onto the stored State with the same Id,
        /// then commits; the incoming object is only read, and Modify receives the stored instance.
        /// </summary>
        public string UpdateState(State state)
        {
            try
            {
                // Taken from the repository so that the commit below goes through the same
                // StoreContext the repository uses.
                IUnitOfWork unitOfWork = _StateRepository.StoreContext;

                State stateUpdate = _StateRepository.FindStateById(new StateByIdSpecification(state.Id)).FirstOrDefault();
                StateGroup stateGroup = null;
                StateConfigurationGroup stateConfigurationGroup = null;
                // state.DefinitionSetVersion must not be null, or this throws and the catch
                // returns the exception message. Only the Ids of related objects are read; the
                // stored State is linked to what the repository returns for them. This call runs
                // even when stateUpdate turns out to be null.
                DefinitionSetVersion definitionSetVersion = _StateRepository.AddDefinitionSetVersion(state.DefinitionSetVersion.Id);

                // A null StateGroup on the input leaves stateGroup null, so the assignment below
                // clears the stored State's group instead of keeping the old one;
                // StateConfigurationGroup behaves the same way.
                if (state.StateGroup != null)
                {
                    stateGroup = _StateRepository.AddStateGroupToRepository(state.StateGroup.Id);
                }
                if (state.StateConfigurationGroup != null)
                {
                    stateConfigurationGroup = _StateRepository.AddStateConfigurationGroupToRepository(state.StateConfigurationGroup.Id);
                }

                // A missing Id returns "No Encontrado." without modifying the State, although the
                // related-object lookups above have already run.
                if (stateUpdate != null)
                {
                    stateUpdate.Name = state.Name;
                    stateUpdate.Description = state.Description;
                    stateUpdate.Criterion = state.Criterion;
                    stateUpdate.ModbusAdress = state.ModbusAdress;
                    stateUpdate.CommandName = state.CommandName;
                    stateUpdate.Position = state.Position;
                    stateUpdate.RamAddressHigh = state.RamAddressHigh;
                    stateUpdate.RamAddressLow = state.RamAddressLow;
                    stateUpdate.ModbusRamAddress = state.ModbusRamAddress;
                    stateUpdate.Visible = state.Visible;
                    stateUpdate.OffSet = state.OffSet;
                    stateUpdate.Size = state.Size;
                    stateUpdate.IsEventId = state.IsEventId;
                    stateUpdate.PositionRamAdress = state.PositionRamAdress;
                    stateUpdate.SizeRamAdress = state.SizeRamAdress;
                    stateUpdate.Guid = state.Guid;
                    stateUpdate.Lang_01_Es_es = state.Lang_01_Es_es;
                    stateUpdate.Lang_02_EN_us = state.Lang_02_EN_us;
                    stateUpdate.Lang_03_TR_tr = state.Lang_03_TR_tr;
                    stateUpdate.Lang_04_FR_fr = state.Lang_04_FR_fr;
                    stateUpdate.Lang_05_DE_de = state.Lang_05_DE_de;
                    stateUpdate.Lang_06_PT_pt = state.Lang_06_PT_pt;
                    stateUpdate.Lang_07_Reserved = state.Lang_07_Reserved;
                    stateUpdate.Lang_08_Reserved = state.Lang_08_Reserved;
                    stateUpdate.CommandReadConfigName = state.CommandReadConfigName;
                    stateUpdate.CommandWriteConfigName = state.CommandWriteConfigName;
                    stateUpdate.CommandConfirmConfigName = state.CommandConfirmConfigName;
                    stateUpdate.ModbusAdressConfig = state.ModbusAdressConfig;
                    stateUpdate.GuidMaster = state.GuidMaster;
                    stateUpdate.ProfileId = state.ProfileId;
                    stateUpdate.ConfigType_1 = state.ConfigType_1;
                    stateUpdate.AdressType_1 = state.AdressType_1;
                    stateUpdate.ConfigType_2 = state.ConfigType_2;
                    stateUpdate.AdressType_2 = state.AdressType_2;
                    // These three links come from the repository calls above, not from state, so
                    // the stored State references the repository's objects.
                    stateUpdate.StateGroup = stateGroup;
                    stateUpdate.StateConfigurationGroup = stateConfigurationGroup;
                    stateUpdate.DefinitionSetVersion = definitionSetVersion;
                    stateUpdate.ModbusAdressSimulation = state.ModbusAdressSimulation;
                    stateUpdate.CommandWriteSimulation = state.CommandWriteSimulation;

                    _StateRepository.Modify(stateUpdate);

                    // Commit runs only when the State was found; returning null then signals
                    // success to the caller.
                    unitOfWork.Commit(CommitOption.CommitAll);

                    return null;
                }
                else
                {
                    return  "No Encontrado.";
                }

            }
            catch (Exception e)
            {
                // Any exception, including one from Commit or from a null state argument, becomes
                // its message instead of propagating, so callers must check the returned string.
                return e.Message;
            }


        }

        /// <summary>
        /// Reads only state.Id from the argument and follows the same null, "No Encontrado." or
        /// message convention as UpdateState.
        /// </summary>
        public string DeleteState(State state)
        {
            try
            {
                IUnitOfWork unitOfWork = _StateRepository.StoreContext;

                State stateUpdate = _StateRepository.FindStateById(new StateByIdSpecification(state.Id)).FirstOrDefault();

                if (stateUpdate != null)
                {
                    // Removes the stored instance rather than the argument, then commits.
                    _StateRepository.Remove(stateUpdate);

                    unitOfWork.Commit(CommitOption.CommitAll);

                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }

            }
            catch (Exception e)
            {
                return e.Message;
            }

        }

        #region Handle IDisposable

        /// <summary>
        /// Implementación del método 'Dispose' de la interface 'IDisposable'
        /// Implementa el patrón 'Dispose' en lugar de implementar 'IDisposable'
        /// en esta clase, para que las clases derivadas puedan sobrescribir
        /// su comportamiento.
        /// Este método libera de forma predecible los recursos
        /// no administrados en uso. 
        /// Los idisponibles deberán surcribir los métodos 'IDisposable.Dispose' y el 'StateService'
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Dispose(true) is what releases the StoreContext; GC.SuppressFinalize then keeps
                // the finalizer from running for this object.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Destructor. Libera los recursos administrados por
        /// 'StateService.Dispose(Boolean disposing)'
        /// </summary>
        ~StateService()
        {
            // The finalizer passes false, so it never touches the StoreContext; only an explicit
            // Dispose call releases it.
            Dispose(false);
        }
        /// <summary>
        /// Este método se libera los recursos administrados por
        /// 'StateService.Dispose' o 'StateService.~StateService'
        /// </summary>
        /// <param name="disposing"><c>true</c> para que 
        /// 'StateService.Dispose' libere los recursos administrados. 
        /// <c>false</c> para que 'StateService.~StateService' libere los
        /// recursos administrados,</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // With disposing false nothing is released at all; the null checks skip disposal
                // when there is no repository or context.
                if (disposing && _StateRepository != null
                    && _StateRepository.StoreContext != null)
                {
                    // The context disposed here belongs to the repository, so any other holder of
                    // the same repository is left with a disposed context too.
                    _StateRepository.StoreContext.Dispose();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #endregion
    }
}
