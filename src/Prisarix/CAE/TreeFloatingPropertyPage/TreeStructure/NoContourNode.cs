/*
 * Tree node that groups items carrying no building, floor or room contour. Its caption is a
 * localized string and it shows the BuildingNotDifined image.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using static Prisarix.CAE.Images;
using ItemComposite = Prisarix.Studio.Tree.ItemComposite;

namespace Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure;

internal sealed class NoContourNode : ItemComposite
{
    public override string Text => CaeProjectLocalizationDictionary.НеЗадано
        .GetLocalizedString();

    public override IEnumerable<Enum> Images => [BuildingNotDifined];
}
