/*
 * Writes data on one line after a prefix: scalars by the DataFormatter settings, lists as
 * [a, b], maps as {key=value, ...}, nested to MaximumDepth. There is no prefix unless one is set;
 * null data writes nothing, not even the prefix, so "{msg}{data}" ends at the message when there
 * is no data.
 */
using System.Collections;

namespace GALVETIX.Common.Logger.Logging.DataFormatters {

    public sealed class FlatDataFormatter : GALVETIX.Common.Logger.Logging.DataFormatter {
        private string prefix = null;

        public string Prefix {
            get {
                return prefix;
            }
            set {
                prefix = value;
            }
        }

        public override string Format(object o) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(64);
            Format(o, sb);
            return sb.ToString();
        }

        public override void Format(object o, System.Text.StringBuilder sb) {
            if (o == null) {
                return;
            }
            sb.Append(prefix);
            FormatData(o, sb, 1);
        }

        private void FormatData(object data, System.Text.StringBuilder sb, int depth) {
            string s = FormatScalar(data);
            if (s != null || depth >= MaximumDepth) {
                sb.Append(s != null ? s : data.ToString());
                return;
            }
            bool first = true;
            if (data is IDictionary) {
                sb.Append('{');
                foreach (DictionaryEntry entry in (IDictionary) data) {
                    if (!first) {
                        sb.Append(", ");
                    }
                    first = false;
                    FormatData(entry.Key, sb, depth + 1);
                    sb.Append('=');
                    FormatData(entry.Value, sb, depth + 1);
                }
                sb.Append('}');
            } else {
                sb.Append('[');
                foreach (object item in (IEnumerable) data) {
                    if (!first) {
                        sb.Append(", ");
                    }
                    first = false;
                    FormatData(item, sb, depth + 1);
                }
                sb.Append(']');
            }
        }

        public override GALVETIX.Common.Logger.Logging.DataFormatter Copy() {
            FlatDataFormatter copy = new FlatDataFormatter();
            CopySettingsTo(copy);
            copy.prefix = prefix;
            return copy;
        }
    }
}
