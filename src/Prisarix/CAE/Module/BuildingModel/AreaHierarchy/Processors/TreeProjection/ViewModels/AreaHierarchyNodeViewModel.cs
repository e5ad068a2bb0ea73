/*
 * Common base for node tree items. It stores the node, a fixed text and one image, and by default
 * offers an id and names properties object to the property view. Subclasses compute these values
 * in their base-constructor call and may replace PropertyItems, as the single-contour territory
 * and zone items do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.Common.Guard;
using Prisarix.Studio.Tree;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;

internal abstract class AreaHierarchyNodeViewModel : ItemComposite, IExpandByDefault,
                                                     IFaces.IBuildingPropertyViewItem
{
    private readonly string _text;

    protected AreaHierarchyNodeViewModel(AreaHierarchyNode node,
                                         string text,
                                         Enum image,
                                         string id,
                                         string name)
    {
        ThrowIf.Argument.IsNull(name);
        ThrowIf.Argument.IsNull(id);
        ThrowIf.Argument.IsNull(image);
        ThrowIf.Argument.IsNull(node);
        ThrowIf.Argument.IsNull(text);

        Node = node;
        _text = text;
        Images = new[] { image };
        PropertyItems = new object[] { new AreaHierarchyNodeProperties(id, name) };
    }

    public AreaHierarchyNode Node { get; }
    public override string Text => _text;
    public override IEnumerable<Enum> Images { get; }
    public IEnumerable<object> PropertyItems { get; protected set; }

    protected static string GetNamesList(IEnumerable<IBimAreaContour> contours)
    {
        ThrowIf.Argument.IsNull(contours);

        // Blank names are dropped and duplicates are kept once. Contours named A, blank, B and A
        // give "A / B", and contours with no usable names give an empty string.
        var names = contours.Select(contour => contour.Name).Where(name => !string.IsNullOrWhiteSpace(name)).Distinct().ToList();

        return string.Join(" / ", names);
    }
}
