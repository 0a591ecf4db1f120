namespace Dalnonia.SICom.Presentation.Core
{
    using System;

    /// <summary>
    /// Maps a view model type to the type of the window that shows it.
    /// </summary>
    public interface IWindowViewModelMappings
    {
        Type GetWindowTypeFromViewModelType(Type viewModelType);
    }
}
