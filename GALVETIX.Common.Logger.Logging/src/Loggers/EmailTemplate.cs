using System;
using System.Text;

using GALVETIX.Common.Logger.Logging.Common.Pattern;
using GALVETIX.Common.Logger.Logging.Common.Pattern.Patterns;
using GALVETIX.Common.Logger.Logging.DataFormatters;
using GALVETIX.Common.Logger.Logging.EventFormatters;

namespace GALVETIX.Common.Logger.Logging.Loggers
{
 /// <summary>
 /// Scheme for an e-mail message containing the
 /// value of an <see cref="Event"/>.
 /// </summary>
 /// <remarks>All fields of an email message are 
 /// mapped to a <see cref="Pattern"/> object.
 /// The email template has
 /// patterns for resolving the values of the
 /// <code>From</code>, <code>To</code>, <code>CC</code>,
 /// <code>BCC</code>, <code>Subject</code>, <code>Body</code>
 /// mail fields. The <code>CC</code>, <code>BCC</code> and
 /// <code>Subject</code> fields are optional. 
 /// <seealso cref="EmailLogger"/>
 /// </remarks>
 public sealed class EmailTemplate
 {
  private const string BLANK_STRING = "";
  private string from;
  private Pattern fromPattern;

  private string to;
  private Pattern toPattern;

  private string cc;
  private Pattern ccPattern;

  private string bcc;
  private Pattern bccPattern;

  private string subject;
  private Pattern subjectPattern;

  private string body;
  private PatternEventFormatter bodyPattern;

  private System.Web.Mail.MailFormat bodyFormat = System.Web.Mail.MailFormat.Text;
  private System.Text.Encoding bodyEncoding = System.Text.Encoding.UTF8;
  private DataFormatter dataFormatter;

  private object monitor = new object();

  private static PatternParser bodyParser = new PatternParser(true, true, true, true, true);

  /// <summary>
  /// Instantiates an empty EmailTemplate.
  /// </summary>
  private EmailTemplate()
  {
  }

  /// <summary>
  /// Instantiates an <see cref="EmailTemplate"/>
  /// with pattern
  /// </summary>
  public EmailTemplate(string _from, string _to, string _cc, string _bcc, string _subject, string _body)
  {
   this.dataFormatter = new TreeDataFormatter();
   From = _from;
   To = _to;
   CC = _cc;
   BCC = _bcc;
   Subject = _subject;
   Body = _body;
  }

  /// <summary>
  /// Gets or sets the body e-mail format (Text or HTML).
  /// <p>See standard <see cref="System.Web.Mail.MailFormat"/> enum.</p> 
  /// </summary>
  public System.Web.Mail.MailFormat BodyFormat
  {
   get { return bodyFormat; }
   set { bodyFormat = value; }
  }

  /// <summary>
  /// Gets or sets the body encoding.
  /// <p>See <see cref="System.Text.Encoding"/> and
  /// <see cref="System.Text.Encoding.UTF8"/>.
  /// </p>
  /// </summary>
  /// <exception cref="ArgumentNullException">Encoding is <code>null</code></exception>
  public System.Text.Encoding BodyEncoding
  {
   get { return bodyEncoding; }
   set
   {
    if (value == null)
    {
     throw new ArgumentNullException();
    }
    bodyEncoding = value;
   }
  }

