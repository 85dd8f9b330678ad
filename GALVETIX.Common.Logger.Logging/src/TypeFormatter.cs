/*
 * Renders values of one type (and its subtypes) for a DataFormatter that does not know that type.
 * The descriptor names the type in output that labels types, such as XMLDataFormatter's type
 * attribute; pass-through output is taken as it is, other output is escaped by the caller.
 */
namespace GALVETIX.Common.Logger.Logging {

    public abstract class TypeFormatter {
        public abstract System.Type SupportedType {
            get;
        }

        public abstract string SupportedTypeDescriptor {
            get;
        }

        public virtual bool IsPassThroughRequested {
            get {
                return false;
            }
        }

        public abstract string Format(object o);

        public abstract TypeFormatter Copy();
    }
}
