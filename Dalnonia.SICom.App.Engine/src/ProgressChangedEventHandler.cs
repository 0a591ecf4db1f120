/*
 * Declares a progress callback that takes only ProgressChangedEventArgs, with no sender argument.
 */
using System.ComponentModel;

namespace Dalnonia.SICom.App.Engine
{
    public delegate void ProgressChangedEventHandler(ProgressChangedEventArgs e);
}
