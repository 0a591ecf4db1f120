/*
 * Serves measure groups from an injected repository: lookup by Id, full list, lists filtered by
 * production equipment version or by command name, plus update and delete by Id. Update and Delete
 * reload the stored entity, change or remove it through the repository and commit on the
 * repository's store context. They report the outcome as a string rather than an exception.
 * Disposing the service disposes that store context.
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
    public class MeasureGroupService : IMeasureGroupService, IDisposable
    {
        private IMeasureGroupRepository _MeasureGroupRepository;

        public MeasureGroupService(IMeasureGroupRepository measureGroupRepository)
        {
            if (measureGroupRepository == null) throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            _MeasureGroupRepository = measureGroupRepository;
        }

        /// <summary>
        /// The repository yields a sequence for the Id specification; FirstOrDefault returns null
        /// when it is empty and the first element when there are several.
        /// </summary>
        public MeasureGroup FindMeasureGroupById(int id)
        {
            var specification = new MeasureGroupByIdSpecification(id);

            return _MeasureGroupRepository.FindMeasureGroupById(specification).FirstOrDefault();
        }

        public List<MeasureGroup> FindMeasureGroup()
        {
            return _MeasureGroupRepository.FindMeasureGroup().ToList();
        }

        /// <summary>
        /// The version Id is passed to the repository unchanged, with no specification object; the
        /// result is copied into a new list.
        /// </summary>
        public List<MeasureGroup> FindMeasuresGroupFilter( int productionEquipmentVersion_Id )
        {
            return _MeasureGroupRepository.FindMeasureGroupFilter(productionEquipmentVersion_Id).ToList();
        }

        /// <summary>
        /// Returns null on success, "No Encontrado." when no stored group has the incoming Id, or
        /// the caught exception's message, which also covers a null argument. Exactly five fields
        /// are copied: Name, Description, Position, ModbusAddres and CommandName. Any other stored
        /// field, including relations, is left untouched.
        /// </summary>
        public string UpdateMeasureGroup(MeasureGroup measureGroup)
        {
            try
            {
                var repoContext = _MeasureGroupRepository.StoreContext;
                var currentMeasureGroup = _MeasureGroupRepository.FindMeasureGroupById(new MeasureGroupByIdSpecification(measureGroup.Id)).FirstOrDefault();

                if( currentMeasureGroup != null )
                {
                    currentMeasureGroup.Name = measureGroup.Name;
                    currentMeasureGroup.Description = measureGroup.Description;
                    currentMeasureGroup.Position = measureGroup.Position;
                    currentMeasureGroup.ModbusAddres = measureGroup.ModbusAddres;
                    currentMeasureGroup.CommandName = measureGroup.CommandName;

                    _MeasureGroupRepository.Modify(currentMeasureGroup);
                    // Commit runs only after the stored entity has been reloaded, changed and
                    // passed to Modify, and it uses the context read at the start of the method.
                    repoContext.Commit(CommitOption.AcceptAllChangesAfterSave);

                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch(Exception exc)
            {
                return exc.Message;
            }
        }

        /// <summary>
        /// Same return contract as UpdateMeasureGroup; only the argument's Id matters, and the
        /// reloaded stored instance is the one removed.
        /// </summary>
        public string DeleteMeasureGroup(MeasureGroup measureGroup)
        {
            try
            {
                var repoContext = _MeasureGroupRepository.StoreContext;
                var currentMeasureGroup = _MeasureGroupRepository.FindMeasureGroupById(new MeasureGroupByIdSpecification(measureGroup.Id)).FirstOrDefault();

                if( currentMeasureGroup != null )
                {

                    _MeasureGroupRepository.Remove(currentMeasureGroup);
                    repoContext.Commit(CommitOption.AcceptAllChangesAfterSave);

                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch(Exception exc)
            {
                return exc.Message;
            }
        }


        /// <summary>
        /// The command name goes to the repository as given, and its result is materialized with
        /// ToList; how matching is done is up to the repository.
        /// </summary>
        public List<MeasureGroup> FindMeasureGroupsByCommandName(string commandName)
        {
            return _MeasureGroupRepository.FindMeasureGroupsByCommandName(commandName).ToList(); 
        }


        #region IDispose Implementation

        /// <summary>
        /// When Dispose(true) throws, the rethrow skips SuppressFinalize, so the finalizer will
        /// still run.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                // Suppress finalization.
                GC.SuppressFinalize(this);
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary> 
        /// Finalizador
        /// </summary> 
        ~MeasureGroupService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Acts only when called with true: it disposes the injected repository's store context if
        /// both are non-null. The finalizer's false call exits immediately.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!disposing || _MeasureGroupRepository == null || _MeasureGroupRepository.StoreContext == null) return;

                // If this is a call to Dispose,
                // dispose all managed resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    _MeasureGroupRepository.StoreContext.Dispose();
                }
            }
            catch (System.Exception) { throw; }
        }

        #endregion

    }
}
