/*
 * Makes every collector in each batch reported by the object-creation notifier start with its
 * graphics visible. Objects of other types are skipped, and the subscription made in Initialize is
 * the only entry point.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Events;
using Prisarix.ModuleBase;
using Prisarix.Utils;
using System.Linq;

namespace Prisarix.Heating.Nets.Module
{
    [Component]
    public sealed class CollectorFillingService : CwComponent
    {
        private readonly IObjectCreatorNotifier _objectCreatorNotifier;

        public CollectorFillingService
            (
                [NotNull] IObjectCreatorNotifier objectCreatorNotifier
            )
        {
            Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));

            _objectCreatorNotifier = objectCreatorNotifier;
        }

        public override void Initialize()
        {
            _objectCreatorNotifier.ObjectsCreated += OnCreateDevice;
        }

        private static void OnCreateDevice(object sender, MultipleObjectsArgs args)
        {
            args.ArgObjects.OfType<Collector.Collector>().ToList().ForEach(AddCollectorInitialFilling);
        }

        private static void AddCollectorInitialFilling(Collector.Collector collector)
        {
            collector.WoGraphicContext.IsWoGraphicsVisible = true;
            // This runs after the flag is set, so the structure change is raised with graphics
            // already visible.
            collector.DeviceStructureChanged();
        }
    }
}
