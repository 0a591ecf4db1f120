namespace Dalnonia.SICom.Domain.Equipment.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dalnonia.SICom.Domain.Core;
    using Dalnonia.SICom.Domain.Equipment.Contracts;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Domain.Equipment.Properties;

    /// <summary>
    /// Domain service for read/write data from store context
    /// </summary>
    public class CounterGroupService : ICounterGroupService
    {
        #region Attributes

        /// <summary>
        /// Its StoreContext is the unit of work for commits and is disposed along with this
        /// service.
        /// </summary>
        private ICounterGroupRepository _CounterGroupRepository;
        #endregion

        #region Default & Custom Constructors

        /// <summary>
        /// Domain service constructor
        /// </summary>
        /// <param name="counterGroupRepository">Counter group repository</param>
        public CounterGroupService(ICounterGroupRepository counterGroupRepository)
        {
            if (counterGroupRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }

            _CounterGroupRepository = counterGroupRepository;
        }

        #endregion

        /// <summary>
        /// Port for access to FindCounterGroupById method
        /// </summary>
        /// <param name="id">model generic Id</param>
        /// <returns>Result Object from query</returns>
        public CounterGroup FindCounterGroupById(Int32 id)
        {
            // Returns null when no counter group has this id.
            CounterGroupByIdSpecification spec = new CounterGroupByIdSpecification(id);
            return _CounterGroupRepository.FindCounterGroupById(spec).FirstOrDefault<CounterGroup>();
        }

        /// <summary>
        /// Port for access to FindCountersGroup method
        /// </summary>
        /// <returns>Result Object from query</returns>
        public List<CounterGroup> FindCountersGroup()
        {
            // Returns every counter group the repository gives back, as a list that is empty when
            // there are none.
            return _CounterGroupRepository.FindCounterGroup().ToList<CounterGroup>();
        }

        /// <summary>
        /// Port for access to FindCountersGroupFilter method
        /// </summary>
        /// <param name="productionEquipmentVersion_Id">production equipment version Id</param>
        /// <returns>Result Object from query</returns>
        public List<CounterGroup> FindCountersGroupFilter(Int32 productionEquipmentVersion_Id)
        {
            // The filter value is passed to the repository unchanged. Returns an empty list when
            // nothing matches.
            return _CounterGroupRepository.FindCounterGroupFilter(productionEquipmentVersion_Id).ToList<CounterGroup>();
        }

        /// <summary>
        /// commandName is passed through unchecked, even when null or empty. The result is a list
        /// that is empty when nothing matches.
        /// </summary>
        public List<CounterGroup> FindCounterGroupsByCommandName(string commandName)
        {
            return _CounterGroupRepository.FindCounterGroupsByCommandName(commandName).ToList<CounterGroup>();
        }
        /// <summary>
        /// Copies Name, Description, Position, ModbusAddress and CommandName onto the stored group
        /// with the same Id; nothing else on counterGroup is used. Returns null on success, "No
        /// Encontrado." for an unknown Id, or the exception message on failure, including when
        /// counterGroup is null.
        /// </summary>
        public string UpdateCounterGroup(CounterGroup counterGroup)
        {
            try
            {
                IUnitOfWork unitOfWork = _CounterGroupRepository.StoreContext;
                CounterGroup entity = _CounterGroupRepository.FindCounterGroupById(new CounterGroupByIdSpecification(counterGroup.Id)).FirstOrDefault();

                if (entity != null)
                {
                    // Update Values
                    entity.Name = counterGroup.Name;
                    entity.Description = counterGroup.Description;
                    entity.Position = counterGroup.Position;
                    entity.ModbusAddress = counterGroup.ModbusAddress;
                    entity.CommandName = counterGroup.CommandName;

                    // Mark the entity object as modified object for UOW
                    _CounterGroupRepository.Modify(entity);

                    // Save changes from the current bussiness transaction
                    unitOfWork.Commit(CommitOption.SaveOnlyCurrentTransaction);

                    // return null
                    return null;
                }
                else
                {
                    // not found
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                // Only the top-level message is returned. Failures from Commit also end up here.
                return ex.Message;
            }
        }
        /// <summary>
        /// Deletes by counterGroup.Id alone and follows the same return convention as
        /// UpdateCounterGroup.
        /// </summary>
        public string DeleteCounterGroup(CounterGroup counterGroup)
        {
            try
            {
                IUnitOfWork unitOfWork = _CounterGroupRepository.StoreContext;
                CounterGroup entity = _CounterGroupRepository.FindCounterGroupById(new CounterGroupByIdSpecification(counterGroup.Id)).FirstOrDefault();

                // Remove only marks the group. The deletion takes effect at the Commit that
                // follows.
                if (entity != null)
                {
                    // Mark the entity object as removed object for UOW
                    _CounterGroupRepository.Remove(entity);

                    // Save changes from the current bussiness transaction
                    unitOfWork.Commit(CommitOption.SaveOnlyCurrentTransaction);

                    // return null
                    return null;
                }
                else
                {
                    // not found
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #region Cleanup Code

        /// <summary>
        /// Dispose unmanaged resources managed where not same this class
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Call the dispose method
                Dispose(true);
                // Stops the finalizer from running once Dispose(true) has completed.
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Destructor dispose
        /// </summary>
        ~CounterGroupService()
        {
            // Passing false keeps the finalizer from touching the store context.
            Dispose(false);
        }

        /// <summary>
        /// Overient method of dispose
        /// </summary>
        /// <param name="disposing">not managed object</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing && _CounterGroupRepository != null && _CounterGroupRepository.StoreContext != null)
                {
                    // Disposes the injected repository's context, which is shared with anything
                    // else holding that repository.
                    _CounterGroupRepository.StoreContext.Dispose();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
