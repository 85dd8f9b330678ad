/*
 * Splits a pattern into tokens. A pattern is literal text with named values in braces,
 * {name} or {name:modifier,modifier}; see Token for the modifiers and the table below for the
 * names. {prop:key} prints the event property named key. Path separators become separator tokens,
 * so a file path pattern can tell its directory from its file name. An unknown name or modifier,
 * an unclosed brace, or a kind of value the parser was built to refuse throws ArgumentException,
 * before any caller has changed its pattern.
 */
using System;
using System.Collections;
using System.Text;

namespace GALVETIX.Common.Logger.Logging.Common.Pattern {

    /// <summary>
    /// The allowed-kind flags are fixed per instance, so one parser can run Parse many times; the
    /// name table is static and shared.
    /// </summary>
    internal sealed class PatternParser {
        /// <summary>
        /// The only name whose first modifier is a property key rather than a format modifier.
        /// </summary>
        private const string PROPERTY_NAME = "prop";

        /// <summary>
        /// Name -> EventPropertyType or ContextPropertyType member, or TokenType for msg, data and
        /// event.
        /// </summary>
        private static Hashtable names = CreateNames();

        /// <summary>
        /// Checked in ParseToken: a known name of a refused kind throws instead of turning into
        /// text.
        /// </summary>
        private bool isContextPropertyAllowed;
        private bool isEventPropertyAllowed;
        private bool isEventAllowed;
        private bool isMessageAllowed;
        private bool isDataAllowed;

        public PatternParser(bool _isContextPropertyAllowed, bool _isEventPropertyAllowed, bool _isEventAllowed, bool _isMessageAllowed, bool _isDataAllowed) {
            isContextPropertyAllowed = _isContextPropertyAllowed;
            isEventPropertyAllowed = _isEventPropertyAllowed;
            isEventAllowed = _isEventAllowed;
            isMessageAllowed = _isMessageAllowed;
            isDataAllowed = _isDataAllowed;
        }

        /// <summary>
        /// Keys are compared case-sensitively, so {MSG} is an unknown token; msg and message both
        /// give a message token.
        /// </summary>
        private static Hashtable CreateNames() {
            Hashtable h = new Hashtable();
            h["msg"] = TokenType.Message;
            h["message"] = TokenType.Message;
            h["data"] = TokenType.Data;
            h["event"] = TokenType.Event;
            h["an"] = ContextPropertyType.ApplicationName;
            h["sn"] = ContextPropertyType.SystemName;
            h["un"] = ContextPropertyType.UserName;
            h["tn"] = ContextPropertyType.ThreadName;
            h["tp"] = ContextPropertyType.ThreadPriority;
            h[PROPERTY_NAME] = ContextPropertyType.Property;
            h["lid"] = EventPropertyType.LevelID;
            h["ln"] = EventPropertyType.LevelName;
            h["lp"] = EventPropertyType.LevelPriority;
            h["id"] = EventPropertyType.ID;
            h["cat"] = EventPropertyType.Category;
            h["code"] = EventPropertyType.Code;
            h["year"] = EventPropertyType.Year;
            h["month"] = EventPropertyType.Month;
            h["day"] = EventPropertyType.Day;
            h["hour"] = EventPropertyType.Hour;
            h["min"] = EventPropertyType.Minute;
            h["sec"] = EventPropertyType.Second;
            h["ms"] = EventPropertyType.Millisecond;
            h["date"] = EventPropertyType.Date;
            h["time"] = EventPropertyType.Time;
            h["ts"] = EventPropertyType.Timestamp;
            h["z"] = EventPropertyType.TimeZone;
            h["mn"] = EventPropertyType.MonthName;
            h["msn"] = EventPropertyType.MonthShortName;
            h["wd"] = EventPropertyType.Weekday;
            h["wdn"] = EventPropertyType.WeekdayName;
            h["wdsn"] = EventPropertyType.WeekdayShortName;
            h["doy"] = EventPropertyType.DayOfYear;
            h["wom"] = EventPropertyType.WeekOfMonth;
            h["woy"] = EventPropertyType.WeekOfYear;
            return h;
        }

