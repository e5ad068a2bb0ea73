/*
 * Creates a net object of a runtime type on the given paper and returns it as T. If the created
 * object is not a T, including when it is null, an exception naming the type is thrown.
 */
using JetBrains.Annotations;

using Prisarix.Common.Guard;

using System;
using Prisarix.Utils;

namespace Prisarix.Acad.NetBuilder.VerticalStructObject
{
    [Component]
    internal sealed class VosPartsFactory : IVosPartsFactory
    {
        public T GetVerticalObject<T>([NotNull] IAcadNet net, int paperId, [NotNull] Type vsoType) where T : IAcadObject
        {
            var obj = net.ObjectFactory.CreateDo(vsoType, paperId);
            if (obj is T retNode)
            {
                return retNode;
            }

            throw new Exception(@"Vertical struct part can't be null: " + vsoType.FullName);
        }
    }
}
