/*
 * Wraps a CAD object as an item for the floating property page tree. Text adds the object's
 * database name to its tree text when there is one. ShowOnPlan zooms to and selects the object's
 * main owner node on the plan, then activates the CAD window. The contour properties look up the
 * room, floor, building area, zone and territory contours of that owner, and yield null (an empty
 * list for zones) when the object has no owner. The attribute attaches TreeFloatingPpItemMenu as
 * the property grid menu for these items.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Properties;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.CAE.TreeFloatingPropertyPage
{
    [PropertyGridMenuProvider(typeof(TreeFloatingPpItemMenu))]
    public class TreeFloatingPpItem : ItemComposite, ITreeFloatingPpItem, IContourContext
    {
        private readonly IAcadObject _acadObject;
        private readonly ICadShowOnPlanService _cadShowOnPlanService;
        private readonly IEngProjectService _engProjectService;

        /// <summary>
        /// No null checks happen here. The services are used only when ShowOnPlan runs.
        /// </summary>
        protected TreeFloatingPpItem(IAcadObject acadObject, ICadShowOnPlanService cadShowOnPlanService, IEngProjectService engProjectService)
        {
            _acadObject = acadObject;
            _cadShowOnPlanService = cadShowOnPlanService;
            _engProjectService = engProjectService;
        }

        /// <summary>
        /// TreeFloatingPpItemConstructor finds item classes by a constructor taking only
        /// IAcadObject. GetConstructor(Type[]) sees public constructors only, so derived item
        /// classes need a public one that chains to this.
        /// </summary>
        protected TreeFloatingPpItem(IAcadObject acadObject) : this(acadObject, CwPlatform.ResolveNotNull<ICadShowOnPlanService>(), CwPlatform.ResolveNotNull<IEngProjectService>())
        {
        }

        public IAcadObject Object => _acadObject;

        /// <summary>
        /// The setter discards values. Example: TreeText "Pump" with DbName "Lib" gives "Pump
        /// (Lib)", while a null or empty DbName gives just "Pump".
        /// </summary>
        public override string Text
        {
            get
            {
                var dbName = _acadObject.DbRef?.DbName;
                return string.IsNullOrEmpty(dbName) ? _acadObject.TreeText : $"{_acadObject.TreeText} ({dbName})";
            }
            set {}
        }

        public void ShowOnPlan()
        {
            var mainAcadNodeOwner = _acadObject.MainAcadNodeOwner;
            // An object without a main owner node cannot be located on the plan, so nothing is
            // shown and the CAD window is not activated.
            if (mainAcadNodeOwner == null)
            {
                return;
            }

            // Zooms at scale 0.5 and selects the owner without waiting for input. The CAD window
            // is activated afterwards so the user sees the result.
            _cadShowOnPlanService.ShowObject(mainAcadNodeOwner.AcId, new Acad.Module.ShowObjectSettings { ZoomScale = 0.5, Select = true, WaitUserInput = false});
            CadWindowHelper.ActivateCadWindow(_engProjectService);
        }

        /// <summary>
        /// Only objects that implement IObjectView are refreshed. Others are silently skipped.
        /// </summary>
        protected void UpdateObjectView()
        {
            (_acadObject as IObjectView)?.UpdateView(false);
        }

        public virtual IRoomContour RoomContour => _acadObject.MainAcadNodeOwner?.GetContour<IRoomContour>();

        public virtual Acad.BuildingModel.IBuildingModelFloorContour FloorContour => _acadObject.MainAcadNodeOwner?.GetContour<Acad.BuildingModel.IBuildingModelFloorContour>();

        public virtual Acad.Ifaces.Contours.IBimBuildingAreaContour BuildingAreaContour => _acadObject.MainAcadNodeOwner?.GetContour<Acad.Ifaces.Contours.IBimBuildingAreaContour>();

        /// <summary>
        /// Unlike the single-contour properties, this collects every parent zone contour and falls
        /// back to an empty list rather than null, so callers can enumerate it directly.
        /// </summary>
        public virtual IReadOnlyList<Acad.Ifaces.Contours.IBimZoneAreaContour> ZoneAreaContours => _acadObject.MainAcadNodeOwner?.GetAllParentContours<Acad.Ifaces.Contours.IBimZoneAreaContour>() ?? new List<Acad.Ifaces.Contours.IBimZoneAreaContour>();

        public virtual Acad.Ifaces.Contours.IBimTerritoryAreaContour TerritoryAreaContour => _acadObject.MainAcadNodeOwner?.GetContour<Acad.Ifaces.Contours.IBimTerritoryAreaContour>();
    }
}
