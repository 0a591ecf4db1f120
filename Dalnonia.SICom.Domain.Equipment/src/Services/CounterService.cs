/*
 * Reads Counter entities through a counter repository and updates or deletes one stored counter,
 * saving through the repository's StoreContext. Each finder either builds a specification or
 * passes a raw key to the repository, then materialises the result; a single-item lookup gives
 * null when nothing matches. UpdateCounter and DeleteCounter both reload the stored counter by the
 * incoming Id first, then change or remove it and commit. They report the outcome as a string
 * instead of throwing: null on success, otherwise a message. Disposing the service also disposes
 * the repository's StoreContext, so the repository must not be used afterwards.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;

#endregion

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class CounterService : ICounterService
    {
        /// <summary>
        /// Set once in the constructor and never reassigned. Its StoreContext is the unit of work
        /// for every commit and is disposed together with the service.
        /// </summary>
        private ICounterRepository _CounterRepository;

        /// <summary>
        /// Rejects a null repository up front, so every other member can use the field without
        /// checking it.
        /// </summary>
        public CounterService(ICounterRepository counterRepository)
        {
            if (counterRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            this._CounterRepository = counterRepository;
        }

        /// <summary>
        /// Filters through a CounterByDefinitionSetVersionIdSpecification and
        /// FindCounterInDefinitionSetVersion. FindCountersByDefinitionSetVersionId below instead
        /// passes the raw Id to a different repository method. ToList runs the query at once and
        /// hands back a new list.
        /// </summary>
        public List<Counter> FindCountersByDefintionVersionSetId(int id)
        {
            var specification = new CounterByDefinitionSetVersionIdSpecification(id);
            var counters = _CounterRepository.FindCounterInDefinitionSetVersion(specification).ToList();
            return counters;
        }

        public Counter FindCounterById(int id)
        {
            var specification = new CounterByIdSpecification(id);
            // FirstOrDefault yields null when no counter has this Id, so callers must check for
            // it.
            var counter = _CounterRepository.FindCounterById(specification).FirstOrDefault();
            return counter;
        }

        public List<Counter> FindCountersByDefinitionSetVersionId(int definitionSetVersionId)
        {
            var counters = _CounterRepository.FindCountersByDefinitionSetVersionId(definitionSetVersionId).ToList();
            return counters;
        }

        public List<Counter> FindCountersByReadCommandName(string commandName)
        {
            var counters = _CounterRepository.FindCountersByReadCommandName(commandName).ToList();
            return counters;
        }

        public List<Counter> FindCountersByWriteCommandName(string commandName)
        {
            var counters = _CounterRepository.FindCountersByWriteCommandName(commandName).ToList();
            return counters;
        }

        /// <summary>
        /// Copies the editable fields of the incoming counter onto the stored copy loaded by Id,
        /// rather than saving the incoming object, so only the assigned fields change. Returns null
        /// on success, the fixed not-found text when the Id is unknown, or the message of any
        /// exception raised on the way.
        /// </summary>
        public string UpdateCounter(Counter counter)
        {
            try
            {
                var unitOfWork = _CounterRepository.StoreContext;
                var storedCounter = _CounterRepository.FindCounterById(new CounterByIdSpecification(counter.Id)).FirstOrDefault();

                CounterGroup mCounterGroup = null;
                // Runs before the existence check and reads counter.DefinitionSetVersion.Id
                // without a null test. A counter with no definition set version therefore lands in
                // the catch, and its exception message is returned.
                DefinitionSetVersion mDefinitionSetVersion = _CounterRepository.AddDefinitionSetVersionToRepository(counter.DefinitionSetVersion.Id);
                // With no incoming group, mCounterGroup stays null and is written to the stored
                // counter, so updating without a group clears the stored one.
                if (counter.CounterGroup != null)
                {
                    mCounterGroup = _CounterRepository.AddCounterGroupToRepository(counter.CounterGroup.Id);
                }
                
                if (storedCounter != null)
                {
                    storedCounter.Name = counter.Name;
                    storedCounter.Description = counter.Description;
                    storedCounter.Position = counter.Position;
                    storedCounter.Key = counter.Key;
                    storedCounter.ModbusAdress = counter.ModbusAdress;
                    storedCounter.SizeType = counter.SizeType;
                    storedCounter.CommandReadName = counter.CommandReadName;
                    storedCounter.CommandWriteName = counter.CommandWriteName;
                    storedCounter.Decimal = counter.Decimal;
                    storedCounter.Lang_01_Es_es = counter.Lang_01_Es_es;
                    storedCounter.Lang_02_EN_us = counter.Lang_02_EN_us;
                    storedCounter.Lang_03_TR_tr = counter.Lang_03_TR_tr;
                    storedCounter.Lang_04_FR_fr = counter.Lang_04_FR_fr;
                    storedCounter.Lang_05_DE_de = counter.Lang_05_DE_de;
                    storedCounter.Lang_06_PT_pt = counter.Lang_06_PT_pt;
                    storedCounter.Lang_07_Reserved = counter.Lang_07_Reserved;
                    storedCounter.Lang_08_Reserved = counter.Lang_08_Reserved;
                    storedCounter.GuidMaster = counter.GuidMaster;
                    storedCounter.ProfileId = counter.ProfileId;
                    // The group and definition set version stored here are the instances returned
                    // by the repository calls above, not the references carried by the incoming
                    // counter.
                    storedCounter.CounterGroup = mCounterGroup;
                    storedCounter.Guid = counter.Guid;
                    storedCounter.GuidMaster = counter.GuidMaster;
                    storedCounter.DefinitionSetVersion = mDefinitionSetVersion;
                    
                    
                    // Modify only marks the change; nothing is saved until the Commit on the next
                    // line.
                    _CounterRepository.Modify(storedCounter);
                    unitOfWork.Commit(CommitOption.SaveChanges);
                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                // Every exception becomes the returned message, including the one raised when
                // counter itself is null. Callers must treat any non-null result as failure.
                return ex.Message;
            }
        }

        /// <summary>
        /// Removes the stored entity found by the incoming Id, not the passed-in instance. It keeps
        /// the same null, not-found or exception-message contract as UpdateCounter.
        /// </summary>
        public string DeleteCounter(Counter counter)
        {
            try
            {
                var unitOfWork = _CounterRepository.StoreContext;
                var storedCounter = _CounterRepository.FindCounterById(new CounterByIdSpecification(counter.Id)).FirstOrDefault();
                if (storedCounter != null)
                {
                    _CounterRepository.Remove(storedCounter);
                    unitOfWork.Commit(CommitOption.SaveChanges);
                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        //Destructor 
        ~CounterService()
        {
            // Passes disposing as false, which skips the StoreContext branch, so the finalizer
            // releases nothing itself.
            Dispose(false);
        }

        /// <summary>
        /// Disposes the repository's StoreContext only when reached from Dispose(), and only if
        /// both the repository and its context are non-null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (_CounterRepository != null && _CounterRepository.StoreContext != null)
                    {
                        _CounterRepository.StoreContext.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
