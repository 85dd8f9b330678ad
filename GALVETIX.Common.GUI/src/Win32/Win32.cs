/*
 * P/Invoke declarations of the Windows API calls the GUI library and the data loader make, with the
 * structures, messages and flags they pass. Under Mono, gdi32 and user32 are mapped to the Win32
 * stand-in library by GALVETIX.Common.GUI.dll.config, and odbc32.dll to unixODBC by Mono itself.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace GALVETIX.Common.GUI.Win32
{
	/// <summary>
	/// Sequential layout keeps the four ints in the order the Win32 RECT has, so the struct can be
	/// passed by ref to FillRect, ExtTextOut and DrawTextW; Right and Bottom are the edges just
	/// past the area, as in Rectangle.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public RECT(int left, int top, int right, int bottom)
		{
			Left	= left;
			Top		= top;
			Right	= right;
			Bottom	= bottom;
		}

		/// <summary>
		/// Copies edges, not sizes: a Rectangle at X 10 with Width 30 gives Left 10 and Right 40,
		/// and Width below gives the 30 back.
		/// </summary>
		public static RECT FromRectangle(Rectangle r)
		{
			return new RECT(r.Left, r.Top, r.Right, r.Bottom);
		}

		/// <summary>
		/// Right minus Left; it is negative when Right lies left of Left.
		/// </summary>
		public int Width
		{
			get { return Right - Left; }
		}
	}

	/// <summary>
	/// Filled by GetTextExtentPoint32W: cx is the text's width and cy its height, in the device
	/// context's logical units.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct SIZE
	{
		public int cx;
		public int cy;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct POINT
	{
		public int X;
		public int Y;

		public POINT(int x, int y)
		{
			X = x;
			Y = y;
		}
	}

	/// <summary>
	/// Window message numbers: WM_NCPAINT asks for the non-client area (border, scroll bars) to be
	/// painted, WM_KEYDOWN reports a key press.
	/// </summary>
	public enum Msgs
	{
		WM_NCPAINT	= 0x85,
		WM_KEYDOWN	= 0x100
	}

	/// <summary>
	/// Inside this class the name System means the nested enum, so code here must write
	/// global::System to reach the namespace.
	/// </summary>
	public class GdiTextFormatFlagsMapping
	{
		/// <summary>
		/// Bit flags to be OR'd into DrawTextW's format; DT_LEFT is 0 and so holds whenever no
		/// other horizontal flag is set. For example, DT_CENTER | DT_VCENTER | DT_SINGLELINE is
		/// 0x25.
		/// </summary>
		public enum System : uint
		{
			DT_LEFT			= 0x0,
			DT_CENTER		= 0x1,
			DT_RIGHT		= 0x2,
			DT_VCENTER		= 0x4,
			DT_BOTTOM		= 0x8,
			DT_SINGLELINE	= 0x20,
			DT_NOCLIP		= 0x100
		}
	}

	public enum GdiFloodOptions : uint
	{
		/// <summary>
		/// With this type, ExtFloodFill spreads from the start point until it meets the given
		/// colour as a border.
		/// </summary>
		FLOODFILLBORDER	= 0
	}

	public enum ExtTextOutOptions : uint
	{
		/// <summary>
		/// Makes ExtTextOut fill the rectangle with the current background colour before it draws
		/// the text.
		/// </summary>
		ETO_OPAQUE		= 0x2
	}

	/// <summary>
	/// Colours pass as COLORREF values, 0x00BBGGRR. Pens and brushes from the Create calls hold GDI
	/// resources until DeleteObject; GdiHandle pairs each selection with that delete.
	/// </summary>
	public class Gdi32
	{
		/// <summary>
		/// The text goes in as a raw pointer to UTF-16 characters, with len counted in characters,
		/// so the caller must keep that memory fixed during the call.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern bool GetTextExtentPoint32W(IntPtr hdc, IntPtr str, int len, out SIZE size);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreatePatternBrush(IntPtr hbm);

		/// <summary>
		/// Exported by user32 on Windows.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int FillRect(IntPtr hdc, ref RECT rect, IntPtr hbr);

		/// <summary>
		/// An object still selected into a device context must not be deleted; GdiHandle selects
		/// the previous object back first.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hobj);

		[DllImport("gdi32.dll")]
		public static extern uint GetTextColor(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern uint GetBkColor(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreatePen(int style, int width, uint colorref);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateSolidBrush(uint colorref);

		/// <summary>
		/// Returns the object of the same kind that was selected before; keep it to select it back.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hobj);

		[DllImport("gdi32.dll")]
		public static extern uint SetBkColor(IntPtr hdc, uint colorref);

		[DllImport("gdi32.dll")]
		public static extern uint SetTextColor(IntPtr hdc, uint colorref);

		/// <summary>
		/// Passing IntPtr.Zero as point skips returning the old current position.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern bool MoveToEx(IntPtr hdc, int x, int y, IntPtr point);

		[DllImport("gdi32.dll")]
		public static extern bool LineTo(IntPtr hdc, int x, int y);

		[DllImport("gdi32.dll")]
		public static extern int IntersectClipRect(IntPtr hdc, int left, int top, int right, int bottom);

		/// <summary>
		/// A zero region handle removes the clip region, which undoes earlier IntersectClipRect
		/// calls.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern int SelectClipRgn(IntPtr hdc, IntPtr hrgn);

		[DllImport("gdi32.dll")]
		public static extern bool Polyline(IntPtr hdc, POINT[] points, int count);

		[DllImport("gdi32.dll")]
		public static extern bool ExtFloodFill(IntPtr hdc, int x, int y, uint colorref, uint type);

		/// <summary>
		/// Bound to the Unicode entry point, so s is marshalled as UTF-16 and count is in
		/// characters; dx may be null for default spacing.
		/// </summary>
		[DllImport("gdi32.dll", EntryPoint = "ExtTextOutW", CharSet = CharSet.Unicode)]
		public static extern bool ExtTextOut(IntPtr hdc, int x, int y, uint options, ref RECT rect, string s, uint count, int[] dx);
	}

	public class User32
	{
		[DllImport("user32.dll")]
		public static extern int DrawTextW(IntPtr hdc, IntPtr str, int len, ref RECT rect, uint format);

		[DllImport("user32.dll")]
		public static extern int GetScrollPos(IntPtr hwnd, int bar);

		/// <summary>
		/// The DC covers the whole window, non-client area included, as WM_NCPAINT drawing needs;
		/// it has to go back through ReleaseDC.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr GetWindowDC(IntPtr hwnd);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

		[DllImport("user32.dll")]
		public static extern bool ScreenToClient(IntPtr hwnd, ref POINT point);
	}

	public class ODBC32
	{
		/// <summary>
		/// Return codes are shorts compared with these constants; SQL_ERROR means the call failed.
		/// </summary>
		public const short SQL_SUCCESS				= 0;
		public const short SQL_ERROR				= -1;
		public const ushort SQL_FETCH_NEXT			= 1;
		/// <summary>
		/// Direction for SQLDataSources: the first call uses FIRST_USER or FIRST_SYSTEM to start
		/// with user or system data sources, and later calls use SQL_FETCH_NEXT.
		/// </summary>
		public const ushort SQL_FETCH_FIRST_USER	= 31;
		public const ushort SQL_FETCH_FIRST_SYSTEM	= 32;

		/// <summary>
		/// Writes a new environment handle into env; it must be freed with SQLFreeEnv.
		/// </summary>
		[DllImport("odbc32.dll")]
		public static extern short SQLAllocEnv(ref IntPtr env);

		/// <summary>
		/// The StringBuilders receive the DSN and its description, with dsnMax and descriptionMax
		/// as their capacities; the real lengths come back through the ref shorts.
		/// </summary>
		[DllImport("odbc32.dll")]
		public static extern short SQLDataSources(IntPtr env, ushort direction, StringBuilder dsn, short dsnMax, ref short dsnLength, StringBuilder description, short descriptionMax, ref short descriptionLength);

		[DllImport("odbc32.dll")]
		public static extern short SQLFreeEnv(IntPtr env);
	}
}