        /// <summary>
        /// Text outside braces builds up until a brace or separator flushes it. For example,
        /// "logs/{year}.txt" gives Text "logs", Separator "/", a Year token and Text ".txt". An
        /// empty pattern gives an empty array.
        /// </summary>
        public Token[] Parse(string pattern) {
            if (pattern == null) {
                throw new ArgumentNullException();
            }
            ArrayList tokens = new ArrayList();
            StringBuilder text = new StringBuilder();
            int i = 0;
            while (i < pattern.Length) {
                char c = pattern[i];
                if (c == '{') {
                    // Takes the first '}' after the '{', so a '{' inside braces becomes part of
                    // the name and is rejected. There is no escape for a literal brace, and a '}'
                    // with no '{' before it stays plain text.
                    int end = pattern.IndexOf('}', i + 1);
                    if (end < 0) {
                        throw new ArgumentException("Unclosed '{' at position " + i + " of pattern: " + pattern);
                    }
                    // Flushing before adding keeps tokens in pattern order.
                    AddText(tokens, text);
                    tokens.Add(ParseToken(pattern.Substring(i, end - i + 1)));
                    i = end + 1;
                } else if (c == System.IO.Path.DirectorySeparatorChar || c == System.IO.Path.AltDirectorySeparatorChar) {
                    AddText(tokens, text);
                    tokens.Add(new Token(TokenType.Separator, c.ToString()));
                    i++;
                } else {
                    text.Append(c);
                    i++;
                }
            }
            // Flushes text that follows the last token or separator.
            AddText(tokens, text);
            return (Token[]) tokens.ToArray(typeof(Token));
        }

        /// <summary>
        /// Adds nothing when no text is pending, so adjacent tokens get no empty Text token between
        /// them; clears the builder for the next run.
        /// </summary>
        private static void AddText(ArrayList tokens, StringBuilder text) {
            if (text.Length > 0) {
                tokens.Add(new Token(TokenType.Text, text.ToString()));
                text.Length = 0;
            }
        }

        /// <summary>
        /// source is the whole token with its braces.
        /// </summary>
        private Token ParseToken(string source) {
            // Strips the braces and splits on ':'. "{ts:10w,uc}" gives name "ts" and modifiers
            // "10w" and "uc". A second ':' makes parts longer than two and is refused below.
            string[] parts = source.Substring(1, source.Length - 2).Split(':');
            string name = parts[0].Trim();
            string[] modifiers = parts.Length > 1 ? parts[1].Split(',') : new string[0];
            if (parts.Length > 2 || !names.ContainsKey(name)) {
                throw new ArgumentException("Unknown token " + source);
            }
            object kind = names[name];
            Token token;
            int first = 0;
            if (kind is TokenType) {
                TokenType type = (TokenType) kind;
                if ((type == TokenType.Message && !isMessageAllowed) || (type == TokenType.Data && !isDataAllowed) || (type == TokenType.Event && !isEventAllowed)) {
                    throw new ArgumentException("Token " + source + " is not allowed here");
                }
                // Of msg, data and event, only msg may carry modifiers.
                if (type != TokenType.Message && modifiers.Length > 0) {
                    throw new ArgumentException("Token " + source + " takes no modifiers");
                }
                token = new Token(type, source);
            } else if (kind is ContextPropertyType) {
                if (!isContextPropertyAllowed) {
                    throw new ArgumentException("Token " + source + " is not allowed here");
                }
                string propertyName = null;
                // The first modifier is the property key: "{prop:user,8w}" gives key "user", and
                // first = 1 leaves only "8w" to be read as a format modifier.
                if (name == PROPERTY_NAME) {
                    if (modifiers.Length == 0 || modifiers[0].Trim().Length == 0) {
                        throw new ArgumentException("Token " + source + " needs a property name");
                    }
                    propertyName = modifiers[0].Trim();
                    first = 1;
                }
                token = new Token(source, (ContextPropertyType) kind, propertyName);
            } else {
                if (!isEventPropertyAllowed) {
                    throw new ArgumentException("Token " + source + " is not allowed here");
                }
                token = new Token(source, (EventPropertyType) kind);
            }
            // "uc" gives kind 'u' with value 0. Digits followed by w or l give that letter and the
            // number, so "12w" gives 'w' and 12. NumberStyles.None refuses signs and spaces, so
            // "-3w" throws, as do "w" alone, an overflowing number and the empty modifier left by
            // a trailing comma.
            if (modifiers.Length > first) {
                char[] kinds = new char[modifiers.Length - first];
                int[] values = new int[kinds.Length];
                for (int n = first; n < modifiers.Length; n++) {
                    string modifier = modifiers[n].Trim();
                    int value;
                    if (modifier == "uc") {
                        kinds[n - first] = 'u';
                    } else if (modifier.Length > 1 && (modifier.EndsWith("w") || modifier.EndsWith("l"))
                               && int.TryParse(modifier.Substring(0, modifier.Length - 1), System.Globalization.NumberStyles.None, null, out value)) {
                        kinds[n - first] = modifier[modifier.Length - 1];
                        values[n - first] = value;
                    } else {
                        throw new ArgumentException("Unknown modifier '" + modifier + "' in token " + source);
                    }
                }
                // kinds and values are parallel arrays of the same length, one entry per format
                // modifier.
                token.SetModifiers(kinds, values);
            }
            return token;
        }
    }
}
