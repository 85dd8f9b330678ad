/*
 * Abstract base for rendering an event's data object as text. It holds the format strings for the
 * scalar types, the texts for true and false, the nesting limit and the registered TypeFormatters.
 * FormatScalar gives the text of any value that is not a collection by those settings, which the
 * flat and tree formatters share; XMLDataFormatter reads the fields itself.
 */
using System.Collections;

namespace GALVETIX.Common.Logger.Logging {

    public abstract class DataFormatter {
        protected static readonly System.Type STRING = typeof(string);
        protected static readonly System.Type BOOLEAN = typeof(bool);
        protected static readonly System.Type INT32 = typeof(int);
        protected static readonly System.Type INT64 = typeof(long);
        protected static readonly System.Type SINGLE = typeof(float);
        protected static readonly System.Type DOUBLE = typeof(double);
        protected static readonly System.Type INT16 = typeof(short);
        protected static readonly System.Type UINT16 = typeof(ushort);
        protected static readonly System.Type UINT32 = typeof(uint);
        protected static readonly System.Type UINT64 = typeof(ulong);
        protected static readonly System.Type BYTE = typeof(byte);
        protected static readonly System.Type SBYTE = typeof(sbyte);
        protected static readonly System.Type CHAR = typeof(char);
        protected static readonly System.Type DATE_TIME = typeof(System.DateTime);
        protected static readonly System.Type DECIMAL = typeof(decimal);
        protected static readonly System.Type TIMESPAN = typeof(System.TimeSpan);

        private const string NULL_VALUE = "null";

        protected object monitor = new object();

        /// <summary>
        /// .NET format strings; null means the value's own ToString().
        /// </summary>
        protected string dateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
        protected string decimalFormat = null;
        protected string doubleFormat = null;
        protected string floatFormat = null;
        protected string integerFormat = null;
        protected string longFormat = null;
        protected string trueValue = "true";
        protected string falseValue = "false";
        protected bool isKeySortingEnabled = false;
        protected bool isListSortingEnabled = false;

        private System.Text.Encoding encoding = System.Text.Encoding.UTF8;
        private int maximumDepth = 10;
        private ArrayList typeFormatters = new ArrayList();

        public abstract string Format(object o);

        public abstract void Format(object o, System.Text.StringBuilder sb);

        public abstract DataFormatter Copy();

        public System.Text.Encoding Encoding {
            get {
                return encoding;
            }
            set {
                encoding = value;
            }
        }

        /// <summary>
        /// Collections nested this deep are written as their ToString() text; at least 1.
        /// </summary>
        public int MaximumDepth {
            get {
                return maximumDepth;
            }
            set {
                maximumDepth = System.Math.Max(1, value);
            }
        }

        public TypeFormatter[] TypeFormatters {
            get {
                lock (monitor) {
                    return (TypeFormatter[]) typeFormatters.ToArray(typeof(TypeFormatter));
                }
            }
        }

        public void AddTypeFormatter(TypeFormatter _typeFormatter) {
            if (_typeFormatter == null) {
                throw new System.ArgumentNullException();
            }
            lock (monitor) {
                typeFormatters.Add(_typeFormatter);
            }
        }

        /// <summary>
        /// The first registered formatter whose type is the given type or a base of it; null when
        /// none is.
        /// </summary>
        protected TypeFormatter GetTypeFormatter(System.Type type) {
            lock (monitor) {
                foreach (TypeFormatter typeFormatter in typeFormatters) {
                    if (typeFormatter.SupportedType.IsAssignableFrom(type)) {
                        return typeFormatter;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Text of a value by the format settings, or null for a collection (any enumerable but a
        /// string), which the caller lays out.
        /// </summary>
        protected string FormatScalar(object data) {
            if (data == null) {
                return NULL_VALUE;
            }
            System.Type type = data.GetType();
            if (type == STRING) {
                return (string) data;
            }
            if (type == BOOLEAN) {
                return (bool) data ? trueValue : falseValue;
            }
            string format = null;
            if (type == INT32 || type == INT16 || type == UINT16 || type == UINT32 || type == BYTE || type == SBYTE) {
                format = integerFormat;
            } else if (type == INT64 || type == UINT64) {
                format = longFormat;
            } else if (type == SINGLE) {
                format = floatFormat;
            } else if (type == DOUBLE) {
                format = doubleFormat;
            } else if (type == DECIMAL) {
                format = decimalFormat;
            } else if (type == DATE_TIME) {
                format = dateTimeFormat;
            } else if (!type.IsPrimitive && type != TIMESPAN) {
                TypeFormatter typeFormatter = GetTypeFormatter(type);
                if (typeFormatter != null) {
                    return typeFormatter.Format(data);
                }
                if (data is IEnumerable) {
                    return null;
                }
            }
            if (format != null) {
                return ((System.IFormattable) data).ToString(format, null);
            }
            return data.ToString();
        }

        /// <summary>
        /// Gives a copy made by a subclass's Copy() this formatter's settings and type formatters.
        /// </summary>
        protected void CopySettingsTo(DataFormatter copy) {
            copy.dateTimeFormat = dateTimeFormat;
            copy.decimalFormat = decimalFormat;
            copy.doubleFormat = doubleFormat;
            copy.floatFormat = floatFormat;
            copy.integerFormat = integerFormat;
            copy.longFormat = longFormat;
            copy.trueValue = trueValue;
            copy.falseValue = falseValue;
            copy.isKeySortingEnabled = isKeySortingEnabled;
            copy.isListSortingEnabled = isListSortingEnabled;
            copy.encoding = encoding;
            copy.maximumDepth = maximumDepth;
            foreach (TypeFormatter typeFormatter in TypeFormatters) {
                copy.AddTypeFormatter(typeFormatter.Copy());
            }
        }
    }
}
