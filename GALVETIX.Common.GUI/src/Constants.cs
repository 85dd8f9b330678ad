namespace GALVETIX.Common.GUI
{
	public class Constants
	{
		/// <summary>
		/// The host program's help file; empty while it has none, which hides the dialogs' help.
		/// </summary>
		public static string cszHelpFile				= string.Empty;
		public const string cszErrorHelpKeyword			= "Errors";
	}
}
