/*
 * Models a room outline on a plan as a contour object. Its properties hold the room's name,
 * description, index, area, building, floor, height, environment categories, raised floor and
 * ceiling data and a workplace ratio, and attributes place them on property pages and room
 * explication reports. The constructor marks the contour as master and resolves a room contour
 * converter. Load first runs the base load and then hands the contour to that converter. The
 * height, noise level and area-per-workplace setters drop out-of-range values without raising an
 * error, so the previous value stays.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.RoomsAndFloors.Environment;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.BuildingModel.Environment;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Property = Prisarix.Reflection.PropertyAttribute;
using Prisarix.Studio.DocCore;

namespace Prisarix.SCS
{
    /// <summary>
    /// Контур помещения
    /// </summary>
	[UgoType(2038, Text = CaeProjectLocalizationDictionary.RoomContour, Version = Version,
        IsVisibleInUgoEditor = false, IsShowInPropPage = true)]
	[Obsolete]
	public sealed class ScsRoomContour : AcadContour
    {
        /// <summary>
        /// Resolved once in the constructor and used on every Load call, so it is available before
        /// any loading happens.
        /// </summary>
        private readonly IRoomContourConverter _roomContourConverter;

        /// <summary>
        /// Версия для сериализации
        /// </summary>
        public const int Version = 22;

        #region Конструктор

        public ScsRoomContour(IAcadNet net) : base(net)
        {
            IsMaster = true;
            // Resolving here, not in Load, means each instance holds its converter for its whole
            // lifetime.
            _roomContourConverter = CwPlatform.ResolveNotNull<IRoomContourConverter>();
        }

        #endregion

        public override void Load()
        {
            base.Load();
            // The converter runs after base.Load, so it works on the contour's freshly loaded
            // state and not on constructor defaults.
            _roomContourConverter.Convert(this);
        }

        #region Свойства

        /// <summary>
        /// Описание помещения
        /// </summary>
        [PropertyOrder(102)]
        [UgoProperty]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.Description)]
        [Property(Text = CaeProjectLocalizationDictionary.Description, Category = PlatformLocalizationDictionary.Common)]
		public string RoomDescription { get; set; } = string.Empty;

        /// <summary>
        /// Категория помещения
        /// </summary>
        [PropertyOrder(106)]
        [UgoProperty]
        public string RoomCategory { get; set; } = string.Empty;

		

        #endregion

        #region свойства

        /// <summary>
        /// Наименование помещения
        /// </summary>
        [PropertyOrder(100)]
        [NoteField(Text = CaeProjectLocalizationDictionary.RoomName)]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.RoomName)]
        [Property(Text = CaeProjectLocalizationDictionary.RoomName, Category = PlatformLocalizationDictionary.Common)]
        public string RoomName
        {
            // The name has no backing field of its own: it is read from CircleText, so anything
            // that writes CircleText directly also changes RoomName.
            get { return CircleText; }
            set
            {
                // The value is written to both CircleText and TitleName so the two stay equal.
                // OnObjectChanged runs only after both are updated, so listeners never see a
                // half-applied rename.
                CircleText = value;
                TitleName = value;
                OnObjectChanged();
            }
        }
		
        /// <summary>
        /// Индекс помещения
        /// </summary>
        [UgoProperty]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.Index)]
        [PropertyOrder(101)]
        [Property(Text = CaeProjectLocalizationDictionary.Index, Category = PlatformLocalizationDictionary.Common, Application = new[] { ApplicationTypeEnum.Bim })]
        public double RoomIndexD
        {
            // Plain auto-property with no range check; the index is stored as a double.
            get;
            set;
        }
		
        /// <summary>
        /// Описание помещения
        /// </summary>
        [RoomExplField(Text = CaeProjectLocalizationDictionary.RoomDescription)]
		public string RoomDescriptionEx
		{
			get
			{
				// Falls back to RoomName when the description is null or empty. The description
				// starts as string.Empty, so a new contour reports its name here until a
				// description is set.
				if (string.IsNullOrEmpty(RoomDescription))
				{
					return RoomName;
				}
				return RoomDescription;
			}
		}
        /// <summary>
        /// Площадь помещения
        /// </summary>
        [PropertyOrder(103)]
        [NoteField(Text = CaeProjectLocalizationDictionary.Area)]
        [Property(Text = CaeProjectLocalizationDictionary.Area, Category = PlatformLocalizationDictionary.Common,
            ReadOnly = true)]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.RoomArea)]
        public double RoomArea
        {
            get
            {
                const double dimensionFactor = 1000;
                // Divides the area by 1000 squared and rounds to two decimals. For example, an
                // Area of 12,345,678 gives 12.345678, which is reported as 12.35. The property is
                // read-only and always derived from the current Area.
                return Math.Round(Area/(dimensionFactor*dimensionFactor), 2);
            }
        }

        /// <summary>
        /// Индекс корпуса
        /// </summary>
        [PropertyOrder(104)]
        [NoteField(Text = CaeProjectLocalizationDictionary.Building)]
        [Property(Text = CaeProjectLocalizationDictionary.Building, Category = PlatformLocalizationDictionary.Common,
            ReadOnly = true)]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.Building)]
        public int BuildingIndex => GetBuildingIndex();

        /// <summary>
        /// Этаж
        /// </summary>
        [PropertyOrder(105)]
        [NoteField(Text = CaeProjectLocalizationDictionary.Floor)]
        [Property(Text = CaeProjectLocalizationDictionary.Floor, Category = PlatformLocalizationDictionary.Common,
            ReadOnly = true)]
        [RoomExplField(Text = CaeProjectLocalizationDictionary.Floor)]
        public int RoomFloor => this.GetContour<ScsFloorContour>()?.RoomFloor ?? 0;

		/// <summary>
		/// Высота
		/// </summary>
		[UgoProperty]
		[RoomExplField(Text = CaeProjectLocalizationDictionary.RoomHeight)]
        [Obsolete]
		public double RoomHeight
		{
			// Metre view of RoomHeightMm. The default 3000 reads as 3.0, and setting 2.5 stores
			// 2500. Because RoomHeightMm ignores values that are not positive, setting 0 or a
			// negative number here leaves the height unchanged.
			get => RoomHeightMm / 1000.0;
            set => RoomHeightMm = value * 1000;
		}

		/// <summary>
		/// Высота в миллиметрах
		/// </summary>
		[PropertyOrder(107)]
        [Property(Text = CaeProjectLocalizationDictionary.RoomHeightMm, Category = PlatformLocalizationDictionary.Common,
            Description = CaeProjectLocalizationDictionary.RoomHeightDescription)]
		[RoomExplField(Text = CaeProjectLocalizationDictionary.RoomHeightMm)]
        public double RoomHeightMm
		{
			// Returns the absolute value of the stored height, so the getter never reports a
			// negative number.
			get => Math.Abs(_roomHeight);
            set
            {
                // Zero and negative values are dropped without an error, so the height keeps its
                // last positive value.
                if (value > 0)
                    _roomHeight = value;
            }
		}

		/// <summary>
		/// Default room height is 3000 millimetres (3.0 in the metre view).
		/// </summary>
		private double _roomHeight = 3000;

		/// <summary>
		/// No initializer, so a new contour takes the enum's zero value.
		/// </summary>
		[PropertyOrder(200)]
		[UgoProperty]
		[Property(Category = WireCommonLocalizationDictionary.Environment)]
		public EnvRoomCategoryEnum EnvRoomCategory { get; set; }

		/// <summary>
		/// New contours default to the IIIb explosion category.
		/// </summary>
		[PropertyOrder(201)]
		[UgoProperty]
		[Property(Text = WireCommonLocalizationDictionary.EnvExplosionCategory,
			Category = WireCommonLocalizationDictionary.Environment)]
		[RoomExplField(Text = WireCommonLocalizationDictionary.EnvExplosionCategory)]
		public EnvExplCategoryEnum EnvExplCategory { get; set; } = EnvExplCategoryEnum.IIIb;

		/// <summary>
		/// New contours default to fire category D.
		/// </summary>
		[PropertyOrder(202)]
		[UgoProperty]
		[Property(Text = WireCommonLocalizationDictionary.EnvFireCategory,
			Category = WireCommonLocalizationDictionary.Environment)]
		[RoomExplField(Text = WireCommonLocalizationDictionary.EnvFireCategory)]
		public EnvFireCategoryEnum EnvFireCategory { get; set; } = EnvFireCategoryEnum.D;

		/// <summary>
		/// No initializer, so a new contour starts at the enum's zero value.
		/// </summary>
		[PropertyOrder(203)]
		[UgoProperty]
		[Property(Text = WireCommonLocalizationDictionary.EnvExplosionMixtureCategory,
			Category = WireCommonLocalizationDictionary.Environment)]
		[RoomExplField(Text = WireCommonLocalizationDictionary.EnvExplosionMixtureCategory)]
		public EnvExplosionMixtureCategoryEnum EnvExplosionMixtureCategory { get; set; }

		[PropertyOrder(204)]
		[UgoProperty]
		[Property(Text = WireCommonLocalizationDictionary.EnvExplosionMixtureGroup,
			Category = WireCommonLocalizationDictionary.Environment)]
		[RoomExplField(Text = WireCommonLocalizationDictionary.EnvExplosionMixtureGroup)]
		public EnvExplosionMixtureGroupEnum EnvExplosionMixtureGroup { get; set; }

		[PropertyOrder(205)]
		[UgoProperty]
		[Property(Text = WireCommonLocalizationDictionary.EnvSurrounding, Category = WireCommonLocalizationDictionary.Environment)]
		[RoomExplField(Text = WireCommonLocalizationDictionary.EnvSurrounding)]
		public EnvSurroundingEnum EnvSurrounding { get; set; }

		/// <summary>
		/// Default temperature is 20.
		/// </summary>
		[PropertyOrder(206)]
		[UgoProperty]
		[Property(Text = WireCommonLocalizationDictionary.EnvTemperature, Category = WireCommonLocalizationDictionary.Environment)]
		[RoomExplField(Text = WireCommonLocalizationDictionary.EnvTemperature)]
		public double EnvTemperature { get; set; } = 20;

		/// <summary>
		/// New contours default to the SmallWork light category.
		/// </summary>
		[PropertyOrder(300)]
		[UgoProperty]
		public EnvLightLookCategoryEnum EnvLightLookCategory { get; set; } = EnvLightLookCategoryEnum.SmallWork;

		/// <summary>
		/// Default value is 100.
		/// </summary>
		[PropertyOrder(302)]
		[UgoProperty]
		public double EnvLumLl { get; set; } = 100;

		/// <summary>
		/// Overridden only to attach property-page attributes; the getter and setter pass straight
		/// through to the base implementation.
		/// </summary>
		[PropertyOrder(303)]
		[Property(Text = CadToolwareLocalizationDictionary.DescSnapDims,
			Category = CadToolwareLocalizationDictionary.PropertyCategoryGeometry, Visible = true)]
		public override bool IsRectOnPlan
		{
			get { return base.IsRectOnPlan; }
			set { base.IsRectOnPlan = value; }
		}


		#region Чек боксы
		/// <summary>
		/// Negative values are ignored and zero is accepted. The backing field starts at 0.
		/// </summary>
		[PropertyOrder(401)]
        [UgoProperty]
		[Property(Text = WireCommonLocalizationDictionary.EnvNoiseLevel,
			Category = WireCommonLocalizationDictionary.EnvironmentAboveFloor, Application = new[] { ApplicationTypeEnum.Scs })]
		[RoomExplField(Text = WireCommonLocalizationDictionary.EnvNoiseLevelExpl)]
		public double NoiseLevel
		{
			get
			{
				return _noiseLevel;
			}

			set
			{
				if (value >= 0)
				{
					_noiseLevel = value;
				}
			}
		}

		[PropertyOrder(401)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.EnvHasRaisedFloorShort,
            Category = PlatformLocalizationDictionary.EnvironmentAboveFloor)]
        public bool HasRaisedFloor { get; set; }

        [PropertyOrder(403)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.EnvHasRaisedCeilShort,
            Category = PlatformLocalizationDictionary.EnvironmentAboveFloor)]
        public bool HasRaisedCeil { get; set; }

        /// <summary>
        /// Metre wrapper over RaisedFloorHeightMm. Unlike RoomHeightMm, the millimetre property has
        /// no range check, so any value, negative included, is stored after multiplying by 1000.
        /// </summary>
        [UgoProperty]
        [Obsolete]
        public double RaisedFloorHeight
        {
            get => RaisedFloorHeightMm / 1000.0;
            set => RaisedFloorHeightMm = value * 1000;
        }

        /// <summary>
        /// Stored in millimetres with no validation; defaults to 0.
        /// </summary>
        [PropertyOrder(402)]
        [Property(Text = WireCommonLocalizationDictionary.EnvRaisedFloorHeight,
            Category = PlatformLocalizationDictionary.EnvironmentAboveFloor)]
        public double RaisedFloorHeightMm { get; set; }

        /// <summary>
        /// Metre wrapper over RaisedCeilHeightMm. For example, setting 0.3 stores 300.
        /// </summary>
        [UgoProperty]
        [Obsolete]
        public double RaisedCeilHeight
        {
            get => RaisedCeilHeightMm / 1000.0;
            set => RaisedCeilHeightMm = value * 1000;
        }

        /// <summary>
        /// Stored in millimetres with no validation; defaults to 0.
        /// </summary>
        [PropertyOrder(404)]
        [Property(Text = WireCommonLocalizationDictionary.EnvRaisedCeilHeight,
            Category = PlatformLocalizationDictionary.EnvironmentAboveFloor)]
        public double RaisedCeilHeightMm { get; set; }

        /// <summary>
        /// Marked Visible = false, so it is kept and serialized as a UGO property but hidden on the
        /// property page.
        /// </summary>
        [PropertyOrder(405)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.EnvHasFireNotification,
            Category = PlatformLocalizationDictionary.EnvironmentAboveFloor, Visible = false)]
        public bool HasFireNotification { get; set; }

        /// <summary>
        /// Also hidden from the property page through Visible = false.
        /// </summary>
        [PropertyOrder(406)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.EnvHasFireNotification,
            Category = PlatformLocalizationDictionary.EnvironmentAboveFloor, Visible = false)]
        public ScsTypeOfFireNotification TypeOfFireNotification { get; set; }

        [PropertyOrder(407)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.EnvHasFireFightingSystem,
            Category = PlatformLocalizationDictionary.EnvironmentAboveFloor)]
        public bool HasFireFightingSystem { get; set; }

		#endregion

		#region Пропорции помещения

		/// <summary>
		/// Values below 1 are ignored. The backing field starts at 0, so this reads 0 until a value
		/// of 1 or more is assigned.
		/// </summary>
		[PropertyOrder(600)]
		[UgoProperty]
		[Property(Text = WireCommonLocalizationDictionary.RatioOfSquareToCountOfWorkPlace, Description = WireCommonLocalizationDictionary.RatioOfSquareToCountOfWorkPlaceDesc,
			Category = WireCommonLocalizationDictionary.EnvironmentAboveFloorRatio)]
		public double SquarePerWp
		{
			get
			{
				return _squarePerWp;
			}
			set
			{
				if (value < 1)
				{
					return;
				}

				_squarePerWp = value;
			}
		}


		/// <summary>
		/// Written only through the SquarePerWp setter, which lets in values of 1 or more.
		/// </summary>
		private double _squarePerWp;
		/// <summary>
		/// Written only through the NoiseLevel setter, which lets in values of 0 or more.
		/// </summary>
		private double _noiseLevel;

		#endregion

		#endregion
	}
}
