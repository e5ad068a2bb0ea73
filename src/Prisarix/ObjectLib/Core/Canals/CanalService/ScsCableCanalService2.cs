/*
 * Entry points for interactive canal commands. Each interactive command builds an options object
 * and opens a floating property page owned by the CAD window. It then shows the page, hands the
 * options and the page to the router service, and closes the page in a finally block, so the page
 * closes even when routing throws. The class also acts as the link service for grooming items and
 * applies mount-system settings to canals or vertical segments through the shared CanalOptions
 * singleton. GetRoots supplies the top-level canal categories, but only when the mount-system
 * database is available.
 */
using System;
using System.Collections.Generic;
using System.Windows.Interop;

using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.ModuleBase;
using Prisarix.SCS;
using Prisarix.Utils;

using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.TraceRouter;

namespace Prisarix.ObjectLib.Core.Canals.CanalService
{
    [ComponentAttribute]
    public sealed class ScsCableCanalService2 : CwComponent, IScsCableCanalService2, IScsCanalDbLinkService
    {
        readonly IScsCableCanalRouterService _scsCableCanalRouterService;
        readonly ICaeObjectHighlightService _caeObjectHighlightService;
        readonly IDatabaseProxyComponent _databaseProxyComponent;
        readonly IEngProjectService _engProjectService;

        public ScsCableCanalService2(
            IScsCableCanalRouterService scsCableCanalRouterService,
            ICaeObjectHighlightService caeObjectHighlightService,
            IDatabaseProxyComponent databaseProxyComponent,
            IEngProjectService engProjectService)
        {
            _scsCableCanalRouterService = scsCableCanalRouterService;
            _caeObjectHighlightService = caeObjectHighlightService;
            _databaseProxyComponent = databaseProxyComponent;
            _engProjectService = engProjectService;
        }

        /// <summary>
        /// Assigns this instance to a static property, so when more than one instance is
        /// initialized, the last one to run becomes the link service that GroomingItem uses.
        /// </summary>
        public override void Initialize()
        {
            GroomingItem.LinkService = this;
        }

        /// <summary>
        /// Used canals are refreshed before the page is built, so the model sees the current set.
        /// Setting the WPF owner to the CAD window handle keeps the page above that window and
        /// makes it minimize along with it.
        /// </summary>
        FloatingPropertyPage CreateFloatingWindow(FloatingPropertyPageViewModel model)
        {
            CanalOptions.Instance.RefreshUsedCanals();

            var vm = new FloatingPropertyPage(model, _engProjectService);

            var helper = new WindowInteropHelper(vm);
            helper.Owner = _engProjectService.GetCadWindowHandle();

            return vm;
        }

        #region IScsCableCanalService2 Members

        /// <summary>
        /// Uses the shared CanalRouteOptions singleton, so any values left by an earlier command,
        /// such as TakeHeightFromHObject, are still in effect here.
        /// </summary>
        public void TraceRouteTwoObjects()
        {
            var options = CanalRouteOptions.Instance;

            var FloatingPrPage = CreateFloatingWindow(options);

            try
            {
                FloatingPrPage.Show();
                _scsCableCanalRouterService.TraceRouteTwoObjectsCommand(options, FloatingPrPage);
            }
            finally
            {
                // Highlighting is cleared before the page closes, whether the command finished or
                // threw.
                _caeObjectHighlightService.Reset();
                FloatingPrPage.Close();
            }
        }

        /// <summary>
        /// Returns an empty list when no DbCcMountSystem database exists. Otherwise it returns
        /// three roots in the fixed order Cable, Tray, Duct.
        /// </summary>
        public List<DbKitItem> GetRoots()
        {
            var result = new List<DbKitItem>();

            if (_databaseProxyComponent.GetDb(typeof(DbCcMountSystem)) == null)
                return result;

            var cable = new DataCanalCategory(ScsCanalTypeEnum.Cable);
            result.Add(cable);

            var tray = new DataCanalCategory(ScsCanalTypeEnum.Tray);
            result.Add(tray);

            var duct = new DataCanalCategory(ScsCanalTypeEnum.Duct);
            result.Add(duct);

            return result;
        }

        public void AddCanalToTrace()
        {
            // A new options object is made on each call, so nothing carries over between runs,
            // unlike the singleton used by the trace commands.
            var options = new CanalToTraceOptions();
            var fpp = CreateFloatingWindow(options);

            try
            {
                fpp.Show();
                RouteCanal(options, fpp);
            }
            finally
            {
                fpp.Close();
            }
        }

