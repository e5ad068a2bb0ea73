/*
 * Read-only property provider that locks a property exactly while the marking provider reports
 * IsDoMarking as true. The state is read from the provider on every access, so the lock follows
 * changes to it without being cached.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.EtModel;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.NetTools.GroupNet.PropertyReadOnly
{
    public class PropertyReadOnly
    {
        public sealed class IsDoAutomaticMarking : IReadOnlyPropertyProvider
        {
            private readonly BrineRiaDoMarkingProvider _markingProvider;

            public IsDoAutomaticMarking(BrineRiaDoMarkingProvider markingProvider)
            {
                _markingProvider = markingProvider;
            }

            public bool ReadOnly
            {
                get
                {
                    return _markingProvider.IsDoMarking;
                }
            }
        }
    }
}
