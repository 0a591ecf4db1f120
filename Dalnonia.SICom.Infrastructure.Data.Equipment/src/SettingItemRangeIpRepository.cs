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
    /// Clase para la definici&oacute;n del repositorio de los &iacute;tems de configuraci&oacute;n con caracter&iacute;stica de rangos IP
    /// </summary>
    public class SettingItemRangeIpRepository : GenericRepository<SettingItemRangeIp>,
        ISettingItemRangeIpRepository

    {
        #region Constructor

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public SettingItemRangeIpRepository(IEquipmentContext context) : base(context)
        {
        }

        #endregion

        #region ISettingItemRangeIpRepository Members

        /// <summary>
        /// Implementaci&oacute;n del m&eacute;todo que busca los &iacute;tems de configuraci&oacute;n con caracter&iacute;stica de rangos IP por identificador
        /// </summary>
        /// <param name="specification">especificaci&oacute;n de b&uacute;sqeeda de &iacute;tem de configuraci&oacute;n con caracter&iacute;stica de rangos IP por identificador</param>
        /// <returns>lista de &iacute;tems de configuraci&oa&cute;n encontrados</returns>
        public IEnumerable<SettingItemRangeIp> FindSettingItemRangeIpById(SettingItemRangeIpByIdSpecification specification)
        {
            // The specification is checked first, so a null argument gives an
            // ArgumentNullException instead of a failure inside SatisfiedBy.
            if (specification == null) throw new ArgumentNullException("specification");
            // This returns the IP range rows matched by the specification as a deferred query. An
            // identifier with no match gives an empty sequence.
            return (StoreContext as IEquipmentContext).SettingItemRangeIps
                                                 .Where(specification.SatisfiedBy())
                                                 .Select(settingItemRangeIpSelected => settingItemRangeIpSelected)
                                                 .AsEnumerable();
        }

        /// <summary>
        /// Implementaci&oacute;n del m&eacute;todo que busca los &iacute;tems de configuraci&oacute;n con caracter&iacute;stica de rangos IP por identificador
        /// de &iacute;tem de configuraci&oacu;te;n
        /// </summary>
        /// <param name="settingItemId">iedntificador de &iacute;tem de configuraci&oacute;n</param>
        /// <returns>lista de &iacute;tems de configuraci&oacute;n encontrados</returns>
        public IEnumerable<SettingItemRangeIp> FindSettingItemRangeIpBySettingItemId(int settingItemId)
        {
            // Ranges are matched through the SettingItem navigation, and the related item is not
            // eagerly loaded. One setting item may have zero or several IP ranges.
            return (StoreContext as IEquipmentContext).SettingItemRangeIps
                                                 .Where(x => x.SettingItem.Id == settingItemId)
                                                 .Select(settingItemRangeIpSelected => settingItemRangeIpSelected)
                                                 .AsEnumerable();
        }

        #endregion
    }
}
