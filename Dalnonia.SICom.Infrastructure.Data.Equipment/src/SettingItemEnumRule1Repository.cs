using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

// Definici&oacute;n de espacio de nombres
namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Clase para la definici&oacute;n del repositorio de los &iacute;tems de configuraci&oacute;n con caracter&iacute;stica de enumerados
    /// </summary>
    public class SettingItemEnumRule1Repository : GenericRepository<SettingItemEnumRule1>,
        ISettingItemEnumRule1Repository
    {
        #region Constructor

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="context">contexto de persistencia</param>
        public SettingItemEnumRule1Repository(IEquipmentContext context) : base(context)
        {
        }

        #endregion

        #region ISettingItemEnumRuleRepository Members

        /// <summary>
        /// Implementaci&oacute;n del m&eacute;todo que busca un &iacute;tems de configuraci&oacute;n con caracter&iacute;stica 
        /// de enumerados por versi&oacute;n de definici&oacute;n de conjunto
        /// </summary>
        /// <param name="specification">especificaci&oacute;n de enumerado por versi&oacute;n de equipo</param>
        /// <returns>enumerado encontrado</returns>
        public IEnumerable<SettingItemEnumRule1> FindSettingItemEnumRule1ByDefinitionSetVersionId(SettingItemEnumRule1ByDefinitionSetVersionIdSpecification specification)
        {
            // Unlike the other lookups, this method has no null check. A null specification fails
            // on SatisfiedBy with a NullReferenceException, and that exception is rethrown as it
            // is.
            try
            {
                // Because the query is deferred, errors raised by the store during enumeration
                // happen after this method returns. The catch block here never sees them.
                return (StoreContext as IEquipmentContext).SettingItemEnumRule1
                                                       .Where(specification.SatisfiedBy())
                                                       .Select(settingItemEnumRuleSelected => settingItemEnumRuleSelected)
                                                       .AsEnumerable();
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, so this block passes every
                // exception on to the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Implementaci&oacute;n del m&eacute;todo que busca un &iacute;tems de configuraci&oacute;n con caracter&iacute;stica 
        /// de enumerados por identificador
        /// </summary>
        /// <param name="specification">especificaci&oacute;n de enumerado por identificador</param>
        /// <returns>enumerado encontrado</returns>
        public IEnumerable<SettingItemEnumRule1> FindSettingItemEnumRule1ById(SettingItemEnumRule1ByIdSpecification specification)
        {
            // The argument is checked first, so a null specification gives an
            // ArgumentNullException naming the parameter.
            if (specification == null) throw new ArgumentNullException("specification");
            // The result is a deferred query that may be empty or hold several rules. The caller
            // must enumerate it while the shared context is still open.
            return (StoreContext as IEquipmentContext).SettingItemEnumRule1
                                                   .Where(specification.SatisfiedBy())
                                                   .Select(settingItemEnumRule1Selected => settingItemEnumRule1Selected)
                                                   .AsEnumerable();
        }

        /// <summary>
        /// Implementaci&oacute;n del m&eacute;todo que busca todos los &iacute;tems de configuraci&oacute;n con caracter&iacute;stica de enumerados
        /// </summary>
        /// <returns>lista de enumerados encontrados</returns>
        public IEnumerable<SettingItemEnumRule1> FindSettingItemEnumRule1s()
        {
            // This returns the whole set with no filter. Each enumeration runs the query against
            // the store again.
            return (StoreContext as IEquipmentContext).SettingItemEnumRule1
                                                 .Select(settingItemEnumRule1Selected => settingItemEnumRule1Selected)
                                                 .AsEnumerable();
        }

        #endregion
    }
}
