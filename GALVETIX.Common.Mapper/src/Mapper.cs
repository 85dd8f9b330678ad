/*
 * Gathers constants and small helpers used across the suite: product text, the per-user data
 * folder and numbered archive names, fixed file and registry names, command element and axis
 * kinds, and error codes. Statuses pairs each work state with a resource key and turns it into
 * localized text only when asked. Its static table and lookup are shared by all instances. Each
 * instance only holds one current state and reads that state's text through the same lookup, so
 * members may be called in any order.
 */
using System;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using Microsoft.Win32;
using System.Resources;
using System.IO;

namespace GALVETIX.Common.Mapper
{
    public class VersionInfo
    {
        public const string cszCopyrightInfo = "Copyright © 2009 WelneVia Corporation. All rights reserved.";
        public const string cszProductInfo = "WelneVia Data Visualization Tools";
        public const string cszCompanyInfo = "WelneVia Corporation";
        /// <summary>
        /// Reads the AssemblyTitle attribute of the entry assembly on every access. The result of
        /// the as-cast is dereferenced directly, so the entry assembly must carry that attribute.
        /// </summary>
        public static string ProductName
        {
            get { return (Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyTitleAttribute)) as AssemblyTitleAttribute).Title; }
        }
    }

    public class PathInfo
    {
        public const string cszShortCompanyName = "WelneVia";
        /// <summary>
        /// Joins the local application data folder, the short company-name folder and a trailing
        /// separator, so a file name can be appended directly, as in "...\Local\&lt;short
        /// name&gt;\log.txt". It only builds the string and does not create the folder.
        /// </summary>
        public static string GetPath()
        {
            return
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                Path.DirectorySeparatorChar + cszShortCompanyName +
                Path.DirectorySeparatorChar;
        }
        /// <summary>
        /// Swaps the extension of fileName for the number and keeps the directory: "logs\app.txt"
        /// with 3 gives "logs\app.3". A name with no directory part stays without one, as in "app.3".
        /// </summary>
        public static string ArcFileName(string fileName, int iNo)
        {
            return String.Format("{0}.{1}", Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName)), iNo);
        }
    }

    public class UninstallHelper
    {
    }

    public class SharedConstants
    {
        public const string cszCompressedExtension = ".compressed";
        public const string cszUncompressedExtension = ".uncompressed";
        /// <summary>
        /// Two registry locations, each given as a key path and the value name in the constant
        /// after it. The hive is left to the caller.
        /// </summary>
        public const string cszMSInfoPath = @"Software\Microsoft\Shared Tools\MSInfo";
        public const string cszMSInfoPathValue = "Path";
        public const string cszAltMSInfoPath = @"Software\Microsoft\Shared Tools Location";
        public const string cszAltMSInfoPathValue = "MSInfo";
        public const string cszAltMSInfoPathProcess = "MSInfo32.exe";
        public const int ciLogHistoryFiles = 5;
        public const string cszSupportApplication = "SupportApp.exe";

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
        }

        public enum AxisDirection
        {
            X, Y, Z
        }
    }

    public class GUIUtil
    {
        public delegate void NoParamMethod();
        public delegate void OneParamMethod(object param1);
    }

    public class Statuses
    {
        /// <summary>
        /// Holds a state and a resource key. Text builds a new ResourceManager over this assembly's
        /// Constants.cszStatusResourceFile resources on every read and uses the current UI culture. A
        /// culture change at run time therefore shows in later texts, and a key missing from the
        /// resources gives null.
        /// </summary>
        private struct StatusStruct
        {
            private STATUS _code;
            private string _resourceKey;

            public StatusStruct(STATUS code, string resourceKey)
            {
                _code = code;
                _resourceKey = resourceKey;
            }
            public STATUS Code { get { return _code; } }
            public string Text { get { return new ResourceManager(Constants.cszStatusResourceFile, Assembly.GetExecutingAssembly()).GetString(_resourceKey); } }
        };

        private STATUS _currentstatus;

        public Statuses(STATUS initialStatus)
        {
            CurrentStatus = initialStatus;
        }

        public STATUS CurrentStatus
        {
            get { return _currentstatus; }
            set
            {
                _currentstatus = value;
            }
        }
        /// <summary>
        /// Recomputed on every read through the static lookup, so it always follows the latest
        /// CurrentStatus.
        /// </summary>
        public string CurrentStatusText { get { return GetStatusText(CurrentStatus); } }

        /// <summary>
        /// Order matters only because GetStatusText returns the first match. A state listed twice
        /// always shows its first text, and a state left out shows an empty string.
        /// </summary>
        private static StatusStruct[] StatusTable = new StatusStruct[] {
            new StatusStruct(STATUS.READY, "statusReady"),
            new StatusStruct(STATUS.INITIALIZE_APP, "statusInitializeApp"),
            new StatusStruct(STATUS.IMPORT_DATA, "statusImportData"),
            new StatusStruct(STATUS.DEFINE_SOURCE, "statusDefineSource"),
            new StatusStruct(STATUS.CREATE_DATA, "statusCreateData"),
            new StatusStruct(STATUS.PROMPT_SAVE_DATA, "statusPromptSaveData"),
            new StatusStruct(STATUS.REMOVE_DATA, "statusRemoveData"),
            new StatusStruct(STATUS.SAVE_PROJECT, "statusSaveProject"),
            new StatusStruct(STATUS.OPEN_PROJECT, "statusOpenProject"),
            new StatusStruct(STATUS.SAVE_LAYOUT, "statusSaveLayout"),
            new StatusStruct(STATUS.OPEN_LAYOUT, "statusOpenLayout"),
            new StatusStruct(STATUS.EXPORT_IMAGE, "statusExportImage"),
            new StatusStruct(STATUS.CREATE_COLUMN, "statusCreateColumn"),
            new StatusStruct(STATUS.EDIT_COLUMN, "statusEditColumn"),
            new StatusStruct(STATUS.RENAME_DATA, "statusRenameData"),
            new StatusStruct(STATUS.LICENSE_APP, "statusLicenseApp"),
            new StatusStruct(STATUS.DLG_ABOUT, "statusDlgAbout"),
            new StatusStruct(STATUS.DLG_COLUMNS_LAYOUT, "statusDlgColumnsLayout"),
            new StatusStruct(STATUS.DLG_CUSTOMIZE, "statusDlgCustomize"),
            new StatusStruct(STATUS.DLG_ROW_HEIGHT, "statusDlgRowHeight"),
            new StatusStruct(STATUS.DLG_COL_WIDTH, "statusDlgColWidth"),
            new StatusStruct(STATUS.MOVE_DATA, "statusMoveData"),
            new StatusStruct(STATUS.COLLECT_INFO, "statusCollectInfo"),
            new StatusStruct(STATUS.INVOKE_WEB_PAGE, "statusInvokeWebPage"),
            new StatusStruct(STATUS.INVOKE_PROCESS, "statusInvokeProcess"),
            new StatusStruct(STATUS.ACTIVATE_APP, "statusActivateApp"),
            new StatusStruct(STATUS.DLG_OPTIONS, "statusDlgOptions"),
            new StatusStruct(STATUS.DLG_MORE_WINDOWS, "statusDlgMoreWindows"),
            new StatusStruct(STATUS.DLG_ZOOM, "statusDlgZoom"),
            new StatusStruct(STATUS.DLG_TRANSPARENCY, "statusDlgTransparency"),
            new StatusStruct(STATUS.DLG_BACKGROUND_COLOR, "statusDlgBackgroundColor"),
            new StatusStruct(STATUS.DLG_FOREGROUND_COLOR, "statusDlgForegroundColor"),
            new StatusStruct(STATUS.DLG_PROPERTIES, "statusDlgProperties") 
       };

        /// <summary>
        /// Scans the table linearly and compares codes. It returns string.Empty when no entry has
        /// the code, and it returns null when an entry's resource key is not found.
        /// </summary>
        public static string GetStatusText(STATUS code)
        {
            for (int ii = 0; ii < StatusTable.Length; ii++)
            {
                if (StatusTable[ii].Code == code)
                {
                    return StatusTable[ii].Text;
                }
            }
            return string.Empty;
        }
        public static void CheckInternalTables()
        {
        }
    }

    /// <summary>
    /// The numbers are explicit and 4, 13 and 14 are not used. Code that indexes an array by these
    /// values or loops over 0 to 19 would meet numbers with no name.
    /// </summary>
    public enum ERRORCODE
    {
        NOERROR = 0,
        CREATE_DIRECTORY = 1,
        IMPORTSTREAM_PARSE = 2,
        IMPORTSTREAM_COUNT = 3,
        IMPORTDATA_OPEN = 5,
        IMPORTDATA_READ = 6,
        IMPORTDATA_READ_SCHEMA = 7,
        SAVE_CREATEFILE = 8,
        SAVE_SERIALIZE = 9,
        LOAD_OPENFILE = 10,
        LOAD_DESERIALIZE = 11,
        LOAD_OPENSTREAM = 12,
        SAVE_ALLOCATEMEMORY = 15,
        SAVE_SAVEFILE = 16,
        LAUNCH_WEBPAGE = 17,
        REACH_SERVER = 18,
        LAUNCH_PROCESS = 19
    }
}
