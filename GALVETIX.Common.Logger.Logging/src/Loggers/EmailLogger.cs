using System;
using System.Collections;
using System.Text;

using GALVETIX.Common.Logger.Logging.DataFormatters;
using GALVETIX.Common.Logger.Logging.EventFormatters;

namespace GALVETIX.Common.Logger.Logging.Loggers
{

 /// <summary>
 /// Sends events out as e-mail messages.
 /// <seealso cref="EmailTemplate"/>
 /// </summary>
 /// <remarks>
 /// <b>EmailLogger</b> sends events out as e-mail messages.
 /// The fields of the e-mail message (e.g., from, to, cc,
 /// subject body, etc.) are formatted using
 /// respective <see cref="GALVETIX.Common.Logger.Logging.Common.Pattern.Patterns.Pattern"/>s for each field.
 /// The patterns for all fields of the e-mail message are hereafter referred to as "template".<br>
 /// Every template is associated with one filter.
 /// Whenever <see cref="Logger.Log(Event)"/>
 /// is invoked with an <see cref="Event"/>,
 /// the filter list is scanned and the first template whose filter
 /// matches the event is used for sending  an  e-mail message from
 /// the event. If no filter matches, the default template is used.
 /// </p>
 /// </remarks>
 public class EmailLogger : Logger
 {
  private static Filter[] EMPTY_FILTER_ARRAY = new Filter[0];

  private EmailTemplate defaultTemplate = null;
  private ArrayList filtersList = new ArrayList();
  private Filter[] filtersArray = EMPTY_FILTER_ARRAY;
  private Hashtable filterTemplateMap = new Hashtable(); // Map<Filter, EmailTemplate>
  private Hashtable templateFilterMap = new Hashtable(); // Map<EmailTemplate, Filter[]>
  private string serverAddress = null;

  /// <summary>
  /// Instantiates an <see cref="EmailLogger"/> with the pattern "\n{msg}\n\n{data}\n"
  /// and <see cref="TreeDataFormatter"/>. All other parameter are left <code>null</code>.
  /// </summary>
  public EmailLogger()
   : base()
  {
   eventFormatter = new PatternEventFormatter("\n{msg}\n\n{data}\n");
   eventFormatter.DataFormatter = new TreeDataFormatter();
  }

  /// <summary>
  /// Instantiates an EmailLogger with the entire value for logging
  /// on the local SMTP Server.
  /// </summary>
  public EmailLogger(string _from, string _to, string _cc, string _bcc, string _subject, string _body) : base()
  {

   if (_from == null || _to == null || _body == null)
   {
    throw new ArgumentNullException();
   }

   defaultTemplate = new EmailTemplate(_from, _to, _cc, _bcc, _subject, _body);

   defaultTemplate.BodyEncoding = System.Text.Encoding.UTF8;
   defaultTemplate.BodyFormat = System.Web.Mail.MailFormat.Text; // Plain text
   defaultTemplate.DataFormatter = new TreeDataFormatter();

   eventFormatter = new PatternEventFormatter(_body);
   eventFormatter.DataFormatter = new TreeDataFormatter();
  }


  /// <summary>
  /// Instantiates an EmailLogger with the entire value for logging including
  /// the server address.
  /// </summary>
  public EmailLogger(string _serverAddress,
                     string _from, string _to, string _cc, string _bcc,
                     string _subject, string _body)
   : base()
  {

   if (_serverAddress == null || _from == null || _to == null || _body == null)
   {
    throw new ArgumentNullException();
   }

   serverAddress = _serverAddress;
   defaultTemplate = new EmailTemplate(_from, _to, _cc, _bcc, _subject, _body);

   defaultTemplate.BodyEncoding = System.Text.Encoding.UTF8;
   defaultTemplate.BodyFormat = System.Web.Mail.MailFormat.Text; // Plain text
   defaultTemplate.DataFormatter = new TreeDataFormatter();

   eventFormatter = new PatternEventFormatter(_body);
   eventFormatter.DataFormatter = new TreeDataFormatter();
  }

  /// <summary>
  /// Instantiates a <see cref="EmailLogger"/> with
  /// subject pattern set to <code>"[{ln:uc}] {msg:50w}"</code>, 
  /// body pattern set to <code>"\n{msg}\n{data}"</code> and 
  /// the passed  ;from and 
  /// to values as parameter into a default <see cref="EmailTemplate"/>.
  /// </summary>
  public EmailLogger(string _from, string _to)
   : base()
  {

   if (_from == null || _to == null)
   {
    throw new ArgumentNullException();
   }

   string subject = "[{ln:uc}] {msg:50w}";
   string body = "\n{msg}\n{data}";

   defaultTemplate = new EmailTemplate(_from, _to, null, null, subject, body);

   defaultTemplate.BodyEncoding = System.Text.Encoding.UTF8;
   defaultTemplate.BodyFormat = System.Web.Mail.MailFormat.Text; // Plain text
   defaultTemplate.DataFormatter = new TreeDataFormatter();

   eventFormatter = new PatternEventFormatter(body);
   eventFormatter.DataFormatter = new TreeDataFormatter();
  }

