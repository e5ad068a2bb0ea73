/*
 * Allows a connection between any two systems, except when the object's complex owner is a twin
 * riser; in that case the vertical and horizontal system ids must be equal.
 */
using Prisarix.Acad;

namespace Prisarix.Piping.Common.Pipes
{
    internal static class TbStandPipeConnectionResolver
    {
        public static bool IsAllowedConnection(IComplexOwnerProvider complexOwnerProvider, int verticalTraceSystemId, int horizontalTraceSystemId)
        {
            if (complexOwnerProvider.ComplexOwner is ITwinStandPipe)
            {
                return verticalTraceSystemId == horizontalTraceSystemId;
            }

            return true;
        }
    }
}
