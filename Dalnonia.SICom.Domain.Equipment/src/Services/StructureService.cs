/*
 * Reads Structure entities through a structure repository and updates or deletes one stored
 * structure, committing through the repository's StoreContext. Unlike the other lookups in this
 * namespace, FindStructureById passes the raw Id and returns the repository's result directly,
 * with no specification. Several finders hand back the repository's lists without copying them.
 * UpdateStructure fetches the related definition set version, firmware set version and first
 * modbus map version from the repository by Id, then rewrites the stored structure's fields and
 * links. Both write methods return null on success and a message otherwise. Disposing the service
 * disposes the repository's StoreContext.
 */
#region USINGS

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
    public class StructureService : IStructureService
    {
        /// <summary>
        /// Assigned once in the constructor. Its StoreContext is the unit of work for commits and
        /// is disposed with the service.
        /// </summary>
        private IStructureRepository _StructureRepository;

        /// <summary>
        /// A null repository fails here, so the rest of the class uses the field without checks.
        /// </summary>
        public StructureService(IStructureRepository structureRepository)
        {
            if (structureRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            this._StructureRepository = structureRepository;
        }

        public List<Structure> FindStructures()
        {
            // GetAll is materialised into a new list, so the whole set is loaded on this call.
            var all = _StructureRepository.GetAll().ToList();
            return all;
        }

        public Structure FindStructureByFirmwareSetVersionId(int firmwareSetVersionId)
        {
            // Returns the repository's result as is; what an unknown Id gives depends on the
            // repository.
            return _StructureRepository.FindStructureByFirmwareSetVersionId(firmwareSetVersionId);
        }

        /// <summary>
        /// Obtiene la estructura con la identidad solicitada
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Structure FindStructureById(int id)
        {
            return _StructureRepository.FindStructureById(id);
        }

        public List<Structure> FindStructuresByProductionEquipmentVersionId(int productionEquipmentVersionId)
        {
            // The repository's list is returned directly, without a further ToList.
            return _StructureRepository.FindStructuresByProductionEquipmentVersionId(productionEquipmentVersionId);
        }

        public List<Structure> FindStructuresWithFeatureValuesByProductionEquipmentVersionId(int productionEquipmentVersionId)
        {
            return _StructureRepository.FindStructuresWithFeatureValuesByProductionEquipmentVersionId(productionEquipmentVersionId);
        }

        /// <summary>
        /// Actualiza la informacion de la estructura
        /// </summary>
        /// <param name="structure"></param>
        /// <returns></returns>
        public string UpdateStructure(Structure structure)
        {
            // Any exception in the steps below, including a null structure or a null
            // ModbusMapVersions collection, is caught and returned as its message.
            try
            {
                var unitOfWork = _StructureRepository.StoreContext;

                // Looked up before the related entities so that, if it is missing, the method
                // returns the not-found text without changing anything.
                var storedStructure = _StructureRepository.FindStructureById(structure.Id);

                // A null incoming DefinitionSetVersion leaves this null, and it is then written to
                // the stored structure, clearing the link; the firmware set version below follows
                // the same rule.
                DefinitionSetVersion mDefinitionSetVersion = null;
                if (structure.DefinitionSetVersion != null)
                {
                    mDefinitionSetVersion = _StructureRepository.AddDefinitionSetVersionToRespository(structure.DefinitionSetVersion.Id);
                }

                FirmwareSetVersion mFirmwareSetVersion = null;
                if (structure.FirmwareSetVersion != null)
                {
                    mFirmwareSetVersion = _StructureRepository.AddFirmwareSetVersionToRepository(structure.FirmwareSetVersion.Id);
                }

                // Solo por la restricciion de diseño, solo se puede obtener el primero de los modbusmapversion
                var modbusMapVersion = structure.ModbusMapVersions.FirstOrDefault();
                // Example: an incoming structure carrying modbus map versions with Ids 7, 9 and 12
                // keeps only Id 7; an empty collection leaves this null.
                ModbusMapVersion mModbusMapVersion = null;
                if (modbusMapVersion != null)
                {
                    mModbusMapVersion = _StructureRepository.AddModbusMapVersionToRepository(modbusMapVersion.Id);
                }

                //Actualizacion normal.
                if (storedStructure != null)
                {
                    storedStructure.Name = structure.Name;
                    storedStructure.Description = structure.Description;
                    storedStructure.Integrity = structure.Integrity;
                    storedStructure.IsBase = structure.IsBase;
                    storedStructure.IsAllowGenName = structure.IsAllowGenName;
                    storedStructure.FirmwareSetVersion = mFirmwareSetVersion;
                    storedStructure.DefinitionSetVersion = mDefinitionSetVersion;
                    // Clearing before the optional Add replaces the stored links outright, so
                    // afterward the collection holds at most one modbus map version, or none.
                    storedStructure.ModbusMapVersions.Clear();

                    if (mModbusMapVersion != null)
                    {
                        storedStructure.ModbusMapVersions.Add(mModbusMapVersion);
                    }

                    // Modify marks the change; the Commit on the next line is what saves all field
                    // and link updates together.
                    _StructureRepository.Modify(storedStructure);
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

        /// <summary>
        /// Elimina una estructura de la conexion con la base de datos
        /// </summary>
        /// <param name="structure"></param>
        /// <returns></returns>
        public string DeleteStructure(Structure structure)
        {
            try
            {
                var unitOfWork = _StructureRepository.StoreContext;
                // Removes the stored structure found by Id rather than the passed-in object, then
                // commits. It returns null, the fixed not-found text, or an exception message.
                var storedStructure = _StructureRepository.FindStructureById(structure.Id);
                if (storedStructure != null)
                {
                    _StructureRepository.Remove(storedStructure);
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
        ~StructureService()
        {
            // Passes disposing as false, so the finalizer releases nothing itself.
            Dispose(false);
        }

        /// <summary>
        /// Disposes the repository's StoreContext only on an explicit Dispose(), and only when both
        /// the repository and its context are non-null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (_StructureRepository != null && _StructureRepository.StoreContext != null)
                    {
                        _StructureRepository.StoreContext.Dispose();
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
