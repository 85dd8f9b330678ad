/*
 * Runs the LicService SOAP client against a local Python licence server, checking that both
 * licence verification calls are refused with InvalidCode and that a trial launch fault reaches
 * the caller as SoapException. The fixture passes 0 on the script's command line and reads the
 * port the script prints as its first output line. From that port it builds the service URL. xUnit
 * makes one fixture per test class, and each test instance points a fresh LicService at it. Every
 * call is tried both synchronously and through its Begin/End pair.
 */
using System;
using System.Diagnostics;
using System.Web.Services.Protocols;
using GALVETIX.Common.Defs;
using Xunit;

namespace GALVETIX.Tests
{
   /// <summary>
   /// Starts the licence-server stand-in (stubs/licserver/licserver.py) on 127.0.0.1 at a free port.
   /// </summary>
   public class LicServerFixture : IDisposable
   {
      private readonly Process _server;
      public readonly string Url;

      public LicServerFixture()
      {
         // UseShellExecute must be false for RedirectStandardOutput to work, and the script is
         // found by its relative name in the test assembly's folder.
         _server = Process.Start( new ProcessStartInfo( "python3", "licserver.py 0" )
         {
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            UseShellExecute = false,
            RedirectStandardOutput = true
         } );
         // ReadLine blocks until the server prints its port; if the script ends without printing,
         // ReadLine returns null and the URL carries no port.
         Url = "http://127.0.0.1:" + _server.StandardOutput.ReadLine() + "/nswls.asmx";
      }

      public void Dispose()
      {
         // Waiting after Kill makes sure the process is gone before the fixture is released.
         _server.Kill();
         _server.WaitForExit();
      }
   }

   /// <summary>
   /// IClassFixture shares one server across all tests of this class, while xUnit builds a new
   /// instance, and so a new LicService, for each test.
   /// </summary>
   public class LicServiceTests : IClassFixture<LicServerFixture>
   {
      private readonly LicService _service;

      public LicServiceTests( LicServerFixture server )
      {
         _service = new LicService();
         _service.Url = server.Url;
      }

      [Fact]
      public void VerifyLicenseEx_IsRefused()
      {
         LicenseType type;
         int count;
         DateTime expires;
         Assert.Equal( VerificationResult.InvalidCode,
            _service.VerifyLicenseEx( "CODE-1", 3, "1.0", "user", out type, out count, out expires ) );
         // Wrapping the three out values in arrays lets one assertion check them all: a refused
         // call leaves LicenseStudent, 0 and DateTime.MinValue.
         Assert.Equal( new object[] { LicenseType.LicenseStudent, 0, DateTime.MinValue }, new object[] { type, count, expires } );

         // With no callback or state, EndVerifyLicenseEx waits for the call started here and
         // returns its result and out values.
         IAsyncResult call = _service.BeginVerifyLicenseEx( "CODE-1", 3, "1.0", "user", null, null );
         Assert.Equal( VerificationResult.InvalidCode, _service.EndVerifyLicenseEx( call, out type, out count, out expires ) );
      }

      [Fact]
      public void VerifyLicense_IsRefused()
      {
         LicenseType type;
         int count;
         DateTime expires;
         Assert.Equal( VerificationResult.InvalidCode, _service.VerifyLicense( "CODE-1", "user", out type, out count, out expires ) );
         Assert.Equal( 0, count );

         IAsyncResult call = _service.BeginVerifyLicense( "CODE-1", "user", null, null );
         Assert.Equal( VerificationResult.InvalidCode, _service.EndVerifyLicense( call, out type, out count, out expires ) );
      }

      [Fact]
      public void LaunchTrial_FaultSurfacesAsException()
      {
         // In the Begin/End form the SOAP fault is raised by EndLaunchTrial, not by
         // BeginLaunchTrial.
         Assert.Throws<SoapException>( () => _service.LaunchTrial( 3, "1.0", "user", 30 ) );
         IAsyncResult call = _service.BeginLaunchTrial( 3, "1.0", "user", 30, null, null );
         Assert.Throws<SoapException>( () => _service.EndLaunchTrial( call ) );
      }
   }
}
