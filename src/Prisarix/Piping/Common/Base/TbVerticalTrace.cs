/*
 * Models a vertical pipe riser in the CAD net and shows riser-wide properties built from its
 * TbVerticalPipePart segments. GetPipeParts walks ContentList recursively, and many getters read
 * the first part or check that all parts agree, while setters write the value to each part. Two
 * services are resolved from the container at construction: one generates building-model objects
 * and the other finds the main object joint. Other members supply specification data, tooltip and
 * note strings, and traces connected through the net graph. The type overrides at the end tell the
 * base which types to use for joints, segments, linkups, cutting segments and consumers.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Module;
using Prisarix.Acad.NetBuilder;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.Data;
using static Prisarix.Data.DataBase;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Design;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Platform;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.WS;
using Prisarix.WS.DbObjects;
using Prisarix.Studio.DocCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Studio;
using Prisarix.Utils.Point3d;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Base.PropertyVisible;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.Piping.Common.Base;

public class TbVerticalTrace : AcadVerticalTrace, IStructureCompose, ITubeSystem, IAutoCalcHeatLossProvider
{
	private readonly IAcadNetService _acadNetService;

	private readonly ITbVerticalTraceStructService _tbVerticalTraceStructService;

	public const int Version = 16;

	[UgoProperty]
	[Property(Text = PipingCommonLocalizationDictionary.ПодбиратьАвтоматическиУОТрубопровода, Category = PlatformLocalizationDictionary.Прочие, Description = PipingCommonLocalizationDictionary.ПодбиратьАвтоматическиУсловноеОбозначениеТрубопровода, Visible = false), PropertyOrder(102)]
	public bool AllowAutoSetSystem
	{
		get;
		set;
	} = true;

	/// <summary>
	/// When true, GetPipeMaxDiameter works out the symbol size from the parts' insulated diameters;
	/// when false it returns UgoDiameter as is.
	/// </summary>
	[UgoProperty(DefValue = true)]
	[Property(Text = PipingCommonLocalizationDictionary.АвтоподборДиаметраУГО, Category = PlatformLocalizationDictionary.ТипИНаименованиеОбозначения), PropertyOrder(100)]
	public bool IsUgoDiameterAutoSize
	{
		get;
		set;
	} = true;

	/// <summary>
	/// This is the fixed symbol diameter when auto-size is off. When auto-size is on it is the
	/// minimum, so a largest insulated diameter of 45 still yields 60.
	/// </summary>
	[UgoProperty(DefValue = 60.0)]
	[Property(Text = PipingCommonLocalizationDictionary.РазмерМинРазмерУГО, Category = PlatformLocalizationDictionary.ТипИНаименованиеОбозначения), PropertyOrder(101)]
	public double UgoDiameter
	{
		get;
		set;
	} = 60.0;

	/// <summary>
	/// A null container throws. Both services are resolved once here and kept for the object's
	/// lifetime.
	/// </summary>
	public TbVerticalTrace(IAcadNet net, IContainer container)
		: base(net)
	{
		Guard.ThrowIf.Argument.IsNull(container, "container");
		_acadNetService = container.Resolve<IAcadNetService>();
		_tbVerticalTraceStructService = container.Resolve<ITbVerticalTraceStructService>();
	}

	/// <summary>
	/// An IContainer must be registered with CwPlatform, or ResolveNotNull fails before the main
	/// constructor runs.
	/// </summary>
	public TbVerticalTrace(IAcadNet net)
		: this(net, CwPlatform.ResolveNotNull<IContainer>())
	{
	}

	/// <summary>
	/// Heights go in both directions unchanged, with no scaling.
	/// </summary>
	protected override double ConverHeightFrom(double value)
	{
		return value;
	}

	protected override double ConverHeightTo(double value)
	{
		return value;
	}

	/// <summary>
	/// All four IStructureCompose capabilities are off, so children can't be added, removed or
	/// reordered through that interface.
	/// </summary>
	bool IStructureCompose.IsCanAddToObj => false;

	bool IStructureCompose.IsCanRemoveObj => false;

	bool IStructureCompose.IsCanUpObj => false;

	bool IStructureCompose.IsCanDownObj => false;

	[NoteField(Text = PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопровода)]
	[Property(Text = PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопровода, Category = PlatformLocalizationDictionary.Прочие), PropertyOrder(101)]
	[TypeConverter(typeof(SystemValuesProvider))]
	public string SystemPrp
	{
		get
		{
			return CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystemNameById(SystemId);
		}
		// The order is: look up the id from the name, move the object to that system's layer,
		// notify CommonDeviceCreator, then raise the change for SystemId rather than SystemPrp.
		// The getter maps SystemId back to a name on every read.
		set
		{
			SystemId = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystemIdByName(value);
			CwPlatform.ResolveNotNull<IWaterSystemService>().SetLayerForObject(this, SystemId);
			CommonDeviceCreator.OnChangeSystemId(SystemId);
			NotifyPropertyChanged("SystemId");
		}
	}

	/// <summary>
	/// The names are fetched from the water-system service again on every read.
	/// </summary>
	public List<string> SystemPrpValues => CwPlatform.ResolveNotNull<IWaterSystemService>().GetWaterSystemNames();

	[UgoProperty]
	public int SystemId
	{
		get;
		set;
	}

	[NoteField(Text = PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопровода)]
	public virtual string SystemPrpNote => CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystemShortNameById(SystemId);

	/// <summary>
	/// The getter is true only when every part has the flag on, and it is also true with no parts
	/// because All is vacuously true. The setter writes to each part.
	/// </summary>
	[Property(Text = PipingCommonLocalizationDictionary.АвтоматическиСчитатьУдельнуюТеплопотерюУчастка, Category = PlatformLocalizationDictionary.ТеплопотериИЗимнийПериодЭксплуатации, Description = PipingCommonLocalizationDictionary.АвтоматическиСчитатьУдельнуюТеплопотерюУчастка), PropertyOrder(401)]
	public bool AutoCalcHeatLoss
	{
		get
		{
			return GetPipeParts().All((TbVerticalPipePart part) => part.AutoCalcHeatLoss);
		}
		set
		{
			foreach (TbVerticalPipePart pipePart in GetPipeParts())
			{
				pipePart.AutoCalcHeatLoss = value;
			}
		}
	}

	/// <summary>
	/// The value comes from the first part only, and is 0 when there are no parts. The dynamic
	/// filters show this or SpecificHeatLoss in the same slot (order 402), depending on the
	/// auto-calc flag.
	/// </summary>
	[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.TbIsAutoCalcHeatLoss))]
	[Property(Text = PipingCommonLocalizationDictionary.УдельнаяТеплопотеряУчастка_Вт_м, Category = PlatformLocalizationDictionary.ТеплопотериИЗимнийПериодЭксплуатации, Description = PipingCommonLocalizationDictionary.УдельнаяТеплопотеряУчастка_Вт_м, ReadOnly = true, Application = new ApplicationTypeEnum[] { ApplicationTypeEnum.Acad }), PropertyOrder(402)]
	public double AutoSpecificHeatLoss
	{
		get
		{
			List<TbVerticalPipePart> pipeParts = GetPipeParts();
			if (pipeParts.Count != 0)
			{
				return pipeParts[0].AutoSpecificHeatLoss;
			}
			return 0.0;
		}
	}

	[Property(Text = PipingCommonLocalizationDictionary.УдельнаяТеплопотеряУчастка_Вт_м, Category = PlatformLocalizationDictionary.ТеплопотериИЗимнийПериодЭксплуатации, Description = PipingCommonLocalizationDictionary.УдельнаяТеплопотеряУчастка_Вт_м, Application = new ApplicationTypeEnum[] { ApplicationTypeEnum.Acad })]
	[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.TbIsNotAutoCalcHeatLoss))]
	[PropertyOrder(402)]
	public double SpecificHeatLoss
	{
		get
		{
			List<TbVerticalPipePart> pipeParts = GetPipeParts();
			if (pipeParts.Count != 0)
			{
				return pipeParts[0].SpecificHeatLoss;
			}
			return 0.0;
		}
		set
		{
			foreach (TbVerticalPipePart pipePart in GetPipeParts())
			{
				pipePart.SpecificHeatLoss = value;
			}
		}
	}

	/// <summary>
	/// This follows the same first-part read and all-parts write pattern as SpecificHeatLoss.
	/// </summary>
	[Property(Text = PipingCommonLocalizationDictionary.ПотериНапораВМестныхСопротивлениях, Category = PlatformLocalizationDictionary.ТеплопотериИЗимнийПериодЭксплуатации, Description = PipingCommonLocalizationDictionary.Коэффициент_УчитывающийПотериНапораВМестныхСопротивленияхДляСистемСУчетомЗарастанияТруб_ОпределяетсяПоП_8_3СНиП2_04_01_850_2_ДляПодающихИЦиркуляционныхРаспределительныхТрубопроводов_0_5_ДляТрубопроводовВПределахТепловыхПунктов_АТакжеДляТрубопроводовВодоразборныхСтояковСПолотенцесушителями_0_1_ДляТрубопроводовВодоразборныхСтояковБезПолотенцесушителейИЦиркуляционныхСтояков_, Application = new ApplicationTypeEnum[] { ApplicationTypeEnum.Acad }), PropertyOrder(400)]
	public double LocalHeadLossFactor
	{
		get
		{
			List<TbVerticalPipePart> pipeParts = GetPipeParts();
			if (pipeParts.Count != 0)
			{
				return pipeParts[0].LocalHeadLossFactor;
			}
			return 0.0;
		}
		set
		{
			foreach (TbVerticalPipePart pipePart in GetPipeParts())
			{
				pipePart.LocalHeadLossFactor = value;
			}
		}
	}

	/// <summary>
	/// The getter returns null when there are no parts or the parts disagree; ids 5, 5, 7 give
	/// null. The setter ignores null and otherwise copies the record's DbId to every part.
	/// </summary>
	public DbPipe Db
	{
		get
		{
			List<TbVerticalPipePart> pipeParts = GetPipeParts();
			if (pipeParts.Count == 0)
			{
				return null;
			}
			int dbId = pipeParts[0].DbId;
			foreach (TbVerticalPipePart pipePart in pipeParts)
			{
				if (pipePart.DbId != dbId)
				{
					return null;
				}
			}
			return (DbPipe)((AcadObject)pipeParts[0]).Db;
		}
		protected set
		{
			if (value == null)
			{
				return;
			}
			foreach (TbVerticalPipePart item in GetPipeParts())
			{
				item.DbId = ((DbObject)value).DbId;
			}
		}
	}

	[Property(Text = PlatformLocalizationDictionary.БазаДанных, Category = PlatformLocalizationDictionary.БазаДанных, EditorType = typeof(DbIdEditorT<Prisarix.WS.DbObjects.DbPipe>), HasResetMenuItem = true), PropertyOrder(200)]
	[TypeConverter(typeof(DbIdConverter<Prisarix.WS.DbObjects.DbPipe>))]
	[RefreshProperties(RefreshProperties.All)]
	public int PipeDbIdProp
	{
		get
		{
			return GetPipeParts().FirstOrDefault()?.DbId ?? (-1);
		}
		set
		{
			foreach (TbVerticalPipePart pipePart in GetPipeParts())
			{
				pipePart.DbId = value;
			}
		}
	}

	/// <summary>
	/// The getter returns one id per part, in GetPipeParts order. The setter resets every part to
	/// -1 on null. Otherwise it assigns by index, so the list needs at least as many entries as
	/// there are parts, or the indexer throws.
	/// </summary>
	public List<int> DbIdList
	{
		get
		{
			List<TbVerticalPipePart> pipeParts = GetPipeParts();
			if (pipeParts.Count == 0)
			{
				return new List<int>();
			}
			List<int> list = new List<int>();
			foreach (TbVerticalPipePart item in pipeParts)
			{
				list.Add(item.DbId);
			}
			return list;
		}
		set
		{
			List<TbVerticalPipePart> pipeParts = GetPipeParts();
			if (value == null)
			{
				foreach (TbVerticalPipePart item in pipeParts)
				{
					item.DbId = -1;
				}
			}
			else
			{
				for (int i = 0; i < pipeParts.Count; i++)
				{
					pipeParts[i].DbId = value[i];
				}
			}
		}
	}

	/// <summary>
	/// The getter returns the first part's id, or -1. The setter builds a list with one copy of the
	/// value per part, which matches the length the DbIdList setter needs.
	/// </summary>
	public int DbId
	{
		get
		{
			if (DbIdList.Count == 0)
			{
				return -1;
			}
			return DbIdList[0];
		}
		set
		{
			List<int> list = new List<int>();
			foreach (TbVerticalPipePart pipePart in GetPipeParts())
			{
				list.Add(value);
			}
			DbIdList = list;
		}
	}

	/// <summary>
	/// Both single and list ids refer to DbPipe records.
	/// </summary>
	public Type DbIdType => typeof(DbPipe);

	public Type DbIdListType => typeof(DbPipe);

	/// <summary>
	/// This is the kind shared by all parts. It is null when there are no parts or when any part
	/// differs from the first.
	/// </summary>
	[Property(Text = PipingDBLocalizationDictionary.ВидТрубыОборудования, ReadOnly = true, Category = PlatformLocalizationDictionary.БазаДанных, Application = new ApplicationTypeEnum[] { ApplicationTypeEnum.Acad }), PropertyOrder(201)]
	public WSPipeKind PipeKind
	{
		get
		{
			List<TbVerticalPipePart> pipeParts = GetPipeParts();
			if (pipeParts.Count == 0)
			{
				return null;
			}
			WSPipeKind res = pipeParts[0].PipeKind;
			foreach (TbVerticalPipePart item in pipeParts)
			{
				if (item.PipeKind != res)
				{
					res = null;
					break;
				}
			}
			return res;
		}
	}

	/// <summary>
	/// The getter uses the same agreement rule as PipeKind, and the setter writes the kind to each
	/// part.
	/// </summary>
	[Property(Text = PipingDBLocalizationDictionary.ВидКанализации, ReadOnly = true, Category = PlatformLocalizationDictionary.БазаДанных, Application = new ApplicationTypeEnum[] { ApplicationTypeEnum.Acad }), PropertyOrder(202)]
	public SewerPipeKind SewerPipeKind
	{
		get
		{
			List<TbVerticalPipePart> pipeParts = GetPipeParts();
			if (pipeParts.Count == 0)
			{
				return null;
			}
			SewerPipeKind res = pipeParts[0].SewerPipeKind;
			foreach (TbVerticalPipePart item in pipeParts)
			{
				if (item.SewerPipeKind != res)
				{
					res = null;
					break;
				}
			}
			return res;
		}
		set
		{
			foreach (TbVerticalPipePart pipePart in GetPipeParts())
			{
				pipePart.SewerPipeKind = value;
			}
		}
	}

	/// <summary>
	/// This returns the parts depth-first in pre-order.
	/// </summary>
	public List<TbVerticalPipePart> GetPipeParts()
	{
		return GetPipeParts((IAcadObject)this);
	}

	/// <summary>
	/// The item itself is included when it is a part. A null child throws rather than being
	/// skipped.
	/// </summary>
	private List<TbVerticalPipePart> GetPipeParts(IAcadObject item)
	{
		List<TbVerticalPipePart> list = new List<TbVerticalPipePart>();
		if (item is TbVerticalPipePart pipePart)
		{
			list.Add(pipePart);
		}
		foreach (IAcadObject content in item.ContentList)
		{
			Guard.ThrowIf.Variable.IsNull(content, "child");
			list.AddRange(GetPipeParts(content));
		}
		return list;
	}

	/// <summary>
	/// Parts with no pipe record contribute "-", so a mix might read "25, -".
	/// </summary>
	[NoteField(Text = PipingCommonLocalizationDictionary.ДиаметрУсловногоПрохода)]
	public string Diameter => BuildPipeSizeString((DbPipe dbPipe) => (dbPipe == null) ? "-" : Prisarix.Extensions.DoubleParser.ToString(dbPipe.Diameter, (string)null));

	[NoteField(Text = PipingCommonLocalizationDictionary.ВнешнийДиаметр_ТолщинаСтенки)]
	public string NotePipeSize => BuildPipeSizeString((DbPipe dbPipe) => (dbPipe?.NotePipeSize.ToString()) ?? "-");

	/// <summary>
	/// This joins distinct sizes with ", "; sizes 25, 32, 25 give "25, 32", and no parts gives "-".
	/// TrimEnd takes a character set, so it strips any trailing commas and spaces, not just the
	/// final separator.
	/// </summary>
	private string BuildPipeSizeString(Func<DbPipe, string> sizeFunc)
	{
		string text = string.Empty;
		List<string> list = GetPipeSizes(sizeFunc).ToList();
		if (!list.Any())
		{
			return "-";
		}
		text = list.Aggregate(text, (string current, string diameter) => current + diameter + ", ");
		text = text.TrimEnd(", ".ToCharArray());
		return text;
	}

	/// <summary>
	/// Duplicates are dropped and the first-seen order is kept.
	/// </summary>
	private IEnumerable<string> GetPipeSizes(Func<DbPipe, string> sizeFunc)
	{
		List<string> list = new List<string>();
		foreach (TbVerticalPipePart pipePart in GetPipeParts())
		{
			DbPipe dbPipe = pipePart.PipeDb;
			string text = sizeFunc(dbPipe);
			if (!list.Contains(text))
			{
				list.Add(text);
			}
		}
		return list;
	}

	/// <summary>
	/// Heights are rounded to two decimals for display and the tooltip.
	/// </summary>
	[Property(Text = PlatformLocalizationDictionary.HeightUp, Category = PlatformLocalizationDictionary.Levels, ReadOnly = true), PropertyOrder(301)]
	public override double UpHeight => Math.Round(UpEndHeightMm, 2);

	[Property(Text = PlatformLocalizationDictionary.HeightDown, Category = PlatformLocalizationDictionary.Levels, ReadOnly = true), PropertyOrder(302)]
	public override double DownHeight => Math.Round(LowEndHeightMm, 2);

	[NoteField(Text = PlatformLocalizationDictionary.Наименование), UgoProperty]
	[Property(Text = PlatformLocalizationDictionary.Наименование, Category = PlatformLocalizationDictionary.Прочие), PropertyOrder(99)]
	public override string TitleName
	{
		get
		{
			return base.TitleName;
		}
		set
		{
			base.TitleName = value;
		}
	}

	/// <summary>
	/// The arguments, in order, are the symbol type text, title, up height, down height and the
	/// Diameter note string.
	/// </summary>
	protected override string GetTooltipString()
	{
		return string.Format(LocalizationManagerExtension.GetLocalizedString(PipingCommonLocalizationDictionary._0___1__ВысотаВерхнейТочки_Мм_2_ВысотаНижнейТочки_Мм_3_Диаметр_Мм_4_), UgoTypeAttribute.GetText((object)this), TitleName, UpHeight, DownHeight, Diameter);
	}

	/// <summary>
	/// For example, system "T1" and title "R1" give "T1 &gt; R1".
	/// </summary>
	public string GetNetObjectDescription()
	{
		return SystemPrp + " > " + TitleName;
	}

	/// <summary>
	/// This collects every descendant that implements IDbSpecificationObject, depth-first. The
	/// riser itself is not included.
	/// </summary>
	public virtual List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
	{
		List<IDbSpecificationObject> list = new List<IDbSpecificationObject>();
		CollectSpecData(this, list);
		return list;
	}

	private void CollectSpecData(IAcadObject acadObject, List<IDbSpecificationObject> specificationObjects)
	{
		foreach (IAcadObject current in acadObject.ContentList)
		{
			if (current is IDbSpecificationObject item)
			{
				specificationObjects.Add(item);
			}
			CollectSpecData(current, specificationObjects);
		}
	}

	/// <summary>
	/// The count is the length divided by 1000, so 3500 gives 3.5. Writes are ignored.
	/// </summary>
	public virtual double SpecCount
	{
		get
		{
			return base.Length / 1000.0;
		}
		set
		{
		}
	}

	/// <summary>
	/// The value is always true, and writes are discarded.
	/// </summary>
	public bool IsSpec
	{
		get
		{
			return true;
		}
		set
		{
		}
	}

	/// <summary>
	/// This returns an empty list when the object has no id or no main node in the net graph.
	/// Otherwise it opens every object on the main node and keeps the TbTrace ones.
	/// </summary>
	public List<TbTrace> GetConnectedTraces()
	{
		GlobalId mainNodeId = default(GlobalId);
		GlobalId connId = base.AcId;
		if (connId.IsNull)
		{
			return new List<TbTrace>();
		}
		base.Net.WoHlGraphIterator.GetMainObjectNode(ref mainNodeId, base.AcId);
		if (mainNodeId.IsNull)
		{
			return new List<TbTrace>();
		}
		GlobalId[] oIdList;
		GlobalId[] nIdList;
		base.Net.WoHlGraphIterator.GetNodeObjects(out oIdList, out nIdList, mainNodeId);
		return oIdList.Select((GlobalId connId) => base.Net.OpenObject(connId))
			.OfType<TbTrace>().ToList();
	}

	/// <summary>
	/// Structure views are built from the origin (0, 0, -DownHeight); a down height of 1500 puts it
	/// at z = -1500.
	/// </summary>
	protected override List<IViewPart> GetSubObjectGraphics()
	{
		return GetStructure3DViews(new Point3d(0.0, 0.0, 0.0 - DownHeight));
	}

	/// <summary>
	/// On each view recalculation, the 3D centre height is reset to the low end.
	/// </summary>
	protected override void OnRecalcView()
	{
		SetCenter3DHeight(LowEndHeightMm);
	}

	public override List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
	{
		return GenerateStructureBuildingModelObjects();
	}

	private List<IBuildingModelObject> GenerateStructureBuildingModelObjects()
	{
		return _tbVerticalTraceStructService.GenerateStructureObjects(this, SystemId, AreaPosition);
	}

	/// <summary>
	/// The list holds zero or one joint, depending on whether the net service finds a main joint.
	/// </summary>
	public override List<IJointObject> GetVerticalStructMainObjectJoints()
	{
		List<IJointObject> list = new List<IJointObject>();
		IJointObject mainObjectJoint = _acadNetService.GetMainObjectJoint(this);
		if (mainObjectJoint != null)
		{
			list.Add(mainObjectJoint);
		}
		return list;
	}

	/// <summary>
	/// With auto-size off, this returns UgoDiameter. A null joint measures every part under the
	/// riser; otherwise only the parts under that joint are measured.
	/// </summary>
	protected double GetPipeMaxDiameter(TbVerticalPipeJoint verticalPipeJoint)
	{
		if (!IsUgoDiameterAutoSize)
		{
			return UgoDiameter;
		}
		if (verticalPipeJoint == null)
		{
			return GetPipeMaxDiameterForParts(GetChildrenRecursively<TbVerticalPipePart>());
		}
		return GetPipeMaxDiameterForParts(((AcadObject)verticalPipeJoint).GetChildrenRecursively<TbVerticalPipePart>());
	}

	/// <summary>
	/// This returns the largest insulated diameter, floored at UgoDiameter. With UgoDiameter 60, a
	/// largest value of 76 returns 76 and 50 returns 60; no parts returns 60.
	/// </summary>
	private double GetPipeMaxDiameterForParts(IReadOnlyList<TbVerticalPipePart> parts)
	{
		if (parts.Count == 0)
		{
			return UgoDiameter;
		}
		double num = parts.Max((TbVerticalPipePart x) => x.DiameterWithInsulation);
		if (num <= UgoDiameter)
		{
			return UgoDiameter;
		}
		return num;
	}

	/// <summary>
	/// A zero or negative diameter draws nothing. Otherwise it adds an arc with normal (0, 0, 1)
	/// and radius dotDiameter / 2; 60 gives 30.
	/// </summary>
	protected void DrawSingleTube(Point3d position, string layerName, double dotDiameter)
	{
		if (!(dotDiameter <= 0.0))
		{
			Point3d point = new Point3d(0.0, 0.0, 1.0);
			base.WoGraphicContext.WoGraphicsAddArc(position, point, 0.0, 0.0, dotDiameter / 2.0, layerName, false, true);
		}
	}

	/// <summary>
	/// These overrides tell the base which joint behaviour and which part types to use when it
	/// builds the vertical structure.
	/// </summary>
	public override VerticalStructJointBehaviour VerticalStructJointRequired => VerticalStructJointBehaviour.ArtificialByObjectRequirements;

	public override Type VerticalStructJointType => typeof(TbVerticalPipeJoint);

	public override Type VerticalStructSegmentType => typeof(TbVerticalPipePart);

	public override Type VerticalStructLinkupType => typeof(TbVerticalPipeLinkup);

	public override Type VerticalStructCuttingSegmentType => typeof(TbVerticalCuttingPipePart);

	public override Type VerticalStructConsumerType => typeof(TbVerticalPipeConsumer);

	public override IVerticalStructHorizontalTraceResolver HorizontalTraceResolver => PipeVerticalStructHorizontalTraceResolver.Instance;
}
