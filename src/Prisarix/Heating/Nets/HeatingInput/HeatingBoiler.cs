/*
 * Models a boiler in a heating net as a vertical trace object that holds design temperatures, a
 * pump choice and calculation switches, and reports its nested specification items. The catalog
 * record selected through DbId and read back as Db supplies the tube spacing and box dimensions.
 * OnRecalcView uses the spacing to place the input and output connection points symmetrically
 * about the origin, and SwapOutputs mirrors them. Pump pressure and feed are looked up in the
 * net's database on every read. GetVerticalStructConsumerType offers TbBoilerOutput until a child
 * joint already holds one, then offers TbBoilerInput.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Graphic;
using Prisarix.Heating.DbObjects;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.HeatingInput.PropertyVisible;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Platform.Platform;
using Prisarix.Platform.UI;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.EBimTools;
using Prisarix.PipingDB;
using Prisarix.CAE.Project;
using Prisarix.WS.DbObjects;
using Prisarix.WS;
using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;
using static Prisarix.Piping.Common.Localization.PipingCommonLocalizationDictionary;
using IContainer = Prisarix.Platform.Platform.IContainer;
using IDataObject = Prisarix.Data.IDataObject;

namespace Prisarix.Heating.Nets.HeatingInput;

[DbMapType(typeof(DbHeatingBoiler))]
[UgoType(6536, Text = PipingCommonLocalizationDictionary.Котел, Version = Version)]

[NoteTable(Text = PipingCommonLocalizationDictionary.Котел)]

[SpecTableRoot]
[SpecTable(Text = PipingCommonLocalizationDictionary.Котел, Category = PipingCommonLocalizationDictionary.Котел)]
public class HeatingBoiler : TbVerticalTraceObject, ITraceVerticalMultipleConsumers, IDbSpecificationObject, IDbIdProvider
{
	#region Public Constructors

	/// <summary>
	/// Both base services are resolved from the platform container instead of being passed in, so
	/// the net is the only argument callers supply.
	/// </summary>
	public HeatingBoiler(IAcadNet net) : base(net, CwPlatform.ResolveNotNull<IContainer>(), CwPlatform.ResolveNotNull<ITbVerticalTraceStructService>())
	{
	}

	#endregion Public Constructors

	[PropertyOrder(190)]
	[UgoProperty]
	[Property(Text = PlatformLocalizationDictionary.Справочно, Category = PlatformLocalizationDictionary.Общие)]
	public bool IsSpec { get; set; } = true;
	
	#region Public Properties

	/// <summary>
	/// Db is null when DbRef is not a DbHeatingBoiler. DistanceBetweenTubes,
	/// CreateDeviceModelObject and GetGraphicDefaultViewParts all read it without checking for
	/// null.
	/// </summary>
	[SpecField(Text = PlatformLocalizationDictionary.Тип)]
	public DbHeatingBoiler Db => DbRef as DbHeatingBoiler;
	#endregion Public Properties

	#region Protected Methods

	protected override IDbObject EmptyDbRef() => DbHeatingBoiler.EmptyObjRef;

	#endregion Protected Methods

	/// <summary>
	/// Passed to the UgoType attribute on the class.
	/// </summary>
	public const int Version = 17;

	[PropertyOrder(110)]
	[UgoProperty]
	[Property(Text = PlatformLocalizationDictionary.Тип, Category = PlatformLocalizationDictionary.Общие, ReadOnly = false, HasResetMenuItem = true)]
	[PropPageButton(Text = PlatformLocalizationDictionary.Тип, Icon = Images.ColumnCase, HandlerType = typeof(DbIdEditorButtonHandler))]
	[RefreshProperties(RefreshProperties.All)]
	[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
	[TypeConverter(typeof(DbIdConverterWithSelector<HeatingBoilerDbIdSelector>))]
	public int DbId { get; set; }

	/// <summary>
	/// Uses the runtime type of the empty placeholder. HeatingBoilerDbIdSelector passes this type
	/// to the property editor so it lists boiler catalog records.
	/// </summary>
	public Type DbIdType => EmptyDbRef().GetType();

	/// <summary>
	/// Hands the base class the value edited through the DbId property.
	/// </summary>
	protected override int GetDbId()
	{
		return DbId;
	}

	#region Documents API Members

	#region IDbSpecificationObject implementation

	/// <summary>
	/// Builds a new list on every call from the whole content tree; the filter argument is not
	/// used.
	/// </summary>
	public virtual List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
	{
		var res = new List<IDbSpecificationObject>();
		CollectSpecData(this, res);
		return res;
	}

	/// <summary>
	/// Depth-first walk: each matching item is added before its own descendants. Items that are not
	/// specification objects are still searched. The boiler itself is never added because the walk
	/// starts at its children.
	/// </summary>
	private void CollectSpecData(IAcadObject acadObject, List<IDbSpecificationObject> specificationObjects)
	{
		foreach (IAcadObject item in acadObject.ContentList)
		{
			var dbSpecificationObject = item as IDbSpecificationObject;
			if (dbSpecificationObject != null)
			{
				specificationObjects.Add(dbSpecificationObject);
			}
			CollectSpecData(item, specificationObjects);
		}
	}

	/// <summary>
	/// Always one; assignments are discarded.
	/// </summary>
	public double SpecCount { get { return 1.0; } set { } }

	#endregion
	#endregion

	public double DistanceBetweenTubes => Db.DistanceBetweenTubes;

	/// <summary>
	/// Example: a spacing of 200 puts the input at x = -100 and the output at x = 100, and swapping
	/// reverses them. The points are moved before the base recalculation runs.
	/// </summary>
	protected override void OnRecalcView()
	{
		if (!_swapOutputs)
		{
			ModifyConnectionPoint((int)OutputIndexes.Input, -DistanceBetweenTubes / 2);
			ModifyConnectionPoint((int)OutputIndexes.Output, DistanceBetweenTubes / 2);
		}
		else
		{
			ModifyConnectionPoint((int)OutputIndexes.Input, DistanceBetweenTubes / 2);
			ModifyConnectionPoint((int)OutputIndexes.Output, -DistanceBetweenTubes / 2);
		}

		base.OnRecalcView();
	}

	/// <summary>
	/// Leaves the point alone when the index is not a connection point or its X already equals x,
	/// using exact equality rather than a tolerance. Otherwise the point becomes (x, 0, 0), so any
	/// Y or Z offset is dropped.
	/// </summary>
	private void ModifyConnectionPoint(int cpInd, double x)
	{
		using (IObjectData data = GetDataAccess())
		{
			if (!data.WoLinks.IsConnectionPoint(cpInd))
			{
				return;
			}

			Point3d curPos = data.WoLinks.GetCpPosition(cpInd);
			if (x.Equals(curPos.X))
			{
				return;
			}

			data.WoLinks.SetCpPosition(cpInd, new Point3d(x, 0, 0));
			Point3d center = data.WoElement.Center;
			// Assigns the center twice, first to the origin and then back to the saved value. The
			// final center is unchanged, but its setter runs on both assignments.
			data.WoElement.Center = new Point3d();
			data.WoElement.Center =  center;
		}
	}
	/// <summary>
	/// Example: with no TbBoilerOutput under any child TbVerticalPipeJoint this returns
	/// TbBoilerOutput. As soon as one joint contains one, it returns TbBoilerInput.
	/// </summary>
	public Type GetVerticalStructConsumerType(IAcadObject container)
	{
		if (!ContentList.OfType<TbVerticalPipeJoint>().Any(x => !x.ContentList.OfType<TbBoilerOutput>().IsEmpty()))
		{
			return typeof(TbBoilerOutput);
		}
		
		return typeof(TbBoilerInput);
	}

	/// <summary>
	/// Returns the first TbBoilerOutput found under the child joints, or null if there is none.
	/// </summary>
	[NoteField(Text = HtNetsLocalizationDictionary.ВходВСетьОтопления)]
	[Property(Text = HtNetsLocalizationDictionary.ВходВСетьОтопления,
		Visible = false)]
	public TbBoilerOutput BoilerHeatingInput => ContentList.OfType<TbVerticalPipeJoint>().SelectMany(verticalPipeJoint => verticalPipeJoint.ContentList).OfType<TbBoilerOutput>().FirstOrDefault();

	#region Общие

	/// <summary>
	/// Zero and negative values are ignored and the previous value is kept, which is 95 by default.
	/// </summary>
	[PropertyOrder(100)]
	[UgoProperty]
	[Property(Text = HtNetsLocalizationDictionary.ТемператураВодыВПодающейМагистрали, Category = PlatformLocalizationDictionary.Основные)]
	public double FeedTemperature
	{
		get
		{
			return _feedTemperature;
		}
		set
		{
			if (value > 0)
			{
				_feedTemperature = value;
			}
		}
	}

	/// <summary>
	/// Zero and negative values are ignored and the previous value is kept, which is 70 by default.
	/// </summary>
	[PropertyOrder(101)]
	[UgoProperty]
	[Property(Text = HtNetsLocalizationDictionary.ТемператураВодыВОбратнойМагистрали, Category = PlatformLocalizationDictionary.Основные)]
	public double ReturnTemperature
	{
		get
		{
			return _returnTemperature;
		}
		set
		{
			if (value > 0)
			{
				_returnTemperature = value;
			}
		}
	}

	/// <summary>
	/// A value rejected by AirTemperatureValidator leaves the previous temperature, 20 by default,
	/// in place.
	/// </summary>
	[PropertyOrder(110)]
	[UgoProperty]
	[Property(Text = HtNetsLocalizationDictionary.ТемператураВоздухаВПомещении, Category = PlatformLocalizationDictionary.Основные)]
	public double AirTemperature
	{
		get
		{
			return _airTemperature;
		}
		set
		{
			if (AirTemperatureValidator.Validate(value))
			{
				_airTemperature = value;
			}
		}
	}

	private double _feedTemperature = 95;
	private double _airTemperature = 20;
	private double _returnTemperature = 70;

	#endregion

	#region Свойства котла

	/// <summary>
	/// Read by OnRecalcView to decide which connection point goes on the negative X side.
	/// </summary>
	private bool _swapOutputs;

	[PropertyOrder(500)]
	[UgoProperty]
	[Property(Text = HtNetsLocalizationDictionary.ПоменятьТочкиПодключенияМестами, Category = PlatformLocalizationDictionary.Общие)]
	public bool SwapOutputs
	{
		get
		{
			return _swapOutputs;
		}
		set
		{
			// While serializing, only the value is stored, so loading does not trigger a view
			// recalculation.
			if (SerializationInProgress)
			{
				_swapOutputs = value;
				return;
			}

			// Outside serialization, the view is recalculated only when the value actually
			// changes.
			if (value == _swapOutputs)
			{
				return;
			}
			_swapOutputs = value;
			OnRecalcView();
		}
	}

	#endregion

	#region Параметры теплообменника

	#region Насос

	private double _volume;

	[PropertyOrder(200)]
	[UgoProperty]
	[Property(Text = Volume160, Category = HtNetsLocalizationDictionary.ПараметрыИсточникаТепла)]
	public double Volume
	{
		get
		{
			return _volume;
		}
		// Negative values are ignored; zero is accepted.
		set
		{
			if (value >= 0)
			{
				_volume = value;
			}
		}
	}

	[PropertyOrder(210)]
	[UgoProperty]
	[TypeConverter(typeof(DbIdConverter<DbPump>))]
	[Property(Text = ObjectPump, Category = HtNetsLocalizationDictionary.ПараметрыИсточникаТепла, EditorType = typeof(DbIdEditorT<DbPump>), HasResetMenuItem = true)]
	public int PumpDbId { get; set; }

	/// <summary>
	/// True when the net's database returns an object for DbPump with the current PumpDbId.
	/// </summary>
	[Property(Visible = false)]
	public bool PumpDbExist => Net.DatabaseObjects.GetDataObject(typeof(DbPump), PumpDbId) != null;

	[PropertyOrder(220)]
	[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.HeatingBoilerIsPumpDbExist))]
	[Property(Text = PumpPressure82, Category = HtNetsLocalizationDictionary.ПараметрыИсточникаТепла, ReadOnly = true)]
	public double Pressure
	{
		// Returns 0 when no object is found or the object is not a DbPump.
		get
		{
			IDataObject deviceRef = Net.DatabaseObjects.GetDataObject(typeof(DbPump), PumpDbId);
			if (deviceRef == null)
			{
				return 0;
			}

			var pump = deviceRef.Object as DbPump;
			return pump != null ? pump.Pressure : 0;
		}
	}

	[PropertyOrder(230)]
	[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.HeatingBoilerIsPumpDbExist))]
	[Property(Text = PumpConsumption85, Category = HtNetsLocalizationDictionary.ПараметрыИсточникаТепла, ReadOnly = true)]
	public double Feed
	{
		// Returns 0 in the same cases as Pressure, using null-conditional access instead of
		// explicit checks.
		get
		{
			IDataObject deviceRef = Net.DatabaseObjects.GetDataObject(typeof(DbPump), PumpDbId);
			return (deviceRef?.Object as DbPump)?.Feed ?? 0;
		}
	}


	#endregion

	#endregion


	[PropertyOrder(140)]
	[UgoProperty]
	[Property(Text = PipingCommonLocalizationDictionary.ПодбиратьДиаметрыПодключений, Category = PlatformLocalizationDictionary.Основные, Description = PipingCommonLocalizationDictionary.НесколькоИзмеренийДиаметраОбразуетНесколькоИзмеренийМодели)]
	public bool AutoSelectDiameters { get; set; }

	[PropertyOrder(150)]
	[UgoProperty]
	[Property(Text = HtNetsLocalizationDictionary.ПодбиратьПриборыОтопления, Category = PlatformLocalizationDictionary.Основные, Description = HtNetsLocalizationDictionary.ПодбиратьКоличествоСекцийИлиРазмерРадиатораПриРасчетеСетиОтопления)]
	public bool AutoSelectRadiators { get; set; }

	[PropertyOrder(160)]
	[UgoProperty]
	[Property(Text = HtNetsLocalizationDictionary.ЦиркуляционныеКольцаДляОтчетов, Category = PlatformLocalizationDictionary.Основные, Description = HtNetsLocalizationDictionary.ВыбранныеКольцаПозволяетВыбратьКольцаЦиркуляцииДляГидравлическихОтчетовЗаСчетЗаданияПараметра)]
	public BalancingRings BalancingRingsType { get; set; }

	/// <summary>
	/// Recomputed on every read.
	/// </summary>
	public int BuildingIndex => GetBuildingIndex();

	/// <summary>
	/// The creator receives the catalog name, title, mounting level and both design temperatures.
	/// Stretch sizes and the bounding box are copied only when the object implements
	/// IStretchObject.
	/// </summary>
	protected override ElementModel CreateDeviceModelObject(WoUgoData ugoData)
	{
		var creator = new HeatingBoilerDwgViewCreator(ugoData)
		{
			DbName = Db.DbName,
			TitleName = Name,
			Level = MountingHeightMm,
			FeedTemperature = FeedTemperature,
			ReturnTemperature = ReturnTemperature
		};

		var model = new ElementModel(this, creator) {Layer = Layer};
		model.ViewParts.AddRange(GetGraphic3DView());

		if (this is IStretchObject stretchObject)
		{
			creator.StretchSizeX = stretchObject.StretchSizeX;
			creator.StretchSizeY = stretchObject.StretchSizeY;
			creator.BoundBox = GetBoundBox();
		}

		double connectionHeightMm = ConnectionHeightMm;
		// Example: with a connection height of 300, every view part moves by -300 along Z. The
		// shift is skipped when the height is zero.
		if (!connectionHeightMm.IsZero())
		{
			foreach (IViewPart viewPart in model.ViewParts)
			{
				viewPart.Move(0, 0, -connectionHeightMm);
			}
		}

		return model;
	}

	/// <summary>
	/// The default graphic is a single box at the origin, sized from the catalog record's width,
	/// depth and height.
	/// </summary>
	protected override List<IViewPart> GetGraphicDefaultViewParts() => new List<IViewPart> { new BoxViewPart(new Point3d(), Db.Width, Db.Depth, Db.Height) };

}
