/*
 * Binds the joint object of each owner of a joint item to the item's database joint. An object is
 * saved and its owning node redrawn only when BindToDb reports success. The return value counts
 * owners visited, not successful binds.
 */
namespace Prisarix.Piping.Common.JointTools.Orientation
{
    using Acad;

    using ConfigModel;

    using Kit.Reflection;

    using Utils;

    /// <summary>
    ///     Обеспечивает привязку раскладываемых элементов к базе.
    /// </summary>
    [Component]
    public sealed class PipeJointBindService : IPipeJointBindService
    {
        /// <inheritdoc />
        public int LinkElementsToDb(IPipeJointBaseItem jointItem)
        {
            Guard.ThrowIf.Argument.IsNull(jointItem, nameof(jointItem));

            // Without a database joint there is nothing to bind to, so 0 is returned.
            if (jointItem.DbJoint == null)
            {
                return 0;
            }

            var result = 0;
            foreach (var owner in jointItem.JointOwners)
            {
                var jointObject = owner.JointObject;
                var isBind = jointObject.BindToDb(jointItem.DbJoint);
                if (isBind)
                {
                    jointObject.SaveMe();
                    // The redraw is skipped when the object has no owning node.
                    jointObject.MainAcadNodeOwner?.UpdateView(false);
                }

                // Every owner is counted, whether or not the bind succeeded.
                result++;
            }

            return result;
        }
    }
}