        void RouteCanal(ITraceDataSetter canalDataSetter, FloatingPropertyPage floatingWindow)
        {
            _scsCableCanalRouterService.RouteCanalCommand(canalDataSetter, floatingWindow);
        }

        /// <summary>
        /// Runs without a floating page or options, because the router service does all the work.
        /// </summary>
        public void RemCanalFromTrace()
        {
            _scsCableCanalRouterService.UnrouteCanal();
        }

        public void AddCanalTrace()
        {
            AddCanalTraceInternal(false);
        }

        public void AddCanalTraceFrom()
        {
            AddCanalTraceInternal(true);
        }

        /// <summary>
        /// The flag is written into the singleton before the page opens, and it persists afterward.
        /// For example, after AddCanalTraceFrom, TakeHeightFromHObject stays true for
        /// TraceRouteTwoObjects until the next AddCanalTrace sets it back to false.
        /// </summary>
        void AddCanalTraceInternal(Boolean drawFromFlag)
        {
            var options = CanalRouteOptions.Instance;
            options.TakeHeightFromHObject = drawFromFlag;
            var vm = CreateFloatingWindow(options);

            try
            {
                vm.Show();
                RouteTrace(options, vm);
            }
            finally
            {
                vm.Close();
            }
        }

        void RouteTrace(ITraceDataSetter canalDataSetter, FloatingPropertyPage floatingWindow)
        {
            _scsCableCanalRouterService.RouteTraceCommand(canalDataSetter, floatingWindow);
        }

        /// <summary>
        /// Unlike the other non-singleton command, this one also clears highlighting in its finally
        /// block.
        /// </summary>
        public void AddCanalVTrace()
        {
            var options = new VerticalCanalOptions();
            var fpp = CreateFloatingWindow(options);

            try
            {
                fpp.Show();
                RouteVerticalTraces(options, fpp);
            }
            finally
            {
                _caeObjectHighlightService.Reset();
                fpp.Close();
            }
        }

        void RouteVerticalTraces(ITraceDataSetter canalDataSetter, FloatingPropertyPage floatingWindow)
        {
            _scsCableCanalRouterService.RouteVerticalTracesCommand(canalDataSetter, floatingWindow);
        }

        #endregion

        #region IScsCanalDbLinkService Members

        /// <summary>
        /// A canal inside a vertical segment goes to the other overload, passing the canal's own
        /// mount frequency. Otherwise the main owner must be an AcadNode, or the method returns
        /// without changing anything.
        /// </summary>
        void IScsCanalDbLinkService.SetMountSystem(DbCanalMountSystem mountSystem, IScsCanal canal)
        {
            Guard.ThrowIf.Argument.IsNull(canal, nameof(canal));

            var owner = canal.ParentObject;

            if (owner is ScsVerticalStructSegment segment)
            {
                ((IScsCanalDbLinkService)this).SetMountSystem(mountSystem, canal.MountFreq, segment);
                return;
            }

            var node = canal.MainAcadNodeOwner as AcadNode;
            if (node == null) return;

            CanalOptions.Instance.SetCanalRouteOptions(mountSystem, canal.MountFreq);
            // Uses the single-argument SetDataToTrace, whereas the segment overload passes false
            // explicitly.
            CanalOptions.Instance.SetDataToTrace(node as ITraceObject);
        }

        /// <summary>
        /// Route options are set first in both branches, so SetDataToTrace always runs against the
        /// new mount system and frequency.
        /// </summary>
        void IScsCanalDbLinkService.SetMountSystem(DbCanalMountSystem mountSystem, Double mountFrequency, IAcadObject traceObject)
        {
            Guard.ThrowIf.Argument.IsNull(traceObject, nameof(traceObject));

            CanalOptions.Instance.SetCanalRouteOptions(mountSystem, mountFrequency);
            var obj = traceObject as ScsVerticalStructSegment;
            if (obj == null)
            {
                CanalOptions.Instance.SetDataToTrace(traceObject, false);
                return;
            }

            // For vertical segments, the trace data is applied inside a RecreateCanalCookie scope
            // that is disposed straight after.
            using(new RecreateCanalCookie(obj))
            {
                CanalOptions.Instance.SetDataToTrace(obj, false);
            }
        }
        #endregion
    }
}
