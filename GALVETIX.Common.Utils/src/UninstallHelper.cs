/*
 * Declares a class with only an empty public constructor.
 */
namespace GALVETIX.Common.Utils
{
   public class UninstallHelper
   {
      public UninstallHelper()
      {
      }
   }
}
