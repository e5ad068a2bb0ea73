/*
 * Base class for the joint descriptions. It keeps the ordered branch list and the joint system
 * item, and at construction builds a lookup from each pipe to the branches that use it. Subclasses
 * supply naming, labelling, rotation matching and item creation. IsEqualByGroupedBranches compares
 * two joints only by how many branches each pipe contributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Objects;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.JointTools.ConfigModel
{
    /// <summary>
    /// Траектории соединения.
    /// </summary>
    public abstract class JointBranches
    {
        /// <inheritdoc />
        protected JointBranches(IReadOnlyList<IPipeBranch> branches, IPipeJointsSystemItem pipeJointsSystemItem)
        {
            Guard.ThrowIf.Argument.IsNull(pipeJointsSystemItem, nameof(pipeJointsSystemItem));
            Guard.ThrowIf.Argument.IsNull(branches, nameof(branches));
            Branches = branches;
            PipeJointsSystemItem = pipeJointsSystemItem;
            // Grouping relies on the pipes' equality. For example, branches on pipes A, A and B
            // give {A: [b0, b1], B: [b2]}. The dictionary is built once from the list passed in.
            GroupedBranches = branches.GroupBy(b => b.Pipe)
                .ToDictionary(g => g.Key, g => (IReadOnlyList<IPipeBranch>)g.ToList());
        }

        /// <inheritdoc />
        public abstract string GetKindName(IAutoOrientedObject jointObject);

        /// <inheritdoc />
        public abstract Enum GetKindImage(IAutoOrientedObject jointObject);

        /// <inheritdoc />
        public abstract int GetKindOrderIndex(IAutoOrientedObject jointObject);

        /// <summary>
        /// Описание параметров труб на соединении.
        /// </summary>
        public abstract string PipesDescription { get; }

        /// <inheritdoc />
        public IReadOnlyList<IPipeBranch> Branches { get; }

        /// <inheritdoc />
        public IReadOnlyDictionary<IDbPipe, IReadOnlyList<IPipeBranch>> GroupedBranches { get; }

        /// <inheritdoc />
        public IPipeJointsSystemItem PipeJointsSystemItem { get; }

        /// <inheritdoc />
        public abstract bool TryGetRotationMatrix(JointBranches jointBranches, out Utils.Point3d.Matrix3d rotationMatrix);

        /// <inheritdoc />
        public abstract IPipeJointBaseItem CreateJointItem(bool isAutoOriented);

        /// <summary>
        /// Признак, что все проходы по одной трубе.
        /// </summary>
        protected bool IsSamePipe
        {
            // Reads Branches[0], so it needs at least one branch; every subclass constructor shown
            // requires one or more.
            get
            {
                var firstPipe = Branches[0].Pipe;
                return Branches.All(x => x.Pipe == firstPipe);
            }
        }

        /// <inheritdoc />
        public bool IsEqualByGroupedBranches(JointBranches jointBranches)
        {
            Guard.ThrowIf.Argument.IsNull(jointBranches, nameof(jointBranches));
            // A different number of distinct pipes rules out a match immediately.
            if (GroupedBranches.Count != jointBranches.GroupedBranches.Count)
            {
                return false;
            }

            foreach (var groupedBranch in GroupedBranches)
            {
                Guard.ThrowIf.Variable.IsNull(groupedBranch.Key, nameof(groupedBranch.Key));
                Guard.ThrowIf.Variable.IsNull(groupedBranch.Value, nameof(groupedBranch.Value));
                // Each pipe must also appear in the other joint with the same number of branches.
                // For example, {A:2, B:1} against {A:1, B:2} fails on A. Directions and branch
                // order are not compared.
                if (!jointBranches.GroupedBranches.TryGetValue(groupedBranch.Key, out var branches))
                {
                    return false;
                }

                Guard.ThrowIf.Variable.IsNull(branches, nameof(branches));
                if (groupedBranch.Value.Count != branches.Count)
                {
                    return false;
                }
            }

            // Equal pipe counts plus every key found in the other joint mean both hold the same
            // pipes with the same branch counts.
            return true;
        }
    }
}
