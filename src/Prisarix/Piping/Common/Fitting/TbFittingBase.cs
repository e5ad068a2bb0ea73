/*
 * Base for piping fittings. It keeps each fitting's database binding, system assignment,
 * orientation and specification flags as persisted properties, and takes its system and height
 * from the TbTrace it lies on. OnRecalcView first has the trace update the object and then
 * recomputes the height. Orientation comes from the degrees stored in TransformMatrix only when
 * IsAutoOriented and HasAutoOrientation are both true; otherwise it comes from the object's own
 * coordinate system. GenerateModelObjects works out those angles and rotates the 3D view parts
 * when auto-orientation is off. It then hands the concrete geometry to the abstract overload and
 * appends the children's model objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad._3D;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Desing;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module;
using Prisarix.CAE.Report.Specification;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Graphic;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Design;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Fitting;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;
using static Prisarix.Piping.Common.Fitting.PropertyVisible.PropertyVisible;

namespace Prisarix.Piping.Common.Fitting
{
	using static PipingCommonLocalizationDictionary;

	/// <summary>
	///     Коммутационное устройство
	/// </summary>
	[SpecTableRoot]
	[EvosProductInstance(typeof(SimpleDbProductInstancePublisher))]
	public abstract class TbFittingBase: AcadNode, ITubeSystem, IDbSpecificationObject
	{
		#region Поля и члены класса

		/// <summary>
		/// Backing field for Category; the setter also adds every assigned value to the shared
		/// ICategoriesCache.
		/// </summary>
		private string _category;

		/// <summary>
		/// True only while GenerateModelObjects builds geometry; while it is set,
		/// Get3DBindAlphaToUgoOrientation returns false.
		/// </summary>
		private bool _generatingModelObjectsInProcess;
		public const int Version = 9;
		#endregion


		#region Инициализация экземпляра класса

		protected TbFittingBase(IAcadNet net)
			: base(net)
		{
			// DbId starts at -1, and GetDbId hands this value to the base class until DbId or
			// UserDbId is assigned.
			DbId = -1;
		}
		/// <summary>
		/// EmptyDbRef reads the static EmptyObjRef property from this type by reflection; DbIdType
		/// exposes the same type.
		/// </summary>
		public abstract Type UserDbIdType { get; }

		#endregion

		#region Свойства

		[UgoProperty]
		[PropertyOrder(102)]
		[Property(
			Text = ПодбиратьАвтоматическиУОТрубопровода,
			Category = PlatformLocalizationDictionary.Общие,
			Description = ПодбиратьАвтоматическиУсловноеОбозначениеТрубопровода)]
		[DynamicPropertyFilter(typeof(IsNotVirtualFitting))]
		public bool AllowAutoSetSystem { get; set; } = true;

		[UgoProperty]
		[PropertyOrder(300)]
		[Property(Text = ПодбиратьДиаметр, Category = PlatformLocalizationDictionary.Другое, Visible = false)]
		public bool AutoSelect { get; set; } = true;

		[UgoProperty]
		[PropertyOrder(201)]
		[Property(Text = PlatformLocalizationDictionary.Входит_в_спецификацию, Category = PlatformLocalizationDictionary.База_данных)]
		[DynamicPropertyFilter(typeof(IsNotVirtualFitting))]
		public bool IsSpec { get; set; } = true;

		[UgoProperty]
		[PropertyOrder(199)]
		public AcadObjectTransform TransformMatrix { get; set; } = new AcadObjectTransform();

		[UgoProperty(DefValue = false)]
		[PropertyOrder(200)]
		[Property(Text = CadToolwareLocalizationDictionary.Автоориентация, Category = CadToolwareLocalizationDictionary.Прочее)]
		[DynamicPropertyFilter(typeof(IsNotVirtualFitting))]
		public bool IsAutoOriented { get; set; } = true;

		/// <summary>
		/// When true, GetChildReportObjects forwards the children's report objects instead of
		/// adding this fitting's own.
		/// </summary>
		public virtual bool IsVirtualFitting => false;

		[SpecField(Text = PlatformLocalizationDictionary.База_данных)]
		public DbPipingDeviceBase Db => DbRef as DbPipingDeviceBase;

		public virtual bool FitToThread => true;

		public void RecalcWaterSystem()
		{
			// Does nothing when the fitting is not on a TbTrace; assigning SystemPrp also runs
			// OnSystemIdChanges, so the layer follows.
			var trace = AcadTrace.GetElementTrace(this) as TbTrace;

			if (trace == null)
			{
				return;
			}

			SystemPrp = trace.SystemPrp;
		}

		public void RecalcHeight()
		{
			var trace = AcadTrace.GetElementTrace(this) as TbTrace;

			if (trace == null)
			{
				return;
			}

			using (IObjectData objectData = GetDataAccess())
			{
				// The Z of the element center is raised by the height of the thread matching
				// SystemId at AreaPosition, e.g. Z 0 with a thread height of 300 gives Z 300;
				// without such a thread the center is written back unchanged.
				Point3d pnt = objectData.WoElement.Center;

				TbTraceThread thr = trace.GetThread(SystemId);
				if (thr != null)
				{
					double h = thr.GetHeightByPosition(AreaPosition);
					pnt = new Point3d(pnt.X, pnt.Y, pnt.Z + h);
				}

				objectData.WoElement.Center3D = pnt;
			}
		}

		public double GetHeightInMm()
		{
			return GetCenter3DHeight();
		}

		protected override string GetTooltipString()
		{
			// Tooltip lines: type text with the quoted title, then the database description or the
			// no-binding text, then the system line, which uses the formatted variant only when
			// SystemPrp is not empty.
			string s = $"{UgoTypeAttribute.GetText(this)} \"{TitleName}\"\n{(Db == null ? LocalizationManagerExtension.GetLocalizedString<PipingCommonLocalizationDictionary>(НетПривязкиКБД) : Db.ToString())}";
			string sys = SystemPrp;
			if (string.IsNullOrEmpty(sys))
			{
				s += "\n" + LocalizationManagerExtension.GetLocalizedString<PipingCommonLocalizationDictionary>(PipingCommonLocalizationDictionary.Система__);
			}
			else
			{
				s += "\n" + string.Format(LocalizationManagerExtension.GetLocalizedString<PipingCommonLocalizationDictionary>(PipingCommonLocalizationDictionary.Система__0_), sys);
			}
			return s;
		}

		[PropertyOrder(101)]
		[Property(Text = УсловноеОбозначениеТрубопровода, Category = PlatformLocalizationDictionary.Общие)]
		[TypeConverter(typeof(SystemValuesProvider))]
		[DynamicPropertyFilter(typeof(IsNotVirtualFitting))]
		public string SystemPrp
		{
			// Not stored: each read maps SystemId to a name through IWaterSystemService, and the
			// setter maps the name back to an id.
			get => CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystemNameById(SystemId);
			set
			{
				SystemId = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystemIdByName(value);
				OnSystemIdChanges();
			}
		}

		/// <summary>
		/// Moves this object to the layer of SystemId and passes the new id to CommonDeviceCreator;
		/// the SystemPrp setter calls it after every assignment.
		/// </summary>
		public void OnSystemIdChanges()
		{
			CwPlatform.ResolveNotNull<IWaterSystemService>().SetLayerForObject(this, SystemId);

			CommonDeviceCreator.OnChangeSystemId(SystemId);
		}

		[UgoProperty]
		public int SystemId { get; set; }

		[UgoProperty]
		[NoteField(Text = PlatformLocalizationDictionary.Обозначение)]
		[PropertyOrder(100)]
		[Property(Text = PlatformLocalizationDictionary.Обозначение, Category = PlatformLocalizationDictionary.Общие)]
		public override string TitleName
		{
			get => base.TitleName;
			set => base.TitleName = value;
		}

		[PropertyOrder(200)]
		[Property(Text = PlatformLocalizationDictionary.База_данных, Category = PlatformLocalizationDictionary.База_данных, HasResetMenuItem = true)]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditorModal), typeof(UITypeEditor))]
		[TypeConverter(typeof(DbIdConverterWithSelector<FittingBaseUserDbIdSelector>))]
		[DynamicPropertyFilter(typeof(IsNotVirtualFitting))]
		public int UserDbId
		{
			// Editor-facing alias of DbId with the database picker attached; both properties read
			// and write the same value.
			get => DbId;
			set => DbId = value;
		}

		[UgoProperty]
		public int DbId { get; set; }

		public Type DbIdType => UserDbIdType;

		protected override int GetDbId()
		{
			return DbId;
		}

		protected override IDbObject EmptyDbRef()
		{
			// Without a DbIdType there is no empty reference; a type lacking EmptyObjRef makes
			// Guard throw, and a value that is not an IDbObject yields null.
			if (DbIdType == null)
			{
				return null;
			}

			PropertyInfo propertyInfo = DbIdType.GetProperty("EmptyObjRef");

			Guard.ThrowIf.Variable.IsNull(propertyInfo, "property");
			return propertyInfo.GetValue(null, null) as IDbObject;
		}

		[NotNull]
		public string GetNetObjectDescription()
		{
			// For example, system "T1" and title "V-1" give "T1 > V-1".
			return SystemPrp + " > " + TitleName;
		}

		[CanBeNull]
		List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(
			IMarkersFiltersInfo specFiltersInfo)
		{
			var list = new List<IDbSpecificationObject>();

			if (IsVirtualFitting)
			{
				// A virtual fitting adds only its children's report objects, ignoring IsSpec and
				// the filters.
				foreach (var child in GetChildren<IDbSpecificationObject>())
				{
					list.AddRange(child.GetChildReportObjects(specFiltersInfo));
				}

				return list;
			}

			if (!IsSpec)
			{
				return list;
			}

			// Otherwise one spec object is taken from SpecTableCache with quantity 1, and it is
			// added only if it exists and the filter accepts this fitting.
			IDbSpecificationObject report = SpecTableCache.GetRealSpecObject(Net, DbIdType, DbId, 1d);

			if (report != null && specFiltersInfo.ShowObject(this))
			{
				list.Add(report);
			}
			return list;
		}

		double IDbSpecificationObject.SpecCount
		{
			// Every fitting counts as exactly one unit, and assignments are ignored.
			get => 1;
			set { }
		}

		protected override void OnRecalcView()
		{
			AcadTrace trace = AcadTrace.GetElementTrace(this);
			// The trace updates the object first; the height is then recomputed from the thread.
			trace?.UpdateObjectOnThisTrace(this, true);
			RecalcHeight();
		}

		public override bool Show2DUgo => false;

		protected override List<IViewPart> GetGraphicDefaultViewParts()
		{
			// Default graphic is a single sphere view part at the origin on the object's layer.
			return new List<IViewPart> { new SphereViewPart(Point3d.Zero, 1, LayerName) };
		}

		[UgoProperty(DefValue = false)]
		public bool HasAutoOrientation { get; set; }

		public void SetOrientation(Matrix3d rotationMatrix)
		{
			if (rotationMatrix == null)
			{
				// A null matrix clears all three angles and HasAutoOrientation, so the
				// Get3D*Rotation methods fall back to the base values.
				TransformMatrix.AlphaAngle = 0d;
				TransformMatrix.BetaAngle = 0d;
				TransformMatrix.GammaAngle = 0d;
				HasAutoOrientation = false;
				return;
			}
			Guard.ThrowIf.Argument.IsNull(rotationMatrix, "rotationMatrix");
			Point3d x, y, z;
			Point3d orig;
			// The matrix axes are converted to alpha/beta/gamma and stored in degrees;
			// Get3D*Rotation converts them back to radians.
			rotationMatrix.GetCoordinateSystem(out orig, out x, out y, out z);
			var alphaBetaGammaRotation =
				AlphaBetaGamaRotation.ConvertFromAxis(x, y, z);
			TransformMatrix.AlphaAngle = alphaBetaGammaRotation.Alpha.ToDegrees();
			TransformMatrix.BetaAngle = alphaBetaGammaRotation.Beta.ToDegrees();
			TransformMatrix.GammaAngle = alphaBetaGammaRotation.Gamma.ToDegrees();
			HasAutoOrientation = true;
		}

		[UgoProperty]
		[PropertyOrder(300)]
		[Property(Text = Категория, Category = CadToolwareLocalizationDictionary.Прочее, HasResetMenuItem = true)]
		[DynamicPropertyFilter(typeof(IsNotVirtualFitting))]
		[TypeConverter(typeof(CategoryNamesConverter))]
		public string Category
		{
			get => _category;
			set
			{
				_category = value;
				CwPlatform.ResolveNotNull<ICategoriesCache>().Add(value);
			}
		}
		#endregion

		#region BuildingModel

		protected override bool Get3DBindAlphaToUgoOrientation()
		{
			// Alpha is bound to the symbol orientation only when no stored auto-orientation
			// applies, and never during GenerateModelObjects.
			return (!IsAutoOriented || !HasAutoOrientation) && !_generatingModelObjectsInProcess;
		}

		protected override double Get3DAlphaRotation()
		{
			// The stored angle is used only when IsAutoOriented and HasAutoOrientation are both
			// true.
			if (IsAutoOriented && HasAutoOrientation)
			{
				return TransformMatrix.AlphaAngle.ToRadians();
			}
			return base.Get3DAlphaRotation();
		}

		protected override double Get3DBetaRotation()
		{
			if (IsAutoOriented && HasAutoOrientation)
			{
				return TransformMatrix.BetaAngle.ToRadians();
			}
			return base.Get3DBetaRotation();
		}

		protected override double Get3DGammaRotation()
		{
			if (IsAutoOriented && HasAutoOrientation)
			{
				return TransformMatrix.GammaAngle.ToRadians();
			}
			return base.Get3DGammaRotation();
		}

		protected void GetAlphaBetaGammaAngles(out double alpha, out double beta, out double gamma)
		{
			// With both flags set, the stored angles are returned; otherwise the angles come from
			// the object's local axes, with beta negated.
			if (IsAutoOriented && HasAutoOrientation)
			{
				alpha = Get3DAlphaRotation();
				beta = Get3DBetaRotation();
				gamma = Get3DGammaRotation();
				return;
			}
			Point3d localAxisX;
			Point3d localAxisY;
			Point3d localAxisZ;
			Point3d orig;
			GetCoordSystem(
				out orig, out localAxisX, out localAxisY, out localAxisZ);
			var alphaBetaGammaFromAxis =
				new AlphaBetaGammaFromAxis(localAxisX, localAxisY, localAxisZ);
			alpha = alphaBetaGammaFromAxis.Get3DAlphaRotation();
			beta = -alphaBetaGammaFromAxis.Get3DBetaRotation();
			gamma = alphaBetaGammaFromAxis.Get3DGammaRotation();
		}

		protected abstract List<IBuildingModelObject> GenerateModelObjects(
			IAcadObject origObject,
			AcadSystemLayer layer,
			Point3d pos,
			List<IViewPart> viewParts,
			IAcadNet acadNet);


		/// <summary>
		///    Воссоздает объекты BuildingModel.
		/// </summary>
		/// <returns> Возвращает список объектов BuildingModel. </returns>
		public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
		{
			GlobalId[] traceIds = AcadTrace.GetTraceIds(this);
			var objs = new List<IBuildingModelObject>();

			// A fitting on no trace yields an empty list, and its children are not visited either.
			if (traceIds == null || traceIds.Length == 0)
			{
				return objs;
			}

			double alpha;
			double beta;
			double gamma;
			GetAlphaBetaGammaAngles(out alpha, out beta, out gamma);

			try
			{
				// The flag is set while the 3D view is built and the concrete generator runs;
				// finally resets it even if either of them throws.
				_generatingModelObjectsInProcess = true;
				List<IViewPart> oUgoParts = GetGraphic3DView();


				// Parts are rotated here only when auto-orientation is off; otherwise they are
				// passed on unrotated.
				if (!IsAutoOriented)
				{
					foreach (var ugoPart in oUgoParts)
					{
						ugoPart.Rotate(alpha, beta, gamma);
					}
				}

				objs.AddRange(GenerateModelObjects(
					origObject: this,
					layer: Layer,
					pos: AcadTrace.GetPositionOnTrace(this),
					viewParts: oUgoParts,
					acadNet: Net));
			}
			finally
			{
				_generatingModelObjectsInProcess = false;
			}

			// Children's model objects follow the fitting's own objects in the result.
			foreach (var child in GetChildren<IBuildingModelObjectProvider>())
			{
				objs.AddRange(child.GenerateModelObjects(context));
			}
			return objs;
		}
		#endregion
	}
}
