/*
 * Builds the startup splash window and picks its icon from the "Flavour" application property that
 * App's constructor sets; if the icon cannot be set, the error is swallowed.
 */
namespace Dalnonia.SICom.Presentation
{
  using System;
  using System.IO;
  using System.Windows;
  using System.Windows.Media.Imaging;

  using Dalnonia.SICom.Infrastructure;
  using Dalnonia.SICom.Presentation.Helpers;

  /// <summary>
  /// Interaction logic for SplashScreenWindow.xaml
  /// </summary>
  public partial class SplashScreenWindow : Window
  {
    #region Constructors (1)

    public SplashScreenWindow()
       {
          // If the property or the icon file is missing, an exception is thrown here, and the
          // empty catch keeps the default icon.
          try
          {
              string flavour = Application.Current.Properties["Flavour"].ToString();
              if (flavour != null)
              {
                  Uri iconUri = new Uri("pack://application:,,,../Images/SICom_" + flavour + ".ico", UriKind.RelativeOrAbsolute);
                  this.Icon = BitmapFrame.Create(iconUri);
              }        
          }
          catch (Exception)
          {               
          }
          finally
          {
              // This sits in finally so the XAML loads even when setting the icon failed.
              this.InitializeComponent();
          }
      }
    #endregion Constructors 
  }
}
