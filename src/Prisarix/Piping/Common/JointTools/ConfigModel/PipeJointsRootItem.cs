/*
 * Forms the root of the joint configuration tree, under which joints are filed by system, then
 * kind, then category. AddJoint routes a joint through the system item already attached to its
 * branches, while GetSystem creates or returns a system child by name. GetSelectedItem walks a
 * caption path down the tree and falls back to the root. Sort orders every level.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using JetBrains.Annotations;
using Prisarix.PipingDB;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;

namespace Prisarix.Piping.Common.JointTools.ConfigModel;

public sealed class PipeJointsRootItem : ItemComposite, IPipeJointsRootItem
{
    private readonly Dictionary<string, IPipeJointsSystemItem> _systemItems = [];

    public PipeJointsRootItem()
    {
        Text = PipingCommonLocalizationDictionary.КонфигурацияСоединений.GetLocalizedString();
    }

    public override IEnumerable<Enum> Images => new List<Enum> { PipingDB.Images.SpecIco };

    public ShowObjectsOnPlanDelegate? ShowObjects { get; set; }

    public void AddJoint(JointBranches jointBranches, IAutoOrientedObject jointObject)
    {
        ThrowIf.Argument.IsNull(jointBranches, nameof(jointBranches));
        ThrowIf.Argument.IsNull(jointObject, nameof(jointObject));

        var jointKindItem = jointBranches.PipeJointsSystemItem.GetKindItem(jointBranches, jointObject);
        // An object with a null or empty category is filed under a localized fallback category
        // name.
        var uiCategory = string.IsNullOrEmpty(jointObject.Category)
            ? PlatformLocalizationDictionary.Справочник.GetLocalizedString()
            : jointObject.Category;
        jointKindItem.GetCategoryItem(uiCategory).AddJoint(jointBranches, jointObject);
    }

    public IPipeJointsSystemItem GetSystem(string systemName)
    {
        ThrowIf.Argument.IsNull(systemName, nameof(systemName));

        return _systemItems.GetOrAdd(systemName, () =>
            {
                var item = new PipeJointsSystemItem(systemName);
                Children.Add(item);
                return item;
            }) ?? throw new NullReferenceException();

    }

    public IItem GetSelectedItem(string[] path, int pathIndex)
    {
        try
        {
            foreach (var jointItem in GetChildren<PipeJointsSystemItem>())
            {
                if (path[pathIndex].Equals(jointItem.Text))
                {
                    // When a system matches but cannot resolve the rest of the path, the root is
                    // returned instead of null.
                    return jointItem.GetSelectedItem(path, pathIndex + 1) ?? this;
                }

            }
        }
        catch
        {
        }

        // Reached when no system caption matches, or when the path index runs past the end and the
        // resulting exception is swallowed.
        return this;
    }

    public void Sort()
    {
        var jointItems = GetChildren<PipeJointsSystemItem>();
        foreach (var jointItem in jointItems)
        {
            jointItem.Sort();
            // Every system child is removed, the gathered list is sorted by the water system order
            // and the systems are appended back in that order.
            Children.Remove(jointItem);
        }
        jointItems.Sort(new PipeJointsSystemItemComparer());
        foreach (var jointItem in jointItems)
        {
            Children.Add(jointItem);
        }
    }
}
