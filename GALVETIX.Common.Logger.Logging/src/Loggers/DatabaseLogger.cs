using System;
using System.Data;
using System.Text;

using GALVETIX.Common.Logger.Logging.Common.Pattern;
using GALVETIX.Common.Logger.Logging.DataFormatters;
using GALVETIX.Common.Logger.Logging.EventFormatters;
using GALVETIX.Common.Logger.Logging.Exceptions;

namespace GALVETIX.Common.Logger.Logging.Loggers
{

 /// <summary>
 /// Writes events to a database using a ADO.NET connection. 
 /// </summary>
 /// <remarks>
 /// <b>DatabaseLogger</b> uses a ADO.NET connection to create
 /// database commands which will insert events to a database 
 /// table. Each command has its text formatted from an
 /// <see cref="Event"/> by the logger's SQL pattern. 
 /// <p>The ADO.NET connection used by a logger can be set using
 /// the <see cref="Connection"/> property. This connection is
 /// opened when the logger is opened, closed when the logger is closed,
 /// reopened when it is found not open while writing,
 /// and used through the entire lifetime of the logger.</p>
 /// <p>Values formatted into the SQL command have their apostrophes
 /// doubled, so patterns used to generate SQL statements should 
 /// surround them by the SQL quote (<code>'</code>).</p>
 /// <p>If <see cref="IsTransactionEnabled"/> is set, every single event,
 /// or every batch of buffered events, is written within a transaction
 /// using <see cref="TransactionIsolationLevel"/>.</p>
 /// </remarks>
 public sealed class DatabaseLogger : Logger
 {
  private IDbConnection connection;

  private Token[] expression;

  private PatternParser parser = new PatternParser(true, true, true, true, true);

  private bool isTransactionEnabled = false;
  private IsolationLevel transactionIsolationLevel = IsolationLevel.Serializable;
  private string sqlPattern = null;
  private ConnectionState connectionState = ConnectionState.Closed;

  /// <summary>
  /// Instantiates a DatabaseLogger.  Callers must 
  /// set the connection used to insert data into
  /// the database before calling <see cref="Open"/>.
  /// </summary>
  public DatabaseLogger()
  {
   this.eventFormatter = new XMLEventFormatter();
  }

  /// <summary>
  /// Instantiates a DatabaseLogger with the ADO.NET connection used to 
  /// insert data into the database. 
  /// <p>The connection should not be opened.
  /// The connection is opened in <see cref="AcquireResources"/> and closed 
  /// in <see cref="ReleaseResources"/>.
  /// </p>
  /// </summary>
  /// <param name="_connection"> ADO.NET connection used for inserting
  /// data into database.
  /// </param>
  public DatabaseLogger(IDbConnection _connection)
  {
   connection = _connection;
   eventFormatter = new XMLEventFormatter();
  }

  /// <summary>
  /// Instantiates a DatabaseLogger with the ADO.NET connection and the SQL pattern 
  /// used to insert data into the database.  The logger is ready to be written
  /// to when the constructor finishes.
  /// </summary>
  /// <param name="_connection"> ADO.NET connection used for inserting
  /// data into database.
  /// </param>
  /// <param name="_sqlPattern"> SQL pattern used to create SQL commands for 
  /// inserting events into a database.
  /// </param>
  public DatabaseLogger(IDbConnection _connection, string _sqlPattern)
  {
   connection = _connection;
   sqlPattern = _sqlPattern;
   eventFormatter = new XMLEventFormatter();
  }

  /// <summary>
  /// The ADO.NET connection used by this logger to insert data
  /// into a database.
  /// </summary>
  public IDbConnection Connection
  {
   get
   {
    IDbConnection ret;
    lock (monitor) { ret = connection; }
    return ret;
   }
   set
   {
    lock (monitor)
    {
     if (!isClosed)
     {
      throw new ApplicationException("Cannot set this property while the logger is open");
     }
     connection = value;
    }
   }
  }

  /// <summary>
  /// Returns connection's state. One of Broken, Closed,
  /// Connecting, Executing, Fetching, or Open.
  /// </summary>
  public ConnectionState ConnectionState
  {
   get { return this.connectionState; }
  }

  /// <deprecated/>
  protected override void AcquireResources()
  {
   if (connection == null)
   {
    throw new ApplicationException("No connection set-- cannot start");
   }

   if (sqlPattern == null)
   {
    throw new ApplicationException("No SQL pattern set-- cannot start");
   }

   expression = new PatternParser(true, true, true, true, true).Parse(sqlPattern);

   try
   {
    connection.Open();
    this.connectionState = ConnectionState.Open;
   }
   catch (Exception e)
   {
    try
    {
     connection.Close();
    }
    catch { }
    this.connectionState = ConnectionState.Closed;
    throw e;
   }
  }

  /// <deprecated/>
  protected override void ReleaseResources()
  {
   try
   {
    connection.Close();
   }
   catch
   {
    this.connectionState = ConnectionState.Closed;
    // ignore
   }
   this.connectionState = ConnectionState.Closed;
  }

