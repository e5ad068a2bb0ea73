/*
 * Code-behind for a drop-down control that lets the user pick boards from the building and floor
 * tree held by SelectionViewModel. SetShells loads the buildings of the given net, sorted by
 * index, and hands them to the view model together with the shells. Closing the drop-down
 * refreshes the text and sends the unselected board ids to INotSelectedBoardSettingService.
 * SelectedItemChanged fires only when the view model reports that its text changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.Piping.Common.Module;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

/// <summary>
/// Логика взаимодействия для SelectionControl.xaml
/// </summary>
public partial class SelectionControl
{
    public IAcadNet AcadNet;

    public SelectionControl()
    {
        // The view model is created before InitializeComponent, so it already exists when the XAML
        // is loaded.
        SelectionViewModel = new SelectionViewModel();
        InitializeComponent();
    }

    public void SetPopupHeight(int maxHeight) => _popup.MaxHeight = maxHeight;



    public void SetShells(IAcadNet acadNe, IReadOnlyList<EtNode> shells)
    {
        AcadNet = acadNe;

        // Buildings are ordered by BuildingIndex before they are passed to the view model.
        var buildings = CwPlatform.ResolveNotNull<IBuildingModelService>().CreateBuildings(AcadNet).OrderBy(b => b.BuildingIndex).ToList();
        SelectionViewModel.SetShells(buildings, shells);
        UpdateText(EventArgs.Empty);
    }

    public IReadOnlyList<ElBoardSelectionModel> SelectedElBoards => SelectionViewModel.SelectedElBoards;

    public IReadOnlyList<GlobalId> NotSelectedBoardIds => SelectionViewModel.NotSelectedBoardIds;

    public void SetSelectedBoard(IReadOnlyList<GlobalId> notSelectedBoardNames)
    {
        SelectionViewModel.SetSelectedBoard(notSelectedBoardNames);
        UpdateText(EventArgs.Empty);
    }

    public bool IsAllSelectedFloors => SelectionViewModel.IsAllSelectedFloors;

    public SelectionViewModel SelectionViewModel { get; set; }

    public event EventHandler SelectedItemChanged;

    public void InvokeSelectedItemChanged(EventArgs e)
    {
        SelectedItemChanged?.Invoke(this, e);
    }

    /// <summary>
    /// After the text is updated, the unselected ids go to the service, which forwards them to
    /// every registered tab.
    /// </summary>
    private void OnDropDownClosed([NotNull] object sender, System.EventArgs e)
    {
        UpdateText(e);

        CwPlatform.ResolveNotNull<INotSelectedBoardSettingService>().Update(NotSelectedBoardIds);
    }

    /// <summary>
    /// The view model's UpdateText returns whether the text changed, and the event is raised only
    /// in that case.
    /// </summary>
    private void UpdateText(EventArgs e)
    {
        if (SelectionViewModel.UpdateText())
            InvokeSelectedItemChanged(e);
    }
}
