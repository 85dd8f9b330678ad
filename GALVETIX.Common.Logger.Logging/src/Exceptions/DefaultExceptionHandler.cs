/*
 * The handler every logger starts with: it writes each logging failure to Console.Error, never to
 * a logger, so a failing logger cannot feed on its own errors.
 */
using System;

namespace GALVETIX.Common.Logger.Logging.Exceptions
{
    public sealed class DefaultExceptionHandler : IExceptionHandler
    {
        public void Handle(LoggerException exception)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "  " + exception.Message);
            if (exception.InnerException != null)
            {
                Console.Error.WriteLine(exception.InnerException.ToString());
            }
        }

        public void Open()
        {
        }

        public void Close()
        {
        }
    }
}
