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
    /// Clase para la definici&oacute;n del repositorio de &iacute;tems de configuraci&oacute;n con caracter&iacute;stica de rangos decimales
    /// </summary>
    public class SettingItemRangeDecimalRepository : GenericRepository<SettingItemRangeDecimal>,
        ISettingItemRangeDecimalRepository
    {
        #region Constructor

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public SettingItemRangeDecimalRepository(IEquipmentContext context) : base(context)
        {
        }

        #endregion

        #region ISettingItemRangeDecimalRepository Members

        /// <summary>
        /// Implementaci&oacute;n del m&eacute;todo que busca &iacute;tems de configuraci&oacute;n con caracter&iacute;stica de rangos decimales
        /// por identificador
        /// </summary>
        /// <param name="specification">especificaci&oacute;n de b&uacute;sqeuda por identificador</param>
        /// <returns>&iacute;tems de configuraci&oacute;n encontrados</returns>
        public IEnumerable<SettingItemRangeDecimal> FindSettingItemRangeDecimalById(SettingItemRangeDecimalByIdSpecification specification)
        {
            // The specification is checked before SatisfiedBy is called, so a null argument gives
            // an ArgumentNullException.
            if (specification == null) throw new ArgumentNullException("specification");
            // Decimal range rows are filtered by the specification and run lazily. The result is
            // empty when nothing matches.
            return (StoreContext as IEquipmentContext).SettingItemRangeDecimals
                                                 .Where(specification.SatisfiedBy())
                                                 .Select(settingItemRangeDecimalSelected => settingItemRangeDecimalSelected)
                                                 .AsEnumerable();
        }

        /// <summary>
        /// Implementaci&oacute;n del m&eacute;todo que busca &iacute;tems de configuraci&oacute;n con caracter&iacute;stica de rangos decimales
        /// por &iacte;tem de configuraci&oacute;n
        /// </summary>
        public IEnumerable<SettingItemRangeDecimal> FindSettingItemRangeDecimalBySettingItemId(int settingItemId)
        {
            // The filter uses the SettingItem navigation, so a setting item may have zero or
            // several decimal ranges. The related item is not eagerly loaded.
            return (StoreContext as IEquipmentContext).SettingItemRangeDecimals
                                                 .Where(x => x.SettingItem.Id == settingItemId)
                                                 .Select(settingItemRangeDecimalSelected => settingItemRangeDecimalSelected)
                                                 .AsEnumerable();
        }

        #endregion
    }
}
