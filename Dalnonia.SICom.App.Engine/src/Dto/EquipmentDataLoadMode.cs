namespace Dalnonia.SICom.App.Engine.Dto
{
    /// <summary>
    /// Establece los modos de carga de información de la base de datos.
    /// </summary>
    public enum EquipmentDataLoadMode
    {
        /// <summary>
        /// Carga información para el monitoreo.
        /// </summary>
        Monitor = 0,
        /// <summary>
        /// Carga información para la edición.
        /// </summary>
        Editor = 1
    }
}
