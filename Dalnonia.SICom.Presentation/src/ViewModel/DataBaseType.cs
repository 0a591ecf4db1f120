namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Id of a row of a definitions database's DataBase table: Runtime is the row that gives
    /// the version of the definitions (the one MainWindowViewModel reads as 1).
    /// </summary>
    public enum DataBaseType
    {
        Runtime = 1
    }
}
