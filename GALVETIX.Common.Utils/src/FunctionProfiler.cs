/*
 * Measures wall-clock time between construction and Dispose, then writes the function name and
 * elapsed TimeSpan through Debug.WriteLine, which produces output only in builds with DEBUG
 * defined.
 */
using System;

namespace GALVETIX.Common.Utils
{
   public class FunctionProfiler : IDisposable
   {
      private DateTime _begTime;
      private string _funcName;
      public FunctionProfiler( string func )
      {
         _begTime = DateTime.Now;
         _funcName = func;
      }

      public void Dispose()
      {
         Dispose( true );
         GC.SuppressFinalize( this );
      }

      protected virtual void Dispose( bool disposing )
      {
         if ( disposing )
         {
            TimeSpan ts = DateTime.Now -_begTime;
            System.Diagnostics.Debug.WriteLine( _funcName + ": " + ts );
         }
      }
   }
}
