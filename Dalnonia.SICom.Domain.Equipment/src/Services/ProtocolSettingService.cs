/*
 * Reads and edits ProtocolSetting records through one injected repository that also supplies the
 * unit of work and resolves the parent DefinitionSetVersion. The id lookup wraps the id in a
 * specification and uses FirstOrDefault. The version query passes its id straight to the
 * repository and returns a List. Update reloads the stored setting by Id, resolves the parent
 * version through the repository, copies the caller's values onto the loaded instance and commits
 * through the repository's StoreContext. Update and delete return null, "No Encontrado." or an
 * exception message instead of throwing, and Dispose(true) disposes the shared StoreContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    /// <summary>
    /// Every query, Modify/Remove, version resolution and Commit goes through the single repository
    /// field and therefore shares one StoreContext.
    /// </summary>
    public class ProtocolSettingService : IProtocolSettingService, IDisposable
    {
        #region - Fields -
        private IProtocolSettingRepository _ProtocolSettingRepository;
        #endregion
        #region - Constructors -
        public ProtocolSettingService(IProtocolSettingRepository protocolSettingRepository)
        {
            // A null repository fails at construction with ArgumentNullException, so no later
            // method needs to check the field.
            if (protocolSettingRepository == null) { throw new ArgumentNullException(Dalnonia.SICom.Domain.Equipment.Properties.Resources.ExceptionDependenciesAreNotInitialized); }
            _ProtocolSettingRepository = protocolSettingRepository;
        }
        #endregion
        #region - IProtocolSettingService - 
        /// <summary>
        /// Returns null when no setting has this id.
        /// </summary>
        public ProtocolSetting FindProtocolSettingById(int id)
        {
            ProtocolSettingByIdSpecification specсification = new ProtocolSettingByIdSpecification(id);
            return _ProtocolSettingRepository.FindProtocolSettingById(specсification).FirstOrDefault();
        }
        /// <summary>
        /// Passes the version id straight to the repository without a specification; the list is
        /// empty when no settings match.
        /// </summary>
        public List<ProtocolSetting> FindProtocolSettingsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            return _ProtocolSettingRepository.FindProtocolSettingsByDefinitionSetVersionId(definitionSetVersionId).ToList();
        }
        /// <summary>
        /// Returns null on success, "No Encontrado." when the Id is not stored, or the message of
        /// any exception.
        /// </summary>
        public string UpdateProtocolSetting(ProtocolSetting protocolSetting)
        {
            try
            {
                IUnitOfWork unitOfWork = _ProtocolSettingRepository.StoreContext;

                // The stored setting is reloaded by Id so that only the fields copied below change
                // and the rest of the stored row is kept.
                ProtocolSetting result = _ProtocolSettingRepository
                    .FindProtocolSettingById(new ProtocolSettingByIdSpecification(protocolSetting.Id))
                    .FirstOrDefault();

                // The parent version is resolved through the repository by Id before the existence
                // check. A null DefinitionSetVersion on the argument throws NullReferenceException
                // here, which comes back as its message.
                DefinitionSetVersion definitionSetVersion = _ProtocolSettingRepository.AddDefinitionSetVersionToRepository(protocolSetting.DefinitionSetVersion.Id);

                if (result != null)
                {
                    // Copies the command names, Modbus address, layout and type fields. Id is not
                    // copied.
                    result.Name = protocolSetting.Name;
                    result.Description = protocolSetting.Description;
                    result.CommandIndexName = protocolSetting.CommandIndexName;
                    result.CommandNameRead = protocolSetting.CommandNameRead;
                    result.CommandNameWrite = protocolSetting.CommandNameWrite;
                    result.CommandConfirmConfigName = protocolSetting.CommandConfirmConfigName;
                    result.Description = protocolSetting.Description;
                    result.Guid = protocolSetting.Guid;
                    result.ModbusAdress = protocolSetting.ModbusAdress;
                    result.Position = protocolSetting.Position;
                    result.Rows = protocolSetting.Rows;
                    result.RowsPerRequest = protocolSetting.RowsPerRequest;
                    result.Type = protocolSetting.Type;
                    result.Protocol = protocolSetting.Protocol;
                    result.SubType = protocolSetting.SubType;
                    result.Visible = protocolSetting.Visible;

                    // Copies all eight language columns and the position offset.
                    result.Lang_01_Es_es = protocolSetting.Lang_01_Es_es;
                    result.Lang_02_EN_us = protocolSetting.Lang_02_EN_us;
                    result.Lang_03_TR_tr = protocolSetting.Lang_03_TR_tr;
                    result.Lang_04_FR_fr = protocolSetting.Lang_04_FR_fr;
                    result.Lang_05_DE_de = protocolSetting.Lang_05_DE_de;
                    result.Lang_06_PT_pt = protocolSetting.Lang_06_PT_pt;
                    result.Lang_07_Reserved = protocolSetting.Lang_07_Reserved;
                    result.Lang_08_Reserved = protocolSetting.Lang_08_Reserved;
                    result.PositionOffset = protocolSetting.PositionOffset;

                    // Links the loaded setting to the repository-resolved version instance rather
                    // than the argument's own object.
                    result.DefinitionSetVersion = definitionSetVersion;
                    // Modify must come before Commit so the field changes and the version link are
                    // saved together; a commit failure is caught below.
                    _ProtocolSettingRepository.Modify(result);
                    unitOfWork.Commit(CommitOption.RollbackOnException);
                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported as its message and never rethrown.
                return ex.Message;
            }
        }
        /// <summary>
        /// Only the argument's Id is used; the instance removed is the one the repository loaded,
        /// and the Commit that follows saves the removal.
        /// </summary>
        public string DeleteProtocolSetting(ProtocolSetting protocolSetting)
        {
            try
            {
                IUnitOfWork unitOfWork = _ProtocolSettingRepository.StoreContext;

                ProtocolSetting result = _ProtocolSettingRepository
                    .FindProtocolSettingById(new ProtocolSettingByIdSpecification(protocolSetting.Id))
                    .FirstOrDefault();

                if (result != null)
                {
                    _ProtocolSettingRepository.Remove(result);
                    unitOfWork.Commit(CommitOption.RollbackOnException);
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
        #endregion

        #region - IDisposable - 
        /// <summary>
        /// Disposes the StoreContext via Dispose(true), then calls SuppressFinalize so the
        /// finalizer does not run for this instance.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Este código se agrega para implementar correctamente el patrón de función eliminable.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// The finalizer passes false, so the StoreContext is not touched during finalization.
        /// </summary>
        ~ProtocolSettingService()
        {
            Dispose(false);
        }
        // Nota para los implementadores:
        //  La implementación de Dispose(bool) debe ser a prueba de errores. Es decir, Dispose(bool) no debe arrojar excepciones en ninguna circunstancia.
        //  Se deben incluir todos los recursos no administrados en la función de liberación de funciones, o bien en la de búsqueda de finalizador,
        //  que a su vez pasa a ser una copia de seguridad para garantizar que se liberen los recursos aunque el elemento sea recogido como elemento residual.
        //  GC.SuppressFinalize se puede llamar desde esta función.
        // Para más información, consulte <a href="http://msdn.microsoft.com/library/system.idisposable.aspx">Implementar una función de liberación de una interfaz IDisposable</a>..
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Null-checks before disposing the context that UpdateProtocolSetting and
                    // DeleteProtocolSetting commit on.
                    if (_ProtocolSettingRepository != null && _ProtocolSettingRepository.StoreContext != null)
                    {
                        _ProtocolSettingRepository.StoreContext.Dispose();
                    }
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
