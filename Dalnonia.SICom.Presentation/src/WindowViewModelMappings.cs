/*
 * Maps view-model types to window types; App registers this class as a singleton under
 * IWindowViewModelMappings.
 */
namespace Dalnonia.SICom.Presentation
{
  using System;
  using System.Collections.Generic;

  using Dalnonia.SICom.Presentation.ViewModel;
  using Dalnonia.SICom.Presentation.Core;

  public class WindowViewModelMappings : IWindowViewModelMappings
  {
    #region Fields (1)

     private IDictionary<Type, Type> _Mappings = new Dictionary<Type, Type>()
      {
       { typeof(MainWindowViewModel), typeof(string) }
      };
    #endregion Fields 
    #region Constructors (1)

    public WindowViewModelMappings()
    { }

    #endregion Constructors 
    #region Methods (1)

    public Type GetWindowTypeFromViewModelType(Type viewModelType)
    {
      // The indexer throws KeyNotFoundException for any type not in the table, and the table holds
      // only MainWindowViewModel.
      return this._Mappings[viewModelType];
    }

    #endregion Methods 
  }
}
