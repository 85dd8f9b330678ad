/*
 * Serializes an arbitrary object graph into XML text appended to a StringBuilder, and tags each
 * element with a type attribute such as string, integer, duration, list or map. The constructors
 * and the XMLFormatOptions setter copy the options and call Initialize, which prebuilds every
 * start and end tag string; FormatData then reads those cached tags on each call. FormatData
 * recurses through arrays, dictionaries and other enumerables, and uses a depth count both for
 * indentation and for the MaximumDepth cut-off. Every text value passes through Escape before it
 * is appended, and types it does not recognize go to a registered TypeFormatter or, failing that,
 * to ToString.
 */
namespace GALVETIX.Common.Logger.Logging.DataFormatters {

    /// <summary>
    /// The XMLDataFormatter class does just what you think it would.  It writes out data into a
    /// hierarchical structure.  Lists will appear as a series of value tags.  Dictionaries are
    /// written out as a series of entry elements each with key and value element.
    /// </summary>
    public sealed class XMLDataFormatter : DataFormatter {
        // This is a little embarrassing, we should really be using a good regular expression
        // class here.
        private const string AMPERSAND = "&";
        private const string APOSTROPHE = "'";
        private const string BLANK_STRING = "";
        private const string COLON = ":";
        private const string GREATER_THAN = ">";
        private const string HYPHEN = "-";
        private const string LESS_THAN = "<";
        private const string PERIOD = ".";
        private const string QUOTE = "\"";
        private const string SPACE = " ";
        private const string UNDERSCORE = "_";

        private const char AMPERSAND_CHAR = '&';
        private const char APOSTROPHE_CHAR = '\'';
        private const char COLON_CHAR = ':';
        private const char GREATER_THAN_CHAR = '>';
        private const char HYPHEN_CHAR = '-';
        private const char LESS_THAN_CHAR = '<';
        private const char PERIOD_CHAR = '.';
        private const char QUOTE_CHAR = '"';
        private const char SPACE_CHAR = ' ';
        private const char UNDERSCORE_CHAR = '_';

        /// <summary>
        /// Only the space and the unaccented ASCII letters pass ValidateXMLName, which maps hyphens
        /// and underscores to spaces before checking.
        /// </summary>
        private const string VALID_XML_NAME_CHARACTERS = " abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// Standard .NET custom format: the quoted literals emit the hyphens, T, colons and period,
        /// fff gives milliseconds and zzz the UTC offset in hours and minutes. Both constructors
        /// assign it as the default dateTimeFormat for DateTime values.
        /// </summary>
        private const string TIMESTAMP_FORMAT = "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffzzz";

        /// <summary>
        /// START_TAG_END closes the quoted type value and then the start tag, so every typed
        /// element is written as startTag, typeAttribute, descriptor, START_TAG_END.
        /// </summary>
        private const string START_TAG_END = "\">";
        private const string SINGLE_TAG_END = "\"/>";

        private const char T_CHAR = 'T';
        /// <summary>
        /// Letters of the duration text written by the TimeSpan branch: P opens it, and H, M and S
        /// follow the hours, minutes and seconds.
        /// </summary>
        private const char P_CHAR = 'P';
        private const char H_CHAR = 'H';
        private const char M_CHAR = 'M';
        private const char S_CHAR = 'S';

        /// <summary>
        /// Written between the day count and the hours in the duration text, joining the D unit and
        /// the T separator.
        /// </summary>
        private const string DT = "DT";

        /// <summary>
        /// Entities used by Escape; each pairs with the single-character constant of the same name
        /// above.
        /// </summary>
        private const string AMPERSAND_ESCAPE = "&amp;";
        private const string APOSTROPHE_ESCAPE = "&apos;";
        private const string LESS_THAN_ESCAPE = "&lt;";
        private const string GREATER_THAN_ESCAPE = "&gt;";
        private const string QUOTE_ESCAPE = "&quot;";

        /// <summary>
        /// Values written into the type attribute. The list descriptor is shared by arrays and
        /// non-dictionary enumerables, and every integral primitive shares the integer descriptor.
        /// </summary>
        private const string nullTypeDescriptor = "null";
        private const string nullValue = "null";
        private const string binaryTypeDescriptor = "binary";
        private const string booleanTypeDescriptor = "boolean";
        private const string dateTimeTypeDescriptor = "dateTime";
        private const string decimalTypeDescriptor = "decimal";
        private const string doubleTypeDescriptor = "double";
        private const string timespanTypeDescriptor = "duration";
        private const string floatTypeDescriptor = "float";
        private const string integerTypeDescriptor = "integer";
        private const string stringTypeDescriptor = "string";
        private const string listTypeDescriptor = "list";
        private const string dictionaryTypeDescriptor = "map";
        private const string xmlTypeDescriptor = "xml";

