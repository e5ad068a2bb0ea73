/*
 * Defines the SCS fitting, a trace-dependent symbol that is a root for specification tables. It
 * keeps the fitting type and the angle type, which the dynamic filter shows only for angle
 * fittings. It also keeps four arm size limits that default to -1; ArmsSizes packs them into a
 * FittingArmSizes object or unpacks them from one. Its tooltip is its own title followed by the
 * titles of its ScsGcFitting, ScsCableFitting and ScsTubeFitting children. The volume incut flag
 * is read from the wrapper on attach, and on save both it and the wrapper flag are cleared.
 */
using Images = Prisarix.ObjectLib.WireCommon.Db.Images;
using System;
using Prisarix.Acad;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Module;
using Prisarix.Acad.Objects;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using static Prisarix.ObjectLib.WireCommon.Canals.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Canals
{
    /// <summary>
    /// УГО для размещения таблиц фитингов
    /// </summary>
    [UgoType((int)ScsDevices.Fitting, Text = CaeProjectLocalizationDictionary.UGO_SCS_FITTING,
        IsShowInPropPage = false, Version = 8)]
    [SpecTableRoot]
    public sealed class ScsFitting : TraceDependentObject, IDbSpecificationObject, IScsFitting
    {
        /// <summary>
        /// The same number, 8, is given as Version in the UgoType attribute on the class.
        /// </summary>
        public const int Version = 8;

        #region Public props

        /// <summary>
        /// Признак вырезания из волюма
        /// </summary>
        public bool IsIncutFlag { get; set; } = true;
        /// <summary>
        /// Always reads -1 and the setter discards what it is given, so the fitting never holds a
        /// database id of its own.
        /// </summary>
        public int DbId { get => -1; set { } }
        /// <summary>
        /// Тип фитинга
        /// </summary>
        [UgoProperty]
        [PropertyOrder(201)]
        [PropertyAttribute(Category = PlatformLocalizationDictionary.PROJECT_CAE_PROPGRID_CATEGORY_CABLE_FITTING,
            Text = WireCommonLocalizationDictionary.SCS_COMPONENT_TYPE)]
        public ScsFittingTypeEnum FittingType { get; set; }

        /// <summary>
        /// Тип угла
        /// </summary>
        [PropertyOrder(203)]
        [PropertyAttribute(Category = PlatformLocalizationDictionary.PROJECT_CAE_PROPGRID_CATEGORY_CABLE_FITTING,
            Text = WireCommonLocalizationDictionary.SCS_ANGLE_TYPE)]
        [UgoProperty]
        [DynamicPropertyFilter(typeof(ScsFittingTypeIsAngle))]
        public ScsAngleType AngleType { get; set; }

        /// <summary>
        /// Берет ли фитинг участие в спецификации
        /// </summary>
        public bool IsSpec { get => true; set { } }

        /// <summary>
        /// Количество для спецификации рамки
        /// </summary>
        public double SpecCount { get; set; } = 1.0;

        /// <summary>
        /// Максимальная ширина полки
        /// </summary>
        [UgoProperty]
        public double MaxW { get; set; } = -1;

        /// <summary>
        /// Максимальный диаметр
        /// </summary>
        [UgoProperty]
        public double MaxD { get; set; } = -1;

        /// <summary>
        /// Минимальная ширина полки
        /// </summary>
        [UgoProperty]
        public double MinW { get; set; } = -1;

        /// <summary>
        /// Минимальный диаметр
        /// </summary>
        [UgoProperty]
        public double MinD { get; set; } = -1;

        public override Enum Image => Images.cloud_56;
        #endregion

        #region Constructors

        /// <summary>
        /// The title is resolved through localization once, here, and is stored as a string.
        /// </summary>
        public ScsFitting(IAcadNet net)
            : base(net)
        {
            TitleName = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.SCS_FITTING_TITLE_NAME);
        }

        #endregion
        #region Public and override methods

        /// <summary>
        /// The flag is copied after the base attach, so IsIncutFlag follows the wrapper's stored
        /// state instead of the default true.
        /// </summary>
        public override void Attach(IWsWoWrapper wo)
        {
            base.Attach(wo);
            IsIncutFlag = wo.VolumeIncut;
        }
        /// <summary>
        /// After the base save, the wrapper flag and IsIncutFlag are both set to false, whatever
        /// they were before.
        /// </summary>
        public override void OnSave(IObjectData wo)
        {
            base.OnSave(wo);
            wo.Wrapper.VolumeIncut = false;
            IsIncutFlag = false;
        }

        /// <summary>
        /// Builds the text by appending a newline and a child title for each child. It makes three
        /// passes in a fixed order: ScsGcFitting children, then ScsCableFitting, then
        /// ScsTubeFitting. With one gc child titled X and no others, the result is the title, a
        /// newline, then X.
        /// </summary>
        protected override string GetTooltipString()
        {
            var text = TitleName;
            foreach (var gc in GetChildren<ScsGcFitting>())
            {
                text = text + "\n" + gc.TitleName;
            }

            foreach (var cond in GetChildren<ScsCableFitting>())
            {
                text = text + "\n" + cond.TitleName;
            }

            foreach (var tube in GetChildren<ScsTubeFitting>())
            {
                text = text + "\n" + tube.TitleName;
            }

            return text;
        }
        #endregion
        /// <summary>
        /// Returns a new empty list on every call, whatever the filters, so the fitting adds no
        /// child rows to a specification report.
        /// </summary>
        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<IDbSpecificationObject>();
        }
        #region Interfaces

        #region IScsFittingForDb implementation

        /// <summary>
        /// The getter builds a new FittingArmSizes on every read. Changing the returned object
        /// leaves the fitting unchanged unless it is assigned back through the setter.
        /// </summary>
        public FittingArmSizes ArmsSizes
        {
            get
            {
                return new FittingArmSizes
                {
                    MaxW = MaxW,
                    MaxD = MaxD,
                    MinW = MinW,
                    MinD = MinD
                };
            }
            set
            {
                // A null value leaves all four limits as they were; any other value replaces all
                // four together.
                if (value == null)
                {
                    return;
                }
                MaxW = value.MaxW;
                MaxD = value.MaxD;
                MinW = value.MinW;
                MinD = value.MinD;
            }
        }

        #endregion

        #endregion

    }
}
