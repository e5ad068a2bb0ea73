/*
 * Places technical-equipment items on the drawing as consumer objects. Placement happens either
 * automatically, at coordinates stored on each item, or through the UGO-driven node creator. Both
 * public entry points load a fresh net, create the objects, raise TechnicalEquipmentChanged and
 * then call Update on the items. The automatic path finds the single floor contour for the item's
 * building and floor and resolves a UGO name. It then creates the object in the contour's paper
 * space, offsets it from the floor marker, binds it to the item and notifies creation listeners.
 * UGO names come from the item first, with TeContainer read whenever the item's own name is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Events;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Cad.Impl;
using Prisarix.CAE.Module;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Te
{
    [Component]
    public sealed class TechnicalEquipSetService : ITechnicalEquipSetService
    {
        private readonly IAcadNetFactory _netFactory;
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IAcadDBSetter _acadDBSetter;
        private readonly IWoUgoManager _woUgoManager;
        private readonly IMessageBox _messageBox;
        private readonly IFloorMarkerForFloor _floorMarkerForFloor;
        private readonly IObjectCreatorNotifier _objectCreatorNotifier;
        private readonly IAcadNodeFromUgoCreator _acadNodeFromUgoCreator;
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IUgoTypes _ugoTypes;
        public TechnicalEquipSetService([NotNull] IAcadNetFactory netFactory,
            [NotNull] IWoObjectFactory woObjectFactory,
            [NotNull] IAcadDBSetter acadDBSetter,
            [NotNull] IWoUgoManager woUgoManager,
            [NotNull] IMessageBox messageBox,
            [NotNull] IFloorMarkerForFloor floorMarkerForFloor,
            [NotNull] IStartRotationService startRotationService,
            [NotNull] IObjectCreatorNotifier objectCreatorNotifier,
            [NotNull] IAcadNodeFromUgoCreator acadNodeFromUgoCreator,
            [NotNull] IUgoBaseComponent ugoBaseComponent,
            [NotNull] IUgoTypes ugoTypes)
        {
            Guard.ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));
            Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
            Guard.ThrowIf.Argument.IsNull(acadNodeFromUgoCreator, nameof(acadNodeFromUgoCreator));
            Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));
            Guard.ThrowIf.Argument.IsNull(startRotationService, nameof(startRotationService));
            Guard.ThrowIf.Argument.IsNull(floorMarkerForFloor, nameof(floorMarkerForFloor));
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
            Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            _netFactory = netFactory;
            _woObjectFactory = woObjectFactory;
            _acadDBSetter = acadDBSetter;
            _woUgoManager = woUgoManager;
            _messageBox = messageBox;
            _floorMarkerForFloor = floorMarkerForFloor;
            _objectCreatorNotifier = objectCreatorNotifier;
            _acadNodeFromUgoCreator = acadNodeFromUgoCreator;
            _ugoTypes = ugoTypes;
            _ugoBaseComponent = ugoBaseComponent;
        }

        /// <summary>
        /// Raised once per SetOnPlan or SetOnPlanAutomatically call, after objects are created and
        /// before any item's Update runs.
        /// </summary>
        public event Action TechnicalEquipmentChanged;

        private void UpdateTechnicalEquipment()
        {
            TechnicalEquipmentChanged();
        }

        /// <summary>
        /// Holds the default UGO names that GetUgoName falls back to when an item has no name of
        /// its own for the chosen kind.
        /// </summary>
        public TeContainerR2 TeContainer { get; set; }

        public void SetOnPlanAutomatically([NotNull] IList<TechnicalEquip> technicalEquips)
        {
            Guard.ThrowIf.Argument.IsNull(technicalEquips, nameof(technicalEquips));
            // A single net is loaded once and shared by every item in the loop, rather than being
            // reloaded for each item.
            var net = _netFactory.NewNet();
            net.Load();
            int setObjectOnPlanCount = 0;
            int notSetObjectOnPlanCount = 0;
            foreach (var technicalEquip in technicalEquips)
            {
                // Only items with MyConsumersCount of zero are attempted; other items count as
                // neither placed nor failed. A list in which every item already has consumers
                // therefore gives 0 and 0, which shows the no-objects-selected message.
                if (technicalEquip.MyConsumersCount == 0)
                {
                    var eq = SetOnPlanAutomatically(technicalEquip, net);
                    if (eq != null)
                    {
                        setObjectOnPlanCount++;
                        continue;
                    }
                    notSetObjectOnPlanCount++;
                }
            }

            UpdateTechnicalEquipment();
            // Update runs on every item in the list, including skipped ones, and only after the
            // change event has been raised.
            technicalEquips.ForEach(t => t.Update());
            ShowResult(setObjectOnPlanCount, notSetObjectOnPlanCount);
        }

        /// <summary>
        /// The interactive counterpart skips the floor contour and building checks and passes no
        /// item coordinates to the creator. It always raises the change event, even when nothing
        /// was created.
        /// </summary>
        public void SetOnPlan(TechnicalEquip technicalEquip)
        {
            Guard.ThrowIf.Argument.IsNull(technicalEquip, nameof(technicalEquip));
            var net = _netFactory.NewNet();
            net.Load();
            SetOnPlan(technicalEquip, net);
            UpdateTechnicalEquipment();
            technicalEquip.Update();
        }

        /// <summary>
        /// For example, 3 placed and 1 not placed formats TotalResultMessage with 3 and 1 and
        /// appends TotalResultMessageSuffix. 3 placed and 0 not placed shows the formatted message
        /// without the suffix.
        /// </summary>
        private void ShowResult(int setObjectOnPlanCount, int notSetObjectOnPlanCount)
        {
            if (setObjectOnPlanCount == 0 && notSetObjectOnPlanCount == 0)
            {
                _messageBox.Show(ElsLocalizationDictionary.NoObjectsSelectedMessage.GetLocalizedString(),
                    ElsLocalizationDictionary.TitleStatus.GetLocalizedString(), MessageBoxButton.OK);
                return;
            }

            var message = string.Format(ElsLocalizationDictionary.TotalResultMessage.GetLocalizedString(), setObjectOnPlanCount,
                notSetObjectOnPlanCount);
            if (notSetObjectOnPlanCount > 0)
            {
                message += ElsLocalizationDictionary.TotalResultMessageSuffix.GetLocalizedString();
            }

            _messageBox.Show(message, ElsLocalizationDictionary.TitleStatus.GetLocalizedString(), MessageBoxButton.OK);
        }


        /// <summary>
        /// Returns null when the floor contour is missing or ambiguous, the building number is not
        /// positive, or object creation fails; the caller counts each null as not placed.
        /// </summary>
        [CanBeNull]
        private ElConsumer SetOnPlanAutomatically([NotNull] TechnicalEquip technicalEquip, IAcadNet net)
        {
            var floorContour = GetFloorContour(technicalEquip, net);

            if (floorContour == null)
            {
                return null;
            }

            if (!CheckBuilding(technicalEquip))
            {
                return null;
            }

            return CreateLoadingEq(net, technicalEquip, floorContour);
        }
        /// <summary>
        /// Unlike CreateLoadingEq, an empty ugoName is passed on here, and TryGetUgoData then falls
        /// back to the UGO base component. A LoadCategory outside the four cases creates nothing.
        /// </summary>
        private void SetOnPlan([NotNull] TechnicalEquip technicalEquip, IAcadNet net)
        {
            var ugoName = GetUgoName(technicalEquip);

            // A socket item gets only a socket, as in CreateLoadingEq where the socket wins over
            // the load category.
            if (technicalEquip.UseSocket)
            {
                CreateLoadingEqOnPlan<ElSocket>(net, technicalEquip, ugoName);
                return;
            }
            switch (technicalEquip.LoadCategory)
            {
                case LoadingCategory.Board:
                    CreateLoadingEqOnPlan<ElDdConsumer>(net, technicalEquip, ugoName);
                    break;
                case LoadingCategory.Complex:
                    CreateLoadingEqOnPlan<ElComplexConsumer>(net, technicalEquip, ugoName);
                    break;
                case LoadingCategory.Engine:
                    CreateLoadingEqOnPlan<ElEngine>(net, technicalEquip, ugoName);
                    break;
                case LoadingCategory.Heating:
                    CreateLoadingEqOnPlan<ElHeater>(net, technicalEquip, ugoName);
                    break;
            }
        }

        /// <summary>
        /// Only a positive BuildingNumber passes; 0 or a negative value stops automatic placement
        /// for that item.
        /// </summary>
        private static bool CheckBuilding(TechnicalEquip technicalEquip)
        {
            return technicalEquip.BuildingNumber > 0;
        }

        [CanBeNull]
        private ScsFloorContour GetFloorContour([NotNull] TechnicalEquip technicalEquip, IAcadNet net)
        {
            // Filters contours by both BuildingIndex and RoomFloor. More than one match is treated
            // like no match, so two contours for building 1, floor 2 leave such an item not
            // placed.
            var list = net.GetNodes<ScsFloorContour>().Where(f => f.BuildingIndex == technicalEquip.BuildingNumber && f.RoomFloor == technicalEquip.FloorNumberProp).ToList();

            if (list.Count > 1)
            {
                return null;
            }

            return list.FirstOrDefault();
        }


        /// <summary>
        /// An empty UGO name aborts here, so the automatic path never falls back to the UGO base.
        /// UseSocket is checked before the load category, and an unknown category returns null.
        /// </summary>
        private ElConsumer CreateLoadingEq([NotNull] IAcadNet net, [NotNull] TechnicalEquip technicalEquip, [NotNull] IAreaContour floorContour)
        {
            var ugoName = GetUgoName(technicalEquip);
            if (string.IsNullOrEmpty(ugoName))
            {
                return null;
            }

            if (technicalEquip.UseSocket)
            {
                return CreateLoadingEq<ElSocket>(net, technicalEquip, floorContour, ugoName);
            }

            switch (technicalEquip.LoadCategory)
            {
                case LoadingCategory.Board:
                    return CreateLoadingEq<ElDdConsumer>(net, technicalEquip, floorContour, ugoName);
                case LoadingCategory.Complex:
                    return CreateLoadingEq<ElComplexConsumer>(net, technicalEquip, floorContour, ugoName);
                case LoadingCategory.Engine:
                    return CreateLoadingEq<ElEngine>(net, technicalEquip, floorContour, ugoName);
                case LoadingCategory.Heating:
                    return CreateLoadingEq<ElHeater>(net, technicalEquip, floorContour, ugoName);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Each branch prefers the item's own name and uses TeContainer's value only when the
        /// item's name is null or empty. With UseSocket set, the socket name is used whatever the
        /// category; an unlisted category returns an empty string.
        /// </summary>
        private string GetUgoName(ITechnicalEquip technicalEquip)
        {
            if (technicalEquip.UseSocket)
            {
                return string.IsNullOrEmpty(technicalEquip.ElSocketSchemeUgoName) ? TeContainer.ElSocketSchemeUgoName : technicalEquip.ElSocketSchemeUgoName;
            }

            switch (technicalEquip.LoadCategory)
            {
                case LoadingCategory.Board:
                    return string.IsNullOrEmpty(technicalEquip.ElBoardSchemeUgoName) ? TeContainer.ElBoardSchemeUgoName : technicalEquip.ElBoardSchemeUgoName;
                case LoadingCategory.Complex:
                    return string.IsNullOrEmpty(technicalEquip.ElComplexConsumerSchemeUgoName) ? TeContainer.ElComplexConsumerSchemeUgoName : technicalEquip.ElComplexConsumerSchemeUgoName;
                case LoadingCategory.Engine:
                    return string.IsNullOrEmpty(technicalEquip.ElEngineSchemeUgoName) ? TeContainer.ElEngineSchemeUgoName : technicalEquip.ElEngineSchemeUgoName;
                case LoadingCategory.Heating:
                    return string.IsNullOrEmpty(technicalEquip.ElHeaterSchemeUgoName) ? TeContainer.ElHeaterSchemeUgoName : technicalEquip.ElHeaterSchemeUgoName;
            }

            return string.Empty;
        }
        [CanBeNull]
        private ElConsumer CreateLoadingEq<T>([NotNull] IAcadNet net, [NotNull] TechnicalEquip technicalEquip, [NotNull] IAreaContour floorContour, [NotNull] string ugoName) where T:ElConsumer
        {
            // The floor marker's AreaPosition is the origin that the item's EquipX and EquipY are
            // offsets from, so without a marker there is no position to place at.
            var floorMarker = _floorMarkerForFloor.GetFloorMarker(floorContour);

            if (floorMarker == null)
            {
                return null;
            }
            WoUgoData ugoData;
            // An unknown UGO name stops creation before anything is added to the drawing.
            if (_woUgoManager.GetUgoData(ugoName, out ugoData) != ErrCode.Ok)
            {
                return null;
            }

            var newLoadingEq = CreateWoObject<T>(net, floorContour.AcId, ugoData);

            if (newLoadingEq == null)
            {
                return null;
            }

            // For example, EquipX 1500 and EquipY 200 with the marker at (10000, 5000) place the
            // object at (11500, 5200, 0). Z is always 0 here, and EquipZ goes to MountingHeightMm
            // instead.
            var position = new Prisarix.Utils.Point3d.Point3d(technicalEquip.EquipX + floorMarker.AreaPosition.X,
                technicalEquip.EquipY + floorMarker.AreaPosition.Y, 0);
            newLoadingEq.MoveToPosition(position);
            newLoadingEq.MountingHeightMm = technicalEquip.EquipZ;
            // Binding happens before the notification, so creation listeners receive an object
            // already bound to its item.
            TechnicalEquipBinder.Bind(newLoadingEq, technicalEquip);
            _objectCreatorNotifier.InvokeObjectsCreated(new List<IAcadObject> { newLoadingEq },
                ObjectCreationMode.Automatically);
            return newLoadingEq;
        }

        private void CreateLoadingEqOnPlan<T>([NotNull] IAcadNet net, [NotNull] TechnicalEquip technicalEquip, string ugoName) where T:ElConsumer
        {
            WoUgoData ugoData;
            // Any failure to obtain UGO data returns silently, with nothing created and no message
            // shown.
            if (!TryGetUgoData<T>(ugoName, out ugoData))
            {
                return;
            }

            // The binder receives the notifier and the item and is disposed as soon as
            // CreateByUgoData returns, which limits its effect to this single creation.
            using (new TechnicalEquipBinder<T>(_objectCreatorNotifier, technicalEquip))
            {
                _acadNodeFromUgoCreator.CreateByUgoData(net, ugoData);
            }
        }

        private bool TryGetUgoData<T>(string ugoName, out WoUgoData ugoData) where T : ElConsumer
        {
            if (string.IsNullOrEmpty(ugoName))
            {
                // With no name, success depends on the bool returned by ShowUgoBase when it is
                // called with T's type id.
                return _ugoBaseComponent.ShowUgoBase(out ugoData, _ugoTypes.GetTypeId(typeof(T)), true);
            }
            return _woUgoManager.GetUgoData(ugoName, out ugoData) == ErrCode.Ok;
        }

        private T CreateWoObject<T>([NotNull] IAcadNet net, GlobalId owner, WoUgoData ugoData) where T : ElConsumer
        {
            // The database setter is active for the whole block and is disposed on every return
            // path, including the ones that return null.
            using (new DisposableDataBaseSetter(owner.paperId, _acadDBSetter))
            {
                ObjectId ugoId;
                _woUgoManager.GetUgoId(out ugoId, ugoData.FileName, ugoData.UgoName);

                // Stops before CreateObject when GetUgoId yields a null id for the UGO data's file
                // and name.
                if (ugoId.IsNull)
                {
                    return null;
                }

                var newObjectId = _woObjectFactory.CreateObject(net, ugoData);

                if (newObjectId.IsNull)
                {
                    return null;
                }

                var node = net.OpenObject(newObjectId);
                // The as-cast gives null when the opened node is not a T, and callers treat that
                // null as a failed placement.
                return node as T;
            }
        }
    }
}
