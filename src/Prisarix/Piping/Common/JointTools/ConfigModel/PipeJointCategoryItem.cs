/*
 * Groups joint items under one named category node in the joint tree. AddJoint puts each joint
 * either into an existing child item with the same auto-orientation that accepts it or into a
 * newly created item. GetSelectedItem matches one segment of a text path against child texts, and
 * Sort reorders the joint children with the joint comparer.
 */
using Prisarix.Acad.Objects;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Fittings;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Prisarix.PipingDB.Fittings.Joints;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    public sealed class PipeJointCategoryItem : ItemComposite, IPipeJointCategoryItem
    {
        public PipeJointCategoryItem(string categoryName)
        {
            // The category name becomes the node text, so a null name is rejected.
            Guard.ThrowIf.Argument.IsNull(categoryName, nameof(categoryName));

            Text = categoryName;
        }

        public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.PipingDB.Images.FittingCategory };

        public void AddJoint(JointBranches jointBranches, Prisarix.Acad.Objects.IAutoOrientedObject jointObject)
        {
            Guard.ThrowIf.Argument.IsNull(jointObject, nameof(jointObject));
            Guard.ThrowIf.Argument.IsNull(jointBranches, nameof(jointBranches));

            // Only children with the same auto-orientation are tried. FirstOrDefault stops at the
            // first TryAdd that succeeds, so the joint joins at most one existing item.
            var jointItem = Children
                .OfType<IPipeJointBaseItem>()
                .Where(x => x.IsAutoOriented == jointObject.IsAutoOriented)
                .FirstOrDefault(x => x.TryAdd(jointBranches, jointObject));

            if (jointItem != null)
                return;

            // When the branches cannot create an item, the joint is left out of the tree.
            jointItem = jointBranches.CreateJointItem(jointObject.IsAutoOriented);
            if (jointItem != null)
            {
                jointItem.TryAdd(jointBranches, jointObject);
                Children.Add(jointItem);
            }
        }

        public IItem GetSelectedItem(string[] path, int pathIndex)
        {
            try
            {
                foreach (var itemObject in GetChildren<IPipeJointBaseItem>())
                {
                    // String.Equals(string) compares ordinally and with case, so the path segment
                    // must match the item text exactly.
                    if (path[pathIndex].Equals(itemObject.Text))
                    {
                        return itemObject;
                    }
                }
            }
            catch { }
            return null;
        }

        public void Sort()
        {
            // Joint children are removed and then re-added in comparer order, so they end up after
            // any other children.
            var joints = GetChildren<IPipeJointBaseItem>();
            foreach (var item in joints)
                Children.Remove(item);

            joints.Sort(new PipeJointBaseItemComparer<IPipeJointBaseItem>());
            foreach (var item in joints)
                Children.Add(item);
        }
    }
}
