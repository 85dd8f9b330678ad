using System;

using GALVETIX.Common.Logger.Logging.Exceptions;

namespace GALVETIX.Common.Logger.Logging.Loggers
{

 /// <summary>
 /// Routes events to other loggers, which can be added at any time after construction.
 /// <see cref="AddChild(Logger)"/>
 /// </summary>
 /// <remarks>
 /// <b>CompositeLogger</b> implements a recursive tree structure where 
 /// events written to the root logger are pushed on to child loggers 
 /// (called <i>children</i>), and so on. Every child logger is configured 
 /// to output events using an individual <see cref="EventFormatter"/>. 
 /// <p>
 /// <b>CompositeLogger</b> is a low- to medium-bandwidth logger, 
 /// especially if the formatters of its children are heavyweight. 
 /// The overhead comes from locking each child logger's monitor prior 
 /// to writing events. <i>Normally each event must be fully formatted by 
 /// the formatter of each child logger before it can be written to it.</i> 
 /// <p>
 /// Note that after construction, the logger is in a <i>disabled</i> state.
 /// <see cref="Logger.IsEnabled"/> 
 /// </remarks>
 public sealed class CompositeLogger : Logger
 {


  /// <summary>
  /// Instantiates an empty composite logger.
  /// </summary>
  /// <remarks>
  /// <see cref="AddChild(Logger)"/>
  /// </remarks>
  public CompositeLogger()
  {
   // defaults
   Level = Logging.Level.All;
   IsBufferingEnabled = true;
   AutoFlushInterval = 15000;
   eventFormatter = compositeLoggerEventFormatter;
  }

  /// <summary>
  /// Instantiates a composite logger with one child logger.
  /// </summary>
  public CompositeLogger(Logger logger1) : this(new Logger[] { logger1 })
  {

  }

  /// <summary>
  /// Instantiates a composite logger with two child loggers.
  /// </summary>
  public CompositeLogger(Logger logger1, Logger logger2) : this(new Logger[] { logger1, logger2 })
  {

  }

  /// <summary>
  /// Instantiates a composite logger with three child loggers.
  /// </summary>
  public CompositeLogger(Logger logger1, Logger logger2, Logger logger3) : this(new Logger[] { logger1, logger2, logger3 })
  {

  }

  /// <summary>
  /// Instantiates a composite logger with four child loggers.
  /// </summary>
  public CompositeLogger(Logger logger1, Logger logger2, Logger logger3, Logger logger4) : this(new Logger[] { logger1, logger2, logger3, logger4 })
  {

  }

  /// <summary>
  /// Instantiates a composite logger with five child loggers.
  /// </summary>
  public CompositeLogger(Logger logger1, Logger logger2, Logger logger3, Logger logger4, Logger logger5) : this(new Logger[] { logger1, logger2, logger3, logger4, logger5 })
  {
  }

  /// <summary>
  /// Instantiates a composite logger with six child loggers.
  /// </summary>
  public CompositeLogger(Logger logger1, Logger logger2, Logger logger3, Logger logger4, Logger logger5, Logger logger6) : this(new Logger[] { logger1, logger2, logger3, logger4, logger5, logger6 })
  {

  }

  /// <summary>
  /// Instantiates a composite logger with seven child loggers.
  /// </summary>
  public CompositeLogger(Logger logger1, Logger logger2, Logger logger3, Logger logger4, Logger logger5, Logger logger6, Logger logger7) : this(new Logger[] { logger1, logger2, logger3, logger4, logger5, logger6, logger7 })
  {

  }

  /// <summary>
  /// Instantiates a composite logger with eight child loggers.
  /// </summary>
  public CompositeLogger(Logger logger1, Logger logger2, Logger logger3, Logger logger4, Logger logger5, Logger logger6, Logger logger7, Logger logger8) : this(new Logger[] { logger1, logger2, logger3, logger4, logger5, logger6, logger7, logger8 })
  {

  }

  /// <summary>
  /// Instantiates a composite logger with nine child loggers.
  /// </summary>
  public CompositeLogger(Logger logger1, Logger logger2, Logger logger3, Logger logger4, Logger logger5, Logger logger6, Logger logger7, Logger logger8, Logger logger9) : this(new Logger[] { logger1, logger2, logger3, logger4, logger5, logger6, logger7, logger8, logger9 })
  {

  }

  /// <summary>
  /// Instantiates a composite logger with ten child loggers.
  /// </summary>
  public CompositeLogger(Logger logger1, Logger logger2, Logger logger3, Logger logger4, Logger logger5, Logger logger6, Logger logger7, Logger logger8, Logger logger9, Logger logger10) : this(new Logger[] { logger1, logger2, logger3, logger4, logger5, logger6, logger7, logger8, logger9, logger10 })
  {

  }

  /// <summary>
  /// Instantiates a composite logger with child loggers.
  /// </summary>
  public CompositeLogger(Logger[] children)
   : base()
  {

   if (children == null)
   {
    children = new Logger[0];
   }

   for (int i = 0; i < children.Length; i++)
   {
    Logger logger = children[i];

    if (logger != null)
    {
     AddChild(logger);
    }
   }

   // defaults
   Level = Logging.Level.All;
   IsBufferingEnabled = true;
   AutoFlushInterval = 15000;
   eventFormatter = compositeLoggerEventFormatter;
  }

  // only used to bypass ArgumentNullException
  private static EventFormatter compositeLoggerEventFormatter = new EmptyEventFormatter();

  sealed class EmptyEventFormatter : EventFormatter
  {
   private const string BLANK_STRING = "";
   public override string Format(Event _event)
   {
    return BLANK_STRING;
   }

   public override string GetEventListHeader()
   {
    return null;
   }

   public override string GetEventListFooter()
   {
    return null;
   }
  }


  /// <deprecated/>
  protected override void Write(Event _event) { }

  /// <deprecated/>
  protected override void Write(Event[] _events, int _length) { }
 }
}
