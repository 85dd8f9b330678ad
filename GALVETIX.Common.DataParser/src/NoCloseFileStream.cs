/*
 * A FileStream whose Close does nothing, so code that closes it, or a reader over it, leaves the
 * file open. FinalClose or Dispose does the real close.
 */
using System;
using System.IO;

namespace GALVETIX.Common.DataParser
{
	/// <summary>
	/// Summary for NoCloseFileStream.
	/// </summary>
	// From http://www.codeproject.com/cs/database/easydb1.asp
	public class NoCloseFileStream : FileStream, IDisposable
	{
		private bool _bClosing = false;

		public NoCloseFileStream(string path, FileMode mode, FileAccess access, FileShare share) : base(path, mode, access, share)
		{
		}

		public override void Close()
		{
			//DO NOTHING... NO way we are closing the damn thing when running bulk copy!
		}

		public void FinalClose()
		{
			//CALL THIS LIKE: ((NoCloseFileStream)sr.BaseStream).FinalClose()
			//TO REALLY CLOSE THE FILE AFTER BULK COPY IS DONE
			base.Close();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected override void Dispose(bool disposing)
		{
			// The flag stops reentry, since base.Close calls back into Dispose(true), which would
			// otherwise call FinalClose again.
			if (!_bClosing)
			{
				_bClosing = true;
				FinalClose();
				base.Dispose(disposing);
				_bClosing = false;
			}
		}
	}
}
