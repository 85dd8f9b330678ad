/*
 * A file path whose parts may come from the event, e.g. logs/{date}/{cat}.log. The flags tell
 * FileLogger how to treat it: static (no values at all), a static directory (no values before the
 * last separator), and volatile file or directory (a value that may change with every event, see
 * Token.IsVolatile).
 */
using System.Text;

namespace GALVETIX.Common.Logger.Logging.Common.Pattern.Patterns {

    public sealed class FilePathPattern : Pattern {
        private Token[] tokens;
        private bool isFilePathStatic = true;
        private bool isDirectoryPathStatic = true;
        private bool isFilePathVolatile = false;
        private bool isDirectoryPathVolatile = false;

        public FilePathPattern(string _pattern) {
            tokens = new PatternParser(true, true, false, true, false).Parse(_pattern);
            int lastSeparator = -1;
            for (int i = 0; i < tokens.Length; i++) {
                if (tokens[i].Type == TokenType.Separator) {
                    lastSeparator = i;
                }
            }
            for (int i = 0; i < tokens.Length; i++) {
                Token token = tokens[i];
                if (token.Type == TokenType.Text || token.Type == TokenType.Separator) {
                    continue;
                }
                isFilePathStatic = false;
                isFilePathVolatile |= token.IsVolatile;
                if (i < lastSeparator) {
                    isDirectoryPathStatic = false;
                    isDirectoryPathVolatile |= token.IsVolatile;
                }
            }
        }

        public bool IsFilePathStatic {
            get {
                return isFilePathStatic;
            }
        }

        public bool IsDirectoryPathStatic {
            get {
                return isDirectoryPathStatic;
            }
        }

        public bool IsFilePathVolatile {
            get {
                return isFilePathVolatile;
            }
        }

        public bool IsDirectoryPathVolatile {
            get {
                return isDirectoryPathVolatile;
            }
        }

        public override string Format(GALVETIX.Common.Logger.Logging.Event _event) {
            StringBuilder sb = new StringBuilder(128);
            for (int i = 0; i < tokens.Length; i++) {
                tokens[i].Format(_event, sb);
            }
            return sb.ToString();
        }
    }
}
