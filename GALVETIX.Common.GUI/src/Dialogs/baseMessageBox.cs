/*
 * Static helpers for message boxes and the error dialog. Show titles each box with a custom title
 * once set, otherwise with the product name. ShowError looks up short and long texts for an error
 * code, formats them and shows them with the status and exception message.
 */
using System;
using System.Windows.Forms;
using GALVETIX.Common.Utils;

namespace GALVETIX.Common.GUI.Dialogs
{
	public class baseMessageBox
	{
		/// <summary>
		/// The private constructor prevents instances; all members are static.
		/// </summary>
		private baseMessageBox() {}

		// Set to a custom title
		private static string _customTitle = null;
		/// <summary>
		/// Applies to every later Show call; setting null restores the product name.
		/// </summary>
		public static string CustomTitle { set { _customTitle = value; } }

		public static DialogResult Show( IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon )
		{
			return MessageBox.Show( owner, text, ( null != _customTitle ?  _customTitle : VersionInfo.ProductName ), buttons, icon );
		}

		public static DialogResult ShowError( IWin32Window owner, GALVETIX.Common.Mapper.ERRORCODE code, string status, string data, Exception e )
		{
			// Look up error code and status text
			string shortError = string.Empty;
			string longError = string.Empty;

			// Both texts start empty and are filled by reference from the error table.
			GALVETIX.Common.Mapper.Errors.FindError( code, ref shortError, ref longError );

			ErrorDialog dlg = new ErrorDialog();
			dlg.AppStatus = status;
			dlg.ErrorCode = (int)code;
			// The short text is used as a format string, so data replaces its {0} placeholder.
			dlg.ShortError = String.Format( shortError, data );

			GALVETIX.Common.Defs.URLConstants urlConstants = new GALVETIX.Common.Defs.URLConstants();

			dlg.ErrorDescription = urlConstants.ReplaceMailTemplates( longError );
			dlg.ErrorDetails = e.Message;

			DialogResult result = dlg.ShowDialog( owner );
			dlg.Dispose();
			return result;
		}
		/// <summary>
		/// Converts the status value to its text and uses the string overload.
		/// </summary>
		public static DialogResult ShowError( IWin32Window owner, GALVETIX.Common.Mapper.ERRORCODE code, GALVETIX.Common.Mapper.STATUS status, string data, Exception e )
		{
			return ShowError( owner, code, GALVETIX.Common.Mapper.Statuses.GetStatusText( status ), data, e );
		}
	}
}
