/*
 * A cable union with an automatic marking name that can be tried and reset, the ScsCord it uses,
 * and a read-write length.
 */
namespace Prisarix.ObjectLib.WireCommon.Traces.Wire {
    using Prisarix.Common.Extensions;
    using Prisarix.SCS;
    using Prisarix.Acad;
    using Prisarix.ObjectLib.WireCommon.CaeFider;
    using Prisarix.CAE;
    using Prisarix.ObjectLib.WireCommon.Db;
    using Prisarix.Platform;
    using Prisarix.Kit.Localization;
    using Prisarix.Kit.Reflection;

    public interface ICableUnion
    {
        void ResetAutoMarkingName();
        void TryAutoMarking(string autoMarking);
        string AutoMarkingName { get; }
        ScsCord UsingCord { get; }
        double Length { get; set; }
    }
}
