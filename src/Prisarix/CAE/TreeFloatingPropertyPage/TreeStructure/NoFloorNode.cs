/*
 * Floor-level node for items whose floor is unknown. Floor is null, so rooms created under it are
 * keyed apart from numbered floors in the node factory.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using static Prisarix.CAE.Images;
using ItemComposite = Prisarix.Studio.Tree.ItemComposite;

namespace Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure;

internal sealed class NoFloorNode : ItemComposite, IFloorNode
{
    public override string Text => CaeProjectLocalizationDictionary.ЭтажНеОпределен
        .GetLocalizedString();

    public override IEnumerable<Enum> Images => [BuildingNotDifined];

    public int? Floor => null;
}
