namespace Dalnonia.SICom.Infrastructure.Data.MainModule.Context
{
    #region Usings

    using System.Data.Entity.Core.Objects;
    using Dalnonia.SICom.Domain.MainModule.Entities;
    using Dalnonia.SICom.Infrastructure.Data.Core;

    #endregion

    /// <summary>
    /// Module Main Context Interface.
    /// </summary>
    public interface IMainModuleContext : IQueryableContext
    {
        /// <summary>
        /// Gets the si com modbus map command read streams.
        /// </summary>
        /// <value>
        /// The si com modbus map command read streams.
        /// </value>
        IObjectSet<SiComModbusMapCommandReadStream> SiComModbusMapCommandReadStreams { get; }

        /// <summary>
        /// Gets the si com modbus map commands.
        /// </summary>
        /// <value>
        /// The si com modbus map commands.
        /// </value>
        IObjectSet<SiComModbusMapCommand> SiComModbusMapCommands { get; }

        /// <summary>
        /// Gets the si com modbus map functions.
        /// </summary>
        /// <value>
        /// The si com modbus map functions.
        /// </value>
        IObjectSet<SiComModbusMapFunction> SiComModbusMapFunctions { get; }

        /// <summary>
        /// Gets the si com modbus map operations.
        /// </summary>
        /// <value>
        /// The si com modbus map operations.
        /// </value>
        IObjectSet<SiComModbusMapOperation> SiComModbusMapOperations { get; }

        /// <summary>
        /// Gets the [si com production equipments].
        /// </summary>
        /// <value>
        /// The [si com production equipments].
        /// </value>
        IObjectSet<SiComProductionEquipment> SiComProductionEquipments { get; }

        /// <summary>
        /// Gets the si com translations.
        /// </summary>
        /// <value>
        /// The si com translations.
        /// </value>
        IObjectSet<SiComTranslation> SiComTranslations { get; }

        /// <summary>
        /// Gets the si com languages.
        /// </summary>
        /// <value>
        /// The si com languages.
        /// </value>
        IObjectSet<SiComLanguage> SiComLanguages { get; }

        /// <summary>
        /// Gets the si com production equipment aliases.
        /// </summary>
        /// <value>
        /// The si com production equipment aliases.
        /// </value>
        IObjectSet<SiComProductionEquipmentAlias> SiComProductionEquipmentAliases { get; }

        /// <summary>
        /// Gets the si com flavour companies.
        /// </summary>
        /// <value>
        /// The si com flavour companies.
        /// </value>
        IObjectSet<SiComFlavourCompany> SiComFlavourCompanies { get; }
    }
}
