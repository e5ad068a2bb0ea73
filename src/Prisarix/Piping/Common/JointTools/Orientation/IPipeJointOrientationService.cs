/*
 * Orients the elements of one joint item, marked NotNull, and returns an integer.
 */
using Prisarix.Piping.Common.JointTools.ConfigModel;
using System.Diagnostics.CodeAnalysis;

namespace Prisarix.Piping.Common.JointTools.Orientation
{
    public interface IPipeJointOrientationService
    {
        int DoOrientation([NotNull]IPipeJointBaseItem jointItem);
    }
}
