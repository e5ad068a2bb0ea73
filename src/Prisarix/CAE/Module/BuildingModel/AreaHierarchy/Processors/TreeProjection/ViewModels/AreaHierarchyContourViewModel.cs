/*
 * Tree item for one physical contour. It shows the contour itself in the property view and takes
 * its text from a supplied provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Common.Guard;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;

internal sealed class AreaHierarchyContourViewModel : ItemComposite, IFaces.IBuildingPropertyViewItem,
                                                      TerritoryServices.ViewModels.IBimAreaContourViewModel
{
    private readonly Func<string> _textProvider;

    public AreaHierarchyContourViewModel(IAcadContour contour, Func<string> textProvider)
    {
        ThrowIf.Argument.IsNull(contour);
        ThrowIf.Argument.IsNull(textProvider);

        AreaContour = contour;
        _textProvider = textProvider;

        // The contour is cast to INotifyPropertyChanged, and any property change then calls
        // OnTextChanged so the tree can read Text again. The cast throws if the contour does not
        // implement the interface.
        PropertyItems = new object[] { contour };

        ((INotifyPropertyChanged)contour).PropertyChanged += (_, _) => OnTextChanged();
    }

    public override IEnumerable<Enum> Images { get; } = new Enum[] { Prisarix.CAE.Images.AreaHierarchyContour };
    /// <summary>
    /// Evaluated on every read and never cached.
    /// </summary>
    public override string Text => _textProvider();
    public IEnumerable<object> PropertyItems { get; }
    public IAcadContour AreaContour { get; }
}
