/*
 * WPF window that displays projection images, with the given view model as its data context.
 */
using System.Windows;

namespace Prisarix.Graphic.Db.ProjectionTest
{
    /// <summary>
    /// Interaction logic for ProjectionWindow.xaml
    /// </summary>
    public partial class ProjectionWindow : Window
    {
        public ProjectionWindow(ProjectionWindowViewModel viewModel)
        {
            InitializeComponent();

            DataContext = viewModel;
            // The window sizes itself to its content, so its size follows the images shown.
            SizeToContent = SizeToContent.WidthAndHeight;
        }
    }
}
