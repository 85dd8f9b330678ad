/*
 * Decides whether an event matches; EmailLogger sends an event with the template of the first
 * filter that accepts it.
 */
namespace GALVETIX.Common.Logger.Logging {

    public abstract class Filter {
        public abstract bool Accepts(Event _event);
    }
}
