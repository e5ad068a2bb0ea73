/*
 * Builds a two-pipe stand pipe complex from two stand pipes, one on a system from GetFeadSystems
 * and one on a system from GetReturnSystems, plus a connection point halfway between them.
 * CreateTwinStandPipe groups stand pipes the user selects, while CreateTwinStandPipeInstant draws
 * two new pipes around a picked point, rotates the result to a picked angle and assigns it a
 * database pipe record. Both paths collect the pipes and their ObjectIds in parallel lists and
 * then go through CreateTwinStandPipeComplexWithConnPoint. That method checks the pair, adds the
 * connection point's id and creates the complex element. Activate subscribes to object-creation
 * notifications, so every TbTwinStandPipeConnPoint created afterwards gets an internal link point.
 * RemoveConnectionPoint unlinks, detaches and deletes the connection point nearest a picked point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix;
using Prisarix.Extensions;
using Prisarix.Heating;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.WS.DbObjects;

// ReSharper disable once CheckNamespace
namespace Prisarix.Piping.Common.Module
{
    /// <summary>
    /// Apart from the event subscription made in Activate, the class keeps no mutable state; every
    /// method works only through the injected services and the nets it creates.
    /// </summary>
    [Prisarix.Utils.Component]
    public sealed class HtTwinStandPipeService :
        Prisarix.ModuleBase.CwComponent,
        Prisarix.Heating.IHtTwinStandPipeService
    {
        private readonly Prisarix.Acad.IObjectCreatorNotifier _objectCreatorNotifier;
        private readonly Prisarix.CAE.Db.DatabaseProxyComponent.IDatabaseProxyComponent _databaseProxyComponent;

        private readonly Prisarix.Acad.IWoObjectFactory _woObjectFactory;
        private readonly Prisarix.Piping.Common.Ifaces.IWaterSystemService _waterSystemService;
        private readonly Prisarix.Acad.Interop.NativeComponent.IWoUgoManager _woUgoManager;
        private readonly Prisarix.Acad.IWoFactory _acadServicesWoFactory;
        private readonly Prisarix.Acad.Interop.NativeComponent.IAcadHighlightManager _acadServicesHighlightService;
        private readonly Prisarix.Acad.IScaledSelectionService _acadServicesScaledSelection;
        private readonly Prisarix.Acad.Interop.NativeComponent.IWoHLGraphIterator _woHLGraphIterator;
        private readonly Prisarix.Acad.IAcadWoLinker _acadServicesLinkService;

        private readonly Prisarix.Acad.Net.IAcadNetFactory _netFactory;

        public HtTwinStandPipeService(
            Prisarix.Acad.IObjectCreatorNotifier objectCreatorNotifier,
            Prisarix.CAE.Db.DatabaseProxyComponent.IDatabaseProxyComponent databaseProxyComponent,
            Prisarix.Acad.IWoObjectFactory woObjectFactory,
            Prisarix.Piping.Common.Ifaces.IWaterSystemService waterSystemService,
            Prisarix.Acad.Interop.NativeComponent.IWoUgoManager woUgoManager,
            Prisarix.Acad.IWoFactory acadServicesWoFactory,
            Prisarix.Acad.Interop.NativeComponent.IAcadHighlightManager acadServicesHighlightService,
            Prisarix.Acad.IScaledSelectionService acadServicesScaledSelection,
            Prisarix.Acad.Interop.NativeComponent.IWoHLGraphIterator woHLGraphIterator,
            Prisarix.Acad.IAcadWoLinker acadServicesLinkService,
            Prisarix.Acad.Net.IAcadNetFactory netFactory)
        {
            // All eleven dependencies are checked, so no field is ever null after construction.
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            Guard.ThrowIf.Argument.IsNull(waterSystemService, nameof(waterSystemService));
            Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
            Guard.ThrowIf.Argument.IsNull(acadServicesWoFactory, nameof(acadServicesWoFactory));
            Guard.ThrowIf.Argument.IsNull(acadServicesHighlightService, nameof(acadServicesHighlightService));
            Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
            Guard.ThrowIf.Argument.IsNull(woHLGraphIterator, nameof(woHLGraphIterator));
            Guard.ThrowIf.Argument.IsNull(acadServicesLinkService, nameof(acadServicesLinkService));

            _objectCreatorNotifier = objectCreatorNotifier;
            _databaseProxyComponent = databaseProxyComponent;
            _woObjectFactory = woObjectFactory;
            _waterSystemService = waterSystemService;
            _woUgoManager = woUgoManager;
            _acadServicesWoFactory = acadServicesWoFactory;
            _acadServicesHighlightService = acadServicesHighlightService;
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _woHLGraphIterator = woHLGraphIterator;
            _acadServicesLinkService = acadServicesLinkService;
            _netFactory = netFactory;
        }

        public override void Activate()
        {
            // The handler is attached in Activate rather than in the constructor, so connection
            // points created before activation are not post-processed.
            _objectCreatorNotifier.ObjectsCreated += ObjFactoryWoObjectCreated;
        }

        private void ObjFactoryWoObjectCreated(object sender, Prisarix.Acad.Events.MultipleObjectsArgs createArg)
        {
            // A notification can carry many objects of any type; only TbTwinStandPipeConnPoint
            // instances are handled, and each one separately.
            createArg.ArgObjects.OfType<TbTwinStandPipeConnPoint>().ForEach(ObjFactoryWoObjectCreated);
        }

        private void ObjFactoryWoObjectCreated(TbTwinStandPipeConnPoint connPoint)
        {
            // The wrapper is disposed even if adding the link throws. The order WorkWith, Open,
            // AddConnectionPoint, Close binds the object, opens it for editing, changes it and
            // then closes it.
            using (var wsWo = _acadServicesWoFactory.NewWsWoWrapper())
            {
                wsWo.WorkWith(connPoint.AcId);
                wsWo.Open();
                // Adds one generic, internal connection point at the default Point3d position with
                // index 0.
                wsWo.WoLinks.AddConnectionPoint(default(Prisarix.Utils.Point3d.Point3d),
                                                Prisarix.Acad.ConnectionType.CT_GENERIC, 0,
                                                (int)Prisarix.Acad.ConnectionPointType.CPT_INTERNAL);
                wsWo.Close();
            }
        }

        public void CreateTwinStandPipe()
        {
            // A fresh net is created per command, and the selected objects are opened through it.
            var net = _netFactory.NewNet();

            _acadServicesHighlightService.AcadConsolePrint("\n" + Prisarix.Piping.Common.Localization.PipingCommonLocalizationDictionary.СозданиеДвухтрубногоСтояка.GetLocalizedString());

            // выбираем стояки (ВК)
            var selectedStandPipes =
                _acadServicesScaledSelection.SelectWoSet("\n" + Prisarix.Piping.Common.Localization.PipingCommonLocalizationDictionary.УкажитеСтояки.GetLocalizedString());
            // A cancelled or empty selection ends the command without any message.
            if (selectedStandPipes == null || selectedStandPipes.Length <= 0) return;

            var subObjIds = new List<Prisarix.Acad.ObjectId>();
            var standPipes = new List<TbStandPipe>();
            foreach (var curId in selectedStandPipes)
            {
                // Entries whose handle does not resolve, or that are not TbStandPipe, are skipped.
                // Both lists are appended together, so index i in standPipes always matches index
                // i in subObjIds.
                var curObjectId = _acadServicesWoFactory.GetIdByHandle(curId.handle);
                if (curObjectId.IsNull) continue;

                var curStandPipe = net.OpenObject(curId) as TbStandPipe;
                if (curStandPipe == null) continue;

                standPipes.Add(curStandPipe);
                subObjIds.Add(curObjectId);
            }

            // The result is discarded. If the pair is invalid, no connection point or complex is
            // created, and nothing tells the user.
            CreateTwinStandPipeComplexWithConnPoint(net, standPipes, subObjIds);
        }

        public ITwinStandPipe CreateTwinStandPipeInstant(double distanceBetweenPipe)
        {
            // If either system is missing, the method returns null before prompting the user or
            // creating anything.
            var feadWsSystemSettings =
                _waterSystemService.GetFeadSystems().FirstOrDefault(system => system.FeadSystem);
            var returnWsSystemSettings =
                _waterSystemService.GetReturnSystems().FirstOrDefault(system => !system.FeadSystem);

            if (feadWsSystemSettings == null || returnWsSystemSettings == null)
                return null;

            var net = _netFactory.NewNet();
            var subObjIds = new List<Prisarix.Acad.ObjectId>();
            var standPipes = new List<TbStandPipe>();

            Prisarix.Acad.WoUgoData ugoData = default;
            // Without UGO data for "HT_STAND", no pipe can be drawn, so the command stops.
            if (_woUgoManager.GetUgoData("HT_STAND", out ugoData) != Prisarix.Acad.ErrCode.Normal) return null;

            Prisarix.Utils.Point3d.Point3d selectedPoint = default;
            if (_acadServicesScaledSelection.SelectUserPoint(out selectedPoint, Prisarix.Piping.Common.Localization.PipingCommonLocalizationDictionary.ВыберитеТочкуДляУстановкиСтояка.GetLocalizedString()) !=
                Prisarix.Acad.ErrCode.Normal) return null;

            // Example: distanceBetweenPipe 300 at point (1000, 500, 0) gives vector (-150, 0, 0).
            // The first pipe goes to (850, 500, 0) on the fead system, and the second to (1150,
            // 500, 0) on the return system.
            var halfDistanceVector = new Prisarix.Utils.Point3d.Point3d(-distanceBetweenPipe / 2.0, 0, 0);
            CreateStandPipe(net, ugoData, subObjIds, standPipes, selectedPoint + halfDistanceVector, feadWsSystemSettings);
            CreateStandPipe(net, ugoData, subObjIds, standPipes, selectedPoint - halfDistanceVector, returnWsSystemSettings);

            // Returns null if either CreateStandPipe call did not add its pipe, because the pair
            // check needs exactly two entries.
            var twinStandPipe = CreateTwinStandPipeComplexWithConnPoint(net, standPipes, subObjIds);
            if (twinStandPipe == null) return null;

            // The chosen angle turns the complex about the Z axis around its centre, so the pipes'
            // spacing is kept.
            _acadServicesScaledSelection.SelectAngle(twinStandPipe.GetCenter(), out double angle, Prisarix.Piping.Common.Localization.PipingCommonLocalizationDictionary.ВыберитеНаправление.GetLocalizedString());
            twinStandPipe.Rotate(angle, Prisarix.Utils.Point3d.Point3d.AxeZ);


            // Only a record with an Id other than -1 and a non-null Object is applied. In that
            // case each stand pipe in the complex gets that DbId and is saved; otherwise DbId is
            // left as it was.
            var dataObject = _databaseProxyComponent.SelectDataObject(typeof(DbPipe));
            if (dataObject != null && dataObject.Id != -1 && dataObject.Object != null)
            {
                foreach (var standPipe in twinStandPipe.StandPipes)
                {
                    standPipe.DbId = dataObject.Id;
                    standPipe.Save();
                }
            }

            return twinStandPipe;
        }

        private void CreateStandPipe(
            Prisarix.Acad.IAcadNet net,
            Prisarix.Acad.WoUgoData ugoData,
            ICollection<Prisarix.Acad.ObjectId> subObjIds,
            ICollection<TbStandPipe> standPipes,
            Prisarix.Utils.Point3d.Point3d point,
            Prisarix.Piping.Common.Ifaces.IWsSystemBaseSettings system)
        {
            // Each pipe is created with rotation 0.0; the complex is turned later as a whole.
            var standPipe = _woObjectFactory.CreateObject(net, ugoData, typeof(TbStandPipe), point, 0.0, default(Prisarix.Utils.Point3d.Point3d)) as TbStandPipe;
            if (standPipe == null) return;

            // SystemId must be set here, because IsCompatibaleStandPipeList later matches pipes by
            // it.
            standPipe.SystemId = system.Id;
            _waterSystemService.SetLayerForObject(standPipe, system.Id);
            standPipe.SaveMe();

            // If the new pipe's handle does not resolve, it is left out of both lists, which later
            // makes the pair check fail.
            var standPipeId = _acadServicesWoFactory.GetIdByHandle(standPipe.AcId.handle);
            if (standPipeId.IsNull) return;

            subObjIds.Add(standPipeId);
            standPipes.Add(standPipe);

            standPipe.UpdateStructure();
        }

        private TbTwinStandPipe CreateTwinStandPipeComplexWithConnPoint(
            Prisarix.Acad.IAcadNet net,
            IReadOnlyList<TbStandPipe> standPipes,
            List<Prisarix.Acad.ObjectId> subObjIds)
        {
            // IsCompatibaleStandPipeList accepts only exactly two pipes, which keeps the index 0
            // and 1 accesses in CreateComplexWithConnPoint in range.
            if (standPipes.Count <= 0) return null;
            if (!IsCompatibaleStandPipeList(standPipes)) return null;

            return CreateComplexWithConnPoint(net, standPipes, subObjIds);
        }

        private TbTwinStandPipe CreateComplexWithConnPoint(Prisarix.Acad.IAcadNet net,
            IReadOnlyList<TbStandPipe> standPipes,
            List<Prisarix.Acad.ObjectId> subObjIds)
        {
            //соединительная точка посерединет между стояков
            var point = (standPipes[0].AreaPosition + standPipes[1].AreaPosition) * .5;
            // Example: pipes at (850, 500, 0) and (1150, 500, 0) give (1000, 500, 0). That point
            // is used both for the connection point and as the complex's base point.
            var connPointId = CreateConnectionPoint(net, point);
            if (connPointId.IsNull) return null;

            // Mutates the caller's list: the connection point id goes after the pipe ids, and the
            // whole list becomes the complex's member set.
            subObjIds.Add(connPointId);
            return CreateTwinStandPipeComplex(subObjIds, point);
        }

        public Prisarix.Acad.ObjectId CreateConnectionPoint(Prisarix.Acad.IAcadNet net, Prisarix.Utils.Point3d.Point3d pos)
        {
            Prisarix.Acad.WoUgoData connPointUgoData = default;
            // An unavailable UGO, a failed creation or an unresolved handle each yield
            // ObjectId.Null, which callers test with IsNull.
            if (_woUgoManager.GetUgoData(TbTwinStandPipeConnPoint.UgoName, out connPointUgoData) !=
                Prisarix.Acad.ErrCode.Normal)
                return Prisarix.Acad.ObjectId.Null;

            var connPoint =
                _woObjectFactory.CreateObject(net, connPointUgoData, typeof(TbTwinStandPipeConnPoint), pos, 0.0,
                                              default(Prisarix.Utils.Point3d.Point3d));
            if (connPoint == null)
                return Prisarix.Acad.ObjectId.Null;

            return _acadServicesWoFactory.GetIdByHandle(connPoint.AcId.handle);
        }

        public TbTwinStandPipe CreateTwinStandPipeComplex(List<Prisarix.Acad.ObjectId> subObjIds,
            Prisarix.Utils.Point3d.Point3d pos)
        {
            // The complex is created in its own new net, not in the net the members were created
            // in.
            var twinStandPipe = _woObjectFactory.CreateComplexElement<TbTwinStandPipe>(_netFactory.NewNet(), subObjIds, pos);
            if (twinStandPipe == null)
                return null;

            twinStandPipe.Label = Prisarix.Piping.Common.Localization.PipingCommonLocalizationDictionary.Ст_.GetLocalizedString();
            // Disables single-grip mode on the complex, then saves it together with its label.
            twinStandPipe.IsSingleGripMode = false;
            twinStandPipe.SaveMe();

            return twinStandPipe;
        }

        /// <summary>
        /// метод проверки количества и валидности элементов входного массива
        /// </summary>
        /// <param name="standPipes">список стояков для создания двухтрубного стояка</param>
        /// <returns>true - если стояки пригодны для создания комплекса</returns>
        private bool IsCompatibaleStandPipeList(IReadOnlyList<TbStandPipe> standPipes)
        {
            // Repeats the same system lookup as CreateTwinStandPipeInstant; a missing system makes
            // every list invalid.
            var feadWsSystemSettings =
                _waterSystemService.GetFeadSystems().FirstOrDefault(system => system.FeadSystem);
            var returnWsSystemSettings =
                _waterSystemService.GetReturnSystems().FirstOrDefault(system => !system.FeadSystem);

            if (feadWsSystemSettings == null || returnWsSystemSettings == null)
                return false;

            // Pipe order does not matter, but the systems must differ. Example: with fead Id 1 and
            // return Id 2, system pairs (1,2) and (2,1) pass, while (1,1) and (2,2) fail.
            return standPipes.Count == 2 &&
                   ((standPipes[0].SystemId == feadWsSystemSettings.Id && standPipes[1].SystemId == returnWsSystemSettings.Id) ||
                    (standPipes[0].SystemId == returnWsSystemSettings.Id &&
                     standPipes[1].SystemId == feadWsSystemSettings.Id));
        }

        public void RemoveConnectionPoint(ITwinStandPipe twinStandPipe)
        {
            Prisarix.Utils.Point3d.Point3d connectionPointPosition = default;
            // Cancelling the point prompt leaves the complex unchanged.
            if (_acadServicesScaledSelection.SelectUserPoint(out connectionPointPosition, Prisarix.Piping.Common.Localization.PipingCommonLocalizationDictionary.ВыберитеТочкуПодключенияДляУдаления.GetLocalizedString()) != Prisarix.Acad.ErrCode.Normal) return;

            var nearestConnPoint = twinStandPipe.GetNearestConnectionPoint(connectionPointPosition);
            if (nearestConnPoint == null) return;

            Prisarix.Acad.GlobalId pointNodeId = default;
            // The point is unlinked from its graph node only when a node is found. Unlinking and
            // removal from the complex both happen before Delete, while the point's AcId is still
            // valid.
            _woHLGraphIterator.GetMainObjectNode(out pointNodeId, nearestConnPoint.AcId);
            if (!pointNodeId.IsNull)
                _acadServicesLinkService.UnlinkFromNode(pointNodeId, nearestConnPoint.AcId, 0);

            // The complex removes members by ObjectId, so the handle is resolved first.
            twinStandPipe.RemoveObjectFromComplex(_acadServicesWoFactory.GetIdByHandle(nearestConnPoint.AcId.handle));
            nearestConnPoint.Delete();
        }
    }
}
