/*
 * Groups shared enumerations for the three axis directions and for the kinds of UI element that
 * issue a command.
 */
namespace GALVETIX.Common.DataParser
{
	public class SharedEnums
	{
		public enum AxisDirection {X =0, Y=1, Z=2};
		public enum CommandElement {MenuItem=0, ContextMenuItem=1, ContainerMenuItem=2, 
									ToolbarButton=3, TaskPane=4, GridCell = 5, GridHeader=6, ComboBox=7, Grid=8, DialogButton=9, SupportApp=10, TabControl=11, ActionsButton=12, Self=13};
		
	}
}
