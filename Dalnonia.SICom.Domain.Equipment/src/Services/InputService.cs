/*
 * Serves Input records through an IInputRepository: listing those of a definition set version,
 * lookup by id, updating and deleting. Id lookups build an InputByIdSpecification and take the
 * first match. Writes reuse that lookup, modify or remove the stored entity, and then commit the
 * repository's StoreContext with EnsureAtomicRecord. Update and delete report their outcome as a
 * string rather than throwing, and Dispose disposes the same StoreContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class InputService : IInputService, IDisposable
    {
        private IInputRepository _InputRepository;

        public InputService(IInputRepository inputRepository)
    	{
            if (inputRepository == null)
            {
                throw new ArgumentNullException(Properties.Resources.ExceptionDependenciesAreNotInitialized);
            }
            this._InputRepository = inputRepository;
        }

        #region IInputService Members

        /// <summary>
        /// Specification-based counterpart of FindInputsByDefinitionSetVersionId, which passes the
        /// raw id to the repository instead. Both return a materialised list.
        /// </summary>
        public  List<Input> FindInputsByDefintionVersionSetId(int id)
        {
            var specification = new InputByDefinitionSetVersionIdSpecification(id);
            var inputs = _InputRepository.FindInputsInDefinitionSetVersion(specification);
            return inputs.ToList();
            
        }

        public Input FindInputById(int id)
        {
            var specification = new InputByIdSpecification(id);
            var inputs = _InputRepository.FindInputById(specification);
            // Null when no Input has the id.
            return inputs.FirstOrDefault();
        }

        public List<Input> FindInputsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            var inputs = _InputRepository.FindInputsByDefinitionSetVersionId(definitionSetVersionId);

            return inputs.ToList();


        }

        /// <summary>
        /// Overwrites the stored Input's name, description, position, Guid, eight Lang_ texts, four
        /// command names, ModbusAddressConfig, DefaultName and DefinitionSetVersion link from the
        /// argument. Returns null on success, the not-found message, or the message of any caught
        /// exception.
        /// </summary>
        public String UpdateInput(Input input)
        {
            try
            {
                IUnitOfWork context = _InputRepository.StoreContext;

                var inputEntity = _InputRepository.FindInputById(new InputByIdSpecification(input.Id)).FirstOrDefault();
                // Resolves the DefinitionSetVersion through the repository by the incoming Id, and
                // that resolved instance is what gets linked. This runs before the null check on
                // inputEntity, so a null input.DefinitionSetVersion yields an exception message
                // even for an unknown input Id.
                DefinitionSetVersion definitionSetVersionEntity = _InputRepository.AddDefinitionSetVersionToRepository(input.DefinitionSetVersion.Id);

                if (inputEntity != null)
                {
                    inputEntity.Name = input.Name;
                    inputEntity.Description = input.Description;
                    inputEntity.Position = input.Position;

                    // Guid is taken from the caller too, so an update can change it.
                    inputEntity.Guid = input.Guid;

                    inputEntity.Lang_01_Es_es = input.Lang_01_Es_es;
                    inputEntity.Lang_02_EN_us = input.Lang_02_EN_us;
                    inputEntity.Lang_03_TR_tr = input.Lang_03_TR_tr;
                    inputEntity.Lang_04_FR_fr = input.Lang_04_FR_fr;
                    inputEntity.Lang_05_DE_de = input.Lang_05_DE_de;
                    inputEntity.Lang_06_PT_pt = input.Lang_06_PT_pt;
                    inputEntity.Lang_07_Reserved = input.Lang_07_Reserved;
                    inputEntity.Lang_08_Reserved = input.Lang_08_Reserved;

                    inputEntity.CommandIndexName = input.CommandIndexName;
                    inputEntity.CommandReadConfigName = input.CommandReadConfigName;
                    inputEntity.CommandWriteConfigName = input.CommandWriteConfigName;
                    inputEntity.CommandConfirmConfigName = input.CommandConfirmConfigName;                    

                    // ModbusAddressConfig is copied as given, with no range or format check in
                    // this service.
                    inputEntity.ModbusAddressConfig = input.ModbusAddressConfig;                                        

                    inputEntity.DefaultName = input.DefaultName;

                    inputEntity.DefinitionSetVersion = definitionSetVersionEntity;

                    // Modify registers the edited entity before Commit writes the unit of work.
                    _InputRepository.Modify(inputEntity);
                    context.Commit(CommitOption.EnsureAtomicRecord);
                    return null;
                }
                return "No Encontrado.";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Removes the stored entity located by input.Id and ignores the other fields of the
        /// argument.
        /// </summary>
        public String DeleteInput(Input input)
        {
            try
            {
                IUnitOfWork context = _InputRepository.StoreContext;
                var inputEntity = _InputRepository.FindInputById(new InputByIdSpecification(input.Id)).FirstOrDefault();
                if (inputEntity != null)
                {
                    _InputRepository.Remove(inputEntity);
                    context.Commit(CommitOption.EnsureAtomicRecord);
                    return null;
                }
                return "No Encontrado.";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                Dispose(true);
                // Tell the garbage collector not to call the finalizer 
                // when all resources have been freed.
                GC.SuppressFinalize(this);

            }
            catch (Exception)
            {

                throw;
            }
        }
        
        ~InputService()
        {
            Dispose(false);
        }
        protected virtual void Dispose(bool disposing)
        {

            try
            {
                // Disposes the shared StoreContext only on the explicit Dispose path. The null
                // checks let it run even if no context was ever set.
                if (disposing)
                    if (_InputRepository != null)
                        if (_InputRepository.StoreContext != null)
                            _InputRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {

                throw;
            }
            

        #endregion
        
        }
    }
}
