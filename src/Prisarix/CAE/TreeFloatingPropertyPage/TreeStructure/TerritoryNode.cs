/*
 * Tree node that wraps a territory contour and is captioned with the territory's name. The image
 * is reached by its full name because the class's own Territory property would be found first.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Studio.Tree;
using ItemComposite = Prisarix.Studio.Tree.ItemComposite;

namespace Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure;

internal sealed class TerritoryNode : ItemComposite
{
    public IBimTerritoryAreaContour Territory { get; }

    public override string Text => Territory.Name;

    public override IEnumerable<Enum> Images => [global::Prisarix.CAE.Images.Territory];

    public TerritoryNode(IBimTerritoryAreaContour territory)
    {
        Territory = territory;
    }
}
