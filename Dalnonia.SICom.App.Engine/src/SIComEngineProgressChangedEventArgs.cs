/*
 * Reports one step of an engine run: the response, its package, definition group, collected
 * responses, error flag and optional position, alongside the standard percentage and token.
 */
namespace Dalnonia.SICom.App.Engine
{
    using Dalnonia.SICom.App.Engine.Dto;
    using System.ComponentModel;

    public class SIComEngineProgressChangedEventArgs : ProgressChangedEventArgs
    {
        /// <summary>
        /// The percentage and token go to the base class; every other argument is stored as given,
        /// with read-only public access.
        /// </summary>
        public SIComEngineProgressChangedEventArgs(CommandResponses responses, DefinitionGroup group, string responseName, string responsePackageName, int? position, bool error, int progressPercentage, object userToken) : 
            base(progressPercentage, userToken)
        {
            this.ResponseName = responseName;
            this.ResponsePackageName = responsePackageName;
            this.Group = group;
            this.Error = error;
            this.Responses = responses;
            this.Position = position;

        }
        public System.String ResponseName { get; private set; }
        public System.String ResponsePackageName { get; private set; }
        public DefinitionGroup Group { get; private set; }
        /// <summary>
        /// The base progress arguments have no error field, so this flag reports failures.
        /// </summary>
        public bool Error { get; private set; }
        public CommandResponses Responses { get; private set; }
        /// <summary>
        /// Null when the step supplies no position.
        /// </summary>
        public int? Position { get; private set; }
    }
}
