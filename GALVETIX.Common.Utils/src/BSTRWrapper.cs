/*
 * Holds a BSTR copy of a string for native calls. StringPtr stays valid until Dispose frees it,
 * and since there is no finalizer the memory is freed only through Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace GALVETIX.Common.Utils
{
   public class BSTRWrapper : IDisposable
   {
      private IntPtr _bstr;
      public IntPtr StringPtr
      {
         get
         {
            return _bstr;
         }
      }
      public BSTRWrapper( string s )
      {
         _bstr = Marshal.StringToBSTR( s );
      }

      public void Dispose()
      {
         Dispose( true );
         GC.SuppressFinalize( this );
      }

      protected virtual void Dispose( bool disposing )
      {
         if ( disposing )
            Marshal.FreeBSTR( _bstr );
      }
   }
}
