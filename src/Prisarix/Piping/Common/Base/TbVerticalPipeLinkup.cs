/*
 * Models a fitting placed at one height on a vertical pipe or joint. It picks a fitting type
 * (cross, tee, elbow or none) from the traced pipes at its level, or from a database joint record
 * through BindToDb, and keeps a matching DbId for the specification. Orientation comes either from
 * TransformMatrix angles that SetOrientation fills from a matrix, or from the manual
 * MainAxeRotation and PerpAxeRotation angles. The Get3D*Rotation overrides choose between these
 * two sources, and GenerateModelObjects turns the chosen angles into the axes of a FittingModel.
 * Load first calls base.Load and then runs the converter, which fills MainAxeRotation when it
 * still holds a value near Double.MinValue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection.Emit;
using System.Xml.Serialization;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Desing;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Db.Evos.Services;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module;
using Prisarix.CAE.Report.Specification;
using Prisarix.Data.UI;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Heating;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Fitting;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.UI;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using Prisarix.WS;
using Prisarix.WS.DbObjects;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;

namespace Prisarix.Piping.Common.Base
{
	[UgoType(
		6028,
		Version = TbVerticalPipeLinkup.Version,
		Text = PipingDBLocalizationDictionary.ВертикальныйТройникСтолик
		)]
	[EvosProductInstance(typeof(SimpleDbProductInstancePublisher))]
	public sealed class TbVerticalPipeLinkup : VerticalStructLinkup, IDbSpecificationObject, ITbVerticalPipeLinkup, IAutoOrientedObject
	{
		public const Int32 Version = 19;
		
		[UgoProperty]
		[PropertyOrder(300)]
		[Property(Text = PipingCommonLocalizationDictionary.ПодбиратьДиаметр, Category = CaeProjectLocalizationDictionary.Технический, Visible = false)]
		public Boolean AutoSelect { get; set; } = true;
		
		[UgoProperty]
		[PropertyOrder(201)]
		[Property(Text = PlatformLocalizationDictionary.ВключатьВСпецификацию, Category = CaeProjectLocalizationDictionary.Технический)]
		public Boolean IsSpec { get; set; } = true;
		
		[UgoProperty(DefValue = false)]
		[PropertyOrder(200)]
		[Property(Text = CadToolwareLocalizationDictionary.АвтоориентацияОбъекта, Category = CadToolwareLocalizationDictionary.АвтоориентацияГруппа)]
		public Boolean IsAutoOriented { get; set; } = true;
		
		[UgoProperty]
		[PropertyOrder(200)]
		public AcadObjectTransform TransformMatrix { get; set; } = new AcadObjectTransform();

		public TbVerticalPipeLinkup(IAcadNet net)
			: base(net)
		{
			// Starts at -1, the same value that the FittingTypePrp setter and BindToDb store when
			// no record belongs to the fitting.
			DbId = -1;
		}

		public override void Load()
		{
			base.Load();
			// Runs after base.Load, so the converter reads MainAxeRotation and TransformMatrix as
			// that call leaves them.
			TbVerticalPipeLinkupMainAxeRotationConvertor.Convert
			(
				this
			);
		}

		[UgoProperty]
		public Boolean ConnectedWithTrace { get; set; }

		[SpecField(Text = PlatformLocalizationDictionary.Тип)]
		public DbPipingDeviceBase Db => DbRef as DbPipingDeviceBase;

		[PropertyOrder(200)]
		[Property(Text = PlatformLocalizationDictionary.Тип, Category = CaeProjectLocalizationDictionary.Технический, HasResetMenuItem = true)]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditorModal), typeof(UITypeEditor))]
		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.TbFittingTypeIsNotNone))]
		[TypeConverter(typeof(DbIdConverterWithSelector<VerticalPipeLinkUserDbIdSelector>))]
		public Int32 UserDbId
		{
			// Alias for DbId that the property editor uses; reads and writes pass straight
			// through.
			get => DbId;
			set => DbId = value;
		}

		List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
		{
			var res = new List<IDbSpecificationObject>();
			// With IsSpec off, the list is empty; otherwise it holds at most one object, looked up
			// with count 1, and a null lookup also gives an empty list.
			if (!IsSpec)
				return res;
			var def = SpecTableCache.GetRealSpecObject(Net, DbIdType, DbId, 1);
			if (def != null)
				res.Add(def);
			return res;
		}

		Double IDbSpecificationObject.SpecCount
		{
			// Always 1; the setter discards any value.
			get => 1;
			set { }
		}

		[UgoProperty]
		public Int32 DbId { get; set; }

		
		public Type DbIdType => UserDbIdType;

		/// <summary>
		/// Derived from FittingType, so changing the fitting type also changes which database type
		/// DbId is read against.
		/// </summary>
		public Type UserDbIdType => TbFittingHelper.GetDbTypeByEnum(FittingType);

		protected override Int32 GetDbId() => DbId;

		protected override IDbObject EmptyDbRef()
		{
			// Null when the current fitting type maps to no database type.
			if (DbIdType == null)
				return null;
			// Reads the static EmptyObjRef property by reflection; the guard throws if the type
			// lacks it, and a value that is not an IDbObject comes back as null.
			var property = DbIdType.GetProperty("EmptyObjRef");
			Guard.ThrowIf.Variable.IsNull(property, nameof(property));
			return property.GetValue(null, null) as IDbObject;
		}

		[PropertyOrder(199)]
		[Property(Text = PipingCommonLocalizationDictionary.ТипФитинга, Category = CaeProjectLocalizationDictionary.Технический, TypeConverter = typeof(FittingTypeValuesConverter))]
		[DynamicPropertyReadOnly(typeof(PropertyReadOnly.PropertyReadOnly.FittingTypeIsAutoSelect))]
		public String FittingTypePrp
		{
			
			get => TbFittingHelper.GetTypeNameByEnum(FittingType);
			set
			{
				FittingType = TbFittingHelper.GetEnumByTypeName(value);
				// The old id belonged to the previous fitting type's table, so it is cleared
				// whenever a type name is assigned.
				DbId = -1;
			}
		}

		[Property(Visible = false)]
		public Boolean AutoSelectFittingType => !(MainAcadNodeOwner is IVerticalStructureObject);

		[UgoProperty]
		public TbFittingType FittingType { get; set; }

		public override void InitializeWith(AcadHeightLevel lvl)
		{
			// Set before auto-selection, and true if any pipe at the level is a TbTrace.
			ConnectedWithTrace = lvl.LevelPipes.Any(level => level.Pipe is TbTrace);
			if (AutoSelectFittingType)
				AutoSetFittingType(lvl);
			Modify();
		}

		private void AutoSetFittingType(AcadHeightLevel lvl)
		{
			// Auto-oriented linkups keep their FittingType here; BindToDb is the other place in
			// this class that sets it.
			if (IsAutoOriented)
				return;
			var isAutoSelect = true;
			// The count starts at 2 for a level with flow, otherwise at 1, and each TbTrace adds
			// one. For example, a flow level with two traces gives 4 (Cross), a plain level with
			// one trace gives 2 (Elbow), and a plain level with no traces gives 1 (None).
			var linkupCount = lvl.LevelType == AcadJointType.VerticalPipeLinkupWithFlow ? 2 : 1;
			foreach (var level in lvl.LevelPipes)
			{
				if (level.Pipe is TbTrace trace)
				{
					linkupCount++;
					var tt = trace.Threads
						.FirstOrDefault(t => t.ThreadId == level.ThreadId);
					// Only a thread whose record has a link type other than AutoSelect turns
					// auto-selection off; a missing thread or record leaves it on.
					if (tt?.Db != null && tt.Db.LinkType != LinkTypes.AutoSelect)
						isAutoSelect = false;
				}
			}
			var fittingType = linkupCount switch
			{
				4 => TbFittingType.Cross,
				3 => TbFittingType.Tee,
				2 => TbFittingType.Elbow,
				_ => TbFittingType.None,
			};
			// While auto-selection stays on, the type becomes None whatever the count, and
			// GenerateModelObjects then returns nothing.
			FittingType = isAutoSelect ? TbFittingType.None : fittingType;
		}

		protected override List<IViewPart> GetGraphicDefaultViewParts()
		{
			return new List<IViewPart>() { new SphereViewPart(new Point3d(0, 0, Height), 1, string.Empty) };
		}

		public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
		{
			// Returns an empty list when there is no fitting type, no parent, or no
			// TbVerticalPipePart of the parent whose top or bottom equals Height exactly.
			if (FittingType == TbFittingType.None)
				return new List<IBuildingModelObject>();
			if (ParentObject is null)
				return new List<IBuildingModelObject>();
			if (!ParentObject.ContentList.OfType<TbVerticalPipePart>().Where(part =>
				part.HeightUp.Equals(Height) || part.HeightDown.Equals(Height)).Select(part => part.Db).Any())
				return new List<IBuildingModelObject>();
			var pos = new Point3d(0, 0, Height);
			AcadSystemLayer layer;
			// Same layer rule as Get3DObjectLayer: the water system's layer under a joint parent,
			// otherwise the owner's layer.
			if (ParentObject is TbVerticalPipeJoint joint)
			{
				var system = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(joint.SystemId);
				layer = system.GetLayer();
			}
			else layer = MainAcadNodeOwner.Layer;
			var viewParts = GetGraphic3DView();
			// The parts are moved down by Height while Center is set to (0,0,Height), so the model
			// carries the height offset through Center.
			foreach (var p in viewParts)
				p.Move(0, 0, -Height);
			return GenerateModelObjects(this, layer, pos, viewParts, Net);
		}

		private List<IBuildingModelObject> GenerateModelObjects(IAcadObject origObject, AcadSystemLayer layer, Point3d pos, List<IViewPart> viewParts, IAcadNet acadNet)
		{
			Guard.ThrowIf.Argument.IsNull(origObject, nameof(origObject));
			Guard.ThrowIf.Argument.IsNull(acadNet, nameof(acadNet));
			// The angles come back in radians from the overrides below, so they follow the auto or
			// manual orientation choice.
			var alpha = Get3DAlphaRotation();
			var beta = Get3DBetaRotation();
			var gamma = Get3DGammaRotation();
			var matrix = Matrix3DFactory.CreateRotationMatrix(alpha, beta, gamma);
			
			var model = new FittingModel(origObject, new FittingModelDwgDwgViewCreator());
			model.Layer = layer;
			model.Center = pos;
			// Only the X and Z axes are handed over, both normalized; the model's local
			// transformation flag is off.
			model.AxisX = matrix.X.Normalize();
			model.AxisZ = matrix.Z.Normalize();
			model.HasLocalTransformation = false;

			model.ViewParts.AddRange(viewParts);

			return new List<IBuildingModelObject>() { model };
		}

		[UgoProperty(DefValue = false)]
		public Boolean HasAutoOrientation { get; set; } = false;
		
		[UgoProperty]
		[PropertyOrder(201)]
		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsNotAutoOrientedVerticalPipeLinkup))]
		[Property(Text = CadToolwareLocalizationDictionary.ИнвертироватьОриентацию, Category = CadToolwareLocalizationDictionary.АвтоориентацияГруппа)]
		public Boolean InvertOrientation { get; set; } = false;
		
		[UgoProperty(DefValue = Double.MinValue)]
		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsNotAutoOrientedVerticalPipeLinkup))]
		[Property(Text = CadToolwareLocalizationDictionary.ОсевойУгол, Category = CadToolwareLocalizationDictionary.АвтоориентацияГруппа)]
		public Double MainAxeRotation { get; set; } 

		private Double _perpAxeRotation;

		[UgoProperty(DefValue = 0)]
		[PropertyOrder(203)]
		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsNotAutoOrientedVerticalPipeLinkup))]
		[Property(Text = CadToolwareLocalizationDictionary.ПерпендикулярныйУгол, Category = CadToolwareLocalizationDictionary.АвтоориентацияГруппа)]
		public Double PerpAxeRotation
		{
			get => _perpAxeRotation;
			set
			{
				// Values outside -180..180, and NaN, are ignored and the previous angle stays; for
				// example, 200 leaves the value unchanged.
				if (value is >= -180 and <= 180)
					_perpAxeRotation = value;
			}
		} 

		public void SetOrientation(Matrix3d rotationMatrix)
		{
			//если матрица не задана, попробуем задать по углам, иначе сбросим.
			if (rotationMatrix == null)
			{
				// Beta is 90 here, which matches the fixed beta that Get3DBetaRotation uses in its
				// manual branch.
				TransformMatrix.AlphaAngle = MainAxeRotation;
				TransformMatrix.BetaAngle = 90;
				TransformMatrix.GammaAngle = PerpAxeRotation;
				HasAutoOrientation = false;
				return;
			}
			Guard.ThrowIf.Variable.IsNull(rotationMatrix, nameof(rotationMatrix));
			// The axes are converted to rotation angles in radians and stored in degrees; the
			// Get3D*Rotation methods convert them back.
			rotationMatrix.GetCoordinateSystem(out _, out var x, out var y, out var z);
			var res = AlphaBetaGamaRotation.ConvertFromAxis(x, y, z);
			TransformMatrix.AlphaAngle = res.Alpha.ToDegrees();
			TransformMatrix.BetaAngle = res.Beta.ToDegrees();
			TransformMatrix.GammaAngle = res.Gamma.ToDegrees();
			HasAutoOrientation = true;
		}
		
		
		public override Point3d Get3DObjectPosition()
		{
			// Offsets the transform's Z by Height.
			return new Point3d(TransformMatrix.X, TransformMatrix.Y, TransformMatrix.Z + Height);
		}

		protected override bool Get3DBindAlphaToUgoOrientation()
		{
			return false;
		}

		protected override double Get3DAlphaRotation()
		{
			// TransformMatrix angles apply only when IsAutoOriented and HasAutoOrientation are
			// both true; otherwise the manual angles apply.
			if (IsAutoOriented && HasAutoOrientation)
				return TransformMatrix.AlphaAngle.ToRadians();
			return MainAxeRotation.ToRadians();
		}

		protected override double Get3DBetaRotation()
		{
			if (IsAutoOriented && HasAutoOrientation)
			{
				// InvertOrientation negates beta in both branches; in the manual branch that gives
				// -90°, which is -π/2.
				int multiplier = InvertOrientation ? -1 : 1;
				return TransformMatrix.BetaAngle.ToRadians() * multiplier;
			}
			double result = 90;
			if (InvertOrientation)
				result *= -1;
			return result.ToRadians();
		}

		protected override double Get3DGammaRotation()
		{
			if (IsAutoOriented && HasAutoOrientation)
				return TransformMatrix.GammaAngle.ToRadians();
			return PerpAxeRotation.ToRadians();
		}

		public override String Get3DObjectLayer()
		{
			AcadSystemLayer layer;
			if(ParentObject is TbVerticalPipeJoint joint)
			{
				var system = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(joint.SystemId);
				layer = system.GetLayer();
			}
			else
				layer = this.MainAcadNodeOwner.Layer;
			// Empty string when no layer is found.
			return layer?.LayerName ?? string.Empty;
		}

		public IReadOnlyList<IJointObject> GetNextJoints(IJointObject inputJoint)
		{
			Guard.ThrowIf.Argument.IsNull(inputJoint, nameof(inputJoint));
			var res = new List<IJointObject>();
			// Joints are collected only while ConnectedWithTrace is set: every IJointObject node
			// on a twin stand pipe's connection points, or all joint descendants of a vertical
			// pipe, but the latter only in that application type.
			if (this.ConnectedWithTrace && this.MainOwner is TbTwinStandPipe tsp)
				res.AddRange(tsp.ConnectionPoints.SelectMany(cp => cp.Nodes.OfType<IJointObject>()));

			if (this.ConnectedWithTrace && MainOwner is TbVerticalPipe vertPipe)
			{
				if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.CosmoplanDesignStudio)
				{
					res.AddRange(vertPipe.GetChildrenRecursively<IJointObject>());
				}
			}

			return res;
		}

		public Point3d GetThreadedPosition(IDataJoint joint)
		{
			Guard.ThrowIf.Argument.IsNull(joint, nameof(joint));
			// On a vertical pipe, X and Y come from the pipe's position for this linkup and Z from
			// the joint; any other owner returns the joint's position unchanged.
			if (MainAcadNodeOwner is TbVerticalPipe vertPipe)
			{
				var linkPos = vertPipe.GetPositionByVerticalObject(this);
				return new Point3d(linkPos.X, linkPos.Y, joint.Position.Z);
			}
			return joint.Position;
		}
		
		
		private string _category;

		[UgoProperty]
		[PropertyOrder(300)]
		[Property(Text = PipingCommonLocalizationDictionary.Категория, Category = CadToolwareLocalizationDictionary.АвтоориентацияГруппа, HasResetMenuItem = true)]
		[TypeConverter(typeof(CategoryNamesConverter))]
		public string Category
		{
			get => _category;
			set
			{
				_category = value;
				// Every assignment, including repeats and null, is also passed to the shared
				// ICategoriesCache.
				CwPlatform.ResolveNotNull<ICategoriesCache>().Add(value);
			}
		}


		bool IAutoOrientedObject.BindToDb(IDbObject dbObject)
		{
			var fittingType = TbFittingType.None;
			var jointDbId = -1;
			// Only a DbTubeJoint with a join method other than None sets a type and id; any other
			// object, null included, resets them to None and -1.
			if (dbObject is DbTubeJoint joint && joint.JoinMethod != JoinMethodType.None)
			{
				fittingType = TbFittingHelper.GetFittingEnumByJointEnum(joint.JointType);
				jointDbId = joint.GetJointElementDbId();
			}
			var isChanged = false;
			if (FittingType != fittingType)
			{
				FittingType = fittingType;
				isChanged = true;
			}
			if (DbId != jointDbId)
			{
				DbId = jointDbId;
				isChanged = true;
			}
			// Saves and returns true only when FittingType or DbId actually changed.
			if (isChanged)
			{
				this.SaveMe();
				return true;
			}
			return false;
		}
		
		public void OnClassificationFailed()
		{
			((IAutoOrientedObject)this).BindToDb(null);
		}

		/// <summary>
		/// The display name of the current FittingType.
		/// </summary>
		public string CustomTypeDefinition => FittingTypePrp;

		
	}
}
