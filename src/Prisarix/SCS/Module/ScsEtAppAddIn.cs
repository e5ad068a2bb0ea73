/*
 * Adds one command, with the same caption, to both a toolbar and a main menu of the ET
 * application. Clicking it takes the current net from the ET model service, runs auto-tracing on
 * it, and then marks its objects. The component hands itself to the model service in Initialize.
 * Each read of Toolbars or Menus builds a new menu, so no menu objects are kept between reads.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Et;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.EtModel;
using Prisarix.Platform.Localization;
using Prisarix.SCS.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Images = Prisarix.SCS.Images;
using ScsCoreLocT = Prisarix.SCS.Localization.ScsCoreLocalizationDictionary;

namespace Prisarix.SCS.Module
{
    [Component]
    public sealed class ScsEtAppAddIn : CwComponent, IEtApplicationAddIn, IScsEtAppAddIn
    {
        private readonly IScsMarkService _scsMarkService;
        private readonly IScsAutoTracer _scsAutoTracer;
        private readonly IEtModelService _etModelService;

        public ScsEtAppAddIn(
            IScsMarkService scsMarkService,
            IScsAutoTracer scsAutoTracer,
            IEtModelService etModelService)
        {
            this._scsMarkService = scsMarkService;
            this._scsAutoTracer = scsAutoTracer;
            this._etModelService = etModelService;
        }

        /// <inheritdoc />
        public override void Initialize()
        {
            // The constructor only stores its dependencies, so handing the instance to the model
            // service happens here rather than at construction.
            this._etModelService.AddEtAppAddIn(this);
        }

        /// <inheritdoc />
        List<IEtToolbar> IEtApplicationAddIn.Toolbars
        {
            get
            {
                // A new toolbar is created on every read of the property, so each caller gets its
                // own object.
                var scsMenu = new EtToolbar(SysLocT.ScsJavaScsElements);
                FillMenu(
                    scsMenu);
                return new List<IEtToolbar>
                       {
                           scsMenu
                       };
            }
        }

        /// <inheritdoc />
        List<IEtMainMenuItem> IEtApplicationAddIn.Menus
        {
            get
            {
                var scsMenu = new EtMainMenuItem(SysLocT.ScsJavaScsElements);
                FillMenu(
                    scsMenu);
                return new List<IEtMainMenuItem>
                       {
                           scsMenu
                       };
            }
        }

        /// <summary>
        /// The toolbar and the main menu both use this method, so they carry the same single item,
        /// icon and click handler.
        /// </summary>
        private void FillMenu(
            IEtMenu scsMenu)
        {
            var mmItem = scsMenu.AddMenuItem(
                ScsCoreLocT.ОбновитьМодель);
            mmItem.Image = Images.scsmarkmng;
            mmItem.ClickDelegate =
                MarkMasterCmd;
        }

        /// <summary>
        /// This is the click handler. It returns without doing anything when the model service has
        /// no net loaded.
        /// </summary>
        private void MarkMasterCmd(
            MenuItemClickEventArgs eventArgs)
        {
            var net = this._etModelService.Net;
            if (net == null)
            {
                return;
            }

            // Tracing runs before marking, so the marks are assigned to the net as the tracer left
            // it.
            this._scsAutoTracer.AutoTrace(net);

            this._scsMarkService.MarkObjects(
                net);
        }

        /// <inheritdoc />
        List<IEtTab> IEtApplicationAddIn.Tabs
        {
            // This add-in contributes no tabs and returns an empty list rather than null.
            get => new List<IEtTab>();
        }

        /// <inheritdoc />
        void IEtApplicationAddIn.OnShowEtForm()
        {
        }
    }
}
