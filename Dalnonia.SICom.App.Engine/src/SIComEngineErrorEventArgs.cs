/*
 * Reports an engine failure, adding a separate message text to the standard completion fields.
 */
namespace Dalnonia.SICom.App.Engine
{
   using System;
   using System.ComponentModel;
   public class SIComEngineErrorEventArgs : AsyncCompletedEventArgs
   {
      public SIComEngineErrorEventArgs(Exception ex, string message, bool canceled, object state) :
         base(ex, canceled, state)
      {
         Message = message;
      }
      /// <summary>
      /// Assigned only in the constructor; it is kept apart from the exception.
      /// </summary>
      public System.String Message { get; private set; }
   }
}
