/*
 * Splits a character stream into rows of field values for delimited and fixed-width text, and can
 * also record where each field's characters sit in its line. GetNextRow drives the loop. It calls
 * the subclass's GetNextItem until an end-of-line or end-of-stream flag is raised. GetNextItem
 * pulls characters through GetNextChar, which refills a 4096-char buffer and advances posLine.
 * Each field is built with AppendChar, and ItemString turns it into a string or DBNull. EOL, EOS
 * and posLine are shared state: subclasses set EOL, GetNextChar sets EOS, and GetNextRow clears
 * EOL and posLine for each row.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;

namespace GALVETIX.Common.DataParser.Streams
{
  /// <summary>
  /// Derived class will implement the protocoll to extract values from a stream.
  /// </summary>
  internal class TextFileStream
  {
    protected StreamReader stream;
    protected TextFileLoader loader;
    protected bool fireEvents;
    /// <summary>
    /// Set by a subclass when it consumes a line break; GetNextRow stops collecting items on it and
    /// clears it before returning.
    /// </summary>
    protected bool EOL = false;
    /// <summary>
    /// Set by GetNextChar once ReadBlock returns no characters and never cleared, so one instance
    /// makes a single pass over its reader.
    /// </summary>
    protected bool EOS = false;
    /// <summary>
    /// Count of characters consumed in the current line. After eating the first char of a line it
    /// is 1, so the zero-based column of the char just eaten is posLine-1.
    /// </summary>
    protected int posLine = 0;

    private char[] buffer = new char[4096];
    /// <summary>
    /// pos is the next unread index and length the count ReadBlock filled; pos reaching length
    /// triggers the next refill.
    /// </summary>
    private int pos = 0;
    private int length = 0;

    public TextFileStream(TextFileLoader loader, StreamReader stream, bool fireEvents)
    {
      this.stream = stream;
      this.loader = loader;
      this.fireEvents = fireEvents;
    }

    public bool IsEOS
    {
      get
      {
        return EOS;
      }
    }

    /// <summary>
    /// Reads one logical row and increments record. When map is non-null, it appends that row's
    /// list of per-item ranges (or nulls) to map, one list per row.
    /// </summary>
    public object[] GetNextRow(ref int record, ArrayList map)
    {
      ArrayList retval = new ArrayList();
      ArrayList mapItems = (map == null) ? null : new ArrayList();

      posLine = 0;

      do
      {
        bool bSeparator;
				object item = GetNextItem(mapItems, out bSeparator);

        // A non-empty item is always kept. Without merging, an empty item is kept if a separator
        // ended it or earlier items exist, so ",a" and "a,,b" keep their empty fields, while a
        // blank line gives an empty row. With merging, an empty item is kept unless the line or
        // stream ended with it, so a trailing empty field is dropped.
        if (!System.Convert.IsDBNull(item) ||
          (!loader.MergeConsecutive &&
          (bSeparator || retval.Count > 0)) ||
          (loader.MergeConsecutive && !EOL && !EOS))
        {
          retval.Add(item);
        }

      } while (!EOL && !EOS);
      // Clearing EOL lets the next call read a new row; EOS stays set.
      EOL = false;

      ++record;

      if (map != null)
      {
        // A call that hits end of stream at once leaves posLine at 1, because GetNextChar bumps it
        // on the empty read, so no map entry is added for that empty row. A last line with no
        // trailing newline ends with posLine above 1 and is kept.
        if (!EOS || posLine > 1)
          map.Add(mapItems);
      }

      // Handlers of the loader's LoadProgress can cancel here; FireLoadProgress stores their
      // answer in the loader's interrupted flag.
      if (fireEvents)
        loader.FireLoadProgress();

      return retval.ToArray();
		}

    // The derived class is responsible to add character ranges to mapItems when it is not null.
    protected virtual object GetNextItem(ArrayList mapItems, out bool bSeparator)
    {
      // GetNextRow loops until EOL or EOS is raised, so an override must set one of them as it
      // consumes input.
      bSeparator = false;
      return null;
    }

    /// <summary>
    /// When field holds a range, the first appended char fixes First at its zero-based column.
    /// Length then stretches to each later char, except spaces or tabs when include_if_ws is false,
    /// so trailing blanks stay outside the range. For example, "ab " at columns 3 to 5 gives First
    /// 3 and Length 2.
    /// </summary>
    protected void AppendChar(StringBuilder item, char c, ref object field, bool include_if_ws)
    {
      if (field != null)
      {
        SerializableCharacterRange range = (SerializableCharacterRange) field;

        if (range.First < 0)
          range.First = posLine-1;
        if (include_if_ws || (c != ' ' && c != '\t'))
          range.Length = posLine - range.First;

        field = range;
      }

      item.Append(c);
    }

    /// <summary>
    /// Empty text becomes DBNull and adds a null map slot; otherwise the range is added. One map
    /// slot is added per item read.
    /// </summary>
    protected object ItemString(StringBuilder item, ArrayList mapItems, object field)
    {
      if (mapItems != null)
      {
        if (item.Length > 0)
          mapItems.Add(field);
        else
          mapItems.Add(null);
      }

      if (item.Length <= 0)
        return DBNull.Value;

      return item.ToString();
    }

    /// <summary>
    /// With eat true the char is consumed and posLine advances; with false it is only peeked. At
    /// end of stream it returns char 0 and sets EOS, and bumps posLine even on a peek.
    /// </summary>
    protected char GetNextChar(bool eat)
    {
      if (pos >= length)
      {
        length = stream.ReadBlock(buffer, 0, buffer.Length);
        if (length == 0)
        {
          EOS = true;
          ++posLine;
          return (char) 0;
        }

        pos = 0;
      }

      if (eat == true)
      {
        ++posLine;
        return buffer[pos++];
      }
      else
      {
        return buffer[pos];
      }

    }
  }

  internal class FixedWidthFileStream : TextFileStream
  {
    public FixedWidthFileStream(TextFileLoader loader, StreamReader stream, bool fireEvents)
      : base(loader, stream, fireEvents)
    {
    }

    protected override object GetNextItem(ArrayList mapItems, out bool bSeparator)
    {
      bool bTrim = true;
      StringBuilder item = new StringBuilder();
      bSeparator = false;
      object field = (mapItems == null) ? null : new SerializableCharacterRange(-1, -1);

      while (true)
      {
        char c = GetNextChar(true);

        if (EOS == true)
          return ItemString(item, mapItems, field);

        // Positions are compared with posLine after eating, so a position of 5 ends the field with
        // the fifth char of the line, and that char is kept in the field. A line break at a
        // position still ends the line.
        if (c != '\n' && c != '\r' && loader.SeparatorPositions.IndexOf(posLine) >= 0)
        {
          bSeparator = true;
          AppendChar(item, c, ref field, false);
          return ItemString(item, mapItems, field);
        }

        // A lone \r or \n also ends the line; \r\n is taken as a single break.
        if (c == '\n' || c == '\r' )
        {
          EOL = true;

          // Just eat this one if it follows a character return.
          if (c == '\r' && GetNextChar(false) == '\n')
            GetNextChar(true);

          return ItemString(item, mapItems, field);
        }

        // Blanks are skipped only before the first visible char. After that, spaces stay in the
        // text, though AppendChar leaves trailing ones out of the range.
        if (bTrim == true)
        {
          if (c == ' ')
            continue;
          else if (c == '\t')
            continue;
        }

        if (bTrim == true)
        {
          bTrim = false;
          AppendChar(item, c, ref field, false);
        }
        else
        {
          AppendChar(item, c, ref field, false);
        }
      }
    }

  }

  internal class SVFileStream : TextFileStream
  {
    public SVFileStream(TextFileLoader loader, StreamReader stream, bool fireEvents)
      : base(loader, stream, fireEvents)
    {
    }

    /// <summary>
    /// Leading blanks are skipped, and a leading double quote opens a quoted section where
    /// separators are data and a doubled quote gives one quote. After the closing quote, chars are
    /// dropped until a separator or line break. For example, with commas, the input   "a,""b"" "x,
    /// yields a,"b" followed by a space.
    /// </summary>
    protected override object GetNextItem(ArrayList mapItems, out bool bSeparator)
    {
      bool bQuote = false; // Are we in a quoted section
      bool bTrim = true; // Whether to trim input
      bool bCheckFirstQuote = false; // True if first char of item is " - required
      StringBuilder item = new StringBuilder();
      bSeparator = false;
      object field = (mapItems == null) ? null : new SerializableCharacterRange(-1, -1);

      while (true)
      {
        char c = GetNextChar(true);

        if (EOS == true)
          return ItemString(item, mapItems, field);

        // If we're outside a quote or the quote has been closed (so end of the string)
        // Then check whether this character is a separator.
        if (bCheckFirstQuote || !bQuote)
        {         
          // Checked only outside quotes or after the closing quote; a line break is still caught
          // below even inside quotes.
          if (loader.SeparatorSymbols.IndexOf(c) != -1)
          {
						// A run of separators counts as one: the following separator chars are
						// peeked and eaten, so a,,,b yields two items.
						if (loader.MergeConsecutive)
						{
							do
							{
								char next = GetNextChar(false);

								if (loader.SeparatorSymbols.IndexOf(next) == -1)
									break;

								GetNextChar(true);
							} while (!EOS);
						}

          	bSeparator = true;
            return ItemString(item, mapItems, field);
          }
        }

        if (c == '\n' || c == '\r' )
        {
          EOL = true;

          // Just eat this one if it follows a character return.
          if (c == '\r' && GetNextChar(false) == '\n')
            GetNextChar(true);

          return ItemString(item, mapItems, field);
        }

        // Before the first visible char, spaces and tabs are dropped, so a quote after leading
        // blanks still opens a quoted section.
        if (bTrim == true)
        {
          if (c == ' ')
            continue;
          else if (c == '\t')
            continue;
        }

        // If we're at the start of the string and this is a quote.
        if (bTrim == true && c == '\"')
        {
          bQuote = true;
          bTrim = false;
        }
        else if (bTrim == true) // If we're at the start of the string but not a quote
        {
          bTrim = false;
          AppendChar(item, c, ref field, false);
        }
        else if (c == '\"' && bQuote != false) // If we've reached a quote and we're in a quote.
        {
          // The second quote is consumed and appended, and the section stays open. Any other char
          // after the quote marks the section as closed.
          if (GetNextChar(false) == '\"') // Which means "" will equal a single "
            AppendChar(item, GetNextChar(true), ref field, true); 
          else
            bCheckFirstQuote = true;
        }
        else if (!bCheckFirstQuote) // If we haven't reached an ending quote yet
        {
          // Inside quotes, spaces count toward the mapped range. Outside quotes they stay in the
          // text, but trailing ones are left out of the range.
          AppendChar(item, c, ref field, bQuote);
        }
      }
    }
  }
}
