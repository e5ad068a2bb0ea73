/*
 * Forms the system level of the joint configuration tree. Each system item holds one kind child
 * per kind name and passes path lookups and sorting down to those kinds. The comparer orders
 * system items by their position in the water system names from IWaterSystemService and places
 * unknown names last.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Acad.Objects;
using Prisarix.Platform;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.PipingDB;
using Prisarix.Piping.Common.Ifaces;

namespace Prisarix.Piping.Common.JointTools.ConfigModel;

public sealed class PipeJointsSystemItem : ItemComposite, IPipeJointsSystemItem
{
    private readonly Dictionary<string, PipeJointKindItem> _categoryItems = [];

    public PipeJointsSystemItem(string systemName)
    {
        ThrowIf.Argument.IsNull(systemName, nameof(systemName));

        Text = systemName;
    }

    public override IEnumerable<Enum> Images => new List<Enum> { PipingDB.Images.SpecIco };

    [NotNull]
    public IPipeJointKindItem GetKindItem(JointBranches jointBranches, IAutoOrientedObject jointObject)
    {
        // The key is GetKindName, which PipeJointKindItem also uses as its Text. The caption
        // matched in GetSelectedItem is therefore the same string the item was filed under.
        return _categoryItems.GetOrAdd(jointBranches.GetKindName(jointObject),
            () =>
            {
                var item = new PipeJointKindItem(jointBranches, jointObject);
                Children.Add(item);
                return item;
            }) ?? throw new NullReferenceException();
    }

    public IItem? GetSelectedItem(string[] path, int pathIndex)
    {
        try
        {
            foreach (var jointItem in GetChildren<PipeJointKindItem>())
            {
                if (path[pathIndex].Equals(jointItem.Text))
                {
                    return jointItem.GetSelectedItem(path, pathIndex + 1);
                }

            }
        }
        catch
        {
        }

        // Null means no kind caption matched or the path ran out; the root turns this into itself.
        return null;
    }

    public void Sort()
    {
        var jointItems = GetChildren<PipeJointKindItem>();
        foreach (var jointItem in jointItems)
        {
            jointItem.Sort();
            Children.Remove(jointItem);
        }
        jointItems.Sort(new PipeJointKindItemComparer());
        foreach (var jointItem in jointItems)
        {
            Children.Add(jointItem);
        }

    }
}

public sealed class PipeJointsSystemItemComparer : IComparer<PipeJointsSystemItem?>
{
    private readonly Dictionary<string, int> _dictionary = [];
    public PipeJointsSystemItemComparer()
    {
        var waterSystemNames = CwPlatform.ResolveNotNull<IWaterSystemService>().GetWaterSystemNames();
        for (int i = 0; i < waterSystemNames.Count; i++)
        {
            var name = waterSystemNames[i];
            // A name listed twice keeps its later index.
            _dictionary[name] = i;
        }
    }

    public int Compare(PipeJointsSystemItem? x, PipeJointsSystemItem? y)
    {
        // An item without a name compares equal to every item.
        if (x is not { Name: not null } || y is not {Name: not null})
        {
            return 0;
        }

        // A system name missing from the project list is placed after all listed names.
        var xIndex = _dictionary.TryGetValue(x.Name, out var xi) ? xi : _dictionary.Count;
        var yIndex = _dictionary.TryGetValue(y.Name, out var yi) ? yi : _dictionary.Count;
        // E.g. with names [A, B, C], unlisted items get index 3, so C against an unlisted item
        // gives -1, and two unlisted items compare equal.
        return xIndex - yIndex;
    }
}
