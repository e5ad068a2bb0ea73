/*
 * Abstract base for consumer objects built on vertical cable objects. Subclasses report their data
 * through GetConsumerData. Static helpers add consumers to lists without duplicates and pass
 * nominal current calculation to a settable shared calculator.
 */
namespace Prisarix.CAE {
    using Prisarix.Acad;
    using Prisarix.Electrica;
    using Prisarix.ObjectLib.WireCommon.Db.DbFider;
    using Prisarix.Platform;
    using Prisarix.Reflection;
    using Prisarix.SCS;
    using Prisarix.Utils;
    using System;
    using System.Collections.Generic;
    using IContainer = Prisarix.Platform.Platform.IContainer;

    public abstract class CaeConsumer : ScsVerticalCableObject {
        public const int Version = 12;

        /// <summary>
        /// Shared by every consumer. While it is null, CalcINom returns 0.
        /// </summary>
        public static IElPowerCalculator PowerCalculator { get; set; }

        /// <summary>
        /// Resolves the container from the platform and then chains to the two-argument
        /// constructor.
        /// </summary>
        protected CaeConsumer(IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IContainer>()) {
        }

        /// <summary>
        /// Contains compares by Equals, so uniqueness follows the consumer's equality. Each call
        /// scans the whole list.
        /// </summary>
        public static void AddUniq(List<CaeConsumer> consumers, CaeConsumer consumer) {
            if (consumers.Contains(consumer)) {
                return;
            }

            consumers.Add(consumer);
        }

        public static void AddUniqRange(List<CaeConsumer> consumers, List<CaeConsumer> addList) {
            foreach (var consumer in addList) {
                AddUniq(consumers, consumer);
            }
        }

        protected CaeConsumer(IAcadNet net, IContainer container)
            : base(net, container) {
        }

        public abstract List<IConsumerData> GetConsumerData();

        /// <summary>
        /// A result of 0 can mean that no PowerCalculator was set, not only a real zero current.
        /// </summary>
        public static double CalcINom(double Pnom, PhaseCountEnum PhaseCount, double CosPhi, double KPD) {
            if (PowerCalculator != null) {
                return PowerCalculator.CalcINom(Pnom, PhaseCount, CosPhi, KPD);
            }

            return 0;
        }
    }
}
