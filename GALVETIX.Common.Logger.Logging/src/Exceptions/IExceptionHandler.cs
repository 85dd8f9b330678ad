/*
 * A handler for logging errors, with explicit steps to open it and close it.
 */
namespace GALVETIX.Common.Logger.Logging.Exceptions
{
    public interface IExceptionHandler
    {
        void Handle(LoggerException exception);
        void Open();
        void Close();
    }
}
