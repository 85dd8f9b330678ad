/*
 * Defines one enum whose members carry explicit integer values from 0 to 32, naming each operation
 * or dialog the application can be handling.
 */
namespace GALVETIX.Common.Mapper
{
    public enum STATUS
    {
        /// <summary>
        /// Because READY is zero, it is also the value of an unassigned STATUS field and of
        /// default(STATUS).
        /// </summary>
        READY = 0,

        INITIALIZE_APP = 1,
        IMPORT_DATA = 2,
        DEFINE_SOURCE = 3,
        CREATE_DATA = 4,
        PROMPT_SAVE_DATA = 5,
        REMOVE_DATA = 6,
        SAVE_PROJECT = 7,
        OPEN_PROJECT = 8,
        SAVE_LAYOUT = 9,
        OPEN_LAYOUT = 10,
        EXPORT_IMAGE = 11,
        CREATE_COLUMN = 12,
        EDIT_COLUMN = 13,
        RENAME_DATA = 14,
        LICENSE_APP = 15,

        /// <summary>
        /// The numbering carries on without gaps from the group above, so every member has its own
        /// integer. An int outside 0 to 32 can still be cast to STATUS, but it matches no member.
        /// </summary>
        DLG_ABOUT = 16,
        DLG_COLUMNS_LAYOUT = 17,
        DLG_CUSTOMIZE = 18,
        DLG_ROW_HEIGHT = 19,
        DLG_COL_WIDTH = 20,
        MOVE_DATA = 21,
        COLLECT_INFO = 22,
        INVOKE_WEB_PAGE = 23,
        INVOKE_PROCESS = 24,
        ACTIVATE_APP = 25,
        DLG_OPTIONS = 26,
        DLG_MORE_WINDOWS = 27,
        DLG_ZOOM = 28,
        DLG_TRANSPARENCY = 29,
        DLG_BACKGROUND_COLOR = 30,
        DLG_FOREGROUND_COLOR = 31,
        DLG_PROPERTIES = 32

    } // End enum
    
} // End namespace
