/*
 * Reads setting enums, with or without their items, and updates or deletes one by Id through an
 * injected repository. Update also rewires the enum's production equipment version, resolving it
 * through the repository from the incoming version's Id. Both writes commit on the repository's
 * store context and return a status string rather than throwing. Disposing the service disposes
 * that context.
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
    public class SettingEnumService : ISettingEnumService, IDisposable
    {
        private ISettingEnumRepository _SettingEnumRepository;

        public SettingEnumService(ISettingEnumRepository settingEnumRepository)
        {
            if (settingEnumRepository == null) throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            _SettingEnumRepository = settingEnumRepository;
        }


        /// <summary>
        /// FirstOrDefault returns null when no enum matches the Id.
        /// </summary>
        public SettingEnum FindSettingEnumById(int id)
        {
            var specification = new SettingEnumByIdSpecification(id);

            return _SettingEnumRepository.FindSettingEnumById(specification).FirstOrDefault();
        }

        public List<SettingEnum> FindSettingEnums()
        {
            return _SettingEnumRepository.FindSettingEnums().ToList();
        }

        /// <summary>
        /// Uses a separate repository query so that items come along with each enum; the result is
        /// copied into a new list.
        /// </summary>
        public List<SettingEnum> FindSettingEnumsWithEnumItems()
        {
            return _SettingEnumRepository.FindSettingEnumsWithEnumItems().ToList();
        }

        /// <summary>
        /// The version is resolved before the existence check, so that repository call runs even
        /// when the enum is then reported as "No Encontrado.". Only the object returned by the
        /// repository is assigned, never the incoming one. If the argument's version is null,
        /// currPev stays null and the stored link is cleared; with a version of Id 7, the
        /// repository's result for 7 is assigned. Only Name and the version are copied. The method
        /// returns null on success and the exception message on failure.
        /// </summary>
        public string UpdateSettingEnum(SettingEnum settingEnum)
        {
            try
            {
                var repoContext = _SettingEnumRepository.StoreContext;
                var currentSettingEnum = _SettingEnumRepository.FindSettingEnumById(new SettingEnumByIdSpecification(settingEnum.Id)).FirstOrDefault();

                ProductionEquipmentVersion currPev = null;
                if (settingEnum.ProductionEquipmentVersion!=null)
                {
                    currPev = _SettingEnumRepository.AddProductionEquipmentVersionToRepository(settingEnum.ProductionEquipmentVersion.Id);
                }

                if( currentSettingEnum != null )
                {
                    currentSettingEnum.Name = settingEnum.Name;
                    currentSettingEnum.ProductionEquipmentVersion = currPev;
                    

                    _SettingEnumRepository.Modify(currentSettingEnum);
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
        /// Same return contract as UpdateSettingEnum; the stored instance found by the argument's
        /// Id is the one removed.
        /// </summary>
        public string DeleteSettingEnum(SettingEnum settingEnum)
        {
            try
            {
                var repoContext = _SettingEnumRepository.StoreContext;
                var currentSettingEnum = _SettingEnumRepository.FindSettingEnumById(new SettingEnumByIdSpecification(settingEnum.Id)).FirstOrDefault();

                if( currentSettingEnum != null )
                {

                    _SettingEnumRepository.Remove(currentSettingEnum);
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



        #region IDispose Implementation

        /// <summary>
        /// A throw from Dispose(true) is rethrown before SuppressFinalize is reached.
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
        ~SettingEnumService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Disposes the repository's store context only on the explicit path, and only when the
        /// repository and context are non-null; the finalizer's false call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!disposing || _SettingEnumRepository == null || _SettingEnumRepository.StoreContext == null) return;

                // If this is a call to Dispose,
                // dispose all managed resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    _SettingEnumRepository.StoreContext.Dispose();
                }
            }
            catch (System.Exception) { throw; }
        }

        #endregion
    }
}
