/*
 * Error codes passed to FireImportError to name the stage at which a load, import or save failed.
 */
using System.Resources;

namespace GALVETIX.Common.DataParser
{
    public enum ERRORCODE {
        NOERROR=0,

        CREATE_DIRECTORY,

                          IMPORTSTREAM_PARSE, 
        IMPORTSTREAM_COUNT,

        /// <summary>
        /// The explicit values leave gaps: 4 is unused, and LOAD_OPENSTREAM is 12 while
        /// SAVE_ALLOCATEMEMORY jumps to 15.
        /// </summary>
        IMPORTDATA_OPEN = 5,
        IMPORTDATA_READ,
        IMPORTDATA_READ_SCHEMA,

        SAVE_CREATEFILE,
        SAVE_SERIALIZE,

        LOAD_OPENFILE, 

        LOAD_DESERIALIZE,

        LOAD_OPENSTREAM,

        SAVE_ALLOCATEMEMORY = 15,
        SAVE_SAVEFILE,

        LAUNCH_WEBPAGE,
        REACH_SERVER,

        LAUNCH_PROCESS
    }
} 
