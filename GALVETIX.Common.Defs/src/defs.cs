/*
 * Holds shared settings for the suite: contact and ordering text, product and company names,
 * storage paths, file names and enums, plus a SOAP client for the licensing web service.
 * URLConstants inherits the contact fields and uses them to fill mail placeholders in text.
 * LicService points every call at one fixed service address, and it offers each operation as a
 * blocking call or as a Begin/End pair. Each call with results returns an object array: element 0
 * is the return value and elements 1–3 fill the out parameters in declaration order.
 * VerificationResult and LicenseType are serialized in the service's XML namespace, so their
 * member names must match what the service sends.
 */
using System;
using System.Web.Services;
using System.Diagnostics;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace GALVETIX.Common.Defs
{
	public class URLConstantsBase
	{
    public string cszPurchasePageURL = "https://www.deksoftware.example/visualizer/prices.htm";
    public string cszTechSupportPageURL = "http://www.deksoftware.example/visualizer/support.htm";
    public string cszInfoPageURL = "http://www.deksoftware.example/visualizer/index.html";
    public string cszSupportMail = "support@deksoftware.example";
    public string cszLicensesMail = "sales@deksoftware.example";
    /// <summary>
    /// The purchase URL and sales address are written out again inside this text, so changing
    /// cszPurchasePageURL or cszLicensesMail does not update it. Lines are joined with CRLF so the
    /// text shows as a multi-line block.
    /// </summary>
    public string cszOrderingInformation = "ZENVERIX Software International\r\n" +
                                           "100 Sample Street, Exampletown, ZZ 00000\r\n" +
                                           "Tel: 555-0100 Int'l: 555-0101 Fax: 555-0102\r\n" +
                                           "https://www.deksoftware.example/visualizer/prices.htm\r\n" +
                                           "E-mail: sales@deksoftware.example";
  }

  public class URLConstants : URLConstantsBase
  {
    /// <summary>
    /// These are placeholder tokens that callers put in text. ReplaceMailTemplates swaps them for
    /// the real addresses.
    /// </summary>
    public string cszSupportMailTemplate = "{SupportMail}";
    public string cszLicensesMailTemplate = "{LicensesMail}";

    /// <summary>
    /// Returns a new string and leaves the argument unchanged. The text must not be null, because
    /// Replace is called on it.
    /// </summary>
    public string ReplaceMailTemplates(string text)
    {
      string result = text;
      result = result.Replace(cszSupportMailTemplate, cszSupportMail);
      result = result.Replace(cszLicensesMailTemplate, cszLicensesMail);
      return result;
    }
  }

	/// <remarks/>
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name = "nswlsSoap", Namespace = "http://www.welnevia.example/nswls.asmx")]
	public class LicService : System.Web.Services.Protocols.SoapHttpClientProtocol	{
    #region Constructor
    /// <summary>
    /// The Url set from this field in the constructor is also what WebServiceURL reports. If Url is
    /// reassigned later, the two differ.
    /// </summary>
    private string cszLicWebServiceURL = "https://www.welnevia.example/nswls.asmx";

    public LicService()
    {
      this.Url = cszLicWebServiceURL;
    }
    #endregion

    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.welnevia.example/nswls.asmx/VerifyLicenseEx", RequestNamespace = "http://www.welnevia.example/nswls.asmx", ResponseNamespace = "http://www.welnevia.example/nswls.asmx", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public VerificationResult VerifyLicenseEx(string licenseCode, int productCode, string productVersion, string licenseUser, out LicenseType licenseType, out int licenseTotalCount, out System.DateTime licenseExpirationDate) {
			// Invoke matches the call to this method's SoapDocumentMethod attribute and sends the
			// arguments in array order, so the array must follow the parameter list. Network
			// failures and SOAP faults arrive as exceptions, and the out values are not filled.
			object[] results = this.Invoke("VerifyLicenseEx", new object[] {
						licenseCode,
						productCode,
						productVersion,
						licenseUser});
			// Each cast must match the response layout. A type mismatch throws
			// InvalidCastException.
			licenseType = ((LicenseType)(results[1]));
			licenseTotalCount = ((int)(results[2]));
			licenseExpirationDate = ((System.DateTime)(results[3]));
			return ((VerificationResult)(results[0]));
		}

		/// <remarks/>
		public System.IAsyncResult BeginVerifyLicenseEx(string licenseCode, int productCode, string productVersion, string licenseUser, System.AsyncCallback callback, object asyncState) {
			// Returns at once and does not block. EndVerifyLicenseEx must be given the returned
			// IAsyncResult to get the results or any exception.
			return this.BeginInvoke("VerifyLicenseEx", new object[] {
						licenseCode,
						productCode,
						productVersion,
						licenseUser}, callback, asyncState);
		}

		/// <remarks/>
		public VerificationResult EndVerifyLicenseEx(System.IAsyncResult asyncResult, out LicenseType licenseType, out int licenseTotalCount, out System.DateTime licenseExpirationDate) {
			// EndInvoke blocks until the call finishes and rethrows any failure. It then gives the
			// same result layout as the blocking call.
			object[] results = this.EndInvoke(asyncResult);
			licenseType = ((LicenseType)(results[1]));
			licenseTotalCount = ((int)(results[2]));
			licenseExpirationDate = ((System.DateTime)(results[3]));
			return ((VerificationResult)(results[0]));
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.welnevia.example/nswls.asmx/VerifyLicense", RequestNamespace = "http://www.welnevia.example/nswls.asmx", ResponseNamespace = "http://www.welnevia.example/nswls.asmx", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public VerificationResult VerifyLicense(string licenseCode, string licenseUser, out LicenseType licenseType, out int licenseTotalCount, out System.DateTime licenseExpirationDate) {
			// Same result layout as VerifyLicenseEx, but only the code and user are sent, with no
			// product code or version.
			object[] results = this.Invoke("VerifyLicense", new object[] {
						licenseCode,
						licenseUser});
			licenseType = ((LicenseType)(results[1]));
			licenseTotalCount = ((int)(results[2]));
			licenseExpirationDate = ((System.DateTime)(results[3]));
			return ((VerificationResult)(results[0]));
		}

		/// <remarks/>
		public System.IAsyncResult BeginVerifyLicense(string licenseCode, string licenseUser, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("VerifyLicense", new object[] {
						licenseCode,
						licenseUser}, callback, asyncState);
		}

		/// <remarks/>
		public VerificationResult EndVerifyLicense(System.IAsyncResult asyncResult, out LicenseType licenseType, out int licenseTotalCount, out System.DateTime licenseExpirationDate) {
			object[] results = this.EndInvoke(asyncResult);
			licenseType = ((LicenseType)(results[1]));
			licenseTotalCount = ((int)(results[2]));
			licenseExpirationDate = ((System.DateTime)(results[3]));
			return ((VerificationResult)(results[0]));
		}

		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.welnevia.example/nswls.asmx/LaunchTrial", RequestNamespace = "http://www.welnevia.example/nswls.asmx", ResponseNamespace = "http://www.welnevia.example/nswls.asmx", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void LaunchTrial(int productCode, string productVersion, string licenseUser, int days) {
			// The operation returns no data. The caller learns that it failed only through an
			// exception thrown by Invoke.
			this.Invoke("LaunchTrial", new object[] {
						productCode,
						productVersion,
						licenseUser,
						days});
		}

		/// <remarks/>
		public System.IAsyncResult BeginLaunchTrial(int productCode, string productVersion, string licenseUser, int days, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("LaunchTrial", new object[] {
						productCode,
						productVersion,
						licenseUser,
						days}, callback, asyncState);
		}

		/// <remarks/>
    public void EndLaunchTrial(System.IAsyncResult asyncResult)
    {
      // Without this call, a failure of the asynchronous trial request is never seen.
      this.EndInvoke(asyncResult);
    }

    /// <summary>
    /// Reads the private field and not the Url property.
    /// </summary>
    public string WebServiceURL { get { return cszLicWebServiceURL; } }
	}

  #region XML Types
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.welnevia.example/nswls.asmx")]
  public enum VerificationResult
  {
    /// <remarks/>
    Success,

    /// <remarks/>
    InvalidCode,

    /// <remarks/>
    Unavailable,

    /// <remarks/>
    Error,

    /// <summary>
    /// XmlSerializer maps these members by name. A response value with no matching member, or a
    /// renamed member, makes the response fail to parse.
    /// </summary>
    LicenseOutOfDate,
    InvalidParameter

  }
  #endregion

  #region XML Types
  /// <remarks/>
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.welnevia.example/nswls.asmx")]
  public enum LicenseType
  {

    /// <remarks/>
    LicenseStudent,

    /// <remarks/>
    LicenseRegular,
  }
  #endregion
  public class VersionInfo
  {
    public const string cszCopyrightInfo = "Copyright © 2009 WelneVia Corporation. All rights reserved.";
    public const string cszProductInfo = "WelneVia Data Visualization Tools";
    public const string cszCompanyInfo = "WelneVia Corporation";

    public static string ProductName
    {
      get
      {
        // The entry assembly must carry an AssemblyTitle attribute. Otherwise GetCustomAttribute
        // returns null and reading Title throws NullReferenceException.
        System.Reflection.AssemblyTitleAttribute titleAttribute = (System.Reflection.AssemblyTitleAttribute)System.Attribute.GetCustomAttribute(System.Reflection.Assembly.GetEntryAssembly(), typeof(System.Reflection.AssemblyTitleAttribute));
        return titleAttribute.Title;
      }
    }
  }

  public class PathInfo
  {
    public const string cszShortCompanyName = "WelneVia";
    public static string GetPath()
    {
      return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + System.IO.Path.DirectorySeparatorChar +
             cszShortCompanyName + System.IO.Path.DirectorySeparatorChar;
    }
    public static string ArcFileName(string fileName, int iNo)
    {
      // The extension is dropped and the number is added after the name. For example,
      // ArcFileName(@"C:\logs\app.log", 2) gives C:\logs\app.2.
      return String.Format("{0}.{1}",System.IO.Path.Combine(System.IO.Path.GetDirectoryName(fileName), System.IO.Path.GetFileNameWithoutExtension(fileName)), iNo);
    }
  }

  public class UninstallHelper
  {
    public UninstallHelper()
    {
    }
  }

  public class SharedConstants
  {
    public const string cszCompressedExtension = ".compressed";
    public const string cszUncompressedExtension = ".uncompressed";
    /// <summary>
    /// These are registry key paths paired with the value name read under each. The Alt pair is a
    /// second location, and cszAltMSInfoPathProcess is an executable name.
    /// </summary>
    public const string cszMSInfoPath = @"Software\Microsoft\Shared Tools\MSInfo";
    public const string cszMSInfoPathValue = "Path";
    public const string cszAltMSInfoPath = @"Software\Microsoft\Shared Tools Location";
    public const string cszAltMSInfoPathValue = "MSInfo";
    public const string cszAltMSInfoPathProcess = @"MSInfo32.exe";
    public const int ciLogHistoryFiles = 5;
    public const string cszSupportApplication = @"SupportApp.exe";
    public const string cszLicenseFile = "License.rtf";
    public const string cszLanguageVersion = "1.0";
    public const string cszLanguageFile = "language";
  }

  public class SharedEnums
  {
    public enum CommandElement
    {
      MenuItem,
      ContextMenuItem,
      ContainerMenuItem,
      ToolbarButton,
      TaskPane,
      GridCell,
      GridHeader,
      ComboBox,
      Grid,
      DialogButton,
      SupportApp,
      TabControl,
      ActionsButton,
      Self
    };
    //
    public enum AxisDirection : int
    {
      X = 0,
      Y = 1,
      Z = 2
    };
    //
    public SharedEnums()
    {
    }
  };

  public class GUIUtil
  {
    /// <summary>
    /// These are delegate shapes for callbacks that take no argument or a single object argument.
    /// </summary>
    public delegate void NoParamMethod();
    public delegate void OneParamMethod(object param1);

    public GUIUtil()
    {
    }

  }
}
