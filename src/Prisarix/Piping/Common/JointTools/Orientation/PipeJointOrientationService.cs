/*
 * Applies each owner's rotation matrix to the auto-oriented joint objects of a joint item. It then
 * assigns gap indices to the owner's branches by matching them to the database joint's rotated
 * branch axes. Nodes needing a redraw are gathered in one set during both steps, so a node shared
 * by several owners is redrawn only once, at the end. The count returned is the number of objects
 * actually reoriented.
 */
namespace Prisarix.Piping.Common.JointTools.Orientation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Acad;
    using Acad.Objects;

    using ConfigModel;

    using Extensions;

    using Kit.Reflection;
    using PipingDB.Fittings.Joints;

    using Utils;
    using Utils.Point3d;

    /// <summary>
    ///     Обеспечивает ориентацию раскладываемых элементов.
    /// </summary>
    [Component]
    public sealed class PipeJointOrientationService : IPipeJointOrientationService
    {
        /// <inheritdoc />
        public int DoOrientation(IPipeJointBaseItem jointItem)
        {
            Guard.ThrowIf.Argument.IsNull(jointItem, nameof(jointItem));

            var objectsToUpdateView = new HashSet<IAcadNode>();
            var result = 0;
            foreach (var owner in jointItem.JointOwners)
            {
                // Gaps are installed even for owners whose object was not reoriented.
                if (DoOrientation(owner, objectsToUpdateView))
                {
                    result++;
                }

                InstallGaps(owner, jointItem, objectsToUpdateView);
            }

            // The redraw is deferred until every owner has been processed.
            foreach (var view in objectsToUpdateView)
            {
                view?.UpdateView(false);
            }

            return result;
        }

        private static bool DoOrientation(
            JointInsertionMatrix owner,
            ISet<IAcadNode> objectsToUpdateView)
        {
            var jointObject = owner.JointObject;
            // Objects that are not auto-oriented keep their orientation and are not counted.
            if (!jointObject.IsAutoOriented)
            {
                return false;
            }

            // The orientation is replaced by the owner's precomputed rotation matrix.
            jointObject.SetOrientation(owner.RotationMatrix);
            jointObject.Modify();
            if (jointObject.MainAcadNodeOwner != null)
            {
                objectsToUpdateView.Add(jointObject.MainAcadNodeOwner);
            }

            return true;
        }

        private void InstallGaps(
            JointInsertionMatrix owner,
            IPipeJointBaseItem jointItem,
            ISet<IAcadNode> objectsToUpdateView)
        {
            // Without a database joint there are no branch axes, so no gaps are assigned.
            if (jointItem.DbJoint == null)
            {
                return;
            }

            var dbPipeBranches = jointItem.DbJoint.Branches.GetChildren<DbPipeBranch>();
            // The database branch axes are rotated into model space and each is matched to the
            // nearest real branch. A branch's gap index is its position in the resulting list.
            var directions = RotateDirections(dbPipeBranches, owner.RotationMatrix);
            var indices = GetBranchIndices(directions, owner.Branches.Branches);
            for (var gapIndex = 0; gapIndex < indices.Count; gapIndex++)
            {
                // Example: for a two-branch database joint the list is the branch nearest rotated
                // -X first, then the other one, so those branches get gaps 0 and 1.
                var branch = owner.Branches.Branches[indices[gapIndex]];
                jointItem.SetGapToBranch(branch, gapIndex);
                var segmentOwner = branch.Segment.MainAcadNodeOwner;
                if (segmentOwner != null)
                {
                    objectsToUpdateView.Add(segmentOwner);
                }
            }
        }

        private IReadOnlyList<int> GetBranchIndices(
            IReadOnlyList<Point3d> directions,
            IReadOnlyList<IPipeBranch> branches)
        {
            var indices = new List<int>();
            foreach (var direction in directions)
            {
                // The nearest branch is chosen by the smallest angle to the rotated axis.
                var branch = branches.MinBy(b => b.Direction.AngleTo(direction));
                var index = IndexOf(branches, branch);
                indices.Add(index);
            }

            // достраиваем индексы, если не все.
            for (var i = 0; i < branches.Count; i++)
            {
                if (!indices.Contains(i))
                {
                    indices.Add(i);
                }
            }

            return indices;
        }

        /// <summary>
        /// The local -X axis comes first. Joints with 3 or 4 database branches also add +X. For any
        /// other count the list is empty, and GetBranchIndices then appends every branch in its own
        /// order.
        /// </summary>
        private IReadOnlyList<Point3d> RotateDirections(
            IReadOnlyCollection<DbPipeBranch> dbPipeBranches,
            Matrix3d rotationMatrix)
        {
            var result = new List<Point3d>();
            switch (dbPipeBranches.Count)
            {
                case 2:
                    result.Add((new Point3d(-1, 0, 0) * rotationMatrix).Normalize());
                    break;
                case 3:
                case 4:
                    result.Add((new Point3d(-1, 0, 0) * rotationMatrix).Normalize());
                    result.Add((new Point3d(1, 0, 0) * rotationMatrix).Normalize());
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns the first position whose Equals matches the item, or -1 when none does.
        /// </summary>
        private int IndexOf(IReadOnlyList<IPipeBranch> list, IPipeBranch item)
        {
            for (var i = 0; i < list.Count; i++)
            {
                if (list[i].Equals(item))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
