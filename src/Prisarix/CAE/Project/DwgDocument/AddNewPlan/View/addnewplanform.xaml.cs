/*
 * Code-behind for the add-plan window, which binds the window to its view model, forwards the
 * template button to the view model and closes the window when the create button is clicked.
 */
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.ViewModel;

using System;
using System.Windows;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.View;

/// <summary>
/// Логика взаимодействия для AddNewPlanForm.xaml
/// </summary>
internal sealed partial class AddNewPlanForm
{
    private readonly AddNewPlanViewModel _viewModel;

    /// <summary>
    /// This only builds the XAML components; the view-model constructor chains to it first.
    /// </summary>
    public AddNewPlanForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Создает новый экземпляр класса AddNewPlanForm
    /// </summary>
    /// <exception cref="ArgumentNullException">Данные окна не заданы</exception>
    public AddNewPlanForm(
        AddNewPlanViewModel viewModel)
        : this()
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);

        // Setting the DataContext lets the XAML bindings resolve against the view model's
        // properties.
        DataContext = viewModel;
        _viewModel = viewModel;
    }

    private void CreatePlanButton_OnClick(object sender, RoutedEventArgs e)
    {
        // Closing the window is the only action this click takes in this class.
        Close();
    }

    private void SelectTemplate_OnClick(object sender, RoutedEventArgs e)
    {
        // The view model runs the template selector and stores its result in PlanTemplate.
        _viewModel.SelectTemplate();
    }

}
