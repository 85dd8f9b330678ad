/*
 * Checks two definitions: ReplaceMailTemplates must put the URLConstants support and licenses mail
 * fields in place of the {SupportMail} and {LicensesMail} placeholders, and the OpenGL bindings
 * must flag versions 1.2 to 1.5 with 1.
 */
using GALVETIX.Common.Defs;
using SDK.OpenGL;
using Xunit;

namespace GALVETIX.Tests
{
   public class DefsTests
   {
      [Fact]
      public void ReplaceMailTemplates_FillsTheMailAddresses()
      {
         var urls = new URLConstants();
         string text = "Write to {SupportMail} or {LicensesMail}.";
         Assert.Equal( "Write to " + urls.cszSupportMail + " or " + urls.cszLicensesMail + ".",
            urls.ReplaceMailTemplates( text ) );
      }

      [Fact]
      public void GlBindings_FlagsVersions12To15()
      {
         Assert.Equal( new[] { 1, 1, 1, 1 }, new[] { GlBindings.GL_VERSION_1_2, GlBindings.GL_VERSION_1_3,
            GlBindings.GL_VERSION_1_4, GlBindings.GL_VERSION_1_5 } );
      }
   }
}
