namespace Dalnonia.SICom.App.Engine
{
    /// <summary>
    /// Indica el conjunto de operaciones a realizar para una conexión.
    /// </summary>
    internal enum DogTagsOperations
    {
        /// <summary>
        /// Sin operación.
        /// </summary>
        Sleep = 0,

        /// <summary>
        /// Inicio de la comunicación con el dogtag y identifica el protocolo wifi que se debe aplicar.
        /// </summary>
        IdentifyWifiProtocol,

        /// <summary>
        /// Inicio de sesión SI_ComCORE
        /// </summary>
        InitSession,

        /// <summary>
        /// Salto para inicializar la sesión SI_ComCORE Encrypt
        /// </summary>
        InitSessionEncript,

        /// <summary>
        /// Lectura dogtags
        /// </summary>
        DogTags,

        /// <summary>
        /// No documented meaning; it sits between DogTags and FindEquipment in the operation order.
        /// </summary>
        DogTagsAlias,

        /// <summary>
        /// Step of the dogtag sequence before Exit.
        /// </summary>
        FindEquipment,

        /// <summary>
        /// Salida.
        /// </summary>
        Exit        
    };
}
