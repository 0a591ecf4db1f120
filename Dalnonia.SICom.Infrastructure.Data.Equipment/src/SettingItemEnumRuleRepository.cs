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
    /// Clase para la definici&oacute;n del repositorio de enumerados a las configuraciones de Setting Item
    /// </summary>
    public class SettingItemEnumRuleRepository : GenericRepository<SettingItemEnumRule>,
        ISettingItemEnumRuleRepository
    {
        #region Constructor

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="context">equipment</param>
        public SettingItemEnumRuleRepository(IEquipmentContext context) : base(context)
        {
        }

        #endregion

        #region SettingItemEnumRuleRepository Members

        /// <summary>
        /// Implementaci&oacute;n del m&eacute;todo que busca los valores enumerados por identificador
        /// </summary>
        /// <param name="specification">especificaci&oacute;n de b&uacute;squeda de valores enumerados por identificador</param>
        /// <returns>enumerados encontrados</returns>
        public IEnumerable<SettingItemEnumRule> FindSettingItemEnumRuleById(SettingItemEnumRuleByIdSpecification specification)
        {
            // The null guard comes before SatisfiedBy is called, so the failure names the
            // parameter.
            if (specification == null) throw new ArgumentNullException("specification");
            // Rules are filtered by the specification expression. An identifier with no match
            // gives an empty sequence, not null and not an exception.
            return (StoreContext as IEquipmentContext).SettingItemEnumRules
                                                 .Where(specification.SatisfiedBy())
                                                 .Select(settingItemEnumRuleSelected => settingItemEnumRuleSelected)
                                                 .AsEnumerable();
        }

        /// <summary>
        /// Implementaci&oacute;n del m&eacute;todo que busca enumerados por identificador de &iacute;tem de configuraci&oacute;n
        /// </summary>
        /// <param name="settingItemId">identificador de &iacute;tem de configuraci&oacute;n</param>
        /// <returns>lista de enumerados encontrados</returns>
        public IEnumerable<SettingItemEnumRule> FindSettingItemEnumRulesBySettingItemId(int settingItemId)
        {
            // Matching on SettingItem.Id through the navigation property lets the store do the
            // join. Rules with no linked setting item never match. The SettingItem itself is not
            // eagerly loaded here.
            return (StoreContext as IEquipmentContext).SettingItemEnumRules
                                                 .Where(x => x.SettingItem.Id == settingItemId)
                                                 .Select(settingItemEnumRuleSelected => settingItemEnumRuleSelected)
                                                 .AsEnumerable();
        }

        /// <summary>
        /// Implementaci&oacute;n del m&eacute;todo que busca enumerados por identificador de &iacute;tem de configuraci&oacute;n
        /// y por identificador de elemento enumerado
        /// </summary>
        /// <param name="settingItemId">identificador de &iacute;tem de configuraci&oacute;n</param>
        /// <param name="settingEnumItemId">identificador de elemento enumerado</param>
        /// <returns>lista de enumerados encontrados</returns>
        public IEnumerable<SettingItemEnumRule> FindSettingItemEnumRulesBySettingItemIdAndSettingEnumItemId(int settingItemId, int settingEnumItemId)
        {
            // Both SettingItem and SettingEnumItem are eagerly loaded, so callers can read them
            // after enumeration without an extra round trip. Both identifiers must match at the
            // same time for a rule to be returned.
            return (StoreContext as IEquipmentContext).SettingItemEnumRules.Include(x => x.SettingItem)
                                                            .Include(x => x.SettingEnumItem)
                                                            .Where(x => x.SettingItem.Id == settingItemId &&
                                                                        x.SettingEnumItem.Id == settingEnumItemId)
                                                            .Select(settingItemEnumRuleSelected => settingItemEnumRuleSelected)
                                                            .AsEnumerable();
        }

        /// <summary>
        /// Implementaci&oacute;n del m&eacute;todo que busca enumerados por elemento enumerado
        /// </summary>
        /// <param name="settingItemEnumId">identificador de elemento enumerado</param>
        /// <returns>lista de enumerados encontrados</returns>
        public IEnumerable<SettingItemEnumRule> FindSettingItemEnumRulesBySettingItemEnumId(int settingItemEnumId)
        {
            // This filters on SettingItemEnum, a different navigation from the SettingEnumItem
            // used in the lookup above. The two must not be swapped when the query is changed.
            return (StoreContext as IEquipmentContext).SettingItemEnumRules.Where(x => x.SettingItemEnum.Id == settingItemEnumId)
                .Select(settingItemEnumRuleSelected => settingItemEnumRuleSelected)
                .AsEnumerable();
        }

        /// <summary>
        /// Implementaci&oacute;n del m&eacute;todo que busca enumerados por identificador de versi&oacute;n de conjunto de definici&oacute;n
        /// </summary>
        /// <param name="specification">especificaci&oacute;n de bolsqueda por lista de enumerados</param>
        /// <returns>lista de enumerados encontrados</returns>
        public IEnumerable<SettingItemEnumRule> FindSettingItemEnumRulesByDefinitionSetVersionId(SettingItemEnumRuleByDefinitionSetVersionIdSpecification specification)
        {
            // There is no null guard here. A null specification throws a NullReferenceException on
            // SatisfiedBy instead of an ArgumentNullException.
            return (StoreContext as IEquipmentContext).SettingItemEnumRules
                                                       .Where(specification.SatisfiedBy())
                                                       .Select(settingItemEnumRuleSelected => settingItemEnumRuleSelected)
                                                       .AsEnumerable();
        }

        #endregion
    }
}