        /// <summary>
        /// Indexed by TimeSpan.Milliseconds when the fraction of a duration is written.
        /// </summary>
        private static string[] millisecondStrings = GALVETIX.Common.Logger.Logging.Common.Constants.MillisecondStrings;

        /// <summary>
        /// CRLF, which begins every indented line.
        /// </summary>
        private static string NEW_LINE = new string(new char[] { '\r', '\n' });

        /// <summary>
        /// Default names. Initialize passes each one through the options' GetFormattedElementName
        /// or GetFormattedAttributeName, so the cached tags hold the formatted forms, not these
        /// literals.
        /// </summary>
        private string dataElementName = "data";
        private string typeAttributeName = "type";
        private string entryElementName = "entry";
        private string keyElementName = "key";
        private string valueElementName = "value";

        /// <summary>
        /// Tag strings built by Initialize. The data, key and value start tags end with a space
        /// because a type attribute always follows; the entry start tag is already closed because
        /// entries carry no type.
        /// </summary>
        private string dataStartTag;
        private string dataEndTag;
        private string valueStartTag;
        private string valueEndTag;
        private string entryStartTag;
        private string entryEndTag;
        private string keyStartTag;
        private string keyEndTag;
        private string typeAttribute;
        /// <summary>
        /// Initialize replaces this with IndentationWidth spaces; newLineIndentation is always a
        /// CRLF followed by one indentation unit.
        /// </summary>
        private string indentation = "   ";
        private string newLineIndentation = XMLDataFormatter.NEW_LINE + "   ";

        private GALVETIX.Common.Logger.Logging.Xml.XMLFormatOptions xmlFormatOptions;

        /// <summary>
        /// Keeps its own Copy() of the options, so later changes to the caller's object do not
        /// alter the cached tags. Null throws ArgumentNullException.
        /// </summary>
        public XMLDataFormatter(GALVETIX.Common.Logger.Logging.Xml.XMLFormatOptions options) {
            if (options == null) {
                throw new System.ArgumentNullException();
            }
            this.xmlFormatOptions = options.Copy();

            // Sets the inherited default, so DateTime values get this timestamp format unless a
            // caller changes dateTimeFormat.
            this.dateTimeFormat = TIMESTAMP_FORMAT;
            Initialize();
        }

        public XMLDataFormatter() {
            this.xmlFormatOptions = new GALVETIX.Common.Logger.Logging.Xml.XMLFormatOptions();

            this.dateTimeFormat = TIMESTAMP_FORMAT;
            Initialize();
        }

        /// <summary>
        /// Rebuilds every cached tag and both indentation strings from xmlFormatOptions. It must
        /// run whenever the options change, because FormatData reads only the cached strings.
        /// </summary>
        private void Initialize() {
            // The XMLFormatOptions setter already holds this lock when it calls here; .NET
            // monitors are reentrant, so the nested lock does not block.
            lock (monitor) {
                GALVETIX.Common.Logger.Logging.Xml.XMLFormatOptions options = xmlFormatOptions;
                // Example: IndentationWidth 3 gives three spaces, and newLineIndentation becomes
                // CRLF plus three spaces.
                this.indentation = "".PadLeft(options.IndentationWidth);
                this.newLineIndentation = NEW_LINE + this.indentation;

                string name = options.GetFormattedElementName(dataElementName);
                this.dataStartTag = "<" + name + " ";
                this.dataEndTag = "</" + name + ">";
                name = options.GetFormattedElementName(entryElementName);
                this.entryStartTag = "<" + name + ">";
                this.entryEndTag = "</" + name + ">";
                name = options.GetFormattedElementName(keyElementName);
                this.keyStartTag = "<" + name + " ";
                this.keyEndTag = "</" + name + ">";
                name = options.GetFormattedElementName(valueElementName);
                this.valueStartTag = "<" + name + " ";
                this.valueEndTag = "</" + name + ">";
                // Ends with the opening quote, so the descriptor and START_TAG_END complete the
                // attribute.
                this.typeAttribute = options.GetFormattedAttributeName(typeAttributeName) + "=\"";
            }
        }

