/*
 * Window for the version-upgrade notification; its bindings come from the view model set as
 * DataContext, which must not be null.
 */
using System.Windows;
using Prisarix.Studio.Core.Solution.ViewModels;

namespace Prisarix.Studio.Core.Solution.Views
{
    public sealed partial class ProjectVersionUpgradeNotificationWindow : Window
    {
        public ProjectVersionUpgradeNotificationWindow(ProjectVersionUpgradeNotificationViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
