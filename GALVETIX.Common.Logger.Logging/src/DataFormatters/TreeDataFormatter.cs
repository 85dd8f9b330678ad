/*
 * Writes data as an indented outline for message bodies: a scalar as its text, a map as one
 * "key: value" line per entry, a list as one "- item" line per item; nested collections start on
 * the next line, one indentation (three spaces) deeper, down to MaximumDepth. Null writes nothing.
 */
using System.Collections;

namespace GALVETIX.Common.Logger.Logging.DataFormatters {

    public sealed class TreeDataFormatter : GALVETIX.Common.Logger.Logging.DataFormatter {
        private const string INDENTATION = "   ";
        private const char NEW_LINE = '\n';

        public override string Format(object o) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(256);
            Format(o, sb);
            return sb.ToString();
        }

        public override void Format(object o, System.Text.StringBuilder sb) {
            if (o == null) {
                return;
            }
            FormatData(o, sb, 1);
        }

        private void FormatData(object data, System.Text.StringBuilder sb, int depth) {
            string s = FormatScalar(data);
            if (s != null || depth >= MaximumDepth) {
                sb.Append(s != null ? s : data.ToString());
                return;
            }
            // Top-level lines follow the text before the data; nested ones go below their key.
            bool isLineStarted = depth > 1;
            if (data is IDictionary) {
                foreach (DictionaryEntry entry in (IDictionary) data) {
                    if (isLineStarted) {
                        NewLine(sb, depth);
                    }
                    isLineStarted = true;
                    string key = FormatScalar(entry.Key);
                    sb.Append(key != null ? key : entry.Key.ToString());
                    sb.Append(": ");
                    FormatData(entry.Value, sb, depth + 1);
                }
            } else {
                foreach (object item in (IEnumerable) data) {
                    if (isLineStarted) {
                        NewLine(sb, depth);
                    }
                    isLineStarted = true;
                    sb.Append("- ");
                    FormatData(item, sb, depth + 1);
                }
            }
        }

        private static void NewLine(System.Text.StringBuilder sb, int depth) {
            sb.Append(NEW_LINE);
            for (int n = 1; n < depth; n++) {
                sb.Append(INDENTATION);
            }
        }

        public override GALVETIX.Common.Logger.Logging.DataFormatter Copy() {
            TreeDataFormatter copy = new TreeDataFormatter();
            CopySettingsTo(copy);
            return copy;
        }
    }
}
