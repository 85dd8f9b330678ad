/*
 * A one-line summary of an event (an e-mail address or subject, a queue message label): context
 * and event properties and the message, no data and no whole event. Line breaks in the values
 * become spaces.
 */
using System.Text;

namespace GALVETIX.Common.Logger.Logging.Common.Pattern.Patterns {

    public sealed class SummaryPattern : Pattern {
        private Token[] tokens;

        public SummaryPattern(string _pattern) {
            tokens = new PatternParser(true, true, false, true, false).Parse(_pattern);
        }

        public override string Format(GALVETIX.Common.Logger.Logging.Event _event) {
            StringBuilder sb = new StringBuilder(64);
            for (int i = 0; i < tokens.Length; i++) {
                tokens[i].Format(_event, sb);
            }
            return sb.Replace('\r', ' ').Replace('\n', ' ').ToString();
        }
    }
}
