/*
 * Dialog code-behind for picking a building, and optionally floors, from a given set. The main
 * constructor hands the buildings and a transformation storage service to a view model.
 * SelectedBuilding and SelectedFloors read straight through to that view model. The OK button
 * closes the dialog with a true result, closing the drop-down refreshes the view model's text, and
 * the matrix button asks the view model to select a matrix.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;

namespace Prisarix.CAE.GUI;

using BuildingModel = Prisarix.CAE.Module.BuildingModel.BuildingModel;

public partial class BuildingSelectionForm
{
	public BuildingSelectionForm(IEnumerable<BuildingModel> buildings,
								 IBuildingTransformationStorageService buildingTransformationStorage,
								 bool isFloorSelectionEnabled =true)
	{
		Guard.ThrowIf.Argument.IsNull(buildings, nameof(buildings));
		Guard.ThrowIf.Argument.IsNull(buildingTransformationStorage, nameof(buildingTransformationStorage));
		BuildingSelectionViewModel = new BuildingSelectionViewModel(buildings,buildingTransformationStorage);
		IsFloorSelectionEnabled =isFloorSelectionEnabled;
		InitializeComponent();
		// UpdateText runs only after both the view model and the XAML components exist.
		BuildingSelectionViewModel.UpdateText();
	}

	/// <summary>
	/// This constructor leaves BuildingSelectionViewModel null, so SelectedBuilding, SelectedFloors
	/// and the handlers throw NullReferenceException unless the property is assigned first.
	/// </summary>
	public BuildingSelectionForm()
	{
		InitializeComponent();
	}

	public BuildingSelectionViewModel BuildingSelectionViewModel { get; set; }

	public IBuildingModelBuilding? SelectedBuilding => BuildingSelectionViewModel.SelectedBuilding;

	public bool IsFloorSelectionEnabled { get; set; }

	public IEnumerable<IBuildingModelFloorWrapper> SelectedFloors => BuildingSelectionViewModel.SelectedFloors;

	private void _okBtn_OnClick(object sender, RoutedEventArgs e)
	{
		// A caller that opened the form with ShowDialog gets true back.
		DialogResult = true;
		Close();
	}

	private void OnDropDownClosed(object? sender, EventArgs e)
	{
		BuildingSelectionViewModel.UpdateText();
	}

	private void _okMatrixSelect(object sender, RoutedEventArgs e)
	{
		BuildingSelectionViewModel.SelectMatrix();
	}
}
