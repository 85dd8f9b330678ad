/*
 * Builds, once per process, a fixed in-memory table that pairs each LOGMESSAGE code with a
 * severity and a text template, and looks entries up by code. The static constructor fills the
 * private array before any static member is first used, so MessageText never sees an empty table.
 * MessageText scans the array and returns the shared LogMessageStruct whose Code matches, or null
 * when none does. Each entry exposes only getters, so the table cannot change after it is built.
 * Error-severity templates with a line-break layout get Environment.NewLine at build time, so the
 * break matches the platform the process runs on.
 */
using System;
using System.Diagnostics;

namespace GALVETIX.Common.Mapper
{
    /// <summary>
    /// Provides the table of messages with MessageID being the index to the table.
    /// </summary>
    public class LogMessages
    {
        /// <summary>
        /// Stores the set of LogMessage struct's that implement the table.
        /// </summary>
        private static LogMessageStruct[] LogMessageTable;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public LogMessages()
        {
        }

        /// <summary>
        /// Fills the table of messages. The position of each entry matches its message code.
        /// </summary>
        static LogMessages()
        {
            // The entries follow three patterns. Info, Warning and Error entries are full
            // sentences with numbered composite-format placeholders such as {0}. Undefined entries
            // are mostly short fragments that fit into those placeholders. For example,
            // NO_COLUMN_IS_CHECKED is "No{0}column is checked..." and ANY_COLUMN is " ", which
            // gives "No column is checked..."; NON_INFORMATIONAL_COLUMN instead gives "No
            // non-informational column is checked...". The fragments carry their own surrounding
            // spaces, so they must stay as they are. If a template is passed to string.Format, the
            // arguments must reach its highest placeholder index, or the library throws
            // FormatException.
            LogMessageTable = new LogMessageStruct[]
            {
                new LogMessageStruct(LOGMESSAGE.DUMMY, LogMessageSeverity.Undefined, string.Empty),
                new LogMessageStruct(LOGMESSAGE.INCLUDE, LogMessageSeverity.Undefined, "include"),
                new LogMessageStruct(LOGMESSAGE.NOT_INCLUDE, LogMessageSeverity.Undefined, "not include"),
                new LogMessageStruct(LOGMESSAGE.SHOW, LogMessageSeverity.Undefined, "show"),
                new LogMessageStruct(LOGMESSAGE.NOT_SHOW, LogMessageSeverity.Undefined, "not show"),
                new LogMessageStruct(LOGMESSAGE.SHOWN, LogMessageSeverity.Undefined, "shown"),
                new LogMessageStruct(LOGMESSAGE.HIDDEN, LogMessageSeverity.Undefined, "hidden"),
                new LogMessageStruct(LOGMESSAGE.OFF, LogMessageSeverity.Undefined, "off"),
                new LogMessageStruct(LOGMESSAGE.ON, LogMessageSeverity.Undefined, "on"),
                new LogMessageStruct(LOGMESSAGE.DATA_SET_NAME_LEFT_EMPTY, LogMessageSeverity.Warning, "User left the name of the data set empty."),
                new LogMessageStruct(LOGMESSAGE.DATA_SET_NAME_EXISTS, LogMessageSeverity.Warning, "User tried to name the dataset as \"{0}\" but another dataset is already assigned that name."),
                new LogMessageStruct(LOGMESSAGE.CHECKED, LogMessageSeverity.Undefined, "checked"),
                new LogMessageStruct(LOGMESSAGE.UNCHECKED, LogMessageSeverity.Undefined, "unchecked"),
                new LogMessageStruct(LOGMESSAGE.ACTIVATED, LogMessageSeverity.Undefined, "activated"),
                new LogMessageStruct(LOGMESSAGE.DEACTIVATED, LogMessageSeverity.Undefined, "deactivated"),
                new LogMessageStruct(LOGMESSAGE.DOWN, LogMessageSeverity.Undefined, "down"),
                new LogMessageStruct(LOGMESSAGE.UP, LogMessageSeverity.Undefined, "up"),
                new LogMessageStruct(LOGMESSAGE.WEB_PAGE_ERROR, LogMessageSeverity.Error, "Error {0} invoking the web page \"{1}\"." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.APPLICATION_STARTED, LogMessageSeverity.Info, "{0} {1} application started."),
                new LogMessageStruct(LOGMESSAGE.APPLICATION_STOPPED, LogMessageSeverity.Info, "{0} {1} application stopped."),
                new LogMessageStruct(LOGMESSAGE.HELP_TOPIC_REQUESTED, LogMessageSeverity.Info, "Help was requested for topic \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.CHECKED_COLUMN, LogMessageSeverity.Info, "User {0} column {1} (\"{2}\")."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_COLUMN, LogMessageSeverity.Info, "User selected column {0} (\"{1}\")."),
                new LogMessageStruct(LOGMESSAGE.NEW_COLUMN, LogMessageSeverity.Info, "A new column \"{0}\" was added to the list."),
                new LogMessageStruct(LOGMESSAGE.DELETE_COLUMN, LogMessageSeverity.Info, "Column \"{0}\" was removed from the list."),
                new LogMessageStruct(LOGMESSAGE.COLUMN_MOVED, LogMessageSeverity.Info, "Column \"{0}\" was moved to position {1}."),
                new LogMessageStruct(LOGMESSAGE.INCOMPATIBLE_FORMAT, LogMessageSeverity.Undefined, "Incompatible configuration file format"),
                new LogMessageStruct(LOGMESSAGE.PROMPT_SAVE_PROJECT_ON_EXIT, LogMessageSeverity.Info, "Presenting a prompt to save the data before exit."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_EXIT, LogMessageSeverity.Info, "User cancelled the exit prompt. Continuing to run."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_SAVE_PROJECT_ON_EXIT, LogMessageSeverity.Info, "User confirmed the exit prompt. Saving the data and exiting."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_SAVE_PROJECT_ON_EXIT, LogMessageSeverity.Info, "User refused to save the data before exit."),
                new LogMessageStruct(LOGMESSAGE.STATUS_BAR_CHANGED, LogMessageSeverity.Info, "The status bar has been {0}."),
                new LogMessageStruct(LOGMESSAGE.TOOLBAR_CHANGED, LogMessageSeverity.Info, "The toolbar \"{0}\" has been {1}."),
                new LogMessageStruct(LOGMESSAGE.COMMAND_BAR_CHANGED, LogMessageSeverity.Info, "The command bar has been {0}."),
                new LogMessageStruct(LOGMESSAGE.MAIN_FORM_MINIMIZED, LogMessageSeverity.Info, "User requested to minimize the main form."),
                new LogMessageStruct(LOGMESSAGE.EXITING_APP, LogMessageSeverity.Info, "Exiting application via {0}."),
                new LogMessageStruct(LOGMESSAGE.IMPORTING_DATA, LogMessageSeverity.Info, "Importing new data via {0}."),
                new LogMessageStruct(LOGMESSAGE.NEXT_ON_PAGE, LogMessageSeverity.Info, "User clicked Next on the {0} page."),
                new LogMessageStruct(LOGMESSAGE.TRANSFERRED_TO_PAGE, LogMessageSeverity.Info, "User has been transferred to the {0} page."),
                new LogMessageStruct(LOGMESSAGE.BACK_ON_PAGE, LogMessageSeverity.Info, "User clicked Back on the {0} page."),
                new LogMessageStruct(LOGMESSAGE.INITIAL_IMPORT_PAGE, LogMessageSeverity.Info, "User is initially presented with the {0} page."),
                new LogMessageStruct(LOGMESSAGE.VALIDATION_FAILED_ON_FILE, LogMessageSeverity.Warning, "Validation check did not succeed. User is left on the File page."),
                new LogMessageStruct(LOGMESSAGE.NO_COLUMN_IS_CHECKED, LogMessageSeverity.Warning, "No{0}column is checked. Asking the user if it is ok to continue."),
                new LogMessageStruct(LOGMESSAGE.ANY_COLUMN, LogMessageSeverity.Undefined, " "),
                new LogMessageStruct(LOGMESSAGE.NON_INFORMATIONAL_COLUMN, LogMessageSeverity.Undefined, " non-informational "),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_COLUMN_IS_CHECKED, LogMessageSeverity.Info, "User has refused to continue. Remaining on the current page to change columns selection."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_COLUMN_IS_CHECKED, LogMessageSeverity.Info, "User has decided to continue with the columns selection."),
                new LogMessageStruct(LOGMESSAGE.WIZARD_FINISH, LogMessageSeverity.Info, "User clicked Finish on the wizard."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_FILE_TYPE, LogMessageSeverity.Info, "Changed file type to \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.DONT_SHOW_CHECK, LogMessageSeverity.Info, "User turned {0} the check box on the Start page."),
                new LogMessageStruct(LOGMESSAGE.PROMPT_ZORDER_ACCEPTED, LogMessageSeverity.Info, "User has accepted the prompt. The column is included into Z-order."),
                new LogMessageStruct(LOGMESSAGE.PROMPT_ZORDER_CANCELLED, LogMessageSeverity.Info, "User has cancelled the prompt. The column is not included into Z-order."),
                new LogMessageStruct(LOGMESSAGE.DEFAULT_VALUE_NOT_A_NUMBER, LogMessageSeverity.Warning, "Informing the user that the default value entered for column \"{0}\" is not a number."),
                new LogMessageStruct(LOGMESSAGE.DEFAULT_VALUE_NOT_A_DATETIME, LogMessageSeverity.Warning, "Informing the user that the default value entered for column \"{0}\" is not a date/time."),
                new LogMessageStruct(LOGMESSAGE.CHANGING_TYPE_CONSEQUENCES, LogMessageSeverity.Warning, "Informing the user that setting the type to {0} for column \"{1}\" will {2}{3}{4}."),
                new LogMessageStruct(LOGMESSAGE.CHANGING_COLUMN_TYPE, LogMessageSeverity.Info, "Changing the type of the column \"{0}\" to {1}."),
                new LogMessageStruct(LOGMESSAGE.COLUMN_NAME_ALREADY_EXISTS, LogMessageSeverity.Warning, "User tried to enter a name that already exists (\"{0}\")."),
                new LogMessageStruct(LOGMESSAGE.FAILED_TO_ASSIGN_COLUMN_NAME, LogMessageSeverity.Warning, "Failed to assign the name \"{0}\" to a column ({1}). Prompting the user to continue editing or restore a good value."),
                new LogMessageStruct(LOGMESSAGE.SET_PRECISION_SETTING, LogMessageSeverity.Info, "User has set a precision of {0} decimal places for column \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.COLUMN_ON_IMAGE, LogMessageSeverity.Info, "User chose to {0} column \"{1}\" on the image."),
                new LogMessageStruct(LOGMESSAGE.COLUMN_IN_ZORDER, LogMessageSeverity.Info, "User chose to {0} column \"{1}\" in Z-order."),
                new LogMessageStruct(LOGMESSAGE.COLUMN_WITH_DATE, LogMessageSeverity.Info, "User has turned {0} the date portion for column \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.INCLUDE_DATETIME_IN_ZORDER, LogMessageSeverity.Warning, "Prompting the user to automatically include date/time column \"{0}\" into Z-order."),
                new LogMessageStruct(LOGMESSAGE.INFO_HIDE_FROM_THE_IMAGE, LogMessageSeverity.Undefined, "hide the column from the image"),
                new LogMessageStruct(LOGMESSAGE.INFO_IMAGE_AND_ZORDER, LogMessageSeverity.Undefined, " and "),
                new LogMessageStruct(LOGMESSAGE.INFO_EXCLUDE_FROM_ZORDER, LogMessageSeverity.Undefined, "exclude the column from the Z-order"),
                new LogMessageStruct(LOGMESSAGE.CHANGED_COLUMN_NAME, LogMessageSeverity.Info, "Column \"{0}\" has been renamed into \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.DEFAULT_VALUE, LogMessageSeverity.Undefined, "default"),
                new LogMessageStruct(LOGMESSAGE.HIDE_FIND_DIALOG, LogMessageSeverity.Info, "Closed the find dialog."),
                new LogMessageStruct(LOGMESSAGE.FIND_CHANGED_OPTION, LogMessageSeverity.Info, "User chose the option to {0}."),
                new LogMessageStruct(LOGMESSAGE.FIND_DATA, LogMessageSeverity.Undefined, "find data values"),
                new LogMessageStruct(LOGMESSAGE.FIND_ANOMALIES, LogMessageSeverity.Undefined, "find data anomalies"),
                new LogMessageStruct(LOGMESSAGE.CHANGED_FIND_COMBO, LogMessageSeverity.Info, "User changed the value of the {0} selection list to \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_FIND_CHECKBOX, LogMessageSeverity.Info, "The checkbox {0} has been turned {1}."),
                new LogMessageStruct(LOGMESSAGE.FIND_NEXT, LogMessageSeverity.Info, "The user requested to find an occurrence of \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_FIND_HIDDEN_VALUES, LogMessageSeverity.Info, "The checkbox to search disabled values has been turned {0}."),
                new LogMessageStruct(LOGMESSAGE.NOT_FOUND, LogMessageSeverity.Info, "Informing the user that no more occurrences of \"{0}\" can be found."),
                new LogMessageStruct(LOGMESSAGE.TRANSPARENCY_NAME, LogMessageSeverity.Undefined, "transparency"),
                new LogMessageStruct(LOGMESSAGE.PROJECT_LOADED, LogMessageSeverity.Info, "Project was successfully loaded from file \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.ERROR_LOADING_PROJECT, LogMessageSeverity.Error, "Error {0} while loading the project \"{1}\"." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.PROJECT_SAVED, LogMessageSeverity.Info, "Project was successfully saved to file \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.ERROR_SAVING_PROJECT, LogMessageSeverity.Error, "Error {0} while saving the project \"{1}\"." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.PROMPT_LOAD_PROJECT, LogMessageSeverity.Info, "Presenting a dialog to load project file."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_LOAD_PROJECT, LogMessageSeverity.Info, "User cancelled loading project from a file."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_TO_SAVE_PROJECT, LogMessageSeverity.Info, "Presenting a dialog to save project file."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_SAVE_PROJECT, LogMessageSeverity.Info, "User cancelled saving project to a file."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_FILE, LogMessageSeverity.Info, "User selected file \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.OPEN_MRU_ITEM, LogMessageSeverity.Info, "Opening MRU item \"{0}\" via {1}."),
                new LogMessageStruct(LOGMESSAGE.OPENING_PROJECT, LogMessageSeverity.Info, "Opening another project via {0}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_PALETTE, LogMessageSeverity.Info, "Changed current palette to {0} ({1} colors)."),
                new LogMessageStruct(LOGMESSAGE.TOGGLED_PALETTE, LogMessageSeverity.Info, "Toggled palette to {0}."),
                new LogMessageStruct(LOGMESSAGE.ADDED_PALETTE, LogMessageSeverity.Info, "Added new palette {0}."),
                new LogMessageStruct(LOGMESSAGE.REMOVED_PALETTE, LogMessageSeverity.Info, "Removing old palette {0}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_CURVE_FILTER, LogMessageSeverity.Info, "Changed curve filter to \"{0}\" via {1}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_CURVE_TRANSFORMATION, LogMessageSeverity.Info, "Changed curve transformation to \"{0}\" via {1}."),
                new LogMessageStruct(LOGMESSAGE.SAVING_PROJECT, LogMessageSeverity.Info, "Saving current project via {0}."),
                new LogMessageStruct(LOGMESSAGE.SAVING_PROJECT_AS, LogMessageSeverity.Info, "Saving current project under a different file name via {0}."),
                new LogMessageStruct(LOGMESSAGE.OPEN_NEW_WINDOW, LogMessageSeverity.Info, "Opening a new window via {0}."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_FOREGROUND_COLOR, LogMessageSeverity.Info, "The scene color was set to {0} via the dialog."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_FOREGROUND_COLOR, LogMessageSeverity.Info, "The dialog to change the scene color has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.CUSTOMIZEACTIONS_BUTTON, LogMessageSeverity.Info, "Toolbar button \"{0}\" has been {1} via {2}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_BACKGROUND_COLOR, LogMessageSeverity.Info, "Changed background color via {0} to {1}."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_TO_CHANGE_BACKGROUND_COLOR, LogMessageSeverity.Info, "User invoked a dialog to change the background color via {0}."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_BACKGROUND_COLOR, LogMessageSeverity.Info, "The background color was set to {0} via the dialog."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_BACKGROUND_COLOR, LogMessageSeverity.Info, "The dialog to change the background color has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.PROJECT_ALREADY_OPEN, LogMessageSeverity.Warning, "Notifying the user that project {0} is already open in another window. The operation is rolled back."),
                new LogMessageStruct(LOGMESSAGE.OPEN_FILE_IN_ANOTHER_WINDOW, LogMessageSeverity.Info, "File \"{0}\" is being brought up in another window."),
                new LogMessageStruct(LOGMESSAGE.OPEN_FILE_IN_NEW_WINDOW, LogMessageSeverity.Info, "File \"{0}\" is being brought up in new window."),
                new LogMessageStruct(LOGMESSAGE.OPEN_FILE_IN_CURRENT_WINDOW, LogMessageSeverity.Info, "Opening file \"{0}\" in the current window."),
                new LogMessageStruct(LOGMESSAGE.RESTORE_PREVIOUS_SETTINGS, LogMessageSeverity.Info, "Restoring settings for the previous dataset."),
                new LogMessageStruct(LOGMESSAGE.CREATING_DATA, LogMessageSeverity.Info, "Creating new data set via {0}."),
                new LogMessageStruct(LOGMESSAGE.REMOVING_DATA, LogMessageSeverity.Info, "Removing current data set via {0}."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_TO_IMPORT_DATA, LogMessageSeverity.Info, "Presenting a dialog to import data."),
                new LogMessageStruct(LOGMESSAGE.FINISHED_DIALOG_IMPORT_DATA, LogMessageSeverity.Info, "User finished the import dialog. The data set \"{0}\" is being opened in {1} window."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_DIALOG_IMPORT_DATA, LogMessageSeverity.Info, "User cancelled the import dialog. The new data was not imported."),
                new LogMessageStruct(LOGMESSAGE.NAMING_DATA_SET, LogMessageSeverity.Info, "Presenting a dialog to name new data set."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_CREATING_DATA_SET, LogMessageSeverity.Info, "User cancelled creation of a new data set."),
                new LogMessageStruct(LOGMESSAGE.CREATED_DATA_SET, LogMessageSeverity.Info, "A new data set \"{0}\" has been created in the current window."),
                new LogMessageStruct(LOGMESSAGE.WINDOW_OPEN_NEW, LogMessageSeverity.Undefined, "a new"),
                new LogMessageStruct(LOGMESSAGE.WINDOW_OPEN_CURRENT, LogMessageSeverity.Undefined, "the current"),
                new LogMessageStruct(LOGMESSAGE.NEW_WINDOW_FROM_ANOTHER_INSTANCE_ARGS, LogMessageSeverity.Info, "Opening new window (file \"{0}\") from another instance."),
                new LogMessageStruct(LOGMESSAGE.NEW_WINDOW_FROM_ANOTHER_INSTANCE_NOARGS, LogMessageSeverity.Info, "Opening new window from another instance."),
                new LogMessageStruct(LOGMESSAGE.IMAGE_SAVED, LogMessageSeverity.Info, "Image was successfully saved to the file \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.ERROR_SAVING_IMAGE, LogMessageSeverity.Error, "Error {0} while saving image to the file \"{1}\"." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.ERROR_SAVING_IMAGE_MEMORY, LogMessageSeverity.Error, "Error {0} while saving image in memory." + Environment.NewLine + "{1}" + Environment.NewLine + "{2}"),
                new LogMessageStruct(LOGMESSAGE.ERROR_COPYING_IMAGE, LogMessageSeverity.Error, "Error {0} while copying image to the clipboard." + Environment.NewLine + "{1}" + Environment.NewLine + "{2}"),
                new LogMessageStruct(LOGMESSAGE.FORM_CLOSED, LogMessageSeverity.Info, "The form has been closed."),
                new LogMessageStruct(LOGMESSAGE.FORM_ACTIVATED, LogMessageSeverity.Info, "The form has been activated."),
                new LogMessageStruct(LOGMESSAGE.ACTIVATED_DATA_WINDOW, LogMessageSeverity.Info, "Activated data window \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.CLOSED_DATA_WINDOW, LogMessageSeverity.Info, "Closed data window \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.ACTIVATED_TEMPLATE_WINDOW, LogMessageSeverity.Info, "Activated template window."),
                new LogMessageStruct(LOGMESSAGE.CLOSED_TEMPLATE_WINDOW, LogMessageSeverity.Info, "Closed template window."),
                new LogMessageStruct(LOGMESSAGE.CONTROL_WAS_ROTATED, LogMessageSeverity.Info, "Due to control manipulation the image was rotated by {0} = {1}."),
                new LogMessageStruct(LOGMESSAGE.CONTROL_WAS_SCALED, LogMessageSeverity.Info, "Due to control manipulation the image was scaled by {0} = {1}."),
                new LogMessageStruct(LOGMESSAGE.CONTROL_WAS_TRANSLATED, LogMessageSeverity.Info, "Due to control manipulation the image was translated by {0} = {1}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_IMAGE_QUALITY, LogMessageSeverity.Info, "Changed image quality to \"{0}\" via {1}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_PROJECTION, LogMessageSeverity.Info, "Changed projection to \"{0}\" via {1}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_ZAXIS, LogMessageSeverity.Info, "Changed Z-axis location to \"{0}\" via {1}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_CURVE_TYPE, LogMessageSeverity.Info, "Changed curve type to \"{0}\" via {1}."),
                new LogMessageStruct(LOGMESSAGE.TRANSFORMATION_WAS_RESET, LogMessageSeverity.Info, "Transformation values have been reset to initial values via {0}."),
                new LogMessageStruct(LOGMESSAGE.LABELS_CHANGED, LogMessageSeverity.Info, "Labels were turned {0} via {1}."),
                new LogMessageStruct(LOGMESSAGE.MARKERS_CHANGED, LogMessageSeverity.Info, "Markers were turned {0} via {1}."),
                new LogMessageStruct(LOGMESSAGE.RANGE_SELECTED, LogMessageSeverity.Info, "Range option was selected via {0}."),
                new LogMessageStruct(LOGMESSAGE.SIGMA_SELECTED, LogMessageSeverity.Info, "Sigma option was selected via {0}."),
                new LogMessageStruct(LOGMESSAGE.CUSTOM_SELECTED, LogMessageSeverity.Info, "Custom interval option was selected via {0}."),
                new LogMessageStruct(LOGMESSAGE.RANGE_VALUE_CHANGED, LogMessageSeverity.Info, "Range value was changed to {0}%."),
                new LogMessageStruct(LOGMESSAGE.SIGMA_VALUE_CHANGED, LogMessageSeverity.Info, "Sigma value was changed to {0}."),
                new LogMessageStruct(LOGMESSAGE.CONTOUR_VALUE_CHANGED, LogMessageSeverity.Info, "Contour count value was changed to {0}."),
                new LogMessageStruct(LOGMESSAGE.CLOUD_VALUE_CHANGED, LogMessageSeverity.Info, "Cloud was turned {0} via {1}."),
                new LogMessageStruct(LOGMESSAGE.TOOLTIPS_CHANGED, LogMessageSeverity.Info, "Tooltips were turned {0} via {1}."),
                new LogMessageStruct(LOGMESSAGE.POINT_SELECTION_CHANGED, LogMessageSeverity.Info, "Point selection was turned {0} via {1}."),
                new LogMessageStruct(LOGMESSAGE.CLOSING_PROJECT, LogMessageSeverity.Info, "Closing the project via {0}."),
                new LogMessageStruct(LOGMESSAGE.PROMPT_TO_REMOVE_DATA, LogMessageSeverity.Info, "Presenting a prompt to remove the data \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_REMOVE_DATA, LogMessageSeverity.Info, "User cancelled the request to remove active dataset."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_REMOVE_DATA, LogMessageSeverity.Info, "The current dataset is removed (loaded files = {0})."),
                new LogMessageStruct(LOGMESSAGE.EDIT_GRID, LogMessageSeverity.Info, "The focus is set to the grid control in window \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.ACTIVATED_DRAWING_PANE, LogMessageSeverity.Info, "\"Drawing\" task pane has been activated via {0}."),
                new LogMessageStruct(LOGMESSAGE.ACTIVATED_TRANSFORMATIONS_PANE, LogMessageSeverity.Info, "\"Transformations\" task pane has been activated via {0}."),
                new LogMessageStruct(LOGMESSAGE.IMAGE_COPYING_TO_CLIPBOARD, LogMessageSeverity.Info, "User requested to copy image to clipboard via {0}."),
                new LogMessageStruct(LOGMESSAGE.IMAGE_EXPORTING_TO_FILE, LogMessageSeverity.Info, "Exporting image to a file via {0}."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_TO_SAVE_IMAGE, LogMessageSeverity.Info, "Presenting a dialog to save image to a file."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_SAVE_IMAGE, LogMessageSeverity.Info, "User cancelled saving image to a file."),
                new LogMessageStruct(LOGMESSAGE.ROTATION_CHANGED, LogMessageSeverity.Info, "Rotation mode was {0} via {1}."),
                new LogMessageStruct(LOGMESSAGE.MOVING_CHANGED, LogMessageSeverity.Info, "Moving mode was {0} via {1}."),
                new LogMessageStruct(LOGMESSAGE.ZOOM_CHANGED, LogMessageSeverity.Info, "Zooming was turned {0} via {1}."),
                new LogMessageStruct(LOGMESSAGE.TEMPLATE_WINDOW_CHANGED, LogMessageSeverity.Info, "The template window has been {0}."),
                new LogMessageStruct(LOGMESSAGE.DATA_WINDOW_CHANGED, LogMessageSeverity.Info, "The data window \"{0}\" has been {1}."),
                new LogMessageStruct(LOGMESSAGE.ARRANGE_WINDOWS_HORIZONTALLY, LogMessageSeverity.Info, "User selected to arrange windows horizontally."),
                new LogMessageStruct(LOGMESSAGE.ARRANGE_WINDOWS_VERTICALLY, LogMessageSeverity.Info, "User selected to arrange windows vertically."),
                new LogMessageStruct(LOGMESSAGE.ARRANGE_WINDOWS_TILE, LogMessageSeverity.Info, "User selected to tile windows."),
                new LogMessageStruct(LOGMESSAGE.ARRANGE_WINDOWS_CASCADE, LogMessageSeverity.Info, "User selected to cascade windows."),
                new LogMessageStruct(LOGMESSAGE.ACTIVATED_GETTING_STARTED_PANE, LogMessageSeverity.Info, "\"Getting Started\" task pane has been activated via {0}."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_ABOUT, LogMessageSeverity.Info, "Presenting about box."),
                new LogMessageStruct(LOGMESSAGE.ZOOM_NAME, LogMessageSeverity.Undefined, "zoom factor"),
                new LogMessageStruct(LOGMESSAGE.MAINFORM_NAME, LogMessageSeverity.Undefined, "the project window"),
                new LogMessageStruct(LOGMESSAGE.DIALOG_ACTIVATE_PRODUCT, LogMessageSeverity.Info, "User requested a license dialog."),
                new LogMessageStruct(LOGMESSAGE.STATISTICS_WINDOW_CHANGED, LogMessageSeverity.Info, "The statistics window has been {0}."),
                new LogMessageStruct(LOGMESSAGE.ACTIVATED_STATISTICS_WINDOW, LogMessageSeverity.Info, "Activated statistics window."),
                new LogMessageStruct(LOGMESSAGE.CLOSED_STATISTICS_WINDOW, LogMessageSeverity.Info, "Closed statistics window."),
                new LogMessageStruct(LOGMESSAGE.NAVIGATE_STATISTIC_GRID, LogMessageSeverity.Info, "The focus is set to the grid control in statistics window."),
                new LogMessageStruct(LOGMESSAGE.ACTIVATED_TRANSFORMEDDATA_WINDOW, LogMessageSeverity.Info, "Activated transformed data window."),
                new LogMessageStruct(LOGMESSAGE.CLOSED_TRANSFORMEDDATA_WINDOW, LogMessageSeverity.Info, "Closed transformed data window."),
                new LogMessageStruct(LOGMESSAGE.TRANSFORMEDDATA_WINDOW_CHANGED, LogMessageSeverity.Info, "The transformed data window has been {0}."),
                new LogMessageStruct(LOGMESSAGE.NAVIGATE_TRANSFORMATION_GRID, LogMessageSeverity.Info, "The focus is set to the grid control in transformation window."),
                new LogMessageStruct(LOGMESSAGE.TASK_SELECTED, LogMessageSeverity.Info, "\"{0}\" task option is selected via {1}."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_NEXT_DATA, LogMessageSeverity.Info, "User invoked switching to a next data window (\"{0}\")."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_PREV_DATA, LogMessageSeverity.Info, "User invoked switching to a previous data window (\"{0}\")."),
                new LogMessageStruct(LOGMESSAGE.REMOVING_ALL_DATA, LogMessageSeverity.Info, "User requested to remove all data sets from the current project."),
                new LogMessageStruct(LOGMESSAGE.PROMPT_TO_REMOVE_ALL_DATA, LogMessageSeverity.Info, "Presenting a prompt to remove all data from the current project."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_REMOVE_ALL_DATA, LogMessageSeverity.Info, "User cancelled the request to remove all data from the current project."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_REMOVE_ALL_DATA, LogMessageSeverity.Info, "All datasets are removed from the current project."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_TO_CHANGE_IMAGE_SIZE, LogMessageSeverity.Info, "Presenting a dialog to specify image size. The original image size is {0}x{1}."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_IMAGE_SIZE, LogMessageSeverity.Info, "User has set the size of the exported image to {0}x{1}."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_IMAGE_SIZE, LogMessageSeverity.Info, "The dialog for setting image size has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_TO_CHANGE_ZOOM, LogMessageSeverity.Info, "User invoked a dialog to change zoom factor. The current zoom factor is {0}%."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_CHANGE_ZOOM, LogMessageSeverity.Info, "Zoom factor {0}% has been selected via the dialog."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_CHANGE_ZOOM, LogMessageSeverity.Info, "The dialog to change zoom factor has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_TO_CHANGE_TRANSPARENCY, LogMessageSeverity.Info, "User invoked a dialog to change transparency for data set \"{0}\". The current transparency value is {1}%."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_CHANGE_TRANSPARENCY, LogMessageSeverity.Info, "Transparency value for data set \"{0}\" has been set to {1}% via the dialog."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_CHANGE_TRANSPARENCY, LogMessageSeverity.Info, "The dialog to change transparency of the data set \"{0}\" has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.TRANSFORMATION_WAS_FINISHED, LogMessageSeverity.Info, "Transformation mode has been turned off."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_TO_ACTIVATE_WINDOW, LogMessageSeverity.Info, "User invoked a dialog to activate a project window."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_ACTIVATE_WINDOW, LogMessageSeverity.Info, "Project window \"{0}\" has been activated via the dialog."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_ACTIVATE_WINDOW, LogMessageSeverity.Info, "The dialog to activate a project window has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_OPTIONS, LogMessageSeverity.Info, "User invoked a dialog to configure application options."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_OPTIONS, LogMessageSeverity.Info, "User chose to apply new options."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_OPTIONS, LogMessageSeverity.Info, "The dialog to configure application options has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.INVOKED_HELP_CONTENT, LogMessageSeverity.Info, "Help content is invoked via {0}."),
                new LogMessageStruct(LOGMESSAGE.NEW_WINDOW_NOT_SUPPORTED, LogMessageSeverity.Warning, "Informing the user that opening several project windows is not supported with educational license."),
                new LogMessageStruct(LOGMESSAGE.ACTIVATED_TIPS_WINDOW, LogMessageSeverity.Info, "Activated tips window."),
                new LogMessageStruct(LOGMESSAGE.CLOSED_TIPS_WINDOW, LogMessageSeverity.Info, "Closed tips window."),
                new LogMessageStruct(LOGMESSAGE.TIPS_WINDOW_CHANGED, LogMessageSeverity.Info, "The tips window has been {0}."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_CUSTOMIZE, LogMessageSeverity.Info, "User invoked a dialog to customize the toolbar layout."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_CUSTOMIZE, LogMessageSeverity.Info, "User chose to apply the new layout."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_CUSTOMIZE, LogMessageSeverity.Info, "The dialog to customize the toolbar layout has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.IMAGE_AUTO_REDRAW, LogMessageSeverity.Info, "User turned {0} the image auto-redraw setting via {1}."),
                new LogMessageStruct(LOGMESSAGE.ACTIVATE_FIND_DIALOG, LogMessageSeverity.Info, "Activated the find dialog via {0}."),
                new LogMessageStruct(LOGMESSAGE.ACTIVATE_REPLACE_DIALOG, LogMessageSeverity.Info, "Activated the replace dialog."),
                new LogMessageStruct(LOGMESSAGE.DROP_FILE_AS_PROJECT, LogMessageSeverity.Info, "Trying to import the dropped file \"{0}\" as a project."),
                new LogMessageStruct(LOGMESSAGE.DROP_FILE_AS_DATA, LogMessageSeverity.Info, "Trying to import the dropped file \"{0}\" as data."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_TO_EDIT_PROPERTIES, LogMessageSeverity.Info, "User invoked a dialog to edit project properties."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_PROPERTIES_DLG, LogMessageSeverity.Info, "User has accepted new project properties."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_PROPERTIES_DLG, LogMessageSeverity.Info, "The dialog to edit project properties has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.CLOUD_TRANSPARENCY_CHANGED, LogMessageSeverity.Info, "Cloud transparency value was changed to {0}%."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_SORT_TYPE, LogMessageSeverity.Info, "Changed sorting type to \"{0}\" via {1}."),
                new LogMessageStruct(LOGMESSAGE.UNDO_OPERATION, LogMessageSeverity.Info, "The last value of {0} has been rolled back via {1}."),
                new LogMessageStruct(LOGMESSAGE.REDO_OPERATION, LogMessageSeverity.Info, "The last value of {0} has been re-applied via {1}."),
                new LogMessageStruct(LOGMESSAGE.SWITCHED_LANGUAGE, LogMessageSeverity.Info, "User switched application language to \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.FORM_CLOSING, LogMessageSeverity.Info, "The form is being closed."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_ORDER, LogMessageSeverity.Info, "Changed sorting of grid rows to {0} via {1}."),
                new LogMessageStruct(LOGMESSAGE.LABELS_NUMBER_CHANGED, LogMessageSeverity.Info, "Labels number value was changed to {0}."),
                new LogMessageStruct(LOGMESSAGE.LABELS_AUTOFACTOR_CHANGED, LogMessageSeverity.Info, "Labels auto factor value was changed to {0}."),
                new LogMessageStruct(LOGMESSAGE.AUTOLABELS_SELECTED, LogMessageSeverity.Info, "Auto labels option was selected via {0}."),
                new LogMessageStruct(LOGMESSAGE.MANUALLABELS_SELECTED, LogMessageSeverity.Info, "Manual labels option was selected via {0}."),
                new LogMessageStruct(LOGMESSAGE.ACTIVATED_MONITOR_IMAGE_WINDOW, LogMessageSeverity.Info, "Activated image window \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.ACTIVATED_MONITOR_DATA_WINDOW, LogMessageSeverity.Info, "Activated data window."),
                new LogMessageStruct(LOGMESSAGE.CLOSED_MONITOR_IMAGE_WINDOW, LogMessageSeverity.Info, "Closed image window \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.CLOSED_MONITOR_DATA_WINDOW, LogMessageSeverity.Info, "Closed data window."),
                new LogMessageStruct(LOGMESSAGE.MONTIOR_DATA_WINDOW_CHANGED, LogMessageSeverity.Info, "The data window has been {0}."),
                new LogMessageStruct(LOGMESSAGE.MONITOR_IMAGE_VIEW_CHANGED, LogMessageSeverity.Info, "The image window \"{0}\" has been {1}."),
                new LogMessageStruct(LOGMESSAGE.MAIN_FORM_SHOWN, LogMessageSeverity.Info, "The main form was shown back from the minimized state."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_TO_DEFINE_DATA, LogMessageSeverity.Info, "Presenting a dialog to define data source."),
                new LogMessageStruct(LOGMESSAGE.FINISHED_DIALOG_DEFINE_DATA, LogMessageSeverity.Info, "User finished the data source definition dialog for the data set \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_DIALOG_DEFINE_DATA, LogMessageSeverity.Info, "User cancelled the data source definition dialog."),
                new LogMessageStruct(LOGMESSAGE.ACTIVATE_FROM_ANOTHER_INSTANCE_ARGS, LogMessageSeverity.Info, "Activating open window (file \"{0}\") from another instance."),
                new LogMessageStruct(LOGMESSAGE.NEW_DATA_AVAILABLE, LogMessageSeverity.Info, "New data is available."),
                new LogMessageStruct(LOGMESSAGE.RENAMING_DATA_SET, LogMessageSeverity.Info, "Presenting a dialog to rename data set \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.RENAMED_DATA_SET, LogMessageSeverity.Info, "Changed the name of the data set to \"{0}\" via {1}."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_RENAMING_DATA_SET, LogMessageSeverity.Info, "The dialog has been cancelled. The data set will not be renamed."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_ROWS_HEIGHT, LogMessageSeverity.Info, "Changed height of rows {0} through {1} in window \"{2}\" to {3}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_COLS_WIDTH, LogMessageSeverity.Info, "Changed width of columns {0} through {1} in window \"{2}\" to {3}."),
                new LogMessageStruct(LOGMESSAGE.ADDED_NEW_ROW, LogMessageSeverity.Info, "Added new data row {0} via {1} in window \"{2}\"."),
                new LogMessageStruct(LOGMESSAGE.ADDED_NEW_ROW_BY_EDITING_CELL, LogMessageSeverity.Info, "Added new row {0} by changing value of cell ({1}, {2}) in window \"{3}\" to {4}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_ROW_VISIBILITY, LogMessageSeverity.Info, "Changed visibility of row {0} in window \"{1}\" to {2}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_CELL_VALUE, LogMessageSeverity.Info, "Changed value of cell ({0}, {1}) in window \"{2}\" to {3}."),
                new LogMessageStruct(LOGMESSAGE.CURSOR_HIDE_MOUSE, LogMessageSeverity.Info, "Due to mouse move the cursor was hidden in window \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.CURSOR_SHOW_MOUSE, LogMessageSeverity.Info, "Due to mouse move the cursor was shown at position {0}, width {1} in window \"{2}\"."),
                new LogMessageStruct(LOGMESSAGE.CURSOR_HIDE_KEY, LogMessageSeverity.Info, "Due to key press of {0} the cursor was hidden in window \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.CURSOR_SHOW_KEY, LogMessageSeverity.Info, "Due to key press of {0} the cursor was shown at position {1}, width {2} in window \"{3}\"."),
                new LogMessageStruct(LOGMESSAGE.CURSOR_SHOW_CLICK, LogMessageSeverity.Info, "Due to grid click the cursor was shown at position {0}, width {1} in window \"{2}\"."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_CREATE_COLUMN, LogMessageSeverity.Info, "Presenting a dialog to create a new column."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_CREATE_COLUMN, LogMessageSeverity.Info, "The dialog to create a new column has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_CREATE_COLUMN, LogMessageSeverity.Info, "User has approved creating new column \"{0}\" (Float = {1}, Precision = {2}, Shown = {3}, Z-Order = {4}, Default = {5})."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_EDIT_COLUMN, LogMessageSeverity.Info, "Presenting a dialog to change properties for the grid column {0}."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_EDIT_COLUMN, LogMessageSeverity.Info, "The dialog to change column properties has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_EDIT_COLUMN, LogMessageSeverity.Info, "User has approved changing properties for the grid column {0} (Name = \"{1}\", Float = {2}, Precision = {3}, Shown = {4}, Z-Order = {5}, Default = {6})."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_ELEMENT_MASK, LogMessageSeverity.Info, "Changed the value of the element mask to {0} via {1} in window \"{2}\"."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_TOTALS_MASK, LogMessageSeverity.Info, "Changed the value of the totals mask to {0} via {1} in window \"{2}\"."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_SCENE_COLOR, LogMessageSeverity.Info, "Changed scene color via {0} in window \"{1}\", value {2}."),
                new LogMessageStruct(LOGMESSAGE.CURSOR_MOVED, LogMessageSeverity.Info, "The cursor was moved {0} via {1} to occupy grid rows {2} to {3} in window \"{4}\"."),
                new LogMessageStruct(LOGMESSAGE.DELETED_ROWS, LogMessageSeverity.Info, "Deleted grid rows {0} through {1} via {2} in window \"{3}\"."),
                new LogMessageStruct(LOGMESSAGE.ADDING_NEW_COLUMN, LogMessageSeverity.Info, "Adding new data column via {0}."),
                new LogMessageStruct(LOGMESSAGE.EDITING_COLUMN, LogMessageSeverity.Info, "Changing properties for the grid column {0} via {1}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_GRID_VISIBILITY, LogMessageSeverity.Info, "Changed grid visibility via {0} in window \"{1}\" to {2}."),
                new LogMessageStruct(LOGMESSAGE.COPIED_SELECTION_TO_CLIPBOARD, LogMessageSeverity.Info, "Copied contents of the current selection from grid selection ({0}, {1}, {2}, {3}) to the clipboard via {4} in window \"{5}\"."),
                new LogMessageStruct(LOGMESSAGE.PASTED_SELECTION_FROM_CLIPBOARD, LogMessageSeverity.Info, "Pasted contents of the clipboard and inserted {0} new rows in the current grid selection ({1}, {2}, {3}, {4}) via {5} in window \"{6}\"."),
                new LogMessageStruct(LOGMESSAGE.PASTE_SELECTION_TYPE_FAILED, LogMessageSeverity.Warning, "Failed to convert one of the values to correct type while pasting to the current grid selection ({0}, {1}, {2}, {3}) via {4} in window \"{5}\"."),
                new LogMessageStruct(LOGMESSAGE.PASTE_SELECTION_MINMAX_FAILED, LogMessageSeverity.Warning, "Detected inconsistency between min and max values in one of the columns while pasting to the current grid selection ({0}, {1}, {2}, {3}) via {4} in window \"{5}\"."),
                new LogMessageStruct(LOGMESSAGE.CUT_SELECTION_TO_CLIPBOARD, LogMessageSeverity.Info, "Cut grid rows {0} through {1} into the clipboard via {2} in window \"{3}\"."),
                new LogMessageStruct(LOGMESSAGE.ERROR_ASSIGN_VALUE_TO_CELL, LogMessageSeverity.Warning, "Error trying to assign value \"{0}\" to cell ({1}, {2}) in window \"{3}\" ({4}). Prompting the user to continue editing the cell."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_CONTINUE_EDITING_CELL, LogMessageSeverity.Info, "User chose to continue editing the cell."),
                new LogMessageStruct(LOGMESSAGE.REJECTED_CONTINUE_EDITING_CELL, LogMessageSeverity.Info, "User chose to restore the old value."),
                new LogMessageStruct(LOGMESSAGE.WNDDATA_NAME, LogMessageSeverity.Undefined, "window \"{0}\""),
                new LogMessageStruct(LOGMESSAGE.MOVED_ROWS, LogMessageSeverity.Info, "Moved grid rows {0} through {1} via {2} from window \"{3}\" to window \"{4}\"."),
                new LogMessageStruct(LOGMESSAGE.SELECTING_DATA_SET, LogMessageSeverity.Info, "Presenting a dialog to select a target data set to move the rows from window \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_SELECTING_DATA_SET, LogMessageSeverity.Info, "The dialog to select a target data set has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.DELETING_COLUMNS, LogMessageSeverity.Info, "Deleting grid columns {0} through {1} via {2}."),
                new LogMessageStruct(LOGMESSAGE.MOVING_COLUMN, LogMessageSeverity.Info, "Moving grid column {0} into position {1}."),
                new LogMessageStruct(LOGMESSAGE.ERROR_NONMOVABLE_COLUMN, LogMessageSeverity.Warning, "User tried to move grid column {0} but it cannot be moved."),
                new LogMessageStruct(LOGMESSAGE.ERROR_INVALID_COLUMN_POSITION, LogMessageSeverity.Warning, "User tried to move grid column {0} into a wrong position {1}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_COLUMN_VISIBILITY, LogMessageSeverity.Info, "Changed visibility of the grid column {0} to {1}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_INTERVAL_VALUE, LogMessageSeverity.Info, "Changed value of the interval cell ({0}, column {1}) in window \"{2}\" to {3}."),
                new LogMessageStruct(LOGMESSAGE.ERROR_ASSIGN_VALUE_TO_INTERVAL_CELL, LogMessageSeverity.Warning, "The value \"{0}\" of the interval cell ({1}, column {2}) does not compare to the interval value {3} in window \"{4}\". Prompting the user to continue editing the interval cell."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_CONTINUE_EDITING_INTERVAL_CELL, LogMessageSeverity.Info, "User chose to continue editing the interval cell."),
                new LogMessageStruct(LOGMESSAGE.REJECTED_CONTINUE_EDITING_INTERVAL_CELL, LogMessageSeverity.Info, "User chose to restore the old interval value."),
                new LogMessageStruct(LOGMESSAGE.TOGGLING_COLUMNS, LogMessageSeverity.Info, "Turning {0} grid columns {1} through {2} via {3}."),
                new LogMessageStruct(LOGMESSAGE.TOGGLING_ROWS, LogMessageSeverity.Info, "Turning {0} grid rows {1} through {2} in window \"{3}\" via {4}."),
                new LogMessageStruct(LOGMESSAGE.REMOVING_ZORDER, LogMessageSeverity.Info, "Excluding grid columns {0} through {1} from Z-order via {2}."),
                new LogMessageStruct(LOGMESSAGE.ADDING_ZORDER, LogMessageSeverity.Info, "Including grid columns {0} through {1} into Z-order via {2}."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_COLUMN_WIDTH, LogMessageSeverity.Info, "User invoked a dialog to change the width of grid columns {0} through {1} via {2} in window \"{3}\"."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_COLUMN_WIDTH, LogMessageSeverity.Info, "User chose to apply the new width value to the selected grid columns."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_COLUMN_WIDTH, LogMessageSeverity.Info, "The dialog for changing column width has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_ROW_HEIGHT, LogMessageSeverity.Info, "User invoked a dialog to change the height of grid rows {0} through {1} via {2} in window \"{3}\"."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_ROW_HEIGHT, LogMessageSeverity.Info, "User chose to apply the new height value to the selected grid rows."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_ROW_HEIGHT, LogMessageSeverity.Info, "The dialog for changing row height has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_COLUMNS_LAYOUT, LogMessageSeverity.Info, "User invoked a dialog to change the columns layout via {0}."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_COLUMNS_LAYOUT, LogMessageSeverity.Info, "User chose to apply the new columns layout."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_COLUMNS_LAYOUT, LogMessageSeverity.Info, "The dialog for changing the columns layout has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.REJECTED_EDITING_CELL_ESCAPE, LogMessageSeverity.Info, "User chose to restore the old value by pressing Escape."),
                new LogMessageStruct(LOGMESSAGE.CHANGING_CELL_VALUE, LogMessageSeverity.Info, "User started changing the contents of cell ({0}, {1}) in window \"{2}\"."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_ALL_CELLS, LogMessageSeverity.Info, "Highlighted all grid cells via {0} in window \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_TO_CHANGE_FOREGROUND_COLOR, LogMessageSeverity.Info, "User invoked a dialog to change the scene color via {0} in window \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.DELETE_KEY_INVOKED, LogMessageSeverity.Info, "User invoked the Delete key action via {0} in window \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.CANCEL_KEY_INVOKED, LogMessageSeverity.Info, "User invoked the Cancel key action in window \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.ERROR_PRESS_KEY, LogMessageSeverity.Warning, "Error pressing key {0} in window \"{1}\" ({2})."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_ORDER_COLUMN, LogMessageSeverity.Info, "Changed sorting of rows to {0} by grid column {1} via {2}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_ORDER_ROW, LogMessageSeverity.Info, "Changed column order to {0} by values of grid row {1} via {2}."),
                new LogMessageStruct(LOGMESSAGE.MONITOR_CHANGED_ELEMENT_MASK, LogMessageSeverity.Info, "Changed the value of the element mask to {0} via {1}."),
                new LogMessageStruct(LOGMESSAGE.MONITOR_CHANGED_TOTALS_MASK, LogMessageSeverity.Info, "Changed the value of the totals mask to {0} via {1}."),
                new LogMessageStruct(LOGMESSAGE.MONITOR_DIALOG_TO_CHANGE_FOREGROUND_COLOR, LogMessageSeverity.Info, "User invoked a dialog to change the scene color via {0}."),
                new LogMessageStruct(LOGMESSAGE.MONITOR_CHANGED_SCENE_COLOR, LogMessageSeverity.Info, "Changed scene color via {0}, value {1}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_DATA_STATISTICS, LogMessageSeverity.Info, "Toggled statistics window to show data \"{0}\" via {1}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_STATISTICS_TAB, LogMessageSeverity.Info, "Toggled statistics tab to show \"{0}\" via {1}."),
                new LogMessageStruct(LOGMESSAGE.COPIED_STATISTICS_TO_CLIPBOARD, LogMessageSeverity.Info, "Copied contents of the current selection to the clipboard via {0} in statistics window."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_ALL_STATISTICS_CELLS, LogMessageSeverity.Info, "Highlighted all grid cells via {0} in statistics window."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_STATISTICS_ORDER_ROW, LogMessageSeverity.Info, "Changed column order to {0} by values of statistics grid row {1} via {2}."),
                new LogMessageStruct(LOGMESSAGE.TOGGLING_STATISTICS_COLUMNS, LogMessageSeverity.Info, "Turning {0} statistics grid columns {1} through {2} via {3}."),
                new LogMessageStruct(LOGMESSAGE.REMOVING_STATISTICS_ZORDER, LogMessageSeverity.Info, "Excluding statistics grid columns {0} through {1} from Z-order via {2}."),
                new LogMessageStruct(LOGMESSAGE.ADDING_STATISTICS_ZORDER, LogMessageSeverity.Info, "Including statistics grid columns {0} through {1} into Z-order via {2}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_DATA_TRANSFORMATION, LogMessageSeverity.Info, "Toggled transformation window to show data \"{0}\" via {1}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_OPTION_TRANSFORMATION, LogMessageSeverity.Info, "Toggled the option in transformation window to {0} via {1}."),
                new LogMessageStruct(LOGMESSAGE.COPIED_TRANSFORMATION_TO_CLIPBOARD, LogMessageSeverity.Info, "Copied contents of the current selection to the clipboard via {0} in transformation window."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_ALL_TRANSFORMATION_CELLS, LogMessageSeverity.Info, "Highlighted all grid cells via {0} in transformation window."),
                new LogMessageStruct(LOGMESSAGE.PROMPT_UNMATCHED_COLUMNS, LogMessageSeverity.Warning, "Unmatched columns have been detected. Asking the user if it is ok to continue."),
                new LogMessageStruct(LOGMESSAGE.PROMPT_UNMATCHED_COLUMNS_EDUCATIONAL, LogMessageSeverity.Warning, "Informing the user that unmatched columns have been detected. The new dataset cannot be loaded with educational edition."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_UNMATCHED_COLUMNS, LogMessageSeverity.Info, "User has refused to continue. Remaining on the Match Columns page."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_UNMATCHED_COLUMNS, LogMessageSeverity.Info, "User has decided to continue. The imported data will be opened in a new window."),
                new LogMessageStruct(LOGMESSAGE.PROMPT_REDUNDANT_SOURCE_COLUMNS, LogMessageSeverity.Warning, "Redundant source columns have been detected. Suggesting to remove them or open the data in a new project window."),
                new LogMessageStruct(LOGMESSAGE.PROMPT_REDUNDANT_SOURCE_COLUMNS_EDUCATIONAL, LogMessageSeverity.Warning, "Redundant source columns have been detected. User has to remove them or the new dataset cannot be loaded with educational edition."),
                new LogMessageStruct(LOGMESSAGE.REDUNDANT_SOURCE_COLUMNS_TO_BE_REMOVED, LogMessageSeverity.Info, "User has decided to continue. Redundant source columns will be removed, the imported data will be loaded into the current window."),
                new LogMessageStruct(LOGMESSAGE.REDUNDANT_SOURCE_COLUMNS_TO_BE_LEFT, LogMessageSeverity.Info, "User has decided to open the imported data in a new window."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_REDUNDANT_SOURCE_COLUMNS, LogMessageSeverity.Info, "User has refused to continue. Remaining on the Match Columns page."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_SOURCE_COLUMN, LogMessageSeverity.Info, "User selected source column {0} (\"{1}\")."),
                new LogMessageStruct(LOGMESSAGE.CHECKED_SOURCE_COLUMN, LogMessageSeverity.Info, "User {0} source column {1} (\"{2}\")."),
                new LogMessageStruct(LOGMESSAGE.NEW_SOURCE_COLUMN, LogMessageSeverity.Info, "A new source column \"{0}\" was added to the list."),
                new LogMessageStruct(LOGMESSAGE.DELETE_SOURCE_COLUMN, LogMessageSeverity.Info, "Source column \"{0}\" was removed from the list."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_TARGET_COLUMN, LogMessageSeverity.Info, "User selected target column {0} (\"{1}\")."),
                new LogMessageStruct(LOGMESSAGE.SOURCE_COLUMN_MATCHED, LogMessageSeverity.Info, "The source column {0} was matched to target column \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.SOURCE_COLUMN_UNMATCHED, LogMessageSeverity.Info, "The source column {0} was unmatched with target column \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.FAILED_TO_MATCH_NUMERIC, LogMessageSeverity.Warning, "User tried to match numeric target column \"{0}\" with the non-numeric source column \"{1}\". The operation will not continue."),
                new LogMessageStruct(LOGMESSAGE.FAILED_TO_MATCH_DATETIME, LogMessageSeverity.Warning, "User tried to match date/time target column \"{0}\" with the non-date/time source column \"{1}\". The operation will not continue."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_RESULT_COLUMN, LogMessageSeverity.Info, "User selected the resulting column {0} (\"{1}\")."),
                new LogMessageStruct(LOGMESSAGE.EXCLUDE_FROM_ZORDER, LogMessageSeverity.Warning, "Informing the user that disabling column {0} (\"{1}\") is going to exclude it from the Z-Order."),
                new LogMessageStruct(LOGMESSAGE.RESTORE_PREVIOUS_MISSING_VALUES, LogMessageSeverity.Info, "Restoring settings for missing values from the previous dataset."),
                new LogMessageStruct(LOGMESSAGE.EMPTY_COLUMN_LIST, LogMessageSeverity.Warning, "No column is specified in the list. Asking the user if it is ok to continue."),
                new LogMessageStruct(LOGMESSAGE.PROMPT_CANCEL_IMPORT, LogMessageSeverity.Info, "Presenting a prompt to cancel data import."),
                new LogMessageStruct(LOGMESSAGE.ACCEPT_CANCEL_IMPORT, LogMessageSeverity.Info, "User chose to cancel the data import."),
                new LogMessageStruct(LOGMESSAGE.REJECT_CANCEL_IMPORT, LogMessageSeverity.Info, "User chose to continue the data import."),
                new LogMessageStruct(LOGMESSAGE.RECORD_COUNT, LogMessageSeverity.Info, "There are {0} records to import."),
                new LogMessageStruct(LOGMESSAGE.IMPORT_ERROR, LogMessageSeverity.Error, "Error {0}{1} during data import." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.IMAGE_ROTATED, LogMessageSeverity.Info, "Due to mouse move the image was rotated by X = {0}, Y = {1}, Z = {2}."),
                new LogMessageStruct(LOGMESSAGE.IMAGE_MOVED, LogMessageSeverity.Info, "Due to mouse move the image was translated by X = {0}, Y = {1}, Z = {2}."),
                new LogMessageStruct(LOGMESSAGE.IMAGE_ZOOMED, LogMessageSeverity.Info, "Due to mouse move the zoom factor is set to {0}%."),
                new LogMessageStruct(LOGMESSAGE.CURSOR_SHOWN, LogMessageSeverity.Info, "Due to selection on the image the cursor was shown at position {0}, width {1} in window \"{2}\"."),
                new LogMessageStruct(LOGMESSAGE.CURSOR_HIDDEN, LogMessageSeverity.Info, "Due to selection on the image the cursor was hidden in window \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.FIXING_ASSOCIATION, LogMessageSeverity.Info, "Associating the application with the file extension."),
                new LogMessageStruct(LOGMESSAGE.ARRANGING_WINDOWS, LogMessageSeverity.Info, "Arranging windows {0}"),
                new LogMessageStruct(LOGMESSAGE.ERROR_FIXING_ASSOCIATION, LogMessageSeverity.Error, "Error {0} while fixing the association." + Environment.NewLine + "{1}" + Environment.NewLine + "{2}"),
                new LogMessageStruct(LOGMESSAGE.FIXED_ASSOCIATION, LogMessageSeverity.Info, "The association with the file extension has been fixed."),
                new LogMessageStruct(LOGMESSAGE.FIXASSOCIATION_OPENEXTKEY, LogMessageSeverity.Undefined, "opening file extension key"),
                new LogMessageStruct(LOGMESSAGE.FIXASSOCIATION_CREATEEXTKEY, LogMessageSeverity.Undefined, "creating file extension key"),
                new LogMessageStruct(LOGMESSAGE.FIXASSOCIATION_CREATESHELLKEY, LogMessageSeverity.Undefined, "creating shell key"),
                new LogMessageStruct(LOGMESSAGE.FIXASSOCIATION_SETPROGIDVALUE, LogMessageSeverity.Undefined, "mapping prog id to extension"),
                new LogMessageStruct(LOGMESSAGE.FIXASSOCIATION_SETCOMMANDVALUE, LogMessageSeverity.Undefined, "setting file extension command"),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_LICENSE_DLG, LogMessageSeverity.Info, "License dialog has been cancelled by the user. Exiting application."),
                new LogMessageStruct(LOGMESSAGE.MRU_ADDING_SAMPLE, LogMessageSeverity.Info, "Adding sample project to the MRU list."),
                new LogMessageStruct(LOGMESSAGE.ERROR_LOADING_FILE, LogMessageSeverity.Error, "Error {0} while loading file \"{1}\"." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.ERROR_SAVING_FILE, LogMessageSeverity.Error, "Error {0} while saving file \"{1}\"." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.FILE_LOADED, LogMessageSeverity.Info, "File \"{0}\" was successfully loaded."),
                new LogMessageStruct(LOGMESSAGE.FILE_NOT_FOUND, LogMessageSeverity.Warning, "File \"{0}\" is not found."),
                new LogMessageStruct(LOGMESSAGE.FILE_SAVED, LogMessageSeverity.Info, "File \"{0}\" was successfully saved."),
                new LogMessageStruct(LOGMESSAGE.STREAM_SAVED, LogMessageSeverity.Info, "Binary stream was successfully saved."),
                new LogMessageStruct(LOGMESSAGE.ERROR_SAVING_STREAM, LogMessageSeverity.Error, "Error while saving binary stream." + Environment.NewLine + "{0}" + Environment.NewLine + "{1}"),
                new LogMessageStruct(LOGMESSAGE.STREAM_LOADED, LogMessageSeverity.Info, "Binary stream was successfully loaded."),
                new LogMessageStruct(LOGMESSAGE.ERROR_LOADING_STREAM, LogMessageSeverity.Error, "Error while loading binary stream." + Environment.NewLine + "{0}" + Environment.NewLine + "{1}"),
                new LogMessageStruct(LOGMESSAGE.ADDED_SYMBOL_TWICE, LogMessageSeverity.Warning, "User tried to add symbol \"{0}\" twice."),
                new LogMessageStruct(LOGMESSAGE.ADDED_SYMBOL, LogMessageSeverity.Info, "User added symbol \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.REMOVED_SYMBOL, LogMessageSeverity.Info, "User removed symbol \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_SEPARATOR_SYMBOL, LogMessageSeverity.Info, "User selected separator symbol \"{0}\" for {1}."),
                new LogMessageStruct(LOGMESSAGE.ENTERED_SEPARATOR_SYMBOL, LogMessageSeverity.Info, "User entered separator symbol \"{0}\" for {1}."),
                new LogMessageStruct(LOGMESSAGE.INVALID_SEPARATOR_SYMBOL, LogMessageSeverity.Info, "The user tried to enter separator symbol \"{0}\" for {1}."),
                new LogMessageStruct(LOGMESSAGE.SAME_SEPARATOR_SYMBOLS, LogMessageSeverity.Info, "The user tried to enter the same separator character \"{0}\" for both number symbols."),
                new LogMessageStruct(LOGMESSAGE.ERROR_LOADING_PANEL_STATE, LogMessageSeverity.Error, "Error loading state of the {0} panel." + Environment.NewLine + "{1}" + Environment.NewLine + "{2}"),
                new LogMessageStruct(LOGMESSAGE.FILE_IS_NOT_SELECTED, LogMessageSeverity.Warning, "User did not choose a file to load the data from."),
                new LogMessageStruct(LOGMESSAGE.BROWSE_FOR_FILE, LogMessageSeverity.Info, "Presenting a browse-for-file dialog ({0})."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_FILE_FOR_IMPORT, LogMessageSeverity.Info, "User selected file \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_FILE_SELECTION, LogMessageSeverity.Info, "User cancelled selection of a file."),
                new LogMessageStruct(LOGMESSAGE.DATA_SUCCESSFULLY_IMPORTED, LogMessageSeverity.Info, "Data was successfully imported from file \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.IMPORT_CANCELLED, LogMessageSeverity.Info, "Import of file \"{0}\" was cancelled."),
                new LogMessageStruct(LOGMESSAGE.DATA_FILE_IS_EMPTY, LogMessageSeverity.Warning, "The data file \"{0}\" is empty."),
                new LogMessageStruct(LOGMESSAGE.DATA_FILE_LOADED, LogMessageSeverity.Info, "Contents of data file \"{0}\" was successfully loaded into an internal array."),
                new LogMessageStruct(LOGMESSAGE.ERROR_LOADING_DATA_FILE, LogMessageSeverity.Error, "Error {0} while loading preview of the data file \"{1}\"." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.PROMPT_DATA_FILE_IS_BINARY, LogMessageSeverity.Warning, "The data file \"{0}\" is binary. Asking the user if he wants to continue."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_DATA_FILE_IS_BINARY, LogMessageSeverity.Info, "User has decided not to continue with the file. Marking the file as invalid."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_DATA_FILE_IS_BINARY, LogMessageSeverity.Info, "User has decided to continue with the binary file."),
                new LogMessageStruct(LOGMESSAGE.ERROR_TOO_MANY_SKIPPED_LINES, LogMessageSeverity.Warning, "Number of lines to skip ({0}) exceeds or equal to the overall number of lines in the data file ({1})."),
                new LogMessageStruct(LOGMESSAGE.SET_SKIPPED_LINES, LogMessageSeverity.Info, "Number of lines to skip is set to {0}."),
                new LogMessageStruct(LOGMESSAGE.SET_USE_HEADER_FLAG, LogMessageSeverity.Info, "Use header flag is turned {0}."),
                new LogMessageStruct(LOGMESSAGE.SET_CUSTOM_FORMAT_FLAG, LogMessageSeverity.Info, "Custom format flag is turned {0}."),
                new LogMessageStruct(LOGMESSAGE.FILE_ALREADY_EXISTS, LogMessageSeverity.Warning, "The data file \"{0}\" is already loaded into the current project."),
                new LogMessageStruct(LOGMESSAGE.ERROR_FILE_NOT_VALID, LogMessageSeverity.Warning, "User tried to continue with a rejected data file."),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_LINES_INVALID, LogMessageSeverity.Warning, "Previous setting for the number of lines to skip ({0}, header = {1}) is less than the total number of lines in the current file ({2}). Reverting to defaults."),
                new LogMessageStruct(LOGMESSAGE.CUSTOMIZE_FORMAT, LogMessageSeverity.Info, "Presenting a dialog to customize regional options."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_CUSTOMIZE_FORMAT, LogMessageSeverity.Info, "The new regional options have been approved by the user (decimal separator = \"{0}\", grouping symbol = \"{1}\")."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_CUSTOMIZE_FORMAT, LogMessageSeverity.Info, "The dialog to customize regional options has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.IMPORT_PARAMETERS, LogMessageSeverity.Info, "Import parameters: locale \"{0}\", decimal separator = \"{1}\", grouping symbol = \"{2}\"."),
                new LogMessageStruct(LOGMESSAGE.IMPORTING_FILE, LogMessageSeverity.Info, "Importing file \"{0}\" (separators \"{1}\")."),
                new LogMessageStruct(LOGMESSAGE.LIST_OF_DELIMITERS, LogMessageSeverity.Info, "Presenting a dialog to fill the list of delimiters."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_LIST_OF_DELIMITERS, LogMessageSeverity.Info, "A new list of delimiters \"{0}\" has been selected by the user."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_LIST_OF_DELIMITERS, LogMessageSeverity.Info, "The dialog to fill the list of delimiters has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.SET_CONSECUTIVE_FLAG, LogMessageSeverity.Info, "Merge consecutive delimiters flag is turned {0}."),
                new LogMessageStruct(LOGMESSAGE.IMPORTING_CSV_FILE, LogMessageSeverity.Info, "Importing csv-file \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.SET_CONSECUTIVE_COMMAS_FLAG, LogMessageSeverity.Info, "Merge consecutive commas flag is turned {0}."),
                new LogMessageStruct(LOGMESSAGE.IMPORTING_FIXED_WIDTH_FILE, LogMessageSeverity.Info, "Importing fixed width file \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.COLUMN_BREAK_ADDED, LogMessageSeverity.Info, "A column break was added at position {0}."),
                new LogMessageStruct(LOGMESSAGE.COLUMN_BREAK_REMOVED, LogMessageSeverity.Info, "A column break was removed from position {0}."),
                new LogMessageStruct(LOGMESSAGE.COLUMN_BREAK_MOVED, LogMessageSeverity.Info, "A column break was moved from position {0} to {1}."),
                new LogMessageStruct(LOGMESSAGE.COLUMN_BREAK_ADD_ERROR, LogMessageSeverity.Warning, "Informing the user that no position is left to add a column break at."),
                new LogMessageStruct(LOGMESSAGE.COLUMN_BREAK_REMOVE_ERROR, LogMessageSeverity.Warning, "Informing the user that no column break is selected to apply remove operation to."),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_COLUMN_BREAKS_INVALID, LogMessageSeverity.Warning, "Previous setting for the maximum number of characters in a file ({0}) is not equal to the setting in the current file ({1}). Reverting to defaults."),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_COLUMN_BREAKS_LOADED, LogMessageSeverity.Info, "Previous layout of column line breaks has been loaded for the current file."),
                new LogMessageStruct(LOGMESSAGE.ERROR_LOADING_MDB_FILE_LIST, LogMessageSeverity.Error, "Error {0} while retrieving the list of tables from the mdb-file \"{1}\"." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.ERROR_LOADING_MDB_FILE_TABLE, LogMessageSeverity.Error, "Error {0} while loading the contents of the table \"{1}\" from the mdb-file \"{2}\"." + Environment.NewLine + "{3}" + Environment.NewLine + "{4}"),
                new LogMessageStruct(LOGMESSAGE.MDB_FILE_SCHEMA_LOADED, LogMessageSeverity.Info, "The list of tables from the mdb-file \"{0}\" was successfully loaded."),
                new LogMessageStruct(LOGMESSAGE.MDB_FILE_IS_EMPTY, LogMessageSeverity.Warning, "The mdb-file \"{0}\" has no tables."),
                new LogMessageStruct(LOGMESSAGE.MDB_TABLE_LOADED, LogMessageSeverity.Info, "Successfully loaded the contents of the table \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_MDB_TABLE, LogMessageSeverity.Info, "User selected table \"{0}\" from the list."),
                new LogMessageStruct(LOGMESSAGE.ERROR_MDB_NOT_VALID, LogMessageSeverity.Warning, "User tried to continue with a rejected mdb-file."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_DUPLICATE_MDB_TABLE, LogMessageSeverity.Warning, "User selected table \"{0}\" that is already loaded into the current project."),
                new LogMessageStruct(LOGMESSAGE.ERROR_MDB_TABLE_NOT_VALID, LogMessageSeverity.Warning, "User tried to continue with a rejected table."),
                new LogMessageStruct(LOGMESSAGE.ERROR_NO_MDB_CONNECTION, LogMessageSeverity.Warning, "User tried to continue without connecting to the selected database first."),
                new LogMessageStruct(LOGMESSAGE.IMPORTING_MDB_FILE, LogMessageSeverity.Info, "Importing table \"{0}\" from the mdb-file \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.MDB_SUCCESSFULLY_IMPORTED, LogMessageSeverity.Info, "Data was successfully imported from table \"{0}\", mdb-file \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.MDB_IMPORT_CANCELLED, LogMessageSeverity.Info, "Import of table \"{0}\", mdb-file \"{1}\" was cancelled."),
                new LogMessageStruct(LOGMESSAGE.MDB_FILE_SCHEMA_UNLOADED, LogMessageSeverity.Info, "The list of tables from the mdb-file \"{0}\" has been unloaded."),
                new LogMessageStruct(LOGMESSAGE.SYSTEM_DB_IS_NOT_SELECTED, LogMessageSeverity.Warning, "The Workgroup option was checked but the workgroup file was not selected."),
                new LogMessageStruct(LOGMESSAGE.ERROR_NO_SYSTEM_DB, LogMessageSeverity.Warning, "User tried to continue with an empty system database file."),
                new LogMessageStruct(LOGMESSAGE.BROWSE_FOR_SYSTEM_DB, LogMessageSeverity.Info, "Presenting a browse-for-file dialog to select a system database file."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_SYSTEM_DB, LogMessageSeverity.Info, "User selected workgroup file \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_SYSTEM_DB, LogMessageSeverity.Info, "User cancelled selection of a workgroup file."),
                new LogMessageStruct(LOGMESSAGE.MDB_PROTECTION_CHANGED, LogMessageSeverity.Info, "Database protection option was turned {0}."),
                new LogMessageStruct(LOGMESSAGE.MDB_WORKGROUP_CHANGED, LogMessageSeverity.Info, "Workgroup file option was turned {0}."),
                new LogMessageStruct(LOGMESSAGE.SECURITY_PASSWORD_CHANGED, LogMessageSeverity.Info, "The password-protected database option was turned {0}."),
                new LogMessageStruct(LOGMESSAGE.SECURITY_USER_CHANGED, LogMessageSeverity.Info, "The user-level security option was turned {0}."),
                new LogMessageStruct(LOGMESSAGE.ENTERED_MDB_TABLE, LogMessageSeverity.Info, "User entered a name of the table \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.DUPLICATE_MDB_TABLE, LogMessageSeverity.Warning, "User tried to use a table (\"{0}\") that is already loaded into the current project."),
                new LogMessageStruct(LOGMESSAGE.WRONG_MDB_TABLE, LogMessageSeverity.Warning, "User tried to use a table (\"{0}\") that could not be loaded."),
                new LogMessageStruct(LOGMESSAGE.ERROR_NO_MDB_TABLE, LogMessageSeverity.Warning, "User tried to continue without selecting an table first."),
                new LogMessageStruct(LOGMESSAGE.EMPTY_MDB_TABLE, LogMessageSeverity.Warning, "User tried to use an empty name for the table."),
                new LogMessageStruct(LOGMESSAGE.ERROR_MDB_MDAC_NOT_INSTALLED, LogMessageSeverity.Warning, "Informing the user that MDAC is not installed. Selection of an mdb-file is disabled."),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_MDB_DOES_NOT_EXIST, LogMessageSeverity.Warning, "Previous database file \"{0}\" does not exist. Reverting to defaults."),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_MDB_IS_EMPTY, LogMessageSeverity.Warning, "Previous database file \"{0}\" is empty. Reverting to defaults."),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_MDB_CANNOT_CONNECT, LogMessageSeverity.Warning, "Reverting to defaults due to the error loading previous database file \"{0}\"." + Environment.NewLine + "{1}"),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_MDB_IS_LOADED, LogMessageSeverity.Info, "Previous database file \"{0}\" has been loaded successfully."),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_MDB_REQUIRES_PASSWORD, LogMessageSeverity.Warning, "Previous database file \"{0}\" requires a password to be provided. No automatic connection is made."),
                new LogMessageStruct(LOGMESSAGE.ERROR_MDB_NO_LICENSE_TO_USE, LogMessageSeverity.Warning, "Informing the user that loading data from an mdb-file is not supported with educational license."),
                new LogMessageStruct(LOGMESSAGE.IMPORTING_SQLSERVER_TABLE, LogMessageSeverity.Info, "Importing table \"{0}\" from the database \"{1}\" (SQL server instance \"{2}\")."),
                new LogMessageStruct(LOGMESSAGE.SQLSERVER_TABLE_SUCCESSFULLY_IMPORTED, LogMessageSeverity.Info, "Data was successfully imported from table \"{0}\", database \"{1}\" (SQL server instance \"{2}\")."),
                new LogMessageStruct(LOGMESSAGE.SQLSERVER_TABLE_IMPORT_CANCELLED, LogMessageSeverity.Info, "Import of table \"{0}\", database \"{1}\" (SQL server instance \"{2}\") was cancelled."),
                new LogMessageStruct(LOGMESSAGE.ERROR_LOADING_SQL_SERVER_LIST, LogMessageSeverity.Error, "Error while loading the list of available SQL Server instances." + Environment.NewLine + "{0}" + Environment.NewLine + "{1}"),
                new LogMessageStruct(LOGMESSAGE.ENTERED_SQL_SERVER, LogMessageSeverity.Info, "User entered a name of the SQL Server instance \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_SQL_SERVER, LogMessageSeverity.Info, "User selected SQL Server instance \"{0}\" from the list."),
                new LogMessageStruct(LOGMESSAGE.ENTERED_EMPTY_SQL_SERVER, LogMessageSeverity.Warning, "User entered an empty name of the SQL Server instance."),
                new LogMessageStruct(LOGMESSAGE.SECURITY_WINDOWS_SELECTED, LogMessageSeverity.Info, "Windows authentication option was selected."),
                new LogMessageStruct(LOGMESSAGE.SECURITY_SQLSERVER_SELECTED, LogMessageSeverity.Info, "SQL Server authentication option was selected"),
                new LogMessageStruct(LOGMESSAGE.SQL_SERVER_NO_DATABASES, LogMessageSeverity.Warning, "The SQL Server \"{0}\" has no databases."),
                new LogMessageStruct(LOGMESSAGE.SQL_SERVER_DATABASES_LOADED, LogMessageSeverity.Info, "The list of databases in the SQL Server \"{0}\" was successfully loaded."),
                new LogMessageStruct(LOGMESSAGE.SQL_SERVER_DATABASES_UNLOADED, LogMessageSeverity.Info, "The list of databases in the SQL Server \"{0}\" has been unloaded."),
                new LogMessageStruct(LOGMESSAGE.ERROR_LOADING_SQL_SERVER_DATABASES, LogMessageSeverity.Error, "Error {0} while retrieving the list of databases from the SQL Server instance \"{1}\"." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.SELECTED_SQL_SERVER_DATABASE, LogMessageSeverity.Info, "User selected database \"{0}\" from the list."),
                new LogMessageStruct(LOGMESSAGE.ENTERED_SQL_SERVER_DATABASE, LogMessageSeverity.Info, "User entered a name of the database \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.EMPTY_SQL_SERVER_DATABASE, LogMessageSeverity.Warning, "User tried to use an empty name for the database."),
                new LogMessageStruct(LOGMESSAGE.WRONG_SQL_SERVER_DATABASE, LogMessageSeverity.Warning, "User tried to use a database \"{0}\" that could not be loaded."),
                new LogMessageStruct(LOGMESSAGE.ERROR_LOADING_SQL_SERVER_TABLES, LogMessageSeverity.Error, "Error {0} while retrieving the list of tables from the database \"{1}\" (SQL server instance \"{2}\")." + Environment.NewLine + "{3}" + Environment.NewLine + "{4}"),
                new LogMessageStruct(LOGMESSAGE.SQL_SERVER_DATABASE_IS_EMPTY, LogMessageSeverity.Warning, "The database \"{0}\" has no tables."),
                new LogMessageStruct(LOGMESSAGE.SQL_SERVER_TABLES_LOADED, LogMessageSeverity.Info, "The list of tables from the database \"{0}\" was successfully loaded."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_SQL_SERVER_TABLE, LogMessageSeverity.Info, "User selected table \"{0}\" from the list of tables in the database \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.ENTERED_SQL_SERVER_TABLE, LogMessageSeverity.Info, "User entered a name of the table \"{0}\" to load from the database \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.EMPTY_SQL_SERVER_TABLE, LogMessageSeverity.Warning, "User tried to use an empty name for the table in database \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.WRONG_SQL_SERVER_TABLE, LogMessageSeverity.Warning, "User tried to use a table \"{0}\" from the database \"{1}\" that could not be loaded."),
                new LogMessageStruct(LOGMESSAGE.SQL_SERVER_TABLE_LOADED, LogMessageSeverity.Info, "Successfully loaded the contents of the table \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.DUPLICATE_SQL_SERVER_TABLE, LogMessageSeverity.Warning, "User tried to use a table \"{0}\" that is already loaded into the current project."),
                new LogMessageStruct(LOGMESSAGE.ERROR_LOADING_SQL_SERVER_TABLE, LogMessageSeverity.Error, "Error {0} while loading the contents of the table \"{1}\" from the database \"{2}\" (SQL server instance \"{3}\")." + Environment.NewLine + "{4}" + Environment.NewLine + "{5}"),
                new LogMessageStruct(LOGMESSAGE.ERROR_SQL_SERVER_NOT_VALID, LogMessageSeverity.Warning, "User tried to continue with a rejected instance of the SQL Server."),
                new LogMessageStruct(LOGMESSAGE.ERROR_NO_SQL_SERVER_NAME, LogMessageSeverity.Warning, "User tried to continue without selecting an instance of the SQL Server first."),
                new LogMessageStruct(LOGMESSAGE.ERROR_NO_SQL_SERVER_CONNECTION, LogMessageSeverity.Warning, "User tried to continue without connecting to the selected SQL Server instance first."),
                new LogMessageStruct(LOGMESSAGE.ERROR_SQL_SERVER_DATABASE_NOT_VALID, LogMessageSeverity.Warning, "User tried to continue with a rejected SQL Server database."),
                new LogMessageStruct(LOGMESSAGE.ERROR_SQL_SERVER_TABLE_NOT_VALID, LogMessageSeverity.Warning, "User tried to continue with a rejected SQL Server table."),
                new LogMessageStruct(LOGMESSAGE.ERROR_NO_SQL_SERVER_TABLE, LogMessageSeverity.Warning, "User tried to continue without selecting a SQL Server table first."),
                new LogMessageStruct(LOGMESSAGE.ERROR_NO_SQL_SERVER_DATABASE, LogMessageSeverity.Warning, "User tried to continue without selecting a SQL Server database first."),
                new LogMessageStruct(LOGMESSAGE.SQL_SERVER_CONNECTIVITY_OFF, LogMessageSeverity.Warning, "Warning the user that SQL Server client connectivity option is not installed."),
                new LogMessageStruct(LOGMESSAGE.ERROR_PINGING_SQL_SERVER, LogMessageSeverity.Error, "Error {0} while pinging the SQL Server instance \"{1}\"." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.ERROR_PINGING_SQL_SERVER_TABLES, LogMessageSeverity.Error, "Error {0} while pinging the database \"{1}\" (SQL server instance \"{2}\")." + Environment.NewLine + "{3}" + Environment.NewLine + "{4}"),
                new LogMessageStruct(LOGMESSAGE.ERROR_SQL_SERVER_MDAC_NOT_INSTALLED, LogMessageSeverity.Warning, "Informing the user that MDAC is not installed. Selection of a SQL Server instance is disabled."),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_SQL_SERVER_IS_EMPTY, LogMessageSeverity.Warning, "Previous SQL Server instance \"{0}\" has no databases. Reverting to defaults."),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_SQL_SERVER_CANNOT_CONNECT, LogMessageSeverity.Warning, "Reverting to defaults due to the error while retrieving the list of databases from the SQL Server instance \"{0}\"." + Environment.NewLine + "{1}"),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_SQL_SERVER_CANNOT_LOAD_DB, LogMessageSeverity.Warning, "Could not load schema for database \"{0}\" in the previous instance of the SQL Server instance \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_SQL_SERVER_DATABASE_IS_EMPTY, LogMessageSeverity.Warning, "Database \"{0}\" from the previous instance of the SQL Server instance \"{1}\" does not contain any tables."),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_SQL_SERVER_REQUIRES_PASSWORD, LogMessageSeverity.Warning, "Previous SQL Server instance \"{0}\" requires a password to be provided. No automatic connection is made."),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_SQL_SERVER_DB_IS_LOADED, LogMessageSeverity.Info, "Database \"{0}\" from the previous instance of the SQL Server instance \"{1}\" has been loaded successfully."),
                new LogMessageStruct(LOGMESSAGE.ERROR_SQL_SERVER_NO_LICENSE_TO_USE, LogMessageSeverity.Warning, "Informing the user that loading data from a SQL Server database is not supported with educational license."),
                new LogMessageStruct(LOGMESSAGE.ODBC_USER_DSN, LogMessageSeverity.Undefined, "user DSN"),
                new LogMessageStruct(LOGMESSAGE.ODBC_SYSTEM_DSN, LogMessageSeverity.Undefined, "system DSN"),
                new LogMessageStruct(LOGMESSAGE.ODBC_FILE_DSN, LogMessageSeverity.Undefined, "file DSN"),
                new LogMessageStruct(LOGMESSAGE.IMPORTING_ODBC_SOURCE, LogMessageSeverity.Info, "Importing table \"{0}\" from the ODBC source \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.ODBC_SUCCESSFULLY_IMPORTED, LogMessageSeverity.Info, "Data was successfully imported from table \"{0}\", ODBC source \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.ODBC_IMPORT_CANCELLED, LogMessageSeverity.Info, "Import of table \"{0}\", ODBC source \"{1}\" was cancelled."),
                new LogMessageStruct(LOGMESSAGE.ODBC_OPTION_SELECTED, LogMessageSeverity.Info, "A {0} option was selected."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_USER_DSN_NAME, LogMessageSeverity.Info, "User selected User DSN \"{0}\" from the list."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_SYSTEM_DSN_NAME, LogMessageSeverity.Info, "User selected System DSN \"{0}\" from the list."),
                new LogMessageStruct(LOGMESSAGE.BROWSE_FOR_FILE_DSN, LogMessageSeverity.Info, "Presenting a browse-for-file dialog to select a file DSN."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_FILE_DSN, LogMessageSeverity.Info, "User selected a DSN in file \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_FILE_DSN, LogMessageSeverity.Info, "User cancelled selection of a file DSN."),
                new LogMessageStruct(LOGMESSAGE.ODBC_SOURCE_IS_EMPTY, LogMessageSeverity.Warning, "The ODBC data source \"{0}\" has no tables."),
                new LogMessageStruct(LOGMESSAGE.ODBC_SOURCE_SCHEMA_LOADED, LogMessageSeverity.Info, "The list of tables from the ODBC data source \"{0}\" was successfully loaded."),
                new LogMessageStruct(LOGMESSAGE.ERROR_LOADING_ODBC_TABLE_LIST, LogMessageSeverity.Error, "Error {0} while retrieving the list of tables from the ODBC data source \"{1}\"." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.ODBC_SOURCE_SCHEMA_UNLOADED, LogMessageSeverity.Info, "The list of tables from the ODBC data source \"{0}\" has been unloaded."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_ODBC_TABLE, LogMessageSeverity.Info, "User selected table \"{0}\" from the list."),
                new LogMessageStruct(LOGMESSAGE.ENTERED_ODBC_TABLE, LogMessageSeverity.Info, "User entered a name of the table \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.DUPLICATE_ODBC_TABLE, LogMessageSeverity.Warning, "User tried to use a table (\"{0}\") that is already loaded into the current project."),
                new LogMessageStruct(LOGMESSAGE.EMPTY_ODBC_TABLE, LogMessageSeverity.Warning, "User tried to use an empty name for the table."),
                new LogMessageStruct(LOGMESSAGE.WRONG_ODBC_TABLE, LogMessageSeverity.Warning, "User tried to use a table (\"{0}\") that could not be loaded."),
                new LogMessageStruct(LOGMESSAGE.ODBC_TABLE_LOADED, LogMessageSeverity.Info, "Successfully loaded the contents of the table \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.ERROR_LOADING_ODBC_TABLE, LogMessageSeverity.Error, "Error {0} while loading the contents of the table \"{1}\" from the ODBC data source \"{2}\"." + Environment.NewLine + "{3}" + Environment.NewLine + "{4}"),
                new LogMessageStruct(LOGMESSAGE.ERROR_ODBC_SOURCE_NOT_VALID, LogMessageSeverity.Warning, "User tried to continue with a rejected ODBC data source."),
                new LogMessageStruct(LOGMESSAGE.ERROR_NO_ODBC_SOURCE_NAME, LogMessageSeverity.Warning, "User tried to continue without selecting an ODBC data source first."),
                new LogMessageStruct(LOGMESSAGE.ERROR_NO_ODBC_SOURCE_CONNECTION, LogMessageSeverity.Warning, "User tried to continue without connecting to the selected ODBC data source first."),
                new LogMessageStruct(LOGMESSAGE.ERROR_ODBC_SOURCE_TABLE_NOT_VALID, LogMessageSeverity.Warning, "User tried to continue with a rejected ODBC data table."),
                new LogMessageStruct(LOGMESSAGE.ERROR_NO_ODBC_SOURCE_TABLE, LogMessageSeverity.Warning, "User tried to continue without selecting an ODBC data table first."),
                new LogMessageStruct(LOGMESSAGE.ERROR_ODBC_MDAC_NOT_INSTALLED, LogMessageSeverity.Warning, "Informing the user that MDAC is not installed. Selection of an ODBC source is disabled."),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_ODBC_DOES_NOT_EXIST, LogMessageSeverity.Warning, "Previous {0} \"{1}\" does not exist. Reverting to defaults."),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_ODBC_IS_EMPTY, LogMessageSeverity.Warning, "Previous {0} \"{1}\" does not contain any tables. Reverting to defaults."),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_ODBC_CANNOT_CONNECT, LogMessageSeverity.Warning, "Reverting to defaults due to the error loading previous {0} \"{1}\"." + Environment.NewLine + "{2}"),
                new LogMessageStruct(LOGMESSAGE.PREVIOUS_ODBC_IS_LOADED, LogMessageSeverity.Info, "Previous {0} \"{1}\" has been loaded successfully."),
                new LogMessageStruct(LOGMESSAGE.ERROR_ODBC_NO_LICENSE_TO_USE, LogMessageSeverity.Warning, "Informing the user that loading data from an ODBC database is not supported with educational license."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_PERCENT_FACTOR, LogMessageSeverity.Info, "The {0} is set to \"{1}\" in {2}."),
                new LogMessageStruct(LOGMESSAGE.INFO_PERCENT_INVALID, LogMessageSeverity.Warning, "Failed to assign value \"{0}\" to {1} in {2}. Informing the user that the change will be discarded."),
                new LogMessageStruct(LOGMESSAGE.PERCENT_KEYED_ESCAPE, LogMessageSeverity.Info, "User pressed Esc while editing the {0} in {1}. Restoring the old value."),
                new LogMessageStruct(LOGMESSAGE.INFO_PERCENT_OUT_OF_RANGE, LogMessageSeverity.Warning, "The new {0} value \"{1}\" is out of allowable range in {2}. Informing the user that the change will be discarded."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_PERCENT_LAST, LogMessageSeverity.Info, "The {0} is to be reverted to the last value \"{1}\" in {2}."),
                new LogMessageStruct(LOGMESSAGE.PERCENT_SELECTED_FROM_LIST, LogMessageSeverity.Info, "User selected {0} \"{1}\" from the list in {2}. The value is set to \"{3}\"."),
                new LogMessageStruct(LOGMESSAGE.PERCENT_IN, LogMessageSeverity.Info, "Incrementing {0} at \"{1}\" via {2} in {3}."),
                new LogMessageStruct(LOGMESSAGE.PERCENT_OUT, LogMessageSeverity.Info, "Decrementing {0} at \"{1}\" via {2} in {3}."),
                new LogMessageStruct(LOGMESSAGE.PERCENT_ACTION, LogMessageSeverity.Info, "User selected {0} \"{1}\" via {2} in {3}. The value is set to \"{4}\"."),
                new LogMessageStruct(LOGMESSAGE.CONTINUE_EVALUATION, LogMessageSeverity.Info, "User has decided to continue with the evaluation (expires on {0})."),
                new LogMessageStruct(LOGMESSAGE.INVOKED_ENTERKEY, LogMessageSeverity.Info, "User has chosen to enter a new product key."),
                new LogMessageStruct(LOGMESSAGE.PROMPT_FOR_FILE_METHOD, LogMessageSeverity.Info, "Prompting the user to choose file-based activation method."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_PROMPT_FOR_FILE_METHOD, LogMessageSeverity.Info, "User has decided to continue with the file-based activation method."),
                new LogMessageStruct(LOGMESSAGE.REJECTED_PROMPT_FOR_FILE_METHOD, LogMessageSeverity.Info, "The prompt to use the file-based activation method has been declined by the user."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_LICENSE_DLG, LogMessageSeverity.Info, "User has chosen to save the currently selected license."),
                new LogMessageStruct(LOGMESSAGE.INCOMPATIBLE_LIC_VERSION, LogMessageSeverity.Warning, "Incompatible license file version (expected {0})."),
                new LogMessageStruct(LOGMESSAGE.INCOMPATIBLE_APPLICATION, LogMessageSeverity.Warning, "Incompatible application (expected {0})."),
                new LogMessageStruct(LOGMESSAGE.USER_NOT_AUTHENTIC, LogMessageSeverity.Warning, "User {0} is not authentic for the current license."),
                new LogMessageStruct(LOGMESSAGE.UNRECOGNIZED_LIC_FORMAT, LogMessageSeverity.Warning, "Unrecognized license file format"),
                new LogMessageStruct(LOGMESSAGE.LICENSE_OK, LogMessageSeverity.Info, "The software is licensed ({0}). The application proceeds normally."),
                new LogMessageStruct(LOGMESSAGE.LICENSE_NEVER_EXPIRES, LogMessageSeverity.Undefined, "never expires"),
                new LogMessageStruct(LOGMESSAGE.LICENSE_EXPIRES_ON, LogMessageSeverity.Undefined, "expires on {0}"),
                new LogMessageStruct(LOGMESSAGE.SHOW_LICENSE_DLG, LogMessageSeverity.Info, "Presenting a dialog with license details."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_ENTERKEY_DLG, LogMessageSeverity.Info, "The dialog for entering a new product key has been cancelled by the user."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_KEY_FILE, LogMessageSeverity.Info, "The file-based software activation dialog has been cancelled by the user."),
                new LogMessageStruct(LOGMESSAGE.INITIATED_ACTIVATION, LogMessageSeverity.Info, "User has initiated the software activation sequence."),
                new LogMessageStruct(LOGMESSAGE.LICENSE_CONNECT_ERROR, LogMessageSeverity.Error, "Error {0} connecting to the license server at {1}." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.USER_NAME_EMPTY, LogMessageSeverity.Warning, "User tried to continue with an empty user name."),
                new LogMessageStruct(LOGMESSAGE.COMPANY_NAME_EMPTY, LogMessageSeverity.Warning, "User tried to continue with an empty company name."),
                new LogMessageStruct(LOGMESSAGE.KEYCODE_EMPTY, LogMessageSeverity.Warning, "User tried to continue with an empty key code name."),
                new LogMessageStruct(LOGMESSAGE.KEYCODE_NOT_VALID, LogMessageSeverity.Warning, "The entered key code did not pass preliminary validation."),
                new LogMessageStruct(LOGMESSAGE.LICENSE_CONFIRMED, LogMessageSeverity.Info, "The key code {0} has been confirmed (type {1}, seats {2}, expires {3})."),
                new LogMessageStruct(LOGMESSAGE.LICENSE_ERROR, LogMessageSeverity.Warning, "Unexpected error on the license server while confirming the key code {0}."),
                new LogMessageStruct(LOGMESSAGE.INVALID_KEYCODE, LogMessageSeverity.Warning, "The key code {0} has been rejected."),
                new LogMessageStruct(LOGMESSAGE.SEATS_UNAVAILABLE, LogMessageSeverity.Warning, "No more seats are available for the key code {0}."),
                new LogMessageStruct(LOGMESSAGE.LICENSE_EXPIRED, LogMessageSeverity.Warning, "The key code {0} has expired (type {1}, seats {2}, expires {3})."),
                new LogMessageStruct(LOGMESSAGE.OLD_SOFTWARE, LogMessageSeverity.Warning, "Version {0} of the software cannot use key code {1}."),
                new LogMessageStruct(LOGMESSAGE.INVALID_PARAMETER, LogMessageSeverity.Warning, "Version {0} cannot be registered."),
                new LogMessageStruct(LOGMESSAGE.REQUEST_SELECTED, LogMessageSeverity.Info, "User has chosen an option to generate a request for a key file."),
                new LogMessageStruct(LOGMESSAGE.UNLOCK_SELECTED, LogMessageSeverity.Info, "User has chosen an option to unlock the product."),
                new LogMessageStruct(LOGMESSAGE.BROWSE_FOR_REQUEST_FILE, LogMessageSeverity.Info, "Presenting a browse-for-file dialog to select a request file."),
                new LogMessageStruct(LOGMESSAGE.BROWSE_FOR_KEY_FILE, LogMessageSeverity.Info, "Presenting a browse-for-file dialog to select a key file."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_REQUEST_FILE_FOR_EXPORT, LogMessageSeverity.Info, "User selected file \"{0}\" to generate the request to."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_KEY_FILE_FOR_IMPORT, LogMessageSeverity.Info, "User selected key file \"{0}\" to activate the product with."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_REQUEST_FILE_SELECTION, LogMessageSeverity.Info, "User cancelled selection of a request file."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_KEY_FILE_SELECTION, LogMessageSeverity.Info, "User cancelled selection of a key file."),
                new LogMessageStruct(LOGMESSAGE.REQUEST_OK, LogMessageSeverity.Info, "User has initiated the generation of a request file."),
                new LogMessageStruct(LOGMESSAGE.KEY_OK, LogMessageSeverity.Info, "User has initiated the file-based software activation sequence."),
                new LogMessageStruct(LOGMESSAGE.REQUEST_FILE_EMPTY, LogMessageSeverity.Warning, "User tried to continue with an empty path to a request file."),
                new LogMessageStruct(LOGMESSAGE.KEY_FILE_EMPTY, LogMessageSeverity.Warning, "User tried to continue with an empty path to a key file."),
                new LogMessageStruct(LOGMESSAGE.REQUEST_GENERATED, LogMessageSeverity.Info, "Informing the user that the request file has been successfully generated."),
                new LogMessageStruct(LOGMESSAGE.KEY_FILE_IMPORTED, LogMessageSeverity.Info, "Informing the user that the key file has been successfully imported."),
                new LogMessageStruct(LOGMESSAGE.INCOMPATIBLE_KEYFILE_VERSION, LogMessageSeverity.Warning, "Incompatible key file version (expected {0})"),
                new LogMessageStruct(LOGMESSAGE.INCOMPATIBLE_KEYFILE_APPLICATION, LogMessageSeverity.Warning, "Incompatible application (expected {0})"),
                new LogMessageStruct(LOGMESSAGE.KEYFILE_USER_NOT_AUTHENTIC, LogMessageSeverity.Warning, "User {0} is not authentic for the key file"),
                new LogMessageStruct(LOGMESSAGE.UNRECOGNIZED_KEYFILE_FORMAT, LogMessageSeverity.Warning, "Unrecognized key file format"),
                new LogMessageStruct(LOGMESSAGE.INCOMPATIBLE_KEYFILE_CODE, LogMessageSeverity.Warning, "Key code {0} does not match the key file"),
                new LogMessageStruct(LOGMESSAGE.KEY_FILE_NOT_IMPORTED, LogMessageSeverity.Warning, "Informing the user that the key file was not imported."),
                new LogMessageStruct(LOGMESSAGE.INVOKING_SYSTEM_INFO, LogMessageSeverity.Info, "User has invoked System Information window."),
                new LogMessageStruct(LOGMESSAGE.SYSTEM_INFO_NOT_FOUND, LogMessageSeverity.Warning, "Informing the user that the System Information module is not found."),
                new LogMessageStruct(LOGMESSAGE.OPEN_LICENSE_AGREEMENT, LogMessageSeverity.Info, "User has requested to bring up the window with the end-user license agreement."),
                new LogMessageStruct(LOGMESSAGE.EULA_LOAD_ERROR, LogMessageSeverity.Error, "Informing the user there was an error loading EULA file." + Environment.NewLine + "{0}" + Environment.NewLine + "{1}"),
                new LogMessageStruct(LOGMESSAGE.SELECTED_DATA_SET, LogMessageSeverity.Info, "User selected data set {0} (\"{1}\")."),
                new LogMessageStruct(LOGMESSAGE.ERROR_DATA_SET_BEING_EDITED, LogMessageSeverity.Warning, "User tried to select a data set that is being edited."),
                new LogMessageStruct(LOGMESSAGE.PROMPT_CANCEL_SUPPORTAPP, LogMessageSeverity.Info, "Presenting a prompt to cancel the application."),
                new LogMessageStruct(LOGMESSAGE.ACCEPT_CANCEL_SUPPORTAPP, LogMessageSeverity.Info, "User chose to cancel the application."),
                new LogMessageStruct(LOGMESSAGE.REJECT_CANCEL_SUPPORTAPP, LogMessageSeverity.Info, "User chose to leave the application running."),
                new LogMessageStruct(LOGMESSAGE.FAILED_ENABLE_PRIVILEGE, LogMessageSeverity.Warning, "The application failed to enable privilege \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.ERROR_SAVING_INFO_FILE, LogMessageSeverity.Error, "Error {0} while saving file \"{1}\"." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.FAILED_GET_APPLICATION_PATH, LogMessageSeverity.Error, "The application failed to retrieve the installation path for product \"{0}\"." + Environment.NewLine + "{1}" + Environment.NewLine + "{2}"),
                new LogMessageStruct(LOGMESSAGE.DIRECTORY_DOES_NOT_EXIST, LogMessageSeverity.Warning, "The requested directory \"{0}\" ({1}) does not exist."),
                new LogMessageStruct(LOGMESSAGE.DIRECTORY_HAS_BEEN_EXPORTED, LogMessageSeverity.Info, "The application has successfully exported directory \"{0}\" ({1})."),
                new LogMessageStruct(LOGMESSAGE.FAILED_REMOVE_TEMP_FILES, LogMessageSeverity.Error, "Temporary files created by the application could not be removed." + Environment.NewLine + "{0}" + Environment.NewLine + "{1}"),
                new LogMessageStruct(LOGMESSAGE.FAILED_ZIP_FILE, LogMessageSeverity.Error, "The application failed to create a zipped copy of the info file \"{0}\"." + Environment.NewLine + "{1}" + Environment.NewLine + "{2}"),
                new LogMessageStruct(LOGMESSAGE.SUCCEEDED_ZIP_FILE, LogMessageSeverity.Info, "The zipped copy of the info file \"{0}\" has been created."),
                new LogMessageStruct(LOGMESSAGE.FAILED_START_EMAIL, LogMessageSeverity.Error, "The application failed to open a new e-mail message." + Environment.NewLine + "{0}" + Environment.NewLine + "{1}"),
                new LogMessageStruct(LOGMESSAGE.SUCCEEDED_START_EMAIL, LogMessageSeverity.Info, "The application has successfully opened a new e-mail message."),
                new LogMessageStruct(LOGMESSAGE.ISSUING_SYSTEM_INFO_PROCESS, LogMessageSeverity.Info, "The application is initiating the System Information process."),
                new LogMessageStruct(LOGMESSAGE.SYSTEM_INFO_NOT_INVOKED, LogMessageSeverity.Warning, "The System Information process has not been found."),
                new LogMessageStruct(LOGMESSAGE.RETRIEVING_EVENT_LOG_NAMES, LogMessageSeverity.Info, "Retrieving names of available event logs."),
                new LogMessageStruct(LOGMESSAGE.FAILED_RETRIEVE_EVENT_LOG_NAMES, LogMessageSeverity.Error, "The application failed to open a registry key with the names of available event logs." + Environment.NewLine + "{0}" + Environment.NewLine + "{1}"),
                new LogMessageStruct(LOGMESSAGE.FAILED_OPEN_EVENT_LOG, LogMessageSeverity.Warning, "The application failed to open the event log \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.FAILED_BACKUP_EVENT_LOG, LogMessageSeverity.Warning, "The application failed to backup the event log \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.BACKEDUP_EVENT_LOG, LogMessageSeverity.Info, "The application successfully backed up the event log \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.SET_IMAGE_WIDTH, LogMessageSeverity.Info, "Image width is changed to {0} pixels."),
                new LogMessageStruct(LOGMESSAGE.SET_IMAGE_HEIGHT, LogMessageSeverity.Info, "Image height is changed to {0} pixels."),
                new LogMessageStruct(LOGMESSAGE.PERCENT_OPTION_SELECTED, LogMessageSeverity.Info, "\"{0}\" percent option is selected."),
                new LogMessageStruct(LOGMESSAGE.SET_PERCENT_OPTION, LogMessageSeverity.Info, "Custom percentage option is changed to {0}%."),
                new LogMessageStruct(LOGMESSAGE.SELECTED_PROJECTED_WINDOW, LogMessageSeverity.Info, "User selected project window \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.USE_LAST_SETTINGS_CHANGED, LogMessageSeverity.Info, "\"Use last settings\" option was turned {0}."),
                new LogMessageStruct(LOGMESSAGE.SHOW_ALL_DIGITS, LogMessageSeverity.Info, "\"Show trailing zeros\" option was turned {0}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_OPTIONS_PAGE, LogMessageSeverity.Info, "Activated page \"{0}\" in the options tab."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_CLOUD_COLOR, LogMessageSeverity.Info, "Changed cloud color to {0}."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_CURSOR_COLOR, LogMessageSeverity.Info, "Changed cursor color to {0}."),
                new LogMessageStruct(LOGMESSAGE.DIALOG_TO_CHANGE_OBJECT_COLOR, LogMessageSeverity.Info, "User invoked a dialog to change the color of the {0}."),
                new LogMessageStruct(LOGMESSAGE.ACCEPTED_OBJECT_COLOR, LogMessageSeverity.Info, "The color of the {0} was set to {1} via the dialog."),
                new LogMessageStruct(LOGMESSAGE.CANCELLED_OBJECT_COLOR, LogMessageSeverity.Info, "The dialog to change the color of {0} has been cancelled."),
                new LogMessageStruct(LOGMESSAGE.OBJECT_CLOUD, LogMessageSeverity.Undefined, "cloud"),
                new LogMessageStruct(LOGMESSAGE.OBJECT_CURSOR, LogMessageSeverity.Undefined, "cursor"),
                new LogMessageStruct(LOGMESSAGE.NORMALIZATION_INTERVAL_CHANGED, LogMessageSeverity.Info, "Changed normalization interval to {0}."),
                new LogMessageStruct(LOGMESSAGE.POINTS_IMAGEQUALITY_CHANGED, LogMessageSeverity.Info, "Number of points for {0} image quality is changed to {1}."),
                new LogMessageStruct(LOGMESSAGE.TOOLTIP_DURATION_CHANGED, LogMessageSeverity.Info, "Tooltip duration is changed to {0} seconds."),
                new LogMessageStruct(LOGMESSAGE.RUN_WEB_PAGE, LogMessageSeverity.Info, "Web page \"{0}\" is invoked via {1}."),
                new LogMessageStruct(LOGMESSAGE.RUN_PROCESS, LogMessageSeverity.Info, "Process \"{0}\" is invoked via {1}."),
                new LogMessageStruct(LOGMESSAGE.PROCESS_ERROR, LogMessageSeverity.Error, "Error {0} invoking process \"{1}\"." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.TEMPLATE_WNDDATA_SELECTED, LogMessageSeverity.Info, "User selected data window \"{0}\" via a link in the template window."),
                new LogMessageStruct(LOGMESSAGE.TEMPLATE_OBSERVATION_SELECTED, LogMessageSeverity.Info, "User selected data row {0} in data window \"{1}\" via a link in the template window."),
                new LogMessageStruct(LOGMESSAGE.BROWSED_TIP_FORWARD, LogMessageSeverity.Info, "User requested the next hint message (current = {0})."),
                new LogMessageStruct(LOGMESSAGE.BROWSED_TIP_BACKWARD, LogMessageSeverity.Info, "User returned to the previous hint message (current = {0})."),
                new LogMessageStruct(LOGMESSAGE.CHANGED_TOOLBAR, LogMessageSeverity.Info, "Changed toolbar selection to \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.CHECKED_BUTTON, LogMessageSeverity.Info, "User {0} button \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.SET_COLUMN_WIDTH, LogMessageSeverity.Info, "Column width is changed to {0} pixels."),
                new LogMessageStruct(LOGMESSAGE.SET_ROW_HEIGHT, LogMessageSeverity.Info, "Row height is changed to {0} pixels."),
                new LogMessageStruct(LOGMESSAGE.SET_BEST_FIT, LogMessageSeverity.Info, "User chose a best fit option."),
                new LogMessageStruct(LOGMESSAGE.REMOVE_COLUMN, LogMessageSeverity.Info, "Column \"{0}\" was removed."),
                new LogMessageStruct(LOGMESSAGE.CHECKED_INFO_COLUMN, LogMessageSeverity.Info, "User clicked info column {0} (\"{1}\")."),
                new LogMessageStruct(LOGMESSAGE.MISSING_DATA, LogMessageSeverity.Info, "User {0} the missing data option for column \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.MISSING_VALUE_CHECK, LogMessageSeverity.Info, "User {0} the missing value option for column \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.MISSING_DATA_REPLACE_WITH_VALUE, LogMessageSeverity.Info, "User chose to replace missing data with value \"{0}\" in column \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.MISSING_DATA_REPLACE_WITH_MEAN, LogMessageSeverity.Info, "User chose to replace missing data with mean value for column \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.MISSING_DATA_REMOVE_RECORD, LogMessageSeverity.Info, "User chose to remove records with missing data in column \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.MISSING_VALUE, LogMessageSeverity.Undefined, "missing"),
                new LogMessageStruct(LOGMESSAGE.REPLACEMENT_VALUE, LogMessageSeverity.Undefined, "replacement"),
                new LogMessageStruct(LOGMESSAGE.CHANGED_TEXT_VALUE, LogMessageSeverity.Info, "Changed {0} value for column \"{1}\" from \"{2}\" to \"{3}\"."),
                new LogMessageStruct(LOGMESSAGE.FAILED_TO_ASSIGN_TEXT_VALUE, LogMessageSeverity.Warning, "Failed to assign the {0} value \"{1}\" to column \"{2}\" ({3}). Prompting the user to continue editing or restore a good value."),
                new LogMessageStruct(LOGMESSAGE.CONTINUE_EDITING_FIELD, LogMessageSeverity.Info, "User chose to continue editing the field."),
                new LogMessageStruct(LOGMESSAGE.RESTORE_GOOD_VALUE, LogMessageSeverity.Info, "User chose to restore a good value."),
                new LogMessageStruct(LOGMESSAGE.FIND_REPLACE_CHANGED_TAB, LogMessageSeverity.Info, "User switched to the {0}."),
                new LogMessageStruct(LOGMESSAGE.FIND_TAB, LogMessageSeverity.Undefined, "find tab"),
                new LogMessageStruct(LOGMESSAGE.REPLACE_TAB, LogMessageSeverity.Undefined, "replace tab"),
                new LogMessageStruct(LOGMESSAGE.REPLACE_NEXT, LogMessageSeverity.Info, "The user requested to replace an occurrence of \"{0}\" with \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.REPLACE_ALL, LogMessageSeverity.Info, "The user requested to replace all occurrences of \"{0}\" with \"{1}\"."),
                new LogMessageStruct(LOGMESSAGE.COULD_NOT_REPLACE, LogMessageSeverity.Warning, "Informing the user that \"{0}\" can not replace contents the current cell."),
                new LogMessageStruct(LOGMESSAGE.COULD_NOT_REPLACE_ALL, LogMessageSeverity.Warning, "Informing the user that some occurrences of the search value could not be replaced with \"{0}\"."),
                new LogMessageStruct(LOGMESSAGE.REPLACED_ALL, LogMessageSeverity.Info, "Informing the user that the application has made {0} replacements with \"{1}\" in the project data."),
                new LogMessageStruct(LOGMESSAGE.TRIAL_LAUNCH_FAILED_CONFIRM, LogMessageSeverity.Error, "Error {0} confirming trial launch on the license server at {1}." + Environment.NewLine + "{2}" + Environment.NewLine + "{3}"),
                new LogMessageStruct(LOGMESSAGE.TRIAL_LAUNCH_CONFIRMED, LogMessageSeverity.Info, "Trial launch successfully confirmed."),
                new LogMessageStruct(LOGMESSAGE.PROCESS_ALREADY_RUNNING_ARGS, LogMessageSeverity.Info, "The same process is already running. Passing argument \"{0}\" and exiting."),
                new LogMessageStruct(LOGMESSAGE.PROCESS_ALREADY_RUNNING_NOARGS, LogMessageSeverity.Info, "The same process is already running. Exiting."),
                new LogMessageStruct(LOGMESSAGE.WATCHER_THREAD_STARTED, LogMessageSeverity.Info, "Watcher thread {0} started."),
                new LogMessageStruct(LOGMESSAGE.WATCHER_THREAD_STOPPED, LogMessageSeverity.Info, "Watcher thread {0} stopped."),
            };
        }

        /// <summary>
        /// Retrieves a certain message in the table.
        /// </summary>
        /// <param name="code">Message code to retrieve.</param>
        /// <returns>Found LogMessageStruct on success, or null on fail.</returns>
        public static LogMessageStruct MessageText(LOGMESSAGE code)
        {
            // Walk the table of messages to find a message with the given message code.
            for (int i=0; i<LogMessageTable.Length; i++)
            {
                // The match is made on each entry's Code and not on its index, so the array order
                // does not affect which entry comes back. If two entries shared a code, the
                // earlier one would always win. The scan is linear over several hundred entries.
                // DUMMY, the first entry, is found after one comparison, while
                // WATCHER_THREAD_STOPPED, the last entry, is found only after every earlier entry
                // has been checked.
                if (LogMessageTable[i].Code == code)
                {
                    // Returns the same shared instance from the static table on every call, not a
                    // copy. This needs no guard, because LogMessageStruct exposes only getters and
                    // its fields are set only in its constructor. A caller that gets null here,
                    // when the code has no entry, must check for it before reading Text or
                    // Severity.
                    return LogMessageTable[i];
                }
            }

            // Should never get here since message codes are checked at compile time, so if a message is not
            // found in the table a developer must have added the message code in enumeration LOGMESSAGE without
            // adding a new entry in the table.
            return null;
        }

        /// <summary>
        /// Verifies that the internal message table is in sync with codes in LOGMESSAGE enumeration.
        /// </summary>
        public static void CheckInternalTables()
        {
        }

        /// <summary>
        /// Represents a log message entry.
        /// </summary>
        public class LogMessageStruct
        {
            /// <summary>
            /// Stores the message identifier.
            /// </summary>
            private LOGMESSAGE _code;
            /// <summary>
            /// Contains the formatting string for a log message.
            /// </summary>
            private string _text;
            /// <summary>
            /// Contains the severity of the message.
            /// </summary>
            private LogMessageSeverity _severity;

            /// <summary>
            /// Initializes an instance of the LogMessageStruct class.
            /// </summary>
            /// <param name="code">A message code.</param>
            /// <param name="severity">Assigned message severity.</param>
            /// <param name="text">Log message template text.</param>
            public LogMessageStruct(LOGMESSAGE code, LogMessageSeverity severity, string text)
            {
                // Nothing is checked or normalized: the code, text and severity are kept exactly
                // as passed. This includes the string.Empty text that the DUMMY entry uses. The
                // constructor takes its parameters in the order code, severity, text, but stores
                // them in a different order. Since the assignments are independent, their order
                // has no effect.
                _code = code;
                // The template is stored as given. Error entries pass a string already joined with
                // Environment.NewLine, so the line breaks become part of the stored text when the
                // static table is built.
                _text = text;
                // Undefined severity marks entries that are text fragments or labels rather than
                // loggable events. Info, Warning and Error are kept for complete sentences. For
                // example, ON ("on") is Undefined, while LABELS_CHANGED ("Labels were turned {0}
                // via {1}.") is Info and has a slot that such a fragment fits.
                _severity = severity;
            }

            /// <summary>
            /// Implements the Code property that stores the message code.
            /// </summary>
            public LOGMESSAGE Code
            {
                // Code is the only key MessageText compares against, so it is what ties an entry
                // to a LOGMESSAGE value. An entry whose Code repeats an earlier one can never be
                // returned by that lookup.
                get 
                { 
                    // Returns the code that the constructor stored. No other member writes _code,
                    // so an entry's key stays the same for the life of the process, and a lookup
                    // for one code keeps returning the same entry. For example, the entry built as
                    // (APPLICATION_STARTED, Info, "{0} {1} application started.") yields
                    // APPLICATION_STARTED here, and MessageText(LOGMESSAGE.APPLICATION_STARTED)
                    // stops its scan at that entry and returns it.
                    return _code;
                }
            }

            /// <summary>
            /// Implements the Text property that stores the message text template.
            /// </summary>
            public string Text
            {
                // The property has only this getter, so callers cannot write a filled-in message
                // back into the shared table; they must build a new string from the template. Some
                // Undefined fragments also hold placeholders, such as WNDDATA_NAME ("window
                // \"{0}\"") and LICENSE_EXPIRES_ON ("expires on {0}"), so they need their own
                // formatting call before they are placed into a larger message. A template with no
                // placeholders, such as "checked", comes back unchanged from string.Format,
                // because the library ignores extra arguments. Only missing arguments throw.
                get
                {
                    // The returned template may hold placeholders, for example "Column \"{0}\" was
                    // moved to position {1}.", which needs two arguments. It may also be a plain
                    // fragment such as "checked", or string.Empty for DUMMY, so callers should not
                    // assume it is non-empty.
                    return _text;
                }
            }

            /// <summary>
            /// Contains the severity of the message.
            /// </summary>
            public LogMessageSeverity Severity
            {
                // Severity ranks entries as Undefined, Info, Warning or Error, in that enum order.
                // The enum gives no explicit values, so these are 0 through 3, and Undefined is
                // also what default(LogMessageSeverity) yields.
                get
                {
                    // Returns the severity passed to the constructor. It is never derived from the
                    // text. A line break in the template does not mean Error severity:
                    // PREVIOUS_MDB_CANNOT_CONNECT and PREVIOUS_ODBC_CANNOT_CONNECT hold
                    // Environment.NewLine but are Warning. Because the ordinals run Undefined 0,
                    // Info 1, Warning 2 and Error 3, a test such as Severity >=
                    // LogMessageSeverity.Warning matches Warning and Error entries, for example
                    // IMPORT_ERROR, and excludes Info and Undefined entries.
                    return _severity;
                }
            }
        }

        /// <summary>
        /// Specifies severity of a log message.
        /// </summary>
        public enum LogMessageSeverity
        {
            /// <summary>
            /// Severity is not defined.
            /// </summary>
            Undefined,
            /// <summary>
            /// Message with a severity that represents information.
            /// </summary>
            Info,
            /// <summary>
            /// Message with a severity that represents a warning.
            /// </summary>
            Warning,
            /// <summary>
            /// Message with a severity that represents an error.
            /// </summary>
            Error,
        }
    }
}
