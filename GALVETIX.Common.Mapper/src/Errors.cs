/*
 * Maps each ERRORCODE to a resource key and resolves its text only when asked. FindError scans
 * ErrorTable for the code and reads the ShortName and Description properties of the matching
 * entry. Each property builds a new ResourceManager over the error resource base name, fetches the
 * string for the entry's key, and splits it at the first Environment.NewLine. Nothing is cached
 * between calls.
 */
using System;
using System.Resources;
using System.Reflection;

namespace GALVETIX.Common.Mapper {
  public class Errors {
    /// <summary>
    /// The scan is linear and returns at the first match, so a repeated code would hide later
    /// entries. When no entry matches, it returns false and leaves both ref arguments unchanged.
    /// </summary>
    public static bool FindError(ERRORCODE code, ref string shortname, ref string description) {
      for(int i = 0; i < ErrorTable.Length; i++) {
        if(ErrorTable[i].Code == code) {
          shortname = ErrorTable[i].ShortName;
          description = ErrorTable[i].Description;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Each entry holds a resource key, not display text. The text is read from the error resources
    /// at lookup time.
    /// </summary>
    static ErrorStruct[] ErrorTable = new ErrorStruct[] {
      new ErrorStruct(ERRORCODE.NOERROR,                 "errOk"),
      new ErrorStruct(ERRORCODE.CREATE_DIRECTORY,        "errCreateDirectory"),
      new ErrorStruct(ERRORCODE.IMPORTSTREAM_PARSE,      "errImportStreamParse"),
      new ErrorStruct(ERRORCODE.IMPORTSTREAM_COUNT,      "errImportStreamCount"),
      new ErrorStruct(ERRORCODE.IMPORTDATA_OPEN,         "errImportOpen"),
      new ErrorStruct(ERRORCODE.IMPORTDATA_READ,         "errImportRead"),
      new ErrorStruct(ERRORCODE.IMPORTDATA_READ_SCHEMA,  "errImportReadSchema"),
      new ErrorStruct(ERRORCODE.SAVE_CREATEFILE,         "errSaveCreateFile"),
      new ErrorStruct(ERRORCODE.SAVE_SERIALIZE,          "errSaveSerialize"),
      new ErrorStruct(ERRORCODE.LOAD_OPENFILE,           "errLoadOpenFile"),
      new ErrorStruct(ERRORCODE.LOAD_DESERIALIZE,        "errLoadDeserialize"),
      new ErrorStruct(ERRORCODE.LOAD_OPENSTREAM,         "errLoadOpenStream"),
      new ErrorStruct(ERRORCODE.SAVE_ALLOCATEMEMORY,     "errSaveAllocateMemory"),
      new ErrorStruct(ERRORCODE.SAVE_SAVEFILE,           "errSaveSaveFile"),
      new ErrorStruct(ERRORCODE.LAUNCH_WEBPAGE,          "errLaunchWebPage"),
      new ErrorStruct(ERRORCODE.REACH_SERVER,            "errReachServer"),
      new ErrorStruct(ERRORCODE.LAUNCH_PROCESS,          "errLaunchProcess")
    };

    #pragma warning disable 0169
    private struct ErrorStruct {
      public ErrorStruct(ERRORCODE code, string resourceKey){
        _code  = code;
        _resourceKey = resourceKey;
      }

      ERRORCODE _code;
      public ERRORCODE Code {
        get { return _code; }
      }

      string _resourceKey;
      public string ShortName {
        get {
          ResourceManager rm = new ResourceManager(Constants.cszErrorResourceFile, Assembly.GetExecutingAssembly());
          string text = rm.GetString(_resourceKey);
          // A missing key makes GetString return null, so nIndex falls back to -1 and the property
          // returns null. For the text "A" + NewLine + "B", the result is "A".
          int nIndex = text?.IndexOf(Environment.NewLine, 0) ?? -1;
          if(nIndex >= 0) {
            return text.Substring(0, nIndex);
          }
          return text;
        }
      }

      public string Description {
        get {
          ResourceManager rm = new ResourceManager(Constants.cszErrorResourceFile, Assembly.GetExecutingAssembly());
          string text = rm.GetString(_resourceKey);
          int nIndex = text?.IndexOf(Environment.NewLine, 0) ?? -1;
          if(nIndex >= 0) {
            // This skips the separator itself. On Windows, "A\r\nB" gives nIndex 1, so the
            // substring starts at index 3 and yields "B".
            return text.Substring(nIndex + Environment.NewLine.Length);
          } 
          // Single-line or missing text has no description part.
          return string.Empty;
        }
      }
    }
    #pragma warning restore 0169

    public static void CheckInternalTables() {
    }
  }
}
