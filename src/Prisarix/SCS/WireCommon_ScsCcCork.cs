/*
 * Defines a cork object that sits on a trace, plus a component that gives new corks their default
 * layer. The cork is a specification root that counts as 1 by default and is always flagged as a
 * spec item. Its DbId is fixed at -1, and its catalog selector offers only DbScsCableFitting
 * entries of type CableCork. After each view recalculation it asks its trace to update it, and
 * FitDirection turns it along the trace at a connection point. Its tooltip lists the titles of its
 * child cable fittings under its own title.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Guard;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.SCS
{
    /// <summary>
    /// Spec table root whose children are the cable fittings listed in its tooltip.
    /// </summary>
    [SpecTableRoot]
    [UgoType((int)ScsDevices.Cork, Text = WireCommonLocalizationDictionary.ScsCcCorkUgoName, Version = Version, IsShowInPropPage = false)]
    public class ScsCcCork : TraceDependentObject, IDbSpecificationObject, IFittingContainerObject
    {
        /// <summary>
        /// Used only to open the filtered fitting selector in DbIdPropDataObjectSelector.
        /// </summary>
        private readonly IDatabaseProxyComponent _databaseProxyComponent;

        public const int Version = 7;

        /// <summary>
        /// Number of items this object adds to the specification; starts at 1 and can be set
        /// freely.
        /// </summary>
        public double SpecCount { get; set; } = 1;

        /// <summary>
        /// Constructor by <see cref="IAcadNet"/>
        /// </summary>
        public ScsCcCork(IAcadNet net, IContainer container) : base(net)
        {
            // Localized title set at construction; SetTitleName reapplies the same text.
            TitleName = LocalizationManager.Localize(WireCommonLocalizationDictionary.ScsCorkName);
            // The container is taken as a parameter; the single-argument constructor passes the
            // platform container.
            _databaseProxyComponent = container.ResolveNotNull<IDatabaseProxyComponent>();
        }

        /// <summary>
        /// Constructor by <see cref="IAcadNet"/>
        /// </summary>
        public ScsCcCork(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        /// <inheritdoc />
        protected override IDbObject EmptyDbRef()
        {
            // The empty reference comes from DbScsGcFitting, not from the cable fitting type that
            // the selector uses.
            return DbScsGcFitting.EmptyObjRef;
        }

        /// <inheritdoc />
        protected override string GetTooltipString()
        {
            var tooltip = TitleName;
            // Each child fitting title is added on its own line; with no children the tooltip is
            // just the title.
            foreach (var fitting in GetChildren<ScsCableFitting>())
                tooltip = tooltip + "\n" + fitting.TitleName;
            return tooltip;
        }

        #region SpecFitting

        /// <inheritdoc />
        public int DbId
        {
            // Writes are ignored and reads give -1, so the selector always opens with -1 as the
            // current id.
            set { }
            get => -1;
        }

        /// <inheritdoc />
        public Type DbIdPropType => typeof(DbScsCableFitting);

        /// <inheritdoc />
        public IDataObject DbIdPropDataObjectSelector() =>
            _databaseProxyComponent.SelectDataObject<DbScsCableFitting>(CableFittingFilter, typeof(DbScsCableFitting),
                DbId);

        /// <summary>
        /// Selector filter: accepts a catalog fitting only when its type is CableCork.
        /// </summary>
        public bool CableFittingFilter(DbScsCableFitting fitt)
        {
            if (fitt.FittingType == ScsCableFittingTypeEnum.CableCork)
                return true;
            return false;
        }
        #endregion SpecFitting

        public void SetTitleName() => TitleName = LocalizationManager.Localize(WireCommonLocalizationDictionary.ScsCorkName); 

        /// <inheritdoc />
        public override Enum Image => ObjectLib.WireCommon.Db.Images.ScsCorkImage;

        /// <inheritdoc />
        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
          => new List<IDbSpecificationObject>();

        /// <summary>
        /// Always true; the setter discards its value.
        /// </summary>
        public bool IsSpec
        {
            get => true;
            set { }
        }

        protected override void OnRecalcView()
        {
            base.OnRecalcView();
            // Finds the trace holding this element after the base recalculation; with no trace
            // nothing more happens.
            var tbTrace = AcadTrace.GetElementTrace(this);
            tbTrace?.UpdateObjectOnThisTrace(this, true);
        }

        public void FitDirection(AcadTrace tbTrace, int cpInd)
        {
            // The direction at connection point 0 is reversed, so a trace direction of (1,0,0)
            // there gives (-1,0,0); other points keep the trace direction.
            Point3d dir = tbTrace.GetDirection(cpInd);
            if (cpInd == 0)
                dir = dir * -1;
            SetUgoRotation(dir);
        }

        /// <summary>
        /// Default graphics: one sphere at the local origin on the object's layer.
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts()
            => new List<IViewPart>{new SphereViewPart(new Point3d(0, 0, 0), 1, LayerName)};
    }

    /// <summary>
    /// Registered as a component so the default-data pipeline applies it to each new ScsCcCork.
    /// </summary>
    [Component]
    internal sealed class ScsCcCorkDefaultLayerSetter : IDefaultDataSetterT<ScsCcCork>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public ScsCcCorkDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // Throws at construction when no layer setter is supplied.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            _defaultLayerSetter = defaultLayerSetter;
        }

        /// <inheritdoc />
        public void SetupObject(ScsCcCork objToSetup)
        {
            // Corks get the "ScsFitting" default layer key.
            _defaultLayerSetter.SetDefaultLayer(objToSetup, "ScsFitting");
        }
    }
}
