/*
 * Turns auto-rotating devices to face away from the nearest wall of their room as soon as they are
 * created or linked. Both notifier events are routed to the same handler, which calls Rotate for
 * each object. Rotate skips any device that opts out, has no room contour, has no nearest wall
 * found, or is farther from that wall than the configured maximum. Otherwise it resets the symbol
 * orientation, rotates the device about Z and saves it.
 */
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.Acad.Settings;
using Prisarix.CAE.IFaces;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module
{
    /// <summary>
    /// Сервис для установки вращения объекта сразу после создания.
    /// </summary>
    [Component(AutoActivate = true)]
    public sealed class StartRotationService: CwComponent, IStartRotationService
    {
        private readonly IObjectCreatorNotifier _objectCreatorNotifier;
        private readonly IObjectsLinkedNotifier _objectsLinkedNotifier;
        private readonly ICrossProductSettingsService _crossProductSettingsService;
        private readonly INearestWallFinder _nearestWallFinder;

        /// <inheritdoc />
        /// <param name="objectCreatorNotifier">Сервис оповещения о создании объектов.</param>
        /// <param name="objectsLinkedNotifier"> Сервис создания объектов при перемещении .</param>
        /// <param name="crossProductSettingsService">Сервис параметров крестовины.</param>
        /// <param name="nearestWallFinder">Сервис поиска ближайшей стены.</param>
        public StartRotationService(IObjectCreatorNotifier objectCreatorNotifier,
            IObjectsLinkedNotifier objectsLinkedNotifier,
            ICrossProductSettingsService crossProductSettingsService,
            INearestWallFinder nearestWallFinder)
        {
            Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));
            Guard.ThrowIf.Argument.IsNull(objectsLinkedNotifier, nameof(objectsLinkedNotifier));
            Guard.ThrowIf.Argument.IsNull(crossProductSettingsService, nameof(crossProductSettingsService));
            Guard.ThrowIf.Argument.IsNull(nearestWallFinder, nameof(nearestWallFinder));

            _objectCreatorNotifier = objectCreatorNotifier;
            _objectsLinkedNotifier = objectsLinkedNotifier;
            _crossProductSettingsService = crossProductSettingsService;
            _nearestWallFinder = nearestWallFinder;
        }

        public override void Initialize()
        {
            // Created and linked objects are handled identically, so a device gets rotated again
            // whenever it is linked.
            _objectCreatorNotifier.ObjectsCreated += OnObjectsCreatedOrLinked;
            _objectsLinkedNotifier.ObjectsLinked += OnObjectsCreatedOrLinked;
        }

        public void Rotate(IAcadObject acadObject)
        {
            Guard.ThrowIf.Argument.IsNull(acadObject, nameof(acadObject));

            // Objects that do not implement IAutoRotateOnInstall, or have IsAutoRotate off, are
            // left untouched.
            if (acadObject is not IAutoRotateOnInstall device || !device.IsAutoRotate)
                return;

            var contour = device.GetContour<RoomContour>();
            if (contour == null)
                return;

            // The wall is searched within the device's room contour, measured from the device's
            // area position.
            var nearestWallInformation = _nearestWallFinder.Find(contour, device.AreaPosition);

            if (nearestWallInformation == null || !IsCloseEnoughToWall(nearestWallInformation.Value))
                return;

            // The angle is the negated angle from the wall's inward normal to the Y axis, measured
            // about Z. A normal equal to the Y axis gives 0, so the device keeps the orientation
            // it is reset to below.
            var rotateAngle = -MathUtils.AngleBetweenVectors(nearestWallInformation.Value.InwardNormal, Point3d.AxeY,
                Point3d.AxeZ);
            // The symbol rotation is reset to the X axis before rotating, so the final angle does
            // not depend on any earlier rotation.
            device.SetUgoRotation(Point3d.AxeX);
            device.Rotate(rotateAngle, Point3d.AxeZ);
            device.SaveMe();
        }

        private bool IsCloseEnoughToWall(NearestWall nearestWall)
        {
            // LessOrEqual counts a device lying exactly at the maximum distance as close enough.
            return nearestWall.Distance.LessOrEqual(_crossProductSettingsService.AutoRotateMaxWallDistanceMm);
        }

        private void OnObjectsCreatedOrLinked(object sender, Prisarix.Acad.Events.MultipleObjectsArgs args)
        {
            // Rotate throws on a null element, so a null in ArgObjects stops the remaining objects
            // from being processed.
            args.ArgObjects.ForEach(Rotate);
        }
    }
}
