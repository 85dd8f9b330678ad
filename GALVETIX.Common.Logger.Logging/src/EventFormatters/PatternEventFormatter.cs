/*
 * Formats an event by walking a token list parsed from a pattern string. Each token appends
 * literal text, an event or context property, or the event's data through the data formatter into
 * one buffer. The pattern is parsed with the suffix appended at construction and whenever the
 * Pattern or Suffix setter runs, and Format reads the resulting tokens. Format also tracks output
 * length to size its next buffer: it grows to the longest sampled line and periodically falls back
 * to the default.
 */
namespace GALVETIX.Common.Logger.Logging.EventFormatters {

    /// <summary>
    /// This EventFormatter outputs a string using a variety of token types.
    /// </summary>
    public sealed class PatternEventFormatter : GALVETIX.Common.Logger.Logging.EventFormatter {
        // These are used to reduce the dependence on the CultureInfo class when performing
        // formatting of dates and times.  This allows a much higher performance rate.
        private static string timeZone = GALVETIX.Common.Logger.Logging.Common.Constants.ISO_8601_TIME_ZONE;
        private static string daylightSavingsTimeZone = GALVETIX.Common.Logger.Logging.Common.Constants.ISO_8601_DAYLIGHT_SAVINGS_TIME_ZONE;
        private static string[] monthNames = GALVETIX.Common.Logger.Logging.Common.Constants.MonthNames;
        private static string[] monthShortNames = GALVETIX.Common.Logger.Logging.Common.Constants.MonthShortNames;
        private static string[] weekdayNames = GALVETIX.Common.Logger.Logging.Common.Constants.WeekdayNames;
        private static string[] weekdayShortNames = GALVETIX.Common.Logger.Logging.Common.Constants.WeekdayShortNames;
        private static string[] yearStrings = GALVETIX.Common.Logger.Logging.Common.Constants.YearStrings;
        private static string[] dateStrings = GALVETIX.Common.Logger.Logging.Common.Constants.DateStrings;
        private static string[] millisecondStrings = GALVETIX.Common.Logger.Logging.Common.Constants.MillisecondStrings;

        private const char COLON_CHAR = ':';
        private const char HYPHEN_CHAR = '-';
        private const char PERIOD_CHAR = '.';
        private const char SPACE_CHAR = ' ';

        private const string BLANK_STRING = "";
        private const char SPACE = ' ';

        /// <summary>
        /// Starting buffer capacity, and the value bufferSize returns to at each periodic reset.
        /// </summary>
        private const int DEFAULT_BUFFER_SIZE = 64;

        /// <summary>
        /// This is the maximum number of samples to take before assessing the 
        /// contents of the string buffer to see if it needs to be reset.
        /// </summary>
        private const int SAMPLE_FREQUENCY = 5;

        /// <summary>
        /// When the number of "ticks" (a tick is period of time when an Event is received
        /// and the contents of the StringBuffer hasn't been assessed) will automatically
        /// reset the string buffer size.
        /// </summary>
        private const int BUFFER_SIZE_RESET_FREQUENCY = 1500;

        /// <summary>
        /// The set of tokens derived from parsing patternSource
        /// </summary>
        private GALVETIX.Common.Logger.Logging.Common.Pattern.Token[] tokens = null;

        /// <summary>
        /// The original pattern string
        /// </summary>
        private string patternSource = null;

        /// <summary>
        /// This is the size of the string buffer used when formatting. 
        /// </summary>
        private int bufferSize = DEFAULT_BUFFER_SIZE;

        /// <summary>
        /// A counter used to track the number of Events formatted
        /// </summary>
        private int sampleCount = 0;

        /// <summary>
        /// Counts the number of Events formatted, but unlike sampleCount
        /// does not reset.
        /// </summary>
        private int sampleTickCount = 0;

        private PatternEventFormatter() {
        }

        /// <summary>
        /// Null throws. The data formatter defaults to FlatDataFormatter. suffix is still null
        /// here, and concatenating null leaves the pattern unchanged.
        /// </summary>
        public PatternEventFormatter(string _pattern) {
            if (_pattern == null) {
                throw new System.ArgumentNullException();
            }
            dataFormatter = new GALVETIX.Common.Logger.Logging.DataFormatters.FlatDataFormatter();
            patternSource = _pattern;
            // All three parse sites pass the same parser arguments, so a pattern yields the same
            // tokens whichever path builds them.
            tokens = new GALVETIX.Common.Logger.Logging.Common.Pattern.PatternParser(true, true, false, true, true).Parse(patternSource + suffix);
        }

        /// <summary>
        /// Rebuilds the token list from patternSource and the new suffix whenever a suffix is
        /// set, and always accepts.
        /// </summary>
        protected override bool UpdateSuffix(string _newSuffix) {
            tokens = new GALVETIX.Common.Logger.Logging.Common.Pattern.PatternParser(true, true, false, true, true).Parse(patternSource + _newSuffix);
            return true;
        }

        public override string Format(GALVETIX.Common.Logger.Logging.Event _event) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bufferSize);
            GALVETIX.Common.Logger.Logging.Common.Pattern.Token token;

            for (int n = 0; n < tokens.Length; n++) {
                token = tokens[n];
                // Text and separator tokens are copied as they are, and property tokens write
                // straight into sb. The data token hands the event's data to the data formatter on
                // the same buffer; any other token type returns a string that is appended.
                switch (token.Type) {

                case GALVETIX.Common.Logger.Logging.Common.Pattern.TokenType.Text:
                case GALVETIX.Common.Logger.Logging.Common.Pattern.TokenType.Separator: {
                        sb.Append(token.Text);
                        break;
                    }
                case GALVETIX.Common.Logger.Logging.Common.Pattern.TokenType.ContextProperty:
                case GALVETIX.Common.Logger.Logging.Common.Pattern.TokenType.EventProperty: {
                        token.Format(_event, sb);
                        break;
                    }
                case GALVETIX.Common.Logger.Logging.Common.Pattern.TokenType.Data: {
                        dataFormatter.Format(_event.Data, sb);
                        break;
                    }
                default: {
                        sb.Append(token.Format(_event));
                        break;
                    }
                }
            }

            // The suffix is already the last part of the tokens.
            // Every fifth event the line length is sampled, and a length above bufferSize becomes
            // the new starting capacity. After 1500 samples, which is 7500 events, the capacity
            // drops back to 64, so one long line does not keep buffers large indefinitely.
            sampleCount++;

            if (sampleCount == SAMPLE_FREQUENCY) {
                int length = sb.Length;
                if (length > bufferSize) {
                    bufferSize = length;
                }
                sampleCount = 0;
                sampleTickCount++;
                if (sampleTickCount >= BUFFER_SIZE_RESET_FREQUENCY) {
                    bufferSize = DEFAULT_BUFFER_SIZE;
                    sampleTickCount = 0;
                }
            }
            return sb.ToString();
        }

        public string Pattern {
            get {
                return patternSource;
            }
            set {
                if (value == null) {
                    throw new System.ArgumentNullException();
                }

                // Parses before assigning, so a parse exception leaves both the old tokens and the
                // old pattern in place.
                lock (monitor) {
                    tokens = new GALVETIX.Common.Logger.Logging.Common.Pattern.PatternParser(true, true, false, true, true).Parse(value + suffix);
                    patternSource = value;
                }
            }
        }

        /// <summary>
        /// No header or footer is written around event lists.
        /// </summary>
        public override string GetEventListHeader() {
            return null;
        }

        public override string GetEventListFooter() {
            return null;
        }
    }
}