  /// <summary>
  /// The from field on the email message. The syntax is
  /// <see cref="Common.Pattern.PatternParser">PatternParser</see> conformant.  
  /// The value of <see cref="Loggers.EmailTemplate.From"/> cannot be null.
  /// </summary>
  /// <exception cref="System.ArgumentNullException">_from.</exception>
  public string From
  {
   get
   {
    return this.from;
   }
   set
   {
    if (value == null)
    {
     throw new ArgumentNullException();
    }
    lock (monitor)
    {
     from = value;
     this.fromPattern = new SummaryPattern(from);
    }
   }
  }
  /// <summary>
  /// The "to" field on the email message.  The value of 
  /// <see cref="To"/> cannot be <code>null</code>.
  /// </summary>
  public string To
  {
   get { return this.to; }
   set
   {
    if (value == null)
    {
     throw new ArgumentNullException();
    }
    lock (monitor)
    {
     this.to = value;
     this.toPattern = new SummaryPattern(this.to);
    }
   }
  }
  /// <summary>
  /// The optional "cc" field on the email message.  The default value
  /// of <see cref="CC"/> is <code>null</code>.
  /// </summary>
  public string CC
  {
   get { return this.cc; }
   set
   {
    lock (monitor)
    {
     if (value == null)
     {
      this.cc = null;
      this.ccPattern = null;
     }
     else
     {
      this.ccPattern = new SummaryPattern(value);
      this.cc = value;
     }
    }
   }
  }
  /// <summary>
  /// The optional address for blind copy courtesy; may be <code>null</code>.
  /// <seealso cref="System.Web.Mail.SmtpMail"/>
  /// </summary>
  public string BCC
  {
   get { return this.bcc; }
   set
   {
    lock (monitor)
    {
     if (value == null)
     {
      this.bcc = null;
      this.bccPattern = null;
     }
     else
     {
      this.bccPattern = new SummaryPattern(value);
      this.bcc = value;
     }
    }
   }
  }
  /// <summary>
  /// The optional subject of the email message; may be <code>null</code>.
  /// <seealso cref="System.Web.Mail.SmtpMail"/>
  /// </summary>
  public string Subject
  {
   get { return this.subject; }
   set
   {
    lock (monitor)
    {
     if (value == null)
     {
      this.subject = null;
      this.subjectPattern = null;
     }
     else
     {
      this.subjectPattern = new SummaryPattern(value);
      this.subject = value;
     }
    }
   }
  }
  /// <summary>
  /// The body of the email message. Cannot be <code>null</code>.
  /// </summary>
  /// <exception cref="ArgumentNullException"><b>_body</b></exception>
  public string Body
  {
   get { return this.body; }
   set
   {
    if (value == null)
    {
     throw new ArgumentNullException();
    }
    lock (monitor)
    {
     bodyPattern = new PatternEventFormatter(value);
     bodyPattern.DataFormatter = this.dataFormatter;
     body = value;
    }
   }
  }

   /// <summary>
   /// Sets the <see cref="DataFormatter"/> to use for formatting 
   /// <see cref="Event.Data"/>.
   /// </summary>
  public DataFormatter DataFormatter
  {
   set
   {
    if (value == null)
    {
     throw new ArgumentNullException();
    }

    lock (monitor)
    {
     this.bodyPattern.DataFormatter = value;
     this.dataFormatter = value;
    }
   }
  }

  /// <summary>
  /// Creates a <see cref="System.Web.Mail.MailMessage"/> out of a 
  /// event.
  /// </summary>
  public System.Web.Mail.MailMessage CreateMessage(Event _event, EventFormatter _formatter)
  {
   if (_event == null)
   {
    throw new ArgumentNullException();
   }

   Pattern p;
   System.Web.Mail.MailMessage message = new System.Web.Mail.MailMessage();

   message.From = fromPattern.Format(_event);

   p = this.toPattern;
   message.To = p.Format(_event);

   p = this.ccPattern;
   if (p != null)
   {
    message.Cc = p.Format(_event);
   }

   p = this.bccPattern;
   if (p != null)
   {
    message.Bcc = p.Format(_event);
   }

   p = this.subjectPattern;
   if (p != null)
   {
    message.Subject = p.Format(_event);
   }

   message.Body = bodyPattern.Format(_event);

   Level level = _event.Level;

   if (level >= Level.Warning)
   {
    message.Priority = System.Web.Mail.MailPriority.High;
   }
   else if (level > Level.Verbose)
   {
    message.Priority = System.Web.Mail.MailPriority.Normal;
   }
   else
   {
    message.Priority = System.Web.Mail.MailPriority.Low;
   }

   message.BodyFormat = bodyFormat;
   message.BodyEncoding = bodyEncoding;
   return message;
  }
 }
}
