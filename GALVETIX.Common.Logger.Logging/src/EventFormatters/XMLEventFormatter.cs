/*
 * Writes an event as one XML element: level, timestamp (ISO 8601 with the UTC offset), id,
 * category and code as attributes, then the escaped message, the context when the logger filled
 * it, and the data as XMLDataFormatter writes it.
 */
using System.Security;

namespace GALVETIX.Common.Logger.Logging.EventFormatters {

    public sealed class XMLEventFormatter : GALVETIX.Common.Logger.Logging.EventFormatter {
        /// <summary>
        /// Quoted separators print literally whatever the culture; fff gives milliseconds and zzz
        /// the offset as sign, hours and minutes, which fits the local time Event stores.
        /// </summary>
        private const string TIMESTAMP_FORMAT = "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffzzz";

        public XMLEventFormatter() {
            // With the XML data formatter, Data nests as XML inside the event element.
            dataFormatter = new GALVETIX.Common.Logger.Logging.DataFormatters.XMLDataFormatter();
        }

        public override string Format(GALVETIX.Common.Logger.Logging.Event _event) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(256);
            // The level name and numeric id need no escaping, since only the six fixed Level
            // instances exist and their names are plain words.
            sb.Append("<event level=\"").Append(_event.Level.Name);
            sb.Append("\" timestamp=\"").Append(_event.Timestamp.ToString(TIMESTAMP_FORMAT));
            sb.Append("\" id=\"").Append(_event.ID).Append('"');
            // Category and code are left out when null. SecurityElement.Escape turns quotes,
            // ampersands and angle brackets into entities, so a value cannot end the attribute.
            if (_event.Category != null) {
                sb.Append(" category=\"").Append(SecurityElement.Escape(_event.Category)).Append('"');
            }
            if (_event.Code != null) {
                sb.Append(" code=\"").Append(SecurityElement.Escape(_event.Code)).Append('"');
            }
            sb.Append('>');
            if (_event.Message != null) {
                sb.Append("<message>").Append(SecurityElement.Escape(_event.Message)).Append("</message>");
            }
            // Only FillContext sets ApplicationName, so the context element appears just for
            // events that a context-enabled logger filled. ThreadPriority is an enum name and is
            // not escaped.
            if (_event.ApplicationName != null) {
                sb.Append("<context application=\"").Append(SecurityElement.Escape(_event.ApplicationName));
                sb.Append("\" system=\"").Append(SecurityElement.Escape(_event.SystemName));
                sb.Append("\" user=\"").Append(SecurityElement.Escape(_event.UserName));
                sb.Append("\" thread=\"").Append(SecurityElement.Escape(_event.ThreadName));
                sb.Append("\" threadPriority=\"").Append(_event.ThreadPriority).Append("\"/>");
            }
            if (_event.Data != null) {
                // The data formatter writes into the same builder, before the closing tag.
                dataFormatter.Format(_event.Data, sb);
            }
            sb.Append("</event>");
            sb.Append(suffix);
            return sb.ToString();
        }
    }
}
