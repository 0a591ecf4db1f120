/*
 * Declares the handler signature for completion events carrying DogTagsCompletedEventArgs.
 */
namespace Dalnonia.SICom.App.Engine
{
    public delegate void DogTagsCompletedEventHandler(object sender, DogTagsCompletedEventArgs e);
}
