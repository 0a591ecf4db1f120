using System;

using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Properties;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// Modbus map command service
    /// </summary>
    public class MapCommandService : IMapCommandService, IDisposable
    {
        /// <summary>
        /// The _ map command repository
        /// </summary>
        private IModbusMapCommandRepository _MapCommandRepository = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="MapCommandService" /> class.
        /// </summary>
        /// <param name="mapCommandRepository">The map command repository.</param>
        public MapCommandService(IModbusMapCommandRepository mapCommandRepository)
        {
            // Every method uses the repository without a null check, so a missing one is rejected
            // here rather than at first use.
            if (mapCommandRepository == null)
            {
                throw new ArgumentNullException(Dalnonia.SICom.Domain.Equipment.Properties.Resources.ExceptionDependenciesAreNotInitialized);
            }
            _MapCommandRepository = mapCommandRepository;
        }

        /// <summary>
        /// Finds the map command by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The modbus map command</returns>
        public ModbusMapCommand FindMapCommandByName(string name)
        {
            ModbusMapCommandByNameSpecification spec = new ModbusMapCommandByNameSpecification(name);
            // ToList materialises every command with this name before the first is taken; null
            // when none match.
            return _MapCommandRepository.FindMapCommandsByName(spec).ToList().FirstOrDefault();
        }
         

        /// <summary>
        /// Finds the map command in modbus map version by name.
        /// </summary>
        /// <param name="modbusMapVersionId">The modbus map version identifier.</param>
        /// <param name="name">The name.</param>
        /// <returns>The modbus map command</returns>
        public ModbusMapCommand FindMapCommandInModbusMapVersionByName(int modbusMapVersionId, string name)
        {
            // Unlike update and delete, lookups do not turn exceptions into text; this catch
            // rethrows and keeps the original stack.
            try
            {
                ModbusMapCommandByNameSpecification spec = new ModbusMapCommandByNameSpecification(name);
                ModbusMapCommandByModbusMapVersionIdSpecification specVersion = new ModbusMapCommandByModbusMapVersionIdSpecification(modbusMapVersionId);
                // Both specifications go to one query, so the name is matched only inside the
                // given map version; null when nothing matches.
                return _MapCommandRepository.FindMapCommandInModbusMapVersionByName(spec, specVersion).ToList().FirstOrDefault();
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Finds the map command by identifier.
        /// </summary>
        /// <param name="modbusMapCommandId">The modbus map command identifier.</param>
        /// <returns>The modbus map command</returns>
        public ModbusMapCommand FindMapCommandById(int modbusMapCommandId)
        {
            ModbusMapCommandByIdSpecification spec = new ModbusMapCommandByIdSpecification(modbusMapCommandId);
            // The repository returns a single entity directly, with no FirstOrDefault here.
            return _MapCommandRepository.FindMapCommandById(spec);
        }

        /// <summary>
        /// Finds the map command with its streams by identifier.
        /// </summary>
        /// <param name="id">The modbus map command identifier.</param>
        /// <returns>The modbus map command</returns>
        public ModbusMapCommand FindMapCommandWithStreamsById(int id)
        {
            ModbusMapCommandByIdSpecification spec = new ModbusMapCommandByIdSpecification(id);
            // Same id lookup as FindMapCommandById, through a different repository query that also
            // brings the streams.
            return _MapCommandRepository.FindMapCommandWithStreamById(spec);
        }

        /// <summary>
        /// Finds the map commands by modbus map version identifier.
        /// </summary>
        /// <param name="modbusMapVersionId">The modbus map version identifier.</param>
        /// <returns>The modbus map commands</returns>
        public List<ModbusMapCommand> FindModbusMapCommandByModbusMapVersionId(int modbusMapVersionId)
        {
            return _MapCommandRepository.FindMapCommandByModbusMapVersionId(modbusMapVersionId).ToList();
        }

        /// <summary>
        /// Updates the modbus map command.
        /// </summary>
        /// <param name="modbusMapCommand">The modbus map command.</param>
        public string UpdateModbusMapCommand(ModbusMapCommand modbusMapCommand)
        {
            try
            {
                IUnitOfWork unit = _MapCommandRepository.StoreContext;
                // The stored command is loaded before the operation and function lookups, and
                // those lookups run even when it turns out to be missing.
                ModbusMapCommand entity = _MapCommandRepository.FindMapCommandById(new ModbusMapCommandByIdSpecification(modbusMapCommand.Id));
                ModbusMapOperation entityOperation = null;
                // The operation is resolved through the repository by its Id, so the stored
                // command gets the repository's object, not the one passed in.
                if (modbusMapCommand.ModbusMapOperation != null)
                {
                    entityOperation = _MapCommandRepository.AddModbusMapOperationToRepository(modbusMapCommand.ModbusMapOperation.Id);
                }
                ModbusMapFunction entityFunction = null;
                if (modbusMapCommand.ModbusMapFunction != null)
                {
                    // When the argument has no function, entityFunction stays null and the stored
                    // relation is cleared below.
                    entityFunction = _MapCommandRepository.AddModbusMapFunctionToRespository(modbusMapCommand.ModbusMapFunction.Id);
                }

                if (entity != null)
                {
                    // Scalar fields are overwritten, nulls included; fields not listed keep their
                    // stored values.
                    entity.Name = modbusMapCommand.Name;
                    entity.Description = modbusMapCommand.Description;
                    entity.AddrHigh = modbusMapCommand.AddrHigh;
                    entity.AddrLow = modbusMapCommand.AddrLow;
                    entity.NumHigh = modbusMapCommand.NumHigh;
                    entity.NumLow = modbusMapCommand.NumLow;
                    entity.NumBytes = modbusMapCommand.NumBytes;
                    entity.Timeout = modbusMapCommand.Timeout;
                    entity.SleepPostRTU = modbusMapCommand.SleepPostRTU;
                    entity.SleepPostTCP = modbusMapCommand.SleepPostTCP;
                    // Both relations are always replaced: a null in the argument removes the link
                    // rather than leaving it unchanged.
                    entity.ModbusMapFunction= entityFunction;
                    entity.ModbusMapOperation = entityOperation;
                    _MapCommandRepository.Modify(entity);
                    unit.Commit(CommitOption.SaveAll);
                    return null;
                }
                else
                {
                    // A missing record is reported with this fixed text, so callers must treat any
                    // non-null result as failure.
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                // A null argument, a failed relation lookup or a failed commit all come back as
                // message text; nothing is thrown.
                return ex.Message;
            }
        }

        /// <summary>
        /// Deletes the modbus map command.
        /// </summary>
        /// <param name="modbusMapCommand">The modbus map command.</param>
        public string DeleteModbusMapCommand(ModbusMapCommand modbusMapCommand)
        {
            try
            {
                IUnitOfWork unit = _MapCommandRepository.StoreContext;
                ModbusMapCommand entity = _MapCommandRepository.FindMapCommandById(new ModbusMapCommandByIdSpecification(modbusMapCommand.Id));
                if (entity != null)
                {
                    // The removal is saved only by the commit that follows, on the same unit of
                    // work as the lookup.
                    _MapCommandRepository.Remove(entity);
                    unit.Commit(CommitOption.SaveAll);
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

        #region IDisposable Members
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// With disposing false nothing is released, because the store context is disposed only on
        /// the disposing path.
        /// </summary>
        ~MapCommandService()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only
        /// unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // Only the repository's StoreContext is disposed, never the repository itself;
                // both null cases are skipped.
                if (disposing && (_MapCommandRepository != null && _MapCommandRepository.StoreContext != null))
                {
                    // Nothing should use that repository's unit of work after this service is
                    // disposed.
                    _MapCommandRepository.StoreContext.Dispose();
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