  /// <summary>
  /// Instantiates a <see cref="EmailLogger"/> with
  /// subject pattern set to <code>"[{ln:uc}] {msg:50w}"</code>, 
  /// body pattern set to <code>"\n{msg}\n{data}"</code> and 
  /// the passed   serverAddress, from and 
  /// to values as parameters into a default 
  /// <see cref="EmailTemplate"/>.
  /// </summary>
  public EmailLogger(string _serverAddress, string _from, string _to)
   : base()
  {

   if (_serverAddress == null || _from == null || _to == null)
   {
    throw new ArgumentNullException();
   }

   serverAddress = _serverAddress;

   string subject = "[{ln:uc}] {msg:50w}";
   string body = "\n{msg}\n{data}";

   defaultTemplate = new EmailTemplate(_from, _to, null, null, subject, body);

   defaultTemplate.BodyEncoding = System.Text.Encoding.UTF8;
   defaultTemplate.BodyFormat = System.Web.Mail.MailFormat.Text; // Plain text
   defaultTemplate.DataFormatter = new TreeDataFormatter();

   eventFormatter = new PatternEventFormatter(body);
   eventFormatter.DataFormatter = new TreeDataFormatter();
  }

  /// <summary>
  /// Sets the default 
  /// <see cref="EmailTemplate"/> to use for sending
  /// e-mail messages out.
  /// </summary>
  public EmailTemplate DefaultEmailTemplate
  {
   set
   {
    lock (monitor)
    {
     if (value == null)
     {
      if (IsOpen)
      {
       throw new ArgumentNullException();
      }
     }

     this.defaultTemplate = value;
     if (this.defaultTemplate != null)
     {
      this.defaultTemplate.Body = ((PatternEventFormatter)this.eventFormatter).Pattern;
     }
    }
   }
   get { return this.defaultTemplate; }
  }

  /*************************************************************************
   * Protected methods for logger configuration
   */

  /// <deprecated/>
  protected override bool UpdateEventFormatter(EventFormatter _eventFormatter)
  {

   // Only a pattern event formatter is accepted; its pattern becomes
   // the body pattern of the default template.
   if (_eventFormatter == null || !(_eventFormatter is PatternEventFormatter))
   {
    return false;
   }

   lock (monitor)
   {
    // Change the body pattern of the default template to the one passed in; a template set
    // later takes the pattern from the DefaultEmailTemplate setter.
    if (this.defaultTemplate != null)
     this.defaultTemplate.Body = ((PatternEventFormatter)_eventFormatter).Pattern;
   }
   return true;
  }

  /// <summary>
  /// Gets or sets the SMTP server to use.
  /// <p>If not set, SmtpMail.SmtpServer will be used.
  /// <p>If you set it while the logger is open, then the SmtpMail.SmtpServer will be updated.
  /// </p>
  /// </summary>
  public string ServerAddress
  {
   get
   {
    return this.serverAddress;
   }
   set
   {
    lock (monitor)
    {
     if (IsOpen)
     {
      // update SMTP server
      if (value == null)
      {
       throw new ArgumentNullException();
      }
      System.Web.Mail.SmtpMail.SmtpServer = value;
     }
     this.serverAddress = value;
    }
   }
  }

  /*************************************************************************
   * Filter list management
   */
  /// <summary>
  /// Associates
  /// <see cref="EmailTemplate"/> with the specified 
  /// <see cref="Filter"/>.
  /// </summary>
  /// <exception cref="ApplicationException">
  /// If the <see cref="Filter"/> is already mapped to 
  /// template.
  /// </exception>
  public void AddEmailTemplate(EmailTemplate _template, Filter _filter)
  {

   if (_template == null || _filter == null)
   {
    throw new ArgumentNullException();
   }

   ArrayList filters;

   lock (monitor)
   {
    if (filterTemplateMap.ContainsKey(_filter))
    {
     throw new ApplicationException("The specified filter is already mapped to a template");
    }

    // Add the filter to the list
    this.filtersList.Add(_filter);
    // Add the filter to the filter->template association list
    this.filterTemplateMap.Add(_filter, _template);

    // Add the filter to the template->filter association list

    // Try to retrieve a list of filters already associated with this template
    filters = (ArrayList)this.templateFilterMap[_template];
    // if our template isn't already in the list, then we need to add
    // it with a new list of filters
    if (filters == null)
    {
     filters = new ArrayList();
     this.templateFilterMap.Add(_template, filters);
    }

    // in either case we've got our list of associated filters, so just add
    // the new filter to it
    filters.Add(_filter);

    // wipe out the old array, since it won't contain the new filter,
    // and build a new one from a current snapshot of the filters list
    this.filtersArray = new Filter[this.filtersList.Count];
    this.filtersList.CopyTo(filtersArray);
   }
  }