  /// <deprecated/>
  protected override void Write(Event _event)
  {
   IDbTransaction transaction = null;

   try
   {
    this.connectionState = connection.State;
    if (this.connectionState != ConnectionState.Open)
    {
     connection.Open();
     this.connectionState = connection.State;
    }
    using (IDbCommand command = connection.CreateCommand())
    {
     if (this.isTransactionEnabled)
     {
      transaction = connection.BeginTransaction(this.transactionIsolationLevel);
      command.Transaction = transaction;
     }
     command.CommandText = CreateSQL(_event);
     command.ExecuteNonQuery();
     if (transaction != null)
     {
      transaction.Commit();
     }
    }

   }
   catch (Exception e)
   {
    if (transaction != null)
    {
     try
     {
      transaction.Rollback();
     }
     catch
     {
     }
    }
    this.connectionState = connection.State;
    throw new LoggerException(this, _event, e);
   }
   finally
   {
    if (transaction != null)
     transaction.Dispose();
   }
  }
  /// <summary>
  /// Writes buffered events, within a single transaction if
  /// <see cref="IsTransactionEnabled"/> is set.
  /// </summary>
  protected override void Write(Event[] events, int length)
  {
   IDbTransaction transaction = null;

   try
   {
    this.connectionState = connection.State;
    if (this.connectionState != ConnectionState.Open)
    {
     connection.Open();
     this.connectionState = connection.State;
    }
    using (IDbCommand command = connection.CreateCommand())
    {
     if (this.isTransactionEnabled)
     {
      transaction = connection.BeginTransaction(this.transactionIsolationLevel);
      command.Transaction = transaction;
     }
     for (int i = 0; i < length; i++)
     {
      try
      {
       command.CommandText = CreateSQL(events[i]);
       command.ExecuteNonQuery();
      }
      catch (Exception e)
      {
       ExceptionHandler.Handle(new LoggerException(this, events[i], e));
      }
     }
     if (transaction != null)
     {
      transaction.Commit();
     }
    }
   }
   catch (Exception e)
   {
    if (transaction != null)
    {
     try
     {
      transaction.Rollback();
     }
     catch
     {
     }
    }
    this.connectionState = connection.State;
    // The buffered events are lost, so the failure goes to the exception handler.
    throw new LoggerException(this, null, e);
   }
   finally
   {
    if (transaction != null)
     transaction.Dispose();
   }
  }
  /// <summary>
  /// When true every single event will be logged within a transaction. </summary>
  /// <remarks>This is a connection level property. All events logged to this
  /// database instance will be within its own transaction. Within each transaction
  /// the transaction isolation level will be as configured by
  /// <see cref="TransactionIsolationLevel"/>. 
  /// </remarks>
  /// <deprecated/>
  public bool IsTransactionEnabled
  {
   get
   {
    bool ret;
    lock (monitor)
    {
     ret = isTransactionEnabled;
    }
    return ret;
   }
   set
   {
    lock (monitor)
    {
     if (!isClosed)
     {
      throw new ApplicationException("Cannot set this property while the logger is open");
     }

     this.isTransactionEnabled = value;
    }
   }
  }
  /// <summary>
  /// Defines the isolation level within transactions.
  /// See <see cref="IsTransactionEnabled"/>. 
  /// <seealso cref="System.Data.IsolationLevel"/>
  /// </summary>
  /// <remarks>
  /// Setting this value only has effect when <see cref="IsTransactionEnabled"/>
  /// is enabled.
  /// <p>Default value is <see cref="System.Data.IsolationLevel.Serializable"/>.
  /// </p>
  /// </remarks>
  public IsolationLevel TransactionIsolationLevel
  {
   get
   {
    return transactionIsolationLevel;
   }
   set { transactionIsolationLevel = value; }
  }
  /// <summary>
  /// Gets or sets the SQL pattern used to create SQL commands for inserting
  /// <see cref="Event"/> objects into a database.
  /// </summary>
  /// <remarks>
  /// Sets pattern to use for formatting <see cref="Event"/> as an SQL command.
  /// Whenever a pattern contains information which is not supposed to
  /// be interpreted by a database as SQL reserved word (e.g.
  /// level), or which will contain blank or other characters
  /// which are not allowed in respective identifiers, <b>it</b> 
  /// <b>must</b> be surrounded by quotes appopriate for your databases.
  /// </remarks>
  public string SQLPattern
  {
   get
   {
    String ret;

    lock (monitor)
    {
     ret = sqlPattern;
    }
    return ret;
   }
   set
   {
    lock (monitor)
    {
     if (value == null)
     {
      throw new ArgumentNullException();
     }

     expression = parser.Parse(value);

     sqlPattern = value;
    }
   }
  }

  private string CreateSQL(Event _event)
  {
   StringBuilder sqlBuffer = new StringBuilder(128);
   foreach (Token t in expression)
   {
    switch (t.Type)
    {
     case TokenType.Text:
     {
      sqlBuffer.Append(t.Text);
      break;
     }

     case TokenType.Separator:
     {
      sqlBuffer.Append(t.Text);
      break;
     }

     case TokenType.ContextProperty:
     {
      sqlBuffer.Append(EscapeSQL(t.Format(_event)));
      break;
     }

     case TokenType.EventProperty:
     {
      sqlBuffer.Append(EscapeSQL(t.Format(_event)));
      break;
     }

     case TokenType.Event:
     {
      sqlBuffer.Append(EscapeSQL(this.eventFormatter.Format(_event)));
      break;
     }

     case TokenType.Message:
     {
      sqlBuffer.Append(EscapeSQL(t.Format(_event)));
      break;
     }

     case TokenType.Data:
     {
      if (_event.Data != null)
      {
       StringBuilder dataBuffer = new StringBuilder();
       this.eventFormatter.DataFormatter.Format(_event.Data, dataBuffer);
       sqlBuffer.Append(EscapeSQL(dataBuffer.ToString()));
      }
      break;
     }

     default:
     {
      break;
     }
    }
   }

   return sqlBuffer.ToString();
  }

  private const char APOSTROPHE_CHAR = '\'';
  private const string APOSTROPHE = "'";
  private const string APOSTROPHE_ESCAPE = "''";
  private static string EscapeSQL(string s)
  {
   if (s.IndexOf(DatabaseLogger.APOSTROPHE_CHAR) >= 0)
   {
    s = s.Replace(APOSTROPHE, APOSTROPHE_ESCAPE);
   }
   return s;
  }
 }
}
