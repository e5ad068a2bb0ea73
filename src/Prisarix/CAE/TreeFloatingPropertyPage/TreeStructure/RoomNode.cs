/*
 * Tree node for one room. It holds the trimmed name it was created with and is captioned by
 * inserting that name into a localized format string.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using static Prisarix.CAE.Images;
using ItemComposite = Prisarix.Studio.Tree.ItemComposite;

namespace Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure;

internal sealed class RoomNode : ItemComposite
{
    public string Room { get; }

    public override string Text => string.Format(CaeProjectLocalizationDictionary.Помещение_0.GetLocalizedString(), Room);

    public override IEnumerable<Enum> Images => [RoomCircle];

    public RoomNode(string room)
    {
        Room = room;
    }
}
