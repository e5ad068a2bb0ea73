/*
 * Creates a choke of the given type through the net's object factory on the given paper id; a null
 * net is rejected by the guard before anything is created.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.Module
{
    [Component]
    public sealed class ChokeCreator : IChokeCreator
    {
        public Choke CreateChoke(ChokeType chokeType, [CanBeNull] IAcadNet net, int paperId)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            var choke = net.ObjectFactory.CreateDo<Choke>(paperId);
            choke.ChokeType = chokeType;
            return choke;
        }
    }
}
