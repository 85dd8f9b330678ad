/*
 * One piece of a parsed pattern: literal text, a path separator, or a named value of the event or
 * its context with the modifiers written after it. Modifiers apply in their order:
 *   uc  upper case
 *   Nw  width N: shorter text is padded with spaces on the right, longer text is cut to N
 *   Nl  length limit N: longer text is cut to N characters and "..." marks the cut
 * Event and data tokens are written by their owners, which hold the formatters; here they give
 * blank text.
 */
using System.Globalization;
using System.Text;

namespace GALVETIX.Common.Logger.Logging.Common.Pattern {

    /// <summary>
    /// Holds one parsed piece of a pattern. The parser builds it with one of three constructors and
    /// may attach modifiers afterwards with SetModifiers. Patterns then call Format once per event,
    /// appending into a shared builder.
    /// </summary>
    internal sealed class Token {
        private const string ELLIPSIS = "...";

        /// <summary>
        /// The lookup tables are read once from Constants when the type is first used and are
        /// shared by every token. Formatting only indexes into them, so date and time parts need no
        /// number formatting per event.
        /// </summary>
        private static string[] monthNames = Constants.MonthNames;
        private static string[] monthShortNames = Constants.MonthShortNames;
        private static string[] weekdayNames = Constants.WeekdayNames;
        private static string[] weekdayShortNames = Constants.WeekdayShortNames;
        private static string[] yearStrings = Constants.YearStrings;
        private static string[] dateStrings = Constants.DateStrings;
        private static string[] millisecondStrings = Constants.MillisecondStrings;

        private TokenType type;
        private string text;
        /// <summary>
        /// eventProperty means something only for EventProperty tokens, and contextProperty and
        /// propertyName only for ContextProperty tokens. The other constructors leave them at their
        /// defaults.
        /// </summary>
        private EventPropertyType eventProperty;
        private ContextPropertyType contextProperty;
        private string propertyName;
        /// <summary>
        /// 'u', 'w' or 'l' with the number of each in modifierValues; null when there are none.
        /// </summary>
        private char[] modifiers;
        /// <summary>
        /// Read in step with modifiers: entry i gives the number for modifier i, so it must be at
        /// least as long as modifiers. The number for an upper-case entry is read but ignored.
        /// </summary>
        private int[] modifierValues;

        public Token(TokenType _type, string _text) {
            type = _type;
            text = _text;
        }

        /// <summary>
        /// Sets the type through the text constructor, so text keeps the source as written while
        /// the enum chooses which value is written.
        /// </summary>
        public Token(string _text, EventPropertyType _eventProperty) : this(TokenType.EventProperty, _text) {
            eventProperty = _eventProperty;
        }

        public Token(string _text, ContextPropertyType _contextProperty, string _propertyName) : this(TokenType.ContextProperty, _text) {
            contextProperty = _contextProperty;
            propertyName = _propertyName;
        }

        public TokenType Type {
            get {
                return type;
            }
        }

        /// <summary>
        /// The literal text, or for a named token its source as written in the pattern.
        /// </summary>
        public string Text {
            get {
                return text;
            }
        }

