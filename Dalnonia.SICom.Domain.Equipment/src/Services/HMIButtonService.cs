/*
 * Manages HMI buttons through an injected repository whose store context doubles as the unit of
 * work. It offers two lookups by definition set version, one through a specification and one with
 * the raw id, plus a lookup by id. Before an update writes anything, it resolves the button's
 * definition set version and button group through the repository by their Ids. The update then
 * copies the scalar fields and the resolved relations onto the stored button and commits. Update
 * and delete return null on success and a message otherwise, and disposing the service disposes
 * the store context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Properties;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class HMIButtonService : IHMIButtonService
    {
        #region Private Members
        
        /// <summary>
        /// Set once by the constructor. Its StoreContext is the unit of work committed in update
        /// and delete and disposed in Dispose(true).
        /// </summary>
        private IHMIButtonRepository _HMIButtonRepository;

        #endregion

        #region Constructors

        public HMIButtonService(IHMIButtonRepository inputRepository)
        {
            // A null repository fails construction with the resource message, so later members
            // never see a null field.
            if (inputRepository == null) throw new System.ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);

            _HMIButtonRepository = inputRepository;
        }

        #endregion
        #region IHMIButtonService

        /// <summary>
        /// Builds a definition-set-version specification for FindHMIButtonsInDefinitionSetVersion.
        /// FindHMIButtonsByDefinitionSetVersionId below reaches a different repository method with
        /// the plain id, so the two can differ in what they load.
        /// </summary>
        public List<HMIButton> FindHMIButtonsByDefinitionVersionSetId(int id)
        {
            var HMIButtonsByDefinitionSetVersionIdSpecification = new HMIButtonByDefinitionSetVersionIdSpecification(id);
            var buttons = _HMIButtonRepository.FindHMIButtonsInDefinitionSetVersion(HMIButtonsByDefinitionSetVersionIdSpecification);

            return buttons.ToList();
        }

        public HMIButton FindHMIButtonById(int id)
        {
            var HMIButtonByIdSpecification = new HMIButtonByIdSpecification(id);
            // Returns the first button matching the id specification, or null when none matches.
            var button = _HMIButtonRepository.FindHMIButtonById(HMIButtonByIdSpecification).FirstOrDefault();

            return button;
        }

        public List<HMIButton> FindHMIButtonsByDefinitionSetVersionId(int definitionSetVersionId)
        {
            // Passes the id straight to the repository and copies the results into a new list; an
            // empty list means no match.
            var buttons = _HMIButtonRepository.FindHMIButtonsByDefinitionSetVersionId(definitionSetVersionId).ToList();

            return buttons;
        }

        public string UpdateHMIButton(HMIButton button)
        {
            // Result contract: null when the button was found and committed, "No Encontrado." when
            // no stored button has the Id, and the exception message for any failure inside the
            // try, such as a null argument.
            try
            {
                IUnitOfWork _IUnitOfWork = _HMIButtonRepository.StoreContext;

                HMIButton findHMIButton = _HMIButtonRepository.FindHMIButtonById(new HMIButtonByIdSpecification(button.Id)).FirstOrDefault();

                // The related definition set version and group are resolved from the incoming
                // objects' Ids before the existence check, so these repository calls run even when
                // the button is later not found. A button whose DefinitionSetVersion is null ends
                // in the catch and returns that exception's message.
                DefinitionSetVersion definitionSetVersion = _HMIButtonRepository.AddDefinitionSetVersionToRepository(button.DefinitionSetVersion.Id);
                HMIButtonGroup buttonGroup = null;

                // With no incoming group, buttonGroup stays null and the assignment further down
                // clears the stored button's group.
                if (button.HMIButtonGroup != null)
                {
                    buttonGroup = _HMIButtonRepository.AddButtonGroupToRepository(button.HMIButtonGroup.Id);
                }

                if (findHMIButton != null)
                {

                    findHMIButton.Name = button.Name;
                    findHMIButton.Description = button.Description;
                    findHMIButton.Position = button.Position;
                    findHMIButton.Guid = button.Guid;
                    findHMIButton.Lang_01_Es_es = button.Lang_01_Es_es;
                    findHMIButton.Lang_02_EN_us = button.Lang_02_EN_us;
                    findHMIButton.Lang_03_TR_tr = button.Lang_03_TR_tr;
                    findHMIButton.Lang_04_FR_fr = button.Lang_04_FR_fr;
                    findHMIButton.Lang_05_DE_de = button.Lang_05_DE_de;
                    findHMIButton.Lang_06_PT_pt = button.Lang_06_PT_pt;
                    findHMIButton.Lang_07_Reserved = button.Lang_07_Reserved;
                    findHMIButton.Lang_08_Reserved = button.Lang_08_Reserved;
                    findHMIButton.CommandIndexName = button.CommandIndexName;
                    findHMIButton.CommandReadConfigName = button.CommandReadConfigName;
                    findHMIButton.CommandWriteConfigName = button.CommandWriteConfigName;
                    findHMIButton.CommandConfirmConfigName = button.CommandConfirmConfigName;
                    findHMIButton.Visible = button.Visible;
                    findHMIButton.ModbusAddressConfig = button.ModbusAddressConfig;
                    findHMIButton.Image = button.Image;
                    // The relations are set to the instances resolved through the repository, not
                    // the incoming navigation objects.
                    findHMIButton.DefinitionSetVersion = definitionSetVersion;
                    findHMIButton.HMIButtonGroup = buttonGroup;

                    // Modify must precede Commit so that the edited entity is part of what
                    // SaveChanges writes.
                    _HMIButtonRepository.Modify(findHMIButton);

                    _IUnitOfWork.Commit(CommitOption.SaveChanges);

                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
        }

        public string DeleteHMIButton(HMIButton button)
        {
            // Returns null after removing and committing, "No Encontrado." when the Id has no
            // stored button, and the exception message on failure.
            try
            {
                var _IUnitOfWork = _HMIButtonRepository.StoreContext;
                
                var findHMIButton = _HMIButtonRepository.FindHMIButtonById(new HMIButtonByIdSpecification(button.Id)).FirstOrDefault();

                if (findHMIButton != null)
                {
                    _HMIButtonRepository.Remove(findHMIButton);
                    _IUnitOfWork.Commit(CommitOption.SaveChanges);
                    return null;
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception exception)
            {
                return exception.Message;
            }

        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            try
            {
                // SuppressFinalize is reached only if Dispose(true) returns normally; the catch
                // rethrows the failure unchanged.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        ~HMIButtonService()
        {
            // Runs only when Dispose was never called. It passes false, so nothing is released
            // from the finalizer thread.
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Disposes the store context owned by the repository, after which this
                    // service's update and delete can no longer commit.
                    if (_HMIButtonRepository != null && _HMIButtonRepository.StoreContext != null)
                    {
                        _HMIButtonRepository.StoreContext.Dispose();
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
