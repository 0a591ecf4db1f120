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
    /// Clase para la definici&oacute;n del repositorio de &iacute;tems de configuraci&oacute;n con caracter&iacute;stica de cadena de texto
    /// </summary>
    public class SettingItemTextRepository : GenericRepository<SettingItemText>,
        ISettingItemTextRepository

    {
        #region Constructor

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="context">equipment</param>
        public SettingItemTextRepository(IEquipmentContext context) : base(context)
        {
        }

        #endregion

        #region ISettingItemTextRepository Members

        /// <summary>
        /// Implementaci&oacute;n del m&eacute;todo que busca &iacute;tems de configuraci&oacute;n con caracter&iacute;stica de cadena de texto por
        /// identificador
        /// </summary>
        /// <param name="specification">especificaci&oacute;n de b&uacute;queda por identificador</param>
        /// <returns>lista de &iacute;tems de configuraci&oacute;n encontrados</returns>
        public IEnumerable<SettingItemText> FindSettingItemTextById(SettingItemTextByIdSpecification specification)
        {
            // The null guard comes first, so the caller gets an ArgumentNullException before any
            // query is built.
            if (specification == null) throw new ArgumentNullException("specification");
            // Text rows are filtered by the specification expression and run only when enumerated.
            // The result may be empty.
            return (StoreContext as IEquipmentContext).SettingItemTexts
                                                 .Where(specification.SatisfiedBy())
                                                 .Select(settingItemTextSelected => settingItemTextSelected)
                                                 .AsEnumerable();
        }

        /// <summary>
        /// Implementaci&oacute;n del m&eacute;todo que busca &iacute;tems de configuraci&oacute;n con caracter&iacute;stica de cadena de texto por
        /// i&iacute;tem de configuraci&oacute;n
        /// </summary>
        /// <param name="settingItemId">identificador de &iacute;tem de configuraci&oacute;n</param>
        /// <returns>lista de &iacute;tems de configuraci&oacute;n encontrados</returns>
        public IEnumerable<SettingItemText> FindSettingItemTextBySettingItemId(int settingItemId)
        {
            // Text rows are matched through their SettingItem. Rows whose SettingItem has a
            // different identifier are left out, and the parent item is not eagerly loaded.
            return (StoreContext as IEquipmentContext).SettingItemTexts
                                                 .Where(x => x.SettingItem.Id == settingItemId)
                                                 .Select(settingItemTextSelected => settingItemTextSelected)
                                                 .AsEnumerable();
        }

        #endregion
    }
}
