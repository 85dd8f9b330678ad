/*
 * Nests two enums. CommandElement numbers implicitly from MenuItem = 0, so Self is 13 and
 * inserting a member shifts every later value.
 */
namespace GALVETIX.Common.Utils
{
   #region enums
   public class SharedEnums
   {
      public enum AxisDirection { X = 0, Y = 1, Z = 2 };

      public enum CommandElement { MenuItem = 0, ContextMenuItem, ContainerMenuItem,
         ToolbarButton, TaskPane, GridCell, GridHeader, ComboBox, Grid, DialogButton,
         SupportApp, TabControl, ActionsButton, Self }
   }
   #endregion enums
}
