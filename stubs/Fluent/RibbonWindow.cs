// Stand-in for Fluent.RibbonWindow of the Fluent.Ribbon library (not served here): the window
// class that SICom's MainWindow derives from. It is a plain WPF window; MainWindow.xaml lays out
// its ribbon with ordinary WPF controls.
namespace Fluent
{
    using System.Windows;

    /// <summary>
    /// Window that hosts a ribbon.
    /// </summary>
    public class RibbonWindow : Window
    {
    }
}
