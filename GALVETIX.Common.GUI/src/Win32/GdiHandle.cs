/*
 * Selects a GDI object into a device context; Dispose selects the previous object back and deletes
 * this one.
 */
using System;

namespace GALVETIX.Common.GUI.Win32
{
	public class GdiHandle : IDisposable
	{
		private IntPtr	_hdc;
		private IntPtr	_hobj;
		private IntPtr	_hprevious;

		public GdiHandle(IntPtr hdc, IntPtr hobj)
		{
			_hdc		= hdc;
			_hobj		= hobj;
			_hprevious	= Gdi32.SelectObject(hdc, hobj);
		}

		public void Dispose()
		{
			Gdi32.SelectObject(_hdc, _hprevious);
			Gdi32.DeleteObject(_hobj);
		}
	}
}
