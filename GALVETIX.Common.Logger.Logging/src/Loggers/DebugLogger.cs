using System;
using System.Diagnostics;

using GALVETIX.Common.Logger.Logging.EventFormatters;

namespace GALVETIX.Common.Logger.Logging.Loggers
{

 /// <summary>
 /// Writes events to the Debug class.
 /// </summary>
 public sealed class DebugLogger : Logger
 {
  private string defaultCategory = null;

  /// <summary>
  /// Instantiates a Debug with the default identifier to "null"
  /// and the pattern to "{message}".
  /// </summary>
  public DebugLogger()
   : base()
  {
   eventFormatter = new PatternEventFormatter("{message}");
   Debug.AutoFlush = false;
   IsBufferingEnabled = true;
   AutoFlushInterval = 10000;
  }

  /// <summary>
  /// The default category to use when _event.Category is <code>null</code>.
  /// If <code>null</code> then events without a category are written
  /// without one.
  /// </summary>
  public string DefaultCategory
  {
   get { return this.defaultCategory; }
   set
   {
    if (value != null)
    {
     value = value.Trim();
     if (value.Equals(string.Empty))
     {
      value = null;
     }
     this.defaultCategory = value;
    }
    else
    { // DBC
     this.defaultCategory = null;
    }
   }
  }

  /// <deprecated/>
  protected override void Write(Event _event)
  {
   if (_event.Category == null)
   {
    if (defaultCategory != null)
    {
     Debug.WriteLine(eventFormatter.Format(_event), defaultCategory);
    }
    else
    {
     Debug.WriteLine(eventFormatter.Format(_event));
    }
   }
   else
   {
    Debug.WriteLine(eventFormatter.Format(_event), _event.Category);
   }
  }

  /// <deprecated/>
  protected override void Write(Event[] events, int length)
  {
   Event _event;

   if (defaultCategory == null)
   {
    for (int i = 0; i < length; i++)
    {
     _event = events[i];
     if (_event.Category == null)
     {
      Debug.WriteLine(eventFormatter.Format(_event));
     }
     else
     {
      Debug.WriteLine(eventFormatter.Format(_event), _event.Category);
     }
    }
   }
   else
   {
    for (int i = 0; i < length; i++)
    {
     _event = events[i];
     if (_event.Category == null)
     {
      Debug.WriteLine(eventFormatter.Format(_event), defaultCategory);
     }
     else
     {
      Debug.WriteLine(eventFormatter.Format(_event), _event.Category);
     }
    }
   }
  }
 }
}
