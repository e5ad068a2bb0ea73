/*
 * Models a trace-dependent cork element that is its own specification root. It takes its title
 * from localization and accepts only low cable fittings as children. It orients itself along the
 * trace it belongs to, and after each view recalculation it asks that trace to update it. Its
 * default graphic is one sphere on the object's layer.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.SCS
{
    [SpecTableRoot]
    [UgoType(2088, Text = WireCommonLocalizationDictionary.zCableGutterCork_Text, Version = Version, IsShowInPropPage = false)]
    public class ScsGcCork : TraceDependentObject, IDbSpecificationObject, IFittingContainerObject, IFitDirectionToTraceObject
    {
        #region const

        /// <summary>
        /// Версия объекта
        /// </summary>
        public const int Version = 6;
        #endregion
        #region ctor

        public ScsGcCork(IAcadNet net, IContainer container) : base(net)
        {
            // SetTitleName performs this same assignment.
            TitleName = WireCommonLocalizationDictionary.zCork_Text.Localize();
        }
        /// <summary>
        /// Delegates to the two-argument constructor with a container resolved from the platform.
        /// </summary>
        public ScsGcCork(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>()) { }
        #endregion

        #region DependentObject

        protected override IDbObject EmptyDbRef() => DbScsGcFitting.EmptyObjRef;
        /// <summary>
        /// Gives the cork's title followed by one line per child ScsGcFitting title, e.g. two child
        /// fittings give three lines.
        /// </summary>
        protected override string GetTooltipString()
        {
            string res = TitleName;
            List<ScsGcFitting> list = GetChildren<ScsGcFitting>();
            foreach (ScsGcFitting item in list)
            {
                res += "\n" + item.TitleName;
            }
            return res;
        }
        #endregion

        #region IDbIdProvider

        /// <summary>
        /// The cork has no database record of its own: DbId always reads -1 and writes are ignored.
        /// </summary>
        public int DbId { get => -1; set { } }
        #endregion
        #region IFittingContainerObject

        /// <summary>
        /// Only fittings whose FittingType is CableLow pass; every other type is rejected.
        /// </summary>
        public bool CableFittingFilter(DbScsGcFitting fitt)
        {
            if (fitt.FittingType == ScsGutterFittingTypeEnum.CableLow)
                return true;
            return false;
        }
        #endregion

        #region SCS

        public void SetTitleName() => TitleName =
            WireCommonLocalizationDictionary.zCork_Text.Localize();
        #endregion

        #region Public

        ///<summary>
        /// Получить иконку объекта
        ///<remarks>Метод используется без указателя "new" для быстрого доступа к иконке</remarks>
        ///</summary>
        public override Enum Image => ObjectLib.WireCommon.Db.Images.sGutterCork;
        #endregion

        #region IDbSpecificationObject

        #region SpecBase

        /// <summary>
        /// Quantity in the specification; starts at 1 and can be overwritten.
        /// </summary>
        public double SpecCount { get; set; } = 1;
        /// <summary>
        /// Always reports no child specification objects, whatever filters are passed.
        /// </summary>
        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) =>
            new List<IDbSpecificationObject>();
        public bool IsSpec { get => true; set { } }
        #endregion
        #endregion

        #region TraceDependentObject

        protected override void OnRecalcView()
        {
            base.OnRecalcView();
            // The base recalculation runs first; then the trace holding this object, if there is
            // one, is asked to update it, and with no trace the call is skipped.
            AcadTrace.GetElementTrace(this)?.UpdateObjectOnThisTrace(this, true);
        }
        #endregion

        #region IFitDirectionToTraceObject

        /// <summary>
        /// Takes the trace direction at connection point cpInd and applies it as the UGO rotation.
        /// For index 0 the direction is negated; any other index uses it as returned.
        /// </summary>
        public void FitDirection(AcadTrace tbTrace, int cpInd)
        {
            Point3d direction = tbTrace.GetDirection(cpInd);
            if (cpInd == 0)
                direction *= -1;
            SetUgoRotation(direction);
        }

        /// <summary>
        /// The default view is a single sphere view part at the local origin with size 1.0.
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            return new List<IViewPart>()
            {
                new SphereViewPart(new Point3d(0, 0, 0), 1.0, LayerName),
            };
        }
        #endregion
    }
}
