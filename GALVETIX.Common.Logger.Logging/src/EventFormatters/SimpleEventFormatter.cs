/*
 * Writes each event as one line: a timestamp, then the message and the flat-formatted data when
 * they are present, ended by a CRLF.
 */
namespace GALVETIX.Common.Logger.Logging.EventFormatters {

    /// <summary>
    /// This EventFormatter is a very simple version of the PatternEventFormatter class.  It writes
    /// text in the following format:  YYYY-MM-DD HH:mm:SS.sss Message Data,
    /// where the Message is one or more string values concatenated together using spaces.
    /// </summary>
    public class SimpleEventFormatter : GALVETIX.Common.Logger.Logging.EventFormatter {

        private static string[] yearStrings = GALVETIX.Common.Logger.Logging.Common.Constants.YearStrings;
        private static string[] dateStrings = GALVETIX.Common.Logger.Logging.Common.Constants.DateStrings;
        private static string[] millisecondStrings = GALVETIX.Common.Logger.Logging.Common.Constants.MillisecondStrings;

        private static string NEW_LINE = new string(new char[] { '\r', '\n' });

        private const char COLON_CHAR = ':';
        private const char HYPHEN_CHAR = '-';
        private const char PERIOD_CHAR = '.';
        private const char SPACE_CHAR = ' ';

        /// <summary>
        /// FlatDataFormatter renders the data, and the CRLF suffix ends each event's line.
        /// </summary>
        public SimpleEventFormatter() {
            this.dataFormatter = new GALVETIX.Common.Logger.Logging.DataFormatters.FlatDataFormatter();
            this.suffix = NEW_LINE;
        }

        public override string Format(GALVETIX.Common.Logger.Logging.Event _event) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(128);
            // The year text comes from yearStrings when the year is an index within the table, and
            // from ToString otherwise. The month, day and time parts index dateStrings directly,
            // and the milliseconds index millisecondStrings.
            int year = _event.Timestamp.Year;
            if (year < yearStrings.Length) {
                sb.Append(yearStrings[year]).Append(HYPHEN_CHAR);
            } else {
                sb.Append(year.ToString()).Append(HYPHEN_CHAR);
            }
            sb.Append(dateStrings[_event.Timestamp.Month]).Append(HYPHEN_CHAR);
            sb.Append(dateStrings[_event.Timestamp.Day]).Append(SPACE_CHAR);
            sb.Append(dateStrings[_event.Timestamp.Hour]).Append(COLON_CHAR);
            sb.Append(dateStrings[_event.Timestamp.Minute]).Append(COLON_CHAR);
            sb.Append(dateStrings[_event.Timestamp.Second]).Append(PERIOD_CHAR);
            sb.Append(millisecondStrings[_event.Timestamp.Millisecond]);
            // The message and the data each add their own leading space only when they are
            // non-null.
            if (_event.Message != null) {
                sb.Append(SPACE_CHAR).Append(_event.Message);
            }
            if (_event.Data != null) {
                // Uses the string overload of Format, so the data is formatted in a buffer of its
                // own before being appended.
                sb.Append(SPACE_CHAR).Append(dataFormatter.Format(_event.Data));
            }
            sb.Append(suffix);
            return sb.ToString();
        }
    }
}
