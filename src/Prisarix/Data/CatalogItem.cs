/*
 * A folder-imaged tree node holding items in Tag; CollectChildrenTag flattens its own items and
 * those of nested CatalogItem children into ChildrenTag.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Platform;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

internal sealed class CatalogItem : ItemComposite
{
    public CatalogItem(string name)
    {
        Text = name;
    }

    public override IEnumerable<Enum> Images => new List<Enum> { Platform.Images.Folder };

    public List<UgoItemData> Tag
    {
        get;set;
    }

    public List<UgoItemData> ChildrenTag { get; } = new List<UgoItemData>();

    public void CollectChildrenTag()
    {
        // Clearing first stops repeated calls from duplicating entries; Tag must be non-null,
        // since AddRange rejects null.
        ChildrenTag.Clear();
        ChildrenTag.AddRange(Tag);
        foreach (var child in GetChildren<CatalogItem>())
        {
            child.CollectChildrenTag();
            ChildrenTag.AddRange(child.ChildrenTag);
        }
    }
}
