/*
 * Builds the kind level of the joint configuration tree. Each kind item takes its order, image and
 * caption from the joint branches and keeps one category child per category name. Path lookups go
 * down to the category whose caption matches, and the comparer orders kind items by their order
 * index.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Objects;
using Prisarix.Extensions;
using Prisarix.Studio.Tree;
using JetBrains.Annotations;
using Prisarix.PipingDB;

namespace Prisarix.Piping.Common.JointTools.ConfigModel;

public sealed class PipeJointKindItem : ItemComposite, IPipeJointKindItem
{
    public int OrderIndex { get; }

    private readonly Dictionary<string, IPipeJointCategoryItem> _categoryItems = [];

    private IEnumerable<Enum> _images = new List<Enum>();
    public override IEnumerable<Enum> Images => _images;

    public PipeJointKindItem(JointBranches jointBranches, IAutoOrientedObject jointObject)
    {
        OrderIndex = jointBranches.GetKindOrderIndex(jointObject);
        SetImages(jointBranches.GetKindImage(jointObject));
        Text = jointBranches.GetKindName(jointObject);
    }

    private void SetImages(Enum image)
    {
        _images = new List<Enum>{image};
    }

    [NotNull]
    public IPipeJointCategoryItem GetCategoryItem(string categoryName)
    {
        // The factory also appends the new category to Children, so the name map and the visible
        // children stay in step.
        return _categoryItems.GetOrAdd(categoryName, 
            () =>
            {
                var item = new PipeJointCategoryItem(categoryName);
                Children.Add(item);
                return item;
            }) ?? throw new NullReferenceException();
    }

    public IItem? GetSelectedItem(string[] path, int pathIndex)
    {
        // Indexing throws when pathIndex runs past the end of path. The catch turns that, or any
        // failure further down, into a null result.
        try
        {
            foreach (var jointItem in GetChildren<PipeJointCategoryItem>())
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

        return null;
    }

    public void Sort()
    {
        foreach (var jointItem in GetChildren<PipeJointCategoryItem>())
        {
            jointItem.Sort();
        }
    }
}

public sealed class PipeJointKindItemComparer : IComparer<PipeJointKindItem?>
{
    public int Compare(PipeJointKindItem? x, PipeJointKindItem? y)
    {
        if (x is null || y is null)
        {
            return 0;
        }

        // Sorts ascending by order index, e.g. 2 and 5 give -3, so x comes first. A null item
        // compares equal to anything.
        return x.OrderIndex - y.OrderIndex;
    }
}
