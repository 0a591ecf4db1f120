/*
 * Carries an engine run's result: the standard exception, cancellation flag and caller state.
 */
namespace Dalnonia.SICom.App.Engine
{
   using System;
   using System.ComponentModel;
   public class SIComEngineCompletedEventArgs : AsyncCompletedEventArgs
   {
      public SIComEngineCompletedEventArgs(Exception ex, bool canceled, object state) :
         base(ex, canceled, state)
      {
      }
   }
}
