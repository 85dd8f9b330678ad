/*
 * A device context for the GDI calls: the HDC of a Graphics (released on Dispose), or, for a
 * control, of a Graphics made on it to measure with (also disposed).
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALVETIX.Common.GUI.Win32
{
	public class GdiHdc : IDisposable
	{
		private Graphics	_graphics;
		private bool		_ownGraphics;
		private IntPtr		_hdc;

		public GdiHdc(Graphics graphics)
		{
			_graphics	= graphics;
			_hdc		= graphics.GetHdc();
		}

		public GdiHdc(Control control) : this(control.CreateGraphics())
		{
			_ownGraphics	= true;
		}

		public IntPtr Hdc
		{
			get { return _hdc; }
		}

		public void Dispose()
		{
			_graphics.ReleaseHdc(_hdc);
			if (_ownGraphics)
				_graphics.Dispose();
		}
	}
}
