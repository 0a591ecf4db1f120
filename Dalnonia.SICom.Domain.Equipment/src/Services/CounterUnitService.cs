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
    public class CounterUnitService : ICounterUnitService
    {
        #region Attributes

        /// <summary>
        /// Its StoreContext is the unit of work for commits and is disposed along with this
        /// service.
        /// </summary>
        private ICounterUnitRepository _CounterUnitRepository;
        #endregion

        #region Default & Custom Constructors

        /// <summary>
        /// Domain service constructor
        /// </summary>
        /// <param name="counterUnitRepository">Counter unit repository</param>
        public CounterUnitService(ICounterUnitRepository counterUnitRepository)
        {
            if (counterUnitRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }

            _CounterUnitRepository = counterUnitRepository;
        }

        #endregion

        /// <summary>
        /// Port for access to FindCountersUnitsByCounterSetId method
        /// </summary>
        /// <param name="id">model generic counterId</param>
        /// <returns>Result Object from query</returns>
        public List<CounterUnit> FindCountersUnitsByCounterSetId(Int32 id)
        {
            // The id goes into a CounterUnitByCounterIdSpecification. FindCounterUnitsByCounterId
            // below takes the raw id and calls another repository method. Returns an empty list
            // when none match.
            CounterUnitByCounterIdSpecification spec = new CounterUnitByCounterIdSpecification(id);
            return _CounterUnitRepository.FindCounterUnitInCounter(spec).ToList<CounterUnit>();
        }
        /// <summary>
        /// Port for access to FindCounterUnitById method
        /// </summary>
        /// <param name="id">model generic Id</param>
        /// <returns>Result Object from query</returns>
        public CounterUnit FindCounterUnitById(Int32 id)
        {
            // Returns null when no counter unit has this id.
            CounterUnitByIdSpecification spec = new CounterUnitByIdSpecification(id);
            return _CounterUnitRepository.FindCounterUnitById(spec).FirstOrDefault<CounterUnit>();
        }

        /// <summary>
        /// Port for access to FindCounterUnitsByCounterId method
        /// </summary>
        /// <param name="counterId">model generic CounterId</param>
        /// <returns>Result Object from query</returns>
        public List<CounterUnit> FindCounterUnitsByCounterId(Int32 counterId)
        {
            return _CounterUnitRepository.FindCounterUnitsByCounterId(counterId).ToList<CounterUnit>();
        }

        /// <summary>
        /// Copies Unit and the language texts onto the stored counter unit with the same Id, then
        /// commits. Returns null on success, "No Encontrado." for an unknown Id, or the exception
        /// message on failure, including when the argument is null.
        /// </summary>
        public string UpdateCounterUnit(CounterUnit counterUnit)
        {
            try
            {
                IUnitOfWork unitOfWork = _CounterUnitRepository.StoreContext;
                CounterUnit entity = _CounterUnitRepository.FindCounterUnitById(new CounterUnitByIdSpecification(counterUnit.Id)).FirstOrDefault();

                // The argument is never attached. Fields not assigned below keep their stored
                // values.
                if (entity != null)
                {
                    // Update Values
                    entity.Unit = counterUnit.Unit;
                    entity.Lang_01_Es_es = counterUnit.Lang_01_Es_es;
                    entity.Lang_02_EN_us = counterUnit.Lang_02_EN_us;
                    entity.Lang_03_TR_tr = counterUnit.Lang_03_TR_tr;
                    entity.Lang_04_FR_fr = counterUnit.Lang_04_FR_fr;
                    entity.Lang_05_DE_de = counterUnit.Lang_05_DE_de;
                    entity.Lang_06_PT_pt = counterUnit.Lang_06_PT_pt;
                    entity.Lang_07_Reserved = counterUnit.Lang_07_Reserved;
                    entity.Lang_08_Reserved = counterUnit.Lang_08_Reserved;

                    // Mark the entity object as modified object for UOW
                    _CounterUnitRepository.Modify(entity);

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
        /// Deletes by counterUnit.Id alone and follows the same return convention as
        /// UpdateCounterUnit.
        /// </summary>
        public string DeleteCounterUnit(CounterUnit counterUnit)
        {
            try
            {
                IUnitOfWork unitOfWork = _CounterUnitRepository.StoreContext;
                CounterUnit entity = _CounterUnitRepository.FindCounterUnitById(new CounterUnitByIdSpecification(counterUnit.Id)).FirstOrDefault();

                // Remove only marks the counter unit. The deletion takes effect at the Commit that
                // follows.
                if (entity != null)
                {
                    // Mark the entity object as removed object for UOW
                    _CounterUnitRepository.Remove(entity);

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
        ~CounterUnitService()
        {
            // Passing false keeps the finalizer away from the store context.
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
                if (disposing && _CounterUnitRepository != null && _CounterUnitRepository.StoreContext != null)
                {
                    // The context belongs to the injected repository and is disposed for everyone
                    // who shares it.
                    _CounterUnitRepository.StoreContext.Dispose();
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
