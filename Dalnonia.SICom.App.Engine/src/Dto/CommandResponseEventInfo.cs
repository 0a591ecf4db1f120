/*
 * Plain holder for an event count read: a success flag, an error message and two 16-bit event
 * counts, all set by the caller.
 */
#region using


#endregion

namespace Dalnonia.SICom.App.Engine.Dto
{
    public class CommandResponseEventInfo
    {
        #region Constructors and Destructors
        #endregion

        #region Properties

        public bool IsCorrect { get; set; }

        public string ErrorDescription { get; set; }

        public ushort TotalReadEvents { get; set; }

        public ushort TotalEvents { get; set; }

        #endregion
    }
}
