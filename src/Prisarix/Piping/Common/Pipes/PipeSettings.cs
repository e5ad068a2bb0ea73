/*
 * Holds the pipe-routing settings shown in a floating property page and passes them to the trace
 * and wall routers. The ThreadsProperties list decides the tube count: TraceTubeCount,
 * IsMultiThreads and the first and second thread properties all read it, and the TraceTubeCount
 * setter grows or shrinks it. Setters that affect the twin-tube schema spacing call
 * UpdateAdditionalOffset, which writes its result into the shared wall-router tools.
 * AdditionalRoutingAxis3DOffset is instead computed each time it is read. Changes to the shared
 * RouteTraceOptions singleton reach the page through a weak event that re-raises PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE.Model;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Graphic;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Design;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Pipes.PropertyBuilder;
using Prisarix.Piping.Common.Pipes.PropertyVisible;
using Prisarix.Piping.Common.PipeSettings;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using static Prisarix.CAE.Module.PropertyVisible.PropertyVisible;
using static Prisarix.Piping.Common.Pipes.PropertyBuilder.PropertyBuilder;
using static Prisarix.Piping.Common.Pipes.PropertyVisible.PropertyVisible;
using TbTraceThread = Prisarix.Piping.Common.Pipes.TbTraceThread;

namespace Prisarix.Piping.Common.Pipes
{
	/// <summary>
	/// The grid shows the four categories in the order of the paired numbers, 1 to 4.
	/// </summary>
	[PerProjectScopeComponent]
	[CategoryOrders(CadToolwareLocalizationDictionary.Каркас, 1,
	                PlatformLocalizationDictionary.Общее, 2,
	                PlatformLocalizationDictionary.Позиционирование, 3,
	                PipingDBLocalizationDictionary.Потребители, 4)]
	public sealed class PipeSettings: FloatingPropertyPageViewModel, IPipeSettings, IRouteTraceOptions,
	                                  IRoutingAlongWallsProvider, BrineRiaMultiThreadsProvider, ICwWeakEventListener
	{
		private readonly IWaterSystemConfigurationService _configurationService;
		private readonly IWallsRouterJiggerTools          _wallRouterTools;
		private readonly IPipeRouterService               _pipeRouterService;
		private readonly IHtSettingService _htSettingService;
		private readonly ICwDatabaseInfo   _cwDatabaseInfo;
		
		/// <summary>
		/// Stored choice; the TakeHeightFromHObject getter hides it while slope-by-height mode is
		/// active.
		/// </summary>
		private          bool   _takeHeightFromHObject;
		/// <summary>
		/// Starts at 150, and the setter rejects negative values, so it never goes below zero.
		/// </summary>
		private          double _distanceBetweenTubes    = 150;
		private          double? _distanceToWall;
		private          TbSchemaVisualization _schemaVisualization;
		private          double?               _offset3DFromAxis;
		
		/// <summary>
		/// One entry per tube. The constructor seeds one entry, TraceTubeCount switches between one
		/// and two, and SetThreads can load any number.
		/// </summary>
		public List<IConfiguratedTraceThreadsProperties> ThreadsProperties { get; } =
			new List<IConfiguratedTraceThreadsProperties>();
		
		public PipeSettings(IWaterSystemConfigurationService configurationService,
												IWallsRouterJiggerTools wallRouterTools, 
											  IPipeRouterService      pipeRouterService,
										 IHtSettingService       htSettingService,
									   ICwDatabaseInfo         cwDatabaseInfo)
		{
			// Slope-by-height mode does not survive routing along walls: when the jigger type
			// changes while both hold, the shared route options fall back to horizontal drawing.
			DrawTraceOptions.JiggerTypeChanged += (sender, args) =>
																						{
																							if (DrawSlopeMode == DrawSlopeMode.SlopeByHeight && DrawTraceOptions.RoutingAlongWalls)
																							{ 
																								TraceRouteOptions.DrawSlopeMode = DrawSlopeMode.Horizontal;
																							}
																						};
			// IsSetFitting is turned off only for the heating system application; AppType reads as
			// WaterSystem if the type cannot be read.
			DrawTraceOptions.IsSetFitting = AppType != ApplicationTypeEnum.HeatingSystem;
			
			_configurationService = configurationService;
			_wallRouterTools = wallRouterTools;
			
			// Leaves exactly one tube after construction, so TraceTubeCount starts at One.
			ThreadsProperties.Clear();
			ThreadsProperties.Add(new ConfiguratedTraceThreadsProperties(_configurationService));
			
			_pipeRouterService = pipeRouterService;
			_htSettingService = htSettingService;
			_cwDatabaseInfo = cwDatabaseInfo;
			// Notifications from the shared options singleton arrive in ReceiveWeakEvent.
			RouteTraceOptionsChangedWeakEventManager.AddListener(RouteTraceOptions.Instance, this);
		}

		public DrawSlopeMode DrawSlopeMode	=> TraceRouteOptions.DrawSlopeMode;
		[SubProperty]
		public DrawTraceOptions  DrawTraceOptions => DrawTraceOptions.Instance;
		[SubProperty]
		public RouteTraceOptions TraceRouteOptions => RouteTraceOptions.Instance;

		[PropertyOrder(900)]
		[Property(Text = PlatformLocalizationDictionary.ЗадаватьВысотуПрокладкиИзИсходногоОбъекта,
		          Category = PlatformLocalizationDictionary.Позиционирование)]
		public bool TakeHeightFromHObject
		{
			// Reads false in slope-by-height mode whatever was set; the stored value shows again
			// once another mode is chosen.
			get => TraceRouteOptions.DrawSlopeMode != DrawSlopeMode.SlopeByHeight && _takeHeightFromHObject;
			set => _takeHeightFromHObject = value;
		}

		[PropertyOrder(100)]
		[Property(Text = PipingCommonLocalizationDictionary.КоличествоТруб,
		          Category = CadToolwareLocalizationDictionary.Каркас)]
		[DynamicPropertyFilter(typeof(AppTypeIsHeating))]
		public TbTraceTubeCount TraceTubeCount
		{
			get
			{
				// Exactly two entries map to Two; any other count, including zero or three, maps
				// to One.
				if (ThreadsProperties.Count() == 2)
				{
					return TbTraceTubeCount.Two;
				}
				return TbTraceTubeCount.One;
			}
			set
			{
				// Only the changes from two to one and from one to two touch the list. Removing
				// drops the second tube with its configuration, and adding creates a fresh entry.
				// Any other count is left as it is.
				if(value == TbTraceTubeCount.One && ThreadsProperties.Count()==2)
				{
					ThreadsProperties.Remove(ThreadsProperties[1]);
				}
				if(value == TbTraceTubeCount.Two && ThreadsProperties.Count() == 1)
				{
					ThreadsProperties.Add(new ConfiguratedTraceThreadsProperties(_configurationService));
				}
				
				// The notification is raised under this name, and then the wall-router offset is
				// recomputed for the new count.
				OnPropertyChanged("TraceTubeCountPrp");
				
				UpdateAdditionalOffset();
			}
		}

		[DynamicPropertyFilter(typeof(IsRoutingAlongWalls))]
		[Property(Category               = PlatformLocalizationDictionary.Позиционирование,
		          Text                   = PipingCommonLocalizationDictionary.РасстояниеОтТрубыДоСтены_Мм,
		          TypeConverter          = typeof(DistanceToWallConverter),
		          HasResetMenuItem       = true,
		          Application            = new[] { ApplicationTypeEnum.HeatingSystem, ApplicationTypeEnum.WaterSystem })]
		public double? DistanceToWall
		{
			get => _distanceToWall;
			set
			{
				_distanceToWall = value;
				UpdateAdditionalOffset();
			}
		}

		[PropertyOrder(101)]
		[Property(Text     = PipingCommonLocalizationDictionary.РасположениеДвойныхТруб,
		          Category = CadToolwareLocalizationDictionary.Каркас)]
		[DynamicPropertyFilter(typeof(IsMultiThreads))]
		public TbLayoutForTwinTubeSystem TwinTubeLayout { get; set; }

		[PropertyOrder(103)]
		[Property(Text     = PipingCommonLocalizationDictionary.РасстояниеМеждуТрубами_Мм,
		          Category = CadToolwareLocalizationDictionary.Каркас)]
		[DynamicPropertyFilter(typeof(IsMultiThreads))]
		public double DistanceBetweenTubes
		{
			get => _distanceBetweenTubes;
			set
			{
				// Negative input is ignored without an error, so the previous value stays.
				if (value < 0)
				{
					return;
				}

				_distanceBetweenTubes = value;
			}
		}
		
		[PropertyOrder(104)]
		[DynamicPropertyFilter(typeof(IsMultiThreads))]
		[Property(Text     = CadToolwareLocalizationDictionary.ВизуализацияНаСхеме,
		          Category = CadToolwareLocalizationDictionary.Каркас)]
		public TbSchemaVisualization SchemaVisualization
		{
			get => _schemaVisualization;
			set
			{
				_schemaVisualization = value;
				UpdateAdditionalOffset();
			}
		}

		/// <summary>
		/// Writes half the schema pipe spacing, scaled by the paper scale, into the wall-router
		/// tools. With visualization None or a single tube the offset is reset to zero. Example:
		/// schema spacing 10 and scale 100 give 10 * 100 / 2 = 500.
		/// </summary>
		private void UpdateAdditionalOffset()
		{
			if(_schemaVisualization == TbSchemaVisualization.None || TraceTubeCount == TbTraceTubeCount.One)
			{
				_wallRouterTools.AdditionalOffset = 0;
				return;
			}

			var currentScale = _cwDatabaseInfo.GetPaperScale();
			_wallRouterTools.AdditionalOffset = _htSettingService.Settings.DistanceBetweenPipesOnSchema * currentScale / 2;
		}

		[Property(Visible = false)]
		public bool IsMultiThreads => ThreadsProperties.Count > 1;

		[DynamicPropertyFilter(typeof(IsNotRoutingAlongWalls))]
		[Property(Text = PipingCommonLocalizationDictionary.СдвигТрубОтОсевойЛинии_Мм, Category = PlatformLocalizationDictionary.Позиционирование,
										HasResetMenuItem = true, TypeConverter    = typeof(OffsetFromAxisConverter))]
		[PropertyOrder(3000)]
		public double? Offset3DFromAxisPrp
		{
			get => _offset3DFromAxis;
			set
			{
				_offset3DFromAxis = value;
				UpdateAdditionalOffset();
				OnPropertyChanged("Offset3DFromAxis");
			}
		}

		/// <summary>
		/// Chooses by the current routing mode: along walls it uses the wall distance and the
		/// drawing offset, otherwise only the stored axis offset, with null read as 0.
		/// </summary>
		public double AdditionalRoutingAxis3DOffset => RoutingAlongWalls ? GetRouteOffsetForWallRouting() : GetRouteOffsetForSimpleRouting();
		
		private double GetRouteOffsetForSimpleRouting()
		{
			return _offset3DFromAxis.GetValueOrDefault();
		}

		private double GetRouteOffsetForWallRouting()
		{
			var currentScale = _cwDatabaseInfo.GetPaperScale();
			// Only two tubes, shown on the schema in a horizontal layout, get a shift, and that
			// shift is minus half the scaled schema spacing. For example, spacing 10 and scale 100
			// give -500.
			var additionalOffsetForSchema = TraceTubeCount == TbTraceTubeCount.Two
																				 && SchemaVisualization == TbSchemaVisualization.On
																				 && TwinTubeLayout == TbLayoutForTwinTubeSystem.Horizontal
					? -_htSettingService.Settings.DistanceBetweenPipesOnSchema * currentScale / 2
					: 0;
			return -DistanceToWall + DrawTraceOptions.Offset ?? additionalOffsetForSchema;
		}

		[Property(Visible = false)]
		public bool RoutingAlongWalls => DrawTraceOptions.RoutingAlongWalls;

		[Property(Visible = false)]
		public ApplicationTypeEnum AppType
		{
			get
			{
				try
				{
					// Any exception from reading the application type is caught and treated as the
					// water system.
					return ApplicationInformation.ApplicationType;
				}
				catch (Exception)
				{
					return ApplicationTypeEnum.WaterSystem;
				}
			}
		}

		/// <summary>
		/// Replaces every tube with a fresh entry, one per given thread, each filled through
		/// Update. An empty sequence leaves the list empty, and FirstThread then reads null.
		/// </summary>
		public void SetThreads(IEnumerable<TbTraceThread> threads)
		{
			ThreadsProperties.Clear();
			foreach (var thread in threads)
			{
				var newthread = new ConfiguratedTraceThreadsProperties(_configurationService);
				newthread.Update(thread);
				ThreadsProperties.Add(newthread);
			}
		}

		[PropertyOrder(101)]
		[Property(Category = PlatformLocalizationDictionary.Общее, EditorType = typeof(ConfigurationSelectorEditor),
		          ChildrenReadOnly = true), TypeConverter(typeof(SystemConfigurationValuesProvider))]
		[DynamicPropertyText(typeof(FirstThreadText))]
		public IWaterTubeConfiguration FirstThread
		{
			get
			{
				if (!ThreadsProperties.Any())
				{
					return null;
				}

				return ThreadsProperties.First().Configuration;
			}
			set
			{
				// A null choice is ignored; otherwise only the configuration id of the first tube
				// changes, and First() needs at least one tube in the list.
				if (value == null)
				{
					return;
				}

				ThreadsProperties.First().ConfigurationId = value.Id;
			}
		}

		[PropertyOrder(102)]
		[DynamicPropertyFilter(typeof(IsMultiThreads))]
		[Property(Text     = PipingCommonLocalizationDictionary.КонфигурацияТрубопровода2_йТрубы,
		          Category = PlatformLocalizationDictionary.Общее,
		          EditorType = typeof(ConfigurationSelectorEditor), ChildrenReadOnly = true),
		 TypeConverter(typeof(SystemConfigurationValuesProvider))]
		public IWaterTubeConfiguration SecondThread
		{
			get
			{
				// With fewer than two tubes the second configuration reads null; writes are then
				// dropped, as are null values.
				if (ThreadsProperties.Count <= 1)
				{
					return null;
				}

				return ThreadsProperties[1].Configuration;
			}
			set
			{
				if (value == null
				    || ThreadsProperties.Count < 2)
				{
					return;
				}

				ThreadsProperties[1].ConfigurationId = value.Id;
			}
		}

		/// <summary>
		/// Builds one toolbar button on each call; a click on it asks the router service to pick an
		/// object on the plan.
		/// </summary>
		protected override IEnumerable<PropertyGridButtonCommandItem> GetToolStripItems()
		{
			var result = new List<PropertyGridButtonCommandItem>();
			var buttonItem = new PropertyGridButtonCommandItem
			                 {
				                 Image   = Images.GetParamsFromPlan,
				                 Text    = PipingCommonLocalizationDictionary.ПолучитьПараметрыИзОбъектаНаПлане.GetLocalizedString(),
				                 ToolTip = PipingCommonLocalizationDictionary.ПолучитьПараметрыИзОбъектаНаПлане.GetLocalizedString()
			                 };
			buttonItem.Click += InstanceOnPlanCanalSelection;
			result.Add(buttonItem);

			return result;
		}

		private void InstanceOnPlanCanalSelection(object                            sender, 
		                                          PropertyGridButtonEventArg        propertyGridButtonEventArg)
		{
			// Without a router service the click does nothing.
			_pipeRouterService?.InstanceOnPlanCanalSelection(sender, propertyGridButtonEventArg);
		}
		
		public override string Title => PipingCommonLocalizationDictionary.НастройкиТрубопровода.GetLocalizedString();

		public override void SetFromLastUsedData(LastSelectedMenuItem lastUsedCanalOptionsItem)
		{
			// Only pipe-option entries are restored; any other entry type is ignored.
			if (!(lastUsedCanalOptionsItem is LastUsedPipeOptionsItem data))
			{
				return;
			}

			DistanceBetweenTubes = data.DistanceBetweenTubes;
			SchemaVisualization = data.SchemaVisualization;
			// The count is set before the loop below, so the tube list already has the saved size
			// when configuration ids are copied by index. This setter also recomputes the wall
			// offset with the SchemaVisualization set just above.
			TraceTubeCount = data.TraceTubeCount;
			TwinTubeLayout = data.TwinTubeLayout;
			// data.ThreadsOptions must hold at least as many entries as the tube list has at this
			// point.
			for (var i = 0; i < ThreadsProperties.Count; i++)
			{
				ThreadsProperties[i].ConfigurationId = data.ThreadsOptions[i].ConfigurationId;
			}
		}

		public override void RemoveLastUsed(LastSelectedMenuItem lastUsedCanalOptionsItem)
		{
			if (lastUsedCanalOptionsItem is LastUsedPipeOptionsItem data)
			{
				LastUsedPipeOptions.Instance.RemoveData(data);
			}
		}
		
		public override IEnumerable<LastSelectedMenuItem> LastUsedOptions => LastUsedPipeOptions.Instance.LastUsedOptionsItems;
		/// <summary>
		/// The last-used list is offered only in the heating system application.
		/// </summary>
		public override bool ShowLastUsedOptions => AppType == ApplicationTypeEnum.HeatingSystem;
		public PipeSettings Update() => this;

		/// <summary>
		/// Reacts only to the route-options manager: it re-raises PropertyChanged for
		/// TraceRouteOptions so the page refreshes and reports the event as handled. Any other
		/// manager gets false.
		/// </summary>
		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (managerType == typeof(RouteTraceOptionsChangedWeakEventManager))
			{
				OnPropertyChanged(nameof(TraceRouteOptions));
				return true;
			}
			return false;
		}
	}
}