        /// <summary>
        /// Write-only. Stores a Copy() of the value and re-runs Initialize under the lock, so the
        /// tags and indentation follow the new options. Null throws.
        /// </summary>
        public GALVETIX.Common.Logger.Logging.Xml.XMLFormatOptions XMLFormatOptions {
            set {
                if (value == null) {
                    throw new System.ArgumentNullException();
                }
                lock (monitor) {
                    this.xmlFormatOptions = value.Copy();
                    Initialize();
                }
            }
        }

        /// <summary>
        /// Convenience overload that starts a 128-character buffer and returns its text.
        /// </summary>
        public override string Format(object o) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(128);
            Format(o, sb);
            return sb.ToString();
        }

        /// <summary>
        /// The root element uses the data tags at depth 1 and appends into the caller's buffer.
        /// </summary>
        public override void Format(object o, System.Text.StringBuilder sb) {
            FormatData(o, sb, 1, dataStartTag, dataEndTag);
        }

        /// <summary>
        /// The first branch that matches the runtime type wins, so the order of checks matters:
        /// strings come before enumerables, arrays before dictionaries, and XmlDocument before
        /// XmlNode. Collections reached at a depth of MaximumDepth or more skip their branch and
        /// end at the ToString fallback at the bottom, typed as string.
        /// </summary>
        private void FormatData(object data, System.Text.StringBuilder sb, int depth, string startTag, string endTag) {
            // Each element starts on a new line with depth indentation units. Example: width 3 at
            // depth 2 gives CRLF plus six spaces.
            if (xmlFormatOptions.IsIndentationEnabled) {
                sb.Append(newLineIndentation);
                for (int n = 1; n < depth; n++) {
                    sb.Append(indentation);
                }
            }

            // Null gets the null type and the literal text null, so it never reaches GetType.
            if (data == null) {
                sb.Append(startTag).Append(typeAttribute).Append(nullTypeDescriptor).Append(START_TAG_END);
                sb.Append(nullValue);
                sb.Append(endTag);
                return;
            }

            System.Type type = data.GetType();
            // Tested before the collection branches; otherwise a string, being IEnumerable, would
            // be written as a list of characters.
            if (type == DataFormatter.STRING) {
                sb.Append(startTag).Append(typeAttribute).Append(stringTypeDescriptor).Append(START_TAG_END);
                sb.Append(Escape((string) data));
                sb.Append(endTag);
                return;
            }

            if (type.IsPrimitive) {
                // Boolean text comes from the inherited trueValue and falseValue and is escaped
                // like any other text.
                if (type == DataFormatter.BOOLEAN) {
                    sb.Append(startTag).Append(typeAttribute).Append(booleanTypeDescriptor).Append(START_TAG_END);
                    sb.Append(Escape((bool) data ? trueValue : falseValue));
                    sb.Append(endTag);
                    return;
                } else if (type == DataFormatter.INT32) {
                    sb.Append(startTag).Append(typeAttribute).Append(integerTypeDescriptor).Append(START_TAG_END);
                    string format = integerFormat;
                    if (format != null) {
                        sb.Append(Escape(((int) data).ToString(format)));
                    } else {
                        sb.Append(Escape(data.ToString()));
                    }
                    sb.Append(endTag);
                    return;
                } else if (type == DataFormatter.INT64) {
                    sb.Append(startTag).Append(typeAttribute).Append(integerTypeDescriptor).Append(START_TAG_END);
                    string format = longFormat;
                    if (format != null) {
                        sb.Append(Escape(((long) data).ToString(format)));
                    } else {
                        sb.Append(Escape(data.ToString()));
                    }
                    sb.Append(endTag);
                    return;
                } else if (type == DataFormatter.SINGLE) {
                    sb.Append(startTag).Append(typeAttribute).Append(floatTypeDescriptor).Append(START_TAG_END);
                    string format = floatFormat;
                    if (format != null) {
                        sb.Append(Escape(((float) data).ToString(format)));
                    } else {
                        sb.Append(Escape(data.ToString()));
                    }
                    sb.Append(endTag);
                    return;
                } else if (type == DataFormatter.DOUBLE) {
                    sb.Append(startTag).Append(typeAttribute).Append(doubleTypeDescriptor).Append(START_TAG_END);
                    string format = doubleFormat;
                    if (format != null) {
                        sb.Append(Escape(((double) data).ToString(format)));
                    } else {
                        sb.Append(Escape(data.ToString()));
                    }
                    sb.Append(endTag);
                    return;
                } else if (type == DataFormatter.INT16) {
                    sb.Append(startTag).Append(typeAttribute).Append(integerTypeDescriptor).Append(START_TAG_END);
                    string format = integerFormat;
                    if (format != null) {
                        sb.Append(Escape(((short) data).ToString(format)));
                    } else {
                        sb.Append(Escape(data.ToString()));
                    }
                    sb.Append(endTag);
                    return;
                } else if (type == DataFormatter.UINT16) {
                    sb.Append(startTag).Append(typeAttribute).Append(integerTypeDescriptor).Append(START_TAG_END);
                    string format = integerFormat;
                    if (format != null) {
                        sb.Append(Escape(((ushort) data).ToString(format)));
                    } else {
                        sb.Append(Escape(data.ToString()));
                    }
                    sb.Append(endTag);
                    return;
                } else if (type == DataFormatter.UINT32) {
                    sb.Append(startTag).Append(typeAttribute).Append(integerTypeDescriptor).Append(START_TAG_END);
                    string format = integerFormat;
                    if (format != null) {
                        sb.Append(Escape(((uint) data).ToString(format)));
                    } else {
                        sb.Append(Escape(data.ToString()));
                    }
                    sb.Append(endTag);
                    return;
                } else if (type == DataFormatter.UINT64) {
                    sb.Append(startTag).Append(typeAttribute).Append(integerTypeDescriptor).Append(START_TAG_END);
                    string format = longFormat;
                    if (format != null) {
                        sb.Append(Escape(((ulong) data).ToString(format)));
                    } else {
                        sb.Append(Escape(data.ToString()));
                    }
                    sb.Append(endTag);
                    return;
                } else if (type == DataFormatter.BYTE) {
                    sb.Append(startTag).Append(typeAttribute).Append(integerTypeDescriptor).Append(START_TAG_END);
                    string format = integerFormat;
                    if (format != null) {
                        sb.Append(Escape(((byte) data).ToString(format)));
                    } else {
                        sb.Append(Escape(data.ToString()));
                    }
                    sb.Append(endTag);
                    return;
                } else if (type == DataFormatter.SBYTE) {
                    sb.Append(startTag).Append(typeAttribute).Append(integerTypeDescriptor).Append(START_TAG_END);
                    string format = integerFormat;
                    if (format != null) {
                        sb.Append(Escape(((sbyte) data).ToString(format)));
                    } else {
                        sb.Append(Escape(data.ToString()));
                    }
                    sb.Append(endTag);
                    return;
                } else if (type == DataFormatter.CHAR) {
                    sb.Append(startTag).Append(typeAttribute).Append(stringTypeDescriptor).Append(START_TAG_END);
                    sb.Append(Escape(data.ToString()));
                    sb.Append(endTag);
                    return;
                }
            } else {
                // DateTime uses dateTimeFormat, which the constructors set to TIMESTAMP_FORMAT.
                if (type == DataFormatter.DATE_TIME) {
                    sb.Append(startTag).Append(typeAttribute).Append(dateTimeTypeDescriptor).Append(START_TAG_END);
                    string format = dateTimeFormat;
                    if (format != null) {
                        sb.Append(Escape(((System.DateTime) data).ToString(format)));
                    } else {
                        sb.Append(Escape(data.ToString()));
                    }
                    sb.Append(endTag);
                    return;
                } else if (type == DataFormatter.DECIMAL) {
                    sb.Append(startTag).Append(typeAttribute).Append(decimalTypeDescriptor).Append(START_TAG_END);
                    string format = decimalFormat;
                    if (format != null) {
                        sb.Append(Escape(((decimal) data).ToString(format)));
                    } else {
                        sb.Append(Escape(data.ToString()));
                    }
                    sb.Append(endTag);
                    return;
                } else if (data is System.Xml.XmlDocument) {
                    sb.Append(startTag).Append(typeAttribute).Append(xmlTypeDescriptor).Append(START_TAG_END);
                    System.Xml.XmlDocument document = (System.Xml.XmlDocument) data;
                    document.WriteContentTo(new System.Xml.XmlTextWriter(new System.IO.StringWriter(sb)));
                    sb.Append(endTag);
                    return;
                } else if (data is System.Xml.XmlNode) {
                    sb.Append(startTag).Append(typeAttribute).Append(xmlTypeDescriptor).Append(START_TAG_END);
                    System.Xml.XmlNode node = (System.Xml.XmlNode) data;
                    node.WriteTo(new System.Xml.XmlTextWriter(new System.IO.StringWriter(sb)));
                    sb.Append(endTag);
                    return;
                } else if (type == DataFormatter.TIMESPAN) {
                    System.TimeSpan span = (System.TimeSpan) data;
                    sb.Append(startTag).Append(typeAttribute).Append(timespanTypeDescriptor).Append(START_TAG_END);
                    sb.Append(P_CHAR);
                    sb.Append(span.Days).Append(DT);
                    sb.Append(span.Hours).Append(H_CHAR);
                    sb.Append(span.Minutes).Append(M_CHAR);
                    sb.Append(span.Seconds);
                    if (span.Milliseconds > 0) {
                        sb.Append(PERIOD_CHAR).Append(millisecondStrings[span.Milliseconds]);
                    }
                    sb.Append(S_CHAR);
                    sb.Append(endTag);
                    return;
                } else if (type.IsArray) {
                    if (depth < MaximumDepth) {
                        sb.Append(startTag).Append(typeAttribute).Append(listTypeDescriptor).Append(START_TAG_END);
                        int childDepth = depth + 1;
                        System.Array array = (System.Array) data;
                        for (int n = 0; n < array.Length; n++) {
                            FormatData(array.GetValue(n), sb, childDepth, valueStartTag, valueEndTag);
                        }
                        if (xmlFormatOptions.IsIndentationEnabled) {
                            sb.Append(newLineIndentation);
                            for (int n = 1; n < depth; n++) {
                                sb.Append(indentation);
                            }
                        }
                        sb.Append(endTag);
                        return;
                    }
                } else if (data is System.Collections.IDictionary) {
                    if (depth < MaximumDepth) {
                        sb.Append(startTag).Append(typeAttribute).Append(dictionaryTypeDescriptor).Append(START_TAG_END);
                        int childDepth = depth + 2;
                        System.Collections.IDictionary dict = (System.Collections.IDictionary) data;
                        // Keys come in the dictionary's own enumeration order, and each value is
                        // fetched again through the indexer.
                        foreach (object key in dict.Keys) {
                            if (xmlFormatOptions.IsIndentationEnabled) {
                                sb.Append(newLineIndentation);
                                for (int n = 0; n < depth; n++) {
                                    sb.Append(indentation);
                                }
                            }
                            sb.Append(entryStartTag);
                            FormatData(key, sb, childDepth, keyStartTag, keyEndTag);
                            FormatData(dict[key], sb, childDepth, valueStartTag, valueEndTag);
                            if (xmlFormatOptions.IsIndentationEnabled) {
                                sb.Append(newLineIndentation);
                                for (int n = 0; n < depth; n++) {
                                    sb.Append(indentation);
                                }
                            }
                            sb.Append(entryEndTag);
                        }
                        if (xmlFormatOptions.IsIndentationEnabled) {
                            sb.Append(newLineIndentation);
                            for (int n = 1; n < depth; n++) {
                                sb.Append(indentation);
                            }
                        }
                        sb.Append(endTag);
                        return;
                    }
                } else if (data is System.Collections.IEnumerable) {
                    if (depth < MaximumDepth) {
                        sb.Append(startTag).Append(typeAttribute).Append(listTypeDescriptor).Append(START_TAG_END);
                        int childDepth = depth + 1;
                        foreach (object item in (System.Collections.IEnumerable) data) {
                            FormatData(item, sb, childDepth, valueStartTag, valueEndTag);
                        }
                        if (xmlFormatOptions.IsIndentationEnabled) {
                            sb.Append(newLineIndentation);
                            for (int n = 1; n < depth; n++) {
                                sb.Append(indentation);
                            }
                        }
                        sb.Append(endTag);
                        return;
                    }
                } else {
                    // Remaining types are offered to a registered TypeFormatter, whose descriptor
                    // becomes the type attribute. Pass-through output is appended unescaped, so it
                    // must already be valid inside XML; other output is escaped.
                    GALVETIX.Common.Logger.Logging.TypeFormatter typeFormatter = GetTypeFormatter(type);
                    if (typeFormatter != null) {
                        sb.Append(startTag).Append(typeAttribute).Append(typeFormatter.SupportedTypeDescriptor).Append(START_TAG_END);
                        if (typeFormatter.IsPassThroughRequested) {
                            sb.Append(typeFormatter.Format(data));
                        } else {
                            sb.Append(Escape(typeFormatter.Format(data)));
                        }
                        sb.Append(endTag);
                        return;
                    }
                }
            }

            // I guess we don't know...just convert it to a string.
            sb.Append(startTag).Append(typeAttribute).Append(stringTypeDescriptor).Append(START_TAG_END);
            // Fallback for unknown types and for collections at or beyond MaximumDepth: the
            // ToString text, escaped and typed as string.
            sb.Append(Escape(data.ToString()));
            sb.Append(endTag);
        }

