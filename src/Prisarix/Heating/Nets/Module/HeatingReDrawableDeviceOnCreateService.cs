/*
 * Turns on the graphics visibility of every HeatingReDrawableDevice as soon as it appears in a
 * batch reported by the object-creation notifier, so new devices are shown right away. Initialize
 * makes the only subscription, and other object types in the batch are skipped.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Events;
using Prisarix.Acad.Objects;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.ModuleBase;
using Prisarix.Utils;
using System.Linq;
using Prisarix.Extensions;

namespace Prisarix.Heating.Nets.Module
{
    [Component]
    public sealed class HeatingReDrawableDeviceOnCreateService : CwComponent
    {
        private readonly IObjectCreatorNotifier _objectCreatorNotifier;

        #region .ctor

        public HeatingReDrawableDeviceOnCreateService
        (
            [NotNull] IObjectCreatorNotifier objectCreatorNotifier
        )
        {
            Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));

            _objectCreatorNotifier = objectCreatorNotifier;
        }

        #endregion .ctor

        #region Должно быть сразу включена видимость 3D отрисовки ПП

        public override void Initialize()
        {
            _objectCreatorNotifier.ObjectsCreated += OnCreateDevice;
        }

        private static void OnCreateDevice(object sender, MultipleObjectsArgs args)
        {
            args.ArgObjects
                .OfType<HeatingReDrawableDevice>()
                .ForEach(SetWoGraphicVisible);
        }

        private static void SetWoGraphicVisible(HeatingReDrawableDevice heatingReDrawableDevice)
        {
            // Only the flag is set; nothing is saved or redrawn in this method.
            heatingReDrawableDevice.WoGraphicContext.IsWoGraphicsVisible = true;
        }

        #endregion Должно быть сразу включена видимость 3D отрисовки ПП
    }
}
