using System;

using GALVETIX.Common.Logger.Logging.EventFormatters;

namespace GALVETIX.Common.Logger.Logging.Loggers
{
 /// <summary>
 /// Writes events to Console.Out.
 /// </summary>
 public class ConsoleLogger : Logger
 {
  /// <summary>
  /// Instantiates a ConsoleLogger with its EventFormatter configured 
  /// with pattern "{ts}  {msg}"
  /// <p>Events are written to Console.Out with logger monitor acquired.
  /// </p>
  /// </summary>
  public ConsoleLogger()
  {
   eventFormatter = new PatternEventFormatter("{ts}  {msg}");
  }

  /// <summary>
  /// Initializes the logger with the specified pattern.  The logger 
  /// is ready to use upon execution of the constructor.
  /// <p>Events are written to Console.Out with logger monitor acquired.
  /// </p>
  /// </summary>
  /// <param name="_pattern"> pattern to format events with
  /// <seealso cref="PatternEventFormatter"/>
  /// </param>
  /// <exception cref="ArgumentNullException">If
  /// <c>_pattern</c> is null.</exception>
  public ConsoleLogger(string _pattern)
  {

   if (_pattern == null)
   {
    throw new ArgumentNullException();
   }

   eventFormatter = new PatternEventFormatter(_pattern);

   Open();
  }

  /// <deprecated/>
  protected override void Write(Event _event)
  {
   Console.WriteLine(eventFormatter.Format(_event));
  }

  /// <deprecated/>
  protected override void Write(Event[] events, int length)
  {
   for (int i = 0; i < length; i++)
   {
    Console.WriteLine(eventFormatter.Format(events[i]));
   }
  }
 }
}
