/*
 * Declares the handler signature for completion events carrying SIComEngineCompletedEventArgs.
 */
namespace Dalnonia.SICom.App.Engine
{
    public delegate void SIComEngineCompletedEventHandler(object sender, SIComEngineCompletedEventArgs e);
}