        /// <summary>
        /// Replaces the five XML special characters with entities and returns null for null;
        /// appending that null to a StringBuilder adds nothing. The ampersand must be replaced
        /// first, because a later pass would turn the &amp; of entities already inserted into
        /// &amp;amp;, so &lt; would end as &amp;amp;lt;. The IndexOf checks skip Replace when the
        /// character is absent.
        /// </summary>
        private static string Escape(string s) {
            if (s == null) {
                return null;
            }

            if (s.IndexOf(AMPERSAND_CHAR) >= 0) {
                s = s.Replace(AMPERSAND, AMPERSAND_ESCAPE);
            }
            if (s.IndexOf(APOSTROPHE_CHAR) >= 0) {
                s = s.Replace(APOSTROPHE, APOSTROPHE_ESCAPE);
            }
            if (s.IndexOf(LESS_THAN_CHAR) >= 0) {
                s = s.Replace(LESS_THAN, LESS_THAN_ESCAPE);
            }
            if (s.IndexOf(GREATER_THAN_CHAR) >= 0) {
                s = s.Replace(GREATER_THAN, GREATER_THAN_ESCAPE);
            }
            if (s.IndexOf(QUOTE_CHAR) >= 0) {
                s = s.Replace(QUOTE, QUOTE_ESCAPE);
            }
            return s;
        }

