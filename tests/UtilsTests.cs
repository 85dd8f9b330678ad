/*
 * Tests the utility helpers: date scaling into a float range, snapshot enumeration of a list, a
 * scoped boolean flip, a scoped profiler writing to trace listeners, a BSTR wrapper, and DPAPI
 * round trips together with their refusal of empty input.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using GALVETIX.Common.Utils;
using Xunit;

namespace GALVETIX.Tests
{
   public class UtilsTests
   {
      [Fact]
      public void DateTimeToFloatScale_ScalesDatesOntoTheRange()
      {
         var start = new DateTime( 2020, 1, 1 );
         // The earliest date maps to the lower bound and the latest to the upper bound; day 5 of
         // 10 gives 0 + 100 × 5/10 = 50.
         float[] scaled = ArrayUtils.DateTimeToFloatScale(
            new[] { start.AddDays( 10 ), start, start.AddDays( 5 ) }, 0f, 100f );
         Assert.Equal( new[] { 100f, 0f, 50f }, scaled );
         // When all dates are equal, each one gets the lower bound.
         Assert.Equal( new[] { 0f, 0f }, ArrayUtils.DateTimeToFloatScale( new[] { start, start }, 0f, 1f ) );
         // a lower bound above zero moves the whole range
         Assert.Equal( new[] { 20f, 10f, 15f }, ArrayUtils.DateTimeToFloatScale(
            new[] { start.AddDays( 10 ), start, start.AddDays( 5 ) }, 10f, 20f ) );

         // Empty input, or a range whose bounds are equal, returns null.
         Assert.Null( ArrayUtils.DateTimeToFloatScale( new DateTime[0], 0f, 1f ) );
         Assert.Null( ArrayUtils.DateTimeToFloatScale( new[] { start }, 2f, 2f ) );
      }

      [Fact]
      public void IterIsolate_EnumeratesASnapshotWhileTheListChanges()
      {
         var list = new ArrayList { 1, 2, 3 };
         var seen = new ArrayList();
         // A plain ArrayList enumerator would throw when the list is changed during the loop, but
         // IterIsolate still yields all three original items.
         foreach ( object o in new IterIsolate( list ) )
         {
            seen.Add( o );
            list.Remove( o );
         }
         Assert.Equal( new object[] { 1, 2, 3 }, seen.ToArray() );
         Assert.Empty( list );
      }

      [Fact]
      public void BooleanHolder_FlipsTheValueAndRestoresItOnDispose()
      {
         var value = new BooleanValue( false );
         // Inside the scope the value is true, and Dispose restores the earlier false.
         using ( new BooleanHolder( value ) )
            Assert.True( value.Value );
         Assert.False( value.Value );
      }

      [Fact]
      public void FunctionProfiler_WritesTheNameAndElapsedTimeToTheDebugListeners()
      {
         var log = new System.IO.StringWriter();
         var listener = new System.Diagnostics.TextWriterTraceListener( log );
         // The listener is removed in finally so that a failure does not leave it attached for
         // other tests.
         System.Diagnostics.Trace.Listeners.Add( listener );
         try
         {
            using ( new FunctionProfiler( "pnlImportTextFile::ReadFile" ) )
            {
            }
         }
         finally
         {
            System.Diagnostics.Trace.Listeners.Remove( listener );
         }
         // The output is the name, a colon, then the elapsed time as hh:mm:ss.
         Assert.Matches( @"pnlImportTextFile::ReadFile: \d\d:\d\d:\d\d", log.ToString() );
      }

      [Fact]
      public void BSTRWrapper_GivesAPointerThatReadsBackAsTheString()
      {
         using ( var bstr = new BSTRWrapper( "Hello, BSTR" ) )
         {
            Assert.NotEqual( IntPtr.Zero, bstr.StringPtr );
            Assert.Equal( "Hello, BSTR", Marshal.PtrToStringBSTR( bstr.StringPtr ) );
         }
      }

      /// <summary>
      /// Runs once on the non-DPAPI path with Base64 output and once on the DPAPI path with binary
      /// output.
      /// </summary>
      [Theory]
      [InlineData( false, DPAPI.CipherFormat.Base64 )]
      [InlineData( true, DPAPI.CipherFormat.Binary )]
      public void DPAPI_ProtectsAndUnprotectsInBothModes( bool useDpapi, DPAPI.CipherFormat format )
      {
         byte[] clear = Encoding.UTF8.GetBytes( "licence key 1234" );
         byte[] cipher = DPAPI.ProtectData( useDpapi, clear, "entropy8", "description", format );

         Assert.NotNull( cipher );
         Assert.NotEqual( clear, cipher );
         Assert.Equal( clear, DPAPI.UnProtectData( useDpapi, cipher, "entropy8", format ) );
         // Only on the DPAPI path must the wrong entropy make unprotecting return null.
         if ( useDpapi )
            Assert.Null( DPAPI.UnProtectData( useDpapi, cipher, "entropy9", format ) );
      }

      [Fact]
      public void DPAPI_RefusesEmptyInput()
      {
         byte[] clear = Encoding.UTF8.GetBytes( "text" );
         // Empty data, empty entropy, null cipher and null entropy each give null instead of
         // throwing.
         Assert.Null( DPAPI.ProtectData( false, new byte[0], "entropy8" ) );
         Assert.Null( DPAPI.ProtectData( true, clear, "" ) );
         Assert.Null( DPAPI.UnProtectData( true, null, "entropy8", DPAPI.CipherFormat.Binary ) );
         Assert.Null( DPAPI.UnProtectData( false, clear, null, DPAPI.CipherFormat.Binary ) );
      }
   }
}
