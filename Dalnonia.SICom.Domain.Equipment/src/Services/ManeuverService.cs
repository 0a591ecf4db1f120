/*
 * Serves Maneuver records through an IManeuverRepository: listing those of a definition set
 * version, lookup by id, updating and deleting. Id lookups build a ManeuverByIdSpecification and
 * keep the first match. Update and delete reuse that lookup, modify or remove the stored entity,
 * and then commit the repository's StoreContext with EnsureAtomicRecord. Both writes return null
 * on success, the not-found message when no record has the Id, or the text of a caught exception.
 * Dispose disposes the same StoreContext the writes commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class ManeuverService:IManeuverService,IDisposable
    {
        private IManeuverRepository _ManeuverRepository;

        public ManeuverService(IManeuverRepository maneuverRepository)
    	{
            if (maneuverRepository == null)
            {
                throw new ArgumentNullException(Properties.Resources.ExceptionDependenciesAreNotInitialized);
            }
            this._ManeuverRepository = maneuverRepository;


        }

        #region IManeuverService Members

        /// <summary>
        /// Goes through a ManeuverByDefinitionSetVersionIdSpecification.
        /// FindManeuversByDefinitionSetVersionId returns a list for the same kind of id through a
        /// direct repository call.
        /// </summary>
        public  List<Maneuver> FindManeuversByDefintionVersionSetId(int id)
        {
            var specification = new ManeuverByDefinitionSetVersionIdSpecification(id);
            var maneuvers = _ManeuverRepository.FindManeuverInDefinitionSetVersion(specification);
            return maneuvers.ToList();
            
        }

        public Maneuver FindManeuverById(int id)
        {
            var specification = new ManeuverByIdSpecification(id);
            var maneuvers = _ManeuverRepository.FindManeuverById(specification);
            // Null when no maneuver matches.
            return maneuvers.FirstOrDefault();
        }

        public List<Maneuver> FindManeuversByDefinitionSetVersionId(int definitionSetVersionId)
        {
            var maneuvers = _ManeuverRepository.FindManeuversByDefinitionSetVersionId(definitionSetVersionId);

            return maneuvers.ToList();


        }

        /// <summary>
        /// Copies name, description, position, Key, the eight Lang_ texts, the time settings, the
        /// three command names, ModbusAddressConfig, ProfileId and Guid, then relinks the
        /// DefinitionSetVersion. Fields not listed keep their stored values.
        /// </summary>
        public String UpdateManeuver(Maneuver maneuver)
        {
            try
            {
                IUnitOfWork context = _ManeuverRepository.StoreContext;

                var maneuverEntity = _ManeuverRepository.FindManeuverById(new ManeuverByIdSpecification(maneuver.Id)).FirstOrDefault();
                // The DefinitionSetVersion linked below is the one the repository returns for the
                // incoming Id, not the caller's object. This call precedes the existence check. So
                // a maneuver whose DefinitionSetVersion is null ends in a caught exception and its
                // message, even when the maneuver Id is unknown.
                DefinitionSetVersion definitionSetVersionEntity = _ManeuverRepository.AddDefinitionSetVersionToRepository(maneuver.DefinitionSetVersion.Id);

                if (maneuverEntity != null)
                {
                    maneuverEntity.Name = maneuver.Name;
                    maneuverEntity.Description = maneuver.Description;
                    maneuverEntity.Position = maneuver.Position;

                    maneuverEntity.Key = maneuver.Key;

                    maneuverEntity.Lang_01_Es_es = maneuver.Lang_01_Es_es;
                    maneuverEntity.Lang_02_EN_us = maneuver.Lang_02_EN_us;
                    maneuverEntity.Lang_03_TR_tr = maneuver.Lang_03_TR_tr;
                    maneuverEntity.Lang_04_FR_fr = maneuver.Lang_04_FR_fr;
                    maneuverEntity.Lang_05_DE_de = maneuver.Lang_05_DE_de;
                    maneuverEntity.Lang_06_PT_pt = maneuver.Lang_06_PT_pt;
                    maneuverEntity.Lang_07_Reserved = maneuver.Lang_07_Reserved;
                    maneuverEntity.Lang_08_Reserved = maneuver.Lang_08_Reserved;

                    // IsTimeConfigurable and DefautlTime are copied independently, and nothing
                    // here ties the time value to the flag.
                    maneuverEntity.IsTimeConfigurable = maneuver.IsTimeConfigurable;
                    maneuverEntity.DefautlTime = maneuver.DefautlTime;
                    maneuverEntity.CommandConfirmConfigName = maneuver.CommandConfirmConfigName;
                    maneuverEntity.CommandReadConfigName = maneuver.CommandReadConfigName;
                    maneuverEntity.CommandWriteConfigName = maneuver.CommandWriteConfigName;          

                    maneuverEntity.ModbusAddressConfig = maneuver.ModbusAddressConfig;
                    maneuverEntity.ProfileId = maneuver.ProfileId;

                    maneuverEntity.Guid = maneuver.Guid;                    

                    // Assigned on every update, so the link always follows the
                    // DefinitionSetVersion.Id sent by the caller.
                    maneuverEntity.DefinitionSetVersion = definitionSetVersionEntity;

                    _ManeuverRepository.Modify(maneuverEntity);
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
        /// Reads only maneuver.Id. A null argument throws inside the try and is returned as the
        /// exception message.
        /// </summary>
        public String DeleteManeuver(Maneuver maneuver)
        {
            try
            {
                IUnitOfWork context = _ManeuverRepository.StoreContext;
                var maneuverEntity = _ManeuverRepository.FindManeuverById(new ManeuverByIdSpecification(maneuver.Id)).FirstOrDefault();
                if (maneuverEntity != null)
                {
                    _ManeuverRepository.Remove(maneuverEntity);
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
        
        ~ManeuverService()
        {
            Dispose(false);
        }
        protected virtual void Dispose(bool disposing)
        {

            try
            {
                // Only the explicit Dispose path disposes the StoreContext. The finalizer passes
                // false and skips it.
                if (disposing)
                    if (_ManeuverRepository != null)
                        if (_ManeuverRepository.StoreContext != null)
                            _ManeuverRepository.StoreContext.Dispose();
            }
            catch (Exception)
            {

                throw;
            }
            

        #endregion
        
        }
    }
}
