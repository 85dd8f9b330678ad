/*
 * A pattern that turns an event into a string, such as an e-mail field, a message label or a file
 * path.
 */
namespace GALVETIX.Common.Logger.Logging.Common.Pattern.Patterns {

    public abstract class Pattern {
        public abstract string Format(GALVETIX.Common.Logger.Logging.Event _event);
    }
}
