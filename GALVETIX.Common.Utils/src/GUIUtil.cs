/*
 * Only declares two delegate types, one taking no argument and one taking a single object.
 */
namespace GALVETIX.Common.Utils
{
   public class GUIUtil
   {
      #region Delegates Definitions
      public delegate void NoParamMethod();
      public delegate void OneParamMethod(object param1);
      #endregion

      public GUIUtil()
      {
      }
   }
}