        /// <summary>
        /// True when the value may change from one event to the next (the message, the sequence
        /// number, a property, or the time to the minute or finer), so a file path made with it
        /// is not worth keeping open or remembering.
        /// </summary>
        public bool IsVolatile {
            // Year, Month, Day, Hour and Date are not volatile, so a path like logs/{date}/x.log
            // changes at most once a day and FilePathPattern does not mark it volatile. Among
            // context values only the named Property counts, so thread and user names do not.
            get {
                if (type == TokenType.Message) {
                    return true;
                }
                if (type == TokenType.ContextProperty) {
                    return contextProperty == ContextPropertyType.Property;
                }
                if (type == TokenType.EventProperty) {
                    switch (eventProperty) {
                    case EventPropertyType.ID:
                    case EventPropertyType.Minute:
                    case EventPropertyType.Second:
                    case EventPropertyType.Millisecond:
                    case EventPropertyType.Time:
                    case EventPropertyType.Timestamp:
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Replaces any modifiers set before. Passing null makes Format write the raw value.
        /// </summary>
        public void SetModifiers(char[] _modifiers, int[] _modifierValues) {
            modifiers = _modifiers;
            modifierValues = _modifierValues;
        }

        public string Format(GALVETIX.Common.Logger.Logging.Event _event) {
            StringBuilder sb = new StringBuilder(32);
            Format(_event, sb);
            return sb.ToString();
        }

        public void Format(GALVETIX.Common.Logger.Logging.Event _event, StringBuilder sb) {
            // Without modifiers the value goes straight into the caller's builder, with no
            // temporary string.
            if (modifiers == null) {
                Append(_event, sb);
                return;
            }
            StringBuilder value = new StringBuilder(32);
            Append(_event, value);
            string s = value.ToString();
            // Modifiers apply left to right on the running string. Example: "warning" with 3l then
            // 5w becomes "war..." and then "war..". With u then 9w, "error" becomes "ERROR"
            // followed by four spaces.
            for (int i = 0; i < modifiers.Length; i++) {
                int n = modifierValues[i];
                switch (modifiers[i]) {
                case 'u':
                    s = s.ToUpperInvariant();
                    break;
                case 'w':
                    s = s.Length > n ? s.Substring(0, n) : s.PadRight(n);
                    break;
                // Any modifier letter other than 'u' and 'w' lands here and acts as a length
                // limit. The ellipsis is added after the cut, so a cut result is n plus three
                // characters long.
                default:
                    if (s.Length > n) {
                        s = s.Substring(0, n) + ELLIPSIS;
                    }
                    break;
                }
            }
            sb.Append(s);
        }

        private void Append(GALVETIX.Common.Logger.Logging.Event _event, StringBuilder sb) {
            // Types not listed here append nothing, so such a token with a width modifier still
            // writes n spaces.
            switch (type) {
            case TokenType.Text:
            case TokenType.Separator:
                sb.Append(text);
                break;
            case TokenType.Message:
                sb.Append(_event.Message);
                break;
            case TokenType.ContextProperty:
                AppendContextProperty(_event, sb);
                break;
            case TokenType.EventProperty:
                AppendEventProperty(_event, sb);
                break;
            }
        }

        private void AppendContextProperty(GALVETIX.Common.Logger.Logging.Event _event, StringBuilder sb) {
            switch (contextProperty) {
            case ContextPropertyType.ApplicationName:
                sb.Append(_event.ApplicationName);
                break;
            case ContextPropertyType.SystemName:
                sb.Append(_event.SystemName);
                break;
            case ContextPropertyType.UserName:
                sb.Append(_event.UserName);
                break;
            case ContextPropertyType.ThreadName:
                sb.Append(_event.ThreadName);
                break;
            case ContextPropertyType.ThreadPriority:
                sb.Append(_event.ThreadPriority);
                break;
            case ContextPropertyType.Property:
                // Uses the name captured at construction and appends whatever the event returns
                // for it.
                sb.Append(_event.GetProperty(propertyName));
                break;
            }
        }

        private void AppendEventProperty(GALVETIX.Common.Logger.Logging.Event _event, StringBuilder sb) {
            // The timestamp is read once, so every part of a combined value such as Timestamp
            // comes from the same instant.
            System.DateTime ts = _event.Timestamp;
            switch (eventProperty) {
            case EventPropertyType.LevelID:
                sb.Append(_event.Level.ID);
                break;
            case EventPropertyType.LevelName:
                sb.Append(_event.Level.Name);
                break;
            case EventPropertyType.LevelPriority:
                sb.Append(_event.Level.Priority);
                break;
            case EventPropertyType.ID:
                sb.Append(_event.ID);
                break;
            case EventPropertyType.Category:
                sb.Append(_event.Category);
                break;
            case EventPropertyType.Code:
                sb.Append(_event.Code);
                break;
            case EventPropertyType.Year:
                AppendYear(ts, sb);
                break;
            case EventPropertyType.Month:
                // Month, day, hour, minute and second all index the same table by their numeric
                // value, so the table must cover at least 0 through 59. Milliseconds use their own
                // table, indexed 0 through 999.
                sb.Append(dateStrings[ts.Month]);
                break;
            case EventPropertyType.Day:
                sb.Append(dateStrings[ts.Day]);
                break;
            case EventPropertyType.Hour:
                sb.Append(dateStrings[ts.Hour]);
                break;
            case EventPropertyType.Minute:
                sb.Append(dateStrings[ts.Minute]);
                break;
            case EventPropertyType.Second:
                sb.Append(dateStrings[ts.Second]);
                break;
            case EventPropertyType.Millisecond:
                sb.Append(millisecondStrings[ts.Millisecond]);
                break;
            case EventPropertyType.Date:
                AppendDate(ts, sb);
                break;
            case EventPropertyType.Time:
                AppendTime(ts, sb);
                break;
            case EventPropertyType.Timestamp:
                AppendDate(ts, sb);
                sb.Append(' ');
                AppendTime(ts, sb);
                break;
            case EventPropertyType.TimeZone:
                // Picks one of two constant zone texts by whether the local time zone is in
                // daylight saving time at the event's timestamp.
                sb.Append(System.TimeZoneInfo.Local.IsDaylightSavingTime(ts) ? Constants.ISO_8601_DAYLIGHT_SAVINGS_TIME_ZONE : Constants.ISO_8601_TIME_ZONE);
                break;
            case EventPropertyType.MonthName:
                // Month runs from 1 to 12, so subtracting one gives a zero-based index.
                sb.Append(monthNames[ts.Month - 1]);
                break;
            case EventPropertyType.MonthShortName:
                sb.Append(monthShortNames[ts.Month - 1]);
                break;
            case EventPropertyType.Weekday:
                // ISO 8601 numbering: Monday is 1, Sunday is 7.
                sb.Append(ts.DayOfWeek == System.DayOfWeek.Sunday ? 7 : (int) ts.DayOfWeek);
                break;
            case EventPropertyType.WeekdayName:
                // Unlike the numeric Weekday, the name tables are indexed directly by DayOfWeek,
                // where Sunday is 0.
                sb.Append(weekdayNames[(int) ts.DayOfWeek]);
                break;
            case EventPropertyType.WeekdayShortName:
                sb.Append(weekdayShortNames[(int) ts.DayOfWeek]);
                break;
            case EventPropertyType.DayOfYear:
                sb.Append(ts.DayOfYear);
                break;
            case EventPropertyType.WeekOfMonth:
                // Days 1-7 are week 1, days 8-14 week 2, and so on.
                sb.Append((ts.Day - 1) / 7 + 1);
                break;
            case EventPropertyType.WeekOfYear:
                // Week 1 is the first week, starting on Monday, that has at least four days in the
                // new year. The invariant calendar is used, so the current culture does not change
                // the number.
                sb.Append(CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(ts, CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday));
                break;
            }
        }

        private static void AppendYear(System.DateTime ts, StringBuilder sb) {
            // Years below the table's length are taken from the table; later years fall back to
            // the plain number.
            if (ts.Year < yearStrings.Length) {
                sb.Append(yearStrings[ts.Year]);
            } else {
                sb.Append(ts.Year);
            }
        }

        /// <summary>
        /// yyyy-MM-dd
        /// </summary>
        private static void AppendDate(System.DateTime ts, StringBuilder sb) {
            AppendYear(ts, sb);
            sb.Append('-').Append(dateStrings[ts.Month]).Append('-').Append(dateStrings[ts.Day]);
        }

        /// <summary>
        /// HH:mm:ss.fff
        /// </summary>
        private static void AppendTime(System.DateTime ts, StringBuilder sb) {
            // Each field comes from the same tables as the single-field tokens, so {time} and
            // {hour}:{minute} give matching text for the same event.
            sb.Append(dateStrings[ts.Hour]).Append(':').Append(dateStrings[ts.Minute]).Append(':');
            sb.Append(dateStrings[ts.Second]).Append('.').Append(millisecondStrings[ts.Millisecond]);
        }
    }
}
