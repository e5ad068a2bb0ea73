/*
 * Places SCS canal fittings and corks in the drawing's object net and links them to their
 * catalogue data. The public component holds the injected services and builds a new private helper
 * for each call, so per-run state (trace lists, fitting list, last trace end position and
 * direction) lives only in that helper. SetFittingsOnPlan lets the default fitting creator place
 * fittings one at a time until it stops yielding one, and classifies and links each.
 * InstallFittings runs three passes over freshly loaded nets, saving modified objects after each:
 * caps free trace ends with corks, then links corks and classifies fittings, then installs
 * overfall couplers on vertical canal traces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE.Localization;
using Prisarix.Cad.Impl;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.WireCommon.Canals.AutoLink
{
    /// <summary>
    /// Component entry point for fitting installation; it only validates and stores services and
    /// forwards each operation to a short-lived helper.
    /// </summary>
    [Component]
    public sealed class ScsFittingInstaller : CwComponent, IScsFittingInstaller
    {
        /// <summary>
        /// Every dependency is checked for null here and throws at construction, so the helper
        /// built later can use its fields without null checks.
        /// </summary>
        public ScsFittingInstaller(IWoObjectFactory woObjectFactory,
            IAcadArxService acadArxService,
            ICcAutoLinker ccAutoLinker,
            ITbAutoLinker tbAutoLinker,
            IGcAutoLinker gcAutoLinker,
            IFittingTypeQualifier fittingTypeQualifier,
            IAcadDBSetter acadDBSetter,
            IWoUgoManager acadServicesUgo,
            IAcadWoLinker acadServicesLinkService,
            ICwCadDocService cwCadDocService,
            IEngProjectService engProjectService,
            IWoHLGraphIterator woHLGraphIterator,
            IWoFactory acadServicesWoFactory,
            IAcadNetFactory netFactory,
            ICursor cursor,
            IObjectDefaultDataSetterContainer defaultDataSetter,
            IFittingCreatorFactory fittingCreatorFactory)
        {
            ThrowIf.Argument.IsNull(fittingCreatorFactory, nameof(fittingCreatorFactory));
            ThrowIf.Argument.IsNull(defaultDataSetter, nameof(defaultDataSetter));
            ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            ThrowIf.Argument.IsNull(cursor, nameof(cursor));

            ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
            ThrowIf.Argument.IsNull(acadServicesUgo, nameof(acadServicesUgo));
            ThrowIf.Argument.IsNull(acadServicesLinkService, nameof(acadServicesLinkService));
            ThrowIf.Argument.IsNull(cwCadDocService, nameof(cwCadDocService));
            ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            ThrowIf.Argument.IsNull(woHLGraphIterator, nameof(woHLGraphIterator));
            ThrowIf.Argument.IsNull(acadServicesWoFactory, nameof(acadServicesWoFactory));
            ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
            ThrowIf.Argument.IsNull(ccAutoLinker, nameof(ccAutoLinker));
            ThrowIf.Argument.IsNull(tbAutoLinker, nameof(tbAutoLinker));
            ThrowIf.Argument.IsNull(gcAutoLinker, nameof(gcAutoLinker));
            ThrowIf.Argument.IsNull(fittingTypeQualifier, nameof(fittingTypeQualifier));

            _woObjectFactory = woObjectFactory;
            _acadArxService = acadArxService;
            _ccAutoLinker = ccAutoLinker;
            _tbAutoLinker = tbAutoLinker;
            _gcAutoLinker = gcAutoLinker;
            _fittingTypeQualifier = fittingTypeQualifier;
            _acadDBSetter = acadDBSetter;
            _acadServicesUgo = acadServicesUgo;
            _acadServicesLinkService = acadServicesLinkService;
            _cwCadDocService = cwCadDocService;
            _engProjectService = engProjectService;
            _woHLGraphIterator = woHLGraphIterator;
            _acadServicesWoFactory = acadServicesWoFactory;
            _netFactory = netFactory;
            _cursor = cursor;
            _defaultDataSetter = defaultDataSetter;
            _fittingCreatorFactory = fittingCreatorFactory;
        }

        /// <summary>
        /// Adds ScsGutterPost to the object factory's ForcedModifierTypes collection when the
        /// component is initialized.
        /// </summary>
        public override void Initialize()
        {
            _woObjectFactory.ForcedModifierTypes.Add(typeof(ScsGutterPost));
        }

        /// <summary>
        /// A new helper per call means trace and fitting lists start empty and nothing carries over
        /// from an earlier run.
        /// </summary>
        public void SetFittingsOnPlan()
        {
            var helper = new ScsFittingInstallerHelper(_acadArxService, _woObjectFactory,
                _ccAutoLinker, _tbAutoLinker, _gcAutoLinker, _fittingTypeQualifier, _acadDBSetter, _acadServicesUgo, _acadServicesWoFactory,
                _engProjectService, _cwCadDocService, _acadServicesLinkService, _woHLGraphIterator, _netFactory, _cursor, _defaultDataSetter, _fittingCreatorFactory);

            helper.SetFittingsOnPlan();
        }

        /// <summary>
        /// Same helper wiring as SetFittingsOnPlan; the helper's finally block clears its lists
        /// even if a pass throws.
        /// </summary>
        public void InstallFittings()
        {
            var helper = new ScsFittingInstallerHelper(_acadArxService, _woObjectFactory,
                _ccAutoLinker, _tbAutoLinker, _gcAutoLinker, _fittingTypeQualifier, _acadDBSetter, _acadServicesUgo, _acadServicesWoFactory,
                _engProjectService, _cwCadDocService, _acadServicesLinkService, _woHLGraphIterator, _netFactory, _cursor, _defaultDataSetter, _fittingCreatorFactory);

            helper.InstallFittings();
        }

        /// <summary>
        /// Holds the working state of one installation run: the traces split by canal kind, the
        /// FittingData built for the current net, and the end position and direction that
        /// GetTraceEndInfo writes and InstallCork reads right after.
        /// </summary>
        private sealed class ScsFittingInstallerHelper
        {
            private readonly IAcadNetFactory _netFactory;
            private readonly ICursor _cursor;
            private readonly IObjectDefaultDataSetterContainer _defaultDataSetter;
            private readonly IFittingCreatorFactory _fittingCreatorFactory;

            public ScsFittingInstallerHelper(IAcadArxService acadArxService, IWoObjectFactory woObjectFactory,
                        ICcAutoLinker ccAutoLinker, ITbAutoLinker tbAutoLinker, IGcAutoLinker gcAutoLinker,
                        IFittingTypeQualifier fittingTypeQualifier, IAcadDBSetter acadDBSetter, IWoUgoManager woUgoManager,
                        IWoFactory acadServicesWoFactory, IEngProjectService engProjectService, ICwCadDocService cwCadDocService,
                        IAcadWoLinker acadServicesLinkService, IWoHLGraphIterator woHLGraphIterator, IAcadNetFactory netFactory,
                        ICursor cursor, IObjectDefaultDataSetterContainer defaultDataSetter,
                        IFittingCreatorFactory fittingCreatorFactory)
            {
                _acadArxService = acadArxService;
                _woObjectFactory = woObjectFactory;
                _ccAutoLinker = ccAutoLinker;
                _tbAutoLinker = tbAutoLinker;
                _gcAutoLinker = gcAutoLinker;
                _fittingTypeQualifier = fittingTypeQualifier;
                _acadDBSetter = acadDBSetter;
                _woUgoManager = woUgoManager;
                _acadServicesWoFactory = acadServicesWoFactory;
                _engProjectService = engProjectService;
                _cwCadDocService = cwCadDocService;
                _acadServicesLinkService = acadServicesLinkService;
                _woHLGraphIterator = woHLGraphIterator;
                _netFactory = netFactory;
                _cursor = cursor;
                _defaultDataSetter = defaultDataSetter;
                _fittingCreatorFactory = fittingCreatorFactory;
            }

            /// <summary>
            /// Repeats until the creator yields nothing usable, loading a new net for each fitting
            /// so every iteration sees the objects saved by the one before.
            /// </summary>
            public void SetFittingsOnPlan()
            {
                while (true)
                {
                    var net = _netFactory.NewNet();
                    // The null-conditional ends the loop both when no default creator exists and
                    // when CreateFitting returns null or something that is not an ScsFitting.
                    if (!(_fittingCreatorFactory.GetDefaultFittingCreator()?.CreateFitting(net) is ScsFitting scsFitting))
                        return;

                    // The fitting is saved and the link service's pending events and command end
                    // are processed before FittingData reads the fitting's arms.
                    scsFitting.SaveMe();
                    _acadServicesLinkService.CheckEvents();
                    _acadServicesLinkService.CommandEnded();
                    var fittingData = new FittingData(scsFitting, _fittingTypeQualifier);
                    foreach (var arm in fittingData.Arms)
                    {
                        // Canals without Db are skipped; the rest link their catalogue record
                        // before the coupler is classified.
                        arm.Canal.Db?.LinkToDb();
                    }

                    // Uses the same arm-count classification and linker attachment as the batch
                    // InstallCouplers pass, then applies default data and redraws before the final
                    // save.
                    InstallCoupler(fittingData);

                    _defaultDataSetter.SetDefaultDataToObject(scsFitting);

                    scsFitting.UpdateView(false);
                    scsFitting.Save();
                }
            }

            public void InstallFittings()
            {
                // The cursor returned by SetCursor is disposed when the block exits, including
                // when a pass throws.
                using (_cursor.SetCursor())
                {
                    try
                    {
                        // Pass one: link mount systems and add corks at unconnected trace ends,
                        // then persist them so the next net load includes the new corks.
                        var net = _netFactory.NewNet();
                        net.Load(true);
                        InitMountSystems(net);
                        InstallCorks(net);
                        net.ModelObjects.SaveMeModifiedObjects();

                        // Pass two reloads with the flag false, links cable and gutter corks to
                        // their data, drops corks left without fittings, and classifies every
                        // fitting.
                        net = _netFactory.NewNet();
                        net.Load(false);
                        AttachCcCorksToDb(net);
                        AttachGcCorksToDb(net);
                        InstallCouplers(net);
                        net.ModelObjects.SaveMeModifiedObjects();

                        // Pass three reloads again so overfall couplers see the corks and couplers
                        // saved by the earlier passes.
                        net = _netFactory.NewNet();
                        net.Load(true);
                        InstallOverfallCouplers(net);
                        net.ModelObjects.SaveMeModifiedObjects();
                    }
                    finally
                    {
                        // Lists are cleared here so the helper keeps no references to net objects
                        // after the run, whatever the outcome.
                        _cableCanalTraces.Clear();
                        _gutterTraces.Clear();
                        _fittingList.Clear();
                    }
                }
            }

            /// <summary>
            /// Only nodes that are subclasses of ScsCanal count: nodes of exactly ScsCanal and
            /// non-canal nodes are skipped. A DbId of -1 means no record, and the Contains check
            /// makes each shared Db link once even when many canals use it.
            /// </summary>
            private void InitMountSystems(IAcadNet net)
            {
                var mountSystems = new List<DbCanalMountSystem>();
                foreach (var node in net.Nodes)
                {
                    var canal = node as ScsCanal;
                    if (canal is null || canal.GetType() == typeof(ScsCanal))
                        continue;

                    if (canal.DbId != -1 && !mountSystems.Contains(canal.Db))
                        mountSystems.Add(canal.Db);
                }

                foreach (var mountSystem in mountSystems)
                {
                    mountSystem.LinkToDb();
                }
            }

            /// <summary>
            /// ToList materializes the matching corks before deleting, so Delete does not run while
            /// the Where query is still enumerating; a cork counts as empty when it has no child of
            /// type T.
            /// </summary>
            private void RemoveEmptyCorcks<T>(IEnumerable<IAcadObject> corcks) where T : class
            {
                corcks.Where(c => c.GetChildren<T>().IsEmpty()).ToList().ForEach(c => c.Delete());
            }

            /// <summary>
            /// Hands each cable cork's cable fittings to the cable linker's RemoveOldFittings, then
            /// deletes cable corks left with no ScsCableFitting child.
            /// </summary>
            private void RemoveOldFittingsCableCorks(IAcadNet net)
            {
                var corcks = net.GetNodes<ScsCcCork>();
                corcks.ForEach(c =>
                {
                    _ccAutoLinker.RemoveOldFittings(c.GetChildren<ScsCableFitting>());
                });
                RemoveEmptyCorcks<ScsCableFitting>(corcks);
            }

            /// <summary>
            /// Gutter counterpart of the method above, working on ScsGcCork nodes and their
            /// ScsGcFitting children.
            /// </summary>
            private void RemoveOldFittingsGutterCorks(IAcadNet net)
            {
                var corcks = net.GetNodes<ScsGcCork>();
                corcks.ForEach(c =>
                {
                    _gcAutoLinker.RemoveOldFittings(c.GetChildren<ScsGcFitting>());
                });
                RemoveEmptyCorcks<ScsGcFitting>(corcks);
            }

            /// <summary>
            /// The cable linker attaches each cork first; corks that still have no ScsCableFitting
            /// child afterwards are deleted.
            /// </summary>
            private void AttachCcCorksToDb(IAcadNet net)
            {
                var corcks = net.GetNodes<ScsCcCork>();
                corcks.ForEach(c =>
                {
                    _ccAutoLinker.AttachCableCorks(c);
                });
                RemoveEmptyCorcks<ScsCableFitting>(corcks);
            }

            /// <summary>
            /// Gutter counterpart of AttachCcCorksToDb: attach through the gutter linker, then
            /// delete corks without ScsGcFitting children.
            /// </summary>
            private void AttachGcCorksToDb(IAcadNet net)
            {
                var corcks = net.GetNodes<ScsGcCork>();
                corcks.ForEach(c =>
                {
                    _gcAutoLinker.AttachGutterCorks(c);
                });
                RemoveEmptyCorcks<ScsGcFitting>(corcks);
            }

            private void InstallOverfallCouplers(IAcadNet net)
            {
                // The vertical trace data is built into a list before any coupler is installed, so
                // the later installs do not run during enumeration of net.Nodes.
                var vDataList = net.Nodes.OfType<AcadVerticalCanalTrace>().Select(node => new FtVertCanalData(node)).ToList();
                foreach (var data in vDataList)
                {
                    InstallOverfallCouplers(data);
                }
            }

            /// <summary>
            /// Each vertical trace goes first to the cable linker and then to the gutter linker.
            /// </summary>
            private void InstallOverfallCouplers(FtVertCanalData verticalData)
            {
                _ccAutoLinker.InstallCableOverfallCouplers(verticalData);
                _gcAutoLinker.InstallGutterOverfallCouplers(verticalData);
            }

            private void InstallCouplers(IAcadNet net)
            {
                // InitFittings rebuilds _fittingList from this net before any coupler is
                // classified.
                InitFittings(net);
                foreach (var fData in _fittingList)
                {
                    InstallCoupler(fData);
                }
            }

            /// <summary>
            /// Sets fitting type and title from the arm count, then lets the cable, tube and gutter
            /// linkers attach data and marks the fitting modified. CUSTOM fittings return at once,
            /// so none of these steps touches them. Example: 3 arms give TRIPLE, 1 or 0 arms give
            /// NONE titled as end of route, 6 arms give NONE with the generic fitting title.
            /// </summary>
            private void InstallCoupler(FittingData fData)
            {
                var armsCount = fData.Arms.Count;
                if (fData.Fitting.FittingType == ScsFittingTypeEnum.CUSTOM)
                    return;

                // Exactly one of the following range checks matches a given count, so the later
                // checks never overwrite an earlier assignment.
                if (armsCount < 2)
                {
                    fData.Fitting.FittingType = ScsFittingTypeEnum.NONE;
                    fData.Fitting.TitleName = LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.EndOfRoute);
                }
                if (armsCount == 2)
                {
                    fData.Fitting.FittingType = ScsFittingTypeEnum.ANGLE;
                    fData.Fitting.TitleName = LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.Angle);
                }
                if (armsCount == 3)
                {
                    fData.Fitting.FittingType = ScsFittingTypeEnum.TRIPLE;
                    fData.Fitting.TitleName = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.FittingTypeName);
                }
                if (armsCount == 4)
                {
                    fData.Fitting.FittingType = ScsFittingTypeEnum.CROSS;
                    fData.Fitting.TitleName = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.FittingTypeName);
                }
                if (armsCount > 4)
                {
                    fData.Fitting.FittingType = ScsFittingTypeEnum.NONE;
                    fData.Fitting.TitleName = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.FittingTypeName);
                }

                // All three linkers run for every non-custom fitting; the fitting is marked
                // modified only after they have attached their data.
                _ccAutoLinker.AttachCableFitting(fData);
                _tbAutoLinker.AttachTubeFitting(fData);
                _gcAutoLinker.AttachGutterFitting(fData);
                fData.Fitting.Modify();
            }

            /// <summary>
            /// Clears the list first, so calling it again on another net never keeps FittingData
            /// from an earlier net.
            /// </summary>
            private void InitFittings(IAcadNet net)
            {
                _fittingList.Clear();

                foreach (var fitting in net.GetNodes<ScsFitting>())
                {
                    var fData = new FittingData(fitting, _fittingTypeQualifier);
                    _fittingList.Add(fData);
                    // Fittings with IsIncutFlag set are saved right after their FittingData is
                    // built.
                    if (fitting.IsIncutFlag)
                    {
                        fitting.SaveMe();
                    }
                }
            }

            /// <summary>
            /// Sorts traces by canal kind, then asks the graph iterator what is connected at
            /// connection point 0 (start) and 1 (end) of each trace; a null id means that end is
            /// free and gets a cork of the matching kind.
            /// </summary>
            private void InstallCorks(IAcadNet net)
            {
                _cableCanalTraces.Clear();
                _gutterTraces.Clear();

                foreach (var trace in net.Nodes.OfType<ScsTrace>())
                {
                    var canal = trace.Canal;
                    // Traces without a canal get no cork.
                    if (canal != null)
                    {
                        if (canal is ScsCabelCanal)
                            _cableCanalTraces.Add(trace);
                        if (canal is ScsGutterCanal)
                            _gutterTraces.Add(trace);
                    }
                }

                // GetNode assigns both ids through out before every check, so these initial values
                // are never read.
                var startTransId = new GlobalId();
                var endTransId = new GlobalId();

                foreach (var trace in _cableCanalTraces)
                {
                    _woHLGraphIterator.GetNode(out startTransId, trace.AcId, 0);
                    _woHLGraphIterator.GetNode(out endTransId, trace.AcId, 1);
                    if (startTransId.IsNull)
                    {
                        InstallCork<ScsCcCork>(trace, 0);
                    }
                    if (endTransId.IsNull)
                    {
                        InstallCork<ScsCcCork>(trace, 1);
                    }
                }

                startTransId = new GlobalId();
                endTransId = new GlobalId();

                foreach (var trace in _gutterTraces)
                {
                    _woHLGraphIterator.GetNode(out startTransId, trace.AcId, 0);
                    _woHLGraphIterator.GetNode(out endTransId, trace.AcId, 1);

                    if (startTransId.IsNull)
                    {
                        InstallCork<ScsGcCork>(trace, 0);
                    }

                    if (endTransId.IsNull)
                    {
                        InstallCork<ScsGcCork>(trace, 1);
                    }
                }
            }

            /// <summary>
            /// Resolves the drawing that owns the trace's paper; an empty name skips the trace. If
            /// that drawing is open it is activated, and the trace is skipped when the active
            /// drawing is not it afterwards. The cork is then built inside a scope that sets the
            /// database for that paper.
            /// </summary>
            private void InstallCork<T>(IAcadObject trace, int cpId)
                where T : AcadNode
            {
                _engProjectService.GetPaperName(trace.AcId.paperId, out var drwName);

                if (string.IsNullOrEmpty(drwName))
                    return;

                if (_cwCadDocService.IsDrawningOpened(drwName))
                {
                    _cwCadDocService.ActivateAcadDrawing(fileName: drwName);

                    _cwCadDocService.GetCurrentDwg(out var currentDrawing);
                    if (currentDrawing != drwName)
                        return;
                }

                using (new DisposableDataBaseSetter(trace.AcId.paperId, _acadDBSetter))
                {
                    // Fills _endPos and _endDirection for this end; the next three lines depend on
                    // them.
                    GetTraceEndInfo(trace, cpId);
                    // The base vector points along the trace's outgoing side: +X for end 1, -X for
                    // start 0. The angle about the Z axis is measured from it to the end
                    // direction, so an end whose direction equals the base gives angle zero.
                    var baseCp = cpId == 1 ? new Point3d(1, 0, 0) : new Point3d(-1, 0, 0);
                    var cAngle = MathUtils.AngleBetweenVectors(baseCp, _endDirection, new Point3d(0, 0, 1));
                    var newCork = CreateNewCork<T>(trace.Net, _endPos, cAngle);
                    // Pending link events are processed before MakeLink, and again together with
                    // CommandEnded after it, whether or not a cork was created.
                    _acadServicesLinkService.CheckEvents();
                    if (newCork != null)
                    {
                        // Connects the cork's connection point 0 to the trace's free end cpId.
                        _acadServicesLinkService.MakeLink(newCork.AcId, 0, trace.AcId, cpId);
                        newCork.UpdateView(false);
                    }
                    _acadServicesLinkService.CheckEvents();
                    _acadServicesLinkService.CommandEnded();
                }
            }

            /// <summary>
            /// Picks the UGO block by cork type; when the lookup fails it writes a localized
            /// message to the console and returns null, and InstallCork then makes no link. A T
            /// that matches neither check keeps the default WoUgoData. The `as T` cast also yields
            /// null if the factory returns another type.
            /// </summary>
            private T CreateNewCork<T>(IAcadNet net, Point3d corkPosition, double angle)
                where T : AcadNode
            {
                var data = new WoUgoData();

                if (typeof(T) == typeof(ScsCcCork) && _woUgoManager.GetUgoData("SCS_CC_CORK", out data) != ErrCode.eOk)
                {
                    _acadArxService.acadConsoleWrite($"\n{LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.UgoNotFound_SCS_CC_CORK)}");
                    return null;
                }

                if (typeof(T) == typeof(ScsGcCork) && _woUgoManager.GetUgoData("SCS_GC_CORK", out data) != ErrCode.eOk)
                {
                    _acadArxService.acadConsoleWrite($"\n{LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.UgoNotFound_SCS_GC_CORK)}");
                    return null;
                }

                // Corks are always placed with a +Z normal, the same axis used for the angle in
                // InstallCork.
                var normal = new Point3d(0, 0, 1);

                return _woObjectFactory.CreateObject(net, data, typeof(T), corkPosition, angle, normal) as T;
            }

            /// <summary>
            /// Opens the trace through a wrapper only long enough to read the position and
            /// direction of connection point cpId into the helper's fields; the using block
            /// disposes the wrapper even if a read throws.
            /// </summary>
            private void GetTraceEndInfo(IAcadObject trace, int cpId)
            {
                using (var workWith = _acadServicesWoFactory.NewWsWoWrapper())
                {
                    workWith.WorkWith(trace.AcId);
                    workWith.Open();
                    _endPos = workWith.WoLinks.GetCpPosition(cpId);
                    _endDirection = workWith.WoConnector.Direction(cpId);
                    workWith.Close();
                }
            }

            /// <summary>
            /// Scratch values for the trace end being corked; only valid between GetTraceEndInfo
            /// and the CreateNewCork call that follows it.
            /// </summary>
            private Point3d _endPos;
            private Point3d _endDirection;

            /// <summary>
            /// Cable canal traces collected by InstallCorks; cleared at its start and at the end of
            /// InstallFittings.
            /// </summary>
            private readonly List<ScsTrace> _cableCanalTraces = new List<ScsTrace>();

            /// <summary>
            /// Gutter canal traces collected by InstallCorks, with the same lifetime as
            /// _cableCanalTraces.
            /// </summary>
            private readonly List<ScsTrace> _gutterTraces = new List<ScsTrace>();

            /// <summary>
            /// FittingData for every ScsFitting in the pass-two net, filled by InitFittings and
            /// consumed by InstallCouplers.
            /// </summary>
            private readonly List<FittingData> _fittingList = new List<FittingData>();
            private readonly IAcadArxService _acadArxService;
            private readonly IWoObjectFactory _woObjectFactory;
            private readonly ICcAutoLinker _ccAutoLinker;
            private readonly ITbAutoLinker _tbAutoLinker;
            private readonly IGcAutoLinker _gcAutoLinker;
            private readonly IFittingTypeQualifier _fittingTypeQualifier;
            private readonly IAcadDBSetter _acadDBSetter;
            private readonly IWoUgoManager _woUgoManager;
            private readonly IWoFactory _acadServicesWoFactory;
            private readonly IEngProjectService _engProjectService;
            private readonly ICwCadDocService _cwCadDocService;
            private readonly IAcadWoLinker _acadServicesLinkService;
            private readonly IWoHLGraphIterator _woHLGraphIterator;
        }

        /// <summary>
        /// The component's copies of its injected services, passed unchanged into every helper it
        /// builds.
        /// </summary>
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IAcadArxService _acadArxService;
        private readonly ICcAutoLinker _ccAutoLinker;
        private readonly ITbAutoLinker _tbAutoLinker;
        private readonly IGcAutoLinker _gcAutoLinker;
        private readonly IFittingTypeQualifier _fittingTypeQualifier;
        private readonly IAcadDBSetter _acadDBSetter;
        private readonly IWoUgoManager _acadServicesUgo;
        private readonly IAcadWoLinker _acadServicesLinkService;
        private readonly ICwCadDocService _cwCadDocService;
        private readonly IEngProjectService _engProjectService;
        private readonly IWoHLGraphIterator _woHLGraphIterator;
        private readonly IWoFactory _acadServicesWoFactory;
        private readonly IAcadNetFactory _netFactory;
        private readonly ICursor _cursor;
        private readonly IObjectDefaultDataSetterContainer _defaultDataSetter;
        private readonly IFittingCreatorFactory _fittingCreatorFactory;
    }
}
