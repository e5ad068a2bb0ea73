/*
 * Models one element of a pipe fitting, such as an elbow, tee, cross, gag or reducer, that lives
 * under a parent TbFitting and links to a database record through DbId. The fitting type selects
 * the record type, the tree icon and the display name, and changing the type or binding to a joint
 * resets or replaces DbId. Orientation comes either from stored automatic angles written by
 * SetOrientation or from the parent fitting's coordinate system. GenerateModelObjects builds one
 * building-model object from the element's 3D view. It centres that object on the parent's
 * connection point for ThreadId and puts it on the water system's layer.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad._3D;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.BuildingModel;
using Prisarix.Piping.Common.Design;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report.Specification;
using Prisarix.WS.DbObjects;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;

namespace Prisarix.Piping.Common.Fitting
{
    /// <summary>
    /// Фитинг для трубопроводов.
    /// </summary>
    [UgoType(6017, Version = Version, Text = CaeProjectLocalizationDictionary.ЭлементФитинга, IsShowInPropPage = false)]
    [EvosProductInstance(typeof(SimpleDbProductInstancePublisher))]
    public sealed class TbFittingElement :
        AcadData,
        IStructureCompose,
        IAutoOrientedObject,
        INode,
        IRefToDb,
        IItemContainerOwner,
        I3DObjectView,
        IMarkableObject,
        IExtensionableObject,
        ISaveObject,
        INetObject,
        IDbIdTypeProvider,
        ITbFittingDbProviderElement,
        IBuildingModelObjectProvider,
        IDbSpecificationObject, IDbIdProvider, ICustomModelObjectTypeDefinition
    {
        /// <summary>
        /// Element format version, passed to the UgoType attribute on the class.
        /// </summary>
        public const int Version = 4;

        public TbFittingElement([NotNull] IAcadNet net)
            : base(net)
        {
            // -1 means no database record; BindToDb and the FittingTypePrp setter use the same
            // value.
            this.DbId = -1;
        }

        #region Ugo Свойства

        /// <summary>
        /// Выводить в спецификацию.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(201)]
        [PropertyAttribute(Text = PlatformLocalizationDictionary.ВключитьВСпецификацию,
            Category = PlatformLocalizationDictionary.Спецификация)]
        public bool IsSpec { get; set; } = true;

        /// <summary>
        /// Идентификатор элемента в трубопроводе.
        /// </summary>
        [UgoProperty]
        public string ThreadId { get; set; }

        /// <summary>
        /// Editor-facing alias of DbId: reads and writes pass straight through, while the
        /// attributes attach the selection editor and the converter.
        /// </summary>
        [PropertyOrder(200)]
        [PropertyAttribute(Text = PlatformLocalizationDictionary.Спецификация,
            Category = PlatformLocalizationDictionary.Спецификация, HasResetMenuItem = true)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditorModal), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<FittingBaseUserDbIdSelector>))]
        public int UserDbId
        {
            get { return this.DbId; }
            set { this.DbId = value; }
        }

        /// <summary>
        /// Реальная ссылка.
        /// </summary>
        [UgoProperty]
        public int DbId { get; set; }

        /// <summary>
        /// Тип для <see cref="DbId"/>.
        /// </summary>
        public Type DbIdType
        {
            // Resolved on every read from the current FittingType, so it is null for None and
            // changes whenever the type changes.
            [NotNull]
            get { return UserDbIdType; }
        }

        /// <summary>
        /// Вернет реальную ссылку.
        /// </summary>
        protected override int GetDbId()
        {
            return DbId;
        }

        /// <summary>
        /// Holds the automatic orientation angles in degrees; SetOrientation writes them and the
        /// three Get3D...Rotation overrides read them back as radians.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(199)]
        public AcadObjectTransform TransformMatrix { get; set; } = new AcadObjectTransform();

        /// <summary>
        /// Автоматическая ориентация.
        /// </summary>
        [UgoProperty(DefValue = false)]
        [PropertyOrder(200)]
        [PropertyAttribute(Text = CadToolwareLocalizationDictionary.Автоориентация,
            Category = CadToolwareLocalizationDictionary.Спецификация)]
        public bool IsAutoOriented { get; set; } = true;

        /// <summary>
        /// Имейдж.
        /// </summary>
        public override Enum Image
        {
            get
            {
                // Maps each listed fitting type to an icon; Cross and CrossBiplanar share one, and
                // any value outside the listed cases throws ArgumentOutOfRangeException.
                switch (FittingType)
                {
                    case TbFittingElementType.None:
                        return Images.image_101;
                    case TbFittingElementType.Elbow:
                        return Images.image_42;
                    case TbFittingElementType.Tee:
                        return Images.image_39;
                    case TbFittingElementType.Cross:
                        return Images.image_38;
                    case TbFittingElementType.CrossBiplanar:
                        return Images.image_38;
                    case TbFittingElementType.Gag:
                        return Images.image_86;
                    case TbFittingElementType.Reducer:
                        return Images.image_72;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Имя для TreeView.
        /// </summary>
        public override string TitleName
        {
            get
            {
                // Starts from the localized type name and appends the record name in parentheses
                // when a record is found, giving "<type> (<record name>)"; without a record only
                // the type name remains.
                StringBuilder sb = new StringBuilder(this.FittingTypePrp);
                string descr = DbRef?.DbName;
                if (descr != null)
                {
                    sb.Append($" ({descr})");
                }

                return sb.ToString();
            }
        }

        #endregion


        #region Implementation of IDbSpecificationObject

        protected override IDbObject EmptyDbRef()
        {
            // None maps to no record type, so no empty reference can be built and null is
            // returned.
            Type type = this.DbIdType;
            if (type == null)
            {
                return null;
            }

            // Reads the static EmptyObjRef property of the record type by reflection; a missing
            // property throws through the guard, and a value that is not an IDbObject yields null.
            var pInfo = type.GetProperty("EmptyObjRef");
            Guard.ThrowIf.Variable.IsNull(pInfo, "property");
            return pInfo.GetValue(null, null) as IDbObject;
        }

        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            var objects = new List<IDbSpecificationObject>();
            // Elements excluded from the specification contribute nothing.
            if (!IsSpec)
            {
                return objects;
            }

            // Asks the spec cache for the record of this type and id with a count of one, and adds
            // it only when a record came back and the filters show this element.
            if (SpecTableCache.GetRealSpecObject(base.Net, DbIdType, DbId, 1) is { } specObject && specFiltersInfo.ShowObject(this))
            {
                objects.Add(specObject);
            }
            return objects;
        }
        /// <summary>
        /// Each element counts as exactly one unit; assigned values are ignored.
        /// </summary>
        public double SpecCount
        {
            get { return 1; }
            set { }
        }

        #endregion   
        
        #region Implementation of IBuildingModelObject

        [UgoProperty]
        public TbFittingElementType FittingType { get; set; }

        /// <summary>
        /// Тип фитинга
        /// </summary>
        [PropertyOrder(199)]
        [PropertyAttribute(Text = PipingCommonLocalizationDictionary.ТипФитинга,
            Category = PlatformLocalizationDictionary.Спецификация, TypeConverter = typeof(FittingElementTypeValuesConverter))]
        public string FittingTypePrp
        {
            // The displayed text round-trips through the helper's name table; unknown text becomes
            // None in the setter.
            get { return TbFittingElementHelper.GetTypeNameByEnum(this.FittingType); }
            set
            {
                this.FittingType = TbFittingElementHelper.GetEnumByTypeName(value);
                // DbId is always read together with the type-dependent DbIdType, so the old id is
                // dropped by setting -1 whenever the type is set.
                this.DbId = -1;
            }
        }

        public Type UserDbIdType
        {
            get { return TbFittingElementHelper.GetDbTypeByEnum(this.FittingType); }
        }

        /// <summary>
        /// True only while angles from SetOrientation are stored; both this and IsAutoOriented must
        /// be true for those angles to be used.
        /// </summary>
        [UgoProperty(DefValue = false)]
        public bool HasAutoOrientation { get; set; } = false;

        public void SetOrientation(Matrix3d rotationMatrix)
        {
            // A null matrix clears the automatic orientation: all three angles go back to zero and
            // HasAutoOrientation to false.
            if (rotationMatrix == null)
            {
                this.TransformMatrix.AlphaAngle = 0d;
                this.TransformMatrix.BetaAngle = 0d;
                this.TransformMatrix.GammaAngle = 0d;
                HasAutoOrientation = false;
                return;
            }

            Guard.ThrowIf.Argument.IsNull(rotationMatrix, nameof(rotationMatrix));
            Point3d origin = default, alphaAxis = default, betaAxis = default, gammaAxis = default;
            // Extracts the matrix axes and converts them to alpha, beta and gamma angles, which
            // are stored in degrees; an angle of π/2 radians, for example, is kept as 90.
            rotationMatrix.GetCoordinateSystem(ref origin, ref alphaAxis, ref betaAxis, ref gammaAxis);
            var angles = AlphaBetaGamaRotation.ConvertFromAxis(alphaAxis, betaAxis, gammaAxis);

            this.TransformMatrix.AlphaAngle = angles.Alpha.ToDegrees();
            this.TransformMatrix.BetaAngle = angles.Beta.ToDegrees();
            this.TransformMatrix.GammaAngle = angles.Gamma.ToDegrees();
            HasAutoOrientation = true;
        }

        #endregion


        #region Implementation of IAutoOrientedObject

        bool IAutoOrientedObject.BindToDb(IDbObject dbObject)
        {
            // Defaults for any object that is not a tube joint, including null: no fitting type
            // and no record.
            var fittingType = TbFittingElementType.None;
            var dbId = -1;
            if (dbObject is DbTubeJoint joint)
            {
                fittingType = TbFittingElementHelper.GetFittingEnumByJointEnum(joint.JointType);
                // Welded joints leave dbId at -1, so only other join methods link the element to
                // the joint's element record.
                if (joint.JoinMethod != JoinMethodType.Welding)
                {
                    dbId = joint.GetJointElementDbId();
                }
            }

            // The element is saved and true returned only when the type or the id actually
            // changed, so binding again to the same joint does nothing.
            var changed = false;
            if (this.FittingType != fittingType)
            {
                this.FittingType = fittingType;
                changed = true;
            }

            if (this.DbId != dbId)
            {
                this.DbId = dbId;
                changed = true;
            }

            if (changed)
            {
                this.SaveMe();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Binding to null resets the element to type None with no record, saving it only if it
        /// held something else before.
        /// </summary>
        public void OnClassificationFailed()
        {
            ((IAutoOrientedObject)this).BindToDb(null);
        }

        #endregion


        #region Implementation of I3DObjectView

        /// <summary>
        /// Категория
        /// </summary>
        [UgoProperty]
        [PropertyOrder(300)]
        [PropertyAttribute(Text = PipingCommonLocalizationDictionary.Категория,
            Category = CadToolwareLocalizationDictionary.Спецификация, HasResetMenuItem = true)]
        [TypeConverter(typeof(CAE.Desing.CategoryNamesConverter))]
        public string Category
        {
            get { return this._category; }
            set
            {
                // Every assigned value, whatever it is, is also passed to the shared categories
                // cache.
                this._category = value;
                CwPlatform.ResolveNotNull<ICategoriesCache>().Add(value);
            }
        }

        /// <summary>
        /// Система трубопровода.
        /// </summary>
        [PropertyOrder(101)][PropertyAttribute(Text = PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопровода, 
            Category = PlatformLocalizationDictionary.Трубопроводы, ReadOnly = true)]
        [TypeConverter(typeof(SystemValuesProvider))]
        public string SystemPrp { get { return CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystemNameById(this.SystemId); } }

        /// <summary>
        /// Water system id used to look up the displayed system name and the layer for the 3D
        /// object and the generated model.
        /// </summary>
        [UgoProperty]
        /// <summary>
        /// Идентификатор водной системы.
        /// </summary>
        public int SystemId { get; set; }

        private string _category;

        /// <summary>
        /// Set only while GenerateModelObjects builds the 3D view; Get3DObjectPosition and
        /// Get3DBindAlphaToUgoOrientation change their answers while it is set.
        /// </summary>
        private bool _generatingModelObjectsInProcess;

        private TbFitting GetFitting()
        {
            // Throws NullReferenceException when the element has no TbFitting parent, so the
            // position, angle and generation paths that call this need one.
            return this.GetParent<TbFitting>() as TbFitting ?? throw new NullReferenceException();
        }

        protected override bool Get3DBindAlphaToUgoOrientation()
        {
            // True only when the automatic angles are not in use (either flag off) and no
            // generation is running.
            return (!IsAutoOriented || !HasAutoOrientation) && !_generatingModelObjectsInProcess;
        }

        protected override double Get3DAlphaRotation()
        {
            // Stored degrees become radians only when both orientation flags are set; otherwise
            // the base rotation applies, and the beta and gamma overrides follow the same rule.
            return IsAutoOriented && HasAutoOrientation
                ? TransformMatrix.AlphaAngle.ToRadians()
                : base.Get3DAlphaRotation();
        }

        protected override double Get3DBetaRotation()
        {
            return IsAutoOriented && HasAutoOrientation
                ? TransformMatrix.BetaAngle.ToRadians()
                : base.Get3DBetaRotation();
        }

        protected override double Get3DGammaRotation()
        {
            return IsAutoOriented && HasAutoOrientation
                ? TransformMatrix.GammaAngle.ToRadians()
                : base.Get3DGammaRotation();

        }

        private void GetAlphaBetaGammaAngles(out double alpha, out double beta, out double gamma)
        {
            // With automatic orientation the stored angles are used directly.
            if (IsAutoOriented && HasAutoOrientation)
            {
                alpha = Get3DAlphaRotation();
                beta = Get3DBetaRotation();
                gamma = Get3DGammaRotation();
            }
            else
            {
                Point3d origin = default, axisX = default, axisY = default, pipeAxis = default;
                // Otherwise the angles are derived from the parent fitting's axes, with beta taken
                // with the opposite sign.
                this.GetFitting().GetCoordSystem(out origin, out axisX, out axisY, out pipeAxis);
                var angles = new AlphaBetaGammaFromAxis(axisX, axisY, pipeAxis);
                alpha = angles.Get3DAlphaRotation();
                beta = -angles.Get3DBetaRotation();
                gamma = angles.Get3DGammaRotation();
            }
        }

        public override string Get3DObjectLayer()
        {
            return CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(this.SystemId)?.Layer ?? string.Empty;
        }

        public override Point3d Get3DObjectPosition()
        {
            // During generation the position is reported as the origin.
            if (_generatingModelObjectsInProcess)
            {
                return default;
            }

            // Takes the parent's connection point for ThreadId, a missing entry leaving the
            // default point, and subtracts the fitting's area position lifted by its height in
            // millimetres.
            GetFitting().GetConnectionData().TryGetValue(ThreadId ?? string.Empty, out var connectionDataPosition);
            TbFitting fitting = GetFitting();
            Point3d caption = fitting.AreaPosition + new Point3d(0, 0, fitting.GetHeightInMm());
            return connectionDataPosition - caption;
        }

        /// <inheritdoc />
        public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            var result = new List<IBuildingModelObject>();
            // Type None produces no model objects.
            if (FittingType == TbFittingElementType.None)
            {
                return result;
            }

            // Computed before the generation flag is raised; the angles are applied to the parts
            // below only when automatic orientation is not in effect.
            this.GetAlphaBetaGammaAngles(out double alpha, out double beta, out double gamma);
            try
            {
                // The finally block lowers the flag again even if building the view or the models
                // throws.
                _generatingModelObjectsInProcess = true;
                var viewParts = base.GetGraphic3DView();
                // Parts are rotated here unless an automatic orientation is in effect; then the
                // model's axes carry the rotation.
                if (!IsAutoOriented || !HasAutoOrientation)
                {
                    foreach (IViewPart vPart in viewParts)
                    {
                        vPart.Rotate(alpha, beta, gamma);
                    }
                }
                // Missing connection data for ThreadId leaves pos at the default point, which
                // becomes the model's centre.
                this.GetFitting().GetConnectionData().TryGetValue(ThreadId ?? string.Empty, out var pos);
                // A system that cannot be found gives an empty layer name, which is still passed
                // to the layer service.
                string layerName = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(this.SystemId)?.Layer ?? string.Empty;
                var layer = CwPlatform.ResolveNotNull<IAcadLayerService>().GetLayer(AcId.paperId, layerName);
                // Delegates to the private overload, which wraps all view parts in one model.
                result.AddRange(GenerateModelObjects(this, layer, pos, viewParts, Net));
            }
            finally
            {
                _generatingModelObjectsInProcess = false;
            }

            return result;
        }

        private List<IBuildingModelObject> GenerateModelObjects(IAcadObject origObject, AcadSystemLayer layer, Point3d pos, List<IViewPart> viewParts, [NotNull] IAcadNet acadNet)
        {
            Guard.ThrowIf.Argument.IsNull(origObject, nameof(origObject));
            Guard.ThrowIf.Argument.IsNull(acadNet, nameof(acadNet));
            // Exactly one model is created, and it receives every view part.
            ElementModelBase model = CreateModelObject(origObject, layer, pos);
            model.ViewParts.AddRange(viewParts);
            return new List<IBuildingModelObject>() { model };
        }

        private ElementModelBase CreateModelObject([NotNull] IAcadObject origObject, AcadSystemLayer layer, Point3d pos)
        {
            // Reducers are drawn from symbol data: the fixture settings are tried first, and the
            // parent fitting's own data is used when they return none.
            if (FittingType == TbFittingElementType.Reducer)
            {
                WoUgoData graficData;
                if (!CwPlatform.ResolveNotNull<IFixtureUgoSettingsService>().GetUgoData(UgoFixtures.Reducer, out graficData))
                {
                    this.GetFitting().GetUgoData(out graficData);
                }
                ElementModel reducer = new ElementModel(this, new TbElementModelDwgViewCreator(graficData));
                reducer.Layer = layer;
                reducer.Center = pos;
                return reducer;
            }

            // Other fittings get their axes from a rotation matrix of the three angles, which are
            // the stored automatic angles only when both flags are set and the base rotations
            // otherwise.
            double alpha = this.Get3DAlphaRotation();
            double beta = this.Get3DBetaRotation();
            double gamma = this.Get3DGammaRotation();
            var matr3d = Matrix3DFactory.CreateRotationMatrix(alpha, beta, gamma);
            var model = new FittingModel(origObject, new FittingModelDwgDwgViewCreator());
            model.Layer = layer;
            model.Center = pos;
            model.AxisX = matr3d.X.Normalize();
            model.AxisZ = matr3d.Z.Normalize();
            model.HasLocalTransformation = false;
            return model;
        }

        #endregion

        /// <summary>
        /// All four IStructureCompose answers are false for this element.
        /// </summary>
        bool IStructureCompose.IsCanAddToObj => false;

        bool IStructureCompose.IsCanRemoveObj => false;

        bool IStructureCompose.IsCanUpObj => false;

        bool IStructureCompose.IsCanDownObj => false;

        /// <summary>
        /// Exposes the localized fitting type name as the custom type definition.
        /// </summary>
        public string CustomTypeDefinition => FittingTypePrp;
    }
}