        /// <summary>
        /// Trims the name and rejects null or an empty result. It then maps hyphens and underscores
        /// to spaces and throws ArgumentException at the first character outside
        /// VALID_XML_NAME_CHARACTERS. Example: "my-name" returns "my name".
        /// </summary>
        private static string ValidateXMLName(string name) {
            if (name == null) {
                throw new System.ArgumentNullException();
            }
            name = name.Trim();
            if (name.Equals(BLANK_STRING)) {
                throw new System.ArgumentException("The name must contain characters");
            }

            name = name.Replace(HYPHEN, SPACE);
            name = name.Replace(UNDERSCORE, SPACE);

            for (int i = 0; i < name.Length; i++) {
                if (VALID_XML_NAME_CHARACTERS.IndexOf(name[i]) < 0) {
                    throw new System.ArgumentException("Character " + name[i] + " not allowed");
                }
            }
            return name;
        }

        /// <summary>
        /// Builds a fresh formatter and carries over the options, type formatters and formatting
        /// settings. Assigning through the XMLFormatOptions setter re-runs Initialize, so the new
        /// instance's cached tags match the copied options.
        /// </summary>
        public override GALVETIX.Common.Logger.Logging.DataFormatter Copy() {
            GALVETIX.Common.Logger.Logging.DataFormatters.XMLDataFormatter copy = new GALVETIX.Common.Logger.Logging.DataFormatters.XMLDataFormatter();
            copy.XMLFormatOptions = xmlFormatOptions.Copy();
            GALVETIX.Common.Logger.Logging.TypeFormatter[] typeFormatters = TypeFormatters;
            for (int n = 0; n < typeFormatters.Length; n++) {
                // Each type formatter is added as its own Copy() rather than the same instance.
                copy.AddTypeFormatter(typeFormatters[n].Copy());
            }
            copy.dateTimeFormat = dateTimeFormat;
            copy.decimalFormat = decimalFormat;
            copy.doubleFormat = doubleFormat;
            copy.falseValue = falseValue;
            copy.floatFormat = floatFormat;
            copy.integerFormat = integerFormat;
            copy.isKeySortingEnabled = isKeySortingEnabled;
            copy.isListSortingEnabled = isListSortingEnabled;
            copy.longFormat = longFormat;
            copy.trueValue = trueValue;
            return copy;
        }
    }
}
