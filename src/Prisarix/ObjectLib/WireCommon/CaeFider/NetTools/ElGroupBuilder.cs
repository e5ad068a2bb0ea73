/*
 * Rebuilds every feeder group of a drawing net and the wiring derived from it, both on request and
 * whenever a net finishes loading. The build runs in a fixed sequence. Phase-thread data and
 * Dijkstra trace segments are cleared, and each group gets a freshly built ElGroupNet attached to
 * it. Then wires are retraced, control cables are traced and canals are filled. Finally, segment
 * titles are refreshed and modified model objects are saved. GetNetGroups only reads back the
 * group nets attached by an earlier build.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.EtModel;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.NetTools
{
    /// <summary>
    /// Построитель групп ВЛ
    /// </summary>
    [Component]
    public sealed class ElGroupBuilder : CwComponent, IElGroupBuilder, IEtModelOnLoadNetHandler
    {
        private readonly ICanalWireTracer _canalWireTracer;

        private readonly IScsControlCableMaster
            _scsControlCableMaster;

        private readonly IScsCanalFillerService _scsCanalFillerService;

        private readonly IDatabaseProxyComponent _databaseProxyComponent;

        private readonly ICaseMastersObserver _caseMastersObserver;


        public ElGroupBuilder(ICanalWireTracer canalWireTracer,
            IScsControlCableMaster scsControlCableMaster,
            IScsCanalFillerService canalFillerService,
            ICaseMastersObserver caseMastersObserver,
            IDatabaseProxyComponent databaseProxyComponent)
        {
            Guard.ThrowIf.Argument.IsNull(caseMastersObserver, nameof(caseMastersObserver));
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
            Guard.ThrowIf.Argument
                .IsNull(canalFillerService, nameof(canalFillerService));
            Guard.ThrowIf.Argument
                .IsNull(scsControlCableMaster, nameof(scsControlCableMaster));
            Guard.ThrowIf.Argument.IsNull(canalWireTracer, nameof(canalWireTracer));
            _databaseProxyComponent = databaseProxyComponent;
            _canalWireTracer = canalWireTracer;
            _scsControlCableMaster = scsControlCableMaster;
            _scsCanalFillerService = canalFillerService;
            _caseMastersObserver = caseMastersObserver;
        }

        /// <summary>
        /// Acts as a load handler so groups are built as soon as a net is loaded; the returned list
        /// is discarded.
        /// </summary>
        public void NetLoaded([NotNull] IAcadNet net)
        {
            BuildNetGroups(net);
        }

        public List<ElGroupNet> BuildNetGroups([NotNull] IAcadNet net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            //Получаем найденные ВЛ из сети
            var groups = GetGroups(net);

            // Phase-thread info is cleared here before tracing and again after canal filling, so
            // no phase data is left over from a previous build or from the intermediate steps.
            ClearPhaseThreadsInfo(net);

            //Инициализируем исходные данные для поиска
            net.DijkstraAlgorithm.Initialize();

            // Runs after Initialize and clears thread data on every Dijkstra trace segment, so
            // threads left from a previous build are gone before the groups are rebuilt.
            ClearTraceSegments(net);


            var buildNetGroups = new List<ElGroupNet>();
            foreach (var group in groups)
            {
                var elGroupNet = new ElGroupNet(group,
                    _canalWireTracer,
                    _databaseProxyComponent,
                    _caseMastersObserver);
                elGroupNet.Build();

                buildNetGroups.Add(elGroupNet);

                // Attaching the net to its group is what lets GetNetGroups return it later without
                // rebuilding.
                group.FiderGroupNet = elGroupNet;
            }

            // Wire retracing runs once, after every group net has been built, and is followed by
            // control-cable tracing and canal filling on the same net.
            _canalWireTracer.RetraceWires(net, groups, false);

            _scsControlCableMaster.TraceWires(net);

            _scsCanalFillerService.FillCanals(net);

            RefreshGroupSegmentTitleNames(net);
            ClearPhaseThreadsInfo(net);

            // Groups are notified only after the whole net, including canals and segment titles,
            // has been rebuilt.
            foreach (var group in groups)
            {
                group.OnGroupBuild();
            }

            // Saves the objects marked as modified during the build.
            net.ModelObjects.SaveMeModifiedObjects();

            return buildNetGroups;
        }

        private void RefreshGroupSegmentTitleNames(IAcadNet net)
        {
            foreach (ElGroupSegment m in net.GetNodes<ElGroupSegment>())
            {
                m.UpdateTitleName();
            }
        }

        public List<ElGroupNet> GetNetGroups(IAcadNet net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            var groups = GetGroups(net);

            var netGroups = new List<ElGroupNet>();
            foreach (var g in groups)
            {
                // Groups that were never built have no net and are skipped, so the result can be
                // shorter than the group count or empty.
                if (g.FiderGroupNet != null)
                {
                    netGroups.Add(g.FiderGroupNet);
                }
            }
            return netGroups;
        }

        private void ClearTraceSegments(IAcadNet net)
        {
            foreach (var t in net.DijkstraAlgorithm.DijTraceSegments)
            {
                t.Content<WireTraceSegmentData>().ClearThreads(GlobalId.Null);
            }
        }

        private IReadOnlyList<CAE.CaeFider> GetGroups(IAcadNet net)
        {
            return net.GetNodes<CAE.CaeFider>();
        }

        /// <summary>
        /// Метод очищает информацию о фазных проводах/кабелях объектов
        /// </summary>
        /// <param name="net">Сеть, в которой находятся объекты</param>
        private void ClearPhaseThreadsInfo(IAcadNet net)
        {
            foreach (var o in net.Nodes.OfType<IWireThreadObject>())
            {
                o.ClearPhaseThreads();
            }
        }
    }
}
