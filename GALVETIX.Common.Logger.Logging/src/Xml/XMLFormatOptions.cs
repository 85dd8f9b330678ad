/*
 * How XMLDataFormatter writes its XML: the indentation and the case and word separator of element
 * and attribute names. A name's words are split at spaces, hyphens and underscores, so "entry key"
 * becomes entryKey (HeadsDownCamel, None), Entry_Key (HeadsUpCamel, Underscore) or ENTRY-KEY
 * (Upper, Hyphen).
 */
namespace GALVETIX.Common.Logger.Logging.Xml
{
    public sealed class XMLFormatOptions
    {
        /// <summary>
        /// Any of these characters ends a word, and runs of them yield no empty words.
        /// </summary>
        private static readonly char[] WORD_SEPARATORS = new char[] { ' ', '-', '_' };

        /// <summary>
        /// By default indentation is on at three spaces, and both element and attribute names use
        /// HeadsDownCamel with no separator.
        /// </summary>
        private int indentationWidth = 3;
        private bool isIndentationEnabled = true;
        private Case elementNameCase = Case.HeadsDownCamel;
        private Separator elementNameSeparator = Separator.None;
        private Case attributeNameCase = Case.HeadsDownCamel;
        private Separator attributeNameSeparator = Separator.None;

        public XMLFormatOptions()
        {
        }

        /// <summary>
        /// MemberwiseClone copies all six instance fields, so changing the copy leaves the original
        /// alone.
        /// </summary>
        public XMLFormatOptions Copy()
        {
            return (XMLFormatOptions) MemberwiseClone();
        }

        public int IndentationWidth
        {
            get { return indentationWidth; }
            // A negative width is stored as 0.
            set { indentationWidth = System.Math.Max(0, value); }
        }

        public bool IsIndentationEnabled
        {
            get { return isIndentationEnabled; }
            set { isIndentationEnabled = value; }
        }

        public Case ElementNameCase
        {
            get { return elementNameCase; }
            set { elementNameCase = value; }
        }

        public Separator ElementNameSeparator
        {
            get { return elementNameSeparator; }
            set { elementNameSeparator = value; }
        }

        public Case AttributeNameCase
        {
            get { return attributeNameCase; }
            set { attributeNameCase = value; }
        }

        public Separator AttributeNameSeparator
        {
            get { return attributeNameSeparator; }
            set { attributeNameSeparator = value; }
        }

        /// <summary>
        /// Element and attribute names are formatted independently, each with its own case and
        /// separator.
        /// </summary>
        public string GetFormattedElementName(string name)
        {
            return FormatName(name, elementNameCase, elementNameSeparator);
        }

        public string GetFormattedAttributeName(string name)
        {
            return FormatName(name, attributeNameCase, attributeNameSeparator);
        }

        private static string FormatName(string name, Case _case, Separator separator)
        {
            // A name made only of separators gives an empty result, and a null name throws from
            // Split.
            string[] words = name.Split(WORD_SEPARATORS, System.StringSplitOptions.RemoveEmptyEntries);
            System.Text.StringBuilder sb = new System.Text.StringBuilder(name.Length);
            for (int i = 0; i < words.Length; i++)
            {
                string word = words[i];
                // A separator goes only between words. Any value other than None or Hyphen writes
                // an underscore.
                if (i > 0 && separator != Separator.None)
                {
                    sb.Append(separator == Separator.Hyphen ? '-' : '_');
                }
                // Example: "XML data" with HeadsDownCamel lowercases the first word and
                // capitalizes the second, giving xmlData. HeadsUpCamel gives XmlData, because the
                // rest of each word is lowercased.
                if (_case == Case.Upper)
                {
                    sb.Append(word.ToUpperInvariant());
                }
                else if (_case == Case.Lower || (_case == Case.HeadsDownCamel && i == 0))
                {
                    sb.Append(word.ToLowerInvariant());
                }
                else
                {
                    // word[0] always exists because empty entries were removed. This branch
                    // handles HeadsUpCamel and every word after the first in HeadsDownCamel.
                    sb.Append(char.ToUpperInvariant(word[0])).Append(word.Substring(1).ToLowerInvariant());
                }
            }
            return sb.ToString();
        }
    }
}
