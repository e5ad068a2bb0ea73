/*
 * Backs a notification that shows a project version and a program version and lets the user
 * continue, copy the original or cancel. Each command only records the choice in Result for the
 * caller to read.
 */
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Commands;
using Prisarix.Studio.Core.Localization;
using System.Windows.Input;

namespace Prisarix.Studio.Core.Solution.ViewModels
{
    public sealed class ProjectVersionUpgradeNotificationViewModel
    {
        public ProjectVersionUpgradeNotificationViewModel()
            : this(string.Empty, string.Empty)
        { }

        public ProjectVersionUpgradeNotificationViewModel(string projectVersion, string programVersion)
        {
            ContinueCommand = new ActionCommand(_ => Result = NewVersionNotificationResult.Continue);
            CopyOriginalCommand = new ActionCommand(_ => Result = NewVersionNotificationResult.CopyOriginal);
            CancelCommand = new ActionCommand(_ => Result = NewVersionNotificationResult.Cancel);
            // The project version is placed as format argument 0 and the program version as
            // argument 1 of the localized text.
            NotificationMessage = string.Format(StudioCoreLocalizationDictionary.NewVersionNotificationMessage.GetLocalizedString(), projectVersion, programVersion);
        }

        public string NotificationMessage { get; }

        public System.Windows.Input.ICommand ContinueCommand { get; }

        public System.Windows.Input.ICommand CopyOriginalCommand { get; }

        public System.Windows.Input.ICommand CancelCommand { get; }

        /// <summary>
        /// Holds the enum's default value until one of the commands runs.
        /// </summary>
        public NewVersionNotificationResult Result { get; private set; }
    }
}
