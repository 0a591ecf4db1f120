/*
 * Reads and maintains SettingItemRangeDecimal records through an
 * ISettingItemRangeDecimalRepository. Lookups by id or by setting item return a single record or a
 * List. Update and Delete reload the stored record by the argument's Id, change or remove that
 * copy and commit it through the repository's StoreContext. They then return null, a not-found
 * message or the message of any exception. Dispose frees that StoreContext, so a disposed service
 * cannot commit again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Authentication;
using System.Security.Permissions;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Properties;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public class SettingItemRangeDecimalService : ISettingItemRangeDecimalService, IDisposable
    {

        /// <summary>
        /// The repository whose StoreContext serves as the unit of work for writes and is disposed
        /// along with the service.
        /// </summary>
        private ISettingItemRangeDecimalRepository _SettingItemRangeDecimalRepository;

        /// <summary>
        /// Throws ArgumentNullException for a missing repository, which is what lets the rest of
        /// the class use the field unchecked.
        /// </summary>
        public SettingItemRangeDecimalService(ISettingItemRangeDecimalRepository settingItemRangeDecimalRepository)
        {
            if (settingItemRangeDecimalRepository == null)
            {
                throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);
            }
            _SettingItemRangeDecimalRepository = settingItemRangeDecimalRepository;
        }

        public SettingItemRangeDecimal FindSettingItemRangeDecimalById(int id)
        {
            var specification = new SettingItemRangeDecimalByIdSpecification(id);
            // Gives null when the id matches nothing, and only the first record when there are
            // several matches.
            return _SettingItemRangeDecimalRepository.FindSettingItemRangeDecimalById(specification).FirstOrDefault();
        }

        public List<SettingItemRangeDecimal> FindSettingItemRangeDecimalBySettingItemId(int settingItemId)
        {
            // Materialised with ToList, so an unknown setting item id gives an empty list rather
            // than null.
            return _SettingItemRangeDecimalRepository.FindSettingItemRangeDecimalBySettingItemId(settingItemId).ToList();
        }

        /// <summary>
        /// Copies Max, Min, Step, Default, Unit, Decimal and the eight Lang_ fields onto the stored
        /// record. The values are copied as given, without comparing Min, Max, Step or Default with
        /// each other. Returns null on success and "No Encontrado." for an unknown Id, and turns
        /// any exception into its message, a null argument included. For example, sending Id 4 with
        /// Min 0.5, Max 10 and Step 0.5 stores exactly those three values on record 4 and returns
        /// null.
        /// </summary>
        public string UpdateSettingItemRangeDecimal(SettingItemRangeDecimal settingItemRangeDecimal)
        {
            try
            {
                var unitOfWork = _SettingItemRangeDecimalRepository.StoreContext;
                // Reloading by Id means the copy is made onto the repository's tracked record
                // rather than onto the incoming object.
                var settingItemRangeDecimalExist = _SettingItemRangeDecimalRepository.FindSettingItemRangeDecimalById(new SettingItemRangeDecimalByIdSpecification(settingItemRangeDecimal.Id)).FirstOrDefault();
                if (settingItemRangeDecimalExist != null)
                {
                    settingItemRangeDecimalExist.Max = settingItemRangeDecimal.Max;
                    settingItemRangeDecimalExist.Min = settingItemRangeDecimal.Min;
                    settingItemRangeDecimalExist.Step = settingItemRangeDecimal.Step;
                    settingItemRangeDecimalExist.Default = settingItemRangeDecimal.Default;
                    settingItemRangeDecimalExist.Unit = settingItemRangeDecimal.Unit;
                    settingItemRangeDecimalExist.Decimal = settingItemRangeDecimal.Decimal;
                    settingItemRangeDecimalExist.Lang_01_Es_es = settingItemRangeDecimal.Lang_01_Es_es;
                    settingItemRangeDecimalExist.Lang_02_EN_us = settingItemRangeDecimal.Lang_02_EN_us;
                    settingItemRangeDecimalExist.Lang_03_TR_tr = settingItemRangeDecimal.Lang_03_TR_tr;
                    settingItemRangeDecimalExist.Lang_04_FR_fr = settingItemRangeDecimal.Lang_04_FR_fr;
                    settingItemRangeDecimalExist.Lang_05_DE_de = settingItemRangeDecimal.Lang_05_DE_de;
                    settingItemRangeDecimalExist.Lang_06_PT_pt = settingItemRangeDecimal.Lang_06_PT_pt;
                    settingItemRangeDecimalExist.Lang_07_Reserved = settingItemRangeDecimal.Lang_07_Reserved;
                    settingItemRangeDecimalExist.Lang_08_Reserved = settingItemRangeDecimal.Lang_08_Reserved;

                    _SettingItemRangeDecimalRepository.Modify(settingItemRangeDecimalExist);
                    // Committing after Modify includes the updated record; a failing commit is
                    // caught and its message returned.
                    unitOfWork.Commit(CommitOption.ClientWins);
                    return (null);
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception exception)
            {
                return (exception.Message);
            }
        }

        /// <summary>
        /// Only the argument's Id selects what is removed. An unknown Id returns "No Encontrado."
        /// without committing, and a failure returns the exception message.
        /// </summary>
        public string DeleteSettingItemRangeDecimal(SettingItemRangeDecimal settingItemRangeDecimal)
        {
            try
            {
                var unitOfWork = _SettingItemRangeDecimalRepository.StoreContext;
                var settingItemRangeDecimalExist = _SettingItemRangeDecimalRepository.FindSettingItemRangeDecimalById(new SettingItemRangeDecimalByIdSpecification(settingItemRangeDecimal.Id)).FirstOrDefault();
                if (settingItemRangeDecimalExist != null)
                {
                    _SettingItemRangeDecimalRepository.Remove(settingItemRangeDecimalExist);
                    unitOfWork.Commit(CommitOption.ClientWins);
                    return (null);
                }
                else
                {
                    return "No Encontrado.";
                }
            }
            catch (Exception exception)
            {
                return (exception.Message);
            }
        }
        /// <summary>
        /// Dispose(true) runs first and SuppressFinalize only after it succeeds, so a throwing
        /// cleanup keeps the finalizer and rethrows.
        /// </summary>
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

        /// <summary>
        /// With false passed in, the StoreContext is not touched on the finalizer path.
        /// </summary>
        ~SettingItemRangeDecimalService()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Checking the repository and its StoreContext for null lets Dispose complete
                    // when there is nothing to release.
                    if ((_SettingItemRangeDecimalRepository != null) &&
                        (_SettingItemRangeDecimalRepository.StoreContext != null))
                    {
                        _SettingItemRangeDecimalRepository.StoreContext.Dispose();
                    };
                };
            }
            catch (Exception)
            {
                throw;
            };
        }

    }

}
