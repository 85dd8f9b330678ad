/*
 * Inverts a shared BooleanValue for the life of a using block. The constructor records the value
 * and flips it, and Reset or Dispose writes back the recorded value rather than flipping again.
 */
using System;

namespace GALVETIX.Common.Utils
{
   public class BooleanHolder : IDisposable
   {
      private BooleanValue _sourceValue;
      private bool _originalValue;
      public BooleanHolder( BooleanValue v )
      {
         _sourceValue = v;
         _originalValue = v.Value;
         _sourceValue.Value = !_sourceValue.Value;
      }

      public void Dispose()
      {
         Dispose( true );
         GC.SuppressFinalize( this );
      }

      public void Reset()
      {
         _sourceValue.Value = _originalValue;
      }

      protected virtual void Dispose( bool disposing )
      {
         if ( disposing )
            Reset();
      }
   }
}
