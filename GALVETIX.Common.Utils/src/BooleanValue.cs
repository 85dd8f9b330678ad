/*
 * Boxes a bool in a class so that holders can share and change it.
 */
namespace GALVETIX.Common.Utils
{
   public class BooleanValue
   {
      public bool Value;
      public BooleanValue( bool b )
      {
         Value = b;
      }
   }
}
