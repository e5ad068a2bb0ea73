/*
 * Code-behind for the net errors window: it builds the view model, uses it as the binding source,
 * and hides the window while the plan view is shown.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prisarix.Acad.Net
{
	/// <summary>
	/// Interaction logic for AcadNetErrorsWindow.xaml
	/// </summary>
	public sealed partial class AcadNetErrorsWindow : Window
	{
		public AcadNetErrorsWindow()
		{
			InitializeComponent();
		}

		public AcadNetErrorsWindow(IAcadNet net, ICadShowOnPlanService cadShowOnPlanService, IRepairNetComponent repairNetComponent)
		{ 
			// DataContext is assigned before InitializeComponent, so bindings find the model as
			// soon as the XAML loads.
			DataContext = Model = new AcadNetErrorsWindowViewModel(net, cadShowOnPlanService, repairNetComponent);
			InitializeComponent();
		}

		private AcadNetErrorsWindowViewModel Model { get; }

		private void ShowOnPlanBtnClick(object sender, RoutedEventArgs routedEventArgs)
		{
			// The window is hidden so the plan stays visible while objects are highlighted, then
			// reopened modally.
			Hide();
			Model.ShowOnPlanCurrent();
			ShowDialog();
		}

		private void ShowAllOnPlanBtnClick(object sender, RoutedEventArgs e)
		{
			Hide();
			Model.ShowAllOnPlan();
			ShowDialog();
		}

		private void RapairAllClick(object sender, RoutedEventArgs e)
		{
			Model.RepairAll();
			Close();
		}
	}
}
