/*
 * Shows a scrollable preview of either raw text lines (file mode) or a table whose cells come from
 * a DataTable or from two callback events, all drawn with GDI calls on pnlFilePreview and, for
 * text, a character ruler on pnlRuler. FileStatus selects the mode, and its setter calls
 * SetPanels. SetPanels lays out the panels, caches whole-file widths when the ruler shows and
 * recomputes both scroll bars, whose pixel values feed every paint and hit test. Column breaks are
 * character offsets kept ascending in _rulerPositions. Keys, clicks and timer-assisted drags all
 * end in AddPosition, RemovePosition or MovePosition, which raise the break events and repaint
 * narrow strips. In file mode ParseMap gives per-line character ranges used to paint the selected
 * field and excluded columns over the text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.Serialization;
using GALVETIX.Common.Utils;
using GALVETIX.Common.GUI.Win32;
using GALVETIX.Common.DataParser;

namespace GALVETIX.Common.GUI.Controls
{
	/// <summary>
	/// Serialization keeps status, label, table, sizes, breaks, header settings, lines and parse
	/// map; colours, selection, exclusions and the hidden-column property are not written.
	/// </summary>
	[Serializable]
	public class ctlFilePreview : baseUserControl, ICloneable, ISerializable
	{
		#region ctlFilePreview constants

		/// <summary>
		/// Pixel widths used in layout arithmetic: the outer panel border, the grid line between
		/// cells, and the gap between text and cell edge on each side.
		/// </summary>
		private const int ciPanelBorderWidth				= 1;
		private const int ciCellBorderWidth					= 1;
		private const int ciPaddingWidth					= 1;

		/// <summary>
		/// Tick lengths in pixels on the ruler for every tenth character, every fifth, and the
		/// rest; all ticks rise from one baseline, so only the tenth reaches it fully.
		/// </summary>
		private const int ci10ScaleHeight					= 4;
		private const int ci5ScaleHeight					= 3;
		private const int ci1ScaleHeight					= 1;

		/// <summary>
		/// Gap in pixels between the ruler's bottom tick line and a break arrow's tip, and the
		/// arrow's half-width and height.
		/// </summary>
		private const int ciColumnBreakOffset				= 2;
		private const int ciColumnBreakArrowSize			= 3;

		#endregion

		#region ctlFilePreview Delegates / Events

		/// <summary>
		/// StatusOk means FilePreview holds text lines; StatusCallbackTableOk means cells come from
		/// TableColumnSetup and TableCellText; StatusTableOk means cells come from Data;
		/// StatusError paints PreviewErrorText instead.
		/// </summary>
		public enum FileStatusEnum : int {StatusError, StatusOk, StatusCallbackTableOk, StatusTableOk}

		/// <summary>
		/// Called per column index: bIsRightAligned right-aligns that column's cells and sTitle
		/// becomes its header text.
		/// </summary>
		public delegate void TableColumnSetupHandler(int nCol, out bool bIsRightAligned, out string sTitle);

		/// <summary>
		/// Called per zero-based row and column; when bExists is false the cell is measured and
		/// drawn as empty.
		/// </summary>
		public delegate void TableCellTextHandler(int nRow, int nCol, out bool bExists, out string sText);

		public delegate void ColumnBreakAddedHandler(int nPos);

		public delegate void ColumnBreakAddErrorHandler();

		public delegate void ColumnBreakRemovedHandler(int nPos);

		public delegate void ColumnBreakRemoveErrorHandler();

		/// <summary>
		/// Raised after a drag or key move; nNewPos may already have held a break, in which case
		/// the two merged into one.
		/// </summary>
		public delegate void ColumnBreakMovedHandler(int nOldPos, int nNewPos);

		public event TableColumnSetupHandler TableColumnSetup;

		public event TableCellTextHandler TableCellText;

		public event ColumnBreakAddedHandler ColumnBreakAdded;

		public event ColumnBreakAddErrorHandler ColumnBreakAddError;

		public event ColumnBreakRemovedHandler ColumnBreakRemoved;

		public event ColumnBreakRemoveErrorHandler ColumnBreakRemoveError;

		public event ColumnBreakMovedHandler ColumnBreakMoved;

		#endregion

		#region ctlFilePreview Members

		private Color					clrExcludedText													= SystemColors.GrayText;
		private Color					clrHighlightedText												= SystemColors.HighlightText;
		private Color					clrHighlightedBkgr												= SystemColors.Highlight;
		private Color					clrHeaderLineBkgr												= SystemColors.Control;
		private Color					clrTextBkgr														= SystemColors.Window;
		private Color					clrHeaderCellBorder												= SystemColors.ControlDark;
		private Color					clrCellBorder													= SystemColors.ControlLight;
		private Color					clrUncoveredBkgr												= SystemColors.ControlDarkDark;
		private Color					clrColumnBreakHighlighted										= SystemColors.Highlight;

		private System.ComponentModel.IContainer	components;
		private Panel					pnlFixedFontHolder;
		/// <summary>
		/// Starts as StatusError, so nothing is previewed until a status is assigned.
		/// </summary>
		private FileStatusEnum			_fileStatus														= FileStatusEnum.StatusError;
		private string					_errorText														= string.Empty;
		/// <summary>
		/// One string per line in file mode; on-screen line j is element j-1.
		/// </summary>
		private ArrayList				aFilePreviewLines												= new ArrayList();

		/// <summary>
		/// Widths from ColumnWidths over all lines, cached by SetPanels only while the ruler is
		/// visible and null otherwise; paint and the horizontal range use it instead of
		/// re-measuring.
		/// </summary>
		private ArrayList				_aFixedTextWidth												= null;
		/// <summary>
		/// Character length of the longest line seen by the last file-mode ColumnWidths call, and
		/// that line's zero-based index (-1 if none); MaxTextChars bounds every break position.
		/// </summary>
		private int						_nFixedTextMax													= 0;
		private int						_nFixedTextMaxLine												= -1;

		/// <summary>
		/// True between Enter and Leave while the ruler is visible; drives the focus rectangle and
		/// the highlighted break colour.
		/// </summary>
		private bool					_bInFocus														= false;

		/// <summary>
		/// Character position of the keyboard-focused break, or -1 for none.
		/// </summary>
		private int						_currentFocus													= -1;
		/// <summary>
		/// Current position of a break being dragged, drawn as a patterned line; -1 when no drag is
		/// active.
		/// </summary>
		private int						_currentPosition												= -1;
		/// <summary>
		/// Position under the pointer at MouseDown; Click toggles a break only when it matches the
		/// release position.
		/// </summary>
		private int						_mousedownPosition												= -1;
		/// <summary>
		/// Set once the pointer moved or the hold timer fired, so the following Click counts as a
		/// drag, not a toggle.
		/// </summary>
		private bool					_currentPositionMoved											= false;
		private bool					_showRuler														= false;
		private Timer					tmrMouse;
		private Timer					tmrScroll;
		private VScrollBar				vPreviewScrollBar;
		private HScrollBar				hPreviewScrollBar;
		private baseFilePreviewPanel	pnlFilePreview;
		private Label					lblFilePreview;
		private basePanel				pnlRuler;
		private DataTable				_datatable;
		/// <summary>
		/// Used only when FileStatus is not StatusTableOk; in table mode Cols and Rows come from
		/// Data.
		/// </summary>
		private int						_cols															= 0;
		private int						_rows															= 0;

		/// <summary>
		/// Break positions in characters, kept ascending by AddPosition and MovePosition; Enter
		/// cycling and RemovePosition's choice of neighbour rely on that order.
		/// </summary>
		private ArrayList				_rulerPositions													= new ArrayList();
		/// <summary>
		/// Number of leading lines drawn in the excluded colour and never highlighted; the line
		/// after them is the header line when _useHeader is set.
		/// </summary>
		private int						_skipLines														= 0;
		private bool					_useHeader														= false;

		/// <summary>
		/// Per line, an ArrayList indexed by field that holds a SerializableCharacterRange, or null
		/// where the field is absent on that line.
		/// </summary>
		private ArrayList				_mapParse														= null;
		private int						_selectedField													= -1;
		/// <summary>
		/// Field or column indexes drawn in the excluded colour; an excluded column is never
		/// highlighted even when selected.
		/// </summary>
		private ArrayList				_excludedCols													= new ArrayList();
		/// <summary>
		/// Name of a DataColumn extended property whose boolean value hides a column by giving it
		/// zero width; empty disables hiding.
		/// </summary>
		private string					_hiddenColsProp													= string.Empty;

		#endregion

		#region ctlFilePreview Constructors

		public ctlFilePreview()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			InitializeHandlers();
		}

		/// <summary>
		/// Reads back the values GetObjectData wrote, under the same keys. FileStatus is assigned
		/// first, so its layout pass runs before Data, the lines and the parse map exist.
		/// </summary>
		protected ctlFilePreview(SerializationInfo info, StreamingContext context)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			FileStatus									= (FileStatusEnum)info.GetInt32("FileStatus");
			PreviewLabel								= info.GetString("PreviewLabel");
			Data										= (DataTable)info.GetValue("Data", typeof(DataTable));
			Cols										= info.GetInt32("Cols");
			Rows										= info.GetInt32("Rows");
			RulerPositions								= (ArrayList)info.GetValue("RulerPositions", typeof(ArrayList));
			UseHeader									= info.GetBoolean("UseHeader");
			SkipLines									= info.GetInt32("SkipLines");
			FilePreview									= (ArrayList)info.GetValue("FilePreview", typeof(ArrayList));
			ParseMap									= (ArrayList)info.GetValue("ParseMap", typeof(ArrayList));

			InitializeHandlers();
		}

		/// <summary>
		/// Called from both constructors, because the designer code wires no MouseWheel handler.
		/// </summary>
		private void InitializeHandlers()
		{
			base.MouseWheel								+= new MouseEventHandler(ctlFilePreview_MouseWheel);
		}

		#endregion

		#region ctlFilePreview ISerializable Members

		/// <summary>
		/// Key names must match those read in the serialization constructor.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("FileStatus",					(int)FileStatus);
			info.AddValue("PreviewLabel",				PreviewLabel);
			info.AddValue("Data",						Data);
			info.AddValue("Cols",						Cols);
			info.AddValue("Rows",						Rows);
			info.AddValue("RulerPositions",				RulerPositions);
			info.AddValue("UseHeader",					UseHeader);
			info.AddValue("SkipLines",					SkipLines);
			info.AddValue("FilePreview",				FilePreview);
			info.AddValue("ParseMap",					ParseMap);
		}

		#endregion

		#region ctlFilePreview ICloneable Members

		/// <summary>
		/// Copies only what the current mode uses: file settings for StatusOk, the table for
		/// StatusTableOk, and nothing extra for callback tables, whose event handlers are not
		/// copied. Lists and the table are assigned by reference, so the clone shares them with
		/// this control. FileStatus is assigned after the data so that its layout pass sees the
		/// data.
		/// </summary>
		public object Clone()
		{
			ctlFilePreview		c;

			c										= new ctlFilePreview();
			if (FileStatus == FileStatusEnum.StatusOk)
			{
				c.FilePreview						= FilePreview;
				c.SkipLines							= SkipLines;
				c.UseHeader							= UseHeader;
				c.Rows								= Rows;
				c.Cols								= Cols;
				c.RulerPositions					= RulerPositions;
				c.ParseMap							= ParseMap;
			}
			else if (FileStatus == FileStatusEnum.StatusTableOk)
				c.Data								= Data;
			c.FileStatus							= FileStatus;
			c.PreviewLabel							= PreviewLabel;
			return c;
		}

		#endregion

		#region ctlFilePreview Properties

		public FileStatusEnum FileStatus
		{
			get
			{
				return _fileStatus;
			}
			// A non-error status clears the error text; assigning an empty string does not set the
			// status back, so the two setters do not loop. SetPanels then redoes layout, cached
			// widths and scroll ranges.
			set
			{
				_fileStatus									= value;
				if (FileStatusOk)
					PreviewErrorText						= string.Empty;
				SetPanels();
			}
		}

		private bool FileStatusOk
		{
			get
			{
				return	FileStatus == FileStatusEnum.StatusOk
					||	FileStatus == FileStatusEnum.StatusCallbackTableOk
					||	FileStatus == FileStatusEnum.StatusTableOk;
			}
		}

		public bool IsFile
		{
			get
			{
				if (FileStatus != FileStatusEnum.StatusOk)
					return false;
				return true;
			}
		}

		private bool IsCallbackTable
		{
			get
			{
				if (FileStatus != FileStatusEnum.StatusCallbackTableOk)
					return false;
				return true;
			}
		}

		private bool IsTable
		{
			get
			{
				if (FileStatus != FileStatusEnum.StatusTableOk)
					return false;
				return true;
			}
		}

		public string PreviewLabel
		{
			get
			{
				return lblFilePreview.Text;
			}
			set
			{
				lblFilePreview.Text							= value;
			}
		}

		public string PreviewErrorText
		{
			get
			{
				return _errorText;
			}
			// Any non-empty text forces StatusError, which hides the ruler and paints this text
			// vertically centred.
			set
			{
				_errorText									= value;
				if (_errorText != string.Empty)
					FileStatus								= FileStatusEnum.StatusError;
			}
		}

		public DataTable Data
		{
			get
			{
				return _datatable;
			}
			// Assigning does not refresh layout; FileStatus must be assigned afterwards to
			// re-measure.
			set
			{
				_datatable									= value;
			}
		}
		
		public int Cols
		{
			get
			{
				if (!IsTable)
					return _cols;
				if (Data == null)
					return 0;
				return Data.Columns.Count;
			}
			// In table mode the value is ignored and the setter only refreshes ranges and paint.
			set
			{
				if (!IsTable)
					_cols									= value;
				SetFilePreviewScrollBars();
				InvalidatePanels();
			}
		}

		public int Rows
		{
			get
			{
				if (!IsTable)
					return _rows;
				if (Data == null)
					return 0;
				return Data.Rows.Count;
			}
			set
			{
				if (!IsTable)
					_rows									= value;
				SetFilePreviewScrollBars();
				InvalidatePanels();
			}
		}

		public ArrayList FilePreview
		{
			get
			{
				return aFilePreviewLines;
			}
			// Like Data, assignment does not refresh. The field overlays index ParseMap by the
			// same line numbers, so it needs one entry per line.
			set
			{
				aFilePreviewLines							= value;
			}
		}

		/// <summary>
		/// Only as current as the last file-mode ColumnWidths call: a whole-file figure after
		/// SetPanels with the ruler on, otherwise only the lines on screen at the last measuring
		/// pass.
		/// </summary>
		public int MaxTextChars
		{
			get
			{
				return _nFixedTextMax;
			}
		}

		public int MaxTextCharsLine
		{
			get
			{
				return _nFixedTextMaxLine;
			}
		}

		public bool ShowRuler
		{
			get
			{
				return _showRuler;
			}
			// The ruler is shown or hidden only at the next SetPanels, run by the next FileStatus
			// assignment or by Load; this setter only repaints.
			set
			{
				_showRuler									= value;
				InvalidatePanels();
			}
		}

		/// <summary>
		/// Ruler keys, mouse handling and break painting need both ShowRuler and a non-error
		/// status; table statuses also pass, though break lines are painted over text only in file
		/// mode.
		/// </summary>
		private bool IsRulerVisible
		{
			get
			{
				return ShowRuler && FileStatusOk;
			}
		}

		public ArrayList RulerPositions
		{
			get
			{
				return _rulerPositions;
			}
			// Replacing the list repaints only the preview panel, not the ruler.
			set
			{
				_rulerPositions								= value;
				pnlFilePreview.Invalidate();
			}
		}

		public int SkipLines
		{
			get
			{
				return _skipLines;
			}
			set
			{
				_skipLines									= value;
				pnlFilePreview.Invalidate();
			}
		}

		public bool UseHeader
		{
			get
			{
				return _useHeader;
			}
			set
			{
				_useHeader									= value;
				InvalidatePanels();
			}
		}

		public ArrayList ParseMap
		{
			get
			{
				return _mapParse;
			}
			set
			{
				_mapParse									= value;
			}
		}

		public int SelectedField
		{
			get
			{
				return _selectedField;
			}
			set
			{
				int	i, left, right, nLineCountWidth, nLineHeight, h, nFirstLine;

				_selectedField								= value;
				if (FileStatusOk)
				{
					using (GdiHdc hdc = new GdiHdc(pnlFilePreview))
					{
						GdiHandle	hFont					= new GdiHandle(
																	hdc.Hdc,
																	pnlFilePreview.Font.ToHfont()
																);

						try
						{
							// left starts at int.MaxValue as a not-found marker; if no visible
							// line holds the field it stays so and the scroll position is
							// untouched.
							left								= int.MaxValue;
							right								= 0;
							nFirstLine							= LineCountWidth(hdc.Hdc, out nLineCountWidth);
							nLineHeight							= LineHeight(hdc.Hdc);

							if (IsFile)
							{
								// Only lines on screen are scanned, starting at the first visible
								// one and its partial pixel offset.
								h								= -(vPreviewScrollBar.Value % nLineHeight);
								for (i = nFirstLine;i <= FilePreview.Count && h <= pnlFilePreview.ClientRectangle.Height - ciPanelBorderWidth * 2;i++, h += nLineHeight)
								{
									string							line = FilePreview[i-1].ToString();

									// Lines within SkipLines are never highlighted, so they do not
									// widen the range.
									if (i > SkipLines && SelectedField >= 0 && ((ArrayList)ParseMap[i-1])[SelectedField] != null)
									{
										SerializableCharacterRange	range = (SerializableCharacterRange)((ArrayList)ParseMap[i-1])[SelectedField];
										string						text;
										SIZE						sizeLeft;
										SIZE						sizeField;

										// The field's left edge is the pixel width of the text
										// before range.First; the right edge adds the width of the
										// field text itself.
										text					= line.Substring(0, range.First);
										using (BSTRWrapper wrapper = new BSTRWrapper(text))
											Gdi32.GetTextExtentPoint32W(hdc.Hdc, wrapper.StringPtr, text.Length, out sizeLeft);
										left					= Math.Min(left, sizeLeft.cx);
										text					= line.Substring(range.First, range.Length);
										using (BSTRWrapper wrapper = new BSTRWrapper(text))
											Gdi32.GetTextExtentPoint32W(hdc.Hdc, wrapper.StringPtr, text.Length, out sizeField);
										right					= Math.Max(right, sizeLeft.cx + sizeField.cx);
									}
								}
							}
							else if (SelectedField >= 0 && !HiddenColumn(SelectedField))
							{
								// Table mode: left is the sum of the widths of the columns before
								// it, with hidden columns counting as zero.
								ArrayList						wa = ColumnWidths(hdc.Hdc, false);

								left							= 0;
								for (i = 0;i < SelectedField;i++)
									left						+= (int)wa[i];
								right							= left + (int)wa[SelectedField];
							}
							// If the field starts left of the view, its left edge is aligned to
							// the view. If it ends past the right edge, the view scrolls just
							// enough to show it, but never past its left edge. Example: 300 usable
							// pixels, Value 0 and a field at 250..400 give Value = min(250,
							// 400-300) = 100.
							if (left != int.MaxValue)
							{
								if (left < hPreviewScrollBar.Value)
									hPreviewScrollBar.Value		= left;
								else if (right > hPreviewScrollBar.Value + pnlFilePreview.ClientRectangle.Width - nLineCountWidth - ciPanelBorderWidth - ciPaddingWidth)
									hPreviewScrollBar.Value		= Math.Min(left, right - pnlFilePreview.ClientRectangle.Width + nLineCountWidth + ciPanelBorderWidth + ciPaddingWidth);
							}
						}
						finally
						{
							if (hFont != null)
								hFont.Dispose();
						}
					}
				}
				InvalidatePanels();
			}
		}

		public ArrayList ExcludedColumns
		{
			get
			{
				return _excludedCols;
			}
			set
			{
				_excludedCols								= value;
				InvalidatePanels();
			}
		}

		public string HiddenColumnsProperty
		{
			get
			{
				return _hiddenColsProp;
			}
			set
			{
				_hiddenColsProp								= value;
			}
		}

		/// <summary>
		/// True only when a property name is set, column nCol of Data carries that property, and
		/// its value converts to true.
		/// </summary>
		private bool HiddenColumn(int nCol)
		{
			return HiddenColumnsProperty != string.Empty
				&& Data.Columns[nCol].ExtendedProperties.Contains(HiddenColumnsProperty)
				&& Convert.ToBoolean(Data.Columns[nCol].ExtendedProperties[HiddenColumnsProperty]);
		}

		#endregion

		#region ctlFilePreview Methods

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout, fonts and visibility of all child controls come from resources. Both panels
		/// share the click and mouse handlers. tmrMouse's 500 ms is the hold time after which
		/// pressing a break counts as a drag; tmrScroll keeps the Timer default interval.
		/// </summary>
		private void InitializeComponent()
		{
			this.components							= new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlFilePreview));
			this.lblFilePreview					= new System.Windows.Forms.Label();
			this.pnlFilePreview						= new GALVETIX.Common.GUI.Controls.baseFilePreviewPanel();
			this.vPreviewScrollBar					= new System.Windows.Forms.VScrollBar();
			this.hPreviewScrollBar					= new System.Windows.Forms.HScrollBar();
			this.pnlRuler							= new GALVETIX.Common.GUI.Controls.basePanel();
			this.pnlFixedFontHolder					= new System.Windows.Forms.Panel();
			this.tmrMouse							= new System.Windows.Forms.Timer(this.components);
			this.tmrScroll							= new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// vPreviewScrollBar
			// 
			this.vPreviewScrollBar.AccessibleDescription = ((string)(resources.GetObject("vPreviewScrollBar.AccessibleDescription")));
			this.vPreviewScrollBar.AccessibleName	= ((string)(resources.GetObject("vPreviewScrollBar.AccessibleName")));
			this.vPreviewScrollBar.Anchor			= ((System.Windows.Forms.AnchorStyles)(resources.GetObject("vPreviewScrollBar.Anchor")));
			this.vPreviewScrollBar.BackgroundImage	= ((System.Drawing.Image)(resources.GetObject("vPreviewScrollBar.BackgroundImage")));
			this.vPreviewScrollBar.Dock				= ((System.Windows.Forms.DockStyle)(resources.GetObject("vPreviewScrollBar.Dock")));
			this.vPreviewScrollBar.Enabled			= ((bool)(resources.GetObject("vPreviewScrollBar.Enabled")));
			this.vPreviewScrollBar.Font				= ((System.Drawing.Font)(resources.GetObject("vPreviewScrollBar.Font")));
			this.vPreviewScrollBar.ImeMode			= ((System.Windows.Forms.ImeMode)(resources.GetObject("vPreviewScrollBar.ImeMode")));
			this.vPreviewScrollBar.Location			= ((System.Drawing.Point)(resources.GetObject("vPreviewScrollBar.Location")));
			this.vPreviewScrollBar.Name				= "vPreviewScrollBar";
			this.vPreviewScrollBar.RightToLeft		= ((System.Windows.Forms.RightToLeft)(resources.GetObject("vPreviewScrollBar.RightToLeft")));
			this.vPreviewScrollBar.Size				= ((System.Drawing.Size)(resources.GetObject("vPreviewScrollBar.Size")));
			this.vPreviewScrollBar.TabIndex			= ((int)(resources.GetObject("vPreviewScrollBar.TabIndex")));
			this.vPreviewScrollBar.TabStop			= true;
			this.vPreviewScrollBar.Visible			= ((bool)(resources.GetObject("vPreviewScrollBar.Visible")));
			this.vPreviewScrollBar.Scroll			+= new System.Windows.Forms.ScrollEventHandler(this.vPreviewScrollBar_Scroll);
			// 
			// hPreviewScrollBar
			// 
			this.hPreviewScrollBar.AccessibleDescription = ((string)(resources.GetObject("hPreviewScrollBar.AccessibleDescription")));
			this.hPreviewScrollBar.AccessibleName	= ((string)(resources.GetObject("hPreviewScrollBar.AccessibleName")));
			this.hPreviewScrollBar.Anchor			= ((System.Windows.Forms.AnchorStyles)(resources.GetObject("hPreviewScrollBar.Anchor")));
			this.hPreviewScrollBar.BackgroundImage	= ((System.Drawing.Image)(resources.GetObject("hPreviewScrollBar.BackgroundImage")));
			this.hPreviewScrollBar.Dock				= ((System.Windows.Forms.DockStyle)(resources.GetObject("hPreviewScrollBar.Dock")));
			this.hPreviewScrollBar.Enabled			= ((bool)(resources.GetObject("hPreviewScrollBar.Enabled")));
			this.hPreviewScrollBar.Font				= ((System.Drawing.Font)(resources.GetObject("hPreviewScrollBar.Font")));
			this.hPreviewScrollBar.ImeMode			= ((System.Windows.Forms.ImeMode)(resources.GetObject("hPreviewScrollBar.ImeMode")));
			this.hPreviewScrollBar.Location			= ((System.Drawing.Point)(resources.GetObject("hPreviewScrollBar.Location")));
			this.hPreviewScrollBar.Name				= "hPreviewScrollBar";
			this.hPreviewScrollBar.RightToLeft		= ((System.Windows.Forms.RightToLeft)(resources.GetObject("hPreviewScrollBar.RightToLeft")));
			this.hPreviewScrollBar.Size				= ((System.Drawing.Size)(resources.GetObject("hPreviewScrollBar.Size")));
			this.hPreviewScrollBar.TabIndex			= ((int)(resources.GetObject("hPreviewScrollBar.TabIndex")));
			this.hPreviewScrollBar.TabStop			= true;
			this.hPreviewScrollBar.Visible			= ((bool)(resources.GetObject("hPreviewScrollBar.Visible")));
			this.hPreviewScrollBar.Scroll			+= new System.Windows.Forms.ScrollEventHandler(this.hPreviewScrollBar_Scroll);
			// 
			// pnlFilePreview
			// 
			this.pnlFilePreview.AccessibleDescription = ((string)(resources.GetObject("pnlFilePreview.AccessibleDescription")));
			this.pnlFilePreview.AccessibleName		= ((string)(resources.GetObject("pnlFilePreview.AccessibleName")));
			this.pnlFilePreview.Anchor				= ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlFilePreview.Anchor")));
			this.pnlFilePreview.AutoScroll			= ((bool)(resources.GetObject("pnlFilePreview.AutoScroll")));
			this.pnlFilePreview.AutoScrollMargin	= ((System.Drawing.Size)(resources.GetObject("pnlFilePreview.AutoScrollMargin")));
			this.pnlFilePreview.AutoScrollMinSize	= ((System.Drawing.Size)(resources.GetObject("pnlFilePreview.AutoScrollMinSize")));
			this.pnlFilePreview.BackgroundImage		= ((System.Drawing.Image)(resources.GetObject("pnlFilePreview.BackgroundImage")));
			this.pnlFilePreview.BorderColor			= System.Drawing.Color.Black;
			this.pnlFilePreview.Dock				= ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlFilePreview.Dock")));
			this.pnlFilePreview.Enabled				= ((bool)(resources.GetObject("pnlFilePreview.Enabled")));
			this.pnlFilePreview.Font				= ((System.Drawing.Font)(resources.GetObject("pnlFilePreview.Font")));
			this.pnlFilePreview.ImeMode				= ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlFilePreview.ImeMode")));
			this.pnlFilePreview.Location			= ((System.Drawing.Point)(resources.GetObject("pnlFilePreview.Location")));
			this.pnlFilePreview.Name				= "pnlFilePreview";
			this.pnlFilePreview.RightToLeft			= ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlFilePreview.RightToLeft")));
			this.pnlFilePreview.Size				= ((System.Drawing.Size)(resources.GetObject("pnlFilePreview.Size")));
			this.pnlFilePreview.TabIndex			= ((int)(resources.GetObject("pnlFilePreview.TabIndex")));
			this.pnlFilePreview.Text					= resources.GetString("pnlFilePreview.Text");
			this.pnlFilePreview.Visible				= ((bool)(resources.GetObject("pnlFilePreview.Visible")));
			this.pnlFilePreview.Click				+= new System.EventHandler(this.pnl_Click);
			this.pnlFilePreview.MouseUp				+= new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			this.pnlFilePreview.Paint				+= new System.Windows.Forms.PaintEventHandler(this.pnlFilePreview_Paint);
			this.pnlFilePreview.MouseMove			+= new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlFilePreview.MouseDown			+= new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			// 
			// lblFilePreview
			// 
			this.lblFilePreview.AccessibleDescription = ((string)(resources.GetObject("lblFilePreview.AccessibleDescription")));
			this.lblFilePreview.AccessibleName		= ((string)(resources.GetObject("lblFilePreview.AccessibleName")));
			this.lblFilePreview.Anchor				= ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFilePreview.Anchor")));
			this.lblFilePreview.AutoSize			= ((bool)(resources.GetObject("lblFilePreview.AutoSize")));
			this.lblFilePreview.Dock				= ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFilePreview.Dock")));
			this.lblFilePreview.Enabled				= ((bool)(resources.GetObject("lblFilePreview.Enabled")));
			this.lblFilePreview.Font				= ((System.Drawing.Font)(resources.GetObject("lblFilePreview.Font")));
			this.lblFilePreview.Image				= ((System.Drawing.Image)(resources.GetObject("lblFilePreview.Image")));
			this.lblFilePreview.ImageAlign			= ((System.Drawing.ContentAlignment)(resources.GetObject("lblFilePreview.ImageAlign")));
			this.lblFilePreview.ImageIndex			= ((int)(resources.GetObject("lblFilePreview.ImageIndex")));
			this.lblFilePreview.ImeMode				= ((System.Windows.Forms.ImeMode)(resources.GetObject("lblFilePreview.ImeMode")));
			this.lblFilePreview.Location			= ((System.Drawing.Point)(resources.GetObject("lblFilePreview.Location")));
			this.lblFilePreview.Name				= "lblFilePreview";
			this.lblFilePreview.RightToLeft			= ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblFilePreview.RightToLeft")));
			this.lblFilePreview.Size				= ((System.Drawing.Size)(resources.GetObject("lblFilePreview.Size")));
			this.lblFilePreview.TabIndex			= ((int)(resources.GetObject("lblFilePreview.TabIndex")));
			this.lblFilePreview.Text				= resources.GetString("lblFilePreview.Text");
			this.lblFilePreview.TextAlign			= ((System.Drawing.ContentAlignment)(resources.GetObject("lblFilePreview.TextAlign")));
			this.lblFilePreview.Visible				= ((bool)(resources.GetObject("lblFilePreview.Visible")));
			// 
			// pnlRuler
			// 
			this.pnlRuler.AccessibleDescription		= ((string)(resources.GetObject("pnlRuler.AccessibleDescription")));
			this.pnlRuler.AccessibleName			= ((string)(resources.GetObject("pnlRuler.AccessibleName")));
			this.pnlRuler.Anchor					= ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlRuler.Anchor")));
			this.pnlRuler.AutoScroll				= ((bool)(resources.GetObject("pnlRuler.AutoScroll")));
			this.pnlRuler.AutoScrollMargin			= ((System.Drawing.Size)(resources.GetObject("pnlRuler.AutoScrollMargin")));
			this.pnlRuler.AutoScrollMinSize			= ((System.Drawing.Size)(resources.GetObject("pnlRuler.AutoScrollMinSize")));
			this.pnlRuler.BackgroundImage			= ((System.Drawing.Image)(resources.GetObject("pnlRuler.BackgroundImage")));
			this.pnlRuler.BorderColor				= System.Drawing.Color.Black;
			this.pnlRuler.Dock						= ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlRuler.Dock")));
			this.pnlRuler.Enabled					= ((bool)(resources.GetObject("pnlRuler.Enabled")));
			this.pnlRuler.Font						= ((System.Drawing.Font)(resources.GetObject("pnlRuler.Font")));
			this.pnlRuler.ImeMode					= ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlRuler.ImeMode")));
			this.pnlRuler.Location					= ((System.Drawing.Point)(resources.GetObject("pnlRuler.Location")));
			this.pnlRuler.Name						= "pnlRuler";
			this.pnlRuler.RightToLeft				= ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlRuler.RightToLeft")));
			this.pnlRuler.Size						= ((System.Drawing.Size)(resources.GetObject("pnlRuler.Size")));
			this.pnlRuler.TabIndex					= ((int)(resources.GetObject("pnlRuler.TabIndex")));
			this.pnlRuler.Text						= resources.GetString("pnlRuler.Text");
			this.pnlRuler.Visible					= ((bool)(resources.GetObject("pnlRuler.Visible")));
			this.pnlRuler.Click						+= new System.EventHandler(this.pnl_Click);
			this.pnlRuler.MouseUp					+= new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			this.pnlRuler.Paint						+= new System.Windows.Forms.PaintEventHandler(this.pnlRuler_Paint);
			this.pnlRuler.MouseMove					+= new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlRuler.MouseDown					+= new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			// 
			// pnlFixedFontHolder
			// 
			this.pnlFixedFontHolder.AccessibleDescription = ((string)(resources.GetObject("pnlFixedFontHolder.AccessibleDescription")));
			this.pnlFixedFontHolder.AccessibleName	= ((string)(resources.GetObject("pnlFixedFontHolder.AccessibleName")));
			this.pnlFixedFontHolder.Anchor			= ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlFixedFontHolder.Anchor")));
			this.pnlFixedFontHolder.AutoScroll		= ((bool)(resources.GetObject("pnlFixedFontHolder.AutoScroll")));
			this.pnlFixedFontHolder.AutoScrollMargin	= ((System.Drawing.Size)(resources.GetObject("pnlFixedFontHolder.AutoScrollMargin")));
			this.pnlFixedFontHolder.AutoScrollMinSize	= ((System.Drawing.Size)(resources.GetObject("pnlFixedFontHolder.AutoScrollMinSize")));
			this.pnlFixedFontHolder.BackgroundImage	= ((System.Drawing.Image)(resources.GetObject("pnlFixedFontHolder.BackgroundImage")));
			this.pnlFixedFontHolder.Dock			= ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlFixedFontHolder.Dock")));
			this.pnlFixedFontHolder.Enabled			= ((bool)(resources.GetObject("pnlFixedFontHolder.Enabled")));
			this.pnlFixedFontHolder.Font			= ((System.Drawing.Font)(resources.GetObject("pnlFixedFontHolder.Font")));
			this.pnlFixedFontHolder.ImeMode			= ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlFixedFontHolder.ImeMode")));
			this.pnlFixedFontHolder.Location		= ((System.Drawing.Point)(resources.GetObject("pnlFixedFontHolder.Location")));
			this.pnlFixedFontHolder.Name			= "pnlFixedFontHolder";
			this.pnlFixedFontHolder.RightToLeft		= ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlFixedFontHolder.RightToLeft")));
			this.pnlFixedFontHolder.Size			= ((System.Drawing.Size)(resources.GetObject("pnlFixedFontHolder.Size")));
			this.pnlFixedFontHolder.TabIndex		= ((int)(resources.GetObject("pnlFixedFontHolder.TabIndex")));
			this.pnlFixedFontHolder.Text			= resources.GetString("pnlFixedFontHolder.Text");
			this.pnlFixedFontHolder.Visible			= ((bool)(resources.GetObject("pnlFixedFontHolder.Visible")));
			// 
			// tmrMouse
			// 
			this.tmrMouse.Interval					= 500;
			this.tmrMouse.Tick						+= new System.EventHandler(this.tmrMouse_Tick);
			// 
			// tmrScroll
			// 
			this.tmrScroll.Tick						+= new System.EventHandler(this.tmrScroll_Tick);
			// 
			// ctlFilePreview
			// 
			this.AccessibleDescription			= ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName					= ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll						= ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin				= ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize				= ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage				= ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.pnlFixedFontHolder);
			this.Controls.Add(this.pnlRuler);
			this.Controls.Add(this.lblFilePreview);
			this.Controls.Add(this.vPreviewScrollBar);
			this.Controls.Add(this.hPreviewScrollBar);
			this.Controls.Add(this.pnlFilePreview);
			this.Enabled						= ((bool)(resources.GetObject("$this.Enabled")));
			this.Font							= ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode						= ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location						= ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name							= "ctlFilePreview";
			this.RightToLeft					= ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size							= ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Resize							+= new System.EventHandler(this.ctlFilePreview_Resize);
			this.Load							+= new System.EventHandler(this.ctlFilePreview_Load);
			this.Enter							+= new System.EventHandler(this.ctlFilePreview_Enter);
			this.Leave							+= new System.EventHandler(this.ctlFilePreview_Leave);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The range is in pixels: line height times line count (table mode adds one for the header
		/// row), minus the visible height. Maximum is the excess + LargeChange - 1, because the
		/// largest reachable Value is Maximum - LargeChange + 1. Example: 16-pixel lines, 100 lines
		/// and 400 visible pixels give excess 1200, LargeChange 400, Maximum 1599 and a top Value
		/// of 1200. With no excess every value is zero and the bar is disabled; Value restarts at 0
		/// each call.
		/// </summary>
		private void SetFilePreviewVerticalScroll()
		{
			using (GdiHdc hdc = new GdiHdc(pnlFilePreview))
			{
				int			nMax;
				GdiHandle	hFont							= new GdiHandle(
																hdc.Hdc,
																pnlFilePreview.Font.ToHfont()
															);

				try
				{
					nMax									= LineHeight(hdc.Hdc) * (IsFile ? FilePreview.Count : Rows + 1);
					if ((nMax = Math.Max(0, nMax - (pnlFilePreview.ClientRectangle.Height - ciPanelBorderWidth))) > 0)
					{
						vPreviewScrollBar.LargeChange		= vPreviewScrollBar.Maximum = Math.Min(nMax, pnlFilePreview.ClientRectangle.Height - ciPanelBorderWidth);
						vPreviewScrollBar.Value				= vPreviewScrollBar.Minimum = 0;
						vPreviewScrollBar.Maximum			= nMax + vPreviewScrollBar.LargeChange - 1;
					}
					else
						vPreviewScrollBar.LargeChange		= vPreviewScrollBar.Value = vPreviewScrollBar.Minimum = vPreviewScrollBar.Maximum = 0;
					vPreviewScrollBar.Enabled				= nMax > 0;
				}
				finally
				{
					if (hFont != null)
						hFont.Dispose();
				}
			}
		}

		/// <summary>
		/// Same scheme horizontally: content width is the line-number column plus the sum of column
		/// widths. Those are the cached whole-file widths with the ruler, otherwise the widths of
		/// the rows on screen. Unlike the vertical bar, the previous Value is kept, clamped to the
		/// new excess, so re-measuring during vertical scrolling does not jump the view.
		/// </summary>
		private void SetFilePreviewHorizontalScroll()
		{
			using (GdiHdc hdc = new GdiHdc(pnlFilePreview))
			{
				int			nLineCountWidth;
				int			nMax							= 0;
				ArrayList	wa;
				int			i;
				int			nMaxWidth;
				int			nValue;
				GdiHandle	hFont							= new GdiHandle(
																hdc.Hdc,
																pnlFilePreview.Font.ToHfont()
															);

				try
				{
					LineCountWidth(hdc.Hdc, out nLineCountWidth);
					if (FileStatusOk)
					{
						wa									= IsRulerVisible && null != _aFixedTextWidth ? _aFixedTextWidth : ColumnWidths(hdc.Hdc, false);
						for (i = 0;i < wa.Count;i++)
							nMax							+= (int)wa[i];
					}
					nMaxWidth								= nLineCountWidth + nMax;
					if ((nMax = Math.Max(0, nMaxWidth - (pnlFilePreview.ClientRectangle.Width))) > 0)
					{
						nValue								= hPreviewScrollBar.Value;
						// The page size leaves out the line-number column and one border pixel,
						// since that strip never scrolls.
						hPreviewScrollBar.LargeChange		= hPreviewScrollBar.Maximum = Math.Min(nMax, pnlFilePreview.ClientRectangle.Width - nLineCountWidth - 1);
						hPreviewScrollBar.Value				= hPreviewScrollBar.Minimum = 0;
						hPreviewScrollBar.Maximum			= nMax + hPreviewScrollBar.LargeChange - 1;
						hPreviewScrollBar.Value				= Math.Min(nValue, nMax);
					}
					else
						hPreviewScrollBar.LargeChange		= hPreviewScrollBar.Value = hPreviewScrollBar.Minimum = hPreviewScrollBar.Maximum = 0;
					hPreviewScrollBar.Enabled				= nMax > 0;
				}
				finally
				{
					if (hFont != null)
						hFont.Dispose();
				}
			}
		}

		/// <summary>
		/// Row pitch used by every vertical calculation: the height of a measured digit plus one
		/// grid line and padding above and below, e.g. a 13-pixel digit gives 16.
		/// </summary>
		private int LineHeight(IntPtr hdc)
		{
			using (BSTRWrapper wrapper						= new BSTRWrapper("1"))
			{
				SIZE			size;

				Gdi32.GetTextExtentPoint32W(hdc, wrapper.StringPtr, 1, out size);
				return size.cy + ciCellBorderWidth + ciPaddingWidth * 2;
			}
		}

		private int LineCountWidth(IntPtr hdc, out int nLineCountWidth)
		{
			SIZE				size;
			int					nLineHeight;
			int					nFirstLine;
			int					i;

			nLineHeight							= LineHeight(hdc);
			nFirstLine							= (vPreviewScrollBar.Value / nLineHeight) + 1;
			using (BSTRWrapper wrapper			= new BSTRWrapper((0).ToString()))
				Gdi32.GetTextExtentPoint32W(hdc, wrapper.StringPtr, (0).ToString().Length, out size);
			nLineCountWidth						= size.cx + ciPanelBorderWidth + ciCellBorderWidth + ciPaddingWidth * 2;
			// Measures up to the line reaching the bottom edge, capped at the line or row count,
			// so the column widens only when wider numbers scroll into view.
			for (i = nFirstLine;i <= Math.Min((vPreviewScrollBar.Value + pnlFilePreview.ClientRectangle.Height - ciPanelBorderWidth * 2 - (IsFile ? 0 : nLineHeight)) / nLineHeight + 1, IsFile ? FilePreview.Count : Rows);i++)
				using (BSTRWrapper wrapper		= new BSTRWrapper(i.ToString()))
				{
					Gdi32.GetTextExtentPoint32W(hdc, wrapper.StringPtr, i.ToString().Length, out size);
					nLineCountWidth					= Math.Max(nLineCountWidth, size.cx + ciPanelBorderWidth + ciCellBorderWidth + ciPaddingWidth * 2);
				}
			return nFirstLine;
		}

		/// <summary>
		/// Measures pixel widths. Table modes give one entry per column, seeded with the header
		/// text width and widened by each measured cell; hidden columns stay 0 and the last column
		/// drops its right grid line. File mode gives one entry, the widest line, and resets and
		/// recomputes _nFixedTextMax and _nFixedTextMaxLine as a side effect. bAllLines measures
		/// every line; otherwise only the rows from j to jEnd, the ones on screen.
		/// </summary>
		private ArrayList ColumnWidths(IntPtr hdc, bool bAllLines)
		{
			ArrayList		wa							= new ArrayList();
			int				nLineHeight					= LineHeight(hdc);
			int				j							= vPreviewScrollBar.Value / nLineHeight + 1;
			int				jEnd						= (vPreviewScrollBar.Value + pnlFilePreview.ClientRectangle.Height - ciPanelBorderWidth * 2 - (IsFile ? 0 : nLineHeight)) / nLineHeight + 1;
			int				i;
			SIZE			size;
			string			text;
			GdiHandle		hFont;

			if (!IsFile)
				for (i = 0;i < Cols;i++)
				{
					text						= string.Empty;
					if (IsCallbackTable)
					{
						if (TableColumnSetup != null)
						{
							bool	bIsRightAligned;

							TableColumnSetup(i, out bIsRightAligned, out text);
						}
					}
					else
						text					= Data.Columns[i].ColumnName;
					if (!HiddenColumn(i))
						using (BSTRWrapper wrapper	= new BSTRWrapper(text))
						{
							Gdi32.GetTextExtentPoint32W(hdc, wrapper.StringPtr, text.Length, out size);
							wa.Add(size.cx + ciPaddingWidth * 2 + ciCellBorderWidth - (i == Cols - 1 ? ciCellBorderWidth : 0));
						}
					else
						wa.Add(0);
				}
			else
			{
				_nFixedTextMax				= 0;
				_nFixedTextMaxLine			= -1;
				wa.Add(0);
			}
			for (j = bAllLines ? 1 : j;j <= Math.Min(bAllLines ? IsFile ? FilePreview.Count : Rows : jEnd, IsFile ? FilePreview.Count : Rows);j++)
			{
				text						= string.Empty;
				if (IsFile)
				{
					text					= (string)FilePreview[j - 1];
					// With the ruler shown, lines are drawn in pnlFixedFontHolder's font, so they
					// are measured in it too; ruler arithmetic treats each character as one
					// FixedFontSymbolMetrics width.
					hFont					= ShowRuler ? new GdiHandle(hdc, pnlFixedFontHolder.Font.ToHfont()) : null;
					try
					{
						using (BSTRWrapper wrapper	= new BSTRWrapper(text))
							Gdi32.GetTextExtentPoint32W(hdc, wrapper.StringPtr, text.Length, out size);
					}
					finally
					{
						if (hFont != null)
							hFont.Dispose();
					}
					wa[0]					= Math.Max((int)wa[0], size.cx + ciPaddingWidth * 2);
					// This counts characters, not pixels, and feeds MaxTextChars; on a tie the
					// earlier line is kept.
					if (text.Length > _nFixedTextMax)
					{
						_nFixedTextMax		= text.Length;
						_nFixedTextMaxLine	= j - 1;
					}
				}
				else
					for (i = 0;i < Cols;i++)
					{
						if (IsCallbackTable)
						{
							if (TableCellText != null)
							{
								bool	bExists;

								TableCellText(j - 1, i, out bExists, out text);
								if (!bExists)
									text			= string.Empty;
							}
						}
						else
							text			= Convert.IsDBNull(Data.Rows[j - 1][i]) ? string.Empty : Data.Rows[j - 1][i].ToString();
						if (!HiddenColumn(i))
							using (BSTRWrapper wrapper	= new BSTRWrapper(text))
							{
								Gdi32.GetTextExtentPoint32W(hdc, wrapper.StringPtr, text.Length, out size);
								wa[i]				= Math.Max(
															(int)wa[i],
															size.cx
															+ ciPaddingWidth * 2
															+ ciCellBorderWidth - (i == Cols - 1 ? ciCellBorderWidth : 0)
														);
							}
					}
			}
			return wa;
		}

		/// <summary>
		/// Measures one digit in pnlFixedFontHolder's font and outputs its height, then its width.
		/// Every ruler and break x-coordinate is a character index times this width, offset from
		/// the text origin.
		/// </summary>
		private void FixedFontSymbolMetrics(IntPtr hdc, out int height, out int width)
		{
			GdiHandle	hFont							= new GdiHandle(
															hdc,
															pnlFixedFontHolder.Font.ToHfont()
														);
			SIZE		size;

			try
			{
				using (BSTRWrapper wrapper				= new BSTRWrapper("1"))
					Gdi32.GetTextExtentPoint32W(hdc, wrapper.StringPtr, 1, out size);
			}
			finally
			{
				if (hFont != null)
					hFont.Dispose();
			}
			height									= size.cy;
			width									= size.cx;
		}

		private void SetFilePreviewScrollBars()
		{
			SetFilePreviewVerticalScroll();
			SetFilePreviewHorizontalScroll();
		}

		/// <summary>
		/// Fills a strip one brush wide from (x1,y1) towards (x2,y2) using an embedded bitmap as a
		/// pattern brush. When x1 equals x2 the strip is vertical and as wide as the bitmap;
		/// otherwise it is horizontal and as tall. Used for the marker of a break being dragged.
		/// </summary>
		private void PaintPatternLine(IntPtr hdc, string pattern, int x1, int y1, int x2, int y2)
		{
			using (Bitmap	bitmap						= new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(pattern)))
			{
				int			nBrushSize					= x1 == x2 ? bitmap.Size.Width : bitmap.Size.Height;
				IntPtr		hBitmap						= bitmap.GetHbitmap();
				IntPtr		hBrush						= Win32.Gdi32.CreatePatternBrush(hBitmap);
				RECT		rect						= new RECT(
															x1,
															y1,
															x2 + (x1 == x2 ? nBrushSize : 0),
															y2 + (y1 == y2 ? nBrushSize : 0)
														);

				Gdi32.FillRect(hdc, ref rect, hBrush);
				Gdi32.DeleteObject(hBrush);
				Gdi32.DeleteObject(hBitmap);
			}
		}

		/// <summary>
		/// While the ruler is visible these keys edit breaks and are consumed by returning true.
		/// Enter cycles focus, Insert adds, Delete removes, Escape clears focus, and Space or
		/// Backspace move the focused break one character right or left. Other keys, and all keys
		/// without the ruler, go to the base handling.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (IsRulerVisible)
				switch (keyData)
				{
					case Keys.Enter:
					{
						int		pos					= _currentFocus;
						int		i;

						// Cycling needs at least two breaks, or a single one not yet focused.
						// Example: breaks 5, 12, 30 with focus on 30 wrap to 5; with no focus, it
						// starts at 5.
						if (_rulerPositions.Count > 1 || _rulerPositions.Count == 1 && _currentFocus < 0)
						{
							if (_currentFocus < 0)
								_currentFocus		= (int)_rulerPositions[0];
							else
							{
								i					= _rulerPositions.IndexOf(_currentFocus);
								_currentFocus		= (int)_rulerPositions[i == _rulerPositions.Count - 1 ? 0 : i+1];
							}
							if (pos >= 0)
								InvalidatePanels(pos);
							InvalidatePanels(_currentFocus);
							EnsurePositionVisible(_currentFocus);
						}
						return true;
					}
					case Keys.Insert:
					{
						// Starts from the focused break, or else from the first boundary fully
						// visible at the left edge (never below 1), and takes the nearest free
						// position, looking rightward first.
						int		pos					= FindUnoccupiedPosition(_currentFocus >= 0 ? _currentFocus : Math.Max(1, EdgePosition(-1)));

						if (pos >= 0)
						{
							AddPosition(pos);
							EnsurePositionVisible(pos);
						}
						else if (ColumnBreakAddError != null)
							ColumnBreakAddError();
						return true;
					}
					case Keys.Delete:
					{
						if (_currentFocus >= 0)
						{
							// RemovePosition moves focus to a neighbour, or sets it to -1 when no
							// break remains, hence the second check.
							RemovePosition(_currentFocus);
							if (_currentFocus >= 0)
								EnsurePositionVisible(_currentFocus);
						}
						else if (ColumnBreakRemoveError != null)
							ColumnBreakRemoveError();
						return true;
					}
					case Keys.Escape:
					{
						int		pos					= _currentFocus;

						if (_currentFocus >= 0)
						{
							_currentFocus			= -1;
							InvalidatePanels(pos);
							EnsurePositionVisible(pos);
						}
						return true;
					}
					case Keys.Space:
					{
						// Right moves stop at MaxTextChars - 1, the bound dragging uses too;
						// moving onto an occupied position merges the two breaks, as MovePosition
						// does.
						if (_currentFocus >= 0 && _currentFocus < MaxTextChars - 1)
						{
							MovePosition(_currentFocus, _currentFocus + 1);
							EnsurePositionVisible(_currentFocus);
						}
						return true;
					}
					case Keys.Back:
					{
						// Left moves stop at 1; position 0 is never a break target.
						if (_currentFocus > 1)
						{
							MovePosition(_currentFocus, _currentFocus - 1);
							EnsurePositionVisible(_currentFocus);
						}
						return true;
					}
				}
			return base.ProcessDialogKey (keyData);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			// _bInFocus is set only while the ruler is visible, so only then is the rectangle
			// drawn around the whole control.
			if (_bInFocus)
				ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
		}

		/// <summary>
		/// Paints the preview with raw GDI. In error state it draws the message on the panel
		/// background. Otherwise it draws the table header row if any, then each visible row's
		/// number and content, with field overlays and break lines in file mode, then fills the
		/// area below and draws the border. Pens are created and deleted per paint, and the DC's
		/// original text and background colours are restored at the end.
		/// </summary>
		private void pnlFilePreview_Paint(object sender, PaintEventArgs e)
		{
			using (GdiHdc hdc								= new GdiHdc(e.Graphics))
			{
				GdiHandle		hFontPanel					= new GdiHandle(
																	hdc.Hdc,
																	pnlFilePreview.Font.ToHfont()
																);

				try
				{
					uint			colorNative					= Gdi32.GetTextColor(hdc.Hdc);
					uint			bkgrNative					= Gdi32.GetBkColor(hdc.Hdc);
					IntPtr			hPenRuler					= Gdi32.CreatePen(0, 1, (uint)ColorTranslator.ToWin32(clrHeaderCellBorder));
					IntPtr			hPenText					= Gdi32.CreatePen(0, 1, (uint)ColorTranslator.ToWin32(clrCellBorder));
					IntPtr			hPenScale					= Gdi32.CreatePen(0, 1, (uint)ColorTranslator.ToWin32(pnlFilePreview.ForeColor));
					IntPtr			hPenScaleHighlighted		= Gdi32.CreatePen(0, 1, (uint)ColorTranslator.ToWin32(clrColumnBreakHighlighted));
					IntPtr			hPenSave					= Gdi32.SelectObject(hdc.Hdc, hPenRuler);

					if (!FileStatusOk)
					{
						RECT		rect						= RECT.FromRectangle(pnlFilePreview.ClientRectangle);
						
						Gdi32.SetBkColor(
							hdc.Hdc,
							(uint)ColorTranslator.ToWin32(
									pnlFilePreview.BackColor
								)
							);
						Gdi32.SetTextColor(
							hdc.Hdc,
							(uint)ColorTranslator.ToWin32(
									pnlFilePreview.ForeColor
								)
							);
						FillRectangle(hdc.Hdc, rect, pnlFilePreview.BackColor);
						using (BSTRWrapper wrapper				= new BSTRWrapper(_errorText))
						{
							uint	mode							=(uint)(
																			GdiTextFormatFlagsMapping.System.DT_LEFT
																		|	GdiTextFormatFlagsMapping.System.DT_VCENTER
																		|	GdiTextFormatFlagsMapping.System.DT_SINGLELINE
																	);

							Win32.User32.DrawTextW(hdc.Hdc, wrapper.StringPtr, _errorText.Length, ref rect, mode);
						}
					}
					else
					{
						int			nLineCountWidth;
						// The cached whole-file widths apply only when the ruler shows and SetPanels
						// has measured them; otherwise widths come from the rows on screen, so table
						// columns can widen or narrow while scrolling.
						ArrayList	columnWidthArray				= IsRulerVisible && null != _aFixedTextWidth ? _aFixedTextWidth : ColumnWidths(hdc.Hdc, false);
						int			nHeight							= LineHeight(hdc.Hdc);
						// y is the top of the first visible row, below the fixed header row in
						// table mode and shifted up by the part already scrolled past. Example:
						// height 16 and Value 40 in file mode give y = -8.
						int			y								= (IsFile ? 0 : nHeight) - vPreviewScrollBar.Value % nHeight;
						int			nFirstLine;
						RECT		rcLine;

						nFirstLine									= LineCountWidth(hdc.Hdc, out nLineCountWidth);
						// The header row does not scroll vertically. It is clipped to the right of
						// the line-number column so horizontally scrolled headers do not paint
						// over that column.
						if (!IsFile)
						{
							Gdi32.SelectObject(hdc.Hdc, hPenRuler);
							FillRectangle(
								hdc.Hdc,
								new RECT(0, 0, nLineCountWidth, nHeight),
								pnlFilePreview.BackColor
							);
							Gdi32.MoveToEx(hdc.Hdc, nLineCountWidth - ciCellBorderWidth, 0, IntPtr.Zero);
							Gdi32.LineTo(hdc.Hdc, nLineCountWidth - ciCellBorderWidth, nHeight);
							Gdi32.IntersectClipRect(
								hdc.Hdc,
								nLineCountWidth - ciCellBorderWidth + 1,
								0,
								pnlFilePreview.ClientRectangle.Right,
								pnlFilePreview.ClientRectangle.Bottom
							);
							rcLine									= new RECT(
																		nLineCountWidth - hPreviewScrollBar.Value,
																		0,
																		nLineCountWidth - hPreviewScrollBar.Value,
																		nHeight
																	);
							FillRectangle(
								hdc.Hdc, 
								new RECT(0, 0, rcLine.Left, nHeight),
								pnlFilePreview.BackColor
							);
							Gdi32.SetBkColor(hdc.Hdc, (uint)ColorTranslator.ToWin32(pnlFilePreview.BackColor));
							for (int j = 0;j < Cols;j++)
							{
								bool			bAligned		= false;
								string			text			= string.Empty;

								if (IsCallbackTable)
								{
									if (TableColumnSetup != null)
										TableColumnSetup(j, out bAligned, out text);
								}
								else
									text						= _datatable.Columns[j].ColumnName;

								// Each cell rectangle grows right by its column width and is
								// filled and drawn; then its left edge catches up, so cells lie
								// end to end from the scrolled origin.
								rcLine.Right					+= (int)columnWidthArray[j];
								FillRectangle(
									hdc.Hdc,
									rcLine,
									j == SelectedField && !ExcludedColumns.Contains(j)
										?	clrHighlightedBkgr
										:	pnlFilePreview.BackColor
								);
								Gdi32.SetTextColor(
									hdc.Hdc,
									(uint)ColorTranslator.ToWin32(
											ExcludedColumns.Contains(j)
												?	clrExcludedText
												:	j == SelectedField
													?	clrHighlightedText
													:	pnlFilePreview.ForeColor
										)
									);
								using (BSTRWrapper wrapper		= new BSTRWrapper(text))
								{
									uint						mode;
									RECT						rcText = RECT.FromRectangle(new Rectangle(rcLine.Left, rcLine.Top, rcLine.Right - rcLine.Left - ciCellBorderWidth, rcLine.Bottom - rcLine.Top));

									mode						= (uint)(
																		GdiTextFormatFlagsMapping.System.DT_LEFT
																	|	GdiTextFormatFlagsMapping.System.DT_VCENTER
																	|	GdiTextFormatFlagsMapping.System.DT_SINGLELINE
																);

									Win32.User32.DrawTextW(
										hdc.Hdc,
										wrapper.StringPtr,
										text.Length,
										ref rcText,
										mode
									);
								}
								if (j != Cols - 1)
								{
									Gdi32.MoveToEx(hdc.Hdc, rcLine.Right - ciCellBorderWidth, 0, IntPtr.Zero);
									Gdi32.LineTo(hdc.Hdc, rcLine.Right - ciCellBorderWidth, nHeight);
								}
								rcLine.Left						+= (int)columnWidthArray[j];
							}
							// Space right of the last column is filled with the uncovered colour
							// for the full panel height.
							if (rcLine.Left < pnlFilePreview.ClientRectangle.Right)
								FillRectangle(hdc.Hdc, new RECT(rcLine.Left, 0, pnlFilePreview.ClientRectangle.Right, pnlFilePreview.ClientRectangle.Bottom), clrUncoveredBkgr);
							Gdi32.SelectClipRgn(hdc.Hdc, IntPtr.Zero);
						}

						// Rows start at the first visible line number from LineCountWidth and stop
						// past the last line or near the bottom edge.
						for (int	j	= nFirstLine;
									j <= (IsFile ? FilePreview.Count : Rows) && y <= pnlFilePreview.ClientRectangle.Height - 2;
									y	+= nHeight,
									j++
							)
						{
							// Each row clips off the header row in table mode, draws its number
							// right-aligned and its grid lines, then clips again to exclude the
							// line-number column before drawing the content.
							Gdi32.IntersectClipRect(
								hdc.Hdc,
								0,
								IsFile ? 0 : nHeight,
								pnlFilePreview.ClientRectangle.Right,
								pnlFilePreview.ClientRectangle.Bottom
							);
							string text						= j.ToString();
							rcLine							= RECT.FromRectangle(new Rectangle(0 + ciCellBorderWidth, y, nLineCountWidth - ciCellBorderWidth, nHeight - ciCellBorderWidth));

							Gdi32.SetBkColor(hdc.Hdc, (uint)ColorTranslator.ToWin32(pnlFilePreview.BackColor));
							Gdi32.SetTextColor(hdc.Hdc, (uint)ColorTranslator.ToWin32(pnlFilePreview.ForeColor));
							FillRectangle(hdc.Hdc, new RECT(0, y, nLineCountWidth, y + nHeight), pnlFilePreview.BackColor);
							using (BSTRWrapper wrapper		= new BSTRWrapper(text))
							{
								uint						mode;

								mode						= (uint)(
																	GdiTextFormatFlagsMapping.System.DT_RIGHT
																	| GdiTextFormatFlagsMapping.System.DT_VCENTER
																	| GdiTextFormatFlagsMapping.System.DT_SINGLELINE
																);

								Win32.User32.DrawTextW(
									hdc.Hdc,
									wrapper.StringPtr,
									text.Length,
									ref rcLine,
									mode
								);
							}

							Gdi32.SelectObject(hdc.Hdc, hPenRuler);
							if (!IsFile)
							{
								Gdi32.MoveToEx(hdc.Hdc, 0, nHeight, IntPtr.Zero);
								Gdi32.LineTo(hdc.Hdc, nLineCountWidth - ciCellBorderWidth, nHeight);
							}
							Gdi32.MoveToEx(hdc.Hdc, 0, y, IntPtr.Zero);
							Gdi32.LineTo(hdc.Hdc, nLineCountWidth, y);
							Gdi32.MoveToEx(hdc.Hdc, nLineCountWidth - ciCellBorderWidth, y, IntPtr.Zero);
							Gdi32.LineTo(hdc.Hdc, nLineCountWidth - ciCellBorderWidth, y + nHeight);
							Gdi32.IntersectClipRect(
								hdc.Hdc,
								nLineCountWidth - ciCellBorderWidth + 1, IsFile ? 0 : nHeight,
								pnlFilePreview.ClientRectangle.Right,
								pnlFilePreview.ClientRectangle.Bottom
							);
							string					strRow		= string.Empty;

							if (IsFile)
							{
								GdiHandle			hFont;

								rcLine						= new RECT(
																nLineCountWidth + ciCellBorderWidth - hPreviewScrollBar.Value,
																y,
																pnlFilePreview.ClientRectangle.Right,
																y + nHeight - ciCellBorderWidth
															);
								// The line right after the skipped ones gets the header background
								// when UseHeader is set; skipped lines use the excluded text
								// colour.
								FillRectangle(hdc.Hdc, new RECT(rcLine.Left - ciCellBorderWidth, rcLine.Top, rcLine.Right, rcLine.Bottom + ciCellBorderWidth), j == SkipLines + 1 && UseHeader ? clrHeaderLineBkgr : clrTextBkgr);
								strRow						= FilePreview[j-1].ToString();
								hFont						= ShowRuler
																? new GdiHandle(hdc.Hdc, pnlFixedFontHolder.Font.ToHfont())
																: null;
								try
								{
									Win32.Gdi32.SetTextColor(
										hdc.Hdc,
										(uint)ColorTranslator.ToWin32(
											j<=SkipLines ? clrExcludedText : pnlFilePreview.ForeColor
											)
										);
									using (BSTRWrapper wrapper	= new BSTRWrapper(strRow))
									{
										uint				mode;

										// DT_NOCLIP lets long lines run past rcLine, whose left
										// edge the scroll moved; the clip region still stops them
										// at the line-number column.
										mode				= (uint)(
																	GdiTextFormatFlagsMapping.System.DT_LEFT
																	| GdiTextFormatFlagsMapping.System.DT_VCENTER
																	| GdiTextFormatFlagsMapping.System.DT_SINGLELINE
																	| GdiTextFormatFlagsMapping.System.DT_NOCLIP
																);

										Win32.User32.DrawTextW(
											hdc.Hdc,
											wrapper.StringPtr,
											strRow.Length,
											ref rcLine,
											mode
										);
									}
								}
								finally
								{
									if (hFont != null)
										hFont.Dispose();
								}
								// The overlays repaint parts of the line already drawn: excluded
								// fields first in the excluded colour, then the selected field in
								// highlight colours, unless it is excluded.
								if (j > SkipLines)
								{
									if (ExcludedColumns.Count > 0)
									{
										Gdi32.SetTextColor(hdc.Hdc, (uint)ColorTranslator.ToWin32(clrExcludedText));
										for (int	q	= 0;q < ExcludedColumns.Count;q++)
											OutputField(hdc.Hdc, rcLine, j, (int)ExcludedColumns[q]);
									}
									if (SelectedField >= 0 && !ExcludedColumns.Contains(SelectedField))
									{
										Gdi32.SetBkColor(hdc.Hdc, (uint)ColorTranslator.ToWin32(clrHighlightedBkgr));
										Gdi32.SetTextColor(hdc.Hdc, (uint)ColorTranslator.ToWin32(clrHighlightedText));
										OutputField(hdc.Hdc, rcLine, j, SelectedField);
									}
								}
							}
							else
							{
								rcLine						= new RECT(
																nLineCountWidth - hPreviewScrollBar.Value,
																y,
																nLineCountWidth - hPreviewScrollBar.Value,
																y + nHeight
															);
								for (int q = 0;q < Cols;q++)
								{
									bool				bNumeric	= false;

									if (IsCallbackTable)
									{
										if (TableColumnSetup != null)
										{
											string	s;
											TableColumnSetup(q, out bNumeric, out s);
										}
										if (TableCellText != null)
										{
											bool	bExists;
											TableCellText(j-1, q, out bExists, out strRow);
											if (!bExists)
												strRow			= string.Empty;
										}
									}
									else
									{
										// DataTable columns right-align when numeric or date/time;
										// callback columns use the flag from TableColumnSetup.
										bNumeric				= GlobalDataFunctions.IsDataColumnNumeric(Data.Columns[q])
																||	GlobalDataFunctions.IsDataColumnDateTime(Data.Columns[q]);
										strRow					= Convert.IsDBNull(Data.Rows[j-1][q]) ? string.Empty : Data.Rows[j-1][q].ToString();
									}
									rcLine.Right				+= (int)columnWidthArray[q];
									FillRectangle(
										hdc.Hdc,
										rcLine,
										q == SelectedField && !ExcludedColumns.Contains(q)
											? clrHighlightedBkgr
											: clrTextBkgr
									);
									RECT			rcText		= new RECT(
																	rcLine.Left + 1,
																	rcLine.Top,
																	rcLine.Right - 1,
																	rcLine.Bottom
																);

									Win32.Gdi32.SetTextColor(
										hdc.Hdc,
										(uint)ColorTranslator.ToWin32(
												ExcludedColumns.Contains(q)
													? clrExcludedText
													: q == SelectedField
														? clrHighlightedText
														: pnlFilePreview.ForeColor
										)
									);
									using (BSTRWrapper wrapper	= new BSTRWrapper(strRow))
									{
										uint					mode;

										mode					= (uint)(
																	(bNumeric
																		? GdiTextFormatFlagsMapping.System.DT_RIGHT
																		: GdiTextFormatFlagsMapping.System.DT_LEFT)
																	| GdiTextFormatFlagsMapping.System.DT_VCENTER
																	| GdiTextFormatFlagsMapping.System.DT_SINGLELINE
																);

										Win32.User32.DrawTextW(
											hdc.Hdc,
											wrapper.StringPtr,
											strRow.Length,
											ref rcText,
											mode
										);
									}
									// Cell grid lines use the lighter pen; the line under the
									// header row is redrawn with the darker pen across each
									// column.
									Gdi32.SelectObject(hdc.Hdc, hPenText);
									Gdi32.MoveToEx(hdc.Hdc, rcLine.Left, y, IntPtr.Zero);
									Gdi32.LineTo(hdc.Hdc, rcLine.Right, y);
									if (q != Cols-1)
									{
										Gdi32.MoveToEx(hdc.Hdc, rcLine.Right - ciCellBorderWidth, y, IntPtr.Zero);
										Gdi32.LineTo(hdc.Hdc, rcLine.Right - ciCellBorderWidth, y + nHeight);
									}
									Gdi32.SelectObject(hdc.Hdc, hPenRuler);
									Gdi32.MoveToEx(hdc.Hdc, rcLine.Left, nHeight, IntPtr.Zero);
									Gdi32.LineTo(hdc.Hdc, rcLine.Right, nHeight);
									rcLine.Left						+= (int)columnWidthArray[q];
								}
							}
							Gdi32.SelectClipRgn(hdc.Hdc, IntPtr.Zero);
						}
						// Break lines over the text run from the top border down to the bottom of
						// the last drawn row; the focused break gets the highlight pen only while
						// the control has focus.
						if (IsRulerVisible && IsFile)
						{
							int yFixed;
							int xFixed;

							FixedFontSymbolMetrics(hdc.Hdc, out yFixed, out xFixed);
							Gdi32.IntersectClipRect(
								hdc.Hdc,
								nLineCountWidth - ciCellBorderWidth + 1, 0,
								pnlFilePreview.ClientRectangle.Right,
								y
							);
							for (int i = 0;i < _rulerPositions.Count;i++)
							{
								int		n					= (int)_rulerPositions[i];
								// Character n sits n character widths from the text origin, which
								// is one border pixel right of the line-number column, shifted
								// left by the scroll. Example: width 8, number column 30, scroll
								// 16 and n 5 give 5*8+31-16 = 55.
								int		xPosition			= n * xFixed + (nLineCountWidth + ciCellBorderWidth - hPreviewScrollBar.Value);

								// Breaks scrolled under the number column or past the right edge
								// are skipped.
								if (xPosition >= nLineCountWidth && xPosition < pnlFilePreview.ClientRectangle.Right)
								{
									Gdi32.SelectObject(hdc.Hdc, _bInFocus && n == _currentFocus ? hPenScaleHighlighted : hPenScale);
									Gdi32.MoveToEx(hdc.Hdc, xPosition, ciPanelBorderWidth, IntPtr.Zero);
									Gdi32.LineTo(hdc.Hdc, xPosition, y);
								}
							}
							if (_currentPosition >= 0)
							{
								int xPosition = _currentPosition*xFixed + (nLineCountWidth + ciCellBorderWidth - hPreviewScrollBar.Value);

								PaintPatternLine(hdc.Hdc, "GALVETIX.Common.GUI.Images.focus.bmp", xPosition, 0, xPosition, y);
							}
							Gdi32.SelectClipRgn(hdc.Hdc, IntPtr.Zero);
						}
						// y now lies just below the last drawn row; the rest of the panel is
						// filled with the uncovered colour.
						FillRectangle(
							hdc.Hdc,
							new RECT(
								0,
								y,
								pnlFilePreview.ClientRectangle.Right,
								pnlFilePreview.ClientRectangle.Bottom
							),
							clrUncoveredBkgr
						);
					}
					// The border is drawn with the DC's original pen, restored here.
					Gdi32.SelectObject(hdc.Hdc, hPenSave);
					{
						POINT[]		border						= new POINT[]
																{
																	new POINT(0, 0),
																	new POINT(pnlFilePreview.ClientRectangle.Width - 1, 0),
																	new POINT(pnlFilePreview.ClientRectangle.Width - 1, pnlFilePreview.ClientRectangle.Height - 1),
																	new POINT(0, pnlFilePreview.ClientRectangle.Height - 1),
																	new POINT(0, 0)
																};

						Gdi32.Polyline(hdc.Hdc, border, border.Length);
					}
					Gdi32.DeleteObject(hPenScale);
					Gdi32.DeleteObject(hPenScaleHighlighted);
					Gdi32.DeleteObject(hPenText);
					Gdi32.DeleteObject(hPenRuler);
					Gdi32.SetBkColor(hdc.Hdc, bkgrNative);
					Gdi32.SetTextColor(hdc.Hdc, colorNative);
				}
				finally
				{
					if (hFontPanel != null)
						hFontPanel.Dispose();
				}
			}
		}

		/// <summary>
		/// Draws the character ruler from the same text origin formula as the preview: tick marks
		/// with a number every ten characters, then the break arrows, then the drag marker. The
		/// line-number width and fixed-font metrics are measured on this panel's DC.
		/// </summary>
		private void pnlRuler_Paint(object sender, PaintEventArgs e)
		{
			using (GdiHdc hdc						= new GdiHdc(e.Graphics))
			{
				uint		colorNative				= Win32.Gdi32.GetTextColor(hdc.Hdc);
				IntPtr		hPenScale				= Gdi32.CreatePen(0, 1, (uint)ColorTranslator.ToWin32(pnlRuler.ForeColor));
				IntPtr		hBrushScale				= Gdi32.CreateSolidBrush((uint)ColorTranslator.ToWin32(pnlRuler.ForeColor));
				IntPtr		hBrushScaleHighlighted	= Gdi32.CreateSolidBrush((uint)ColorTranslator.ToWin32(clrColumnBreakHighlighted));
				IntPtr		hPenText				= Gdi32.CreatePen(0, 1, (uint)ColorTranslator.ToWin32(pnlFilePreview.ForeColor));
				IntPtr		hPenScaleHighlighted	= Gdi32.CreatePen(0, 1, (uint)ColorTranslator.ToWin32(clrColumnBreakHighlighted));
				IntPtr		hPenSave				= Gdi32.SelectObject(hdc.Hdc, hPenScale);
				GdiHandle	hFont					= new GdiHandle(
														hdc.Hdc,
														pnlRuler.Font.ToHfont()
													);

				try
				{
					int		nLineCountWidth;
					int		yFixed;
					int		xFixed;

					LineCountWidth(hdc.Hdc, out nLineCountWidth);
					FixedFontSymbolMetrics(hdc.Hdc, out yFixed, out xFixed);
					Gdi32.IntersectClipRect(hdc.Hdc, nLineCountWidth + ciCellBorderWidth, 0, pnlFilePreview.ClientRectangle.Right, pnlRuler.ClientRectangle.Bottom);
					{
						RECT	rect					= new RECT(
															nLineCountWidth + ciCellBorderWidth - hPreviewScrollBar.Value,
															0,
															pnlRuler.ClientRectangle.Right,
															pnlRuler.Height
														);

						FillRectangle(
							hdc.Hdc,
							new RECT(rect.Left - ciCellBorderWidth, rect.Top, rect.Right, rect.Bottom + ciCellBorderWidth),
							pnlRuler.BackColor
						);
						Gdi32.SetTextColor(
							hdc.Hdc,
							(uint)ColorTranslator.ToWin32(
									pnlFilePreview.ForeColor
								)
							);
						{
							// y is the tick baseline, one pixel below the numeral row of height
							// yFixed. Ticks run from y+4 up to y for every tenth character, to y+1 for
							// every fifth, and to y+3 for the rest.
							int y		= yFixed + ciCellBorderWidth;
							int x;

							// Runs from the first character index scrolled into view across the
							// panel width in characters, so ticks left of the view are not drawn.
							for (	x	= hPreviewScrollBar.Value / xFixed;
									x	< rect.Width / xFixed + 1;
									x	++
								)
							{
								int		xx			= rect.Left + x * xFixed;

								Gdi32.MoveToEx(hdc.Hdc, xx, y + ci10ScaleHeight, IntPtr.Zero);
								switch (x % 10)
								{
									case 0:
									{
										SIZE		size;
										string		text;

										// Tenth ticks are two pixels wide. Their number is centred
										// in a box eight characters wide and drawn only when it
										// fits between the number column and the right edge.
										Gdi32.LineTo(hdc.Hdc, xx, y);
										Gdi32.MoveToEx(hdc.Hdc, xx+1, y + ci10ScaleHeight, IntPtr.Zero);
										Gdi32.LineTo(hdc.Hdc, xx+1, y);
										text		= x.ToString();
										using (BSTRWrapper wrapper= new BSTRWrapper(text))
										{
											Gdi32.GetTextExtentPoint32W(
												hdc.Hdc,
												wrapper.StringPtr,
												text.Length, out size
											);
											if (xx - size.cx / 2 >= nLineCountWidth + ciCellBorderWidth)
												if (xx + size.cx / 2 <= pnlFilePreview.ClientRectangle.Right)
												{
													RECT			rcNumeral	= new RECT(
																					xx-xFixed*4,
																					0,
																					xx+xFixed*4,
																					yFixed
																				);

													Win32.User32.DrawTextW(
														hdc.Hdc,
														wrapper.StringPtr,
														text.Length,
														ref rcNumeral,
														(uint)(
																GdiTextFormatFlagsMapping.System.DT_CENTER
															|	GdiTextFormatFlagsMapping.System.DT_BOTTOM
															|	GdiTextFormatFlagsMapping.System.DT_SINGLELINE
															|	GdiTextFormatFlagsMapping.System.DT_NOCLIP
														)
													);
												}
										}
										break;
									}
									case 5:
									{
										Gdi32.LineTo(hdc.Hdc, xx, y + ci10ScaleHeight - ci5ScaleHeight);
										break;
									}
									default:
									{
										Gdi32.LineTo(hdc.Hdc, xx, y + ci10ScaleHeight - ci1ScaleHeight);
										break;
									}
								}
							}
							Gdi32.MoveToEx(hdc.Hdc, rect.Left, y+ci10ScaleHeight+ciCellBorderWidth, IntPtr.Zero);
							Gdi32.LineTo(hdc.Hdc, rect.Right, y+ci10ScaleHeight+ciCellBorderWidth);
						}
					}

					// The arrow tip sits ciColumnBreakOffset below the tick row's bottom line and
					// the arrow widens downward by ciColumnBreakArrowSize; the break line runs
					// from the panel bottom up to the arrow's base edge.
					int positionArrowBase = yFixed + ciCellBorderWidth + ci10ScaleHeight + ciCellBorderWidth + ciColumnBreakOffset;
					int positionArrowHeight = positionArrowBase + ciColumnBreakArrowSize;
					for (int i = 0;i < _rulerPositions.Count;i++)
					{
						int		n					= (int)_rulerPositions[i];
						int		xPosition			= n * xFixed + (nLineCountWidth + ciCellBorderWidth - hPreviewScrollBar.Value);

						if (xPosition >= nLineCountWidth)
							if (xPosition < pnlRuler.ClientRectangle.Right)
							{
								Gdi32.SelectObject(hdc.Hdc, _bInFocus && n == _currentFocus ? hPenScaleHighlighted : hPenScale);
								Gdi32.MoveToEx(hdc.Hdc, xPosition, pnlRuler.ClientRectangle.Bottom, IntPtr.Zero);
								Gdi32.LineTo(hdc.Hdc, xPosition, positionArrowHeight);
								POINT[]	arrow	= new POINT[]
												{
													new POINT(xPosition, positionArrowBase),
													new POINT(xPosition - ciColumnBreakArrowSize, positionArrowHeight),
													new POINT(xPosition + ciColumnBreakArrowSize, positionArrowHeight),
													new POINT(xPosition, positionArrowBase)
												};
								
								Gdi32.Polyline(hdc.Hdc, arrow, arrow.Length);
								IntPtr	hBrushSave		= Gdi32.SelectObject(hdc.Hdc, _bInFocus && n == _currentFocus ? hBrushScaleHighlighted : hBrushScale);
								// The outlined triangle is flood-filled from just below its tip up
								// to the outline colour, which matches the pen just selected for
								// that break.
								Gdi32.ExtFloodFill(hdc.Hdc, xPosition, positionArrowBase+1, (uint)ColorTranslator.ToWin32(_bInFocus && n == _currentFocus ? clrColumnBreakHighlighted : pnlRuler.ForeColor), (uint)(Win32.GdiFloodOptions.FLOODFILLBORDER));
								Gdi32.SelectObject(hdc.Hdc, hBrushSave);
							}
					}

					if (_currentPosition >= 0)
					{
						int		xPosition			= _currentPosition*xFixed + (nLineCountWidth + ciCellBorderWidth - hPreviewScrollBar.Value);

						PaintPatternLine(hdc.Hdc, "GALVETIX.Common.GUI.Images.focus.bmp", xPosition, pnlRuler.ClientRectangle.Bottom, xPosition, 0);
					}
					Gdi32.SelectClipRgn(hdc.Hdc, IntPtr.Zero);
					Gdi32.SelectObject(hdc.Hdc,  hPenSave);
					Gdi32.DeleteObject(hPenScaleHighlighted);
					Gdi32.DeleteObject(hPenText);
					Gdi32.DeleteObject(hBrushScaleHighlighted);
					Gdi32.DeleteObject(hBrushScale);
					Gdi32.DeleteObject(hPenScale);
					Gdi32.SetTextColor(hdc.Hdc, colorNative);
				}
				finally
				{
					if (hFont != null)
						hFont.Dispose();
				}
			}
		}

		/// <summary>
		/// Draws one parsed field of line jLine over the text already on screen, in the DC's
		/// current colours; its x offset is the measured width of the text before the field. A null
		/// range means the field is absent on that line and nothing is drawn.
		/// </summary>
		private void OutputField(
			IntPtr	hdc,
			RECT	rcLine,
			int		jLine,
			int		nField
		)
		{
			if (((ArrayList)ParseMap[jLine-1])[nField] != null)
			{
				string							line			= FilePreview[jLine-1].ToString();
				SerializableCharacterRange		range			= (SerializableCharacterRange)((ArrayList)ParseMap[jLine-1])[nField];
				string							text			= line.Substring(range.First, range.Length);
				SIZE							size;

				using (BSTRWrapper wrapper						= new BSTRWrapper(line.Substring(0, range.First)))
					Gdi32.GetTextExtentPoint32W(hdc, wrapper.StringPtr, line.Substring(0, range.First).Length, out size);
				rcLine.Left										= rcLine.Left + size.cx;
				using (BSTRWrapper wrapper						= new BSTRWrapper(text))
				{
					uint										mode;

					mode										= (uint)(
																			GdiTextFormatFlagsMapping.System.DT_LEFT
																		|	GdiTextFormatFlagsMapping.System.DT_VCENTER
																		|	GdiTextFormatFlagsMapping.System.DT_SINGLELINE
																	);

					Win32.User32.DrawTextW(
						hdc,
						wrapper.StringPtr,
						text.Length,
						ref rcLine,
						mode
					);
				}
			}
		}

		private void vPreviewScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// Value is set from the event before recomputing, since the horizontal range depends
			// on which rows are visible.
			vPreviewScrollBar.Value							= e.NewValue;
			SetNewVerticalScroll();
		}

		private void hPreviewScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// Only a repaint is needed; both paint handlers read the scroll value directly.
			InvalidatePanels();
		}

		private void ctlFilePreview_Resize(object sender, System.EventArgs e)
		{
			// A new size changes the visible area, so both ranges are recomputed.
			SetFilePreviewScrollBars();
		}

		/// <summary>
		/// Each wheel notch is 120 units and moves the bar by the system's wheel line count in
		/// scroll units, which are pixels here. Example: one notch down with 3 lines gives
		/// -(-120)*3/120 = 3. The step is clamped so Value stays between 0 and Maximum -
		/// LargeChange + 1.
		/// </summary>
		private void ctlFilePreview_MouseWheel(object sender, MouseEventArgs e)
		{
			int			delta;
			int			total;

			if (!vPreviewScrollBar.Enabled)
				return;
			delta										= -e.Delta * SystemInformation.MouseWheelScrollLines / 120;
			if (delta > 0)
				total									= Math.Min(delta, vPreviewScrollBar.Maximum - vPreviewScrollBar.LargeChange + 1 - vPreviewScrollBar.Value);
			else
				total									= -Math.Min(Math.Abs(delta), vPreviewScrollBar.Value);
			if (total != 0)
			{
				vPreviewScrollBar.Value					+= total;
				SetNewVerticalScroll();
			}
		}

		/// <summary>
		/// Vertical scrolling recomputes only the horizontal range, since without the ruler column
		/// widths depend on the rows in view.
		/// </summary>
		private void SetNewVerticalScroll()
		{
			SetFilePreviewHorizontalScroll();
			InvalidatePanels();
		}

		/// <summary>
		/// Fills rc by calling ExtTextOut with ETO_OPAQUE and no text, which paints the background
		/// colour. The DC's background colour is left set to clr, so text drawn next in opaque mode
		/// uses it.
		/// </summary>
		private void FillRectangle(IntPtr hdc, RECT rc, Color clr)
		{
			Win32.Gdi32.SetBkColor(hdc, (uint)ColorTranslator.ToWin32(clr));
			Win32.Gdi32.ExtTextOut(hdc, 0, 0, (uint)Win32.ExtTextOutOptions.ETO_OPAQUE, ref rc, null, 0, null);
		}

		/// <summary>
		/// Invalidates a strip two character widths wide, centred on the break position's x, in the
		/// preview and, when shown, in the ruler. xFixed receives the second out value of
		/// FixedFontSymbolMetrics, the character width, and serves as the x step.
		/// </summary>
		private void InvalidatePanels(int position)
		{
			int					xDevice;
			int					yFixed;
			int					xFixed;

			using (GdiHdc hdc							= new GdiHdc(pnlFilePreview))
			{
				int				nLineCountWidth;

				LineCountWidth(hdc.Hdc, out nLineCountWidth);
				FixedFontSymbolMetrics(hdc.Hdc, out yFixed, out xFixed);
				xDevice										= position * xFixed + (nLineCountWidth + ciCellBorderWidth - hPreviewScrollBar.Value);
			}
			pnlFilePreview.Invalidate(new Rectangle(xDevice - xFixed, 0, 2 * xFixed, pnlFilePreview.Height));
			if (ShowRuler)
				pnlRuler.Invalidate(new Rectangle(xDevice - xFixed, 0, 2 * xFixed, pnlRuler.Height));
		}

		private void InvalidatePanels()
		{
			pnlFilePreview.Invalidate();
			if (ShowRuler)
				pnlRuler.Invalidate();
		}

		/// <summary>
		/// Places the preview and vertical bar directly below the ruler when it is visible, or at
		/// the ruler's top when hidden, and sizes both to end one pixel above the horizontal bar.
		/// With the ruler on, it measures all lines once and caches the widths, which also sets
		/// MaxTextChars for the whole file. It then refreshes the ranges and repaints.
		/// </summary>
		private void SetPanels()
		{
			if (!IsRulerVisible)
			{
				pnlRuler.Visible						= false;
				pnlFilePreview.Location					= new Point(pnlFilePreview.Location.X, pnlRuler.Location.Y);
				vPreviewScrollBar.Location				= new Point(vPreviewScrollBar.Location.X, pnlRuler.Location.Y);
				_aFixedTextWidth						= null;
			}
			else
			{
				pnlRuler.Visible						= true;
				pnlRuler.Width							= pnlFilePreview.Width;
				pnlFilePreview.Location					= new Point(pnlFilePreview.Location.X, pnlRuler.Location.Y + pnlRuler.Size.Height);
				vPreviewScrollBar.Location				= new Point(vPreviewScrollBar.Location.X, pnlRuler.Location.Y + pnlRuler.Size.Height);
				using (GdiHdc hdc						= new GdiHdc(pnlFilePreview))
					_aFixedTextWidth					= ColumnWidths(hdc.Hdc, true);
			}
			pnlFilePreview.Size							= new Size(
																	pnlFilePreview.Width,
																	hPreviewScrollBar.Location.Y - pnlFilePreview.Location.Y - ciPanelBorderWidth
																);
			vPreviewScrollBar.Size						= new Size(
																	vPreviewScrollBar.Width,
																	hPreviewScrollBar.Location.Y - vPreviewScrollBar.Location.Y - ciPanelBorderWidth
																);
			SetFilePreviewScrollBars();
			InvalidatePanels();
		}

		/// <summary>
		/// Maps a screen x from Cursor.Position to the nearest character boundary. Returns
		/// int.MinValue at or left of boundary 0 and int.MaxValue at or past MaxTextChars, so
		/// callers can reject or clamp. Example: width 8, number column 30, no scroll and client x
		/// 73 give (73-31)/8 = 5.25, so position 5.
		/// </summary>
		private int TranslatePosition(int x)
		{
			int			nLineCountWidth;

			using (GdiHdc hdc											= new GdiHdc(pnlFilePreview))
			{
				POINT	p												= new POINT(
																				x,
																				0
																			);

				Win32.User32.ScreenToClient(pnlFilePreview.Handle,ref p);

				int		xFixed;
				int		yFixed;
				int		position;

				LineCountWidth(hdc.Hdc, out nLineCountWidth);
				FixedFontSymbolMetrics(hdc.Hdc, out yFixed, out xFixed);
				position													= Convert.ToInt32(
																					Math.Round(
																						(
																							(float)(
																									p.X
																									- (
																										nLineCountWidth + ciCellBorderWidth - hPreviewScrollBar.Value
																									)
																								)
																							/ (float)xFixed
																						)
																					)
																				);
				return position <= 0
																				?	int.MinValue
																				:	position >= MaxTextChars
																					?	int.MaxValue
																					:	position;
			}
		}

		/// <summary>
		/// Returns the break position at an edge of the text area: for rel &lt; 0 the first
		/// boundary right of the line-number column, otherwise the last one before the right edge.
		/// Example: number column 30, width 8 and scroll 40 give floor((30-31+40)/8)+1 = 5 on the
		/// left.
		/// </summary>
		private int EdgePosition(int rel)
		{
			int		nLineCountWidth;
			int		n;

			using (GdiHdc hdc		= new GdiHdc(pnlFilePreview))
			{
				int	yFixed;
				int	xFixed;

				LineCountWidth(hdc.Hdc, out nLineCountWidth);
				FixedFontSymbolMetrics(hdc.Hdc, out yFixed, out xFixed);
				n					= Convert.ToInt32(
							Math.Floor(
								(
									(float)(
												(
													rel < 0
													? nLineCountWidth
													: pnlFilePreview.ClientRectangle.Right - ciCellBorderWidth
												)
												- (
														nLineCountWidth + ciCellBorderWidth - hPreviewScrollBar.Value
													)
										)
									/ (float)xFixed
								)
							) + (rel < 0 ? 1 : 0)
						);
			}
			return n;
		}

		/// <summary>
		/// Classifies a screen x: -1 over or left of the line-number column, 0 inside the text
		/// area, 1 at or past the right edge; drag auto-scroll relies on it.
		/// </summary>
		private int RelativePosition(int x)
		{
			int		nLineCountWidth;
			int		n;

			using (GdiHdc hdc			= new GdiHdc(pnlFilePreview))
			{
				POINT	p					= new POINT(
													x,
													0
												);

				Win32.User32.ScreenToClient(pnlFilePreview.Handle,ref p);

				LineCountWidth(hdc.Hdc, out nLineCountWidth);
				n						= p.X < nLineCountWidth
											?	-1
											:	p.X < pnlFilePreview.ClientRectangle.Right
												?	0
												:	1;
			}
			return n;
		}

		/// <summary>
		/// Scrolls horizontally only when pos lies left of the text area or at or past the right
		/// edge, leaving it about half a character inside; a visible position returns without
		/// repainting.
		/// </summary>
		private void EnsurePositionVisible(int pos)
		{
			using (GdiHdc hdc			= new GdiHdc(pnlFilePreview))
			{
				int		nLineCountWidth;

				LineCountWidth(hdc.Hdc, out nLineCountWidth);

				int		xFixed;
				int		yFixed;
				int		xPosition;

				FixedFontSymbolMetrics(hdc.Hdc, out yFixed, out xFixed);
				xPosition					= pos * xFixed + (nLineCountWidth + ciCellBorderWidth - hPreviewScrollBar.Value);
				if (xPosition < nLineCountWidth)
					hPreviewScrollBar.Value	= pos * xFixed - xFixed / 2 + 1;
				else if (xPosition >= pnlFilePreview.ClientRectangle.Right)
					hPreviewScrollBar.Value	= pos * xFixed + xFixed / 2 + (nLineCountWidth + ciCellBorderWidth - pnlFilePreview.ClientRectangle.Right);
				else
					return;
			}

			InvalidatePanels();
		}

		private void AddPosition(int pos)
		{
			// Sorting keeps the list ascending. The event is raised before focus moves to the new
			// break, and both the new strip and the previously focused strip are repainted.
			_rulerPositions.Add(pos);
			_rulerPositions.Sort();
			if (ColumnBreakAdded != null)
				ColumnBreakAdded(pos);

			int	lastPosition						= _currentFocus;

			_currentFocus							= pos;
			InvalidatePanels(pos);
			if (lastPosition >= 0)
				InvalidatePanels(lastPosition);
		}

		private void RemovePosition(int pos)
		{
			// The index is taken before removal. Focus on the removed break moves to the one
			// before it, or to the new first break if the removed one was first, or to -1 if none
			// remain. Example: breaks 5, 12, 30 with 12 focused and removed leave focus on 5.
			int			i							= _rulerPositions.IndexOf(pos);

			_rulerPositions.Remove(pos);
			if (ColumnBreakRemoved != null)
				ColumnBreakRemoved(pos);
			InvalidatePanels(pos);
			if (_currentFocus == pos)
				if (_rulerPositions.Count > 0)
				{
					_currentFocus					= (int)_rulerPositions[i > 0 ? i - 1 : 0];
					InvalidatePanels(_currentFocus);
				}
				else
					_currentFocus					= -1;
		}

		/// <summary>
		/// If to already holds a break, from is removed and nothing is added, so the breaks merge;
		/// ColumnBreakMoved is still raised with both positions. When from equals to nothing
		/// changes, but the strip at to is still repainted, as happens when a drag ends where it
		/// began.
		/// </summary>
		private void MovePosition(int from, int to)
		{
			bool		moved						= false;

			if (from != to)
			{
				moved									= true;
				_rulerPositions.Remove(from);
				if (_rulerPositions.IndexOf(to) < 0)
				{
					_rulerPositions.Add(to);
					_rulerPositions.Sort();
				}
				if (_currentFocus == from)
					_currentFocus						= to;
				if (ColumnBreakMoved != null)
					ColumnBreakMoved(from, to);
			}

			InvalidatePanels(to);
			if (moved)
				InvalidatePanels(from);
		}

		/// <summary>
		/// Searches right from from up to MaxTextChars - 1, then left down to 1, so 0 is never
		/// returned; -1 means every candidate is taken.
		/// </summary>
		private int FindUnoccupiedPosition(int from)
		{
			for (int i = from;i < MaxTextChars;i++)
				if (_rulerPositions.IndexOf(i) < 0)
					return i;
			for (int i = from-1;i > 0;i--)
				if (_rulerPositions.IndexOf(i) < 0)
					return i;
			return -1;
		}

		private void ctlFilePreview_Load(object sender, System.EventArgs e)
		{
			// The constructors do not call SetPanels, so layout first happens here unless
			// FileStatus was assigned earlier.
			SetPanels();
		}

		/// <summary>
		/// Windows Forms raises Click before MouseUp, so _mousedownPosition and
		/// _currentPositionMoved still describe this press. A press and release at the same
		/// position without a drag toggles a break there. Clearing _currentPosition then stops
		/// MouseUp from committing a move.
		/// </summary>
		private void pnl_Click(object sender, System.EventArgs e)
		{
			int	pos;

			if (!IsRulerVisible)
				return;

			pos	= TranslatePosition(System.Windows.Forms.Cursor.Position.X);
			if (pos == int.MinValue || pos == int.MaxValue)
				return;

			if (_mousedownPosition != pos || _currentPositionMoved)
				return;

			if (_rulerPositions.IndexOf(pos) >= 0)
				RemovePosition(pos);
			else
				AddPosition(pos);
			_currentPosition				= -1;
			tmrMouse.Enabled				= false;
			tmrScroll.Enabled				= false;
		}

		/// <summary>
		/// Pressing an existing break starts a possible drag: that break becomes _currentPosition
		/// and the hold timer starts. Presses elsewhere only record the position for Click.
		/// </summary>
		private void pnl_MouseDown(object sender, MouseEventArgs e)
		{
			int	pos;

			if (!IsRulerVisible)
				return;

			pos	= TranslatePosition(System.Windows.Forms.Cursor.Position.X);
			if (pos == int.MinValue || pos == int.MaxValue)
				return;

			_mousedownPosition				= pos;

			if (_rulerPositions.IndexOf(pos) >= 0)
			{
				_currentPosition			= pos;
				tmrMouse.Enabled			= true;
			}
		}

		/// <summary>
		/// Holding a break for the timer interval counts as a drag even without movement, so the
		/// later Click will not remove it; the marker strip is repainted.
		/// </summary>
		private void tmrMouse_Tick(object sender, System.EventArgs e)
		{
			_currentPositionMoved			= true;
			tmrMouse.Enabled				= false;
			if (_currentPosition >= 0)
				if (_rulerPositions.IndexOf(_currentPosition) >= 0)
					InvalidatePanels(_currentPosition);
		}

		/// <summary>
		/// Auto-scroll during a drag: while the pointer is outside the text area, each tick scrolls
		/// one character width towards it and moves the dragged position one step, keeping it
		/// between 1 and MaxTextChars - 1.
		/// </summary>
		private void tmrScroll_Tick(object sender, System.EventArgs e)
		{
			if (_currentPosition >= 0)
			{
				int		delta;

				using (GdiHdc hdc		= new GdiHdc(pnlFilePreview))
				{
					int	yFixed,
						xFixed;

					FixedFontSymbolMetrics(hdc.Hdc, out yFixed, out xFixed);
					delta			= xFixed;
				}
				{
					int		rel;

					rel				= RelativePosition(System.Windows.Forms.Cursor.Position.X);
					if (rel < 0)
					{
						if (hPreviewScrollBar.Value > 0)
						{
							hPreviewScrollBar.Value			= Math.Max(
																	hPreviewScrollBar.Value - delta,
																	0
																	);
							_currentPosition				-= _currentPosition == 1 ? 0 : 1;
							InvalidatePanels();
						}
					}
					else if (rel > 0)
					{
						if (hPreviewScrollBar.Value < hPreviewScrollBar.Maximum - hPreviewScrollBar.LargeChange + 1)
						{
							hPreviewScrollBar.Value		= Math.Min(
																	hPreviewScrollBar.Value + delta,
																	hPreviewScrollBar.Maximum - hPreviewScrollBar.LargeChange + 1
																);
							_currentPosition			+= _currentPosition == MaxTextChars - 1 ? 0 : 1;
							InvalidatePanels();
						}
					}
				}
			}
		}

		/// <summary>
		/// Commits a drag by moving the break from its press position to the marker position. The
		/// marker is cleared first so that the repaint after MovePosition no longer shows it.
		/// </summary>
		private void pnl_MouseUp(object sender, MouseEventArgs e)
		{
			if (!IsRulerVisible)
				return;

			if (_currentPosition >= 0)
			{
				int		dropPosition;

				dropPosition			= _currentPosition;
				_currentPosition		= -1;
				MovePosition(_mousedownPosition, dropPosition);
				_currentPositionMoved	= false;
				tmrMouse.Enabled		= false;
				tmrScroll.Enabled		= false;
			}

			_mousedownPosition			= -1;
		}

		/// <summary>
		/// While dragging, the marker follows the pointer. Outside the text area with room to
		/// scroll, it pins to the edge position and the scroll timer runs; otherwise it takes the
		/// position under the pointer. Out-of-range results clamp to 1 or MaxTextChars - 1.
		/// </summary>
		private void pnl_MouseMove(object sender, MouseEventArgs e)
		{
			if (!IsRulerVisible)
				return;

			if (_currentPosition >= 0)
			{
				int		rel;
				int		pos;

				rel							= RelativePosition(System.Windows.Forms.Cursor.Position.X);
				if (rel < 0 && hPreviewScrollBar.Value > 0
					||	rel > 0 && hPreviewScrollBar.Value < hPreviewScrollBar.Maximum - hPreviewScrollBar.LargeChange + 1)
				{
					if (!tmrScroll.Enabled)
						tmrScroll.Enabled	= true;
					pos						= EdgePosition(rel);
				}
				else
				{
					tmrScroll.Enabled		= false;
					pos						= TranslatePosition(System.Windows.Forms.Cursor.Position.X);
				}
				pos							= pos == int.MinValue ? 1 : pos == int.MaxValue ? MaxTextChars - 1 : pos;
				if (pos != _currentPosition)
				{
					int	previousPosition	= _currentPosition;

					_currentPosition		= pos;
					_currentPositionMoved	= true;
					tmrMouse.Enabled		= false;
					InvalidatePanels(previousPosition);
					InvalidatePanels(_currentPosition);
				}
			}
		}

		/// <summary>
		/// Focus matters only with the ruler visible; the control and the focused break's strips
		/// are repainted so the focus rectangle and highlight colour appear.
		/// </summary>
		private void ctlFilePreview_Enter(object sender, System.EventArgs e)
		{
			if (!IsRulerVisible)
				return;
			_bInFocus							= true;
			Invalidate(false);
			if (_currentFocus >= 0)
				InvalidatePanels(_currentFocus);
		}

		/// <summary>
		/// The reverse of Enter: repainting removes the focus rectangle and the break highlight.
		/// </summary>
		private void ctlFilePreview_Leave(object sender, System.EventArgs e)
		{
			if (!IsRulerVisible)
				return;
			_bInFocus							= false;
			Invalidate(false);
			if (_currentFocus >= 0)
				InvalidatePanels(_currentFocus);
		}

		#endregion
	}
}
