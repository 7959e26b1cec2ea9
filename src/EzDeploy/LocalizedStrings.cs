/*
 * Fixed English status texts; as consts they are compiled into their callers, which must be
 * rebuilt to see a change.
 */
namespace EzDeploy
{
    /// <summary>
    /// The texts that ListedXaps puts into its StatusMessage.
    /// </summary>
    public static class LocalizedStrings
    {
        public const string str_updating = "Updating";
        public const string str_updated = "Updated";
        public const string str_installing = "Installing";
        public const string str_installed = "Installed";
        public const string str_notinstalled = "Not installed";
        public const string str_Error = "Error";
        public const string str_cause = "Cause";
        public const string str_usingapp = "is using the application";
        /// <summary>
        /// The tests expect this after the exception's message and a space when the device folder
        /// is absent.
        /// </summary>
        public const string str_notconnect = "Connect the phone and try again";
        public const string str_uninstalling = "Uninstalling";
        public const string str_uninstalled = "Uninstalled";
        public const string str_notuninstalled = "Not uninstalled";
        /// <summary>
        /// The tests expect this as the cause, after two spaces, when an absent package is
        /// uninstalled.
        /// </summary>
        public const string str_appnotinstalled = "The application is not installed";
        public const string str_operationstopped = "Operation stopped";
    }
}
