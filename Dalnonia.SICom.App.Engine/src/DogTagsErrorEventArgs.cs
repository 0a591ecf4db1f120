/*
 * Declares the handler signature for error events carrying DogTagsErrorEventArgs.
 */
namespace Dalnonia.SICom.App.Engine
{
    public delegate void DogTagsErrorEventHandler(object sender, DogTagsErrorEventArgs e);
}