  /// <summary>
  /// Deletes the specified 
  /// <see cref="EmailTemplate"/> and all associated
  /// filters from the filter list.
  /// </summary>
  public void RemoveEmailTemplate(EmailTemplate _template)
  {

   if (_template == null)
   {
    throw new ArgumentNullException();
   }

   ArrayList removedFilters;

   lock (monitor)
   {
    removedFilters = (ArrayList)templateFilterMap[_template];

    // paranoia -- have to make sure the template has been registered
    if (removedFilters == null)
    {
     return;
    }

    // remove all reverse-mappings for template->filter
    for (int i = 0; i < removedFilters.Count; i++)
    {
     Filter filter = (Filter)removedFilters[i];
     this.filterTemplateMap.Remove(filter);
     // remove the filter from the filter list
     this.filtersList.Remove(filter);
    }

    // remove the forward mapping for template->filter[]
    templateFilterMap.Remove(_template);

    // wipe out the old array, since it won't contain the new filter,
    // and build a new one from a current snapshot of the filters list
    this.filtersArray = new Filter[this.filtersList.Count];
    this.filtersList.CopyTo(filtersArray);
   }
  }

  /// <summary>
  /// Finds the 
  /// <see cref="EmailTemplate"/> associated with the 
  /// specified filter, and removes that filter from the
  /// filter list; the template mapping is dropped when no
  /// filter is left for it.
  /// </summary>
  public void RemoveEmailTemplate(Filter _filter)
  {

   if (_filter == null)
   {
    throw new ArgumentNullException();
   }

   lock (monitor)
   {
    EmailTemplate template = (EmailTemplate)filterTemplateMap[_filter];

    if (template == null)
    {
     return;
    }

    // remove the reverse-mapping for this specific filter
    filterTemplateMap.Remove(_filter);

    // remove the filter from the filter list
    filtersList.Remove(_filter);

    // remove this filter from the filter array from the forward-mapping for template->filter[]
    ArrayList templateFilters = (ArrayList)templateFilterMap[template];
    templateFilters.Remove(_filter);
    // if this was the last filter associated with this template, go ahead
    // and clean out the mapping
    if (templateFilters.Count == 0)
    {
     templateFilterMap.Remove(template);
    }

    // wipe out the old array, since it won't contain the new filter,
    // and build a new one from a current snapshot of the filters list
    this.filtersArray = new Filter[this.filtersList.Count];
    this.filtersList.CopyTo(filtersArray);
   }
  }

  /// <summary>
  /// Removes every <see cref="EmailTemplate"/> holding
  /// one or more associated <see cref="Filter"/> instance
  /// previously registered using
  /// <see cref="AddEmailTemplate"/>.
  /// </summary>
  public void ClearEmailTemplates()
  {
   lock (monitor)
   {
    this.filtersList.Clear();
    this.filterTemplateMap.Clear();
    this.templateFilterMap.Clear();
    this.filtersArray = EMPTY_FILTER_ARRAY;
   }
  }

  /// <summary>
  /// Returns an array of all the 
  /// <see cref="Filter"/> objects associated with this
  /// logger.  The array is empty if no templates/filters
  /// have been associated with this logger.
  /// </summary>
  public Filter[] EmailTemplateFilters
  {
   get
   {
    lock (monitor)
    {
     if (filtersArray.Length == 0)
     {
      return filtersArray;
     }
     Filter[] copy = new Filter[filtersArray.Length];
     Array.Copy(filtersArray, 0, copy, 0, copy.Length);
     return copy;
    }
   }
  }

  /// <summary>
  /// Returns the <see cref="EmailTemplate"/>
  /// associated with the specified filter.  If 
  /// no template/filter association is found,
  /// the <code>null</code> value is returned.
  /// </summary>
  public EmailTemplate GetEmailTemplate(Filter _filter)
  {
   if (_filter == null)
   {
    throw new ArgumentNullException();
   }

   EmailTemplate template;

   lock (monitor)
   {
    template = (EmailTemplate)filterTemplateMap[_filter];
   }

   return template;
  }

  /*************************************************************************
   * Logger override methods
   */

  /// <deprecated/>
  protected override void AcquireResources()
  {
   // If a server address was specified, use it for sending
   if (serverAddress != null)
   {
    System.Web.Mail.SmtpMail.SmtpServer = serverAddress;
   }
   else
   {
    serverAddress = System.Web.Mail.SmtpMail.SmtpServer;
   }

   if (defaultTemplate == null)
   {
    throw new ApplicationException("No default template set-- cannot start");
   }
  }

  /// <deprecated/>
  protected override void Write(Event _event)
  {
   Filter filter;
   EmailTemplate template = defaultTemplate;
   for (int i = 0; i < filtersArray.Length; i++)
   {
    filter = filtersArray[i];
    if (filter.Accepts(_event))
    {
     template = (EmailTemplate)filterTemplateMap[filter];
     break;
    }
   }
   System.Web.Mail.SmtpMail.Send(template.CreateMessage(_event, this.eventFormatter));
  }

 }
}
