/*
 * The kinds of piece that a log-line pattern is split into.
 */
namespace GALVETIX.Common.Logger.Logging.Common.Pattern
{
    internal enum TokenType
    {
        Text,
        Separator,
        ContextProperty,
        EventProperty,
        Event,
        Message,
        Data
    }
}
