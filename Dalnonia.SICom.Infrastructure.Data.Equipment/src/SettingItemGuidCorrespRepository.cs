using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

// Definici&oecute;n de espacio de nombres 
namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    /// <summary>
    /// Clase para la definici&oacute;n del repositorio de relaciones entre identificador y Guid
    /// </summary>
    public class SettingItemGuidCorrespRepository : GenericRepository<SettingItemGuidCorresp>,
        ISettingItemGuidCorrespRepository

    {
        #region Constructor

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="context">contexto de persistencia de datos</param>
        public SettingItemGuidCorrespRepository(IEquipmentContext context) : base(context)
        {
        }

        #endregion

        #region ISettingItemGuidCorrespRepository Members

        /// <summary>
        ///  Implementaci&oacute;n del m&eacute;todo de b&uacute;squeda de relaciones entre identificador y Guid
        /// </summary>
        /// <returns>lista de relaciones entre identificador y Guid</returns>
        public IEnumerable<SettingItemGuidCorresp> FindSettingItemGuidCorresps()
        {
            // Returns every correspondence row with no filter. Nothing runs against the store
            // until the caller enumerates the result, so the context must still be alive at that
            // point.
            return (StoreContext as IEquipmentContext).SettingItemGuidCorresps
                                                 .Select(settingItemGuidCorrespSelected => settingItemGuidCorrespSelected)
                                                 .AsEnumerable();
        }

        /// <summary>
        /// Implementaci&oacute;n del m&eacute;todo que finad la relaci&oacute;n entre identificador y Guid por identificador
        /// </summary>
        /// <param name="specification">especificaci&oacute;n de relaci&oacute;n por identificador</param>
        /// <returns>relaci&oacute;n entre identificador y Guid</returns>
        public IEnumerable<SettingItemGuidCorresp> FindSettingItemGuidCorrespById(SettingItemGuidCorrespByIdSpecification specification)
        {
            // The specification is checked here so the caller gets an ArgumentNullException, not a
            // failure from SatisfiedBy, and gets it before any query is built.
            if (specification == null) throw new ArgumentNullException("specification");
            // SatisfiedBy gives the filter expression that the store runs. The result may hold
            // zero, one or several rows, so callers must not assume exactly one match.
            return (StoreContext as IEquipmentContext).SettingItemGuidCorresps
                                                 .Where(specification.SatisfiedBy())
                                                 .Select(settingItemGuidCorrespSelected => settingItemGuidCorrespSelected)
                                                 .AsEnumerable();
        }

        /// <summary>
        /// Implementaci&oacute;m del m&eacute;todo que busca relaciones entre identificador y Guid por Guid
        /// </summary>
        /// <param name="specification">especificaci&oacute;n de relaci&oacute;n por Guid</param> 
        /// <returns>relaci&oacute;n entre identificador y Guid</returns>
        public IEnumerable<SettingItemGuidCorresp> FindSettingItemGuidCorrespByGuid(SettingItemGuidCorrespByGuidSpecification specification)
        {
            // Same null guard as the lookup by identifier. A null specification is rejected at
            // once instead of failing later on the SatisfiedBy call.
            if (specification == null) throw new ArgumentNullException("specification");
            // Only the specification changes between the two lookups. Both return a lazily run
            // sequence that may be empty when no correspondence has the given Guid.
            return (StoreContext as IEquipmentContext).SettingItemGuidCorresps
                                                 .Where(specification.SatisfiedBy())
                                                 .Select(settingItemGuidCorrespSelected => settingItemGuidCorrespSelected)
                                                 .AsEnumerable();
        }

        #endregion
    }
}
